/*
 * Turns scanner hardware errors and consumable, scanner-swap and new-scanner events into
 * notifications. SendSopError matches a four-byte error code against the send error list, and
 * SendErrAndCosumableInfo picks the channels and message from the event type and level. Both then
 * hand off to Output. Output builds one status record, queues it for the server when the agent is
 * managed, sends mail and trap when both the event and the user settings allow them, and writes
 * MIB info. New settings objects are constructed on every call, and the built TaskInfo reaches the
 * caller through the ref parameter.
 */
using System;
using System.Globalization;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// スキャナのエラー・消耗品イベントを出力するクラス
    /// 送信エラーリスト(FMASendErrorList.xml)の設定に従い、サーバ(送信キュー)・メール・トラップへ通知する
    /// </summary>
    internal class FMOutputScannerEvent
    {
        /// <summary>
        /// トレース
        /// </summary>
        private AMTrace trace;

        /// <summary>
        /// 消耗品種別(CONSUM_KIND の値順)のリソース名
        /// </summary>
        private static readonly string[] KIND_NAMES = { "", "Pad", "Pck", "Brk", "Sep", "Fed", "Ass", "InkPost", "InkPre", "InkFrnt", "InkBack" };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace">トレース</param>
        internal FMOutputScannerEvent(AMTrace trace)
        {
            this.trace = trace;
        }

        /// <summary>
        /// SOPのハードエラーを出力する
        /// </summary>
        /// <param name="sopEventData">SOPイベントデータ(16進文字列)</param>
        /// <param name="eventDateTime">発生日時</param>
        /// <param name="inv">インベントリ</param>
        /// <param name="sendedTaskInfo">【出力】出力したステータス(出力しなかった場合はnull)</param>
        internal void SendSopError(string sopEventData, DateTime eventDateTime, AMInventory inv, ref TaskInfo sendedTaskInfo)
        {
            string methodName = "FMOutputScannerEvent.SendSopError";
            trace.Info(methodName, "Start.");

            // エラーコード: ハード状態・センス・ASC・ASCQ (送信エラーリストのIDは先頭2桁"**"が任意)
            Bin2SOPObj sop = new Bin2SOPObj(sopEventData, trace);
            // Each value becomes two uppercase hex digits. For example, 0x01, 0x04, 0x40 and 0x81
            // give "01044081".
            string code = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", sop.bHwStatus, sop.bSense, sop.bASC, sop.bASCQ);
            FMASendErrorListXml errList = new FMASendErrorListXml(trace);
            // Find returns the first list entry that equals the full code or the wildcard form
            // "**" plus the last six digits. If the list holds both "01044081" and "**044081",
            // list order decides which ID wins. Find gives null when nothing matches.
            string id = errList.ErrorCode_SendIDList.Find(delegate(string s) { return s == code || s == "**" + code.Substring(2); });
            // Matched IDs that appear in the except list are dropped. On this early return
            // sendedTaskInfo is left as the caller passed it.
            if (id == null || errList.ErrorCode_ExceptIDList.Contains(id))
            {
                trace.Info(methodName, "End. Not in the send error list. code=" + code);
                return;
            }
            // This is set before the ErrorCode_* reads below, so those values are read with the
            // matched ID selected.
            errList.Target_ErrorCodeID = id;
            string logType = errList.ErrorCode_Type;
            // Without a configured detail code, the hex code itself is parsed. "01044081" becomes
            // 17055873, and Output prints it back as "01044081".
            long detailCode = errList.IsExistErrorCode_DetailCode() ? errList.ErrorCode_DetailCode : Convert.ToUInt32(code, 16);
            // Only the "Warning" type gets the temporary-error message; every other type is
            // reported as a plain scanner error.
            string message = (logType == "Warning") ? "EventMsg_ScannerTempError" : "EventMsg_ScannerError";

            sendedTaskInfo = Output(inv, inv.invBase.ScannerTypeName, inv.invBase.SerialNo, eventDateTime,
                AMErrorStatus.ErrorOccurred, logType, detailCode, message, "",
                errList.ErrorCode_SendServer, errList.ErrorCode_SendMail, errList.ErrorCode_SendTrap);
            trace.Info(methodName, "End. code=" + code);
        }

        /// <summary>
        /// 消耗品・スキャナ交換イベントを出力する
        /// </summary>
        /// <param name="scannerInfo">スキャナイベント情報</param>
        /// <param name="eventDateTime">発生日時</param>
        /// <param name="sendedTaskInfo">【出力】出力したステータス(出力しなかった場合はnull)</param>
        internal void SendErrAndCosumableInfo(ScannerEventLogInfo scannerInfo, DateTime eventDateTime, ref TaskInfo sendedTaskInfo)
        {
            string methodName = "FMOutputScannerEvent.SendErrAndCosumableInfo";
            trace.Info(methodName, string.Format("Start. eventType={0}, kind={1}, level={2}", scannerInfo.EventType, scannerInfo.PartsKind, scannerInfo.Level));

            FMASendErrorListXml errList = new FMASendErrorListXml(trace);
            // Ink detection relies on every ink kind having an enum value at or above
            // CONSM_INK_POST. The kind's integer value also indexes KIND_NAMES, so 1 gives
            // "EventMsg_ConsumKindPad", and a value outside 0–10 throws.
            bool isInk = scannerInfo.PartsKind >= CONSUM_KIND.CONSM_INK_POST;
            string partsName = "EventMsg_ConsumKind" + KIND_NAMES[(int)scannerInfo.PartsKind];
            string logType = "Information";
            string message;
            // These defaults are what the scanner-swap and new-scanner cases keep: server only,
            // "Information".
            bool toServer = true, toMail = false, toTrap = false;
            switch (scannerInfo.EventType)
            {
                // 消耗品の交換推奨(レベル 1:使用比率 2:最大推奨枚数)
                case EVENT_TYPE.EVENT_CONSMINFO:
                    // Level is a bit set, and each channel is tested against its own condition
                    // string, so the server, mail and trap channels can differ for the same level.
                    toServer = IsConditionMatch(isInk ? errList.ConsumableInfo_InklevelNotify_Server : errList.ConsumableInfo_RollerNotify_Server, scannerInfo.Level);
                    toMail = IsConditionMatch(isInk ? errList.ConsumableInfo_InklevelNotify_Mail : errList.ConsumableInfo_RollerNotify_Mail, scannerInfo.Level);
                    toTrap = IsConditionMatch(isInk ? errList.ConsumableInfo_InklevelNotify_Trap : errList.ConsumableInfo_RollerNotify_Trap, scannerInfo.Level);
                    logType = "Warning";
                    // When the DANGEROUS bit is set, the "over" message wins even if the WARNING
                    // bit is also set.
                    message = ((scannerInfo.Level & (int)AMScannerEventStatus.AMAC_EVENTSTATUS_DANGEROUS) != 0) ? "EventMsg_ScannerConsumOver" : "EventMsg_ScannerConsumNearEnd";
                    break;
                // 消耗品の交換
                case EVENT_TYPE.EVENT_CONSMSWAP:
                    // Replacement events use the boolean settings directly with no level check,
                    // and logType stays "Information".
                    toServer = isInk ? errList.ConsumableInfo_ReplaceInkNotify_Server : errList.ConsumableInfo_ReplaceRollerNotify_Server;
                    toMail = isInk ? errList.ConsumableInfo_ReplaceInkNotify_Mail : errList.ConsumableInfo_ReplaceRollerNotify_Mail;
                    toTrap = isInk ? errList.ConsumableInfo_ReplaceInkNotify_Trap : errList.ConsumableInfo_ReplaceRollerNotify_Trap;
                    message = isInk ? "EventMsg_ScannerConsumSwapPrinter" : "EventMsg_ScannerConsumSwap";
                    break;
                // スキャナの交換・新規スキャナの管理はサーバにのみ通知する
                case EVENT_TYPE.EVENT_SCNSWAP:
                    message = "EventMsg_ScannerSwapped";
                    // A null part name makes Output append no consumable suffix to the message.
                    partsName = null;
                    break;
                case EVENT_TYPE.EVENT_NEW_SCANNER:
                    message = "EventMsg_ManagedNewScanner";
                    partsName = null;
                    break;
                default:
                    // Any other event type returns without assigning sendedTaskInfo.
                    trace.Info(methodName, "End. Not an output event.");
                    return;
            }

            // Names carried by the event win, and the inventory is the fallback. Output reads
            // inv.invBase regardless, so Inventory must be non-null even when both fields are
            // filled.
            string scannerTypeName = string.IsNullOrEmpty(scannerInfo.ScannerTypeName) ? scannerInfo.Inventory.invBase.ScannerTypeName : scannerInfo.ScannerTypeName;
            string serialNo = string.IsNullOrEmpty(scannerInfo.SerialNo) ? scannerInfo.Inventory.invBase.SerialNo : scannerInfo.SerialNo;
            sendedTaskInfo = Output(scannerInfo.Inventory, scannerTypeName, serialNo, eventDateTime,
                AMErrorStatus.EventOccurred, logType, -1, message, partsName, toServer, toMail, toTrap);
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// 消耗品通知条件(NOP/NEAREND/OVER/BOTH)にレベルが該当するか
        /// </summary>
        private bool IsConditionMatch(string condition, int level)
        {
            // A null condition is treated as empty, and matching ignores case. "NOP" and any
            // unknown value fall to false. For example, "NearEnd" with the WARNING bit set in
            // level returns true.
            switch ((condition ?? "").ToUpper())
            {
                case "BOTH":
                    return true;
                case "NEAREND":
                    return (level & (int)AMScannerEventStatus.AMAC_EVENTSTATUS_WARNING) != 0;
                case "OVER":
                    return (level & (int)AMScannerEventStatus.AMAC_EVENTSTATUS_DANGEROUS) != 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// イベントをサーバ(送信キュー)・メール・トラップ・MIBへ出力する
        /// </summary>
        /// <returns>出力したステータス(どこにも出力しなかった場合はnull)</returns>
        private TaskInfo Output(AMInventory inv, string scannerTypeName, string serialNo, DateTime eventDateTime,
            AMErrorStatus errStatus, string logType, long detailCode, string messageID, string partsNameID,
            bool toServer, bool toMail, bool toTrap)
        {
            string methodName = "FMOutputScannerEvent.Output";
            FMAUserSettingXml userSetting = new FMAUserSettingXml(trace);
            // The mail and trap requests only pass if the global user switches are on, but the
            // server flag is not gated here.
            toMail = toMail && userSetting.MailNotification_MailNotifyControl;
            toTrap = toTrap && userSetting.TrapNotification_TrapNotifyControl;
            trace.Info(methodName, string.Format("Start. logType={0}, code={1}, server={2}, mail={3}, trap={4}", logType, detailCode, toServer, toMail, toTrap));

            CultureInfo culture = new CultureInfo(FMACommonLib.ConvertCultureID(FMAConvCulMode.NeutralToERGCul, userSetting.MailNotification_parentLCID));
            string message = FMACommonLib.GetResource(messageID, culture);
            if (!string.IsNullOrEmpty(partsNameID))
            {
                // For example, the result is the message followed by " (kind label: part label)",
                // all taken from the chosen culture's resources.
                message += " (" + FMACommonLib.GetResource("EventMsg_ConsumKind", culture) + ": " + FMACommonLib.GetResource(partsNameID, culture) + ")";
            }
            string level = FMACommonLib.GetResource("SendMessage_MessageLevel_" + logType, culture);
            // X8 zero-pads to eight hex digits, so 0x1A becomes "0000001A".
            string code = (detailCode == -1) ? "-" : detailCode.ToString("X8");
            // The '/' and ':' separators come from the current thread culture, not from culture.
            string dateTime = eventDateTime.ToString("yyyy/MM/dd HH:mm:ss");
            string ipAddress = (inv.invBase.IpAddress == null) ? "-" : inv.invBase.IpAddress.ToString();

            // ステータス(サーバ送信・イベント状態の更新用)
            AMScannerStatusInfo status = new AMScannerStatusInfo();
            status.UniqueID = FMACommonLib.GetUniqueID();
            status.MacAddress = inv.invBase.MacAddress;
            status.ErrStatus = errStatus;
            status.LogFile = AMLogFileNames.SystemLog;
            status.LogDateTime = eventDateTime;
            status.LogType = logType;
            status.DetailCode = detailCode;
            status.LogMessage = message;
            status.ScannerType = AMScannerType.Image;
            status.ScannerTypeName = scannerTypeName;
            status.SerialNo = serialNo;
            TaskInfo taskInfo = new TaskInfo();
            taskInfo.SendMethod = OperateTaskFile.SendMethod.NotifyScannerStatus;
            taskInfo.LogDatetime = eventDateTime;
            // The status is serialized once. The same taskInfo is returned whether or not it gets
            // written to the queue.
            taskInfo.TaskData = status.Export();

            // サーバ: 管理中かつサーバがエラー送信を受け付ける場合に送信キューへ書き込む
            FMARegistedServerInfoXml serverInfo = new FMARegistedServerInfoXml(trace);
            FMManagedStatusInfo managedStatus = new FMManagedStatusInfo(trace);
            // Queuing needs three conditions: the server requested for this event, the registered
            // server accepting errors, and the agent in managed state. If any fails, nothing is
            // queued.
            if (toServer && serverInfo.ServerInfo_SendErrorMode &&
                managedStatus.ManagedStatus == (int)FMAManagedStatus.Managed)
            {
                new OperateTaskFile(trace).WriteTask(taskInfo);
                trace.Info(methodName, "Write task success.");
            }

            // The UI sees the status flags below while mail or trap sending is in progress.
            UIEventTask uiTask = UIEventTask.GetInstance();
            // メール
            if (toMail)
            {
                try
                {
                    // The flag is reset in finally, so a failing send cannot leave it stuck at
                    // Occured.
                    uiTask.SendMailStatus = FMAgentOccured.Occured;
                    FMAEmail mail = new FMAEmail(FMAMailType.ErrorMail);
                    mail.NotifyControl = userSetting.MailNotification_MailNotifyControl;
                    mail.SmtpAddress = userSetting.MailNotification_SMTPAddress;
                    mail.SmtpPortNumber = userSetting.MailNotification_SMTPPortNumber;
                    mail.NeedSrvAuthority = userSetting.MailNotification_NeedSrvAuthority;
                    mail.AuthorityUserID = userSetting.MailNotification_AuthorityUserID;
                    mail.AuthorityPassword = userSetting.MailNotification_AuthorityPassword;
                    mail.FromMailAddress = userSetting.MailNotification_FromMailAddress;
                    mail.ToMailAddress = userSetting.MailNotification_ToMailAddress;
                    mail.CharCodePage = userSetting.MailNotification_CharCodePage;
                    mail.Culture = culture;
                    mail.EventDateTime = dateTime;
                    mail.ComputerName = FMACommonLib.GetComputerName();
                    mail.ComputerIPAddress = ipAddress;
                    mail.ScannerType = scannerTypeName;
                    mail.ScannerProductName = scannerTypeName;
                    mail.ScannerSerialNumber = serialNo;
                    mail.ErrorMessageLevel = level;
                    mail.ErrorMessageCode = code;
                    mail.ErrorMessageBody = message;
                    mail.SendMail();
                    trace.Info(methodName, "Send mail success.");
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, so the trap and MIB steps still run.
                    trace.Error(methodName, "Send mail failed.");
                    trace.Exception(methodName, e);
                }
                finally
                {
                    uiTask.SendMailStatus = FMAgentOccured.None;
                }
            }
            // トラップ
            if (toTrap)
            {
                try
                {
                    uiTask.SendTrapStatus = FMAgentOccured.Occured;
                    FMATrap trap = new FMATrap();
                    trap.NotifyControl = userSetting.TrapNotification_TrapNotifyControl;
                    trap.SNMPAddress = userSetting.TrapNotification_TrapAddress;
                    trap.SNMPCommunity = userSetting.TrapNotification_TrapCommunity;
                    trap.EventDateTime = dateTime;
                    trap.ComputerName = FMACommonLib.GetComputerName();
                    trap.ComputerIPAddress = ipAddress;
                    trap.ScannerType = scannerTypeName;
                    trap.ScannerProductName = scannerTypeName;
                    trap.ScannerSerialNumber = serialNo;
                    trap.ErrorMessageLevel = level;
                    trap.ErrorMessageCode = code;
                    trap.ErrorMessageBody = message;
                    trap.SendTrap();
                    trace.Info(methodName, "Send trap success.");
                }
                catch (Exception e)
                {
                    trace.Error(methodName, "Send trap failed.");
                    trace.Exception(methodName, e);
                }
                finally
                {
                    // This reset mirrors the mail case: the trap flag returns to None even after
                    // an exception.
                    uiTask.SendTrapStatus = FMAgentOccured.None;
                }
            }
            // SNMPエージェント拡張用のMIB情報
            if (userSetting.SNMPAgentSetting_ValidSnmpAgent)
            {
                // MIB info is written whenever the SNMP agent setting is on, even if all three
                // channels are off.
                new FMClientInfo(trace).WriteMibInfoTrapEvent(logType, eventDateTime, code, message);
            }

            trace.Info(methodName, "End.");
            // taskInfo is returned when any channel was requested, even if queuing was skipped or
            // sending failed. Otherwise the result is null, which overwrites the caller's ref
            // value.
            return (toServer || toMail || toTrap) ? taskInfo : null;
        }
    }
}
