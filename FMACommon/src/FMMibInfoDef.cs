/*
 * Defines the vocabulary for scanner information kept in an INI-style MIB file. It provides status
 * enums for operation, errors, consumables and trap events, plus the file name, section names and
 * key names. The type has only constants and enums and no code that reads the file. Consumable
 * status values rise with severity from 0 to 3, and trap event levels start at 1.
 */
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// MIBファイルからインベントリ情報を取得するためのクラスです。
    /// </summary>
    public class FMMibInfoDef
    {
        /// <summary>
        /// 操作ステータス
        /// </summary>
        public enum FMMibInfoOperatingStatus
        {
            /// <summary>未知</summary>
            Unknown = 0,
            /// <summary>電源OFF</summary>
            PowerOff = 1,
            /// <summary>ログイン</summary>
            Login = 2
        };
        /// <summary>
        /// エラーステータス
        /// </summary>
        public enum FMMibInfoErrorStatus
        {
            /// <summary>エラー無し</summary>
            Nothing = 0,
            /// <summary>エラー発生</summary>
            ErrorOccured = 1
        }

        /// <summary>
        /// 消耗品ステータス
        /// </summary>
        public enum FMMibInfoConsumableStatus
        {
            /// <summary>測定不可</summary>
            Nothing = 0,
            /// <summary>OK</summary>
            Normal = 1,
            /// <summary>NearEnd</summary>
            Warning = 2,
            /// <summary>FullyUsed</summary>
            Danger = 3
        }

        /// <summary>
        /// 稼働ログ操作ステータス
        /// </summary>
        public enum FMMibInfoTrapEventStatus
        {
            /// <summary>情報</summary>
            Info = 1,
            /// <summary>警告</summary>
            Warning = 2,
            /// <summary>エラー</summary>
            Error = 3
        }

        /// <summary>
        /// Bare file name only; no directory is fixed here.
        /// </summary>
        internal const string MIB_INFO_FILE_NAME = "FMMibInfo.ini";
        /// <summary>
        /// MIB情報セクション名
        /// </summary>
        internal const string MIB_INFO_SECTION_NAME = "ScannerInfo";
        /// <summary>
        /// Besides ScannerInfo there is one section per consumable (pad assembly, pick, brake and
        /// separator rollers, print cartridge) and a TrapEvent section.
        /// </summary>
        internal const string MIB_INFO_SECTION_NAME_PADASSEMBLY = "PadAssembly";
        internal const string MIB_INFO_SECTION_NAME_PICKROLLER = "PickRoller";
        internal const string MIB_INFO_SECTION_NAME_BRAKEROLLER = "BrakeRoller";
        internal const string MIB_INFO_SECTION_NAME_SEPARATORROLLER = "SeparatorRoller";
        internal const string MIB_INFO_SECTION_NAME_PRINTCARTRIDGE = "PrintCartridge";
        internal const string MIB_INFO_SECTION_NAME_TRAPEVENT = "TrapEvent";
        internal const string MIB_INFO_KEY_MODELNAME = "ModelName";
        internal const string MIB_INFO_KEY_SERIALNO = "SerialNo";
        internal const string MIB_INFO_KEY_OPERATING_STATUS = "OperatingStatus";
        internal const string MIB_INFO_KEY_ERROR_STATUS = "ErrorStatus";
        /// <summary>
        /// The three throughput keys mirror the TotalThroughput, FbTotalThroughput and
        /// RtTotalThroughput fields that FMInternalInventory.ClearMachineInfo resets to -1.
        /// </summary>
        internal const string MIB_INFO_KEY_ADF_TOTALTHROUGHPUT = "AdfTotalThroughput";
        internal const string MIB_INFO_KEY_FB_TOTALTHROUGHPUT = "FbTotalThroughput";
        internal const string MIB_INFO_KEY_RT_TOTALTHROUGHPUT = "RtTotalThroughput";
        internal const string MIB_INFO_KEY_FIRMWARE_VERSION = "FirmwareVersion";
        internal const string MIB_INFO_KEY_STATUS = "Status";
        internal const string MIB_INFO_KEY_DATETIME = "Datetime";
        internal const string MIB_INFO_KEY_DETAIL_CODE = "DetailCode";
        internal const string MIB_INFO_KEY_DESCR = "Descr";
        internal const string MIB_INFO_KEY_VENDOR = "Vendor";
    }
}
