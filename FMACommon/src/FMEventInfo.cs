/*
 * Holds the state a client reads from an agent event: six status flags, an optional message-box
 * entry and an optional balloon entry, all marked Serializable. The flags live in an
 * FMAgentStatusInfo, which stores them in a Hashtable under string keys. FMEventInfo never changes
 * a held object in place. Each flag setter clones the status, changes one flag on the copy and
 * swaps the field; the message and balloon setters build fresh objects; and getters read through
 * clones. IconStatus combines three of the flags into one icon state by priority.
 */
using System.Collections;
using System.Collections.Generic;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ウィンドウメッセージで通知するのに使う情報
    /// </summary>
    [System.Serializable]
    public class FMEventInfo
    {
        // Agent動作通信時
        private FMAgentStatusInfo agentInfo;
        // メッセージ表示時
        private FMScannerMessageInfo messageInfo;
        // Balloon表示時
        private FMScannerBalloonInfo balloonInfo;

        // Clientが受け取る状態
        public FMIconStatus IconStatus
        {
            // Priority is update first, then network error, then scanner connection. With both
            // UpdateStatusOccured and ScannerConnectOccured at Occured the result is Updating, and
            // with no status object at all it is ScannerOff. The send-mail, send-trap and
            // server-connect flags never change the icon.
            get {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    if (targetInfo.UpdateStatusOccured == FMAgentOccured.Occured) { return FMIconStatus.Updating; }
                    if (targetInfo.NetWorkErrorOccured == FMAgentOccured.Occured) { return FMIconStatus.NetworkFailed; }
                    if (targetInfo.ScannerConnectOccured == FMAgentOccured.Occured) { return FMIconStatus.ScannerOn; }
                }
                return FMIconStatus.ScannerOff;
            }
        }

        /// <summary>
        /// Updateステータス
        /// </summary>
        public FMAgentOccured UpdateStatus
        {
            // Without a status object every flag reads as None, the same as a flag that was never
            // set.
            get
            {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.UpdateStatusOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                // A missing status object is created before cloning. A fresh instance has no
                // table, so its clone starts with all six flags at None.
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                // The change goes to a copy that then replaces the field. An FMEventInfo made
                // earlier by Clone shares the old object, so it keeps its old flags.
                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.UpdateStatusOccured = value;
                agentInfo = targetInfo;
            }
        }

        /// <summary>
        /// Scannerステータス
        /// </summary>
        public FMAgentOccured ScannerConnectStatus
        {
            get
            {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.ScannerConnectOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.ScannerConnectOccured = value;
                agentInfo = targetInfo;
            }
        }

        /// <summary>
        /// Networkステータス
        /// </summary>
        public FMAgentOccured NetworkErrorStatus
        {
            get
            {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.NetWorkErrorOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                // Same clone-change-replace order as the other flag setters; writing to agentInfo
                // directly would also change the flags seen by earlier clones.
                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.NetWorkErrorOccured = value;
                agentInfo = targetInfo;
            }
        }
        /// <summary>
        /// SendMailステータス
        /// </summary>
        public FMAgentOccured SendMailStatus
        {
            get
            {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.SendMailOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.SendMailOccured = value;
                agentInfo = targetInfo;
            }
        }

        /// <summary>
        /// SendTrapステータス
        /// </summary>
        public FMAgentOccured SendTrapStatus
        {
            get
            {
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.SendTrapOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.SendTrapOccured = value;
                agentInfo = targetInfo;
            }
        }

		/// <summary>
        /// サーバ接続ステータス
        /// </summary>
        public FMAgentOccured ServerConnectStatus
        {
            get
            {
                // Maps to the internal SendServerConnectOccured flag. Like the mail and trap
                // flags, it has no effect on IconStatus.
                if (agentInfo != null)
                {
                    FMAgentStatusInfo targetInfo = agentInfo.Clone();
                    return targetInfo.SendServerConnectOccured;
                }
                else { return FMAgentOccured.None; }
            }
            set
            {
                if (agentInfo == null) { agentInfo = new FMAgentStatusInfo(); }

                FMAgentStatusInfo targetInfo = agentInfo.Clone();
                targetInfo.SendServerConnectOccured = value;
                agentInfo = targetInfo;
            }
        }

        /// <summary>
        /// メッセージボックス情報を取得します。
        /// </summary>
        /// <returns>メッセージボックス情報。ない場合はnullを返す。</returns>
        public FMScannerMessageInfo GetMessageBoxInfo()
        {
            // Returns null when no entry was set or it was removed; otherwise returns the result
            // of the entry's own Clone.
            if (messageInfo == null) { return null; }
            FMScannerMessageInfo retVal = messageInfo.Clone();
            return retVal;
        }

        /// <summary>
        /// メッセージボックス情報を設定します。
        /// </summary>
        /// <param name="eventDateTime">イベント発生日時。</param>
        /// <param name="level">エラーレベル。</param>
        /// <param name="message">通知メッセージ。</param>
        public void SetMessageBoxInfo(System.DateTime eventDateTime, int level, string message)
        {
            if (messageInfo == null) { messageInfo = new FMScannerMessageInfo(); }

            // A new object is built and assigned whole, so instances that share the previous entry
            // through Clone keep it.
            FMScannerMessageInfo newInfo = new FMScannerMessageInfo();

            newInfo.EventDateTime = eventDateTime;
            newInfo.Level = level;
            newInfo.Message = message;

            messageInfo = newInfo;
        }

        /// <summary>
        /// メッセージボックス情報を破棄します。
        /// </summary>
        public void RemoveMessageBoxInfo()
        {
            // After this, GetMessageBoxInfo returns null, while copies made earlier by Clone still
            // hold the old entry.
            messageInfo = null;
        }
        /// <summary>
        /// バルーン情報を取得します。
        /// </summary>
        /// <returns>バルーン情報。ない場合はnullを返す。</returns>
        public FMScannerBalloonInfo GetBalloonInfo()
        {
            if (balloonInfo == null) { return null; }
            FMScannerBalloonInfo retVal = balloonInfo.Clone();
            return retVal;
        }

        /// <summary>
        /// バルーン情報を設定します。
        /// </summary>
        /// <param name="level">エラーレベル。</param>
        /// <param name="message">通知メッセージ。</param>
        public void SetBallonInfo(int level, string message)
        {
            if (balloonInfo == null) { balloonInfo = new FMScannerBalloonInfo(); }

            // Same replace-whole pattern as SetMessageBoxInfo, but balloons carry no event time.
            FMScannerBalloonInfo newInfo = new FMScannerBalloonInfo();

            newInfo.Level = level;
            newInfo.Message = message;

            balloonInfo = newInfo;
        }
        /// <summary>
        /// バルーン情報を破棄します。
        /// </summary>
        public void RemoveBalloonInfo()
        {
            // Clears only this instance's reference; earlier clones keep the balloon.
            balloonInfo = null;
        }

        /// <summary>
        /// インスタンスの複製を行います。
        /// </summary>
        /// <returns>複製したインスタンス</returns>
        public FMEventInfo Clone()
        {
            // Shallow copy: the new instance points at the same status, message and balloon
            // objects. This holds up because every setter in this class swaps in a new object
            // instead of changing a shared one, so later changes on either instance do not show in
            // the other.
            FMEventInfo newEventInfo = new FMEventInfo();

            newEventInfo.agentInfo = this.agentInfo;

            newEventInfo.messageInfo = this.messageInfo;
            newEventInfo.balloonInfo = this.balloonInfo;

            return newEventInfo;
        }

    }

    /// <summary>
    /// Stores six occurrence flags as boxed FMAgentOccured values in a Hashtable keyed by private
    /// constant strings, so only this class can name those keys. The flag properties are internal,
    /// so code outside the assembly reaches them through FMEventInfo.
    /// </summary>
    [System.Serializable]
    public class FMAgentStatusInfo
    {
        // < スキャナ接続ステータス >
        const string KEY_CONNECT_OCCURED = "ScannerConnectOccured=";
        // < 更新ステータス >
        const string KEY_UPDATE_OCCURED = "UpdateStatusOccured=";
        // < ネットワークエラー検出ステータス >
        const string KEY_NETWORKERROR_OCCURED = "NetworkErrorOccured=";
        // < メール送信ステータス >
        const string KEY_SENDMAIL_OCCURED = "SendMailOccured=";
        // < トラップ送信ステータス >
        const string KEY_SENDTRAP_OCCURED = "SendTrapOccured=";
        // < サーバ接続ステータス >
        const string KEY_SENDSERVER_CONNECT_OCCURED = "SendServerConnectOccured=";

        /// <summary>
        /// Stays null until the first SetValue; while it is null every flag reads as None.
        /// </summary>
        private Hashtable agentStatusList;

        internal FMAgentOccured ScannerConnectOccured
        {
            get { return this.GetValue(KEY_CONNECT_OCCURED); }
            set { this.SetValue(KEY_CONNECT_OCCURED, value); }
        }
        internal FMAgentOccured UpdateStatusOccured
        {
            get { return this.GetValue(KEY_UPDATE_OCCURED); }
            set { this.SetValue(KEY_UPDATE_OCCURED, value); }
        }
        internal FMAgentOccured NetWorkErrorOccured
        {
            get { return this.GetValue(KEY_NETWORKERROR_OCCURED); }
            set { this.SetValue(KEY_NETWORKERROR_OCCURED, value); }
        }
        internal FMAgentOccured SendMailOccured
        {
            get { return this.GetValue(KEY_SENDMAIL_OCCURED); }
            set { this.SetValue(KEY_SENDMAIL_OCCURED, value); }
        }
        internal FMAgentOccured SendTrapOccured
        {
            get { return this.GetValue(KEY_SENDTRAP_OCCURED); }
            set { this.SetValue(KEY_SENDTRAP_OCCURED, value); }
        }
        internal FMAgentOccured SendServerConnectOccured
        {
            get { return this.GetValue(KEY_SENDSERVER_CONNECT_OCCURED); }
            set { this.SetValue(KEY_SENDSERVER_CONNECT_OCCURED, value); }
        }

        /// <summary>
        /// 指定したキーに情報値を格納します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void SetValue(string key, FMAgentOccured value)
        {
            if (agentStatusList == null) { agentStatusList = new Hashtable(); }

            // Hashtable.Add throws ArgumentException on an existing key, so the old entry is
            // removed first; together the two calls overwrite the value.
            if (agentStatusList.ContainsKey(key)) { agentStatusList.Remove(key); }
            agentStatusList.Add(key, value);
        }
        /// <summary>
        /// 指定したキーの情報値を取得します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private FMAgentOccured GetValue(string key)
        {
            // A table that was never created reads as None for every key.
            if (agentStatusList == null) { return FMAgentOccured.None; }
            // The table holds boxed FMAgentOccured values, and the cast unboxes the stored one.
            FMAgentOccured val = (FMAgentOccured)agentStatusList[key];
            return val;
        }

        /// <summary>
        /// インスタンスの複製を行います。
        /// </summary>
        /// <returns>複製したインスタンス</returns>
        public FMAgentStatusInfo Clone()
        {
            // Copies each flag through its property, so the new table holds its own values and
            // always has all six keys. A source with no table yields six entries set to None.
            FMAgentStatusInfo newEventInfo = new FMAgentStatusInfo();

            newEventInfo.ScannerConnectOccured = this.ScannerConnectOccured;
            newEventInfo.UpdateStatusOccured = this.UpdateStatusOccured;
            newEventInfo.NetWorkErrorOccured = this.NetWorkErrorOccured;
            newEventInfo.SendMailOccured = this.SendMailOccured;
            newEventInfo.SendTrapOccured = this.SendTrapOccured;
            newEventInfo.SendServerConnectOccured = this.SendServerConnectOccured;

            return newEventInfo;
        }

    }
}
