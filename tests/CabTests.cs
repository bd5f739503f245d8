/*
 * Round-trips a small folder through the agent's cab helpers and checks both the files they give
 * back and the errors they raise. Each test gets a fresh temporary folder. The constructor fills
 * it with one top-level file and one file with a space in its name inside a subfolder, and Dispose
 * deletes it. MakeCab packs that src tree into settings.cab, so every expand and extract test
 * works on the same two known files. Win32ExecProcess is also tested on its own for its exit code,
 * its working folder and how it captures output.
 */
using System;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;
using Xunit;

namespace AgentTests
{
    /// <summary>
    /// The cab jobs of AMUtil: AmOperateCab.exe (MakeCab2, ExpandCab2) and extrac32.exe (ExpandCab,
    /// ExtractFileFromCab), run through Win32ExecProcess and the kernel32 stand-in, as the agent runs them.
    /// </summary>
    public sealed class CabTests : IDisposable
    {
        // AmOperateCab.exe is built beside the tests; AMUtil joins the folder and the name as they are.
        private static readonly string ExeDir = Path.GetDirectoryName(typeof(CabTests).Assembly.Location) + "/";
        /// <summary>
        /// A GUID-based name keeps repeated or parallel runs from sharing a folder, and every path
        /// below is built under it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "cabtest-" + Guid.NewGuid().ToString("N"));

        public CabTests()
        {
            // Creating src/sub also creates src, so this one call makes both levels that the
            // archive must keep.
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            File.WriteAllText(Path.Combine(dir, "src", "FMAUser_Setting.xml"), "<x/>");
            // The expand and extract tests read this file back by its exact name, space included.
            File.WriteAllText(Path.Combine(dir, "src", "sub", "trace log.txt"), "line");
        }

        public void Dispose()
        {
            // Errors from deleting are swallowed, so a file still held open cannot turn a passed
            // test into a failure at teardown.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// This is the shared arrange step, so the expected contents in every test are the two
        /// files the constructor wrote.
        /// </summary>
        private string MakeCab()
        {
            string cab = Path.Combine(dir, "settings.cab");
            AMUtil.MakeCab2(ExeDir, Path.Combine(dir, "src"), cab);
            return cab;
        }

        [Fact]
        public void MakeCab2PacksAFolderThatExpandCab2ExpandsBackToTheSameFiles()
        {
            string cab = MakeCab();
            AMUtil.ExpandCab2(ExeDir, cab, Path.Combine(dir, "out"));

            Assert.Equal("<x/>", File.ReadAllText(Path.Combine(dir, "out", "FMAUser_Setting.xml")));
            Assert.Equal("line", File.ReadAllText(Path.Combine(dir, "out", "sub", "trace log.txt")));
            // There are exactly two files, and FMAUser_Setting.xml sits directly in out, so the
            // archive adds nothing and does not nest the files under a src folder.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "out"), "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void AMissingFolderExitsWithNoExistDirAndMakeCab2ThrowsNoEntry()
        {
            string missing = Path.Combine(dir, "missing");
            string cab = Path.Combine(dir, "x.cab");
            // The tool runs directly first, so the raw exit code for a missing folder, 1003, is
            // pinned separately from how MakeCab2 reports it.
            Assert.Equal(1003, AMUtil.Win32ExecProcess(
                string.Format("\"{0}AmOperateCab.exe\" /M \"{1}\" \"{2}\"", ExeDir, missing, cab), null, out _));

            // MakeCab2 turns that exit into an AMException with cause NoEntry and a message naming
            // the folder.
            var e = Assert.Throws<AMException>(() => AMUtil.MakeCab2(ExeDir, missing, cab));
            Assert.Equal(AMExceptionCause.NoEntry, e.Cause);
            Assert.Equal(string.Format("Directory {0} is not found.", missing), e.Message);
            // No cab is left behind when the source folder is missing.
            Assert.False(File.Exists(cab));
        }

        [Fact]
        public void Win32ExecProcessReturnsTheExitCodeAndOutputOfAProgramRunInTheFolder()
        {
            // pwd prints the folder given as the second argument, and exit 3 shows that the
            // program's own exit code comes back rather than a fixed value.
            Assert.Equal(3, AMUtil.Win32ExecProcess("sh -c \"pwd; exit 3\"", dir, out string output));
            Assert.Equal(dir + "\n", output);
            // more output than a pipe holds (64 KiB) is read while the program runs
            string more = null;
            // The run happens on a task with a 30-second wait, so a child blocked on a full pipe
            // fails the test instead of hanging it. tr -c x x turns each of the 100000 zero bytes
            // into an x.
            var run = System.Threading.Tasks.Task.Run(() => AMUtil.Win32ExecProcess("sh -c \"head -c 100000 /dev/zero | tr -c x x\"", dir, out more));
            Assert.True(run.Wait(30000));
            Assert.Equal(new string('x', 100000), more);
        }

        [Fact]
        public void ExpandCabExpandsEveryFileThroughExtrac32()
        {
            string cab = MakeCab();
            // Unlike ExpandCab2, this call takes no program folder.
            AMUtil.ExpandCab(cab, Path.Combine(dir, "out"));

            Assert.Equal("<x/>", File.ReadAllText(Path.Combine(dir, "out", "FMAUser_Setting.xml")));
            Assert.Equal("line", File.ReadAllText(Path.Combine(dir, "out", "sub", "trace log.txt")));
        }

        [Fact]
        public void ExtractFileFromCabTakesOneFileOfASubfolder()
        {
            string cab = MakeCab();
            // The last argument names the folder inside the archive. The file lands under the same
            // subfolder of out, and nothing else is extracted.
            AMUtil.ExtractFileFromCab(cab, "trace log.txt", Path.Combine(dir, "out"), "sub");

            Assert.Equal(new[] { Path.Combine(dir, "out", "sub", "trace log.txt") },
                         Directory.GetFiles(Path.Combine(dir, "out"), "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void ExtractFileFromCabThrowsNoEntryForAFileTheCabLacks()
        {
            string cab = MakeCab();
            // The cab holds no none.txt at any level, so the call throws instead of creating an
            // empty output.
            var e = Assert.Throws<AMException>(() => AMUtil.ExtractFileFromCab(cab, "none.txt", Path.Combine(dir, "out"), null));
            Assert.Equal(AMExceptionCause.NoEntry, e.Cause);
            // The message ends with the file name and the full cab path.
            Assert.EndsWith("none.txt is not found in " + cab + ".", e.Message);
        }
    }
}
