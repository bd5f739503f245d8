/*
 * Forwards three requests to the updater-exec side over IPC: initialise the update form, pass a
 * ControlExecProc value, and stop. Each method opens its own short-lived RemoteCLUpdaterExec,
 * makes one call on its RemoteObj and disposes it, so no channel or proxy is kept between calls. A
 * failure is written to the trace log and swallowed, so the caller gets no sign that a request did
 * not arrive.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    internal static class CallUpdaterExec
    {
        //内容			: 初期化処理
        internal static void initializedUpdForm()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.initializedUpdForm(S)");
            try
            {
                // The using block unregisters the client channel even when the remote call throws.
                // A proxy from Activator.GetObject does not contact the server until a method is
                // invoked, so an unreachable peer shows up on the call inside the block rather
                // than in the constructor.
                using (RemoteCLUpdaterExec remoteCLUpdaterExec = new RemoteCLUpdaterExec() )
                {
                    remoteCLUpdaterExec.RemoteObj.initializedUpdForm();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so the method still writes
                // its end trace and returns normally.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterExec.initializedUpdForm() Exception: " + ex.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.initializedUpdForm(E)");
            return;
        }

        //内容			: 処理状態取得
        internal static void setControlExecProc(Updater.RemoteObject.ControlExecProc cntlExecProc)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.setControlExecProc(S)");
            try
            {
                using (RemoteCLUpdaterExec remoteCLUpdaterExec = new RemoteCLUpdaterExec())
                {
                    remoteCLUpdaterExec.RemoteObj.setControlExecProc(cntlExecProc);
                }
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterExec.setControlExecProc() Exception: " + ex.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.setControlExecProc(E)");
            return;
        }

        //内容			: 停止要求
        internal static void stopUpdProc()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.stopUpdProc(S)");
            try
            {
                using (RemoteCLUpdaterExec remoteCLUpdaterExec = new RemoteCLUpdaterExec())
                {
                    remoteCLUpdaterExec.RemoteObj.stopUpdProc();
                }
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CallUpdaterExec.stopUpdProc() Exception: " + ex.Message);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallUpdaterExec.stopUpdProc(E)");
            return;
        }

    }
}
