/*
 * Command-line tool that switches the scanner admin agent into SNMP support mode. It first makes
 * sure no second copy is running and that the agent is installed. It then checks the single
 * argument, administrator rights and that the SNMP service exists, writes two setting values and
 * reads each one back, registers the SNMP extension agent, and restarts the SNMP service followed
 * by the agent service. Main runs these steps in this fixed order and turns each failure into a
 * console message and exit code 1, or returns 0 on success. The static trace and mutex fields are
 * shared by all helpers, and Main's finally block releases the mutex and closes the trace on every
 * exit path.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using System.ServiceProcess;
using System.Security.Principal;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Holds only static members; its state lives in trace and lockobj, which are set and cleared
    /// by the OpenTrace/CloseTrace and CheckDuplex/CheckDuplexRelease pairs.
    /// </summary>
    class FMOption1
    {
        // 復帰コード
        /// <summary>復帰コード.正常終了</summary>
        private const int RETURN_SUCCESS = 0;
        /// <summary>復帰コード.エラー終了</summary>
        private const int RETURN_FAILED = 1;

        // 各種メッセージ
        /// <summary>情報メッセージ.反映完了</summary>
        private const string MSG_INFO_SUCESS = "Settings have been changed.";
        /// <summary>エラーメッセージ.他プログラムの二重起動</summary>
        private const string MSG_ERR_ALREADY_RUNNING = "The program is already running.";
        /// <summary>エラーメッセージ.引数異常</summary>
        private const string MSG_ERR_ARGUMENT_NG = "Invalid argument.";
        /// <summary>エラーメッセージ.管理者権限なし</summary>
        private const string MSG_ERR_NOT_ADMINISTRATOR = "You do not have Administrator privileges.";
        /// <summary>エラーメッセージ.SCA Agent未インストール</summary>
        private const string MSG_ERR_SCA_AGENT_NOTHING = "Scanner Central Admin Agent is not installed.";
        /// <summary>エラーメッセージ.SNMP未インストール</summary>
        private const string MSG_ERR_SNMP_SERVICE_NOTHING = "Windows SNMP Service is not installed.";
        /// <summary>エラーメッセージ.SNMP起動失敗</summary>
        private const string MSG_ERR_SNMP_SERVICE_START_FAILED = "Windows SNMP Service could not be started.{0}";
        /// <summary>エラーメッセージ.SCA Agent起動失敗</summary>
        private const string MSG_ERR_SCA_AGENT_START_FAILED = "Scanner Central Admin Agent could not be started.{0}";
        /// <summary>エラーメッセージ.内部エラー</summary>
        private const string MSG_ERR_INTERNAL = "Error has occurred.{0}";

        // ログ
        /// <summary>トレースログファイルパス</summary>
        private const string TRACE_FILE_PATH = @"{0}logs\FMOption1.log";
        /// <summary>トレースログのデフォルトプライオリティ</summary>
        private const string TRACE_PRIORITY = "detail";
        /// <summary>トレースログの最大サイズ</summary>
        private const int TRACE_SIZE = 1024;
        /// <summary>トレースログの世代数</summary>
        private const int TRACE_GENERATION = 1;
        
        /// <summary>ミューテックスのタイムアウトを設定（設定なし）</summary>
        private const int MUTEX_TIMEOUT = 0;
        /// <summary>二重起動チェック用のミューテックス名</summary>
        private const string MUTEX_NAME = @"Global\jp.co.teldanex.FMOption1.Lock";
        /// <summary>ロック状態（正常）</summary>
        private const int LOCK_OK = 0;
        /// <summary>ロック状態（異常）</summary>
        private const int LOCK_ERROR = -1;

        /// <summary>トレースログ</summary>
        private static AMTrace trace;
        /// <summary>ミューテックスオブジェクト</summary>
        private static Mutex lockobj;

        /// <summary>
        /// コマンドラインから起動するプログラム
        /// エントリーポイントです。
        /// </summary>
        /// <param name="args">引数</param>
        /// <returns>終了コード</returns>
        static int Main(string[] args)
        {
            // Passed as the source name for every trace and error entry written from Main.
            string MY_NAME = "FMOption1.Main";

            try
            {
                // 二重起動チェック（最初にチェック）
                if ( CheckDuplex() != LOCK_OK )
                {
                    // The duplicate check runs before OpenTrace, so trace is still null here and
                    // PutErrorMessage writes to the console only; the finally block still runs on
                    // this return.
                    string msg1 = MSG_ERR_ALREADY_RUNNING;
                    PutErrorMessage(MY_NAME, msg1);
                    return RETURN_FAILED;
                }

                // SCA Agentインストールのチェック
                if (!IsSCAAgentInstall())
                {
                    // SCA Agent未インストール
                    string msg = MSG_ERR_SCA_AGENT_NOTHING;
                    // This check also runs before OpenTrace, so this message and the detail traces
                    // inside IsSCAAgentInstall reach the console or nowhere, not the log file.
                    PutErrorMessage(MY_NAME, msg);
                    return RETURN_FAILED;
                }

                // トレースログのオープン
                OpenTrace();

                // Joins the arguments with commas for the log, so {"-SNMPAgent"} logs "Start.
                // args=-SNMPAgent" and a null array logs "Start. args=null".
                TraceInfo(MY_NAME, string.Format("Start. args={0}", args == null ? "null" : string.Join(",", args)));

                // 引数チェック
                if (CheckArgument(args) == false)
                {
                    // 引数異常
                    string msg = MSG_ERR_ARGUMENT_NG;
                    PutErrorMessage(MY_NAME, msg);
                    return RETURN_FAILED;
                }

                // 管理特権実行状態のチェック
                if (!IsAdminstrator())
                {
                    // 管理特権実行状態ではない
                    string msg = MSG_ERR_NOT_ADMINISTRATOR;
                    // From here on the trace is open, so refusals such as a bad argument or
                    // missing rights are also written to the log file.
                    PutErrorMessage(MY_NAME, msg);
                    return RETURN_FAILED;
                }

                // SNMPサービスのインストールチェック
                ServiceControllerStatus snmpStatus;
                // A false result ends the run before either settings file is written, so nothing
                // is changed on a machine without the SNMP service.
                if (!FMACommonLib.IsExistSnmpService(trace, out snmpStatus))
                {
                    // SNMPサービス未インストール
                    string msg = MSG_ERR_SNMP_SERVICE_NOTHING;
                    PutErrorMessage(MY_NAME, msg);
                    return RETURN_FAILED;
                }

                // FMAgent_Setting.xml の設定変更
                FMAgentSettingXml fmaSetting = new FMAgentSettingXml(trace);
                // Writes the display type, then reads the property back to confirm it; a mismatch
                // throws FMAException, which the outer catch reports as "Error has occurred." with
                // exit code 1.
                fmaSetting.SNMPSupportMode_DisplayType = 1;
                if (fmaSetting.SNMPSupportMode_DisplayType != 1)
                {
                    throw new FMAException("Faild to update the FMAgent_Setting.xml.");
                }

                // FMAUser_Setting.xml の設定変更
                FMAUserSettingXml fmaUserSetting = new FMAUserSettingXml(trace);
                // Same write-then-verify pattern for the user settings flag; if this step throws,
                // the change made to FMAgent_Setting.xml just above is not reverted by this code.
                fmaUserSetting.SNMPAgentSetting_ValidSnmpAgent = true;
                if (!fmaUserSetting.SNMPAgentSetting_ValidSnmpAgent)
                {
                    throw new FMAException("Faild to update the FMAUser_Setting.xml.");
                }

                // SNMP拡張エージェントの登録
                FMACommonLib.RegistSnmpExtensionAgent(trace);

                // SNMPサービスの再起動
                try
                {
                    // Only FMAException is caught here, giving the SNMP-specific message; any
                    // other exception type falls through to the outer catch and the generic
                    // internal-error message.
                    FMACommonLib.OperateSNMPService(true, trace);
                }
                catch (FMAException ex)
                {
                    // SNMPサービス再起動失敗
                    string msg = string.Format(MSG_ERR_SNMP_SERVICE_START_FAILED, ex.Message);
                    PutErrorMessage(MY_NAME, msg);
                    return RETURN_FAILED;
                }

                // FMAService（スキャナセントラルアドミンエージェント）の再起動
                try
                {
                    // Reached only after the SNMP restart succeeded; an FMAException from stopping
                    // or starting the agent service is shown with its message and also written to
                    // the trace with its details.
                    RebootFMAService();
                }
                catch (FMAException ex)
                {
                    // SCA Agent再起動失敗
                    string msg = string.Format(MSG_ERR_SCA_AGENT_START_FAILED, ex.Message);
                    PutErrorMessage(MY_NAME, msg);
                    TraceException(MY_NAME, ex);
                    return RETURN_FAILED;
                }

                // 反映完了メッセージ
                PutInfoMessage(MY_NAME, MSG_INFO_SUCESS);

                // 正常終了
                return RETURN_SUCCESS;
            }
            catch (Exception ex)
            {
                // 内部エラー
                string msg = string.Format(MSG_ERR_INTERNAL, ex.Message);
                // Catches everything not handled above, including the FMAException thrown by the
                // two setting checks and anything thrown by RegistSnmpExtensionAgent, and returns
                // 1.
                PutErrorMessage(MY_NAME, msg);
                TraceException(MY_NAME, ex);
                return RETURN_FAILED;
            }
            finally
            {
                // 二重起動チェック用のミューテックス解放
                CheckDuplexRelease();

                // Runs on every exit path, early returns included, and comes before CloseTrace so
                // the End entry is written while the trace is still open; when the run stopped
                // before OpenTrace it writes nothing.
                TraceInfo(MY_NAME, "End.");

                // トレースログの終了処理
                CloseTrace();
            }
        }

        #region 二重起動チェック

        /// <summary>
        /// 二重起動チェック用のミューテックスのロック
        /// </summary>
        /// <returns>LOCK_OK:ロックした LOCK_ERROR:ロック出来なかった</returns>
        private static int CheckDuplex()
        {
            // With a timeout of 0, WaitOne returns at once: true when this process gains
            // ownership, false when another holder has it, and then LOCK_ERROR is returned without
            // waiting.
            try
            {
                // The Global\ prefix makes the named mutex visible across all sessions on the
                // machine, so an instance started from another logon session is also detected;
                // passing false means ownership is taken only by the WaitOne below.
                lockobj = new Mutex(false, MUTEX_NAME);

                // ロックを確認する
                if (lockobj.WaitOne(MUTEX_TIMEOUT, false) != true)
                {
                    // エラーコード返却
                    return LOCK_ERROR;
                }
            }
            catch (Exception)
            {
                // 解放処理
                CheckDuplexRelease();

                // The mutex is released and closed before the exception is rethrown, and Main's
                // outer catch then reports it as an internal error.
                throw;
            }

            return LOCK_OK;
        }

        /// <summary>
        /// 二重起動チェック用のミューテックスの解放
        /// </summary>
        private static void CheckDuplexRelease()
        {
            // lockobj is null when CheckDuplex never created it or when an earlier call already
            // released it.
            if (lockobj != null)
            {
                // Any exception from ReleaseMutex or Close is swallowed, so Main's finally block
                // always goes on to log the end and close the trace; ReleaseMutex throws when the
                // calling thread does not own the mutex.
                try
                {
                    // 解放
                    lockobj.ReleaseMutex();

                    // ミューテックスオブジェクトクローズ
                    lockobj.Close();

                    lockobj = null;
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region トレースログ関連

        /// <summary>
        /// トレースログのオープン
        /// OpenTrace(), CloseTrace()はセットで使用してください。
        /// </summary>
        private static void OpenTrace()
        {
            // トレースを開く
            string location = string.Format(TRACE_FILE_PATH, FMACommonLib.GetAgentCommonAppLocation());

            // 出力先のディレクトリがなければ作成する
            if (!Directory.Exists(Path.GetDirectoryName(location)))
            {
                // CreateDirectory also creates any missing parent folders, so only the final
                // location needs to be known.
                Directory.CreateDirectory(Path.GetDirectoryName(location));
            }

            // The base location is placed directly before "logs\", so it must end with a path
            // separator; for example, a base of "<dir>\" gives "<dir>\logs\FMOption1.log". The
            // trace opens at "detail" priority with size 1024 and one generation.
            trace = new AMTrace(location, AMTrace.StringToProiority(TRACE_PRIORITY), TRACE_SIZE, TRACE_GENERATION);
        }

        /// <summary>
        /// トレースログのクローズ
        /// OpenTrace(), CloseTrace()はセットで使用してください。
        /// </summary>
        private static void CloseTrace()
        {
            if (trace != null)
            {
                // Setting the field back to null turns every Trace helper into a no-op afterwards
                // and makes a second CloseTrace call harmless.
                trace.Dispose();
                trace = null;
            }
        }

        /// <summary>
        /// Detailレベルでのトレースログ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        private static void TraceDetail(string source, string msg)
        {
            // The null guard lets these helpers be called before OpenTrace or after CloseTrace;
            // output is silently dropped in those cases.
            if (trace != null)
            {
                trace.Detail(source, msg);
            }
        }

        /// <summary>
        /// Infoレベルでのトレースログ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        private static void TraceInfo(string source, string msg)
        {
            if (trace != null)
            {
                trace.Info(source, msg);
            }
        }

        /// <summary>
        /// Errorレベルでのトレースログ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        private static void TraceError(string source, string msg)
        {
            // トレースログ出力
            if (trace != null)
            {
                trace.Error(source, msg);
            }
        }

        /// <summary>
        /// 例外の内容をトレースログへ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="e">例外情報</param>
        private static void TraceException(string source, Exception e)
        {
            if (trace != null)
            {
                trace.Exception(source, e);
            }
        }

        /// <summary>
        /// 標準出力＆トレースログへの情報メッセージ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        private static void PutInfoMessage(string source, string msg)
        {
            // 標準出力
            Console.WriteLine(string.Format("INFO : {0}", msg));

            // トレースログ
            TraceInfo(source, msg);
        }

        /// <summary>
        /// 標準出力＆トレースログへのエラーメッセージ出力
        /// </summary>
        /// <param name="source">メソッド名</param>
        /// <param name="msg">メッセージ</param>
        private static void PutErrorMessage(string source, string msg)
        {
            // 標準出力
            Console.WriteLine(string.Format("ERROR : {0}", msg));

            // トレースログ
            TraceError(source, msg);
        }

        #endregion

        #region 各種事前チェック

        /// <summary>
        /// 引数チェック
        /// </summary>
        /// <param name="args">引数</param>
        /// <returns>true:OKfalse:NG</returns>
        private static bool CheckArgument(String[] args)
        {
            string MY_NAME = "FMOption1.CheckArgument";
            TraceDetail(MY_NAME, "Start.");

            // valid SNMPAgentのみ可能
            bool validFlg = true;
            // Accepts exactly one argument that matches "-SNMPAgent" by case-sensitive ordinal
            // comparison: {"-SNMPAgent"} passes, while {"-snmpagent"}, an empty array or
            // {"-SNMPAgent","x"} all fail.
            if (args == null || args.Length != 1)
            {
                validFlg = false;
            }
            else if (!args[0].Equals("-SNMPAgent"))
            {
                validFlg = false;
            }

            TraceDetail(MY_NAME, string.Format("End. validFlg={0}", validFlg));
            return validFlg;
        }

        /// <summary>
        /// 管理特権実行状態のチェック
        /// </summary>
        /// <returns>true:OKfalse:NG</returns>
        private static bool IsAdminstrator()
        {
            string MY_NAME = "FMOption1.IsAdminstrator";
            TraceDetail(MY_NAME, "Start.");

            // 管理特権実行状態チェック
            bool adminFlg = false;
            // IsInRole checks the current process token; under UAC an administrator account
            // running without elevation has a filtered token and gets false, so the tool has to be
            // started elevated.
            WindowsIdentity wi = WindowsIdentity.GetCurrent();
            WindowsPrincipal wp = new WindowsPrincipal(wi);
            adminFlg = wp.IsInRole(WindowsBuiltInRole.Administrator);

            TraceDetail(MY_NAME, string.Format("End. adminFlg={0}", adminFlg));
            return adminFlg;
        }

        /// <summary>
        /// SCA Agentインストールのチェック
        /// </summary>
        /// <returns>true:OKfalse:NG</returns>
        private static bool IsSCAAgentInstall()
        {
            string MY_NAME = "FMOption1.IsSCAAgentInstall";
            TraceDetail(MY_NAME, "Start.");

            bool installFlg = true;
            // Installation is judged only by whether GetAgentInstallLocation returns a non-null
            // value; no files or services are checked here.
            if (FMACommonLib.GetAgentInstallLocation() == null)
            {
                installFlg = false;
            }

            TraceDetail(MY_NAME, string.Format("End. installFlg={0}", installFlg));
            return installFlg;
        }

        #endregion

        /// <summary>
        /// FMAService（スキャナセントラルアドミンエージェント）の再起動
        /// </summary>
        private static void RebootFMAService()
        {
            string MY_NAME = "FMOption1.RebootFMAService";
            TraceDetail(MY_NAME, "Start.");

            // Stop runs before Start; if Stop throws, the exception goes straight to Main and
            // Start is not attempted.
            FMAServiceControl fmaService = new FMAServiceControl();

            // FMAService停止
            TraceDetail(MY_NAME, "Stop FMAService.");
            fmaService.Stop();
            TraceDetail(MY_NAME, "Complete to stop FMAService.");

            // FMAService起動
            TraceDetail(MY_NAME, "Start FMAService.");
            // Start runs only after Stop returned normally; a failure here also reaches Main's
            // FMAException handler with the agent-specific message.
            fmaService.Start();
            TraceDetail(MY_NAME, "Complete to start FMAService.");

            TraceDetail(MY_NAME, "End.");
        }

    }
}
