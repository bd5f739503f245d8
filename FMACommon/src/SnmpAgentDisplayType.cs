namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// [SPEC未記載]
    /// SNMPエージェントコンポーネント表示タイプの列挙型です。
    /// </summary>
    public enum SnmpAgentDisplayType
    {
        /// <summary>
        /// [SPEC未記載]
        /// 非表示
        /// </summary>
        UnVisible = 0,
        /// <summary>
        /// [SPEC未記載]
        /// 表示
        /// </summary>
        Visible = 1,
    }
}
