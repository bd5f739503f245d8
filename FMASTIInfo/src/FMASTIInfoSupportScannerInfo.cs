/*
 * Holds a scanner's support data as plain mutable fields: its vendor type, pre-support info and
 * three name strings.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    //------------------------------------------------------------------------------
    // クラス名 ： FMASTIInfoSupportScannerInfo
    // 機能概要 ： スキャナがサポートしているかの情報を持つクラスです
    // 備考説明 ： ＳＴＩ情報ファイルにあるスキャナ名ではない
    //------------------------------------------------------------------------------
    internal class FMASTIInfoSupportScannerInfo
    {
        // サポートタイプ(ベンダー種別)(OtherProductsなら問答無用でエージェントが検索済み)
        internal VendorType VendorType;
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        internal FMASTIInfoPreSupportInfo SupportInfo;
        /// <summary>
        /// These three strings start empty, so they read as empty rather than null until set.
        /// </summary>
        internal string ScannerMachineName = string.Empty;
        internal string VendorName = string.Empty;
        internal string DeviceName = string.Empty;
    }
}
