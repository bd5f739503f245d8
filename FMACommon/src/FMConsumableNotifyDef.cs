namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 消耗品交換推奨通知の送信状態フラグ(FMConsumableFlag.xml に保存)
    /// </summary>
    public enum fmConsumableNotify
    {
        /// <summary>使用比率での送信済み</summary>
        AMAC_CONSUMABLE_RECOMMEND_RATIO = 0x01,
        /// <summary>最大推奨枚数での送信済み</summary>
        AMAC_CONSUMABLE_RECOMMEND_COUNT = 0x10,
    }

    /// <summary>
    /// 消耗品交換推奨通知のレベル
    /// </summary>
    public enum AMScannerEventStatus
    {
        /// <summary>使用比率による警告</summary>
        AMAC_EVENTSTATUS_WARNING = 1,
        /// <summary>最大推奨枚数による危険</summary>
        AMAC_EVENTSTATUS_DANGEROUS = 2,
        /// <summary>警告と危険の両方</summary>
        AMAC_EVENTSTATUS_WARNING_AND_DANGEROUS = AMAC_EVENTSTATUS_WARNING | AMAC_EVENTSTATUS_DANGEROUS,
    }

    /// <summary>
    /// 更新モジュールの対応状態(AMUpdateModuleInfo.SupportStatus)
    /// </summary>
    public enum AMScannerUpdateModuleError
    {
        /// <summary>更新可(対応状態を判定しない)</summary>
        AMAC_UPDATE_ENABLE = jp.co.teldanex.AriesManager.AriesUtil.AMModuleSupportStatus.Unknown,
        /// <summary>対応</summary>
        AMAC_UPDATE_SUPPORT = jp.co.teldanex.AriesManager.AriesUtil.AMModuleSupportStatus.Support,
        /// <summary>非対応(ドライバエラーリストに該当)</summary>
        AMAC_ERROR_ENABLE = jp.co.teldanex.AriesManager.AriesUtil.AMModuleSupportStatus.NotSupport,
    }
}
