/*
 * Drives the settings program's dialogs inside this process. Each form is built with the shared
 * agent's trace, its controls are found by name and filled in, and its private click handlers are
 * invoked by reflection in place of real clicks. Answering runs such a handler while a WinForms
 * timer watches for modal windows: it reads and closes message boxes and hands other dialogs to a
 * callback, so the modal loops a handler opens do not block the test. Results are checked in the
 * user settings read back through FMAUserSettingXml, in what local helper programs received (an
 * SMTP server and an SNMP trap receiver started by Receiver), and in the entries of exported cabs
 * listed with cabextract. The constructor fixes the culture to en-US and makes a temporary folder,
 * and Dispose restores the culture and deletes the folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// A program of this machine that a test talks to (the SMTP server, the SNMP manager), its output kept.
    /// </summary>
    internal sealed class Receiver : IDisposable
    {
        /// <summary>
        /// The started helper program, killed in Dispose.
        /// </summary>
        private readonly Process process;
        /// <summary>
        /// Standard output and standard error are collected into this one buffer, line by line.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();

        /// <summary>
        /// Starts the program with both output streams read asynchronously, then blocks until the
        /// ready text appears, so a test only talks to the program once it is listening. When env
        /// is given, that variable is set to an empty value in the child's environment.
        /// </summary>
        public Receiver(string file, string args, string ready, string env = null)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            if (env != null) psi.EnvironmentVariables[env] = "";
            process = Process.Start(psi);
            // The handlers run on pool threads, so every append here and every read through Output
            // takes the same lock.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Reading begins only after both handlers are attached, so no early line goes unseen.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            WaitFor(ready);
        }

        /// <summary>Waits up to half a minute for text in the output, which it returns.</summary>
        public string WaitFor(string text)
        {
            // 300 tries of 100 ms make the half minute. If the text never comes, Assert.Contains
            // fails the test and shows the output seen so far.
            for (int i = 0; i < 300 && !Output.Contains(text); i++) Thread.Sleep(100);
            Assert.Contains(text, Output);
            return Output;
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port, which is read back and released
            // at once. It is only known to be free at that moment, so the server started next must
            // claim it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Debian's python3-aiosmtpd on a free port of 127.0.0.1, printing what it receives.</summary>
        public static Receiver Smtp(out int port)
        {
            port = FreePort();
            // -u makes Python unbuffered, so each line reaches the pipe as soon as it is printed
            // and WaitFor can see "Server is listening". -l sets the listening address and port.
            return new Receiver("/usr/bin/python3", "-u -m aiosmtpd -n -d -l 127.0.0.1:" + port, "Server is listening");
        }

        /// <summary>Debian's snmptrapd on 127.0.0.1:162 (the port snmptrap sends to), logging every trap.</summary>
        public static Receiver SnmpManager(string conf)
        {
            // The configuration only turns authorization off, so traps of any community are
            // logged.
            File.WriteAllText(conf, "disableAuthorization yes\n");
            // MIBS set empty together with -M /dev/null loads no MIB files. -f keeps the program
            // in the foreground and -Lo logs to standard output, which Receiver reads.
            return new Receiver("snmptrapd", "-f -Lo -n -C -c " + conf + " -M /dev/null 127.0.0.1:162", "NET-SNMP version", "MIBS");
        }

        public void Dispose()
        {
            // Kill followed by WaitForExit ensures the program has gone, and its port is free,
            // before Dispose returns.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// The settings program FMSetting.exe: its dialogs built in this process on the tests' X server
    /// and used through their own handlers, as the buttons run them, on the fixture's installed agent.
    /// Message boxes and the dialogs a handler opens are answered while they are shown.
    /// </summary>
    [Collection("InstalledAgent")]
    public sealed class SettingTests : IDisposable
    {
        /// <summary>
        /// These flags reach the forms' private handlers and fields by reflection.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly InstalledAgent agent;
        /// <summary>
        /// The culture the thread had on entry, put back in Dispose because the constructor changes
        /// it.
        /// </summary>
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "settingtest-" + Guid.NewGuid().ToString("N"));

        public SettingTests(InstalledAgent agent)
        {
            this.agent = agent;
            TestDisplay.Use();
            // A program on Windows runs in a specific culture, as run.sh gives the program from LANG.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A new reader is made on each use, so reads after a dialog's OK see what the dialog
        /// saved, not values loaded earlier.
        /// </summary>
        private FMAUserSettingXml Settings => new FMAUserSettingXml(agent.Trace);

        /// <summary>
        /// Nested controls are searched as well and the first match is taken, so a missing name
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        /// <summary>
        /// A bool goes to Checked (check boxes and radio buttons) and any other value to Text, so
        /// ports are set as strings.
        /// </summary>
        private static void Set(Form form, string name, object value) =>
            Find(form, name).GetType().GetProperty(value is bool ? "Checked" : "Text").SetValue(Find(form, name), value);

        /// <summary>
        /// The handler is called as a button would call it, with a null sender and empty arguments.
        /// An exception inside it arrives wrapped in a TargetInvocationException.
        /// </summary>
        private static void Click(Form form, string handler) =>
            form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Runs click; every message box shown meanwhile is read and closed with its first button, every
        /// other dialog is handed to answer. Returns the messages.
        /// </summary>
        private static List<string> Answering(Action click, Action<Form> answer = null)
        {
            var messages = new List<string>();
            // Forms already dealt with. HashSet.Add returns false for them, so each window is
            // handled only once across ticks.
            var handled = new HashSet<Form>();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Only visible modal forms are handled. ToArray copies the list first, because
                    // handling a form can change OpenForms while it is being walked.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && handled.Add(f)).ToArray())
                    {
                        // Message boxes are recognised by the type name MessageBoxForm, and their
                        // text is read from the private msgbox_text field.
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add((string)form.GetType().GetField("msgbox_text", Private).GetValue(form));
                            // Setting DialogResult ends the box's modal loop, the same as pressing
                            // its first button.
                            form.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // Answered after this tick, so that the timer ticks again in the boxes it opens.
                            form.BeginInvoke(answer, form);
                        }
                    }
                };
                // A WinForms timer ticks only while a message loop runs, and the handler's modal
                // dialogs provide that loop. The timer is disposed when click returns, which stops
                // the watching.
                timer.Start();
                click();
            }
            return messages;
        }

        /// <summary>
        /// Takes the Base64 text of the MIME encoded-word in the Subject header and decodes it as
        /// ASCII.
        /// </summary>
        private static string Subject(string mail) =>
            Encoding.ASCII.GetString(Convert.FromBase64String(Regex.Match(mail, @"Subject: =\?us-ascii\?B\?(.*)\?=").Groups[1].Value));

        /// <summary>
        /// Fills the export dialog the way a user would: Load fills the list, the item whose kind
        /// field matches is chosen, and OK must show only the success box.
        /// </summary>
        private void Export(FMSaveEnvKind kind, string identifier)
        {
            var form = new FormSaveEnv(agent.Trace);
            Click(form, "FormSaveEnv_Load");
            var combo = (ComboBox)Find(form, "comboBoxSaveResource");
            // Single fails the test if no item, or more than one, carries the kind.
            combo.SelectedItem = combo.Items.Cast<object>().Single(i => (FMSaveEnvKind)i.GetType().GetField("kind").GetValue(i) == kind);
            Set(form, "textBoxIdentifier", identifier);
            Set(form, "textBoxSaveFolder", dir);
            Assert.Equal(new[] { "The settings have been exported." }, Answering(() => Click(form, "buttonOK_Click")));
        }

        /// <summary>
        /// cabextract -l lists the archive's entries as text, and the tests search that text for
        /// paths.
        /// </summary>
        private string CabList(string cab) => AgentHome.Tool("cabextract", "-l " + Path.Combine(dir, cab));

        [Fact]
        public void ServerDialogRegistersAtTheServerItReachesAndUnregisters()
        {
            using (var server = new ServerStandIn())
            {
                var form = new FormSetServ(agent.Trace);
                Set(form, "checkBoxServ", true);
                Set(form, "textBoxHost", "127.0.0.1");
                Set(form, "textBoxPort", server.Port.ToString());
                Set(form, "checkBoxAutoApply", false);
                ((NumericUpDown)Find(form, "UpDownHour")).Value = 12;
                // No message box is expected. The hour of 12 set above is saved as an update
                // interval of 720, that is 12 × 60 minutes.
                Assert.Empty(Answering(() => Click(form, "buttonOK_Click")));

                Assert.True(form.IsChgSetting);
                // The server received a GetServerInfo and an InformInventory request, and answered
                // each with 00000000 OK.
                Assert.Contains("answer: 00000000 OK", File.ReadAllText(server.ReceivedFile("GetServerInfo")));
                Assert.Contains("answer: 00000000 OK", File.ReadAllText(server.ReceivedFile("InformInventory")));
                FMAUserSettingXml settings = Settings;
                Assert.True(settings.Central_Registration && settings.Central_ServerSideRegistered);
                Assert.Equal("127.0.0.1:" + server.Port, settings.Central_Address + ":" + settings.Central_PortNumber);
                Assert.False(settings.Central_ApplyUpdateAuto);
                Assert.Equal(720, settings.Central_UpdateInterval);

                // A new dialog with the check box cleared unregisters, so both the registration
                // flag and the server-side flag end up false.
                form = new FormSetServ(agent.Trace);
                Set(form, "checkBoxServ", false);
                Click(form, "buttonOK_Click");
                Assert.False(Settings.Central_Registration || Settings.Central_ServerSideRegistered);
            }
        }

        [Fact]
        public void ServerDialogRefusesAnEmptyHostAndABadPortWithTheirMessages()
        {
            var form = new FormSetServ(agent.Trace);
            Set(form, "checkBoxServ", true);
            // A host of a single space counts as not entered.
            Set(form, "textBoxHost", " ");
            Assert.Equal(new[] { "A required item has not been entered." }, Answering(() => Click(form, "buttonOK_Click")));

            Set(form, "textBoxHost", "127.0.0.1");
            // 65536 is one past the largest port number.
            Set(form, "textBoxPort", "65536");
            Assert.Equal(new[] { "The port number is not valid." }, Answering(() => Click(form, "buttonOK_Click")));
            // Neither refused OK marks the settings as changed.
            Assert.False(form.IsChgSetting);
        }

        [Fact]
        public void WithOnlySettingTheServerIsKeptWithoutContactingIt()
        {
            // SettingOnly is a static field of SettingProgram, reached by reflection. The finally
            // block below puts it back, so later tests in the collection contact the server again.
            FieldInfo settingOnly = typeof(FormSetServ).Assembly.GetType("jp.co.teldanex.fiscannerManager.Agent.SettingProgram")
                .GetField("SettingOnly");
            using (var server = new ServerStandIn())
            {
                settingOnly.SetValue(null, true);
                try
                {
                    var form = new FormSetServ(agent.Trace);
                    Set(form, "checkBoxServ", true);
                    Set(form, "textBoxHost", "127.0.0.1");
                    Set(form, "textBoxPort", server.Port.ToString());
                    Click(form, "buttonOK_Click");
                }
                finally
                {
                    settingOnly.SetValue(null, false);
                }
                Assert.Equal(server.Port, Settings.Central_PortNumber);
                // Nothing was received: either the server's folder was never made, or it holds no
                // files.
                Assert.False(Directory.Exists(server.Received) && Directory.EnumerateFiles(server.Received).Any());
            }
        }

        [Fact]
        public void MailDialogSendsATestMailToItsRecipientsAndKeepsTheSmtpServer()
        {
            // The recipient is set beforehand, so the test mail has an address to go to.
            Settings.MailNotification_ToMailAddress = new[] { "admin@example.test" };
            using (var smtp = Receiver.Smtp(out int port))
            {
                var form = new FormSetMail(agent.Trace);
                Set(form, "checkBoxMail", true);
                Set(form, "textBoxSMTPHostName", "127.0.0.1");
                Set(form, "textBoxSMTPPortNo", port.ToString());
                Assert.Equal(new[] { "A test mail has been sent." }, Answering(() => Click(form, "buttonTestMail_Click")));

                // WaitFor returns all output up to that point, which includes the message's
                // headers.
                string mail = smtp.WaitFor("END MESSAGE");
                Assert.Contains("To: admin@example.test", mail);
                Assert.Equal("[Test] Message from Scanner Central Admin Agent", Subject(mail));
                Assert.Contains("An event occurred on the scanner connected to", mail);

                // OK after the test mail keeps the SMTP host and port in the user settings.
                Click(form, "buttonOK_Click");
                FMAUserSettingXml settings = Settings;
                Assert.True(settings.MailNotification_MailNotifyControl);
                Assert.Equal("127.0.0.1:" + port, settings.MailNotification_SMTPAddress + ":" + settings.MailNotification_SMTPPortNumber);
            }
        }

        [Fact]
        public void RecipientsAreAddedEditedAndDeletedWithTheirScannerInfoSettings()
        {
            Settings.MailNotification_ToMailAddress = new[] { "old@example.test" };
            var form = new FormSetMail(agent.Trace);
            Set(form, "checkBoxMail", true);
            Set(form, "textBoxSMTPHostName", "127.0.0.1");
            var list = (ListBox)Find(form, "listBoxToMailAddress");
            // On screen, as the main window shows it: each recipient dialog must give the input back to it.
            form.Show();

            // The added recipient sends scanner info, with one list item cleared and the scan
            // trigger chosen. The edit that follows replaces the scan trigger with the date
            // trigger.
            Assert.Empty(Answering(() => Click(form, "buttonAddToMailAddress_Click"), dialog =>
            {
                Set(dialog, "textBoxToMailAddress", "new@example.test");
                Set(dialog, "checkBoxSendScannerInfo", true);
                ((CheckedListBox)Find(dialog, "checkedListBoxScannerInfo")).SetItemChecked(2, false);
                Set(dialog, "radioButtonSendScanTrigger", true);
                Click(dialog, "buttonOK_Click");
            }));
            // The main form is enabled again, so the recipient dialog gave the input back.
            Assert.True(form.Enabled);
            list.SelectedIndex = 1;
            Assert.Equal(new[] { "The recipient settings have changed. Save the changes?" },
                Answering(() => Click(form, "buttonEditToMailAddress_Click"), dialog =>
                {
                    Set(dialog, "radioButtonSendDateTrigger", true);
                    Click(dialog, "buttonOK_Click");
                }));
            Assert.True(form.Enabled);
            // The selection is cleared first, so that only index 0, the old address, is chosen for
            // deletion.
            list.ClearSelected();
            list.SelectedIndex = 0;
            Assert.Equal(new[] { "Delete the selected mail addresses?" }, Answering(() => Click(form, "buttonDeleteToMailAddress_Click")));
            // OK saves the list, which now holds only the new address.
            Click(form, "buttonOK_Click");

            FMAUserSettingXml settings = Settings;
            Assert.Equal(new[] { "new@example.test" }, settings.MailNotification_ToMailAddress);
            SendScannerInfoMailSettings recipient = settings.GetSendScannnerInfoMailSettings("new@example.test");
            Assert.True(recipient.sendScannerInfo && recipient.name && !recipient.model);
            Assert.Equal(FMSendMailTriggerType.DateTrigger, recipient.triggerType);
        }

        [Fact]
        public void ARecipientsScanIntervalThatTheListLacksIsKeptWhenTheRecipientIsEdited()
        {
            Settings.MailNotification_ToMailAddress = new[] { "old@example.test" };
            // The interval of 2500 is set outside the dialog, and the edit below must keep it when
            // its OK handler runs.
            Settings.SetSendScannnerInfoMailSettings(new SendScannerInfoMailSettings { mailAddress = "old@example.test", scanInterval = 2500 });
            var form = new FormSetMail(agent.Trace);
            Set(form, "checkBoxMail", true);
            Set(form, "textBoxSMTPHostName", "127.0.0.1");
            ((ListBox)Find(form, "listBoxToMailAddress")).SelectedIndex = 0;

            // An exception from the dialog's OK handler is caught inside the modal loop and kept
            // here, so it fails Assert.Null below instead of being lost.
            Exception error = null;
            Assert.Equal(new[] { "The recipient settings have changed. Save the changes?" },
                Answering(() => Click(form, "buttonEditToMailAddress_Click"), dialog =>
                {
                    // After an exception, the dialog is cancelled so that the modal loop ends and
                    // the test can go on.
                    try { Click(dialog, "buttonOK_Click"); }
                    catch (Exception e) { error = e; dialog.DialogResult = DialogResult.Cancel; }
                }));
            Assert.Null(error);
            Click(form, "buttonOK_Click");
            Assert.Equal(2500, Settings.GetSendScannnerInfoMailSettings("old@example.test").scanInterval);
        }

        [Fact]
        public void RecipientDialogSendsAScannerInfoTestMail()
        {
            using (var smtp = Receiver.Smtp(out int port))
            {
                var form = new FormSetMail(agent.Trace);
                Set(form, "checkBoxMail", true);
                Set(form, "textBoxSMTPHostName", "127.0.0.1");
                Set(form, "textBoxSMTPPortNo", port.ToString());
                // The test mail is sent from the add dialog, which is then closed with Cancel by
                // setting DialogResult.
                Assert.Equal(new[] { "A test mail has been sent." }, Answering(() => Click(form, "buttonAddToMailAddress_Click"), dialog =>
                {
                    Set(dialog, "textBoxToMailAddress", "info@example.test");
                    Set(dialog, "checkBoxSendScannerInfo", true);
                    Click(dialog, "buttonTestMail_Click");
                    dialog.DialogResult = DialogResult.Cancel;
                }));

                string mail = smtp.WaitFor("END MESSAGE");
                Assert.Contains("To: info@example.test", mail);
                Assert.Equal("[Test] Message from Scanner Central Admin Agent", Subject(mail));
                // This body text is the scanner info mail, not the plain test mail of the main
                // dialog.
                Assert.Contains("This mail was sent about the scanner", mail);
            }
        }

        [Fact]
        public void TrapDialogSendsATestTrapToTheManagerAndKeepsIt()
        {
            using (var manager = Receiver.SnmpManager(Path.Combine(dir, "snmptrapd.conf")))
            {
                var form = new FormSetTrap(agent.Trace);
                Set(form, "checkBoxTrap", true);
                Set(form, "textBoxSNMPHostName", "127.0.0.1");
                // The community set here must show up in the received trap line and be saved with
                // the address.
                Set(form, "textBoxCommunity", "agents");
                Assert.Equal(new[] { "A test trap has been sent." }, Answering(() => Click(form, "buttonTestSNMP_Click")));

                string trap = manager.WaitFor("This is a test message from Scanner Central Admin Agent.");
                // The receiver's log shows an SNMP v1 trap carrying the community that was given.
                Assert.Contains("TRAP, SNMP v1, community agents", trap);

                Click(form, "buttonOK_Click");
                FMAUserSettingXml settings = Settings;
                Assert.True(settings.TrapNotification_TrapNotifyControl);
                Assert.Equal("127.0.0.1 agents", settings.TrapNotification_TrapAddress + " " + settings.TrapNotification_TrapCommunity);
            }
        }

        [Fact]
        public void AgentSettingsAreExportedIntoACab()
        {
            // The kind and the identifier give the cab name Agent_pc01.cab, read just below.
            Export(FMSaveEnvKind.AGENT, "pc01");

            string cab = CabList("Agent_pc01.cab");
            foreach (string file in new[] { "install_info.ini", "FMACheckAgentEnv.dll", "AgentSetting/FMAUser_Setting.xml", "AgentSetting/template/Mail_en.txt" })
            {
                // Every entry sits under Disc/, and the user settings and template sit under
                // Disc/AgentSetting.
                Assert.Contains("Disc/" + file, cab);
            }
            // The chosen folder is saved as the export folder.
            Assert.Equal(dir, Settings.ExportScannerSetting_SaveInFolder);

            // user settings of a newer version: the error is shown, and the dialog still lists what it exports
            string settings = agent.Home.ComApp + "FMAUser_Setting.xml", text = File.ReadAllText(settings);
            // Raising the version from 100 to 200 makes the user settings newer than the program
            // accepts.
            File.WriteAllText(settings, text.Replace(">100</Version>", ">200</Version>"));
            FormSaveEnv form = null;
            try
            {
                // The constructor itself shows the one error box, so it runs inside Answering.
                Assert.Single(Answering(() => form = new FormSaveEnv(agent.Trace)));
            }
            finally
            {
                // The original text is written back whatever happens, so later tests in the
                // collection read valid settings.
                File.WriteAllText(settings, text);
            }
            // Load still fills the list of kinds after the error.
            Click(form, "FormSaveEnv_Load");
            Assert.NotEmpty(((ComboBox)Find(form, "comboBoxSaveResource")).Items);
            form.Dispose();
        }

        /// <summary>
        /// The kinds the export dialog lists, and what it runs for ScandAll PRO, the operation panel and the TWAIN settings (FMSettingEnv),
        /// in the install folder's domain, where the version and settings libraries of the scanner software are
        /// looked for.
        /// </summary>
        private static void ExportScannerSoftware()
        {
            // The folder the test passes as InInstall's second argument is read back here as the
            // domain's arg data.
            string dir = (string)AppDomain.CurrentDomain.GetData("arg");
            // en-US is set here too, for the code run in this domain, as the test class does for
            // its own thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            using (var trace = new AMTrace(FMACommonLib.GetAgentCommonAppLocation() + "logs/AgentTests-export.log", AMTrace.Priotity.Detail, 1024, 3))
            {
                try
                {
                    var env = new FMSettingEnv(trace);
                    // Export's list: what the dialog's Load adds (a form cannot be made in this domain under Mono).
                    var offered = (Array)typeof(FMSettingEnv).GetMethod("GetSaveEnvSoftwareInfo", Private).Invoke(env, null);
                    // The kinds are joined with commas in list order. Anything thrown later
                    // replaces this result with the exception text.
                    AppDomain.CurrentDomain.SetData("result", string.Join(",", offered.Cast<object>().Select(i => i.GetType().GetField("kind").GetValue(i))));
                    ArrayList scandAll = null, sop = null;
                    env.CheckEnableExport(FMSaveEnvKind.ScandAllPRO, ref scandAll);
                    // The identifier sap gives ScandAll_sap.cab, which the test then lists.
                    env.SaveEnv(FMSaveEnvKind.ScandAllPRO, dir, "sap", scandAll);
                    env.CheckEnableSOPExport(ref sop);
                    // The first scanner found is used, and its XML, type and command names form
                    // the list for the SOP export.
                    var scanner = (FMClientInfo.FMScannerInfoForSOP)sop[0];
                    env.SaveEnv(FMSaveEnvKind.SOP, dir, "sop", new ArrayList { scanner.ScannerXmlName, scanner.ScannerTypeName, scanner.ScannerCommandName });
                    // The dialog's list for this kind is null: CheckEnableExport fills none.
                    env.SaveEnv(FMSaveEnvKind.PaperStreamIP_TWAIN, dir, "pst", null);
                }
                catch (Exception e)
                {
                    // Handed back as text: an exception leaving the domain makes Mono abort while unloading it.
                    AppDomain.CurrentDomain.SetData("result", e.ToString());
                }
            }
        }

        [Fact]
        public void ScannerSoftwareSettingsAreExportedThroughItsTools()
        {
            Environment.SetEnvironmentVariable("AGENT_SCANNER", Path.Combine(AgentHome.Root, "stubs/scanner/ours-sop.txt"));
            try
            {
                // The kinds come back in the list's order, with AGENT last. Any exception text in
                // their place fails this comparison.
                Assert.Equal("SOP,PaperStreamIP_TWAIN,PaperStreamIP_ISIS,PaperStreamCapture,ScandAllPRO,AGENT", (string)agent.InInstall(ExportScannerSoftware, dir));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AGENT_SCANNER", null);
            }
            // ScandAllExport.exe's own cab, named <version>_<LCID of the language>.
            Assert.Contains("Disc/5.2.0_9.cab", CabList("ScandAll_sap.cab"));
            Assert.Contains("Disc/FMACheckSAPEnv.dll", CabList("ScandAll_sap.cab"));
            // FjLaunch.exe's settings and settings password of the scanner.
            Assert.Matches(@"Disc/\S+\.sop\n", CabList("SOP_sop.cab"));
            Assert.Contains(".sop_password", CabList("SOP_sop.cab"));
            // The settings library's own export (setting.PSTwainEnv.*=), and the library.
            Assert.Contains("Disc/PSTwainEnv.txt", CabList("PaperStreamIP_TWAIN_pst.cab"));
            Assert.Contains("Disc/FMACheckPSTwainEnv.dll", CabList("PaperStreamIP_TWAIN_pst.cab"));
        }

        [Fact]
        public void OkWithEveryFeatureOffStopsTheAgentAndLeavesItToStartByHand()
        {
            FMAUserSettingXml settings = Settings;
            settings.MailNotification_MailNotifyControl = settings.TrapNotification_TrapNotifyControl = false;
            settings.SNMPAgentSetting_ValidSnmpAgent = false;
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // A Run entry is planted so the test can see the dialog's OK remove it.
            Registry.LocalMachine.CreateSubKey(run).SetValue("FMAMain", "FMAMainU.exe");
            var main = new FormEnvMain(agent.Trace);

            // The server dialog opened from the main window is answered with registration off,
            // which together with the settings above leaves every feature off.
            List<string> messages = Answering(() => Click(main, "buttonSetServ_Click"), dialog =>
            {
                Set(dialog, "checkBoxServ", false);
                Click(dialog, "buttonOK_Click");
            });

            Assert.Null(Registry.LocalMachine.OpenSubKey(run).GetValue("FMAMain"));
            // Start 3 is the manual start type of a Windows service.
            Assert.Equal(3, Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\CentralAdminAgent").GetValue("Start"));
            // Stopping the service itself needs the Windows service manager, which Mono lacks: its error is shown.
            Assert.Equal(new[] { "An unexpected error occurred." }, messages);
            // The main form is disposed by hand because it was never shown or closed.
            main.Dispose();
        }
    }
}
