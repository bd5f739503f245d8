/*
 * Holds shared definitions for the agent. FMFTSCScannerInfo is a plain record of one scanner's
 * product, model, SOP, icon and vendor details. FMClientInfoDef gathers the constants and enums
 * used across the agent: the consumable flag encoding, driver status bits, FTSC status codes,
 * mutex names with their wait time, output file names and fixed keyword strings.
 * FMInventorySTI.CheckOffBusy turns those status codes into a scanner status. No state is kept
 * beyond the field values of each FMFTSCScannerInfo instance.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Ftscinfo情報クラス
    /// </summary>
    internal class FMFTSCScannerInfo
    {
        /// <summary>
        /// 製品名、不明は空白文字
        /// </summary>

        public string productName = string.Empty;

        /// <summary>
        /// XMLに記載されるモデル名
        /// </summary>
        public string xmlModelName = string.Empty;

        /// <summary>
        /// スキャナのSOPバージョン情報
        /// </summary>
        public string sopVer = string.Empty;

        /// <summary>
        /// SOPレベル
        /// </summary>
        public FMSOPLevel sopLevel = FMSOPLevel.NotInstalled;

        /// <summary>
        /// アイコン種別
        /// </summary>
        public string iconType = "1";

        /// <summary>
        /// ベンダ種別
        /// </summary>
        public FMVendorType vendorType;

        /// <summary>
        /// ベンダ名
        /// </summary>
        public string vendorName = string.Empty;

        /// <summary>
        /// InventoryType
        /// </summary>
        public FMInventoryType invType;

        /// <summary>
        /// Agent対応機種かどうか
        /// </summary>
        public bool isAgentSupported;

        /// <summary>
        /// toString
        /// </summary>
        /// <returns>メンバの表示文字列</returns>
        public override string ToString()
        {
            // Builds a single-line summary by appending one formatted key=value segment per field.
            // Enum fields print through their ToString, and the bool prints as True or False.
            string s = String.Format("ProductName={0}", productName);
            s += String.Format(", XmlModelName={0}", xmlModelName);
            s += String.Format(", SopLevel={0}", sopLevel);
            s += String.Format(", IconType={0}", iconType);
            s += String.Format(", vendorType={0}", vendorType);
            s += String.Format(", vendorName={0}", vendorName);
            s += String.Format(", InvType={0}", invType);
            s += String.Format(", IsAgentSupported={0}", isAgentSupported);
            return s;
        }
    }


    /// <summary>
    /// Has only constants and nested enums, so its members are reached through the type name, as
    /// FMInventorySTI does with STI_VENDOR_NAME and FMFTSCStatus.
    /// </summary>
    internal class FMClientInfoDef
    {
        /// <summary>
        /// ベンダ名
        /// </summary>
        public const string STI_VENDOR_NAME = "pelvitia";
        /// <summary>
        /// 取り出せなかった場合のモデルの接尾文字
        /// j,d,i,e,a
        /// </summary>
        public const string DEF_MODEL_SUFFIX = "j,d,i,e,a";

        /// <summary>
        /// ベンダ名(CGAモデル)
        /// </summary>
        public const string STI_CGAMODEL_VENDOR_NAME = "RENSARIX";

        // 消耗品取得処理内部で使用する
        public const int CONSM_ROLLER_TOP = 1;
        /// <summary>
        /// Roller values run from 1 through 6 and ink values from 7 through 10, so the two ranges
        /// sit next to each other without overlapping.
        /// </summary>
        public const int CONSM_ROLLER_END = 6;
        public const int CONSM_INK_TOP = 7;
        public const int CONSM_INK_END = 10;

        /// <summary>
        /// OSアーキテクチャ
        /// </summary>
        public enum FMOSArchitecture
        {
            bit32,
            bit64
        }
        /// <summary>
        /// Members 0 to 3 follow the same post, pre, front, back order as the printCartridge array
        /// in FMInternalInventory, whose default is four -1 entries.
        /// </summary>
        public enum FMPrintCatrigde
        {
            PrtPost = 0,
            PrtPre = 1,
            PrtFront = 2,
            PrtBack = 3
        }
        // キーワード
        public const string KEYWORD_NOP = "NOP";
        public const string KEYWORD_NEAR = "NEAREND";
        public const string KEYWORD_OVER = "OVER";
        public const string KEYWORD_BOTH = "BOTH";
        // 各ビットON
        public const int CONSM_NOP = 0;
        public const int CONSM_NEAR = 1;
        public const int CONSM_OVER = 2;
        public const int CONSM_BOTH = CONSM_NEAR | CONSM_OVER; // 3
        // 下位4ビットは残量情報のビット
        public const int CONSM_NEAR_DONE = CONSM_NEAR << 4; // 16
        /// <summary>
        /// Shifting by 4 moves a remaining-amount value into the upper bits, so one int can carry
        /// both a current state and a _DONE flag. For example CONSM_NEAR | CONSM_OVER_DONE is 1 |
        /// 32 = 33, and 33 &amp; 0xF gives back 1.
        /// </summary>
        public const int CONSM_OVER_DONE = CONSM_OVER << 4; // 32
        public const int CONSM_BOTH_DONE = CONSM_BOTH << 4; // 48

        /// <summary>
        /// ドライバのステータスチェック用ビット
        /// </summary>
        public enum FMFTSCCheckDriver : uint
        {
            /// <summary>
            /// Each member is a distinct single bit, so several can be OR'd into one uint mask and
            /// tested with &amp;. For example, BIT_TWAIN | BIT_ISIS is 0x6.
            /// </summary>
            BIT_SOP = 0x00000001,
            BIT_TWAIN = 0x00000002,
            BIT_ISIS = 0x00000004,
            BIT_HVRS = 0x00000008,
            BIT_SVRS = 0x00000010,
            BIT_PSTWAIN = 0x00000020,
            BIT_PSISIS = 0x00000040
        }

        /// <summary>
        /// FTSC.INI格納情報用Enum
        /// <list type="">
        ///   <item><description>-4はドライバ無し</description></item>
        ///   <item><description>-3は未使用</description></item>
        ///   <item><description>-2は要求中</description></item>
        ///   <item><description>-1はエラー</description></item>
        ///   <item><description>0はオンライン</description></item>
        ///   <item><description>1はオフラインまたはビジー</description></item>
        /// </list>
        /// </summary>
        public enum FMFTSCStatus
        {
            /// <summary>
            /// FMInventorySTI.CheckOffBusy returns Ready for ONLINE and Offline for ERROR without
            /// touching the device. For every other value, including the default DRV_NOT_AVAILABLE,
            /// it probes the STI device list.
            /// </summary>
            DRV_NOT_AVAILABLE = -4,
            NOT_USE = -3,
            REQUEST = -2,
            ERROR = -1,
            ONLINE = 0,
            OFForBUSY = 1
        }

        /// <summary>
        /// ロックモード
        /// </summary>
        public enum FMLockMode
        {
            Normal = 0,
            Escape = 1
        }

        internal const string FTSCINFO_OUTPUTSUBDIR = "fiscannerManager";

        internal const string FTSCINFO_OUTPUTFILE = "fiAgent_Ftscinfo";

        /// <summary>
        /// メインウィンドウのキャプション
        /// </summary>
        public const string FMMAIN_WNDCAPTION = "jp.co.teldanex.fiscannerManager.Agent";

        public const string KEYWORD_NOTFOUND = "NOT FOUND";
        public const string KEYWORD_NOTAVAIL = "NOT AVAILABLE";
        public const string KEYWORD_UNKNOWN = "UNKNOWN";

        // サーバ送信用文字列
        public const string TOSVR_NOTSUPPORT = "NotSupport";
        public const string TOSVR_UNKNOWN = "UnKnown";

        /// <summary>
        /// スキャナアクセス中を示すミューテックス名
        /// </summary>
        internal const string SCANNER_USING_MUTEX = "Global\\jp.co.teldanex.fiscannerManager.Agent.ScannerAccessingMutex";

        /// <summary>
        /// インベントリ取得用ミューテックス名
        /// </summary>
        internal const string MUTEX_GET_INVENTORY = "Global\\GetInventory";

        /// <summary>
        /// ミューテックス待ち時間(ミリ秒)
        /// </summary>
        internal const int MUTEX_WAIT_TIME = 100000;

        /// <summary>
        /// 日時書式
        /// </summary>
        internal const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

        // 接続インタフェース
        public const string CONNECTION_SCSI = "SCSI";
        public const string CONNECTION_NETWORK = "Network";
    }
}
