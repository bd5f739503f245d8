namespace jp.co.teldanex.fiscannerManager.Agent.Properties {
    /// <summary>
    ///   厳密に型指定されたリソース クラスです。文字列を検索したりするなどのために使用されます。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("jp.co.teldanex.fiscannerManager.Agent.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての
        /// 検索リソースの現在のスレッドの CurrentUICulture プロパティを
        /// オーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Balloon_NetworkError {
            get {
                return ResourceManager.GetString("Balloon_NetworkError", resourceCulture);
            }
        }
        
        internal static string Balloon_NotScannerConnect {
            get {
                return ResourceManager.GetString("Balloon_NotScannerConnect", resourceCulture);
            }
        }
        
        internal static string Balloon_OverManagedLimit {
            get {
                return ResourceManager.GetString("Balloon_OverManagedLimit", resourceCulture);
            }
        }
        
        internal static string ErrMsg_AddressMultiSelect {
            get {
                return ResourceManager.GetString("ErrMsg_AddressMultiSelect", resourceCulture);
            }
        }
        
        internal static string ErrMsg_DownloadUpdateError {
            get {
                return ResourceManager.GetString("ErrMsg_DownloadUpdateError", resourceCulture);
            }
        }
        
        internal static string ErrMsg_DuplicateAddress {
            get {
                return ResourceManager.GetString("ErrMsg_DuplicateAddress", resourceCulture);
            }
        }
        
        internal static string ErrMsg_EmptyBody {
            get {
                return ResourceManager.GetString("ErrMsg_EmptyBody", resourceCulture);
            }
        }
        
        internal static string ErrMsg_EmptySubject {
            get {
                return ResourceManager.GetString("ErrMsg_EmptySubject", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ErrorGetTemplate {
            get {
                return ResourceManager.GetString("ErrMsg_ErrorGetTemplate", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ErrorInFtscInfo {
            get {
                return ResourceManager.GetString("ErrMsg_ErrorInFtscInfo", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ErrorInServer {
            get {
                return ResourceManager.GetString("ErrMsg_ErrorInServer", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ErrorNICSetting {
            get {
                return ResourceManager.GetString("ErrMsg_ErrorNICSetting", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ErrorNoDriver {
            get {
                return ResourceManager.GetString("ErrMsg_ErrorNoDriver", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FailedExecProcess {
            get {
                return ResourceManager.GetString("ErrMsg_FailedExecProcess", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FailedSaveEnvSetting {
            get {
                return ResourceManager.GetString("ErrMsg_FailedSaveEnvSetting", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FailedToSendMail {
            get {
                return ResourceManager.GetString("ErrMsg_FailedToSendMail", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FailedToSendTrap {
            get {
                return ResourceManager.GetString("ErrMsg_FailedToSendTrap", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FMAMainErrorGetServerInfo {
            get {
                return ResourceManager.GetString("ErrMsg_FMAMainErrorGetServerInfo", resourceCulture);
            }
        }
        
        internal static string ErrMsg_FMAMainInitialError {
            get {
                return ResourceManager.GetString("ErrMsg_FMAMainInitialError", resourceCulture);
            }
        }
        
        internal static string ErrMsg_IncorrectFormat {
            get {
                return ResourceManager.GetString("ErrMsg_IncorrectFormat", resourceCulture);
            }
        }
        
        internal static string ErrMsg_IncorrectStartDateFormat {
            get {
                return ResourceManager.GetString("ErrMsg_IncorrectStartDateFormat", resourceCulture);
            }
        }
        
        internal static string ErrMsg_IPAddressOutofRange {
            get {
                return ResourceManager.GetString("ErrMsg_IPAddressOutofRange", resourceCulture);
            }
        }
        
        internal static string ErrMsg_LackOfDiskSpace {
            get {
                return ResourceManager.GetString("ErrMsg_LackOfDiskSpace", resourceCulture);
            }
        }
        
        internal static string ErrMsg_MaintenanceMode {
            get {
                return ResourceManager.GetString("ErrMsg_MaintenanceMode", resourceCulture);
            }
        }
        
        internal static string Errmsg_MultipleConnectedScanner {
            get {
                return ResourceManager.GetString("Errmsg_MultipleConnectedScanner", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NetworkErrorToServer {
            get {
                return ResourceManager.GetString("ErrMsg_NetworkErrorToServer", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotConnectedNetwork {
            get {
                return ResourceManager.GetString("ErrMsg_NotConnectedNetwork", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotExecProcess {
            get {
                return ResourceManager.GetString("ErrMsg_NotExecProcess", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotExistFile {
            get {
                return ResourceManager.GetString("ErrMsg_NotExistFile", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotExistFolder {
            get {
                return ResourceManager.GetString("ErrMsg_NotExistFolder", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotInstallSNMPService {
            get {
                return ResourceManager.GetString("ErrMsg_NotInstallSNMPService", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotSelectAddress {
            get {
                return ResourceManager.GetString("ErrMsg_NotSelectAddress", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotSettingAgentConfig {
            get {
                return ResourceManager.GetString("ErrMsg_NotSettingAgentConfig", resourceCulture);
            }
        }
        
        internal static string ErrMsg_NotSupportedServerVL {
            get {
                return ResourceManager.GetString("ErrMsg_NotSupportedServerVL", resourceCulture);
            }
        }
        
        internal static string ErrMsg_OverMaxNum {
            get {
                return ResourceManager.GetString("ErrMsg_OverMaxNum", resourceCulture);
            }
        }
        
        internal static string ErrMsg_OverRegisteredLimit {
            get {
                return ResourceManager.GetString("ErrMsg_OverRegisteredLimit", resourceCulture);
            }
        }
        
        internal static string ErrMsg_OverStringLimit {
            get {
                return ResourceManager.GetString("ErrMsg_OverStringLimit", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ParamNullOrEmpty {
            get {
                return ResourceManager.GetString("ErrMsg_ParamNullOrEmpty", resourceCulture);
            }
        }
        
        internal static string ErrMsg_PortNumberInvalid {
            get {
                return ResourceManager.GetString("ErrMsg_PortNumberInvalid", resourceCulture);
            }
        }
        
        internal static string ErrMsg_RegistryAccess {
            get {
                return ResourceManager.GetString("ErrMsg_RegistryAccess", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveAGENT_NoAgentSetting {
            get {
                return ResourceManager.GetString("ErrMsg_SaveAGENT_NoAgentSetting", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_ErrorNoSAP {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_ErrorNoSAP", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_ExecSAP {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_ExecSAP", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_ExecSAPExpImpCmd {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_ExecSAPExpImpCmd", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_OverProfileNum {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_OverProfileNum", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_SizeOver {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_SizeOver", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSAPEnv_UnsupportedSAP {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSAPEnv_UnsupportedSAP", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_ErrorNoDriver {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_ErrorNoDriver", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_NotConnectScanner {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_NotConnectScanner", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_ShowSOPSettingUI {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_ShowSOPSettingUI", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_UnsupportedFirmVL {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_UnsupportedFirmVL", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_UnsupportedScanner {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_UnsupportedScanner", resourceCulture);
            }
        }
        
        internal static string ErrMsg_SaveSOP_UnsupportedSOP {
            get {
                return ResourceManager.GetString("ErrMsg_SaveSOP_UnsupportedSOP", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ScannerInfoAccessError {
            get {
                return ResourceManager.GetString("ErrMsg_ScannerInfoAccessError", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ScannerInUse {
            get {
                return ResourceManager.GetString("ErrMsg_ScannerInUse", resourceCulture);
            }
        }
        
        internal static string ErrMsg_ScanningCannotUpdate {
            get {
                return ResourceManager.GetString("ErrMsg_ScanningCannotUpdate", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UI_AlreadyExec {
            get {
                return ResourceManager.GetString("ErrMsg_UI_AlreadyExec", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UI_NoAdminUser {
            get {
                return ResourceManager.GetString("ErrMsg_UI_NoAdminUser", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UI_NoRequirePara {
            get {
                return ResourceManager.GetString("ErrMsg_UI_NoRequirePara", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UnauthorizedAccessError {
            get {
                return ResourceManager.GetString("ErrMsg_UnauthorizedAccessError", resourceCulture);
            }
        }
        
        internal static string ErrMsg_Unknown {
            get {
                return ResourceManager.GetString("ErrMsg_Unknown", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UpdateAlreadyExec {
            get {
                return ResourceManager.GetString("ErrMsg_UpdateAlreadyExec", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UpdateNothing {
            get {
                return ResourceManager.GetString("ErrMsg_UpdateNothing", resourceCulture);
            }
        }
        
        internal static string ErrMsg_UseProhibitChar {
            get {
                return ResourceManager.GetString("ErrMsg_UseProhibitChar", resourceCulture);
            }
        }
        
        internal static string ErrMsg_XMLAccess {
            get {
                return ResourceManager.GetString("ErrMsg_XMLAccess", resourceCulture);
            }
        }
        
        internal static string ErrSep_Detail {
            get {
                return ResourceManager.GetString("ErrSep_Detail", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKind {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKind", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindAss {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindAss", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindBrk {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindBrk", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindFed {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindFed", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindInkBack {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindInkBack", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindInkFrnt {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindInkFrnt", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindInkPost {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindInkPost", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindInkPre {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindInkPre", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindPad {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindPad", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindPck {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindPck", resourceCulture);
            }
        }
        
        internal static string EventMsg_ConsumKindSep {
            get {
                return ResourceManager.GetString("EventMsg_ConsumKindSep", resourceCulture);
            }
        }
        
        internal static string EventMsg_LastInkCount {
            get {
                return ResourceManager.GetString("EventMsg_LastInkCount", resourceCulture);
            }
        }
        
        internal static string EventMsg_LastRollerCount {
            get {
                return ResourceManager.GetString("EventMsg_LastRollerCount", resourceCulture);
            }
        }
        
        internal static string EventMsg_MaintenancePartsKind {
            get {
                return ResourceManager.GetString("EventMsg_MaintenancePartsKind", resourceCulture);
            }
        }
        
        internal static string EventMsg_ManagedNewScanner {
            get {
                return ResourceManager.GetString("EventMsg_ManagedNewScanner", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerConsumNearEnd {
            get {
                return ResourceManager.GetString("EventMsg_ScannerConsumNearEnd", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerConsumOver {
            get {
                return ResourceManager.GetString("EventMsg_ScannerConsumOver", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerConsumSwap {
            get {
                return ResourceManager.GetString("EventMsg_ScannerConsumSwap", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerConsumSwapPrinter {
            get {
                return ResourceManager.GetString("EventMsg_ScannerConsumSwapPrinter", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerConsumWarning {
            get {
                return ResourceManager.GetString("EventMsg_ScannerConsumWarning", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerCriticalError {
            get {
                return ResourceManager.GetString("EventMsg_ScannerCriticalError", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerDriverNotSupport {
            get {
                return ResourceManager.GetString("EventMsg_ScannerDriverNotSupport", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerError {
            get {
                return ResourceManager.GetString("EventMsg_ScannerError", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerMaintenanceParts {
            get {
                return ResourceManager.GetString("EventMsg_ScannerMaintenanceParts", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerMaintenanceSwap {
            get {
                return ResourceManager.GetString("EventMsg_ScannerMaintenanceSwap", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerSwapped {
            get {
                return ResourceManager.GetString("EventMsg_ScannerSwapped", resourceCulture);
            }
        }
        
        internal static string EventMsg_ScannerTempError {
            get {
                return ResourceManager.GetString("EventMsg_ScannerTempError", resourceCulture);
            }
        }
        
        internal static string MailBody_ADFTotalThroughput {
            get {
                return ResourceManager.GetString("MailBody_ADFTotalThroughput", resourceCulture);
            }
        }
        
        internal static string MailBody_Brake {
            get {
                return ResourceManager.GetString("MailBody_Brake", resourceCulture);
            }
        }
        
        internal static string MailBody_BrakeStatus {
            get {
                return ResourceManager.GetString("MailBody_BrakeStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_CollectedDatetime {
            get {
                return ResourceManager.GetString("MailBody_CollectedDatetime", resourceCulture);
            }
        }
        
        internal static string MailBody_ConnectionInterface {
            get {
                return ResourceManager.GetString("MailBody_ConnectionInterface", resourceCulture);
            }
        }
        
        internal static string MailBody_ConsmStatus_Danger {
            get {
                return ResourceManager.GetString("MailBody_ConsmStatus_Danger", resourceCulture);
            }
        }
        
        internal static string MailBody_ConsmStatus_Normal {
            get {
                return ResourceManager.GetString("MailBody_ConsmStatus_Normal", resourceCulture);
            }
        }
        
        internal static string MailBody_ConsmStatus_Warning {
            get {
                return ResourceManager.GetString("MailBody_ConsmStatus_Warning", resourceCulture);
            }
        }
        
        internal static string MailBody_ConsumableInfo {
            get {
                return ResourceManager.GetString("MailBody_ConsumableInfo", resourceCulture);
            }
        }
        
        internal static string MailBody_ErrorStatus {
            get {
                return ResourceManager.GetString("MailBody_ErrorStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_ErrorStatus_Nothing {
            get {
                return ResourceManager.GetString("MailBody_ErrorStatus_Nothing", resourceCulture);
            }
        }
        
        internal static string MailBody_ErrorStatus_Occurred {
            get {
                return ResourceManager.GetString("MailBody_ErrorStatus_Occurred", resourceCulture);
            }
        }
        
        internal static string MailBody_FBTotalThroughput {
            get {
                return ResourceManager.GetString("MailBody_FBTotalThroughput", resourceCulture);
            }
        }
        
        internal static string MailBody_InitialUse {
            get {
                return ResourceManager.GetString("MailBody_InitialUse", resourceCulture);
            }
        }
        
        internal static string MailBody_IPAddress {
            get {
                return ResourceManager.GetString("MailBody_IPAddress", resourceCulture);
            }
        }
        
        internal static string MailBody_MacAddress {
            get {
                return ResourceManager.GetString("MailBody_MacAddress", resourceCulture);
            }
        }
        
        internal static string MailBody_Model {
            get {
                return ResourceManager.GetString("MailBody_Model", resourceCulture);
            }
        }
        
        internal static string MailBody_Name {
            get {
                return ResourceManager.GetString("MailBody_Name", resourceCulture);
            }
        }
        
        internal static string MailBody_OperatingStatus {
            get {
                return ResourceManager.GetString("MailBody_OperatingStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_OperatingStatus_Login {
            get {
                return ResourceManager.GetString("MailBody_OperatingStatus_Login", resourceCulture);
            }
        }
        
        internal static string MailBody_OperatingStatus_Poweroff {
            get {
                return ResourceManager.GetString("MailBody_OperatingStatus_Poweroff", resourceCulture);
            }
        }
        
        internal static string MailBody_OperatingStatus_Unknown {
            get {
                return ResourceManager.GetString("MailBody_OperatingStatus_Unknown", resourceCulture);
            }
        }
        
        internal static string MailBody_OSName {
            get {
                return ResourceManager.GetString("MailBody_OSName", resourceCulture);
            }
        }
        
        internal static string MailBody_Pad {
            get {
                return ResourceManager.GetString("MailBody_Pad", resourceCulture);
            }
        }
        
        internal static string MailBody_PadStatus {
            get {
                return ResourceManager.GetString("MailBody_PadStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_Pick {
            get {
                return ResourceManager.GetString("MailBody_Pick", resourceCulture);
            }
        }
        
        internal static string MailBody_PickStatus {
            get {
                return ResourceManager.GetString("MailBody_PickStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_Prefix {
            get {
                return ResourceManager.GetString("MailBody_Prefix", resourceCulture);
            }
        }
        
        internal static string MailBody_PrintCartridge {
            get {
                return ResourceManager.GetString("MailBody_PrintCartridge", resourceCulture);
            }
        }
        
        internal static string MailBody_PrintCartridgeStatus {
            get {
                return ResourceManager.GetString("MailBody_PrintCartridgeStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_Proviso {
            get {
                return ResourceManager.GetString("MailBody_Proviso", resourceCulture);
            }
        }
        
        internal static string MailBody_RTTotalThroughput {
            get {
                return ResourceManager.GetString("MailBody_RTTotalThroughput", resourceCulture);
            }
        }
        
        internal static string MailBody_Separator {
            get {
                return ResourceManager.GetString("MailBody_Separator", resourceCulture);
            }
        }
        
        internal static string MailBody_SeparatorStatus {
            get {
                return ResourceManager.GetString("MailBody_SeparatorStatus", resourceCulture);
            }
        }
        
        internal static string MailBody_SerialNo {
            get {
                return ResourceManager.GetString("MailBody_SerialNo", resourceCulture);
            }
        }
        
        internal static string MailBody_SoftwareVersion {
            get {
                return ResourceManager.GetString("MailBody_SoftwareVersion", resourceCulture);
            }
        }
        
        internal static string MailBody_TotalThroughput {
            get {
                return ResourceManager.GetString("MailBody_TotalThroughput", resourceCulture);
            }
        }
        
        internal static string MailBody_Version {
            get {
                return ResourceManager.GetString("MailBody_Version", resourceCulture);
            }
        }
        
        internal static string SendMessage_MessageLevel_Error {
            get {
                return ResourceManager.GetString("SendMessage_MessageLevel_Error", resourceCulture);
            }
        }
        
        internal static string SendMessage_MessageLevel_Information {
            get {
                return ResourceManager.GetString("SendMessage_MessageLevel_Information", resourceCulture);
            }
        }
        
        internal static string SendMessage_MessageLevel_Warning {
            get {
                return ResourceManager.GetString("SendMessage_MessageLevel_Warning", resourceCulture);
            }
        }
        
        internal static string ToolTip_NetworkError {
            get {
                return ResourceManager.GetString("ToolTip_NetworkError", resourceCulture);
            }
        }
        
        internal static string ToolTip_NotScannerConnect {
            get {
                return ResourceManager.GetString("ToolTip_NotScannerConnect", resourceCulture);
            }
        }
        
        internal static string ToolTip_ScannerConnect {
            get {
                return ResourceManager.GetString("ToolTip_ScannerConnect", resourceCulture);
            }
        }
        
        internal static string UpdEvent_CancelUpdProc {
            get {
                return ResourceManager.GetString("UpdEvent_CancelUpdProc", resourceCulture);
            }
        }
        
        internal static string UpdEvent_CannotExecSCSI {
            get {
                return ResourceManager.GetString("UpdEvent_CannotExecSCSI", resourceCulture);
            }
        }
        
        internal static string UpdEvent_CannotExecUpdater {
            get {
                return ResourceManager.GetString("UpdEvent_CannotExecUpdater", resourceCulture);
            }
        }
        
        internal static string UpdEvent_DownloadFailed {
            get {
                return ResourceManager.GetString("UpdEvent_DownloadFailed", resourceCulture);
            }
        }
        
        internal static string UpdEvent_DownloadNotify {
            get {
                return ResourceManager.GetString("UpdEvent_DownloadNotify", resourceCulture);
            }
        }
        
        internal static string UpdEvent_ExpandFailed {
            get {
                return ResourceManager.GetString("UpdEvent_ExpandFailed", resourceCulture);
            }
        }
        
        internal static string UpdEvent_InvalidUpdater {
            get {
                return ResourceManager.GetString("UpdEvent_InvalidUpdater", resourceCulture);
            }
        }
        
        internal static string UpdEvent_NoSpaceInDrive {
            get {
                return ResourceManager.GetString("UpdEvent_NoSpaceInDrive", resourceCulture);
            }
        }
        
        internal static string UpdEvent_SetupCmdFailed {
            get {
                return ResourceManager.GetString("UpdEvent_SetupCmdFailed", resourceCulture);
            }
        }
        
        internal static string UpdEvent_SkipExecUpdater {
            get {
                return ResourceManager.GetString("UpdEvent_SkipExecUpdater", resourceCulture);
            }
        }
        
        internal static string UpdEvent_SkipLogoff {
            get {
                return ResourceManager.GetString("UpdEvent_SkipLogoff", resourceCulture);
            }
        }
        
        internal static string UpdEvent_StopForScanning {
            get {
                return ResourceManager.GetString("UpdEvent_StopForScanning", resourceCulture);
            }
        }
        
        internal static string UpdEvent_UninstallCmdFailed {
            get {
                return ResourceManager.GetString("UpdEvent_UninstallCmdFailed", resourceCulture);
            }
        }
        
        internal static string UpdEvent_UnmatchMD5 {
            get {
                return ResourceManager.GetString("UpdEvent_UnmatchMD5", resourceCulture);
            }
        }
        
        internal static string UpdEventMsg_Error {
            get {
                return ResourceManager.GetString("UpdEventMsg_Error", resourceCulture);
            }
        }
        
        internal static string UpdEventMsg_Information {
            get {
                return ResourceManager.GetString("UpdEventMsg_Information", resourceCulture);
            }
        }
        
        internal static string UpdEventMsg_Warning {
            get {
                return ResourceManager.GetString("UpdEventMsg_Warning", resourceCulture);
            }
        }
        
        internal static string UpdName_2D_BarcodeForPS {
            get {
                return ResourceManager.GetString("UpdName_2D_BarcodeForPS", resourceCulture);
            }
        }
        
        internal static string UpdName_AgentSetting {
            get {
                return ResourceManager.GetString("UpdName_AgentSetting", resourceCulture);
            }
        }
        
        internal static string UpdName_CGAFirm {
            get {
                return ResourceManager.GetString("UpdName_CGAFirm", resourceCulture);
            }
        }
        
        internal static string UpdName_DeviceFirmware {
            get {
                return ResourceManager.GetString("UpdName_DeviceFirmware", resourceCulture);
            }
        }
        
        internal static string UpdName_ImprinterFirm {
            get {
                return ResourceManager.GetString("UpdName_ImprinterFirm", resourceCulture);
            }
        }
        
        internal static string UpdName_ISISDriver {
            get {
                return ResourceManager.GetString("UpdName_ISISDriver", resourceCulture);
            }
        }
        
        internal static string UpdName_Manual {
            get {
                return ResourceManager.GetString("UpdName_Manual", resourceCulture);
            }
        }
        
        internal static string UpdName_NW_Tool {
            get {
                return ResourceManager.GetString("UpdName_NW_Tool", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_Capture {
            get {
                return ResourceManager.GetString("UpdName_PS_Capture", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_Capture_Setting {
            get {
                return ResourceManager.GetString("UpdName_PS_Capture_Setting", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_IP_ISIS {
            get {
                return ResourceManager.GetString("UpdName_PS_IP_ISIS", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_IP_ISIS_Setting {
            get {
                return ResourceManager.GetString("UpdName_PS_IP_ISIS_Setting", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_IP_TWAIN {
            get {
                return ResourceManager.GetString("UpdName_PS_IP_TWAIN", resourceCulture);
            }
        }
        
        internal static string UpdName_PS_IP_TWAIN_Setting {
            get {
                return ResourceManager.GetString("UpdName_PS_IP_TWAIN_Setting", resourceCulture);
            }
        }
        
        internal static string UpdName_ScandAllSetting {
            get {
                return ResourceManager.GetString("UpdName_ScandAllSetting", resourceCulture);
            }
        }
        
        internal static string UpdName_SOPSetting {
            get {
                return ResourceManager.GetString("UpdName_SOPSetting", resourceCulture);
            }
        }
        
        internal static string UpdName_SS_ManagerForFi {
            get {
                return ResourceManager.GetString("UpdName_SS_ManagerForFi", resourceCulture);
            }
        }
        
        internal static string UpdName_TWAINDriver {
            get {
                return ResourceManager.GetString("UpdName_TWAINDriver", resourceCulture);
            }
        }
        
        internal static string UpdName_TWAINSetting {
            get {
                return ResourceManager.GetString("UpdName_TWAINSetting", resourceCulture);
            }
        }
        
        internal static string UpdName_UserApplication {
            get {
                return ResourceManager.GetString("UpdName_UserApplication", resourceCulture);
            }
        }
    }
}
