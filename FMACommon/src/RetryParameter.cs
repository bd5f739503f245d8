namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Webサービスにアクセスする際に使用するチューニングパラメータの構造体です。
    /// FMAControlの初期化処理でファイルから読み込みます。
    /// </summary>
    public struct RetryParameter
    {
        /// <summary>
        /// リトライ回数
        /// </summary>
        public int count;
        /// <summary>
        /// リトライ間隔
        /// </summary>
        public int interval;
        /// <summary>
        /// リトライ間隔ゆらぎ
        /// </summary>
        public int intervalRange;
    }
}
