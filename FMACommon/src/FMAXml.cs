/*
 * Creates, reads and edits the agent's XML settings and state files on disk. A derived class picks
 * one file type through the protected constructor. The constructor resolves the folder, fixes
 * XmlFilePath and, for most types, writes a default skeleton or copies a default file when none
 * exists. After that, ReadXML, ReadXMLForMultiValue, WriteXML, ExistXMLElement and RemoveAllXML
 * each load the whole file again, evaluate an XPath relative to the root element and, in the
 * writing helpers, save the whole document back with a bounded retry. No document is cached
 * between calls, so each call sees the file as it is on disk. InitXMLFile deletes the file and
 * regenerates the skeleton for the types that have a Create method.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;
    using System.Text.RegularExpressions;
    using System.Threading;
    using jp.co.teldanex.AriesManager.AriesUtil;


    /// <summary>
    /// XMLファイル処理
    /// </summary>
    public class FMAXml
    {
        /// <summary>
        /// Joined with Path.Combine for both UserSettingXML and OldUserSettingXML, so those two
        /// types use the same file name and differ only in the folder the constructor resolves.
        /// Only UserSettingXML gets a default file written when it is missing; an OldUserSettingXML
        /// object simply points at whatever is there.
        /// </summary>
        public const string USER_SETTING_XML = "FMAUser_Setting.xml";
        /// <summary>
        /// Written into XMLInfo/Version by every Create method in this class, not only the
        /// user-setting one. The user, agent, previous-inventory, registered-server and
        /// update-state skeletons therefore all carry this same stamp, and
        /// ReadXML("XMLInfo/Version") on any freshly generated file returns 100.
        /// </summary>
        protected const string USER_XML_VERSION = "100";     // XMLファイルバージョン

        /// <summary>
        /// Joined with Path.Combine onto either the caller's folder or the common application
        /// folder. When no file exists at the result, the constructor writes the full
        /// CreateAgentSettingXML skeleton there; an existing file is used as it is, without any
        /// check of its contents.
        /// </summary>
        public const string AGENT_SETTING_XML = "FMAgent_Setting.xml";
        /// <summary>
        /// Appended to the folder string by plain concatenation, with no separator inserted. The
        /// folder string returned by the common application folder lookup must therefore already
        /// end in a separator for the file to land inside that folder rather than beside it.
        /// </summary>
        private const string PREVINVENTRY_XML = "FMAPrevInventory.xml";
        /// <summary>
        /// Used only by the NewInventoryXML type. A missing file is created through
        /// CreatePrevInventoryXML, so it gets the same FMAPrev_Inventry root and element layout as
        /// the previous-inventory file, and the same element paths work on both files.
        /// </summary>
        protected const string NEWINVENTRY_XML = "FMANewInventory.xml";
        /// <summary>
        /// Looked up in the agent install folder. Neither the constructor nor InitXMLFile ever
        /// creates or resets this file, so every read and write helper throws FMAException for a
        /// device-setting object when the file is absent.
        /// </summary>
        private const string DEVICE_SETTING_XML = "FMADevice_Setting.xml";
        /// <summary>
        /// Created from the DEFAULT_Registed_ServerInfo_ values by CreateRegistedServerInfoXML when
        /// missing at construction, and rebuilt the same way by InitXMLFile, which discards any
        /// values written since.
        /// </summary>
        private const string REGISTED_SERVERINFO_XML = "FMARegisted_ServerInfo.xml";
        /// <summary>
        /// Holds one Product block per FMAUpdateProductId value, written by CreateUpdateStateXML
        /// when the file is missing at construction or reset through InitXMLFile.
        /// </summary>
        protected const string UPDATESTATE_XML = "FMAUpdateState.xml";
        /// <summary>
        /// Never generated by code in this class: when it is missing, the constructor copies
        /// DEFAULT_SEND_ERR_LIST_XML from the install folder to this name, and InitXMLFile returns
        /// early for this type without touching the file.
        /// </summary>
        public const string SEND_ERR_LIST_XML = "FMASendErrorList.xml";
        /// <summary>
        /// The three temporary names only receive a path from the constructor, by concatenation
        /// onto the common application folder. Nothing here creates them, so each read or write
        /// helper throws FMAException until the file has been placed there by other code.
        /// </summary>
        public const string TMP_USER_SETTING_XML = "Tmp_FMAUser_Setting.xml";

        /// <summary>
        /// Temporary agent-setting name. InitXMLFile has no case for its type, so a reset call on
        /// such an object deletes the file and writes nothing back in its place.
        /// </summary>
        public const string TMP_AGENT_SETTING_XML = "Tmp_FMAgent_Setting.xml";
        /// <summary>
        /// Temporary send-error-list name, resolved by concatenation like the other temporary files
        /// and never created or reset by this class.
        /// </summary>
        public const string TMP_SEND_ERR_LIST_XML = "Tmp_FMASendErrorList.xml";
        /// <summary>
        /// Read only as the copy source for a missing SEND_ERR_LIST_XML, combined with the install
        /// folder path. If that copy fails, the constructor throws and no object is produced.
        /// </summary>
        public const string DEFAULT_SEND_ERR_LIST_XML = "Default_FMASendErrorList.xml";
        // ユーザ設定XML定義:デフォルト値
        protected const string DEFAULT_User_Setting_Registration = "false";
        /// <summary>
        /// Of the user-setting defaults, CreateUserSettingXML reads only PortNumber, UpdateInterval
        /// and parentLCID through their constants. All other user-setting elements are written as
        /// literals that repeat these values, so editing one of those constants alone does not
        /// change a newly generated user file.
        /// </summary>
        protected const string DEFAULT_User_Setting_Address = "";
        /// <summary>
        /// Written into Central/PortNumber through this constant, so a change here reaches every
        /// user file generated afterwards. The mail server's port is a separate value further down
        /// in this list.
        /// </summary>
        protected const string DEFAULT_User_Setting_PortNumber = "20444";
        /// <summary>
        /// Matches the literal 0 that CreateUserSettingXML writes into Central/Protocol. That
        /// method does not read this constant.
        /// </summary>
        protected const string DEFAULT_User_Setting_Protocol = "0";
        protected const string DEFAULT_User_Setting_ApplyUpdateAuto = "true";
        protected const string DEFAULT_User_Setting_ConfirmUpdateRegular = "true";
        /// <summary>
        /// Written into Central/UpdateInterval through this constant. This class states no unit for
        /// the value; it only stores the text 360.
        /// </summary>
        protected const string DEFAULT_User_Setting_UpdateInterval = "360";
        protected const string DEFAULT_User_Setting_UpdateDelayTime = "30";
        protected const string DEFAULT_User_Setting_ChangeInstallFolder = "false";
        protected const string DEFAULT_User_Setting_ChangeInstallFolderPath = "";
        /// <summary>
        /// The generated Central/UpdaterLCID gets the literal 9, while MailNotification/parentLCID
        /// gets 09 from DEFAULT_User_Setting_parentLCID. Both parse to the integer 9, but they
        /// compare unequal as strings.
        /// </summary>
        protected const string DEFAULT_User_Setting_UpdaterLCID = "9";
        protected const string DEFAULT_User_Setting_UpdateReadyBalloonOnly = "true";
        protected const string DEFAULT_User_Setting_UpdateDownloadErrContinue = "false";
        protected const string DEFAULT_User_Setting_ServerSideRegistered = "false";
        /// <summary>
        /// The MailNotification section of the generated file holds MailNotifyControl, the
        /// addresses, code page, mail-server and authentication elements, parentLCID,
        /// SenderMailAddress and an empty AdditionalMailHeader. Apart from parentLCID, all of them
        /// are written as literals.
        /// </summary>
        protected const string DEFAULT_User_Setting_MailNotifyControl = "false";
        protected const string DEFAULT_User_Setting_ToMailAddress = "";
        protected const string DEFAULT_User_Setting_FromMailAddress = "";
        protected const string DEFAULT_User_Setting_CharCodePage = "";
        protected const string DEFAULT_User_Setting_SMTPAddress = "";
        /// <summary>
        /// The literal 25 written into MailNotification/SMTPPortNumber is the well-known SMTP port;
        /// this constant holds the same text but is not read by CreateUserSettingXML.
        /// </summary>
        protected const string DEFAULT_User_Setting_SMTPPortNumber = "25";
        protected const string DEFAULT_User_Setting_NeedSrvAuthority = "false";
        protected const string DEFAULT_User_Setting_AuthorityUserID = "";
        protected const string DEFAULT_User_Setting_AuthorityPassword = "";
        /// <summary>
        /// Read by CreateUserSettingXML for MailNotification/parentLCID. Unlike the UpdaterLCID
        /// value, it carries a leading zero.
        /// </summary>
        protected const string DEFAULT_User_Setting_parentLCID = "09";
        protected const string DEFAULT_User_Setting_SenderMailAddress = "";
        /// <summary>
        /// CreateUserSettingXML writes no element named after any of the MailNotification_ values
        /// from here down to LastNotifyThroughput. Until something writes them, ReadXML on their
        /// paths returns an empty string and ExistXMLElement returns false. The first WriteXML on
        /// such a path builds the missing elements under the deepest ancestor that already exists.
        /// </summary>
        protected const string DEFAULT_User_Setting_MailNotification_SendScannerInfo = "false";
        protected const string DEFAULT_User_Setting_MailNotification_Name = "true";
        protected const string DEFAULT_User_Setting_MailNotification_IPAddress = "true";
        protected const string DEFAULT_User_Setting_MailNotification_Model = "true";
        protected const string DEFAULT_User_Setting_MailNotification_SerialNo = "true";
        protected const string DEFAULT_User_Setting_MailNotification_MacAddress = "true";
        protected const string DEFAULT_User_Setting_MailNotification_OSName = "true";
        protected const string DEFAULT_User_Setting_MailNotification_CollectedDatetime = "true";
        protected const string DEFAULT_User_Setting_MailNotification_InitialUse = "true";
        protected const string DEFAULT_User_Setting_MailNotification_Interface = "true";
        protected const string DEFAULT_User_Setting_MailNotification_TotalThroughput = "true";
        protected const string DEFAULT_User_Setting_MailNotification_ConsumableInfo = "true";
        protected const string DEFAULT_User_Setting_MailNotification_OperatingStatus = "true";
        protected const string DEFAULT_User_Setting_MailNotification_ErrorStatus = "true";
        protected const string DEFAULT_User_Setting_MailNotification_SoftwareVersion = "true";
        protected const string DEFAULT_User_Setting_MailNotification_SendTrigger = "0";
        protected const string DEFAULT_User_Setting_MailNotification_DateInterval = "1";
        protected const string DEFAULT_User_Setting_MailNotification_NotifyStartDate = "";
        protected const string DEFAULT_User_Setting_MailNotification_ScanInterval = "1000";
        protected const string DEFAULT_User_Setting_MailNotification_AttatchMessage = "false";
        protected const string DEFAULT_User_Setting_MailNotification_Message = "";
        protected const string DEFAULT_User_Setting_MailNotification_NextNotifyDatetime = "";
        protected const string DEFAULT_User_Setting_MailNotification_LastNotifyThroughput = "-1";
        /// <summary>
        /// Matches the literal false written into TrapNotification/TrapNotifyControl. TrapAddress
        /// and TrapCommunity in that same section are generated with no text.
        /// </summary>
        protected const string DEFAULT_User_Setting_TrapNotifyControl = "false";

        /// <summary>
        /// Matches the literal true written into SNMPAgentSetting/ValidSnmpAgent, the only child of
        /// that section.
        /// </summary>
        protected const string DEFAULT_User_Setting_ValidSnmpAgent = "true";
        protected const string DEFAULT_User_Setting_TrapAddress = "";
        protected const string DEFAULT_User_Setting_TrapCommunity = "";
        /// <summary>
        /// The generated file has an element named SaveInFolder under both ExportScannerSetting and
        /// ExportAgentSetting. A path must therefore name the parent, as in
        /// ExportAgentSetting/SaveInFolder; a bare SaveInFolder relative to the root matches
        /// neither element.
        /// </summary>
        protected const string DEFAULT_User_Setting_ScannerSettingSaveInFolder = "";
        protected const string DEFAULT_User_Setting_AgentSettingSaveInFolder = "";

        // エージェント設定XML定義:デフォルト値
        protected const string DEFAULT_Agent_Setting_Level = "0";
        /// <summary>
        /// Written into TraceLog/Period through this constant. Most other agent defaults in the
        /// first part of this list, such as the timeout, retry, delay, mutex and mail values and
        /// the Collision, retry and Task groups, are written by CreateAgentSettingXML as literals
        /// that repeat these numbers rather than through the constants.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_Period = "14";
        protected const string DEFAULT_Agent_Setting_RegistedName = "";
        /// <summary>
        /// Written into Central/RegularProcessTime of the agent file through this constant. That
        /// Central section lives in the agent file and is separate from the user file's section of
        /// the same name.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_RegularProcessTime = "720";
        /// <summary>
        /// Same number as the literal written into ScannerTool/timeout, whose name attribute gives
        /// milliseconds, so 60000 is 60 seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_timeout = "60000";
        protected const string DEFAULT_Agent_Setting_retry = "5";
        protected const string DEFAULT_Agent_Setting_outputfile = "";
        /// <summary>
        /// Same number as the literal in ScannerTool/delay, which is in milliseconds by its
        /// attribute, so 3000 is 3 seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_delay = "3000";
        /// <summary>
        /// A bit mask, per the SkipDriverCheck name attribute, which lists the values 1, 2, 4, 8
        /// and 16. A stored 6 would set the bits 2 and 4; the default 0 sets none.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_SkipDriverCheck = "0";
        /// <summary>
        /// Same value as the literal in FMAInventoryCtrl/MutexWait, which is in milliseconds by its
        /// attribute, so 5 seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_MutexWait = "5000";
        /// <summary>
        /// Written into FMAMainSCtrl/ProgramExitTimeout through this constant; 30000 ms is 30
        /// seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ProgramExitTimeout = "30000";
        protected const string DEFAULT_Agent_Setting_sendlang = "0";
        /// <summary>
        /// The Setting section of the agent file repeats these five values as literals: 5, 100000,
        /// 30000, false and 8. The two mail timeouts are in milliseconds by their attributes, so
        /// 100 seconds and 30 seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ToMailAddrMaxNum = "5";
        protected const string DEFAULT_Agent_Setting_MailTimeout = "100000";
        protected const string DEFAULT_Agent_Setting_TestMailTimeout = "30000";
        protected const string DEFAULT_Agent_Setting_IsMultiManagedScanner = "false";
        protected const string DEFAULT_Agent_Setting_MaxManagedScanner = "8";
        /// <summary>
        /// Matches the literal true written into Updater/DeleteUpdater.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_DeleteUpdater = "true";
        /// <summary>
        /// Written into IPCConnection/IpcTimeout through this constant, next to an IpcID element
        /// that is generated with no text.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_IpcTimeout = "30000";  //30秒
        protected const string DEFAULT_Agent_Setting_IpcID = "";
        /// <summary>
        /// The element written for this value is FMANetworkErrorCtrl/MaxRetryCount, whose name
        /// differs from this constant's. It holds the literal 25.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_NetworkErrorMaxCount = "25";
        /// <summary>
        /// Written as the literal 5 into FMALogoffTimerCtrl/IntervalTime; the element name differs
        /// from this constant's name.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_LogOffIntervalTime = "5";
        /// <summary>
        /// Written as the literal 0 into FMASTISupportMode/ScannerSupportType.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ScannerSupportType = "0";
        /// <summary>
        /// Written as the literal 30 into Statistics/LimitDays, whose attribute gives the unit as
        /// days.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_StatisticsLimitDays = "30";

        /// <summary>
        /// In the Collision section each operation has a WaitBaseTime and a WaitRandomTime element.
        /// Their attributes call them retry interval and interval range in milliseconds.
        /// CreateAgentSettingXML writes these numbers as literals.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ServiceStartWaitBaseTime = "0";
        protected const string DEFAULT_Agent_Setting_ServiceStartWaitRandomTime = "10000";
        protected const string DEFAULT_Agent_Setting_UpdateScheduleWaitBaseTime = "0";
        /// <summary>
        /// The element written for this value is Collision/UpdateScheduleWaitRandomTime, without
        /// the r in the constant's name; 600000 ms is 10 minutes.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_UpdateSchedulerWaitRandomTime = "600000";
        protected const string DEFAULT_Agent_Setting_StatisticsWaitBaseTime = "0";
        protected const string DEFAULT_Agent_Setting_StatisticsWaitRandomTime = "600000";
        protected const string DEFAULT_Agent_Setting_LogonWaitBaseTime = "0";
        protected const string DEFAULT_Agent_Setting_LogonWaitRandomTime = "10000";
        protected const string DEFAULT_Agent_Setting_LogoffWaitBaseTime = "0";
        protected const string DEFAULT_Agent_Setting_LogoffWaitRandomTime = "1000";
        protected const string DEFAULT_Agent_Setting_ServiceStopWaitBaseTime = "0";
        protected const string DEFAULT_Agent_Setting_ServiceStopWaitRandomTime = "1000";

        /// <summary>
        /// The retry groups follow one pattern: a count, an interval and an interval range, plus a
        /// separate Display set. ScannerStatus adds a third set prefixed Last. All are written as
        /// literals, and the intervals are in milliseconds by their attributes, so 3000 is 3
        /// seconds.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ScannerStatusRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_ScannerStatusRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_ScannerStatusRetryIntervalRange = "4000";
        protected const string DEFAULT_Agent_Setting_ScannerStatusDisplayRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_ScannerStatusDisplayRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_ScannerStatusDisplayRetryIntervalRange = "4000";
        protected const string DEFAULT_Agent_Setting_LastScannerStatusRetryCount = "1";
        protected const string DEFAULT_Agent_Setting_LastScannerStatusRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_LastScannerStatusRetryIntervalRange = "4000";

        protected const string DEFAULT_Agent_Setting_GetServerInfoRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_GetServerInfoRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_GetServerInfoRetryIntervalRange = "4000";
        protected const string DEFAULT_Agent_Setting_GetServerInfoDisplayRetryCount = "1";
        protected const string DEFAULT_Agent_Setting_GetServerInfoDisplayRetryInterval = "1000";
        protected const string DEFAULT_Agent_Setting_GetServerInfoDisplayRetryIntervalRange = "2000";
        /// <summary>
        /// Written as the literal -1 into GetServerInfo/GetServerInfoStartRetryCount, the only
        /// negative value in the agent skeleton. This class attaches no meaning to it; the reading
        /// code decides.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_GetServerInfoStartRetryCount = "-1";
        /// <summary>
        /// Written through this constant into GetServerInfo/GetServerInfoStartRetryInterval; 300000
        /// ms is 5 minutes.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_GetServerInfoStartRetryInterval = "300000";

        protected const string DEFAULT_Agent_Setting_InventoryRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_InventoryRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_InventoryRetryIntervalRange = "4000";
        protected const string DEFAULT_Agent_Setting_InventoryDisplayRetryCount = "1";
        protected const string DEFAULT_Agent_Setting_InventoryDisplayRetryInterval = "1000";
        protected const string DEFAULT_Agent_Setting_InventoryDisplayRetryIntervalRange = "2000";

        protected const string DEFAULT_Agent_Setting_FindAllTaskRetryCount = "3";
        /// <summary>
        /// 180000 ms and 60000 ms, i.e. 3 minutes and 1 minute, written as literals into the
        /// FindAllTask section.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_FindAllTaskRetryInterval = "180000";
        protected const string DEFAULT_Agent_Setting_FindAllTaskRetryIntervalRange = "60000";
        protected const string DEFAULT_Agent_Setting_FindAllTaskDisplayRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_FindAllTaskDisplayRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_FindAllTaskDisplayRetryIntervalRange = "4000";

        /// <summary>
        /// Download has the largest retry count in the skeleton: 30 tries at an interval of 100000
        /// ms, i.e. 100 seconds, with a range of the same size. All are written as literals.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_DownloadRetryCount = "30";
        protected const string DEFAULT_Agent_Setting_DownloadRetryInterval = "100000";
        protected const string DEFAULT_Agent_Setting_DownloadRetryIntervalRange = "100000";
        protected const string DEFAULT_Agent_Setting_DownloadDisplayRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_DownloadDisplayRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_DownloadDisplayRetryIntervalRange = "4000";

        /// <summary>
        /// The only NotifyResult value written through its constant; the other five values in this
        /// group appear as literals in CreateAgentSettingXML.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_NotifyResultRetryCount = "10";
        protected const string DEFAULT_Agent_Setting_NotifyResultRetryInterval = "30000";
        protected const string DEFAULT_Agent_Setting_NotifyResultRetryIntervalRange = "30000";
        protected const string DEFAULT_Agent_Setting_NotifyResultDisplayRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_NotifyResultDisplayRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_NotifyResultDisplayRetryIntervalRange = "4000";

        protected const string DEFAULT_Agent_Setting_QueueProcessRetryCount = "3";
        protected const string DEFAULT_Agent_Setting_QueueProcessRetryInterval = "3000";
        protected const string DEFAULT_Agent_Setting_QueueProcessRetryIntervalRange = "4000";

        /// <summary>
        /// Written under the CollectInfo section with the shorter element names UploadRetryCount,
        /// UploadRetryInterval, UploadRetryIntervalRange and UploadTimeOut. The 600000 ms timeout
        /// is 10 minutes.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_UploadCollectInfoRetryCount = "1";
        protected const string DEFAULT_Agent_Setting_UploadCollectInfoRetryInterval = "1000";
        protected const string DEFAULT_Agent_Setting_UploadCollectInfoRetryIntervalRange = "0";
        protected const string DEFAULT_Agent_Setting_UploadCollectInfo_Timeout = "600000";

        /// <summary>
        /// Both WebService values are written through these constants, so changes here reach newly
        /// generated agent files.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_WebServiceSendTimeOut = "10000";
        protected const string DEFAULT_Agent_Setting_WebServiceDisplaySendTimeOut = "10000";

        /// <summary>
        /// The three Thread values are written through these constants, into Thread/WaitTime,
        /// Thread/MainUWaitTime and Thread/FMSettingWaitTime.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ThreadWaitTime = "10000";
        protected const string DEFAULT_Agent_Setting_MainUThreadWaitTime = "1000";
        protected const string DEFAULT_Agent_Setting_FMSettingThreadWaitTime = "1000";

        /// <summary>
        /// Each five-value trace group is written through its constants into its own section, with
        /// the children TraceType, TracePriority, TraceSize, TraceGeneration and TraceDays. Because
        /// every section uses the same child names, a path must name the section, as in
        /// ServiceTrace/TracePriority. TracePriority alone, relative to the root, matches nothing,
        /// and ReadXML returns an empty string.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_ServiceTraceType = "1";
        protected const string DEFAULT_Agent_Setting_ServiceTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_ServiceTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_ServiceTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_ServiceTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_ServiceRemoteTraceType = "1";
        protected const string DEFAULT_Agent_Setting_ServiceRemoteTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_ServiceRemoteTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_ServiceRemoteTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_ServiceRemoteTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_EventTaskTraceType = "1";
        protected const string DEFAULT_Agent_Setting_EventTaskTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_EventTaskTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_EventTaskTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_EventTaskTraceDays = "1";

        /// <summary>
        /// The request-task trace is the only set with size 10240 and five generations; most other
        /// sets use 1024 and three. This class does not state the units.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_RequestTaskTraceType = "1";
        protected const string DEFAULT_Agent_Setting_RequestTaskTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_RequestTaskTraceSize = "10240";
        protected const string DEFAULT_Agent_Setting_RequestTaskTraceGeneration = "5";
        protected const string DEFAULT_Agent_Setting_RequestTaskTraceDays = "1";

        /// <summary>
        /// The setting trace keeps size 1024 but uses five generations instead of three.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_SettingTraceType = "1";
        protected const string DEFAULT_Agent_Setting_SettingTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_SettingTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_SettingTraceGeneration = "5";
        protected const string DEFAULT_Agent_Setting_SettingTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_MainUTraceType = "1";
        protected const string DEFAULT_Agent_Setting_MainUTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_MainUTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_MainUTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_MainUTraceDays = "1";

        /// <summary>
        /// The event-monitor trace uses size 4096 and five generations, a larger set than most
        /// trace sections.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_EventMonitorTraceType = "1";
        protected const string DEFAULT_Agent_Setting_EventMonitorTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_EventMonitorTraceSize = "4096";
        protected const string DEFAULT_Agent_Setting_EventMonitorTraceGeneration = "5";
        protected const string DEFAULT_Agent_Setting_EventMonitorTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_UpdaterSTraceType = "1";
        protected const string DEFAULT_Agent_Setting_UpdaterSTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_UpdaterSTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_UpdaterSTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_UpdaterSTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_UpdaterSSelfTraceType = "1";
        protected const string DEFAULT_Agent_Setting_UpdaterSSelfTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_UpdaterSSelfTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_UpdaterSSelfTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_UpdaterSSelfTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_UpdaterUTraceType = "1";
        protected const string DEFAULT_Agent_Setting_UpdaterUTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_UpdaterUTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_UpdaterUTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_UpdaterUTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_STIInfoTraceType = "1";
        protected const string DEFAULT_Agent_Setting_STIInfoTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_STIInfoTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_STIInfoTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_STIInfoTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceType = "1";
        protected const string DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceType = "1";
        protected const string DEFAULT_Agent_Setting_ExecAutoUpdateTaskTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_InstUtilTraceType = "1";
        protected const string DEFAULT_Agent_Setting_InstUtilTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_InstUtilTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_InstUtilTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_InstUtilTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_UploadFiCollectInfoTraceType = "1";
        protected const string DEFAULT_Agent_Setting_UploadFiCollectInfoTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_UploadFiCollectInfoTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_UploadFiCollectInfoTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_UploadFiCollectInfoTraceDays = "1";

        protected const string DEFAULT_Agent_Setting_PSIPNetStatusTraceType = "1";
        protected const string DEFAULT_Agent_Setting_PSIPNetStatusTracePriority = "info";
        protected const string DEFAULT_Agent_Setting_PSIPNetStatusTraceSize = "1024";
        protected const string DEFAULT_Agent_Setting_PSIPNetStatusTraceGeneration = "3";
        protected const string DEFAULT_Agent_Setting_PSIPNetStatusTraceDays = "1";

        /// <summary>
        /// The Task section gets EventLimitDays, EventCheckInterval, EventThreadWaitTime,
        /// RequestCheckInterval, RequestThreadWaitTime, ScheduleInventoryThreadWaitTime and
        /// AutoUpdateThreadWaitTime as literals with these numbers. The limit is in days and the
        /// rest are in milliseconds, by their attributes.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_EventLimitDays = "30";
        protected const string DEFAULT_Agent_Setting_EventCheckInterval = "10000";
        protected const string DEFAULT_Agent_Setting_EventThreadWaitTime = "5000";

        protected const string DEFAULT_Agent_Setting_RequestCheckInterval = "5000";
        protected const string DEFAULT_Agent_Setting_RequestThreadWaitTime = "5000";

        protected const string DEFAULT_Agent_Setting_ScheduleInventoryThreadWaitTime = "5000";

        protected const string DEFAULT_Agent_Setting_AutoUpdateThreadWaitTime = "5000";

        /// <summary>
        /// Written through this constant into SNMPSupportMode/DisplayType.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_SNMP_DisplayType = "0";

        /// <summary>
        /// Written through this constant into SNMPSupportMode/SNMPServiceTimeout; this class does
        /// not state the unit of 15.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_SNMP_Service_Timeout = "15";

        /// <summary>
        /// Written through these constants into Maintenance/Interval and Maintenance/IntervalRange.
        /// The PSIPNetStatus section also has an Interval child, so the section name is what tells
        /// the two apart.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_Maintenance_Interval = "600000";
        protected const string DEFAULT_Agent_Setting_Maintenance_IntervalRange = "0";

        /// <summary>
        /// Written through this constant into PSIPNetStatus/Interval, a section separate from
        /// PSIPNetStatusTrace.
        /// </summary>
        protected const string DEFAULT_Agent_Setting_PSIPNetStatus_Interval = "180000";

        // 前回取得場所XML定義:デフォルト値
        protected const string DEFAULT_PrevInventory_LastUpdate = "";
        /// <summary>
        /// The four LastUpdate variants alias the plain LastUpdate default, so changing that one
        /// constant changes all five values. CreatePrevInventoryXML reads no DEFAULT_PrevInventory_
        /// constant; it writes the same empty and 0 texts as literals.
        /// </summary>
        protected const string DEFAULT_PrevInventory_LastUpdate_SYSTEM = DEFAULT_PrevInventory_LastUpdate;
        protected const string DEFAULT_PrevInventory_LastUpdate_SOFTVL = DEFAULT_PrevInventory_LastUpdate;
        protected const string DEFAULT_PrevInventory_LastUpdate_DEVICE = DEFAULT_PrevInventory_LastUpdate;
        protected const string DEFAULT_PrevInventory_LastUpdate_ONSTART = DEFAULT_PrevInventory_LastUpdate;
        protected const string DEFAULT_PrevInventory_LastSendInventory = "";
        protected const string DEFAULT_PrevInventory_LastTarget_SERVER = "";
        protected const string DEFAULT_PrevInventory_ComputerName = "";
        protected const string DEFAULT_PrevInventory_OSName = "";
        protected const string DEFAULT_PrevInventory_OSVersion = "";
        protected const string DEFAULT_PrevInventory_MacAddress = "";
        protected const string DEFAULT_PrevInventory_IPAddress = "";
        protected const string DEFAULT_PrevInventory_SubnetMask = "";
        protected const string DEFAULT_PrevInventory_VerTWAINDrv = "";
        protected const string DEFAULT_PrevInventory_DspVerTWAINDrv = "";
        protected const string DEFAULT_PrevInventory_VerTWAINEnv = "";
        protected const string DEFAULT_PrevInventory_DspVerTWAINEnv = "";
        protected const string DEFAULT_PrevInventory_VerISISDrv = "";
        protected const string DEFAULT_PrevInventory_DspVerISISDrv = "";
        protected const string DEFAULT_PrevInventory_VerSVRSDrv = "";
        protected const string DEFAULT_PrevInventory_DspVerSVRSDrv = "";
        protected const string DEFAULT_PrevInventory_VerScandAll = "";
        protected const string DEFAULT_PrevInventory_DspVerScandAll = "";
        protected const string DEFAULT_PrevInventory_VerScandAllEnv = "";
        protected const string DEFAULT_PrevInventory_DspVerScandAllEnv = "";
        protected const string DEFAULT_PrevInventory_VerScandAllSetting = "";
        protected const string DEFAULT_PrevInventory_DspVerScandAllSetting = "";
        protected const string DEFAULT_PrevInventory_VerScandAllLite = "";
        protected const string DEFAULT_PrevInventory_DspVerScandAllLite = "";
        protected const string DEFAULT_PrevInventory_VerSDK = "";
        protected const string DEFAULT_PrevInventory_DspVerSDK = "";
        protected const string DEFAULT_PrevInventory_VerUserUpp = "";
        protected const string DEFAULT_PrevInventory_DspVerUserUpp = "";
        protected const string DEFAULT_PrevInventory_VerScantoSPS = "";
        protected const string DEFAULT_PrevInventory_DspVerScantoSPS = "";
        protected const string DEFAULT_PrevInventory_VerAgent = "";
        protected const string DEFAULT_PrevInventory_DspVerAgent = "";
        protected const string DEFAULT_PrevInventory_VerAgentSetting = "";
        protected const string DEFAULT_PrevInventory_DspVerAgentSetting = "";
        protected const string DEFAULT_PrevInventory_VerSOP = "";
        protected const string DEFAULT_PrevInventory_DspVerSOP = "";
        protected const string DEFAULT_PrevInventory_VerSOPEnv = "";
        protected const string DEFAULT_PrevInventory_DspVerSOPEnv = "";
        protected const string DEFAULT_PrevInventory_VerSOPSetting = "";
        protected const string DEFAULT_PrevInventory_DspVerSOPSetting = "";
        protected const string DEFAULT_PrevInventory_VerERG = "";
        protected const string DEFAULT_PrevInventory_DspVerERG = "";
        protected const string DEFAULT_PrevInventory_VerManual = "";
        protected const string DEFAULT_PrevInventory_DspVerManual = "";
        /// <summary>
        /// In the generated file, the elements from model down to DeviceOnlineStat sit under
        /// Hardware, while producttype and everything after it sit under AddInfo. Paths must use
        /// those section names.
        /// </summary>
        protected const string DEFAULT_PrevInventory_model = "";
        protected const string DEFAULT_PrevInventory_ProductName = "";
        protected const string DEFAULT_PrevInventory_IconType = "";
        protected const string DEFAULT_PrevInventory_n_serial = "";
        protected const string DEFAULT_PrevInventory_n_destination = "";
        protected const string DEFAULT_PrevInventory_VerFirm = "";
        protected const string DEFAULT_PrevInventory_DspVerFirm = "";
        protected const string DEFAULT_PrevInventory_VerImprinter = "";
        protected const string DEFAULT_PrevInventory_DspVerImprinter = "";
        protected const string DEFAULT_PrevInventory_VerCGA = "";
        protected const string DEFAULT_PrevInventory_DspVerCGA = "";
        protected const string DEFAULT_PrevInventory_VerHVRSDrv = "";
        protected const string DEFAULT_PrevInventory_DspVerHVRSDrv = "";
        protected const string DEFAULT_PrevInventory_first_num = "";
        protected const string DEFAULT_PrevInventory_nb_pages = "";
        protected const string DEFAULT_PrevInventory_nb_pages_FB = "";
        protected const string DEFAULT_PrevInventory_nb_pages_Return = "";
        protected const string DEFAULT_PrevInventory_nb_clean = "";
        protected const string DEFAULT_PrevInventory_nb_brake = "";
        protected const string DEFAULT_PrevInventory_nb_pick = "";
        protected const string DEFAULT_PrevInventory_nb_separator = "";
        protected const string DEFAULT_PrevInventory_nb_pad = "";
        protected const string DEFAULT_PrevInventory_nb_feed = "";
        protected const string DEFAULT_PrevInventory_nb_assist = "";
        protected const string DEFAULT_PrevInventory_nb_inkpos = "";
        protected const string DEFAULT_PrevInventory_nb_inkpre = "";
        protected const string DEFAULT_PrevInventory_nb_inkfront = "";
        protected const string DEFAULT_PrevInventory_nb_inkback = "";
        protected const string DEFAULT_PrevInventory_nb_lf_brake = "";
        protected const string DEFAULT_PrevInventory_nb_lf_pick = "";
        protected const string DEFAULT_PrevInventory_nb_lf_separator = "";
        protected const string DEFAULT_PrevInventory_nb_lf_pad = "";
        protected const string DEFAULT_PrevInventory_nb_lf_feed = "";
        protected const string DEFAULT_PrevInventory_nb_lf_assist = "";
        protected const string DEFAULT_PrevInventory_nb_wn_brake = "";
        protected const string DEFAULT_PrevInventory_nb_wn_pick = "";
        protected const string DEFAULT_PrevInventory_nb_wn_separator = "";
        protected const string DEFAULT_PrevInventory_nb_wn_pad = "";
        protected const string DEFAULT_PrevInventory_nb_wn_feed = "";
        protected const string DEFAULT_PrevInventory_nb_wn_assist = "";
        protected const string DEFAULT_PrevInventory_nb_wn_ink = "";
        protected const string DEFAULT_PrevInventory_nb_cyc_clean = "";
        protected const string DEFAULT_PrevInventory_phys_info = "";
        protected const string DEFAULT_PrevInventory_eml_mode = "";
        protected const string DEFAULT_PrevInventory_eml_org_name = "";
        protected const string DEFAULT_PrevInventory_CGA = "";
        protected const string DEFAULT_PrevInventory_sleepmode = "";
        protected const string DEFAULT_PrevInventory_fi5000n_IP = "";
        protected const string DEFAULT_PrevInventory_fi5000n_name = "";
        protected const string DEFAULT_PrevInventory_DeviceOnlineStat = "";
        protected const string DEFAULT_PrevInventory_producttype = "";
        protected const string DEFAULT_PrevInventory_supported = "";
        /// <summary>
        /// The seven statflag defaults are the only non-empty ones in this group. The generated
        /// file carries a literal 0 in each statflag element and no text in PrtCartType.
        /// </summary>
        protected const string DEFAULT_PrevInventory_statflagPad = "0";
        protected const string DEFAULT_PrevInventory_statflagPckroller = "0";
        protected const string DEFAULT_PrevInventory_statflagBrkroller = "0";
        protected const string DEFAULT_PrevInventory_statflagSeproller = "0";
        protected const string DEFAULT_PrevInventory_statflagAssroller = "0";
        protected const string DEFAULT_PrevInventory_statflagFeedroller = "0";
        protected const string DEFAULT_PrevInventory_statflagPrtCart = "0";
        protected const string DEFAULT_PrevInventory_PrtCartType = "";

        // 登録サーバーXML定義
        protected const string DEFAULT_Registed_ServerInfo_MajorVersion = "3";
        /// <summary>
        /// CreateRegistedServerInfoXML writes each registered-server default in this group through
        /// its constant into the ServerInfo section, so edits here take effect in the next
        /// generated file.
        /// </summary>
        protected const string DEFAULT_Registed_ServerInfo_MinorVersion = "0";
        protected const string DEFAULT_Registed_ServerInfo_AuditLogMode = "false";
        protected const string DEFAULT_Registed_ServerInfo_StatusSendMode = "true";
        protected const string DEFAULT_Registed_ServerInfo_SendErrorMode = "true";
        protected const string DEFAULT_Registed_ServerInfo_IsErrorClearSupported = "false";
        protected const string DEFAULT_Registed_ServerInfo_IsEventOccurredSupported = "false";
        protected const string DEFAULT_Registed_ServerInfo_OSLanguage = "en";

        // バージョン情報XML定義
        protected const string DEFAULT_UpdateState_State = "DownloadNothing";
        /// <summary>
        /// Each Product block written by CreateUpdateStateXML starts from these values: State
        /// DownloadNothing, ReleaseType and ReleaseID 0, and no text in md5, options, Version and
        /// DisplayVersion.
        /// </summary>
        protected const string DEFAULT_UpdateState_ReleaseType = "0";
        protected const string DEFAULT_UpdateState_ReleaseID = "0";
        protected const string DEFAULT_UpdateState_md5 = "";
        protected const string DEFAULT_UpdateState_options = "";
        protected const string DEFAULT_UpdateState_Version = "";
        protected const string DEFAULT_UpdateState_DisplayVersion = "";

        /// <summary>操作XML </summary>
        protected string XmlFilePath;
        /// <summary>トレースのインスタンス</summary>
        protected AMTrace trace;
        /// <summary>XMLタイプ</summary>
        private OperateXMLType OperateXmlType;

        /// <summary>操作XMLのタイプ</summary>
        protected enum OperateXMLType
        {
            /// <summary>ユーザ設定XML</summary>
            UserSettingXML,

            /// <summary>エージェント設定XML</summary>
            AgentSettingXML,

            /// <summary>前回取得場所XML</summary>
            PrevInventoryXML,

            /// <summary>デバイス設定XML</summary>
            DeviceSettingXML,

            /// <summary>登録サーバーXML</summary>
            RegistedServerInfoXML,

            /// <summary>バージョン情報XML</summary>
            UpdateStateXML,

            /// <summary>送信エラーリスト</summary>
            SendErrListXML,

            /// <summary>一時ユーザ設定XML</summary>
            TmpUserSettingXML,

            /// <summary>一時エージェント設定XML</summary>
            TmpAgentSettingXML,
            
            /// <summary>旧サービスユーザ設定XML（レジストリ保存領域）</summary>
            OldUserSettingXML,

            /// <summary>新環境構成情報格納XML</summary>
            NewInventoryXML,

            /// <summary>一時送信エラーリスト</summary>
            TmpSendErrListXML,


        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="SettingXMLFlag">操作XMLのタイプ</param>
        /// <param name="parentTrace">トレース</param>
        /// <exception cref="FMAException">XMLの操作に失敗した場合 </exception>
        protected FMAXml(OperateXMLType SettingXMLFlag,
            AMTrace parentTrace) : this(SettingXMLFlag, null, parentTrace)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <exception cref="FMAException">XMLの操作に失敗した場合 </exception>
        /// <param name="SettingXMLFlag">操作XMLのタイプ</param>
        /// <param name="xmlPath">XMLパス指定内容</param>
        /// <param name="parentTrace">トレース</param>
        protected FMAXml(OperateXMLType SettingXMLFlag, string xmlPath,
            AMTrace parentTrace)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.FMAXml";
            // トレース
            this.trace = parentTrace;
            // The trace field is set just before this call, so from here on the constructor and
            // any Create method it calls log through the supplied AMTrace. When parentTrace is
            // null, every WriteTrace call in this object returns without output.
            WriteTrace(MethodName, "Start.",
                AMTrace.Priotity.Detail);

            // 操作XMLを保存
            this.OperateXmlType = SettingXMLFlag;

            // 共通アプリフォルダのパス取得
            // XMLファイルのパス
            string AppPath;
            // DeviceSettingXML reads from the install location and OldUserSettingXML from the old
            // setting location. Of the other types, only AgentSettingXML, UserSettingXML and
            // SendErrListXML use xmlPath, and only when it is non-empty. The two-argument
            // constructor passes null, so it always uses the default folders, and an xmlPath given
            // with any other type is ignored.
            if (OperateXmlType == OperateXMLType.DeviceSettingXML)
            {
                // デバイス設定XMLはアプリケーションインストールフォルダ
                AppPath = FMACommonLib.GetAgentInstallLocation();
            }
            else if (OperateXmlType == OperateXMLType.OldUserSettingXML)
            {
                // 旧ユーザー設定XMLの格納フォルダ(レジストリ)
                AppPath = FMACommonLib.GetAgentOldSettingPath();
            }
            else
            {
                // For these three types the folder is joined with Path.Combine further down, so
                // the caller's folder may be given with or without a trailing separator. A folder
                // D yields D, a separator and the file name in both cases.
                if ((OperateXmlType == OperateXMLType.AgentSettingXML ||
                    OperateXmlType == OperateXMLType.UserSettingXML ||
                    OperateXmlType == OperateXMLType.SendErrListXML) &&
                    !string.IsNullOrEmpty(xmlPath))
                {
                    // 上記指定フォルダの場合
                    AppPath = xmlPath;
                }
                else
                {
                    // その他のフォルダはAgent共通アプリケーションフォルダ
                    AppPath = FMACommonLib.GetAgentCommonAppLocation();
                }
            }
            // AppPath can be null here only when one of the FMACommonLib folder lookups returned
            // null, since a caller's folder is used only when non-empty. The trace text refers to
            // a registry read.
            if (AppPath == null)
            {
                // レジストリ取得に失敗した場合
                WriteTrace(MethodName,
                    "Failed getting registry value",
                    AMTrace.Priotity.Error);
                // Construction stops here, before XmlFilePath is set and before any file is
                // created, so the caller gets an exception and no object.
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.Internal,
                    "Failed getting registry value");
            }

            // 各ファイルのフルパス
            // ユーザ設定XML
            if (this.OperateXmlType == OperateXMLType.UserSettingXML
            || this.OperateXmlType == OperateXMLType.OldUserSettingXML)
            {
                // Both user types share this file name. Only UserSettingXML gets a default file
                // when it is missing; an OldUserSettingXML object on a folder without the file
                // keeps its path, and its later reads throw FMAException.
                this.XmlFilePath = Path.Combine(AppPath,
                    USER_SETTING_XML);
                // ユーザ設定XMLがない場合は、新規に作成する
                  if (!File.Exists(this.XmlFilePath) 
                    && this.OperateXmlType == OperateXMLType.UserSettingXML)
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    // Writing the skeleton now means the first ReadXML sees the defaults instead
                    // of throwing. An existing file is never checked or extended here, so elements
                    // added to CreateUserSettingXML appear only in files created after the change.
                    CreateUserSettingXML(this.XmlFilePath);
                }
            }
            // エージェント設定XML
            if (this.OperateXmlType == OperateXMLType.AgentSettingXML)
            {
                // Same pattern for the agent file: a missing file is replaced by the full
                // CreateAgentSettingXML skeleton, and an existing one is used as it is.
                this.XmlFilePath = Path.Combine(AppPath,
                    AGENT_SETTING_XML);
                // エージェント設定XMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    CreateAgentSettingXML(this.XmlFilePath);
                }
            }
            // 一時ファイル(ユーザ設定XML)
            if (this.OperateXmlType == OperateXMLType.TmpUserSettingXML)
            {
                // The temporary paths are set without any existence check, and nothing is created
                // for them.
                this.XmlFilePath = AppPath + TMP_USER_SETTING_XML;
            }
            // 一時ファイル(エージェント設定XML)
            if (this.OperateXmlType == OperateXMLType.TmpAgentSettingXML)
            {
                this.XmlFilePath = AppPath + TMP_AGENT_SETTING_XML;
            }
            // 一時送信エラーリストXML
            if (this.OperateXmlType == OperateXMLType.TmpSendErrListXML)
            {
                this.XmlFilePath = AppPath + TMP_SEND_ERR_LIST_XML;
            }
            // 前回取得場所XML
            if (this.OperateXmlType == OperateXMLType.PrevInventoryXML)
            {
                // Concatenated rather than combined, so the separator must come from the folder
                // string. A missing file gets the previous-inventory skeleton with every value
                // empty except the statflag elements.
                this.XmlFilePath = AppPath + PREVINVENTRY_XML;
                // 前回取得場所XMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    CreatePrevInventoryXML(XmlFilePath);
                }
            }
            // 新環境構成情報格納XML
            if (this.OperateXmlType == OperateXMLType.NewInventoryXML)
            {
                // The new-inventory file is created with CreatePrevInventoryXML, not with a method
                // of its own, so both inventory files share one element layout.
                this.XmlFilePath = AppPath + NEWINVENTRY_XML;
                // 新構成情報格納XMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    CreatePrevInventoryXML(XmlFilePath);
                }
            }
            // デバイス設定XML
            if (this.OperateXmlType == OperateXMLType.DeviceSettingXML)
            {
                // No existence check and no creation for the device file; a missing file surfaces
                // later as FMAException from whichever helper is called first.
                this.XmlFilePath = AppPath + DEVICE_SETTING_XML;
            }
            // 登録サーバーXML
            if (this.OperateXmlType == OperateXMLType.RegistedServerInfoXML)
            {
                // A missing registered-server file is generated from the
                // DEFAULT_Registed_ServerInfo_ constants.
                this.XmlFilePath = AppPath + REGISTED_SERVERINFO_XML;
                // 登録サーバーXMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    CreateRegistedServerInfoXML(XmlFilePath);
                }
            }
            // バージョン情報XML
            if (this.OperateXmlType == OperateXMLType.UpdateStateXML)
            {
                // A missing update-state file is generated with one default Product block per
                // FMAUpdateProductId value.
                this.XmlFilePath = AppPath + UPDATESTATE_XML;
                // バージョン情報XMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);
                    CreateUpdateStateXML(XmlFilePath);
                }
            }
            // 送信エラーリストXML
            if (this.OperateXmlType == OperateXMLType.SendErrListXML)
            {
                // The send-error list uses Path.Combine like the user and agent files, so it
                // honours a caller's folder. A missing file is copied from the install folder, not
                // generated.
                this.XmlFilePath = Path.Combine(AppPath,
                    SEND_ERR_LIST_XML);
                // 基本送信エラーリストXMLがない場合は、新規に作成する
                if (!File.Exists(this.XmlFilePath))
                {
                    WriteTrace(MethodName,
                        string.Format("XML file was not exist. XmlFileName={0}",
                        XmlFilePath), AMTrace.Priotity.Info);

                    // 新送信エラーリストXMLがない場合はインストールフォルダよりコピーする
                    string srcFile = Path.Combine(FMACommonLib.GetAgentInstallLocation(),
                        DEFAULT_SEND_ERR_LIST_XML);
                    // CopyFile reports failure through its bool result. The failure is turned into
                    // an FMAException here, so construction never finishes with a path that points
                    // at a missing list.
                    if (!FMACommonLib.CopyFile(srcFile, this.XmlFilePath,
                        3))
                    {
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.Internal, "DefaultFileCopyFailed.");
                    }
                }
            }

            // Reached only when every step above succeeded; a Create method or copy that throws
            // ends construction without this trace.
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Detail);
        }

        /// <summary>
        ///  XMLを初期化する。
        /// </summary>
        /// <param name="SettingXMLFlag">操作XMLタイプ</param>
        protected void InitXMLFile(OperateXMLType SettingXMLFlag)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.InitXMLFile";
            // Logs at Info, unlike the constructor, whose start and end traces are at Detail.
            WriteTrace(MethodName, "Start.",
                AMTrace.Priotity.Info);
            // These two types return before anything is deleted, so InitXMLFile never resets their
            // files; any content written into them is kept.
            if (SettingXMLFlag == OperateXMLType.DeviceSettingXML
             || SettingXMLFlag == OperateXMLType.SendErrListXML)
            {
                // デバイス設定XML、送信エラーリストは更新しないのでここで処理終了
                WriteTrace(MethodName, "End.",
                    AMTrace.Priotity.Info);
                return;
            }

            // 既存XMLファイルを削除する
            File.Delete(this.XmlFilePath);

            // The delete just above uses this object's XmlFilePath whatever SettingXMLFlag says,
            // and File.Delete does not throw for a missing file. For OldUserSettingXML,
            // NewInventoryXML and the temporary types, the switch falls to default, so their file
            // is deleted and not written again. Later reads then throw FMAException until the file
            // is recreated.
            switch (SettingXMLFlag)
            {
                // Each case regenerates the skeleton at the same path, so after a reset ReadXML
                // returns the Create method's defaults and all earlier values are gone. The flag
                // should match the type this object was built with; otherwise the file at this
                // path is rewritten with another type's skeleton.
                case OperateXMLType.UserSettingXML:
                    CreateUserSettingXML(this.XmlFilePath);
                    break;

                case OperateXMLType.AgentSettingXML:
                    CreateAgentSettingXML(this.XmlFilePath);
                    break;

                case OperateXMLType.PrevInventoryXML:
                    CreatePrevInventoryXML(this.XmlFilePath);
                    break;

                case OperateXMLType.RegistedServerInfoXML:
                    // 登録サーバー情報XMLの生成
                    CreateRegistedServerInfoXML(this.XmlFilePath);
                    break;

                case OperateXMLType.UpdateStateXML:
                    // 状況取得XMLの生成
                    CreateUpdateStateXML(this.XmlFilePath);
                    break;

                // Reached by the types that have no Create method. DeviceSettingXML and
                // SendErrListXML never get here because of the early return above.
                default:
                    // DeviceSetting,SendErrListは処理しない
                    break;
            }
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
        }

        /// <summary>
        /// XMLファイル読み込み
        /// </summary>
        /// <param name="ElementPath">読み込み対象のXMLスキーマへのパス</param>
        /// <returns>XMLの値</returns>
        /// <exception cref="FMAException">
        /// 指定したXMLが存在しない場合、
        /// 読み込みが失敗した場合 </exception>
        protected string ReadXML(string ElementPath)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.ReadXML";
            // The existence check runs on every call, so a file removed after construction, for
            // example by InitXMLFile for a type it does not regenerate, is reported as
            // FMAException.
            if (!File.Exists(this.XmlFilePath))
            {
                WriteTrace(MethodName,
                    string.Format("XML file was not exist. XmlFileName={0}",
                    XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.Internal
                    , "Not exist XML file");
            }

            // A fresh XmlDocument is loaded on every call and nothing is cached, so each read
            // reflects the file as it is on disk at that moment, including changes saved by
            // another instance.
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched
            // while it loads.
            doc.XmlResolver = null;

            // The stream is disposed as soon as Load returns, so the file is not held open while
            // the XPath runs. A malformed file makes Load throw an XmlException, which is not
            // caught here and reaches the caller unchanged.
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                // XMLファイルのオープン
                doc.Load(fs);
            }

            // 指定したパスのノードを取得
            XmlNode ele = doc.DocumentElement.SelectSingleNode(ElementPath);
            // The XPath is evaluated relative to the root element, so on the user file
            // Central/Address selects FMAUser_Setting/Central/Address, and the first match in
            // document order wins. A missing element gives an Error trace and an empty string, the
            // same result as an existing element with no text; ExistXMLElement tells the two
            // apart.
            if (ele == null)
            {
                WriteTrace(MethodName,
                    string.Format("Selected element was not exist. ElementName={0}",
                    ElementPath),
                    AMTrace.Priotity.Error);
                return "";
            }

            // InnerText joins the text of all descendants, so pointing at a section such as
            // Central returns its children's values run together, while a leaf element returns
            // just its own value.
            return ele.InnerText;
        }

        /// <summary>
        /// XMLファイル読み込み
        /// </summary>
        /// <param name="rootPath">読み込み対象のXMLスキーマへのルートパス</param>
        /// <returns>複数タグを格納したArrayList</returns>
        /// <exception cref="FMAException">
        /// 指定したXMLが存在しない場合</exception>
        protected ArrayList ReadXMLForMultiValue(string rootPath)
        {
            // 関数名
            const string MethodName = "FMAXml.ReadXMLForMultiValue";
            // Throws before the result list is created, so a missing file is reported as
            // FMAException, never as an empty list.
            if (!File.Exists(this.XmlFilePath))
            {
                WriteTrace(MethodName,
                    string.Format("XML file was not exist. XmlFileName={0}",
                    XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.Internal
                    , "Not exist XML file");
            }

            // 返却用のArrayList
            ArrayList returnArray = new ArrayList();
            
            // ファイルを開く
            XmlDocument doc = new XmlDocument();
            // As in ReadXML, DTDs and external entities are not fetched while loading.
            doc.XmlResolver = null;
            // Unlike the XPath work below, a failure while opening or parsing the file is outside
            // the try block and propagates to the caller.
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                doc.Load(fs);
            }

            // Only the node selection and the loop are guarded; any exception there is traced and
            // turned into an empty list.
            try
            {
                // 指定したパスのノードを取得
                XmlNode ele = doc.DocumentElement.SelectSingleNode(rootPath);

                // 指定したルートタグ内部に有効なタグがない場合
                if (ele == null || !ele.HasChildNodes)
                {
                    // A missing root path and a root without children both give an Info trace and
                    // an empty list, not an error. Attributes are not child nodes, so an element
                    // that carries only its name attribute, such as the AdditionalMailHeader that
                    // CreateUserSettingXML writes, yields an empty list on a fresh user file.
                    WriteTrace(MethodName,
                        "Multi Tag is Nothing.",
                        AMTrace.Priotity.Info);
                    return returnArray;
                }

                // 複数のタグを取得する
                XmlNodeList ChildNodes = ele.ChildNodes;
                // Children are taken in document order, and their element names are not checked.
                // Each child contributes its InnerText, which for a child with its own children is
                // their text joined together.
                for (int i = 0; i < ChildNodes.Count; i++)
                {
                    // 値の取得
                    string tagValue = ChildNodes[i].InnerText;

                    // 空でない場合はArrayListに追加する
                    if (string.IsNullOrEmpty(tagValue))
                    {
                        // Children with empty text are skipped. A container whose three children
                        // hold A, nothing and B returns two strings, A then B, and the list never
                        // contains an empty string.
                        continue;
                    }
                    returnArray.Add(tagValue);
                }

            }
            catch (Exception e)
            {
                // 予期せぬ例外
                WriteTrace(MethodName,
                    "Exception occured.",
                    AMTrace.Priotity.Error);
                WriteTraceException(MethodName, e);
                // Anything collected before the failure is discarded, so the caller gets either a
                // complete list or an empty one. An empty result can thus mean no values, no root
                // element, or a failure during the loop.
                returnArray.Clear();
                return returnArray;
            }

            return returnArray;

        }

        /// <summary>
        /// XMLファイル書き込み
        /// </summary>
        /// <remarks>
        /// 指定したパスが不正な場合は、仮のNodeを作成してファイルを保存する
        /// </remarks>
        /// <param name="ElementPath">読み込み対象のXMLスキーマへのパス</param>
        /// <param name="WriteValue">書き込み値</param>
        /// <exception cref="FMAException">指定したXMLが存在しない場合、
        /// 読み込みが失敗した場合 </exception>
        protected void WriteXML(string ElementPath, string WriteValue)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.WriteXML";
            // The file must already exist. WriteXML creates only missing elements inside a file,
            // never the file itself, so for the temporary and device types it throws until the
            // file is present.
            if (!File.Exists(this.XmlFilePath))
            {
                WriteTrace(MethodName,
                    string.Format("XML file was not exist. XmlFileName={0}",
                    XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.Internal
                    , "Not exist XML file");
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // The whole document is loaded, changed in memory and saved back below, so each call
            // rewrites the full file even when only one value changes.
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                // XMLファイルのオープン
                doc.Load(fs);
            }

            // 指定したパスのノードを取得
            XmlNode ele = doc.DocumentElement.SelectSingleNode(ElementPath);
            // When the element is missing, the method does not fail; it finds the deepest existing
            // ancestor on the path and builds the remaining segments beneath it.
            if (ele == null)
            {
                // This Error trace is written even though the method goes on to create the
                // element, so every first write to a new path leaves an error line in the trace.
                WriteTrace(MethodName,
                    string.Format("Selected element was not exist. ElementName={0}",
                    ElementPath),
                    AMTrace.Priotity.Error);
                // 指定したパスより上に他にノードがある場合は作成する
                string[] eleNames = ElementPath.Split('/');
                // ノードがあるかどうか調べる
                int xi = eleNames.Length - 1;
                // Example: UpdateData/Product[@name='X']/State when no such Product exists.
                // eleNames holds three segments and xi starts at 2. The loop below removes the
                // last segment on each turn: it tests UpdateData/Product[@name='X'] (not found, xi
                // becomes 1), then UpdateData (found, xi becomes 0), and stops.
                string ExistPath = ElementPath;
                // The loop ends at the first ancestor found, or when xi reaches 0 with nothing
                // found. xi then indexes the deepest segment that exists, or that the block below
                // creates, so the building loop starts one segment deeper.
                while (xi > 0)
                {
                    xi--;
                    // 抽出パスの作成
                    int index = ExistPath.LastIndexOf("/");
                    // LastIndexOf cuts at the final slash, so each turn removes exactly one
                    // segment. A path of one segment never enters this loop, because xi starts at
                    // 0.
                    ExistPath = ExistPath.Substring(0, index);
                    ele = doc.DocumentElement.SelectSingleNode(ExistPath);
                    if (ele != null)
                    {
                        // 該当のノードがあればループ終了
                        break;
                    }
                }
                // 新規ノードの追加位置がなければ、タグ位置を作る
                if (ele == null)
                {
                    // No ancestor exists, so the first segment is created directly under the root
                    // element. It is made from eleNames[0] as it stands, without passing through
                    // GetXMLValues, so no attribute is set at this level.
                    XmlElement xr = doc.DocumentElement;
                    XmlElement xe = doc.CreateElement(eleNames[0]);
                    xr.AppendChild(xe);
                    // The new first-level element becomes the anchor that the loop below extends,
                    // segment by segment.
                    ele = doc.DocumentElement.SelectSingleNode(eleNames[0]);
                }
                // 余りのパスを逐次作成する
                string eleName;
                string attributeName;
                string attributeValue;
                // Continuing the example: xi becomes 1, and GetXMLValues splits Product[@name='X']
                // into Product, name and X. A Product element with name X is appended to
                // UpdateData, and ExistPath becomes UpdateData/Product[@name='X']. Then xi becomes
                // 2, and a plain State element is appended to that Product.
                while (xi < eleNames.Length - 1)
                {
                    xi++;
                    //属性の有無を抜き出す
                    GetXMLValues(eleNames[xi], out eleName, out attributeName, out attributeValue);
                    XmlElement xe = doc.CreateElement(eleName);
                    // Only segments of the form name[@attr='value'] get an attribute. A plain
                    // segment such as State yields an empty attribute name and is created without
                    // one.
                    if (!string.IsNullOrEmpty(attributeName))
                    {
                        xe.SetAttribute(attributeName, attributeValue);
                    }
                    ele.AppendChild(xe);
                    // ノード位置を伸ばす
                    ExistPath = ExistPath + "/" + eleNames[xi];
                    // ExistPath is extended with the raw segment, predicate included, and selected
                    // again. A segment created with an attribute is therefore found through that
                    // same predicate and becomes the parent of the next segment.
                    ele = doc.DocumentElement.SelectSingleNode(ExistPath);
                }
            }

            //末尾ノードを取得
            ele.InnerText = WriteValue;
            // ファイルを保存する
            int retryCount = 0;
            // The InnerText assignment above replaces every child of the target with one text
            // node, so writing to a section path such as Central would drop its child elements.
            // The save is then tried up to 20 times, 300 ms apart, i.e. at most about 6 seconds of
            // waiting. Every exception is caught alike, and after the twentieth failure the loop
            // ends and the method returns without raising.
            while (retryCount < 20)
            {
                try
                {
                    doc.Save(this.XmlFilePath);
                }
                catch
                {
                    WriteTrace(MethodName,
                            "Write XML Retry",
                            AMTrace.Priotity.Info);
                    Thread.Sleep(300);
                    retryCount++;
                    continue;
                }
                // Leaves the loop after the first save that does not throw, so a success on the
                // first try costs no sleep at all.
                break;
            }
        }

        /// <summary>
        /// ElementPathより任意のXML情報を取得
        /// </summary>
        /// <param name="str">取得するElementPath</param>
        /// <param name="element">ID等無しの要素名。IDがない場合はstrがそのまま返る</param>
        /// <param name="attribute">属性名。IDがない場合は空文字。</param>
        /// <param name="attributeValue">属性値。IDがない場合は空文字。</param>
        private void GetXMLValues(string str, out string element, out string attribute, out string attributeValue)
        {
            // All three outputs start empty, so the no-match branch only has to set element, and
            // the caller always sees empty attribute strings for a plain segment.
            element = "";
            attribute = "";
            attributeValue = "";

            // 属性情報判定
            string pattern = @"(?<element>.*?)\[@(?<attribute>.*?)='(?<attributeValue>.*?)']";
            // The pattern has three lazy groups: element runs up to the first [@, attribute up to
            // the first =', and the value up to the next ']. Only that single-quoted form is
            // recognised. A new Regex is built on every call.
            Regex reg = new Regex(pattern);

            // Match searches anywhere in the string and is not anchored, so any text after the
            // closing bracket is ignored. For Product[@name='X'] the three groups are Product,
            // name and X.
            Match m = reg.Match(str);

            if (m.Success)
            {
                // 属性情報抜き出し
                element = m.Groups["element"].Value;
                // With a match, the attribute name and value are taken from the named groups,
                // ready for WriteXML to pass to SetAttribute.
                attribute = m.Groups["attribute"].Value;
                attributeValue = m.Groups["attributeValue"].Value;
            }
            else
            {
                // 属性情報なし
                element = str;

            }
            // With no match, the whole segment was returned as the element name: State stays
            // State, and the attribute outputs stay empty.
            return;
        }

        /// <summary>
        /// XMLファイル読み込み
        /// </summary>
        /// <param name="elementPath">指定のXML要素</param>
        /// <returns>XMLの存在の結果</returns>
        /// <exception cref="FMAException">指定したXMLが存在しない場合</exception>
        protected bool ExistXMLElement(string elementPath)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.ExistXMLElement";
            // Like the other helpers, it throws when the file itself is missing, so a false result
            // always means the file exists but the path does not.
            if (!File.Exists(this.XmlFilePath))
            {
                WriteTrace(MethodName,
                    string.Format("XML file was not exist. XmlFileName={0}",
                    XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.Internal
                    , "Not exist XML file");
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // Loaded afresh and closed straight after parsing, as in ReadXML, so the answer
            // reflects the file on disk at this moment.
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                // XMLファイルのオープン
                doc.Load(fs);
            }
            // 指定したパスのノードを取得
            XmlNode ele = doc.DocumentElement.SelectSingleNode(elementPath);
            // Relative to the root element, like ReadXML. MailNotification/SenderMailAddress is
            // true on a fresh user file, while TracePriority without a section on the agent file
            // is false.
            if (ele == null)
            {
                // Logged at Info, whereas ReadXML logs the same situation at Error.
                WriteTrace(MethodName,
                    string.Format("Selected element was not exist. ElementName={0}",
                    elementPath),
                    AMTrace.Priotity.Info);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定要素を全て削除してXMLファイルを保存する。
        /// </summary>
        /// <param name="ElementPath">XMLスキーマへのパス</param>
        /// <exception cref="FMAException">指定したXMLが存在しない場合</exception>
        protected void RemoveAllXML(string ElementPath)
        {
            // 関数名の取得
            const string MethodName = "FMAXml.RemoveAllXML";
            // A missing file throws FMAException before anything is loaded or saved.
            if (!File.Exists(this.XmlFilePath))
            {
                WriteTrace(MethodName,
                    string.Format("XML file was not exist. XmlFileName={0}",
                    XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.Internal
                    , "Not exist XML file");
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // Loaded fresh and rewritten in full below, like WriteXML, so removals apply to the
            // file as it is on disk now.
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                // XMLファイルのオープン
                doc.Load(fs);
            }
            // 指定したパスのノードを取得
            XmlNodeList eleList = doc.DocumentElement.SelectNodes(ElementPath);
            // SelectNodes takes every match of the path, not only the first, relative to the root
            // element. UpdateData/Product, for example, would take all Product blocks at once.
            if (eleList == null)
            {
                // 該当ノードなし
                return;
            }

            // Each matched node is detached from its own parent, so matches under different
            // parents are all removed in one pass.
            for (int i = 0; i < eleList.Count; i++)
            {
                eleList[i].ParentNode.RemoveChild(eleList[i]);
            }
            // ファイルを保存する
            int retryCount = 0;
            // The file is saved even when no node matched, with the same 20 tries 300 ms apart as
            // WriteXML, and the method returns without raising once the tries are used up.
            while (retryCount < 20)
            {
                try
                {
                    doc.Save(this.XmlFilePath);
                }
                catch
                {
                    WriteTrace(MethodName,
                            "Delete XML Retry",
                            AMTrace.Priotity.Info);
                    Thread.Sleep(300);
                    retryCount++;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// トレースの呼び出しを行います。
        /// </summary>
        /// <param name="source">このメソッドを呼び出したメソッド名 </param>
        /// <param name="message">ログ出力内容 </param>
        /// <param name="priority">ログのレベル</param>
        protected void WriteTrace(string source, string message, AMTrace.Priotity priority)
        {
            // With no AMTrace there is no output at all, so every helper runs the same way in
            // objects built with a null trace.
            if (trace == null)
            {
                return;
            }
            // Each priority maps to the AMTrace method of the same name. Any other Priotity value
            // falls to default and is dropped without output.
            switch (priority)
            {
                case AMTrace.Priotity.Detail:
                    trace.Detail(source, message);
                    break;

                case AMTrace.Priotity.Info:
                    trace.Info(source, message);
                    break;

                case AMTrace.Priotity.Warning:
                    trace.Warning(source, message);
                    break;

                case AMTrace.Priotity.Error:
                    trace.Error(source, message);
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// トレースの呼び出しを行います。
        /// </summary>
        /// <param name="source">このメソッドを呼び出したメソッド名 </param>
        /// <param name="e">例外オブジェクト </param>
        /// <summary>
        /// 情報レベルでトレースを出力する。
        /// </summary>
        protected void WriteTrace(string source, string message)
        {
            // Shorthand that always logs at Info, for callers that do not choose a level.
            WriteTrace(source, message, AMTrace.Priotity.Info);
        }

        /// <summary>
        /// Passes the whole exception to the trace object's Exception method. Like WriteTrace, it
        /// does nothing when no trace was supplied, so an exception caught in ReadXMLForMultiValue
        /// then leaves no record.
        /// </summary>
        protected void WriteTraceException(string source, Exception e)
        {
            if (trace == null)
            {
                return;
            }
            trace.Exception(source, e);

        }

        /// <summary>
        /// ユーザ設定XMLを作成する
        /// </summary>
        /// <param name="CreateXmlFilePath"></param>
        private void CreateUserSettingXML(string CreateXmlFilePath)
        {
            // Builds the default user file in one forward pass of XmlTextWriter calls. The nesting
            // comes only from the order of WriteStartElement and WriteEndElement calls, so each
            // start needs its end in the right place; otherwise later sections end up inside
            // earlier ones.
            const string MethodName = "FMAXml.CreateUserSettingXML";
            WriteTrace(MethodName, "Start",
                AMTrace.Priotity.Info);
            // UTF-8でXMLファイルを作成する
            XmlTextWriter writer = new XmlTextWriter(CreateXmlFilePath,
                                                    System.Text.Encoding.UTF8);
            // Indented output keeps the file readable. When the helpers load it, XmlDocument drops
            // the indentation whitespace because PreserveWhitespace is off by default, so
            // ReadXMLForMultiValue counts only real children.
            writer.Formatting = Formatting.Indented;
            // The true argument writes standalone="yes" in the XML declaration.
            writer.WriteStartDocument(true);
            // The comment sits before the root element, outside DocumentElement, so the XPath
            // helpers never see it.
            writer.WriteComment("FMA User Setting");
            // Root element of the user file. The helper paths start below it, so it never appears
            // in a path such as Central/Address.
            writer.WriteStartElement("FMAUser_Setting");

            // 名称以下の定義のXMLファイル情報
            writer.WriteStartElement("XMLInfo");
            // Every element in the generated files carries a name attribute with descriptive text,
            // in the empty namespace. Nothing in this class reads these descriptions; they matter
            // only where a caller's path uses a [@name='...'] predicate, as with the Product
            // blocks of the update-state file.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteStartElement("Version");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            // XMLInfo/Version receives USER_XML_VERSION, the same stamp every other Create method
            // writes.
            writer.WriteString(USER_XML_VERSION);   // XMLファイルバージョン
            writer.WriteEndElement();
            // The two end calls close Version first and then XMLInfo, so the root's next child
            // starts as a sibling of XMLInfo.
            writer.WriteEndElement();

            // 中央管理
            writer.WriteStartElement("Central");
            // Central section of the user file. Its children are each opened and closed in turn,
            // and the section itself is closed after ServerSideRegistered.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Central Admin Control");
            writer.WriteEndAttribute();

            //中央管理登録状態
            writer.WriteStartElement("Registration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Central Admin Registration Status");
            writer.WriteEndAttribute();
            // Literal false, the same text as DEFAULT_User_Setting_Registration but not taken from
            // that constant.
            writer.WriteString("false");
            writer.WriteEndElement();
            // サーバー名
            writer.WriteStartElement("Address");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Server Address");
            writer.WriteEndAttribute();
            // The element exists with no text, so on a fresh file ReadXML on Central/Address
            // returns an empty string and ExistXMLElement returns true.
            writer.WriteString("");
            writer.WriteEndElement();
            // サーバー側リッスンポート番号
            writer.WriteStartElement("PortNumber");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Server Port Number");
            writer.WriteEndAttribute();
            // The port number comes from DEFAULT_User_Setting_PortNumber, one of the three
            // user-setting constants this method reads.
            writer.WriteString(DEFAULT_User_Setting_PortNumber);
            writer.WriteEndElement();
            // サーバー側への接続プロトコル
            writer.WriteStartElement("Protocol");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Protocol to connect server");
            writer.WriteEndAttribute();
            // Literal 0 for Protocol, the same text as DEFAULT_User_Setting_Protocol.
            writer.WriteString("0");
            writer.WriteEndElement();
            // アップデート更新の自動適用
            writer.WriteStartElement("ApplyUpdateAuto");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Apply updates automatically");
            writer.WriteEndAttribute();
            writer.WriteString("true");
            writer.WriteEndElement();
            // アップデート確認の定期実行
            writer.WriteStartElement("ConfirmUpdateRegular");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Confirm updates regularly");
            writer.WriteEndAttribute();
            writer.WriteString("true");
            writer.WriteEndElement();
            // アップデート確認の実行間隔
            writer.WriteStartElement("UpdateInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Update time interval");
            writer.WriteEndAttribute();
            // UpdateInterval comes from its constant, so 360 changes when that constant changes.
            writer.WriteString(DEFAULT_User_Setting_UpdateInterval);
            writer.WriteEndElement();
            // アップデートダウンロード遅延時間
            writer.WriteStartElement("UpdateDelayTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Update delay time");
            writer.WriteEndAttribute();
            // UpdateDelayTime gets the literal 30, matching DEFAULT_User_Setting_UpdateDelayTime.
            writer.WriteString("30");
            writer.WriteEndElement();
            // インストーラ実行時のフォルダ変更の確認
            writer.WriteStartElement("ChangeInstallFolder");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Confirm the change install folder");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // デフォルトのインストールフォルダ変更後
            writer.WriteStartElement("ChangeInstallFolderPath");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Path of change Install folder");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // updater.ｅｘｅ起動時のロケールID設定
            writer.WriteStartElement("UpdaterLCID");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("LCID of executing SetupCmd");
            writer.WriteEndAttribute();
            // The literal 9 here has no leading zero, whereas parentLCID further down gets 09 from
            // its constant.
            writer.WriteString("9");
            writer.WriteEndElement();
            // バルーン通知設定
            writer.WriteStartElement("UpdateReadyBalloonOnly");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("When ready to apply update, only output balloon-message");
            writer.WriteEndAttribute();
            writer.WriteString("true");
            writer.WriteEndElement();
            // アップデートダウンロードエラーの継続有無
            writer.WriteStartElement("UpdateDownloadErrContinue");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("When the error occur in downloading updater, continue processing");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // サーバ側への登録状態
            writer.WriteStartElement("ServerSideRegistered");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Status of the Server-side Registered");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            
            // Closes the Central section, so the next WriteStartElement opens a sibling section
            // directly under the root.
            writer.WriteEndElement();

            // エラー通知
            writer.WriteStartElement("MailNotification");
            // MailNotification section. Every child is written with a literal default except
            // parentLCID; the address, user ID and password elements all start with no text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Alert Notification by Mail");
            writer.WriteEndAttribute();

            // Eメールを利用した警告通知の有効
            writer.WriteStartElement("MailNotifyControl");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("e-Mail Notification Control");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // エラー通知送信あて先
            writer.WriteStartElement("ToMailAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Send to e-Mail Address");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // エラー通知送信元
            writer.WriteStartElement("FromMailAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Send from e-Mail Address");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // エラー通知文字コード
            writer.WriteStartElement("CharCodePage");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Character-CodePage to send e-Mail");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SMTPサーバアドレス
            writer.WriteStartElement("SMTPAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SMTP Server Address");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SMTPサーバポート番号
            writer.WriteStartElement("SMTPPortNumber");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SMTP Server Port Number");
            writer.WriteEndAttribute();
            // Literal 25 for SMTPPortNumber, the well-known SMTP port.
            writer.WriteString("25");
            writer.WriteEndElement();
            // 送信ｻｰﾊﾞｰ認証要否
            writer.WriteStartElement("NeedSrvAuthority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Need Server Authority");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // ｻｰﾊﾞｰ認証ﾕｰｻﾞｰ名
            writer.WriteStartElement("AuthorityUserID");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("UserID to use authorize SMTP server.");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ｻｰﾊﾞｰ認証ﾊﾟｽﾜｰﾄﾞ
            writer.WriteStartElement("AuthorityPassword");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Password to use authorize SMTP server.");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // 親ロケールIDの保持
            writer.WriteStartElement("parentLCID");
            writer.WriteStartAttribute("name", "");
            // This attribute text is a fixed descriptive string that spells out a .NET property
            // path; it is written as it stands and never evaluated.
            writer.WriteString("System.Threading.Thread.CurrentThread.CurrentCulture.Parent.LCID");
            writer.WriteEndAttribute();
            // parentLCID comes from its constant, giving 09 with a leading zero.
            writer.WriteString(DEFAULT_User_Setting_parentLCID);
            writer.WriteEndElement();
            // エラー通知送信元
            writer.WriteStartElement("SenderMailAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Sender e-Mail Address");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            //追加のメールヘッダー設定
            writer.WriteStartElement("AdditionalMailHeader");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("E-mail Add Header");
            writer.WriteEndAttribute();
            // AdditionalMailHeader is closed without text or children, leaving an empty container.
            // ReadXMLForMultiValue on MailNotification/AdditionalMailHeader returns an empty list
            // until child elements are added.
            writer.WriteEndElement();
            // Closes MailNotification.
            writer.WriteEndElement();

            // エラー通知
            writer.WriteStartElement("TrapNotification");
            // TrapNotification section, with TrapNotifyControl set to false and TrapAddress and
            // TrapCommunity generated with no text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Alert Notification by Trap");
            writer.WriteEndAttribute();

            // トラップを利用した警告通知の有効
            writer.WriteStartElement("TrapNotifyControl");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trap Notification Control");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // トラップ送信あて先
            writer.WriteStartElement("TrapAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Address of Sending Trap");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // トラップ送信コミュニティ名
            writer.WriteStartElement("TrapCommunity");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Community of Sending Trap");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Closes TrapNotification.
            writer.WriteEndElement();

            // SNMPエージェント設定XML定義：状態通知の有効を無効
            writer.WriteStartElement("SNMPAgentSetting");
            // SNMPAgentSetting section, holding only ValidSnmpAgent with the literal true.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Status Notification by SNMP");
            writer.WriteEndAttribute();

            // SNMPAgentの有効/無効
            writer.WriteStartElement("ValidSnmpAgent");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Valid SNMP Agent");
            writer.WriteEndAttribute();
            writer.WriteString("true");
            writer.WriteEndElement();

            writer.WriteEndElement();


            // スキャナー設定インポート/エクスポート
            writer.WriteStartElement("ExportScannerSetting");
            // ExportScannerSetting section. Its single child SaveInFolder shares its name with the
            // child of ExportAgentSetting below, so paths must include the section.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Export Scanner Setting");
            writer.WriteEndAttribute();

            // Save in folder
            writer.WriteStartElement("SaveInFolder");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Save In folder");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // エージェント設定インポート/エクスポート
            writer.WriteStartElement("ExportAgentSetting");
            // ExportAgentSetting section, with its own SaveInFolder child generated with no text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Export Agent Setting");
            writer.WriteEndAttribute();

            // Save in folder
            writer.WriteStartElement("SaveInFolder");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Save In folder");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Closes the root FMAUser_Setting element.
            writer.WriteEndElement();

            // WriteEndDocument would also close any element still open, so an unbalanced start
            // would not fail here; it would leave the later sections nested inside it instead.
            writer.WriteEndDocument();
            // Close flushes and releases the file. The constructor relies on this method returning
            // a finished file before its first read.
            writer.Close();
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
            return ;
        }

        /// <summary>
        /// エージェント設定XMLを作成する
        /// </summary>
        /// <param name="CreateXmlFilePath"></param>
        private void CreateAgentSettingXML(string CreateXmlFilePath)
        {
            // Builds the default agent file. Like the user file, it starts with XMLInfo/Version,
            // then writes one section per concern under the FMAgent_Setting root, each section
            // holding leaf elements with text values.
            const string MethodName = "FMAXml.CreateAgentSettingXML";
            WriteTrace(MethodName, "Start",
                AMTrace.Priotity.Info);
            // UTF-8でXMLファイルを作成する
            XmlTextWriter writer = new XmlTextWriter(CreateXmlFilePath,
                                                    System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument(true);
            // As in the user file, the comment precedes the root and is never seen by the XPath
            // helpers.
            writer.WriteComment("FMAgent Setting");
            writer.WriteStartElement("FMAgent_Setting");

            // 名称以下の定義のXMLファイル情報
            writer.WriteStartElement("XMLInfo");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteStartElement("Version");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            // Same version stamp as every other generated file.
            writer.WriteString(USER_XML_VERSION);   // XMLファイルバージョン
            writer.WriteEndElement();
            writer.WriteEndElement();

            // ログ出力
            writer.WriteStartElement("TraceLog");
            // TraceLog section: Level is the literal 0, and Period comes from
            // DEFAULT_Agent_Setting_Period.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace log Settings");
            writer.WriteEndAttribute();
            // ログレベルの出力設定
            writer.WriteStartElement("Level");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Output log level");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();
            // ログ情報の保持期間
            writer.WriteStartElement("Period");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Period of Keeping log");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_Period);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // 中央管理
            writer.WriteStartElement("Central");
            // Central section of the agent file, distinct from the user file's Central of the same
            // name; it holds RegistedName and RegularProcessTime.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Central Admin Control");
            writer.WriteEndAttribute();
            // クライアント名
            writer.WriteStartElement("RegistedName");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Registed Client Name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // 定期処理間隔時間
            writer.WriteStartElement("RegularProcessTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Regular Process Time");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RegularProcessTime);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // スキャナー制御設定XML
            writer.WriteStartElement("ScannerTool");
            // ScannerTool section: timeout and delay are in milliseconds by their attributes,
            // retry is a count, and outputfile starts with no text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Tool Settings");
            writer.WriteEndAttribute();
            // タイムアウト(ms)
            writer.WriteStartElement("timeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("wait timeout(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("60000");
            writer.WriteEndElement();
            // リトライ回数
            writer.WriteStartElement("retry");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("retry count");
            writer.WriteEndAttribute();
            writer.WriteString("5");
            writer.WriteEndElement();
            // 出力ファイル名
            writer.WriteStartElement("outputfile");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("output XML file name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // 待ち時間(ms)
            writer.WriteStartElement("delay");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("delay time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();
            // ドライバー確認スキップビット
            writer.WriteStartElement("SkipDriverCheck");
            writer.WriteStartAttribute("name", "");
            // The attribute spells out the bit values 1, 2, 4, 8 and 16 that this number combines;
            // a value of 24 would combine 8 and 16.
            writer.WriteString("check driver skip bit SOP(1) TWAIN(2) ISIS(4) HVRS(8) SVRS(16)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAInventory制御
            writer.WriteStartElement("FMAInventoryCtrl");
            // FMAInventoryCtrl section, holding MutexWait with 5000 ms.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAInventory Control");
            writer.WriteEndAttribute();
            // Mutex待ち時間
            writer.WriteStartElement("MutexWait");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Mutex wait timeout(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAMainS制御
            writer.WriteStartElement("FMAMainSCtrl");
            // FMAMainSCtrl section; ProgramExitTimeout is written through its constant.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAMainS Control");
            writer.WriteEndAttribute();
            // プログラム終了時の待ち時間
            writer.WriteStartElement("ProgramExitTimeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Program Exit Timeout (ms)");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ProgramExitTimeout);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // 言語環境設定
            writer.WriteStartElement("Language");
            // Language section, holding sendlang with the literal 0.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Language Environment Setting");
            writer.WriteEndAttribute();
            // 送信言語
            writer.WriteStartElement("sendlang");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("send language to server");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Setting.exe環境設定
            writer.WriteStartElement("Setting");
            // Setting section: mail-address limit, two mail timeouts in milliseconds, the
            // multi-managed flag and the managed-scanner limit, all as literals.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Agent-setting Environment Setting");
            writer.WriteEndAttribute();
            // 宛先ﾒｰﾙｱﾄﾞﾚｽの最大登録件数
            writer.WriteStartElement("ToMailAddrMaxNum");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("max number of To-mail address");
            writer.WriteEndAttribute();
            writer.WriteString("5");
            writer.WriteEndElement();
            // メール送信時のﾀｲﾑｱｳﾄ[ms]
            writer.WriteStartElement("MailTimeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Mail timeout(ms) setting");
            writer.WriteEndAttribute();
            writer.WriteString("100000");
            writer.WriteEndElement();
            // テストメール送信時のﾀｲﾑｱｳﾄ[ms]
            writer.WriteStartElement("TestMailTimeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Mail(test-mail) timeout(ms) setting");
            writer.WriteEndAttribute();
            writer.WriteString("30000");
            writer.WriteEndElement();
            // 複数管理状態
            writer.WriteStartElement("IsMultiManagedScanner");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Need Multi managed scanner setting");
            writer.WriteEndAttribute();
            writer.WriteString("false");
            writer.WriteEndElement();
            // 最大管理台数
            writer.WriteStartElement("MaxManagedScanner");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Max managed scanner setting");
            writer.WriteEndAttribute();
            writer.WriteString("8");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAUpdater環境設定
            writer.WriteStartElement("Updater");
            // Updater section, holding DeleteUpdater with the literal true.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Updater Environment Setting");
            writer.WriteEndAttribute();
            // Updaterの削除
            writer.WriteStartElement("DeleteUpdater");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("delete unnecessary Updater");
            writer.WriteEndAttribute();
            writer.WriteString("true");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // IPC接続環境設定
            writer.WriteStartElement("IPCConnection");
            // IPCConnection section: IpcTimeout comes from its constant, and IpcID starts with no
            // text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("IPC Connection Settings");
            writer.WriteEndAttribute();

            // IPC接続タイムアウト時間[ms]
            writer.WriteStartElement("IpcTimeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Ipc Connection timeout");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_IpcTimeout);
            writer.WriteEndElement();

            // IPC接続固有ID
            writer.WriteStartElement("IpcID");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Ipc Connection unique id");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // ネットワークエラー時のリトライ設定
            writer.WriteStartElement("FMANetworkErrorCtrl");
            // FMANetworkErrorCtrl section, holding MaxRetryCount with the literal 25.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Network Error Retry Settings");
            writer.WriteEndAttribute();
            // ネットワークエラー時 リトライ回数MAX：25回
            writer.WriteStartElement("MaxRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Network Error Retry Count Max");
            writer.WriteEndAttribute();
            writer.WriteString("25");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // ログオフタイマー間隔設定
            writer.WriteStartElement("FMALogoffTimerCtrl");
            // FMALogoffTimerCtrl section, holding IntervalTime with the literal 5.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Logoff Interval Settings");
            writer.WriteEndAttribute();
            // ログオフタイマー間隔：5分
            writer.WriteStartElement("IntervalTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Logoff Interval Time");
            writer.WriteEndAttribute();
            writer.WriteString("5");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // スキャナサポートモード設定
            writer.WriteStartElement("FMASTISupportMode");
            // FMASTISupportMode section, holding ScannerSupportType with the literal 0.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Support Settings");
            writer.WriteEndAttribute();
            // スキャナサポートタイプ
            writer.WriteStartElement("ScannerSupportType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Support Type");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // 統計処理状態
            writer.WriteStartElement("Statistics");
            // Statistics section, holding LimitDays with 30, in days by its attribute.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Send Statistics");
            writer.WriteEndAttribute();
            // 統計情報の有効期限
            writer.WriteStartElement("LimitDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("LimitDays(days)");
            writer.WriteEndAttribute();
            writer.WriteString("30");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // 衝突回避パラメータ
            writer.WriteStartElement("Collision");
            // Collision section: six Base and Random pairs, each pair's attributes calling them
            // retry interval and interval range in milliseconds. Every base value is 0, and the
            // random values run from 1000 up to 600000.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Collision Parameter");
            writer.WriteEndAttribute();

            // FMAServerServiceStart
            writer.WriteStartElement("ServiceStartWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("ServiceStartWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("10000");
            writer.WriteEndElement();

            // FMAUpdaterSchedule.WaitInterval
            writer.WriteStartElement("UpdateScheduleWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // The element name here is UpdateScheduleWaitRandomTime; the matching constant is
            // spelled UpdateSchedulerWaitRandomTime, so searching for the constant's name will not
            // find this element.
            writer.WriteStartElement("UpdateScheduleWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("600000");
            writer.WriteEndElement();

            // 統計情報のファイルの送信
            writer.WriteStartElement("StatisticsWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("StatisticsWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("600000");
            writer.WriteEndElement();

            // FMAgentServer.LogonInterval
            writer.WriteStartElement("LogonWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("LogonWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("10000");
            writer.WriteEndElement();

            // FMAgentServer.LogoffInterval
            writer.WriteStartElement("LogoffWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("LogoffWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("1000");
            writer.WriteEndElement();

            // FMAMainS.ProgramExitTimeout
            writer.WriteStartElement("ServiceStopWaitBaseTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            writer.WriteStartElement("ServiceStopWaitRandomTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("1000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // ScannerStatusパラメータ
            writer.WriteStartElement("ScannerStatus");
            // ScannerStatus section: three sets of count, interval and interval range, namely
            // plain, Display and Last, with intervals in milliseconds.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScannerStatus Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("ScannerStatusRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("ScannerStatusRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("ScannerStatusRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteStartElement("ScannerStatusDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("ScannerStatusDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("ScannerStatusDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteStartElement("LastScannerStatusRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("1");
            writer.WriteEndElement();

            writer.WriteStartElement("LastScannerStatusRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("LastScannerStatusRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // GetServerInfoParameter
            writer.WriteStartElement("GetServerInfo");
            // GetServerInfo section: the plain and Display retry sets, then two service-start
            // values.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("GetServerInfo Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("GetServerInfoRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("GetServerInfoRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("GetServerInfoRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteStartElement("GetServerInfoDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("1");
            writer.WriteEndElement();

            writer.WriteStartElement("GetServerInfoDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("1000");
            writer.WriteEndElement();

            writer.WriteStartElement("GetServerInfoDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("2000");
            writer.WriteEndElement();

            // サービス起動時のGetServerInfoリトライ
            writer.WriteStartElement("GetServerInfoStartRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("GetServerInfo Retry Count For Service Start");
            writer.WriteEndAttribute();
            // Literal -1, the only negative value in the agent skeleton;
            // DEFAULT_Agent_Setting_GetServerInfoStartRetryCount holds the same text but is not
            // read here.
            writer.WriteString("-1");
            writer.WriteEndElement();
            writer.WriteStartElement("GetServerInfoStartRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("GetServerInfo Retry Interval For Service Start(ms)");
            writer.WriteEndAttribute();
            // Written through its constant: 300000 ms, i.e. 5 minutes.
            writer.WriteString(DEFAULT_Agent_Setting_GetServerInfoStartRetryInterval);
            writer.WriteEndElement();
            
            writer.WriteEndElement();

            // Inventoryパラメータ
            writer.WriteStartElement("Inventory");
            // Inventory section: the plain retry set uses 3 tries at 3000 ms, the Display set 1
            // try at 1000 ms.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventory Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("InventoryRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("1");
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("1000");
            writer.WriteEndElement();

            writer.WriteStartElement("InventoryDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("2000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FindAllTaskパラメータ
            writer.WriteStartElement("FindAllTask");
            // FindAllTask section: the plain set retries after 180000 ms with a range of 60000 ms,
            // while the Display set uses 3000 and 4000.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FindAllTask Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("FindAllTaskRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("FindAllTaskRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("180000");
            writer.WriteEndElement();

            writer.WriteStartElement("FindAllTaskRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("60000");
            writer.WriteEndElement();

            writer.WriteStartElement("FindAllTaskDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("FindAllTaskDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("FindAllTaskDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Downloadパラメータ
            writer.WriteStartElement("Download");
            // Download section: 30 plain retries at 100000 ms with a 100000 ms range, and 3
            // Display retries at 3000 ms.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Download Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("DownloadRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("30");
            writer.WriteEndElement();

            writer.WriteStartElement("DownloadRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("100000");
            writer.WriteEndElement();

            writer.WriteStartElement("DownloadRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("100000");
            writer.WriteEndElement();

            writer.WriteStartElement("DownloadDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("DownloadDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("DownloadDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // NotifyResultパラメータ
            writer.WriteStartElement("NotifyResult");
            // NotifyResult section: the plain set serves the scheduled path and the Display set
            // the setting path, according to the comments in this method.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("NotifyResult Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            // FMAMain.(SCHEDULE)-NotifyDownloadResult
            writer.WriteStartElement("NotifyResultRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            // The only value in this section taken from a constant; the other five are literals.
            writer.WriteString(DEFAULT_Agent_Setting_NotifyResultRetryCount);
            writer.WriteEndElement();

            writer.WriteStartElement("NotifyResultRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("30000");
            writer.WriteEndElement();

            writer.WriteStartElement("NotifyResultRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("30000");
            writer.WriteEndElement();

            // FMASetting.NotifyDownloadResult
            writer.WriteStartElement("NotifyResultDisplayRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("NotifyResultDisplayRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("NotifyResultDisplayRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // QueueProcessパラメータ
            writer.WriteStartElement("QueueProcess");
            // QueueProcess section, holding one retry set with no Display variant.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("QueueProcess Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            // FMAMain.ExecScheduleInventory-ExecQueueProcess
            // FMAMainU.ExecRequestTask-ExecQueueProcess
            writer.WriteStartElement("QueueProcessRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("3");
            writer.WriteEndElement();

            writer.WriteStartElement("QueueProcessRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("3000");
            writer.WriteEndElement();

            writer.WriteStartElement("QueueProcessRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("4000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // CollectInfoパラメータ
            writer.WriteStartElement("CollectInfo");
            // CollectInfo section, whose elements use shorter names than the matching
            // DEFAULT_Agent_Setting_UploadCollectInfo constants.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("CollectInfo Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("UploadRetryCount");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Count");
            writer.WriteEndAttribute();
            writer.WriteString("1");
            writer.WriteEndElement();

            writer.WriteStartElement("UploadRetryInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("1000");
            writer.WriteEndElement();

            writer.WriteStartElement("UploadRetryIntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Retry Interval Range(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // FMAMainS.ExecExceptionTask.UploadCollectInfo
            writer.WriteStartElement("UploadTimeOut");
            // UploadTimeOut gets 600000, in milliseconds by its attribute, i.e. 10 minutes.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Time out(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("600000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // WebServiceTimeOutパラメータ
            writer.WriteStartElement("WebService");
            // WebService section: both timeouts come from their constants, and both elements carry
            // the same attribute text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("WebServiceTimeOut Parameter");
            writer.WriteEndAttribute();

            // 各パラメータのデフォルト値は暫定値。
            writer.WriteStartElement("WebServiceSendTimeOut");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Sending Timeout Default Value(ms)");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_WebServiceSendTimeOut);
            writer.WriteEndElement();

            writer.WriteStartElement("WebServiceDisplaySendTimeOut");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Sending Timeout Default Value(ms)");
            writer.WriteEndAttribute();
            writer.WriteString(
            DEFAULT_Agent_Setting_WebServiceDisplaySendTimeOut);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // タスクファイル設定
            writer.WriteStartElement("Task");
            // Task section: the event limit in days, then check intervals and thread wait times in
            // milliseconds, all as literals.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Task file settings");
            writer.WriteEndAttribute();

            // イベント情報の有効期限
            writer.WriteStartElement("EventLimitDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("EventLimitDays(days)");
            writer.WriteEndAttribute();
            writer.WriteString("30");
            writer.WriteEndElement();

            // イベントチェック間隔
            writer.WriteStartElement("EventCheckInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("EventCheckInterval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("10000");
            writer.WriteEndElement();

            // スレッド終了待ち時間
            writer.WriteStartElement("EventThreadWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait Thread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            // リクエスト情報の確認間隔
            writer.WriteStartElement("RequestCheckInterval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("RequestCheckInterval(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            // スレッド終了待ち時間
            writer.WriteStartElement("RequestThreadWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait Thread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            // スレッド終了待ち時間
            writer.WriteStartElement("ScheduleInventoryThreadWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait Thread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            // スレッド終了待ち時間
            writer.WriteStartElement("AutoUpdateThreadWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait Thread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString("5000");
            writer.WriteEndElement();

            writer.WriteEndElement();

            // スレッド待ち時間設定XML(スレッド終了待ち時間)
            writer.WriteStartElement("Thread");
            // Thread section: all three wait times come from DEFAULT_Agent_Setting_ constants.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Thread");
            writer.WriteEndAttribute();

            // スレッド終了待ち時間
            writer.WriteStartElement("WaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait Thread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ThreadWaitTime);
            writer.WriteEndElement();

            // メイン(ユーザ)アプリのスレッド終了待ち時間
            writer.WriteStartElement("MainUWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait MainUThread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUThreadWaitTime);
            writer.WriteEndElement();
            // FMA設定のスレッド終了待ち時間
            writer.WriteStartElement("FMSettingWaitTime");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Wait FMSettingThread End Time(ms)");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_FMSettingThreadWaitTime);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAServiceのトレース
            writer.WriteStartElement("ServiceTrace");
            // First of the trace sections. Each one repeats the same five child names with values
            // from its own constants, so a path needs the section name, as in
            // ServiceTrace/TraceSize.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAService Trace Property");
            writer.WriteEndAttribute();

            // The order of the five children inside a section does not matter to the XPath
            // lookups; only the section and element names do.
            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAServiceの「FMService」リモーティングトレース
            writer.WriteStartElement("ServiceRemoteTrace");
            // Trace section for the remote side of the service, with the same five children.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAService(Remote) Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceRemoteTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceRemoteTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceRemoteTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceRemoteTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ServiceRemoteTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAServiceの「ExecEventTask」スレッドのトレース
            writer.WriteStartElement("EventTaskTrace");
            // Trace section for the event-task thread.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAService ExecEventTask Thread Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventTaskTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventTaskTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventTaskTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventTaskTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventTaskTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAServiceの「ExecRequestTask」スレッドのトレース
            writer.WriteStartElement("RequestTaskTrace");
            // Trace section for the request-task thread, whose size and generation defaults are
            // larger than most.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAService ExecRequestTask Thread Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RequestTaskTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RequestTaskTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RequestTaskTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RequestTaskTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_RequestTaskTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMASettingのトレース
            writer.WriteStartElement("SettingTrace");
            // Trace section for the setting program, with five generations.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMSetting Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SettingTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SettingTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SettingTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SettingTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SettingTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAMainUのトレース
            writer.WriteStartElement("MainUTrace");
            // Trace section for the user-side main program.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAMainU Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_MainUTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAMainUの「EventMonitor」スレッドのトレース
            writer.WriteStartElement("EventMonitorTrace");
            // Trace section for the event-monitor thread, with size 4096 and five generations.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAMainU EventMonitor Thread Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventMonitorTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventMonitorTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventMonitorTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventMonitorTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_EventMonitorTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAUpdaterS関連のトレース
            writer.WriteStartElement("UpdaterSTrace");
            // Trace section for the service-side updater.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAUpdaterS Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAUpdaterSSelf関連のトレース
            writer.WriteStartElement("UpdaterSSelfTrace");
            // Trace section for the updater's self-update path.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAUpdaterS(Self) Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSSelfTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSSelfTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSSelfTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_UpdaterSSelfTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterSSelfTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMAUpdaterU関連のトレース
            writer.WriteStartElement("UpdaterUTrace");
            // Trace section for the user-side updater.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAUpdaterU Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterUTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterUTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterUTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterUTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UpdaterUTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // FMASTIInfo.dll関連のトレース
            writer.WriteStartElement("STIInfoTrace");
            // Trace section for the device-information library.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMASTIInfo Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_STIInfoTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_STIInfoTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_STIInfoTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_STIInfoTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_STIInfoTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // ExecScheduleInventoryTask関連のトレース
            writer.WriteStartElement("ExecScheduleInventoryTaskTrace");
            // Trace section for the scheduled inventory task.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ExecScheduleInventoryTask Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecScheduleInventoryTaskTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // ExecAutoUpdateTask関連のトレース
            writer.WriteStartElement("ExecAutoUpdateTaskTrace");
            // Trace section for the automatic update task.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ExecAutoUpdateTask Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecAutoUpdateTaskTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_ExecAutoUpdateTaskTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // InstUtil関連のトレース
            writer.WriteStartElement("InstUtilTrace");
            // Trace section for the install utility.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("InstUtil Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_InstUtilTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_InstUtilTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_InstUtilTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_InstUtilTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_InstUtilTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // UploadFiCollectInfo関連のトレース
            writer.WriteStartElement("UploadFiCollectInfoTrace");
            // Trace section for the collected-information upload.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("UploadFiCollectInfo Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UploadFiCollectInfoTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_UploadFiCollectInfoTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UploadFiCollectInfoTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_UploadFiCollectInfoTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_UploadFiCollectInfoTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // PSIPNetStatus関連のトレース
            writer.WriteStartElement("PSIPNetStatusTrace");
            // Last trace section, kept separate from the PSIPNetStatus section further down.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PSIPNetStatus Trace Property");
            writer.WriteEndAttribute();

            writer.WriteStartElement("TraceType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_PSIPNetStatusTraceType);
            writer.WriteEndElement();

            writer.WriteStartElement("TracePriority");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Priority");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_PSIPNetStatusTracePriority);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceSize");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Size");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_PSIPNetStatusTraceSize);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceGeneration");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Generation");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_PSIPNetStatusTraceGeneration);
            writer.WriteEndElement();

            writer.WriteStartElement("TraceDays");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Trace Days");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_PSIPNetStatusTraceDays);
            writer.WriteEndElement();

            writer.WriteEndElement();

            //SNMP応答処理待ち情報時間
            writer.WriteStartElement("SNMPSupportMode");
            // SNMPSupportMode section: DisplayType and SNMPServiceTimeout, both written through
            // constants.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SNMP Support Mode");
            writer.WriteEndAttribute();

            writer.WriteStartElement("DisplayType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Display Type");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_SNMP_DisplayType);
            writer.WriteEndElement();

            writer.WriteStartElement("SNMPServiceTimeout");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Display Type");
            writer.WriteEndAttribute();
            writer.WriteString(
                    DEFAULT_Agent_Setting_SNMP_Service_Timeout);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // メンテナンス間隔、範囲
            writer.WriteStartElement("Maintenance");
            // Maintenance section: Interval and IntervalRange, both written through constants.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Maintenance");
            writer.WriteEndAttribute();

            writer.WriteStartElement("Interval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Interval");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_Maintenance_Interval);
            writer.WriteEndElement();

            writer.WriteStartElement("IntervalRange");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("IntervalRange");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Agent_Setting_Maintenance_IntervalRange);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // PSIPNetStatus処理間隔
            writer.WriteStartElement("PSIPNetStatus");
            // PSIPNetStatus section. Its Interval child shares its name with Maintenance/Interval,
            // so the section name is required in the path.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PSIPNetStatus");
            writer.WriteEndAttribute();

            writer.WriteStartElement("Interval");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Interval");
            writer.WriteEndAttribute();
            writer.WriteString(
                DEFAULT_Agent_Setting_PSIPNetStatus_Interval);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // No WriteEndElement for the root precedes this call; WriteEndDocument closes
            // FMAgent_Setting, which the last section's end call leaves open.
            writer.WriteEndDocument();
            // Close flushes and releases the file before the constructor or InitXMLFile returns.
            writer.Close();
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
            return;
        }

        /// <summary>
        /// 前回取得場所XMLを作成する
        /// </summary>
        /// <param name="CreateXmlFilePath"></param>
        private void CreatePrevInventoryXML(string CreateXmlFilePath)
        {

            // Builds the previous-inventory skeleton, which also serves the new-inventory file.
            // After XMLInfo it writes the Manage, Software, Hardware and AddInfo sections; every
            // value starts with no text except the statflag elements.
            const string MethodName = "FMAXml.CreatePrevInventoryXML";
            WriteTrace(MethodName, "Start",
                AMTrace.Priotity.Info);
            // UTF-8でXMLファイルを作成する
            XmlTextWriter writer = new XmlTextWriter(CreateXmlFilePath,
                                                    System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument(true);
            // The root written next is FMAPrev_Inventry, in that spelling. Helper paths start
            // below the root, so callers never write it, but any code that checks the root name
            // must use this spelling.
            writer.WriteComment("FMA Prev Inventry");
            writer.WriteStartElement("FMAPrev_Inventry");
            // 名称以下の定義のXMLファイル情報
            writer.WriteStartElement("XMLInfo");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteStartElement("Version");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteString(USER_XML_VERSION);   // XMLファイルバージョン
            writer.WriteEndElement();
            writer.WriteEndElement();

            // 前回取得場所管理
            writer.WriteStartElement("Manage");
            // Manage section: the five LastUpdate elements, LastSendInventory and
            // LastTarget_SERVER, all generated with no text.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Management Information");
            writer.WriteEndAttribute();

            // 前回取得時刻
            writer.WriteStartElement("LastUpdate");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventry LastUpdate Data");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            
            // 前回取得時刻(システム情報)
            writer.WriteStartElement("LastUpdate_SYSTEM");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventry LastUpdate Data(SYSTEM field)");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
   
            // 前回取得時刻(ソフトウェア情報)
            writer.WriteStartElement("LastUpdate_SOFTVL");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventry LastUpdate Data(SOFT VL field)");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 前回取得時刻(デバイス情報)
            writer.WriteStartElement("LastUpdate_DEVICE");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventry LastUpdate Data(DEVICE information field)");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // サーバーから取得した構成情報の更新時刻
            writer.WriteStartElement("LastUpdate_ONSTART");
            writer.WriteStartAttribute("name", "");
            // LastUpdate_ONSTART is described by its attribute as the update time held at agent
            // startup, separate from the plain LastUpdate.
            writer.WriteString("Holds Inventry LastUpdate Time on Agent Startup");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ランチャーによって構成情報を送信した時刻
            writer.WriteStartElement("LastSendInventory");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("LastSendInventory Time");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 前回取得時のサーバー名
            writer.WriteStartElement("LastTarget_SERVER");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Inventry LastTareget ServerName");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Closes Manage.
            writer.WriteEndElement();

            // 前回取得ソフトウェア環境情報
            writer.WriteStartElement("Software");
            writer.WriteStartAttribute("name", "");
            // Software section: computer and network identity first, then version elements.
            writer.WriteString("Software Information");
            writer.WriteEndAttribute();

            // コンピュータ名
            writer.WriteStartElement("ComputerName");
            writer.WriteStartAttribute("name", "");
            // The ComputerName element's attribute names the naming scheme of the stored value;
            // the element itself starts with no text.
            writer.WriteString("NetBIOS");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // OS名
            writer.WriteStartElement("OSName");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("OSVersion(OS+SP+Build)");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            
            // OSバージョン
            writer.WriteStartElement("OSVersion");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("OS Version");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ＭＡＣアドレス
            writer.WriteStartElement("MacAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("MacAddress");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ＩＰアドレス
            writer.WriteStartElement("IPAddress");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("IPAddress");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // サブネットマスク
            writer.WriteStartElement("SubnetMask");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SubnetMask");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // FMAgent　VerXXX
            writer.WriteStartElement("VerAgent");
            // Versions come in pairs, a Ver element and a DspVer element for the same component,
            // each pair written together with the plain version first.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAgent Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // FMAgent　DspVerXXX
            writer.WriteStartElement("DspVerAgent");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAgent DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // FMAgentSetting　VerXXX
            writer.WriteStartElement("VerAgentSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAgentSetting Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // FMAgentSetting DspVerXXX
            writer.WriteStartElement("DspVerAgentSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FMAgentSetting DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProXXX
            writer.WriteStartElement("VerScandAll");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProDspVerXXX
            writer.WriteStartElement("DspVerScandAll");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProEnvXXX
            writer.WriteStartElement("VerScandAllEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO Env Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProEnvDspVerXXX
            writer.WriteStartElement("DspVerScandAllEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO Env DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProSettingXXX
            writer.WriteStartElement("VerScandAllSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO Setting Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllProSettingDspVerXXX
            writer.WriteStartElement("DspVerScandAllSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPRO Setting DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllLiteXXX
            writer.WriteStartElement("VerScandAllLite");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPROLite Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandAllLiteDspVerXXX
            writer.WriteStartElement("DspVerScandAllLite");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScandAllPROLite DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandToSDKXXX
            writer.WriteStartElement("VerSDK");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScannerControlRuntime Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandToSDKDspVerXXX
            writer.WriteStartElement("DspVerSDK");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScannerControlRuntime DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandToUserUppXXX
            writer.WriteStartElement("VerUserUpp");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("UserApplication Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScandToUserUppDspVerXXX
            writer.WriteStartElement("DspVerUserUpp");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("UserApplication DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScantoSPSXXX
            writer.WriteStartElement("VerScantoSPS");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScantoSPS Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ScantoSPSDspVerXXX
            writer.WriteStartElement("DspVerScantoSPS");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ScantoSPS DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // TWAINDrvXXX
            writer.WriteStartElement("VerTWAINDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("TWAINDriver Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // TWAINDrvDspVerXXX
            writer.WriteStartElement("DspVerTWAINDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("TWAINDriver DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // TWAINEnvXXX
            writer.WriteStartElement("VerTWAINEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("TWAIN Env Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // TWAINEnvDspVerXXX
            writer.WriteStartElement("DspVerTWAINEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("TWAIN Env DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ISISDrvXXX
            writer.WriteStartElement("VerISISDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ISISDriver Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ISISDrvDspVerXXX
            writer.WriteStartElement("DspVerISISDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ISISDriver DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SVRSDrvXXX
            writer.WriteStartElement("VerSVRSDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SVRSDriver Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SVRSDrvDspVerXXX
            writer.WriteStartElement("DspVerSVRSDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SVRSDriver DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPのVerXXX
            writer.WriteStartElement("VerSOP");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Product Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPのDspVerXXX
            writer.WriteStartElement("DspVerSOP");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Product DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPEnvのVerXXX
            writer.WriteStartElement("VerSOPEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Env Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPEnvのDspVerXXX
            writer.WriteStartElement("DspVerSOPEnv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Env DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPSettingのVerXXX
            writer.WriteStartElement("VerSOPSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Setting Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // SOPSettingのDspVerXXX
            writer.WriteStartElement("DspVerSOPSetting");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SOP Setting DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ERGのVerXXX
            writer.WriteStartElement("VerERG");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ERG Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // ERGのDspVerXXX
            writer.WriteStartElement("DspVerERG");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ERG DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // Manualのバージョン
            writer.WriteStartElement("VerManual");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Manual Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // Manualのバージョン(Display)
            writer.WriteStartElement("DspVerManual");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Manual DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Closes Software.
            writer.WriteEndElement();

            // 前回取得ハードウェア情報
            writer.WriteStartElement("Hardware");
            writer.WriteStartAttribute("name", "");
            // Hardware section: identity, firmware versions, counters, flags and connection state.
            writer.WriteString("Hardware Information");
            writer.WriteEndAttribute();

            // 機種名
            writer.WriteStartElement("model");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Model Name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            
            // 商品名
            writer.WriteStartElement("ProductName");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Product Name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // アイコン種別
            writer.WriteStartElement("IconType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Icon Type");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // スキャナのシリアル番号
            writer.WriteStartElement("n_serial");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Serial Number");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 仕向け地
            writer.WriteStartElement("n_destination");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Destination Code");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Scannerコントローラのバージョン
            writer.WriteStartElement("VerFirm");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Firmware Version");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Scannerコントローラのバージョン(DisplayVersion)
            writer.WriteStartElement("DspVerFirm");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Firmware DspVersion");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Imprinterコントローラのバージョン
            writer.WriteStartElement("VerImprinter");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Imprinter Firmware Version");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Imprinterコントローラのバージョン(DisplayVersion)
            writer.WriteStartElement("DspVerImprinter");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Imprinter Firmware DspVersion");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // CGAのバージョン
            writer.WriteStartElement("VerCGA");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("CGA Version");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // CGAのバージョン(DisplayVersion)
            writer.WriteStartElement("DspVerCGA");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("CGA DspVersion");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // HVRSDrvXXX
            writer.WriteStartElement("VerHVRSDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("HVRSDriver Version ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();
            // HVRSDrvDspVerXXX
            writer.WriteStartElement("DspVerHVRSDrv");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("HVRSDriver DspVersion ");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 読み取りスタート位置情報
            writer.WriteStartElement("first_num");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Starting Data");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ADF読取枚数
            writer.WriteStartElement("nb_pages");
            // The nb_pages elements hold page counters per feed path; nb_ elements without a
            // further prefix count usage of each consumable part.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("ADF Reading Number");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // FB読取枚数
            writer.WriteStartElement("nb_pages_FB");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FB Reading Number");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 背面スキャン枚数
            writer.WriteStartElement("nb_pages_Return");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Return Reading Number");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 後始末紙読取枚数
            writer.WriteStartElement("nb_clean");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PostCleaning Reading Number");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ブレーキローラ読み出し枚数
            writer.WriteStartElement("nb_brake");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("BrakeRoller Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ピックローラ読み出し枚数
            writer.WriteStartElement("nb_pick");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PickRoller Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // セパレータ読み出し枚数
            writer.WriteStartElement("nb_separator");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Separator Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // パッドユニット読み出し枚数
            writer.WriteStartElement("nb_pad");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PadUnit Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // フィードローラ読み出し枚数
            writer.WriteStartElement("nb_feed");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FeedRoller Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // アシストローラ読み出し枚数
            writer.WriteStartElement("nb_assist");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("AssistRoller Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // インク残量 ポストインプリンタ
            writer.WriteStartElement("nb_inkpos");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("InkLevel POST");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // インク残量 プリインプリンタ
            writer.WriteStartElement("nb_inkpre");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("InkLevel PRE");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // インク残量 表面インプリンタ
            writer.WriteStartElement("nb_inkfront");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("InkLevel FRONT");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // インク残量 裏面インプリンタ
            writer.WriteStartElement("nb_inkback");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("InkLevel BACK");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ブレーキローラ寿命カウンタ
            writer.WriteStartElement("nb_lf_brake");
            // The nb_lf_ elements are life counters for the same parts that have nb_ usage
            // counters above.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("BrakeRoller Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ピックローラ寿命カウンタ
            writer.WriteStartElement("nb_lf_pick");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PickRoller Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // セパレータ寿命カウンタ
            writer.WriteStartElement("nb_lf_separator");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Separator Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // パッドユニット寿命カウンタ
            writer.WriteStartElement("nb_lf_pad");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PadUnit Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // フィードローラ寿命カウンタ
            writer.WriteStartElement("nb_lf_feed");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FeedRoller Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // アシストローラ寿命カウンタ
            writer.WriteStartElement("nb_lf_assist");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("AssistRoller Life Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ブレーキローラ交換警告フラグ
            writer.WriteStartElement("nb_wn_brake");
            // The nb_wn_ elements are warning flags for those parts, plus one for ink.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("BrakeRoller Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // ピックローラ交換警告フラグ
            writer.WriteStartElement("nb_wn_pick");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PickRoller Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // セパレータ交換警告フラグ
            writer.WriteStartElement("nb_wn_separator");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Separator Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // パッドユニット交換警告フラグ
            writer.WriteStartElement("nb_wn_pad");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PadUnit Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // フィードローラ交換警告フラグ
            writer.WriteStartElement("nb_wn_feed");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FeedRoller Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // アシストローラ交換警告フラグ
            writer.WriteStartElement("nb_wn_assist");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("AssistRoller Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // インク交換警告フラグ
            writer.WriteStartElement("nb_wn_ink");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Ink Warning flag");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 後始末紙使用本数カウンタ
            writer.WriteStartElement("nb_cyc_clean");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PostCleaning Cycle Counter");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 接続インターフェース
            writer.WriteStartElement("phys_info");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Connected Interface");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 状態保持テーブル
            writer.WriteStartElement("eml_mode");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Emulation Mode");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 不揮発領域に保存する機種名
            writer.WriteStartElement("eml_org_name");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Original Scanner Name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // CGA装着状態
            writer.WriteStartElement("CGA");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("CGA");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // スリープモード中状態
            writer.WriteStartElement("sleepmode");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Sleepmode");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // スキャナネットワークIP
            writer.WriteStartElement("fi5000n_IP");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("fi5000n IPAdress");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 機器ネットワーク名
            writer.WriteStartElement("fi5000n_name");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("fi5000n Name");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 機器オンライン状態
            writer.WriteStartElement("DeviceOnlineStat");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Online Status");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // Closes Hardware.
            writer.WriteEndElement();

            // その他情報
            writer.WriteStartElement("AddInfo");
            writer.WriteStartAttribute("name", "");
            // AddInfo section: product type, support state, the seven statflag elements and
            // PrtCartType.
            writer.WriteString("Add Information");
            writer.WriteEndAttribute();

            // プロダクトタイプの提供可/不可
            writer.WriteStartElement("producttype");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Producttype");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // netkeyを使用したドライバ認証状態
            writer.WriteStartElement("supported");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Scanner Supported");
            writer.WriteEndAttribute();
            writer.WriteString("");
            writer.WriteEndElement();

            // 状態変化フラグ　パッドユニット
            writer.WriteStartElement("statflagPad");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PadUnit statflag");
            writer.WriteEndAttribute();
            // Each statflag element gets the literal 0, matching the
            // DEFAULT_PrevInventory_statflag constants; these are the only non-empty values in
            // this skeleton.
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　ピックローラ
            writer.WriteStartElement("statflagPckroller");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("PickRoller statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　ブレーキローラ
            writer.WriteStartElement("statflagBrkroller");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("BrakeRoller statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　セパレータ
            writer.WriteStartElement("statflagSeproller");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("SeparateRoller statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　アシストローラ
            writer.WriteStartElement("statflagAssroller");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("AssistRoller statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　フィードローラ
            writer.WriteStartElement("statflagFeedroller");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("FeedRoller statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 状態変化フラグ　後始末紙
            writer.WriteStartElement("statflagPrtCart");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Print Cartridge statflag");
            writer.WriteEndAttribute();
            writer.WriteString("0");
            writer.WriteEndElement();

            // 情報状態更新フラグ　後始末紙種別
            writer.WriteStartElement("PrtCartType");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Print Cartridge type");
            writer.WriteEndAttribute();
            // PrtCartType starts with no text, unlike the statflag elements before it.
            writer.WriteString("");
            writer.WriteEndElement();

            // Closes AddInfo.
            writer.WriteEndElement();

            // Closes the root FMAPrev_Inventry element before the document ends.
            writer.WriteEndElement();

            writer.WriteEndDocument();
            // Close releases the file so that the following reads can open it.
            writer.Close();
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
            return;
        }

        /// <summary>
        /// 登録サーバー情報XMLを作成する
        /// </summary>
        /// <param name="CreateXmlFilePath"></param>
        private void CreateRegistedServerInfoXML(string CreateXmlFilePath)
        {
            // Builds the registered-server skeleton: XMLInfo, then one ServerInfo section with
            // every value taken from a DEFAULT_Registed_ServerInfo_ constant.
            const string MethodName = "FMAXml.CreateRegistedServerInfoXML";
            WriteTrace(MethodName, "Start",
                AMTrace.Priotity.Info);
            // UTF-8でXMLファイルを作成する
            XmlTextWriter writer = new XmlTextWriter(CreateXmlFilePath,
                                                    System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument(true);
            writer.WriteComment("FMA Registed ServerInfo");
            writer.WriteStartElement("FMARegisted_ServerInfo");

            // 名称以下の定義のXMLファイル情報
            writer.WriteStartElement("XMLInfo");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteStartElement("Version");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteString(USER_XML_VERSION);   // XMLファイルバージョン
            writer.WriteEndElement();
            writer.WriteEndElement();

            // サーバー情報
            writer.WriteStartElement("ServerInfo");
            // ServerInfo section. Its children are written in a different order from the constants
            // above; paths select by name, so the order has no effect.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Server Information");
            writer.WriteEndAttribute();
            // サーバーメジャーバージョン
            writer.WriteStartElement("MajorVersion");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Server MajorVersion");
            writer.WriteEndAttribute();
            // Major and minor versions start at 3 and 0 from their constants.
            writer.WriteString(DEFAULT_Registed_ServerInfo_MajorVersion);
            writer.WriteEndElement();

            // サーバーマイナーバージョン
            writer.WriteStartElement("MinorVersion");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Server MinorVersion");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_MinorVersion);
            writer.WriteEndElement();
            // サーバー側の監査ログ設定
            writer.WriteStartElement("AuditLogMode");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Setting of AuditLogMode");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_AuditLogMode);
            writer.WriteEndElement();
            // サーバー側のステータス送信設定
            writer.WriteStartElement("StatusSendMode");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Setting of StatusSendMode");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_StatusSendMode);
            writer.WriteEndElement();
            // サーバー側のエラー情報送信設定
            writer.WriteStartElement("SendErrorMode");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Setting of SendErrorMode");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_SendErrorMode);
            writer.WriteEndElement();
            // OS言語情報
            writer.WriteStartElement("OSLanguage");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("OSLanguage of Server");
            writer.WriteEndAttribute();
            // OSLanguage starts as the text en from its constant.
            writer.WriteString(DEFAULT_Registed_ServerInfo_OSLanguage);
            writer.WriteEndElement();
            // ErrorClear情報
            writer.WriteStartElement("IsErrorClearSupported");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("IsErrorClearSupported of Server");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_IsErrorClearSupported);
            writer.WriteEndElement();
            // イベント発生情報
            writer.WriteStartElement("IsEventOccurredSupported");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("IsEventOccurredSupported of Server");
            writer.WriteEndAttribute();
            writer.WriteString(DEFAULT_Registed_ServerInfo_IsEventOccurredSupported);
            writer.WriteEndElement();

            // Closes ServerInfo, then the root is closed explicitly below.
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndDocument();
            writer.Close();
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
            return;
        }

        /// <summary>
        /// 状態取得XMLを作成する
        /// </summary>
        /// <param name="CreateXmlFilePath"></param>
        private void CreateUpdateStateXML(string CreateXmlFilePath)
        {
            // Builds the update-state skeleton: XMLInfo, then an UpdateData section holding one
            // default Product block per FMAUpdateProductId value.
            const string MethodName = "FMAXml.CreateUpdateStateXML";
            WriteTrace(MethodName, "Start",
                AMTrace.Priotity.Info);
            // UTF-8でXMLファイルを作成する
            XmlTextWriter writer = new XmlTextWriter(CreateXmlFilePath,
                                                    System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument(true);
            writer.WriteComment("FMA UpdateState");
            writer.WriteStartElement("FMAUpdateState");

            // 名称以下の定義のXMLファイル情報
            writer.WriteStartElement("XMLInfo");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteStartElement("Version");
            writer.WriteStartAttribute("name", "");
            writer.WriteString("This XML Infomation");
            writer.WriteEndAttribute();
            writer.WriteString(USER_XML_VERSION);   // XMLファイルバージョン
            writer.WriteEndElement();
            writer.WriteEndElement();

            // アップデート情報
            writer.WriteStartElement("UpdateData");
            // UpdateData section; every Product block below is its direct child.
            writer.WriteStartAttribute("name", "");
            writer.WriteString("Update Module Information");
            writer.WriteEndAttribute();

            // Enum.GetValues fixes how many Product blocks are written and in what order. A member
            // added to FMAUpdateProductId appears only in files generated afterwards; an existing
            // file gains that Product only when WriteXML is called on a path with a name predicate
            // for it.
            foreach (FMAUpdateProductId type in Enum.GetValues(
                typeof(FMAUpdateProductId)))
            {
                // 製品名
                writer.WriteStartElement("Product");
                writer.WriteStartAttribute("name", "");
                // The name attribute carries the member name from ToString. A path such as
                // UpdateData/Product[@name='Member']/State matches it, and GetXMLValues parses the
                // same form when WriteXML has to create a missing Product.
                writer.WriteString(type.ToString());
                writer.WriteEndAttribute();

                // 状態
                writer.WriteStartElement("State");
                writer.WriteStartAttribute("name", "");
                // The children of a Product get an empty name attribute, unlike the descriptive
                // attributes used in the other skeletons.
                writer.WriteString("");
                writer.WriteEndAttribute();
                // Each product starts in state DownloadNothing, from DEFAULT_UpdateState_State.
                writer.WriteString(DEFAULT_UpdateState_State);
                writer.WriteEndElement();

                // リリースタイプ
                writer.WriteStartElement("ReleaseType");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_ReleaseType);
                writer.WriteEndElement();

                // リリースID
                writer.WriteStartElement("ReleaseID");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_ReleaseID);
                writer.WriteEndElement();

                // ダウンロードするmd5値
                writer.WriteStartElement("md5");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_md5);
                writer.WriteEndElement();

                // インストールオプション
                writer.WriteStartElement("options");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_options);
                writer.WriteEndElement();

                // サーバから取得したバージョン
                writer.WriteStartElement("Version");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_Version);
                writer.WriteEndElement();

                // サーバから取得した表示バージョン
                writer.WriteStartElement("DisplayVersion");
                writer.WriteStartAttribute("name", "");
                writer.WriteString("");
                writer.WriteEndAttribute();
                writer.WriteString(DEFAULT_UpdateState_DisplayVersion);
                writer.WriteEndElement();

                // Closes this Product, so the next iteration appends a sibling under UpdateData.
                writer.WriteEndElement();
            }
            // Closes UpdateData. The root FMAUpdateState is left for WriteEndDocument to close.
            writer.WriteEndElement();

            writer.WriteEndDocument();
            // Close flushes and releases the file before the caller reads it.
            writer.Close();
            WriteTrace(MethodName, "End.",
                AMTrace.Priotity.Info);
            return;
        }
    }
}
