using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.FMEventManager;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// The tray's client of the service's FMRemoteInterface. Every failure comes back as an
    /// AMException, which the monitor loop traces before it polls again.
    /// </summary>
    internal static class FMEventRemote
    {
        /// <summary>
        /// IPCオブジェクトURL
        /// </summary>
        private const string IPC_OBJECTURL = "ipc://FMRemoteInterface/FMEventEntry";

        /// <summary>
        /// クライアントチャネル(初回の呼出しで登録する)
        /// </summary>
        private static IpcClientChannel clientChannel = null;

        /// <summary>
        /// 運転状態の通知、メッセージBOX、バルーンメッセージ情報をサービスから取得する
        /// </summary>
        internal static void GetEventInfoList(ref FMEventInfo eventInfo)
        {
            int ret;
            try
            {
                if (clientChannel == null)
                {
                    clientChannel = new IpcClientChannel();
                    ChannelServices.RegisterChannel(clientChannel, false);
                }
                FMRemoteInterface remoteProc = (FMRemoteInterface)Activator.GetObject(
                    typeof(FMRemoteInterface), IPC_OBJECTURL);
                ret = remoteProc.GetEventInfoList(ref eventInfo);
            }
            catch (Exception ex)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.Internal,
                    "Failed to call the service remote method.",
                    ex);
            }
            if (ret != 0)
            {
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.Internal,
                    string.Format("GetEventInfoList returned {0:d}.", ret));
            }
        }
    }
}
