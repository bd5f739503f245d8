namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    /// <summary>
    /// ソフトウェア更新ツール更新ダイアログ表示種別です。
    /// </summary>
    public enum UpdDlgKind
    {
        /// <summary>
        /// ソフトウェア更新ツール更新ダイアログなし
        /// </summary>
        Init = 0,
        /// <summary>
        /// ソフトウェア更新ツール通信中
        /// </summary>
        Downloading = 1,
        /// <summary>
        /// ソフトウェア更新ツール通信完了
        /// </summary>
        UpdateReady = 2,
        /// <summary>
        /// ソフトウェア更新ツール適用中
        /// </summary>
        Updating = 3,
        /// <summary>
        /// ソフトウェア更新ツール適用完了
        /// </summary>
        Updated = 4,
        /// <summary>
        /// 再起動待ち
        /// </summary>
        Reboot = 5,
    }
}
