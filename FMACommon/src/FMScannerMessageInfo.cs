using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// メッセージボックスで通知する情報
    /// </summary>
    [Serializable]
    public class FMScannerMessageInfo
    {
        // イベント発生日時
        public DateTime EventDateTime;
        // エラーレベル
        public int Level;
        // 通知メッセージ
        public string Message;

        /// <summary>
        /// インスタンスの複製を行います。
        /// </summary>
        public FMScannerMessageInfo Clone()
        {
            // MemberwiseClone is shallow, but DateTime, int and string fields cannot be changed in
            // place, so the copy shares nothing mutable.
            return (FMScannerMessageInfo)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// バルーンで通知する情報
    /// </summary>
    [Serializable]
    public class FMScannerBalloonInfo
    {
        // エラーレベル
        public int Level;
        // 通知メッセージ
        public string Message;

        /// <summary>
        /// インスタンスの複製を行います。
        /// </summary>
        public FMScannerBalloonInfo Clone()
        {
            // The copy is shallow; with only an int and a string, neither object can change the
            // other's values.
            return (FMScannerBalloonInfo)this.MemberwiseClone();
        }
    }
}
