/*
 * An application exception that carries a severity type and a cause code alongside the usual
 * message and optional inner exception. Constructors that omit them leave the type at Error and
 * the cause at its enum default, and both stay settable afterwards through the properties.
 * ToString and ToLogString turn the two codes into text through GetTypeString and GetCauseString
 * and then add the message, so both outputs reflect the current property values.
 */
using System;
using System.Text;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// AriesManager例外クラス
	/// </summary>
	public class AMException : System.Exception
	{
		#region " プロパティ "

		/// <summary>
		/// Starts as Error, so constructors that take no type still report Error.
		/// </summary>
		private AMExceptionType type = AMExceptionType.Error;
		/// <summary>
		/// 例外タイプ
		/// </summary>
		public AMExceptionType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		/// <summary>
		/// Constructors without a cause leave this at the enum's default value.
		/// </summary>
		private AMExceptionCause cause;
		/// <summary>
		/// 例外原因
		/// </summary>
		public AMExceptionCause Cause
		{
			get { return this.cause; }
			set { this.cause = value; }
		}
		#endregion

		#region " コンストラクタ "

		/// <summary>
		/// 標準コンストラクタ
		/// </summary>
		public AMException()
			: base()
		{
		}

		/// <summary>
		/// 例外原因を指定してインスタンスを初期化する
		/// </summary>
		public AMException(AMExceptionType type, AMExceptionCause cause)
			: base()
		{
			this.type = type;
			this.cause = cause;
		}

		/// <summary>
		/// 例外のメッセージを指定してインスタンスを初期化する
		/// </summary>
		public AMException(String message)
			: base(message)
		{
		}

		/// <summary>
		/// 例外原因、メッセージを指定してインスタンスを初期化する
		/// </summary>
		public AMException(AMExceptionType type, AMExceptionCause cause, String message)
			: base(message)
		{
			this.type = type;
			this.cause = cause;
		}

		/// <summary>
		/// 例外のメッセージ、内部例外を指定してインスタンスを初期化する
		/// </summary>
		public AMException(String message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// 例外の原因、メッセージ、内部例外を指定してインスタンスを初期化する
		/// </summary>
		public AMException(AMExceptionType type, AMExceptionCause cause, String message, System.Exception innerException)
			: base(message, innerException)
		{
			this.type = type;
			this.cause = cause;
		}

		/// <summary>
		/// シリアル化したオブジェクトを指定してインスタンスを初期化する
		/// </summary>
		protected AMException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
		#endregion

		#region Publicメソッド
		public override string ToString()
		{
			// Produces "AMException: <type>.<cause> <message>"; for example, Warning with Network
			// and message "timeout" gives "AMException: Warning.Network timeout".
			StringBuilder builder = new StringBuilder();

			builder.Append("AMException: ");
			builder.Append(this.GetTypeString());
			builder.Append(".");
			builder.Append(this.GetCauseString());
			builder.Append(" ");
			builder.Append(this.Message);
			// The arrow and inner text are added only when an inner exception was passed in.
			if (this.InnerException != null)
			{
				builder.Append(" --> ");
				// Uses the inner exception's full ToString, so a nested AMException contributes
				// its own prefix, codes and further chain.
				builder.Append(this.InnerException.ToString());
			}

			return builder.ToString();
		}
        /// <summary>
        /// クライアントログ出力の形式で文字列返す
        /// </summary>
        public string ToLogString()
        {
            // Shorter log form: no prefix or type, only "<cause> <message>", such as "Network
            // timeout".
            StringBuilder builder = new StringBuilder();

            builder.Append(this.GetCauseString());
            builder.Append(" ");
            builder.Append(this.Message);
            if (this.InnerException != null)
            {
                builder.Append(" --> ");
                // Takes only the inner exception's Message, dropping its stack trace and anything
                // nested deeper.
                builder.Append(this.InnerException.Message);
            }

            return builder.ToString();
        }
        
		/// <summary>
		/// 例外タイプの文字列を返す
		/// </summary>
		public String GetTypeString()
		{
			String retVal = null;
			// Critical and Warning get their own names; Error, and any value outside the listed
			// cases, yields "Error".
			switch (this.type)
			{
				case AMExceptionType.Critical:
					retVal = "Critical";
					break;
				case AMExceptionType.Warning:
					retVal = "Warning";
					break;
				case AMExceptionType.Error:
				default:
					retVal = "Error";
					break;
			}

			return retVal;
		}

		/// <summary>
		/// 例外原因の文字列を返す
		/// </summary>
		public String GetCauseString()
		{
			String retVal = null;
			// Each named cause maps to its own name; Unknown, and any value outside the listed
			// cases, yields "Unknown", so the result is never null.
			switch (this.cause)
			{
				case AMExceptionCause.AlreadyExist:
					retVal = "AlreadyExist";
					break;
				case AMExceptionCause.Authentication:
					retVal = "Authentication";
					break;
				case AMExceptionCause.DBAccess:
					retVal = "DBAccess";
					break;
				case AMExceptionCause.Environment:
					retVal = "Environment";
					break;
				case AMExceptionCause.FileAccess:
					retVal = "FileAccess";
					break;
				case AMExceptionCause.Format:
					retVal = "Format";
					break;
				case AMExceptionCause.Internal:
					retVal = "Internal";
					break;
				case AMExceptionCause.InvalidData:
					retVal = "InvalidData";
					break;
				case AMExceptionCause.InvalidValue:
					retVal = "InvalidValue";
					break;
				case AMExceptionCause.Network:
					retVal = "Network";
					break;
				case AMExceptionCause.NoEntry:
					retVal = "NoEntry";
					break;
				case AMExceptionCause.OverLimit:
					retVal = "OverLimit";
					break;
				case AMExceptionCause.Inconsistency:
					retVal = "Inconsistency";
					break;
				case AMExceptionCause.Schedule:
					retVal = "Schedule";
					break;
				case AMExceptionCause.Unknown:
				default:
					retVal = "Unknown";
					break;
			}
			return retVal;
		}
		#endregion
	}
}
