/*
 * Runs the updater UI process. It reads the start mode and IPC id from the command line, refuses
 * to start when another instance already holds a global mutex, builds the main form, and publishes
 * an IPC server that the updater side calls into. Incoming remote calls arrive as static events on
 * FMAUpdaterUIRemote. The handlers here marshal each call onto the form's UI thread with
 * Control.Invoke and return any result to the caller. The form must exist before the server
 * channel is created, and the channel is unregistered only after Application.Run returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;
using System.Collections;
using System.Security.Principal;
using System.Security.AccessControl;
using jp.co.teldanex.fiscannerManager.Agent.Properties;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    internal static class UpdaerProgram
    {
        /// <summary>
        /// Kept in a static field so the mutex created in ChkStart stays referenced for the whole
        /// life of the process.
        /// </summary>
        private static Mutex ExecMutex;
        /// <summary>
        /// Set once the server channel is registered and cleared after the message loop ends; the
        /// events are static, so the handlers below are not tied to this instance.
        /// </summary>
        internal static FMAUpdaterUIRemote uiRemote;
        /// <summary>
        /// Filled by the argument after -i; when it stays null, createRemoteObjSV falls back to the
        /// IPCConnection_IpcID setting.
        /// </summary>
        private static string remoteIdStr = null;
        static FormUpdMain formUpdMain;
        /// <summary>
        /// Stays null if createRemoteObjSV fails before constructing the channel, which is why Main
        /// checks it before unregistering.
        /// </summary>
        static IpcServerChannel svChannel = null;

        [STAThread]
        static void Main(string[] args)
        {
            FMATrace.TraceLogChage(FMATrace.TraceLogPrefix.UpdtrU);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Main(S)");

            //WinFormの国際化構造が理解できていないため、スレッドカルチャにより、UIカルチャを上書き
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            //リソースクラスのカルチャもスレッドカルチャに統一
            jp.co.teldanex.fiscannerManager.Agent.Properties.Resources.Culture = System.Threading.Thread.CurrentThread.CurrentCulture;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ArgNum=" + args.Length);
            // "-a" and "-m" choose the automatic or manual start kind, and "-i" makes the next
            // argument the remote id. Any other argument throws before the duplicate check, so no
            // mutex or form is created. For example, "-a -i 3" gives Auto and id "3". The value
            // after -i is never matched against the switch, so "-i -a" takes "-a" as the id, and a
            // trailing "-i" leaves the id null.
            bool remoteIdFlg = false;
            foreach (string arg in args)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Arg=" + arg);
                if (remoteIdFlg) {
                    remoteIdStr = arg;
                    remoteIdFlg = false;
                } else
                switch (arg)
                {
                    case "-a":
                        FormUpdMain.startKind = FMAUpdaterProc.UpdaterStartKind.Auto;
                        break;
                    case "-m":
                        FormUpdMain.startKind = FMAUpdaterProc.UpdaterStartKind.Manual;
                        break;
                    case "-i":
                        remoteIdFlg = true;
                        break;
                    default:
                        throw new FMAException(FMAExceptionType.Critical,
                                         FMAExceptionCause.Internal,
                                         "invalid argument of FMAUpater");
                }
            }

            //2重起動防止
            if (!ChkStart())
            {
                // Returning here ends the process without creating the form or the IPC server.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Duplicate Start");
                return;
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Created before the server channel so that formUpdMain is set by the time any remote
            // call reaches the handlers below.
            formUpdMain = new FormUpdMain();

            //リモートオブジェクトSV作成
            try
            {
                createRemoteObjSV();
            }
            catch (Exception ex)
            {
                // Only logged; the form still runs, but without a working server channel.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "createRemoteObjSV() Error: " + ex.Message);
            }

            // Blocks until the main form closes; remote calls handled meanwhile run their form
            // code on this thread through Invoke.
            Application.Run(formUpdMain);

            //走行中からの終了に備えて、IPC通信終了は最後に行う
            uiRemote = null;
            // The null check covers the case where channel construction never succeeded.
            if (svChannel != null)
            {
                ChannelServices.UnregisterChannel(svChannel);
                svChannel = null;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Main(E)");
            return;
        }

        //内容			: 2重起動チェック
        static bool ChkStart()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ChkStart(S)");
            //多重起動チェック
            bool result;
            try {
                // With initiallyOwned true, result is true only when this call created the mutex.
                // The Global\ prefix makes the name visible across sessions, so a copy running in
                // another session also counts as a duplicate.
                ExecMutex = new Mutex(true, "Global\\jp.co.teldanex.fiscannerManager.Agent.UpdaterUI", out result);
            } catch (Exception ex) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Mutex() Error: " + ex.Message);
                // Any failure to create or open the mutex is treated the same as a duplicate
                // start.
                result = false;
            }
            if (!result) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Already Exec");
                return false;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ChkStart(E)");
            return true;
        }

        //内容			: IPCサービスオブジェクトSV作成
        static void createRemoteObjSV()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "createRemoteObjSV(S)");
            
            FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
            int ipcTimeoutVal = agentSettingXml.IPCConnection_IpcTimeout;	//IPC接続PCの応答時間(ms)
            if (remoteIdStr == null) remoteIdStr = agentSettingXml.IPCConnection_IpcID;			//IPC接続の認識ID(Updater-UI)
            
            // SingleCall mode creates a new FMAUpdaterUIRemote for each incoming call, so its
            // instance fields do not carry over between calls.
            RemotingConfiguration.RegisterWellKnownServiceType(
                                    typeof(FMAUpdaterUIRemote),
                                    "FMAUpdaterUIRemote",
                                    WellKnownObjectMode.SingleCall);

			//Updater-UIオブジェクト生成
            IDictionary properties = new Hashtable();
            //通信用名称の登録
            properties["portName"] = String.Format("jp.co.teldanex.fiscannerManager.Agent.UpdaterUI_{0}", remoteIdStr);
            // With id "3" the port name is jp.co.teldanex.fiscannerManager.Agent.UpdaterUI_3, and
            // a client must use the same id to reach it.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "SvChannel-portName=" + properties["portName"]);

            //ポートを２重起動させない：ダメならUPDでExit
            bool exclusiveAddressUse = FMACommonLib.SetExclusiveAddressUse(ref properties);
            // SetExclusiveAddressUse gets the properties by reference and may change them; its
            // result is only logged, and channel creation goes ahead either way.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, String.Format("exclusiveAddressUse={0}", exclusiveAddressUse));

            // 実行ユーザーのセキュリティ識別子を用意
            SecurityIdentifier identifier = WindowsIdentity.GetCurrent().User;
            // DACL を用意
            DiscretionaryAcl dacl = new DiscretionaryAcl(false, false, 1);
            // DACL にアクセス許可エントリを追加
            dacl.AddAccess(AccessControlType.Allow,
                            identifier,
                            -1,
                            InheritanceFlags.None,
                            PropagationFlags.None);
            // The access mask -1 sets every access bit, so the current user and LocalSystem both
            // get full rights and the ACL names no other account. The descriptor built from it is
            // passed to the server channel below.
            dacl.AddAccess(AccessControlType.Allow,
                            new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                            -1,
                            InheritanceFlags.None,
                            PropagationFlags.None);
            // 上で用意した DACL を使ってセキュリティ記述子を作成
            CommonSecurityDescriptor securityDescriptor =
                                                new CommonSecurityDescriptor(false,
                                                                             false,
                                                                             ControlFlags.OwnerDefaulted |
                                                                                   ControlFlags.GroupDefaulted |
                                                                                   ControlFlags.DiscretionaryAclPresent,
                                                                             null,
                                                                             null,
                                                                             null,
                                                                             dacl);

            // timeout is the total wait budget in ms. Each failed attempt sleeps 500 ms and
            // subtracts 500, and the last failure is rethrown once the budget reaches zero. With
            // 2000 the channel is tried four times over about two seconds; with zero or less it is
            // tried once.
            int timeout = ipcTimeoutVal;
            do
            {
                try
                {
                    svChannel
                        = new IpcServerChannel(properties, null, securityDescriptor);
                }
                catch
                {
                    Thread.Sleep(500);
                    timeout -= 500;
                    if (timeout > 0)
                    { continue; }
                    else
                    { throw; }
                }
                break;
            } while (timeout > 0);

            ChannelServices.RegisterChannel(svChannel, true);

            //Updater-UISV 生成
            uiRemote = new FMAUpdaterUIRemote();
            ///イベント接続
            FMAUpdaterUIRemote.EventCall_chgUpdUIInfo += new FMAUpdaterUIRemote.CallHandler_chgUpdUIInfo(chgUpdUIInfo_Handler);
            // The subscriptions come last, so an exception earlier in this method leaves none of
            // these handlers attached.
            FMAUpdaterUIRemote.EventCall_getControlExecProc += new FMAUpdaterUIRemote.CallHandler_getControlExecProc(getControlExecProc_Handler);
            FMAUpdaterUIRemote.EventCall_setControlExecProc += new FMAUpdaterUIRemote.CallHandler_setControlExecProc(setControlExecProc_Handler);
            FMAUpdaterUIRemote.EventCall_showFMAException += new FMAUpdaterUIRemote.CallHandler_showFMAException(showFMAException_Handler);
            FMAUpdaterUIRemote.EventCall_showMsgBox += new FMAUpdaterUIRemote.CallHandler_showMsgBox(showMsgBox_Handler);
            FMAUpdaterUIRemote.EventCall_endUpdDlg += new FMAUpdaterUIRemote.CallHandler_endUpdDlg(endUpdDlg_Handler);
            FMAUpdaterUIRemote.EventCall_showUpdDlg += new FMAUpdaterUIRemote.CallHandler_showUpdDlg(showUpdDlg_Handler);
            FMAUpdaterUIRemote.EventCall_chgIconOnUpdList += new FMAUpdaterUIRemote.CallHandler_chgIconOnUpdList(chgIconOnUpdList_Handler);
            FMAUpdaterUIRemote.EventCall_chgNotifyMsg += new FMAUpdaterUIRemote.CallHandler_chgNotifyMsg(chgNotifyMsg_Handler);
            FMAUpdaterUIRemote.EventCall_chgToolTipText += new FMAUpdaterUIRemote.CallHandler_chgToolTipText(chgToolTipText_Handler);
            FMAUpdaterUIRemote.EventCall_showBalloonTip += new FMAUpdaterUIRemote.CallHandler_showBalloonTip(showBalloonTip_Handler);
            FMAUpdaterUIRemote.EventCall_SuspendScanSnapMode += new FMAUpdaterUIRemote.CallHandler_SuspendScanSnapMode(SuspendScanSnapMode_Handler);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "createRemoteObjSV(E)");
            return;
        }

        delegate void chgUpdUIInfo_Delegate(List<UpdateUI> updUIList, UpdateUIControl updUICntl);
        static void chgUpdUIInfo_Handler(List<UpdateUI> updUIList, UpdateUIControl updUICntl)
        {
            // When called off the UI thread, the method re-invokes itself through Invoke and
            // waits. The second pass finds InvokeRequired false and stores both references on the
            // form.
            if (formUpdMain.InvokeRequired)
            {
                formUpdMain.Invoke(new chgUpdUIInfo_Delegate(chgUpdUIInfo_Handler), updUIList, updUICntl);
                return;
            }
            formUpdMain.updUIList = updUIList;
            formUpdMain.updUICntl = updUICntl;
            return;
        }

        delegate ControlExecProc getControlExecProc_Delegate();
        static ControlExecProc getControlExecProc_Handler()
        {
            // Uses the same self re-invoke; Invoke returns object, which is cast back to the
            // ControlExecProc the form's handler produced.
            if (formUpdMain.InvokeRequired)
            {
                ControlExecProc rtnValue = (ControlExecProc)formUpdMain.Invoke(new getControlExecProc_Delegate(getControlExecProc_Handler));
                return rtnValue;
            }
            return formUpdMain.getControlExecProc_Handler();
        }

        delegate void setControlExecProc_Delegate(ControlExecProc setValue);
        static void setControlExecProc_Handler(ControlExecProc setValue)
        {
            // This handler and the ones after it call Invoke unconditionally. Control.Invoke runs
            // the delegate synchronously on the UI thread, so the remote caller waits until the
            // form method finishes.
            formUpdMain.Invoke(new setControlExecProc_Delegate(formUpdMain.setControlExecProc_Handler), setValue);
            return;
        }

        delegate void showFMAException_Delegate(FMAException ex);
        static void showFMAException_Handler(FMAException ex)
        {
            formUpdMain.Invoke(new showFMAException_Delegate(formUpdMain.showFMAException_Handler), ex);
            return;
        }

        delegate FMAUpdaterUIRemote.MsgBoxResult showMsgBox_Delegate(FMAUpdaterUIRemote.MsgBoxKind msgKind,
                                                            UpdateUI updUI);
        static FMAUpdaterUIRemote.MsgBoxResult showMsgBox_Handler(FMAUpdaterUIRemote.MsgBoxKind msgKind,
                                                            UpdateUI updUI)
        {
            // The form handler's MsgBoxResult comes back boxed from Invoke and is unboxed here
            // before it returns to the remote caller.
            return (FMAUpdaterUIRemote.MsgBoxResult)formUpdMain.Invoke(
                                                    new showMsgBox_Delegate(formUpdMain.showMsgBox_Handler),
                                                    msgKind,
                                                    updUI);
        }

        delegate void endUpdDlg_Delegate();
        static void endUpdDlg_Handler()
        {
            formUpdMain.Invoke(new endUpdDlg_Delegate(formUpdMain.endUpdDlg_Handler));
            return;
        }

        delegate void showUpdDlg_Delegate(UpdDlgKind dlgKind);
        static void showUpdDlg_Handler(UpdDlgKind dlgKind)
        {
            formUpdMain.Invoke(new showUpdDlg_Delegate(formUpdMain.showUpdDlg_Handler),
                              dlgKind);
            return;
        }

        delegate void chgIconOnUpdList_Delegate();
        static void chgIconOnUpdList_Handler()
        {
            formUpdMain.Invoke(new chgIconOnUpdList_Delegate(formUpdMain.chgIconOnUpdList_Handler));
            return;
        }

        delegate void chgNotifyMsg_Delegate(FMAUpdaterUIRemote.NotifyMsg msgKind);
        static void chgNotifyMsg_Handler(FMAUpdaterUIRemote.NotifyMsg msgKind)
        {
            formUpdMain.Invoke(new chgNotifyMsg_Delegate(formUpdMain.chgNotifyMsg_Handler),
                                msgKind);
            return;
        }

        delegate void chgToolTipText_Delegate(UpdDlgKind msgKind, string msgOpt);
        static void chgToolTipText_Handler(UpdDlgKind msgKind, string msgOpt)
        {
            formUpdMain.Invoke(new chgToolTipText_Delegate(formUpdMain.chgToolTipText_Handler),
                                msgKind, msgOpt);
            return;
        }

        delegate void showBalloonTip_Delegate(FMAUpdaterUIRemote.BalloonTipMsg msgKind,
                 FMAUpdaterUIRemote.BalloonTipIcon iconKind);
        static void showBalloonTip_Handler(FMAUpdaterUIRemote.BalloonTipMsg msgKind,
                                                         FMAUpdaterUIRemote.BalloonTipIcon iconKind)
        {
            formUpdMain.Invoke(new showBalloonTip_Delegate(formUpdMain.showBalloonTip_Handler),
                                msgKind, iconKind);
        }

        delegate FMAScanSnapModeResp SuspendScanSnapMode_Delegate(FMAScanSnapMode toStat, Int32 Retrycount, Int32 Interval);
        /// <summary>
        /// SuspendScanSnapMode
        /// </summary>
        static FMAScanSnapModeResp SuspendScanSnapMode_Handler(FMAScanSnapMode toStat, Int32 Retrycount, Int32 Interval)
        {
            // The three arguments are passed through unchanged, and the remote caller stays
            // blocked for as long as the form's handler takes.
            return (FMAScanSnapModeResp)formUpdMain.Invoke(
                                    new SuspendScanSnapMode_Delegate(formUpdMain.SuspendScanSnapMode_Handler),
                                    toStat, Retrycount, Interval);
        }
    }
}
