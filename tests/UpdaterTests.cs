using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using jp.co.teldanex.fiscannerManager.Agent;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The updater FMAUpdaterS.exe run through the start script against the server stand-in:
    /// FindAllTask's list downloaded (MD5 checked), version-checked, installed, reported, and the
    /// state files FMAUpdateState.xml and FMAUpdateErrorState.xml written.
    /// </summary>
    public sealed class UpdaterTests : IDisposable
    {
        private readonly AgentHome agent = new AgentHome();
        private readonly ServerStandIn server = new ServerStandIn();

        public UpdaterTests()
        {
            // A PC without the manual: the start script lays out the build's output less its version library.
            string bin = Path.Combine(agent.Dir, "build/bin");
            Directory.CreateDirectory(Path.GetDirectoryName(bin));
            AgentHome.Tool("cp", string.Format("-r \"{0}bin\" \"{1}\"", Environment.GetEnvironmentVariable("BuildRoot") ?? AgentHome.Root + "/build/", bin));
            File.Delete(Path.Combine(bin, "ExtDll/InstallVer_MANUAL.dll"));
            agent.Env["BuildRoot"] = Path.Combine(agent.Dir, "build/");
            agent.Run(out _);
            File.WriteAllText(agent.ComApp + "FMAUser_Setting.xml", "<FMAUser_Setting><XMLInfo><Version>100</Version></XMLInfo><Central>"
                + "<Address>127.0.0.1</Address><PortNumber>" + server.Port + "</PortNumber><Protocol>0</Protocol></Central></FMAUser_Setting>");
            File.WriteAllText(agent.RegistryValues, File.ReadAllText(agent.RegistryValues)
                .Replace("</values>", "<value name=\"UniqueID\" type=\"string\">02fc00000001</value></values>"));
        }

        public void Dispose()
        {
            server.Dispose();
            agent.Dispose();
        }

        /// <summary>The server offers these tasks; a package name.cab holds the version library InstallVer_NAME.dll.</summary>
        private void Offer(params string[] tasks)
        {
            File.WriteAllText(server.TasksFile, ServerStandIn.Version4 + string.Concat(tasks.Select(t => "task " + t + "\n")));
            foreach (string name in tasks.Select(t => Path.GetFileNameWithoutExtension(t.Split(' ')[3])))
            {
                string dir = Path.Combine(server.Dir, name);
                Directory.CreateDirectory(dir);
                File.Copy(agent.Install + "ExtDll/InstallVer_TWAIN.dll", Path.Combine(dir, "InstallVer_" + name + ".dll"));
                AgentHome.Tool("gcab", string.Format("-c -n \"{0}.cab\" \"{1}\"", Path.Combine(server.Dir, name), Path.Combine(dir, "InstallVer_" + name + ".dll")));
            }
        }

        /// <summary>FMAUpdaterS.exe -m through the start script, with the scanner description of the stand-ins.</summary>
        private int RunUpdater(string scanner = "")
        {
            var psi = new ProcessStartInfo(Path.Combine(AgentHome.Root, "run.sh"), "FMAUpdaterS.exe -m")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["AGENT_HOME"] = agent.Dir;
            psi.EnvironmentVariables["HOME"] = agent.Home;
            psi.EnvironmentVariables["AGENT_SCANNER"] = scanner;
            psi.EnvironmentVariables["BuildRoot"] = agent.Env["BuildRoot"];
            // No screen: the updater UI it starts ends at once (Mono gives the two processes no IPC anyway).
            psi.EnvironmentVariables.Remove("DISPLAY");
            using (var p = Process.Start(psi))
            {
                p.BeginErrorReadLine();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        private string[] Received(string call) => Directory.GetFiles(server.Received, "*-" + call + "*").Select(File.ReadAllText).ToArray();

        private FMAUpdateState State(string product) => (FMAUpdateState)Enum.Parse(typeof(FMAUpdateState),
            System.Xml.Linq.XDocument.Load(agent.ComApp + "FMAUpdateState.xml").Descendants("Product")
                .Single(e => (string)e.Attribute("name") == product).Element("State").Value);

        [Fact]
        public void AnUpdateRunDownloadsInstallsAndReportsThePackageAndRecordsItsState()
        {
            Offer("18 2 4.1.0.0 MANUAL.cab");
            Assert.Equal(0, RunUpdater());

            Assert.Contains("type: 18\nid: 2\nanswer: 200", Received("Download").Single());
            Assert.Contains("  result=true\n  msg=UpdateExec_Success\n", Received("NotifyResult").Single());
            Assert.Contains("  type=18\n  id=2\n", Received("NotifyResult").Single());
            Assert.Equal(FMAUpdateState.UpdateNotifyFinished, State("MANUAL"));
            Assert.True(File.Exists(agent.Install + "ExtDll/InstallVer_MANUAL.dll"));
        }

        [Fact]
        public void AReleaseAlreadyReportedIsNotDownloadedAgain()
        {
            Offer("18 2 4.1.0.0 MANUAL.cab");
            Assert.Equal(0, RunUpdater());
            Assert.Equal(0, RunUpdater());

            Assert.Equal(2, Received("FindAllTask").Length);
            Assert.Single(Received("Download"));
        }

        [Fact]
        public void APackageWhoseMD5DiffersIsRetriedThenLeftForTheNextRunAndNothingIsInstalled()
        {
            // The stand-in serves the first package of a release; FindAllTask's last line gives another MD5.
            Offer("18 2 4.1.0.0 MANUAL.cab", "18 2 4.1.0.0 OTHER.cab");
            Assert.Equal(0, RunUpdater());

            Assert.Equal(4, Received("Download").Length);
            Assert.Empty(Received("NotifyResult"));
            Assert.Equal(FMAUpdateState.DownloadNothing, State("MANUAL"));
            Assert.Contains("<ModuleType>MANUAL</ModuleType><NetworkErrorType>-1</NetworkErrorType><NetworkErrorCount>1</NetworkErrorCount>",
                File.ReadAllText(agent.ComApp + "FMAUpdateErrorState.xml").Replace(" ", "").Replace("\n", ""));
            Assert.False(File.Exists(agent.Install + "ExtDll/InstallVer_MANUAL.dll"));
        }

        [Fact]
        public void APackageNoLaterThanTheInstalledVersionIsNotAppliedAndReportedAsSuch()
        {
            string scanner = Path.Combine(agent.Dir, "scanner.txt");
            File.WriteAllText(scanner, "install.TWAIN=2 4.1.0.0 4.1.0.0 3\n");
            Offer("9 5 4.1.0.0 TWAIN.cab");
            Assert.Equal(0, RunUpdater(scanner));

            Assert.Contains("  result=true\n  msg=UpdateExec_CannotApply\n", Received("NotifyResult").Single());
            Assert.Equal(FMAUpdateState.UpdateNotifyFinished, State("TWAIN"));
        }

        [Fact]
        public void AFailedInstallIsReportedAndCountedAndPastThreeFailuresTheProductIsNoLongerTried()
        {
            File.WriteAllText(agent.ComApp + "FMAUpdateErrorState.xml", "<FMAUpdateErrorState><ModuleData><ModuleType>MANUAL</ModuleType>"
                + "<NetworkErrorType>0</NetworkErrorType><NetworkErrorCount>0</NetworkErrorCount><UpdateErrorType>-1</UpdateErrorType>"
                + "<UpdateErrorCount>3</UpdateErrorCount></ModuleData></FMAUpdateErrorState>");
            // A package without its version library cannot be checked.
            Offer("18 2 4.1.0.0 MANUAL.cab");
            File.Copy(agent.Install + "FMADevice_Setting.xml", Path.Combine(server.Dir, "MANUAL", "InstallVer_MANUAL.dll"), true);
            AgentHome.Tool("gcab", string.Format("-c -n \"{0}/MANUAL.cab\" \"{0}/MANUAL/InstallVer_MANUAL.dll\"", server.Dir));
            Assert.Equal(0, RunUpdater());
            Assert.Equal(0, RunUpdater());

            Assert.Contains("  result=false\n  evtid=9\n  msg=UpdateExec_Failed\n", Received("NotifyResult").Single());
            Assert.Single(Received("Download"));
            Assert.Equal(FMAUpdateState.UpdateExec_Failed, State("MANUAL"));
            Assert.Contains("<UpdateErrorCount>4</UpdateErrorCount>", File.ReadAllText(agent.ComApp + "FMAUpdateErrorState.xml"));
        }
    }
}

namespace AgentTests
{
    /// <summary>
    /// An X server (Xvfb) for the forms that in-process tests show; it runs until this process ends
    /// (its shell reads the input this process holds open). Mono's WinForms opens the display that
    /// DISPLAY names once, at its first use, so DISPLAY names this server only then.
    /// </summary>
    internal static class TestDisplay
    {
        private static Process xvfb;

        public static void Use()
        {
            if (xvfb != null) return;
            xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp -screen 0 1024x768x24 & read x; kill $!\"")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            xvfb.BeginErrorReadLine();
            string display = Environment.GetEnvironmentVariable("DISPLAY");
            Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            try
            {
                new Form().Dispose();
            }
            finally
            {
                Environment.SetEnvironmentVariable("DISPLAY", display);
            }
        }
    }

    /// <summary>
    /// The updater UI's form (FormUpdMain) driven in-process as the updater drives it over IPC
    /// (FMAUpdaterUIRemote: the update list, then the dialog), answered with its buttons; its answer is
    /// what it hands the updater (FMAUpdaterExecRemote.setControlExecProc).
    /// </summary>
    [Collection("InstalledAgent")]
    public class UpdaterUITests
    {
        private const BindingFlags Internal = BindingFlags.Instance | BindingFlags.NonPublic;
        // The fixture points this process's registry at an installed agent, where the form writes its trace.
        public UpdaterUITests(InstalledAgent agent)
        {
            TestDisplay.Use();
        }

        /// <summary>
        /// The dialog for one update (MANUAL) in the state stat, then the button click ("Left" or "Right")
        /// clicked; the result is the subject, the buttons, the row with its status image before and after
        /// the click, and the form's answer.
        /// </summary>
        private static string[] Dialog(UpdDlgKind kind, UpdExeStat stat, string click = null)
        {
            // A program on Windows runs in a specific culture (AMUtil.GetParentCulture never ends on the invariant one).
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            try
            {
                return Dialog(new FormUpdMain(), kind, stat, click);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }

        private static string[] Dialog(FormUpdMain form, UpdDlgKind kind, UpdExeStat stat, string click)
        {
            Type type = typeof(FormUpdMain);
            Func<string, Control> control = name => form.Controls.Find(name, true)[0];
            type.GetField("updUIList", Internal).SetValue(form, new List<UpdateUI>
                { new UpdateUI { prodId = FMAUpdateProductId.MANUAL, execStat = stat, DspInf = "4.1.0.0" } });
            type.GetField("updUICntl", Internal).SetValue(form, new UpdateUIControl { curDlgKind = kind });
            type.GetMethod("showUpdDlg_Handler", Internal).Invoke(form, new object[] { kind });
            type.GetMethod("chgIconOnUpdList_Handler", Internal).Invoke(form, null);
            ListViewItem row = ((ListView)control("listViewUpdate")).Items[0];
            var shown = new List<string> { control("labelSubject").Text, control("buttonLeft").Visible ? control("buttonLeft").Text : "",
                control("buttonRight").Text, row.Text, row.StateImageIndex.ToString() };
            if (click != null)
            {
                type.GetMethod("button" + click + "_Click", Internal).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            shown.Add(row.StateImageIndex.ToString());
            shown.Add(((int)type.GetMethod("getControlExecProc_Handler", Internal).Invoke(form, null)).ToString());
            type.GetMethod("endUpdDlg_Handler", Internal).Invoke(form, null);
            return shown.ToArray();
        }

        private static string Answer(ControlExecProc answer) => ((int)answer).ToString();

        [Fact]
        public void ShowsTheDownloadOfEachUpdateInItsRow()
        {
            string[] shown = Dialog(UpdDlgKind.Downloading, UpdExeStat.Downloading);
            Assert.Equal(new[] { "Downloading updates", "", "Stop", FMACommonLib.GetUpdateKindName(FMAUpdateProductId.MANUAL), "1" },
                shown.Take(5));
        }

        [Fact]
        public void AcceptsOrDeclinesTheUpdatesThatAreReady()
        {
            string[] accepted = Dialog(UpdDlgKind.UpdateReady, UpdExeStat.ExecWaiting, "Left");
            Assert.Equal(new[] { "Updates ready", "Update now", "Later" }, accepted.Take(3));
            Assert.Equal(Answer(ControlExecProc.Execute), accepted[6]);

            Assert.Equal(Answer(ControlExecProc.Stop), Dialog(UpdDlgKind.UpdateReady, UpdExeStat.ExecWaiting, "Right")[6]);
        }

        [Fact]
        public void StoppingADownloadResetsItsRowAndTellsTheUpdater()
        {
            string[] stopped = Dialog(UpdDlgKind.Downloading, UpdExeStat.Downloading, "Right");
            Assert.Equal("0", stopped[5]);
            Assert.Equal(Answer(ControlExecProc.Stop), stopped[6]);
        }

        [Fact]
        public void AsksToRestartTheComputer()
        {
            string[] restart = Dialog(UpdDlgKind.Reboot, UpdExeStat.EndNormal, "Left");
            Assert.Equal(new[] { "Restart required", "Restart now", "Later" }, restart.Take(3));
            Assert.Equal("7", restart[4]);
            Assert.Equal(Answer(ControlExecProc.Execute), restart[6]);
        }
    }
}
