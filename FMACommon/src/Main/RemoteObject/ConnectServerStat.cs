/*
 * Server connection states: Start 0, End 1, Failed 2.
 */
namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// サーバ接続状態です。
    /// </summary>
    public enum ConnectServerStat
    {
        Start = 0,
        End = 1,
        Failed = 2
    }
}
