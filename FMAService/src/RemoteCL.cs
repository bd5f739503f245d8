/*
 * Builds a remoting proxy to the remote object for one use. The URL is formed from an IPC id read
 * from the settings file, and a client channel is registered for the proxy's lifetime. Dispose
 * drops the proxy and unregisters the channel.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;


namespace jp.co.teldanex.fiscannerManager.Agent {
    internal class RemoteCL : IDisposable {
        #region private メンバ変数

        private IpcClientChannel clChannel;
        #endregion

        #region internal メンバ変数

        internal FMAMainURemote RemoteObj;
        /// <summary>
        /// {0} is replaced by the IPC id from the settings file, so both processes must read the
        /// same id.
        /// </summary>
        private string RemoteObjectUrl = "ipc://jp.co.teldanex.fiscannerManager.Agent.MainU_{0}/FMAMainURemote";
        #endregion

        internal RemoteCL() {
            FMAgentSettingXml xml = new FMAgentSettingXml();
            string IpcId = xml.IPCConnection_IpcID;

            string LORemoteObjectUrl = string.Format(RemoteObjectUrl, IpcId);

            clChannel = new IpcClientChannel();
            // The channel is registered globally with ensureSecurity set to true; it stays
            // registered until Dispose.
            ChannelServices.RegisterChannel(clChannel, true);

            // GetObject only creates a proxy and does not contact the server; a missing server
            // shows up on the first call through RemoteObj.
            RemoteObj = (FMAMainURemote)Activator.GetObject(typeof(FMAMainURemote), LORemoteObjectUrl);

        }
        #region IDisposable メンバ

        public void Dispose() {
            RemoteObj = null;

            // The null check makes a second Dispose a no-op.
            if (clChannel != null) {
                ChannelServices.UnregisterChannel(clChannel);
                clChannel = null;
            }
        }
        #endregion
    }
}
