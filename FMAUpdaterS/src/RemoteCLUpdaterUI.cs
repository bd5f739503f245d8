/*
 * Opens a short-lived IPC remoting connection to the updater UI process. The constructor registers
 * a client channel and gets a proxy for the remote object at a URL built from remoteId, and
 * Dispose drops the proxy and unregisters the channel. CallUpdaterUI wraps each instance in a
 * using block around one group of calls.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// IPCリモーティング呼び出しクラス（UpdaterUI）
    /// </summary>
    class RemoteCLUpdaterUI : IDisposable
    {
        private IpcClientChannel clChannel;
        internal volatile FMAUpdaterUIRemote RemoteObj;
        /// <summary>
        /// Read only when an instance is created, because the URL is built in an instance field
        /// initializer, so changing it affects later connections only.
        /// </summary>
        internal static string remoteId = "0";
        private string RemoteObjectUrl = string.Format("ipc://jp.co.teldanex.fiscannerManager.Agent.UpdaterUI_{0}/FMAUpdaterUIRemote", remoteId);
        internal RemoteCLUpdaterUI()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL Construct(S)");
            clChannel = new IpcClientChannel();
            // The second argument turns on channel security for this registration.
            ChannelServices.RegisterChannel(clChannel, true);
            // Activator.GetObject only creates a proxy and makes no connection until the first
            // method call, so an absent UI shows up as an exception on that call, which
            // CallUpdaterUI catches.
            RemoteObj = (FMAUpdaterUIRemote)Activator.GetObject(typeof(FMAUpdaterUIRemote), RemoteObjectUrl);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL connected: RemoteObjectUrl=" + RemoteObjectUrl);
        }

        public void Dispose()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL Dispose(S)");
            RemoteObj = null;
            if (clChannel != null)
            {
                ChannelServices.UnregisterChannel(clChannel);
                clChannel = null;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL disconnected");
        }
    }
}
