namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// コマンド通信の通信結果エラーを表す列挙型です。
    /// </summary>
    public enum NetworkErrorType
    {
        /// <summary>
        /// エラーなし
        /// </summary>
        None = 0,
        /// <summary>
        /// ネットワークエラー
        /// </summary>
        NetworkError = -1,
        /// <summary>
        /// リトライ必須
        /// </summary>
        RetryMust = -2,
        /// <summary>
        /// 内部エラー
        /// </summary>
        InternalError = -3,
        /// <summary>
        /// other
        /// </summary>
        OtherRetry = -4,
    }
}
