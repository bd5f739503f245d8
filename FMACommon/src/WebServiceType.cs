namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Webサービスの種類を表す列挙型です。
    /// </summary>
    public enum WebServiceType
    {
        /// <summary>
        /// Webサービスサーバの情報取得
        /// </summary>
        GetServerInfo = 0,
        /// <summary>
        /// イベント通知(メール送信・Trap送信)
        /// </summary>
        NotifyScannerStatus = 1,
        /// <summary>
        /// Webサービスエージェント情報送信
        /// </summary>
        Inventory = 2,
        /// <summary>
        /// 分割タスク処理実行
        /// </summary>
        FindAllTask = 3,
        /// <summary>
        /// 実行ファイル処理結果送信
        /// </summary>
        NotifyResult = 4,
        /// <summary>
        /// コマンド(ファイル取得と実行)処理
        /// </summary>
        Download = 5,
        /// <summary>
        /// 採取情報送信
        /// </summary>
        CollectInfo = 6
    }
}
