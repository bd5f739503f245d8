namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// トレースの削除基準を表す列挙型です。
    /// </summary>
    public enum FMTraceType
    {
        /// <summary>
        /// ファイルサイズを指定して、指定したサイズを超えた場合に古いファイルを削除します。
        /// </summary>
        Size = 1,
        /// <summary>
        /// ファイルの寿命を指定して、指定した日数を経過した古いファイルを削除します。
        /// </summary>
        Days = 2,
    }
}
