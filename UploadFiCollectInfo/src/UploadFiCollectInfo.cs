/*
 * Validates a request to upload one collected-information file, sends it through FMServer and maps
 * each outcome to a numeric result code. Run first takes a machine-wide mutex so only one instance
 * works at a time. It then calls Initialize to check the arguments, the registration flag and the
 * file, and takes a second named mutex so the upload does not start while that lock is held
 * elsewhere. Only then does it upload. Both mutexes are released in Run's finally block, whichever
 * path ends the call.
 */
using System;
using System.IO;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Security;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Holds only the trace it is given; each Run call creates its own mutexes and server object,
    /// so no state carries over between calls.
    /// </summary>
    class UploadFiCollectInfo
    {
        /// <summary>
        /// 処理結果：成功
        /// </summary>
        internal const int RETURN_CODE_SUCCESS = 0;
        /// <summary>
        /// 処理結果：引数が不正
        /// </summary>
        internal const int RETURN_CODE_ERROR_INVALIDARGS = 1;
        /// <summary>
        /// 処理結果：ネットワーク障害
        /// </summary>
        internal const int RETURN_CODE_ERROR_NETWORK = 2;
        /// <summary>
        /// 処理結果：未登録エラー
        /// </summary>
        internal const int RETURN_CODE_ERROR_UNREGISTER = 3;
        /// <summary>
        /// 処理結果：サイズオーバー
        /// </summary>
        internal const int RETURN_CODE_ERROR_SIZE_OVER = 4;
        /// <summary>
        /// 処理結果：インストール未実行状態
        /// </summary>
        internal const int RETURN_CODE_ERROR_UPDATER_RUN = 5;
        /// <summary>
        /// 処理結果：ファイルがアクセスできない
        /// </summary>
        internal const int RETURN_CODE_ERROR_NOT_ACCESS = 6;
        /// <summary>
        /// 処理結果：多重起動したため
        /// </summary>
        internal const int RETURN_CODE_ERROR_MULTIPLE_RUN = 7;
        /// <summary>
        /// 処理結果：サーバ混み合い
        /// </summary>
        internal const int RETURN_CODE_ERROR_SERVER_BUSY = 8;
        /// <summary>
        /// 処理結果：想定外エラー
        /// </summary>
        internal const int RETURN_CODE_ERROR_UNKNOWN = 99;

        /// <summary>
        /// The Global\ prefix makes the mutex name visible across all logon sessions on the
        /// machine, so a second copy started in another session is also refused.
        /// </summary>
        private const string MUTEX_UPLOADFICOLLECTINFO = @"Global\UploadFiCollectInfo";
        private const string ARGS_OPTIONS_SEND = "-send";
        /// <summary>
        /// 524288000 bytes is 500 × 1024 × 1024; Initialize rejects only files strictly larger, so
        /// a file of exactly this size is accepted.
        /// </summary>
        private const int MAX_SENDFILE_SIZE = 524288000; //500MB

        private AMTrace trace;

        /// <summary>
        /// トレースオブジェクトをセット
        /// </summary>
        /// <param name="trace">トレースオブジェクト</param>
        public UploadFiCollectInfo(AMTrace trace)
        {
            this.trace = trace;
        }

        /// <summary>
        /// アップロード収集情報実行
        /// </summary>
        /// <param name="args">コマンドラインオプション</param>
        /// <returns>処理結果</returns>
        public int Run(string[] args)
        {
            string methodName = "UploadFiCollectInfo.Run";
            trace.Info(methodName, string.Format("Start. Args:Count={0}", args.Length));

            int code = 0;
            Mutex mutex = null;
            Mutex updateMutex = null;
            string path = string.Empty;

            try
            {
                mutex = GetMutex();

                // 多重起動
                if (mutex == null)
                {
                    // The literal 7 equals RETURN_CODE_ERROR_MULTIPLE_RUN.
                    code = 7;
                    trace.Error(methodName, string.Format("End. Lock failed. Code={0}", code));
                    return code;
                }

                // Initialize runs only after the single-instance lock is held; a non-zero code
                // here returns before the second lock is tried.
                code = Initialize(args, out path);

                if (code != 0)
                {
                    trace.Error(methodName, string.Format("End. Code={0}", code));
                    return code;
                }

                // This lock is taken after validation, so bad arguments or an unregistered agent
                // are reported even while the other lock is held.
                updateMutex = GetUpdateMutex();

                if (updateMutex == null)
                {
                    code = RETURN_CODE_ERROR_UPDATER_RUN;
                    trace.Error(methodName, string.Format("End. Update is running. Code={0}", code));
                    return code;
                }

                FMServer server = new FMServer(FMACommonLib.GetUniqueID(), trace);

                // Upload failures surface as exceptions; when the call returns normally, code is
                // still the 0 set by Initialize, which becomes the success result.
                server.UploadCollectInfo(path);
            }
            catch (FMAException exp)
            {
                // FMAException causes map to codes: network error to 2, HTTP 503 to 8,
                // authentication failure to 3, and anything else to 99.
                trace.Exception(methodName, exp);

                // ネットワーク障害
                if (exp.Cause == FMAExceptionCause.NetworkErrorToServer)
                {
                    code = RETURN_CODE_ERROR_NETWORK;
                    trace.Error(methodName, string.Format("End. Code={0}", code));
                    return code;
                }
                // サーバ混み合い
                else if (exp.Cause == FMAExceptionCause.HttpStatus503)
                {
                    code = RETURN_CODE_ERROR_SERVER_BUSY;
                    trace.Error(methodName, string.Format("End. Code={0}", code));
                    return code;
                }
                // 未登録エラー
                else if (exp.Cause == FMAExceptionCause.AUTHENTICATION_ERROR)
                {
                    code = RETURN_CODE_ERROR_UNREGISTER;
                    trace.Error(methodName, string.Format("End. Code={0}", code));
                    return code;
                }
                else
                {
                    code = RETURN_CODE_ERROR_UNKNOWN;
                    trace.Error(methodName, string.Format("End. Code={0}", code));
                    return code;
                }
            }
            catch (Exception exp)
            {
                // Any other exception, including ones Initialize rethrows for file errors it does
                // not handle, ends with 99.
                trace.Exception(methodName, exp);

                code = RETURN_CODE_ERROR_UNKNOWN;
                trace.Error(methodName, string.Format("End. Code={0}", code));
                return code;
            }
            finally
            {
                // Both locks are released here even on early returns; ReleaseMutex skips a null
                // reference, so a lock that was never obtained is left alone.
                ReleaseMutex(ref mutex);
                ReleaseMutex(ref updateMutex);
            }

            trace.Info(methodName, string.Format("End. Code={0}", code));
            return code;
        }

        /// <summary>
        /// 前提チェック
        /// </summary>
        /// <param name="args">格納されているコマンドライン引数を含む配列</param>
        /// <param name="path">[OUT]送信ファイルパス</param>
        /// <returns>処理結果</returns>
        private int Initialize(string[] args, out string path)
        {
            string methodName = "UploadFiCollectInfo.Initialize";
            trace.Info(methodName, "Start.");

            // path must be assigned before any return because it is an out parameter; it stays
            // empty for argument and registration failures.
            path = string.Empty;

            // Example: "-SEND C:\a.zip" passes both checks because the option is compared
            // ordinally ignoring case; one or three arguments fail with 1.
            if (args.Length != 2)
            {
                trace.Error(methodName, string.Format("Arguments count isn't 2. Count={0}", args.Length));
                return RETURN_CODE_ERROR_INVALIDARGS;
            }

            if (!args[0].Equals(ARGS_OPTIONS_SEND, StringComparison.OrdinalIgnoreCase))
            {
                trace.Error(methodName, string.Format("Arguments option isn't same. args[0]={0}", args[0]));
                return RETURN_CODE_ERROR_INVALIDARGS;
            }

            trace.Info(methodName, string.Format("Args[0]={0}, Args[1]={1}", args[0], args[1]));

            //未登録判定
            FMAUserSettingXml userSetting = new FMAUserSettingXml(trace);
            // Registration is checked before the file, so an unregistered agent returns 3 even
            // when the path is bad.
            if (userSetting.Central_Registration == false)
            {
                trace.Error(methodName, "This isn't registerd.");
                return RETURN_CODE_ERROR_UNREGISTER;
            }

            //ファイルパスを格納
            path = args[1];

            //ファイルのアクセスとサイズ判定
            try
            {
                //ファイルが存在するか？
                if (!File.Exists(path))
                {
                    // File.Exists also returns false when the caller cannot see the file, so this
                    // case reports 6, the same code as an access failure.
                    trace.Error(methodName, string.Format("File not found. code={0}", RETURN_CODE_ERROR_NOT_ACCESS));
                    return RETURN_CODE_ERROR_NOT_ACCESS;
                }

                // Opening the file for reading and closing it at once proves it can be read before
                // its size is checked and before the upload starts.
                FileInfo fileinfo = new FileInfo(path);
                //ファイルがアクセスできるか？
                using (FileStream fs = fileinfo.Open(FileMode.Open, FileAccess.Read))
                {
                }

                //ファイルのサイズを調べて500MB超えていないか？
                if (fileinfo.Length > MAX_SENDFILE_SIZE)
                {
                    trace.Error(methodName, string.Format("File size is over : {0} = {1}. code={2}", fileinfo.Length, MAX_SENDFILE_SIZE, RETURN_CODE_ERROR_SIZE_OVER));
                    return RETURN_CODE_ERROR_SIZE_OVER;
                }

            }
            catch (Exception exp)
            {
                trace.Exception(methodName, exp);
                // Only permission errors become 6; other I/O errors, such as a sharing violation
                // from another process holding the file, are rethrown and end up as 99 in Run.
                if (exp is UnauthorizedAccessException || exp is SecurityException)
                {
                    //ファイルがアクセスできないとき
                    trace.Error(methodName, string.Format("This file isn't accessed. code={0}", RETURN_CODE_ERROR_NOT_ACCESS));
                    return RETURN_CODE_ERROR_NOT_ACCESS;
                }
                else
                {
                    throw;
                }
            }

            trace.Info(methodName, "End : OK.");
            return RETURN_CODE_SUCCESS;
        }

        /// <summary>
        /// 排他ロック取得
        /// </summary>
        /// <returns>排他ロックオブジェクト</returns>
        private Mutex GetMutex()
        {
            // initiallyOwned is false, so ownership comes only from the zero-timeout WaitOne
            // below, which returns at once and fails when another process holds the lock.
            Mutex lockObj = new Mutex(false, MUTEX_UPLOADFICOLLECTINFO);

            if (!lockObj.WaitOne(0, false))
            {
                return null;
            }

            return lockObj;
        }

        /// <summary>
        /// 排他ロック解放
        /// </summary>
        /// <param name="lockObj">排他ロックオブジェクト</param>
        private void ReleaseMutex(ref Mutex lockObj)
        {
            if (lockObj != null)
            {
                // ReleaseMutex must run on the thread that acquired the lock, and Run acquires and
                // releases on the same thread. Close then frees the handle, and the caller's
                // reference is set to null.
                lockObj.ReleaseMutex();
                lockObj.Close();
                lockObj = null;
            }
        }

        /// <summary>
        /// 更新エージェントの排他ロック取得
        /// </summary>
        /// <returns>排他ロックオブジェクト</returns>
        private Mutex GetUpdateMutex()
        {
            // Whoever holds this named mutex blocks the upload: the zero-timeout wait fails and
            // Run returns 5.
            Mutex lockObj = new Mutex(false, @"Global\jp.co.teldanex.fiscannerManager.Agent.FMAUpdater.mutex");

            if (!lockObj.WaitOne(0, false))
            {
                return null;
            }

            return lockObj;
        }
    }
}
