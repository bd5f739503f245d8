namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// スキャナアイコン種別(インベントリの scannericontype、既定値 1 は送信しない)
    /// </summary>
    public enum FMScannerIconType
    {
        /// <summary>不明</summary>
        Unknown = 0,
        /// <summary>非対応スキャナ</summary>
        Not_Supported = -1,
    }
}
