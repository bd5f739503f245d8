/*
 * Runs a Windows service agent that waits a randomized time after start and then starts the
 * ExecEventTask, FMExecReqTask and FMPSIPNetStatus workers, plus the schedule-inventory and
 * auto-update workers under central registration, before parking its agent thread until stop.
 * OnStart checks the settings, stores a timestamp IPC id, starts AgentThread and opens two IPC
 * remoting channels. OnStop waits a randomized time, interrupts that thread and joins it with a
 * bounded wait. AgentThread's cleanup signals every started worker to exit before joining any of
 * them, then reports the scanner offline. Session and power callbacks queue delayed requests
 * through FMOperateReqFile and start or stop the per-user FMAMainU.exe, whose liveness is tracked
 * through a global mutex. The shared Random and the settings objects built in the constructor feed
 * all of these paths.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Management;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Net.NetworkInformation;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Text;
using jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// サービスクラスです。
    /// </summary>
    public class FMAService : ServiceBase
    {

        /// <summary>
        /// 関連付けのために参照するMutex名
        /// </summary>
        private const string MAINU_MUTEX_NAME = @"Global\jp.co.teldanex.fiscannerManager.Agent.MainU.Mutex";

        // IPC通信ポート名のプレフィクス
        private const string IPC_CHANNEL_EVENTENTRY = "jp.co.teldanex.fiscannerManager.FMEventManager.FMRemoteInterface";

        /// <summary>
        /// トレース
        /// </summary>
        private AMTrace trace;

        /// <summary>
        /// 初期化用乱数
        /// </summary>
        private Random rnd;

        /// <summary>
        /// AriesManager3Agentスレッド
        /// </summary>
        private Thread agentThread;

        /// <summary>
        /// USBイベント取得スレッド
        /// </summary>
        private ExecEventTask eventTaskThread;

        /// <summary>
        /// ホストPC要求取得スレッド
        /// </summary>
        private FMExecReqTask reqTaskThread;

        /// <summary>
        /// スケジュールインベントリ実行スレッド
        /// </summary>
        private FMExecScheduleInventoryTask scheduleThread;

        /// <summary>
        /// 自動アップデート通知実行スレッド
        /// </summary>
        private FMExecAutoUpdateTask autoUpdateThread;

        /// <summary>
        /// ユーザー設定情報（User.xml）
        /// </summary>
        private FMAUserSettingXml userSettingXml;

        /// <summary>
        /// 端末側設定情報（Agent.xml）
        /// </summary>
        private FMAgentSettingXml agentSettingXml;

        /// <summary>
        /// スキャナオンライン通知スレッド
        /// </summary>
        private FMPSIPNetStatus psipNetStatusThread;

        /// <summary>
        /// Created only in the constructor and only under central registration; CheckServerInfo and
        /// NotifyScannerStatus reach it only on paths guarded by that same setting, so it stays
        /// null otherwise.
        /// </summary>
        private FMServer fmaSrv;

        /// <summary>
        /// Disposed by Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// アカウントSIDの種別
        /// </summary>
        enum SID_NAME_USE
        {
            /// <summary>
            /// Values follow the Win32 SID_NAME_USE numbering starting at 1, so the out parameter
            /// of LookupAccountSid maps straight onto this enum.
            /// </summary>
            SidTypeUser = 1,
            SidTypeGroup = 2,
            SidTypeDomain = 3,
            SidTypeAlias = 4,
            SidTypeWellKnownGroup = 5,
            SidTypeDeletedAccount = 6,
            SidTypeInvalid = 7,
            SidTypeUnknown = 8,
            SidTypeComputer = 9,
        }

        /// <summary>
        /// Resolves a binary SID to account and domain names; on input accountLen and domainLen
        /// give the buffer sizes in characters, and on return they hold the lengths written or,
        /// when a buffer is too small, the size needed.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool LookupAccountSid(
                [MarshalAs(UnmanagedType.LPTStr)] string systemName,
                IntPtr sid,
                StringBuilder accountName,
                ref uint accountLen,
                StringBuilder domainName,
                ref uint domainLen,
                out SID_NAME_USE sidType);

        /// <summary>
        /// Converts a textual SID into a binary SID and returns its pointer through sid; a false
        /// result means sid must not be used.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool ConvertStringSidToSid(
                [In, MarshalAs(UnmanagedType.LPTStr)] String pStringSid,
                ref IntPtr sid);

        /// <summary>
        /// コンストラクタです。
        /// 各種インスタンス生成などを行います。
        /// </summary>
        public FMAService()
        {
            // Sets the flags that let the service manager deliver session-change and shutdown
            // callbacks; the power-event flag is set separately at the end of this constructor.
            InitializeComponent();

            string className = "FMAService.FMAService";
            // A parameterless FMAgentSettingXml is read here only to configure tracing, because
            // the traced settings objects created below need the trace to exist first.
            string tracePath = FMACommonLib.GetAgentCommonAppLocation() + "logs\\FMAService.log";
            FMAgentSettingXml fmaSetXml = new FMAgentSettingXml();
            AMTrace.Priotity level = AMTrace.StringToProiority(fmaSetXml.ServiceTracePriority);
            // Type 2 selects day-based log retention; any other value selects rotation by file
            // size and number of generations.
            if (fmaSetXml.ServiceTraceType == 2)
            {
                trace = new AMTrace(tracePath, level, fmaSetXml.ServiceTraceDays);
            }
            else
            {
                trace = new AMTrace(tracePath, level, fmaSetXml.ServiceTraceSize, fmaSetXml.ServiceTraceGeneration);
            }

            trace.Info(className, "Start.");

            string computerName = FMACommonLib.GetComputerName();
            // Seeded from the computer name's hash, so machines with different names generally
            // draw different start, stop, logon and resume waits from GetRetryInterval.
            rnd = new Random(computerName.GetHashCode());

            userSettingXml = new FMAUserSettingXml(trace);
            agentSettingXml = new FMAgentSettingXml(trace);

            // The server client is built only in central-registration mode, with protocol, host
            // and port taken from FMACommonLib.
            if (userSettingXml.Central_Registration)
            {
                FMAServerParameter prm = FMACommonLib.GetFMAServerParameter();
                fmaSrv = new FMServer(prm.protocol, prm.host, prm.port, computerName, trace);
            }

            // Without this flag the service manager does not call OnPowerEvent.
            CanHandlePowerEvent = true;
            trace.Info(className, "End.");
        }

        /// <summary>
        /// サービスプロセス開始時の処理です。
        /// </summary>
        protected override void OnStart(string[] args)
        {
            string methodName = "FMAService.OnStart";
            trace.Info(methodName, "Start.");

            try
            {
                // ロケールの設定をAgentスレッドに引き継ぐ
                try
                {
                    // The system default LCID becomes the UI culture only when
                    // AMUtil.GetParentCulture returns 1; any failure here is logged and startup
                    // continues under the current culture.
                    CultureInfo cultureInfo = new CultureInfo(Win32.GetSystemDefaultLCID());
                    if (AMUtil.GetParentCulture(cultureInfo) == 1)
                    {
                        Thread.CurrentThread.CurrentUICulture = cultureInfo;
                    }
                }
                catch (System.Exception e)
                {
                    trace.Error(methodName, "Faild to get system locale.");
                    trace.Exception(methodName, e);
                    // エラーが発生しても処理を続行する
                }

                // Outside central registration the pending task file is deleted first; if mail,
                // trap and SNMP agent notification are all off, the SNMP extension is unregistered
                // and the thrown exception is rethrown by the outer catch, so the service fails to
                // start.
                if (!userSettingXml.Central_Registration)
                {
                    OperateTaskFile taskFile = new OperateTaskFile(trace);
                    taskFile.DeleteTaskFile();

                    if (!userSettingXml.MailNotification_MailNotifyControl &&
                        !userSettingXml.TrapNotification_TrapNotifyControl &&
                        !userSettingXml.SNMPAgentSetting_ValidSnmpAgent)
                    {
                        trace.Info(methodName, "All Setting is OFF, so FMAService can't exec.");
                        FMACommonLib.UnRegistSnmpExtensionAgent(trace);
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.NotSettingAgentConfig, "All Setting is OFF, so FMAService can't exec.");
                    }
                }

                // The 17-digit timestamp, year through milliseconds, becomes this run's IPC id; it
                // is stored in the agent settings and also passed to RegisterServiceRemote as the
                // suffix of the service port name, so both carry the same value.
                string ipcId = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                agentSettingXml.IPCConnection_IpcID = ipcId;

                // スレッドを作成していく
                trace.Info(methodName, "AgentThread() start.");
                // Copies the UI culture chosen above onto the agent thread before it starts, so
                // its work runs under the same culture.
                agentThread = new Thread(AgentThread);
                agentThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                agentThread.Start();
                trace.Info(methodName, "AgentThread() complete.");

                // ネットワークの状態が変わったイベント。
                NetworkChange.NetworkAvailabilityChanged +=
                   new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

                // A failure registering the event channel propagates and stops startup, whereas
                // RegisterServiceRemote logs its own failures and lets startup continue.
                RegisterIPCChannel();

                RegisterServiceRemote(ipcId);

                trace.Info(methodName, "End.");
            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
                throw;
            }
        }

        /// <summary>
        /// サービスプロセス停止時の処理です。
        /// </summary>
        protected override void OnStop()
        {
            string methodName = "FMAService.OnStop";
            trace.Info(methodName, "Start.");
            try
            {
                // A randomized wait built from the stop base and random settings runs before any
                // teardown, drawing from the same rnd used by the start, logon and resume waits.
                int sleepTime = FMACommonLib.GetRetryInterval(agentSettingXml.ServiceStopWaitRandomTime,
                    agentSettingXml.ServiceStopWaitBaseTime, rnd);

                trace.Info(methodName, "Sleep start. interval:" + sleepTime + "ms");
                Thread.Sleep(sleepTime);
                trace.Info(methodName, "Sleep end.");

                if (agentThread != null)
                {
                    // スレッドを終了する
                    // スレッド間でログの内容がまざらないように、Join()する
                    agentThread.Interrupt();
                    trace.Info(methodName, "Join AgentThread start. Thread WaitTime=" + agentSettingXml.Thread_WaitTime);
                    // Interrupt wakes the agent thread from either its startup sleep or
                    // WatchThreadStop, moving it into its cleanup; Join waits at most
                    // Thread_WaitTime, and false means the thread is still running when this
                    // method goes on.
                    bool isTerminated = agentThread.Join(agentSettingXml.Thread_WaitTime);
                    trace.Info(methodName, "Join AgentThread end. isTerminated=" + isTerminated);
                }

                // The event-entry channel is unregistered only after the join attempt, so it stays
                // open while the agent thread cleans up within that wait.
                UnregisterIPCChannel();

                trace.Info(methodName, "End.");
            }
            catch (System.Exception e)
            {
                // Stop errors are logged here rather than rethrown to the service manager or to
                // OnShutdown.
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
            }
        }

        /// <summary>
        /// サービスプロセス停止時の処理です。
        /// </summary>
        protected override void OnShutdown()
        {
            string methodName = "FMAService.OnShutdown";
            trace.Info(methodName, "Start.");
            try
            {
                // Shutdown runs the same randomized wait, interrupt, join and channel teardown as
                // a normal stop.
                OnStop();
            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
            }
            trace.Info(methodName, "End.");
        }

        protected override void OnSessionChange(SessionChangeDescription changeDescription)
        {
            string methodName = "FMAService.OnSessionChange";
            trace.Info(methodName, "Start." + 
                " Reason=" + changeDescription.Reason +
                ",SessionID=" + changeDescription.SessionId);

            int uiSessionID = changeDescription.SessionId;
            // The active UI session id from FMAServiceProc; events for any other session fall
            // through the logon and logoff cases without action.
            int activeUISessionID = FMAServiceProc.GetActiveSession();
            trace.Info(methodName, "activeUISessionID=" + activeUISessionID);

            // OSバージョンの取得
            int osVersion = Environment.OSVersion.Version.Major * 100 + Environment.OSVersion.Version.Minor;
            // Major*100+Minor packs the version into one number, for example 6.1 becomes 601 and
            // 5.1 becomes 501, so 600 and above covers major version 6 onward.
            trace.Info(methodName, "osVersion=" + osVersion);

            // OSがVista以降で、現在アクティブなSessionがサービスセッションの場合は処理を行わない
            // OSがXP以前は従来の処理を行うため以下の判定は実施しない
            if (osVersion >= 600 && activeUISessionID == 0)
            {
                // On those versions an active id of 0 is the service session, meaning no user
                // session is active, so the event is ignored.
                trace.Info(methodName, "End. Active Session is service session.");
                return;
            }

            // Settings are read fresh for each event, so logon and logoff waits reflect the
            // current agent settings rather than the copy loaded at construction.
            FMAgentSettingXml agentSetting = new FMAgentSettingXml();
            FMOperateReqFile taskFile = new FMOperateReqFile(trace);
            
            switch (changeDescription.Reason)
            {
                // ユーザーがログオンした
                case SessionChangeReason.SessionLogon:
                // Logon work runs only when WMI reports an interactive user other than the service
                // account and the event's session is the active one.
                trace.Info(methodName, "SessionLogon.");

                // ユーザーログオン中であることの確認
                if (IsUserLogon() && uiSessionID == activeUISessionID)
                {
                    // Maintenance and inventory requests share one randomized delay; the UI
                    // process is then started and its success stored as the logged-on flag in
                    // UIEventTask.
                    int interval = FMACommonLib.GetRetryInterval(agentSetting.LogonWaitRandomTime, 
                        agentSetting.LogonWaitBaseTime, rnd);

                    trace.Info(methodName, "Sleep interval:" + interval + "ms");

                    taskFile.RequestTask(FMOperateReqFile.FuncType.AgentMaintenance, interval);
                    taskFile.RequestTask(FMOperateReqFile.FuncType.Inventory, interval);

                    UIEventTask uiTask = UIEventTask.GetInstance();
                    uiTask.IsUserLogon = ExecUIProcess();

                    // セッション切り替えを通知します。
                    CallRemoteUpdaterS.chgUserSession(FMASessionChgKind.Logon, uiSessionID);
                }
                break;
                // ユーザーがログオフした
                case SessionChangeReason.SessionLogoff:
                trace.Info(methodName, "SessionLogoff.");
                // Unlike logon, logoff is gated only on matching the active session, not on
                // IsUserLogon.
                if (uiSessionID == activeUISessionID)
                {
                    int interval = FMACommonLib.GetRetryInterval(agentSetting.LogoffWaitRandomTime, 
                        agentSetting.LogoffWaitBaseTime, rnd);

                    trace.Info(methodName, "Sleep interval:" + interval + "ms");

                    // Logoff時のデバイス情報など回収
                    FMClientInfo client = new FMClientInfo(trace);

                    // ログオフ時のスキャナ状態の設定
                    AMScannerStatusInfo scInfo = new AMScannerStatusInfo();
                    // The status is completed by the same filler NotifyScannerStatus uses when
                    // isUsingWMI is true, then exported into a task record that rides along with
                    // the maintenance request as the user-off notice.
                    scInfo.ErrStatus = AMErrorStatus.Normal;
                    scInfo.ScannerType = AMScannerType.Image;
                    scInfo.ScannerAction = AMScannerAction.PowerOff;
                    client.SetUniqueInfoForPowerOffStatus(ref scInfo);

                    // The inventory request that follows is delayed by
                    // FMALogoffTimerCtrl_IntervalTime minutes converted to milliseconds, so a
                    // setting of 5 gives 5*60*1000 = 300000 ms.
                    TaskInfo task = new TaskInfo();
                    task.LogDatetime = DateTime.Now;
                    task.SendMethod = OperateTaskFile.SendMethod.NotifyScannerStatus;
                    task.TaskData = scInfo.Export();

                    // ユーザーOFF通知
                    taskFile.RequestTask(FMOperateReqFile.FuncType.AgentMaintenance, interval, task);

                    // インベントリ取得指示
                    taskFile.RequestTask(FMOperateReqFile.FuncType.Inventory, agentSetting.FMALogoffTimerCtrl_IntervalTime * 60 * 1000);

                    // ログオフの時に、ユーザーIDを使用している可能性があるMainUExe.exeを停止させる
                    trace.Info(methodName, "Stop UI process start.");
                    // MainU is told to exit and the logged-on flag is cleared before the
                    // session-change notice goes out.
                    CallFMAMainURemote.MainUExit(trace);
                    trace.Info(methodName, "Stop UI process complete.");

                    UIEventTask uiTask = UIEventTask.GetInstance();
                    uiTask.IsUserLogon = false;

                    // セッション切り替えを通知します。
                    CallRemoteUpdaterS.chgUserSession(FMASessionChgKind.Logoff, uiSessionID);
                }
                break;
                default:
                    // Other reasons such as lock or unlock are only logged.
                    trace.Info(methodName, "SessionChangeReason is not logon/logoff. reason=" + changeDescription.Reason);
                break;
            }

            trace.Info(methodName, "End.");
        }

        protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {

            string methodName = "FMAService.OnPowerEvent";
            trace.Info(methodName, "Start. powerStatus=" + powerStatus);

            switch (powerStatus)
            {
                case PowerBroadcastStatus.Suspend:
                // サスペンド通知

                trace.Info(methodName, "Suspend.");

                // On suspend the server gets an offline notice, only under central registration
                // with managed status 1, and the local MIB status is set to PowerOff;
                // AgentThread's cleanup ends with the same two steps.
                NotifyScannerOffline();

                FMClientInfo info = new FMClientInfo(trace);
                info.WriteMibInfoOperatingStatus(AMScannerAction.PowerOff);

                break;
                case PowerBroadcastStatus.ResumeAutomatic:
                trace.Info(methodName, "ResumeAutomatic.");
                // サスペンド復帰通知

                int interval = FMACommonLib.GetRetryInterval(agentSettingXml.ServiceStartWaitRandomTime,
                    agentSettingXml.ServiceStartWaitBaseTime, rnd);

                trace.Info(methodName, "Sleep interval:" + interval + "ms");

                // POWER_ON処理
                FMOperateReqFile taskFile = new FMOperateReqFile(trace);
                // Resume queues master update, error and maintenance requests, each delayed by one
                // randomized service-start wait passed to RequestTask, with no sleep on this
                // callback thread.
                taskFile.RequestTask(FMOperateReqFile.FuncType.MasterUpdate, interval);
                taskFile.RequestTask(FMOperateReqFile.FuncType.Error, interval);
                taskFile.RequestTask(FMOperateReqFile.FuncType.AgentMaintenance, interval);

                break;
                default:
                break;
            }
            trace.Info(methodName, "End");

            // Other power states are only logged; the base implementation supplies the return
            // value for every state.
            return base.OnPowerEvent(powerStatus);
        }

        /// <summary>
        /// スレッドメソッドです。
        /// AM-AgentのmainUメソッドを呼び出し、本処理を開始します。
        /// </summary>
        private void AgentThread()
        {
            string methodName = "FMAService.AgentThread";
            // failed stays false for a normal stop and for a ThreadInterruptedException, so only a
            // real startup error triggers the self-stop at the end.
            bool failed = false;
            trace.Info(methodName, "Start.");
            
            try
            {
                // サービス開始後、処理を開始するまで指定時間待つ。
                // （Windows起動直後の負荷が大きい時にServerと通信すると
                //   Windowsが複雑な動作になった時・Socketソケット異常・WMI取得異常になることがあるため）
                int sleepTime = FMACommonLib.GetRetryInterval(agentSettingXml.ServiceStartWaitRandomTime,
                    agentSettingXml.ServiceStartWaitBaseTime, rnd);

                trace.Info(methodName, "Sleep start. interval:" + sleepTime + "ms");
                // This sleep can itself be interrupted by OnStop; the resulting
                // ThreadInterruptedException skips all startup work and goes straight to cleanup
                // without marking failure.
                Thread.Sleep(sleepTime);
                trace.Info(methodName, "Sleep end.");


                if (userSettingXml.Central_Registration)
                {
                    // Runs before any worker starts; if it throws, no workers are created and
                    // every null check in cleanup skips them.
                    CheckServerInfo();
                }

                // クリーンフラグ初期化メソッドを呼出しを行う
                FMClientInfo.InitializeCleanConsumableFlag(trace);

                // USBイベント取得スレッドの作成・開始
                eventTaskThread = new ExecEventTask();
                // Workers are created one after another; if a later step throws, those already
                // started are still stopped in cleanup because their fields are non-null.
                eventTaskThread.Start();
                trace.Info(methodName, "ExecEventTask thread start complete.");

                // ホストPC要求取得スレッドの作成・開始
                reqTaskThread = new FMExecReqTask();
                reqTaskThread.Start();
                trace.Info(methodName, "FMExecReqTask thread start complete.");

                // スキャナオンライン通知スレッドの作成・開始
                psipNetStatusThread = new FMPSIPNetStatus();
                psipNetStatusThread.StartMonitoringStatus();
                trace.Info(methodName, "FMPSIPNetStatus thread start complete.");

                // CM一体型の場合のみスレッドを起動
                if (userSettingXml.Central_Registration)
                {
                    // スケジュールインベントリ実行スレッドの作成・開始
                    scheduleThread = new FMExecScheduleInventoryTask();
                    // Scheduled inventory, and auto-update when regular update checks are on, run
                    // only under central registration; their fields stay null otherwise.
                    scheduleThread.Start();
                    trace.Info(methodName, "FMExecScheduleInventoryTask thread start complete.");

                    // 自動アップデート通知実行スレッドの作成・開始
                    if (userSettingXml.Central_ConfirmUpdateRegular)
                    {
                        autoUpdateThread = new FMExecAutoUpdateTask();
                        autoUpdateThread.Start();
                        trace.Info(methodName, "FMExecAutoUpdateTask thread start complete.");
                    }
                }

                // AgentMIB拡張対応
                InitSnmpAgentSetting();

                // MainUスレッドを起動
                // Serviceスレッドが終了しMainUスレッドが起動した状態を作らないようにするため、
                // サービス開始後の最後にMainUを開始する
                UIEventTask uiTask = UIEventTask.GetInstance();
                // ExecUIProcess returns false rather than throwing when no user session accepts
                // the launch within its five-second window, so startup continues without a UI.
                uiTask.IsUserLogon = ExecUIProcess();

                // エラー通知と機器保守を依頼ファイルに登録する
                FMOperateReqFile taskFile = new FMOperateReqFile(trace);
                // Error and maintenance requests are queued with zero delay, since the randomized
                // start wait has already elapsed.
                taskFile.RequestTask(FMOperateReqFile.FuncType.Error, 0);
                taskFile.RequestTask(FMOperateReqFile.FuncType.AgentMaintenance, 0);

                // スレッドが割り込み（サービス停止）されるまでSleepする
                trace.Info(methodName, "Thread Sleep start.");
                // Blocks here until OnStop interrupts the thread; WatchThreadStop absorbs the
                // interrupt, so control reaches cleanup normally.
                WatchThreadStop();
                trace.Info(methodName, "Thread Sleep complete.");

            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
                // A ThreadInterruptedException here means the stop arrived during startup and is
                // treated as a normal stop.
                failed = !(e is ThreadInterruptedException);
            }

            try
            {
                // 終了処理

                // サービス終了指示後にMainUを終了する処理を入れる
                trace.Info(methodName, "Stop UI process start.");
                // Cleanup runs after both a normal stop and a failed start; MainU is asked to exit
                // first, and each worker is then signalled before any is joined, so they can wind
                // down together rather than one after another.
                CallFMAMainURemote.MainUExit(trace);
                trace.Info(methodName, "Stop UI process complete.");

                // ホストPC要求取得スレッドの終了指示
                if (reqTaskThread != null)
                {
                    trace.Info(methodName, "FMExecReqTask thread exit start.");
                    reqTaskThread.Exit();
                    trace.Info(methodName, "FMExecReqTask thread exit complete.");
                }

                // USBイベント取得スレッドの終了指示
                if (eventTaskThread != null)
                {
                    trace.Info(methodName, "ExecEventTask thread exit start.");
                    eventTaskThread.Exit();
                    trace.Info(methodName, "ExecEventTask thread exit complete.");
                }

                // スキャナオンライン通知スレッドの終了指示
                if (psipNetStatusThread != null)
                {
                    trace.Info(methodName, "FMPSIPNetStatus thread exit start.");
                    psipNetStatusThread.StopMonitoringStatus();
                    trace.Info(methodName, "FMPSIPNetStatus thread exit complete.");
                }

                // スケジュールインベントリ実行スレッドの終了指示
                if (scheduleThread != null)
                {
                    trace.Info(methodName, "FMExecScheduleTask thread exit start.");
                    scheduleThread.Exit();
                    trace.Info(methodName, "FMExecScheduleTask thread exit complete.");
                }

                // 自動アップデート実行スレッドの終了指示
                if (autoUpdateThread != null)
                {
                    trace.Info(methodName, "FMExecAutoUpdateTask thread exit start.");
                    autoUpdateThread.Exit();
                    trace.Info(methodName, "FMExecAutoUpdateTask thread exit complete.");
                }

                //MainUExe.exeが終了するのを待つ
                checkStopProcess(MAINU_MUTEX_NAME, 5000, trace);

                // ホストPC要求取得スレッドの終了を待つ
                if (reqTaskThread != null)
                {
                    // By now checkStopProcess has waited up to 5000 ms for the MainU mutex to
                    // vanish; joins then follow the same order as the exit signals.
                    trace.Info(methodName, "FMExecReqTask thread Join start.");
                    reqTaskThread.ThreadJoin();
                    trace.Info(methodName, "FMExecReqTask thread Join complete.");
                }

                // USBイベント取得スレッドの終了を待つ
                if (eventTaskThread != null)
                {
                    trace.Info(methodName, "ExecEventTask thread Join start.");
                    eventTaskThread.ThreadJoin();
                    trace.Info(methodName, "ExecEventTask thread Join complete.");
                }

                // スキャナオンライン通知スレッドの終了を待つ
                if (psipNetStatusThread != null)
                {
                    trace.Info(methodName, "FMPSIPNetStatus thread Join start.");
                    psipNetStatusThread.JoinMonitoringStatus();
                    trace.Info(methodName, "FMPSIPNetStatus thread Join complete.");
                }

                // スケジュールインベントリ実行スレッドの終了を待つ
                if (scheduleThread != null)
                {
                    trace.Info(methodName, "FMExecScheduleTask thread Join start.");
                    scheduleThread.ThreadJoin();
                    trace.Info(methodName, "FMExecScheduleTask thread Join complete.");
                }

                // 自動アップデート実行スレッドの終了を待つ
                if (autoUpdateThread != null)
                {
                    trace.Info(methodName, "FMExecAutoUpdateTask thread Join start.");
                    autoUpdateThread.ThreadJoin();
                    trace.Info(methodName, "FMExecAutoUpdateTask thread Join complete.");
                }

                // The offline notice and MIB PowerOff status are written only after every started
                // worker has been joined.
                NotifyScannerOffline();

                FMClientInfo info = new FMClientInfo(trace);
                info.WriteMibInfoOperatingStatus(AMScannerAction.PowerOff);

            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
            }
            // Stop is queued on a pool thread because Stop runs OnStop, which joins agentThread;
            // calling it from this thread would make the thread wait on itself for the full
            // Thread_WaitTime.
            if (failed)
            {
                // 開始処理に失敗した場合はサービスを停止する
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        Stop();
                    }
                    catch (System.Exception se)
                    {
                        // Errors from Stop are only logged, since nothing else observes this pool
                        // work item.
                        trace.Exception(methodName, se);
                    }
                });
            }
            trace.Info(methodName, "End.");
        }

        private void checkStopProcess(string mutexName, int timeout, AMTrace trace)
        {
            string methodName = "FMAService.checkStopProcess";
            
            trace.Detail(methodName, String.Format("Start.mutexName={0},timeout={1},", mutexName, timeout));

            // Polls the mutex every 100 ms until it is gone or timeout is used up, so 5000 allows
            // at most 50 checks; running out logs only a warning, and exceptions are logged rather
            // than thrown, so callers continue either way.
            int checkTime = timeout;
            try
            {
                // 指定されたMutexが無くなるまでループを行う
                while (checkTime > 0)
                {
                    //正常停止された場合はループを抜けることができる
                    if (!FMACommonLib.MutexExist(mutexName))
                    {
                        break;
                    }

                    Thread.Sleep(100);
                    checkTime -= 100;
                    trace.Detail(methodName, "Retry destroy Process...");
                }

                // checkTime above zero means the loop left through the break because the mutex was
                // gone.
                if (checkTime <= 0)
                {
                    trace.Warning(methodName, "destroy Process Error...");
                }
                else
                {
                    trace.Detail(methodName, "destroy Process Success...");
                }
                
            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
            }

            trace.Detail(methodName, "End.");
        }

        /// <summary>
        /// スキャナオフラインの通知処理を行います。
        /// </summary>
        private void NotifyScannerOffline()
        {
            string methodName = "FMAService.NotifyScannerOffline";
            trace.Info(methodName, "Start.");

            // Only under central registration with managed status 1 does the server get a PowerOff
            // notice; any failure, including one rethrown by NotifyScannerStatus, is logged and
            // swallowed here so suspend and cleanup go on.
            if (userSettingXml.Central_Registration)
            {
                try
                {
                    FMManagedStatusInfo managedStatus = new FMManagedStatusInfo(trace);

                    if (managedStatus.ManagedStatus == 1)
                    {
                        // false selects SetUniqueInfoForOfflineForExternal inside
                        // NotifyScannerStatus.
                        NotifyScannerStatus(AMScannerAction.PowerOff, false);
                    }
                }
                catch (System.Exception e)
                {
                    trace.Error(methodName, "Exception occured on NotifyScannerOffline().");
                    trace.Exception(methodName, e);
                }
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// サーバー登録状態確認を行います。
        /// </summary>
        private void CheckServerInfo()
        {
            string methodName = "FMAService.CheckServerInfo";
            trace.Info(methodName, "Start.");

            // サーバ情報非連携登録時はサーバー情報の取得はしない
            FMManagedStatusInfo manStsInfo = new FMManagedStatusInfo(trace);
            // Managed status 0 skips the server check entirely.
            if (manStsInfo.ManagedStatus == 0)
            {
                return;
            }

            // A negative retry count means retry without limit; otherwise it counts extra attempts
            // after the first.
            RetryParameter retryParam = agentSettingXml.GetServerInfoStartRetryParameter;
            trace.Info(methodName, "RetryCount=" + retryParam.count + ", RetryInterval=" + retryParam.interval);
            int retryCount = 0;
            // Only RetryOver_NetworkError is retried; any other FMAException, and any other
            // exception type, propagates at once to AgentThread and stops the service. With count
            // 3, failures one to three each sleep interval ms and retry, and the fourth makes
            // retryCount 4 > 3 and rethrows, for four attempts in all.
            while (true)
            {
                try
                {
                    trace.Info(methodName, "Call FMAServer.CheckServerInfo() start.");
                    fmaSrv.CheckServerInfo(
                        FMACheckServerInfoFlag.VerCheckExistXml_WriteXml,
                        WebServiceFunctionType.Normal);
                    trace.Info(methodName, "Call FMAServer.CheckServerInfo() end.");
                    break;
                }
                catch (FMAException fe)
                {
                    trace.Error(methodName, "FMAException occured.");
                    trace.Exception(methodName, fe);
                    if (fe.Cause != FMAExceptionCause.RetryOver_NetworkError)
                    {
                        trace.Error(methodName, "Internal Error. End Program.");
                        throw;
                    }

                    retryCount++;
                    trace.Info(methodName, "Retry. retryCount:" + retryCount);

                    if (retryParam.count >= 0 && retryCount > retryParam.count)
                    {
                        trace.Error(methodName, "Retry over.");
                        throw;
                    }
                }
                trace.Info(methodName, "Sleep start. interval:" + retryParam.interval + "ms");
                Thread.Sleep(retryParam.interval);
                trace.Info(methodName, "Sleep end.");
            }

            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// SNMP拡張対応
        /// </summary>
        private void InitSnmpAgentSetting()
        {
            string methodName = "FMAService.InitSnmpAgentSetting";
            trace.Info(methodName, "Start.");

            // SNMP拡張対応を行う場合
            if (agentSettingXml.SNMPSupportMode_DisplayType == 1 &&
                userSettingXml.SNMPAgentSetting_ValidSnmpAgent)
            {
                ServiceControllerStatus status;
                // SNMPサービス存在チェック
                if (FMACommonLib.IsExistSnmpService(trace, out status))
                {
                    FMACommonLib.RegistSnmpExtensionAgent(trace);
                }
            }
            // SNMP連携を行わない場合
            // または、SNMP拡張対応を行わない場合
            if (agentSettingXml.SNMPSupportMode_DisplayType == 0 ||
                 !userSettingXml.SNMPAgentSetting_ValidSnmpAgent)
            {
                FMACommonLib.UnRegistSnmpExtensionAgent(trace);
                if (userSettingXml.SNMPAgentSetting_ValidSnmpAgent)
                {
                    userSettingXml.SNMPAgentSetting_ValidSnmpAgent = false;
                }
            }

            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// サービススレッド終了指示を受けるまで待つ
        /// </summary>
        private void WatchThreadStop()
        {
            string methodName = "FMAService.WatchThreadStop";
            trace.Info(methodName, "Start.");

            // Sleeps with no timeout, so only an Interrupt from OnStop ends it; catching
            // ThreadInterruptedException here lets AgentThread run its cleanup with failed still
            // false.
            try
            {
                // 割り込まれるまで、スレッドを維持しておく
                Thread.Sleep(Timeout.Infinite);
            }
            catch (ThreadInterruptedException)
            {
                trace.Info(methodName, "Service thread was stopped.");
            }

            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// UI、サーバーへのスキャナの状態通知処理を行います。
        /// </summary>
        private void NotifyScannerStatus(AMScannerAction scannerAction, bool isUsingWMI)
        {
            string methodName = "FMAService.NotifyScannerStatus";
            trace.Info(methodName, "Start. scannerAction=" + scannerAction);

            try
            {
                // PowerOff maps to Occured and every other action to None for the UI's scanner
                // connection status.
                FMAgentOccured status = FMAgentOccured.None;
                if (scannerAction == AMScannerAction.PowerOff)
                {
                    status = FMAgentOccured.Occured;
                }

                // ステータス情報解析APIを用いて、スキャナの発生した状態を通知
                NotifyUIScannerStatus(status);

                // 以下、サーバー情報非連携登録時は実行しない
                FMARegistedServerInfoXml registedServerInfo = new FMARegistedServerInfoXml();
                FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);
                // The server is notified only when the registered server info enables status
                // sending and the managed status is 1.
                if (registedServerInfo.ServerInfo_StatusSendMode &&
                    (managedStatusInfo.ManagedStatus == 1))
                {
                    FMClientInfo client = new FMClientInfo(trace);

                    AMScannerStatusInfo scInfo = new AMScannerStatusInfo();
                    scInfo.ErrStatus = AMErrorStatus.Normal;
                    scInfo.ScannerType = AMScannerType.Image;
                    scInfo.ScannerAction = scannerAction;

                    // isUsingWMI picks which FMClientInfo filler completes the status record
                    // before it is exported.
                    if (isUsingWMI)
                    {
                        client.SetUniqueInfoForPowerOffStatus(ref scInfo);
                    }
                    else
                    {
                        client.SetUniqueInfoForOfflineForExternal(ref scInfo);
                    }

                    trace.Info(methodName, "ScannerInfo : " + scInfo);

                    //ステータス通知
                    trace.Info(methodName, "Call FMAServer.NotifyScannerStatus() start.");
                    // Sent with the ServiceStop function type; any exception in this method is
                    // logged and rethrown to the caller.
                    fmaSrv.NotifyScannerStatus(
                        scInfo.Export(),
                        WebServiceFunctionType.ServiceStop);
                    trace.Info(methodName, "Call FMAServer.NotifyScannerStatus() end.");
                }
            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// ユーザーのセッションが有効かどうかを確認します。
        /// （補助スキャンアプリを稼動させるためにはセッション0ではないアクティブユーザーが必要）
        /// </summary>
        /// <returns>trueの場合、ユーザーのセッションは有効。</returns>
        private bool IsUserLogon()
        {
            string methodName = "FMAService.IsUserLogon";
            trace.Info(methodName, "Start.");

            try
            {
                // サービスが稼動しているプロセスのユーザーネーム取得
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                // Name of the account running this service process, compared below with the
                // interactive user WMI reports.
                string systemUserName = currentIdentity.Name;
                trace.Info(methodName, "systemUserName=" + systemUserName);

                // サービスが稼動しているプロセスのコンピュータに登録されているユーザーネームを取得
                string logonUserName = GetLogonUser();
                trace.Info(methodName, "logonUserName=" + logonUserName);

                // ユーザーネームが取得できなかった場合と、
                // サービスのアカウントの場合場合はFallse
                if (string.IsNullOrEmpty(logonUserName))
                {
                    trace.Info(methodName, "Return False. logonUserName is Null or Empty.");
                    return false;
                }

                // Equal names mean the reported user is the service account itself, so no usable
                // user session is counted; exceptions also yield false.
                if (systemUserName == logonUserName)
                {
                    trace.Info(methodName, "Return False. logonUserName equal systemUserName.");
                    return false;
                }

                trace.Info(methodName, "End. Return True.");
                return true;
            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
                return false;
            }
        }

        /// <summary>
        /// 登録済みのユーザーネームを取得します。
        /// </summary>
        /// <returns>ユーザーネーム</returns>
        private string GetLogonUser()
        {
            string methodName = "FMAService.GetLogonUser";
            trace.Info(methodName, "Start.");
            try
            {
                // Queries Win32_ComputerSystem through WMI, whose UserName property holds the
                // interactively logged-on user.
                ManagementClass compClass = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection collection = compClass.GetInstances();

                string userName = String.Empty;
                try
                {
                    List<string> userNameList = new List<string>();
                    foreach (ManagementObject org in collection)
                    {
                        // When WMI reports no user the property is null and ToString throws
                        // NullReferenceException, caught below and returned as an empty name; an
                        // empty name stops the scan.
                        userName = org["UserName"].ToString();

                        if (string.IsNullOrEmpty(userName))
                        {
                            trace.Info(methodName, "UserName is empty.");
                            break;
                        }

                        trace.Info(methodName, "userName=" + userName);
                        userNameList.Add(userName);
                    }

                    // The first collected name wins; with none collected, userName keeps the last
                    // value read, which is empty when the scan stopped on an empty name.
                    if (userNameList.Count != 0)
                    {
                        userName = userNameList[0];
                    }

                    trace.Info(methodName, "End. userName=" + userName);
                    return userName;
                }
                catch (NullReferenceException)
                {
                    trace.Info(methodName, "NullReferenceException occured. Shutting Down or Logoff.");
                    return String.Empty;
                }
            }
            catch (System.Exception e)
            {
                // WMI failures return an empty name, which IsUserLogon treats as no user.
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
                return String.Empty;
            }
        }

        /// <summary>
        /// ユーザーセッション上で、補助スキャンアプリを起動します。
        /// </summary>
        /// <returns>trueの場合、補助スキャンアプリの起動に成功。</returns>
        private bool ExecUIProcess()
        {
            string methodName = "FMAService.ExecUIProcess";
            trace.Info(methodName, "Start.");

            try
            {
                // MainUexeが起動していたらUIExe停止処理
                if (FMACommonLib.MutexExist(MAINU_MUTEX_NAME))
                {
                    trace.Info(methodName, "Stop UI process start.");
                    CallFMAMainURemote.MainUExit(trace);
                    
                    //MainUExe.exeが終了するのを待つ
                    checkStopProcess(MAINU_MUTEX_NAME, 5000, trace);
                    trace.Info(methodName, "Stop UI process complete.");
                }

                // エージェントの実行パス取得
                string dirPath = Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location);

                // FMAMainU.exe is expected beside this assembly and is launched with that folder
                // as its working directory.
                string pgmPath = Path.Combine(dirPath, "FMAMainU.exe");

                trace.Info(methodName, "dirPath=" + dirPath + ",pgmPath=" + pgmPath);

                // MainU.exe起動

                int procId;

                // ユーザーでログオンしているSessionがあるかを5秒間ずっと起動できるまで確認する
                int waitTime = 5000; // 全体待ち時間 ユーザーログオンして立ち上がってくるまでとりあえず約5秒間待つ

                int waitInterval = 100;

                // Retries every 100 ms for up to 5000 ms, about 50 attempts, because a session
                // that has just logged on may not accept a launch yet; the first success returns
                // true, and exhaustion or an exception returns false.
                while (waitTime > 0)
                {
                    bool flag = FMAServiceProc.ExecProgAsUser(pgmPath, String.Empty, dirPath, false, trace, out procId);

                    if (flag)
                    {
                        trace.Info(methodName, "Exec UI process on User Session success.");
                        return true;
                    }

                    trace.Info(methodName, "Exec UI process on User Session failed, so sleep start. " +
                        "waitInverval=" + waitInterval);
                    Thread.Sleep(waitInterval);
                    waitTime -= waitInterval;
                    trace.Info(methodName, "Sleep end.waitTime="+waitTime);
                }

                trace.Info(methodName, "End.");
                return false;

            }
            catch (System.Exception e)
            {
                trace.Error(methodName, "Exception occured.");
                trace.Exception(methodName, e);
            }

            return false;

        }
        /// <summary>
        /// ネットワーク接続、切断イベントハンドラです。
        /// </summary>
        /// <param name="sender">不使用</param>
        /// <param name="e">状態通知(接続/切断)</param>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            string methodName = "FMAService.NetworkChange_NetworkAvailabilityChanged";
            trace.Info(methodName, "Start. IsAvailable=" + e.IsAvailable.ToString());

            // Availability true clears the UI's network error status to None; false sets it to
            // Occured.
            if (e.IsAvailable)
            {
                // ネットワーク正常状態
                NotifyUINetworkErrorStatus(FMAgentOccured.None);

            }
            else
            {
                // ネットワーク異常状態
                NotifyUINetworkErrorStatus(FMAgentOccured.Occured);
            }

            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// IPCチャネルを登録
        /// </summary>
        private void RegisterIPCChannel()
        {
            string methodName = "FMAService.RegisterIPCChannel";
            trace.Info(methodName, "start.");

            try
            {
                // S-1-1-0 is the well-known SID for Everyone; its account name is resolved at run
                // time because that name differs with the OS language.
                string sid = "S-1-1-0";

                StringBuilder Name = new StringBuilder();
                // Each buffer's capacity is passed as its length in characters, and
                // LookupAccountSid fills Name and the domain buffer.
                uint cchName = (uint)Name.Capacity;
                StringBuilder referencedDomainName = new StringBuilder();
                uint cchReferencedDomainName = (uint)referencedDomainName.Capacity;
                SID_NAME_USE sidUse;
                IntPtr _sid = IntPtr.Zero;

                // Loads remoting settings from the service's configuration file before any channel
                // is created, with ensureSecurity off.
                RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);

                // A failed conversion or lookup throws, and the catch below rethrows it so OnStart
                // fails.
                if (!ConvertStringSidToSid(sid, ref _sid))
                {
                    trace.Info(methodName, "Sid = " + sid);
                    throw new AMException(AMExceptionType.Error,
                                AMExceptionCause.Environment,"ConvertStringSidToSid failed.");
                }
                if (!LookupAccountSid(
                    null,
                    _sid,
                    Name,
                    ref cchName,
                    referencedDomainName,
                    ref cchReferencedDomainName,
                    out sidUse))
                {
                    trace.Info(methodName, "sid=" + sid + " _sid=" + _sid);
                    throw new AMException(AMExceptionType.Error,
                                    AMExceptionCause.Environment,
                                    "LookupAccountSid failed.");
                }

                trace.Info(methodName, "AccountName=" + Name);

                IDictionary config = new Hashtable();
                // authorizedGroup limits which accounts may connect to the channel; set to the
                // resolved Everyone name, processes in any user session can reach it. name is the
                // key UnregisterIPCChannel later looks up.
                config["authorizedGroup"] = Name.ToString();
                config["portName"] = "FMRemoteInterface";
                config["name"] = IPC_CHANNEL_EVENTENTRY;

                // SetExclusiveAddressUse may change config through ref before the channel is
                // built; its result is only logged.
                bool exclusiveAddressUse = FMACommonLib.SetExclusiveAddressUse(ref config);
                trace.Info(methodName, String.Format("exclusiveAddressUse={0}", exclusiveAddressUse));

                IpcServerChannel serverChannel = new IpcServerChannel(config, null);
                // Registered with ensureSecurity false, unlike the true passed in
                // RegisterServiceRemote.
                ChannelServices.RegisterChannel(serverChannel, false);

            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "end.");
        }

        /// <summary>
        /// サービス処理用リモートオブジェクト(FMAServiceRemote)を登録し、IPCチャネル(Service_{IpcID})で公開する
        /// </summary>
        private void RegisterServiceRemote(string ipcId)
        {
            string methodName = "FMAService.RegisterServiceRemote";
            trace.Info(methodName, "start. ipcId=" + ipcId);

            // Handlers are attached to static events on FMAServiceRemote before publishing,
            // because SingleCall creates a new object for every remote call, so only handlers held
            // by the type reach each call.
            FMAServiceRemote.EventCall_execProg += FMAServiceProc.ExecProg_Handler;
            FMAServiceRemote.EventCall_execProgAsUser += FMAServiceProc.ExecProgAsUser_Handler;
            FMAServiceRemote.EventCall_execProgAsAllUsers += FMAServiceProc.ExecProgAsAllUsers_Handler;
            try
            {
                IDictionary config = new Hashtable();
                // The port name ends with the run's IPC id, so each service start publishes on a
                // new port name.
                config["portName"] = "jp.co.teldanex.fiscannerManager.Agent.Service_" + ipcId;
                ChannelServices.RegisterChannel(new IpcServerChannel(config, null), true);
                // Publishes FMAServiceRemote under that object URI; errors are logged and startup
                // continues.
                RemotingConfiguration.RegisterWellKnownServiceType(
                    typeof(FMAServiceRemote), "FMAServiceRemote", WellKnownObjectMode.SingleCall);
            }
            catch (System.Exception e)
            {
                // 公開できなくてもサービスの処理は続ける(プログラム起動要求を受けられないだけ)
                trace.Exception(methodName, e);
            }
            trace.Info(methodName, "end.");
        }

        /// <summary>
        /// IPCチャンネルを解放
        /// </summary>
        private void UnregisterIPCChannel()
        {
            string methodName = "FMAService.UnregisterIPCChannel";
            trace.Info(methodName, "start.");
            try
            {
                // Finds the channel by the name set in RegisterIPCChannel; null means none is
                // registered and nothing is done. Exceptions are rethrown and then logged by
                // OnStop's catch.
                IChannel channel = ChannelServices.GetChannel(IPC_CHANNEL_EVENTENTRY);
                if (channel != null)
                {
                    ChannelServices.UnregisterChannel(channel);
                    trace.Info(methodName, "Unregister Success.");
                }
                trace.Info(methodName, "End.");

            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
        }

        /// <summary>
        /// UI、サーバーへ自動アップデート状態通知処理を行います。
        /// </summary>
        private void NotifyUIUpdateStatus(FMAgentOccured status)
        {
            string methodName = "FMAService.NotifyUIUpdateStatus";
            trace.Info(methodName, "start. updateStatus=" + status);

            try
            {
                // Each UI notifier sets one property on the UIEventTask singleton and rethrows
                // failures after logging them.
                UIEventTask uiTask = UIEventTask.GetInstance();
                uiTask.UpdateStatus = status;
            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// スキャナ接続状態エラーの通知処理を行います。
        /// </summary>
        private void NotifyUIScannerStatus(FMAgentOccured status)
        {
            string methodName = "FMAService.NortifyUIScannerStatus";
            trace.Info(methodName, "start. Status=" + status);
            try
            {
                UIEventTask uiTask = UIEventTask.GetInstance();
                // Set by NotifyScannerStatus before any server notice is attempted.
                uiTask.ScannerConnectStatus = status;
            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// ネットワーク接続状態通知を行います。
        /// </summary>
        private void NotifyUINetworkErrorStatus(FMAgentOccured status)
        {
            string methodName = "FMAService.NotifyUINetworkErrorStatus";
            trace.Info(methodName, "start. Status=" + status);

            try
            {
                UIEventTask uiTask = UIEventTask.GetInstance();
                // Written from the network-availability handler registered in OnStart.
                uiTask.NetworkErrorStatus = status;
            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// メッセージBOXの通知処理を行います。
        /// </summary>
        private void ShowMessageBox(int eventType, string msg)
        {
            string methodName = "FMAService.ShowMessageBox";
            trace.Info(methodName, "start. eventType=" + eventType + " msg=" + msg);

            try
            {
                UIEventTask uiTask = UIEventTask.GetInstance();
                // The message is stamped with the current time together with the event type.
                uiTask.SetMessageBoxInfo(DateTime.Now, eventType, msg);
            }
            catch (System.Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// デストラクタです。
        /// </summary>
        /// <param name="disposing">trueの場合、リソースを解放する。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not from a finalizer
            // call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// サービスの設定情報を初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.CanHandleSessionChangeEvent = true;
            this.CanShutdown = true;
            this.ServiceName = "CentralAdminAgent";
        }
    }
}
