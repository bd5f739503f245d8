/*
 * Calls the agent's common library in-process against one agent laid out by the start script, and
 * checks what each settings, queue and statistics class keeps by reading it back through a new
 * instance or from the file itself. InstalledAgent runs the script once, points this process's
 * registry, drive and Windows folder at that agent, copies this assembly into install for
 * InInstall, and opens one trace log in comapp that the library objects write to. Since all tests
 * share the same files, each helper clears the file under test before handing out its object.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// An agent laid out by the start script in a fresh temp folder (started without a program, the
    /// script lays out install/, comapp/ and registry/ and stops), with this test process's registry
    /// (MONO_REGISTRY_PATH) pointed at it and the script's SystemDrive and windir set, for tests that
    /// call the agent common library in-process.
    /// Mono reads MONO_REGISTRY_PATH once per application domain, so every in-process test shares
    /// this one agent: they are in the collection "InstalledAgent" and run one after another.
    /// </summary>
    public sealed class InstalledAgent : IDisposable
    {
        public readonly AgentHome Home = new AgentHome();
        public readonly AMTrace Trace;

        public InstalledAgent()
        {
            // The script runs first so registry, install and comapp exist before anything reads
            // the registry through MONO_REGISTRY_PATH.
            Home.Run(out _);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Home.Dir, "registry"));
            Environment.SetEnvironmentVariable("SystemDrive", "/");
            Environment.SetEnvironmentVariable("windir", Home.Install + "windows");
            // The copy lets an application domain based in install resolve this assembly, so
            // InInstall can run a static method of it there.
            File.Copy(typeof(InstalledAgent).Assembly.Location, Home.Install + "AgentTests.dll", true);
            // Every test writes through this one trace, which goes into comapp/logs and is
            // disposed with the fixture before the folder is deleted.
            Trace = new AMTrace(Home.ComApp + "logs/AgentTests.log", AMTrace.Priotity.Detail, 1024, 3);
        }

        /// <summary>
        /// Runs call (a static method of this assembly) in an application domain based in the install
        /// folder, as the agent's programs run: the library is loaded from there and finds the native
        /// stand-ins beside it. The call reads "arg" and hands back "result" with AppDomain.GetData/SetData.
        /// </summary>
        public object InInstall(CrossAppDomainDelegate call, object arg)
        {
            // Only ApplicationBase is set, so assemblies load from install; unloading in finally
            // discards the domain even when the call throws, after the result has been read.
            AppDomain domain = AppDomain.CreateDomain("install", null, new AppDomainSetup { ApplicationBase = Home.Install });
            try
            {
                // arg and result cross the domain boundary through SetData and GetData, so they
                // must be serializable or marshal by reference, and the call must be static for
                // DoCallBack to need no object from this domain.
                domain.SetData("arg", arg);
                domain.DoCallBack(call);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public void Dispose()
        {
            Trace.Dispose();
            Home.Dispose();
        }
    }

    /// <summary>
    /// The collection ties every test class marked InstalledAgent to one fixture instance and runs
    /// those tests one at a time, which the single registry path needs.
    /// </summary>
    [CollectionDefinition("InstalledAgent")]
    public class InstalledAgentCollection : ICollectionFixture<InstalledAgent> { }

    [Collection("InstalledAgent")]
    public class LibraryTests
    {
        private readonly InstalledAgent agent;

        public LibraryTests(InstalledAgent agent)
        {
            this.agent = agent;
        }

        /// <summary>
        /// The flags alternate between true and false and the numbers are all nonzero, so a field
        /// the file drops or swaps shows up as a difference in the equality check.
        /// </summary>
        private static SendScannerInfoMailSettings Recipient(string address)
        {
            return new SendScannerInfoMailSettings
            {
                mailAddress = address, sendScannerInfo = true, name = false, ipAddress = true, model = false,
                serialNo = true, macAddress = false, osName = true, collectedDatetime = false, initialUse = true,
                connectInterface = false, totalThroughput = true, consumableInfo = false, operatingStatus = true,
                errorStatus = false, softwareVersion = true, triggerType = (FMSendMailTriggerType)1, dateInterval = 7,
                notifyStartDate = "2026/01/05", scanInterval = 2500, attachMessage = true, message = "Weekly report",
                nextNotifyDatetime = "2026/01/12 09:00:00", lastNotifyThroughput = 48210,
            };
        }

        [Fact]
        public void UserSettingsKeepARecipientsScannerInfoMailSettings()
        {
            // Reading through a second instance makes the values survive being written and loaded
            // again, not just sit in one object.
            new FMAUserSettingXml(agent.Trace).SetSendScannnerInfoMailSettings(Recipient("admin@example.com"));

            var read = new FMAUserSettingXml(agent.Trace);
            Assert.Equal(Recipient("admin@example.com"), read.GetSendScannnerInfoMailSettings("admin@example.com"));
            // An address that was never set comes back as default settings carrying only the
            // asked-for address, not as null.
            Assert.Equal(new SendScannerInfoMailSettings { mailAddress = "other@example.com" },
                read.GetSendScannnerInfoMailSettings("other@example.com"));
        }

        [Fact]
        public void ClearingScannerInfoMailSettingsResetsEveryRecipientToTheDefaults()
        {
            var setting = new FMAUserSettingXml(agent.Trace);
            setting.SetSendScannnerInfoMailSettings(Recipient("a@example.com"));
            setting.SetSendScannnerInfoMailSettings(Recipient("b@example.com"));

            // Clearing resets rather than removes: each address still reads back, now with only
            // its mailAddress set.
            setting.ClearSendScannnerInfoMailSettings();

            var read = new FMAUserSettingXml(agent.Trace);
            Assert.Equal(new SendScannerInfoMailSettings { mailAddress = "a@example.com" }, read.GetSendScannnerInfoMailSettings("a@example.com"));
            Assert.Equal(new SendScannerInfoMailSettings { mailAddress = "b@example.com" }, read.GetSendScannnerInfoMailSettings("b@example.com"));
        }

        [Fact]
        public void AgentSettingsKeepWhatIsWritten()
        {
            // The setters write through at once: a second FMAgentSettingXml reads 12 and the retry
            // values back, and the file holds the count in an element with a name attribute.
            var setting = new FMAgentSettingXml();
            setting.Statistics_LimitDays = 12;
            setting.DownloadRetryParameter = new RetryParameter { count = 2, interval = 500, intervalRange = 100 };

            var read = new FMAgentSettingXml();
            Assert.Equal(12, read.Statistics_LimitDays);
            Assert.Equal(new RetryParameter { count = 2, interval = 500, intervalRange = 100 }, read.DownloadRetryParameter);
            Assert.Contains("<DownloadRetryCount name=\"Retry Count\">2</DownloadRetryCount>",
                File.ReadAllText(agent.Home.ComApp + "FMAgent_Setting.xml"));
        }

        /// <summary>
        /// Registration is set in the user settings before OperateTaskFile is built, and the task
        /// file is deleted so each test starts with an empty queue whatever earlier tests left.
        /// </summary>
        private OperateTaskFile TaskFile(bool registered)
        {
            new FMAUserSettingXml(agent.Trace).Central_Registration = registered;
            var taskFile = new OperateTaskFile(agent.Trace);
            taskFile.DeleteTaskFile();
            return taskFile;
        }

        private static TaskInfo Task(OperateTaskFile.SendMethod method, params string[] data)
        {
            return new TaskInfo { SendMethod = method, TaskData = data };
        }

        [Fact]
        public void TaskFileHandsOutTasksInTheOrderWritten()
        {
            OperateTaskFile taskFile = TaskFile(true);
            Assert.True(taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "unique=a", "type=PV-3100")));
            Assert.True(taskFile.WriteTask(Task(OperateTaskFile.SendMethod.NotifyScannerStatus, "scannerAction=5")));

            // ReadTask keeps handing out the same first task until DeleteCurrentTask removes it,
            // so a task whose handling fails can be read again.
            TaskInfo first = taskFile.ReadTask();
            Assert.Equal(OperateTaskFile.SendMethod.InformInventory, first.SendMethod);
            Assert.Equal(new[] { "unique=a", "type=PV-3100" }, first.TaskData);
            Assert.Equal(OperateTaskFile.SendMethod.InformInventory, taskFile.ReadTask().SendMethod);

            taskFile.DeleteCurrentTask();
            Assert.Equal(new[] { "scannerAction=5" }, taskFile.ReadTask().TaskData);
            taskFile.DeleteCurrentTask();
            // With both tasks deleted the queue is empty and ReadTask returns null.
            Assert.Null(taskFile.ReadTask());
        }

        [Fact]
        public void TaskFileTakesNoTaskWhileTheAgentIsNotRegistered()
        {
            OperateTaskFile taskFile = TaskFile(false);
            // While the agent is not registered, WriteTask still returns true but writes no file,
            // so the result alone does not show that the task was dropped.
            Assert.True(taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "unique=a")));

            Assert.False(File.Exists(agent.Home.ComApp + "FMTaskFile.xml"));
            Assert.Null(taskFile.ReadTask());
        }

        [Fact]
        public void TaskFileWrittenWhileTasksAreReadWaitsForTheReadOnesToBeDone()
        {
            OperateTaskFile taskFile = TaskFile(true);
            taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "first"));
            Assert.Equal(new[] { "first" }, taskFile.ReadTask().TaskData);

            // A task written after a read does not displace the one being worked on: first is
            // handed out again until it is deleted, and only then does second follow.
            taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "second"));
            Assert.Equal(new[] { "first" }, taskFile.ReadTask().TaskData);
            taskFile.DeleteCurrentTask();
            Assert.Equal(new[] { "second" }, taskFile.ReadTask().TaskData);
        }

        [Fact]
        public void TaskFileDropsATaskThatCannotBeReadBackAndGoesOnWithTheNext()
        {
            OperateTaskFile taskFile = TaskFile(true);
            taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "first"));
            taskFile.WriteTask(Task(OperateTaskFile.SendMethod.InformInventory, "second"));
            var file = new XmlDocument();
            file.Load(agent.Home.ComApp + "FMTaskFile.xml");
            // The first Event's text is replaced by a cut-off fragment, so that task can no longer
            // be read back.
            file.SelectSingleNode("Tasks/Event").InnerText = "<TaskInfo>";  // cut short
            file.Save(agent.Home.ComApp + "FMTaskFile.xml");

            // The unreadable task makes one read return null and is dropped; the next read moves
            // on to second.
            Assert.Null(taskFile.ReadTask());
            Assert.Equal(new[] { "second" }, taskFile.ReadTask().TaskData);
        }

        private FMOperateReqFile RequestFile()
        {
            // Removing both the file and its .tmp copy keeps a queue left by another test from
            // being read back.
            File.Delete(agent.Home.ComApp + "FMRequestTaskFile.xml");
            File.Delete(agent.Home.ComApp + "FMRequestTaskFile.xml.tmp");
            return new FMOperateReqFile(agent.Trace);
        }

        private static ArrayList AllTasks(FMOperateReqFile requests)
        {
            ArrayList list = new ArrayList();
            requests.GetAllTask(ref list);
            return list;
        }

        [Fact]
        public void RequestTaskFileQueuesRequestsAndKeepsTheirData()
        {
            FMOperateReqFile requests = RequestFile();
            requests.RequestTask(FMOperateReqFile.FuncType.Inventory, 0);
            // The delay is in milliseconds: 60000 puts TaskTime one minute ahead, and the check
            // for more than 50 seconds leaves 10 seconds for a slow run.
            requests.RequestTask(FMOperateReqFile.FuncType.SendStatus, 60000, Task(OperateTaskFile.SendMethod.Unknown, "status"));

            ArrayList tasks = AllTasks(requests);
            Assert.Equal(2, tasks.Count);
            var inventory = (RequestTaskItem)tasks[0];
            var status = (RequestTaskItem)tasks[1];
            Assert.Equal(FMOperateReqFile.FuncType.Inventory, inventory.FuncType);
            Assert.Equal(new[] { "status" }, status.Data);
            Assert.True(status.TaskTime > DateTime.Now.AddSeconds(50));

            // Items are found by the TaskID handed out in the list, so the next read shows
            // inventory with its new data and status gone.
            requests.SetTaskData(inventory.TaskID, new[] { "unique=a" });
            requests.RemoveTask(status.TaskID);
            tasks = AllTasks(requests);
            Assert.Single(tasks);
            Assert.Equal(new[] { "unique=a" }, ((RequestTaskItem)tasks[0]).Data);
        }

        [Fact]
        public void RequestTaskFileKeepsOnlyTheLatestUpdateRequestAndListsItLast()
        {
            FMOperateReqFile requests = RequestFile();
            // Update and AutoUpdate replace each other, so only the later AutoUpdate is kept, and
            // it is listed after CheckServerInfo although it was requested before it.
            requests.RequestTask(FMOperateReqFile.FuncType.Update, 0);
            requests.RequestTask(FMOperateReqFile.FuncType.AutoUpdate, 0);
            requests.RequestTask(FMOperateReqFile.FuncType.CheckServerInfo, 0);

            ArrayList tasks = AllTasks(requests);
            Assert.Equal(2, tasks.Count);
            Assert.Equal(FMOperateReqFile.FuncType.CheckServerInfo, ((RequestTaskItem)tasks[0]).FuncType);
            Assert.Equal(FMOperateReqFile.FuncType.AutoUpdate, ((RequestTaskItem)tasks[1]).FuncType);
        }

        [Fact]
        public void RequestsMadeAfterTheQueueWasReadJoinItOnTheNextRead()
        {
            FMOperateReqFile requests = RequestFile();
            requests.RequestTask(FMOperateReqFile.FuncType.Inventory, 0);
            // A request made after the queue was read still joins the same file and shows up,
            // after the earlier one, on the next read.
            Assert.Single(AllTasks(requests));

            requests.RequestTask(FMOperateReqFile.FuncType.SendStatus, 0);
            ArrayList tasks = AllTasks(requests);
            Assert.Equal(2, tasks.Count);
            Assert.Equal(FMOperateReqFile.FuncType.SendStatus, ((RequestTaskItem)tasks[1]).FuncType);
        }

        private FMAStatisticsMain Statistics()
        {
            // The limit is set to 30 days before FMAStatisticsMain is built and the statistics
            // file is deleted, so each test counts expiry from a known limit and an empty file.
            new FMAgentSettingXml().Statistics_LimitDays = 30;
            var statistics = new FMAStatisticsMain(agent.Trace);
            statistics.DeleteStatisticsFile();
            return statistics;
        }

        private static ArrayList StatisticsList(FMAStatisticsMain statistics, out int result)
        {
            ArrayList list = new ArrayList();
            result = statistics.GetStatisticsList(ref list);
            return list;
        }

        [Fact]
        public void StatisticsFileKeepsOneEntryPerScannerAndDayUntilSent()
        {
            FMAStatisticsMain statistics = Statistics();
            DateTime today = DateTime.Now;
            // The two writes for the same scanner today collapse into one entry holding the later
            // counts 150, 15 and 2, while yesterday's write stays a separate entry, which makes
            // two.
            Assert.Equal(0, statistics.WriteStatisticsData(new AMStatistics("PV-3100", "A1", 100, 10, 1, today.AddMinutes(-5))));
            Assert.Equal(0, statistics.WriteStatisticsData(new AMStatistics("PV-3100", "A1", 150, 15, 2, today)));
            Assert.Equal(0, statistics.WriteStatisticsData(new AMStatistics("PV-3100", "A1", 90, 9, 0, today.AddDays(-1))));

            ArrayList list = StatisticsList(statistics, out int result);
            Assert.Equal(0, result);
            Assert.Equal(2, list.Count);
            var latest = (AMStatistics)list[0];
            Assert.Equal(new object[] { "PV-3100", "A1", 150, 15, 2 },
                new object[] { latest.ScannerTypeName, latest.SerialNo, latest.AdfTotalThroughput, latest.FbTotalThroughput, latest.RtTotalThroughput });
            // Getting the list leaves FMAStatistics.xml.tmp beside the file until
            // SendStatisticsComplete; after that the next GetStatisticsList returns NOFILE instead
            // of 0.
            Assert.True(File.Exists(agent.Home.ComApp + "FMAStatistics.xml.tmp"));

            Assert.Equal(0, statistics.SendStatisticsComplete());
            StatisticsList(statistics, out result);
            Assert.Equal((int)FMAStatisticsResult.NOFILE, result);
        }

        [Fact]
        public void StatisticsOlderThanTheLimitDaysAreDroppedOnTheNextWrite()
        {
            FMAStatisticsMain statistics = Statistics();
            // With the 30-day limit, the entry 31 days old is past it and goes when B2 is written,
            // so only B2 is listed.
            statistics.WriteStatisticsData(new AMStatistics("PV-3100", "A1", 10, 0, 0, DateTime.Now.AddDays(-31)));
            statistics.WriteStatisticsData(new AMStatistics("PV-3100", "B2", 20, 0, 0, DateTime.Now));

            ArrayList list = StatisticsList(statistics, out _);
            Assert.Single(list);
            Assert.Equal("B2", ((AMStatistics)list[0]).SerialNo);
        }

        [Fact]
        public void UnsentStatisticsAreHandedOutAgainWithoutTheExpiredOnes()
        {
            FMAStatisticsMain statistics = Statistics();
            statistics.WriteStatisticsData(new AMStatistics("PV-3100", "A1", 10, 0, 0, DateTime.Now));
            statistics.WriteStatisticsData(new AMStatistics("PV-3100", "B2", 20, 0, 0, DateTime.Now.AddDays(-20)));
            // The list is read but never sent, so both entries wait as unsent; lowering the limit
            // to 10 days makes the 20-day-old B2 expire, since 20 is more than 10, and leaves A1.
            StatisticsList(statistics, out _);

            new FMAgentSettingXml().Statistics_LimitDays = 10;
            ArrayList remain = new ArrayList();
            Assert.Equal(0, new FMAStatisticsMain(agent.Trace).GetRemainStatisticsList(ref remain));
            Assert.Single(remain);
            Assert.Equal("A1", ((AMStatistics)remain[0]).SerialNo);
        }

        private MailTemplate Template(string text)
        {
            // The template is written into the agent folder each time, and every placeholder gets
            // a distinct value so a wrong substitution shows.
            string file = agent.Home.Dir + "/Mail_Test.txt";
            File.WriteAllText(file, text);
            return new MailTemplate(file)
            {
                DateTime = "2026/01/05 10:00", ComputerName = "PC-01", IPAddress = "192.0.2.2", Model = "PV-3100",
                RealModel = "PV-3100", SerialNumber = "PV31A00123", EventType = "Paper jam", MessageCode = "J1",
                Message = "Paper jam\nOpen the cover", ProductName = "Central Admin Agent",
            };
        }

        [Fact]
        public void MailTemplateFillsSubjectFromTheFirstLineAndBodyFromTheRest()
        {
            // The first line becomes the subject and the rest the body joined with CRLF; the
            // second line of a multi-line Message is indented by seven spaces, as wide as the
            // Error: text before the placeholder.
            MailTemplate template = Template("{EventType} on {Model}\nPC: {ComputerName} ({IPAddress})\nSerial: {SerialNumber} at {DateTime}\nError: {Message}");

            Assert.Equal("Paper jam on PV-3100", template.GetSubject());
            Assert.Equal("PC: PC-01 (192.0.2.2)\r\nSerial: PV31A00123 at 2026/01/05 10:00\r\nError: Paper jam\r\n       Open the cover",
                template.GetBody());
        }

        [Fact]
        public void MailTemplateMarksTestMailsAndShowsADifferingRealModel()
        {
            // TestMail puts [Test] before the subject, a RealModel that differs from Model is
            // added in brackets after it, and a one-line template gives an empty body.
            MailTemplate template = Template("{Model} {MessageCode}");
            template.RealModel = "PV-3100X";
            template.TestMail = true;

            Assert.Equal("[Test] PV-3100(PV-3100X) J1", template.GetSubject());
            Assert.Equal("", template.GetBody());
        }
    }
}
