/*
 * Opens a client-side IPC remoting channel to the updater process and exposes a proxy to its
 * remote object; disposing the instance unregisters the channel. The endpoint name includes an IPC
 * ID read from the settings, so the client and the server process must use the same setting.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// AgentサービスのUserセクション側(クライアント側)。
	/// UpdaterExecと通信を行う
	/// </summary>
	internal class RemoteCLUpdaterExec : IDisposable
	{
		private const String RemoteObjectUrl = "ipc://jp.co.teldanex.fiscannerManager.Agent.UpdaterExec_{0}/FMAUpdaterExecRemote";
		private IpcClientChannel clChannel = null;
		internal FMAUpdaterExecRemote RemoteObj = null;

		/// <summary>
		/// ユーザアプリケーション(クライアント側)の初期化
		/// </summary>
		/// <exception cref="AriesException.CannotConnectToServer"> サーバに接続できない場合 </exception>
		internal RemoteCLUpdaterExec() {
			//IPC-IDを決める
			FMAgentSettingXml aria = new FMAgentSettingXml();
			String ipcId = aria.IPCConnection_IpcID;
			// The IPC ID fills the placeholder in the port-name part of the template.
			String remoteObjectUrl = String.Format(RemoteObjectUrl, ipcId);
			//通信路設定
			clChannel = new IpcClientChannel();
			ChannelServices.RegisterChannel(clChannel, true);
			// Activator.GetObject only builds a proxy; a server that cannot be reached shows up as
			// an exception on the first remote call, not here.
			RemoteObj = (FMAUpdaterExecRemote)Activator.GetObject(typeof(FMAUpdaterExecRemote), remoteObjectUrl);
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Remote-CL connected:" + remoteObjectUrl);
		}


		/// <summary>
		/// オブジェクトの破棄開始
		/// </summary>
		public void Dispose() {
			RemoteObj = null;

			if (clChannel != null) {
				ChannelServices.UnregisterChannel(clChannel);
				clChannel = null;
			}

			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Remote-CL disconnected");
		}
	}
}
