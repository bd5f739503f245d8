/*
 * Sends requests from this process to a remote object reached over an IPC channel, using .NET
 * Remoting. Each method takes the shared lock, builds a fresh RemoteCL, makes exactly one remote
 * call, and disposes the client in finally, so a channel is registered and unregistered around
 * every call. Calls from different threads therefore run one at a time. Exceptions are caught and
 * logged, never rethrown. Callers learn of a failure only through the return value, where one
 * exists.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent {
    /// <summary>
    /// MainUソフトクライアント
    /// </summary>
    internal static class CallFMAMainURemote {
        /// <summary>
        /// Shared by all five methods so that only one RemoteCL exists at a time. Each RemoteCL
        /// registers an IpcClientChannel under its default name, and ChannelServices refuses a
        /// second channel with a name that is already registered.
        /// </summary>
        private static object ipcLock = new object();

        /// <summary>
        /// MainUにMainUの終了依頼を行います。
        /// </summary>
        /// <returns>成否</returns>
        internal static bool MainUExit(AMTrace trace) {
            string methodName = "CallFMAMainURemote.MainUExit";
            trace.Info( methodName, "Start." );

            // Becomes true only if the remote call returns without an exception; any failure
            // leaves it false.
            bool ret = false;
            lock (ipcLock) {
                RemoteCL cl = null;
                try {
                    cl = new RemoteCL();
                    // The call goes across the channel and waits for the remote side; connection
                    // or remote errors surface here as exceptions.
                    cl.RemoteObj.MainUExit();
                    ret = true;
                } catch (System.Exception ex) {
                    trace.Exception( methodName, ex );
                } finally {
                    // cl stays null if the RemoteCL constructor threw, so there is nothing to
                    // dispose.
                    if (cl != null) {
                        cl.Dispose();
                    }
                }
            }

            trace.Info( methodName, "End." );
            return ret;
        }

        /// <summary>
        /// MainUの子画面にメッセージボックス表示依頼を行います
        /// </summary>
        /// <param name="fex">表示依頼するメッセージボックスのパラメータ</param>
        internal static void MainUShowMessageBox(FMAException fex) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.MainUShowMessageBox(S)");
            lock (ipcLock) {
                RemoteCL cl = null;
                try {
                    cl = new RemoteCL();
                    cl.RemoteObj.ShowMessageBox(fex);
                }
                catch (System.Exception ex) {
                    // Only the message is logged and the exception is swallowed, so a failed
                    // request is invisible to the caller of this void method.
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.MainUShowMessageBox() Exception: " + ex.Message);
                }
                finally {
                    if (cl != null) {
                        cl.Dispose();
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallFMAMainURemote.MainUShowMessageBox(E)");
        }

        /// <summary>
        /// FMAMainUのMainU終了抑止を設定する
        /// </summary>
        /// <param name="status"></param>
        internal static void MainUSuspendMainUExit(bool status) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.MainUSuspendMainUExit(S)");
            lock (ipcLock) {
                RemoteCL cl = null;
                try {
                    cl = new RemoteCL();
                    // The flag is forwarded unchanged; what true or false means is decided on the
                    // remote side.
                    cl.RemoteObj.SuspendMainUExit(status);
                }
                catch (System.Exception ex) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.MainUSuspendMainUExit() Exception: " + ex.Message);
                }
                finally {
                    if (cl != null) {
                        cl.Dispose();
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallFMAMainURemote.MainUSuspendMainUExit(E)");
        }

        /// <summary>
        /// MainUの親画面のメイン画面のステータスを設定する
        /// </summary>
        /// <param name="stat"></param>
        internal static void SetMainUI(MainUIStat stat) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.SetMainUI(S)");
            lock (ipcLock) {
                RemoteCL cl = null;
                try {
                    cl = new RemoteCL();
                    cl.RemoteObj.SetMainUI(stat);
                }
                catch (System.Exception ex) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.SetMainUI() Exception: " + ex.Message);
                }
                finally {
                    if (cl != null) {
                        cl.Dispose();
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallFMAMainURemote.SetMainUI(E)");
        }

        /// <summary>
        /// ScanSnapの起動・スキャンで使用しているスキャナドライバーを一時要求などによって終了してしまう為に、FMAgent.exeを一時停止する
        /// </summary>
        /// <param name="toStat">次の状態</param>
        /// <param name="Retrycount">リトライの数</param>
        /// <param name="Interval">リトライのインターバル(sec)</param>
        /// <returns>取得したステータス</returns>
        internal static FMAScanSnapModeResp SuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.SuspendScanSnapMode(S)");
            // NotActive is what the caller gets when the client cannot be built or the remote call
            // throws.
            FMAScanSnapModeResp ret = FMAScanSnapModeResp.NotActive;
            lock (ipcLock) {
                RemoteCL cl = null;
                try {
                    cl = new RemoteCL();
                    ret = cl.RemoteObj.SuspendScanSnapMode(toStat, Retrycount, Interval);
                }
                catch (System.Exception ex) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallFMAMainURemote.SuspendScanSnapMode() Exception: " + ex.Message);
                }
                finally {
                    // Dispose unregisters the channel, so the next call in any method can register
                    // its own.
                    if (cl != null) {
                        cl.Dispose();
                    }
                }
                // Logging and return happen inside the lock; the lock is released as the method
                // returns.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallFMAMainURemote.SuspendScanSnapMode(E) Ret " + ret.ToString());
                return ret;
            }
        }
    }
}
