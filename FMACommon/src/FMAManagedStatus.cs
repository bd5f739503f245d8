namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 管理中ステータス(FMManagedStatus.xml の ManagedStatus 値)
    /// </summary>
    public enum FMAManagedStatus
    {
        /// <summary>
        /// SC保守中(サーバ非連携)
        /// </summary>
        Unmanaged = FMManagedStatusInfo.MANAGED_STATUS_OFF,
        /// <summary>
        /// SC運用開始(サーバ連携)
        /// </summary>
        Managed = FMManagedStatusInfo.MANAGED_STATUS_ON,
    }
}
