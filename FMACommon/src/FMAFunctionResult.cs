namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 処理結果
    /// </summary>
    public enum FMAFunctionResult
    {
        /// <summary>正常終了</summary>
        NORMAL_END = 0,
        /// <summary>プログラムエラー</summary>
        PROG_ERROR = -1,
    }
}
