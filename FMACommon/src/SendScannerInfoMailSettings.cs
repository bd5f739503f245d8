using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 送信先メールアドレスごとのスキャナ情報通知メール設定
    /// (FMAUser_Setting.xml の NotifyScannerInfo 要素 1 件分)
    /// </summary>
    public class SendScannerInfoMailSettings
    {
        // 送信先メールアドレス
        public string mailAddress = string.Empty;
        // スキャナ情報を送信するか
        public bool sendScannerInfo = false;
        // 通知項目
        public bool name = true;
        public bool ipAddress = true;
        public bool model = true;
        public bool serialNo = true;
        public bool macAddress = true;
        public bool osName = true;
        public bool collectedDatetime = true;
        public bool initialUse = true;
        public bool connectInterface = true;
        public bool totalThroughput = true;
        public bool consumableInfo = true;
        public bool operatingStatus = true;
        public bool errorStatus = true;
        public bool softwareVersion = true;
        // 送信契機
        public FMSendMailTriggerType triggerType = (FMSendMailTriggerType)0;
        public int dateInterval = 1;
        public string notifyStartDate = string.Empty;
        public int scanInterval = 1000;
        // 添付メッセージ
        public bool attachMessage = false;
        public string message = string.Empty;
        // 次回通知日時・前回通知時の総読取枚数
        public string nextNotifyDatetime = string.Empty;
        public int lastNotifyThroughput = -1;

        /// <summary>
        /// 全項目が等しいかを比較します。
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for null or for any other type, so Equals returns false for
            // those instead of throwing.
            SendScannerInfoMailSettings other = obj as SendScannerInfoMailSettings;
            return other != null
                && this.mailAddress == other.mailAddress && this.sendScannerInfo == other.sendScannerInfo
                && this.name == other.name && this.ipAddress == other.ipAddress && this.model == other.model
                && this.serialNo == other.serialNo && this.macAddress == other.macAddress && this.osName == other.osName
                && this.collectedDatetime == other.collectedDatetime && this.initialUse == other.initialUse
                && this.connectInterface == other.connectInterface && this.totalThroughput == other.totalThroughput
                && this.consumableInfo == other.consumableInfo && this.operatingStatus == other.operatingStatus
                && this.errorStatus == other.errorStatus && this.softwareVersion == other.softwareVersion
                && this.triggerType == other.triggerType && this.dateInterval == other.dateInterval
                && this.notifyStartDate == other.notifyStartDate && this.scanInterval == other.scanInterval
                && this.attachMessage == other.attachMessage && this.message == other.message
                && this.nextNotifyDatetime == other.nextNotifyDatetime && this.lastNotifyThroughput == other.lastNotifyThroughput;
        }

        /// <summary>
        /// Only mailAddress feeds the hash. This stays consistent with Equals because equal objects
        /// always share mailAddress, and a null address hashes like an empty one. The fields are
        /// public and mutable, so changing mailAddress after the object is placed in a hash-based
        /// collection leaves it filed under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.mailAddress ?? string.Empty).GetHashCode();
        }
    }
}
