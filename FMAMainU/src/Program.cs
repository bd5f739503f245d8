using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;

using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Start of the tray program: one copy (the mutex the service checks), its trace, the IPC
    /// server through which the service drives the form, then the form.
    /// </summary>
    static class Program
    {
        private const string MUTEX_NAME = @"Global\jp.co.teldanex.fiscannerManager.Agent.MainU.Mutex";

        /// <summary>Device notification handle that FormTaskBar registers.</summary>
        internal static IntPtr _hDevNotify = IntPtr.Zero;

        [STAThread]
        static void Main()
        {
            const string funcName = "Program.Main";
            bool createdNew;

            using (Mutex mutex = new Mutex(true, MUTEX_NAME, out createdNew))
            {
                if (!createdNew)
                {
                    return;
                }

                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
                string traceLocation = String.Format(@"{0}logs\{1}", FMACommonLib.GetAgentCommonAppLocation(), "FMAMainU.log");
                AMTrace.Priotity tracePri = AMTrace.StringToProiority(agentSettingXml.MainUTracePriority);
                AMTrace trace = (agentSettingXml.MainUTraceType == 2)
                    ? new AMTrace(traceLocation, tracePri, agentSettingXml.MainUTraceDays)
                    : new AMTrace(traceLocation, tracePri, agentSettingXml.MainUTraceSize, agentSettingXml.MainUTraceGeneration);
                trace.Info(funcName, "Start");

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                FormTaskBar form = new FormTaskBar(trace);

                FMAMainURemote.EventCallMainUExit += form.MainUExit_Handler;
                FMAMainURemote.EventCallSetMainUI += form.SetMainUI_Handler;
                FMAMainURemote.EventCallShowMessageBox += form.ShowMessageBox_Handler;
                FMAMainURemote.EventCallSuspendMainUExit += form.SuspendMainUExit_Handler;
                FMAMainURemote.EventCallSuspendScanSnapMode += form.SuspendScanSnapMode_Handler;
                try
                {
                    IDictionary properties = new Hashtable();
                    properties["portName"] = String.Format(FMAMainProc.RemotePort_FMAMainU, agentSettingXml.IPCConnection_IpcID);
                    ChannelServices.RegisterChannel(new IpcServerChannel(properties, null), true);
                    RemotingConfiguration.RegisterWellKnownServiceType(
                        typeof(FMAMainURemote), FMAMainProc.RemoteUri_FMAMainU, WellKnownObjectMode.SingleCall);
                }
                catch (Exception ex)
                {
                    // Without the server the service cannot drive the tray, but the tray still
                    // polls the service for its state.
                    trace.Exception(funcName, ex);
                }

                Application.Run(form);

                trace.Info(funcName, "End");
                trace.Dispose();
            }
        }
    }
}
