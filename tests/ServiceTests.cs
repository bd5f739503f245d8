using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// One run of the agent service FMAService.exe under mono-service through the start script
    /// (./run.sh --service, then --stop), against the server stand-in, Debian's SMTP server
    /// (python3-aiosmtpd) and Debian's snmptrapd, each on a free port of 127.0.0.1. The run is kept
    /// for the tests to read: the service's trace logs, the request file, what the stand-ins got.
    /// </summary>
    public class ServiceRun : IDisposable
    {
        public readonly AgentHome Agent = new AgentHome();
        public readonly ServerStandIn Server;
        public readonly string Mail, Traps, Requests;
        private readonly Receiver smtp, trapd;
        private readonly string trapLog;

        /// <param name="serverState">the stand-in's state at the start ("ok", "busy")</param>
        /// <param name="agentSettings">elements added to FMAgent_Setting.xml</param>
        /// <param name="requests">requests in the request file at the start</param>
        /// <param name="whileRunning">runs once the service is started (with this run)</param>
        /// <param name="done">the run stops once this holds (or after a minute)</param>
        public ServiceRun(string serverState, string agentSettings, RequestTaskItem[] requests, Action<ServiceRun> whileRunning, Func<ServiceRun, bool> done)
        {
            try
            {
                Server = new ServerStandIn("state " + serverState + "\ninfo MajorVersion=4\ninfo MinorVersion=0\n"
                    + "info StatusMonitorUse=true\ninfo SendErrorStatusUse=true\ninfo OSLanguage=en\n");
                smtp = Receiver.Smtp(out int smtpPort);
                int trapPort = Receiver.FreePort();
                trapLog = Path.Combine(Agent.Dir, "traps.log");
                string trapConf = Path.Combine(Agent.Dir, "snmptrapd.conf");
                Directory.CreateDirectory(Agent.Dir);
                File.WriteAllText(trapConf, "disableAuthorization yes\n");
                trapd = new Receiver("/usr/sbin/snmptrapd", string.Format("-f -Lo -C -c \"{0}\" -Lf \"{1}\" -M /dev/null -m \"\" udp:127.0.0.1:{2}", trapConf, trapLog, trapPort), "NET-SNMP version");

                // a PV-3100 whose pick roller is past its life (a consumable event), 48210 pages scanned
                string scanner = Path.Combine(Agent.Dir, "scanner.txt");
                File.WriteAllText(scanner, File.ReadAllText(Path.Combine(AgentHome.Root, "stubs/scanner/ours-sop.txt"))
                    .Replace("ftsc.nb_pick=48210", "ftsc.nb_pick=250000").Replace("ftsc.nb_wn_pick=0", "ftsc.nb_wn_pick=1"));
                Agent.Env["AGENT_SCANNER"] = scanner;
                Agent.Env["TMPDIR"] = Path.Combine(Agent.Dir, "tmp");  // Mono's IPC ports: this agent's own
                Directory.CreateDirectory(Agent.Env["TMPDIR"]);
                Agent.Run(out _);
                File.WriteAllText(Agent.ComApp + "FMAUser_Setting.xml", "<FMAUser_Setting><XMLInfo><Version>100</Version></XMLInfo>"
                    + "<Central><Registration>true</Registration><Address>127.0.0.1</Address><PortNumber>" + Server.Port
                    + "</PortNumber><Protocol>0</Protocol><UpdateInterval>60</UpdateInterval><UpdateDelayTime>0</UpdateDelayTime></Central>"
                    + "<MailNotification><MailNotifyControl>true</MailNotifyControl><ToMailAddress>admin@example.com</ToMailAddress>"
                    + "<FromMailAddress>agent@example.com</FromMailAddress><SMTPAddress>127.0.0.1</SMTPAddress><SMTPPortNumber>" + smtpPort
                    + "</SMTPPortNumber><parentLCID>9</parentLCID><NotifyScannerInfo Address=\"admin@example.com\"><SendScannerInfo>true</SendScannerInfo>"
                    + "<SendTrigger>1</SendTrigger><ScanInterval>1000</ScanInterval><LastNotifyThroughput>1000</LastNotifyThroughput></NotifyScannerInfo>"
                    + "</MailNotification><TrapNotification><TrapNotifyControl>true</TrapNotifyControl><TrapAddress>127.0.0.1:" + trapPort
                    + "</TrapAddress><TrapCommunity>public</TrapCommunity></TrapNotification>"
                    + "<SNMPAgentSetting><ValidSnmpAgent>true</ValidSnmpAgent></SNMPAgentSetting></FMAUser_Setting>");
                File.WriteAllText(Agent.ComApp + "FMAgent_Setting.xml", "<FMAgent_Setting><XMLInfo><Version>100</Version></XMLInfo>"
                    + "<Collision><ServiceStartWaitRandomTime>0</ServiceStartWaitRandomTime><ServiceStopWaitRandomTime>0</ServiceStopWaitRandomTime>"
                    + "<UpdateScheduleWaitRandomTime>0</UpdateScheduleWaitRandomTime></Collision>"
                    + "<Task><EventCheckInterval>500</EventCheckInterval><RequestCheckInterval>500</RequestCheckInterval></Task>"
                    + agentSettings + "</FMAgent_Setting>");
                var tasks = new RequestTasks();
                tasks.requestTasks.AddRange(requests);
                using (var file = File.Create(Agent.ComApp + "FMRequestTaskFile.xml"))
                    new XmlSerializer(typeof(RequestTasks)).Serialize(file, tasks);

                Assert.Equal(0, Agent.Run(out string output, "--service", "FMAService.exe"));
                try
                {
                    whileRunning?.Invoke(this);
                    for (int i = 0; i < 120 && !done(this); i++) Thread.Sleep(500);
                }
                finally
                {
                    Agent.Run(out output, "--stop", "FMAService.exe");
                }
                Thread.Sleep(1000);
                Mail = smtp.Output;
                Traps = File.Exists(trapLog) ? File.ReadAllText(trapLog) : "";
                Requests = Read(Agent.ComApp + "FMRequestTaskFile.xml.tmp");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>A trace log of the service (comapp/logs), as it stands.</summary>
        public string Log(string name) => Read(Agent.ComApp + "logs/" + name);

        /// <summary>What the server stand-in got of that call, one text per call.</summary>
        public string[] Received(string call) => Directory.Exists(Server.Received)
            ? Directory.GetFiles(Server.Received, "*-" + call + "*").OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];

        public string MailSoFar => smtp.Output;
        public string TrapsSoFar => Read(trapLog);

        private static string Read(string file)
        {
            if (!File.Exists(file)) return "";
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(s).ReadToEnd();
        }

        public void Dispose()
        {
            smtp?.Dispose();
            trapd?.Dispose();
            Server?.Dispose();
            Agent.Dispose();
        }
    }

    /// <summary>
    /// The service's jobs in one run: start (server information, worker threads), registration and
    /// inventory, the request runner answering requests (the agent's own: a consumable event with
    /// alert mail, trap and status to the server, the scanner-info mail by scan count; queued before
    /// the start: a paper jam of the scanner, a type no case handles, a support-status notice due
    /// in an hour), the automatic update check, and stop (threads joined, "offline" sent).
    /// </summary>
    public class ServiceJobRun : ServiceRun
    {
        public ServiceJobRun() : base("ok", "", new[] { new RequestTaskItem(FMOperateReqFile.FuncType.NotifySupportStatus, 3600000, null),
            new RequestTaskItem(FMOperateReqFile.FuncType.MasterUpdate, 0, null), new RequestTaskItem(FMOperateReqFile.FuncType.SendSOPEvent, 15000, PaperJam()) },
            null, run => run.MailSoFar.Split(new[] { "END MESSAGE" }, StringSplitOptions.None).Length > 3 && run.TrapsSoFar.Contains("consumable")
                && run.TrapsSoFar.Contains("Error,") && run.Received("NotifyScannerStatus").Length > 1 && run.Received("FindAllTask").Length > 0)
        {
        }

        /// <summary>
        /// The scanner's SOP event of a paper jam (sense 3, ASC 0x80, ASCQ 1), as the driver hands it in;
        /// due once the agent has taken the scanner's inventory (events are told by its vendor).
        /// </summary>
        private static TaskInfo PaperJam()
        {
            byte[] sop = new byte[28];
            Encoding.ASCII.GetBytes("PV-3100").CopyTo(sop, 0);
            sop[20] = 0x03; sop[21] = 0x80; sop[22] = 0x01;
            return new TaskInfo { TaskData = new SOPEventInfo { SopEventData = BitConverter.ToString(sop) }.Export() };
        }
    }

    public class ServiceTests : IClassFixture<ServiceJobRun>
    {
        private readonly ServiceJobRun run;

        public ServiceTests(ServiceJobRun run)
        {
            this.run = run;
        }

        /// <summary>Requests of the request file FMRequestTaskFile.xml, as FMOperateReqFile keeps them.</summary>
        internal static FMOperateReqFile.FuncType[] RequestTypes(string xml)
        {
            if (xml == "") return new FMOperateReqFile.FuncType[0];
            var tasks = (RequestTasks)new XmlSerializer(typeof(RequestTasks)).Deserialize(new StringReader(xml));
            return tasks.requestTasks.Cast<RequestTaskItem>().Select(t => t.FuncType).ToArray();
        }

        [Fact]
        public void StartChecksTheServerAndStartsTheWorkers()
        {
            Assert.NotEmpty(run.Received("GetServerInfo"));
            Assert.True(File.Exists(run.Agent.ComApp + "FMARegisted_ServerInfo.xml"));
            Assert.Equal(5, run.Log("FMAService.log").Split(new[] { "thread start complete." }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void TheAgentRegistersWithItsInventory()
        {
            string inventory = run.Received("InformInventory").First();
            Assert.Contains("  type=PV-3100", inventory);
            // ScandAll PRO's external information, from its version library (external.SCANDALL=).
            Assert.Contains("  scandallproexternalinfo=OCR add-in 2.1\n", inventory);
            // The TWAIN driver's version, under release type 9's key.
            Assert.Contains("  currenttwaindriver=3.1.0\n", inventory);
            Assert.Contains("<ManagedStatus>1</ManagedStatus>", File.ReadAllText(run.Agent.ComApp + "FMManagedStatus.xml"));
        }

        [Fact]
        public void AConsumableEventIsAnsweredWithMailTrapAndStatus()
        {
            Assert.Contains("A scanner consumable is past its replacement point. (Consumable: Pick roller unit)", run.Mail);
            Assert.Contains("STRING: \"", run.Traps);
            Assert.Contains(",PV-3100,PV31A00123,Warning,-,A scanner consumable is past its replacement point.", run.Traps);
            Assert.Contains(run.Received("NotifyScannerStatus"), s => s.Contains("  errStatus=3") && s.Contains("  type=Warning"));
        }

        [Fact]
        public void AHardErrorOfTheScannerIsAnsweredAsTheSendErrorListSays()
        {
            Assert.Contains("Message code  : 00038001", run.Mail);
            Assert.Contains(",PV-3100,PV31A00123,Error,00038001,An error occurred on the scanner.", run.Traps);
            Assert.Contains(run.Received("NotifyScannerStatus"), s => s.Contains("  errStatus=1") && s.Contains("  code=229377"));
        }

        [Fact]
        public void TheScannerInfoMailGoesWhenTheScanCountIsReached()
        {
            Assert.Contains("Pick roller (pages / limit) : 250000 / 200000", run.Mail);
            // Each installed software's version once, the agent's among them.
            foreach (string mail in run.Mail.Split(new[] { "END MESSAGE" }, StringSplitOptions.None).Where(m => m.Contains("Pick roller (pages / limit)")))
            {
                string[] software = mail.Split('\n').Where(l => l.Contains("  : ")).Select(l => l.Trim()).ToArray();
                Assert.Contains("Scanner Central Admin Agent  : 3.1", software);
                Assert.Equal(software.Distinct(), software);
            }
        }

        [Fact]
        public void TheUpdateCheckAsksTheServerForTasks()
        {
            Assert.NotEmpty(run.Received("FindAllTask"));
            Assert.Contains("FMExecAutoUpdateTask.AutoUpdateTaskThread Request First Update Complete.", run.Log("autoupdatetask.log"));
        }

        [Fact]
        public void RequestsNoCaseHandlesAreRemovedWithoutSpinning()
        {
            var types = RequestTypes(run.Requests);
            Assert.DoesNotContain(FMOperateReqFile.FuncType.Error, types);
            Assert.DoesNotContain(FMOperateReqFile.FuncType.AgentMaintenance, types);
            Assert.DoesNotContain(FMOperateReqFile.FuncType.MasterUpdate, types);
            Assert.Equal(3, run.Log("execreqtask.log").Split(new[] { "Unknown function type" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ARequestNotYetDueStaysWhileDueOnesRun()
        {
            FMOperateReqFile.FuncType[] left = RequestTypes(run.Requests);
            Assert.Contains(FMOperateReqFile.FuncType.NotifySupportStatus, left);
            Assert.DoesNotContain(FMOperateReqFile.FuncType.SendSOPEvent, left);
        }

        [Fact]
        public void StopJoinsTheThreadsAndSendsOffline()
        {
            string log = run.Log("FMAService.log");
            Assert.Contains("FMExecReqTask thread Join complete.", log);
            Assert.Contains("FMAService.OnStop End.", log);
            Assert.Contains("  scannerAction=1", run.Received("NotifyScannerStatus").Last());
            Assert.False(File.Exists(Path.Combine(run.Agent.Dir, "FMAService.exe.lock")));
        }
    }

    /// <summary>
    /// Rules of the start and of the queue sender, in runs of their own: the start waits out a busy
    /// server that gave no server information yet, and stops the service once its retries are over;
    /// the queue sender drops items older than Task/EventLimitDays (here 0: all of them) instead of
    /// sending them.
    /// </summary>
    public class ServiceRuleTests
    {
        [Fact]
        public void StartRetriesABusyServerAndTheQueueSenderDropsOldItems()
        {
            using (var run = new ServiceRun("busy", "<GetServerInfo><GetServerInfoRetryCount>0</GetServerInfoRetryCount>"
                + "<GetServerInfoStartRetryInterval>1000</GetServerInfoStartRetryInterval></GetServerInfo><Task><EventLimitDays>0</EventLimitDays></Task>",
                new RequestTaskItem[0], r =>
                {
                    for (int i = 0; i < 60 && !r.Log("FMAService.log").Contains("Retry. retryCount:2"); i++) Thread.Sleep(500);
                    File.WriteAllText(r.Server.TasksFile, File.ReadAllText(r.Server.TasksFile).Replace("state busy", "state ok"));
                },
                r => r.Log("execeventtasklog.log").Contains("Task Expired")))
            {
                Assert.NotEmpty(run.Received("InformInventory"));
                Assert.Contains("Task Expired. DeleteTask", run.Log("execeventtasklog.log"));
                Assert.DoesNotContain(run.Received("NotifyScannerStatus"), s => s.Contains("  errStatus=3"));
            }
        }

        [Fact]
        public void AStartWhoseServerRetriesAreOverStopsTheService()
        {
            bool stopped = false;
            using (var run = new ServiceRun("busy", "<GetServerInfo><GetServerInfoStartRetryCount>0</GetServerInfoStartRetryCount></GetServerInfo>",
                new RequestTaskItem[0], r =>
                {
                    for (int i = 0; i < 40 && !stopped; i++, Thread.Sleep(500)) stopped = r.Log("FMAService.log").Contains("FMAService.OnStop");
                }, r => true))
            {
                Assert.True(stopped);
                Assert.Contains("Retry over.", run.Log("FMAService.log"));
            }
        }
    }
}
