/*
 * Holds the outcome of a task for one scanner and converts it to and from an array of key=value
 * strings. The string-array constructor matches each element by its key prefix and fills the
 * fields. It routes message, name, event ID, release ID and the last two keys through their
 * properties, so the property rules apply. It then calls Validate, which rejects a result with no
 * IP address, name, release type or release ID, and for a failed result also one with no event ID
 * or message. Export validates and then builds the array with ToStringArray; ToString joins that
 * same array with commas. GetErrorLogMessage and the static MakeErrorLogMessage format an event ID
 * and message as one log line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Net;
using System.Globalization;

/// <summary>
/// AriesUtil のクラスを表すクラスを宣言した名前空間です。
/// </summary>
namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// タスク結果を格納したクラスです。
    /// </summary>
    public class AMTaskResult
    {
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_RESULT = "result=";                        // 結果
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_EVENTID = "evtid=";                        // ERGが発行するイベントID
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_MESSAGE = "msg=";                          // メッセージ
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_IPADDRESS = "ip=";                         // IPアドレス
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_NAME = "name=";                            // スキャナー名
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_DATETIME = "utc=";                         // 発生日時
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_RELEASE_TYPE = "type=";                    // リリース種類
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_RELEASE_ID = "id=";                        // リリースID
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SCANNER_TYPE_NAME = "scannertypename=";    // 機種名
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SERIAL_NO = "serialno=";                   // シリアル番号

        /// <summary>日時フォーマット指定子</summary>
        private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

        /// <summary>結果</summary>
        private bool isSuccess = true;
        /// <summary>ERGが発行するイベントID</summary>
        private long eventID = -1;
        /// <summary>メッセージ</summary>
        private string message;
        /// <summary>IPアドレス</summary>
        private IPAddress ipAddress;
        /// <summary>スキャナー名</summary>
        private string name;
        /// <summary>発生日時</summary>
        private DateTime ocurredDatetime = DateTime.Now;
        /// <summary>リリース種類</summary>
        private int releaseType;
        /// <summary>リリースID</summary>
        private int releaseID = -1;

        //--------------------------------------------------
        #region プロパティ

        /// <summary>
        /// 結果のプロパティ。
        /// </summary>
        public bool Success
        {
            get { return isSuccess; }
            set { isSuccess = value; }
        }

        /// <summary>
        /// スキャナーが発行するイベントIDのプロパティ。
        /// </summary>
        public long EventID
        {
            get { return eventID; }
            // -1 is the unset marker checked by Validate and ToStringArray, so storing -1 is the
            // same as leaving the event ID out.
            set { eventID = value; }
        }

        /// <summary>
        /// スキャナーが発行するメッセージのプロパティ。
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                // Null and empty are both stored as null. An empty message therefore counts as
                // missing for a failed result in Validate and is not exported.
                if (String.IsNullOrEmpty(value))
                {
                    message = null;
                }
                else if (AMGeneric.MAXLEN_MESSAGE < (value.Length))
                {
                    // Longer text is cut to the first MAXLEN_MESSAGE (1024) characters rather than
                    // rejected. For example, a 1500-character value keeps its first 1024
                    // characters.
                    this.message = value.Substring(0, AMGeneric.MAXLEN_MESSAGE);
                }
                else
                {
                    message = value;
                }
            }
        }

        /// <summary>
        /// IPアドレスのプロパティ。
        /// </summary>
        public IPAddress IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        /// <summary>
        /// スキャナー名のプロパティ。
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // Unlike Message, bad names throw rather than being adjusted: empty or null
                // throws, and so does anything over MAXLEN_SCANNER_NAME (64) characters. The
                // stored name stays unchanged when the setter throws.
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, "Name is empty.");
                }
                else if (AMGeneric.MAXLEN_SCANNER_NAME < (value.Length))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, "Name is too long.");
                }
                else
                {
                    name = value;
                }
            }
        }

        /// <summary>
        /// 発生日時のプロパティ。
        /// </summary>
        public DateTime OcurredDatetime
        {
            get { return ocurredDatetime; }
            // Defaults to DateTime.Now taken when the instance is created, so an exported result
            // with no time set carries its creation time.
            set { ocurredDatetime = value; }
        }

        /// <summary>
        /// リリース種類のプロパティ。
        /// </summary>
        public int ReleaseType
        {
            get { return releaseType; }
            set { releaseType = value; }
        }

        /// <summary>
        /// リリースIDのプロパティ。
        /// </summary>
        public int ReleaseID
        {
            get { return releaseID; }
            set { releaseID = value; }
        }
        /// <summary>スキャナー機種名</summary>
        private string scannerTypeName;
        /// <summary>
        /// スキャナー機種名のプロパティ。
        /// </summary>
        public string ScannerTypeName
        {
            get { return scannerTypeName; }
            set { scannerTypeName = value; }
        }
        /// <summary>シリアル番号</summary>
        private string serialNo;
        /// <summary>
        /// シリアル番号のプロパティ。
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        #endregion

        //--------------------------------------------------
        #region メソッド

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public AMTaskResult()
        {
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="result">パラメータ配列</param>
        public AMTaskResult(string[] result)
        {
            if (null == result)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.InvalidData,
                    "result is null.");
            }

            for (int i = 0; i < result.Length; i++)
            {
                string sTmp = result[i];

                // Keys are tried in this order and match only at the start of the element,
                // case-sensitively. Elements that match no key are ignored, and a repeated key
                // overwrites the earlier value.
                if (0 == sTmp.IndexOf(AMTaskResult.KEY_RESULT))
                {
                    string sStatus = sTmp.Substring(
                        AMTaskResult.KEY_RESULT.Length);

                    // Only the exact lowercase words are accepted; "True" or "1" throws.
                    if (sStatus.Equals("true"))
                    {
                        isSuccess = true;
                    }
                    else if (sStatus.Equals("false"))
                    {
                        isSuccess = false;
                    }
                    else
                    {
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.InvalidValue,
                            "Invalid Result " + sStatus + ".");
                    }
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_EVENTID))
                {
                    string sEventID = sTmp.Substring(
                        AMTaskResult.KEY_EVENTID.Length);

                    try
                    {
                        // Any parse failure, including text out of the long range, is turned into
                        // the same warning exception. Note that "evtid=-1" parses but leaves the
                        // event ID marked as unset.
                        this.EventID = Int64.Parse(sEventID);
                    }
                    catch
                    {
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.InvalidValue,
                            "Invalid EventID " + sEventID + ".");
                    }
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_MESSAGE))
                {
                    this.Message = sTmp.Substring(
                        AMTaskResult.KEY_MESSAGE.Length);
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_IPADDRESS))
                {
                    // The converted value is stored as returned; a null here is rejected later by
                    // Validate.
                    this.IPAddress = AMUtil.DotToIPAddress(
                        sTmp.Substring(AMTaskResult.KEY_IPADDRESS.Length));
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_NAME))
                {
                    // The Name setter's own exception is not caught here, so "name=" with nothing
                    // after it, or a name over 64 characters, ends parsing at once.
                    this.Name = sTmp.Substring(
                        AMTaskResult.KEY_NAME.Length);
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_DATETIME))
                {
                    string sDatetime = sTmp.Substring(
                        AMTaskResult.KEY_DATETIME.Length);

                    try
                    {
                        // A string ending in "Z", as Export writes, is parsed to a local-kind
                        // value, and ToLocalTime then leaves it unchanged. A string with no zone
                        // designator has Kind Unspecified, which ToLocalTime treats as UTC and
                        // converts.
                        DateTime dt = DateTime.Parse(sDatetime);

                        ocurredDatetime = dt.ToLocalTime();
                    }
                    catch
                    {
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.InvalidValue,
                            "Invalid Ocurred Datetime " + sDatetime + ".");
                    }
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_RELEASE_TYPE))
                {
                    string sReleaseType = sTmp.Substring(
                        AMTaskResult.KEY_RELEASE_TYPE.Length);

                    try
                    {
                        // "type=0" parses, but Validate then treats 0 as missing.
                        ReleaseType = Int32.Parse(sReleaseType);
                    }
                    catch
                    {
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.InvalidValue,
                            "Invalid ReleaseType " + sReleaseType + ".");
                    }
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_RELEASE_ID))
                {
                    string sReleaseID = sTmp.Substring(
                        AMTaskResult.KEY_RELEASE_ID.Length);

                    try
                    {
                        // "id=-1" parses, but Validate then treats -1 as missing.
                        this.ReleaseID = Int32.Parse(sReleaseID);
                    }
                    catch
                    {
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.InvalidValue,
                            "Invalid ReleaseID " + sReleaseID + ".");
                    }
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_SCANNER_TYPE_NAME))
                {
                    this.ScannerTypeName = sTmp.Substring(
                        AMTaskResult.KEY_SCANNER_TYPE_NAME.Length);
                }
                else if (0 == sTmp.IndexOf(AMTaskResult.KEY_SERIAL_NO))
                {
                    this.SerialNo = sTmp.Substring(
                        AMTaskResult.KEY_SERIAL_NO.Length);
                }
            }

            // Validation runs only after every element is read, so the order of elements in the
            // array does not matter.
            this.Validate();
        }

        /// <summary>
        /// 整合性チェック。
        /// </summary>
        public void Validate()
        {
            if (null == ipAddress)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.InvalidData,
                    "IPAddress is omitted.");
            }

            if (null == name)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.InvalidData,
                    "Name is omitted.");
            }

            // 0 is the int default, so a release type never set is reported as omitted. The same
            // goes for release ID at its initial -1.
            if (0 == releaseType)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.InvalidData,
                    "ReleaseType is omitted.");
            }

            if (-1 == releaseID)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.InvalidData,
                    "ReleaseID is omitted.");
            }

            // A successful result may leave out both the event ID and the message; only a failure
            // requires them.
            if (!isSuccess)
            {
                if (-1 == eventID)
                {
                    throw new AMException(
                        AMExceptionType.Warning,
                        AMExceptionCause.InvalidData,
                        "EventID is omitted.");
                }

                if (null == message)
                {
                    throw new AMException(
                        AMExceptionType.Warning,
                        AMExceptionCause.InvalidData,
                        "Message is omitted.");
                }
            }
        }

        /// <summary>
        /// パラメータをTaskResultExcetutor.exe へ渡す文字配列へ変換して返す。
        /// </summary>
        /// <returns>パラメータ配列</returns>
        public string[] Export()
        {
            // Validating first means an instance from the parameterless constructor throws here
            // until IP address, name, release type and release ID are set. ToString skips this
            // check.
            Validate();

            return ToStringArray();
        }

        /// <summary>
        /// パラメータをTaskResultExcetutor.exe へ渡す文字配列へ変換して返す。
        /// </summary>
        /// <returns>文字配列</returns>
        private string[] ToStringArray()
        {
            ArrayList result = new ArrayList();

            if (isSuccess)
            {
                // These literals are KEY_RESULT plus the value, matching what the parsing
                // constructor accepts.
                result.Add("result=true");
            }
            else
            {
                result.Add("result=false");
            }

            if (-1 != eventID)
            {
                result.Add(KEY_EVENTID + eventID.ToString());
            }

            if (null != message)
            {
                result.Add(KEY_MESSAGE + message);
            }

            if (null != ipAddress)
            {
                result.Add(KEY_IPADDRESS + ipAddress.ToString());
            }

            if (null != name)
            {
                result.Add(KEY_NAME + name);
            }

            // The time is always written, in UTC with a "Z" suffix. Parsing it back through the
            // constructor yields the same instant as local time.
            result.Add(KEY_DATETIME + ocurredDatetime.ToUniversalTime().ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture));

            if (0 != releaseType)
            {
                result.Add(KEY_RELEASE_TYPE + releaseType.ToString());
            }

            if (-1 != releaseID)
            {
                result.Add(KEY_RELEASE_ID + releaseID);
            }

            if (null != this.scannerTypeName)
            {
                result.Add(KEY_SCANNER_TYPE_NAME + this.scannerTypeName);
            }

            if (null != this.serialNo)
            {
                result.Add(KEY_SERIAL_NO + this.serialNo);
            }

            return (string[])result.ToArray(typeof(string));
        }

        /// <summary>
        /// 文字列表記の返却。
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            string[] result = this.ToStringArray();
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < result.Length; i++)
            {
                sb.Append(result[i]);
                sb.Append(",");
            }

            // The array always holds at least the result and utc entries, so there is always a
            // final comma to drop.
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>ERGエラーログ作成</summary>
        /// <returns>ERGエラーログ文字列</returns>
        public string GetErrorLogMessage()
        {
            return MakeErrorLogMessage(this.eventID, this.message);
        }

        /// <summary>ERGエラーログ作成(static)</summary>
        /// <param name="eventID">ERG error code</param>
        /// <param name="message">reason</param>
        /// <returns>ERGエラーログ書式の文字列</returns>
        public static string MakeErrorLogMessage(long eventID, string message)
        {
            // X8 prints the ID in upper-case hex padded to at least eight digits. For example, 255
            // with message "busy" gives "000000FF busy". A negative long prints all 64 bits, so -1
            // gives sixteen F's. A null or empty message leaves a trailing space.
            return string.Format("{0:X8} {1}", eventID, string.IsNullOrEmpty(message) ? "" : message);
        }

        #endregion
    }
}
