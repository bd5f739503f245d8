namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// サーバ情報チェック(FMServer.CheckServerInfo)の動作指定
    /// </summary>
    public enum FMACheckServerInfoFlag
    {
        /// <summary>
        /// バージョンチェックを行い、サーバ情報XMLファイルへ書き込む
        /// </summary>
        All = 0,
        /// <summary>
        /// バックグラウンドでのサーバ情報チェック
        /// </summary>
        BgServerInfoCheck = 1,
        /// <summary>
        /// 取得失敗時もサーバ情報XMLファイルがあれば成功とし、取得できればXMLファイルへ書き込む
        /// </summary>
        VerCheckExistXml_WriteXml = 2,
        /// <summary>
        /// バージョンチェックのみ行い、サーバ情報XMLファイルへは書き込まない
        /// </summary>
        VerCheckExistXml_NoXml = 3,
    }
}
