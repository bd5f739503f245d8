/*
 * Trap send progress states, numbered like SendMailStat: Start, End, Failed.
 */
namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// 送信状態情報です。
    /// </summary>
    public enum SendTrapStat
    {
        Start = 0,
        End = 1,
        Failed = 2
    }
}
