namespace jp_co_teldanex_AriesManager_AmCab
{
    using System.Diagnostics;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The cab work of the tool. Compress packs every file of a folder and of its subfolders, with
    /// its path under the folder, into one cabinet; Decompress expands a cabinet into a folder. The
    /// packing itself is handed to Debian's gcab and cabextract.
    /// </summary>
    internal struct AmOperateCab
    {
        public static CmdReturnCode Compress(string directory, string cabFile)
        {
            string dir = directory.Replace('\\', '/');
            if (!Directory.Exists(dir))
            {
                return CmdReturnCode.NO_EXIST_DIR_ERROR;
            }
            dir = Path.GetFullPath(dir).TrimEnd('/') + "/";
            string files = string.Join(" ", Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                                                     .Select(f => Quote(f.Substring(dir.Length))));
            string cab = Path.GetFullPath(cabFile.Replace('\\', '/'));
            return Run("gcab", "-c -z " + Quote(cab) + " " + files, dir) == 0
                ? CmdReturnCode.RETURN_NO_ERROR : CmdReturnCode.COMPRESS_CAB_ERROR;
        }

        public static CmdReturnCode Decompress(string cabFile, string directory, string file)
        {
            string cab = cabFile.Replace('\\', '/');
            if (!File.Exists(cab))
            {
                return CmdReturnCode.NO_EXIST_FILE_ERROR;
            }
            string filter = file.Length == 0 ? "" : " -F " + Quote(file.Replace('\\', '/'));
            return Run("cabextract", "-q -d " + Quote(directory.Replace('\\', '/')) + filter + " " + Quote(cab), null) == 0
                ? CmdReturnCode.RETURN_NO_ERROR : CmdReturnCode.DECOMPRESS_CAB_ERROR;
        }

        private static int Run(string tool, string arguments, string workDir)
        {
            var start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false };
            if (workDir != null)
            {
                start.WorkingDirectory = workDir;
            }
            using (Process p = Process.Start(start))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
