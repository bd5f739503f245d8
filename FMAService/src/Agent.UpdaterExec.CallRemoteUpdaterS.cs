/*
 * Forwards two calls to the updater process over IPC remoting, opening a new client connection for
 * each call and closing it when the call returns. Any exception, whether from setting up the
 * channel or from the remote call, is written to the trace and swallowed, so callers get no sign
 * of failure.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{ 
	/// <summary>
	/// UpdaterExecとのリモート接続部分
	/// </summary>
	internal static class CallRemoteUpdaterS
	{
		/// <summary>
		/// 作業中状態を変更する
		/// </summary>
		internal static void chgUserSession(FMASessionChgKind chgKind, int sessionId) {
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallUpdaterExec.chgUserSession(S)");
			try {
				// The using block unregisters the channel even when the remote call throws.
				using (RemoteCLUpdaterExec clUpdaterExec = new RemoteCLUpdaterExec()) {
					clUpdaterExec.RemoteObj.chgUserSession(chgKind, sessionId);
				}
			}
			catch (Exception e) {
				FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterExec.chgUserSession() Exception: " + e.Message);
			}
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallUpdaterExec.chgUserSession(E)");
		}

		/// <summary>
		/// Updaterの更新処理を停止する
		/// </summary>
		internal static void stopUpdProc() {
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallUpdaterExec.stopUpdProc(S)");
			try {
				using (RemoteCLUpdaterExec clUpdaterExec = new RemoteCLUpdaterExec()) {
					clUpdaterExec.RemoteObj.stopUpdProc();
				}
			}
			catch (Exception e) {
				FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterExec.stopUpdProc() Exception: " + e.Message);
			}
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CallUpdaterExec.stopUpdProc(E)");
		}
	}
}
