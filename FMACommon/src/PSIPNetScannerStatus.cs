namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ScannerMainから取得した現在のスキャナステータスです。
    /// プロパティでは値のみ返却しているので、
    /// ToStringにて値に対応する文字列を返却する。
    /// </summary>
    public enum PSIPNetScannerStatus
    {
        /// <summary>
        /// 電源オフ
        /// </summary>
        PowerOff = 16,
        /// <summary>
        /// 電源オン
        /// </summary>
        PowerOn = 17,
        /// <summary>
        /// [SPEC未記載]
        /// エラー状態
        /// </summary>
        Error = 1
    }
}
