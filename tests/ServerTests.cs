/*
 * Starts a Python stub of the admin server for each test and drives FMServer's web calls against
 * it, then checks what the stub recorded and which settings files the agent wrote. The stub
 * rereads its tasks file on every call, so a test can change the answers midway by rewriting that
 * file. Download runs inside the install folder's app domain through InInstall, with its arguments
 * and result passed as domain data. UploadFiCollectInfo.exe is run from a separate AgentHome whose
 * settings are edited to point at the stub. All ServerTests share one InstalledAgent, so tests
 * reset the settings files they depend on before checking them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The central admin server stand-in (stubs/server/amserver.py) on a free port of 127.0.0.1,
    /// with its own tasks file (read anew on every call) and folder of received calls.
    /// </summary>
    public sealed class ServerStandIn : IDisposable
    {
        /// <summary>
        /// The default answer: a state line followed by info key=value lines describing a 4.0
        /// server.
        /// </summary>
        public const string Version4 = "state ok\ninfo MajorVersion=4\ninfo MinorVersion=0\ninfo AuditLogUse=false\n"
            + "info StatusMonitorUse=true\ninfo OSLanguage=en\ninfo IsErrorClearSupported=true\n";

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "amserver-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        private readonly Process process;

        public string Received => Path.Combine(Dir, "received");
        public string TasksFile => Path.Combine(Dir, "tasks.txt");

        public ServerStandIn(string tasks = Version4)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(TasksFile, tasks);
            // Binding to port 0 makes the OS choose a free port; the port is read and the listener
            // released so the stub can bind to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The stub's arguments are the port, the folder it writes received calls into, and the
            // tasks file it answers from.
            process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}/stubs/server/amserver.py\" {1} \"{2}\" \"{3}\"",
                AgentHome.Root, Port, Received, TasksFile)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Standard error is drained asynchronously; a redirected pipe that nobody reads can
            // fill up and stall the child.
            process.BeginErrorReadLine();
            // Blocks until the stub writes its first line to standard output, so the constructor
            // does not return before the stub has got that far.
            process.StandardOutput.ReadLine();
        }

        /// <summary>What the stand-in kept of the one call of that name.</summary>
        public string ReceivedFile(string call) => Directory.GetFiles(Received, "*-" + call + "*").Single();

        public void Dispose()
        {
            // Kill and WaitForExit run before the folder is deleted, so the stub no longer holds
            // or writes files in it.
            process.Kill();
            process.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// FMServer's calls against the server stand-in, and UploadFiCollectInfo.exe.
    /// </summary>
    [Collection("InstalledAgent")]
    public class ServerTests
    {
        private readonly InstalledAgent agent;

        /// <summary>
        /// The agent comes from the "InstalledAgent" collection fixture, so its settings files
        /// carry over from earlier tests.
        /// </summary>
        public ServerTests(InstalledAgent agent)
        {
            this.agent = agent;
        }

        private FMServer Server(ServerStandIn server)
        {
            return new FMServer(FMAProtcolType.http, "127.0.0.1", server.Port, null, agent.Trace);
        }

        /// <summary>
        /// Assert.Throws requires exactly FMAException; if nothing is thrown, or another type is
        /// thrown, the test fails before a cause is read.
        /// </summary>
        private static FMAExceptionCause Cause(Action call)
        {
            return Assert.Throws<FMAException>(call).Cause;
        }

        [Fact]
        public void InformInventoryRegistersTheAgentOnTheServer()
        {
            // Clearing the flag first means the assertion below can only pass if InformInventory
            // set it again.
            new FMAUserSettingXml(agent.Trace).Central_ServerSideRegistered = false;
            using (var server = new ServerStandIn())
            {
                // Items are key=value strings, and the stub records each one indented by two
                // spaces, as the Contains check expects.
                Server(server).InformInventory(new[] { "unique=02fc00000001", "type=PV-3100" }, WebServiceFunctionType.Normal);

                Assert.True(new FMAUserSettingXml(agent.Trace).Central_ServerSideRegistered);
                Assert.Equal(FMManagedStatusInfo.MANAGED_STATUS_ON, new FMManagedStatusInfo(agent.Trace).ManagedStatus);
                Assert.Contains("  type=PV-3100", File.ReadAllText(server.ReceivedFile("InformInventory")));
            }
        }

        [Fact]
        public void InformInventorySavesTheManagedStatusTheServerAnswers()
        {
            using (var server = new ServerStandIn("state unregistered\n"))
            {
                Server(server).InformInventory(new[] { "unique=02fc00000001" }, WebServiceFunctionType.Normal);
                // The answer "state unregistered" is saved as ManagedStatus 0; the tasks file is
                // then rewritten and the next call yields 1, which shows the stub rereads it on
                // every call.
                Assert.Contains("<ManagedStatus>0</ManagedStatus>", File.ReadAllText(agent.Home.ComApp + "FMManagedStatus.xml"));

                File.WriteAllText(server.TasksFile, "state ok\n");
                Server(server).InformInventory(new[] { "unique=02fc00000001" }, WebServiceFunctionType.Normal);
                Assert.Contains("<ManagedStatus>1</ManagedStatus>", File.ReadAllText(agent.Home.ComApp + "FMManagedStatus.xml"));
            }
        }

        [Fact]
        public void InformInventoryToAServerInMaintenanceFails()
        {
            using (var server = new ServerStandIn("state maintenance\n"))
            {
                Assert.Equal(FMAExceptionCause.Maintenance,
                    Cause(() => Server(server).InformInventory(new[] { "unique=02fc00000001" }, WebServiceFunctionType.Normal)));
            }
        }

        [Fact]
        public void NotifyScannerStatusSendsTheStatus()
        {
            using (var server = new ServerStandIn())
            {
                Server(server).NotifyScannerStatus(new[] { "uniqueId=02fc00000001", "scannerAction=5" }, WebServiceFunctionType.Normal);
                Assert.Contains("  scannerAction=5", File.ReadAllText(server.ReceivedFile("NotifyScannerStatus")));
            }
        }

        [Fact]
        public void AnswerTheServerMarksNotRetryableFailsAtOnce()
        {
            using (var server = new ServerStandIn())
            {
                // Without a uniqueId item the call fails with ErrorInServer, and the single
                // received file shows that FMServer made no second attempt.
                Assert.Equal(FMAExceptionCause.ErrorInServer,
                    Cause(() => Server(server).NotifyScannerStatus(new[] { "scannerAction=5" }, WebServiceFunctionType.Normal)));
                Assert.Single(Directory.GetFiles(server.Received));
            }
        }

        [Fact]
        public void NotifyResultSendsTheResult()
        {
            using (var server = new ServerStandIn())
            {
                // The unique id is passed apart from the items, and the stub records it as a
                // header line "uniqueID:".
                Server(server).NotifyResult("02fc00000001", new[] { "result=0", "releaseId=2" }, WebServiceFunctionType.Normal);
                string received = File.ReadAllText(server.ReceivedFile("NotifyResult"));
                Assert.Contains("uniqueID: 02fc00000001", received);
                Assert.Contains("  releaseId=2", received);
            }
        }

        [Fact]
        public void CheckServerInfoAcceptsServer40AndSavesItsInformation()
        {
            // Deleting the saved file first ensures that whatever is read back was written by this
            // call.
            File.Delete(agent.Home.ComApp + "FMARegisted_ServerInfo.xml");
            using (var server = new ServerStandIn())
            {
                Server(server).CheckServerInfo(FMACheckServerInfoFlag.All, WebServiceFunctionType.Normal);

                var saved = new FMARegistedServerInfoXml(agent.Trace);
                Assert.Equal(4, saved.ServerInfo_MajorVersion);
                Assert.Equal(0, saved.ServerInfo_MinorVersion);
                // Expected to be true because Version4 answers StatusMonitorUse=true.
                Assert.True(saved.ServerInfo_StatusSendMode);
                Assert.Equal("en", saved.ServerInfo_OSLanguage);
            }
        }

        [Fact]
        public void CheckServerInfoRefusesAServerOlderThan40AndSavesNothing()
        {
            File.Delete(agent.Home.ComApp + "FMARegisted_ServerInfo.xml");
            // Version 3.9 is below 4.0, so the call throws NotSupportedServerVL and no server-info
            // file is written.
            using (var server = new ServerStandIn("info MajorVersion=3\ninfo MinorVersion=9\n"))
            {
                Assert.Equal(FMAExceptionCause.NotSupportedServerVL,
                    Cause(() => Server(server).CheckServerInfo(FMACheckServerInfoFlag.All, WebServiceFunctionType.Normal)));
                Assert.False(File.Exists(agent.Home.ComApp + "FMARegisted_ServerInfo.xml"));
            }
        }

        /// <summary>Runs in the install folder's domain: FMServer.Download; the result is "ok" or the cause.</summary>
        private static void Download()
        {
            // The argument order is port, target path, release id and MD5, matching the array
            // built by the instance overload below.
            object[] arg = (object[])AppDomain.CurrentDomain.GetData("arg");
            using (var trace = new AMTrace(FMACommonLib.GetAgentCommonAppLocation() + "logs/AgentTests-download.log", AMTrace.Priotity.Detail, 1024, 3))
            {
                bool locked = false;
                try
                {
                    // 19 is the release type that ServerWithPackage's task line carries.
                    new FMServer(FMAProtcolType.http, "127.0.0.1", (int)arg[0], null, trace)
                        .Download((string)arg[1], "02fc00000001", 19, (int)arg[2], (string)arg[3], WebServiceFunctionType.Normal, ref locked);
                    // Only a string crosses back through the domain data, so a cause is stored as
                    // its integer value in text, which is what the tests compare against.
                    AppDomain.CurrentDomain.SetData("result", "ok");
                }
                catch (FMAException e)
                {
                    AppDomain.CurrentDomain.SetData("result", ((int)e.Cause).ToString());
                }
            }
        }

        private string Download(ServerStandIn server, int releaseId, string md5)
        {
            // With a retry count of 0 a failing download gives up at once instead of waiting out
            // intervals.
            new FMAgentSettingXml().DownloadRetryParameter = new RetryParameter { count = 0, interval = 0, intervalRange = 0 };
            // InInstall runs the static Download in the install folder's domain and returns the
            // "result" it set.
            return (string)agent.InInstall(Download, new object[] { server.Port, agent.Home.Dir + "/package.cab", releaseId, md5 });
        }

        private static ServerStandIn ServerWithPackage()
        {
            var server = new ServerStandIn(ServerStandIn.Version4 + "task 19 2 4.1.0.0 package.cab /quiet\n");
            // 5000 bytes of (i * 7) mod 256, so the copy is checked byte for byte against content
            // that is not uniform.
            File.WriteAllBytes(Path.Combine(server.Dir, "package.cab"), Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray());
            return server;
        }

        [Fact]
        public void FindAllTaskAndDownloadFetchTheServersPackage()
        {
            using (ServerStandIn server = ServerWithPackage())
            {
                Server(server).FindAllTask("02fc00000001", WebServiceFunctionType.Normal,
                    out int[] releaseType, out int[] releaseId, out string[] idString, out string[] md5, out string[] options);
                Assert.Equal(new[] { 19 }, releaseType);
                Assert.Equal(new[] { 2 }, releaseId);
                Assert.Equal(new[] { "4.1.0.0" }, idString);
                Assert.Equal(new[] { "/quiet" }, options);

                // The MD5 returned by FindAllTask is passed on, so the download is checked against
                // the server's own checksum.
                Assert.Equal("ok", Download(server, releaseId[0], md5[0]));
                Assert.Equal(File.ReadAllBytes(Path.Combine(server.Dir, "package.cab")), File.ReadAllBytes(agent.Home.Dir + "/package.cab"));
            }
        }

        [Fact]
        public void DownloadWhoseMD5DiffersFailsWhenTheRetriesAreOver()
        {
            using (ServerStandIn server = ServerWithPackage())
            {
                Assert.Equal(((int)FMAExceptionCause.RetryOver_NetworkError).ToString(), Download(server, 2, "00000000000000000000000000000000"));
            }
        }

        [Fact]
        public void DownloadOfAPackageTheServerDoesNotHaveFailsAtOnce()
        {
            using (ServerStandIn server = ServerWithPackage())
            {
                // The tasks file lists only release 2, so release 3 is unknown to the stub and the
                // download fails with ErrorInServer without retrying.
                Assert.Equal(((int)FMAExceptionCause.ErrorInServer).ToString(), Download(server, 3, "00000000000000000000000000000000"));
            }
        }

        /// <summary>An agent whose settings point at the server and that the user registered (as FMSetting saves it).</summary>
        private static AgentHome RegisteredAgent(ServerStandIn server)
        {
            var home = new AgentHome();
            // Runs the tool once, expecting exit 3, before the settings files are edited.
            Assert.Equal(3, home.Run(out _, "UploadFiCollectInfo.exe", "-send", "/nonexistent"));
            Edit(home.ComApp + "FMAUser_Setting.xml",
                ">false</Registration>", ">true</Registration>",
                "<Address name=\"Server Address\" />", "<Address name=\"Server Address\">127.0.0.1</Address>",
                ">20444</PortNumber>", ">" + server.Port + "</PortNumber>");
            Edit(home.ComApp + "FMAgent_Setting.xml",
                "<RegistedName name=\"Registed Client Name\" />", "<RegistedName name=\"Registed Client Name\">02fc00000001</RegistedName>");
            return home;
        }

        private static void Edit(string file, params string[] oldNew)
        {
            string text = File.ReadAllText(file);
            // Arguments come in old,new pairs; each old text must be present, so a changed default
            // fails the test instead of being skipped silently.
            for (int i = 0; i < oldNew.Length; i += 2)
            {
                Assert.Contains(oldNew[i], text);
                text = text.Replace(oldNew[i], oldNew[i + 1]);
            }
            File.WriteAllText(file, text);
        }

        [Fact]
        public void UploadFiCollectInfoUploadsTheFile()
        {
            using (var server = new ServerStandIn())
            using (AgentHome home = RegisteredAgent(server))
            {
                string file = Path.Combine(home.Dir, "collect.zip");
                // 70000 bytes repeating with period 251, sent whole and compared byte for byte
                // with what the stub stored.
                File.WriteAllBytes(file, Enumerable.Range(0, 70000).Select(i => (byte)(i % 251)).ToArray());

                Assert.Equal(0, home.Run(out _, "UploadFiCollectInfo.exe", "-send", file));
                // The stub stores an upload under the call name, the registered client name and
                // the file name.
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(server.ReceivedFile("FiCollectInfoUpload-02fc00000001-collect.zip")));
            }
        }

        [Fact]
        public void UploadFiCollectInfoExitsSixForAMissingFileAndThreeWhenTheServerDoesNotKnowTheAgent()
        {
            using (var server = new ServerStandIn("state unregistered\n"))
            using (AgentHome home = RegisteredAgent(server))
            {
                // A file that does not exist gives exit code 6.
                Assert.Equal(6, home.Run(out _, "UploadFiCollectInfo.exe", "-send", Path.Combine(home.Dir, "missing.zip")));

                string file = Path.Combine(home.Dir, "collect.zip");
                File.WriteAllText(file, "collected");
                // Against an unregistered agent the stub answers 403, which it records, and the
                // tool exits with 3.
                Assert.Equal(3, home.Run(out _, "UploadFiCollectInfo.exe", "-send", file));
                Assert.Contains("answer: 403", File.ReadAllText(server.ReceivedFile("FiCollectInfoUpload")));
            }
        }

        [Fact]
        public void UploadFiCollectInfoExitsOneForBadArguments()
        {
            using (var home = new AgentHome())
            {
                // An unknown option such as -put gives exit code 1.
                Assert.Equal(1, home.Run(out _, "UploadFiCollectInfo.exe", "-put", "file"));
            }
        }
    }
}
