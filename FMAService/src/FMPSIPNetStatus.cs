/*
 * Watches a network-attached scanner from a background thread. Each pass reads the scanner's IP
 * and MAC addresses from an INI file under the common application data folder, and files an
 * inventory request through FMOperateReqFile when that pair changes. It then asks FMClientInfo for
 * the scanner's connection. For a network connection it maps a numeric status code to Ready or
 * Offline, and it files a status notification only when that status differs from the last one
 * sent. After construction, only the monitoring thread touches the remembered addresses and
 * status. Callers construct the object, start monitoring, then stop and join it.
 */
using System;
using System.Text;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Threading;
using System.Runtime.InteropServices;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// PSIPネットワーク状態管理クラス
    /// </summary>
    public class FMPSIPNetStatus
    {
        #region

        /// <summary>
        /// トレースファイル名
        /// </summary>
        private const string TRACE_PATH = "Logs\\FMPSIPNetStatus.log";
        /// <summary>
        /// These are the INI section and key names that GetScannerSetting reads; the file path is
        /// joined to the common application data folder on every read.
        /// </summary>
        private const string INI_SECTION_FI7300NX = "fi-7300NX";
        private const string INI_KEY_IPADDRESS = "NW_IPaddr";
        private const string INI_KEY_MACADDRESS = "NW_MACaddr";
        private const string INI_FILE_PATH = @"Fujitsu\NWSetting\nwscinfo.ini";

        #endregion

        #region メンバー変数

        /// <summary>
        /// トレース
        /// </summary>
        private AMTrace trace;

        /// <summary>
        /// 監視スレッド
        /// </summary>
        private Thread monitoringThread;

        /// <summary>
        /// 監視スレッド稼働フラグ
        /// </summary>
        private bool isMonitoringTrhead;

        /// <summary>
        /// INIファイルよりデータ読み込み
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(
                            string lpApplicationName,
                            string lpKeyName,
                            string lpDefault,
                            StringBuilder lpReturnedstring,
                            int nSize,
                            string lpFileName);

        /// <summary>
        /// 前回確認時の状態
        /// </summary>
        private FMScannerStatus oldStatus = (FMScannerStatus)(-1);

        /// <summary>
        /// 前回確認時のIPアドレス
        /// </summary>
        private string oldIPAddress = string.Empty;

        /// <summary>
        /// 前回確認時のMACアドレス
        /// </summary>
        private string oldMacAddress = string.Empty;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMPSIPNetStatus()
        {
            try
            {
                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
                string logPath = Path.Combine(
                                    FMACommonLib.GetAgentCommonAppLocation(),
                                    TRACE_PATH);
                AMTrace.Priotity priority = AMTrace.StringToProiority(agentSettingXml.PSIPNetStatusTracePriority);
                // A trace type of 2 builds the log with the day-count setting; any other value
                // uses the size and generation settings.
                if (agentSettingXml.PSIPNetStatusTraceType == 2)
                {
                    this.trace = new AMTrace(logPath, priority, agentSettingXml.PSIPNetStatusTraceDays);
                }
                else
                {
                    this.trace = new AMTrace(logPath, priority, agentSettingXml.PSIPNetStatusTraceSize, agentSettingXml.PSIPNetStatusTraceGeneration);
                }
            }
            catch (Exception)                 
            {                
                // Failures reading settings or opening the log reach the caller unchanged, so no
                // instance exists without a trace.
                throw;
            }
        }

        /// <summary>
        /// 監視スレッド起動
        /// </summary>
        public void StartMonitoringStatus()
        {
            string methodName = "FMPSIPNetStatus.StartMonitoringStatus";
            this.trace.Info(methodName, "Start.");
            try
            {
                // A second call while a thread reference exists is ignored; only
                // JoinMonitoringStatus clears the reference, so calling Start after Stop alone
                // does not restart monitoring.
                if (this.monitoringThread == null)
                {
                    // The flag is set before the thread starts so the loop's first check passes.
                    this.isMonitoringTrhead = true;
                    this.monitoringThread = new Thread(this.MonitoringStatus);
                    this.monitoringThread.Start();
                }
            }
            catch (Exception ex)
            {
                this.trace.Exception(methodName, ex);
                throw;
            }
            this.trace.Info(methodName, "End.");
        }

        /// <summary>
        /// 監視スレッド停止
        /// </summary>
        public void StopMonitoringStatus()
        {
            string methodName = "FMPSIPNetStatus.StopMonitoringStatus";
            this.trace.Info(methodName, "Start.");
            try
            {
                if (this.monitoringThread != null)
                {
                    // Clearing the flag ends the loop at its next check, and the interrupt wakes
                    // the thread from its sleep with ThreadInterruptedException; this method does
                    // not wait.
                    this.isMonitoringTrhead = false;
                    this.monitoringThread.Interrupt();
                }
            }
            catch (Exception ex)
            {
                this.trace.Exception(methodName, ex);
            }
            this.trace.Info(methodName, "End.");
        }

        /// <summary>
        /// 監視スレッド停止(Join)
        /// </summary>
        public void JoinMonitoringStatus()
        {
            string methodName = "FMPSIPNetStatus.JoinMonitoringStatus";
            this.trace.Info(methodName, "Start.");
            try
            {
                // When Stop already ran, the flag is false and no second interrupt is sent; the
                // join wait below still happens.
                if (this.isMonitoringTrhead)
                {
                    this.isMonitoringTrhead = false;
                    this.trace.Info(methodName, "request interrupt");
                    this.monitoringThread.Interrupt();
                }
                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(this.trace);
                int threadStopLimit = agentSettingXml.Task_RequestThreadWaitTime;
                this.trace.Info(methodName, string.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));
                // The wait is bounded by a millisecond limit from the agent settings and its
                // result is ignored, so the reference is cleared even if the thread is still
                // running.
                this.monitoringThread.Join(threadStopLimit);

                this.monitoringThread = null;
            }
            catch (Exception ex)
            {
                this.trace.Exception(methodName, ex);
            }
            this.trace.Info(methodName, "End.");
        }

        /// <summary>
        /// 監視スレッド処理
        /// </summary>
        private void MonitoringStatus()
        {
            string methodName = "FMPSIPNetStatus.MonitoringStatus";
            this.trace.Info(methodName, "Start.");
            try
            {
                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
                // One client-info object serves every pass, and the local address strings are
                // overwritten by each INI read.
                FMClientInfo clientInfo = new FMClientInfo(this.trace);
                string ipAddress = string.Empty;
                string macAddress = string.Empty;

                while (isMonitoringTrhead)
                {
                    // A false result means the INI read threw; the pass then skips inventory and
                    // status and only sleeps.
                    bool isSetting = this.GetScannerSetting(ref ipAddress, ref macAddress);
                    this.trace.Info(methodName, string.Format("ipAddress={0}, oldIPAddress={1}, macAddress={2}, oldMacAddress={3}", ipAddress, oldIPAddress, macAddress, oldMacAddress));
                    if (isSetting)
                    {
                        // Inventory is filed only when the address pair differs from the last one
                        // seen, which includes the first non-empty pair after start.
                        if (this.IsInventory(ipAddress, macAddress))
                        {
                            AMInventory inventory = clientInfo.GetInventory(false);
                            FMOperateReqFile operateReqFile = new FMOperateReqFile(this.trace);
                            TaskInfo taskInfo = new TaskInfo();
                            taskInfo.SendMethod = OperateTaskFile.SendMethod.InformInventory;
                            taskInfo.LogDatetime = DateTime.Now;
                            // The inventory is exported into the task data and filed with a delay
                            // argument of 0.
                            taskInfo.TaskData = inventory.Export();
                            operateReqFile.RequestTask(FMOperateReqFile.FuncType.Inventory, 0, taskInfo);
                        }

                        FMScannerConnection connection = FMScannerConnection.UnKnown;
                        // The connection type comes back through the out parameter; UnKnown is
                        // only its value before the call.
                        AMScannerStatusInfo scannerStatusInfo = clientInfo.GetScannerStatusForPSIPNet(out connection);
                        trace.Info(methodName, string.Format("connection={0}", connection));
                        // The status task is sent only for a scanner on a PSIP network connection.
                        // Otherwise the remembered status is reset, so the next PSIP pass resends
                        // the status; the addresses are kept, so no inventory is filed each pass.
                        if (scannerStatusInfo != null && connection == FMScannerConnection.Network)
                        {
                            FMScannerStatus status = this.RunFtscInfo(clientInfo);
                            trace.Info(methodName, string.Format("status={0}, oldStatus={1}", status, oldStatus));
                            if (this.IsRegisterTask(status))
                            {
                                // A status that passes the change check is either Ready, reported
                                // as Login, or Offline, reported as PowerOff, because RunFtscInfo
                                // returns nothing else that IsRegisterTask accepts.
                                scannerStatusInfo.ScannerAction = AMScannerAction.PowerOff;
                                if (status == FMScannerStatus.Ready)
                                {
                                    scannerStatusInfo.ScannerAction = AMScannerAction.Login;
                                }
                                trace.Info(methodName, string.Format("Status={0}", scannerStatusInfo.ScannerAction));
                                this.RegisterTask(scannerStatusInfo);
                            }
                        }
                        else
                        {
                            oldStatus = (FMScannerStatus)(-1);
                        }
                    }
                    // The interval comes from a settings object created once before the loop; an
                    // interrupt during this sleep raises ThreadInterruptedException and ends the
                    // thread.
                    Thread.Sleep(agentSettingXml.PSIPNetStatus_Interval);
                }
            }
            catch (ThreadInterruptedException exThreadInterrupted)
            {
                // Both catches end the thread after logging and neither rethrows, so monitoring
                // stays stopped until it is joined and started again.
                trace.Exception(methodName, exThreadInterrupted);
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
            }
            trace.Info(methodName, "End.");
        }

        /// <summary>
        /// INIファイルを確認して
        /// スキャナの設定値を取得する
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        /// <param name="macAddress">MACアドレス</param>
        /// <returns>
        /// true:IPアドレスとMACアドレスが取得できた。
        /// false:IPアドレスとMACアドレスが取得できなかった。
        /// </returns>
        private bool GetScannerSetting(ref string ipAddress, ref string macAddress)
        {
            string methodName = "FMPSIPNetStatus.GetScannerSetting";
            try
            {
                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    INI_FILE_PATH);
                // Each value is read into a 256-character buffer; GetPrivateProfileString copies
                // the empty default when the file, section or key is missing, and cuts longer
                // values to fit.
                StringBuilder sbIPaddress = new StringBuilder(256);
                GetPrivateProfileString(
                    INI_SECTION_FI7300NX, INI_KEY_IPADDRESS, string.Empty, sbIPaddress, sbIPaddress.Capacity, path);
                ipAddress = sbIPaddress.ToString();

                StringBuilder sbMacAddress = new StringBuilder(256);
                GetPrivateProfileString(
                    INI_SECTION_FI7300NX, INI_KEY_MACADDRESS, string.Empty, sbMacAddress, sbMacAddress.Capacity, path);
                macAddress = sbMacAddress.ToString();
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                // Only a thrown exception yields false; the API's return count is ignored, so
                // missing values still give true with empty strings.
                return false;
            }
            return true;
        }

        /// <summary>
        /// インベントリの要求が必要かどうか判断する
        /// </summary>
        /// <param name="ipAddress">IPアドレス</param>
        /// <param name="macAddress">MACアドレス</param>
        /// <returns>
        /// true：要求が必要
        /// false：要求が不要
        /// </returns>
        private bool IsInventory(string ipAddress, string macAddress)
        {
            // Empty values equal the initial empty fields, so a missing INI file files no
            // inventory; a change from two empty strings to a new IP and MAC returns true once,
            // then false while both stay the same.
            if (ipAddress == oldIPAddress && macAddress == oldMacAddress)
            {
                return false;
            }

            oldIPAddress = ipAddress;
            oldMacAddress = macAddress;
            // Resetting the remembered status makes the next valid status count as changed, so the
            // status is re-sent after an address change even when it is the same as before.
            oldStatus = (FMScannerStatus)(-1);
            return true;
        }

        /// <summary>
        /// スキャナの状態を取得し、結果を返す
        /// </summary>
        /// <param name="clientInfo">FMClientInfo</param>
        /// <returns>状態</returns>
        private FMScannerStatus RunFtscInfo(FMClientInfo clientInfo)
        {
            string methodName = "FMPSIPNetStatus.RunFtscInfo";
            trace.Info(methodName, "Start.");
            FMScannerStatus status = FMScannerStatus.Offline;

            var uiTask = UIEventTask.GetInstance();
            // With no user logged on, the scanner is reported Ready without being queried, which
            // the loop turns into a Login action.
            if (!uiTask.IsUserLogon)
            {
                status = FMScannerStatus.Ready;
                return status;
            }
            int errorCode =  clientInfo.GetPSIPNetScannerStatus();
            // Code 17 maps to Offline and 16 to Ready; any other code maps to the -1 value, which
            // IsRegisterTask rejects, so no status is filed and the remembered status stays as it
            // was.
            switch (errorCode)
            {
                case 17:
                    status = FMScannerStatus.Offline;                
                    break;
                case 16: 
                    status = FMScannerStatus.Ready;                
                    break;
                default:                                       
                    status = (FMScannerStatus)(-1);
                    break;
            }

            trace.Info(methodName, string.Format("End. result={0}", status));
            return status;
        }

        /// <summary>
        /// タスクの登録要求が必要かどうかを判定する
        /// </summary>
        private bool IsRegisterTask(FMScannerStatus status)
        {
            // The -1 value and UnKnown never register and leave the remembered status unchanged.
            if (status == (FMScannerStatus)(-1) || 
                status == FMScannerStatus.UnKnown)
            {
                return false;
            }

            // Only a change registers: for example Offline, Offline, Ready sends one PowerOff and
            // then one Login, since each new status is remembered before true is returned.
            if (status == oldStatus)
            {
                return false;
            }
            oldStatus = status;
            return true;
        }

        /// <summary>
        /// スキャナの状態をタスクに登録する
        /// </summary>
        private void RegisterTask(AMScannerStatusInfo statusInfo)
        {
            OperateTaskFile operateTaskFile = new OperateTaskFile(trace);
            FMOperateReqFile operateReqFile = new FMOperateReqFile(trace);
            TaskInfo taskInfo = new TaskInfo();
            // The status is exported into a NotifyScannerStatus task and filed as SendStatus with
            // a delay argument of 0, the same shape as the inventory request.
            taskInfo.SendMethod = OperateTaskFile.SendMethod.NotifyScannerStatus;
            taskInfo.LogDatetime = DateTime.Now;
            taskInfo.TaskData = statusInfo.Export();
            operateReqFile.RequestTask(FMOperateReqFile.FuncType.SendStatus, 0, taskInfo);
        }
    }
}
