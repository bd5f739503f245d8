/*
 * Carries one event log record and serializes it with ToString into a single comma-joined line of
 * key=value pairs. The record holds a scanner number, time, source, level, event ID, message and
 * several fields kept for older events. Time, level and event ID are always written. The scanner
 * number is skipped while it equals NOT_SCANNER_ID, and each string field is skipped while it is
 * null. The output order of the pairs is fixed by the order of the checks in ToString.
 */
using System;
using System.Collections;
using System.Net;
using System.Globalization;

/// <summary>
/// AriesUtil のクラスを表すクラスを宣言した名前空間です。
/// </summary>
namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// イベントログ情報を格納したクラスです。
    /// </summary>
    public class AMEventLogData
    {
        /// <summary>SCANNER_ID の無効な値</summary>
        public const int NOT_SCANNER_ID = -1;
        //--------------------------------------------------
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SCANNERID = "scannerID=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_DATETIME = "dateTime=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SOURCE = "source=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_LEVEL = "level=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_EVENTID = "eventID=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_MESSAGE = "message=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SCANNER_TYPE_NAME = "scannerTypeName=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_ERG_CODE = "ERGCode=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_ERG_MODEL_NAME = "ERGModelName=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_SERIAL_NO = "serialNo=";
        /// <summary>TaskResultExcetutor.exe へ渡されるパラメータ名</summary>
        private const string KEY_IPADDRESS = "ipAddress=";

        /// <summary>日時フォーマット指定子</summary>
        private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

        /// <summary>スキャナー番号</summary>
        private int scannerID = NOT_SCANNER_ID;
        /// <summary>発生日時</summary>
        private DateTime datetime;
        /// <summary>発生源</summary>
        private string source;
        /// <summary>ログ出力レベル</summary>
        private AMLogLevel level = AMLogLevel.Error;
        /// <summary>ERG code</summary>
        private uint eventID;
        /// <summary>メッセージ</summary>
        private string message;
        /// <summary>旧イベント：スキャナー機種名</summary>
        private string scannerTypeName;
        /// <summary>旧イベント：ERGコード</summary>
        private string ergCode;
        /// <summary>旧イベント：ERG型名</summary>
        private string ergModelName;
        /// <summary>旧イベント：スキャナーのシリアル番号</summary>
        private string serialNo;
        /// <summary>旧イベント：IPアドレス</summary>
        private string ipAddress;

        //--------------------------------------------------
        #region プロパティ

        /// <summary>
        /// スキャナー番号のプロパティ。
        /// </summary>
        public int ScannerID
        {
            get { return scannerID; }
            set { scannerID = value; }
        }

        /// <summary>
        /// 発生日時のプロパティ。
        /// </summary>
        public DateTime Datetime
        {
            get { return datetime; }
            // A DateTime left at its default has Kind Unspecified, which ToUniversalTime in
            // ToString treats as local time before converting.
            set { datetime = value; }
        }

        /// <summary>
        /// 発生源のプロパティ。
        /// </summary>
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// ログ出力レベルのプロパティ。
        /// </summary>
        public AMLogLevel Level
        {
            get { return level; }
            // Starts as AMLogLevel.Error until it is set.
            set { level = value; }
        }

        /// <summary>
        /// ERG eventIDのプロパティ。
        /// </summary>
        public uint EventID
        {
            get { return eventID; }
            set { eventID = value; }
        }

        /// <summary>
        /// メッセージのプロパティ。
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// スキャナー機種名のプロパティ。
        /// </summary>
        public string ScannerTypeName
        {
            get { return scannerTypeName; }
            set { scannerTypeName = value; }
        }

        /// <summary>
        /// 旧イベント：ERGコードのプロパティ。
        /// </summary>
        public string ErgCode
        {
            get { return ergCode; }
            set { ergCode = value; }
        }

        /// <summary>
        /// 旧イベント：ERG型名のプロパティ。
        /// </summary>
        public string ErgModelName
        {
            get { return ergModelName; }
            set { ergModelName = value; }
        }

        /// <summary>
        /// 旧イベント：スキャナーのシリアル番号のプロパティ。
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        /// <summary>
        /// 旧イベント：IPアドレスのプロパティ。
        /// </summary>
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        #endregion

        //--------------------------------------------------
        #region メソッド


        /// <summary>
        /// 文字列へ変換して返す。
        /// </summary>
        /// <returns>ERGに手渡す文字列</returns>
        public override string ToString()
        {
            // ERGに手渡す文字列を生成
            ArrayList result = new ArrayList();

            // NOT_SCANNER_ID (-1) marks an unset scanner, so storing -1 has the same effect as
            // never setting it: no scannerID pair is written.
            if (NOT_SCANNER_ID != this.scannerID)
            {
                result.Add(KEY_SCANNERID + this.scannerID);
            }
            // The time is converted to UTC first, so K prints "Z". The FFFFFFF part drops trailing
            // zero digits, and with a whole-second value it drops the dot as well.
            // InvariantCulture keeps the separators fixed whatever the machine culture.
            result.Add(KEY_DATETIME + this.Datetime.ToUniversalTime().ToString(
                DATETIME_FORMAT, CultureInfo.InvariantCulture));
            if (this.source != null)
            {
                result.Add(KEY_SOURCE + this.source);
            }
            // The enum is appended by its ToString, which writes the member name for a defined
            // value, such as "level=Error" for the default.
            result.Add(KEY_LEVEL + this.level);

            // イベントIDは10進数で記載
            result.Add(KEY_EVENTID + this.eventID.ToString());

            // Message reads the same field as message, so only null suppresses the pair.
            if (null != this.Message)
            {
                result.Add(KEY_MESSAGE + this.Message);
            }

            // 通知メールに使う情報
            if (null != this.scannerTypeName)
            {
                // An empty string is not null, so it is still written as a key with nothing after
                // the equals sign. The same holds for each check below.
                result.Add(KEY_SCANNER_TYPE_NAME + this.scannerTypeName);
            }

            if (null != this.ergCode)
            {
                result.Add(KEY_ERG_CODE + this.ergCode);
            }

            if (null != this.ergModelName)
            {
                result.Add(KEY_ERG_MODEL_NAME + this.ergModelName);
            }

            if (null != this.serialNo)
            {
                result.Add(KEY_SERIAL_NO + this.serialNo);
            }

            if (null != this.ipAddress)
            {
                result.Add(KEY_IPADDRESS + this.ipAddress);
            }

            // 文字配列へ変換
            return String.Join(",", (string[])result.ToArray(typeof(string)));
        }

        #endregion
    }
}
