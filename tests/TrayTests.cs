using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The tray program FMAMainU.exe started through the start script on a screen with a tray,
    /// polling the service's FMRemoteInterface (over the service's UIEventTask state) that this
    /// test serves on the service's IPC port as the service does; its menu used with the mouse.
    /// </summary>
    public sealed class TrayTests : IDisposable
    {
        private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.NonPublic;
        private static readonly Type Remote = Type.GetType("jp.co.teldanex.fiscannerManager.FMEventManager.FMRemoteInterface, FMAMainU", true);
        private static readonly Type UITask = Remote.Assembly.GetType("jp.co.teldanex.fiscannerManager.Agent.UIEventTask", true);
        private static readonly object Service = UITask.GetMethod("GetInstance", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        private readonly AgentHome agent = new AgentHome();
        private readonly Screen screen = new Screen(true);
        private readonly string port = "FMRemoteInterface-" + Guid.NewGuid().ToString("N");
        private readonly IpcServerChannel channel;
        private readonly MarshalByRefObject served = (MarshalByRefObject)Activator.CreateInstance(Remote);
        private Process tray;

        public TrayTests()
        {
            // Mono's IPC port is a socket in the temp folder; the tray's (Screen.Start) links to this test's own.
            channel = new IpcServerChannel(new Hashtable { ["portName"] = port, ["name"] = port }, null);
            AgentHome.Tool("ln", string.Format("-s \"{0}{1}\" \"{2}FMRemoteInterface\"", Path.GetTempPath(), port, Screen.TempDir(agent)));
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(served, "FMEventEntry");
            foreach (string status in new[] { "ScannerConnectStatus", "NetworkErrorStatus", "SendMailStatus", "SendTrapStatus", "ServerConnectStatus", "UpdateStatus" })
            {
                Set(status, FMAgentOccured.None);
            }
            agent.Run(out _);
            File.WriteAllText(agent.ComApp + "FMAgent_Setting.xml",
                "<FMAgent_Setting><EventMonitorTrace><TracePriority>detail</TracePriority></EventMonitorTrace></FMAgent_Setting>");
        }

        public void Dispose()
        {
            if (tray != null && !tray.HasExited) tray.Kill();
            screen.Dispose();
            RemotingServices.Disconnect(served);
            ChannelServices.UnregisterChannel(channel);
            File.Delete(Path.GetTempPath() + port);
            agent.Dispose();
        }

        private static void Set(string status, FMAgentOccured value) => UITask.GetProperty(status, Internal).SetValue(Service, value);

        private string MonitorLog => File.Exists(agent.ComApp + "logs/FMEventMonitor.log") ? Screen.Read(agent.ComApp + "logs/FMEventMonitor.log") : "";

        private void StartTray(bool registered)
        {
            File.WriteAllText(agent.ComApp + "FMAUser_Setting.xml",
                "<FMAUser_Setting><XMLInfo><Version>100</Version></XMLInfo><Central><Registration>" + (registered ? "true" : "false") + "</Registration></Central></FMAUser_Setting>");
            tray = screen.Start(agent, "FMAMainU.exe");
            Screen.WaitFor(() => MonitorLog.Contains("Change TaskBarIcon to"));
        }

        /// <summary>Opens the tray icon's menu (trayer docks it at the top right) and clicks item 0, 1 or 2.</summary>
        private void Menu(int item) => screen.Xdo("mousemove 1267 12 click 3 sleep 2 mousemove 1085 " + (25 + 22 * item) + " click 1");

        [Fact]
        public void ShowsTheScannerAndNetworkStatusOfTheServiceAsItsIcon()
        {
            Set("ScannerConnectStatus", FMAgentOccured.Occured);
            Set("NetworkErrorStatus", FMAgentOccured.Occured);
            StartTray(true);
            Assert.Contains("Change TaskBarIcon to [ServerUnconnect]", MonitorLog);

            Set("NetworkErrorStatus", FMAgentOccured.None);
            Screen.WaitFor(() => MonitorLog.Contains("Change TaskBarIcon to [Normal]"));

            Set("ScannerConnectStatus", FMAgentOccured.None);
            Screen.WaitFor(() => MonitorLog.Contains("Change TaskBarIcon to [ScannerUnconnect]"));
        }

        [Fact]
        public void ShowsTheServicesMessageBoxAndBalloonOnce()
        {
            UITask.GetMethod("SetMessageBoxInfo", Internal).Invoke(Service, new object[] { DateTime.Now, 1, "Paper jam on the scanner" });
            UITask.GetMethod("SetBalloonInfo", Internal).Invoke(Service, new object[] { 2, "Cover open" });
            StartTray(true);

            screen.Xdo("search --sync --name \"^Scanner Central Admin Agent$\"");
            Assert.Contains("Show Message Box. DateTime", MonitorLog);
            Assert.Contains("Message = Paper jam on the scanner", MonitorLog);
            Assert.Contains("Show Ballon. Level = 2 Message = Cover open", MonitorLog);
            // the service hands each one out once
            var left = (FMEventInfo)UITask.GetProperty("EventInfo", Internal).GetValue(Service);
            Assert.Null(left.GetMessageBoxInfo());
            Assert.Null(left.GetBalloonInfo());
        }

        [Fact]
        public void ApplyUpdateQueuesAnUpdateRequestForTheService()
        {
            Set("ScannerConnectStatus", FMAgentOccured.Occured);
            StartTray(true);

            Menu(2);
            Screen.WaitFor(() => File.Exists(agent.ComApp + "FMRequestTaskFile.xml")
                && Screen.Read(agent.ComApp + "FMRequestTaskFile.xml").Replace("\r", "").Contains("<Update>\n    <FuncType>Update</FuncType>"));
        }

        [Fact]
        public void ApplyUpdateIsNotOfferedToAnAgentNotRegisteredWithTheServer()
        {
            StartTray(false);
            Assert.Contains("MenuStripItem_ApplyUpdate.Enabled = false.", MonitorLog);

            Menu(2);
            Thread.Sleep(1000);
            Assert.False(File.Exists(agent.ComApp + "FMRequestTaskFile.xml"));
        }

        [Fact]
        public void OpenSettingsStartsTheSettingsProgram()
        {
            StartTray(true);

            Menu(0);
            Screen.WaitFor(() => Screen.Read(agent.ComApp + "logs/FMAMainU.log").Contains("Execute [FMSetting.exe] Success."));
        }
    }

    /// <summary>
    /// The tray's window messages, which Mono never sends (a scanner plugged in or out, and the
    /// scanner software's WM_COPYDATA), handed to FormTaskBar's WndProc.
    /// </summary>
    [Collection("InstalledAgent")]
    public class TrayMessageTests
    {
        private readonly InstalledAgent agent;

        public TrayMessageTests(InstalledAgent agent)
        {
            this.agent = agent;
            TestDisplay.Use();
        }

        /// <summary>FormTaskBar's WndProc given the message; returns the task file it leaves.</summary>
        private string Send(int msg, int wParam, byte[] lParam)
        {
            File.Delete(agent.Home.ComApp + "FMRequestTaskFile.xml");
            IntPtr data = Marshal.AllocHGlobal(lParam.Length);
            Marshal.Copy(lParam, 0, data, lParam.Length);
            using (var form = new FormTaskBar(agent.Trace))
            {
                object[] m = { Message.Create(IntPtr.Zero, msg, (IntPtr)wParam, data) };
                typeof(FormTaskBar).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, m);
            }
            Marshal.FreeHGlobal(data);
            return File.Exists(agent.Home.ComApp + "FMRequestTaskFile.xml") ? File.ReadAllText(agent.Home.ComApp + "FMRequestTaskFile.xml") : "";
        }

        /// <summary>A DEV_BROADCAST_DEVICEINTERFACE of the device class.</summary>
        private static byte[] Device(Guid deviceClass)
        {
            var bytes = new byte[32];
            BitConverter.GetBytes(32).CopyTo(bytes, 0);
            BitConverter.GetBytes(Win32.DBT_DEVTYP_DEVICEINTERFACE).CopyTo(bytes, 4);
            deviceClass.ToByteArray().CopyTo(bytes, 12);
            return bytes;
        }

        [Fact]
        public void AnImagingDevicePluggedInOrOutQueuesAnInventoryAndAStatusTask()
        {
            foreach (int change in new[] { Win32.DBT_DEVICEARRIVAL, Win32.DBT_DEVICEREMOVECOMPLETE })
            {
                string tasks = Send(Win32.WM_DEVICECHANGE, change, Device(Win32.GUID_DEVINTERFACE_IMAGE));
                Assert.Contains("<FuncType>Inventory</FuncType>", tasks);
                Assert.Contains("<FuncType>SendStatus</FuncType>", tasks);
            }
            Assert.Equal("", Send(Win32.WM_DEVICECHANGE, Win32.DBT_DEVICEARRIVAL, Device(Guid.NewGuid())));
        }

        [Fact]
        public void ScannerSoftwareDataSentWithCopyDataIsQueuedAsAnEventTask()
        {
            // COPYDATASTRUCT { dwData, cbData = 2, lpData -> 01 AB }
            IntPtr data = Marshal.AllocHGlobal(2);
            Marshal.Copy(new byte[] { 0x01, 0xAB }, 0, data, 2);
            var copyData = new byte[3 * IntPtr.Size];
            BitConverter.GetBytes(2).CopyTo(copyData, IntPtr.Size);
            (IntPtr.Size == 8 ? BitConverter.GetBytes(data.ToInt64()) : BitConverter.GetBytes(data.ToInt32())).CopyTo(copyData, 2 * IntPtr.Size);

            string tasks = Send(Win32.WM_COPYDATA, 0, copyData);
            Marshal.FreeHGlobal(data);
            Assert.Contains("<FuncType>SendSOPEvent</FuncType>", tasks);
            Assert.Contains("sopEventData=01-AB", tasks);
        }
    }

    /// <summary>
    /// A screen of its own (Xvfb; with a tray panel, trayer, when asked) for the agent's GUI programs,
    /// started through the start script and used with xdotool as a user would.
    /// </summary>
    internal sealed class Screen : IDisposable
    {
        private readonly Process xvfb, trayer;
        private readonly string display;

        public Screen(bool tray)
        {
            // The shell stops the server (and so whatever shows on it) once this process lets go of its input.
            xvfb = Spawn("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp -screen 0 1280x1024x24 & read x; kill $!\"", true);
            display = ":" + xvfb.StandardOutput.ReadLine();
            if (tray)
            {
                trayer = Spawn("trayer", "--edge top --align right --widthtype pixel --width 100 --heighttype pixel --height 24");
                Thread.Sleep(1000);
            }
        }

        private Process Spawn(string file, string args, bool input = false)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardInput = input, RedirectStandardOutput = true, RedirectStandardError = true };
            if (display != null) psi.EnvironmentVariables["DISPLAY"] = display;
            Process p = Process.Start(psi);
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>./run.sh program in the agent's folder, shown on this screen, with a temp folder of its own.</summary>
        public Process Start(AgentHome agent, string program)
        {
            var psi = new ProcessStartInfo(Path.Combine(AgentHome.Root, "run.sh"), program) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["AGENT_HOME"] = agent.Dir;
            psi.EnvironmentVariables["HOME"] = agent.Home;
            psi.EnvironmentVariables["DISPLAY"] = display;
            psi.EnvironmentVariables["TMPDIR"] = TempDir(agent);
            Process p = Process.Start(psi);
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        /// <summary>The temp folder of the agent's programs, in the agent's folder.</summary>
        public static string TempDir(AgentHome agent) => Directory.CreateDirectory(Path.Combine(agent.Dir, "tmp")).FullName + "/";

        /// <summary>Runs xdotool with the arguments on this screen (a minute at most); false if it failed.</summary>
        public bool Xdo(string args)
        {
            using (Process p = Spawn("xdotool", args))
            {
                Assert.True(p.WaitForExit(60000), "xdotool " + args);
                return p.ExitCode == 0;
            }
        }

        /// <summary>Waits up to a minute for done.</summary>
        public static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>A file that a program may be writing.</summary>
        public static string Read(string path)
        {
            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var r = new StreamReader(s))
            {
                return r.ReadToEnd();
            }
        }

        public void Dispose()
        {
            if (trayer != null) trayer.Kill();
            xvfb.StandardInput.Close();
            xvfb.WaitForExit();
        }
    }
}
