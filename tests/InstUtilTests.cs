/*
 * Runs InstUtil.exe as its own program inside a throwaway AgentHome and checks its exit codes, its
 * console text and the settings files it leaves in the agent's common application folder. The
 * import tests feed it a folder built by SettingsFolder. With -copytmp the imported values go into
 * Tmp_ copies beside the live files, and the live ones are backed up under old_setting/. A later
 * -afterinstall merges those Tmp_ files into the live files and deletes them. Other tests cover
 * the service switches, which fail without a service manager, and the argument errors, each of
 * which has its own exit code and message.
 */
using System.IO;
using Xunit;

namespace AgentTests
{
    public class InstUtilTests
    {
        /// <summary>
        /// Both an unknown switch and an option out of its slot print this text and exit with 253.
        /// </summary>
        const string Syntax = "ERROR: The syntax of the command is incorrect.";

        // A settings folder as an agent settings export holds it: two settings files with changed
        // values and a mail template.
        static string SettingsFolder(AgentHome agent)
        {
            // Two XML settings files at the top and the mail template under template/ give the
            // layout that the import copies from.
            string dir = Path.Combine(agent.Dir, "import");
            Directory.CreateDirectory(Path.Combine(dir, "template"));
            // Two AddHeader entries check that a repeated element is carried over entry by entry,
            // not only its first.
            File.WriteAllText(Path.Combine(dir, "FMAUser_Setting.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<FMAUser_Setting><XMLInfo><Version>100</Version></XMLInfo><Central><UpdateInterval>120</UpdateInterval></Central>"
                + "<MailNotification><AdditionalMailHeader><AddHeader>X-A: 1</AddHeader><AddHeader>X-B: 2</AddHeader></AdditionalMailHeader></MailNotification></FMAUser_Setting>");
            File.WriteAllText(Path.Combine(dir, "FMAgent_Setting.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<FMAgent_Setting><XMLInfo><Version>100</Version></XMLInfo><Central><RegularProcessTime>360</RegularProcessTime></Central></FMAgent_Setting>");
            File.WriteAllText(Path.Combine(dir, "template", "Mail_Test.txt"), "imported");
            return dir;
        }

        [Fact]
        public void ImportsAFolderIntoTmpFilesBackingUpTheLiveOnes()
        {
            using (var agent = new AgentHome())
            {
                string dir = SettingsFolder(agent);
                // The options follow the path in this order. Putting -settingcopy straight after
                // the path is refused with 253, as a later test shows.
                Assert.Equal(0, agent.Run(out string output, "InstUtil.exe", "-e", dir, "-norestart", "-settingcopy", "-copytmp"));
                Assert.Contains("SUCCESS:", output);
                string user = File.ReadAllText(agent.ComApp + "Tmp_FMAUser_Setting.xml");
                Assert.Contains(">120<", user);
                Assert.Contains(">X-A: 1</AddHeader>", user);
                Assert.Contains(">X-B: 2</AddHeader>", user);
                // The imported 360 goes only to the Tmp_ file, while the live FMAgent_Setting.xml
                // still holds 720 until -afterinstall merges it.
                Assert.Contains(">360<", File.ReadAllText(agent.ComApp + "Tmp_FMAgent_Setting.xml"));
                Assert.Contains(">720<", File.ReadAllText(agent.ComApp + "FMAgent_Setting.xml"));
                // A copy of the live agent settings is kept under old_setting/.
                Assert.True(File.Exists(agent.ComApp + "old_setting/FMAgent_Setting.xml"));
                // The template is not staged: it is written straight into the live template
                // folder.
                Assert.Equal("imported", File.ReadAllText(agent.ComApp + "template/Mail_Test.txt"));
            }
        }

        [Fact]
        public void AfterInstallMergesTmpFilesIntoTheLiveOnes()
        {
            using (var agent = new AgentHome())
            {
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-settingcheck"));
                File.WriteAllText(agent.ComApp + "Tmp_FMAgent_Setting.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                    + "<FMAgent_Setting><XMLInfo><Version>100</Version></XMLInfo><Central><RegularProcessTime>360</RegularProcessTime></Central></FMAgent_Setting>");
                // -afterinstall carries 360 into the live file and removes the Tmp_ file it
                // merged.
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-afterinstall"));
                Assert.Contains(">360</RegularProcessTime>", File.ReadAllText(agent.ComApp + "FMAgent_Setting.xml"));
                Assert.False(File.Exists(agent.ComApp + "Tmp_FMAgent_Setting.xml"));
            }
        }

        // Without a service manager (Mono) the service cannot be stopped before the import: the
        // agent counts as busy (-1), nothing is imported, and the backup an earlier import left in
        // old_setting/ is not put back.
        [Fact]
        public void ImportOfACabStopsAtTheServiceStop()
        {
            using (var agent = new AgentHome())
            {
                string src = SettingsFolder(agent), cab = Path.Combine(agent.Dir, "settings.cab");
                // A first import followed by -afterinstall puts 360 in the live file, the template
                // in place and a backup in old_setting/. The cab import is later checked against
                // this state.
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-e", src, "-norestart", "-settingcopy", "-copytmp"));
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-afterinstall"));
                string live = File.ReadAllText(agent.ComApp + "FMAgent_Setting.xml");
                Assert.Contains(">360<", live);
                // The settings must sit under Disc/AgentSetting inside the cab, so the import
                // folder is moved into that path inside pack before packing.
                Directory.CreateDirectory(Path.Combine(agent.Dir, "pack", "Disc"));
                Directory.Move(src, Path.Combine(agent.Dir, "pack", "Disc", "AgentSetting"));
                // /M with a folder and a cab name packs the folder, the same form that CabTests
                // runs through Win32ExecProcess.
                Assert.Equal(0, agent.Run(out _, "AmOperateCab.exe", "/M", Path.Combine(agent.Dir, "pack"), cab));
                // Exit 255 with the 'performing a process' text means the agent counted as busy.
                Assert.Equal(255, agent.Run(out string output, "InstUtil.exe", "-e", cab));
                Assert.Contains("is performing a process", output);
                // The live file, the template and the absence of an unpacked Disc folder show that
                // nothing from the cab reached the common folder.
                Assert.Equal(live, File.ReadAllText(agent.ComApp + "FMAgent_Setting.xml"));
                Assert.Equal("imported", File.ReadAllText(agent.ComApp + "template/Mail_Test.txt"));
                Assert.False(Directory.Exists(agent.ComApp + "Disc"));
            }
        }

        [Fact]
        public void SettingCheckFindsNoSettingsProgram()
        {
            using (var agent = new AgentHome())
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-settingcheck"));
        }

        [Fact]
        public void SettingQuitWithNoSettingsProgramReturnsAtOnce()
        {
            using (var agent = new AgentHome())
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-settingquit"));
        }

        [Fact]
        public void ServiceStopFailsWithoutAServiceManager()
        {
            // The stop exits 255 when there is no service manager to stop the service through.
            using (var agent = new AgentHome())
                Assert.Equal(255, agent.Run(out _, "InstUtil.exe", "-servicestop"));
        }

        [Fact]
        public void ServiceStartIsTriedOnlyWhenUserSettingsExist()
        {
            using (var agent = new AgentHome())
            {
                // With no FMAUser_Setting.xml in the common folder, the start is skipped and the
                // exit is 0.
                Assert.Equal(0, agent.Run(out _, "InstUtil.exe", "-servicestart"));
                File.WriteAllText(agent.ComApp + "FMAUser_Setting.xml", "<x/>");
                // Once the file exists, the start is tried and fails with 255.
                Assert.Equal(255, agent.Run(out _, "InstUtil.exe", "-servicestart"));
            }
        }

        [Fact]
        public void UnknownSwitchIsASyntaxError()
        {
            using (var agent = new AgentHome())
            {
                Assert.Equal(253, agent.Run(out string output, "InstUtil.exe", "-bogus"));
                Assert.Contains(Syntax, output);
            }
        }

        [Fact]
        public void ImportOptionOutOfItsSlotIsASyntaxError()
        {
            using (var agent = new AgentHome())
            {
                // -settingcopy right after the path is a syntax error (253), even though it is
                // accepted further along in the option list.
                Assert.Equal(253, agent.Run(out string output, "InstUtil.exe", "-e", agent.Dir, "-settingcopy"));
                Assert.Contains(Syntax, output);
            }
        }

        [Fact]
        public void ImportOfAMissingPathIsNotFound()
        {
            using (var agent = new AgentHome())
            {
                // A path that does not exist gives 252 and the not-found message.
                Assert.Equal(252, agent.Run(out string output, "InstUtil.exe", "-e", Path.Combine(agent.Dir, "none")));
                Assert.Contains("ERROR: File not found.", output);
            }
        }

        [Fact]
        public void ImportWithoutUserSettingsIsABrokenFileAndDropsTheTmpFiles()
        {
            using (var agent = new AgentHome())
            {
                string dir = SettingsFolder(agent);
                // Only the user settings file is removed, while the agent file and the template
                // stay, so the failure comes from that file alone.
                File.Delete(Path.Combine(dir, "FMAUser_Setting.xml"));
                Assert.Equal(254, agent.Run(out string output, "InstUtil.exe", "-e", dir, "-norestart", "-settingcopy", "-copytmp"));
                Assert.Contains("ERROR: File format is incorrect.", output);
                // After the 254 failure, no Tmp_ file of any kind is left in the common folder.
                Assert.Empty(Directory.GetFiles(agent.ComApp, "Tmp_*"));
            }
        }
    }
}
