
using System.Xml.Serialization;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// オンライン区分
    /// </summary>
    public enum FMOnline
    {
        /// <summary>
        /// オフライン機
        /// </summary>
        Offline = 0,
        /// <summary>
        /// オンライン機
        /// </summary>
        Online = 1,
    }

    /// <summary>
    /// 情報取得種類
    /// </summary>
    public enum FMInventoryType
    {
        /// <summary>
        /// The numeric values are fixed explicitly; keep them unchanged when adding types.
        /// </summary>
        FTSCINFO = 0,
        STI = 1,
        FM_DEVICE_SNMP_INVENTORY = 2,
    }

    /// <summary>
    /// 機種区分
    /// </summary>
    public enum FMVendorType
    {
        PELVITIA = 0,
        OTHER = 1,
        /// <summary>
        /// UNKNOWN is 99 rather than 2, leaving room for more vendor values below it.
        /// </summary>
        UNKNOWN = 99,
    }
    /// <summary>
    /// 接続区分
    /// </summary>
    public enum FMScannerConnection
    {
        /// <summary>
        /// Members after UnKnown take implicit values (USB = 1, SCSI = 2, Network = 3); new members
        /// belong at the end so stored numbers keep their meaning.
        /// </summary>
        UnKnown = 0,
        USB,
        SCSI,
        Network
    }
    /// <summary>
    /// スキャナ状態
    /// </summary>
    public enum FMScannerStatus
    {
        /// <summary>
        /// UnKnown is set to -1 so that Ready can be 0; Offline and Busy follow implicitly as 1 and
        /// 2, so inserting a member before them renumbers them.
        /// </summary>
        UnKnown = -1,
        Ready = 0,
        Offline,
        Busy
    }
    /// <summary>
    /// スキャナイベント種別(MIB動作状態の更新契機)
    /// </summary>
    public enum FMScannerEventType
    {
        DiscoverdScannerLocked = 0,  // ロック中のスキャナを検出
    }

    /// <summary>
    /// 消耗部材種別
    /// </summary>
    public enum FMConsumableKind
    {
        /// <summary>
        /// プチパット
        /// </summary>
        CONSM_ROLLER_PAD = 1,
        /// <summary>
        /// プリクラッチローラ
        /// </summary>
        CONSM_ROLLER_PCK = 2,
        /// <summary>
        /// ブレーキローラ
        /// </summary>
        CONSM_ROLLER_BRK = 3,
        /// <summary>
        /// 分離パット
        /// </summary>
        CONSM_ROLLER_SEP = 4,
        /// <summary>
        /// 給送ローラ
        /// </summary>
        CONSM_ROLLER_FED = 5,
        /// <summary>
        /// アッシーローラ
        /// </summary>
        CONSM_ROLLER_ASS = 6,
        /// <summary>
        /// ポストインク
        /// </summary>
        CONSM_INK_POST = 7,
        /// <summary>
        /// プリインク
        /// </summary>
        CONSM_INK_PRE = 8,
        /// <summary>
        /// 表インク
        /// </summary>
        CONSM_INK_FRNT = 9,
        /// <summary>
        /// 裏インク
        /// </summary>
        CONSM_INK_BACK = 10
    }
    
    /// <summary>
    /// SOPアベイラブル
    /// </summary>
    internal enum FMSOPLevel
    {
        /// <summary>
        /// Available is 0, so a default-initialised level reads as available.
        /// </summary>
        Available = 0,
        NotInstalled = 1,
        NotEnough = 2
    }
}
