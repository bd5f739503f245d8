/*
 * Runs the agent's notification-area icon. It shows a tray icon and a context menu, polls event
 * status on a background thread, and turns each result into menu states, icon changes, message
 * boxes and balloon tips. Load sets the first icon, registers for imaging-device notifications and
 * starts the monitor thread. Every waitTime seconds that thread fetches an FMEventInfo, stores it
 * in eventInfo and passes a MainUIStat built from it to SetMainUI_Handler, whose helpers reach the
 * controls through Invoke. WndProc turns copied data and imaging-device changes into task
 * requests, and answers shutdown queries from the suspendExit flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using jp.co.teldanex.fiscannerManager.Agent.Properties;
using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;

using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public partial class FormTaskBar : Form
    {
        /// <summary>
        /// Name of the program started from the application's startup folder when the settings menu
        /// item is clicked.
        /// </summary>
        private const string SETTINGFORM_NAME = "FMSetting.exe";

        //--- Thread Start
        private AMTrace threadTrace;
        /// <summary>
        /// Trace passed in by the constructor. It logs UI-thread work and window messages, while
        /// threadTrace logs the monitor thread.
        /// </summary>
        private AMTrace trace;
        /// <summary>
        /// Loop condition of EventMonitor. It is volatile, so the monitor thread sees the false
        /// that ExitThread writes on the UI thread.
        /// </summary>
        private volatile bool canThreadExecute;
        /// <summary>
        /// Static handle to the monitor thread. EventMonitorThreadStart assigns it, and ExitThread
        /// interrupts it, joins it and checks IsAlive on it.
        /// </summary>
        static Thread monitorThread = null;
        /// <summary>
        /// Settings object built in the constructor with the main trace. ExitThread reads its join
        /// timeout from MainUThread_WaitTime.
        /// </summary>
        FMAgentSettingXml agentSettingXml;
        /// <summary>
        /// Read once in the constructor, so GetUIStat reports a server link only if registration
        /// was set at startup. A later change is not picked up by this instance.
        /// </summary>
        private bool isServerRegistered;
        /// <summary>
        /// Seconds the monitor thread sleeps between polls. The value 10 gives Thread.Sleep(10000).
        /// </summary>
        private int waitTime = 10;
        //--- Thread End

        enum ShowTaskBarIconType
        {
            /// <summary>
            /// Icon states chosen by SetMainUI_Handler. Normal is also the default value of the
            /// static PreIconType, so the first report of any other state always changes the icon.
            /// </summary>
            Normal = 0,
            NotConnectScanner = 1,
            AbnormalScanner = 2,
            FailedConnectServer = 3,
        };
        
        /// <summary>
        /// Last icon state applied. SetTaskBarIcon compares against it so that repeated reports of
        /// the same non-normal state do not reload the icon or show the balloon again.
        /// </summary>
        static ShowTaskBarIconType PreIconType;
        /// <summary>
        /// While true, MainUExit_Handler ignores exit requests and WM_QUERYENDSESSION cancels
        /// shutdown. Only SuspendMainUExit_Handler changes it.
        /// </summary>
        private bool suspendExit;
        /// <summary>
        /// Latest successful poll result. GetEventInfoList writes it and RefreshEventStatus reads
        /// it, both on the monitor thread. It stays null until the first fetch succeeds.
        /// </summary>
        private FMEventInfo eventInfo;

        /// <summary>
        /// The trace must be non-null because both settings readers receive it and it is used
        /// before the constructor returns.
        /// </summary>
        public FormTaskBar(AMTrace parentTrace)
        {
            const string funcName = "FormTaskBar.Initialize";

            InitializeComponent();
            trace = parentTrace;
            agentSettingXml = new FMAgentSettingXml(trace);
            FMAUserSettingXml agentUserSettingXml = new FMAUserSettingXml(trace);
            // The user settings object is used only for this flag and is not kept.
            isServerRegistered = agentUserSettingXml.Central_Registration;

            trace.Info(funcName, "success.");
        }

        private void FormTaskBar_Load(object sender, EventArgs e)
        {
            const string funcName = "FormTaskBar.FormTaskBar_Load";
            trace.Info(funcName, "Start");

            try
            {
                // Starts with the online icon and connected tooltip before any status has been
                // polled, which matches the default Normal in PreIconType. The first refresh
                // replaces it if the state differs.
                notifyIconMainU.Icon = new Icon(Resources.online_state, new Size(16, 16));
                notifyIconMainU.Text = Resources.ToolTip_ScannerConnect;
                notifyIconMainU.Visible = true;
                // Both items stay disabled until the first refresh enables them through
                // SetMainUI_Handler. The form itself is hidden and exists to own the tray icon and
                // receive window messages.
                MenuStripItem_ShowSetting.Enabled = false;
                MenuStripItem_ApplyUpdate.Enabled = false;
                Visible = false;

                #region DeviceNotification
                // Filter for RegisterDeviceNotification: device-interface notifications for the
                // imaging class GUID only.
                Win32.DEV_BROADCAST_DEVICEINTERFACE DevBroadcastDeviceInterface
                    = new Win32.DEV_BROADCAST_DEVICEINTERFACE();

                // dbcc_size must hold the marshalled size of the structure, because the API reads
                // the filter through that length.
                int devBroadcastDeviceInterfaceSize
                    = Marshal.SizeOf(DevBroadcastDeviceInterface);
                DevBroadcastDeviceInterface.dbcc_size = devBroadcastDeviceInterfaceSize;
                DevBroadcastDeviceInterface.dbcc_devicetype
                    = Win32.DBT_DEVTYP_DEVICEINTERFACE;
                DevBroadcastDeviceInterface.dbcc_reserved = 0;
                DevBroadcastDeviceInterface.dbcc_classguid
                    = Win32.GUID_DEVINTERFACE_IMAGE;
                DevBroadcastDeviceInterface.dbcc_name = 0;

                // The API takes a pointer, so the structure is copied into an unmanaged block of
                // exactly that size.
                IntPtr devBroadcastDeviceInterfaceBuffer
                    = Marshal.AllocHGlobal(devBroadcastDeviceInterfaceSize);

                Marshal.StructureToPtr(
                    DevBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);

                // The handle is kept on Program. Matching events arrive at this form's WndProc as
                // WM_DEVICECHANGE.
                Program._hDevNotify = Win32.RegisterDeviceNotification(
                    this.Handle, devBroadcastDeviceInterfaceBuffer,
                    Win32.DEVICE_NOTIFY_WINDOW_HANDLE);

                // A failure is only logged. The agent keeps running, but WndProc then receives no
                // imaging-device arrival or removal messages.
                if (Program._hDevNotify == IntPtr.Zero)
                {
                    trace.Info(funcName, "RegisterDeviceNotification Error.");
                }
                #endregion

                // Started last, after the icon and notifications are set up. threadTrace is
                // created inside this call, so SetMenuEnabled and SetTaskBarIcon cannot log before
                // it runs.
                EventMonitorThreadStart();
                
                trace.Info(funcName, "End");
            }
            catch (Exception ex)
            {
                // Any failure during load, including a failure to start the thread, ends the
                // application.
                trace.Exception(funcName, ex);
                Application.Exit();
            }
        }

        #region MenuStrip Event
        /// <summary>
        /// Launches the settings program as a separate process and does not wait for it. A failure
        /// to start it is logged and otherwise ignored.
        /// </summary>
        private void MenuStripItem_ShowSetting_Click(object sender, EventArgs e)
        {
            const string FUNCTION_NAME = "FormTaskBar.MenuStripItem_ShowSetting_Click";
            trace.Info(FUNCTION_NAME, "Start");

            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = @System.IO.Path.Combine(Application.StartupPath, SETTINGFORM_NAME);
                proc.Start();

                trace.Info(FUNCTION_NAME, "Execute [FMSetting.exe] Success.");
            }
            catch (Exception ex)
            {
                trace.Exception(FUNCTION_NAME, ex);
            }

            trace.Info(FUNCTION_NAME, "End");
        }

        private void MenuStripItem_ApplyUpdate_Click(object sender, EventArgs e)
        {
            const string currMethodName = "FormTaskBar.MenuStripItem_ApplyUpdate_Click";
            trace.Info(currMethodName, "Start.");

            try
            {
                // If an update process is already running, the request is refused with an
                // Error-type message, which ShowMessageBox_Handler shows with the Hand icon.
                if (FMACommonLib.ExistUpdateProc() == true)
                {
                    FMAException tmpEx = new FMAException(FMAExceptionType.Error, FMAExceptionCause.Updater_AlreadyExec);
                    ShowMessageBox_Handler(tmpEx);
                }
                else
                {
                    // Otherwise an Update task is queued through the request file, and this
                    // handler returns without waiting for the task.
                    FMOperateReqFile reqFile = new FMOperateReqFile(trace);
                    reqFile.RequestTask(FMOperateReqFile.FuncType.Update, 0);
                }
            }
            catch (Exception ex)
            {
                trace.Exception(currMethodName, ex);
            }

            trace.Info(currMethodName, "End.");
        }

        #endregion

        private delegate void DelegateSetMenuEnabled(ToolStripMenuItem menu, bool enabledItem);
        /// <summary>
        /// Sets a menu item's Enabled state from any thread. Off the UI thread it calls itself
        /// again through Invoke, which blocks until the UI thread has applied the change. It logs
        /// to threadTrace, so it works only while the monitor thread's trace exists.
        /// </summary>
        private void SetMenuEnabled(ToolStripMenuItem menu, bool enabledItem)
        {
            const string FUNCTION_NAME = "FormTaskBar.SetMenuEnabled";

            threadTrace.Detail(FUNCTION_NAME, "Start");

            if (this.InvokeRequired)
            {
                DelegateSetMenuEnabled dmei =
                    new DelegateSetMenuEnabled(SetMenuEnabled);
                this.Invoke(dmei, new object[] { menu, enabledItem });
                // Returning here skips the End log on the calling thread, because the UI-thread
                // call writes it.
                return;
            }
            else
            {
                menu.Enabled = enabledItem;
            }

            threadTrace.Detail(FUNCTION_NAME, "End.");
        }

        private delegate void DelegateSetTaskBarIcon(ShowTaskBarIconType iconType);
        /// <summary>
        /// Applies one icon state on the UI thread, using the same Invoke pattern as
        /// SetMenuEnabled. Every non-normal state changes the icon only when it differs from
        /// PreIconType.
        /// </summary>
        private void SetTaskBarIcon(ShowTaskBarIconType iconType)
        {
            const string FUNCTION_NAME = "FormTaskBar.SetTaskBarIcon";

            threadTrace.Detail(FUNCTION_NAME, "Start");

            if (this.InvokeRequired)
            {
                DelegateSetTaskBarIcon dmei =
                    new DelegateSetTaskBarIcon(SetTaskBarIcon);
                this.Invoke(dmei, new object[] { iconType });
                return;
            }
            else
            {
                try
                {
                    switch (iconType)
                    {
                        // Normal reloads the icon and tooltip on every call, with no comparison to
                        // the previous state.
                        case ShowTaskBarIconType.Normal:
                            notifyIconMainU.Icon = new Icon(Resources.online_state, new Size(16, 16));
                            notifyIconMainU.Text = Resources.ToolTip_ScannerConnect;
                            PreIconType = ShowTaskBarIconType.Normal;
                            break;
                        case ShowTaskBarIconType.NotConnectScanner:
                            if (PreIconType != ShowTaskBarIconType.NotConnectScanner)
                            {
                                notifyIconMainU.Icon = new Icon(Resources.offline, new Size(16, 16));
                                notifyIconMainU.Text = Resources.ToolTip_NotScannerConnect;
                                PreIconType = ShowTaskBarIconType.NotConnectScanner;
                            }
                            break;
                        // Uses the same offline icon and tooltip as NotConnectScanner but records
                        // its own state, so moving between these two states reloads the same icon.
                        case ShowTaskBarIconType.AbnormalScanner:
                            if (PreIconType != ShowTaskBarIconType.AbnormalScanner)
                            {
                                notifyIconMainU.Icon = new Icon(Resources.offline, new Size(16, 16));
                                notifyIconMainU.Text = Resources.ToolTip_NotScannerConnect;
                                PreIconType = ShowTaskBarIconType.AbnormalScanner;
                            }
                            break;
                        // The 500 ms error balloon appears only on entering this state. For
                        // example, three polls in a row with a failure show one balloon, and after
                        // a Normal poll the next failure shows it again.
                        case ShowTaskBarIconType.FailedConnectServer:
                            if (PreIconType != ShowTaskBarIconType.FailedConnectServer)
                            {
                                notifyIconMainU.Icon = new Icon(Resources.non_connected, new Size(16, 16));
                                notifyIconMainU.Text = Resources.ToolTip_NetworkError;
                                notifyIconMainU.ShowBalloonTip(500, "Scanner Central Admin Agent", Resources.Balloon_NetworkError, ToolTipIcon.Error);
                                PreIconType = ShowTaskBarIconType.FailedConnectServer;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Icon errors are only logged, so the monitor thread carries on with the next
                    // poll.
                    threadTrace.Exception(FUNCTION_NAME, ex);
                }
            }
            threadTrace.Detail(FUNCTION_NAME, "End.");
        }

        private delegate void ShowMsgBoxDelegete(string msg, MessageBoxIcon icon);

        /// <summary>
        /// Shows a modal message box owned by the UI thread. Off that thread it marshals itself
        /// with Invoke, which blocks the caller until the box is closed.
        /// </summary>
        private void ShowMsgBox(string msg, MessageBoxIcon icon)
        {
            const string funcName = "FormTaskBar.ShowMsgBox";
            trace.Info(funcName, "Start");
            if (this.InvokeRequired)
            {
                ShowMsgBoxDelegete dShowMsgBox =
                    new ShowMsgBoxDelegete(ShowMsgBox);
                this.Invoke(dShowMsgBox, new object[] { msg, icon });
            }
            else
            {
                // The settings and update items are hidden while the box is open and shown again
                // after it closes.
                MenuStripItem_ApplyUpdate.Visible = false;
                MenuStripItem_ShowSetting.Visible = false;
                // A temporary topmost form owns the box so it appears in front even though the
                // main form is hidden. The using block disposes that form after the box closes.
                using (Form tmpForm = new Form())
                {
                    tmpForm.Icon = Resources.online_state;
                    tmpForm.TopMost = true;
                    AMUtil.ShowLocalizedMessageBox(tmpForm, msg, "Scanner Central Admin Agent", MessageBoxButtons.OK, icon);

                }
                MenuStripItem_ApplyUpdate.Visible = true;
                MenuStripItem_ShowSetting.Visible = true;
                trace.Info(funcName, "End");
            }
        }

        /// <summary>
        /// Ends the application unless exit is suspended. Exceptions are logged and rethrown to the
        /// caller.
        /// </summary>
        internal void MainUExit_Handler()
        {
            const string funcName = "FormTaskBar.MainUExit_Handler";
            try
            {
                //--- StartLog ---
                trace.Info(funcName, "Start");

                if (this.suspendExit == false)
                {
                    Application.Exit();
                }

                //--- EndLog ---
                trace.Info(funcName, "End.");
            }
            catch (Exception ex)
            {
                trace.Exception(funcName, ex);
                throw;
            }
        }

        /// <summary>
        /// Maps a MainUIStat to the three menu items and the tray icon. It is called on the monitor
        /// thread and reaches the controls through SetMenuEnabled and SetTaskBarIcon.
        /// </summary>
        internal void SetMainUI_Handler(MainUIStat uiStat)
        {
            const string funcName = "FormTaskBar.SetMainUI_Handler";

            threadTrace.Info(funcName, string.Format("Start. {0}", uiStat.ToString()));

            //--- MenuStrip Enable ---
            if (uiStat.updateStat == UpdateStat.Start)
            {
                // Settings are blocked only while an update is in progress.
                this.SetMenuEnabled(this.MenuStripItem_ShowSetting, false);
                threadTrace.Detail(funcName, "MenuStripItem_ShowSetting.Enabled = false.");
            }
            else
            {
                this.SetMenuEnabled(this.MenuStripItem_ShowSetting, true);
                threadTrace.Detail(funcName, "MenuStripItem_ShowSetting.Enabled = true.");
            }

            // Retry is enabled only when unsent events exist.
            if (uiStat.existEventList == ExistUnsentEventStat.Exist )
            {
                this.SetMenuEnabled(this.MenuStripItem_ServerRetry, true);
                threadTrace.Detail(funcName, "MenuStripItem_ServerRetry.Enabled = true.");
            }
            else
            {
                this.SetMenuEnabled(this.MenuStripItem_ServerRetry, false);
                threadTrace.Detail(funcName, "MenuStripItem_ServerRetry.Enabled = false.");
            }

            // Apply update is enabled only when no mail, trap, server connection or update is in
            // progress and the server is linked. For example, a linked agent with updateStat Start
            // gets it disabled.
            if (uiStat.sendMailStat != SendMailStat.Start
                && uiStat.sendTrapStat != SendTrapStat.Start
                && uiStat.connectSrvStat != ConnectServerStat.Start
                && uiStat.updateStat != UpdateStat.Start
                && uiStat.linkSrvStat == LinkServerStat.Link)
            {
                this.SetMenuEnabled(this.MenuStripItem_ApplyUpdate, true);
                threadTrace.Detail(funcName, "MenuStripItem_ApplyUpdate.Enabled = true.");
            }
            else
            {
                this.SetMenuEnabled(this.MenuStripItem_ApplyUpdate, false);
                threadTrace.Detail(funcName, "MenuStripItem_ApplyUpdate.Enabled = false.");
            }

            //--- TaskBarIcon ---
            if (uiStat.connectScannerStat == ConnectScannerStat.Abnormal )
            {
                // Checks run in priority order: scanner not connected, then abnormal scanner
                // event, then any send, connect or network failure, and otherwise Normal. The
                // first match decides the icon.
                this.SetTaskBarIcon(ShowTaskBarIconType.NotConnectScanner);
                threadTrace.Detail(funcName, "Change TaskBarIcon to [ScannerUnconnect].");
            }
            else if (uiStat.connectScannerStat == ConnectScannerStat.AbnormalAboutEvent)
            {
                this.SetTaskBarIcon(ShowTaskBarIconType.AbnormalScanner);
                threadTrace.Detail(funcName, "Change TaskBarIcon to [ScannerUnconnect].");
            }
            else if (uiStat.sendMailStat == SendMailStat.Failed
                || uiStat.sendTrapStat == SendTrapStat.Failed
                || uiStat.connectSrvStat == ConnectServerStat.Failed
                || uiStat.networkStat == NetworkStat.Invalid)
            {
                this.SetTaskBarIcon(ShowTaskBarIconType.FailedConnectServer);
                threadTrace.Detail(funcName, "Change TaskBarIcon to [ServerUnconnect].");
            }
            else
            {
                this.SetTaskBarIcon(ShowTaskBarIconType.Normal);
                threadTrace.Detail(funcName, "Change TaskBarIcon to [Normal].");
            }

            threadTrace.Detail(funcName, "End");
        }

        /// <summary>
        /// Shows an agent exception's cause text with an icon chosen from its type. It runs
        /// synchronously through ShowMsgBox, so it returns only after the box is closed.
        /// </summary>
        internal void ShowMessageBox_Handler(FMAException ex)
        {
            const string funcName = "FormTaskBar.ShowMessageBox_Handler";

            trace.Info(funcName, string.Format("Start Ex = {0}", ex.Message) );

            string message = ex.GetCauseString();
            MessageBoxIcon icon = MessageBoxIcon.Hand;
            switch (ex.Type)
            {
                case FMAExceptionType.Info:
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case FMAExceptionType.Warning:
                    icon = MessageBoxIcon.Exclamation;
                    break;
                case FMAExceptionType.Error:
                case FMAExceptionType.Critical:
                // Error, Critical and any other type all fall back to the Hand icon.
                default:
                    icon = MessageBoxIcon.Hand;
                    break;
            }

            this.ShowMsgBox( message, icon );

            trace.Info(funcName, "End.");
        }

        /// <summary>
        /// Sets the flag read by MainUExit_Handler and by the WM_QUERYENDSESSION branch of WndProc.
        /// </summary>
        internal void SuspendMainUExit_Handler(bool status)
        {
            const string funcName = "FormTaskBar.SuspendMainUExit_Handler";
            trace.Info(funcName, "Start.");

            this.suspendExit = status;

            trace.Info(funcName, "End.");
        }

        /// <summary>
        /// Forwards the mode change with its retry count and interval to FMACommonLib and returns
        /// its response unchanged.
        /// </summary>
        internal FMAScanSnapModeResp SuspendScanSnapMode_Handler(FMAScanSnapMode toStat, int Retrycount, int Interval)
        {
            const string funcName = "FormTaskBar.SuspendScanSnapMode_Handler";
            trace.Info(funcName, "Start");

            FMAScanSnapModeResp resp = FMACommonLib.ScanSnapModeCtrl(toStat, Retrycount, Interval);

            trace.Info(funcName, "End.");
            return resp;
        }
      
        #region WndPorc
        /// <summary>
        /// Managed copy of the Win32 COPYDATASTRUCT. Field order and types must match the native
        /// layout for PtrToStructure to read it correctly.
        /// </summary>
        struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;

            public COPYDATASTRUCT(IntPtr p1, int p2, IntPtr p3)
            {
               dwData = p1;
               cbData = p2;
               lpData = p3;
            }

        }

        /// <summary>
        /// Intercepts copied data, imaging-device changes and session-end queries. Everything else,
        /// and any branch that does not return, falls through to the base procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const string FUNCTION_NAME = "FormTaskBar.WndProc";

            if (m.Msg == Win32.WM_COPYDATA)
            {
                trace.Info(FUNCTION_NAME, "WndProc() catch WM_COPYDATA.");
                try
                {
                      
                        // Marshal data from the unmanaged memory block to a 
                        // CopyDataStruct struct.
                        COPYDATASTRUCT  cdata = (COPYDATASTRUCT)Marshal.PtrToStructure(
                           m.LParam, typeof (COPYDATASTRUCT));

                        // Copies exactly cbData bytes from the sender's block. A zero length gives
                        // an empty array.
                        byte[] sopdata = new byte[(int)cdata.cbData];
                        Marshal.Copy(cdata.lpData, sopdata, 0, (int)cdata.cbData);

                        SOPEventInfo sopInfo = new SOPEventInfo();
                        // BitConverter.ToString writes each byte as two hex digits joined by
                        // hyphens. For example, the bytes 0x0A and 0xFF become "0A-FF".
                        sopInfo.SopEventData = BitConverter.ToString(sopdata);
                        TaskInfo tinfo = new TaskInfo();
                        tinfo.TaskData = sopInfo.Export();
                        FMOperateReqFile reqFile = new FMOperateReqFile(trace);
                        reqFile.RequestTask(FMOperateReqFile.FuncType.SendSOPEvent, 0,tinfo);
                        // A successful request returns without calling base.WndProc. An exception
                        // is logged and the message falls through to the base procedure.
                        return;
                    
                }
                catch (Exception ex)
                {
                    trace.Exception(FUNCTION_NAME, ex);
                }
            }
            else  if (m.Msg == Win32.WM_DEVICECHANGE)
            {
                trace.Info(FUNCTION_NAME, "WndProc() catch WM_DEVICECHANGE.");
                #region WM_DEVICECHANGE
                try
                {
                    // Only arrival and removal-complete events are handled. Other device-change
                    // codes are only logged.
                    if (((int)m.WParam == Win32.DBT_DEVICEARRIVAL) ||
                        ((int)m.WParam == Win32.DBT_DEVICEREMOVECOMPLETE))
                    {
                        // The common header is read first. Only when it reports a device-interface
                        // type is it valid to read the larger interface structure from the same
                        // pointer.
                        Win32.DEV_BROADCAST_HDR DevBroadcastHdr
                            = (Win32.DEV_BROADCAST_HDR)Marshal.PtrToStructure(
                            m.LParam, typeof(Win32.DEV_BROADCAST_HDR));

                        if (DevBroadcastHdr.dbch_devicetype ==
                            Win32.DBT_DEVTYP_DEVICEINTERFACE)
                        {
                            Win32.DEV_BROADCAST_DEVICEINTERFACE DevBroadcastDeviceInterface
                                = (Win32.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(
                                    m.LParam, typeof(Win32.DEV_BROADCAST_DEVICEINTERFACE));

                            // Only imaging-class interfaces trigger requests, matching the filter
                            // registered in Load.
                            if (Object.Equals(DevBroadcastDeviceInterface.dbcc_classguid, Win32.GUID_DEVINTERFACE_IMAGE))
                            {
                                if ((int)m.WParam == Win32.DBT_DEVICEARRIVAL)
                                {
                                    this.trace.Info(FUNCTION_NAME, "WM_DEVICECHANGE - " +
                                        "IMAGING DEVICE - DBT_DEVICEARRIVAL  ---> FMAMainS");

                                }
                                else
                                {
                                    this.trace.Info(FUNCTION_NAME, "WM_DEVICECHANGE - " +
                                        "IMAGING DEVICE - DBT_DEVICEREMOVECOMPLETE ---> FMAMainS");
                                }
                                // Arrival and removal both queue an Inventory task followed by a
                                // SendStatus task. The two cases differ only in the log line.
                                FMOperateReqFile reqFile = new FMOperateReqFile(trace);
                                reqFile.RequestTask(FMOperateReqFile.FuncType.Inventory, 0);
                                reqFile.RequestTask(FMOperateReqFile.FuncType.SendStatus, 0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    trace.Exception(FUNCTION_NAME, ex);
                }
                #endregion
            }
            else if (m.Msg == Win32.WM_QUERYENDSESSION)
            {
                trace.Info(FUNCTION_NAME, "WndProc() catch WM_QUERYENDSESSION.");
                if (suspendExit == false)
                {
                    trace.Info(FUNCTION_NAME, "FMAMainU is not suspended...Continue Shutdown.");
                    // The early return keeps base.WndProc from overwriting this answer. A result
                    // of 1 lets the session end, and 0 asks for it to be cancelled.
                    m.Result = (IntPtr)1;//1= OK to continue
                    trace.Info(FUNCTION_NAME, "exit WM_QUERYENDSESSION.");
                    return;
                }
                else
                {
                    trace.Info(FUNCTION_NAME, "FMAMainU is suspended...Cancel Shutdown.");
                    m.Result = (IntPtr)0;//Cancel
                    trace.Info(FUNCTION_NAME, "exit WM_QUERYENDSESSION.");
                    return;
                }
            }
            else if (m.Msg == Win32.WM_ENDSESSION)
            {
                // WM_ENDSESSION is only logged and then passed to the base procedure.
                trace.Info(FUNCTION_NAME, "catch WM_ENDSESSION " + m.WParam.ToString());
                trace.Info(FUNCTION_NAME, "exit WM_ENDSESSION.");
            }


            base.WndProc(ref m);
        }

        #endregion

        //--- Monitor Function Start
        private void EventMonitorThreadStart()
        {
            const string currMethodName = "FormTaskBar.EventMonitorThreadStart";

            // The format puts no separator before "logs", so the returned location must end with
            // one for the log to land inside that folder.
            string traceLocation = String.Format(@"{0}logs\{1}", FMACommonLib.GetAgentCommonAppLocation(), "FMEventMonitor.log");

            // A separate settings instance is read here for the thread trace options only. The
            // field of the same name is not used by this method.
            FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
            AMTrace.Priotity tracePri = AMTrace.StringToProiority(agentSettingXml.EventMonitorTracePriority);

            // Trace type 2 rotates the log by days. Any other value rotates it by size and number
            // of generations.
            if (agentSettingXml.EventMonitorTraceType == 2)
            {
                threadTrace = new AMTrace(traceLocation, tracePri
                        , agentSettingXml.EventMonitorTraceDays);
            }
            else
            {
                threadTrace = new AMTrace(traceLocation, tracePri
                        , agentSettingXml.EventMonitorTraceSize, agentSettingXml.EventMonitorTraceGeneration);
            }
            threadTrace.Info(currMethodName, "start.");

            // Set before Start so the loop's first check passes.
            canThreadExecute = true;

            try
            {
                //--- create thread & start ---
                monitorThread = new Thread(this.EventMonitor);
                // Start failures are logged and rethrown to Load, which ends the application.
                monitorThread.Start();

                threadTrace.Info(currMethodName, "thread Start Success.");
            }
            catch (Exception ex)
            {
                threadTrace.Exception(currMethodName, ex);
                throw;
            }
            threadTrace.Info(currMethodName, "end.");
        }

        /// <summary>
        /// Stops the monitor thread: it clears the loop flag, interrupts the thread, then waits a
        /// bounded time. Exceptions are logged and not rethrown.
        /// </summary>
        private void ExitThread()
        {
            const string funcName = "FormTaskBar.ExitThread";
            try
            {
                threadTrace.Info(funcName, "start.");

                //--- set "False" to Global Variavle ---
                this.canThreadExecute = false;

                // Thread.Join takes this value in milliseconds.
                int threadStopLimit = agentSettingXml.MainUThread_WaitTime;

                //sleeping now, interrupt.
                threadTrace.Info(funcName, "request interrupt");
                // Interrupt wakes a thread blocked in Sleep. If the thread is not blocked, the
                // interrupt takes effect at its next blocking call.
                monitorThread.Interrupt();

                threadTrace.Info(funcName, String.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));
                // Join returns after at most threadStopLimit milliseconds, even if the thread is
                // still running.
                monitorThread.Join(threadStopLimit);

                threadTrace.Info(funcName, "Thread Stopped.");
            }
            catch (Exception ex)
            {
                threadTrace.Info(funcName, "Error");
                threadTrace.Exception(funcName, ex);
            }
            finally
            {
                threadTrace.Info(funcName, "end.");
                // The thread trace is disposed here, after the wait, only once the monitor thread has finished.
                if (!monitorThread.IsAlive)
                {
                    threadTrace.Dispose();
                    threadTrace = null;
                }
            }
        }

        /// <summary>
        /// Poll loop of the monitor thread. Each pass fetches the event info, refreshes the UI from
        /// it, then sleeps waitTime seconds.
        /// </summary>
        private void EventMonitor()
        {
            const string funcName = "FormTaskBar.EventMonitor";
            threadTrace.Info(funcName, "start.");

            try
            {
                while (canThreadExecute == true)
                {
                    try
                    {
                        //--- GetEventInfoList ---
                        GetEventInfoList();
                        // Runs only when the fetch succeeded, because a fetch exception skips
                        // straight to the catch blocks.
                        RefreshEventStatus();
                    }
                    catch (ThreadInterruptedException ex)
                    {
                        // An interrupt that arrives during the fetch or refresh ends the loop
                        // here.
                        threadTrace.Info(funcName, "Thread interrpted.");
                        threadTrace.Exception(funcName, ex);
                        break;
                    }
                    catch (AMException)
                    {
                        // IPC failures are logged as warnings, and the loop retries after the
                        // normal sleep.
                        threadTrace.Warning(funcName, "MainU -> Service IPC Failed.");                        
                    }

                    threadTrace.Detail(funcName, string.Format("After IPC:GetEventList completed, sleeping {0} seconds.", waitTime) );
                    // Sleep sits outside the inner try, so an interrupt that arrives during it is
                    // handled by the outer catch.
                    Thread.Sleep(1000 * waitTime);
                }
            }
            catch (Exception ex)
            {
                // Any exception that is not caught inside the loop ends the thread and the
                // application.
                threadTrace.Error(funcName, "Thread Error.");
                threadTrace.Exception(funcName, ex);
                Application.Exit();
                
            }
        }

        /// <summary>
        /// Fetches the event info from the service. It stores the result only on success and
        /// rethrows any failure to EventMonitor.
        /// </summary>
        private void GetEventInfoList()
        {
            const string funcName = "FormTaskBar.GetEventInfoList";

            FMEventInfo eInfo = new FMEventInfo();

            try
            {
                FMEventRemote.GetEventInfoList(ref eInfo);
            }
            catch (Exception ex)
            {
                threadTrace.Error(funcName, "GetEventInfoList Failed.");
                threadTrace.Exception(funcName, ex);
                throw;
            }

            // On failure this line is not reached, so eventInfo keeps the previous poll's value.
            this.eventInfo = eInfo;
        }

        /// <summary>
        /// Applies the latest event info to the UI, then shows any pending message box and balloon.
        /// Exceptions are logged and rethrown to EventMonitor.
        /// </summary>
        private void RefreshEventStatus()
        {
            const string funcName = "FormTaskBar.RefreshEventStatus";

            threadTrace.Detail(funcName, "Start.");

            try
            {
                // eventInfo is null until the first successful fetch, so nothing is shown before
                // then.
                if(eventInfo == null)
                {
                    threadTrace.Detail(funcName, "Event is Nothing.");
                    return;
                }

                MainUIStat uiStat = this.GetUIStat();
                this.SetMainUI_Handler(uiStat);

                //--- MessageBox Info ---
                FMScannerMessageInfo msgInfo = this.eventInfo.GetMessageBoxInfo();
                if (msgInfo != null)
                {
                    threadTrace.Info(funcName, string.Format("Show Message Box. DateTime = {0} Message = {1}", msgInfo.EventDateTime, msgInfo.Message));
                    // The int overload shows the box on another thread, so the monitor loop is not
                    // blocked while the box is open.
                    this.ShowMessageBox_Handler( msgInfo.Level, msgInfo.Message);
                }

                //--- Balloon Info ---
                FMScannerBalloonInfo balInfo = this.eventInfo.GetBalloonInfo();
                if (balInfo != null)
                {
                    threadTrace.Info(funcName, string.Format("Show Ballon. Level = {0} Message = {1}", balInfo.Level, balInfo.Message));
                    // Shows the balloon directly, with its level mapped to an icon.
                    this.ShowBalloonTip(balInfo.Level, balInfo.Message);
                }

            }
            catch (Exception ex)
            {
                threadTrace.Exception(funcName, ex);
                throw;
            }
        }

        /// <summary>
        /// Stops the monitor thread before the form closes. Errors are logged and closing goes on.
        /// </summary>
        private void FormTaskBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            const string funcName = "FormTaskBar.FormTaskBar_FormClosing";
            trace.Info(funcName, string.Format("start. CloseReason = {0}", e.CloseReason));

            try
            {
                ExitThread();
            }
            catch(Exception ex)
            {
                trace.Exception(funcName, ex);
            }
            trace.Info(funcName, "end.");
        }

        /// <summary>
        /// Turns the flags in eventInfo into a MainUIStat. Occured maps to Start, Invalid or
        /// Connect, and any other value maps to End, Valid or Abnormal.
        /// </summary>
        private MainUIStat GetUIStat()
        {
            const string funcName = "FormTaskBar.GetUIStat";
            threadTrace.Detail(funcName, "Start.");

            MainUIStat stat = new MainUIStat();

            if (this.eventInfo.UpdateStatus == FMAgentOccured.Occured)
            {
                stat.updateStat = UpdateStat.Start;
            }
            else
            {
                stat.updateStat = UpdateStat.End;
            }

            if (this.eventInfo.NetworkErrorStatus == FMAgentOccured.Occured)
            {
                stat.networkStat = NetworkStat.Invalid;
            }
            else
            {
                stat.networkStat = NetworkStat.Valid;
            }

            // Here Occured means the scanner is connected. Anything else becomes Abnormal, which
            // SetMainUI_Handler shows as the offline icon.
            if (this.eventInfo.ScannerConnectStatus == FMAgentOccured.Occured)
            {
                stat.connectScannerStat = ConnectScannerStat.Connect;
            }
            else
            {
                stat.connectScannerStat = ConnectScannerStat.Abnormal;
            }

            if (this.eventInfo.ServerConnectStatus == FMAgentOccured.Occured)
            {
                stat.connectSrvStat = ConnectServerStat.Start;
            }
            else
            {
                stat.connectSrvStat = ConnectServerStat.End;
            }

            if (this.eventInfo.SendMailStatus == FMAgentOccured.Occured)
            {
                stat.sendMailStat = SendMailStat.Start;
            }
            else
            {
                stat.sendMailStat = SendMailStat.End;
            }

            if (this.eventInfo.SendTrapStatus == FMAgentOccured.Occured)
            {
                stat.sendTrapStat = SendTrapStat.Start;
            }
            else
            {
                stat.sendTrapStat = SendTrapStat.End;
            }

            // The link state comes from the flag read at construction, not from the event info.
            if (isServerRegistered)
            {
                stat.linkSrvStat = LinkServerStat.Link;
            }
            else
            {
                stat.linkSrvStat = LinkServerStat.NotLink;
            }

            threadTrace.Detail(funcName, "End.");
            return stat;
        }

        private delegate void ShowMsgBoxAsynchronousDelegate(int level, string message);

        /// <summary>
        /// BeginInvoke on the delegate runs ShowMsgBoxAsynchronous on a thread-pool thread, with no
        /// callback and no wait for its end. ShowMsgBox then marshals the box to the UI thread.
        /// </summary>
        private void ShowMessageBox_Handler( int level, string message)
        {
            ShowMsgBoxAsynchronousDelegate del = new ShowMsgBoxAsynchronousDelegate(ShowMsgBoxAsynchronous);
            del.BeginInvoke(level, message, null, null);
        }

        private void ShowMsgBoxAsynchronous(int level, string message)
        {
            const string funcName = "FormTaskBar.ShowMsgBoxAsynchronous";
            trace.Info(funcName, string.Format("Start Level={0} Msg={1}", level, message));

            MessageBoxIcon icon = MessageBoxIcon.Asterisk;

            // Levels 0, 1 and 2 map to Asterisk, Exclamation and Hand. Any other level keeps
            // Asterisk.
            switch (level)
            {
                case 0:
                    icon = MessageBoxIcon.Asterisk;
                    break;
                case 1:
                    icon = MessageBoxIcon.Exclamation;
                    break;
                case 2:
                    icon = MessageBoxIcon.Hand;
                    break;
            }

            this.ShowMsgBox(message, icon);

            trace.Info(funcName, "end.");
        }

        /// <summary>
        /// Shows a balloon with a 10000 ms timeout. Levels 0, 1 and 2 map to Info, Warning and
        /// Error, and other levels keep Info. Failures are only logged.
        /// </summary>
        private void ShowBalloonTip(int level, string message)
        {
            const string funcName = "FormTaskBar.ShowBalloonTip";
            trace.Info(funcName, string.Format("Start Level={0} Msg={1}", level, message));

            ToolTipIcon icon = ToolTipIcon.Info;

            try
            {
                switch (level)
                {
                    case 0:
                        icon = ToolTipIcon.Info;
                        break;
                    case 1:
                        icon = ToolTipIcon.Warning;
                        break;
                    case 2:
                        icon = ToolTipIcon.Error;
                        break;
                }

                this.notifyIconMainU.ShowBalloonTip(10000, "Scanner Central Admin Agent", message, icon);
            }
            catch (Exception ex)
            {
                trace.Exception(funcName, ex);
            }

            trace.Info(funcName, "end.");
        }
        //--- Monitor Function End
    }
}
