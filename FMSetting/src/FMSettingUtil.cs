/*
 * Runs a Windows Forms settings tool and provides the checks and service control it uses. Main
 * sets the UI culture, opens a trace log whose rotation comes from the agent setting XML, shows
 * the settings form only when that form's IsStart returns true, and disposes the trace once the
 * form closes or a step fails. The static SettingOnly flag is shared state: ControlAgent returns
 * early while it is true. FMSettingUtil validates host names and port strings by turning library
 * exceptions into FMAException causes, detects an update process that is already running, and
 * either restarts or stops the agent service depending on the saved notification flags.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;


using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Setting program.
    /// </summary>
    static class SettingProgram
    {
        /// <summary>
        /// Read by ControlAgent, which skips every start or stop step while this is true.
        /// </summary>
        public static bool SettingOnly = false;

        /// <summary> 
        /// Application main. 
        /// </summary> 
        [STAThread]
        static void Main()
        {
            //Run with the parent culture of the current culture as UI culture
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture.Parent;
            // These calls have to come before the first form is created, because WinForms rejects
            // SetCompatibleTextRenderingDefault after a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Declared outside the try so the finally block can dispose it; it stays null when
            // reading the setting XML throws before construction, which is why the null check is
            // needed.
            AMTrace trace = null;

            try
            {
                //Create log file with log(FMSetting.log) 
                string logFile = string.Format("{0}\\logs\\FMSetting.log"
                    , FMACommonLib.GetAgentCommonAppLocation());
                FMAgentSettingXml xml = new FMAgentSettingXml();
                AMTrace.Priotity priority = AMTrace.StringToProiority(xml.SettingTracePriority);
                // A trace type of 2 picks the constructor that takes a day count, and any other
                // value picks the one that takes a size and a generation count.
                if (xml.SettingTraceType == 2)
                {
                    trace = new AMTrace(logFile, priority,
                        xml.SettingTraceDays);
                }
                else
                {
                    trace = new AMTrace(logFile, priority,
                        xml.SettingTraceSize, xml.SettingTraceGeneration);
                }

                //Create and run setting form
                FormEnvMain f = new FormEnvMain(trace);
                // When IsStart returns false the message loop never starts, so Main goes straight
                // to the finally block and the process exits.
                if (f.IsStart())
                {
                    Application.Run(f);
                }
            }
            finally
            {
                if (trace != null)
                {
                    trace.Dispose();
                    trace = null;
                }
            }
        }
    }

    /// <summary>
    /// Utility class.
    /// </summary>
    class FMSettingUtil
    {
        // help file name
        internal const String HELP_FILE = "ScannerCentralAdminAgent.chm";

        // Dependence function

        /// <summary>
        /// Check whether update is started or not.
        /// </summary>
        /// <param name="caption">form caption</param>
        /// <param name="trace">trace object.</param>
        /// <returns>Update info that can be saving or not.</returns>
        public static bool IsStartedUpdate(string caption, AMTrace trace)
        {
            string funcName = "FMSettingUtil.IsStartedUpdate";
            trace.Info(funcName, string.Format("Start. caption={0}", caption));

            try
            {
                // The method returns true only after the warning box has been shown, and false
                // when no update process is found.
                if (FMACommonLib.ExistUpdateProc())
                {
                    string strMessage = Properties.Resources.ErrorAlreadyUpdateStart;
                    trace.Info(funcName, string.Format("Started Update. message={0}", strMessage));

                    AMUtil.ShowLocalizedMessageBox(strMessage,
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return true;
                }
                else
                {
                    trace.Info(funcName, "End : Don't Start Update.");
                    return false;
                }
            }
            catch (Exception e)
            {
                // A failure in the check is logged and reported as no update running, so this
                // method never throws to its caller.
                trace.Info(funcName, "End : Exception - Don't Start Update.");
                trace.Exception(funcName, e);
                return false;
            }
        }

        /// <summary>
        /// Get test scanner serial no.
        /// </summary>
        /// <param name="sourceSerialNo">source serial no.</param>
        /// <param name="destinationCode">destination code.</param>
        /// <returns>serial no.</returns>
        public static string GetSendTestSerialNo(string sourceSerialNo, string destinationCode)
        {
            // Only passes both values through to the common library, with no trace and no checks.
            return FMACommonLib.CreateScannerSerialNo(sourceSerialNo, destinationCode);
        }

        /// <summary>
        /// Check DNS host name(domain or IP address).
        /// </summary>
        /// <param name="hostName">DNS host name</param>
        /// <param name="trace">trace object.</param>
        /// <exception cref="FMAException">If check failed, exception is thrown.</exception>
        public static void CheckHostName(string hostName, AMTrace trace)
        {
            string funcName = "FMSettingUtil.CheckHostName";
            trace.Info(funcName, string.Format("Start. hostName={0}", hostName));

            // Null or empty input is reported as a missing required value (UI_NoRequirePara),
            // which is a different cause from the IncorrectFormat thrown below for text that is
            // present.
            if (String.IsNullOrEmpty(hostName))
            {
                // 未入力エラー
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            try
            {
                AMUtil.CheckIpOrFqdn(hostName);
            }
            catch (AMException e)
            {
                trace.Error(funcName, "Exception : Host name error.");
                trace.Exception(funcName, e);

                // Only AMException is translated, and the rejected host name goes into the new
                // exception; any other exception type propagates unchanged and without a log
                // entry.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat, hostName);
            }

            trace.Info(funcName, "End : Success.");
        }

        /// <summary>
        /// Check port number.
        /// </summary>
        /// <param name="strPort">Check port number string</param>
        /// <param name="defaultPort">Default port number</param>
        /// <param name="trace">trace object.</param>
        /// <returns>Port number</returns>
        /// <exception cref="FMAException">If check failed, exception is thrown.</exception>
        public static int CheckPortNumber(string strPort, int defaultPort, AMTrace trace)
        {
            string funcName = "FMSettingUtil.CheckPortNumber";
            trace.Info(funcName, string.Format("Start. port={0}", strPort));

            int nPort = defaultPort;

            // Null or empty input returns defaultPort without validation and without the end log
            // line; for example, "" with a default of 80 returns 80.
            if (String.IsNullOrEmpty(strPort))
            {
                return nPort;
            }

            try
            {
                nPort = FMACommonLib.CheckPortNumberFormat(strPort);
            }
            catch (FMAException e)
            {
                trace.Error(funcName, "Exception : PortNumber");
                trace.Exception(funcName, e);
                // A bare throw rethrows the validation error with its original stack, after it has
                // been logged.
                throw;
            }

            trace.Info(funcName, "End : Success.");
            return nPort;
        }

        // Settings change notice to an agent.

        /// <summary>
        /// Start/stop control of Agent.
        /// </summary>
        /// <param name="trace">trace object.</param>
        public static void ControlAgent(AMTrace trace)
        {
            string funcName = "FMSettingUtil.ControlAgent";
            trace.Info(funcName, "Start.");

            // 設定を反映せずに設定ツールを開いた場合は、開始しない
            if (SettingProgram.SettingOnly)
            {
                trace.Info(funcName, "End : Setting only");
                return;
            }

            try
            {
                FMAUserSettingXml agentXml = new FMAUserSettingXml(trace);
                // Any one of the four saved flags being true leads to a service reboot. Only when
                // all four are false is the main process removed from startup and the service
                // stopped.
                if ((agentXml.Central_Registration)
                    || (agentXml.MailNotification_MailNotifyControl)
                    || (agentXml.TrapNotification_TrapNotifyControl)
                    || (agentXml.SNMPAgentSetting_ValidSnmpAgent))
                {
                    // スキャナ中継が有効なら開始、無効なら停止
                    FMServiceRebooter reboot = new FMServiceRebooter(false, trace);
                    reboot.FMServiceReboot();
                }
                else
                {
                    // Startup registration is removed before the service is stopped, so even if
                    // Stop throws, the process is no longer registered for startup.
                    FMACommonLib.DeleteMainProcFromStartUp();

                    FMAServiceControl service = new FMAServiceControl();
                    service.Stop(true);
                }

                trace.Info(funcName, "End : Success.");
            }
            catch (FMAException ex)
            {
                // FMAException and every other exception are both logged and rethrown. The
                // different messages let the log tell a known agent error apart from an unexpected
                // one.
                trace.Error(funcName, "End : Failed.");
                trace.Exception(funcName, ex);
                throw;
            }
            catch (Exception e)
            {
                trace.Error(funcName, "End : Failed to internal.");
                trace.Exception(funcName, e);
                throw;
            }
        }
    }
}
