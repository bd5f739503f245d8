namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// 未送信イベント存在情報です。
    /// </summary>
    public enum ExistUnsentEventStat
    {
        /// <summary>
        /// 存在する
        /// </summary>
        Exist = 0,
        /// <summary>
        /// 存在しない
        /// </summary>
        NotExist = 1
    }
}
