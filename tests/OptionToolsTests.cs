/*
 * Runs the option tools FMOption1.exe and FMASetSAPEnv.exe, each in a fresh AgentHome, and checks
 * their exit codes, console output and the files they leave behind. For FMASetSAPEnv the
 * AGENT_SCANNER entry points at a stub scanner description, and which stub is chosen decides the
 * outcome: with ours-sop.txt the import tool runs, and with ours.txt the tool exits with -3.
 */
using System.IO;
using Xunit;

namespace AgentTests
{
    public class OptionToolsTests
    {
        // FMOption1 checks for the Windows SNMP service through the service manager, which Mono
        // lacks: it stops there, before any setting is changed.
        [Fact]
        public void SnmpAgentOptionStopsWhereTheSnmpServiceIsMissing()
        {
            using (var agent = new AgentHome())
            {
                Assert.Equal(1, agent.Run(out string output, "FMOption1.exe", "-SNMPAgent"));
                Assert.Contains("ERROR : Windows SNMP Service is not installed.", output);
                Assert.False(File.Exists(agent.ComApp + "FMAgent_Setting.xml"));
            }
        }

        [Fact]
        public void SnmpAgentOptionRefusesAnotherArgument()
        {
            using (var agent = new AgentHome())
            {
                // The option is matched case-sensitively, so the lowercase spelling is rejected as
                // an invalid argument with exit code 1.
                Assert.Equal(1, agent.Run(out string output, "FMOption1.exe", "-snmpagent"));
                Assert.Contains("ERROR : Invalid argument.", output);
            }
        }

        [Fact]
        public void SetSapEnvHasScandAllProImportTheSettingsFile()
        {
            using (var agent = new AgentHome())
            {
                agent.Env["AGENT_SCANNER"] = Path.Combine(AgentHome.Root, "stubs/scanner/ours-sop.txt");
                string cfg = Path.Combine(agent.Dir, "mine.ini");
                File.WriteAllText(cfg, "[Scan]\nResolution=300\n");
                // The tool hands the file to ScandAll PRO's import process with /NEW /COMSET, and
                // the stub logs that command line; the file is also copied unchanged into the
                // Settings folder.
                Assert.Equal(0, agent.Run(out _, "FMASetSAPEnv.exe", cfg));
                Assert.Contains(cfg + " /NEW /COMSET", File.ReadAllText(agent.Install + "ScandAllPRO/ScandAllImpProc.log"));
                Assert.Equal("[Scan]\nResolution=300\n", File.ReadAllText(agent.Install + "ScandAllPRO/Settings/mine.ini"));
            }
        }

        [Fact]
        public void SetSapEnvWithoutArgumentIsMinusOne()
        {
            using (var agent = new AgentHome())
                Assert.Equal(255, agent.Run(out _, "FMASetSAPEnv.exe"));
        }

        [Fact]
        public void SetSapEnvWithoutScandAllProIsMinusThree()
        {
            using (var agent = new AgentHome())
            {
                agent.Env["AGENT_SCANNER"] = Path.Combine(AgentHome.Root, "stubs/scanner/ours.txt");
                // -3 arrives as 253 in the same way; mine.ini is never written, since the tool
                // stops before it needs the file.
                Assert.Equal(253, agent.Run(out _, "FMASetSAPEnv.exe", Path.Combine(agent.Dir, "mine.ini")));
            }
        }

        [Fact]
        public void SetSapEnvPassesOnTheToolsExitCode()
        {
            using (var agent = new AgentHome())
            {
                agent.Env["AGENT_SCANNER"] = Path.Combine(AgentHome.Root, "stubs/scanner/ours-sop.txt");
                // none.ini does not exist, and the exit code 1 is the import tool's own, which
                // FMASetSAPEnv returns as its own result.
                Assert.Equal(1, agent.Run(out _, "FMASetSAPEnv.exe", Path.Combine(agent.Dir, "none.ini")));
            }
        }
    }
}
