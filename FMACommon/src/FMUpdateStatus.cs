namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// [SPEC未記載]
    /// 更新ツールのダウンロードと適用ステータスの列挙型です。
    /// </summary>
    public enum FMUpdateStatus
    {
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールのダウンロード失敗
        /// </summary>
        DownloadFailed = - 2,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールの適用失敗
        /// </summary>
        UpdateFailed = - 1,
        /// <summary>
        /// [SPEC未記載]
        /// 不明
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールのダウンロード中
        /// </summary>
        Download = 1,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールのダウンロード完了
        /// </summary>
        DownloadComplete = 2,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールの適用中
        /// </summary>
        Update = 3,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツールの適用完了
        /// </summary>
        UpdateCompleted = 4,
        /// <summary>
        /// [SPEC未記載]
        /// 更新ツール適用時に、再起動が必要となった
        /// </summary>
        NeedReboot = 5
    }
}
