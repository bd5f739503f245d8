namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// ScannerMainとの相互ＤＬＬロード疎通状態です。
    /// </summary>
    public enum ConnectScannerStat
    {
        /// <summary>
        /// 接続
        /// </summary>
        Connect = 0,
        /// <summary>
        /// 切断
        /// </summary>
        UnConnect = 1,
        /// <summary>
        /// 異常
        /// </summary>
        Abnormal = 2,
        AbnormalAboutEvent = 3,
    }
}
