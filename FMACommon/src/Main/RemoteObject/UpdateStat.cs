/*
 * Whether the software update tool is running: Start 0, End 1.
 */
namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// ソフトウェア更新ツール起動中真偽です。
    /// </summary>
    public enum UpdateStat
    {
        Start = 0,
        End = 1
    }
}
