namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ソフトウェア更新ツールの通信結果エラーを表す列挙型です。
    /// </summary>
    public enum UpdateErrorType
    {
        /// <summary>
        /// エラーなし
        /// </summary>
        None = 0,
        /// <summary>
        /// リモートオブジェクトのエラー
        /// </summary>
        UpdateError = -1,
        /// <summary>
        /// リトライ必須
        /// </summary>
        UpdateRetryMust = -2,
        /// <summary>
        /// 内部エラー
        /// </summary>
        UpdateInternalError = -3,

    }
}
