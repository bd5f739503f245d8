/*
 * Starts the settings alert tool as a single instance. It claims a machine-wide named mutex, sets
 * up an optional trace file, confirms the process runs as an administrator, and only then shows
 * FMASettingAlertForm. Each failure shows a coded dialog through FMASettingAlertMessage and ends
 * Main. The static mutex field is shared between CheckDuplex, which acquires it, and
 * CheckDuplexRelease, which Main's finally block calls on every exit after disposing the trace.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Reflection;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Xml.XPath;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    static class FMASettingAlertMain
    {
        //!<summary>トレースファイル名</summary>
        private const string TRACE_NAME = "FMASettingAlert.trc";

        //!<summary>トレースファイル格納フォルダ名</summary>
        private const string TRACE_FOLDER = "Logs";

        //!<summary>トレースファイルサイズ(単位KB)</summary>
        private const int TRACE_SIZE = 1024;

        //!<summary>トレースファイル世代数</summary>
        private const int TRACE_GENERATION = 1;

        //!<summary>トレースファイル出力レベル</summary>
        private const string TRACE_PRIORITY = "detail";

        //!<summary>フォルダ名</summary>
        private const string APPDATA_DIR = "CentralAdminAgent";

        //!<summary>ミューテックス競合回避待ち時間</summary>
        private const int MUTEX_TIMEOUT = 0;

        //!<summary>ミューテックス名</summary>
        private const string MUTEX_NAME = "Global\\jp.co.teldanex.FMASettingAlert.Lock";

        //!<summary>排他制御正常終了</summary>
        private const int LOCK_OK = 0;

        //!<summary>排他制御エラー終了</summary>
        private const int LOCK_ERROR = -1;

        //!<summary>ミューテックスハンドル</summary>
        private static System.Threading.Mutex lockobj;

        //!<summary>トレースファイルオブジェクト</summary>
        private static AMTrace trace = null;

        /// <summary>
        /// メイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            const string methodName = "FMASettingAlertMain.Main";
            try
            {

                // The duplicate check runs first, so a second instance shows ERR_ALREADY_STARTED
                // and returns before the trace file is opened or the admin check runs.
                // MUTEX_TIMEOUT of zero makes this answer immediate.
                int duplexCheck = CheckDuplex();
                if (duplexCheck != LOCK_OK)
                {
                    UInt32 detailCode = FMASettingAlertMessage.ERR_ALREADY_STARTED;
                    FMASettingAlertMessage.ShowDialogBox((int)detailCode, null);
                    return;
                }


                #region トレース
                {
                    // Builds a machine-wide path of the form
                    // CommonApplicationData\CentralAdminAgent\Logs\FMASettingAlert.trc, using the
                    // invariant culture.
                    string traceFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\{2}", APPDATA_DIR, TRACE_FOLDER, TRACE_NAME));


                    #region パスチェック

                    // Creates the Logs folder when it is absent. A failure is ignored here and
                    // shows up only as the AMTrace constructor failing below.
                    if (!Directory.Exists(Path.GetDirectoryName(traceFilePath)))
                    {
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(traceFilePath));
                        }
                        catch (Exception)
                        {
                            //ディレクトリ作成不可の場合はトレースを表示しないため、何もしない
                        }
                    }
                    #endregion

                    // If AMTrace cannot be created, trace stays null. The program then runs
                    // without a trace file, and the finally block skips Dispose.
                    try
                    {
                        //トレースの初期化。エラーの場合はトレースを表示しない
                        trace = new AMTrace(traceFilePath, AMTrace.StringToProiority(TRACE_PRIORITY), TRACE_SIZE, TRACE_GENERATION);

                        // Passes the new trace object to FMASettingAlertCommon, whose trace
                        // helpers this file calls later, including from IsAdminstrator.
                        FMASettingAlertCommon.TraceSuccession(trace);
                    }
                    catch (Exception)
                    {
                        //ファイル作成不可の場合はトレースを表示しないため、何もしない
                    }
                }
                #endregion

                // 管理者権限のチェック
                if (IsAdminstrator() == false)
                {
                    // Reached when the token lacks the Administrators role. Returning here still
                    // runs the finally block, which disposes the trace and releases the lock.
                    UInt32 detailCode = FMASettingAlertMessage.ERR_ADMINISTRATOR;
                    FMASettingAlertMessage.ShowDialogBox((int)detailCode, null);
                    return;
                }


                // Both calls must come before any form is created, because
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FMASettingAlertForm formPtr = new FMASettingAlertForm();
                // If the form reports a failed initialisation, the message loop never starts and
                // Main falls through to the finally block.
                if (formPtr.CheckFormInitialise == true)
                {
                    Application.Run(formPtr);
                }

            }
            catch (Exception e)
            {
                // Any exception from the steps above ends here, including one rethrown by
                // CheckDuplex. The dialog appends e.Message because ERR_INTERNAL is one of the
                // codes that show exception text.
                UInt32 detailCode = FMASettingAlertMessage.ERR_INTERNAL;
                FMASettingAlertMessage.ShowDialogBox((int)detailCode, e);
                FMASettingAlertCommon.traceError(methodName, "Error");
                FMASettingAlertCommon.traceException(methodName, e);
            }
            finally
            {
                // トレースオブジェクトを破棄します。
                if (trace != null)
                {
                    trace.Dispose();
                }
                CheckDuplexRelease();
            }
        }

        /// <summary>
        /// 管理者権限チェック
        /// </summary>
        /// <returns>判定結果</returns>
        private static bool IsAdminstrator()
        {
            var methodName = MethodInfo.GetCurrentMethod().DeclaringType.Name + "." + MethodInfo.GetCurrentMethod().Name;
            FMASettingAlertCommon.traceDateil(methodName, "Start.");
            bool adminFlg = false;
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // IsInRole checks the current process token, so under UAC an administrator running
                // without elevation gets false.
                adminFlg = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }

            FMASettingAlertCommon.traceDateil(methodName, "End.adminFlg=" + adminFlg);
            return adminFlg;
        }


        /// <summary>
        /// 多重起動チェック
        /// </summary>
        /// <returns>実行結果</returns>
        static int CheckDuplex()
        {
            // The Global\ prefix puts the mutex in the global namespace, so instances in other
            // logon sessions see it. Creating it unowned means ownership comes only from WaitOne.
            try
            {
                //ミューテックスの作成
                lockobj = new System.Threading.Mutex(false, MUTEX_NAME);
                //ミューテックスの所有権要求
                if (!lockobj.WaitOne(MUTEX_TIMEOUT, false))
                {
                    return LOCK_ERROR;
                }
            }
            catch (Exception)
            {
                //排他システムのリソースを破棄します。
                CheckDuplexRelease();
                // The exception is rethrown after the lock is released, so Main's catch shows
                // ERR_INTERNAL.
                throw;
            }

            return LOCK_OK;
        }

        /// <summary>
        /// 多重起動フック解放
        /// </summary>
        static void CheckDuplexRelease()
        {
            if (lockobj != null)
            {
                // Errors from releasing or closing are swallowed so that shutdown cannot fail
                // here.
                try
                {
                    //所有権を解放
                    lockobj.ReleaseMutex();
                    //ミューテックスを破棄
                    lockobj.Close();
                    // Nulling the field makes any later call a no-op.
                    lockobj = null;
                }
                catch (Exception)
                {

                }
            }
        }


    }
}
