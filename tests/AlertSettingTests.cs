/*
 * Each test lays out a fresh agent, starts the alert settings program on a screen of its own,
 * clicks fixed points on its form and then reads back the XML file the program keeps. The
 * constructor runs the start script once so comapp and its shipped settings file exist before a
 * test edits them. Open waits for the form, AnswerMessage dismisses the box the program shows
 * after OK or on an error, and Close presses Cancel and waits for the exit. Dispose kills a
 * program still running before the screen and folder are removed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The alert settings program FMASettingAlert.exe started through the start script on a
    /// screen of its own and used with the mouse; what it keeps is comapp/FMASendErrorList.xml.
    /// The form stands at the top left of the bare screen, so its controls have fixed places.
    /// </summary>
    public sealed class AlertSettingTests : IDisposable
    {
        /// <summary>
        /// Each place is an "x y" pair passed to mousemove, so these points hold only while the
        /// form keeps its layout at the top left of the screen; moving a control on the form means
        /// changing its pair here.
        /// </summary>
        private const string JamSendMail = "313 104", CoverLevel = "140 156", CoverLevelWarning = "122 176",
            LockSendMail = "313 468", RollerSendMail = "526 135", Default = "78 521", Ok = "821 521", Cancel = "917 521";

        private readonly AgentHome agent = new AgentHome();
        private readonly Screen screen = new Screen(false);
        private Process program;

        public AlertSettingTests()
        {
            // Running the script with no program only lays out the folders and stops, which gives
            // each test the shipped FMASendErrorList.xml to read or rewrite.
            agent.Run(out _);
        }

        public void Dispose()
        {
            // A test that fails before Close leaves the program running; killing it first keeps it
            // from holding on to the screen and folder that are removed next.
            if (program != null && !program.HasExited) program.Kill();
            screen.Dispose();
            agent.Dispose();
        }

        private string SettingsFile => agent.ComApp + "FMASendErrorList.xml";

        /// <summary>
        /// Single throws when the ID is missing or appears twice, so a save that drops or doubles
        /// an error code fails the test instead of passing on a first match.
        /// </summary>
        private XElement Code(string id) => XDocument.Load(SettingsFile).Root.Element("SendErrorList").Elements("ErrorCode")
            .Single(e => (string)e.Attribute("ID") == id);

        private void Open()
        {
            program = screen.Start(agent, "FMASettingAlert.exe");
            // Waiting for the Cancel button as well as the title, then one more second, lets the
            // controls be drawn before any fixed point is clicked.
            screen.Xdo("search --sync --onlyvisible --name \"^Alert Settings\" search --sync --onlyvisible --name \"^Cancel$\" sleep 1");
        }

        private void Click(params string[] places)
        {
            // The one-second pause after each click lets the form react, for example when one
            // checkbox changes another, before the next click lands.
            foreach (string place in places) screen.Xdo("mousemove " + place + " click 1 sleep 1");
        }

        /// <summary>Waits for the program's message box and answers it (Enter, again while the box stays).</summary>
        private void AnswerMessage()
        {
            // The first search blocks until the box appears; after that the loop goes on only
            // while the plain search, without --sync, still finds the box, so Return is pressed at
            // most 20 times, which also covers a box shown again or one that follows another.
            const string box = "search --onlyvisible --name \"^FMASettingAlert$\"";
            screen.Xdo("search --sync --onlyvisible --name \"^FMASettingAlert$\"");
            for (int i = 0; i < 20 && screen.Xdo(box); i++)
            {
                screen.Xdo(box + " windowfocus key Return sleep 0.5");
            }
        }

        private void Close()
        {
            Click(Cancel);
            // The 30-second bound makes a program that stays open fail the test instead of hanging
            // it.
            Assert.True(program.WaitForExit(30000));
        }

        [Fact]
        public void OkSavesEachErrorsLevelAndTargetsAndTheProgramReopensWithThem()
        {
            Open();
            // Clicking the level first and then the warning choice relies on the one-second
            // pauses, since the choice list must be open for the second click to hit it.
            Click(JamSendMail, CoverLevel, CoverLevelWarning, Ok);
            AnswerMessage();
            Close();
            Assert.Equal("false", Code("**038001").Element("SendMail").Value);
            Assert.Equal("Warning", Code("**038002").Element("Type").Value);

            // Reopening and pressing OK with no changes checks that the form loads what was saved:
            // the same values must be written back, and the untouched server target stays true.
            Open();
            Click(Ok);
            AnswerMessage();
            Close();
            Assert.Equal("false", Code("**038001").Element("SendMail").Value);
            Assert.Equal("true", Code("**038001").Element("SendServer").Value);
            Assert.Equal("Warning", Code("**038002").Element("Type").Value);
        }

        [Fact]
        public void TheLockErrorTargetsGoTogetherAndOffIsKeptAsAnException()
        {
            // unchecking the mail target unchecks the server target, which decides what is kept;
            // also in a file that has no exception list yet
            string shipped = File.ReadAllText(SettingsFile);
            // The second pass removes the empty exception list element, so the save must create
            // that element rather than fill one already there.
            foreach (string settings in new[] { shipped, shipped.Replace("<ExceptErrorList />", "") })
            {
                File.WriteAllText(SettingsFile, settings);
                Open();
                Click(LockSendMail, Ok);
                AnswerMessage();
                Close();
                // Carriage returns are stripped so the check of the written layout holds whichever
                // line ending the save uses.
                Assert.Contains("<ExceptErrorList>\n    <ErrorCode ID=\"10048005\">", File.ReadAllText(SettingsFile).Replace("\r", ""));
            }
        }

        [Fact]
        public void AConsumableTargetUncheckedIsSavedAsNoCondition()
        {
            Open();
            Click(RollerSendMail, Ok);
            AnswerMessage();
            Close();
            XElement roller = XDocument.Load(SettingsFile).Root.Element("ConsumableInfo").Element("RollerNotify");
            // An unchecked consumable target is kept as nop, not false, while the target left
            // alone keeps both.
            Assert.Equal("nop", roller.Element("SendMail").Value);
            Assert.Equal("both", roller.Element("SendServer").Value);
        }

        [Fact]
        public void DefaultBringsBackTheShippedSettings()
        {
            // Every mail target is turned off in the file first, so a true after Default and OK
            // can only come from the program's shipped values.
            File.WriteAllText(SettingsFile, File.ReadAllText(SettingsFile).Replace("<SendMail>true</SendMail>", "<SendMail>false</SendMail>"));
            Open();
            Click(Default, Ok);
            AnswerMessage();
            Close();
            Assert.Equal("true", Code("**038013").Element("SendMail").Value);
        }

        [Fact]
        public void CancelLeavesTheSettingsAsTheyWere()
        {
            string before = File.ReadAllText(SettingsFile);
            Open();
            // The click changes a target without OK, and Cancel must throw that change away; the
            // file is compared as whole text.
            Click(JamSendMail);
            Close();
            Assert.Equal(before, File.ReadAllText(SettingsFile));
        }

        [Fact]
        public void ALevelOutsideWarningAndErrorInTheFileIsRefusedBeforeTheFormOpens()
        {
            File.WriteAllText(SettingsFile, File.ReadAllText(SettingsFile).Replace("<Type>Error</Type>", "<Type>Fatal</Type>"));
            string before = File.ReadAllText(SettingsFile);
            program = screen.Start(agent, "FMASettingAlert.exe");
            // Fatal is outside the two accepted levels, so only the message box appears, and the
            // check that the settings form is absent runs while that box is still up.
            screen.Xdo("search --sync --onlyvisible --name \"^FMASettingAlert$\"");
            Assert.False(screen.Xdo("search --onlyvisible --name \"^Alert Settings\""));
            AnswerMessage();
            Assert.True(program.WaitForExit(30000));
            Assert.Equal(before, File.ReadAllText(SettingsFile));
        }

        [Fact]
        public void ASaveThatKeepsFailingIsReportedAndClosesTheProgram()
        {
            string before = File.ReadAllText(SettingsFile);
            // chattr +i makes the file immutable so every save fails; the finally block clears the
            // flag, or the later folder delete in Dispose could not remove it.
            AgentHome.Tool("chattr", "+i \"" + SettingsFile + "\"");
            try
            {
                Open();
                Click(JamSendMail, Ok);
                // 20 tries 300 ms apart, then the error; the form closes after it
                AnswerMessage();
                Assert.True(program.WaitForExit(30000));
            }
            finally
            {
                AgentHome.Tool("chattr", "-i \"" + SettingsFile + "\"");
            }
            Assert.Equal(before, File.ReadAllText(SettingsFile));
        }
    }
}
