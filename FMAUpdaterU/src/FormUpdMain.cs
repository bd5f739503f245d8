/*
 * Runs the tray-resident update window that shows progress of automatic updates and passes the
 * user's choices to the updater through CallUpdaterExec. The *_Handler methods may be called off
 * the UI thread: they map enums to resource text and reach controls only through methods that
 * Invoke onto the UI thread. Decisions travel in cntlExecProc, which is written under
 * updProcLockObj and published with setControlExecProc. updUICntl.curDlgKind, set by showUpdDlg,
 * steers the timers, the close logic and both buttons. setUIList must build updStatList before
 * setUpdList or chgIconOnUpdList walk it. A separate thread waits on a named event for stop
 * requests, and endUpdDlg aborts that thread before disposing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using jp.co.teldanex.fiscannerManager.Agent.Properties;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

using jp.co.teldanex.fiscannerManager.Agent;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 自動更新UIフォーム
    /// </summary>
    public partial class FormUpdMain : Form
    {

        //*****************************************************************************
        #region 定数
        //*****************************************************************************

        internal const int balloonMsgReshowInterval = 180000; //３分

        #endregion
        //-----------------------------------------------------------------------------

        ///=============================================================================
        #region 外部関数

        /// <summary>
        /// プロセスのシャットダウン順序を設定します。
        /// </summary>
        [DllImport("Kernel32.DLL", EntryPoint = "SetProcessShutdownParameters", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetProcessShutdownParameters(uint dwLevel, uint dwFlags);

        #endregion
        //-----------------------------------------------------------------------------

        ///=============================================================================
        #region メイン

        /// <summary>
        /// FormUpdMainの新しいインスタンスを初期化します。
        /// </summary>
        public FormUpdMain()
        {
            // InitializeComponent must come first, because the controls and designer timers used
            // below (notifyIconUpdater, timerUpdater, timerBalloonMsg) are created there.
            InitializeComponent();

            //OS情報
            OperatingSystem osvi = Environment.OSVersion;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "OS-Ver=" + osvi.Version.Major +
                                   "." + osvi.Version.Minor + "." + osvi.Version.Build);

            //TaskBar表示するかどうか。Vistaより後の場合はTaskBarに表示する。
            if ( osvi.Version.Major >= 7
                || (osvi.Version.Major == 6 && osvi.Version.Minor > 0) )
            {
                // Version 6.1 qualifies, and so does any major version of 7 or more. Version 6.0
                // fails because its minor part must exceed 0. showTaskBar is later assigned to
                // Visible when the form goes to the background, so on these systems the minimized
                // window stays on the taskbar instead of being hidden.
                showTaskBar = true;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Show TaskBar");
            }

            // The same three embedded .ico resources are loaded twice: at default size for the
            // form's own Icon, and forced to 16x16 for the tray. timerUpdater_Tick indexes both
            // arrays in step with taskTrayIconIdx, so they must keep the same length and order.
            Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            //Iconを３種類読込み。
            taskTrayIcons = new Icon[3] {
                new Icon(executingAssembly.GetManifestResourceStream(
                                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_01.ico")),
                new Icon(executingAssembly.GetManifestResourceStream(
                                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_02.ico")),
                new Icon(executingAssembly.GetManifestResourceStream(
                                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_03.ico"))
            };

            //Iconを１６＊１６ピクセルサイズで、３種類読込み。
            taskTrayIcons16 = new Icon[3] {
                new Icon(executingAssembly.GetManifestResourceStream(
                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_01.ico"),16,16),
                new Icon(executingAssembly.GetManifestResourceStream(
                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_02.ico"),16,16),
                new Icon(executingAssembly.GetManifestResourceStream(
                                        "jp.co.teldanex.fiscannerManager.Agent.Updater_03.ico"),16,16)
            };

            // The first icon of each set is the resting image shown before any animation.
            // originalIcon keeps the form's starting icon.
            Icon = taskTrayIcons[0];
            originalIcon = Icon;

            notifyIconUpdater.Icon = taskTrayIcons16[0];
            // The tray tooltip shows the checking message until chgToolTipText_Handler replaces
            // it.
            notifyIconUpdater.Text = Resources.TipMsg_Cheking;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ToolTip-MSG=" + notifyIconUpdater.Text);

            timerUpdater.Enabled = false;
            // 500 ms is the animation step in timerUpdater_Tick for the tray icon, the list row
            // icon and the blinking notice. The balloon timer repeats every 180000 ms (three
            // minutes). Both timers stay off until showUpdDlg or FormUpdMain_FormClosing turns
            // them on.
            timerUpdater.Interval = 500;
            timerBalloonMsg.Enabled = false;
            timerBalloonMsg.Interval = balloonMsgReshowInterval;

            // This timer is built in code, so its Tick handler is attached by hand here. It fires
            // once, one second after a close that the user did not start, and then turns itself
            // off.
            timerShutdownMonitor = new System.Windows.Forms.Timer();
            timerShutdownMonitor.Enabled = false;
            timerShutdownMonitor.Interval = 1000;
            timerShutdownMonitor.Tick += new System.EventHandler(timerShutdownMonitor_Tick);

            return;
        }


        /// <summary>
        /// コントロールの実行処理を取得します。
        /// 本オブジェクトはスレッド間共有です。
        /// 本メソッドでスレッド間同期処理を実施しています。
        /// </summary>
        /// <returns>コントロールの実行処理</returns>
        internal ControlExecProc getControlExecProc_Handler()
        {
            ControlExecProc retValue;

            // Every write to cntlExecProc in this class happens inside this lock, together with
            // the call that publishes it to CallUpdaterExec. A reader taking the same lock
            // therefore waits until any such write and publish pair has finished.
            lock (this.updProcLockObj)
            {
                retValue = this.cntlExecProc;
            }
            return retValue;
        }


        /// <summary>
        /// コントロールの実行処理を設定します。
        /// 本オブジェクトはスレッド間共有です。
        /// 本メソッドでスレッド間同期処理を実施しています。
        /// </summary>
        /// <param name="setValue">コントロールの実行処理</param>
        internal void setControlExecProc_Handler(ControlExecProc setValue)
        {
            // Only the field is set here. Unlike the other writes in this class, this one does not
            // call CallUpdaterExec.setControlExecProc.
            lock (this.updProcLockObj)
            {
                this.cntlExecProc = setValue;
            }
            return;
        }


        /// 説明    Agentから呼ばれるメソッド
        /// 引数    exFMA   起こった例外
        /// 戻値    なし
        /// 機能    exで指定されたエラーメッセージを表示する。
        internal void showFMAException_Handler(FMAException ex)
        {
            // The error box goes through showMsgBox, which marshals to the UI thread and keeps
            // this caller blocked until the user presses OK.
            string causeMSG = ex.GetCauseString();
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Case=" + ex.Cause + ",Msg=" + causeMSG);
            showMsgBox(causeMSG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
        //-----------------------------------------------------------------------------


        ///=============================================================================
        #region IDL向けメソッド

        /// <summary>
        /// メッセージボックスを表示します。
        /// リモートオブジェクト版です。
        /// 各メッセージ種別毎のメッセージテキスト、アイコン、ボタン構成、戻り値は、本メソッド内で
        /// 決めています。
        /// </summary>
        /// <param name="msgKind">メッセージ種別</param>
        /// <param name="updUI">更新対象</param>
        /// <returns>メッセージボックスの結果</returns>
        internal FMAUpdaterUIRemote.MsgBoxResult showMsgBox_Handler(FMAUpdaterUIRemote.MsgBoxKind msgKind
                                                                  , UpdateUI updUI)
        {
            // None is returned in two cases: when msgKind is unknown, and when the pressed button
            // has no mapping below.
            FMAUpdaterUIRemote.MsgBoxResult retValue = FMAUpdaterUIRemote.MsgBoxResult.None;

            // prodName is the single argument given to each format string below.
            string prodName = FMACommonLib.GetUpdateKindName(updUI.prodId);
            string msgText  = null;
            MessageBoxButtons msgButton  = MessageBoxButtons.OK;
            MessageBoxIcon    msgIcon    = MessageBoxIcon.None;

            switch (msgKind)
            {
            case FMAUpdaterUIRemote.MsgBoxKind.ReqMsg_ScannerOff:
                msgText   = String.Format(Resources.reqMsg_ScannerOff, prodName);
                msgButton = MessageBoxButtons.RetryCancel;
                msgIcon   = MessageBoxIcon.Exclamation;
                break;

            case FMAUpdaterUIRemote.MsgBoxKind.ReqMsg_ScannerSCSI:
                msgText   = String.Format(Resources.reqMsg_ScannerSCSI, prodName);
                msgButton = MessageBoxButtons.YesNo;
                msgIcon   = MessageBoxIcon.Exclamation;
                break;

            case FMAUpdaterUIRemote.MsgBoxKind.ReqMsg_ScannerBusy:
                msgText   = String.Format(Resources.reqMsg_ScannerBusy, prodName);
                msgButton = MessageBoxButtons.RetryCancel;
                msgIcon   = MessageBoxIcon.Exclamation;
                break;

            // An unlisted kind returns None at once and shows nothing.
            default:
                //指定無しは論理ミス。
                return retValue;
            }

            // Blocks the calling thread until the user answers, because showMsgBox marshals with
            // Invoke, which waits for the UI thread.
            DialogResult diaRet = showMsgBox(msgText, msgButton, msgIcon);

            // Only OK, Cancel, Yes and No are translated. The RetryCancel boxes above can also
            // return Retry, which has no case here, so a Retry press comes back as
            // MsgBoxResult.None.
            switch (diaRet)
            {
            case DialogResult.OK:     retValue = FMAUpdaterUIRemote.MsgBoxResult.OK;     break;
            case DialogResult.Cancel: retValue = FMAUpdaterUIRemote.MsgBoxResult.Cancel; break;
            case DialogResult.Yes:    retValue = FMAUpdaterUIRemote.MsgBoxResult.Yes;    break;
            case DialogResult.No:     retValue = FMAUpdaterUIRemote.MsgBoxResult.No;     break;
            }

            return retValue;
        }


        /// <summary>
        /// 更新UI終了処理をします。
        /// リモートオブジェクト版です。
        /// </summary>
        internal void endUpdDlg_Handler()
        {
            // endUpdDlg aborts the stop-wait thread, drops the session event and disposes the
            // form, so nothing on this form may be used after this call.
            endUpdDlg();
            return;
        }


        /// <summary>
        /// 更新UIダイアログ表示を実行します。
        /// リモートオブジェクト版です。
        /// </summary>
        /// <param name="dlgKind">ダイアログ種別</param>
        internal void showUpdDlg_Handler(UpdDlgKind dlgKind)
        {
            // setUIList(false) builds or refreshes updStatList without opening the dialog itself.
            // showUpdDlg then draws the dialog for the kind held in updUICntl.curDlgKind.
            setUIList(false);
            showUpdDlg(updUICntl.curDlgKind);
            return;
        }


        /// <summary>
        /// Iconを更新実行状態に応じたものに変更します。
        /// リモートオブジェクト版です。
        /// </summary>
        internal void chgIconOnUpdList_Handler()
        {
            // With true, the very first call also opens the dialog. That runs setUpdList, so rows
            // and lvIdx values exist before chgIconOnUpdList indexes them. Later calls only
            // refresh the entries.
            this.setUIList(true);
            chgIconOnUpdList();
            return;
        }


        /// <summary>
        /// 更新状態管理リストの値を、更新対象情報に合わせて更新します。
        /// 初回だけ管理リストを新規作成し、２回目以降は要素の値を書き換えています。
        /// リモートオブジェクト版です。
        /// </summary>
        internal void setUIList(bool showDlg)
        {
            // On the first call, one UpdateStat is created per entry of updUIList, in that order.
            // The order fixed here decides row order in every later setUpdList.
            if (updStatList == null)
            {
                updStatList = new List<UpdateStat>();
                foreach (UpdateUI updUI in updUIList)
                {
                    UpdateStat updStat = new UpdateStat();
                    updStat.updUI = updUI;
                    updStatList.Add(updStat);
                }
                // Opening the dialog here runs setUpdList, which assigns the lvIdx values that
                // chgIconOnUpdList needs.
                if (showDlg) {showUpdDlg(updUICntl.curDlgKind);}
            }
            else
            {
                // Later calls match entries by prodId and swap in the newer UpdateUI object. A
                // prodId that was not present on the first call is never added. If updUIList holds
                // two entries with the same prodId, the later one wins.
                foreach (UpdateStat updStat in updStatList)
                {
                    foreach (UpdateUI updUI in updUIList)
                    {
                        if (updStat.updUI.prodId == updUI.prodId) {updStat.updUI = updUI;}
                    }
                }
            }
            return;
        }


        /// <summary>
        /// 注意メッセージを変更します。
        /// リモートオブジェクト版です。
        /// </summary>
        /// <param name="msgKind">変更するメッセージ</param>
        internal void chgNotifyMsg_Handler(FMAUpdaterUIRemote.NotifyMsg msgKind)
        {
            // timerUpdater_Tick reads notifyMsg. With null, the timer leaves labelNotifyMsg alone.
            // With an empty string, it keeps writing blank text. Any other value blinks. Kinds not
            // listed leave notifyMsg unchanged.
            switch (msgKind)
            {
            // null stops the blinking but leaves whatever text the label showed last.
            case FMAUpdaterUIRemote.NotifyMsg.ShutdownAbort:
                notifyMsg = null;
                break;
            case FMAUpdaterUIRemote.NotifyMsg.None:
                notifyMsg = "";
                break;
            case FMAUpdaterUIRemote.NotifyMsg.Updating_ChkScanner:
                notifyMsg = Resources.Notify_Updating_ChkScanner;
                break;
            case FMAUpdaterUIRemote.NotifyMsg.UpdateReady_Reboot:
                notifyMsg = Resources.Notify_UpdateReady_Reboot;
                break;
            case FMAUpdaterUIRemote.NotifyMsg.Updating_Self:
                notifyMsg = Resources.Notify_Updating_Self;
                break;
            }
            return;
        }


        /// <summary>
        /// ツールチップテキストを変更します。
        /// リモートオブジェクト版です。
        /// </summary>
        /// <param name="msgKind">変更するツールチップ</param>
        internal void chgToolTipText_Handler(UpdDlgKind msgKind,string msgOpt)
        {
            string msgText = null;
            switch (msgKind)
            {
            case UpdDlgKind.Downloading:
                msgText = Resources.TipMsg_Downloding;
                break;
            case UpdDlgKind.UpdateReady:
                msgText = Resources.TipMsg_UpdateReady;
                break;
            case UpdDlgKind.Updating:
                msgText = Resources.TipMsg_Updating;
                break;
            case UpdDlgKind.Updated:
                msgText = Resources.TipMsg_Updated;
                break;
            case UpdDlgKind.Reboot:
                msgText = Resources.TipMsg_Reboot;
                break;
            default:
                return;
            }

            // msgOpt is appended directly with no separator: a base tip "X" and msgOpt " (2/3)"
            // give "X (2/3)". Unlisted kinds such as Init return earlier and leave the tooltip as
            // it was.
            if (!String.IsNullOrEmpty(msgOpt))
            {
                msgText = msgText + msgOpt;
            }

            chgToolTipText(msgText);
            return;
        }


        /// <summary>
        /// 風船ヒントを表示します。
        /// リモートオブジェクト版です。
        /// </summary>
        /// <param name="msgKind">表示するメッセージ</param>
        /// <param name="iconKind">メッセージ種別</param>
        internal void showBalloonTip_Handler(FMAUpdaterUIRemote.BalloonTipMsg msgKind
                                           , FMAUpdaterUIRemote.BalloonTipIcon  iconKind)
        {
            string msgText = null;

            switch (msgKind)
            {
            case FMAUpdaterUIRemote.BalloonTipMsg.DownloadStart:
                msgText = Resources.BalloonMsg_DownloadStart;
                break;
            case FMAUpdaterUIRemote.BalloonTipMsg.UpdateReady:
                msgText = Resources.BalloonMsg_UpdateReady;
                break;
            case FMAUpdaterUIRemote.BalloonTipMsg.UpdateEnd:
                msgText = Resources.BalloonMsg_UpdateEnd;
                break;
            case FMAUpdaterUIRemote.BalloonTipMsg.DownloadError:
                msgText = Resources.BalloonMsg_DownloadError;
                break;
            default:
                return;
            }

            // Only None, Info and Error are mapped. Any other icon kind, like any unlisted message
            // kind above, returns without showing a balloon.
            ToolTipIcon toolTipIcon = ToolTipIcon.None;
            switch (iconKind)
            {
            case FMAUpdaterUIRemote.BalloonTipIcon.None:
                toolTipIcon = ToolTipIcon.None;
                break;
            case FMAUpdaterUIRemote.BalloonTipIcon.Info:
                toolTipIcon = ToolTipIcon.Info;
                break;
            case FMAUpdaterUIRemote.BalloonTipIcon.Error:
                toolTipIcon = ToolTipIcon.Error;
                break;
            default:
                return;
            }

            showBalloonTip(msgText, toolTipIcon);
            return;
        }


        /// <summary>
        /// 監視サービスから、スキャナのスリープ、復帰通知を受信します。
        /// リモートオブジェクト版です。
        /// </summary>
        /// <param name="toStat"  >対象スキャナのStatus</param>
        internal FMAScanSnapModeResp SuspendScanSnapMode_Handler(FMAScanSnapMode toStat,int Retrycount,int Interval)
        {

           // Passes straight through to FMACommonLib.ScanSnapModeCtrl on the calling thread,
           // touching no form state or control.
           return FMACommonLib.ScanSnapModeCtrl(toStat,Retrycount,Interval);
        }

        #endregion
        //-----------------------------------------------------------------------------


        ///=============================================================================
        #region イベント

        /// <summary>
        /// 表示前イベント
        /// </summary>
        private void FormUpdMain_Load(object sender, EventArgs e)
        {
            //初回起動時のみ、表示状態に遷移したあと最小化します。
            //RawからCreateObjectした直後に最小化すると、表示自体が変になってしまうため、
            //表示のタイミングで状態変更するようにしたためです。
            WindowState = FormWindowState.Minimized;
            // From here only the tray icon stands for the updater, until showUpdDlg or openUpdDlg
            // makes the form visible.
            Visible     = false;

            // 0x04ff is the highest shutdown level in the range Windows sets aside for
            // applications, so the system asks this process to end before applications with lower
            // levels. No flags are set, and the return value is not checked.
            SetProcessShutdownParameters(0x04ff, 0);

            // SessionEnding is a static event, so this subscription keeps the form reachable until
            // endUpdDlg removes it.
            SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);

            //更新中止依頼があるか待つ処理を実行。
            waitReqStopThread = new Thread(waitRequestStop);
            // The thread is a foreground thread because IsBackground is left false. That is why
            // endUpdDlg aborts it; otherwise it would keep the process alive.
            waitReqStopThread.Start();

            // Called last, after the session handler and the stop-wait thread are in place.
            CallUpdaterExec.initializedUpdForm();

            return;
        }


        /// <summary>
        /// TaskTrayIconクリック
        /// </summary>
        private void notifyIconUpdater_MouseClick(object sender, MouseEventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "notifyIconUpdater_MouseClick -> Clicked.");
            // A single click and a double click both call openUpdDlg, so a double click runs it
            // twice. The second call finds the window already restored and changes nothing.
            openUpdDlg();
            return;
        }


        /// <summary>
        /// TaskTrayIconダブルクリック
        /// </summary>
        private void notifyIconUpdater_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "notifyIconUpdater_MouseDoubleClick -> Clicked.");
            openUpdDlg();
            return;
        }


        /// <summary>
        /// 風船ヒントクリック
        /// </summary>
        private void notifyIconUpdater_BalloonTipClicked(object sender, EventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "notifyIconUpdater_BalloonTipClicked -> Clicked.");
            openUpdDlg();
            return;
        }


        /// <summary>
        /// UI表示(本処理から開始する処理を除く)
        /// </summary>
        private void openUpdDlg()
        {

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "openUpdDlg(S)");
            // StackFrame(1) is the caller's frame, used here only to log who called.
            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "curDlgKind=" +
                                                                updUICntl.curDlgKind);

            //初期状態,更新完了時以外は表示出来るようにする。
            if (updUICntl.curDlgKind != UpdDlgKind.Updated
                && updUICntl.curDlgKind != UpdDlgKind.Init)
            {
                // Reached only when curDlgKind is neither Init nor Updated; in those two states a
                // click leaves the window as it is. Restoring from minimized also stops the
                // three-minute reminder balloon, since the dialog is now open.
                Visible = true;
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;

                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "BalloonMsg-Timer OFF");
                    timerBalloonMsg.Enabled = false;
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "openUpdDlg(E)");
            return;
        }


        /// <summary>
        /// 表示FormClose前イベント
        /// </summary>
        private void FormUpdMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FormUpdMain_FormClosing(S): CloseReason=" +
                                                                e.CloseReason);

            // メインテナンス終了時はUIを閉じる動作を止める。
            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                // For ApplicationExitCall the handler returns without setting Cancel, so the form
                // really closes.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FormUpdMain_FormClosing(E)");
                return;
            }

            // Outside Updating, closing the window means stop. A Windows shutdown is let through
            // unchanged, and any other reason publishes Stop before the close is cancelled below.
            // During Updating, no Stop is sent and the close is always cancelled.
            if (updUICntl.curDlgKind != UpdDlgKind.Updating)
            {
                if (e.CloseReason == CloseReason.WindowsShutDown)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Shutdown Close. Close End.");
                    return;
                }

                lock (updProcLockObj)
                {
                    this.cntlExecProc = ControlExecProc.Stop;
                    CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                }
            }

            // From here on the close is always cancelled. The window is only minimized, and it
            // stays on the taskbar only when showTaskBar is true.
            e.Cancel = true;

            WindowState = FormWindowState.Minimized;
            this.Visible = showTaskBar;

            // Covers reasons such as WindowsShutDown during Updating, or a close from another
            // program. The one-shot monitor timer fires one second later and restores the window
            // with a shutdown balloon, unless the state has become Updated or Reboot.
            if (e.CloseReason != CloseReason.UserClosing &&
                e.CloseReason != CloseReason.TaskManagerClosing )
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Close Reason is " + e.CloseReason);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FormUpdMain_FormClosing() Now Updating. Show Balloon Timer ON.");
                timerShutdownMonitor.Enabled = true;
            }

            // Dismissing the ready-to-update dialog starts the three-minute reminder handled by
            // timerBalloonMsg_Tick.
            if (updUICntl.curDlgKind == UpdDlgKind.UpdateReady)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "BalloonMsg-Timer ON");
                timerBalloonMsg.Enabled = true;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FormUpdMain_FormClosing(E)");
            return;
        }


        /// <summary>
        /// システムセッションイベント
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SystemEvents_SessionEnding(S): Reason=" +
                                                                               e.Reason);
            // Logoff and system shutdown are vetoed while curDlgKind is Updating. Other reasons
            // and other states pass through untouched.
            switch (e.Reason)
            {
                case SessionEndReasons.Logoff:
                case SessionEndReasons.SystemShutdown:

                    if (updUICntl.curDlgKind == UpdDlgKind.Updating)
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Executing Updater");
                        e.Cancel = true;
                    }
                    break;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SystemEvents_SessionEnding(E)");
            return;
        }


        /// <summary>
        /// 左ボタンクリックイベント
        /// </summary>
        private void buttonLeft_Click(object sender, EventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "buttonLeft_Click -> Clicked.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Button Name = " + buttonLeft.Text);

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "UpdateDlgKind = " +
                                                                updUICntl.curDlgKind);

            // Only in UpdateReady and Reboot does the left button publish Execute. In other states
            // the click changes nothing but the buttons.
            lock (updProcLockObj)
            {
                switch (updUICntl.curDlgKind)
                {
                    case UpdDlgKind.UpdateReady:
                    case UpdDlgKind.Reboot:
                        this.cntlExecProc = ControlExecProc.Execute;
                        CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                        break;
                }
            }

            // Both buttons are disabled at once to block a second choice. showUpdDlg enables them
            // again when it draws the next dialog kind.
            buttonLeft.Enabled = false;
            buttonRight.Enabled = false;

            return;
        }


        /// <summary>
        /// 右ボタンクリックイベント
        /// </summary>
        private void buttonRight_Click(object sender, EventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "buttonRight_Click -> Clicked.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Button Name = " + buttonRight.Text);

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            // The right button's meaning (stop, no or end) depends on curDlgKind, and stopProc
            // does the matching work.
            stopProc();
        }

        #endregion
        //-----------------------------------------------------------------------------


        ///=============================================================================
        #region 内部メソッド

        /// <summary>
        /// 更新UIの停止指示時の後処理をします。
        /// </summary>
        private void stopProc()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "stopProc(S)");

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "curDlgKind=" +
                                                                updUICntl.curDlgKind);

            // The handled kinds each publish Stop under the lock, and they differ only in how list
            // icons are reset. Init and any unlisted kind publish nothing, although the buttons
            // are still disabled at the end.
            switch (updUICntl.curDlgKind)
            {
                case UpdDlgKind.Downloading:
                    lock (updProcLockObj)
                    {
                        this.cntlExecProc = ControlExecProc.Stop;
                        CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                    }
                    // Items whose state image index is 5 are set back to 0.
                    foreach (ListViewItem li in listViewUpdate.Items)
                    {
                        if (li.StateImageIndex == 5)
                        {
                            {
                                li.StateImageIndex = 0;
                            }
                        }
                    }
                    // 更新処理中のデータを削除指示
                    if (listViewItemIdx != null)
                    {
                        // The row picked by chgIconOnUpdList is also reset to image 0, whatever
                        // image it showed. listViewItemIdx itself is left set.
                        listViewUpdate.Items[(int)listViewItemIdx].StateImageIndex = 0;
                    }
                    // Called only after Stop has been published and the list reset.
                    CallUpdaterExec.stopUpdProc();
                    break;

                // Same Stop and image reset as the downloading case, but without stopUpdProc and
                // without resetting the animated row.
                case UpdDlgKind.UpdateReady:
                case UpdDlgKind.Updating:
                    lock (updProcLockObj)
                    {
                        this.cntlExecProc = ControlExecProc.Stop;
                        CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                    }
                    foreach (ListViewItem li in listViewUpdate.Items)
                    {
                        if (li.StateImageIndex == 5)
                        {
                            {
                                li.StateImageIndex = 0;
                            }
                        }
                    }
                    break;

                // Only Stop is published here, and the list is left as it is.
                case UpdDlgKind.Updated:
                case UpdDlgKind.Reboot:
                    lock (updProcLockObj)
                    {
                        this.cntlExecProc = ControlExecProc.Stop;
                        CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                    }
                    break;
            }

            buttonLeft.Enabled = false;
            buttonRight.Enabled = false;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "stopProc(E)");
            return;
        }


        /// <summary>
        /// 更新処理中止依頼待ちを行います。
        /// </summary>
        private void waitRequestStop()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "waitRequestStop(S)");

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            //ユーザ領域からでも停止依頼を受けられるようにする。

          string GlobalResetEventHandleName = "Global\\jp.co.teldanex.fiscannerManager.Agent.FMAUpdater.event";
            // The "Global\" prefix puts the event in the namespace shared by all sessions, so a
            // process in another session can open and set it by name. ManualReset keeps a signal
            // set until Reset. The Reset below clears any signal left from before, so only a new
            // Set ends the wait.
            EventWaitHandle waitStroneDialogEvent = new EventWaitHandle(false,
                                                                        EventResetMode.ManualReset,
                                                                        GlobalResetEventHandleName);

            // ハンドルを一旦初期化
            waitStroneDialogEvent.Reset();

            // WaitOne has no timeout. The thread leaves it either when the event is set, or when
            // endUpdDlg aborts it, which lands in the ThreadAbortException handler.
            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait Event to stop");

                // 停止依頼のSignalを受けるまで待つ
                waitStroneDialogEvent.WaitOne();

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Accept Event to stop");
                // stopProc changes the list and the buttons, so it runs on the UI thread.
                Invoke(new MethodInvoker(stopProc));
            }
            catch (ThreadAbortException tae)
            {
                // This is the normal ending when endUpdDlg tears the form down. It is only logged.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Abort Thread wating Event to stop" + tae.Message);
            }
            catch (Exception e)
            {
                // Any other failure, such as Invoke on a form already disposed, is logged and the
                // thread ends.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Error in Thread wating Event to stop" + e.Message);
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "waitRequestStop(E)");
            return;
        }


        /// <summary>
        /// 更新進捗表示用タイマーからのキック
        /// </summary>
        private void timerUpdater_Tick(object sender, EventArgs e)
        {
            //更新中のみ、Iconをアニメーションとして表示させる。
            if (updUICntl.curDlgKind == UpdDlgKind.Updating)
            {
                // Cycles the three icons at the 500 ms tick (index 0, 1, 2, 0, and so on),
                // applying the same index to the tray and the form. showUpdDlg resets the index to
                // 0.
                notifyIconUpdater.Icon = taskTrayIcons16[taskTrayIconIdx];
                Icon = taskTrayIcons[taskTrayIconIdx];
                taskTrayIconIdx++;
                if (taskTrayIconIdx >= taskTrayIcons.Length) { taskTrayIconIdx = 0; }
            }

            //ListViewのIconをアニメーションとして順次切り替える。
            //アニメーションは基準記号＋1,2という感じでImageList上並べられている。
            if (listViewItemIdx != null)
            {
                // listViewItemIdx is the row chosen by chgIconOnUpdList. showUpdDlg clears it to
                // null, so no row animates until chgIconOnUpdList picks one in the rebuilt list.
                int  idx       = (int)listViewItemIdx;
                int  baseIdx   = -1;

                // The base image is the UpdExeStat value cast to int, the same index
                // chgIconOnUpdList wrote for that row.
                switch (updUICntl.curDlgKind)
                {
                case UpdDlgKind.Downloading: baseIdx = (int)UpdExeStat.Downloading; break;
                case UpdDlgKind.Updating:    baseIdx = (int)UpdExeStat.Executing;    break;
                }

                int wkViewIdx = listViewUpdate.Items[idx].StateImageIndex;
                wkViewIdx++;
                // The image alternates between base and base+1: base becomes base+1, and base+1
                // steps past the limit and wraps back to base. Outside Downloading and Updating,
                // baseIdx stays -1, so the row alternates between -1 and 0.
                if (wkViewIdx > baseIdx + 1) {wkViewIdx = baseIdx;}
                listViewUpdate.Items[idx].StateImageIndex = wkViewIdx;
            }

            // Blink cycle at the 500 ms tick: a count of 0 blanks the label and reloads 2, then
            // two ticks show the text. The sequence runs blank, text, text, blank, so the message
            // shows for 1 s and hides for 0.5 s.
            if (notifyMsg != null)
            {
                //後から更新する注意メッセージを表示。
                if (notifyMsgChgCnt > 0)
                {
                    labelNotifyMsg.Text = notifyMsg;
                    notifyMsgChgCnt--;
                }
                else
                {
                    labelNotifyMsg.Text = "";
                    notifyMsgChgCnt = 2;
                }
            }

            return;
        }


        /// <summary>
        /// 風船ヒント再表示用タイマーからのキック
        /// </summary>
        private void timerBalloonMsg_Tick(object sender, EventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "timerBalloonMsg_Tick(S)");

            // Runs every three minutes while enabled, and does nothing unless the dialog is
            // UpdateReady and minimized. The timer is not stopped here, so the reminder repeats
            // until openUpdDlg disables it.
            if (updUICntl.curDlgKind == UpdDlgKind.UpdateReady && WindowState == FormWindowState.Minimized)
            {
                showBalloonTip(Resources.BalloonMsg_UpdateReady, ToolTipIcon.Info);

                //ダウンロード完了通知の場合風船ヒントのみ再表示する。
                //再度Openされる可能性あるため、再通知のTimerOnはしない。
                if (updUICntl.updReadyBalloonOnly == false)
                {
                    // Unless the balloon-only flag is set, the reminder also restores the dialog
                    // to normal size.
                    Visible = true;
                    WindowState = FormWindowState.Normal;
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "timerBalloonMsg_Tick(E)");
            return;
        }


        /// <summary>
        /// シャットダウン画面表示状態監視用のタイマーからのキック
        /// </summary>
        private void timerShutdownMonitor_Tick(object sender, EventArgs e)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "timerShutdownMonitor_Tick(S)");

            // After a close the user did not start, the window and a shutdown balloon come back,
            // unless the update has already reached Updated or Reboot.
            if (updUICntl.curDlgKind != UpdDlgKind.Updated
                && updUICntl.curDlgKind != UpdDlgKind.Reboot)
            {
                ShowUpdatingBalloon();
                Visible = true;

                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
            }

            // Disabled after every tick, so it fires once for each close that enabled it.
            timerShutdownMonitor.Enabled = false;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "timerShutdownMonitor_Tick(E)");
            return;
        }


        /// <summary>
        /// 更新中にシャットダウンされたことを通知するバルーンメッセージを表示。
        /// </summary>
        private void ShowUpdatingBalloon()
        {
            showBalloonTip(Resources.Notify_Updating_Shutdown, ToolTipIcon.Info);
            return;
        }


        /// <summary>
        /// 更新ダイアログ終了処理を行います。
        /// 以下の処理を行います。
        /// １．ウィンドウ非表示
        /// </summary>
        private void endUpdDlg()
        {
            // Callers on other threads are redirected to the UI thread and stay blocked until
            // teardown finishes there.
            if (this.InvokeRequired)
            {
                Invoke(new endUpdDlgDelegate(this.endUpdDlg));
                return;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "endUpdDlg(S)");

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            // Aborting ends the WaitOne in waitRequestStop, whose ThreadAbortException handler
            // logs it. This is done before Dispose so the thread cannot reach its Invoke on a
            // disposed form.
            this.waitReqStopThread.Abort();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method. Without this removal, the static event would keep the disposed form alive
            // and keep calling its handler.
            SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);

            // Destroys the window and its controls, so no later call may reach methods on this
            // form that touch controls.
            Dispose();

            return;
        }


        /// <summary>
        /// UIのメッセージボックス表示を実行します。
        /// </summary>
        /// <param name="msgText">メッセージ文字列</param>
        /// <param name="msgButton">メッセージボタンの種類</param>
        /// <param name="msgIcon">メッセージアイコンの種類</param>
        /// <returns>メッせージボックスの結果</returns>
        private DialogResult showMsgBox(string msgText
                                      , MessageBoxButtons msgButton
                                      , MessageBoxIcon msgIcon)
        {
            // Off the UI thread, the call re-enters itself through Invoke, which waits and returns
            // the boxed DialogResult. The cast unboxes it.
            if (this.InvokeRequired)
            {
                return (DialogResult)this.Invoke(new showMsgBoxDelegate1(showMsgBox),
                                        new object[] { msgText
                                                     , msgButton
                                                     , msgIcon });
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showMsgBox-1()");

            // The owner is this form and the caption is the form's Text, tying the box to the
            // updater window.
            DialogResult diaRet = AMUtil.ShowLocalizedMessageBox(this
                                            , msgText
                                            , this.Text
                                            , msgButton
                                            , msgIcon);

            return diaRet;
        }


        /// <summary>
        /// UIのメッセージボックス表示を実行します。
        /// </summary>
        /// <param name="msgText">メッセージ文字列</param>
        /// <param name="msgButton">メッセージボタンの種類</param>
        /// <param name="msgIcon">メッセージアイコンの種類</param>
        /// <returns>メッセージボックスの結果</returns>
        private DialogResult showMsgBox(string msgText
                                      , string msgCaption
                                      , MessageBoxButtons msgButton
                                      , MessageBoxIcon msgIcon
                                      , MessageBoxDefaultButton dfltButton)
        {
            if (this.InvokeRequired)
            {
                // Same marshalling as the three-argument overload, with the caption and default
                // button passed through unchanged.
                return (DialogResult)this.Invoke(new showMsgBoxDelegate2(showMsgBox),
                                        new object[] { msgText
                                                     , msgCaption
                                                     , msgButton
                                                     , msgIcon
                                                     , dfltButton });
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showMsgBox-2()");

            // The caller supplies the caption here, unlike the other overload, which always uses
            // the form's Text.
            DialogResult diaRet = AMUtil.ShowLocalizedMessageBox(this
                                            , msgText
                                            , msgCaption
                                            , msgButton
                                            , msgIcon
                                            , dfltButton);

            return diaRet;
        }


        /// <summary>
        /// 更新ダイアログを表示を/を更新します。
        /// </summary>
        private void showUpdDlg(UpdDlgKind dlgKind)
        {
            if (this.InvokeRequired)
            {
                // When reached from another thread, Unknown is published first, so the updater
                // side sees no decision while the UI thread rebuilds the dialog. The final value
                // is published near the end of the UI-thread pass.
                lock (updProcLockObj)
                {
                    this.cntlExecProc = ControlExecProc.Unknown;
                    CallUpdaterExec.setControlExecProc(this.cntlExecProc);
                }

                // Invoke blocks until the UI thread has finished this whole method.
                Invoke(new showUpdDlgDelegate(showUpdDlg), new object[] { dlgKind });
                return;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showUpdDlg(S)");

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            // The list is rebuilt before the kind-specific text below. setUpdList skips its own
            // Invoke here because this code already runs on the UI thread.
            setUpdList(dlgKind);

            // Value published at the end: Execute stays for Downloading, Updating and any unlisted
            // kind. UpdateReady, Updated and Reboot change it to Unknown until a button publishes
            // a choice.
            ControlExecProc wkCntlExecProc = ControlExecProc.Execute;

            // UI初期化
            buttonLeft.Enabled = true;
            buttonRight.Enabled = true;
            timerUpdater.Enabled = false;
            // Clearing listViewItemIdx stops row animation until chgIconOnUpdList picks a row in
            // the rebuilt list.
            listViewItemIdx = null;
            labelNotifyMsg.Text = "";

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "dlgKind=" + dlgKind);

            // 更新状況によってフォームのTextとlabel変更
            switch (dlgKind)
            {
                case UpdDlgKind.Downloading:
                    labelSubject.Text = Resources.Subject_Downloading;
                    labelNotifyMsg.Text = Resources.Notify_Downloading;
                    labelExplain.Text = Resources.Explain_Downloading;
                    buttonRight.Text = Resources.button_Downloading_Stop;
                    buttonLeft.Visible = false;
                    break;

                case UpdDlgKind.UpdateReady:
                    labelSubject.Text = Resources.Subject_UpdateReady;
                    labelNotifyMsg.Text = Resources.Notify_UpdateReady;
                    labelExplain.Text = Resources.Explain_UpdateReady;
                    buttonRight.Text = Resources.button_UpdateReady_No;
                    buttonLeft.Visible = true;
                    buttonLeft.Text = Resources.button_UpdateReady_Yes;
                    wkCntlExecProc = ControlExecProc.Unknown;
                    break;

                case UpdDlgKind.Updating:
                    labelSubject.Text = Resources.Subject_Updating;
                    labelNotifyMsg.Text = Resources.Notify_Updating;
                    labelExplain.Text = Resources.Explain_Updating;
                    buttonRight.Text = Resources.button_Updating_Stop;
                    buttonLeft.Visible = false;
                    break;

                case UpdDlgKind.Updated:
                    labelSubject.Text = Resources.Subject_Updated;
                    labelNotifyMsg.Text = Resources.Notify_Updated;
                    labelExplain.Text = Resources.Explain_Updated;
                    buttonRight.Text = Resources.button_Updated_End;
                    buttonLeft.Visible = false;
                    // Updated and Reboot remove the minimize box, and nothing in this class sets
                    // it back to true.
                    MinimizeBox = false;
                    wkCntlExecProc = ControlExecProc.Unknown;
                    break;

                case UpdDlgKind.Reboot:
                    labelSubject.Text = Resources.Subject_Reboot;
                    labelNotifyMsg.Text = Resources.Notify_Reboot;
                    labelExplain.Text = Resources.Explain_Reboot;
                    buttonRight.Text = Resources.button_Reboot_No;
                    buttonLeft.Visible = true;
                    buttonLeft.Text = Resources.button_Reboot_Yes;
                    MinimizeBox = false;
                    wkCntlExecProc = ControlExecProc.Unknown;
                    break;
            }

            // curDlgKind is stored only after the list and labels are set. From this point the
            // timers, the close logic and the buttons act on the new kind.
            updUICntl.curDlgKind = dlgKind;

            // btnMask overrides everything: both buttons and the window's control box are
            // disabled. Otherwise abortbtnMask disables only the right button.
            if (updUICntl.btnMask)
            {
                // ボタンをブロック
                buttonLeft.Enabled = false;
                buttonRight.Enabled = false;
                ControlBox = false;
            }
            else
            {
                buttonLeft.Enabled = true;
                buttonRight.Enabled = true;
                ControlBox = true;

                if (updUICntl.abortbtnMask)
                {
                    buttonRight.Enabled = false;
                }
            }

            // Published after curDlgKind is stored, under the same lock that readers of
            // cntlExecProc use.
            lock (updProcLockObj)
            {
                this.cntlExecProc = wkCntlExecProc;
                CallUpdaterExec.setControlExecProc(this.cntlExecProc);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallUpdaterExec.setControlExecProc() end");


            // The dialog stays in the background only when startKind is not MtnFwUpd and either
            // the kind is Downloading, or it is UpdateReady with the balloon-only flag set and the
            // form already minimized. Every other case brings the dialog up.
            if (startKind != FMAUpdaterProc.UpdaterStartKind.MtnFwUpd
                && (dlgKind == UpdDlgKind.Downloading 
                    || (dlgKind == UpdDlgKind.UpdateReady && updUICntl.updReadyBalloonOnly && WindowState == FormWindowState.Minimized)))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Show TaskBar: Visible=" + showTaskBar);

                // Visible follows showTaskBar: on 6.1 and later the minimized window stays on the
                // taskbar, and on older systems only the tray icon remains. For UpdateReady, the
                // three-minute reminder starts.
                this.Visible = showTaskBar;
                if (updUICntl.curDlgKind == UpdDlgKind.UpdateReady
                    && (this.Visible == false || WindowState == FormWindowState.Minimized))
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "BalloonMsg-Timer ON");
                    timerBalloonMsg.Enabled = true;
                }
            }
            else
            {
               FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Show Dialog");

                this.Visible = true;
                if (WindowState == FormWindowState.Minimized)
                {
                    // Any exception from restoring is logged and not rethrown, so focus and the
                    // timer setup below still run.
                    try
                    {
                        WindowState = FormWindowState.Normal;
                    }
                    catch (Exception exc)
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "set FormWindowState.Normal: " + exc.Message);
                    }
                }

                // Focus goes to the left button for the two kinds where it is visible.
                if (dlgKind == UpdDlgKind.UpdateReady || dlgKind == UpdDlgKind.Reboot)
                {
                    buttonLeft.Focus();
                }
            }

            // Only the three in-progress kinds run the 500 ms animation timer. Updated, Reboot and
            // other kinds keep it off, since it was disabled near the start of this method.
            switch (dlgKind)
            {
                case UpdDlgKind.Downloading:
                case UpdDlgKind.UpdateReady:
                case UpdDlgKind.Updating:
                    // Updateタイマー有効
                    timerUpdater.Enabled = true;
                    // Restarting at 0 makes the first tick show the first icon of each set.
                    taskTrayIconIdx = 0;
                    break;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "showUpdDlg(E)");
            return;
        }


        /// <summary>
        /// TaskTrayIconのツールチップテキストを変更します。
        /// </summary>
        /// <param name="msgText">テキストに含めるメッセージ文字列</param>
        private void chgToolTipText(string msgText)
        {
            // Marshals to the UI thread and waits, because notifyIconUpdater belongs to the form's
            // thread.
            if (this.InvokeRequired)
            {
                Invoke(new chgToolTipTextDelegate(this.chgToolTipText),
                                              new object[] { msgText });
                return;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Set ToolTip: Msg=" + msgText);
            notifyIconUpdater.Text = msgText;

            return;
        }


        /// <summary>
        /// 風船ヒントを表示を開始します。
        /// </summary>
        /// <param name="msgText">メッセージ文字列</param>
        /// <param name="iconKind">メッセージアイコンの種類</param>
        private void showBalloonTip(string msgText, ToolTipIcon iconKind)
        {
            if (this.InvokeRequired)
            {
                Invoke(new showBalloonTipDelegate(showBalloonTip), new object[] { msgText, iconKind });
                return;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Show Balloon: Msg=" + msgText);
            try
            {
                notifyIconUpdater.BalloonTipTitle = this.Text;
                notifyIconUpdater.BalloonTipText = msgText;
                notifyIconUpdater.BalloonTipIcon = iconKind;
                // 10000 ms is the requested display time. Exceptions from setting up or showing
                // the balloon are logged and swallowed, so they do not reach the caller.
                notifyIconUpdater.ShowBalloonTip(10000);
            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Error in show balloon: " + e.Message);
            }

            return;
        }


        /// <summary>
        /// UIに、タイトル以下に表示するためのリストの内容を変更を実行します。
        /// リストを全削除し、作りなおします。
        /// </summary>
        private void setUpdList(UpdDlgKind dlgKind)
        {
           // Off the UI thread, this runs again through Invoke and waits. It reads updStatList, so
           // setUIList must have built that list first.
           if (this.InvokeRequired)
            {
                Invoke(new setUpdListDelegate(setUpdList), new object[] { dlgKind });
                return;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "setUpdList(S): dlgKind=" + dlgKind);

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            // リストの更新
            listViewUpdate.Items.Clear();
            // liInx counts only rows actually added, so lvIdx matches the position in
            // listViewUpdate.Items even when entries are skipped. For example, statuses NoStart,
            // below NoStart, NoStart give lvIdx 0, -1, 1.
            Int32 liInx = 0;

            foreach (UpdateStat updStat in this.updStatList)
            {
                // Entries below NoStart get no row, and lvIdx -1 marks them as absent.
                if (updStat.updUI.execStat < UpdExeStat.NoStart)
                {
                    updStat.lvIdx = -1;
                    continue;
                }

                string   prodName ;
                string[] lvString ;

                prodName = FMACommonLib.GetUpdateKindName(updStat.updUI.prodId);
                // The row has one column when DspInf is empty. Otherwise a second column shows
                // DspInf, converted by ConvertToLTRString for the current UI culture.
                if (String.IsNullOrEmpty(updStat.updUI.DspInf))
                {
                    lvString = new string[] { prodName };
                }
                else
                {
                    lvString = new string[] { prodName, FMACommonLib.ConvertToLTRString(updStat.updUI.DspInf, Thread.CurrentThread.CurrentUICulture) };
                }

                ListViewItem listViewItem = new ListViewItem(lvString);

                listViewUpdate.Items.Add(listViewItem);
                // Each new row is scrolled into view as it is added, so the last row ends up
                // visible.
                listViewUpdate.EnsureVisible((int)liInx);

                // 作り直したリストの順番を保持
                updStat.lvIdx = liInx;

                liInx++;
            }

            // Width -2 is the ListView auto-size value that fits the header text, and for the last
            // column it fills the remaining width. During Downloading the second column gets width
            // 0, which hides DspInf.
            listViewUpdate.Columns[0].Width = -2;

            if (dlgKind == UpdDlgKind.Downloading)
            {
                listViewUpdate.Columns[1].Width = 0;
            }
            else
            {
                listViewUpdate.Columns[1].Width = -2;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "setUpdList(E)");
            return;
        }


        /// <summary>
        /// Updated/Stop/Failed(メッセージなし)発生時に実行状態アイコンを変更を実行します。
        /// 実行中の更新対象がリスト上で見えるようにスクロールし、
        /// タイマーによるアニメーション対象として保持します。
        /// </summary>
        private void chgIconOnUpdList()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgIconOnUpdList(S)");

            StackFrame sf = new StackFrame(1);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Call From = " + sf.GetMethod().Name);

            // The trace lines above are written on whichever thread calls. The list work below
            // runs only on the UI thread, through Invoke.
            if (this.InvokeRequired)
            {
                Invoke(new chgIconOnUpdListDelegate(this.chgIconOnUpdList));
                return;
            }

            // Clears any notice text. timerUpdater_Tick may write notifyMsg again on its next
            // tick.
            labelNotifyMsg.Text = "";

            foreach (UpdateStat updStat in updStatList)
            {
                if (updStat.updUI.execStat >= UpdExeStat.NoStart)
                {
                    // Each listed entry's state image is its UpdExeStat value cast to int, so the
                    // ImageList order must follow the enum order. lvIdx comes from the latest
                    // setUpdList.
                    listViewUpdate.Items[updStat.lvIdx].StateImageIndex = (int)updStat.updUI.execStat;

                    if (updStat.updUI.execStat == UpdExeStat.Downloading
                        ||  updStat.updUI.execStat == UpdExeStat.Executing)
                    {
                        listViewUpdate.EnsureVisible((int)updStat.lvIdx);
                        // If several entries are Downloading or Executing, the last one in
                        // updStatList becomes the animated row. If none is, listViewItemIdx keeps
                        // its previous value.
                        listViewItemIdx = updStat.lvIdx;
                    }
                }
            }

            // The right button is re-enabled only when both btnMask and abortbtnMask are off. The
            // left button is not touched here.
            if (!updUICntl.btnMask)
            {
                if (updUICntl.abortbtnMask)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Disable Abort Button.");
                    buttonRight.Enabled = false;
                }
                else
                {
                    buttonRight.Enabled = true;
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "chgIconOnUpdList(E)");
            return;
        }

        #endregion
        //-----------------------------------------------------------------------------


        ///=============================================================================
        #region メンバ変数

        //-----------------------------------------------------------------------------
        // timerShutdownMonitor : シャットダウン画面表示状態監視用タイマー
        //-----------------------------------------------------------------------------
        private System.Windows.Forms.Timer timerShutdownMonitor;

        //-----------------------------------------------------------------------------
        // listViewItemIdx  : 実行中の更新対象のindex番号。
        //　　　　　　　　　　指定されていない場合は、もともと実行中のものが存在しないか、
        //　　　　　　　　　　不具合が発生して、正しい状態を把握できていない場合。
        //-----------------------------------------------------------------------------
        internal Int32? listViewItemIdx = null;

        //-----------------------------------------------------------------------------
        // listViewIconIdx  : リストビューアイコンIndex。
        //-----------------------------------------------------------------------------
        internal Int32 listViewIconIdx;

        //-----------------------------------------------------------------------------
        // waitReqStopThread  : 停止依頼待ち用Thread
        //-----------------------------------------------------------------------------
        internal Thread waitReqStopThread;

        //-----------------------------------------------------------------------------
        // originalIcon  : ツールチップアイコン無しアイコン領域。
        //-----------------------------------------------------------------------------
        internal Icon  originalIcon;

        //-----------------------------------------------------------------------------
        // taskTrayIcons  : ツールチップアイコン保持配列。
        //-----------------------------------------------------------------------------
        internal Icon[] taskTrayIcons;

        //-----------------------------------------------------------------------------
        // taskTrayIcons16  : ツールチップアイコン(16x16サイズ)保持配列。
        //-----------------------------------------------------------------------------
        internal Icon[] taskTrayIcons16;

        //-----------------------------------------------------------------------------
        // taskTrayIconIdx  : ツールチップアイコン配列Index管理用。
        //                   アイコンの表示タイミングを最初にするのに使う。
        //-----------------------------------------------------------------------------
        internal Int32  taskTrayIconIdx;

        //-----------------------------------------------------------------------------
        // showTaskBar  : タスクバーに表示するかどうか。
        //-----------------------------------------------------------------------------
        internal Boolean showTaskBar = false;

        //-----------------------------------------------------------------------------
        // updUIList  : 更新対象情報を保持しているリスト。
        //-----------------------------------------------------------------------------
        internal List<UpdateUI> updUIList = new List<UpdateUI>();


        //-----------------------------------------------------------------------------
        // updUICntl  : 更新UI制御情報。
        //-----------------------------------------------------------------------------
        internal UpdateUIControl updUICntl = new UpdateUIControl();


        //-----------------------------------------------------------------------------
        // showUI     : 更新情報UI表示状態を表す。
        //-----------------------------------------------------------------------------
        internal bool showUI= true;


        //-----------------------------------------------------------------------------
        // cntlExecProc    : コントロールの実行処理
        //-----------------------------------------------------------------------------
        internal volatile ControlExecProc cntlExecProc = ControlExecProc.Execute;

        //-----------------------------------------------------------------------------
        // startKind          : PC起動契機種別
        //-----------------------------------------------------------------------------
        internal static FMAUpdaterProc.UpdaterStartKind startKind = FMAUpdaterProc.UpdaterStartKind.Unknown;

        //-----------------------------------------------------------------------------
        // updProcLockObj    : スレッド間共有メンバアクセス時のロックオブジェクト
        //-----------------------------------------------------------------------------
        internal Object updProcLockObj = new Object();
        
        //-----------------------------------------------------------------------------
        // notifyMsg     : 後から更新する注意メッセージ(notifyMsgChgCntは点滅表示用カウンタ)
        //-----------------------------------------------------------------------------
        internal String notifyMsg;
        /// <summary>
        /// Ticks left to show notifyMsg before the next blank tick. Because it starts at 0, the
        /// first tick after notifyMsg is set blanks the label and reloads 2.
        /// </summary>
        internal Int32  notifyMsgChgCnt;

        /// <summary>
        /// 更新対象の状態管理テーブル
        /// </summary>
        internal List<UpdateStat> updStatList;
        /// <summary>
        /// Pairs one UpdateUI with its list row. lvIdx is -1 when setUpdList gave the entry no row,
        /// and otherwise its position in listViewUpdate.Items.
        /// </summary>
        internal class UpdateStat
        {
            /// <summary>更新対象情報</summary>
            public UpdateUI updUI;

            /// <summary>更新対象のリストビュー配列の位置Index</summary>
            internal Int32 lvIdx;
        }


        #endregion
        //-----------------------------------------------------------------------------


        //=============================================================================
        #region 外部スレッドから操作する用のデリゲートを定義

        // アイコン表示更新用
        private delegate void chgIconOnUpdListDelegate();

        // ツールチップテキスト変更用
        private delegate void chgToolTipTextDelegate(string msgText);

        // 更新ダイアログ終了処理用
        private delegate void endUpdDlgDelegate();

        // リスト変更用
        private delegate void setUpdListDelegate(UpdDlgKind dlgKind);

        // 風船ヒント表示用
        private delegate void showBalloonTipDelegate(string msgText
                                                   , ToolTipIcon iconKind);

        // メッセージボックス表示用（引数3つ）
        private delegate DialogResult showMsgBoxDelegate1(string msgText
                                                        , MessageBoxButtons msgButton
                                                        , MessageBoxIcon msgIcon);

        // メッセージボックス表示用（引数5つ）
        private delegate DialogResult showMsgBoxDelegate2(string msgText
                                                        , string msgCaption
                                                        , MessageBoxButtons msgButton
                                                        , MessageBoxIcon msgIcon
                                                        , MessageBoxDefaultButton dfltButton);

        // 更新ダイアログ表示用
        private delegate void showUpdDlgDelegate(UpdDlgKind dlgKind);

        #endregion
        //-----------------------------------------------------------------------------
    }
}
