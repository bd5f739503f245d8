/*
 * Acts as the client side of IPC remoting to a separate updater UI process. Each UI operation
 * opens a fresh RemoteCLUpdaterUI connection, forwards one or two calls to the remote object, and
 * disposes the connection. Remoting failures are caught and logged and never rethrown, so callers
 * carry on as if the UI call did nothing, and methods that return a value fall back to a default.
 * Shared static state (updUIList, updUIControl and the saved control value) lives in this process
 * and is pushed to the UI through chgUpdUIInfo before the dialog is shown or the icons are
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    static class CallUpdaterUI
    {
        /// <summary>
        /// Update items sent to the UI in full by chgUpdUIInfo. volatile keeps reads of the
        /// reference fresh, but not the list's contents.
        /// </summary>
        static volatile internal List<UpdateUI> updUIList = new List<UpdateUI>();
        /// <summary>
        /// Dialog state mirrored to the UI. showUpdDlg, chgIconOnUpdList and chgToolTipText change
        /// it here before their remote calls.
        /// </summary>
        static volatile internal UpdateUIControl updUIControl = new UpdateUIControl();
        /// <summary>
        /// Backing value for cntlExecProc, starting at the enum's zero value.
        /// </summary>
        static volatile internal ControlExecProc saveCntlExecProc = 0;

        /// <summary>
        /// The setter always stores the value here but forwards it to the UI only when the UI mutex
        /// exists. A UI that starts later does not get the value through this property, and the
        /// getter never contacts the UI.
        /// </summary>
        internal static ControlExecProc cntlExecProc
        {
            get { return saveCntlExecProc; }
            set
            {
                saveCntlExecProc = value;
                if (CheckExistUI())
                    setControlExecProc(saveCntlExecProc);
            }
        }

        /// <summary>
        /// Asks the UI process for its control value and returns 0 if the remoting call throws.
        /// </summary>
        private static ControlExecProc getControlExecProc()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.getControlExecProc(S)");
            ControlExecProc Result = 0;
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    Result = remote.RemoteObj.getControlExecProc();
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.getControlExecProc() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.getControlExecProc(E) Ret " + Result );
            return Result;
        }

        private static void setControlExecProc(ControlExecProc cntlExecProc)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.setControlExecProc(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.setControlExecProc(cntlExecProc);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.setControlExecProc() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.setControlExecProc(E)");
        }

        /// <summary>
        /// Returns true only if the named global mutex can be opened. Any exception, such as a
        /// missing mutex or denied access, yields false and is logged at Info level. The handle is
        /// closed at once, so the answer holds only for the moment of the call.
        /// </summary>
        internal static bool CheckExistUI()
        {
            bool existFlag = false;

            try
            {
                // The Global\ prefix looks the mutex up in the global namespace, so a UI running
                // in another session is found too.
                Mutex mutex = Mutex.OpenExisting("Global\\jp.co.teldanex.fiscannerManager.Agent.UpdaterUI");
                mutex.Close();
                existFlag = true;
            }
            catch (Exception e)
            {
                // エラー発生 (Mutexが存在しない)
                string str = e.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Mutex.OpenExisting(MutexName_FMAUpdaterUI): " + str);
            }

            return existFlag;
        }

        internal static void showFMAException(FMAException excpt)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showFMAException(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.showFMAException(excpt);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.showFMAException() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showFMAException(E)");
        }

        /// <summary>
        /// Returns the user's choice from the remote message box. If the remoting call throws, it
        /// returns dfltResult instead, so the caller decides what an absent UI means. The closing
        /// trace is written only on that fallback path, because a successful call returns from
        /// inside the using block.
        /// </summary>
        internal static FMAUpdaterUIRemote.MsgBoxResult showMsgBox(FMAUpdaterUIRemote.MsgBoxKind msgKind, UpdateUI updUI, FMAUpdaterUIRemote.MsgBoxResult dfltResult)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showMsgBox(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    return remote.RemoteObj.showMsgBox(msgKind, updUI);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.showMsgBox() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showMsgBox(E) Ret " + dfltResult);
            return dfltResult;
        }

        internal static void endUpdDlg()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.endUpdDlg(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.endUpdDlg();
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.endUpdDlg() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.endUpdDlg(E)");
        }

        internal static void showUpdDlg(UpdDlgKind dlgKind, bool btnMask)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showUpdDlg(S)");
            // The dialog kind and button mask are stored before the remote calls so that
            // chgUpdUIInfo sends them along with the list.
            updUIControl.curDlgKind = dlgKind;
            updUIControl.btnMask = btnMask;
            // Setting the button mask always clears the abort-button mask, while passing false
            // leaves abortbtnMask as it was.
            if (updUIControl.btnMask==true)
                updUIControl.abortbtnMask = false;
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    // The UI must receive the current list and control state before it is told to
                    // show the dialog kind.
                    remote.RemoteObj.chgUpdUIInfo(updUIList, updUIControl);
                    remote.RemoteObj.showUpdDlg(dlgKind);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.showUpdDlg() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showUpdDlg(E)");
        }

        /// <summary>
        /// Shows the dialog with the button mask off.
        /// </summary>
        internal static void showUpdDlg(UpdDlgKind dlgKind)
        {
            showUpdDlg(dlgKind, false);
        }

        internal static void chgIconOnUpdList()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgIconOnUpdList(S)");
            try
            {
                // Applies the same mask rule as showUpdDlg, so the state sent next keeps
                // abortbtnMask false whenever btnMask is set.
                if (updUIControl.btnMask == true)
                    updUIControl.abortbtnMask = false;

                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    // Resends the whole list and control state first, so the icon refresh works on
                    // current item data.
                    remote.RemoteObj.chgUpdUIInfo(updUIList, updUIControl);
                    remote.RemoteObj.chgIconOnUpdList();
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.chgIconOnUpdList() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgIconOnUpdList(E)");
        }

        internal static void chgNotifyMsg(FMAUpdaterUIRemote.NotifyMsg msgKind)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgNotifyMsg(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.chgNotifyMsg(msgKind);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.chgNotifyMsg() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgNotifyMsg(E)");
        }

        internal static void chgToolTipText(UpdDlgKind msgKind, string optStr)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgToolTipText(S)");
            // The option text is stored here even if the remote call fails, and it also reaches
            // the UI inside updUIControl on the next chgUpdUIInfo.
            updUIControl.toolTipMsgOpt = optStr;
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.chgToolTipText(msgKind, optStr);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.chgToolTipText() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.chgToolTipText(E)");
        }

        internal static void showBalloonTip( FMAUpdaterUIRemote.BalloonTipMsg msgKind, FMAUpdaterUIRemote.BalloonTipIcon iconKind)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showBalloonTip(S)");
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    remote.RemoteObj.showBalloonTip(msgKind, iconKind);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.showBalloonTip() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.showBalloonTip(E)");
        }

        /// <summary>
        /// Passes the retry count and interval unchanged to the UI process, which performs the mode
        /// change. If remoting throws, the result stays NotReady.
        /// </summary>
        internal static FMAScanSnapModeResp SuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.SuspendScanSnapMode(S)");
            FMAScanSnapModeResp Result = FMAScanSnapModeResp.NotReady;
            try
            {
                using (RemoteCLUpdaterUI remote = new RemoteCLUpdaterUI())
                {
                    Result = remote.RemoteObj.SuspendScanSnapMode(toStat, Retrycount, Interval);
                }
            }
            catch (Exception e)
            {
                // Remootingでエラー発生
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterUI.SuspendScanSnapMode() Exception: " + e.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterUI.SuspendScanSnapMode(E) Ret " + Result);
            return Result;
        }
    }
}
