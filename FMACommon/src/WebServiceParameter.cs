namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Webサービスにアクセスする際に使用するチューニングパラメータの構造体です。
    /// FMAControlの初期化処理でファイルから読み込みます。
    /// </summary>
    public struct WebServiceParameter
    {
        /// <summary>
        /// リトライパラメータ
        /// </summary>
        public RetryParameter retryParameter;
        /// <summary>
        /// タイムアウト
        /// </summary>
        public int timeout;
    }
}
