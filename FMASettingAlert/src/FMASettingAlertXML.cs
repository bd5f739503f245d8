/*
 * Holds the alert notification settings for a set of device error codes and for roller, ink and
 * maintenance-part notices, and moves them between in-memory fields and an XML settings file. The
 * constructor resolves two file paths through FMACommonLib: a per-agent file and a default file in
 * the install directory. LoadFMASendErrorList parses either file and overwrites a field only when
 * its element is present and non-empty, converting text with GetErrorLevel, GetSendCondition or
 * bool.Parse and raising FMAException on bad text. Callers then read or change values through the
 * properties. SaveFMASendErrorList reopens the per-agent file, writes values back through
 * WriteXML, which creates missing elements, and saves the file with retries, so that file must
 * already exist.
 */
using System;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Threading;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Alert設定XMLデータ保持クラスドメイン
    /// </summary>
    class FMASettingAlertXML
    {
        #region 定数

        #region エラーIDタグ
        // 紙詰まり
        private const string ID_DETECTIONJAM = "**038001";
        // カバーオープン
        private const string ID_OPENCOVER = "**038002";
        // 給紙エラー
        private const string ID_NOPAPER = "**038003";
        // 重送エラー
        private const string ID_MULTFEED = "**038007";
        // ジャム検知センサエラー
        private const string ID_DIRTSENSOR = "**038008";
        // インク未装着
        private const string ID_UNINSTALLATIONINK = "**038010";
        // 給紙エラー(データ不足)
        private const string ID_DATASHORTAGE = "**038013";
        // 緊急停止
        private const string ID_URGENCYSTOP = "**038020";
        // 期待枚数チェック
        private const string ID_CHECKPAPERCOUNT = "**038030";
        // 一時停止
        private const string ID_TEMPORARYSTOP = "**038031";
        // 遠隔一時停止
        private const string ID_TEMPORARYSTOPFROMHOST = "**038032";
        // ロック
        private const string ID_LOCKERROR = "10048005";
        #endregion

        #region XMLタグ定義
        // ローラ状態通知設定（サーバ通知）
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER = "ConsumableInfo/RollerNotify/SendServer";
        // ローラ状態通知設定（メール通知）
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL = "ConsumableInfo/RollerNotify/SendMail";
        // ローラ状態通知設定（SNMPトラップ通知）
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP = "ConsumableInfo/RollerNotify/SendTrap";
        // ローラ交換通知設定（サーバ通知）
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER = "ConsumableInfo/ReplaceRollerNotify/SendServer";
        // ローラ交換通知設定（メール通知）
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL = "ConsumableInfo/ReplaceRollerNotify/SendMail";
        // ローラ交換通知設定（SNMPトラップ通知）
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP = "ConsumableInfo/ReplaceRollerNotify/SendTrap";
        // インク残量状態通知設定（サーバ通知）
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER = "ConsumableInfo/InklevelNotify/SendServer";
        // インク残量状態通知設定（メール通知）
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL = "ConsumableInfo/InklevelNotify/SendMail";
        // インク残量状態通知設定（SNMPトラップ通知）
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP = "ConsumableInfo/InklevelNotify/SendTrap";
        // インク交換通知設定（サーバ通知）
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER = "ConsumableInfo/ReplaceInkNotify/SendServer";
        // インク交換通知設定（メール通知）
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL = "ConsumableInfo/ReplaceInkNotify/SendMail";
        // インク交換通知設定（SNMPトラップ通知）
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP = "ConsumableInfo/ReplaceInkNotify/SendTrap";
        // メンテナンス部品情報設定（サーバ通知）
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER = "MaintenancePartsInfo/Notify/SendServer";
        // メンテナンス部品情報設定（メール通知）
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL = "MaintenancePartsInfo/Notify/SendMail";
        // メンテナンス部品情報設定（SNMPトラップ通知）
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP = "MaintenancePartsInfo/Notify/SendTrap";
        /* 例外エラーリスト */
        // エラーコード
        private const string TAG_EXCEPTERRLIST_ERRCODE = "//ExceptErrorList/ErrorCode[@ID='{0}']";
        // エラーコード別情報＆エラーコード別エラー種別設定
        private const string TAG_ERRCODE_TYPE = "SendErrorList/ErrorCode[@ID='{0}']/Type";
        /// <summary>
        /// Detail code path for each error ID; SaveFMASendErrorList writes it, but
        /// LoadFMASendErrorList never reads it, so its content in the file comes only from a save.
        /// </summary>
        private const string TAG_ERRCODE_DETAILCODE = "SendErrorList/ErrorCode[@ID='{0}']/DetailCode";
        /// <summary>
        /// The send-flag paths are relative to the root element because ReadXML and WriteXML select
        /// from DocumentElement; {0} takes an error ID, and the element text is a boolean that save
        /// writes as lowercase true or false.
        /// </summary>
        private const string TAG_ERRCODE_CODE_SENDSERVER = "SendErrorList/ErrorCode[@ID='{0}']/SendServer";
        private const string TAG_ERRCODE_CODE_SENDMAIL = "SendErrorList/ErrorCode[@ID='{0}']/SendMail";
        private const string TAG_ERRCODE_CODE_SENDTRAP = "SendErrorList/ErrorCode[@ID='{0}']/SendTrap";
        // ErrorLevel
        private const string ERRORLIST_ERRORLEVEL_WARNING = "Warning";
        /// <summary>
        /// Error level text as save writes it; GetErrorLevel compares against these two strings
        /// ignoring case, so warning or ERROR in the file also load, and any other text is
        /// rejected.
        /// </summary>
        private const string ERRORLIST_ERRORLEVEL_ERROR = "Error";
        // 346_一時停止エラーコード
        private const string TEMPORARYERROR_DETAILCODE = "1F060001";
        #endregion

        #region XML値定義
        /// <summary>
        /// Consumable send-condition texts. Load matches NOP, OVER and BOTH ignoring case, and save
        /// writes them lowercased, so BOTH is stored as both and still reads back as BOTH.
        /// </summary>
        private const string CONSUMABLE_ALERT_NOP = "NOP";
        private const string CONSUMABLE_ALERT_NEAR = "NEAREND";
        private const string CONSUMABLE_ALERT_OVER = "OVER";
        private const string CONSUMABLE_ALERT_BOTH = "BOTH";
        #endregion

        #endregion

        #region メンバ
        /* エラーコード別エラー種別設定 */
        // 紙詰まり
        private FMASettingAlertCommon.ErrorLevelType detectionJamErrorLevel;
        /// <summary>
        /// Jam flags start false and keep that value unless a loaded file supplies non-empty text;
        /// the cover, paper, multifeed and sensor flags below behave the same way.
        /// </summary>
        private bool detectionJamSendServer;
        private bool detectionJamSendMail;
        private bool detectionJamSendTrap;
        // カバーオープン
        private FMASettingAlertCommon.ErrorLevelType openCoverErrorLevel;
        private bool openCoverSendServer;
        private bool openCoverSendMail;
        private bool openCoverSendTrap;
        // 給紙エラー
        private FMASettingAlertCommon.ErrorLevelType noPaperErrorLevel;
        private bool noPaperSendServer;
        private bool noPaperSendMail;
        private bool noPaperSendTrap;
        // 重送エラー
        private FMASettingAlertCommon.ErrorLevelType multFeedErrorLevel;
        private bool multFeedSendServer;
        private bool multFeedSendMail;
        private bool multFeedSendTrap;
        // ジャム検知センサエラー
        private FMASettingAlertCommon.ErrorLevelType dirtSensorErrorLevel;
        private bool dirtSensorSendServer;
        private bool dirtSensorSendMail;
        private bool dirtSensorSendTrap;
        // インク未装着
        private FMASettingAlertCommon.ErrorLevelType uninstallationInkErrorLevel;
        // データ不足
        private bool dataShortageSendServer;
        /// <summary>
        /// Data-shortage flags also start false, while its error level field is declared further
        /// down with an Error default.
        /// </summary>
        private bool dataShortageSendMail;
        private bool dataShortageSendTrap;
        // ロックエラー
        private bool lockErrorSendServer;
        private bool lockErrorSendMail;
        private bool lockErrorSendTrap;

        /// <summary>
        /// Per-agent file: Load reads it for any type other than Default, and it is the only file
        /// Save reads and writes.
        /// </summary>
        private string fmaSendErrorListXMLPath;
        /// <summary>
        /// Default file in the install directory; only LoadFMASendErrorList with
        /// ReadXmlType.Default reads it, and nothing in this class writes to it.
        /// </summary>
        private string defaultFMASendErrorListXMLPath;


        #region プロパティ

        /// <summary>
        /// [38001]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType DetectionJamErrorLevel
        {
            // Properties are plain pass-throughs with no validation; a change reaches disk only
            // when SaveFMASendErrorList runs, and a later Load replaces it whenever the file has a
            // non-empty element for that value.
            get { return this.detectionJamErrorLevel; }
            set { this.detectionJamErrorLevel = value; }
        }

        /// <summary>
        /// [38001]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool DetectionJamSendServer
        {
            get { return this.detectionJamSendServer; }
            set { this.detectionJamSendServer = value; }
        }

        /// <summary>
        /// [38001]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool DetectionJamSendMail
        {
            get { return this.detectionJamSendMail; }
            set { this.detectionJamSendMail = value; }
        }

        /// <summary>
        /// [38001]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool DetectionJamSendTrap
        {
            get { return this.detectionJamSendTrap; }
            set { this.detectionJamSendTrap = value; }
        }

        /// <summary>
        /// [38002]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType OpenCoverErrorLevel
        {
            get { return this.openCoverErrorLevel; }
            set { this.openCoverErrorLevel = value; }
        }

        /// <summary>
        /// [38002]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool OpenCoverSendServer
        {
            get { return this.openCoverSendServer; }
            set { this.openCoverSendServer = value; }
        }

        /// <summary>
        /// [38002]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool OpenCoverSendMail
        {
            get { return this.openCoverSendMail; }
            set { this.openCoverSendMail = value; }
        }

        /// <summary>
        /// [38002]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool OpenCoverSendTrap
        {
            get { return this.openCoverSendTrap; }
            set { this.openCoverSendTrap = value; }
        }

        /// <summary>
        /// [38003]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType NoPaperErrorLevel
        {
            get { return this.noPaperErrorLevel; }
            set { this.noPaperErrorLevel = value; }
        }

        /// <summary>
        /// [38003]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool NoPaperSendServer
        {
            get { return this.noPaperSendServer; }
            set { this.noPaperSendServer = value; }
        }

        /// <summary>
        /// [38003]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool NoPaperSendMail
        {
            get { return this.noPaperSendMail; }
            set { this.noPaperSendMail = value; }
        }

        /// <summary>
        /// [38003]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool NoPaperSendTrap
        {
            get { return this.noPaperSendTrap; }
            set { this.noPaperSendTrap = value; }
        }

        /// <summary>
        /// [38007]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType MultFeedErrorLevel
        {
            get { return this.multFeedErrorLevel; }
            set { this.multFeedErrorLevel = value; }
        }

        /// <summary>
        /// [38007]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool MultFeedSendServer
        {
            get { return this.multFeedSendServer; }
            set { this.multFeedSendServer = value; }
        }

        /// <summary>
        /// [38007]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool MultFeedSendMail
        {
            get { return this.multFeedSendMail; }
            set { this.multFeedSendMail = value; }
        }

        /// <summary>
        /// [38007]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool MultFeedSendTrap
        {
            get { return this.multFeedSendTrap; }
            set { this.multFeedSendTrap = value; }
        }

        /// <summary>
        /// [38008]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType DirtSensorErrorLevel
        {
            get { return this.dirtSensorErrorLevel; }
            set { this.dirtSensorErrorLevel = value; }
        }

        /// <summary>
        /// [38008]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool DirtSensorSendServer
        {
            get { return this.dirtSensorSendServer; }
            set { this.dirtSensorSendServer = value; }
        }

        /// <summary>
        /// [38008]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool DirtSensorSendMail
        {
            get { return this.dirtSensorSendMail; }
            set { this.dirtSensorSendMail = value; }
        }

        /// <summary>
        /// [38008]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool DirtSensorSendTrap
        {
            get { return this.dirtSensorSendTrap; }
            set { this.dirtSensorSendTrap = value; }
        }

        /// <summary>
        /// [38010]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType UninstallationInkErrorLevel
        {
            get { return this.uninstallationInkErrorLevel; }
            set { this.uninstallationInkErrorLevel = value; }
        }

        /// <summary>
        /// [38010]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool UninstallationInkSendServer
        {
            // Backed by a field declared in the fixed-value region with a true default, so until a
            // file sets it this reads true, while the flags of the other error IDs start false.
            get { return this.uninstallationInkSendServer; }
            set { this.uninstallationInkSendServer = value; }
        }

        /// <summary>
        /// [38010]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool UninstallationInkSendMail
        {
            get { return this.uninstallationInkSendMail; }
            set { this.uninstallationInkSendMail = value; }
        }

        /// <summary>
        /// [38010]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool UninstallationInkSendTrap
        {
            get { return this.uninstallationInkSendTrap; }
            set { this.uninstallationInkSendTrap = value; }
        }

        /// <summary>
        /// [38013]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType DataShortageErrorLevel
        {
            // The backing field starts at Error rather than the enum's zero value, so this reads
            // Error before any file is loaded.
            get { return this.dataShortageErrorLevel; }
            set { this.dataShortageErrorLevel = value; }
        }

        /// <summary>
        /// [38013]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool DataShortageSendServer
        {
            get { return this.dataShortageSendServer; }
            set { this.dataShortageSendServer = value; }
        }

        /// <summary>
        /// [38013]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool DataShortageSendMail
        {
            get { return this.dataShortageSendMail; }
            set { this.dataShortageSendMail = value; }
        }

        /// <summary>
        /// [38013]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool DataShortageSendTrap
        {
            get { return this.dataShortageSendTrap; }
            set { this.dataShortageSendTrap = value; }
        }

        /// <summary>
        /// [10048005]エラー種別
        /// </summary>
        public FMASettingAlertCommon.ErrorLevelType LockErrorErrorLevel
        {
            // Load resets this to Error every time, and Save writes no element for it, so a value
            // set here lasts only until the next load.
            get { return this.lockErrorErrorLevel; }
            set { this.lockErrorErrorLevel = value; }
        }

        /// <summary>
        /// [10048005]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        public bool LockErrorSendServer
        {
            // On save, only this flag decides whether the lock ID is added to or removed from the
            // exception list; the mail and trap flags are not consulted there, and Load always
            // gives all three the same value.
            get { return this.lockErrorSendServer; }
            set { this.lockErrorSendServer = value; }
        }

        /// <summary>
        /// [10048005]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        public bool LockErrorSendMail
        {
            get { return this.lockErrorSendMail; }
            set { this.lockErrorSendMail = value; }
        }

        /// <summary>
        /// [10048005]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        public bool LockErrorSendTrap
        {
            get { return this.lockErrorSendTrap; }
            set { this.lockErrorSendTrap = value; }
        }

        /// <summary>
        /// ローラ状態通知設定（サーバ通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType RollerStatusSendServerCondition
        {
            // Roller status condition for server notices; Save stores it lowercased, and a value
            // outside NOP, OVER and BOTH makes ConvertSendConditionToString throw, which stops the
            // whole save.
            get { return this.rollerStatusSendServerCondition; }
            set { this.rollerStatusSendServerCondition = value; }
        }

        /// <summary>
        /// ローラ状態通知設定（メール通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType RollerStatusSendMailCondition
        {
            get { return this.rollerStatusSendMailCondition; }
            set { this.rollerStatusSendMailCondition = value; }
        }

        /// <summary>
        /// ローラ状態通知設定（SNMPトラップ通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType RollerStatusSendTrapCondition
        {
            get { return this.rollerStatusSendTrapCondition; }
            set { this.rollerStatusSendTrapCondition = value; }
        }

        /// <summary>
        /// ローラ交換通知設定（サーバ通知）
        /// </summary>
        public bool ReplaceRollerNotifySendServer
        {
            // Roller-replace flags are plain booleans that start true through their fields and are
            // stored as lowercase true or false.
            get { return this.replaceRollerNotifySendServer; }
            set { this.replaceRollerNotifySendServer = value; }
        }

        /// <summary>
        /// ローラ交換通知設定（メール通知）
        /// </summary>
        public bool ReplaceRollerNotifySendMail
        {
            get { return this.replaceRollerNotifySendMail; }
            set { this.replaceRollerNotifySendMail = value; }
        }

        /// <summary>
        /// ローラ交換通知設定（SNMPトラップ通知）
        /// </summary>
        public bool ReplaceRollerNotifySendTrap
        {
            get { return this.replaceRollerNotifySendTrap; }
            set { this.replaceRollerNotifySendTrap = value; }
        }

        /// <summary>
        /// インク残量状態通知設定（サーバ通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType InkStatusSendServerCondition
        {
            // Ink status conditions start at BOTH and use the same text conversion as the roller
            // conditions.
            get { return this.inkStatusSendServerCondition; }
            set { this.inkStatusSendServerCondition = value; }
        }

        /// <summary>
        /// インク残量状態通知設定（メール通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType InkStatusSendMailCondition
        {
            get { return this.inkStatusSendMailCondition; }
            set { this.inkStatusSendMailCondition = value; }
        }

        /// <summary>
        /// インク残量状態通知設定（SNMPトラップ通知）
        /// </summary>
        public FMASettingAlertCommon.SendConditionType InkStatusSendTrapCondition
        {
            get { return this.inkStatusSendTrapCondition; }
            set { this.inkStatusSendTrapCondition = value; }
        }

        /// <summary>
        /// インク交換通知設定（サーバ通知）
        /// </summary>
        public bool ReplaceInkNotifySendServer
        {
            get { return this.replaceInkNotifySendServer; }
            set { this.replaceInkNotifySendServer = value; }
        }

        /// <summary>
        /// インク交換通知設定（メール通知）
        /// </summary>
        public bool ReplaceInkNotifySendMail
        {
            get { return this.replaceInkNotifySendMail; }
            set { this.replaceInkNotifySendMail = value; }
        }

        /// <summary>
        /// インク交換通知設定（SNMPトラップ通知）
        /// </summary>
        public bool ReplaceInkNotifySendTrap
        {
            get { return this.replaceInkNotifySendTrap; }
            set { this.replaceInkNotifySendTrap = value; }
        }

        /// <summary>
        /// メンテナンス部品情報設定（サーバ通知）
        /// </summary>
        public bool MaintenanceInformationSendServer
        {
            // Starts true through its field; Load replaces it only when
            // MaintenancePartsInfo/Notify/SendServer has non-empty text.
            get { return this.maintenanceInformationSendServer; }
            set { this.maintenanceInformationSendServer = value; }
        }

        /// <summary>
        /// メンテナンス部品情報設定（メール通知）
        /// </summary>
        public bool MaintenanceInformationSendMail
        {
            get { return this.maintenanceInformationSendMail; }
            set { this.maintenanceInformationSendMail = value; }
        }

        /// <summary>
        /// メンテナンス部品情報設定（SNMPトラップ通知）
        /// </summary>
        public bool MaintenanceInformationSendTrap
        {
            get { return this.maintenanceInformationSendTrap; }
            set { this.maintenanceInformationSendTrap = value; }
        }

        #endregion
        #endregion
        #region 内部プロパティ

        #region 固定値

        // デフォルト設定ファイルでしか設定しないパラメータ


        /// <summary>
        /// [38010]アラートをサーバ側に通知する:サーバ通知
        /// </summary>
        private bool uninstallationInkSendServer = true;


        /// <summary>
        /// [38010]SMTPサーバによるアラートメール:メール通知
        /// </summary>
        private bool uninstallationInkSendMail = true;


        /// <summary>
        /// [38010]SNMPによるアラート通知　:SNMPトラップ通知
        /// </summary>
        private bool uninstallationInkSendTrap = true;

        // Default_FMASendErrorList.xml
        private FMASettingAlertCommon.ErrorLevelType dataShortageErrorLevel = FMASettingAlertCommon.ErrorLevelType.Error;
        /// <summary>
        /// Load overwrites this with Error on every call, so the initializer matters only before
        /// the first load.
        /// </summary>
        private FMASettingAlertCommon.ErrorLevelType lockErrorErrorLevel = FMASettingAlertCommon.ErrorLevelType.Error;
        /// <summary>
        /// Roller status conditions start at BOTH and keep it whenever the loaded file lacks the
        /// matching ConsumableInfo/RollerNotify element.
        /// </summary>
        private FMASettingAlertCommon.SendConditionType rollerStatusSendServerCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        private FMASettingAlertCommon.SendConditionType rollerStatusSendMailCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        private FMASettingAlertCommon.SendConditionType rollerStatusSendTrapCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        /// <summary>
        /// Roller-replace flags start true; a file element with false turns them off on load.
        /// </summary>
        private bool replaceRollerNotifySendServer = true;
        private bool replaceRollerNotifySendMail = true;
        private bool replaceRollerNotifySendTrap = true;
        /// <summary>
        /// Ink status conditions start at BOTH, and an empty or absent InklevelNotify element
        /// leaves them so.
        /// </summary>
        private FMASettingAlertCommon.SendConditionType inkStatusSendServerCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        private FMASettingAlertCommon.SendConditionType inkStatusSendMailCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        private FMASettingAlertCommon.SendConditionType inkStatusSendTrapCondition = FMASettingAlertCommon.SendConditionType.BOTH;
        /// <summary>
        /// Ink-replace flags start true and are written back as lowercase text on save.
        /// </summary>
        private bool replaceInkNotifySendServer = true;
        private bool replaceInkNotifySendMail = true;
        private bool replaceInkNotifySendTrap = true;
        /// <summary>
        /// Maintenance flags start true, the same as the other consumable notices.
        /// </summary>
        private bool maintenanceInformationSendServer = true;
        private bool maintenanceInformationSendMail = true;
        private bool maintenanceInformationSendTrap = true;

        #endregion

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 標準コンストラクタ
        /// </summary>
        public FMASettingAlertXML()
        {
            // Tag passed to the trace calls of this constructor.
            string methodName = "FMASettingAlertXML.FMASettingAlertXML";
            // Traced before the path lookups, so a failed lookup still shows this start line in
            // the trace.
            FMASettingAlertCommon.traceDateil(methodName, "Start.");

            // Declared outside the try so that the empty-value check after it can use both
            // results.
            string fmaAgentDir;
            string fmaInstdir;
            // Any exception from either lookup is traced and rethrown unchanged, so construction
            // fails and neither path field is set.
            try{
                // レジストリキー"CommonAppLocation"/"AgentInstallPath"の値を取得
                fmaAgentDir = FMACommonLib.GetAgentCommonAppLocation();
                fmaInstdir = FMACommonLib.GetAgentInstallLocation();
            }
            catch(Exception ex){
                FMASettingAlertCommon.traceError(methodName, "It fails to read the registry.");
                FMASettingAlertCommon.traceException(methodName, ex);
                throw;
            }
            
            // A lookup that returns null or an empty string fails construction with an Internal
            // FMAException, because both file paths below are built from these values.
            if (string.IsNullOrEmpty(fmaAgentDir) || string.IsNullOrEmpty(fmaInstdir)){
                FMASettingAlertCommon.traceError(methodName, "Failed getting registry value.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal,
                                       "Failed getting registry value");
            }
            // XMLのパスを決める
            fmaSendErrorListXMLPath = fmaAgentDir + "FMASendErrorList.xml";
            // Plain concatenation with no separator inserted: each directory value is used as a
            // prefix exactly as returned, so an install value of D:\Agent\ gives
            // D:\Agent\Default_FMASendErrorList.xml.
            defaultFMASendErrorListXMLPath = fmaInstdir + "Default_FMASendErrorList.xml";

            // Both resolved paths are traced, which shows which files later loads and saves will
            // use.
            FMASettingAlertCommon.traceDateil(methodName, "Sucess." + "fmaSendErrorListXMLPath=" + fmaSendErrorListXMLPath +
                                             ",defaultFMASendErrorListXMLPath=" + defaultFMASendErrorListXMLPath);
        }


        #endregion

        #region 読込み処理

        /// <summary>
        /// FMASendErrorListXMLファイルを読込む
        /// </summary>
        public void LoadFMASendErrorList(FMASettingAlertCommon.ReadXmlType type)
        {
            // Set by the switch below; every case assigns it before the private overload is
            // called.
            string xmlFileName = null;
            // Default selects the install-directory file; every other ReadXmlType value falls to
            // the per-agent file.
            switch (type)
            {
                case FMASettingAlertCommon.ReadXmlType.Default:
                    {
                        xmlFileName = defaultFMASendErrorListXMLPath;
                    }
                    break;
                default:
                    {
                        xmlFileName = fmaSendErrorListXMLPath;
                    }
                    break;
            }

            // The private overload does all parsing and field assignment; this method only picks
            // the path.
            LoadFMASendErrorList(xmlFileName);
        }

        /// <summary>
        /// FMASendErrorListXMLファイルを読込む
        /// </summary>
        /// <param name="xmlPath">読込元のファイルパス</param>
        private void LoadFMASendErrorList(string xmlPath)
        {
            string methodName = "FMASettingAlertXML.LoadFMASendErrorList";
            // Start and end traces bracket the whole read; a failure produces error traces instead
            // of the end line.
            FMASettingAlertCommon.traceDateil(methodName, "Start.");

            // The error ID and text being parsed are kept in errorCode and str so that each catch
            // below can put them in its message.
            XmlDocument xmlDoc = null;
            string errorCode = null;
            string str = null;

            #region FMASendErrorListXMLの読込み
            // Open or parse failures are traced with the path and rethrown unchanged; no field has
            // been assigned yet, so the object keeps its previous settings.
            try
            {
                // FMASendErrorリストを開く
                xmlDoc = new XmlDocument();
                // The stream is disposed right after Load, so the file is not held open while
                // values are taken from the in-memory document.
                using (FileStream fileStream = FMACommonLib.OpenFileToRead(xmlPath))
                {
                    xmlDoc.Load(fileStream);
                }
            }
            catch (Exception ex)
            {
                FMASettingAlertCommon.traceError(methodName, "XML file was not exist. XmlFileName=" + xmlPath);
                FMASettingAlertCommon.traceException(methodName, ex);
                throw;
            }
            #endregion

            // Values are applied one at a time: if a later value is bad, the fields set earlier in
            // this block keep their new values while the rest keep their old ones.
            try
            {
                /* エラーコード別エラー種別設定 */
                // 38001:紙詰まりエラー
                errorCode = ID_DETECTIONJAM;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                // Missing element: ReadXML returns an empty string, the check below skips it, and
                // the field keeps what it held, for example the enum's zero value on a fresh
                // object or the level from a previous load.
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // GetErrorLevel accepts Warning or Error in any case; other text throws,
                        // and the catch turns that into an IncorrectFormat error naming the XPath
                        // and the text.
                        this.detectionJamErrorLevel = this.GetErrorLevel(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "detectionJamErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    // The message is built from the formatted XPath and the raw text; a Type of
                    // Fatal yields the jam Type path followed by is illegal.str=Fatal.
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // bool.Parse accepts true or false in any case, with surrounding white
                        // space trimmed; text such as 1 or yes throws FormatException, which this
                        // catch reports as IncorrectFormat.
                        this.detectionJamSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "detectionJamSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Same pattern for mail: an absent or empty SendMail element leaves the
                        // flag unchanged.
                        this.detectionJamSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "detectionJamSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The trap flag is read last for this error ID, after which errorCode
                        // moves to the next ID.
                        this.detectionJamSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "detectionJamSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38002:カバーオープンエラー
                errorCode = ID_OPENCOVER;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Cover-open repeats the same four reads in the same order, Type then
                        // SendServer, SendMail and SendTrap; the DetailCode element is not read.
                        this.openCoverErrorLevel = this.GetErrorLevel(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "openCoverErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // True or FALSE parse as well; the path named in a failure message comes
                        // from the same format call used for the read.
                        this.openCoverSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "openCoverSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.openCoverSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "openCoverSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.openCoverSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "openCoverSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38003:給紙エラー
                errorCode = ID_NOPAPER;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Paper errors follow the identical pattern; only errorCode and the target
                        // fields change.
                        this.noPaperErrorLevel = this.GetErrorLevel(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "noPaperErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.noPaperSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "noPaperSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.noPaperSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "noPaperSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.noPaperSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "noPaperSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38007:重送エラー
                errorCode = ID_MULTFEED;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // errorCode was set just above, so a failure here names the multifeed path
                        // in its message.
                        this.multFeedErrorLevel = this.GetErrorLevel(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "multFeedErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.multFeedSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "multFeedSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.multFeedSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "multFeedSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.multFeedSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "multFeedSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38008:ジャム検知センサエラー
                errorCode = ID_DIRTSENSOR;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // A file written by Save holds Warning or Error here, and both are
                        // accepted.
                        this.dirtSensorErrorLevel = this.GetErrorLevel(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dirtSensorErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.dirtSensorSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dirtSensorSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.dirtSensorSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dirtSensorSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.dirtSensorSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dirtSensorSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38010:インク未装着
                errorCode = ID_UNINSTALLATIONINK;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The ink level starts at the enum's zero value, unlike the ink flags
                        // below, whose fields start true.
                        this.uninstallationInkErrorLevel = this.GetErrorLevel(str);
                    }

                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "uninstallationInkErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Overrides the true default only when the file has text; an absent
                        // element keeps true.
                        this.uninstallationInkSendServer = bool.Parse(str);
                    }

                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "uninstallationInkSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.uninstallationInkSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "uninstallationInkSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.uninstallationInkSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "uninstallationInkSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 38013:データ不足
                errorCode = ID_DATASHORTAGE;
                // エラー種別
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_TYPE, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The data-shortage level keeps its Error default when the Type element is
                        // missing.
                        this.dataShortageErrorLevel = this.GetErrorLevel(str);
                    }

                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dataShortageErrorLevel is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_TYPE, errorCode), str));
                }
                // 状態通知サーバ立会い遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Data-shortage flags keep false when their elements are missing.
                        this.dataShortageSendServer = bool.Parse(str);
                    }

                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dataShortageSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), str));
                }
                // メールサーバ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.dataShortageSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dataShortageSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), str));
                }
                // SNMPトラップ遠隔送信
                str = ReadXML(xmlDoc, string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode));
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.dataShortageSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "dataShortageSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), str));
                }

                // 10048005：ロック
                errorCode = ID_LOCKERROR;
                // The lock level is not taken from the file; it is forced to Error on every load.
                this.lockErrorErrorLevel = FMASettingAlertCommon.ErrorLevelType.Error;
                // The path starts with //, so the lock ID is searched for in an ExceptErrorList
                // anywhere in the document. A match means the lock error is excluded and all three
                // flags go false; no match sets all three true. The element's text is never read.
                if (IsExistsReadXML(xmlDoc, string.Format(TAG_EXCEPTERRLIST_ERRCODE, errorCode)))
                {
                    this.lockErrorSendServer = false;
                    this.lockErrorSendMail = false;
                    this.lockErrorSendTrap = false;
                }
                else
                {
                    // No match turns all three on, so a file with no exception list, or one
                    // without this ID, enables lock alerts.
                    this.lockErrorSendServer = true;
                    this.lockErrorSendMail = true;
                    this.lockErrorSendTrap = true;
                }

                /* ローラ状態通知設定 */
                // サーバ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER);
                // GetSendCondition maps NOP, OVER or BOTH ignoring case; other text throws, and
                // the catch reports the tag constant, since no error ID is involved here.
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.rollerStatusSendServerCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "RollerStatusSendServerCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER, str));
                }
                // メール通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.rollerStatusSendMailCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "RollerStatusSendMailCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL, str));
                }
                // SNMPトラップ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.rollerStatusSendTrapCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "RollerStatusSendTrapCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP, str));
                }

                /* ローラ交換通知設定 */
                // サーバ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Roller-replace flags are plain booleans, unlike the roller status
                        // conditions read above.
                        this.replaceRollerNotifySendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceRollerNotifySendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    // These paths have no {0}, so string.Format returns them unchanged, and
                    // errorCode, still holding the lock ID, does not appear in the message.
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER, errorCode), str));
                }
                // メール通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.replaceRollerNotifySendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceRollerNotifySendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL, errorCode), str));
                }
                // SNMPトラップ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.replaceRollerNotifySendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceRollerNotifySendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP, errorCode), str));
                }

                /* インク残量状態通知設定 */
                // サーバ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Ink level conditions use the same converter as the roller ones and keep
                        // BOTH when the element is absent.
                        this.inkStatusSendServerCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "inkStatusSendServerCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER, str));
                }
                // メール通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.inkStatusSendMailCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "inkStatusSendMailCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL, str));
                }
                // SNMPトラップ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.inkStatusSendTrapCondition = this.GetSendCondition(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "inkStatusSendTrapCondition is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP, str));
                }

                /* インク交換通知設定 */
                // サーバ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Ink-replace flags keep their true defaults when the elements are absent.
                        this.replaceInkNotifySendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceInkNotifySendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER, errorCode), str));
                }
                // メール通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.replaceInkNotifySendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceInkNotifySendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL, errorCode), str));
                }
                // SNMPトラップ通知
                str = ReadXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.replaceInkNotifySendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "replaceInkNotifySendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", string.Format(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP, errorCode), str));
                }

                /* メンテナンス部品情報設定 */
                // サーバ通知
                str = ReadXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Maintenance flags are read last; a failure here leaves the fields
                        // already read in this call with their new values.
                        this.maintenanceInformationSendServer = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "maintenanceInformationSendServer is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER, str));
                }
                // メール通知
                str = ReadXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.maintenanceInformationSendMail = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "maintenanceInformationSendMail is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL, str));

                }
                // SNMPトラップ通知
                str = ReadXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP);
                try
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        this.maintenanceInformationSendTrap = bool.Parse(str);
                    }
                }
                catch (Exception ex)
                {
                    FMASettingAlertCommon.traceError(methodName, "maintenanceInformationSendTrap is illegal." + "str=" + str);
                    FMASettingAlertCommon.traceException(methodName, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                            String.Format("{0} is illegal." + "str={1}", TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP, str));
                }

            }
            catch (Exception ex)
            {
                // Both the FMAExceptions raised above and any other failure reach this catch, are
                // traced once more and are rethrown unchanged.
                FMASettingAlertCommon.traceError(methodName, "Failed to read XML.");
                FMASettingAlertCommon.traceException(methodName, ex);
                throw;
            }

            // Reached only when every value above was absent or valid.
            FMASettingAlertCommon.traceDateil(methodName, "End.");
        }

        /// <summary>
        /// 送信条件を変換する
        /// </summary>
        /// <param name="value">送信条件</param>
        /// <returns>送信条件の列挙値</returns>
        private FMASettingAlertCommon.SendConditionType GetSendCondition(string value)
        {
            // string.Compare with ignoreCase true is checked in the order NOP, OVER, BOTH; for
            // example, over returns SendConditionType.OVER.
            if (string.Compare(value, CONSUMABLE_ALERT_NOP, true) == 0)
            {
                return FMASettingAlertCommon.SendConditionType.NOP;
            }
            else if (string.Compare(value, CONSUMABLE_ALERT_OVER, true) == 0)
            {
                return FMASettingAlertCommon.SendConditionType.OVER;
            }
            else if (string.Compare(value, CONSUMABLE_ALERT_BOTH, true) == 0)
            {
                return FMASettingAlertCommon.SendConditionType.BOTH;
            }
            else
            {
                // Any other text falls through to here and throws IncorrectFormat with the value
                // in the message.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                        String.Format("The value is invalid." + "value={0}", value));
            }
        }

        /// <summary>
        /// ErrorLevelに変換する
        /// </summary>
        /// <param name="value">文字列値</param>
        /// <returns>ErrorLevelの列挙値</returns>
        private FMASettingAlertCommon.ErrorLevelType GetErrorLevel(string value)
        {
            // Warning is tested first, then Error, both ignoring case; for example, ERROR returns
            // ErrorLevelType.Error.
            if (string.Compare(value, ERRORLIST_ERRORLEVEL_WARNING, true) == 0)
            {
                return FMASettingAlertCommon.ErrorLevelType.Warning;
            }
            else if (string.Compare(value, ERRORLIST_ERRORLEVEL_ERROR, true) == 0)
            {
                return FMASettingAlertCommon.ErrorLevelType.Error;
            }
            else
            {
                // Unrecognized text throws; the caller in Load wraps this in its own
                // IncorrectFormat exception that names the XPath.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                                        String.Format("The value is invalid." + "value={0}", value));
            }
        }

        /// <summary>
        /// XMLファイルの値を読込む
        /// </summary>
        private string ReadXML(XmlDocument xmlDoc, string elementPath)
        {
            // Used only as the tag for the trace below.
            string methodName = "FMASettingAlertXML.ReadXML";

            // ノードをたどって値を読込む
            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(elementPath);

            // ノードがない場合
            if (node == null)
            {
                // A missing node is traced at detail level and returned as an empty string, which
                // Load treats like an empty element: the field is left unchanged.
                FMASettingAlertCommon.traceDateil(methodName, "Selected element was not exist. ElementName=" + elementPath);
                return "";
            }

            // InnerText joins all descendant text, so an element with child markup still yields
            // one string.
            return node.InnerText;
        }

        /// <summary>
        /// Presence test only: it returns true when the XPath matches any node, whatever its text,
        /// so an empty ErrorCode element with the right ID attribute counts.
        /// </summary>
        private bool IsExistsReadXML(XmlDocument xmlDoc, string elementPath)
        {
            // ノードをたどって値を読込む
            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(elementPath);

            // ノードがない場合
            if (node == null)
            {
                return false;
            }

            return true;

        }

        #endregion

        #region 書込み処理

        /// <summary>
        /// FMASendErrorListXMLファイルを書込む
        /// </summary>
        public void SaveFMASendErrorList()
        {

            // 開始ログ
            string methodName = "FMASettingAlertXML.SaveFMASendErrorList";
            // Start and end traces bracket the save; a failure shows error traces instead of the
            // end line.
            FMASettingAlertCommon.traceDateil(methodName, "Start.");

            XmlDocument xmlDoc = null;
            // errorCode holds the current error ID so that each formatted path below targets that
            // ID's ErrorCode element.
            string errorCode = null;
            string str = null;

            #region FMASendErrorListXMLの読込み
            try
            {
                xmlDoc = new XmlDocument();
                // The save starts from the per-agent file on disk rather than an empty document,
                // so elements this class does not manage are kept; a missing or unreadable file
                // stops the save here and the exception is rethrown.
                using (FileStream fileStream = FMACommonLib.OpenFileToRead(this.fmaSendErrorListXMLPath))
                {
                    xmlDoc.Load(fileStream);
                }
            }
            catch (Exception ex)
            {
                FMASettingAlertCommon.traceError(methodName, "XML file was not exist. XmlFileName=" + this.fmaSendErrorListXMLPath);
                FMASettingAlertCommon.traceException(methodName, ex);
                throw;
            }
            #endregion

            // All edits go to the in-memory document first, and the file is written only by
            // SaveXMLFile at the end, so an exception before that leaves the file on disk as it
            // was.
            try
            {
                /* エラーコード別エラー種別設定 */
                // 38001:紙詰まりエラー
                errorCode = ID_DETECTIONJAM;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.detectionJamErrorLevel);
                // The error level is written as Warning or Error; WriteXML creates the
                // SendErrorList ErrorCode element with its ID attribute if it is missing.
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.detectionJamSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.detectionJamSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.detectionJamSendTrap.ToString().ToLower());

                // 38002:カバーオープンエラー
                errorCode = ID_OPENCOVER;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.openCoverErrorLevel);
                // Each error ID also gets a DetailCode element holding the same constant
                // upper-cased, and the three flags as lowercase text, so False is stored as false.
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.openCoverSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.openCoverSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.openCoverSendTrap.ToString().ToLower());

                // 38003:給紙エラー
                errorCode = ID_NOPAPER;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.noPaperErrorLevel);
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.noPaperSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.noPaperSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.noPaperSendTrap.ToString().ToLower());

                // 38007:重送エラー
                errorCode = ID_MULTFEED;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.multFeedErrorLevel);
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.multFeedSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.multFeedSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.multFeedSendTrap.ToString().ToLower());

                // 38008:ジャム検知センサエラー
                errorCode = ID_DIRTSENSOR;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.dirtSensorErrorLevel);
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.dirtSensorSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.dirtSensorSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.dirtSensorSendTrap.ToString().ToLower());

                // 38010:インク未装着
                errorCode = ID_UNINSTALLATIONINK;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.uninstallationInkErrorLevel);
                // The ink flags written here are the fields that start true, so an object that was
                // never loaded writes true for them.
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.uninstallationInkSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.uninstallationInkSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.uninstallationInkSendTrap.ToString().ToLower());

                // 38013:データ不足
                errorCode = ID_DATASHORTAGE;
                // エラー種別
                str = this.ConvertErrorLevelToString(this.dataShortageErrorLevel);
                // The data-shortage level starts at Error, so an object that was never loaded
                // writes Error here.
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_TYPE, errorCode), str);
                // 追加346
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_DETAILCODE, errorCode), TEMPORARYERROR_DETAILCODE.ToUpper());
                // 状態通知サーバ立会い遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDSERVER, errorCode), this.dataShortageSendServer.ToString().ToLower());
                // メールサーバ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDMAIL, errorCode), this.dataShortageSendMail.ToString().ToLower());
                // SNMPトラップ遠隔送信
                WriteXML(xmlDoc, String.Format(TAG_ERRCODE_CODE_SENDTRAP, errorCode), this.dataShortageSendTrap.ToString().ToLower());

                // 10048005：ロック
                errorCode = ID_LOCKERROR;
                // Lock exclusion is stored as the presence of an ErrorCode element in
                // ExceptErrorList: a false server flag adds it with null text, a true flag removes
                // it.
                if (!this.lockErrorSendServer)
                {
                    //XMLライティング
                    WriteXML(xmlDoc, String.Format(TAG_EXCEPTERRLIST_ERRCODE, errorCode), null);
                }
                else
                {
                    // 存在しないタグなら何もしない
                    RemoveXML(xmlDoc, String.Format(TAG_EXCEPTERRLIST_ERRCODE, errorCode));
                }

                /* ローラ状態通知設定 */
                // サーバ通知
                str = this.ConvertSendConditionToString(this.rollerStatusSendServerCondition);
                // Send conditions are lowercased on write, so BOTH becomes both, and Load's
                // case-insensitive compare reads it back as BOTH.
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER, str.ToLower());
                // メール通知
                str = this.ConvertSendConditionToString(this.rollerStatusSendMailCondition);
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL, str.ToLower());
                // SNMPトラップ通知
                str = this.ConvertSendConditionToString(this.rollerStatusSendTrapCondition);
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP, str.ToLower());

                /* ローラ交換通知設定 */
                // サーバ通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER, this.replaceRollerNotifySendServer.ToString().ToLower());
                // メール通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL, this.replaceRollerNotifySendMail.ToString().ToLower());
                // SNMPトラップ通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP, this.replaceRollerNotifySendTrap.ToString().ToLower());

                /* インク残量状態通知設定 */
                // サーバ通知
                str = this.ConvertSendConditionToString(this.inkStatusSendServerCondition);
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER, str.ToLower());
                // メール通知
                str = this.ConvertSendConditionToString(this.inkStatusSendMailCondition);
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL, str.ToLower());
                // SNMPトラップ通知
                str = this.ConvertSendConditionToString(this.inkStatusSendTrapCondition);
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP, str.ToLower());

                /* インク交換通知設定 */
                // サーバ通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER, this.replaceInkNotifySendServer.ToString().ToLower());
                // メール通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL, this.replaceInkNotifySendMail.ToString().ToLower());
                // SNMPトラップ通知
                WriteXML(xmlDoc, TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP, this.replaceInkNotifySendTrap.ToString().ToLower());

                /* メンテナンス部品情報設定 */
                // サーバ通知
                WriteXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER, this.maintenanceInformationSendServer.ToString().ToLower());
                // メール通知
                WriteXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL, this.MaintenanceInformationSendMail.ToString().ToLower());
                // SNMPトラップ通知
                WriteXML(xmlDoc, TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP, this.maintenanceInformationSendTrap.ToString().ToLower());

                // Only reached when every preceding conversion and write succeeded.
                this.SaveXMLFile(xmlDoc);
            }
            catch (Exception ex)
            {
                FMASettingAlertCommon.traceError(methodName, "Failed to write XML.");
                FMASettingAlertCommon.traceException(methodName, ex);
                throw;
            }

            // Written only after SaveXMLFile returns, so this line in the trace means the file was
            // saved.
            FMASettingAlertCommon.traceDateil(methodName, "End.");
            return;
        }

        /// <summary>
        /// 送信条件を文字列に変換する
        /// </summary>
        /// <param name="type">送信条件の列挙値</param>
        /// <returns>送信条件の文字列値</returns>
        private string ConvertSendConditionToString(FMASettingAlertCommon.SendConditionType type)
        {
            // Maps to the upper-case constants; the callers in Save lowercase the result.
            switch (type)
            {
                case FMASettingAlertCommon.SendConditionType.NOP:
                    {
                        return CONSUMABLE_ALERT_NOP;
                    }
                case FMASettingAlertCommon.SendConditionType.OVER:
                    {
                        return CONSUMABLE_ALERT_OVER;
                    }
                case FMASettingAlertCommon.SendConditionType.BOTH:
                    {
                        return CONSUMABLE_ALERT_BOTH;
                    }
                // A value that is not NOP, OVER or BOTH, such as one cast from an integer, throws,
                // which aborts the whole save before anything is written.
                default:
                    {
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                            String.Format("The value is invalid." + "type={0}", type));
                    }
            }
        }

        /// <summary>
        /// ErrorLevelを文字列に変換する
        /// </summary>
        /// <param name="type">列挙値</param>
        /// <returns>文字列値</returns>
        private string ConvertErrorLevelToString(FMASettingAlertCommon.ErrorLevelType type)
        {
            // Returns the same casing GetErrorLevel accepts, so a saved level loads back
            // unchanged.
            switch (type)
            {
                case FMASettingAlertCommon.ErrorLevelType.Warning:
                    {
                        return ERRORLIST_ERRORLEVEL_WARNING;
                    }
                case FMASettingAlertCommon.ErrorLevelType.Error:
                    {
                        return ERRORLIST_ERRORLEVEL_ERROR;
                    }
                // A level that is neither Warning nor Error throws, which aborts the save before
                // the file is touched.
                default:
                    {
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat,
                            String.Format("The value is invalid." + "type={0}", type));
                    }
            }
        }
        /// <summary>
        /// Elementパスに値を設定する
        /// </summary>
        private void WriteXML(XmlDocument xmlDoc, string ElementPath, string WriteValue)
        {
            // ノードをたどって値を読込む
            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(ElementPath);

            // ノードがない場合
            if (node == null)
            {
                // 不足しているタグを作る
                XmlNode parentNode = null;          // 親ノード

                // 上のタグから調べて、探すタグが既にあるか調べる
                string[] tags = ElementPath.Split('/');     // Eleメントパスを区切って配列にする
                // index starts at the last segment; SendErrorList/ErrorCode[@ID='A']/Type splits
                // into three tags, so index is 2.
                int index = tags.Length - 1;

                string path = ElementPath;
                // Walks up one segment per pass, cutting path at its last slash, until an existing
                // ancestor is found; index ends at that ancestor's position, or at 0 with
                // parentNode null when no prefix exists.
                while(index > 0)
                {
                    index--;
                    // パスの末端から探索する
                    int lastIndex = path.LastIndexOf("/");
                    // For //ExceptErrorList the last slash is at position 1, so path becomes /,
                    // which selects the document node itself.
                    path = path.Substring(0, lastIndex);

                    // 親ノードを探す
                    parentNode = xmlDoc.DocumentElement.SelectSingleNode(path);

                    // 親タグ発見したら、階層検索ストップ
                    if (parentNode != null)
                    {
                        // With SendErrorList/ErrorCode[@ID='A'] already present, the loop stops at
                        // index 1 and only Type is created below.
                        break;
                    }
                }

                // 文書ノードまで遡った場合は、ルート要素を親とする
                if (parentNode is XmlDocument)
                {
                    // Reached in the // case: the document node cannot take another element, so
                    // the root element is used, and with index 1 creation starts at tags[2],
                    // ExceptErrorList.
                    parentNode = xmlDoc.DocumentElement;
                }

                // 親ノードがない場合には、上のタグから作成する
                if (parentNode == null)
                {
                    // DocumentNodeに1個目のタグを作る
                    XmlElement rootEle = xmlDoc.DocumentElement;                    // DocumentNode(ネストの一番上のタグ)
                    // No prefix exists: tags[0] is created under the root and becomes the parent,
                    // while index stays 0 so that the loop below builds tags[1] onward.
                    XmlElement ele = xmlDoc.CreateElement(tags[0]);                 // 不足タグ作成
                    rootEle.AppendChild(ele);                                       // ネストの一番上に追加
                    // No node of this name existed before, so the select finds the element just
                    // appended.
                    parentNode = xmlDoc.DocumentElement.SelectSingleNode(tags[0]);  // 親ノードの検索
                }

                // 親タグまで辿ってきたので、最後のタグを追加する
                var tagName = "";                           // 作成エレメント名
                var attName = "";                           // 作成属性名
                var attValue = "";                          // 作成属性値
                // Creates each missing segment from index plus one to the last; with only
                // SendErrorList present, ErrorCode with ID A and then Type are created, and the
                // last one created is the node written below.
                while (index < tags.Length - 1)
                { 
                    // 順番通り、次のタグの値を取得しながら、子ノードを作る
                    index++;
                    // Splits a segment like ErrorCode[@ID='A'] into name ErrorCode, attribute ID
                    // and value A; a plain segment like Type leaves the attribute empty.
                    GetXMLValues(tags[index], out tagName, out attName, out attValue);
                    XmlElement ele = xmlDoc.CreateElement(tagName);                 // 不足タグ作成
                    if (!string.IsNullOrEmpty(attName))
                    {
                        // Setting the attribute lets the predicate in path match the new element
                        // when it is re-selected below.
                        ele.SetAttribute(attName, attValue);
                    }
                    // The new element is appended as the parent's last child, after any existing
                    // siblings.
                    parentNode.AppendChild(ele);                                // 親ノードに子ノードを追加

                    // 読込み位置更新
                    path = path + "/" + tags[index];

                    // ノード獲得
                    node = xmlDoc.DocumentElement.SelectSingleNode(path);                     // 作成したノードの検索
                    // After the final pass, node is the newly created leaf, which the assignment
                    // below fills with WriteValue.
                    parentNode = node;                 // 作った子ノードが次の親ノード
                }
            }

            // XMLにライティング
            node.InnerText = WriteValue;
        }

        /// <summary>
        /// XMLファイルを書き出す
        /// </summary>
        /// <param name="xmlDoc"></param>
        private void SaveXMLFile(XmlDocument xmlDoc)
        {
            // Tag for the start trace; retries are logged through FMATrace instead.
            string methodName = "FMASettingAlertXML.SaveXMLFile";
            // 開始ログ
            FMASettingAlertCommon.traceDateil(methodName, "Start.");
            // Up to 20 attempts; each failure waits 300 ms, so 20 failures spend 6000 ms waiting
            // before the last exception is rethrown.
            int retryCount = 0;
            while (retryCount < 20)
            {
                try
                {
                    // ファイルを作る
                    xmlDoc.Save(this.fmaSendErrorListXMLPath);
                    // A successful save ends the loop at once.
                    break;
                }
                catch
                {
                    // ログ出力要求を行う。
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Write XML Retry");
                    // 失敗したら、少し待っていて、リトライする
                    Thread.Sleep(300);
                    retryCount++;
                    // On the 20th failure the current exception is rethrown to
                    // SaveFMASendErrorList, whose catch traces it and rethrows it again.
                    if (retryCount >= 20)
                    {
                        throw;
                    }
                }
            }
            // Reached only after a successful save, since the last failure throws.
            return;
        }

        /// <summary>
        /// "Element[@attribute="val"]"という形式を「Element」「attribute」「val」に分解する
        /// </summary>
        /// <param name="str">XML設定値</param>
        /// <param name="element">エレメント名</param>
        /// <param name="attribute">属性名</param>
        /// <param name="attributeValue">属性値</param>
        private void GetXMLValues(string str, out string element, out string attribute, out string attributeValue)
        {
            // Outputs are preset to empty strings, so the no-match path only needs to set element.
            element = "";
            attribute = "";
            attributeValue = "";

            // パターンの作成
            string pattern;
            // The lazy groups take the shortest text before [@, then up to =', then up to '];
            // ErrorCode[@ID='A'] gives ErrorCode, ID and A.
            pattern = @"(?<element>.*?)\[@(?<attribute>.*?)='(?<attributeValue>.*?)']";
            Regex reg = new Regex(pattern);

            // マッチングの実行
            Match ma = reg.Match(str);

            // Without a bracketed predicate the match fails and the whole segment becomes the
            // element name, for example Type.
            if (ma.Success)
            {
                //属性値が見つかった場合
                element = ma.Groups["element"].Value;
                attribute = ma.Groups["attribute"].Value;
                attributeValue = ma.Groups["attributeValue"].Value;
            }
            else
            {
                //属性値が見つからなかった場合
                element = str;
            }
            // Always returns with element set; attribute and attributeValue are empty unless the
            // pattern matched.
            return;
        }

        /// <summary>
        /// XMLファイルから指定された要素を削除する
        /// </summary>
        private void RemoveXML(XmlDocument xmlDoc, string ElementPath)
        {
            // ノードをたどって値を読込む
            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode(ElementPath);

            // ノードがない場合
            if (node == null)
            {
                // Removing an absent element does nothing, so Save can call this whether or not
                // the lock ID is listed.
                return;
            }

            // 削除
            XmlNode parentNode = node.ParentNode;
            // Only the first matching node is removed; the ExceptErrorList parent stays in place
            // even if it becomes empty.
            parentNode.RemoveChild(node);
            return;
        }

        #endregion



    }//Classの閉じ括弧
}//namespaceの閉じ括弧
