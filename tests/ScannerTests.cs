/*
 * Checks how the agent finds and reports the attached scanner, driven by a scanner description
 * file named in the AGENT_SCANNER environment variable. The FMASTIInfo.exe tests run the program
 * in a fresh AgentHome whose Env carries the variable, then read its exit code and the device file
 * it writes. The inventory tests instead set the variable in this process and call FMClientInfo
 * inside the shared InstalledAgent's install folder through InInstall. That call hands the result
 * back as text through the domain's "result" data. The variable is cleared after each such call,
 * so other tests in the collection never see it.
 */
using System;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The scanner as the agent sees it: FMASTIInfo.exe and FMClientInfo's inventory and status,
    /// on the scanner descriptions of stubs/scanner (AGENT_SCANNER).
    /// </summary>
    [Collection("InstalledAgent")]
    public class ScannerTests
    {
        /// <summary>
        /// This is the shared installed agent of the InstalledAgent collection. xUnit does not run
        /// tests of one collection in parallel, and the process-wide variable set in Inventory
        /// depends on that.
        /// </summary>
        private readonly InstalledAgent agent;

        public ScannerTests(InstalledAgent agent)
        {
            this.agent = agent;
        }

        private static string Description(string name)
        {
            // The descriptions under stubs/scanner are shared by all tests, so a test that needs a
            // changed one writes its own copy elsewhere.
            return Path.Combine(AgentHome.Root, "stubs/scanner", name);
        }

        private static AgentHome Scanner(string description)
        {
            var home = new AgentHome();
            // The variable is set on the home's Env rather than the process, so only programs this
            // home runs see the description.
            home.Env["AGENT_SCANNER"] = Description(description);
            return home;
        }

        [Fact]
        public void FMASTIInfoSavesOurScannerAndExitsZero()
        {
            using (AgentHome home = Scanner("ours.txt"))
            {
                Assert.Equal(0, home.Run(out _, "FMASTIInfo.exe"));
                // The device file holds three key=value lines in this order, and its name is
                // spelled exactly as the program writes it.
                Assert.Equal(new[] { "ModelName=PV-3100", "VendorName=pelvitia", "PhysType=USB" },
                    File.ReadAllLines(home.ComApp + "FMASTIPrevDeveiceInfo.inf"));
            }
        }

        [Fact]
        public void FMASTIInfoCutsOnlyAListedSuffixOffAModelName()
        {
            using (var home = new AgentHome())
            {
                string description = Path.Combine(home.Dir, "scanner.txt");
                home.Env["AGENT_SCANNER"] = description;
                File.WriteAllText(description, "vendor=Pelvitia\nmodel=PV-3100X\n");
                // PV-3100X carries a suffix that is not on the list, so the model is not
                // recognised and the exit is 254. After that, PV-3100J matches once its listed
                // suffix is cut.
                Assert.Equal(254, home.Run(out _, "FMASTIInfo.exe"));
                File.WriteAllText(description, "vendor=Pelvitia\nmodel=PV-3100J\n");
                Assert.Equal(0, home.Run(out _, "FMASTIInfo.exe"));
            }
        }

        [Fact]
        public void FMASTIInfoTakesAnotherVendorsScannerOnlyWhenOtherVendorsAreSupported()
        {
            using (AgentHome home = Scanner("other.txt"))
            {
                // With support type 0, another vendor's scanner is refused with 254.
                Assert.Equal(254, home.Run(out _, "FMASTIInfo.exe"));
                // a scanner found but not supported: the SCSI scanners are looked at too
                Assert.Contains("Call GetSCSIDeviceInfo.", File.ReadAllText(Directory.GetFiles(home.ComApp + "logs", "STI*.log")[0]));

                string setting = home.ComApp + "FMAgent_Setting.xml";
                // ScannerSupportType changes from 0 to 1 by plain text replacement, so the element
                // text must match the installed file exactly or nothing changes.
                File.WriteAllText(setting, File.ReadAllText(setting).Replace(
                    "<ScannerSupportType name=\"Support Type\">0<", "<ScannerSupportType name=\"Support Type\">1<"));
                // The same scanner is now saved, and the program exits 1 instead of 0.
                Assert.Equal(1, home.Run(out _, "FMASTIInfo.exe"));
                Assert.Contains("ModelName=NW-200", File.ReadAllText(home.ComApp + "FMASTIPrevDeveiceInfo.inf"));
            }
        }

        [Fact]
        public void FMASTIInfoReportsThePreviousScannerNotFound()
        {
            using (AgentHome home = Scanner("none.txt"))
            {
                // A previous model name and 1 are passed, and with no scanner described the
                // previous one is reported missing with 253.
                Assert.Equal(253, home.Run(out _, "FMASTIInfo.exe", "PV-3100", "1"));
            }
        }

        [Fact]
        public void FMASTIInfoLeavesOurScannerToFtscinfoWhenTheVendorSoftwareIsInstalled()
        {
            using (AgentHome home = Scanner("ours-sop.txt"))
            {
                // With the vendor software described, the program does not save the scanner itself
                // and exits 254.
                Assert.Equal(254, home.Run(out _, "FMASTIInfo.exe"));
            }
        }

        /// <summary>Runs in the install folder's domain: the inventory and status the service sends.</summary>
        private static void InventoryAndStatus()
        {
            // The using block disposes the trace before the method returns, so its log file is
            // closed before control leaves the domain.
            using (var trace = new AMTrace(FMACommonLib.GetAgentCommonAppLocation() + "logs/AgentTests-inventory.log", AMTrace.Priotity.Detail, 1024, 3))
            {
                var client = new FMClientInfo(trace);
                // Inventory and status are each flattened to key=value lines and joined with a
                // ---- line. Inventory then splits them back into one array holding both sets.
                string inventory = string.Join("\n", client.GetInventory(true).Export());
                string status = string.Join("\n", client.GetScannerStatus().Export());
                // This data slot is how the result leaves the domain, and InInstall returns it to
                // the caller.
                AppDomain.CurrentDomain.SetData("result", inventory + "\n----\n" + status);
            }
        }

        private string[] Inventory(string description)
        {
            // The variable is set on the whole process, because domains of one process share its
            // environment. The finally block clears it even when the call throws.
            Environment.SetEnvironmentVariable("AGENT_SCANNER", Description(description));
            try
            {
                return ((string)agent.InInstall(InventoryAndStatus, null)).Split('\n');
            }
            finally
            {
                Environment.SetEnvironmentVariable("AGENT_SCANNER", null);
            }
        }

        [Fact]
        public void InventoryAndStatusReportTheScannerFMASTIInfoFinds()
        {
            string[] lines = Inventory("ours.txt");
            Assert.Contains("type=PV-3100", lines);
            Assert.Contains("scannerrealname=PV-3100", lines);
            Assert.Contains("connectioninterface=USB", lines);
            // The action is compared as its integer value, the form in which Export writes it.
            Assert.Contains("scannerAction=" + (int)AMScannerAction.Login, lines);
        }

        [Fact]
        public void InventoryReadsTheScannersCountersFromFtscinfoWhenTheVendorSoftwareIsInstalled()
        {
            string[] lines = Inventory("ours-sop.txt");
            Assert.Contains("type=PV-3100", lines);
            Assert.Contains("serialno=PV31A00123", lines);
            Assert.Contains("firm=0120", lines);
            Assert.Contains("pad=48210", lines);
            Assert.Contains("aftercleanthroughput=1520", lines);
            Assert.Contains("scannerAction=" + (int)AMScannerAction.Login, lines);
        }

        [Fact]
        public void ADriverBelowTheSupportLevelItsCheckAsksForIsMarkedNotSupport()
        {
            // The ISIS driver's check asks for level 2 (FMInventoryFTSC's SCASUPPORT_CHECKLIST).
            string description = Path.Combine(agent.Home.Dir, "isis-level1.txt");
            // This is a copy of ours-sop.txt with one more install line for the ISIS driver,
            // written into the agent's home rather than into stubs/scanner.
            File.WriteAllText(description, File.ReadAllText(Description("ours-sop.txt")) + "install.ISIS=2 3.1.0 3.1 1\n");
            // A full path is passed here, and Path.Combine returns a rooted second argument
            // unchanged, so Description passes it through as it stands.
            string[] lines = Inventory(description);
            // Only the ISIS value carries (NotSupport), while the TWAIN value from the same
            // description does not.
            Assert.Contains("isisdriverdspvl=3.1  (NotSupport)", lines);
            Assert.Contains("twaindriverdspvl=3.1", lines);
        }

        [Fact]
        public void StatusReportsPowerOffWhenNoScannerIsAttached()
        {
            string[] lines = Inventory("none.txt");
            // With no scanner described, the type is reported as UnKnown and the action as
            // PowerOff.
            Assert.Contains("type=UnKnown", lines);
            Assert.Contains("scannerAction=" + (int)AMScannerAction.PowerOff, lines);
        }
    }
}
