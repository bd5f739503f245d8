/*
 * Network connectivity flag: Valid 0, Invalid 1.
 */
namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// ネットワーク接続真偽です。
    /// </summary>
    public enum NetworkStat
    {
        Valid = 0,
        Invalid = 1
    }
}
