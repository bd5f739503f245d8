/*
 * Opens an IPC client connection to the updater-exec remote object and releases it on Dispose, for
 * use in a using block around a single call. The id in the pipe name is read from the
 * IPCConnection_IpcID setting on every construction, not taken from any command-line argument.
 */
using System;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    internal class RemoteCLUpdaterExec : IDisposable
    {
        private const string RemoteObjectUrl = "ipc://jp.co.teldanex.fiscannerManager.Agent.UpdaterExec_{0}/FMAUpdaterExecRemote";
        private IpcClientChannel clChannel;
        internal FMAUpdaterExecRemote RemoteObj;
        internal RemoteCLUpdaterExec()
        {
            FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
            string remoteIdStr = agentSettingXml.IPCConnection_IpcID;
            string remoteObjectUrl = String.Format(RemoteObjectUrl, remoteIdStr);
            clChannel = new IpcClientChannel();
            // Registered with ensureSecurity set to true; Dispose unregisters it again, so the
            // registration lasts only as long as this object.
            ChannelServices.RegisterChannel(clChannel, true);
            RemoteObj = (FMAUpdaterExecRemote)Activator.GetObject(typeof(FMAUpdaterExecRemote), remoteObjectUrl);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL connected:" + remoteObjectUrl);
        }
        public void Dispose()
        {
            // Clearing the proxy first leaves a disposed instance exposing null rather than a
            // proxy whose channel is gone.
            RemoteObj = null;
            if (clChannel != null)
            {
                ChannelServices.UnregisterChannel(clChannel);
                clChannel = null;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL disconnected");
            return;
        }
    }
}
