namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// 親サーバ接続状態です。
    /// </summary>
    public enum LinkServerStat
    {
        /// <summary>
        /// 連携
        /// </summary>
        Link = 0,
        /// <summary>
        /// 非連携
        /// </summary>
        NotLink = 1
    }
}
