/*
 * Starts programs from the service process, either under the service's own account or as the user
 * logged on to the active console session. The handlers in the remote-request region take calls
 * forwarded from FMAServiceRemote, build a fresh trace for each one and turn the bool outcome into
 * an error message. Both paths end in Exec, which fills STARTUPINFO, calls CreateProcess or
 * CreateProcessAsUser depending on whether a user token was given, optionally blocks until the
 * child exits to collect its exit code, and closes the process and thread handles. The user path
 * first gets the session's token and closes it after Exec returns.
 */
using System;
using System.Runtime.InteropServices;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// サービスプロセスからプログラムを起動するクラス
    /// (ログオン中ユーザのセッションでの起動、FMAServiceRemote からの起動要求)
    /// </summary>
    internal static class FMAServiceProc
    {
        /// <summary>STARTUPINFO.dwFlags: wShowWindow を使う</summary>
        private const uint STARTF_USESHOWWINDOW = 0x00000001;

        /// <summary>待ち時間無制限</summary>
        private const uint INFINITE = 0xFFFFFFFF;

        /// <summary>
        /// Returns 0xFFFFFFFF when no session is attached to the physical console.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();

        /// <summary>
        /// Gives a primary token of the user logged on to the given session; it fails when no one
        /// is logged on there, and it needs the SE_TCB_NAME privilege that a LocalSystem service
        /// holds.
        /// </summary>
        [DllImport("wtsapi32.dll", SetLastError = true)]
        private static extern bool WTSQueryUserToken(uint sessionId, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine,
            IntPtr processAttributes, IntPtr threadAttributes, bool inheritHandles, uint creationFlags,
            IntPtr environment, string currentDirectory, ref AMUtil.STARTUPINFO si, ref AMUtil.PROCESS_INFORMATION pi);

        /// <summary>
        /// アクティブなコンソールセッションのIDを取得する
        /// </summary>
        /// <returns>セッションID(ない場合は-1)</returns>
        internal static int GetActiveSession()
        {
            // In the default unchecked context this cast turns 0xFFFFFFFF into -1; ExecProgAsUser
            // casts the result back to uint, so WTSQueryUserToken then receives 0xFFFFFFFF and
            // fails.
            return (int)WTSGetActiveConsoleSessionId();
        }

        /// <summary>
        /// アクティブセッションのログオン中ユーザの権限でプログラムを起動する
        /// </summary>
        /// <param name="path">プログラムのパス</param>
        /// <param name="args">引数</param>
        /// <param name="dir">作業ディレクトリ</param>
        /// <param name="wait">プログラムの終了を待つか</param>
        /// <param name="trace">トレース</param>
        /// <param name="pid">【出力】プロセスID</param>
        /// <returns>trueの場合、起動に成功</returns>
        internal static bool ExecProgAsUser(string path, string args, string dir, bool wait, AMTrace trace, out int pid)
        {
            // The exit code is read only when wait is true and is dropped here, so callers of this
            // overload get just the process ID.
            int exitCode;
            return ExecProgAsUser(path, args, dir, wait, trace, out pid, out exitCode);
        }

        /// <summary>
        /// アクティブセッションのログオン中ユーザの権限でプログラムを起動する(終了コード付き)
        /// </summary>
        private static bool ExecProgAsUser(string path, string args, string dir, bool wait, AMTrace trace, out int pid, out int exitCode)
        {
            string methodName = "FMAServiceProc.ExecProgAsUser";
            trace.Info(methodName, string.Format("Start. path={0}, args={1}, dir={2}, wait={3}", path, args, dir, wait));
            pid = 0;
            exitCode = 0;

            // ログオン中ユーザのトークンを取得する(ログオンしていない場合は失敗)
            IntPtr token;
            if (!WTSQueryUserToken((uint)GetActiveSession(), out token))
            {
                trace.Info(methodName, "End. No logon user. error=" + Marshal.GetLastWin32Error());
                return false;
            }
            try
            {
                // The show state is fixed at 1, so programs started this way open as normal
                // windows.
                return Exec(token, path, args, dir, 1, wait, trace, out pid, out exitCode);
            }
            finally
            {
                // Closing in finally releases the token whether Exec returns or throws.
                AMUtil.Win32CloseHandle(token);
            }
        }

        /// <summary>
        /// プログラムを起動する(token が IntPtr.Zero の場合はサービスの権限)
        /// </summary>
        private static bool Exec(IntPtr token, string path, string args, string dir, ushort showWindow, bool wait, AMTrace trace, out int pid, out int exitCode)
        {
            string methodName = "FMAServiceProc.Exec";
            pid = 0;
            exitCode = 0;

            AMUtil.STARTUPINFO si = new AMUtil.STARTUPINFO();
            // CreateProcess requires cb to hold the structure size.
            si.cb = (uint)Marshal.SizeOf(si);
            // Names the interactive window station and its default desktop, so the started
            // program's windows can appear to the logged-on user.
            si.lpDesktop = @"winsta0\default";
            // Without this flag wShowWindow would be ignored.
            si.dwFlags = STARTF_USESHOWWINDOW;
            si.wShowWindow = showWindow;
            AMUtil.PROCESS_INFORMATION pi = new AMUtil.PROCESS_INFORMATION();
            // Quoting the path keeps a path containing spaces as one token, while args are
            // appended as given; for example path C:\Tools\a b.exe with args -x gives "C:\Tools\a
            // b.exe" -x.
            string commandLine = "\"" + path + "\" " + args;

            // A zero token means no user was chosen, so the child runs under the service's own
            // account; otherwise it runs as the token's user.
            bool result = (token == IntPtr.Zero)
                ? AMUtil.Win32CreateProcess(path, commandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, dir, ref si, ref pi)
                : CreateProcessAsUser(token, path, commandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, dir, ref si, ref pi);
            if (!result)
            {
                // The last error is read right after the failed call, before later API calls can
                // overwrite it.
                trace.Error(methodName, "CreateProcess failed. error=" + Marshal.GetLastWin32Error());
                return false;
            }
            pid = (int)pi.dwProcessId;
            if (wait)
            {
                uint code = 0;
                // With wait set, the calling thread blocks with no timeout until the child ends;
                // without it exitCode stays 0.
                AMUtil.Win32WaitForSingleObject(pi.hProcess, INFINITE);
                AMUtil.Win32GetExitCodeProcess(pi.hProcess, ref code);
                exitCode = (int)code;
            }
            // Both handles from PROCESS_INFORMATION are closed after every successful start; when
            // wait is false the child keeps running on its own.
            AMUtil.Win32CloseHandle(pi.hThread);
            AMUtil.Win32CloseHandle(pi.hProcess);
            trace.Info(methodName, string.Format("End. pid={0}, exitCode={1}", pid, exitCode));
            return true;
        }

        #region FMAServiceRemote からの起動要求
        /// <summary>
        /// サービスの権限でプログラムを起動する(FMAServiceRemote.EventCall_execProg)
        /// </summary>
        internal static bool ExecProg_Handler(string exePgmPath, string exePgmArgs, string workingDir, FMAServiceControl.ExecWinStyle winStyle, bool waitExec, out int resultCode, out string errMsg)
        {
            // ウィンドウ状態: SW_SHOWNORMAL(1), SW_SHOWMINIMIZED(2), SW_HIDE(0)
            ushort showWindow = (winStyle == FMAServiceControl.ExecWinStyle.Hidden) ? (ushort)0 : (ushort)(winStyle + 1);
            int pid;
            // Hidden maps to 0 (SW_HIDE) and any other style maps to its enum value plus one, so a
            // style valued 0 becomes 1 and one valued 1 becomes 2; the zero token runs the program
            // as the service.
            bool result = Exec(IntPtr.Zero, exePgmPath, exePgmArgs, workingDir, showWindow, waitExec, CreateTrace(), out pid, out resultCode);
            // errMsg is empty on success; on failure the Win32 error code goes only to the trace.
            errMsg = result ? string.Empty : "Cannot execute " + exePgmPath;
            return result;
        }

        /// <summary>
        /// ログオン中ユーザの権限でプログラムを起動する(FMAServiceRemote.EventCall_execProgAsUser)
        /// </summary>
        internal static bool ExecProgAsUser_Handler(string exePgmPath, string exePgmArgs, string workingDir, bool waitExec, out int resultCode, out string errMsg)
        {
            int pid;
            // resultCode holds the child's exit code only when waitExec is true, and 0 otherwise.
            bool result = ExecProgAsUser(exePgmPath, exePgmArgs, workingDir, waitExec, CreateTrace(), out pid, out resultCode);
            errMsg = result ? string.Empty : "Cannot execute " + exePgmPath + " as the logon user";
            return result;
        }

        /// <summary>
        /// ログオン中ユーザ(アクティブセッション)の権限でプログラムを起動する(FMAServiceRemote.EventCall_execProgAsAllUsers)
        /// </summary>
        internal static bool ExecProgAsAllUsers_Handler(string exePgmPath, string exePgmArgs, string workingDir, out string errMsg)
        {
            int resultCode;
            // Starts the program only for the user of the active console session, never waits for
            // it and discards its exit code.
            return ExecProgAsUser_Handler(exePgmPath, exePgmArgs, workingDir, false, out resultCode, out errMsg);
        }

        /// <summary>
        /// リモート呼出し用のトレース(FMAServiceRemote.log)を生成する
        /// </summary>
        private static AMTrace CreateTrace()
        {
            // A new trace object is built for every request.
            return new jp.co.teldanex.fiscannerManager.FMEventManager.FMRemoteInterface().CreateTrace();
        }
        #endregion
    }
}
