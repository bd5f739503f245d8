/*
 * Defines two data holders for one scanner's inventory: InventoryBase for identity, network and
 * status values, and InventoryUpdate for installed versions and per-module update information.
 * Most setters check the input before storing it and throw AMException with Warning and
 * InvalidValue when a value is out of range or too long. Optional strings turn empty input into
 * null, while required strings reject it. DateTime values cannot be null, so each one is paired
 * with a bool flag that its setter turns on. InventoryUpdate keeps its module records in a
 * Hashtable keyed by release type, and its Set helpers read a record, change one field and write
 * it back through SetUpdateModuleInfo.
 */
using System;
using System.Web;
using System.Xml.Schema;
using System.Net;
using System.Collections;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Holds one scanner's inventory values. Fields that hold counts or settings start at -1 until
    /// they are assigned. Only some setters check their input, so an object can hold any mix of
    /// validated and unchecked values.
    /// </summary>
    public class InventoryBase
    {
        /// <summary>
        /// Each key is a lowercase name followed by "=". KEY_AUTO_DISCOVERY is a bare name with no
        /// "=".
        /// </summary>
        public const string KEY_UNIQUE_ID = "unique=";
        public const string KEY_MACADDRESS = "mac=";
        public const string KEY_IPADDRESS = "ip=";
        public const string KEY_NETMASK = "mask=";
        public const string KEY_PORT = "port=";
        public const string KEY_PROTOCOL = "proto=";
        public const string KEY_NAME = "name=";
        public const string KEY_SCANNER_TYPE_NAME = "type=";
        public const string KEY_SCANNER_ICON_TYPE = "scannericontype=";
        public const string KEY_TOTAL_THROUGPUT = "tt=";
        public const string KEY_DATE_OF_REGISTRATION = "dor=";
        public const string KEY_CUMULATIVE_ON_TIME = "cot=";
        public const string KEY_FB_FIRM = "fbfirm=";
        public const string KEY_FB_TOTAL_THROUGPUT = "fbtt=";
        public const string KEY_RT_TOTAL_THROUGPUT = "rttt=";
        public const string KEY_FB_BEGINNING_USE_DAY = "fbbud=";
        public const string KEY_ADDIN_MAX_INSTALL = "addinmaxinstall=";
        public const string KEY_IS_SUPPORT_APPSETTING_UPDATE = "issupportappsettingupdate=";

        public const string KEY_AUTO_DISCOVERY = "autodiscovery";
        public const string KEY_SCANNER_TYPE = "scannertype=";
        public const string KEY_SERIAL_NO = "serialno=";
        public const string KEY_FB_SERIAL_NO = "fbserialno=";
        public const string KEY_OS_NAME = "osname=";
        public const string KEY_OS_VERSION = "osversion=";
        public const string KEY_CONNECTION_INTERFACE = "connectioninterface=";
        public const string KEY_POWERSAVING_SETTING = "powersavingsetting=";
        public const string KEY_SCANNER_REAL_NAME = "scannerrealname=";
        public const string KEY_IMPRINTER_CONDITION = "imprintercondition=";
        public const string KEY_FB_SCANNER_TYPE_NAME = "fbtype=";
        public const string KEY_SEND_INVENTORY_DATE_TIME = "sendinventorydatetime=";
        public const string KEY_IS_SEND_INVENTORY_DATE_TIME = "issendinventorydatetime=";
        public const string KEY_ERG_MODEL_NAME = "ergmodelname=";
        public const string KEY_IS_SUPPORT_MANAGED_SETTING = "issupportmanagedsetting=";

        public const string VALUE_HTTP = "http";
        public const string VALUE_HTTPS = "https";
        /// <summary>
        /// A custom .NET format string. The unquoted T is not a format specifier and is copied
        /// literally. FFFFFFF writes up to seven fraction digits and drops trailing zeros, and
        /// drops the dot when the fraction is zero. K writes "Z" for UTC values, the offset for
        /// local values, and nothing for unspecified ones.
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

        private string uniqueID;
        private string macAddress;
        private IPAddress ipAddress;
        private IPAddress netmask;
        /// <summary>
        /// The Port setter accepts only 1 to 65535, so the -1 here can remain only while Port has
        /// never been assigned.
        /// </summary>
        private int port = -1;
        private AMProtocol protocol;
        private string name;
        private string scannerTypeName;
        /// <summary>
        /// Starts at 1, not -1, and the setter stores any int without a check.
        /// </summary>
        private int scannerIconType = 1;
        private int totalThroughput = -1;

        /// <summary>
        /// DateTime is a value type and cannot be null, so isSetDateOfRegistration records whether
        /// this field holds a real value.
        /// </summary>
        private DateTime dateOfRegistration;
        private bool isSetDateOfRegistration;

        /// <summary>累積電源ON時間</summary>
        private int cumulativeOnTime = -1;

        /// <summary>外付けスタッカ累積スキャン枚数</summary>
        private int fbTotalThroughput = -1;

        /// <summary>返却台スキャン枚数</summary>
        private int rtTotalThroughput = -1;
        /// <summary>
        /// Uses the same flag pattern as dateOfRegistration, with isSetFbBeginningUseDay as its
        /// flag.
        /// </summary>
        private DateTime fbBeginningUseDay;
        private bool isSetFbBeginningUseDay;

        /// <summary>追加アプリのインストール可能数</summary>
        private int appMaxInstall;

        /// <summary>アプリの設定を反映できるか</summary>
        private bool isSupportAppSettingUpdate;

        /// <summary>自動探索対象か</summary>
        private bool autoDiscovery;

        /// <summary>スキャナ型番種別</summary>
        private AMScannerType scannerType;

        /// <summary>シリアル番号</summary>
        private string serialNo;

        /// <summary>外付けスタッカ製造番号</summary>
        private string fbSerialNo;

        /// <summary>現在動作中のOS名</summary>
        private string osName;

        /// <summary>現在動作中のOSバージョン</summary>
        private string osVersion;

        /// <summary>接続インタフェース</summary>
        private string connectionInterface;

        /// <summary>省電力時間設定値</summary>
        private int powerSavingSetting = -1;

        /// <summary>型番全桁</summary>
        private string scannerRealName;

        /// <summary>外付けスタッカ型番</summary>
        private string fbScannerTypeName;

        /// <summary>時計合わせ日時</summary>
        private DateTime sendInventoryDateTime;
        /// <summary>
        /// Is the flag for sendInventoryDateTime and follows the same pattern as the other date
        /// fields.
        /// </summary>
        private bool isSendInventoryDateTime;

        /// <summary>搬送ERG型番</summary>
        private string ergModelName;

        /// <summary>管理対象</summary>
        private bool isSupportManagedSetting;

        /// <summary>
        /// Does no work, so every field keeps its initializer or its type's default.
        /// </summary>
        public InventoryBase()
        {
        }

        /// <summary>
        /// The stored value is whatever AMUtil.UniqueID returns for the input, which may differ
        /// from the input itself.
        /// </summary>
        public string UniqueID
        {
            set
            {
                try
                {
                    this.uniqueID = AMUtil.UniqueID(value);
                }
                catch
                {
                    // The bare catch replaces any exception from AMUtil.UniqueID with an
                    // AMException, so the original exception type and message are lost.
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Invalid UniqueID " + value + ".");
                }
            }
            get { return this.uniqueID; }
        }

        public string MacAddress
        {
            set
            {
                try
                {
                    // AMUtil.MacAddress writes its result straight into the field through the out
                    // parameter. Any exception it throws is turned into an AMException.
                    AMUtil.MacAddress(value, out this.macAddress);
                }
                catch
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Invalid MAC Address " + value + ".");
                }
            }
            get { return this.macAddress; }
        }

        /// <summary>
        /// Stores the value without a check, and null is accepted. Netmask below behaves the same
        /// way.
        /// </summary>
        public IPAddress IpAddress
        {
            set { this.ipAddress = value; }
            get { return this.ipAddress; }
        }

        public IPAddress Netmask
        {
            set { this.netmask = value; }
            get { return this.netmask; }
        }

        public int Port
        {
            set
            {
                // Zero and 65536 throw, while 80 is stored. The field keeps its old value when the
                // check fails.
                if ((value < 1) || (65535 < value))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Invalid Port number " + value + ".");
                }
                this.port = value;
            }
            get { return this.port; }
        }

        public AMProtocol Protocol
        {
            set { this.protocol = value; }
            get { return this.protocol; }
        }

        public string Name
        {
            set
            {
                // Name is required. Null or "" throws, and the length must be 1 to 64. A
                // 65-character name throws, while a name made only of spaces passes because only
                // null and empty are checked.
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "Name is empty.");
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Name " + value + " has invalid length.");
                }
                this.name = value;
            }
            get { return this.name; }
        }

        public string ScannerTypeName
        {
            set
            {
                // This field is optional. Null or "" is stored as null, so the getter never
                // returns an empty string.
                if (String.IsNullOrEmpty(value))
                {
                    this.scannerTypeName = null;
                    return;
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "ScannerTypeName " + value + " has invalid length.");
                }
                this.scannerTypeName = value;
            }
            get { return this.scannerTypeName; }
        }

        /// <summary>
        /// Stores the value without a range check.
        /// </summary>
        public int ScannerIconType
        {
            set { this.scannerIconType = value; }
            get { return this.scannerIconType; }
        }

        /// <summary>
        /// Stores any int, including negatives. The -1 default stays until the first assignment.
        /// </summary>
        public int TotalThroughput
        {
            set { this.totalThroughput = value; }
            get { return this.totalThroughput; }
        }

        /// <summary>
        /// スキャナの登録日を取得または設定します。
        /// </summary>
        public DateTime DateOfRegistration
        {
            // Setting the date also turns on the flag. Turning the flag off later through
            // IsSetDateOfRegistration leaves the old date in place, so callers should check the
            // flag before reading the date.
            set
            {
                dateOfRegistration = value;
                isSetDateOfRegistration = true;
            }
            get
            {
                return dateOfRegistration;
            }
        }

        /// <summary>
        /// DateOfRegistrationがnullかどうかを判定します。
        /// </summary>
        public bool IsSetDateOfRegistration
        {
            // Setting false marks the date as unset but does not clear dateOfRegistration.
            set { isSetDateOfRegistration = value; }
            get { return isSetDateOfRegistration; }
        }

        /// <summary>
        /// 累積電源ON時間を取得または設定します。
        /// </summary>
        public int CumulativeOnTime
        {
            // Stores the value without validation. The two counters below behave the same way.
            set { cumulativeOnTime = value; }
            get { return cumulativeOnTime; }
        }

        /// <summary>
        /// 外付けスタッカ累積スキャン枚数を取得または設定します。
        /// </summary>
        public int FbTotalThroughput
        {
            set { fbTotalThroughput = value; }
            get { return fbTotalThroughput; }
        }

        /// <summary>
        /// 返却台スキャン枚数を取得または設定します。
        /// </summary>
        public int RtTotalThroughput
        {
            set { rtTotalThroughput = value; }
            get { return rtTotalThroughput; }
        }

        /// <summary>
        /// Assigning the date also turns on isSetFbBeginningUseDay. Clearing that flag does not
        /// reset the date.
        /// </summary>
        public DateTime FbBeginningUseDay
        {
            set
            {
                fbBeginningUseDay = value;
                isSetFbBeginningUseDay = true;
            }
            get
            {
                return fbBeginningUseDay;
            }
        }

        public bool IsSetFbBeginningUseDay
        {
            set { isSetFbBeginningUseDay = value; }
            get { return isSetFbBeginningUseDay; }
        }

        /// <summary>
        /// Has no initializer, so it starts at 0 rather than -1.
        /// </summary>
        public int AppMaxInstall
        {
            set { appMaxInstall = value; }
            get { return appMaxInstall; }
        }

        public bool IsSupportAppSettingUpdate
        {
            set { isSupportAppSettingUpdate = value; }
            get { return isSupportAppSettingUpdate; }
        }

        /// <summary>
        /// A plain flag with a default of false.
        /// </summary>
        public bool AutoDiscovery
        {
            set { autoDiscovery = value; }
            get { return autoDiscovery; }
        }

        public AMScannerType ScannerType
        {
            set { scannerType = value; }
            get { return scannerType; }
        }

        /// <summary>
        /// This field is optional. Empty input becomes null, and at most 16 characters are
        /// accepted.
        /// </summary>
        public string SerialNo
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.serialNo = null;
                    return;
                }
                if (16 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "SerialNo " + value + " has invalid length.");
                }
                this.serialNo = value;
            }

            get { return serialNo; }
        }

        /// <summary>
        /// Uses the same rules as SerialNo: empty input becomes null, and the limit is 16
        /// characters.
        /// </summary>
        public string FbSerialNo
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.fbSerialNo = null;
                    return;
                }
                if (16 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "FbSerialNo " + value + " has invalid length.");
                }
                this.fbSerialNo = value;
            }
            get { return this.fbSerialNo; }
        }

        /// <summary>
        /// OSName is required. Empty input throws, and the length must be 1 to 254.
        /// </summary>
        public string OSName
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "OSName is empty.");
                }
                if (254 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "OSName " + value + " has invalid length.");
                }
                this.osName = value;
            }
            get { return this.osName; }
        }

        /// <summary>
        /// OSVersion is required. Empty input throws, and the length must be 1 to 32.
        /// </summary>
        public string OSVersion
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "OSVersion is empty.");
                }
                if (32 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "OSVersion " + value + " has invalid length.");
                }
                this.osVersion = value;
            }
            get { return this.osVersion; }
        }

        /// <summary>
        /// This field is optional. Empty input becomes null, and at most 32 characters are
        /// accepted.
        /// </summary>
        public string ConnectionInterface
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.connectionInterface = null;
                    return;
                }
                if (32 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "ConnectionInterface " + value + " has invalid length.");
                }
                this.connectionInterface = value;
            }
            get { return this.connectionInterface; }
        }

        public int PowerSavingSetting
        {
            set
            {
                // Only an upper bound is checked. 1000 throws, while 999, 0 and negatives such as
                // -5 or -1 are stored.
                if (999 < value)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "PowerSavingSetting " + value + " has invalid.");
                }
                this.powerSavingSetting = value;
            }
            get { return this.powerSavingSetting; }
        }

        /// <summary>
        /// スキャナの型番全桁を取得または設定します。
        /// </summary>
        public string ScannerRealName
        {
            // ScannerRealName is required here. Empty input throws, and the length must be 1 to
            // 64.
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "ScannerRealName is empty.");
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "ScannerRealName " + value + " has invalid length.");
                }
                this.scannerRealName = value;
            }
            get { return this.scannerRealName; }
        }

        /// <summary>
        /// スキャナの型番全桁をnullにします。
        /// </summary>
        public void SetScannerRealNameNull()
        {
            // Stores String.Empty, not null, so the getter returns "" afterwards. This is the only
            // way to hold an empty value, because the setter throws on empty input.
            scannerRealName = String.Empty;
        }

        /// <summary>
        /// 外付けスタッカの型番を取得または設定します。
        /// </summary>
        public string FbScannerTypeName
        {
            // This field is optional. Empty input becomes null, and at most 64 characters are
            // accepted.
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.fbScannerTypeName = null;
                    return;
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "FbScannerTypeName " + value + " has invalid length.");
                }
                this.fbScannerTypeName = value;
            }
            get { return this.fbScannerTypeName; }
        }

        /// <summary>
        /// スキャナの時計合わせ日時を取得または設定します。
        /// </summary>
        public DateTime SendInventoryDateTime
        {
            // Assigning the time also turns on isSendInventoryDateTime, in the same way as the
            // other date properties.
            set {
                sendInventoryDateTime = value;
                isSendInventoryDateTime = true; }
            get { return sendInventoryDateTime; }
        }

        /// <summary>
        /// 時計合わせ日時がnullかどうかを判定します。
        /// </summary>
        public bool IsSendInventoryDateTime
        {
            // Setting false marks the time as unset without changing sendInventoryDateTime.
            set { isSendInventoryDateTime = value; }
            get { return isSendInventoryDateTime; }
        }

        /// <summary>
        /// 搬送ERGのモデル名を取得または設定します。
        /// </summary>
        public string ErgModelName
        {
            // Unlike the other name properties, this one stores null, empty strings and strings of
            // any length without a check.
            set { ergModelName = value; }
            get { return ergModelName; }
        }

        /// <summary>
        /// スキャナ端末が管理対象かを取得または設定します。
        /// </summary>
        public bool IsSupportManagedSetting
        {
            // A plain flag with a default of false.
            set { isSupportManagedSetting = value; }
            get { return isSupportManagedSetting; }
        }
    }

    /// <summary>
    /// Holds version and update information for one scanner: single version strings, a list of
    /// add-in entries and a table of per-module records keyed by release type.
    /// </summary>
    public class InventoryUpdate
    {
        /// <summary>
        /// Each key is a lowercase name followed by "=".
        /// </summary>
        public const string KEY_SYSTEM = "system=";
        public const string KEY_ADDIN = "addin=";
        public const string KEY_FIRM = "firm=";
        public const string KEY_SECURITY = "security=";
        public const string KEY_OPTION = "option=";
        public const string KEY_APPLIED_SETTING = "aps=";

        public const string KEY_CURRENT_TWAIN_DRIVER = "currenttwaindriver=";
        public const string KEY_CURRENT_ISIS_DRIVER = "currentisisdriver=";
        public const string KEY_CURRENT_SVRS = "currentsvrsdriver=";
        public const string KEY_CURRENT_HVRS = "currenthvrsdriver=";
        public const string KEY_CURRENT_SCANNER_CONTROL_RUNTIME = "currentscannercontrolruntime=";
        public const string KEY_CURRENT_SCAND_ALL_PRO = "currentscandallpro=";
        public const string KEY_CURRENT_SCAND_ALL_PRO_LITE = "currentscandallprolite=";
        public const string KEY_CURRENT_SCAN_TO_SPS = "currentscantosps=";
        public const string KEY_CURRENT_ERG = "currenterg=";        //PR32_2019S
        public const string KEY_CURRENT_MANUAL = "currentmanual=";
        public const string KEY_CURRENT_AGENT_VL = "currentagentvl=";
        public const string KEY_CURRENT_IMPRINTER_FIRM_VL = "currentimprinterfirmvl=";
        public const string KEY_CURRENT_CGA_FIRM_VL = "currentcgafirmvl=";
        /// <summary>
        /// 現在のFIアプリバージョン情報
        /// </summary>
        public const string KEY_CURRENT_FI_APP = "currentfiapp=";
        public const string KEY_CURRENT_SOP_SETTING = "currentsopsetting=";
        public const string KEY_CURRENT_SCAND_ALL_PRO_SETTING = "currentscandallprosetting=";
        public const string KEY_CURRENT_AGENT_SETTING = "currentagentsetting=";
        /*↓1.6仕様変更↓*/
        public const string KEY_TWAIN_DRIVER_DSP_VL = "twaindriverdspvl=";
        public const string KEY_ISIS_DRIVER_DSP_VL = "isisdriverdspvl=";
        public const string KEY_SVRS_DSP_VL = "svrsdriverdspvl=";
        public const string KEY_HVRS_DSP_VL = "hvrsdriverdspvl=";
        public const string KEY_SCANNER_CONTROL_RUNTIME_DSP_VL = "scannercontrolruntimedspvl=";
        public const string KEY_SCAND_ALL_PRO_DSP_VL = "scandallprodspvl=";
        public const string KEY_SCAND_ALL_PRO_LITE_DSP_VL = "scandallprolitedspvl=";
        public const string KEY_SCAN_TO_SPS_DSP_VL = "scantospsdspvl=";
        public const string KEY_ERG_DSP_VL = "ergdspvl=";           //PR32_2019S
        public const string KEY_MANUAL_DSP_VL = "manualdspvl=";
        public const string KEY_AGENT_DSP_VL = "agentvldspvl=";
        public const string KEY_FIRM_DSP_VL = "firmdspvl=";
        public const string KEY_IMPRINTER_FIRM_DSP_VL = "imprinterfirmvldspvl=";
        public const string KEY_CGA_FIRM_DSP_VL = "cgafirmvldspvl=";
        public const string KEY_FI_APP_DSP_VL = "fiappdspvl=";
        public const string KEY_SOP_SETTING_DSP_VL = "sopsettingdspvl=";
        public const string KEY_SCAND_ALL_PRO_SETTING_DSP_VL = "scandallprosettingdspvl=";
        public const string KEY_AGENT_SETTING_DSP_VL = "agentsettingdspvl=";
        public const string KEY_SOP_SETTING_ENV = "sopsettingenv=";
        public const string KEY_SCAND_ALL_PRO_SETTING_ENV = "scandallprosettingenv=";
        public const string KEY_AGENT_SETTING_ENV = "agentsettingenv=";
        public const string KEY_TWAIN_DRIVER_SUPPORTSTATUS = "twaindriversupportstatus=";
        public const string KEY_ISIS_DRIVER_SUPPORTSTATUS = "isisdriversupportstatus=";
        public const string KEY_SVRS_SUPPORTSTATUS = "svrsdriversupportstatus=";
        public const string KEY_HVRS_SUPPORTSTATUS = "hvrsdriversupportstatus=";

        public const string KEY_TWAIN_DRIVER_EXTERNALINFO = "twaindriverexternalinfo=";
        public const string KEY_ISIS_DRIVER_EXTERNALINFO = "isisdriverexternalinfo=";
        public const string KEY_SVRS_EXTERNALINFO = "svrsdriverexternalinfo=";
        public const string KEY_HVRS_EXTERNALINFO = "hvrsdriverexternalinfo=";
        public const string KEY_SCANNER_CONTROL_RUNTIME_EXTERNALINFO = "scannercontrolruntimeexternalinfo=";
        public const string KEY_SCAND_ALL_PRO_EXTERNALINFO = "scandallproexternalinfo=";
        public const string KEY_SCAND_ALL_PRO_LITE_EXTERNALINFO = "scandallproliteexternalinfo=";
        public const string KEY_SCAN_TO_SPS_EXTERNALINFO = "scantospsexternalinfo=";
        public const string KEY_ERG_EXTERNALINFO = "ergexternalinfo=";              //PR32_2019S
        public const string KEY_MANUAL_EXTERNALINFO = "manualexternalinfo=";
        public const string KEY_AGENT_EXTERNALINFO = "agentexternalinfo=";
        public const string KEY_FIRM_EXTERNALINFO = "firmexternalinfo=";
        public const string KEY_IMPRINTER_FIRM_EXTERNALINFO = "imprinterfirmexternalinfo=";
        public const string KEY_CGA_FIRM_EXTERNALINFO = "cgafirmexternalinfo=";
        /// <summary>
        /// 現在のFIアプリAPI用外部情報
        /// </summary>
        public const string KEY_FI_APP_EXTERNALINFO = "fiappexternalinfo=";
        /*↑1.6仕様変更↑*/
        public const string KEY_UPDATEMODULE_LIST = "updatemoduleList=";

        /// <summary>
        /// The string fields below are null while nothing has been set, because their setters turn
        /// empty input into null.
        /// </summary>
        private string systemUpdateVL;		// システムアップデートのVL値
        /// <summary>
        /// This field is internal, so code in the same assembly can reach it directly and skip the
        /// validation and copying done by AppUpdateID.
        /// </summary>
        internal ArrayList appUpdateID;		// より新しいバージョンのアドインのID
        private string firmVL;		// ファームウェアのVL値
        private string securityVL;	// セキュリティパッチのVL値
        private string option;		// 搭載オプション
        private string fbFirmVL;		// FBのファームウェアのVL値
        /// <summary>
        /// Starts as true, unlike the other fields, which start at their type defaults.
        /// </summary>
        private bool appliedSetting = true;		// 設定反映状態
        /// <summary>
        /// Stays null until the first SetUpdateModuleInfo call. Each reader below checks for null
        /// first.
        /// </summary>
        private Hashtable updateModuleList;     // アップデートモジュールリスト

        public InventoryUpdate()
        {
            // Goes through the property setter with an empty list, so appUpdateID starts as an
            // empty list, not null.
            AppUpdateID = new ArrayList();
        }

        public string SystemUpdateVL
        {
            set
            {
                // This field is optional. Empty input becomes null, and at most 64 characters are
                // accepted.
                if (String.IsNullOrEmpty(value))
                {
                    this.systemUpdateVL = null;
                    return;
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "SystemVersion " + value + " has invalid length.");
                }
                this.systemUpdateVL = value;
            }
            get { return this.systemUpdateVL; }
        }

        public ArrayList AppUpdateID
        {
            set
            {
                // Null input becomes a new empty list, so appUpdateID never becomes null and the
                // getter's Clone call can always run.
                if (value == null)
                {
                    appUpdateID = new ArrayList();
                    return;
                }

                // Every element is checked before anything is stored, so a rejected list leaves
                // the previous list unchanged. Each element is cast to AMAddinInfo, so an element
                // of another type throws InvalidCastException.
                foreach (AMAddinInfo info in value)
                {
                    if (32 < info.AppName.Length)
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                            "Add-In Name " + info.AppName + " has invalid length.");
                    }

                    if (32 < info.AppVersion.Length)
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                            "Add-In Version " + info.AppVersion + " has invalid length.");
                    }
                }

                // 値コピー
                appUpdateID = (ArrayList)value.Clone();
            }
            // Returns a shallow copy. Adding or removing items on the result does not change the
            // stored list, but the AMAddinInfo items themselves are shared.
            get
            {
                // 値コピー
                return (ArrayList)appUpdateID.Clone();
            }
        }

        public string FirmVL
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.firmVL = null;
                    return;
                }
                // This field is optional. Empty input becomes null, and up to 512 characters are
                // accepted, more than the 64 allowed for the other version strings.
                if (512 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Firm Version " + value + " has invalid length.");
                }
                this.firmVL = value;
            }
            get { return this.firmVL; }
        }

        public string SecurityVL
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.securityVL = null;
                    return;
                }
                // This field is optional. Empty input becomes null, and at most 64 characters are
                // accepted.
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Security Version " + value + " has invalid length.");
                }
                this.securityVL = value;
            }
            get { return this.securityVL; }
        }

        public string Option
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.option = null;
                    return;
                }
                // This field is optional. Empty input becomes null, and at most 2048 characters
                // are accepted.
                if (2048 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "Option" + value + " has invalid length.");
                }

                // オプションはコードにする
                string optionList = value;
                // Splits the input on commas. The loop below joins the pieces back together with a
                // comma between each pair.
                ArrayList array = new ArrayList(optionList.Split(','));
                // The loop appends to the field itself, so the field must be reset first.
                // Otherwise the previous option string would end up in front of the new one.
                option = null;

                for (int i = 0; i < array.Count; ++i)
                {
                    // In C#, concatenating null gives the other operand, so the first piece has no
                    // prefix. The last piece gets no trailing comma. For example, "A,B" gives "A,"
                    // after the first pass and "A,B" after the second.
                    if (i == array.Count - 1)
                    {
                        option = option + array[i];
                    }
                    else
                    {
                        option = option + array[i] + ',';
                    }
                }
            }
            get { return this.option; }
        }

        /// <summary>
        /// This field is optional. Empty input becomes null, and at most 64 characters are
        /// accepted.
        /// </summary>
        public string FbFirmVL
        {
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    this.fbFirmVL = null;
                    return;
                }
                if (64 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "FB Firm Version " + value + " has invalid length.");
                }
                this.fbFirmVL = value;
            }
            get { return this.fbFirmVL; }
        }

        /// <summary>
        /// Stores the value without a check. The default is true.
        /// </summary>
        public bool AppliedSetting
        {
            set { this.appliedSetting = value; }
            get { return this.appliedSetting; }
        }

        /// <summary>
        /// アップデートモジュールリスト情報
        /// </summary>
        public Hashtable UpdateModuleInfoList
        {
            // Returns null if no module has been stored yet, not an empty table. Hashtable.Clone
            // is shallow, so the copy holds the same AMUpdateModuleInfo objects that are stored.
            // Unlike GetUpdateModuleInfo, changing an entry from this table changes the stored
            // one.
            get 
            {
                Hashtable result = updateModuleList;
                if (result != null)
                {
                    result = (Hashtable)result.Clone();
                }
                return result;
            }
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョンを取得します。
        /// </summary>
        /// <param name="releaseType">アップデートモジュール種別</param>
        /// <returns>種別のアップデートバージョン</returns>
        internal string GetUpdateVL(int releaseType)
        {
            // Returns null both when no table exists and when no record has this release type.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info != null)
            {
                return info.UpdateVL;
            }
            return null;
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョンを設定します。
        /// </summary>
        internal void SetUpdateVL(int releaseType, string updateVL)
        {
            // GetUpdateModuleInfo returns the result of Clone rather than the stored object, so
            // the change only takes effect once SetUpdateModuleInfo writes it back. If no record
            // exists, a new one is created with this release type, and its other fields keep the
            // AMUpdateModuleInfo defaults.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info == null)
            {
                info = new AMUpdateModuleInfo();
                info.ReleaseType = releaseType;
            }
            info.UpdateVL = updateVL;
            SetUpdateModuleInfo(info);
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョン(画面表示)を取得します。
        /// </summary>
        /// <param name="releaseType">アップデートモジュール種別</param>
        /// <returns>種別のアップデートバージョン(画面表示)</returns>
        internal string GetUpdateDspVL(int releaseType)
        {
            // Returns null when there is no record for the type, just like GetUpdateVL.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info != null)
            {
                return info.UpdateDspVL;
            }
            return null;
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョン(表示)を設定します。
        /// </summary>
        internal void SetUpdateDspVL(int releaseType, string updateDspVL)
        {
            // Follows the same read, change and write-back steps as SetUpdateVL, but changes
            // UpdateDspVL.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info == null)
            {
                info = new AMUpdateModuleInfo();
                info.ReleaseType = releaseType;
            }
            info.UpdateDspVL = updateDspVL;
            SetUpdateModuleInfo(info);
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョン(環境)を取得します。
        /// </summary>
        /// <param name="releaseType">アップデートモジュール種別</param>
        /// <returns>種別のアップデートバージョン(環境)</returns>
        internal string GetUpdateEnv(int releaseType)
        {
            // Returns null when there is no record for the type.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info != null)
            {
                return info.UpdateEnv;
            }
            return null;
        }

        /// <summary>
        /// 指定した種別のアップデートモジュールのアップデートバージョン(環境)を設定します。
        /// </summary>
        internal void SetUpdateEnv(int releaseType, string updateEnv)
        {
            // Follows the same read, change and write-back steps, changing only UpdateEnv. A
            // missing record is created first.
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info == null)
            {
                info = new AMUpdateModuleInfo();
                info.ReleaseType = releaseType;
            }
            info.UpdateEnv = updateEnv;
            SetUpdateModuleInfo(info);
        }

        /// <summary>
        /// Creates the table on first use, then replaces any record with the same ReleaseType. The
        /// table stores the result of value.Clone(), not the caller's object. A null argument
        /// throws NullReferenceException when value.ReleaseType is read.
        /// </summary>
        public void SetUpdateModuleInfo(AMUpdateModuleInfo value)
        {
            if (updateModuleList == null)
            {
                updateModuleList = new Hashtable();
            }
            // 存在したら削除
            if (updateModuleList.ContainsKey(value.ReleaseType))
            {
                updateModuleList.Remove(value.ReleaseType);
            }
            
            // Add
            AMUpdateModuleInfo info = value.Clone();
            // Hashtable.Add throws ArgumentException when the key already exists. The Remove above
            // ensures the key is free, so calling again with the same release type replaces the
            // record instead of failing.
            updateModuleList.Add(info.ReleaseType, info);
        }

        /// <summary>
        /// アップデートモジュール情報を取得します
        /// </summary>
        /// <param name="key">アップデートモジュール種別</param>
        /// <returns>アップデートモジュール情報</returns>
        public AMUpdateModuleInfo GetUpdateModuleInfo(int key)
        {
            // The Hashtable indexer returns null for a missing key, so both a missing table and a
            // missing key give null. A found record is returned through its Clone method.
            if (updateModuleList == null)
            {
                return null;
            }
            AMUpdateModuleInfo info = (AMUpdateModuleInfo)updateModuleList[key];
            if (info != null)
            {
                return info.Clone();
            }
            return null;
        }

        /// <summary>
        /// サポート状態が「対象外」となっているアップデートモジュール情報を取得します。
        /// </summary>
        /// <returns>サポート状態が「対象外」となっているアップデートモジュール情報リスト</returns>
        public ArrayList GetNotSupportUpdateModuleInfo()
        {
            // Always returns a list, which is empty when no table exists. The list holds the
            // stored records themselves, not clones, and its order follows Hashtable enumeration,
            // which is not defined.
            ArrayList resultList = new ArrayList();
            if (updateModuleList == null)
            {
                return resultList;
            }
            foreach (AMUpdateModuleInfo info in updateModuleList.Values)
            {
                if (info.SupportStatus == -1)
                {
                    resultList.Add(info);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Uses the same read, change and write-back steps. Passing -1 makes this module appear in
        /// GetNotSupportUpdateModuleInfo.
        /// </summary>
        internal void SetUpdateSupportStatus(int releaseType, int status)
        {
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info == null)
            {
                info = new AMUpdateModuleInfo();
                info.ReleaseType = releaseType;
            }
            info.SupportStatus = status;
            SetUpdateModuleInfo(info);
        }

        /// <summary>
        /// Uses the same read, change and write-back steps, changing only ExternalInfo. A missing
        /// record is created with this release type.
        /// </summary>
        internal void SetUpdateExternalInfo(int releaseType, string updateExternalInfo)
        {
            AMUpdateModuleInfo info = GetUpdateModuleInfo(releaseType);
            if (info == null)
            {
                info = new AMUpdateModuleInfo();
                info.ReleaseType = releaseType;
            }
            info.ExternalInfo = updateExternalInfo;
            SetUpdateModuleInfo(info);
        }
    }
}
