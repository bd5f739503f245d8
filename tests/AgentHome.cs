using System;
using System.Diagnostics;
using System.IO;

namespace AgentTests
{
    /// <summary>
    /// A fresh agent folder (install, comapp, registry) in the temp folder, and the programs of the
    /// build started in it through the README's start script, as a user starts them.
    /// </summary>
    public sealed class AgentHome : IDisposable
    {
        // test.sh names the repository's root.
        public static readonly string Root = Environment.GetEnvironmentVariable("AGENT_REPO");

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "agenttest-" + Guid.NewGuid().ToString("N"));
        public string Install => Path.Combine(Dir, "install") + "/";
        public string ComApp => Path.Combine(Dir, "comapp") + "/";
        public string Home => Path.Combine(Dir, "home");
        public string RegistryValues => Path.Combine(Dir, "registry/LocalMachine/software/pelvitia/centraladminagent/values.xml");
        /// <summary>Environment variables added to each run (e.g. AGENT_SCANNER).</summary>
        public readonly System.Collections.Generic.Dictionary<string, string> Env = new System.Collections.Generic.Dictionary<string, string>();

        public AgentHome()
        {
            Directory.CreateDirectory(Home);
        }

        /// <summary>Runs ./run.sh with the arguments; returns the exit code, the output in output.</summary>
        public int Run(out string output, params string[] args)
        {
            var psi = new ProcessStartInfo(Path.Combine(Root, "run.sh"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.Arguments = string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\""));
            psi.EnvironmentVariables["AGENT_HOME"] = Dir;
            psi.EnvironmentVariables["HOME"] = Home;
            foreach (var e in Env) psi.EnvironmentVariables[e.Key] = e.Value;
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                output = p.StandardOutput.ReadToEnd() + err.Result;
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>Runs a tool of this machine and returns its output.</summary>
        public static string Tool(string file, string args)
        {
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string s = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return s;
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
