namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    /// <summary>
    /// ソフトウェア更新ツール更新制御状態です
    /// </summary>
    public enum ControlExecProc
    {
        /// <summary>
        /// Members after Unknown are numbered implicitly, 1 through 4. Inserting a member shifts
        /// every later value sent between processes.
        /// </summary>
        Unknown = 0,// 設定無し
        Execute,    // 実行
        Stop,       // 中断
        EndWait,    // 次試行待ち(NG終了。再実行待ち)
        Ended       // 完了(OK終了。再実行不要)
    }
}
