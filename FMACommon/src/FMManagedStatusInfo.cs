/*
 * Keeps a single integer managed status persisted as FMManagedStatus.xml in the agent common
 * folder, shared between processes through a machine-wide named mutex. The constructor takes the
 * mutex, loads the file, or creates it with the default MANAGED_STATUS_ON when it is missing or
 * unreadable, then releases the mutex. The ManagedStatus property only changes the in-memory copy;
 * callers call SaveManagedStatus to write it back, which takes the same mutex around
 * serialization. Failing to get the mutex within three seconds throws from the constructor but
 * only makes a save return false.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

using jp.co.teldanex.AriesManager.AriesUtil;
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// メンテナンスモードステータス管理
    /// </summary>
    public class FMManagedStatusInfo
    {
        /// <summary>
        /// ユニークラベル
        /// </summary>
        private const string MUTEX_UNIQUE_VALUE = @"Global\FMMANAGEDSTATUS";
        /// <summary>
        /// ミューテックス取得時間
        /// </summary>
        private const int MUTEX_INTERVAL = 3000;

        /// <summary>
        /// 管理中ステータスSC運用開始
        /// </summary>
        public const int MANAGED_STATUS_ON = 1;
        /// <summary>
        /// 管理中ステータスSC保守中
        /// </summary>
        public const int MANAGED_STATUS_OFF = 0;

        /// <summary>
        /// XMLファイル名
        /// </summary>
        private const string XML_FILE_NAME = "FMManagedStatus.xml";

        /// <summary>
        /// XML格納メンテナンスモードステータス
        /// </summary>
        public class FMManagedStatus
        {
            /// <summary>
            /// 管理中ステータス
            /// </summary>
            public int ManagedStatus = MANAGED_STATUS_ON;
        }

        /// <summary>
        /// インスタンス
        /// </summary>
        private FMManagedStatusInfo.FMManagedStatus xml;

        /// <summary>
        /// 管理中ステータス
        /// </summary>
        public int ManagedStatus
        {
            // Changes only the deserialized object; nothing reaches the file until
            // SaveManagedStatus runs.
            set
            {
                xml.ManagedStatus = value; 
            }
            get
            {
                return xml.ManagedStatus;
            }
        }

        /// <summary>
        /// トレース
        /// </summary>
        private AMTrace trace;   

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMManagedStatusInfo(AMTrace trace)
        {
            // Stored first because OutputTrace reads it; a null trace just silences logging.
            this.trace = trace;

            String logHeader = "FMManagedStatusInfo.FMManagedStatusInfo";

            //ミューテックス生成
            Mutex mutex = null;

            try
            {
                //ミューテックス取得
                mutex = new Mutex(false, MUTEX_UNIQUE_VALUE);
                // Waits up to MUTEX_INTERVAL, 3000 ms, for any other thread or process holding the
                // same global name to finish with the file.
                if (!mutex.WaitOne(MUTEX_INTERVAL))
                {
                    //取得できなかった場合は警告
                    mutex.Close();
                    // Nulling it keeps the finally block from releasing a mutex this thread does
                    // not own.
                    mutex = null;
                    // FMAException passes through the catch below unchanged, so a timeout reaches
                    // the caller instead of falling back to defaults.
                    throw new FMAException(FMAExceptionType.Warning, FMAExceptionCause.Internal, "Can't get mutex.");
                }

                OutputTrace(AMTrace.Priotity.Info, logHeader, "Start.");

                //FMManagedStatus.xmlファイルパスを取得
                string path = GetFilePath();

                //ファイル存在確認
                if (File.Exists(path))
                {
                    //xmlファイルデシリアライズ
                    XmlSerializer serializer =
                        new XmlSerializer(typeof(FMManagedStatusInfo.FMManagedStatus));

                    using (FileStream fs = FMACommonLib.OpenFileToRead(path))
                    {
                        xml = (FMManagedStatusInfo.FMManagedStatus)serializer.Deserialize(fs);
                    }
                }
                else
                {
                    //ファイルが存在しない場合は、作成
                    OutputTrace(AMTrace.Priotity.Info, logHeader, "Create FMManagedStatus.xml.");
                    xml = new FMManagedStatusInfo.FMManagedStatus();
                    // SaveManagedStatus waits on the same named mutex while this thread already
                    // owns it; a Windows mutex is recursive for its owning thread, so that wait
                    // succeeds at once and each ReleaseMutex undoes one acquisition.
                    SaveManagedStatus();
                }

            }
            catch (FMAException)
            {
                // Rethrows timeouts and a missing common folder from GetFilePath without writing a
                // default file.
                throw;
            }
            catch (Exception e)
            {
                //例外発生時はデフォルトで作成
                OutputTrace(AMTrace.Priotity.Error, logHeader, String.Format("Exception={0}", e.ToString()));

                // Any other failure, such as unreadable XML, replaces the contents with the
                // default status and overwrites the file; a failed save here is only logged.
                xml = new FMManagedStatusInfo.FMManagedStatus();
                // ファイル出力
                SaveManagedStatus();

            }
            finally
            {
                //ミューテックスの解放
                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                    mutex.Close();
                    mutex = null;
                }
            }

            OutputTrace(AMTrace.Priotity.Info, logHeader, String.Format("End. ManagedStatus={0}", xml.ManagedStatus));

        }

        /// <summary>
        /// XMLファイルを出力する
        /// </summary>
        public bool SaveManagedStatus()
        {
            //ファイルのフルパスを生成
            string path = GetFilePath();
            // GetFilePath runs outside the private overload's try, so a missing common folder
            // throws FMAException from here instead of returning false.
            return SaveManagedStatus(path);
        }

        /// <summary>
        /// XMLファイルを出力する
        /// </summary>
        /// <param name="filePath">ファイルフェルパス</param>
        /// <returns>true:正常 false:異常</returns>
        private bool SaveManagedStatus(string filePath)
        {
            String logHeader = "FMManagedStatusInfo.SaveManagedStatus";

            //ミューテックス生成
            Mutex mutex = null;

            // XMLシリアライザの作成.
            try
            {
                OutputTrace(AMTrace.Priotity.Info, logHeader, "Start");

                //ミューテックス取得
                mutex = new Mutex(false, MUTEX_UNIQUE_VALUE);
                if (!mutex.WaitOne(MUTEX_INTERVAL))
                {
                    //取得できなかった場合は警告
                    mutex.Close();
                    mutex = null;
                    // Unlike in the constructor, this exception is caught below, so a timeout
                    // makes the method return false.
                    throw new FMAException(FMAExceptionType.Warning, FMAExceptionCause.Internal, "Can't get mutex.");
                }

                //xmlファイルシリアライズ
                XmlSerializer serializer =
                    new XmlSerializer(typeof(FMManagedStatusInfo.FMManagedStatus));
                // The using block closes the stream before finally releases the mutex, so the file
                // is complete by the time another holder of the mutex can open it.
                using (FileStream fs = FMACommonLib.OpenFileToWrite(filePath))
                {

                    serializer.Serialize(fs, xml);
                }

                OutputTrace(AMTrace.Priotity.Info, logHeader, String.Format("End. Success.", xml.ManagedStatus));

                return true;

            }
            catch (Exception e)
            {
                // Every failure, including the mutex timeout, is logged and ends in the false
                // return below.
                OutputTrace(AMTrace.Priotity.Error, logHeader, String.Format("End. Exception={0}", e.ToString()));
            }
            finally
            {
                //ミューテックスの解放
                if (mutex != null)
                {
                    mutex.ReleaseMutex();
                    mutex.Close();
                    mutex = null;
                }
            }

            return false;

        }

        /// <summary>
        /// ファイルのパスを生成する
        /// </summary>
        /// <returns>ファイルのパス</returns>
        private string GetFilePath()
        {

            String logHeader = "FMManagedStatusInfo.GetFilePath";

            //エージェント共通フォルダのパスを取得
            String CommonPath = FMACommonLib.GetAgentCommonAppLocation();
            // A null common folder is treated as an error rather than given a fallback, and this
            // FMAException escapes both the constructor and the public save.
            if (CommonPath == null)
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "CommonPath is null.");
            }

            //ファイル名を付けてフルパスを生成
            string FilePath = String.Format(@"{0}\{1}", CommonPath, XML_FILE_NAME);

            // Joined with a literal backslash, so a folder value X gives X\FMManagedStatus.xml.
            OutputTrace(AMTrace.Priotity.Info, logHeader, String.Format("FilePath={0}", FilePath));

            return FilePath;
        }

        /// <summary>
        /// トレース出力
        /// </summary>
        /// <param name="priority">プライオリティ</param>
        /// <param name="source">ログソース</param>
        /// <param name="message">ログメッセージ</param>
        private void OutputTrace(AMTrace.Priotity priority, string source, string message)
        {
            // With no trace the message is dropped, and a priority outside the four cases below
            // also logs nothing.
            if (this.trace == null)
            {
                return;
            }

            switch (priority)
            {
                case AMTrace.Priotity.Detail:
                    {
                        trace.Detail(source, message);
                        break;
                    }
                case AMTrace.Priotity.Info:
                    {
                        trace.Info(source, message);
                        break;
                    }
                case AMTrace.Priotity.Warning:
                    {
                        trace.Warning(source, message);
                        break;
                    }
                case AMTrace.Priotity.Error:
                    {
                        trace.Error(source, message);
                        break;
                    }
            }
        }
    }
}
