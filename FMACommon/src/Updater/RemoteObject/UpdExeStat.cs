namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    /// <summary>
    /// ソフトウェア更新ツール更新状態です。
    /// </summary>
    public enum UpdExeStat
    {
        /// <summary>
        /// 値なし
        /// </summary>
        None = -1,
        /// <summary>
        /// 未報告
        /// </summary>
        NoReport = -2,
        /// <summary>
        /// 未実行
        /// </summary>
        NoStart = 0,
        /// <summary>
        /// ダウンロード中
        /// </summary>
        Downloading = 1,
        /// <summary>
        /// 更新適用中
        /// </summary>
        Executing = 3,
        /// <summary>
        /// シリアル化待ち
        /// </summary>
        ExecWaiting = 5,
        /// <summary>
        /// 実行スキップ(既に製品バージョン以上)
        /// </summary>
        ExecSkip = 6,
        /// <summary>
        /// 更新完了
        /// </summary>
        EndNormal = 7,
        /// <summary>
        /// 更新失敗
        /// </summary>
        EndError = 8,
    }
}
