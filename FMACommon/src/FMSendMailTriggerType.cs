namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// SendMail実行実行タイミングの種類を表す列挙型です。
    /// </summary>
    public enum FMSendMailTriggerType
    {
        /// <summary>
        /// 指定日時に送信します。
        /// </summary>
        DateTrigger = 0,
        /// <summary>
        /// スキャンの都度送信します。
        /// </summary>
        ScanTrigger = 1,
    }
}
