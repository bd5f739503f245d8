/*
 * Runs CollectAgentInfo.exe through the start script in a fresh agent folder and judges it by
 * listing the cab it leaves on the Desktop under HOME, or by the error it prints. Both cases
 * expect exit code 0, so a failure shows only as Error Occurred. in the output.
 */
using System.IO;
using Xunit;

namespace AgentTests
{
    public class CollectAgentInfoTests
    {
        [Fact]
        public void PacksComAppFolderAndDeviceSettingIntoAgentInfoCabOnDesktop()
        {
            using (var agent = new AgentHome())
            {
                // A file in a subfolder and one at the top of comapp check that comapp is packed
                // with its folders under AppData, while FMADevice_Setting.xml, which the test
                // never writes, must appear under InstData.
                Directory.CreateDirectory(Path.Combine(agent.ComApp, "logs"));
                File.WriteAllText(Path.Combine(agent.ComApp, "logs", "trace.log"), "line");
                File.WriteAllText(Path.Combine(agent.ComApp, "FMAUser_Setting.xml"), "<x/>");

                Assert.Equal(0, agent.Run(out string output, "CollectAgentInfo.exe"));
                Assert.DoesNotContain("Error Occurred.", output);

                string cab = Path.Combine(agent.Home, "Desktop", "AgentInfo.cab");
                string listing = AgentHome.Tool("cabextract", "-l \"" + cab + "\"");
                Assert.Contains("AppData/logs/trace.log", listing);
                Assert.Contains("AppData/FMAUser_Setting.xml", listing);
                Assert.Contains("InstData/FMADevice_Setting.xml", listing);
            }
        }

        [Fact]
        public void ReportsErrorWhenTheRegistryLacksTheComAppLocation()
        {
            using (var agent = new AgentHome())
            {
                // The first run lays out the registry file; overwriting it with only
                // InstallLocation removes the comapp location before the second run.
                Assert.Equal(0, agent.Run(out _, "CollectAgentInfo.exe"));
                File.WriteAllText(agent.RegistryValues, "<values><value name=\"InstallLocation\" type=\"string\">"
                    + agent.Install + "</value></values>");
                Assert.Equal(0, agent.Run(out string output, "CollectAgentInfo.exe"));
                Assert.Contains("Error Occurred.", output);
            }
        }
    }
}
