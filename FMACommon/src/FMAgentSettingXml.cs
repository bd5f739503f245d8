/*
 * Exposes one agent settings XML document as typed properties, each bound to a path constant
 * declared at the top of the class. Numeric and boolean getters read their path through ReadXML
 * from the FMAXml base and return a fixed fallback when the text will not parse, instead of
 * throwing. String getters return the text as read, except that trace priorities fall back to
 * "info". Setters write values back as text through WriteXML, and most settings also have an
 * IsExist method built on ExistXMLElement. MergeFMAgentSettigs uses those checks to copy only the
 * elements a source instance actually has, and GetWebServiceParameter bundles the retry and
 * timeout settings that suit a web service call.
 */
using System;
using System.Collections.Generic;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Declares no instance fields of its own, so every property access goes back to the document
    /// through the base class at that moment rather than to a cached value. Reading one
    /// RetryParameter property, for example, issues three separate ReadXML calls, and writing one
    /// issues three WriteXML calls. Each access therefore sees any change made by an earlier setter
    /// on the same instance.
    /// </summary>
    public class FMAgentSettingXml : FMAXml
    {
        /// <summary>
        /// サマリー:
        ///     XMLFormat(XMLInfo/...)
        /// </summary>
        private const string TAG_XMLINFO_VERSION = "XMLInfo/Version";


        /// <summary>
        /// サマリー:
        ///     XMLFormat(TraceLog/...)
        /// </summary>
        private const string TAG_TRACELOG_LEVEL = "TraceLog/Level";
        private const string TAG_TRACELOG_PERIOD = "TraceLog/Period";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(Central/...)
        /// </summary>
        private const string TAG_CENTRAL_REGISTEDNAME = "Central/RegistedName";
        private const string TAG_CENTRAL_REGULARPROCESSTIME = "Central/RegularProcessTime";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ScannerTool/...)
        /// </summary>
        private const string TAG_SCANNERTOOL_TIMEOUT = "ScannerTool/timeout";
        private const string TAG_SCANNERTOOL_RETRY = "ScannerTool/retry";
        private const string TAG_SCANNERTOOL_OUTPUTFILE = "ScannerTool/outputfile";
        private const string TAG_SCANNERTOOL_DELAY = "ScannerTool/delay";
        /// <summary>
        /// Stored as an integer rather than a boolean. Its getter parses with int.Parse and falls
        /// back to 0, so text such as "true" reads as 0.
        /// </summary>
        private const string TAG_SCANNERTOOL_SKIPDRIVERCHECK = "ScannerTool/SkipDriverCheck";


        /// <summary>
        /// The next run of paths each map to exactly one property and one IsExist method with a
        /// matching name. Each is merged on its own, independently of its neighbours.
        /// </summary>
        private const string TAG_FMAINVENTORYCTRL_MUTEXWAIT = "FMAInventoryCtrl/MutexWait";
        private const string TAG_FMAMAINSCTRL_PROGRAMEXITTIMEOUT = "FMAMainSCtrl/ProgramExitTimeout";
        private const string TAG_LANGUAGE_SENDLANG = "Language/sendlang";
        private const string TAG_SETTING_TOMAILADDRMAXNUM = "Setting/ToMailAddrMaxNum";
        private const string TAG_SETTING_MAILTIMEOUT = "Setting/MailTimeout";
        private const string TAG_SETTING_TESTMAILTIMEOUT = "Setting/TestMailTimeout";
        /// <summary>
        /// Handled as a boolean and not as an integer: the setter stores the output of
        /// bool.ToString(), which is "True" or "False", and the getter reads it back with
        /// bool.Parse.
        /// </summary>
        private const string TAG_SETTING_ISMULTIMANAGEDSCANNER = "Setting/IsMultiManagedScanner";
        private const string TAG_SETTING_MAXMANAGEDSCANNER = "Setting/MaxManagedScanner";
        /// <summary>
        /// Also handled as a boolean, but its getter falls back to true rather than false, so a
        /// present element with unparsable text reads as true.
        /// </summary>
        private const string TAG_UPDATER_DELETEUPDATER = "Updater/DeleteUpdater";
        private const string TAG_IPCCONNECTION_TIMEOUT = "IPCConnection/IpcTimeout";
        /// <summary>
        /// The only string in this run of paths. Its property returns the text exactly as read,
        /// with no parsing and no fallback.
        /// </summary>
        private const string TAG_IPCCONNECTION_ID = "IPCConnection/IpcID";
        private const string TAG_FMANETWORKERRORCTRL_MAXCOUNT = "FMANetworkErrorCtrl/MaxRetryCount";
        private const string TAG_FMALOGOFFTIMERCTRL_INTERVALTIME = "FMALogoffTimerCtrl/IntervalTime";
        private const string TAG_FMASTISUPPORTMODE_SUPPORTTYPE = "FMASTISupportMode/ScannerSupportType";


        /// <summary>
        /// サマリー:
        ///     XMLFormat(Collision/..)
        /// </summary>
        private const string TAG_SERVICESTART_WAITBASETIME = "Collision/ServiceStartWaitBaseTime";
        private const string TAG_SERVICESTART_WAITRANDOMTIME = "Collision/ServiceStartWaitRandomTime";
        /// <summary>
        /// Used by the property named UpdateSchedulerWaitRandomTime, whose spelling differs from
        /// this constant's. When tracing this element through the code, search for the constant
        /// rather than for the property name.
        /// </summary>
        private const string TAG_UPDATESCHEDULE_WAITBASETIME = "Collision/UpdateScheduleWaitBaseTime";
        private const string TAG_UPDATESCHEDULE_WAITRANDOMTIME = "Collision/UpdateScheduleWaitRandomTime";
        private const string TAG_STATISTICS_WAITBASETIME = "Collision/StatisticsWaitBaseTime";
        private const string TAG_STATISTICS_WAITRANDOMTIME = "Collision/StatisticsWaitRandomTime";
        private const string TAG_LOGON_WAITBASETIME = "Collision/LogonWaitBaseTime";
        private const string TAG_LOGON_WAITRANDOMTIME = "Collision/LogonWaitRandomTime";
        private const string TAG_LOGOFF_WAITBASETIME = "Collision/LogoffWaitBaseTime";
        private const string TAG_LOGOFF_WAITRANDOMTIME = "Collision/LogoffWaitRandomTime";
        private const string TAG_SERVICESTOP_WAITBASETIME = "Collision/ServiceStopWaitBaseTime";
        private const string TAG_SERVICESTOP_WAITRANDOMTIME = "Collision/ServiceStopWaitRandomTime";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ScannerStatus/...)
        /// </summary>
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSRETRYCOUNT = "ScannerStatus/ScannerStatusRetryCount";
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVAL = "ScannerStatus/ScannerStatusRetryInterval";
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVALRANGE = "ScannerStatus/ScannerStatusRetryIntervalRange";
        /// <summary>
        /// Display-linked variant of the scanner status group. It has the same three-element layout
        /// and is selected by GetWebServiceParameter for Display calls.
        /// </summary>
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYCOUNT = "ScannerStatus/ScannerStatusDisplayRetryCount";
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVAL = "ScannerStatus/ScannerStatusDisplayRetryInterval";
        private const string TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVALRANGE = "ScannerStatus/ScannerStatusDisplayRetryIntervalRange";
        /// <summary>
        /// Variant of the scanner status group that GetWebServiceParameter selects for ServiceStop
        /// calls. Its count fallback is 1 instead of 3.
        /// </summary>
        private const string TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYCOUNT = "ScannerStatus/LastScannerStatusRetryCount";
        private const string TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVAL = "ScannerStatus/LastScannerStatusRetryInterval";
        private const string TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVALRANGE = "ScannerStatus/LastScannerStatusRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(GetServerInfo/...)
        /// </summary>
        private const string TAG_GETSERVERINFO_GETSERVERINFORETRYCOUNT = "GetServerInfo/GetServerInfoRetryCount";
        private const string TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVAL = "GetServerInfo/GetServerInfoRetryInterval";
        private const string TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVALRANGE = "GetServerInfo/GetServerInfoRetryIntervalRange";
        private const string TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYCOUNT = "GetServerInfo/GetServerInfoDisplayRetryCount";
        private const string TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVAL = "GetServerInfo/GetServerInfoDisplayRetryInterval";
        private const string TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVALRANGE = "GetServerInfo/GetServerInfoDisplayRetryIntervalRange";
        /// <summary>
        /// The start-up group has only a count and an interval. Its getter fills the range with 0,
        /// and both its setter and its IsExist method ignore the range, so no range element exists
        /// for this group.
        /// </summary>
        private const string TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYCOUNT = "GetServerInfo/GetServerInfoStartRetryCount";
        private const string TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYINTERVAL = "GetServerInfo/GetServerInfoStartRetryInterval";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(Inventory/...)
        /// </summary>
        private const string TAG_INVENTORY_INVENTORYRETRYCOUNT = "Inventory/InventoryRetryCount";
        private const string TAG_INVENTORY_INVENTORYRETRYINTERVAL = "Inventory/InventoryRetryInterval";
        private const string TAG_INVENTORY_INVENTORYRETRYINTERVALRANGE = "Inventory/InventoryRetryIntervalRange";
        private const string TAG_INVENTORY_INVENTORYDISPLAYRETRYCOUNT = "Inventory/InventoryDisplayRetryCount";
        private const string TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVAL = "Inventory/InventoryDisplayRetryInterval";
        private const string TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVALRANGE = "Inventory/InventoryDisplayRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(FindAllTask/...)
        /// </summary>
        private const string TAG_FINDALLTASK_FINDALLTASKRETRYCOUNT = "FindAllTask/FindAllTaskRetryCount";
        private const string TAG_FINDALLTASK_FINDALLTASKRETRYINTERVAL = "FindAllTask/FindAllTaskRetryInterval";
        private const string TAG_FINDALLTASK_FINDALLTASKRETRYINTERVALRANGE = "FindAllTask/FindAllTaskRetryIntervalRange";
        private const string TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYCOUNT = "FindAllTask/FindAllTaskDisplayRetryCount";
        private const string TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVAL = "FindAllTask/FindAllTaskDisplayRetryInterval";
        private const string TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVALRANGE = "FindAllTask/FindAllTaskDisplayRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(Download/...)
        /// </summary>
        private const string TAG_DOWNLOAD_DOWNLOADRETRYCOUNT = "Download/DownloadRetryCount";
        private const string TAG_DOWNLOAD_DOWNLOADRETRYINTERVAL = "Download/DownloadRetryInterval";
        private const string TAG_DOWNLOAD_DOWNLOADRETRYINTERVALRANGE = "Download/DownloadRetryIntervalRange";
        private const string TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYCOUNT = "Download/DownloadDisplayRetryCount";
        private const string TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVAL = "Download/DownloadDisplayRetryInterval";
        private const string TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVALRANGE = "Download/DownloadDisplayRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(NotifyResult/...)
        /// </summary>
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTRETRYCOUNT = "NotifyResult/NotifyResultRetryCount";
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVAL = "NotifyResult/NotifyResultRetryInterval";
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVALRANGE = "NotifyResult/NotifyResultRetryIntervalRange";
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYCOUNT = "NotifyResult/NotifyResultDisplayRetryCount";
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVAL = "NotifyResult/NotifyResultDisplayRetryInterval";
        private const string TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVALRANGE = "NotifyResult/NotifyResultDisplayRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(QueueProcess/...)
        /// </summary>
        private const string TAG_QUEUEPROCESS_QUEUEPROCESSRETRYCOUNT = "QueueProcess/QueueProcessRetryCount";
        private const string TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVAL = "QueueProcess/QueueProcessRetryInterval";
        private const string TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVALRANGE = "QueueProcess/QueueProcessRetryIntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(CollectInfo/...)
        /// </summary>
        private const string TAG_COLLECTINFO_UPLOADRETRYCOUNT = "CollectInfo/UploadRetryCount";
        private const string TAG_COLLECTINFO_UPLOADRETRYINTERVAL = "CollectInfo/UploadRetryInterval";
        private const string TAG_COLLECTINFO_UPLOADRETRYINTERVALRANGE = "CollectInfo/UploadRetryIntervalRange";
        /// <summary>
        /// Upload timeout. It is a separate int property with its own IsExist method and is not
        /// part of the retry group above.
        /// </summary>
        private const string TAG_COLLECTINFO_UPLOADTIMEOUT = "CollectInfo/UploadTimeOut";
        /// <summary>
        /// Listed next to the CollectInfo paths but placed under its own Statistics root element.
        /// It feeds Statistics_LimitDays.
        /// </summary>
        private const string TAG_STATISTICS_LIMITDAYS = "Statistics/LimitDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(WebService/...)
        /// </summary>
        private const string TAG_WEBSERVICE_WEBSERVICESENDTIMEOUT = "WebService/WebServiceSendTimeOut";
        private const string TAG_WEBSERVICE_WEBSERVICEDISPLAYSENDTIMEOUT = "WebService/WebServiceDisplaySendTimeOut";


        /// <summary>
        /// サマリー:
        ///     XMLFormat(Task/...)
        /// </summary>
        private const string TAG_TASK_EVENTLIMITDAYS = "Task/EventLimitDays";
        private const string TAG_TASK_EVENTCHECKINTERVAL = "Task/EventCheckInterval";
        private const string TAG_TASK_EVENTTHREADWAITTIME = "Task/EventThreadWaitTime";

        /// <summary>
        /// Request timing paths under the Task root, with fallbacks of 5000 for both the check
        /// interval and the thread wait.
        /// </summary>
        private const string TAG_TASK_REQUESTCHECKINTERVAL = "Task/RequestCheckInterval";
        private const string TAG_TASK_REQUESTTHREADWAITTIME = "Task/RequestThreadWaitTime";

        /// <summary>
        /// Wait time for the schedule inventory thread. Its property sits far below the other Task
        /// properties in the class, beside the related trace settings.
        /// </summary>
        private const string TAG_TASK_SCHEDULEINVENTORYWAITTIME = "Task/ScheduleInventoryThreadWaitTime";

        /// <summary>
        /// Wait time for the auto-update thread. Like the schedule one, its property sits beside
        /// the auto-update trace settings rather than with the other Task properties.
        /// </summary>
        private const string TAG_TASK_AUTOUPDATEWAITTIME = "Task/AutoUpdateThreadWaitTime";


        /// <summary>
        /// サマリー:
        ///     XMLFormat(Thread/...)
        /// </summary>
        private const string TAG_THREAD_WAITTIME = "Thread/WaitTime";
        private const string TAG_MAINU_THREAD_WAITTIME = "Thread/MainUWaitTime";
        private const string TAG_FMSETTING_THREAD_WAITTIME = "Thread/FMSettingWaitTime";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ServiceTrace/...)
        /// </summary>
        private const string TAG_TRACE_SERVICE_TYPE = "ServiceTrace/TraceType";
        private const string TAG_TRACE_SERVICE_PRIORITY = "ServiceTrace/TracePriority";
        private const string TAG_TRACE_SERVICE_SIZE = "ServiceTrace/TraceSize";
        private const string TAG_TRACE_SERVICE_GENERATION = "ServiceTrace/TraceGeneration";
        private const string TAG_TRACE_SERVICE_DAYS = "ServiceTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ServiceRemote/RemoteTrace/...)
        /// </summary>
        private const string TAG_TRACE_SERVICEREMOTE_TYPE = "ServiceRemoteTrace/TraceType";
        private const string TAG_TRACE_SERVICEREMOTE_PRIORITY = "ServiceRemoteTrace/TracePriority";
        private const string TAG_TRACE_SERVICEREMOTE_SIZE = "ServiceRemoteTrace/TraceSize";
        private const string TAG_TRACE_SERVICEREMOTE_GENERATION = "ServiceRemoteTrace/TraceGeneration";
        private const string TAG_TRACE_SERVICEREMOTE_DAYS = "ServiceRemoteTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(EventTaskTrace/...)
        /// </summary>
        private const string TAG_TRACE_EVENTTASK_TYPE = "EventTaskTrace/TraceType";
        private const string TAG_TRACE_EVENTTASK_PRIORITY = "EventTaskTrace/TracePriority";
        private const string TAG_TRACE_EVENTTASK_SIZE = "EventTaskTrace/TraceSize";
        private const string TAG_TRACE_EVENTTASK_GENERATION = "EventTaskTrace/TraceGeneration";
        private const string TAG_TRACE_EVENTTASK_DAYS = "EventTaskTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(RequestTaskTrace/...)
        /// </summary>
        private const string TAG_TRACE_REQUESTTASK_TYPE = "RequestTaskTrace/TraceType";
        private const string TAG_TRACE_REQUESTTASK_PRIORITY = "RequestTaskTrace/TracePriority";
        private const string TAG_TRACE_REQUESTTASK_SIZE = "RequestTaskTrace/TraceSize";
        private const string TAG_TRACE_REQUESTTASK_GENERATION = "RequestTaskTrace/TraceGeneration";
        private const string TAG_TRACE_REQUESTTASK_DAYS = "RequestTaskTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(SettingTrace/...)
        /// </summary>
        private const string TAG_TRACE_SETTING_TYPE = "SettingTrace/TraceType";
        private const string TAG_TRACE_SETTING_PRIORITY = "SettingTrace/TracePriority";
        private const string TAG_TRACE_SETTING_SIZE = "SettingTrace/TraceSize";
        private const string TAG_TRACE_SETTING_GENERATION = "SettingTrace/TraceGeneration";
        private const string TAG_TRACE_SETTING_DAYS = "SettingTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(MainUTrace/...)
        /// </summary>
        private const string TAG_TRACE_MAINU_TYPE = "MainUTrace/TraceType";
        private const string TAG_TRACE_MAINU_PRIORITY = "MainUTrace/TracePriority";
        private const string TAG_TRACE_MAINU_SIZE = "MainUTrace/TraceSize";
        private const string TAG_TRACE_MAINU_GENERATION = "MainUTrace/TraceGeneration";
        private const string TAG_TRACE_MAINU_DAYS = "MainUTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(EventMonitorTrace/...)
        /// </summary>
        private const string TAG_TRACE_EVENTMONITOR_TYPE = "EventMonitorTrace/TraceType";
        private const string TAG_TRACE_EVENTMONITOR_PRIORITY = "EventMonitorTrace/TracePriority";
        private const string TAG_TRACE_EVENTMONITOR_SIZE = "EventMonitorTrace/TraceSize";
        private const string TAG_TRACE_EVENTMONITOR_GENERATION = "EventMonitorTrace/TraceGeneration";
        private const string TAG_TRACE_EVENTMONITOR_DAYS = "EventMonitorTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(UpdaterSTrace/...)
        /// </summary>
        private const string TAG_TRACE_UPDATERS_TYPE = "UpdaterSTrace/TraceType";
        private const string TAG_TRACE_UPDATERS_PRIORITY = "UpdaterSSelfTrace/TracePriority";
        private const string TAG_TRACE_UPDATERS_SIZE = "UpdaterUTrace/TraceSize";
        private const string TAG_TRACE_UPDATERS_GENERATION = "UpdateSTrace/TraceGeneration";
        private const string TAG_TRACE_UPDATERS_DAYS = "UpdateSTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(UpdaterSSelfTrace/...)
        /// </summary>
        private const string TAG_TRACE_UPDATERSSELF_TYPE = "UpdateSSelfTrace/TraceType";
        private const string TAG_TRACE_UPDATERSSELF_PRIORITY = "UpdateSSelfTrace/TracePriority";
        private const string TAG_TRACE_UPDATERSSELF_SIZE = "UpdateSSelfTrace/TraceSize";
        private const string TAG_TRACE_UPDATERSSELF_GENERATION = "UpdateSSelfTrace/TraceGeneration";
        private const string TAG_TRACE_UPDATERSSELF_DAYS = "UpdateSSelfTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(UpdaterUTrace/...)
        /// </summary>
        private const string TAG_TRACE_UPDATERU_TYPE = "UpdateUTrace/TraceType";
        private const string TAG_TRACE_UPDATERU_PRIORITY = "UpdateUTrace/TracePriority";
        private const string TAG_TRACE_UPDATERU_SIZE = "UpdateUTrace/TraceSize";
        private const string TAG_TRACE_UPDATERU_GENERATION = "UpdateUTrace/TraceGeneration";
        private const string TAG_TRACE_UPDATERU_DAYS = "UpdateUTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(STIInfoTrace/...)
        /// </summary>
        private const string TAG_TRACE_STIINFO_TYPE = "STIInfoTrace/TraceType";
        private const string TAG_TRACE_STIINFO_PRIORITY = "STIInfoTrace/TracePriority";
        private const string TAG_TRACE_STIINFO_SIZE = "STIInfoTrace/TraceSize";
        private const string TAG_TRACE_STIINFO_GENERATION = "STIInfoTrace/TraceGeneration";
        private const string TAG_TRACE_STIINFO_DAYS = "STIInfoTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ExecScheduleInventoryTaskTrace/...)
        /// </summary>
        private const string TAG_TRACE_EXECSCHEDULEINVENTORYTASK_TYPE = "ExecScheduleInventoryTaskTrace/TraceType";
        private const string TAG_TRACE_EXECSCHEDULEINVENTORYTASK_PRIORITY = "ExecScheduleInventoryTaskTrace/TracePriority";
        private const string TAG_TRACE_EXECSCHEDULEINVENTORYTASK_SIZE = "ExecScheduleInventoryTaskTrace/TraceSize";
        private const string TAG_TRACE_EXECSCHEDULEINVENTORYTASK_GENERATION = "ExecScheduleInventoryTaskTrace/TraceGeneration";
        private const string TAG_TRACE_EXECSCHEDULEINVENTORYTASK_DAYS = "ExecScheduleInventoryTaskTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(ExecAutoUpdateTaskTrace/...)
        /// </summary>
        private const string TAG_TRACE_EXECAUTOUPDATETASK_TYPE = "ExecAutoUpdateTaskTrace/TraceType";
        private const string TAG_TRACE_EXECAUTOUPDATETASK_PRIORITY = "ExecAutoUpdateTaskTrace/TracePriority";
        private const string TAG_TRACE_EXECAUTOUPDATETASK_SIZE = "ExecAutoUpdateTaskTrace/TraceSize";
        private const string TAG_TRACE_EXECAUTOUPDATETASK_GENERATION = "ExecAutoUpdateTaskTrace/TraceGeneration";
        private const string TAG_TRACE_EXECAUTOUPDATETASK_DAYS = "ExecAutoUpdateTaskTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(InstUtilTrace/...)
        /// </summary>
        private const string TAG_TRACE_INSTUTIL_TYPE = "InstUtilTrace/TraceType";
        private const string TAG_TRACE_INSTUTIL_PRIORITY = "InstUtilTrace/TracePriority";
        private const string TAG_TRACE_INSTUTIL_SIZE = "InstUtilTrace/TraceSize";
        private const string TAG_TRACE_INSTUTIL_GENERATION = "InstUtilTrace/TraceGeneration";
        private const string TAG_TRACE_INSTUTIL_DAYS = "InstUtilTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(UploadFiCollectInfoTrace/...)
        /// </summary>
        private const string TAG_TRACE_UPLOADFICOLLECTINFO_TYPE = "UploadFiCollectInfoTrace/TraceType";
        private const string TAG_TRACE_UPLOADFICOLLECTINFO_PRIORITY = "UploadFiCollectInfoTrace/TracePriority";
        private const string TAG_TRACE_UPLOADFICOLLECTINFO_SIZE = "UploadFiCollectInfoTrace/TraceSize";
        private const string TAG_TRACE_UPLOADFICOLLECTINFO_GENERATION = "UploadFiCollectInfoTrace/TraceGeneration";
        private const string TAG_TRACE_UPLOADFICOLLECTINFO_DAYS = "UploadFiCollectInfoTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(PSIPNetStatusTrace/...)
        /// </summary>
        private const string TAG_TRACE_PSIPNETSTATUS_TYPE = "PSIPNetStatusTrace/TraceType";
        private const string TAG_TRACE_PSIPNETSTATUS_PRIORITY = "PSIPNetStatusTrace/TracePriority";
        private const string TAG_TRACE_PSIPNETSTATUS_SIZE = "PSIPNetStatusTrace/TraceSize";
        private const string TAG_TRACE_PSIPNETSTATUS_GENERATION = "PSIPNetStatusTrace/TraceGeneration";
        private const string TAG_TRACE_PSIPNETSTATUS_DAYS = "PSIPNetStatusTrace/TraceDays";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(FMSNMPSupportMode/...)
        /// </summary>
        private const string TAG_SNMP_SUPPORT_MODE_DISPLAY_TYPE = "SNMPSupportMode/DisplayType";

        /// <summary>
        /// SNMP service timeout. Its fallback comes from a base-class constant rather than from a
        /// literal.
        /// </summary>
        private const string TAG_SNMP_SUPPORT_MODE_SNMP_SERVICE_TIMEOUT = "SNMPSupportMode/SNMPServiceTimeout";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(Maintenance/...)
        /// </summary>
        private const string TAG_MAINTENANCE_INTERVAL = "Maintenance/Interval";
        private const string TAG_MAINTENANCE_INTERVALRANGE = "Maintenance/IntervalRange";

        /// <summary>
        /// サマリー:
        ///     XMLFormat(PSIPNetStatus/...)
        /// </summary>
        private const string TAG_PSIPNET_STATUS_INTERVAL = "PSIPNetStatus/Interval";

        /// <summary>
        /// Opens the normal agent settings type and passes the caller's trace to the base as the
        /// parent trace.
        /// </summary>
        public FMAgentSettingXml(AMTrace parentTrace)
            : base(OperateXMLType.AgentSettingXML, parentTrace)
        {
        }
        /// <summary>
        /// Only an iTmpMode of exactly 1 selects the temporary settings type. Any other value, such
        /// as 0, 2 or -1, falls back to the normal settings type without raising an error.
        /// </summary>
        public FMAgentSettingXml(int iTmpMode, AMTrace parentTrace)
            : base((iTmpMode == 1) ? OperateXMLType.TmpAgentSettingXML : OperateXMLType.AgentSettingXML, parentTrace)
        {
        }
        /// <summary>
        /// Matches the first constructor but passes null as the parent trace, so the base receives
        /// no trace to attach to.
        /// </summary>
        public FMAgentSettingXml()
            : base(OperateXMLType.AgentSettingXML, null)
        {
        }
        /// <summary>
        ///		FMAgentSettings.xmlの読み込みを行う.
        /// </summary>
        /// <param name="xmlFilePath">xmlファイルパス</param>
        public FMAgentSettingXml(string xmlFilePath, AMTrace parentTrace)
            : base(OperateXMLType.AgentSettingXML, xmlFilePath, parentTrace)
        {
        }

        /// <summary>
        /// FMAgentSettingの各設定値をマージする
        /// </summary>
        /// <param name="srcFmAgentSetting">マージ元FMAgentSetting</param>
        /// <param name="isForceMerge">強制的にマージするかどうか</param>
        public void MergeFMAgentSettigs(FMAgentSettingXml srcFmAgentSetting, bool isForceMerge)
        {
            // The tag string reads FMAXml rather than this class's name, so the trace lines
            // written by this merge appear under that prefix.
            const string TAG = "FMAXml.MergeFMAgentSettigs";
            // The Start line is written before the source is touched. A null srcFmAgentSetting
            // then throws NullReferenceException at the first IsExist call, before any value has
            // been copied.
            WriteTrace(TAG, "Start.");

            // Every block follows one rule: check that the element exists in the source, then
            // assign the source getter to this setter. Because the getter runs, the value written
            // is the parsed result or its fallback, not the raw text. A source Level of "abc"
            // exists, reads as 0, and is written to the target as "0".
            if (srcFmAgentSetting.IsExistTraceLog_Level())
            {
                TraceLog_Level = srcFmAgentSetting.TraceLog_Level;
            }
            // A source period element that exists but does not parse arrives in the target as the
            // parsed base-class default, not as the original text.
            if (srcFmAgentSetting.IsExistTraceLog_Period())
            {
                TraceLog_Period = srcFmAgentSetting.TraceLog_Period;
            }

            // Existence alone is not enough for this setting. With isForceMerge false, the
            // target's name is kept even when the source has one; with true, the raw string is
            // copied, since this getter applies no fallback.
            if (srcFmAgentSetting.IsExistCentral_RegistedName())
            {
                // 上書き禁止のため強制的にマージしない
                if (isForceMerge)
                {
                    Central_RegistedName = srcFmAgentSetting.Central_RegistedName;
                }
            }
            // String settings such as this one, the output file name and the IPC ID are copied as
            // the exact text the source returns, with no substitution.
            if (srcFmAgentSetting.IsExistCentral_RegularProcessTime())
            {
                Central_RegularProcessTime = srcFmAgentSetting.Central_RegularProcessTime;
            }
            // For an unparsable source timeout such as "60s", the source getter returns 60000, and
            // that number is what the target receives.
            if (srcFmAgentSetting.IsExistScannerTool_timeout())
            {
                ScannerTool_timeout = srcFmAgentSetting.ScannerTool_timeout;
            }
            if (srcFmAgentSetting.IsExistScannerTool_retry())
            {
                ScannerTool_retry = srcFmAgentSetting.ScannerTool_retry;
            }
            if (srcFmAgentSetting.IsExistScannerTool_outputfile())
            {
                ScannerTool_outputfile = srcFmAgentSetting.ScannerTool_outputfile;
            }
            if (srcFmAgentSetting.IsExistScannerTool_delay())
            {
                ScannerTool_delay = srcFmAgentSetting.ScannerTool_delay;
            }
            if (srcFmAgentSetting.IsExistScannerTool_SkipDriverCheck())
            {
                ScannerTool_SkipDriverCheck = srcFmAgentSetting.ScannerTool_SkipDriverCheck;
            }
            // The blocks from here on touch distinct elements, so swapping two blocks does not
            // change which values end up in the target. A setting is left unchanged only when its
            // element is absent from the source.
            if (srcFmAgentSetting.IsExistFMAInventoryCtrl_MutexWait())
            {
                FMAInventoryCtrl_MutexWait = srcFmAgentSetting.FMAInventoryCtrl_MutexWait;
            }
            if (srcFmAgentSetting.IsExistFMAMainSCtrl_ProgramExitTimeout())
            {
                FMAMainSCtrl_ProgramExitTimeout = srcFmAgentSetting.FMAMainSCtrl_ProgramExitTimeout;
            }
            if (srcFmAgentSetting.IsExistLanguage_sendlang())
            {
                Language_sendlang = srcFmAgentSetting.Language_sendlang;
            }
            if (srcFmAgentSetting.IsExistSetting_ToMailAddrMaxNum())
            {
                Setting_ToMailAddrMaxNum = srcFmAgentSetting.Setting_ToMailAddrMaxNum;
            }
            if (srcFmAgentSetting.IsExistSetting_MailTimeout())
            {
                Setting_MailTimeout = srcFmAgentSetting.Setting_MailTimeout;
            }
            if (srcFmAgentSetting.IsExistSetting_TestMailTimeout())
            {
                Setting_TestMailTimeout = srcFmAgentSetting.Setting_TestMailTimeout;
            }
            // A source value such as "yes" counts as present but reads as false through
            // bool.Parse's fallback, so the target receives "False".
            if (srcFmAgentSetting.IsExistSetting_IsMultiManagedScanner())
            {
                Setting_IsMultiManagedScanner = srcFmAgentSetting.Setting_IsMultiManagedScanner;
            }
            if (srcFmAgentSetting.IsExistSetting_MaxManagedScanner())
            {
                Setting_MaxManagedScanner = srcFmAgentSetting.Setting_MaxManagedScanner;
            }
            // Present but unparsable source text reads as true for this setting, so the target
            // receives "True". An explicit "false" is copied as "False".
            if (srcFmAgentSetting.IsExistUpdater_DeleteUpdater())
            {
                Updater_DeleteUpdater = srcFmAgentSetting.Updater_DeleteUpdater;
            }
            if (srcFmAgentSetting.IsExistIPCConnection_IpcTimeout())
            {
                IPCConnection_IpcTimeout = srcFmAgentSetting.IPCConnection_IpcTimeout;
            }
            // The IPC ID is copied as a raw string and never converted, so an empty source element
            // gives an empty target value.
            if (srcFmAgentSetting.IsExistIPCConnection_IpcID())
            {
                IPCConnection_IpcID = srcFmAgentSetting.IPCConnection_IpcID;
            }
            if (srcFmAgentSetting.IsExistFMANetworkErrorCtrl_MaxCount())
            {
                FMANetworkErrorCtrl_MaxCount = srcFmAgentSetting.FMANetworkErrorCtrl_MaxCount;
            }
            if (srcFmAgentSetting.IsExistFMALogoffTimerCtrl_IntervalTime())
            {
                FMALogoffTimerCtrl_IntervalTime = srcFmAgentSetting.FMALogoffTimerCtrl_IntervalTime;
            }
            if (srcFmAgentSetting.IsExistFMASTISupportMode_ScannerSupportType())
            {
                FMASTISupportMode_ScannerSupportType = srcFmAgentSetting.FMASTISupportMode_ScannerSupportType;
            }

            // Copied on its own; it is not tied to any of the CollectInfo upload settings merged
            // further down.
            if (srcFmAgentSetting.IsExistStatistics_LimitDays())
            {
                Statistics_LimitDays = srcFmAgentSetting.Statistics_LimitDays;
            }

            // Base and random times are checked and copied one at a time. A source that sets only
            // ServiceStartWaitRandomTime changes that value and leaves the target's base time as
            // it was.
            if (srcFmAgentSetting.IsExistServiceStartWaitBaseTime())
            {
                ServiceStartWaitBaseTime = srcFmAgentSetting.ServiceStartWaitBaseTime;
            }
            if (srcFmAgentSetting.IsExistServiceStartWaitRandomTime())
            {
                ServiceStartWaitRandomTime = srcFmAgentSetting.ServiceStartWaitRandomTime;
            }
            if (srcFmAgentSetting.IsExistUpdateScheduleWaitBaseTime())
            {
                UpdateScheduleWaitBaseTime = srcFmAgentSetting.UpdateScheduleWaitBaseTime;
            }
            // Checks and copies UpdateSchedulerWaitRandomTime, which is bound to
            // TAG_UPDATESCHEDULE_WAITRANDOMTIME even though the two names are spelled differently.
            if (srcFmAgentSetting.IsExistUpdateSchedulerWaitRandomTime())
            {
                UpdateSchedulerWaitRandomTime = srcFmAgentSetting.UpdateSchedulerWaitRandomTime;
            }
            if (srcFmAgentSetting.IsExistStatisticsWaitBaseTime())
            {
                StatisticsWaitBaseTime = srcFmAgentSetting.StatisticsWaitBaseTime;
            }
            if (srcFmAgentSetting.IsExistStatisticsWaitRandomTime())
            {
                StatisticsWaitRandomTime = srcFmAgentSetting.StatisticsWaitRandomTime;
            }
            if (srcFmAgentSetting.IsExistLogonWaitBaseTime())
            {
                LogonWaitBaseTime = srcFmAgentSetting.LogonWaitBaseTime;
            }
            if (srcFmAgentSetting.IsExistLogonWaitRandomTime())
            {
                LogonWaitRandomTime = srcFmAgentSetting.LogonWaitRandomTime;
            }
            if (srcFmAgentSetting.IsExistLogoffWaitBaseTime())
            {
                LogoffWaitBaseTime = srcFmAgentSetting.LogoffWaitBaseTime;
            }
            if (srcFmAgentSetting.IsExistLogoffWaitRandomTime())
            {
                LogoffWaitRandomTime = srcFmAgentSetting.LogoffWaitRandomTime;
            }
            if (srcFmAgentSetting.IsExistServiceStopWaitBaseTime())
            {
                ServiceStopWaitBaseTime = srcFmAgentSetting.ServiceStopWaitBaseTime;
            }
            if (srcFmAgentSetting.IsExistServiceStopWaitRandomTime())
            {
                ServiceStopWaitRandomTime = srcFmAgentSetting.ServiceStopWaitRandomTime;
            }
            // A retry group is copied as one struct, and only when all three of its elements exist
            // in the source. If any one is missing, nothing from the group is written. If all
            // exist, the setter writes all three, and any unparsable element arrives as its
            // fallback number.
            if (srcFmAgentSetting.IsExistScannerStatusRetryParameter())
            {
                ScannerStatusRetryParameter = srcFmAgentSetting.ScannerStatusRetryParameter;
            }
            if (srcFmAgentSetting.IsExistScannerStatusDisplayRetryParameter())
            {
                ScannerStatusDisplayRetryParameter = srcFmAgentSetting.ScannerStatusDisplayRetryParameter;
            }
            if (srcFmAgentSetting.IsExistLastScannerStatusRetryParameter())
            {
                LastScannerStatusRetryParameter = srcFmAgentSetting.LastScannerStatusRetryParameter;
            }
            // The regular and display server-information groups are checked and copied
            // independently of each other, and independently of the start-up group below.
            if (srcFmAgentSetting.IsExistGetServerInfoRetryParameter())
            {
                GetServerInfoRetryParameter = srcFmAgentSetting.GetServerInfoRetryParameter;
            }
            if (srcFmAgentSetting.IsExistGetServerInfoDisplayRetryParameter())
            {
                GetServerInfoDisplayRetryParameter = srcFmAgentSetting.GetServerInfoDisplayRetryParameter;
            }
            // Only count and interval are checked and written for this group. The getter sets
            // range to 0, but the setter does not store a range, so the target keeps no range
            // element for it.
            if (srcFmAgentSetting.IsExistGetServerInfoStartRetryParameter())
            {
                GetServerInfoStartRetryParameter = srcFmAgentSetting.GetServerInfoStartRetryParameter;
            }
            if (srcFmAgentSetting.IsExistInventoryRetryParameter())
            {
                InventoryRetryParameter = srcFmAgentSetting.InventoryRetryParameter;
            }
            if (srcFmAgentSetting.IsExistInventoryDisplayRetryParameter())
            {
                InventoryDisplayRetryParameter = srcFmAgentSetting.InventoryDisplayRetryParameter;
            }
            if (srcFmAgentSetting.IsExistFindAllTaskRetryParameter())
            {
                FindAllTaskRetryParameter = srcFmAgentSetting.FindAllTaskRetryParameter;
            }
            if (srcFmAgentSetting.IsExistFindAllTaskDisplayRetryParameter())
            {
                FindAllTaskDisplayRetryParameter = srcFmAgentSetting.FindAllTaskDisplayRetryParameter;
            }
            if (srcFmAgentSetting.IsExistDownloadRetryParameter())
            {
                // Only when a source Download group has all three elements does the target's whole
                // group get replaced, for example count 30, interval 100000 and range 100000.
                DownloadRetryParameter = srcFmAgentSetting.DownloadRetryParameter;
            }
            if (srcFmAgentSetting.IsExistDownloadDisplayRetryParameter())
            {
                DownloadDisplayRetryParameter = srcFmAgentSetting.DownloadDisplayRetryParameter;
            }
            if (srcFmAgentSetting.IsExistNotifyResultRetryParameter())
            {
                NotifyResultRetryParameter = srcFmAgentSetting.NotifyResultRetryParameter;
            }
            if (srcFmAgentSetting.IsExistNotifyResultDisplayRetryParameter())
            {
                NotifyResultDisplayRetryParameter = srcFmAgentSetting.NotifyResultDisplayRetryParameter;
            }
            if (srcFmAgentSetting.IsExistQueueProcessRetryParameter())
            {
                QueueProcessRetryParameter = srcFmAgentSetting.QueueProcessRetryParameter;
            }
            // The upload retry group follows the same all-three-or-nothing rule, while the upload
            // timeout below is checked and copied separately.
            if (srcFmAgentSetting.IsExistUploadCollectInfoRetryParameter())
            {
                UploadCollectInfoRetryParameter = srcFmAgentSetting.UploadCollectInfoRetryParameter;
            }
            // Copied independently of the upload retry group, so a source can change the timeout
            // alone.
            if (srcFmAgentSetting.IsExistUploadCollectInfoTimeOut())
            {
                UploadCollectInfoTimeOut = srcFmAgentSetting.UploadCollectInfoTimeOut;
            }
            // The two web service timeouts are merged separately. A source can change the Display
            // one without touching the regular one.
            if (srcFmAgentSetting.IsExistWebServiceSendTimeOut())
            {
                WebServiceSendTimeOut = srcFmAgentSetting.WebServiceSendTimeOut;
            }
            if (srcFmAgentSetting.IsExistWebServiceDisplaySendTimeOut())
            {
                WebServiceDisplaySendTimeOut = srcFmAgentSetting.WebServiceDisplaySendTimeOut;
            }

            // Task timings are copied element by element. The schedule inventory and auto-update
            // waits are included here, although their properties are declared further down.
            if (srcFmAgentSetting.IsExistTask_EventLimitDays())
            {
                Task_EventLimitDays = srcFmAgentSetting.Task_EventLimitDays;
            }
            if (srcFmAgentSetting.IsExistTask_EventCheckInterval())
            {
                Task_EventCheckInterval = srcFmAgentSetting.Task_EventCheckInterval;
            }
            if (srcFmAgentSetting.IsExistTask_EventThreadWaitTime())
            {
                Task_EventThreadWaitTime = srcFmAgentSetting.Task_EventThreadWaitTime;
            }
            if (srcFmAgentSetting.IsExistTask_RequestCheckInterval())
            {
                Task_RequestCheckInterval = srcFmAgentSetting.Task_RequestCheckInterval;
            }
            if (srcFmAgentSetting.IsExistTask_RequestThreadWaitTime())
            {
                Task_RequestThreadWaitTime = srcFmAgentSetting.Task_RequestThreadWaitTime;
            }
            if (srcFmAgentSetting.IsExistTask_ScheduleInventoryThreadWaitTime())
            {
                Task_ScheduleInventoryThreadWaitTime = srcFmAgentSetting.Task_ScheduleInventoryThreadWaitTime;
            }
            if (srcFmAgentSetting.IsExistTask_AutoUpdateThreadWaitTime())
            {
                Task_AutoUpdateThreadWaitTime = srcFmAgentSetting.Task_AutoUpdateThreadWaitTime;
            }


            // The thread wait times for the common, MainU and FMSetting threads are copied one by
            // one.
            if (srcFmAgentSetting.IsExistThread_WaitTime())
            {
                Thread_WaitTime = srcFmAgentSetting.Thread_WaitTime;
            }
            if (srcFmAgentSetting.IsExistMainUThread_WaitTime())
            {
                MainUThread_WaitTime = srcFmAgentSetting.MainUThread_WaitTime;
            }
            if (srcFmAgentSetting.IsExistFMSettingThread_WaitTime())
            {
                FMSettingThread_WaitTime = srcFmAgentSetting.FMSettingThread_WaitTime;
            }
            // Each of the five trace fields is checked on its own. Priority goes through its
            // getter, so an existing but empty priority element in the source arrives in the
            // target as "info".
            if (srcFmAgentSetting.IsExistServiceTraceType())
            {
                ServiceTraceType = srcFmAgentSetting.ServiceTraceType;
            }
            if (srcFmAgentSetting.IsExistServiceTracePriority())
            {
                ServiceTracePriority = srcFmAgentSetting.ServiceTracePriority;
            }
            if (srcFmAgentSetting.IsExistServiceTraceSize())
            {
                // When the source size element exists but is unparsable, the target receives 1024,
                // the source getter's fallback.
                ServiceTraceSize = srcFmAgentSetting.ServiceTraceSize;
            }
            if (srcFmAgentSetting.IsExistServiceTraceGeneration())
            {
                ServiceTraceGeneration = srcFmAgentSetting.ServiceTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistServiceTraceDays())
            {
                ServiceTraceDays = srcFmAgentSetting.ServiceTraceDays;
            }
            // The remote service trace group is merged field by field, just like the service group
            // above.
            if (srcFmAgentSetting.IsExistServiceRemoteTraceType())
            {
                ServiceRemoteTraceType = srcFmAgentSetting.ServiceRemoteTraceType;
            }
            if (srcFmAgentSetting.IsExistServiceRemoteTracePriority())
            {
                ServiceRemoteTracePriority = srcFmAgentSetting.ServiceRemoteTracePriority;
            }
            if (srcFmAgentSetting.IsExistServiceRemoteTraceSize())
            {
                ServiceRemoteTraceSize = srcFmAgentSetting.ServiceRemoteTraceSize;
            }
            if (srcFmAgentSetting.IsExistServiceRemoteTraceGeneration())
            {
                ServiceRemoteTraceGeneration = srcFmAgentSetting.ServiceRemoteTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistServiceRemoteTraceDays())
            {
                ServiceRemoteTraceDays = srcFmAgentSetting.ServiceRemoteTraceDays;
            }
            // The event task trace fields are merged through the ExecEventTask properties.
            if (srcFmAgentSetting.IsExistExecEventTaskTraceType())
            {
                ExecEventTaskTraceType = srcFmAgentSetting.ExecEventTaskTraceType;
            }
            if (srcFmAgentSetting.IsExistExecEventTaskTracePriority())
            {
                ExecEventTaskTracePriority = srcFmAgentSetting.ExecEventTaskTracePriority;
            }
            if (srcFmAgentSetting.IsExistExecEventTaskTraceSize())
            {
                ExecEventTaskTraceSize = srcFmAgentSetting.ExecEventTaskTraceSize;
            }
            if (srcFmAgentSetting.IsExistExecEventTaskTraceGeneration())
            {
                ExecEventTaskTraceGeneration = srcFmAgentSetting.ExecEventTaskTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistExecEventTaskTraceDays())
            {
                ExecEventTaskTraceDays = srcFmAgentSetting.ExecEventTaskTraceDays;
            }
            // The request task trace fields are merged here. An unparsable source size arrives as
            // the parsed base-class default rather than as 1024.
            if (srcFmAgentSetting.IsExistRequestEventTaskTraceType())
            {
                RequestEventTaskTraceType = srcFmAgentSetting.RequestEventTaskTraceType;
            }
            if (srcFmAgentSetting.IsExistRequestEventTaskTracePriority())
            {
                RequestEventTaskTracePriority = srcFmAgentSetting.RequestEventTaskTracePriority;
            }
            if (srcFmAgentSetting.IsExistRequestEventTaskTraceSize())
            {
                RequestEventTaskTraceSize = srcFmAgentSetting.RequestEventTaskTraceSize;
            }
            if (srcFmAgentSetting.IsExistRequestEventTaskTraceGeneration())
            {
                RequestEventTaskTraceGeneration = srcFmAgentSetting.RequestEventTaskTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistRequestEventTaskTraceDays())
            {
                RequestEventTaskTraceDays = srcFmAgentSetting.RequestEventTaskTraceDays;
            }
            // The setting trace fields are merged here. An unparsable source generation arrives as
            // 5.
            if (srcFmAgentSetting.IsExistSettingTraceType())
            {
                SettingTraceType = srcFmAgentSetting.SettingTraceType;
            }
            if (srcFmAgentSetting.IsExistSettingTracePriority())
            {
                SettingTracePriority = srcFmAgentSetting.SettingTracePriority;
            }
            if (srcFmAgentSetting.IsExistSettingTraceSize())
            {
                SettingTraceSize = srcFmAgentSetting.SettingTraceSize;
            }
            if (srcFmAgentSetting.IsExistSettingTraceGeneration())
            {
                SettingTraceGeneration = srcFmAgentSetting.SettingTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistSettingTraceDays())
            {
                SettingTraceDays = srcFmAgentSetting.SettingTraceDays;
            }
            // The MainU trace fields are merged one by one.
            if (srcFmAgentSetting.IsExistMainUTraceType())
            {
                MainUTraceType = srcFmAgentSetting.MainUTraceType;
            }
            if (srcFmAgentSetting.IsExistMainUTracePriority())
            {
                MainUTracePriority = srcFmAgentSetting.MainUTracePriority;
            }
            if (srcFmAgentSetting.IsExistMainUTraceSize())
            {
                MainUTraceSize = srcFmAgentSetting.MainUTraceSize;
            }
            if (srcFmAgentSetting.IsExistMainUTraceGeneration())
            {
                MainUTraceGeneration = srcFmAgentSetting.MainUTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistMainUTraceDays())
            {
                MainUTraceDays = srcFmAgentSetting.MainUTraceDays;
            }
            // The event monitor trace fields are merged here. An unparsable source size arrives as
            // the parsed base-class default.
            if (srcFmAgentSetting.IsExistEventMonitorTraceType())
            {
                EventMonitorTraceType = srcFmAgentSetting.EventMonitorTraceType;
            }
            if (srcFmAgentSetting.IsExistEventMonitorTracePriority())
            {
                EventMonitorTracePriority = srcFmAgentSetting.EventMonitorTracePriority;
            }
            if (srcFmAgentSetting.IsExistEventMonitorTraceSize())
            {
                EventMonitorTraceSize = srcFmAgentSetting.EventMonitorTraceSize;
            }
            if (srcFmAgentSetting.IsExistEventMonitorTraceGeneration())
            {
                EventMonitorTraceGeneration = srcFmAgentSetting.EventMonitorTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistEventMonitorTraceDays())
            {
                EventMonitorTraceDays = srcFmAgentSetting.EventMonitorTraceDays;
            }
            // Copies the UpdaterS trace fields through their properties, each bound to its own
            // path constant.
            if (srcFmAgentSetting.IsExistUpdaterSTraceType())
            {
                UpdaterSTraceType = srcFmAgentSetting.UpdaterSTraceType;
            }
            if (srcFmAgentSetting.IsExistUpdaterSTracePriority())
            {
                UpdaterSTracePriority = srcFmAgentSetting.UpdaterSTracePriority;
            }
            if (srcFmAgentSetting.IsExistUpdaterSTraceSize())
            {
                UpdaterSTraceSize = srcFmAgentSetting.UpdaterSTraceSize;
            }
            if (srcFmAgentSetting.IsExistUpdaterSTraceGeneration())
            {
                UpdaterSTraceGeneration = srcFmAgentSetting.UpdaterSTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistUpdaterSTraceDays())
            {
                UpdaterSTraceDays = srcFmAgentSetting.UpdaterSTraceDays;
            }
            // Copies the UpdaterSSelf trace fields, each through its own property.
            if (srcFmAgentSetting.IsExistUpdaterSSelfTraceType())
            {
                UpdaterSSelfTraceType = srcFmAgentSetting.UpdaterSSelfTraceType;
            }
            if (srcFmAgentSetting.IsExistUpdaterSSelfTracePriority())
            {
                UpdaterSSelfTracePriority = srcFmAgentSetting.UpdaterSSelfTracePriority;
            }
            if (srcFmAgentSetting.IsExistUpdaterSSelfTraceSize())
            {
                UpdaterSSelfTraceSize = srcFmAgentSetting.UpdaterSSelfTraceSize;
            }
            if (srcFmAgentSetting.IsExistUpdaterSSelfTraceGeneration())
            {
                UpdaterSSelfTraceGeneration = srcFmAgentSetting.UpdaterSSelfTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistUpdaterSSelfTraceDays())
            {
                UpdaterSSelfTraceDays = srcFmAgentSetting.UpdaterSSelfTraceDays;
            }
            // Copies the UpdaterU trace fields, each through its own property.
            if (srcFmAgentSetting.IsExistUpdaterUTraceType())
            {
                UpdaterUTraceType = srcFmAgentSetting.UpdaterUTraceType;
            }
            if (srcFmAgentSetting.IsExistUpdaterUTracePriority())
            {
                UpdaterUTracePriority = srcFmAgentSetting.UpdaterUTracePriority;
            }
            if (srcFmAgentSetting.IsExistUpdaterUTraceSize())
            {
                UpdaterUTraceSize = srcFmAgentSetting.UpdaterUTraceSize;
            }
            if (srcFmAgentSetting.IsExistUpdaterUTraceGeneration())
            {
                UpdaterUTraceGeneration = srcFmAgentSetting.UpdaterUTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistUpdaterUTraceDays())
            {
                UpdaterUTraceDays = srcFmAgentSetting.UpdaterUTraceDays;
            }
            // The schedule inventory task trace fields are merged one by one.
            if (srcFmAgentSetting.IsExistExecScheduleInventoryTaskTraceType())
            {
                ExecScheduleInventoryTaskTraceType = srcFmAgentSetting.ExecScheduleInventoryTaskTraceType;
            }
            if (srcFmAgentSetting.IsExistExecScheduleInventoryTaskTracePriority())
            {
                ExecScheduleInventoryTaskTracePriority = srcFmAgentSetting.ExecScheduleInventoryTaskTracePriority;
            }
            if (srcFmAgentSetting.IsExistExecScheduleInventoryTaskTraceSize())
            {
                ExecScheduleInventoryTaskTraceSize = srcFmAgentSetting.ExecScheduleInventoryTaskTraceSize;
            }
            if (srcFmAgentSetting.IsExistExecScheduleInventoryTaskTraceGeneration())
            {
                ExecScheduleInventoryTaskTraceGeneration = srcFmAgentSetting.ExecScheduleInventoryTaskTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistExecScheduleInventoryTaskTraceDays())
            {
                ExecScheduleInventoryTaskTraceDays = srcFmAgentSetting.ExecScheduleInventoryTaskTraceDays;
            }
            // The type is checked and copied through ExecAutoUpdateTraceType, the only member of
            // this group whose name lacks Task.
            if (srcFmAgentSetting.IsExistExecAutoUpdateTraceType())
            {
                ExecAutoUpdateTraceType = srcFmAgentSetting.ExecAutoUpdateTraceType;
            }
            if (srcFmAgentSetting.IsExistExecAutoUpdateTaskTracePriority())
            {
                ExecAutoUpdateTaskTracePriority = srcFmAgentSetting.ExecAutoUpdateTaskTracePriority;
            }
            if (srcFmAgentSetting.IsExistExecAutoUpdateTaskTraceSize())
            {
                ExecAutoUpdateTaskTraceSize = srcFmAgentSetting.ExecAutoUpdateTaskTraceSize;
            }
            if (srcFmAgentSetting.IsExistExecAutoUpdateTaskTraceGeneration())
            {
                ExecAutoUpdateTaskTraceGeneration = srcFmAgentSetting.ExecAutoUpdateTaskTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistExecAutoUpdateTaskTraceDays())
            {
                ExecAutoUpdateTaskTraceDays = srcFmAgentSetting.ExecAutoUpdateTaskTraceDays;
            }
            // The STIInfo trace fields are merged one by one.
            if (srcFmAgentSetting.IsExistSTIInfoTraceType())
            {
                STIInfoTraceType = srcFmAgentSetting.STIInfoTraceType;
            }
            if (srcFmAgentSetting.IsExistSTIInfoTracePriority())
            {
                STIInfoTracePriority = srcFmAgentSetting.STIInfoTracePriority;
            }
            if (srcFmAgentSetting.IsExistSTIInfoTraceSize())
            {
                STIInfoTraceSize = srcFmAgentSetting.STIInfoTraceSize;
            }
            if (srcFmAgentSetting.IsExistSTIInfoTraceGeneration())
            {
                STIInfoTraceGeneration = srcFmAgentSetting.STIInfoTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistSTIInfoTraceDays())
            {
                STIInfoTraceDays = srcFmAgentSetting.STIInfoTraceDays;
            }
            // The InstUtil trace fields are merged one by one.
            if (srcFmAgentSetting.IsExistInstUtilTraceType())
            {
                InstUtilTraceType = srcFmAgentSetting.InstUtilTraceType;
            }
            if (srcFmAgentSetting.IsExistInstUtilTracePriority())
            {
                InstUtilTracePriority = srcFmAgentSetting.InstUtilTracePriority;
            }
            if (srcFmAgentSetting.IsExistInstUtilTraceSize())
            {
                InstUtilTraceSize = srcFmAgentSetting.InstUtilTraceSize;
            }
            if (srcFmAgentSetting.IsExistInstUtilTraceGeneration())
            {
                InstUtilTraceGeneration = srcFmAgentSetting.InstUtilTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistInstUtilTraceDays())
            {
                InstUtilTraceDays = srcFmAgentSetting.InstUtilTraceDays;
            }
            // The UploadFiCollectInfo trace fields are merged one by one.
            if (srcFmAgentSetting.IsExistUploadFiCollectInfoTraceType())
            {
                UploadFiCollectInfoTraceType = srcFmAgentSetting.UploadFiCollectInfoTraceType;
            }
            if (srcFmAgentSetting.IsExistUploadFiCollectInfoTracePriority())
            {
                UploadFiCollectInfoTracePriority = srcFmAgentSetting.UploadFiCollectInfoTracePriority;
            }
            if (srcFmAgentSetting.IsExistUploadFiCollectInfoTraceSize())
            {
                UploadFiCollectInfoTraceSize = srcFmAgentSetting.UploadFiCollectInfoTraceSize;
            }
            if (srcFmAgentSetting.IsExistUploadFiCollectInfoTraceGeneration())
            {
                UploadFiCollectInfoTraceGeneration = srcFmAgentSetting.UploadFiCollectInfoTraceGeneration;
            }
            if (srcFmAgentSetting.IsExistUploadFiCollectInfoTraceDays())
            {
                UploadFiCollectInfoTraceDays = srcFmAgentSetting.UploadFiCollectInfoTraceDays;
            }
            // The SNMP display type and service timeout are merged separately. An unparsable
            // source timeout arrives as the parsed base-class default.
            if (srcFmAgentSetting.IsExistSNMPSupportMode_DisplayType())
            {
                SNMPSupportMode_DisplayType = srcFmAgentSetting.SNMPSupportMode_DisplayType;
            }
            if (srcFmAgentSetting.IsExistSNMPSupportMode_SNMPServiceTimeout())
            {
                SNMPSupportMode_SNMPServiceTimeout = srcFmAgentSetting.SNMPSupportMode_SNMPServiceTimeout;
            }
            // Maintenance interval and range are independent here, unlike the retry groups. A
            // source carrying only the interval changes that value and keeps the target's range.
            if (srcFmAgentSetting.IsExistMaintenance_Interval())
            {
                Maintenance_Interval = srcFmAgentSetting.Maintenance_Interval;
            }
            if (srcFmAgentSetting.IsExistMaintenance_IntervalRange())
            {
                Maintenance_IntervalRange = srcFmAgentSetting.Maintenance_IntervalRange;
            }

            // The PSIPNetStatus interval used during maintenance is merged here.
            if (srcFmAgentSetting.IsExistPSIPNetStatus_Interval())
            {
                PSIPNetStatus_Interval = srcFmAgentSetting.PSIPNetStatus_Interval;
            }

            // Written only when every block has finished. An exception from any getter or setter
            // skips this line and leaves the earlier assignments in place, because nothing is
            // undone.
            WriteTrace(TAG, "End.");
        }

        /// <summary>
        /// サマリー:
        ///		    バージョン番号[番号]の取得
        /// </summary>
        public int XMLInfo_Version
        {
            get
            {
                // The raw text is passed straight to int.Parse, which throws for null, empty,
                // non-numeric and out-of-range text. The bare catch turns every such case into the
                // fallback.
                string ret = ReadXML(TAG_XMLINFO_VERSION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback parses USER_XML_VERSION from the base class. If that text were
                    // not a valid integer, this second int.Parse would throw from inside the
                    // catch, and the exception would reach the caller.
                    return int.Parse(USER_XML_VERSION);
                }
            }
            // Stores the decimal text of the value, so writing 3 and then reading returns 3.
            set { WriteXML(TAG_XMLINFO_VERSION, value.ToString()); }
        }

        /// <summary>
        /// サマリー:
        ///		    トレースログレベル[番号]の取得
        /// </summary>
        public int TraceLog_Level
        {
            get
            {
                string ret = ReadXML(TAG_TRACELOG_LEVEL);
                try
                {
                    // With its default options, int.Parse accepts surrounding whitespace and a
                    // leading sign, so " 3 " reads as 3 and "-2" as -2. No range check follows.
                    return int.Parse(ret);
                }
                catch
                {
                    // Returns 0 both for an explicit "0" and for missing or unparsable text.
                    // IsExistTraceLog_Level is the only way to tell these cases apart.
                    return 0;
                }
            }
            set { WriteXML(TAG_TRACELOG_LEVEL, value.ToString()); }
        }
        public bool IsExistTraceLog_Level()
        {
            // Checks only that the element exists, not that its text parses. An element containing
            // "abc" counts as present.
            return ExistXMLElement(TAG_TRACELOG_LEVEL);
        }
        /// <summary>
        /// サマリー:
        ///		    トレースログ保存日数[日数]の取得
        /// </summary>
        public int TraceLog_Period
        {
            get
            {
                string ret = ReadXML(TAG_TRACELOG_PERIOD);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback is a base-class constant parsed on every failed read. An
                    // unparsable constant would throw from inside this catch.
                    return int.Parse(DEFAULT_Agent_Setting_Period);
                }
            }
            set { WriteXML(TAG_TRACELOG_PERIOD, value.ToString()); }
        }
        public bool IsExistTraceLog_Period()
        {
            return ExistXMLElement(TAG_TRACELOG_PERIOD);
        }
        /// <summary>
        /// サマリー:
        ///		    集中管理(通知先)[GUID]の取得
        /// </summary>
        public string Central_RegistedName
        {
            // Returns whatever ReadXML yields, without parsing or substituting anything. A missing
            // element is not replaced by a default here.
            get { return ReadXML(TAG_CENTRAL_REGISTEDNAME); }
            set { WriteXML(TAG_CENTRAL_REGISTEDNAME, value); }
        }
        public bool IsExistCentral_RegistedName()
        {
            return ExistXMLElement(TAG_CENTRAL_REGISTEDNAME);
        }
        /// <summary>
        /// サマリー:
        ///		    集中管理(定期取得日時)[年月日時]の取得
        /// </summary>
        public string Central_RegularProcessTime
        {
            // Kept as text, with no date or time validation in this class. Any format checking is
            // left to the code that reads the value.
            get { return ReadXML(TAG_CENTRAL_REGULARPROCESSTIME); }
            set { WriteXML(TAG_CENTRAL_REGULARPROCESSTIME, value); }
        }
        public bool IsExistCentral_RegularProcessTime()
        {
            return ExistXMLElement(TAG_CENTRAL_REGULARPROCESSTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    スキャン実行(最大待ち時間 - ミリ秒)[ミリ秒 デフォルトは60秒]の取得
        /// @ScanToolが終了しない場合のタイムアウトであって、
        /// @実際の稼働中にはタイムアウトは発生しない。
        /// </summary>
        public int ScannerTool_timeout
        {
            get
            {
                string ret = ReadXML(TAG_SCANNERTOOL_TIMEOUT);
                try
                {
                    // "30000" gives 30000 ms. "30s" or "30.5" makes int.Parse throw, and the catch
                    // returns 60000.
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback of 60000 ms equals the 60 seconds stated in the summary.
                    return 60000;
                }
            }
            set { WriteXML(TAG_SCANNERTOOL_TIMEOUT, value.ToString()); }
        }
        public bool IsExistScannerTool_timeout()
        {
            return ExistXMLElement(TAG_SCANNERTOOL_TIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    スキャン実行(ドライバ確認リトライ回数)[%]の取得
        /// </summary>
        public int ScannerTool_retry
        {
            get
            {
                string ret = ReadXML(TAG_SCANNERTOOL_RETRY);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback is 5 retries. A negative value in the file is returned as it
                    // is, because nothing here checks the range.
                    return 5;
                }
            }
            set { WriteXML(TAG_SCANNERTOOL_RETRY, value.ToString()); }
        }
        public bool IsExistScannerTool_retry()
        {
            return ExistXMLElement(TAG_SCANNERTOOL_RETRY);
        }
        /// <summary>
        /// サマリー:
        ///		    スキャン実行(ドライバ確認ログファイル名)[ファイル名]の取得
        /// </summary>
        public string ScannerTool_outputfile
        {
            // The output file name is returned as raw text, with no path handling or default.
            get { return ReadXML(TAG_SCANNERTOOL_OUTPUTFILE); }
            set { WriteXML(TAG_SCANNERTOOL_OUTPUTFILE, value); }
        }
        public bool IsExistScannerTool_outputfile()
        {
            return ExistXMLElement(TAG_SCANNERTOOL_OUTPUTFILE);
        }
        /// <summary>
        /// サマリー:
        ///		    スキャン実行(ドライバ確認失敗時待ち時間 - ミリ秒)[ミリ秒 デフォルトは3秒]の取得
        /// </summary>
        public int ScannerTool_delay
        {
            get
            {
                string ret = ReadXML(TAG_SCANNERTOOL_DELAY);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback of 3000 ms equals the 3 seconds stated in the summary.
                    return 3000;
                }
            }
            set { WriteXML(TAG_SCANNERTOOL_DELAY, value.ToString()); }
        }
        public bool IsExistScannerTool_delay()
        {
            return ExistXMLElement(TAG_SCANNERTOOL_DELAY);
        }
        /// <summary>
        /// サマリー:
        ///		    ドライバチェックスキップ有無取得
        /// </summary>
        public int ScannerTool_SkipDriverCheck
        {
            get
            {
                string ret = ReadXML(TAG_SCANNERTOOL_SKIPDRIVERCHECK);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback is 0. The getter returns any integer the file holds, such as 2,
                    // because nothing limits the value to 0 or 1.
                    return 0;
                }
            }
            set { WriteXML(TAG_SCANNERTOOL_SKIPDRIVERCHECK, value.ToString()); }
        }
        public bool IsExistScannerTool_SkipDriverCheck()
        {
            return ExistXMLElement(TAG_SCANNERTOOL_SKIPDRIVERCHECK);
        }
        /// <summary>
        /// サマリー:
        ///		    排他獲得時間取得
        /// </summary>
        public int FMAInventoryCtrl_MutexWait
        {
            get
            {
                string ret = ReadXML(TAG_FMAINVENTORYCTRL_MUTEXWAIT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The mutex wait falls back to 5000 when the element is missing or unparsable.
                    return 5000;
                }
            }
            set { WriteXML(TAG_FMAINVENTORYCTRL_MUTEXWAIT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   排他獲得時間の存在有無取得
        /// </summary>
        public bool IsExistFMAInventoryCtrl_MutexWait()
        {
            // Reports only whether the element exists. The getter still applies its fallback if
            // the text is unparsable.
            return ExistXMLElement(TAG_FMAINVENTORYCTRL_MUTEXWAIT);
        }
        /// <summary>
        /// サマリー:
        ///		   プログラム終了待ち時間取得
        /// </summary>
        public int FMAMainSCtrl_ProgramExitTimeout
        {
            get
            {
                string ret = ReadXML(TAG_FMAMAINSCTRL_PROGRAMEXITTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The program exit wait falls back to 30000.
                    return 30000;
                }
            }
            set { WriteXML(TAG_FMAMAINSCTRL_PROGRAMEXITTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   プログラム終了待ち時間の存在有無取得
        /// </summary>
        public bool IsExistFMAMainSCtrl_ProgramExitTimeout()
        {
            return ExistXMLElement(TAG_FMAMAINSCTRL_PROGRAMEXITTIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    言語設定値取得
        /// </summary>
        public int Language_sendlang
        {
            get
            {
                string ret = ReadXML(TAG_LANGUAGE_SENDLANG);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The language value falls back to 0. The getter does not check that the
                    // number is a valid language choice.
                    return 0;
                }
            }
            set { WriteXML(TAG_LANGUAGE_SENDLANG, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   言語設定値の存在有無取得
        /// </summary>
        public bool IsExistLanguage_sendlang()
        {
            return ExistXMLElement(TAG_LANGUAGE_SENDLANG);
        }
        /// <summary>
        /// サマリー:
        ///		    送信先ﾒｰﾙｱﾄﾞﾚｽの最大数取得
        /// </summary>
        public int Setting_ToMailAddrMaxNum
        {
            get
            {
                string ret = ReadXML(TAG_SETTING_TOMAILADDRMAXNUM);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The maximum number of mail addresses falls back to 5.
                    return 5;
                }
            }
            set { WriteXML(TAG_SETTING_TOMAILADDRMAXNUM, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   送信先ﾒｰﾙｱﾄﾞﾚｽの最大数の存在有無取得
        /// </summary>
        public bool IsExistSetting_ToMailAddrMaxNum()
        {
            return ExistXMLElement(TAG_SETTING_TOMAILADDRMAXNUM);
        }
        /// <summary>
        /// サマリー:
        ///		    ﾒｰﾙ送信応答時間取得
        /// </summary>
        public int Setting_MailTimeout
        {
            get
            {
                string ret = ReadXML(TAG_SETTING_MAILTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The mail response timeout falls back to 100000, ten times the web service
                    // send timeout fallback.
                    return 100000;
                }
            }
            set { WriteXML(TAG_SETTING_MAILTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   ﾒｰﾙ送信応答時間の存在有無取得
        /// </summary>
        public bool IsExistSetting_MailTimeout()
        {
            return ExistXMLElement(TAG_SETTING_MAILTIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    ﾃｽﾄﾒｰﾙ送信応答待ち時間取得
        /// </summary>
        public int Setting_TestMailTimeout
        {
            get
            {
                string ret = ReadXML(TAG_SETTING_TESTMAILTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The test mail timeout falls back to 30000, shorter than the 100000 used for
                    // regular mail.
                    return 30000;
                }
            }
            set { WriteXML(TAG_SETTING_TESTMAILTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   ﾃｽﾄﾒｰﾙ送信応答待ち時間の存在有無取得
        /// </summary>
        public bool IsExistSetting_TestMailTimeout()
        {
            return ExistXMLElement(TAG_SETTING_TESTMAILTIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    複数管理対象のスキャナー準拠取得
        /// </summary>
        public bool Setting_IsMultiManagedScanner
        {
            get
            {
                string ret = ReadXML(TAG_SETTING_ISMULTIMANAGEDSCANNER);
                try
                {
                    // bool.Parse accepts "true" or "FALSE" in any case, with surrounding
                    // whitespace. "1", "0" and "yes" throw and fall to the catch.
                    return bool.Parse(ret);
                }
                catch
                {
                    // For example, "1" fails to parse and reads as false, the same result as an
                    // absent element.
                    return false;
                }
            }
            // Writes "True" or "False", which bool.Parse reads back unchanged.
            set { WriteXML(TAG_SETTING_ISMULTIMANAGEDSCANNER, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    複数管理対象のスキャナー準拠の存在有無取得
        /// </summary>
        public bool IsExistSetting_IsMultiManagedScanner()
        {
            return ExistXMLElement(TAG_SETTING_ISMULTIMANAGEDSCANNER);
        }
        /// <summary>
        /// サマリー:
        ///		    管理対象のスキャナーの最大数取得
        /// </summary>
        public int Setting_MaxManagedScanner
        {
            get
            {
                string ret = ReadXML(TAG_SETTING_MAXMANAGEDSCANNER);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback maximum is 8 scanners. Zero or negative text is returned as
                    // written.
                    return 8;
                }
            }
            set { WriteXML(TAG_SETTING_MAXMANAGEDSCANNER, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    管理対象のスキャナーの最大数の存在有無取得
        /// </summary>
        public bool IsExistSetting_MaxManagedScanner()
        {
            return ExistXMLElement(TAG_SETTING_MAXMANAGEDSCANNER);
        }
        /// <summary>
        /// サマリー:
        ///		    更新版の自律更新器削除
        /// </summary>
        public bool Updater_DeleteUpdater
        {
            get
            {
                string ret = ReadXML(TAG_UPDATER_DELETEUPDATER);
                try
                {
                    return bool.Parse(ret);
                }
                catch
                {
                    // The fallback here is true, the opposite of Setting_IsMultiManagedScanner. A
                    // file holding "0" or "no" therefore reads as true.
                    return true;
                }
            }
            set { WriteXML(TAG_UPDATER_DELETEUPDATER, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    更新版の自律更新器削除の存在有無取得
        /// </summary>
        public bool IsExistUpdater_DeleteUpdater()
        {
            return ExistXMLElement(TAG_UPDATER_DELETEUPDATER);
        }
        /// <summary>
        /// サマリー:
        ///		    プロセス間通信時最大待ち時間取得
        /// </summary>
        public int IPCConnection_IpcTimeout
        {
            get
            {
                string ret = ReadXML(TAG_IPCCONNECTION_TIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The IPC timeout falls back to 30000.
                    return 30000;
                }
            }
            set { WriteXML(TAG_IPCCONNECTION_TIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    プロセス間通信時最大待ち時間の存在有無取得
        /// </summary>
        public bool IsExistIPCConnection_IpcTimeout()
        {
            return ExistXMLElement(TAG_IPCCONNECTION_TIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    ESCのプロセス間通信ポートID取得
        /// </summary>
        public string IPCConnection_IpcID
        {
            // The IPC ID is raw text; no default is supplied when the element is missing.
            get { return ReadXML(TAG_IPCCONNECTION_ID); }
            set { WriteXML(TAG_IPCCONNECTION_ID, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    ESCのプロセス間通信ポートIDの存在有無取得
        /// </summary>
        public bool IsExistIPCConnection_IpcID()
        {
            return ExistXMLElement(TAG_IPCCONNECTION_ID);
        }
        /// <summary>
        /// サマリー:
        ///		    ネットワークエラー監視 リトライ回数取得
        /// </summary>
        public int FMANetworkErrorCtrl_MaxCount
        {
            get
            {
                string ret = ReadXML(TAG_FMANETWORKERRORCTRL_MAXCOUNT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The network error retry count falls back to 25.
                    return 25;
                }
            }
            set { WriteXML(TAG_FMANETWORKERRORCTRL_MAXCOUNT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   ネットワークエラー監視 リトライ回数の存在有無取得
        /// </summary>
        public bool IsExistFMANetworkErrorCtrl_MaxCount()
        {
            return ExistXMLElement(TAG_FMANETWORKERRORCTRL_MAXCOUNT);
        }
        /// <summary>
        /// サマリー:
        ///		    自動ログオフタイマ間隔時間取得
        /// </summary>
        public int FMALogoffTimerCtrl_IntervalTime
        {
            get
            {
                string ret = ReadXML(TAG_FMALOGOFFTIMERCTRL_INTERVALTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The logoff timer interval falls back to 5. Unlike most timing fallbacks in
                    // this class, the value is not in the thousands.
                    return 5;
                }
            }
            set { WriteXML(TAG_FMALOGOFFTIMERCTRL_INTERVALTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   自動ログオフタイマ間隔時間の存在有無取得
        /// </summary>
        public bool IsExistFMALogoffTimerCtrl_IntervalTime()
        {
            return ExistXMLElement(TAG_FMALOGOFFTIMERCTRL_INTERVALTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    スキャナ対応モード用のサポートしているスキャナタイプ
        /// </summary>
        public int FMASTISupportMode_ScannerSupportType
        {
            get
            {
                string ret = ReadXML(TAG_FMASTISUPPORTMODE_SUPPORTTYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The scanner support type falls back to 0, which is also what an explicit "0"
                    // gives.
                    return 0;
                }
            }
            set { WriteXML(TAG_FMASTISUPPORTMODE_SUPPORTTYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ対応モード用のサポートしているスキャナタイプの存在有無取得
        /// </summary>
        public bool IsExistFMASTISupportMode_ScannerSupportType()
        {
            return ExistXMLElement(TAG_FMASTISUPPORTMODE_SUPPORTTYPE);
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ削除期限(日数:0～)
        /// </summary>
        public int Statistics_LimitDays
        {
            get
            {
                string ret = ReadXML(TAG_STATISTICS_LIMITDAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The fallback is 30. The summary describes the range as starting at 0, but
                    // the getter does not enforce it, so "-1" reads as -1.
                    return 30;
                }
            }
            set { WriteXML(TAG_STATISTICS_LIMITDAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ削除期限(日数:0～)の存在有無取得
        /// </summary>
        public bool IsExistStatistics_LimitDays()
        {
            return ExistXMLElement(TAG_STATISTICS_LIMITDAYS);
        }
        /// <summary>
        /// サマリー:
        ///		   イベント保存期限(日数)取得
        /// </summary>
        public int Task_EventLimitDays
        {
            get
            {
                string ret = ReadXML(TAG_TASK_EVENTLIMITDAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event retention fallback is 30, the same as Statistics_LimitDays but
                    // read from a different element.
                    return 30;
                }
            }
            set { WriteXML(TAG_TASK_EVENTLIMITDAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   イベント保存期限(日数)の存在有無取得
        /// </summary>
        public bool IsExistTask_EventLimitDays()
        {
            return ExistXMLElement(TAG_TASK_EVENTLIMITDAYS);
        }
        /// <summary>
        /// サマリー:
        ///		   イベント確認間隔(ms)取得
        /// </summary>
        public int Task_EventCheckInterval
        {
            get
            {
                string ret = ReadXML(TAG_TASK_EVENTCHECKINTERVAL);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event check interval falls back to 10000.
                    return 10000;
                }
            }
            set { WriteXML(TAG_TASK_EVENTCHECKINTERVAL, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   イベント確認間隔(ms)の存在有無取得
        /// </summary>
        public bool IsExistTask_EventCheckInterval()
        {
            return ExistXMLElement(TAG_TASK_EVENTCHECKINTERVAL);
        }
        /// <summary>
        /// サマリー:
        ///		   イベント処理スレッド待ち時間(ms)取得
        /// </summary>
        public int Task_EventThreadWaitTime
        {
            get
            {
                string ret = ReadXML(TAG_TASK_EVENTTHREADWAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event thread wait falls back to 5000.
                    return 5000;
                }
            }
            set { WriteXML(TAG_TASK_EVENTTHREADWAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   イベント処理スレッド待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistTask_EventThreadWaitTime()
        {
            return ExistXMLElement(TAG_TASK_EVENTTHREADWAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   要求確認間隔(ms)取得
        /// </summary>
        public int Task_RequestCheckInterval
        {
            get
            {
                string ret = ReadXML(TAG_TASK_REQUESTCHECKINTERVAL);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The request check interval falls back to 5000, half the event check interval
                    // fallback.
                    return 5000;
                }
            }
            set { WriteXML(TAG_TASK_REQUESTCHECKINTERVAL, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   要求確認間隔(ms)の存在有無取得
        /// </summary>
        public bool IsExistTask_RequestCheckInterval()
        {
            return ExistXMLElement(TAG_TASK_REQUESTCHECKINTERVAL);
        }
        /// <summary>
        /// サマリー:
        ///		   要求処理スレッド待ち時間(ms)取得
        /// </summary>
        public int Task_RequestThreadWaitTime
        {
            get
            {
                string ret = ReadXML(TAG_TASK_REQUESTTHREADWAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The request thread wait falls back to 5000.
                    return 5000;
                }
            }
            set { WriteXML(TAG_TASK_REQUESTTHREADWAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   要求処理スレッド待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistTask_RequestThreadWaitTime()
        {
            return ExistXMLElement(TAG_TASK_REQUESTTHREADWAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   Agent起動時待ち時間(ms)
        /// </summary>
        public int ServiceStartWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_SERVICESTART_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The base wait at service start falls back to 0, so without configuration
                    // only the random time of 10000 is non-zero.
                    return 0;
                }
            }
            set { WriteXML(TAG_SERVICESTART_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   Agent起動時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistServiceStartWaitBaseTime()
        {
            return ExistXMLElement(TAG_SERVICESTART_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   Agent起動時衝突回避ランダム時間(ms)
        /// </summary>
        public int ServiceStartWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_SERVICESTART_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The random wait at service start falls back to 10000.
                    return 10000;
                }
            }
            set { WriteXML(TAG_SERVICESTART_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   Agent起動時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistServiceStartWaitRandomTime()
        {
            return ExistXMLElement(TAG_SERVICESTART_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュール更新時待ち時間(ms)
        /// </summary>
        public int UpdateScheduleWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_UPDATESCHEDULE_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The base wait for schedule updates falls back to 0.
                    return 0;
                }
            }
            set { WriteXML(TAG_UPDATESCHEDULE_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュール更新時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistUpdateScheduleWaitBaseTime()
        {
            return ExistXMLElement(TAG_UPDATESCHEDULE_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュール更新時衝突回避ランダム時間(ms)
        /// </summary>
        public int UpdateSchedulerWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_UPDATESCHEDULE_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The random wait for schedule updates falls back to 600000, sixty times the
                    // service-start random fallback.
                    return 600000;
                }
            }
            set { WriteXML(TAG_UPDATESCHEDULE_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュール更新時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistUpdateSchedulerWaitRandomTime()
        {
            return ExistXMLElement(TAG_UPDATESCHEDULE_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ取得時待ち時間(ms)
        /// </summary>
        public int StatisticsWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_STATISTICS_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The base wait for statistics falls back to 0.
                    return 0;
                }
            }
            set { WriteXML(TAG_STATISTICS_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ取得時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistStatisticsWaitBaseTime()
        {
            return ExistXMLElement(TAG_STATISTICS_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ取得時衝突回避ランダム時間(ms)
        /// </summary>
        public int StatisticsWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_STATISTICS_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The random wait for statistics falls back to 600000, the same as for
                    // schedule updates.
                    return 600000;
                }
            }
            set { WriteXML(TAG_STATISTICS_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   アイルゴ帳票画像一覧データ取得時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistStatisticsWaitRandomTime()
        {
            return ExistXMLElement(TAG_STATISTICS_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   初回ログオン後スキャナ情報収集時待ち時間(ms)
        /// </summary>
        public int LogonWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_LOGON_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The logon base wait falls back to 0.
                    return 0;
                }
            }
            set { WriteXML(TAG_LOGON_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   初回ログオン後スキャナ情報収集時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistLogonWaitBaseTime()
        {
            return ExistXMLElement(TAG_LOGON_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   初回ログオン後スキャナ情報収集時衝突回避ランダム時間(ms)
        /// </summary>
        public int LogonWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_LOGON_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The logon random wait falls back to 10000.
                    return 10000;
                }
            }
            set { WriteXML(TAG_LOGON_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   初回ログオン後スキャナ情報収集時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistLogonWaitRandomTime()
        {
            return ExistXMLElement(TAG_LOGON_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   ログオフ時待ち時間(ms)
        /// </summary>
        public int LogoffWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_LOGOFF_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The logoff base wait falls back to 0.
                    return 0;
                }
            }
            set { WriteXML(TAG_LOGOFF_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   ログオフ時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistLogoffWaitBaseTime()
        {
            return ExistXMLElement(TAG_LOGOFF_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   ログオフ時衝突回避ランダム時間(ms)
        /// </summary>
        public int LogoffWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_LOGOFF_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The logoff random wait falls back to 1000, ten times smaller than the logon
                    // fallback.
                    return 1000;
                }
            }
            set { WriteXML(TAG_LOGOFF_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   ログオフ時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistLogoffWaitRandomTime()
        {
            return ExistXMLElement(TAG_LOGOFF_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   サービス停止時待ち時間(ms)
        /// </summary>
        public int ServiceStopWaitBaseTime
        {
            get
            {
                string ret = ReadXML(TAG_SERVICESTOP_WAITBASETIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The service stop base wait falls back to 0.
                    return 0;
                }
            }
            set { WriteXML(TAG_SERVICESTOP_WAITBASETIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   サービス停止時待ち時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistServiceStopWaitBaseTime()
        {
            return ExistXMLElement(TAG_SERVICESTOP_WAITBASETIME);
        }
        /// <summary>
        /// サマリー:
        ///		   サービス停止時衝突回避ランダム時間(ms)
        /// </summary>
        public int ServiceStopWaitRandomTime
        {
            get
            {
                string ret = ReadXML(TAG_SERVICESTOP_WAITRANDOMTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The service stop random wait falls back to 1000, the same as for logoff.
                    return 1000;
                }
            }
            set { WriteXML(TAG_SERVICESTOP_WAITRANDOMTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   サービス停止時衝突回避ランダム時間(ms)の存在有無取得
        /// </summary>
        public bool IsExistServiceStopWaitRandomTime()
        {
            return ExistXMLElement(TAG_SERVICESTOP_WAITRANDOMTIME);
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ状態通知時のリトライパラメータ
        /// </summary>
        public RetryParameter ScannerStatusRetryParameter
        {
            get
            {
                // RetryParameter must be a value type here. result is declared without
                // construction, and each of its three fields is assigned in both the try and the
                // catch, which is what lets the compiler accept returning it.
                RetryParameter result;
                // A single string is reused for the three reads. Each read overwrites the previous
                // text before it is parsed.
                string val = null;

                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYCOUNT);
                try
                {
                    // The fields parse independently. A count of "5", an interval of "x" and a
                    // range of "2500" give count 5, interval 3000 and range 2500.
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The count falls back to 3 on its own, without affecting the interval or
                    // range.
                    result.count = 3;
                }
                
                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 3000 whether or not the count parsed.
                    result.interval = 3000;
                }
                
                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 4000. With all three elements missing, the result is
                    // 3, 3000 and 4000.
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // The setter writes all three fields, so even an unchanged field is rewritten as
                // text.
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ状態通知時のリトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistScannerStatusRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYCOUNT))
            {
                // Returns false at the first missing element, without checking the other two.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSRETRYINTERVALRANGE))
            {
                return false;
            }
            // All three elements are present. Their text may still fail to parse, which the getter
            // covers with fallbacks.
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    スキャナ状態通知時の表示連動用のリトライパラメータ
        /// </summary>
        public RetryParameter ScannerStatusDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYCOUNT);
                try
                {
                    // Same per-field parsing as the regular scanner status group, with the same
                    // fallbacks of 3, 3000 and 4000.
                    result.count = int.Parse(val);
                }
                catch
                {
                    result.count = 3;
                }

                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the three Display elements. The regular scanner status elements are left
                // untouched.
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		    スキャナ状態通知時の表示連動用のリトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistScannerStatusDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYCOUNT))
            {
                // A Display group with only count and interval present returns false here, so the
                // merge skips the whole group.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_SCANNERSTATUS_SCANNERSTATUSDISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ状態通知(サービス停止時)時のリトライパラメータ
        /// </summary>
        public RetryParameter LastScannerStatusRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYCOUNT);
                try
                {
                    // This group is used for ServiceStop calls, and its count falls back to 1
                    // rather than 3.
                    result.count = int.Parse(val);
                }
                catch
                {
                    // With nothing configured, this group gives count 1, interval 3000 and range
                    // 4000.
                    result.count = 1;
                }

                val = ReadXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the three Last elements together, like the other groups.
                WriteXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ状態通知(サービス停止時)時のリトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistLastScannerStatusRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYCOUNT))
            {
                // Follows the same all-three rule as the other retry groups.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_SCANNERSTATUS_LASTSCANNERSTATUSRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    サーバ情報取得リトライパラメータ
        /// </summary>
        public RetryParameter GetServerInfoRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFORETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The regular server-information count falls back to 3.
                    result.count = 3;
                }

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the regular server-information elements. The Display and start-up groups
                // are left untouched.
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFORETRYCOUNT, value.count.ToString());
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   サーバ情報取得リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistGetServerInfoRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFORETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFORETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary> 
        ///		    サーバ情報取得表示連動リトライパラメータ
        /// </summary>
        public RetryParameter GetServerInfoDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The Display group is lighter than the regular one: count 1, interval 1000
                    // and range 2000 when nothing parses.
                    result.count = 1;
                }

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 1000, a third of the regular group's 3000.
                    result.interval = 1000;
                }

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 2000.
                    result.intervalRange = 2000;
                }

                return result;
            }
            set
            {
                // Writes the Display server-information elements.
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   サーバ情報取得表示連動リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistGetServerInfoDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFODISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        ///		   サーバ情報取得(Agent起動時)リトライパラメータ
        /// </summary>
        public RetryParameter GetServerInfoStartRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The count falls back to -1, the only negative retry fallback in this class.
                    // The getter passes it through, and its meaning is left to the caller.
                    result.count = -1;
                }

                val = ReadXML(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to a base-class constant. An unparsable constant
                    // would throw from inside this catch.
                    result.interval = int.Parse(DEFAULT_Agent_Setting_GetServerInfoStartRetryInterval);
                }

                // Range is set to 0 on every read and no element is consulted, so this group can
                // carry no range value.
                result.intervalRange = 0;   // ゆらぎ幅は0を設定

                return result;
            }
            set
            {
                // Only count and interval are stored. A range set by the caller is dropped, and
                // the next read returns 0 for it.
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYINTERVAL, value.interval.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   サーバ情報取得(Agent起動時)リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistGetServerInfoStartRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYCOUNT))
            {
                // Only two elements are checked, matching the two the setter writes.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_GETSERVERINFO_GETSERVERINFOSTARTRETRYINTERVAL))
            {
                return false;
            }
            // Both start-up elements exist, so the merge copies this group.
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ情報送信リトライパラメータ
        /// </summary>
        public RetryParameter InventoryRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_INVENTORY_INVENTORYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The Inventory count falls back to 3.
                    result.count = 3;
                }

                val = ReadXML(TAG_INVENTORY_INVENTORYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_INVENTORY_INVENTORYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // With nothing configured, the Inventory group gives count 3, interval 3000
                    // and range 4000.
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the three Inventory elements.
                WriteXML(TAG_INVENTORY_INVENTORYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_INVENTORY_INVENTORYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_INVENTORY_INVENTORYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ情報送信リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistInventoryRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYRETRYCOUNT))
            {
                // A missing Inventory count alone makes the whole group count as absent.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        ///		   スキャナ情報取得リトライパラメータ
        /// </summary>
        public RetryParameter InventoryDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The Inventory Display group falls back to count 1, like the
                    // server-information Display group.
                    result.count = 1;
                }

                val = ReadXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 1000.
                    result.interval = 1000;
                }

                val = ReadXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 2000.
                    result.intervalRange = 2000;
                }

                return result;
            }
            set
            {
                // Writes the Inventory Display elements only.
                WriteXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   スキャナ情報取得リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistInventoryDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYDISPLAYRETRYCOUNT))
            {
                // Follows the same all-three rule as the other retry groups.
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_INVENTORY_INVENTORYDISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせリトライパラメータ
        /// </summary>
        public RetryParameter FindAllTaskRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The FindAllTask count falls back to 3.
                    result.count = 3;
                }

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 180000, sixty times the usual 3000.
                    result.interval = 180000;
                }

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 60000, so the defaults are count 3, interval 180000
                    // and range 60000.
                    result.intervalRange = 60000;
                }

                return result;
            }
            set
            {
                // Writes the three FindAllTask elements.
                WriteXML(TAG_FINDALLTASK_FINDALLTASKRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   定期的な問い合わせリトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistFindAllTaskRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   定期的な問い合わせ表示連動リトライパラメータ
        /// </summary>
        public RetryParameter FindAllTaskDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The FindAllTask Display group uses the common fallbacks of 3, 3000 and 4000
                    // rather than the long regular ones.
                    result.count = 3;
                }

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the FindAllTask Display elements.
                WriteXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   定期的な問い合わせ表示連動リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistFindAllTaskDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_FINDALLTASK_FINDALLTASKDISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    実行ログ情報(スキャンログ)送信リトライパラメータ
        /// </summary>
        public RetryParameter DownloadRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The Download count falls back to 30, ten times the common count of 3.
                    result.count = 30;
                }

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 100000.
                    result.interval = 100000;
                }

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 100000, the same as the interval.
                    result.intervalRange = 100000;
                }

                return result;
            }
            set
            {
                // Writes the three Download elements.
                WriteXML(TAG_DOWNLOAD_DOWNLOADRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_DOWNLOAD_DOWNLOADRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_DOWNLOAD_DOWNLOADRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		    実行ログ情報(スキャンログ)送信リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistDownloadRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   実行ログ情報(スキャンログ)送信表示連動リトライパラメータ
        /// </summary>
        public RetryParameter DownloadDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The Download Display group falls back to 3, 3000 and 4000.
                    result.count = 3;
                }

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the Download Display elements.
                WriteXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   実行ログ情報(スキャンログ)送信表示連動リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistDownloadDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_DOWNLOAD_DOWNLOADDISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    実行結果通知リトライパラメータ
        /// </summary>
        public RetryParameter NotifyResultRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The count falls back to a base-class constant. An unparsable constant would
                    // throw out of this catch.
                    result.count = int.Parse(DEFAULT_Agent_Setting_NotifyResultRetryCount);
                }

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The interval falls back to 30000.
                    result.interval = 30000;
                }

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The range falls back to 30000, so without configuration the interval and
                    // range fallbacks are equal.
                    result.intervalRange = 30000;
                }

                return result;
            }
            set
            {
                // Writes the three NotifyResult elements.
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   実行結果通知リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistNotifyResultRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   実行結果通知表示連動リトライパラメータ
        /// </summary>
        public RetryParameter NotifyResultDisplayRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The NotifyResult Display group falls back to 3, 3000 and 4000.
                    result.count = 3;
                }

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the NotifyResult Display elements.
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   実行結果通知表示連動リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistNotifyResultDisplayRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_NOTIFYRESULT_NOTIFYRESULTDISPLAYRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    待機通信処理リトライパラメータ
        /// </summary>
        public RetryParameter QueueProcessRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The queue processing group falls back to 3, 3000 and 4000. It is shared by
                    // three web service types in GetWebServiceParameter.
                    result.count = 3;
                }

                val = ReadXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    result.interval = 3000;
                }

                val = ReadXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    result.intervalRange = 4000;
                }

                return result;
            }
            set
            {
                // Writes the three queue processing elements. Every web service type that selects
                // this group sees the new values.
                WriteXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		    待機通信処理リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistQueueProcessRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_QUEUEPROCESS_QUEUEPROCESSRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		   情報収集データアップロード時リトライパラメータ
        /// </summary>
        public RetryParameter UploadCollectInfoRetryParameter
        {
            get
            {
                RetryParameter result;
                string val = null;

                val = ReadXML(TAG_COLLECTINFO_UPLOADRETRYCOUNT);
                try
                {
                    result.count = int.Parse(val);
                }
                catch
                {
                    // The upload count falls back to 1.
                    result.count = 1;
                }

                val = ReadXML(TAG_COLLECTINFO_UPLOADRETRYINTERVAL);
                try
                {
                    result.interval = int.Parse(val);
                }
                catch
                {
                    // The upload interval falls back to 1000.
                    result.interval = 1000;
                }

                val = ReadXML(TAG_COLLECTINFO_UPLOADRETRYINTERVALRANGE);
                try
                {
                    result.intervalRange = int.Parse(val);
                }
                catch
                {
                    // The upload range falls back to 0, so without configuration the group is 1,
                    // 1000 and 0.
                    result.intervalRange = 0;
                }

                return result;
            }
            set
            {
                // Writes the three upload retry elements. The upload timeout is a separate
                // property.
                WriteXML(TAG_COLLECTINFO_UPLOADRETRYCOUNT, value.count.ToString());
                WriteXML(TAG_COLLECTINFO_UPLOADRETRYINTERVAL, value.interval.ToString());
                WriteXML(TAG_COLLECTINFO_UPLOADRETRYINTERVALRANGE, value.intervalRange.ToString());
            }
        }
        /// <summary>
        /// サマリー:
        ///		   情報収集データアップロード時リトライパラメータの存在有無取得
        /// </summary>
        public bool IsExistUploadCollectInfoRetryParameter()
        {
            // リトライパラメータ上限回数
            if (!ExistXMLElement(TAG_COLLECTINFO_UPLOADRETRYCOUNT))
            {
                return false;
            }
            // リトライパラメータ間隔
            if (!ExistXMLElement(TAG_COLLECTINFO_UPLOADRETRYINTERVAL))
            {
                return false;
            }
            // リトライパラメータ間隔のゆらぎ幅
            if (!ExistXMLElement(TAG_COLLECTINFO_UPLOADRETRYINTERVALRANGE))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// サマリー:
        ///		    情報収集データアップロード時タイムアウト時間
        /// </summary>
        public int UploadCollectInfoTimeOut
        {
            get
            {
                string ret = ReadXML(TAG_COLLECTINFO_UPLOADTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The upload timeout falls back to 600000, sixty times the web service send
                    // timeout fallback. GetWebServiceParameter returns it for CollectInfo.
                    return 600000;
                }
            }
            set { WriteXML(TAG_COLLECTINFO_UPLOADTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   情報収集データアップロード時タイムアウト時間の存在有無取得
        /// </summary>
        public bool IsExistUploadCollectInfoTimeOut()
        {
            return ExistXMLElement(TAG_COLLECTINFO_UPLOADTIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    Webサービス送信(共通)処理のタイムアウト時間
        /// </summary>
        public int WebServiceSendTimeOut
        {
            get
            {
                string ret = ReadXML(TAG_WEBSERVICE_WEBSERVICESENDTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The regular send timeout falls back to 10000.
                    return 10000;
                }
            }
            set { WriteXML(TAG_WEBSERVICE_WEBSERVICESENDTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    Webサービス送信(共通)処理のタイムアウト時間の存在有無取得
        /// </summary>
        public bool IsExistWebServiceSendTimeOut()
        {
            return ExistXMLElement(TAG_WEBSERVICE_WEBSERVICESENDTIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		   Webサービス送信(共通)処理時の表示連動用のタイムアウト時間
        /// </summary>
        public int WebServiceDisplaySendTimeOut
        {
            get
            {
                string ret = ReadXML(TAG_WEBSERVICE_WEBSERVICEDISPLAYSENDTIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The Display send timeout falls back to 10000, the same as the regular one,
                    // although the two are read from different elements.
                    return 10000;
                }
            }
            set { WriteXML(TAG_WEBSERVICE_WEBSERVICEDISPLAYSENDTIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		  Webサービス送信(共通)処理時の表示連動用のタイムアウト時間の存在有無取得
        /// </summary>
        public bool IsExistWebServiceDisplaySendTimeOut()
        {
            return ExistXMLElement(TAG_WEBSERVICE_WEBSERVICEDISPLAYSENDTIMEOUT);
        }

        /// <summary>
        /// サマリー:
        ///		    タスク管理スレッド(共通)待ち時間取得
        /// </summary>
        public int Thread_WaitTime
        {
            get
            {
                string ret = ReadXML(TAG_THREAD_WAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The common task thread wait falls back to 10000.
                    return 10000;
                }
            }
            set { WriteXML(TAG_THREAD_WAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   タスク管理スレッド(共通)待ち時間の存在有無取得
        /// </summary>
        public bool IsExistThread_WaitTime()
        {
            return ExistXMLElement(TAG_THREAD_WAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    フリック(Agent)メイン処理(Main)スレッド待ち時間取得
        /// </summary>
        public int MainUThread_WaitTime
        {
            get
            {
                string ret = ReadXML(TAG_MAINU_THREAD_WAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The MainU thread wait falls back to 1000.
                    return 1000;
                }
            }
            set { WriteXML(TAG_MAINU_THREAD_WAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		  フリック(Agent)メイン処理(Main)スレッド待ち時間の存在有無取得
        /// </summary>
        public bool IsExistMainUThread_WaitTime()
        {
            return ExistXMLElement(TAG_MAINU_THREAD_WAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    フリック(Agent)設定更新処理(FMSetting)スレッド待ち時間取得
        /// </summary>
        public int FMSettingThread_WaitTime
        {
            get
            {
                string ret = ReadXML(TAG_FMSETTING_THREAD_WAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The FMSetting thread wait falls back to 1000.
                    return 1000;
                }
            }
            set { WriteXML(TAG_FMSETTING_THREAD_WAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		  フリック(Agent)設定更新処理(FMSetting)スレッド待ち時間の存在有無取得
        /// </summary>
        public bool IsExistFMSettingThread_WaitTime()
        {
            return ExistXMLElement(TAG_FMSETTING_THREAD_WAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレースタイプ取得
        /// </summary>
        public int ServiceTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICE_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The service trace type falls back to 1. An explicit 0 is kept, because only
                    // a failure to parse triggers the fallback.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICE_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistServiceTraceType()
        {
            return ExistXMLElement(TAG_TRACE_SERVICE_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレースプライオリティー取得
        /// </summary>
        public string ServiceTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICE_PRIORITY);
                // Only null or empty text is replaced. A priority of "  " or "verbose" is returned
                // unchanged, with no validation here.
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            // Writes the string as given, without checking it against any list of priorities.
            set { WriteXML(TAG_TRACE_SERVICE_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistServiceTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_SERVICE_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース出力サイズ取得
        /// </summary>
        public int ServiceTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICE_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The trace size falls back to 1024. The unit is not stated here.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICE_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistServiceTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_SERVICE_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース世代数取得
        /// </summary>
        public int ServiceTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICE_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The service trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICE_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース世代数取得の存在有無
        /// </summary>
        public bool IsExistServiceTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_SERVICE_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース保存日数数取得
        /// </summary>
        public int ServiceTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICE_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The service trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICE_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービストレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistServiceTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_SERVICE_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレースタイプ取得
        /// </summary>
        public int ServiceRemoteTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICEREMOTE_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The remote service trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICEREMOTE_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistServiceRemoteTraceType()
        {
            return ExistXMLElement(TAG_TRACE_SERVICEREMOTE_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレースプライオリティー取得
        /// </summary>
        public string ServiceRemoteTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICEREMOTE_PRIORITY);
                // An empty remote priority element reads as "info", the same as a missing one.
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_SERVICEREMOTE_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistServiceRemoteTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_SERVICEREMOTE_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース出力サイズ取得
        /// </summary>
        public int ServiceRemoteTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICEREMOTE_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The remote service trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICEREMOTE_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistServiceRemoteTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_SERVICEREMOTE_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース世代数取得
        /// </summary>
        public int ServiceRemoteTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICEREMOTE_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The remote service trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICEREMOTE_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース世代数取得の存在有無
        /// </summary>
        public bool IsExistServiceRemoteTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_SERVICEREMOTE_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース保存日数数取得
        /// </summary>
        public int ServiceRemoteTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SERVICEREMOTE_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The remote service trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SERVICEREMOTE_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    サービスリモートトレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistServiceRemoteTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_SERVICEREMOTE_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレースタイプ取得
        /// </summary>
        public int ExecEventTaskTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTTASK_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event task trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTTASK_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistExecEventTaskTraceType()
        {
            return ExistXMLElement(TAG_TRACE_EVENTTASK_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレースプライオリティー取得
        /// </summary>
        public string ExecEventTaskTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTTASK_PRIORITY);
                // An empty event task priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_EVENTTASK_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistExecEventTaskTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_EVENTTASK_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース出力サイズ取得
        /// </summary>
        public int ExecEventTaskTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTTASK_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event task trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTTASK_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistExecEventTaskTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_EVENTTASK_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース世代数取得
        /// </summary>
        public int ExecEventTaskTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTTASK_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event task trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTTASK_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistExecEventTaskTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_EVENTTASK_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース保存日数数取得
        /// </summary>
        public int ExecEventTaskTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTTASK_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event task trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTTASK_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    実行系イベント処理トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistExecEventTaskTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_EVENTTASK_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレースタイプ取得
        /// </summary>
        public int RequestEventTaskTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_REQUESTTASK_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The request task trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_REQUESTTASK_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistRequestEventTaskTraceType()
        {
            return ExistXMLElement(TAG_TRACE_REQUESTTASK_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレースプライオリティー取得
        /// </summary>
        public string RequestEventTaskTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_REQUESTTASK_PRIORITY);
                // An empty request task priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_REQUESTTASK_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistRequestEventTaskTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_REQUESTTASK_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース出力サイズ取得
        /// </summary>
        public int RequestEventTaskTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_REQUESTTASK_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // Unlike the other trace sizes, which fall back to 1024, this one parses a
                    // base-class constant. An unparsable constant would throw from this catch.
                    return int.Parse(DEFAULT_Agent_Setting_RequestTaskTraceSize);
                }
            }
            set { WriteXML(TAG_TRACE_REQUESTTASK_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistRequestEventTaskTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_REQUESTTASK_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース世代数取得
        /// </summary>
        public int RequestEventTaskTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_REQUESTTASK_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The request task generation falls back to 5, not 3.
                    return 5;
                }
            }
            set { WriteXML(TAG_TRACE_REQUESTTASK_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistRequestEventTaskTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_REQUESTTASK_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース保存日数数取得
        /// </summary>
        public int RequestEventTaskTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_REQUESTTASK_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The request task trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_REQUESTTASK_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    要求系イベント処理トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistRequestEventTaskTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_REQUESTTASK_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレースタイプ取得
        /// </summary>
        public int SettingTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SETTING_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The setting trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SETTING_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistSettingTraceType()
        {
            return ExistXMLElement(TAG_TRACE_SETTING_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレースプライオリティー取得
        /// </summary>
        public string SettingTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SETTING_PRIORITY);
                // An empty setting trace priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_SETTING_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistSettingTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_SETTING_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース出力サイズ取得
        /// </summary>
        public int SettingTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SETTING_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The setting trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_SETTING_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistSettingTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_SETTING_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース世代数取得
        /// </summary>
        public int SettingTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SETTING_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The setting trace generation falls back to 5, like the request task and
                    // event monitor groups.
                    return 5;
                }
            }
            set { WriteXML(TAG_TRACE_SETTING_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース世代数取得の存在有無
        /// </summary>
        public bool IsExistSettingTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_SETTING_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース保存日数数取得
        /// </summary>
        public int SettingTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_SETTING_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The setting trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_SETTING_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)設定ファイルトレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistSettingTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_SETTING_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレースタイプ取得
        /// </summary>
        public int MainUTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_MAINU_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The MainU trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_MAINU_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistMainUTraceType()
        {
            return ExistXMLElement(TAG_TRACE_MAINU_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレースプライオリティー取得
        /// </summary>
        public string MainUTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_MAINU_PRIORITY);
                // An empty MainU priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_MAINU_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistMainUTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_MAINU_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース出力サイズ取得
        /// </summary>
        public int MainUTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_MAINU_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The MainU trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_MAINU_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistMainUTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_MAINU_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース世代数取得
        /// </summary>
        public int MainUTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_MAINU_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The MainU trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_MAINU_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistMainUTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_MAINU_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース保存日数数取得
        /// </summary>
        public int MainUTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_MAINU_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The MainU trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_MAINU_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    メイン処理(Agent起動用)トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistMainUTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_MAINU_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレースタイプ取得
        /// </summary>
        public int EventMonitorTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTMONITOR_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event monitor trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTMONITOR_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistEventMonitorTraceType()
        {
            return ExistXMLElement(TAG_TRACE_EVENTMONITOR_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視プライオリティー取得
        /// </summary>
        public string EventMonitorTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTMONITOR_PRIORITY);
                // An empty event monitor priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_EVENTMONITOR_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistEventMonitorTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_EVENTMONITOR_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース出力サイズ取得
        /// </summary>
        public int EventMonitorTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTMONITOR_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event monitor size falls back to a base-class constant rather than to
                    // 1024. An unparsable constant would throw from this catch.
                    return int.Parse(DEFAULT_Agent_Setting_EventMonitorTraceSize);
                }
            }
            set { WriteXML(TAG_TRACE_EVENTMONITOR_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistEventMonitorTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_EVENTMONITOR_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース世代数取得
        /// </summary>
        public int EventMonitorTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTMONITOR_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event monitor generation falls back to 5.
                    return 5;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTMONITOR_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistEventMonitorTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_EVENTMONITOR_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース保存日数数取得
        /// </summary>
        public int EventMonitorTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EVENTMONITOR_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The event monitor trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EVENTMONITOR_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    イベント監視トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistEventMonitorTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_EVENTMONITOR_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレースタイプ取得
        /// </summary>
        public int UpdaterSTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERS_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterS trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERS_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSTraceType()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERS_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)プライオリティー取得
        /// </summary>
        public string UpdaterSTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERS_PRIORITY);
                // An empty UpdaterS priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_UPDATERS_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERS_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース出力サイズ取得
        /// </summary>
        public int UpdaterSTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERS_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterS trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERS_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERS_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース世代数取得
        /// </summary>
        public int UpdaterSTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERS_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterS trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERS_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERS_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース保存日数数取得
        /// </summary>
        public int UpdaterSTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERS_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterS trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERS_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新器(FMInvSTI.exe)トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERS_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレースタイプ取得
        /// </summary>
        public int UpdaterSSelfTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERSSELF_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterSSelf trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERSSELF_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSSelfTraceType()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERSSELF_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)プライオリティー取得
        /// </summary>
        public string UpdaterSSelfTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERSSELF_PRIORITY);
                // An empty UpdaterSSelf priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_UPDATERSSELF_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSSelfTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERSSELF_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース出力サイズ取得
        /// </summary>
        public int UpdaterSSelfTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERSSELF_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterSSelf trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERSSELF_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSSelfTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERSSELF_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース世代数取得
        /// </summary>
        public int UpdaterSSelfTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERSSELF_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterSSelf trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERSSELF_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSSelfTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERSSELF_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース保存日数数取得
        /// </summary>
        public int UpdaterSSelfTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERSSELF_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterSSelf trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERSSELF_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)SPPスケジュール自律更新器(FMInvSTISElf.exe)トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterSSelfTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERSSELF_DAYS);
        }

        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレースタイプ取得
        /// </summary>
        public int UpdaterUTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERU_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterU trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERU_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterUTraceType()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERU_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)プライオリティー取得
        /// </summary>
        public string UpdaterUTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERU_PRIORITY);
                // An empty UpdaterU priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_UPDATERU_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistUpdaterUTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERU_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース出力サイズ取得
        /// </summary>
        public int UpdaterUTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERU_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterU trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERU_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistUpdaterUTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERU_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース世代数取得
        /// </summary>
        public int UpdaterUTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERU_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterU trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERU_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterUTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERU_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース保存日数数取得
        /// </summary>
        public int UpdaterUTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPDATERU_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UpdaterU trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPDATERU_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)更新版の自律更新器(FMInvUtil.exe)トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistUpdaterUTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_UPDATERU_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレースタイプ取得
        /// </summary>
        public int STIInfoTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_STIINFO_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The STIInfo trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_STIINFO_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistSTIInfoTraceType()
        {
            return ExistXMLElement(TAG_TRACE_STIINFO_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報プライオリティー取得
        /// </summary>
        public string STIInfoTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_STIINFO_PRIORITY);
                // An empty STIInfo priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_STIINFO_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistSTIInfoTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_STIINFO_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース出力サイズ取得
        /// </summary>
        public int STIInfoTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_STIINFO_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The STIInfo trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_STIINFO_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistSTIInfoTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_STIINFO_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース世代数取得
        /// </summary>
        public int STIInfoTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_STIINFO_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The STIInfo trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_STIINFO_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistSTIInfoTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_STIINFO_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース保存日数数取得
        /// </summary>
        public int STIInfoTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_STIINFO_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The STIInfo trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_STIINFO_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)ESC-STI情報トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistSTIInfoTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_STIINFO_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレースタイプ取得
        /// </summary>
        public int ExecScheduleInventoryTaskTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The schedule inventory task trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistExecScheduleInventoryTaskTraceType()
        {
            return ExistXMLElement(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理プライオリティー取得
        /// </summary>
        public string ExecScheduleInventoryTaskTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_PRIORITY);
                // An empty schedule inventory priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistExecScheduleInventoryTaskTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース出力サイズ取得
        /// </summary>
        public int ExecScheduleInventoryTaskTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The schedule inventory trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistExecScheduleInventoryTaskTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース世代数取得
        /// </summary>
        public int ExecScheduleInventoryTaskTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The schedule inventory trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistExecScheduleInventoryTaskTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース保存日数数取得
        /// </summary>
        public int ExecScheduleInventoryTaskTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The schedule inventory trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    定期的な問い合わせ(Agent)年度途中でのSPPスケジュール設定の更新処理トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistExecScheduleInventoryTaskTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_EXECSCHEDULEINVENTORYTASK_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュールを更新時 - ミリ秒
        /// </summary>
        public int Task_ScheduleInventoryThreadWaitTime
        {
            get
            {
                string ret = ReadXML(TAG_TASK_SCHEDULEINVENTORYWAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The schedule inventory thread wait falls back to 5000, the same as the other
                    // Task thread waits.
                    return 5000;
                }
            }
            set { WriteXML(TAG_TASK_SCHEDULEINVENTORYWAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   SPPスケジュールを更新時 - ミリ秒の存在有無取得
        /// </summary>
        public bool IsExistTask_ScheduleInventoryThreadWaitTime()
        {
            return ExistXMLElement(TAG_TASK_SCHEDULEINVENTORYWAITTIME);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレースタイプ取得
        /// </summary>
        public int ExecAutoUpdateTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECAUTOUPDATETASK_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The auto-update trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EXECAUTOUPDATETASK_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistExecAutoUpdateTraceType()
        {
            return ExistXMLElement(TAG_TRACE_EXECAUTOUPDATETASK_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のプライオリティー取得
        /// </summary>
        public string ExecAutoUpdateTaskTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECAUTOUPDATETASK_PRIORITY);
                // An empty auto-update priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_EXECAUTOUPDATETASK_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistExecAutoUpdateTaskTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_EXECAUTOUPDATETASK_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース出力サイズ
        /// </summary>
        public int ExecAutoUpdateTaskTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECAUTOUPDATETASK_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The auto-update trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_EXECAUTOUPDATETASK_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistExecAutoUpdateTaskTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_EXECAUTOUPDATETASK_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース世代数取得
        /// </summary>
        public int ExecAutoUpdateTaskTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECAUTOUPDATETASK_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The auto-update trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_EXECAUTOUPDATETASK_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース世代数取得の存在有無
        /// </summary>
        public bool IsExistExecAutoUpdateTaskTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_EXECAUTOUPDATETASK_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース保存日数数取得
        /// </summary>
        public int ExecAutoUpdateTaskTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_EXECAUTOUPDATETASK_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The auto-update trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_EXECAUTOUPDATETASK_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)自律更新(Agent)のトレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistExecAutoUpdateTaskTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_EXECAUTOUPDATETASK_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    自律更新(Agent)のスレッド待ち時間取得(ミリ秒)
        /// </summary>
        public int Task_AutoUpdateThreadWaitTime
        {
            get
            {
                string ret = ReadXML(TAG_TASK_AUTOUPDATEWAITTIME);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The auto-update thread wait falls back to 5000.
                    return 5000;
                }
            }
            set { WriteXML(TAG_TASK_AUTOUPDATEWAITTIME, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    自律更新(Agent)のスレッド待ち時間(ミリ秒)の存在有無取得
        /// </summary>
        public bool IsExistTask_AutoUpdateThreadWaitTime()
        {
            return ExistXMLElement(TAG_TASK_AUTOUPDATEWAITTIME);
        }

        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレースタイプ取得
        /// </summary>
        public int InstUtilTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_INSTUTIL_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The InstUtil trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_INSTUTIL_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistInstUtilTraceType()
        {
            return ExistXMLElement(TAG_TRACE_INSTUTIL_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)プライオリティー取得
        /// </summary>
        public string InstUtilTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_INSTUTIL_PRIORITY);
                // An empty InstUtil priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_INSTUTIL_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistInstUtilTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_INSTUTIL_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース出力サイズ取得
        /// </summary>
        public int InstUtilTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_INSTUTIL_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The InstUtil trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_INSTUTIL_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistInstUtilTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_INSTUTIL_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース世代数取得
        /// </summary>
        public int InstUtilTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_INSTUTIL_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The InstUtil trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_INSTUTIL_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistInstUtilTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_INSTUTIL_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース保存日数数取得
        /// </summary>
        public int InstUtilTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_INSTUTIL_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The InstUtil trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_INSTUTIL_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    インストールユーティリティ(Agent)トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistInstUtilTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_INSTUTIL_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレースタイプ取得
        /// </summary>
        public int UploadFiCollectInfoTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPLOADFICOLLECTINFO_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UploadFiCollectInfo trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPLOADFICOLLECTINFO_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistUploadFiCollectInfoTraceType()
        {
            return ExistXMLElement(TAG_TRACE_UPLOADFICOLLECTINFO_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレースプライオリティー取得
        /// </summary>
        public string UploadFiCollectInfoTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPLOADFICOLLECTINFO_PRIORITY);
                // An empty UploadFiCollectInfo priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_UPLOADFICOLLECTINFO_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレースプライオリティー取得の存在有無
        /// </summary>
        public bool IsExistUploadFiCollectInfoTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_UPLOADFICOLLECTINFO_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース出力サイズ取得
        /// </summary>
        public int UploadFiCollectInfoTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPLOADFICOLLECTINFO_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UploadFiCollectInfo trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_UPLOADFICOLLECTINFO_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistUploadFiCollectInfoTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_UPLOADFICOLLECTINFO_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース世代数取得
        /// </summary>
        public int UploadFiCollectInfoTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPLOADFICOLLECTINFO_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UploadFiCollectInfo trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_UPLOADFICOLLECTINFO_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース世代数取得の存在有無
        /// </summary>
        public bool IsExistUploadFiCollectInfoTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_UPLOADFICOLLECTINFO_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース保存日数数取得
        /// </summary>
        public int UploadFiCollectInfoTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_UPLOADFICOLLECTINFO_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The UploadFiCollectInfo trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_UPLOADFICOLLECTINFO_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)情報収集データトレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistUploadFiCollectInfoTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_UPLOADFICOLLECTINFO_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレースタイプ取得
        /// </summary>
        public int PSIPNetStatusTraceType
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_PSIPNETSTATUS_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The PSIPNetStatus trace type falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_PSIPNETSTATUS_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレースタイプ取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatusTraceType()
        {
            return ExistXMLElement(TAG_TRACE_PSIPNETSTATUS_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報プライオリティー取得
        /// </summary>
        public string PSIPNetStatusTracePriority
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_PSIPNETSTATUS_PRIORITY);
                // An empty PSIPNetStatus priority is replaced by "info".
                if (string.IsNullOrEmpty(ret))
                {
                    ret = "info";
                }
                return ret;
            }
            set { WriteXML(TAG_TRACE_PSIPNETSTATUS_PRIORITY, value); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報プライオリティー取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatusTracePriority()
        {
            return ExistXMLElement(TAG_TRACE_PSIPNETSTATUS_PRIORITY);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース出力サイズ取得
        /// </summary>
        public int PSIPNetStatusTraceSize
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_PSIPNETSTATUS_SIZE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The PSIPNetStatus trace size falls back to 1024.
                    return 1024;
                }
            }
            set { WriteXML(TAG_TRACE_PSIPNETSTATUS_SIZE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース出力サイズ取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatusTraceSize()
        {
            return ExistXMLElement(TAG_TRACE_PSIPNETSTATUS_SIZE);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース世代数取得
        /// </summary>
        public int PSIPNetStatusTraceGeneration
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_PSIPNETSTATUS_GENERATION);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The PSIPNetStatus trace generation falls back to 3.
                    return 3;
                }
            }
            set { WriteXML(TAG_TRACE_PSIPNETSTATUS_GENERATION, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース世代数取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatusTraceGeneration()
        {
            return ExistXMLElement(TAG_TRACE_PSIPNETSTATUS_GENERATION);
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース保存日数数取得
        /// </summary>
        public int PSIPNetStatusTraceDays
        {
            get
            {
                string ret = ReadXML(TAG_TRACE_PSIPNETSTATUS_DAYS);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The PSIPNetStatus trace retention falls back to 1.
                    return 1;
                }
            }
            set { WriteXML(TAG_TRACE_PSIPNETSTATUS_DAYS, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		    (参照)PSIPNET状態監視情報トレース保存日数数取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatusTraceDays()
        {
            return ExistXMLElement(TAG_TRACE_PSIPNETSTATUS_DAYS);
        }
        /// <summary>
        /// サマリー:
        ///		    SNMP対応モード用の表示モード
        /// </summary>
        public int SNMPSupportMode_DisplayType
        {
            get
            {
                string ret = ReadXML(TAG_SNMP_SUPPORT_MODE_DISPLAY_TYPE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The SNMP display type falls back to 0, so a missing element and an explicit
                    // "0" give the same result.
                    return 0;
                }
            }
            set { WriteXML(TAG_SNMP_SUPPORT_MODE_DISPLAY_TYPE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   SNMP対応モード用の表示モードの存在有無取得
        /// </summary>
        public bool IsExistSNMPSupportMode_DisplayType()
        {
            return ExistXMLElement(TAG_SNMP_SUPPORT_MODE_DISPLAY_TYPE);
        }
        /// <summary>
        /// サマリー:
        ///		    SNMP対応モード用のSNMPサービス起動時間
        /// </summary>
        public int SNMPSupportMode_SNMPServiceTimeout
        {
            get
            {
                string ret = ReadXML(TAG_SNMP_SUPPORT_MODE_SNMP_SERVICE_TIMEOUT);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // Falls back to a base-class constant parsed on each failed read. An
                    // unparsable constant would escape this catch as an exception.
                    return int.Parse(DEFAULT_Agent_Setting_SNMP_Service_Timeout);
                }
            }
            set { WriteXML(TAG_SNMP_SUPPORT_MODE_SNMP_SERVICE_TIMEOUT, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		   SNMP対応モード用のSNMPサービス起動時間の存在有無取得
        /// </summary>
        public bool IsExistSNMPSupportMode_SNMPServiceTimeout()
        {
            return ExistXMLElement(TAG_SNMP_SUPPORT_MODE_SNMP_SERVICE_TIMEOUT);
        }
        /// <summary>
        /// サマリー:
        ///		    定期メンテナンスの保守作業間隔[ミリ秒]取得
        /// </summary>
        public int Maintenance_Interval
        {
            get
            {
                string ret = ReadXML(TAG_MAINTENANCE_INTERVAL);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The maintenance interval falls back to 600000.
                    return 600000;
                }
            }
            set { WriteXML(TAG_MAINTENANCE_INTERVAL, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		      定期メンテナンスの保守作業間隔[ミリ秒]取得の存在有無
        /// </summary>
        public bool IsExistMaintenance_Interval()
        {
            return ExistXMLElement(TAG_MAINTENANCE_INTERVAL);
        }
        /// <summary>
        /// サマリー:
        ///		    定期メンテナンスの保守作業間隔のゆらぎ幅[ミリ秒]取得
        /// </summary>
        public int Maintenance_IntervalRange
        {
            get
            {
                string ret = ReadXML(TAG_MAINTENANCE_INTERVALRANGE);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The maintenance range falls back to 0, so without configuration the interval
                    // has no range added to it.
                    return 0;
                }
            }
            set { WriteXML(TAG_MAINTENANCE_INTERVALRANGE, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		      定期メンテナンスの保守作業間隔のゆらぎ幅[ミリ秒]取得の存在有無
        /// </summary>
        public bool IsExistMaintenance_IntervalRange()
        {
            return ExistXMLElement(TAG_MAINTENANCE_INTERVALRANGE);
        }
        /// <summary>
        /// サマリー:
        ///		    定期メンテナンスのPSIPNET状態監視処理呼び出し間隔[ミリ秒]取得
        /// </summary>
        public int PSIPNetStatus_Interval
        {
            get
            {
                string ret = ReadXML(TAG_PSIPNET_STATUS_INTERVAL);
                try
                {
                    return int.Parse(ret);
                }
                catch
                {
                    // The PSIPNetStatus interval falls back to 180000, the same as the FindAllTask
                    // retry interval fallback but read from a different element.
                    return 180000;
                }
            }
            set { WriteXML(TAG_PSIPNET_STATUS_INTERVAL, value.ToString()); }
        }
        /// <summary>
        /// サマリー:
        ///		     定期メンテナンスのPSIPNET状態監視処理呼び出し間隔[ミリ秒]取得の存在有無
        /// </summary>
        public bool IsExistPSIPNetStatus_Interval()
        {
            return ExistXMLElement(TAG_PSIPNET_STATUS_INTERVAL);
        }
        /// <summary>
        /// サマリー:
        ///		    Webサービス毎に設定されたリトライパラメータ・チタイムアウト時間
        /// </summary>
        /// <param name="webServiceType">Webサービスの種類(引数)</param>
        /// <param name="fuctionType">機能の種類(引数)</param>
        /// <returns>Webサービス毎に設定されたリトライパラメータ・チタイムアウト時間(返却値)</returns>
        public WebServiceParameter GetWebServiceParameter(WebServiceType webServiceType, WebServiceFunctionType fuctionType)
        {
            // Tag under which the selected values are traced just before the method returns.
            const string TAG = "FMAgentSettingXml.GetWebServiceParameter";
            // Starts from zeroed retry fields and a timeout of -1. A branch that assigns no
            // timeout returns that -1 to the caller.
            WebServiceParameter result = new WebServiceParameter();
            result.retryParameter.count = 0;
            result.retryParameter.interval = 0;
            result.retryParameter.intervalRange = 0;
            result.timeout = -1;

            // The outer switch picks the web service and the inner switch picks the function type.
            // Any function type that is not listed falls to the inner default.
            switch(webServiceType)
            {
                // Only Display gets the lighter Display group and Display timeout. Every other
                // function type, including ServiceStop and Queue, gets the regular group and the
                // regular send timeout.
                case WebServiceType.GetServerInfo:
                    switch(fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = GetServerInfoDisplayRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;
                        default:
                            result.retryParameter = GetServerInfoRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                    }
                    break;
                // The only service with four distinct branches. For example, with nothing
                // configured, ServiceStop returns count 1, interval 3000, range 4000 and timeout
                // 10000.
                case WebServiceType.NotifyScannerStatus:
                    switch(fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = ScannerStatusDisplayRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;
                        // Pairs the Last group with the Display timeout rather than with the
                        // regular send timeout.
                        case WebServiceFunctionType.ServiceStop:
                            result.retryParameter = LastScannerStatusRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;
                        // Queue calls share QueueProcessRetryParameter with the Queue branches of
                        // Inventory and FindAllTask.
                        case WebServiceFunctionType.Queue:
                            result.retryParameter = QueueProcessRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                        default:
                            result.retryParameter = ScannerStatusRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                    }
                    break;
                // Display and Queue each get their own group, while ServiceStop shares the default
                // branch and receives the regular Inventory group.
                case WebServiceType.Inventory:
                    switch(fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = InventoryDisplayRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;
                        case WebServiceFunctionType.Queue:
                            result.retryParameter = QueueProcessRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                        // The explicit ServiceStop label has no code of its own and falls into
                        // default, so removing it would not change the result.
                        case WebServiceFunctionType.ServiceStop:
                        default:
                            result.retryParameter = InventoryRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                    }
                    break;
                // Same layout as Inventory. Without configuration, a default call returns count 3,
                // interval 180000, range 60000 and timeout 10000.
                case WebServiceType.FindAllTask:
                    switch(fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = FindAllTaskDisplayRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;                        
                        case WebServiceFunctionType.Queue:
                            result.retryParameter = QueueProcessRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                        case WebServiceFunctionType.ServiceStop:
                        default:
                            result.retryParameter = FindAllTaskRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                    }
                    break;
                // Display gets the NotifyResult Display group; every other function type gets the
                // regular group, whose count fallback comes from a base-class constant.
                case WebServiceType.NotifyResult:
                    switch (fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = NotifyResultDisplayRetryParameter;
                            result.timeout = WebServiceDisplaySendTimeOut;
                            break;
                        default:
                            result.retryParameter = NotifyResultRetryParameter;
                            result.timeout = WebServiceSendTimeOut;
                            break;
                    }
                    break;
                // Neither branch assigns a timeout, so Download results keep the -1 set at the
                // start.
                case WebServiceType.Download:
                    switch (fuctionType)
                    {
                        case WebServiceFunctionType.Display:
                            result.retryParameter = DownloadDisplayRetryParameter;
                            break;
                        default:
                            result.retryParameter = DownloadRetryParameter;
                            break;
                    }
                    break;

                // The function type is not examined for CollectInfo, and the timeout comes from
                // UploadCollectInfoTimeOut, which falls back to 600000.
                case WebServiceType.CollectInfo:
                    result.retryParameter = UploadCollectInfoRetryParameter;//情報収集データアップロードでは使用しない
                    result.timeout = UploadCollectInfoTimeOut;
                    break;

                // Any other service type throws before the trace line runs, so nothing is traced
                // for it.
                default:
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat, string.Format("Unsupported type : {0}", webServiceType));
            }

            // Logs the four chosen values, so the trace shows which fallbacks were applied. A
            // Download call, for example, shows timeout=-1.
            WriteTrace(TAG, string.Format("retryCount={0}, retryInterval={1}, retryIntervalRange={2},timeout={3}",
                result.retryParameter.count, result.retryParameter.interval, result.retryParameter.intervalRange, result.timeout));
            return result;
        }
    }
}
