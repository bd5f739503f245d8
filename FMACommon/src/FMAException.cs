/*
 * Carries a severity (FMAExceptionType) and a cause code (FMAExceptionCause) on top of an
 * ApplicationException message and inner exception, and turns the cause into text for display. The
 * constructors set the two codes, and GetObjectData and the protected serialization constructor
 * save and restore them under the keys "Type" and "Cause". ToString joins the type name, the cause
 * text and the raw message. GetCauseString maps most causes to a fixed resource string. A few
 * causes append or replace the text with the exception message, which can first be shortened to
 * 100 characters, and one cause formats dates in the current culture.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Globalization;
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Marked Serializable. The base class serializes the message and inner exception, but type and
    /// cause are written and read by hand here. A field added to this class must therefore go into
    /// both GetObjectData and the protected constructor, or it is lost on a round trip.
    /// </summary>
    [Serializable]
    public class FMAException : System.ApplicationException
    {
        /// <summary>
        /// Constructors that take no cause leave this at its default, FMAExceptionCause.Unknown
        /// (value 0), which GetCauseString renders as the unknown-error text.
        /// </summary>
        protected FMAExceptionCause cause;
        /// <summary>
        /// Starts as Error, so the message-only constructors produce Error-level exceptions.
        /// </summary>
        protected FMAExceptionType type = FMAExceptionType.Error;

        /// <summary>
        /// エラー種別
        /// </summary>
        public FMAExceptionType Type { get { return type; } set { type = value; } }

        /// <summary>
        /// エラー原因
        /// </summary>
        public FMAExceptionCause Cause { get { return cause; } set { cause = value; } }

        /// <summary>
        /// Constant aliases: TYPE_EXCEPTION equals FMAExceptionType.Error and
        /// CAUSE_FILE_NOT_WRITABLE equals FMAExceptionCause.UnauthorizedAccessError, so either form
        /// can be passed to the constructors.
        /// </summary>
        public const FMAExceptionType TYPE_EXCEPTION = FMAExceptionType.Error;
        public const FMAExceptionCause CAUSE_FILE_NOT_WRITABLE = FMAExceptionCause.UnauthorizedAccessError;

        /// <summary>
        /// 標準のFMAExceptionのコンストラクターです。
        /// </summary>
        public FMAException() { }

        /// <summary>
        /// メッセージを指定してFMAExceptionオブジェクトを初期化します。
        /// </summary>
        /// <param name="message">変数に初期化される、このインスタンスの変数のString。</param>
        public FMAException(string message) : base(message) { }

        /// <summary>
        /// 指定されたエラー メッセージによって内部エラー メッセージを初期化し、
        /// FMAExceptionクラスの新しいインスタンスを作成します。
        /// </summary>
        /// <param name="message">現在の例外に対する、説明のエラー メッセージ。</param>
        /// <param name="innerException">現在の例外を生成した例外。</param>
        public FMAException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Serialization 用コンストラクタ
        /// </summary>
        /// <param name="info">シリアライズされたオブジェクト データを保持しているオブジェクト。</param>
        /// <param name="context">転送先または転送元を含んでいる、コンテキスト情報。</param>
        protected FMAException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the values GetObjectData wrote, so the key strings must match exactly.
            // SerializationInfo.GetValue throws SerializationException when a key is absent, so
            // data saved without these two keys cannot be restored into this type.
            this.type = (FMAExceptionType)info.GetValue("Type", typeof(FMAExceptionType));
            this.cause = (FMAExceptionCause)info.GetValue("Cause", typeof(FMAExceptionCause));
        }

        /// <summary>
        /// Sets both codes and leaves the message to the base default. Causes whose text includes
        /// the message then show that default text.
        /// </summary>
        public FMAException(FMAExceptionType type, FMAExceptionCause cause) : base()
        {
            this.type = type;
            this.cause = cause;
        }

        public FMAException(FMAExceptionType type, FMAExceptionCause cause, string message) : base(message) 
        {
            this.type = type;
            this.cause = cause;
        }

        public FMAException(FMAExceptionType type, FMAExceptionCause cause, string message, Exception innerException)
            : base(message, innerException)
        {
            this.type = type;
            this.cause = cause;
        }





        /// <summary>
        /// オブジェクトに、対象の SerializationInfo (コンテキスト情報) を設定します。
        /// </summary>
        /// <param name="info">シリアライズされたオブジェクト データを保持しているオブジェクト。</param>
        /// <param name="context">転送先または転送元を含んでいる、コンテキスト情報。</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call stores the message, inner exception and stack data first. The two enum
            // values are added after it under the keys the serialization constructor reads.
            base.GetObjectData(info, context);

            info.AddValue("Type", this.type);
            info.AddValue("Cause", this.cause);

        }


        /// <summary>
        /// Builds one string of the form "FMAException: &lt;type&gt;.&lt;cause text&gt;
        /// &lt;Message&gt;", then " --&gt; " and the inner exception's ToString when there is one.
        /// For example, Warning with UpdateNothing and message "x" gives "FMAException: Warning.",
        /// the UpdateNothing resource text, a space and "x". Causes whose text already contains the
        /// message, such as ErrorInServer, show it twice.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("FMAException: ");
            sb.Append(GetTypeString());
            sb.Append(".");
            sb.Append(GetCauseString());
            sb.Append(" ");
            sb.Append(this.Message);

            // The inner exception's ToString can itself be an FMAException's, so chained
            // exceptions nest one " --> " part per level.
            if (this.InnerException != null)
            {
                sb.Append(" --> ");
                sb.Append(this.InnerException.ToString());
            }

            return sb.ToString();
        }


        /// <summary>
        /// Maps the severity to a fixed English name. Error, and any value outside the enum, fall
        /// to the default branch and read "Error".
        /// </summary>
        public string GetTypeString()
        {
            string str = null;
            switch (type)
            {
                case FMAExceptionType.Info:
                    str = "Info";
                    break;
                case FMAExceptionType.Critical:
                    str = "Critical";
                    break;
                case FMAExceptionType.Warning:
                    str = "Warning";
                    break;
                default:
                    str = "Error";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Uses the message as stored, with no line-break removal or shortening.
        /// </summary>
        public string GetCauseString()
        {
            return GetCauseString(false);
        }

        /// <summary>
        /// Returns the text for the current cause, chosen by the switch below. With showMessage
        /// true, a message of 100 or more characters loses its line breaks and is cut: a
        /// 150-character message becomes its first 100 characters plus "....", 104 in all, and one
        /// of exactly 100 also gains "....". A shorter message is kept as it was, line breaks
        /// included, because the stripped copy is used only when cutting.
        /// </summary>
        public string GetCauseString(bool showMessage)
        {
            string str = null;


            string strMessage = this.Message;
            if (showMessage)
            {
                string strMessage2 = strMessage;
                // CRLF pairs are removed before lone LF so each pair goes away whole; a lone CR
                // stays in place.
                strMessage2 = strMessage2.Replace("\r\n", "");
                strMessage2 = strMessage2.Replace("\n", "");
                if (strMessage2.Length >= 100)
                {
                    strMessage = strMessage2.Substring(0, 100) + "....";
                }
            }

            // Each cause picks one resource string. The cases that also use the message take
            // strMessage, so they follow the showMessage choice.
            switch (cause)
            {
                case FMAExceptionCause.OverStringLimit:
                    str = Properties.Resources.ErrMsg_OverStringLimit;
                    break;
                case FMAExceptionCause.IPAddressOutofRange:
                    str = Properties.Resources.ErrMsg_IPAddressOutofRange;
                    break;
                case FMAExceptionCause.UseProhibitChar:
                    str = Properties.Resources.ErrMsg_UseProhibitChar;
                    break;
                case FMAExceptionCause.PortNumberInvalid:
                    str = Properties.Resources.ErrMsg_PortNumberInvalid;
                    break;
                case FMAExceptionCause.UI_NoAdminUser:
                    str = Properties.Resources.ErrMsg_UI_NoAdminUser;
                    break;
                case FMAExceptionCause.UI_AlreadyExec:
                    str = Properties.Resources.ErrMsg_UI_AlreadyExec;
                    break;
                case FMAExceptionCause.UI_NoRequirePara:
                    str = Properties.Resources.ErrMsg_UI_NoRequirePara;
                    break;
                case FMAExceptionCause.NetworkErrorToServer:
                // A failure after retries run out shows the same text as a single failed
                // connection.
                case FMAExceptionCause.RetryOver_NetworkError:
                    str = Properties.Resources.ErrMsg_NetworkErrorToServer;
                    break;
                case FMAExceptionCause.ErrorInServer:
                // Server errors append a blank line, the detail separator resource, another blank
                // line and then the message.
                case FMAExceptionCause.RetryableErrorInServer:
                    str = Properties.Resources.ErrMsg_ErrorInServer;
                    str += "\r\n\r\n" + Properties.Resources.ErrSep_Detail + "\r\n\r\n" + strMessage;
                    break;
                case FMAExceptionCause.ErrorNICSetting:
                    str = Properties.Resources.ErrMsg_ErrorNICSetting;
                    break;
                case FMAExceptionCause.ErrorNoDriver:
                    str = Properties.Resources.ErrMsg_ErrorNoDriver;
                    break;
                case FMAExceptionCause.NotExistFolder:
                    str = Properties.Resources.ErrMsg_NotExistFolder;
                    // The message is appended even when it is empty, unlike IncorrectFormat below.
                    str += "\r\n\r\n" + strMessage;
                    break;
                case FMAExceptionCause.IncorrectFormat:
                    str = Properties.Resources.ErrMsg_IncorrectFormat;
                    // Tests the raw Message but appends strMessage; the two differ only when
                    // showMessage has shortened the text.
                    if (!string.IsNullOrEmpty(this.Message))
                    {
                        str += "\r\n\r\n" + strMessage;
                    }
                    break;
                case FMAExceptionCause.DownloadUpdateError:
                    str = Properties.Resources.ErrMsg_DownloadUpdateError;
                    break;
                case FMAExceptionCause.LackOfDiskSpace:
                    str = Properties.Resources.ErrMsg_LackOfDiskSpace;
                    break;
                case FMAExceptionCause.NotSupportedServerVL:
                    str = Properties.Resources.ErrMsg_NotSupportedServerVL;
                    break;
                case FMAExceptionCause.MultipleConnectedScanner:
                    str = Properties.Resources.Errmsg_MultipleConnectedScanner;
                    break;
                case FMAExceptionCause.ScannerInfoAccessError:
                    str = Properties.Resources.ErrMsg_ScannerInfoAccessError;
                    break;
                case FMAExceptionCause.FMAMainInitialError:
                    str = Properties.Resources.ErrMsg_FMAMainInitialError;
                    break;
                case FMAExceptionCause.ScanningCannotUpdate:
                    str = Properties.Resources.ErrMsg_ScanningCannotUpdate;
                    break;
                case FMAExceptionCause.UpdateNothing:
                    str = Properties.Resources.ErrMsg_UpdateNothing;
                    break;
                case FMAExceptionCause.Updater_AlreadyExec:
                    str = Properties.Resources.ErrMsg_UpdateAlreadyExec;
                    break;
                case FMAExceptionCause.NotSettingAgentConfig:
                    str = Properties.Resources.ErrMsg_NotSettingAgentConfig;
                    break;
                case FMAExceptionCause.OverMaxNum:
                    str = Properties.Resources.ErrMsg_OverMaxNum;
                    break;
                case FMAExceptionCause.FailedToSendMail:
                    str = Properties.Resources.ErrMsg_FailedToSendMail;
                    // Same layout as the server-error case: resource text, separator, then the
                    // message.
                    str += "\r\n\r\n" + Properties.Resources.ErrSep_Detail + "\r\n\r\n" + strMessage;
                    break;
                case FMAExceptionCause.UnauthorizedAccessError:
                    str = Properties.Resources.ErrMsg_UnauthorizedAccessError;
                    str += "\r\n\r\n" + strMessage;
                    break;
                case FMAExceptionCause.ErrorGetTemplate:
                    str = Properties.Resources.ErrMsg_ErrorGetTemplate;
                    break;
                case FMAExceptionCause.EmptySubject:
                    str = Properties.Resources.ErrMsg_EmptySubject;
                    break;
                case FMAExceptionCause.EmptyBody:
                    str = Properties.Resources.ErrMsg_EmptyBody;
                    break;
                case FMAExceptionCause.SaveSOP_NotConnectScanner:
                    str = Properties.Resources.ErrMsg_SaveSOP_NotConnectScanner;
                    break;
                case FMAExceptionCause.SaveSOP_UnsupportedSOP:
                    str = Properties.Resources.ErrMsg_SaveSOP_UnsupportedSOP;
                    break;
                case FMAExceptionCause.SaveSOP_UnsupportedFirmVL:
                    str = Properties.Resources.ErrMsg_SaveSOP_UnsupportedFirmVL;
                    break;
                case FMAExceptionCause.SaveSOP_UnsupportedScanner:
                    str = Properties.Resources.ErrMsg_SaveSOP_UnsupportedScanner;
                    break;
                case FMAExceptionCause.NotConnectedNetwork:
                    str = Properties.Resources.ErrMsg_NotConnectedNetwork;
                    break;
                case FMAExceptionCause.SaveSOP_ErrorNoDriver:
                    str = Properties.Resources.ErrMsg_SaveSOP_ErrorNoDriver;
                    break;
                case FMAExceptionCause.SaveSAPEnv_ErrorNoSAP:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_ErrorNoSAP;
                    break;
                case FMAExceptionCause.SaveSAPEnv_UnsupportedSAP:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_UnsupportedSAP;
                    break;
                case FMAExceptionCause.SaveSAPEnv_SizeOver:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_SizeOver;
                    break;
                case FMAExceptionCause.SaveSAPEnv_ExecSAP:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_ExecSAP;
                    break;
                case FMAExceptionCause.SaveSAPEnv_ExecSAPExpImpCmd:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_ExecSAPExpImpCmd;
                    break;
                case FMAExceptionCause.SaveSAPEnv_OverProfileNum:
                    str = Properties.Resources.ErrMsg_SaveSAPEnv_OverProfileNum;
                    break;
                case FMAExceptionCause.Scanner_InUse:
                    str = Properties.Resources.ErrMsg_ScannerInUse;
                    break;
                case FMAExceptionCause.FailedToSendTrap:
                    str = Properties.Resources.ErrMsg_FailedToSendTrap;
                    break;
                case FMAExceptionCause.SaveSOP_ShowSOPSettingUI:
                    str = Properties.Resources.ErrMsg_SaveSOP_ShowSOPSettingUI;
                    break;
                case FMAExceptionCause.SaveAGENT_NoAgentSetting:
                    str = Properties.Resources.ErrMsg_SaveAGENT_NoAgentSetting;
                    break;
                case FMAExceptionCause.ErrorOccuredByDetailMessage:
                    // The message alone becomes the whole text, so with showMessage it is the
                    // shortened single-line form.
                    str = strMessage;
                    break;
                case FMAExceptionCause.IncorrectStartDateFormat:
                    // Builds a range message from today's date and the last date the chosen
                    // calendar supports. Which calendar is used depends on AMUtil.IsBuddhist().
                    string strMax = null;
                    if (jp.co.teldanex.AriesManager.AriesUtil.AMUtil.IsBuddhist())
                    {
                        ThaiBuddhistCalendar taiCalendar = new ThaiBuddhistCalendar();
                        // Only MaxSupportedDateTime comes from the calendar object. ToString with
                        // the "d" short-date pattern formats that DateTime through the current
                        // culture and its own calendar, not through taiCalendar.
                        strMax = taiCalendar.MaxSupportedDateTime.ToString("d", System.Threading.Thread.CurrentThread.CurrentCulture);
                    }
                    else
                    {
                        UmAlQuraCalendar uaqCalendar = new UmAlQuraCalendar();
                        strMax = uaqCalendar.MaxSupportedDateTime.ToString("d", System.Threading.Thread.CurrentThread.CurrentCulture);
                    }
                    // The resource string is filled with two arguments: today's date, then strMax,
                    // both in the current culture's short-date form.
                    str = String.Format(Properties.Resources.ErrMsg_IncorrectStartDateFormat, DateTime.Today.Date.ToString("d", System.Threading.Thread.CurrentThread.CurrentCulture), strMax);
                    break;
                case FMAExceptionCause.OverRegisteredLimit:
                    str = Properties.Resources.ErrMsg_OverRegisteredLimit;
                    break;
                case FMAExceptionCause.OverManagedLimit:
                    // This cause uses a balloon resource rather than an error-message one.
                    str = Properties.Resources.Balloon_OverManagedLimit;
                    break;
                case FMAExceptionCause.Maintenance:
                    str = Properties.Resources.ErrMsg_MaintenanceMode;
                    break;
                // Causes with no case of their own land here. These include Unknown, Internal,
                // ExitBySignal, TaskFileAccessMutexTimeout, both CancelByUser causes,
                // HttpStatus503, AUTHENTICATION_ERROR, MULTIPLE_UPLOAD_SERVER and
                // Error_Parameter_SourceFolderPath, as well as any integer cast to the enum that
                // names no member.
                default:
                    str = Properties.Resources.ErrMsg_Unknown;
                    break;
            };
            return str;
        }


    }
}
