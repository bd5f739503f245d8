/*
 * Mail send progress states: Start 0, End 1, Failed 2.
 */
namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// 送信状態情報です。
    /// </summary>
    public enum SendMailStat
    {
        Start = 0,
        End = 1,
        Failed = 2
    }
}
