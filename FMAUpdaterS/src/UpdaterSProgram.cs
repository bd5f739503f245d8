/*
 * Downloads, checks and applies software updates listed by the server, then reports each result
 * back. Main holds a named mutex for the whole run so a second instance exits with 1, opens an IPC
 * server for callbacks from the FMAUpdaterU.exe dialog process it starts, runs UpdateRun, and
 * closes the dialog and reports end status even when UpdateRun throws. UpdateRun goes through a
 * task-list phase, a download phase, a confirmation and an install phase with notification,
 * keeping one UpdateUI row per product in the static CallUpdaterUI.updUIList and writing each
 * product's state to the state XML after every change. The static stopReq flag, set by the named
 * stop event or a remote stop call, is checked between products and ends the phases early.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ソフトウェア更新ツール(FMAUpdaterS.exe -a|-m)
    /// サーバのタスク一覧(FindAllTask)の更新をダウンロード、確認、適用し、結果をサーバへ通知する。
    /// </summary>
    static class UpdaterSProgram
    {
        /// <summary>
        /// Cabinets are saved here as &lt;product id&gt;.cab, and Install expands each into a
        /// subfolder named after the product id.
        /// </summary>
        private const string DOWNLOAD_SUB_DIR_NAME = "CentralAdmin_download";
        private const string UPDATER_UI_EXE = "FMAUpdaterU.exe";
        /// <summary>
        /// Written from thread-pool and remoting threads and read by the loops on the main thread;
        /// volatile makes each read see the latest write.
        /// </summary>
        private static volatile bool stopReq = false;
        /// <summary>
        /// Set by the dialog's initializedUpdForm callback; Main waits on it for at most
        /// IPCConnection_IpcTimeout after starting the dialog.
        /// </summary>
        private static ManualResetEvent formInitialized = new ManualResetEvent(false);

        [STAThread]
        static int Main(string[] args)
        {
            const string m = "UpdaterSProgram.Main";
            FMATrace.TraceLogChage(FMATrace.TraceLogPrefix.UpdtrS);
            // -m anywhere among the arguments selects manual mode; otherwise the run is automatic
            // and the dialog receives -a.
            bool manual = Array.IndexOf(args, "-m") >= 0;
            AMTrace trace = FMUpdateTrace.Instance.Trace;
            trace.Info(m, "Start. args=" + string.Join(" ", args));

            bool created;
            // Owning the mutex from creation makes created false when another process already
            // holds this name, so only one updater runs, and ownership lasts for the whole using
            // block.
            using (Mutex mutex = new Mutex(true, FMACommonLib.UpdateProcMutexName, out created))
            {
                if (!created)
                {
                    trace.Info(m, "End : already started.");
                    return 1;
                }
                // 停止要求(FMACommonLib.StopUpdateProc)
                EventWaitHandle stopEvent = new EventWaitHandle(false, EventResetMode.ManualReset, FMACommonLib.UpdateProcEventName);
                // The event is named and manual-reset, so it may already exist in a signalled
                // state from an earlier stop request; resetting first keeps that old signal from
                // stopping this run at once.
                stopEvent.Reset();
                // Timeout -1 waits without limit and executeOnlyOnce true runs the callback once;
                // it only sets stopReq for the loops to see.
                ThreadPool.RegisterWaitForSingleObject(stopEvent, delegate { stopReq = true; }, null, -1, true);

                FMAgentSettingXml setting = new FMAgentSettingXml();
                // The same IPC id is passed to the dialog with -i, so both processes build
                // matching port names.
                RemoteCLUpdaterUI.remoteId = setting.IPCConnection_IpcID;
                try
                {
                    // A failed registration is only logged; no dialog callbacks can then arrive,
                    // so the formInitialized wait can end only by its timeout.
                    RegistRemoteSV(setting.IPCConnection_IpcID);
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                }
                try
                {
                    CallRemoteFMAMainS.SetUpdateStatus(FMAgentStatusMode.Start, false, trace);
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                }
                try
                {
                    // 更新画面を起動し、初期化の通知(initializedUpdForm)を待つ
                    Process ui = Process.Start(Path.Combine(FMACommonLib.GetAgentInstallLocation(), UPDATER_UI_EXE),
                                               (manual ? "-m" : "-a") + " -i \"" + setting.IPCConnection_IpcID + "\"");
                    // The signal is awaited only when the dialog reaches input idle within the
                    // timeout and is still running; WaitOne's result is ignored, so a missing
                    // signal only costs the timeout.
                    if (ui.WaitForInputIdle(setting.IPCConnection_IpcTimeout) && CallUpdaterUI.CheckExistUI())
                    {
                        formInitialized.WaitOne(setting.IPCConnection_IpcTimeout);
                    }
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                }

                int ret = 0;
                try
                {
                    ret = UpdateRun(manual, trace);
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                    // Exit codes are 0 after UpdateRun returns, 1 when another instance holds the
                    // mutex and -1 when UpdateRun throws.
                    ret = -1;
                }
                // Reached after success or failure, so the dialog is told to end before the end
                // status is sent.
                CallUpdaterUI.endUpdDlg();
                try
                {
                    CallRemoteFMAMainS.SetUpdateStatus(FMAgentStatusMode.End, false, trace);
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                }
                trace.Info(m, "End. ret=" + ret);
                return ret;
            }
        }

        /// <summary>
        /// アップデータ処理用リモートオブジェクト(FMAUpdaterExecRemote)のサーバを登録する
        /// </summary>
        static void RegistRemoteSV(string ipcId)
        {
            // Handlers are attached before the channel opens, so a call arriving right away finds
            // them; with SingleCall each remote call gets a new FMAUpdaterExecRemote, so the
            // static events carry results back here.
            FMAUpdaterExecRemote.EventCall_initializedUpdForm += delegate { formInitialized.Set(); };
            // The user's answer from the dialog is stored in saveCntlExecProc; WaitAnswer resets
            // it and then polls cntlExecProc.
            FMAUpdaterExecRemote.EventCall_setControlExecProc += delegate(ControlExecProc cntl) { CallUpdaterUI.saveCntlExecProc = cntl; };
            // A stop from the dialog has the same effect as the named stop event.
            FMAUpdaterExecRemote.EventCall_stopUpdProc += delegate { stopReq = true; };
            FMAUpdaterExecRemote.EventCall_chgUserSession += delegate(FMASessionChgKind kind, int sessionId)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "chgUserSession: " + kind + ", " + sessionId);
            };
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(FMAUpdaterExecRemote),
                FMAUpdaterProc.RemoteUri_FMAUpdaterExec, WellKnownObjectMode.SingleCall);

            IDictionary properties = new Hashtable();
            // The port name is built from the IPC id, so the dialog started with the same id
            // reaches this server.
            properties["portName"] = string.Format(FMAUpdaterProc.RemotePort_FMAUpdaterExec, ipcId);
            // Translating the World SID gives the local name of the Everyone group in any system
            // language, so processes of any account may connect.
            properties["authorizedGroup"] = new SecurityIdentifier(WellKnownSidType.WorldSid, null).Translate(typeof(NTAccount)).ToString();
            FMACommonLib.SetExclusiveAddressUse(ref properties);
            // The second argument turns on channel security.
            ChannelServices.RegisterChannel(new IpcServerChannel(properties, null), true);
        }

        /// <summary>
        /// 更新ダイアログを表示し、UIがあれば利用者の応答を待つ
        /// </summary>
        static ControlExecProc WaitAnswer(UpdDlgKind dlgKind)
        {
            // Clearing the answer first keeps an answer from an earlier dialog from being taken
            // for this one.
            CallUpdaterUI.saveCntlExecProc = ControlExecProc.Unknown;
            CallUpdaterUI.showUpdDlg(dlgKind);
            // Polls every 500 ms until a stop request, an answer, or the dialog process is gone.
            // Without an answer Unknown is returned, and since callers compare against Stop or
            // Execute, Unknown lets UpdateReady proceed and declines a reboot.
            while (!stopReq && CallUpdaterUI.cntlExecProc == ControlExecProc.Unknown && CallUpdaterUI.CheckExistUI())
            {
                Thread.Sleep(500);
            }
            return CallUpdaterUI.cntlExecProc;
        }

        /// <summary>
        /// 更新処理: 一覧取得、ダウンロード(MD5確認)、版数確認、適用、結果通知。状態はFMAUpdateState.xml、
        /// 失敗回数はFMAUpdateErrorState.xmlに記録する。
        /// </summary>
        static int UpdateRun(bool manual, AMTrace trace)
        {
            const string m = "UpdaterSProgram.UpdateRun";
            // Manual runs use Display and automatic runs Normal; this value goes to every server
            // call below.
            WebServiceFunctionType functionType = manual ? WebServiceFunctionType.Display : WebServiceFunctionType.Normal;
            string uniqueId = FMACommonLib.GetUniqueID();
            FMServer server = new FMServer(FMACommonLib.GetComputerName(), trace);
            FMAUpdateStateXml stateXml = new FMAUpdateStateXml(trace);
            FMAUpdateReleaseStateXML errorStateXml = new FMAUpdateReleaseStateXML();
            // Indexed by the integer value of FMAUpdateProductId; each phase reads a product's
            // entry from here and writes it back with WriteUpdateProductInfo.
            UpdateProductInfo[] infos = stateXml.UpdateProduct_Info;

            int[] releaseTypes, releaseIds;
            string[] idStrings, md5s, options;
            // The five output arrays are parallel: index i in each describes the same task.
            server.FindAllTask(uniqueId, functionType, out releaseTypes, out releaseIds, out idStrings, out md5s, out options);
            for (int i = 0; i < releaseTypes.Length; i++)
            {
                FMAUpdateProductId id;
                // Release types with no product mapping are ignored.
                if (!FMACommonLib.GetUpdIdbyReleaseId(releaseTypes[i], out id))
                {
                    continue;
                }
                UpdateProductInfo info = infos[(int)id];
                // 通知済みの同じリリースと、失敗回数が上限を超えた製品は適用しない
                if ((info.state == FMAUpdateState.UpdateNotifyFinished && info.releaseId == releaseIds[i] && info.md5 == md5s[i])
                    || !errorStateXml.CanUpdateRetry(id))
                {
                    // Example: a saved entry in UpdateNotifyFinished with the same release id and
                    // MD5 was already reported and is skipped, while a new MD5 under the same id
                    // is processed again; a product whose retry limit is used up is skipped in any
                    // case.
                    trace.Info(m, "Skip. product=" + id);
                    continue;
                }
                // The new release is recorded as DownloadWaiting and persisted before any download
                // starts.
                info.state = FMAUpdateState.DownloadWaiting;
                info.releaseType = releaseTypes[i];
                info.releaseId = releaseIds[i];
                info.md5 = md5s[i];
                info.options = options[i];
                stateXml.WriteUpdateProductInfo(id, info);
                // updUIList is static and may already hold a row for this product; reusing it
                // keeps one row per product.
                UpdateUI updUI = CallUpdaterUI.updUIList.Find(delegate(UpdateUI u) { return u.prodId == id; });
                if (updUI == null)
                {
                    updUI = new UpdateUI();
                    updUI.prodId = id;
                    CallUpdaterUI.updUIList.Add(updUI);
                }
                updUI.execStat = UpdExeStat.NoStart;
                // DspInf keeps the server's id string, which Install later passes to the package's
                // version check.
                updUI.DspInf = idStrings[i];
            }
            // With no rows there is nothing to do, and neither balloon nor dialog is shown.
            if (CallUpdaterUI.updUIList.Count == 0)
            {
                trace.Info(m, "End : no update.");
                return 0;
            }

            // ダウンロード
            string downloadDir = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), DOWNLOAD_SUB_DIR_NAME);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(downloadDir);
            // This flag is shared by every Download call and handed to UnlockStandby once after
            // the loop.
            bool isStandbyLocked = false;
            CallUpdaterUI.showBalloonTip(FMAUpdaterUIRemote.BalloonTipMsg.DownloadStart, FMAUpdaterUIRemote.BalloonTipIcon.Info);
            CallUpdaterUI.showUpdDlg(UpdDlgKind.Downloading);
            foreach (UpdateUI updUI in CallUpdaterUI.updUIList)
            {
                UpdateProductInfo info = infos[(int)updUI.prodId];
                if (stopReq)
                {
                    // After a stop request the remaining rows stay NoStart and are neither
                    // downloaded nor applied.
                    break;
                }
                updUI.execStat = UpdExeStat.Downloading;
                CallUpdaterUI.chgIconOnUpdList();
                try
                {
                    server.Download(Path.Combine(downloadDir, updUI.prodId + ".cab"), uniqueId, info.releaseType, info.releaseId,
                                    info.md5, functionType, ref isStandbyLocked);
                    info.state = FMAUpdateState.DownloadFinished;
                    updUI.execStat = UpdExeStat.ExecWaiting;
                    // A successful download clears the product's network error record and marks
                    // the row ready to apply.
                    errorStateXml.ClearNetworkReleaseStatus(updUI.prodId);
                }
                catch (FMAException e)
                {
                    // 次回の更新で再ダウンロードする
                    trace.Exception(m, e);
                    // The failure is recorded for this product only; the loop goes on with the
                    // next one.
                    info.state = FMAUpdateState.DownloadNothing;
                    updUI.execStat = UpdExeStat.EndError;
                    errorStateXml.SetNetworkReleaseStatus(updUI.prodId, NetworkErrorType.NetworkError);
                    CallUpdaterUI.showBalloonTip(FMAUpdaterUIRemote.BalloonTipMsg.DownloadError, FMAUpdaterUIRemote.BalloonTipIcon.Error);
                }
                // Persisted after either outcome.
                stateXml.WriteUpdateProductInfo(updUI.prodId, info);
            }
            FMACommonLib.UnlockStandby(trace, ref isStandbyLocked);

            // 適用の確認(「後で」なら適用しない)
            if (stopReq || !CallUpdaterUI.updUIList.Exists(delegate(UpdateUI u) { return u.execStat == UpdExeStat.ExecWaiting; })
                || WaitAnswer(UpdDlgKind.UpdateReady) == ControlExecProc.Stop)
            {
                // Reached on a stop request, when no row is ExecWaiting, or when the user answers
                // Stop; because the conditions short-circuit, the dialog appears only when neither
                // of the first two holds, and downloaded packages stay recorded as
                // DownloadFinished.
                trace.Info(m, "End : nothing to apply or declined.");
                return 0;
            }

            // 適用と結果通知
            bool reboot = false;
            // reboot collects, across products, whether any successful install asked for a
            // restart.
            CallUpdaterUI.showUpdDlg(UpdDlgKind.Updating);
            foreach (UpdateUI updUI in CallUpdaterUI.updUIList)
            {
                UpdateProductInfo info = infos[(int)updUI.prodId];
                // Only rows whose download succeeded are installed, and after a stop request the
                // rest are skipped.
                if (stopReq || updUI.execStat != UpdExeStat.ExecWaiting)
                {
                    continue;
                }
                updUI.execStat = UpdExeStat.Executing;
                CallUpdaterUI.chgIconOnUpdList();
                info.state = Install(updUI, Path.Combine(downloadDir, updUI.prodId + ".cab"), trace);
                if (info.state == FMAUpdateState.UpdateExec_Failed)
                {
                    updUI.execStat = UpdExeStat.EndError;
                    errorStateXml.SetUpdateReleaseStatus(updUI.prodId, UpdateErrorType.UpdateError);
                }
                else
                {
                    // Success gives EndNormal; any other non-failure result, such as CannotApply
                    // for a version that is not newer, gives ExecSkip, and both clear the
                    // product's update error record.
                    updUI.execStat = info.state == FMAUpdateState.UpdateExec_Success ? UpdExeStat.EndNormal : UpdExeStat.ExecSkip;
                    errorStateXml.ClearUpdateReleaseStatus(updUI.prodId);
                    // A restart is requested only when the install succeeded and the release
                    // options contain reboot.
                    reboot |= info.state == FMAUpdateState.UpdateExec_Success && info.options.Contains("reboot");
                }
                stateXml.WriteUpdateProductInfo(updUI.prodId, info);
                CallUpdaterUI.chgIconOnUpdList();
                try
                {
                    AMTaskResult result = new AMTaskResult();
                    result.ReleaseType = info.releaseType;
                    result.ReleaseID = info.releaseId;
                    // Success is reported for EndNormal and ExecSkip rows; only failures carry an
                    // event id.
                    result.Success = updUI.execStat != UpdExeStat.EndError;
                    if (!result.Success)
                    {
                        result.EventID = (long)FMAUpdProcEventKind.SetupCmdFailed;
                    }
                    result.Message = info.state.ToString();
                    new FMClientInfo(trace).GetNotifyResult(ref result);
                    server.NotifyResult(uniqueId, result.Export(), functionType);
                    // 適用に失敗したものは次回の更新で再試行する
                    if (info.state != FMAUpdateState.UpdateExec_Failed)
                    {
                        // UpdateNotifyFinished makes the first loop of the next run skip this
                        // release while its id and MD5 stay the same; if notification throws, the
                        // state is left unchanged and the next run handles the release again.
                        info.state = FMAUpdateState.UpdateNotifyFinished;
                        stateXml.WriteUpdateProductInfo(updUI.prodId, info);
                    }
                }
                catch (Exception e)
                {
                    trace.Exception(m, e);
                }
            }
            CallUpdaterUI.showBalloonTip(FMAUpdaterUIRemote.BalloonTipMsg.UpdateEnd, FMAUpdaterUIRemote.BalloonTipIcon.Info);

            // 再起動の確認
            if (reboot && WaitAnswer(UpdDlgKind.Reboot) == ControlExecProc.Execute)
            {
                // The reboot dialog appears only when some install asked for it, and agreeing
                // restarts the machine at once (/t 0).
                Process.Start("shutdown.exe", "/r /t 0");
            }
            else if (manual)
            {
                // Manual runs show the Updated dialog only when no reboot was requested; a
                // declined reboot does not lead here.
                WaitAnswer(UpdDlgKind.Updated);
            }
            // EndWait is left in cntlExecProc when any row ended in error, Ended otherwise.
            CallUpdaterUI.cntlExecProc = CallUpdaterUI.updUIList.Exists(delegate(UpdateUI u) { return u.execStat == UpdExeStat.EndError; })
                ? ControlExecProc.EndWait : ControlExecProc.Ended;
            trace.Info(m, "End.");
            return 0;
        }

        /// <summary>
        /// 更新パッケージを展開し、版数を確認して適用する(版数ライブラリをExtDllへ)
        /// </summary>
        static FMAUpdateState Install(UpdateUI updUI, string cabPath, AMTrace trace)
        {
            const string m = "UpdaterSProgram.Install";
            try
            {
                // Example: product id P expands into <download folder>\P, and the library checked
                // there is InstallVer_P.dll.
                string expandDir = Path.Combine(Path.GetDirectoryName(cabPath), updUI.prodId.ToString());
                string verDll = "InstallVer_" + updUI.prodId + ".dll";
                AMUtil.ExpandCab(cabPath, expandDir);
                string oldVL = "", dispVL;
                try
                {
                    // The installed version comes from the copy under ExtDll; when it cannot be
                    // read the product counts as not installed and oldVL stays empty.
                    CallExtVLDll.callgetInstallVersion(Path.Combine(FMACommonLib.GetAgentInstallLocation(), "ExtDll\\" + verDll), out oldVL, out dispVL);
                }
                catch (Exception e)
                {
                    // 未導入
                    trace.Info(m, "No installed version: " + e.Message);
                }
                // パッケージの版数ライブラリで、導入済みより新しい版か確認する
                if (CallExtDll.callVersioncheck(Path.Combine(expandDir, verDll), updUI.DspInf, oldVL) <= 0)
                {
                    // The package's own library compares the server's id string with the installed
                    // version; zero or a negative result means the package is not newer, so
                    // nothing is applied.
                    return FMAUpdateState.UpdateExec_CannotApply;
                }
                // Copying the package's version library is the apply step here, and Success
                // follows once the copy returns.
                new UpdateInstallVerDLL(expandDir).CopyInstallVerDLL(updUI.prodId);
                return FMAUpdateState.UpdateExec_Success;
            }
            catch (Exception e)
            {
                // Any exception while expanding, checking or copying yields UpdateExec_Failed,
                // which UpdateRun records as an update error for a later retry.
                trace.Exception(m, e);
                return FMAUpdateState.UpdateExec_Failed;
            }
        }
    }
}
