using System.Collections.Generic;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Webサービスの通信タイプの種類を表す列挙型です。
    /// </summary>
    public enum WebServiceFunctionType
    {
        /// <summary>
        /// 通常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// エラー通信中のダイアログ表示
        /// </summary>
        Display = 1,
        /// <summary>
        /// 操作パネル「有効(ユーザアプレ停止要求)」ボタンが押された
        /// </summary>
        ServiceStop = 2,
        /// <summary>
        /// キュー送信
        /// </summary>
        Queue = 3
    }
}
