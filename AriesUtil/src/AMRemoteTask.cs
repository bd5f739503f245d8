using System;
using System.Collections.Specialized;
using System.Text;
using System.Collections;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
	public class AMRemoteTask
	{
		/// <summary>
		/// Stays null until the first SetValue; readers treat null as empty instead of allocating.
		/// </summary>
		NameValueCollection remoteValue;
		public AMRemoteTask()
		{

		}
		public AMRemoteTask(String[] remoteInfo)
		{
			if (remoteInfo == null)
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "remoteInfo is null.");
			}

			foreach (String info in remoteInfo)
			{
				if (!String.IsNullOrEmpty(info))
				{
					// Splits at the first '=' only, so "a=b=c" stores a="b=c"; an entry with no '='
					// stores the key with an empty value.
					String[] token = info.Split(new char[] { '=' }, 2);
					SetValue(token[0], token.Length > 1 ? token[1] : String.Empty);
				}
			}
		}

		public void SetValue(String key, String value)
		{
			if (this.remoteValue == null)
			{
				this.remoteValue = new NameValueCollection();
			}
			// Set replaces a value stored earlier under the key.
			this.remoteValue.Set(key, value);
		}

		public String GetValue(String key)
		{
			if (this.remoteValue == null)
			{
				return string.Empty;
			}
			String[] value = this.remoteValue.GetValues(key);
			if (value == null)
			{
				return string.Empty;
			}
			// A missing key or an empty container gives an empty string, never null.
			return value[0];
		}

		public String[] Export()
		{
			return ToStringArray();
		}

		/// <summary>
		/// Arrayで取得
		/// </summary>
		private String[] ToStringArray()
		{
			ArrayList array = new ArrayList();
			String info = String.Empty;

			if (remoteValue == null)
			{
				return new String[0];
			}

			foreach (String elem in remoteValue.AllKeys)
			{
				info = elem + "=" + GetValue(elem);
				array.Add(info);
			}

			return (String[])array.ToArray(typeof(String));
		}

		/// <summary>
		/// string型で取得
		/// </summary>
		public override String ToString()
		{
			String[] arrayStr = ToStringArray();

			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < arrayStr.Length; i++)
			{
				builder.Append(arrayStr[i]);
				builder.Append(",");
			}
			// 最後の","の除去
			if (builder.Length > 0)
			{
				builder.Remove(builder.Length - 1, 1);
			}
			return builder.ToString();
		}
	}
}
