/*
 * Calls the main process over IPC remoting to set the agent status to Updating with a given mode,
 * and turns any failure into an AMException. SetUpdateStatus registers a client channel through
 * RegistChannel, gets a proxy for FMRemoteInterface at the fixed IPC URL, calls SetAgentStatus,
 * and then removes the channel again through UnregisterChannel. The static channel and proxy
 * fields are shared by every caller, and syncObj guards both of them.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.FMEventManager;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// メインプロセスへリモート接続クラス
    /// </summary>
    internal class CallRemoteFMAMainS
    {
        #region メンバーフィールドおよびプロパティ
        /// <summary>
        /// IPCオブジェクトURL
        /// </summary>
        private const string IPC_OBJECTURL = "ipc://FMRemoteInterface/FMEventEntry";

        /// <summary>
        /// 排他用オブジェクト
        /// </summary>
        private static object syncObj = new object();

        /// <summary>
        /// リモートサーバおよびクライアントチャネル
        /// </summary>
        internal static IpcClientChannel clientChannel = null;

        /// <summary>
        /// リモート処理インスタンス
        /// </summary>
        internal static FMRemoteInterface remoteProc = null;
        #endregion

        #region メソッド

        #region チャネル登録
        /// <summary>
        /// チャネル登録
        /// </summary>
        internal static void RegistChannel()
        {
            // The lock stops two concurrent callers from each creating and registering their own
            // channel.
            lock (syncObj)
            {
                // While a channel is registered, later calls do nothing, so the static field holds
                // at most one channel.
                if (clientChannel == null)
                {
                    // クライアント側のチャネルを作成してあげて
                    clientChannel = new IpcClientChannel();

                    // 上で作ったチャネルを登録。
                    ChannelServices.RegisterChannel(
                        clientChannel,//上で作ったチャネル
                        false);

                    //リモートオブジェクトがクライアントかどうか
                    if (IsWellKnownClientType() == false)
                    {
                        //クライアント型として登録する
                        System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownClientType(
                            typeof(FMRemoteInterface), //クライアント型を取得する
                            IPC_OBJECTURL);//文字列
                    }

                }
            }

        }

        /// <summary>
        /// リモートオブジェクトがWellKnownClientTypeに含まれているか
        /// </summary>
        /// <returns>リモートオブジェクトがクライアントの場合に真，そうでない場合は偽を返す</returns>
        internal static bool IsWellKnownClientType()
        {
            System.Runtime.Remoting.WellKnownClientTypeEntry wellKnownEntry = null;
            wellKnownEntry = System.Runtime.Remoting.RemotingConfiguration.IsWellKnownClientType(
                typeof(FMRemoteInterface));
            // Returns true only when the type is registered with exactly IPC_OBJECTURL. It returns
            // false when the type is not registered or is registered under another URL.
            if (wellKnownEntry != null && wellKnownEntry.ObjectUrl == IPC_OBJECTURL)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region チャネル解除
        /// <summary>
        /// チャネル解除
        /// </summary>
        internal static void UnregisterChannel()
        {
            // This takes the same lock as RegistChannel and SetUpdateStatus, so a channel cannot
            // be removed while a remote call holds the lock.
            lock (syncObj)
            {
                if (clientChannel != null)
                {
                    //登録したチャネルを解除
                    ChannelServices.UnregisterChannel(clientChannel);
                    // Clearing the field lets the next RegistChannel create and register a fresh
                    // channel.
                    clientChannel = null;
                }
            }
        }
        #endregion

        #region SetUpdateStatus

        /// <summary>
        /// 更新用ステータスを登録する
        /// </summary>
        /// <param name="mode">ステータス設定するモード</param>
        /// <param name="trace">ログ出力インスタンス</param>
        /// <param name="waitStatusFlag">ステータス設定をスレッドの終了を待機して実施するか。</param>
        internal static void SetUpdateStatus(FMAgentStatusMode mode, bool waitStatusFlag, AMTrace trace)
        {
            const string m = "CallRemoteFMAMainS.SetUpdateStatus";

            trace.Info(m, string.Format("Start. mode={0}, waitStatusFlag={1}", mode, waitStatusFlag));

            // The finally block removes the channel whether the call succeeds or throws, so no
            // channel stays registered between calls.
            try
            {
                // リモート接続を有効
                RegistChannel();

                // メインプロセスのリモートオブジェクトを取得
                // リモート呼出オブジェクトのインスタンスを作成
                lock (syncObj)
                {
                    // GetObject only builds a proxy, and the main process is first reached by the
                    // SetAgentStatus call. Keeping both inside the lock means a concurrent
                    // UnregisterChannel cannot remove the channel mid-call.
                    remoteProc = (FMRemoteInterface)Activator.GetObject(
                        typeof(FMRemoteInterface),
                        IPC_OBJECTURL);

                    // サービス登録処理呼出し
                    int ret = remoteProc.SetAgentStatus(FMAgentStatusType.Updating, mode, waitStatusFlag);
                    // Any non-zero return counts as failure and is raised as a Warning carrying
                    // the code, for example "return 5".
                    if (ret != 0)
                    {
                        // 呼出し結果が0以外であるとき
                        throw new AMException(
                            AMExceptionType.Warning,
                            AMExceptionCause.Internal,
                            string.Format("Failed to regist a service. return {0:d}.", ret));
                    }

                }
            }
            catch (Exception ex)
            {
                trace.Exception(m, ex);
                // An AMException, including the one thrown above for a non-zero return, is
                // rethrown unchanged. Every other exception is wrapped as a Warning with the
                // original as its inner exception.
                if (ex is AMException)
                {
                    throw;
                }
                throw new AMException(
                    AMExceptionType.Warning,
                    AMExceptionCause.Internal,
                    "Failed to call the service remote method.",
                    ex);
            }
            finally
            {
                // リモート接続を破棄
                UnregisterChannel();
            }

            // This is reached only when no exception was thrown.
            trace.Info(m, "End.");

        }
        #endregion

        #endregion

    }
}
