/*
 * Defines the contract for .NET Remoting calls between processes through two MarshalByRefObject
 * classes. FMAUpdaterExecRemote carries update-form, exec-proc and session-change calls, and
 * FMAUpdaterUIRemote carries dialog, message box, tooltip, notify, balloon and ScanSnap mode
 * requests. Each remote method only forwards its arguments to a private static delegate, which the
 * receiving side fills by subscribing to the matching static EventCall_ event. Because the
 * delegate is static, every instance dispatches to the same handlers, including the one a remote
 * proxy points at. Handlers must be subscribed before the methods are called. UpdateUI and
 * UpdateUIControl are serializable data carriers, and the nested enums fix the codes both sides
 * share.
 */
using System;
using System.Collections.Generic;

namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    /// <summary>
    /// 更新UI用情報保持クラス
    /// </summary>
    [Serializable]
    public class UpdateUI
    {
        /// <summary>
        /// Serializable and not a MarshalByRefObject, so an instance passed through a remote call
        /// arrives as a copy, and changes the receiver makes are not seen by the sender. The field
        /// types must also be serializable for that copy to succeed.
        /// </summary>
        public UpdExeStat execStat;         //実行状態
        public FMAUpdateProductId prodId;   //製品名
        public string DspInf;               //メッセージ文字列
    }

    /// <summary>
    /// 更新UI制御情報保持クラス
    /// </summary>
    [Serializable]
    public class UpdateUIControl
    {
        /// <summary>
        /// Passed by value alongside the UpdateUI list in chgUpdUIInfo, so its fields travel
        /// together as one snapshot.
        /// </summary>
        public bool updReadyBalloonOnly;    //Ready状態はバルーンのみの場合True
        public UpdDlgKind curDlgKind;       //更新ダイアログ表示中種別
        /// <summary>
        /// Both masks start false, so a freshly created control object carries no mask until a
        /// sender sets one.
        /// </summary>
        public bool btnMask = false;        //更新開始ボタンマスクの場合True
        public bool abortbtnMask = false;   //中断ボタンマスクの場合True

        /// <summary>
        /// Starts as an empty string rather than null, so a receiver reading it when the sender
        /// never set it gets "" instead of null.
        /// </summary>
        public string toolTipMsgOpt = "";   //更新ダイアログ用ツールチップメッセージ
    }
}
namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    /// <summary>
    /// アップデータ処理用リモートクラス(アプリから利用)
    /// </summary>
    public class FMAUpdaterExecRemote : MarshalByRefObject
    {
        /// <summary>
        /// リモートオブジェクトの有効期間を無期限にする
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // null を返すとリモートオブジェクトの有効期間は無限に
            return null;
        }

        #region リモートコール契約
        /// <summary>
        /// 更新画面を初期化したことをアップデータへ伝える
        /// </summary>
        public delegate void CallHandler_initializedUpdForm();
        /// <summary>
        /// Static, so this handler list is shared by every instance in the process. A handler added
        /// through EventCall_initializedUpdForm is reached from whichever instance a remote caller
        /// holds.
        /// </summary>
        private static CallHandler_initializedUpdForm onInitializedUpdForm;
        /// <summary>
        /// 更新時の処理内容情報をUIへ伝える
        /// </summary>
        public delegate void CallHandler_setControlExecProc(ControlExecProc cntlExecProc);
        private static CallHandler_setControlExecProc onSetControlExecProc;
        /// <summary>
        /// 更新画面を終了を伝える
        /// </summary>
        public delegate void CallHandler_stopUpdProc();
        private static CallHandler_stopUpdProc onStopUpdProc;
        /// <summary>
        /// セッションが変更されたことを伝える
        /// </summary>
        public delegate void CallHandler_chgUserSession(FMASessionChgKind chgKind, int sessionId);
        private static CallHandler_chgUserSession onChgUserSession;
        #endregion

        #region アプリからのリモートコール対象
        /// <summary>
        /// 更新画面を初期化したことをアップデータへ伝える
        /// </summary>
        public static event CallHandler_initializedUpdForm EventCall_initializedUpdForm
        {
            // The custom accessors combine into and remove from the private static delegate.
            // Adding the same handler twice makes it run twice, and removing one that was never
            // added leaves the list unchanged.
            add { onInitializedUpdForm += value; }
            remove { onInitializedUpdForm -= value; }
        }
        /// <summary>
        /// 更新画面を初期化したことをアップデータへ伝える
        /// </summary>
        public void initializedUpdForm()
        {
            // Invokes the static delegate without a null check, so at least one handler must be
            // subscribed first. With none, the call throws NullReferenceException back to the
            // caller.
            onInitializedUpdForm();
        }

        /// <summary>
        /// 更新時の処理内容情報をUIへ伝える
        /// </summary>
        public static event CallHandler_setControlExecProc EventCall_setControlExecProc
        {
            add { onSetControlExecProc += value; }
            remove { onSetControlExecProc -= value; }
        }
        /// <summary>
        /// 更新時の処理内容情報をUIへ伝える
        /// </summary>
        public void setControlExecProc(ControlExecProc cntlExecProc)
        {
            // The argument is forwarded unchanged to each subscribed handler in subscription
            // order. An exception from one handler stops the rest and propagates to the caller.
            onSetControlExecProc(cntlExecProc);
        }

        /// <summary>
        /// 更新画面を終了を伝える
        /// </summary>
        public static event CallHandler_stopUpdProc EventCall_stopUpdProc
        {
            add { onStopUpdProc += value; }
            remove { onStopUpdProc -= value; }
        }
        /// <summary>
        /// 更新画面を終了を伝える
        /// </summary>
        public void stopUpdProc()
        {
            onStopUpdProc();
        }

        /// <summary>
        /// セッションが変更されたことを伝える
        /// </summary>
        public static event CallHandler_chgUserSession EventCall_chgUserSession
        {
            add { onChgUserSession += value; }
            remove { onChgUserSession -= value; }
        }
        /// <summary>
        /// セッションが変更されたことを伝える
        /// </summary>
        public void chgUserSession(FMASessionChgKind chgKind, int sessionId)
        {
            // Both values are passed straight through and sessionId is not range-checked here, so
            // any validation belongs to the handlers.
            onChgUserSession(chgKind, sessionId);
        }
        #endregion
    }


    /// <summary>
    /// アップデータ処理用リモートクラス(アップデータUIから利用)
    /// </summary>
    public class FMAUpdaterUIRemote : MarshalByRefObject
    {
        /// <summary>
        /// リモートオブジェクトの有効期間を無期限にする
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // null を返すとリモートオブジェクトの有効期間は無限に
            return null;
        }

        #region リモートコール契約
        /// <summary>
        /// 更新時の内容情報をUIへ伝える
        /// </summary>
        public delegate void CallHandler_chgUpdUIInfo(List<UpdateUI> updUIList, UpdateUIControl updUICntl);
        private static CallHandler_chgUpdUIInfo onChgUpdUIInfo;
        /// <summary>
        /// 更新画面情報・処理中断情報取得コールバック（同期）
        /// </summary>
        public delegate ControlExecProc CallHandler_getControlExecProc();
        /// <summary>
        /// Unlike most contracts here, this delegate returns a value, and the caller waits until
        /// the handler returns the ControlExecProc.
        /// </summary>
        private static CallHandler_getControlExecProc onGetControlExecProc;
        /// <summary>
        /// 更新時の処理内容情報をUIへ伝える
        /// </summary>
        public delegate void CallHandler_setControlExecProc(ControlExecProc cntlExecProc);
        /// <summary>
        /// Separate from FMAUpdaterExecRemote's onSetControlExecProc even though the signatures
        /// match. Each class has its own static field and event, so a handler subscribed on one
        /// class is never called through the other.
        /// </summary>
        private static CallHandler_setControlExecProc onSetControlExecProc;
        /// <summary>
        /// 更新エラー情報をUIへ伝える
        /// </summary>
        public delegate void CallHandler_showFMAException(FMAException ex);
        private static CallHandler_showFMAException onShowFMAException;
        /// <summary>
        /// 更新メッセージをUIへ伝える
        /// </summary>
        public delegate MsgBoxResult CallHandler_showMsgBox(MsgBoxKind msgKind, UpdateUI updUI);
        private static CallHandler_showMsgBox onShowMsgBox;
        /// <summary>
        /// 更新ダイアログを閉じるようUIへ依頼
        /// </summary>
        public delegate void CallHandler_endUpdDlg();
        private static CallHandler_endUpdDlg onEndUpdDlg;
        /// <summary>
        /// 更新ダイアログの表示状態変更をUIへ依頼する
        /// </summary>
        public delegate void CallHandler_showUpdDlg(UpdDlgKind dlgKind);
        private static CallHandler_showUpdDlg onShowUpdDlg;
        /// <summary>
        /// 更新対象アイコン表示をUIへ依頼する
        /// </summary>
        public delegate void CallHandler_chgIconOnUpdList();
        private static CallHandler_chgIconOnUpdList onChgIconOnUpdList;
        /// <summary>
        /// 通知領域のアイコンメッセージ変更をUIへ依頼する
        /// </summary>
        public delegate void CallHandler_chgNotifyMsg(NotifyMsg msgKind);
        private static CallHandler_chgNotifyMsg onChgNotifyMsg;
        /// <summary>
        /// 更新ダイアログのツールチップメッセージ変更をUIへ依頼する
        /// </summary>
        public delegate void CallHandler_chgToolTipText(UpdDlgKind msgKind, string msgOpt);
        private static CallHandler_chgToolTipText onChgToolTipText;
        /// <summary>
        /// タスクトレイ通知メッセージ表示をUIへ依頼する
        /// </summary>
        public delegate void CallHandler_showBalloonTip(BalloonTipMsg msgKind, BalloonTipIcon iconKind);
        private static CallHandler_showBalloonTip onShowBalloonTip;
        /// <summary>
        /// ScanSnap操作モード変更をUIへ依頼する
        /// </summary>
        public delegate FMAScanSnapModeResp CallHandler_SuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval);
        /// <summary>
        /// Retrycount and Interval are only forwarded; how they are used, and in what units, is
        /// left to the subscribed handler.
        /// </summary>
        private static CallHandler_SuspendScanSnapMode onSuspendScanSnapMode;
        #endregion

        #region アップデータUIからのリモートコール対象
        /// <summary>
        /// 更新メッセージの値
        /// </summary>
        public enum MsgBoxKind
        {
            /// <summary>
            /// Takes the implicit values 0, 1 and 2 in declaration order. If the value crosses the
            /// remoting boundary, both sides must agree on this order, and inserting a member in
            /// the middle would shift the later codes.
            /// </summary>
            ReqMsg_ScannerOff,
            ReqMsg_ScannerSCSI,
            ReqMsg_ScannerBusy,
        }
        /// <summary>
        /// 更新メッセージの応答
        /// </summary>
        public enum MsgBoxResult
        {
            /// <summary>
            /// None is 0, so it is also the default value of an unset MsgBoxResult field.
            /// </summary>
            None,
            OK,
            Cancel,
            Yes,
            No,
        }

        /// <summary>
        /// ノーティファイ表示用アイコンの値
        /// </summary>
        public enum NotifyMsg
        {
            None,
            Updating_Firmware,
            Updating_ChkScanner,
            UpdateReady_Reboot,
            Updating_Self,
            /// <summary>
            /// None through Updating_Self take 0 to 4 implicitly, so the explicit 5 equals the next
            /// implicit value. It fixes this code so that inserting a member above it would not
            /// renumber it.
            /// </summary>
            ShutdownAbort = 5,
        }
        /// <summary>
        /// タスクトレイ通知の通知種別用
        /// </summary>
        public enum BalloonTipMsg
        {
            /// <summary>
            /// The values follow declaration order: DownloadStart is 0 and Updating is 4.
            /// </summary>
            DownloadStart,  //ダウンロード開始
            UpdateReady,    //更新可能
            UpdateEnd,      //更新終了
            DownloadError,  //ダウンロードエラー発生
            Updating   //更新中
        }
        /// <summary>
        /// タスクトレイ通知のアイコン種別用
        /// </summary>
        public enum BalloonTipIcon
        {
            /// <summary>
            /// None is 0 and is therefore the default for an unset BalloonTipIcon.
            /// </summary>
            None,
            Info,
            Error
        }

        #region delegate・event publish
        /// <summary>
        /// 更新時の内容情報をUIへ伝える
        /// </summary>
        public static event CallHandler_chgUpdUIInfo EventCall_chgUpdUIInfo
        {
            // Every event in this class follows the same pattern: the accessor edits a private
            // static delegate, so a subscription is process-wide rather than per instance.
            add { onChgUpdUIInfo += value; }
            remove { onChgUpdUIInfo -= value; }
        }
        /// <summary>
        /// 更新時の内容情報をUIへ伝える
        /// </summary>
        public void chgUpdUIInfo(List<UpdateUI> updUIList, UpdateUIControl updUICntl)
        {
            // The (S) and (E) trace lines bracket the handler call at Detail level. If a handler
            // throws, the (E) line is not written, so an (S) without a matching (E) shows that the
            // handlers did not return normally.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgUpdUIInfo(S)");
            // When this is reached through a remote proxy, the list and control object are
            // deserialized copies, so a handler can keep or modify them without touching the
            // sender's objects.
            onChgUpdUIInfo(updUIList, updUICntl);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgUpdUIInfo(E)");
        }

        /// <summary>
        /// 更新画面情報・処理中断情報取得コールバック（同期）
        /// </summary>
        public static event CallHandler_getControlExecProc EventCall_getControlExecProc
        {
            add { onGetControlExecProc += value; }
            remove { onGetControlExecProc -= value; }
        }
        /// <summary>
        /// 更新画面情報・処理中断情報取得コールバック（同期）
        /// </summary>
        public ControlExecProc getControlExecProc()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "getControlExecProc(S)");
            // The delegate returns a value, so with several subscribers only the last handler's
            // result is kept and the earlier results are discarded. With no subscriber the call
            // throws before any result exists.
            ControlExecProc retControlExecProc = onGetControlExecProc();
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "getControlExecProc(E)");
            return retControlExecProc;
        }

        /// <summary>
        /// 更新時の内容情報をUIへ伝える
        /// </summary>
        public static event CallHandler_setControlExecProc EventCall_setControlExecProc
        {
            add { onSetControlExecProc += value; }
            remove { onSetControlExecProc -= value; }
        }
        /// <summary>
        /// 更新時の内容情報をUIへ伝える
        /// </summary>
        public void setControlExecProc(ControlExecProc cntlExecProc)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "setControlExecProc(S)");
            onSetControlExecProc(cntlExecProc);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "setControlExecProc(E)");
        }

        /// <summary>
        /// 更新エラー情報をUIへ伝える
        /// </summary>
        public static event CallHandler_showFMAException EventCall_showFMAException
        {
            add { onShowFMAException += value; }
            remove { onShowFMAException -= value; }
        }
        /// <summary>
        /// 更新エラー情報をUIへ伝える
        /// </summary>
        public void showFMAException(FMAException ex)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showFMAException(S)");
            // The exception is passed as an ordinary argument rather than thrown, so this call
            // completes normally unless a handler itself throws.
            onShowFMAException(ex);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showFMAException(E)");
        }

        /// <summary>
        /// 更新メッセージをUIへ伝える
        /// </summary>
        public static event CallHandler_showMsgBox EventCall_showMsgBox
        {
            add { onShowMsgBox += value; }
            remove { onShowMsgBox -= value; }
        }
        /// <summary>
        /// 更新メッセージをUIへ伝える
        /// </summary>
        public MsgBoxResult showMsgBox(MsgBoxKind msgKind, UpdateUI updUI)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showMsgBox(S)");
            // The caller receives whatever MsgBoxResult the handler returns. MsgBoxKind and
            // MsgBoxResult are nested in this class, so both sides refer to them through
            // FMAUpdaterUIRemote.
            MsgBoxResult msgRes = onShowMsgBox(msgKind, updUI);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showMsgBox(E)");
            return msgRes;
        }

        /// <summary>
        /// 更新ダイアログを閉じるようUIへ依頼
        /// </summary>
        public static event CallHandler_endUpdDlg EventCall_endUpdDlg
        {
            add { onEndUpdDlg += value; }
            remove { onEndUpdDlg -= value; }
        }
        /// <summary>
        /// 更新ダイアログを閉じるようUIへ依頼
        /// </summary>
        public void endUpdDlg()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "endUpdDlg(S)");
            onEndUpdDlg();
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "endUpdDlg(E)");
        }

        /// <summary>
        /// 更新ダイアログの表示状態変更をUIへ依頼する
        /// </summary>
        public static event CallHandler_showUpdDlg EventCall_showUpdDlg
        {
            add { onShowUpdDlg += value; }
            remove { onShowUpdDlg -= value; }
        }
        /// <summary>
        /// 更新ダイアログの表示状態変更をUIへ依頼する
        /// </summary>
        public void showUpdDlg(UpdDlgKind dlgKind)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showUpdDlg(S)");
            // dlgKind is forwarded as given. This class keeps no record of which dialog is shown;
            // tracking the current kind, as UpdateUIControl.curDlgKind does, is left to the caller
            // and handler.
            onShowUpdDlg(dlgKind);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showUpdDlg(E)");
        }

        /// <summary>
        /// 更新対象アイコン表示をUIへ依頼する
        /// </summary>
        public static event CallHandler_chgIconOnUpdList EventCall_chgIconOnUpdList
        {
            add { onChgIconOnUpdList += value; }
            remove { onChgIconOnUpdList -= value; }
        }
        /// <summary>
        /// 更新対象アイコン表示をUIへ依頼する
        /// </summary>
        public void chgIconOnUpdList()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgIconOnUpdList(S)");
            onChgIconOnUpdList();
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgIconOnUpdList(E)");
        }

        /// <summary>
        /// 通知領域アイコンのメッセージ変更をUIへ依頼する
        /// </summary>
        public static event CallHandler_chgNotifyMsg EventCall_chgNotifyMsg
        {
            add { onChgNotifyMsg += value; }
            remove { onChgNotifyMsg -= value; }
        }
        /// <summary>
        /// 通知領域アイコンのメッセージ変更をUIへ依頼する
        /// </summary>
        public void chgNotifyMsg(NotifyMsg msgKind)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgNotifyMsg(S)");
            onChgNotifyMsg(msgKind);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgNotifyMsg(E)");
        }

        /// <summary>
        /// 更新ダイアログのツールチップメッセージ変更をUIへ依頼する
        /// </summary>
        public static event CallHandler_chgToolTipText EventCall_chgToolTipText
        {
            add { onChgToolTipText += value; }
            remove { onChgToolTipText -= value; }
        }
        /// <summary>
        /// 更新ダイアログのツールチップメッセージ変更をUIへ依頼する
        /// </summary>
        public void chgToolTipText(UpdDlgKind msgKind, string msgOpt)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgToolTipText(S)");
            // msgOpt is forwarded as is, including null. Unlike UpdateUIControl.toolTipMsgOpt, it
            // has no empty-string default here.
            onChgToolTipText(msgKind, msgOpt);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgToolTipText(E)");
        }

        /// <summary>
        /// タスクトレイ通知メッセージ表示をUIへ依頼
        /// </summary>
        public static event CallHandler_showBalloonTip EventCall_showBalloonTip
        {
            add { onShowBalloonTip += value; }
            remove { onShowBalloonTip -= value; }
        }
        /// <summary>
        /// タスクトレイ通知メッセージ表示をUIへ依頼
        /// </summary>
        public void showBalloonTip(BalloonTipMsg msgKind, BalloonTipIcon iconKind)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showBalloonTip(S)");
            // Both enum values are forwarded unchecked, so an integer cast to one of these enums
            // outside its declared members would also reach the handler.
            onShowBalloonTip(msgKind, iconKind);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showBalloonTip(E)");
        }

        /// <summary>
        /// ScanSnap操作モード変更をUIへ依頼する
        /// </summary>
        public static event CallHandler_SuspendScanSnapMode EventCall_SuspendScanSnapMode
        {
            add { onSuspendScanSnapMode += value; }
            remove { onSuspendScanSnapMode -= value; }
        }
        /// <summary>
        /// ScanSnap操作モード変更をUIへ依頼する
        /// </summary>
        public FMAScanSnapModeResp SuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SuspendScanSnapMode(S)");
            // Follows the same return rule as getControlExecProc: only the last subscribed
            // handler's FMAScanSnapModeResp comes back to the caller.
            FMAScanSnapModeResp retSnapMode = onSuspendScanSnapMode(toStat, Retrycount, Interval);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SuspendScanSnapMode(E)");
            return retSnapMode;
        }
        #endregion
        #endregion
    }
}
