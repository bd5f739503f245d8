/*
 * Static helpers for the agent, grouped by task and sharing only constants and registry locations.
 * Input checks cover server addresses, port numbers and scanner serial numbers. Named mutexes and
 * events are used to detect, start and stop the tray, updater and settings programs: a process
 * that owns a named mutex is taken to be running, and signalling its named event asks it to exit.
 * Registry and file helpers handle install paths, the startup entry, shutdown type, unique ID and
 * SNMP extension-agent registration. Localized update names and event messages are built by
 * switching the shared resource culture and restoring it afterwards. Several methods retry with
 * fixed sleeps and turn failures into default return values instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ServiceProcess;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Holds only static members; the private constructor stops instances from being created, so
    /// every use is of the form FMACommonLib.Method(...).
    /// </summary>
    public class FMACommonLib
    {
        // ----------------------------------------------------------
        // 定数
        // ----------------------------------------------------------

        // アドレス最大長
        private const int MAX_ADDRESS_LENGTH = 255;

        // レジストリキー
        private const string REG_STARTUP_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// Value name under the HKLM Run key. RegistMainProcToStartUp writes the quoted executable
        /// path here and DeleteMainProcFromStartUp removes it, so both must use this same name.
        /// </summary>
        private const string REG_WRITE_STARTUP_ENTRY = "FMAMain";

        // メインプロセス実行ファイル名
        private const string MAIN_PROC_EXE = "FMAMain.exe";

        //	FMAトレイプロセスパネルミューテックス
        public	const	string	MUTEX_FMAMAIN = @"Global\jp.co.teldanex.fiscannerManager.Agent.MainS.Mutex";  // v.3.3.131 FMAMain対応した際に変更した

        // FMAアップデートプロセス重複起動防止用ミューテックス
        private const string MUTEX_UPDATER = "jp.co.teldanex.fiscannerManager.Agent.Updater.CriticalMutex";

        //	FMAトレイプロセス終了要求イベントオブジェクト
        public	const	string	EVENT_PROCESS_EXIT = @"Global\jp.co.teldanex.fiscannerManager.Agent.ExitEvent";  // v.3.3.131 FMAMain対応した際に変更した

        // レジストリエントリ：インストール先情報
        private const string REG_APP_INSTALL_PATH = @"SOFTWARE\Pelvitia\CentralAdminAgent";

        // レジストリエントリ名：FMAトレイプロセス情報
        private const string REG_APP_INSTALL_ENTRY = "InstallLocation";
        /// <summary>
        /// Read by GetAgentInstallDspVer from the same install key as the install location;
        /// GetAgentInstallVer reads a different value, DisplayVersion, so the two can differ.
        /// </summary>
        private const string REG_APP_INSTALL_VL_ENTRY = "Version";

        // UpdateProc mutex
        public	const	string	UpdateProcMutexName = @"Global\jp.co.teldanex.fiscannerManager.Agent.FMAUpdater.mutex";

        // UpdateProc event
        public	const	string	UpdateProcEventName = @"Global\jp.co.teldanex.fiscannerManager.Agent.FMAUpdater.event";

        // レジストリエントリ名：共通アプリケーションデータ保存先
        private const string REG_APP_COMAPP_ENTRY = "ComAppLocation";

        // ディレクトリ名
        /// <summary>
        /// CentralAdminAgent
        /// </summary>
        private const string CENTRALADMINAGENT_DIRNAME = "CentralAdminAgent";
        /// <summary>
        /// CentralAdmin_donwload
        /// </summary>
        private const string DOWNLOAD_SUBDIRNAME = "CentralAdmin_download";
        /// <summary>
        /// old_setting
        /// </summary>
        private const string OLDSETTINGDIRNAME = "old_setting";

    	// レジストリエントリ名：インストーラが表示しているバージョン情報
    	private const string REG_APP_INSTALL_DISPLAYVERSION_ENTRY = "DisplayVersion";

        // ファームアップに使用するリソースにアクセス中の環境構築ツール動作中判定用ミューテックス
        private const string FIRMUPDATER_TOOLMUTEX = @"Global\FisRomUpMutexForCCM";

        // ScanSnapMode
        private const string SCANSNAPMODE_WNDCLASS = "ScandAll PRO (ScanSnap mode) MainWndClass";
        /// <summary>
        /// Stop-mode codes placed in FICONTROLDATA.iStopMode. ScanSnapModeCtrlEx sends
        /// SCANSNAP_SLEEP for a Sleep request and SCANSNAP_WAKEUP for any other mode that reaches
        /// the send step.
        /// </summary>
        private const int SCANSNAP_WAKEUP = 0;
        private const int SCANSNAP_SLEEP = 1;

        /// <summary>
        /// Machine-scope environment variable name that SetScannerNameToEnv compares against and
        /// writes.
        /// </summary>
        private const string SCANNERNAME_ENTRY_ENV = "TELDANEX_FISCANNER_CentralAdmin";

        // 起動抑止および再起動まで待ち時間指定
        private const string REG_SHUTDOWNTYPE = @"Software\Pelvitia\CentralAdminAgent";
        /// <summary>
        /// ShutdownType value read and written under HKLM by GetShutdownType and SetShutdownType; 1
        /// means SHUTDOWN and anything else is read back as LOGOFF.
        /// </summary>
        private const string REG_SHUTDOWNTYPE_VALUE = "ShutdownType";

        /// <summary>
        /// This class only tests these mutexes for presence through MutexExist, from
        /// CheckExistsFMAUpdateU and CheckExistsFMARebooter; it never creates them.
        /// </summary>
        private const string MUTEX_FMAUPDATEU = @"Global\jp.co.teldanex.fiscannerManager.Agent.UpdaterUI";
        private const string MUTEX_FMAREBOOTER = @"Global\jp.co.teldanex.fiscannerManager.Agent.FMAServiceRebooter.Mutex";
        /// <summary>
        /// Settings window pair: ExistingSettingMutex treats the mutex's presence as the window
        /// being open, and SettingQuit signals the event to ask the window to close.
        /// </summary>
        public	const	string	SettingMutexName = @"Global\jp.co.teldanex.fiscannerManager.Agent.FMASetting.mutex";  // 設定画面Mutex
        public	const	string	SettingEventName = @"Global\jp.co.teldanex.fiscannerManager.Agent.FMASetting.event";  // 設定画面Event
        /// <summary>
        /// Same string as MUTEX_FMAMAIN, so ExistingFMAMainSMutex, StartMainProc and StopMainProc
        /// all probe one kernel object; renaming only one of the two constants would split them.
        /// </summary>
        public const string FMAMainSMutexName = @"Global\jp.co.teldanex.fiscannerManager.Agent.MainS.Mutex";

        /// <summary>旧シリアル番号のヘッダーの長さ</summary>
        public const int OLD_SERIALNO_FORMAT_HEADLENGTH = 2;
        /// <summary>旧フォーマット(ヘッダー)のシリアル番号の値の長さ</summary>
        public const int OLD_SERIALNO_FORMAT_VALUELENGTH = 6;
        /// <summary>旧形式のシリアル番号の長さ</summary>
        public const int OLD_SERIALNO_FORMAT_LENGTH = OLD_SERIALNO_FORMAT_HEADLENGTH + OLD_SERIALNO_FORMAT_VALUELENGTH;
        /// <summary>新形式のシリアル番号の長さ</summary>
        public const int NEW_SERIALNO_FORMAT_LENGTH = 10;//++PA3.1 Serialの長さは上位８桁下位６桁から上位10桁下位６桁に変更

        // レジストリエントリ名：UniqueID
        private const string REG_UNIQUEID_ENTRY = "UniqueID";

        // PCAドライバサポートレベル
        public const int SCA_DRIVER_SUPPORTLV = 3;

        // SNMPサービス名
        private const string SNMP_SERVICE_NAME = "SNMP";

        // SNMP拡張エージェント登録パス
        private const string REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_5 = @"SYSTEM\CurrentControlSet\Services\SNMP\Parameters\ExtensionAgents";
        /// <summary>
        /// RegistSnmpExtensionAgent and UnRegistSnmpExtensionAgent choose this path when
        /// major*100+minor is at least 600 and the _OS_5 path otherwise.
        /// </summary>
        private const string REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_6 = @"SYSTEM\CurrentControlSet\Control\SNMP\Parameters\ExtensionAgents";
        /// <summary>
        /// Value name for the extension agent. Its data is REG_APP_INSTALL_PATH, which is the
        /// agent's registry key path and not a file path.
        /// </summary>
        private const string REG_SNMP_EXTENSION_AGENT_REGIST_ENTRY = "scamib";

        // NetworkScannerレジストリ
        private const string NETSCANNER_REGKEY = @"SOFTWARE\TELDANEX LIMITED\Network Scanner";
        /// <summary>
        /// Read by GetNetworkScannerModelName only after NETSCANNER_REGKEY has been confirmed to
        /// exist.
        /// </summary>
        private const string NETSCANNER_REG_MODELNAME_VALUE = "Model";

        // シリアル番号のヘッダー文字
        private static string[] CHK_SERIAL_HEADER = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "J", "K", "L", "M", "N", "P", "R", "T", "U", "V", "W", "Y" };

        /// <summary>
        /// プライベートコンストラクタ
        /// </summary>
        private FMACommonLib() { }

        /// <summary>
        /// アドレスフォーマットチェック
        /// </summary>
        /// <param name="Address">アドレス文字列</param>
        /// <returns>文字列データ</returns>
        /// <exception cref="jp.co.teldanex.fiscannerManager.Agent.FMAException">アドレスフォーマット不正</exception>
        public static string CheckAddressFormat(String Address)
        {
            // Validates a server address and returns the form to store. Null or empty input, more
            // than 255 characters, an out-of-range IP and a host name with forbidden characters
            // each throw FMAException with its own cause. An IP string comes back after
            // FMAUtil.IPAdrDelZero has removed its zeros; a host name comes back unchanged.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");	// ★トレースログ強化

            // Starts as the input so that the host-name branch returns it untouched.
            string	strReturnValue = Address;
            if (String.IsNullOrEmpty(Address))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Parameter was Null or Empty.");	// ★トレースログ強化

                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            // 文字数のチェック
            if( Address.Length > MAX_ADDRESS_LENGTH )
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("Length of parameter was too long. Address.Length={0}",Address.Length));	// ★トレースログ強化

                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverStringLimit);
            }

            //------------------------------------
            // IPアドレスorホスト名かをチェック
            //------------------------------------
            if (FMAUtil.CheckIPAddressFormat(Address))
            {
                // The range check below runs on the original Address, not on the zero-stripped
                // strReturnValue.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Parameter is IP Address.");	// ★トレースログ強化

                // IPを範囲内で0を取り除く
                strReturnValue = FMAUtil.IPAdrDelZero(Address);

                //	IPアドレスの存在するネットワークを調査
                if (!FMAUtil.CheckIPAddressRange(Address))
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("IPAddress was out of range. Address={0}", Address));	// ★トレースログ強化

                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IPAddressOutofRange);
                }
            }
            else
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Parameter is HostName.");	// ★トレースログ強化

                // 使用禁止記号のチェック
                if (FMAUtil.CheckHostNameFormat(Address) == false)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("Parameter used prohibit character. Address={0}",Address));	// ★トレースログ強化

                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UseProhibitChar);
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");	// ★トレースログ強化

            return strReturnValue;
        }

        /// <summary>ポート番号のフォーマットチェック</summary>
        /// <param name="portString">ポート番号文字列</param>
        /// <returns>ポート番号数値</returns>
        /// <exception cref="jp.co.teldanex.fiscannerManager.Agent.FMAException">フォーマット不正</exception>
        public static int CheckPortNumberFormat(string portString)
        {
            // 未入力のチェック
            if (String.IsNullOrEmpty(portString))
            {
                // Empty input is reported as a missing required value. PortNumberInvalid covers
                // both text that cannot be parsed and numbers outside the port range.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            int intReturnValue = 0;

            // 数字への変換に失敗
            try
            {
                // Int32.Parse accepts surrounding whitespace and a sign, so " 080 " gives 80, and
                // "-1" parses but then fails the range check. Text such as "abc" or "99999999999"
                // throws here and is rewrapped below.
                intReturnValue = Int32.Parse(portString);
            }
            catch
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.PortNumberInvalid);
            }

            // 数値の範囲外
            if (intReturnValue < 1 || intReturnValue > 65535)
            {
                // Valid ports are 1 to 65535 inclusive; both 0 and 65536 end up here.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.PortNumberInvalid);
            }

            return intReturnValue;
        }

        /// <summary>
        /// スタートアップへのFMAトレイプロセス実行ファイル登録
        /// </summary>
        /// <exception cref="jp.co.teldanex.fiscannerManager.Agent.FMAException">レジストリ読み書き失敗時</exception>		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void RegistMainProcToStartUp()
        {
            // Writes the tray executable into the machine-wide Run key so that it starts at logon.
            // If the install location is missing, this throws before anything is written to the
            // registry.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");	// ★トレースログ強化

            string strExecuteFile = null;

            // SCAインストールパスの取得
            strExecuteFile = GetAgentInstallLocation();
            // The location is joined to MAIN_PROC_EXE with no separator, so the registry value
            // must end in a backslash. For example, C:\Agent\ gives C:\Agent\FMAMain.exe wrapped
            // in double quotes, and the quotes keep a path with spaces intact in the Run entry.
            if (strExecuteFile == null)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Failed to get Agent Install Location.");	// ★トレースログ強化

                throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.Internal, "Failed to get Agent Install Location");
            }
            // FMAトレイアイコンのフルパス作成
            strExecuteFile = string.Format("\"{0}{1}\"", strExecuteFile, MAIN_PROC_EXE);
            // スタートアップへレジストリ登録
            FMAUtil.SetHKLMRegValue(REG_STARTUP_PATH, REG_WRITE_STARTUP_ENTRY, strExecuteFile);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");	// ★トレースログ強化

        }

        /// <summary>
        /// スタートアップからのFMAトレイプロセス実行ファイル削除
        /// </summary>
        /// <returns>処理結果</returns>
        public static bool DeleteMainProcFromStartUp()
        {
            // Removes the Run entry. The return value carries no information because it is always
            // true.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");	// ★トレースログ強化

            FMAUtil.DeleteHKLMRegValue(REG_STARTUP_PATH, REG_WRITE_STARTUP_ENTRY);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");	// ★トレースログ強化

            return true;
        }

        /// <summary>
        /// FMAトレイプロセス起動
        /// </summary>
        /// <returns>処理結果</returns>
        /// <exception cref="jp.co.teldanex.fiscannerManager.Agent.FMAException">レジストリ読み書き失敗時</exception>		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool StartMainProc()
        {
    		// Launches FMAMainS.exe with a hidden window from the directory of the executing
    		// assembly, unless the tray mutex already exists. Returns false when the tray is
    		// already running and true once Process.Start succeeds; it does not wait for the new
    		// process to create its mutex.
    		FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "StartMainProc(S)");	// ★トレースログ強化
	
            string strExecuteFile = null;

            // v2.0.1.1 FMAトレイプロセスはJPでUS・ENを統合して格納しているので、どのカルチャでも
            // カレントDir配下の「FMAMainS.exe」を起動する様にする
            // redmine3369 FMASetting・FMAUpdaterS・FMAMainは一つのディレクトリに入るため、変更する
            string asmPath = Assembly.GetExecutingAssembly().Location;
            // Uses the directory of this assembly rather than the current directory, so the launch
            // works from whatever directory the caller runs in.
            strExecuteFile = System.IO.Path.GetDirectoryName(asmPath);
            strExecuteFile = Path.Combine(strExecuteFile, "FMAMainS.exe");

            try
            {
                // トレイプロセス存在チェック
                Mutex m = Mutex.OpenExisting(MUTEX_FMAMAIN);

                // OpenExisting succeeding means another process holds the name, so nothing is
                // launched.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "FMAMain.exe was already executed.");	// ★トレースログ強化
                return false;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Only the not-found exception means "not running". Any other failure of
                // OpenExisting, such as denied access, propagates to the caller.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Normal End");	// ★トレースログ強化
            }

            Process prc;
            try
            {
                // プロセス開始
                prc = new Process();
                prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                prc.StartInfo.FileName = strExecuteFile;
                prc.Start();
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "FMAMain.exe cannot be started.: " + ex.Message);	// ★トレースログ強化
                // A start failure is logged and rethrown unchanged, whereas StartUpdateProc wraps
                // its failures in FMAException.
                throw;
            }

    		FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "StartMainProc(E)");	// ★トレースログ強化
    
            return true;
        }

        /// <summary>
        /// FMAトレイプロセス終了通知
        /// </summary>
        public static void StopMainProc()
        {
            // Asks the tray process to exit by signalling its named exit event, then returns at
            // once without waiting for the process to end. A missing mutex or a missing event is
            // logged and otherwise ignored.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");	// ★トレースログ強化

            // FMAトレイプロセス存在確認
            IntPtr hExitEvent = System.IntPtr.Zero;
            // Win32.OpenMutex returns a zero handle on any failure, so both absence and denied
            // access are treated as not running. The handle is closed straight away because it
            // serves only as a presence test.
            hExitEvent = Win32.OpenMutex(Win32.MUTEX_ALL_ACCESS, false, MUTEX_FMAMAIN);
            if (hExitEvent == System.IntPtr.Zero)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "FMAMain.exe was not executed(Mutex is not exist).");	// ★トレースログ強化
                return;
            }
            Win32.CloseHandle(hExitEvent);

            // FMAトレイプロセス終了イベント取得
            IntPtr hEvent = System.IntPtr.Zero;
            hEvent = Win32.OpenEvent(Win32.EVENT_ALL_ACCESS, false, EVENT_PROCESS_EXIT);
            if (hEvent == System.IntPtr.Zero)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("Event object was not exist.EventObjName={0}", EVENT_PROCESS_EXIT));	// ★トレースログ強化
                return;
            }

            // FMAトレイプロセス終了イベントオブジェクトのシグナル状態オン
            Win32.SetEvent(hEvent);

            // ハンドル解放
            Win32.CloseHandle(hEvent);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");	// ★トレースログ強化
        }

        /// <summary>
        /// SCAインストールパス（イニシャル部）取得
        /// </summary>
        /// <returns>SCAインストールパス（イニシャル部）文字列</returns>
        public static string GetAgentInstallLocation()
        {
            // Returns the raw registry value, or null when FMAUtil.GetHKLMRegValue yields null.
            // Callers such as RegistMainProcToStartUp append file names directly and rely on a
            // trailing separator.
            string strInstallPath = null;

            // レジストリより取得
            strInstallPath = FMAUtil.GetHKLMRegValue(REG_APP_INSTALL_PATH, REG_APP_INSTALL_ENTRY);
            if (strInstallPath == null)
            {
                return null;
            }

            return strInstallPath;
        }

        /// <summary>
        /// SCAインストールバージョン（イニシャル部）取得
        /// </summary>
        /// <returns>SCAインストールバージョン（イニシャル部）文字列</returns>
        public static string GetAgentInstallDspVer()
        {
            // Returns the install key's Version value or null. GetAgentInstallVer reads
            // DisplayVersion instead, so the two results may differ.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            string strInstallVl = null;

            // レジストリより取得
            strInstallVl = FMAUtil.GetHKLMRegValue(REG_APP_INSTALL_PATH, REG_APP_INSTALL_VL_ENTRY);
            if (strInstallVl == null)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Can not get Install Version From Registry.");

                return null;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");

            return strInstallVl;
        }

        /// <summary>
        /// FMAアップデートプロセス起動
        /// </summary>
        /// <param name="manualStart">アップデートの手動実行の有無</param>
        /// <returns>処理結果</returns>
        public static bool StartUpdateProc(bool manualStart)
        {
            // Starts FMAUpdaterS.exe next to this assembly, passing -m for a manual run and -a
            // otherwise, unless the updater's named mutex already exists. Returns false when an
            // updater is running and true after the launch. A launch failure becomes FMAException
            // with cause Internal, with the original exception as the inner exception.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "StartUpdateProc(S)");	// ★トレースログ強化

            // アップデートプロセス多重起動チェック
            Mutex mtxUpd = null;
            try
            {
                // 名前付きMutex参照を取得
                mtxUpd = Mutex.OpenExisting(UpdateProcMutexName);

                // Mutex参照を消す
                mtxUpd.Close();

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "UpdateProc Started");	// ★トレースログ強化
                return false;
            }
            catch (Exception ex)
            {
                // Every exception from OpenExisting, not only not-found, is read as "no updater
                // running", so a denied-access failure still leads to a launch attempt.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, @"Mutex.OpenExisting() Error: " + ex.Message);	// ★トレースログ強化
            }

            // アップデートプロセス(FMAUpdaterS.exe)実行
            string procArg = "-a";
            // -a, the automatic mode, is the default; the manual flag replaces it with -m.
            if (manualStart)
            {
                procArg = "-m";
            }

            string execPath;
            Process prc;
            try
            {
                // redmine3369 FMASetting・FMAUpdaterS・FMAMainは一つのディレクトリに入るため、変更する
                execPath = Assembly.GetExecutingAssembly().Location;
                execPath = System.IO.Path.GetDirectoryName(execPath);
                execPath = Path.Combine(execPath, "FMAUpdaterS.exe");

                prc = new Process();
                prc.StartInfo.FileName = execPath;
                prc.StartInfo.Arguments = procArg;
                prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                prc.Start();
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "FMAUpdater cannot be started: " + ex.Message);	// ★トレースログ強化
                throw new FMAException(FMAExceptionType.Error,
                        FMAExceptionCause.Internal, "FMAUpdater cannot be started", ex);
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "StartUpdateProc(E)");	// ★トレースログ強化

            return true;
        }

        /// <summary>
        /// FMAアップデートプロセス終了通知
        /// </summary>
        /// <param name="waitProcEnd">アップデートプロセスの終了を待つ場合はture, そうでない場合はfalse</param>
        /// <param name="trace">AMTrace object for logging</param>
        /// <returns>処理結果</returns>
        public static bool StopUpdateProc(bool waitProcEnd, jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Signals the updater's named event to ask it to stop, and returns false if the event
            // cannot be opened or set. With waitProcEnd it then polls the updater mutex every 500
            // ms and returns true as soon as OpenExisting fails; the loop has no iteration limit.
            // trace must not be null because it is used before any check.
            string methodName = "FMACommonLib.StopUpdateProc";
            trace.Info(methodName, string.Format("Start. waitProcEnd={0}", waitProcEnd.ToString()));

            // アップデートプロセス終了イベント取得
            Mutex mtxUpd = null;

            EventWaitHandle evntUpd = null;
            try
            {
                evntUpd = EventWaitHandle.OpenExisting(UpdateProcEventName);
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Info(methodName, "EventWaitHandle.OpenExisting() Error.");
                return false;
            }

            // アップデートプロセス終了イベントオブジェクトのシグナル状態オン
            try
            {
                evntUpd.Set();
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Info(methodName, "evntUpd.Set() Error.");
                return false;
            }

            // アップデートプロセスの終了を待つ場合はMutexの取得を試みる、戻り値Errorになったら、終了しているはず
            if (waitProcEnd)
            {
                // Each pass opens the mutex and closes it at once. Holding no handle between polls
                // lets the named object disappear when the updater releases it.
                while (true)
                {
                    try
                    {
                        mtxUpd = Mutex.OpenExisting(UpdateProcMutexName);
                    }
                    catch (Exception ex)
                    {
                        trace.Exception(methodName, ex);
                        trace.Info(methodName, "Mutex.OpenExisting() Error.");
                        // A failed open means the updater has released its mutex, which is taken
                        // as its exit.
                        return true;
                    }

                    mtxUpd.Close();
                    trace.Info(methodName, "Wait ending UpdProc.");
                    System.Threading.Thread.Sleep(500);
                }
            }

            trace.Info(methodName, "End.");

            return true;
        }

        /// <summary>
        /// FMAアップデートプロセス起動確認
        /// </summary>
        /// <returns>true:起動中 false:未起動</returns>
        public static bool ExistUpdateProc()
        {
            // Uses the same presence test as StartUpdateProc: true only if the updater mutex can
            // be opened, and false for any exception.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExistUpdateProc(S)");	// ★トレースログ強化

            bool bRtn = false;

            // アップデートプロセス多重起動チェック
            Mutex mtxUpd = null;
            try
            {
                // 名前付きMutex参照を取得
                mtxUpd = Mutex.OpenExisting(UpdateProcMutexName);

                // Mutex参照を消す
                mtxUpd.Close();

                bRtn = true;
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, @"Mutex.OpenExisting() Error: " + ex.Message);	// ★トレースログ強化
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExistUpdateProc(E): rtn="+bRtn);	// ★トレースログ強化

            return bRtn;
        }

        /// <summary>
        /// 共通アプリデータ保存先取得
        /// </summary>
        /// <returns>共通アプリデータ保存先文字列</returns>
        public static string GetAgentCommonAppLocation()
        {
            // Returns null when the ComAppLocation value is absent. GetAgentOldSettingPath and
            // GetAgentOldDownloadPath build paths from this value and assume it ends in a
            // backslash.
            string strRtn = null;

            // レジストリより取得
            strRtn = FMAUtil.GetHKLMRegValue(REG_APP_INSTALL_PATH, REG_APP_COMAPP_ENTRY);
            if (strRtn == null)
            {
                return null;
            }

            return strRtn;
        }

        /// <summary>
        /// 第２世代ドライバのダウンロードパスを取得
        /// </summary>
        /// <returns>第２世代ドライバのダウンロードパス</returns>
        public static string GetAgentOldDownloadPath()
        {
            // Computes the download folder of the older-generation driver. The base is the common
            // data location with its CentralAdminAgent\ segment removed, followed by
            // DOWNLOAD_SUBDIRNAME; for example, D:\Data\CentralAdminAgent\ becomes
            // D:\Data\CentralAdmin_download. If the old_setting folder exists and the old settings
            // file says the user chose another install folder, that folder becomes the base
            // instead.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            // ComAppLocation must be set, because a null location fails at Replace with a
            // NullReferenceException. Replace removes every occurrence of the segment, not only
            // the last one.
            string retPathStr    = string.Empty;
            
            // 第２世代ドライバのインストールパスを取得
            string installLoca = GetAgentCommonAppLocation();

            // "CentralAdminAgent"フォルダの文字列を削除
            installLoca = installLoca.Replace(  CENTRALADMINAGENT_DIRNAME + @"\", "");

            // 取得した第２世代ドライバのインストールパスに、"CentralAdmin_Download"フォルダを結合（第２世代ドライバのダウンロードパスとなる）
            retPathStr = Path.Combine(installLoca, DOWNLOAD_SUBDIRNAME);


            // "old_setting"フォルダが存在するかを判定（世代２世代ドライバがインストールされているかを判定）
            if(Directory.Exists(GetAgentOldSettingPath()))
            {
                // 第２世代ドライバの設定を取得
                FMAUserSettingXml fmaUserSetting = new FMAUserSettingXml(FMAUserSettingXml.ReadMode.OldSetting);

                // ユーザ指定かを判定（第２世代ドライバがユーザ指定のダウンロードフォルダ）
                if (fmaUserSetting.Central_ChangeInstallFolder)
                {
                    // 取得した第２世代ドライバのインストールパスに、"CentralAdmin_Download"フォルダを結合（第２世代ドライバのダウンロードパスとなる）
                    retPathStr = Path.Combine( fmaUserSetting.Central_ChangeInstallFolderPath, DOWNLOAD_SUBDIRNAME);
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End. Result = " + retPathStr);

            return retPathStr;
        }

        /// <summary>
        /// 第２世代ドライバのインストール配下の"old_setting"フォルダパスを取得
        /// </summary>
        /// <returns>第２世代ドライバのインストール配下の"old_setting"フォルダパス</returns>
        public static string GetAgentOldSettingPath()
        {
            // Returns ComAppLocation followed by old_setting\ as plain concatenation, so C:\Data\
            // gives C:\Data\old_setting\. Returns null when the location is unknown.
            string defDirPath = GetAgentCommonAppLocation();

            if (defDirPath == null)
            {
                return null;
            }

            string XmlPathIndir = defDirPath + OLDSETTINGDIRNAME + "\\";

            return XmlPathIndir;
        }

        /// <summary>
        /// FMAドライバ登録情報のFMAドライバのバージョン情報を取得
        /// </summary>
        /// <returns>FMAドライバ登録情報のFMAドライババージョン</returns>
        public static string GetAgentInstallVer()
        {
            // Reads DisplayVersion from the install key and returns null when it is absent.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            string strInstallVer = null;

            // レジストリより取得
            strInstallVer = FMAUtil.GetHKLMRegValue(REG_APP_INSTALL_PATH, REG_APP_INSTALL_DISPLAYVERSION_ENTRY);

            if (strInstallVer == null)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Can not get Install Path From Registry.");

                return null;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");

            return strInstallVer;
        }

        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        /// <param name="rawStr">暗号化する文字列</param>
        /// <returns>暗号化した文字列(Base64)</returns>
        internal static string EncryptString(string rawStr)
        {
            // Encrypts the UTF-8 bytes with DES in the provider's default CBC mode with PKCS7
            // padding and returns Base64; DecryptString reverses this with the same key
            // derivation. Null and empty strings are returned unchanged, so they round-trip
            // without being encrypted.
            if (String.IsNullOrEmpty(rawStr))
            {
                return rawStr;
            }

            byte[] rawBytes = Encoding.UTF8.GetBytes(rawStr);
            byte[] cryptBytes = GetCryptBStr();

            // 暗号化オブジェクトの準備
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Key and IV are built from the same bytes, and DES uses 8-byte keys and 8-byte
            // blocks, so the two come out identical. A given input therefore always produces the
            // same ciphertext.
            des.Key = ResizeCryptBStr(cryptBytes, des.Key.Length);
            des.IV = ResizeCryptBStr(cryptBytes, des.IV.Length);

            ICryptoTransform encryptor = des.CreateEncryptor();
            MemoryStream msOut = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(msOut, encryptor, CryptoStreamMode.Write);

            // 暗号化
            cryptStream.Write(rawBytes, 0, rawBytes.Length);
            // FlushFinalBlock writes the padded last block; reading msOut before this call would
            // miss up to 8 bytes.
            cryptStream.FlushFinalBlock();
            byte[] encryptedBytes = msOut.ToArray();

            cryptStream.Close();
            msOut.Close();

            string encryptedStr = Convert.ToBase64String(encryptedBytes);

            return encryptedStr;
        }

        /// <summary>
        /// 暗号化された文字列を復号する
        /// </summary>
        /// <param name="cryptStr">暗号化された文字列(Base64)</param>
        /// <param name="errorException">復号失敗時に例外を投げる場合はtrue</param>
        /// <returns>復号した文字列</returns>
        public static string DecryptString(string cryptStr, bool errorException)
        {
            // Inverse of EncryptString; null or empty input comes back unchanged. Bad Base64, a
            // different key or bad padding raise an exception inside the try. With errorException
            // set, that exception becomes FMAException(Internal) carrying the original; otherwise
            // an empty string is returned, because decryptedStr is assigned only after a full
            // read.
            if (String.IsNullOrEmpty(cryptStr))
            {
                return cryptStr;
            }

            string decryptedStr = "";
            try
            {
                byte[] cryptBytes = Convert.FromBase64String(cryptStr);
                byte[] keyBytes = GetCryptBStr();

                // 復号オブジェクトの準備
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = ResizeCryptBStr(keyBytes, des.Key.Length);
                des.IV = ResizeCryptBStr(keyBytes, des.IV.Length);

                ICryptoTransform decryptor = des.CreateDecryptor();
                MemoryStream msIn = new MemoryStream(cryptBytes);
                CryptoStream cryptStream = new CryptoStream(msIn, decryptor, CryptoStreamMode.Read);
                // Decodes as UTF-8 to match the GetBytes encoding used in EncryptString.
                StreamReader reader = new StreamReader(cryptStream, Encoding.UTF8);

                // 復号
                decryptedStr = reader.ReadToEnd();

                reader.Close();
                cryptStream.Close();
                msIn.Close();
            }
            catch (Exception ex)
            {
                if (errorException)
                {
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Decryption error", ex);
                }
            }

            return decryptedStr;
        }

        /// <summary>
        /// 暗号化キーのバイト列を取得する
        /// </summary>
        /// <returns>暗号化キーのバイト列</returns>
        private static byte[] GetCryptBStr()
        {
            // Derives the key material from a fixed string whose UTF-8 bytes are each XORed with
            // one constant. The same bytes feed both key and IV, so changing the string or the
            // constant makes every previously stored encrypted value impossible to decrypt.
            string keySource = "CRYPT_KEY_PLACEHOLDER";
            byte[] keyBytes = Encoding.UTF8.GetBytes(keySource);
            for (int i = 0; i < keyBytes.Length; i++)
            {
                keyBytes[i] ^= 214;
            }

            return keyBytes;
        }

        /// <summary>
        /// バイト列を指定サイズに合わせる
        /// </summary>
        /// <param name="bytes">元のバイト列</param>
        /// <param name="newSize">サイズ</param>
        /// <returns>サイズを合わせたバイト列</returns>
        private static byte[] ResizeCryptBStr(byte[] bytes, int newSize)
        {
            // Fits any byte array to newSize. Shorter input is copied to the front and the rest
            // stays zero; longer input is folded by XORing the overflow back in from the start.
            // With newSize 8 and a 10-byte input, bytes 0 to 7 fill slots 0 to 7, and bytes 8 and
            // 9 are XORed into slots 0 and 1.
            byte[] newBytes = new byte[newSize];
            if (bytes.Length <= newSize)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[i] = bytes[i];
                }
            }
            else
            {
                // 長い場合は、はみ出した分をXORで畳み込む
                int pos = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[pos++] ^= bytes[i];
                    if (pos >= newBytes.Length)
                    {
                        pos = 0;
                    }
                }
            }

            return newBytes;
        }

        // ********************************
        // FMAserviceParameterに関連する処理
        // ********************************
        private static readonly object GetFMAServerParameterSyncObject = new object();

        /// <summary>
        /// FMAserverParameterをセットして返す
        /// </summary>
        /// <returns>FMAserverParameter構造体</returns>
        public static FMAServerParameter GetFMAServerParameter()
        {
            // メソッドは複数の画面と、FMAトレイプロセスから呼び出される為、
            // 競合が起こらない様にロックする。
            lock (GetFMAServerParameterSyncObject)
            {
                // A new FMAUserSettingXml is created on each call, so each result reflects the
                // settings as read at that moment. The lock above serializes only the threads of
                // the current process.
                FMAServerParameter parameter = new FMAServerParameter();
                FMAUserSettingXml setting = new FMAUserSettingXml();

                // FMAAgent.xmlからパラメータをセット
                parameter.protocol = setting.Central_Protocol;
                parameter.host = setting.Central_Address;
                parameter.port = setting.Central_PortNumber;

                // UniqueIDを取得してパラメータに設定
                parameter.uniqueID = GetUniqueID();

                return parameter;
            }
        }

        /// <summary>
        /// UpdateKind列挙値を名称文字列に変換して返す処理
        ///  -- FMAUpdateProductIdのDescription属性は、英語表記になっている。
        ///  　リソースから、現在の言語に合致した文言の文字列に変更して返す。
        /// </summary>
        /// <param name="updateId">対象UpdateKind</param>
        /// <returns>名称</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static string GetUpdateKindName(FMAUpdateProductId updateId)
        {
            // Uses the parent of the current thread culture, so ja-JP becomes ja and lookups use
            // the neutral-language resources. For a culture that is already neutral, the parent is
            // the invariant culture.
            return GetUpdateKindName(updateId, Thread.CurrentThread.CurrentCulture.Parent);
        }

        /// <summary>
        /// リリース種別からアップデート種別IDを取得する
        /// </summary>
        /// <param name="releaseType">リリース種別</param>
        /// <param name="updateId">アップデート種別ID</param>
        /// <returns>true:変換成功 false:未知のリリース種別</returns>
        public static bool GetUpdIdbyReleaseId(int releaseType, out FMAUpdateProductId updateId)
        {
            // Maps a server release-type number to FMAUpdateProductId; for example, 19 gives AGENT
            // and 41 gives NW_TOOL. An unknown number such as 28 returns false, so callers must
            // test the return value rather than the out value.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetUpdIdbyReleaseId(S): ReleaseType=" + releaseType);
            // The out value must be set on every path. USER is what an unmatched releaseType
            // leaves behind, and it is also the value that 23 maps to.
            updateId = FMAUpdateProductId.USER;

            switch (releaseType)
            {
                case 19:
                    updateId = FMAUpdateProductId.AGENT;
                    break;
                case 27:
                    updateId = FMAUpdateProductId.AGENT_ENV;
                    break;
                case 20:
                    updateId = FMAUpdateProductId.FIRMWARE;
                    break;
                case 21:
                    updateId = FMAUpdateProductId.IMPRINTER;
                    break;
                case 22:
                    updateId = FMAUpdateProductId.CGA;
                    break;
                case 9:
                    updateId = FMAUpdateProductId.TWAIN;
                    break;
                case 10:
                    updateId = FMAUpdateProductId.ISIS;
                    break;
                case 12:
                    updateId = FMAUpdateProductId.HVRS;
                    break;
                case 11:
                    updateId = FMAUpdateProductId.SVRS;
                    break;
                case 13:
                    updateId = FMAUpdateProductId.SDKRUNTIME;
                    break;
                case 14:
                    updateId = FMAUpdateProductId.SCANDALL;
                    break;
                case 15:
                    updateId = FMAUpdateProductId.SCANDALLLITE;
                    break;
                case 16:
                    updateId = FMAUpdateProductId.SCANTOSPS;
                    break;
                case 17:
                    updateId = FMAUpdateProductId.ERG;
                    break;
                case 18:
                    updateId = FMAUpdateProductId.MANUAL;
                    break;
                case 23:
                    updateId = FMAUpdateProductId.USER;
                    break;
                case 24:
                    updateId = FMAUpdateProductId.SOP_ENV;
                    break;
                case 25:
                    updateId = FMAUpdateProductId.TWAIN_ENV;
                    break;
                case 26:
                    updateId = FMAUpdateProductId.SCANDALL_ENV;
                    break;
                //2012/10/18 CentralAdminAgent4.0.1フェーズ2.1対応
                case 30:
                    updateId = FMAUpdateProductId.PAPER_STREAM_IP_TWAIN;
                    break;
                case 31:
                    updateId = FMAUpdateProductId.PAPER_STREAM_IP_ISIS;
                    break;
                case 33:
                    updateId = FMAUpdateProductId.PAPER_STREAM_CAPTURE;
                    break;
                case 32:
                    updateId = FMAUpdateProductId.SCAN_SNAP_MANAGER_FI;
                    break;
                case 34:
                    updateId = FMAUpdateProductId.BARCODE_2D;
                    break;
                case 35:
                    updateId = FMAUpdateProductId.PAPER_STREAM_IP_TWAIN_ENV;
                    break;
                case 36:
                    updateId = FMAUpdateProductId.PAPER_STREAM_IP_ISIS_ENV;
                    break;
                case 37:
                    updateId = FMAUpdateProductId.PAPER_STREAM_CAPTURE_ENV;
                    break;
                case 41:
                    updateId = FMAUpdateProductId.NW_TOOL;
                    break;
                
                default:
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Invalid ReleaseType: " + releaseType);
                    return false;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetUpdIdbyReleaseId(E): UpdateId=" + updateId);
            return true;
        }

        /// <summary>
        /// UpdateKind列挙値を名称文字列に変換して返す処理
        ///  -- カルチャを指定する。
        ///  -- cultureInfの値がnullの場合は現在のカルチャを使用する。
        /// </summary>
        /// <param name="updateId">対象UpdateKind</param>
        /// <param name="cultureInf">カルチャ情報</param>
        /// <returns>名称</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static string GetUpdateKindName(FMAUpdateProductId updateId, System.Globalization.CultureInfo cultureInf)
        {
            // Properties.Resources.Culture is static and shared by every resource lookup in the
            // process, so the method sets it for the switch and puts the old value back
            // afterwards. The restore runs only when the saved culture was non-null; if the
            // previous culture was null, the passed culture stays set after return.
            System.Globalization.CultureInfo oldCult = null;
            if (cultureInf != null)
            {
                oldCult = Properties.Resources.Culture;
                Properties.Resources.Culture = cultureInf;
            }

            string kindName = null;
            // Some kinds return fixed English names whatever the culture, while the rest come from
            // localized resources. UNKNOWN and any other unlisted value leave kindName null.
            switch (updateId)
            {
                case FMAUpdateProductId.AGENT:
                    kindName = "Scanner Central Admin Agent";
                    break;
                case FMAUpdateProductId.IMPRINTER:
                    kindName = Properties.Resources.UpdName_ImprinterFirm;
                    break;
                case FMAUpdateProductId.FIRMWARE:
                    kindName = Properties.Resources.UpdName_DeviceFirmware;
                    break;
                case FMAUpdateProductId.CGA:
                    kindName = Properties.Resources.UpdName_CGAFirm;
                    break;
                case FMAUpdateProductId.TWAIN:
                    kindName = Properties.Resources.UpdName_TWAINDriver;
                    break;
                case FMAUpdateProductId.ISIS:
                    kindName = Properties.Resources.UpdName_ISISDriver;
                    break;
                case FMAUpdateProductId.HVRS:
                    kindName = "Hardware VRS";
                    break;
                case FMAUpdateProductId.SVRS:
                    kindName = "Software VRS";
                    break;
                case FMAUpdateProductId.SDKRUNTIME:
                    kindName = "Scanner Control Runtime";
                    break;
                case FMAUpdateProductId.SCANDALL:
                    kindName = "ScandAll PRO";
                    break;
                case FMAUpdateProductId.SCANDALLLITE:
                    kindName = "ScandAll PRO Lite";
                    break;
                case FMAUpdateProductId.SCANTOSPS:
                    kindName = "Scan to Microsoft SharePoint";
                    break;
                case FMAUpdateProductId.ERG:
                    kindName = "Error Recovery Guide";
                    break;
                case FMAUpdateProductId.MANUAL:
                    kindName = Properties.Resources.UpdName_Manual;
                    break;
                case FMAUpdateProductId.USER:
                    kindName = Properties.Resources.UpdName_UserApplication;
                    break;
                case FMAUpdateProductId.AGENT_ENV:
                    kindName = Properties.Resources.UpdName_AgentSetting;
                    break;
                case FMAUpdateProductId.SOP_ENV:
                    kindName = Properties.Resources.UpdName_SOPSetting;
                    break;
                case FMAUpdateProductId.TWAIN_ENV:
                    kindName = Properties.Resources.UpdName_TWAINSetting;
                    break;
                case FMAUpdateProductId.SCANDALL_ENV:
                    kindName = Properties.Resources.UpdName_ScandAllSetting;
                    break;
                //2012/10/18 CentralAdminAgent4.0.1フェーズ2.1対応
                case FMAUpdateProductId.PAPER_STREAM_IP_TWAIN:
                    kindName = Properties.Resources.UpdName_PS_IP_TWAIN;
                    break;
                case FMAUpdateProductId.PAPER_STREAM_IP_ISIS:
                    kindName = Properties.Resources.UpdName_PS_IP_ISIS;
                    break;
                case FMAUpdateProductId.PAPER_STREAM_CAPTURE:
                    kindName = Properties.Resources.UpdName_PS_Capture;
                    break;
                case FMAUpdateProductId.SCAN_SNAP_MANAGER_FI:
                    kindName = Properties.Resources.UpdName_SS_ManagerForFi;
                    break;
                case FMAUpdateProductId.BARCODE_2D:
                    kindName = Properties.Resources.UpdName_2D_BarcodeForPS;
                    break;
                case FMAUpdateProductId.PAPER_STREAM_IP_TWAIN_ENV:
                    kindName = Properties.Resources.UpdName_PS_IP_TWAIN_Setting;
                    break;
                case FMAUpdateProductId.PAPER_STREAM_IP_ISIS_ENV:
                    kindName = Properties.Resources.UpdName_PS_IP_ISIS_Setting;
                    break;
                case FMAUpdateProductId.PAPER_STREAM_CAPTURE_ENV:
                    kindName = Properties.Resources.UpdName_PS_Capture_Setting;
                    break;
                case FMAUpdateProductId.NW_TOOL:
                    kindName = Properties.Resources.UpdName_NW_Tool;
                    break;
                default:
                    break;
            }

            if (oldCult != null)
            {
                Properties.Resources.Culture = oldCult;
            }

            return kindName;
        }

        /// <summary>
        /// 各アップデートプロセスイベント発生時の共通フォーマットメッセージ組み立て
        /// </summary>
        /// <param name="fmaUpdProcEventLevel">プロセスイベント発生レベル</param>
        /// <param name="fmaUpdProcEventKind">プロセスイベント発生種別</param>
        /// <param name="fmaUpdateProductId">オプションでアップデート種別ID有り</param>
        /// <param name="fmaOptStr">オプションでファイル名などが有れば・・・</param>
        /// <returns>イベントメッセージ</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static string GetUpdateEventMessage(FMAUpdProcEventLevel fmaUpdProcEventLevel,
                FMAUpdProcEventKind fmaUpdProcEventKind,
                Nullable<FMAUpdateProductId> fmaUpdateProductId, /* null許容型の引数 */
                String fmaOptStr)
        {
            // リソースのカルチャをサーバ送信用ログのカルチャにして処理する

            // ただし、対サーバ送信用のログではあっても、
            // FMAtiServiceが格納する際のカルチャ情報と、
            // FMAUpdeterが別の物を参照していたら意味ないので、
            // FMARegistedServerInfoからカルチャ情報を取得するように変更
            // 2018/06/04 FMAUdater単体でバージョンアップしてもFMASettingを使用しないとFMAliveに情報を反映できなかった不具合を修正
            FMARegistedServerInfoXml registedServerInfo = new FMARegistedServerInfoXml();
            // Builds text of the form Level[Detail{Kind}] in the registered server's OS language,
            // read from FMARegistedServerInfoXml. The shared resource culture is switched for the
            // whole method and set back to the saved value at the end, even when that value was
            // null. For example, Error with SetupCmdFailed, kind name K and option file.exe gives
            // the error text followed by [setup-failed text{K/file.exe}].
            System.Globalization.CultureInfo culture = null;
            culture = Properties.Resources.Culture;
            // If ServerInfo_OSLanguage does not name a valid culture, this constructor throws
            // before Resources.Culture has been changed.
            System.Globalization.CultureInfo OSLanguage = new System.Globalization.CultureInfo(registedServerInfo.ServerInfo_OSLanguage);
            Properties.Resources.Culture = OSLanguage;

            // 結果用文字列
            string eventText = null;

            // A level other than Error, Warning or Info leaves eventText null, and the later
            // concatenation turns that null into an empty prefix.
            if (fmaUpdProcEventLevel == FMAUpdProcEventLevel.Error)
            {
                eventText = Properties.Resources.UpdEventMsg_Error;
            }
            else if (fmaUpdProcEventLevel == FMAUpdProcEventLevel.Warning)
            {
                eventText = Properties.Resources.UpdEventMsg_Warning;
            }
            else if (fmaUpdProcEventLevel == FMAUpdProcEventLevel.Info)
            {
                eventText = Properties.Resources.UpdEventMsg_Information;
            }

            string kindName = null;
            String detailText = null;

            // Without a product id, kindName stays null and the braces come out empty, as {}.
            if (fmaUpdateProductId.HasValue)
            {
                kindName = GetUpdateKindName((FMAUpdateProductId)fmaUpdateProductId, OSLanguage);
            }

            detailText = null;
            // Kinds not listed here leave detailText null, so only [] follows the level text.
            switch (fmaUpdProcEventKind)
            {
                case FMAUpdProcEventKind.UnmatchMD5:
                    detailText = Properties.Resources.UpdEvent_UnmatchMD5 + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.ExpandFailed:
                    detailText = Properties.Resources.UpdEvent_ExpandFailed + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.InvalidUpdater:
                    detailText = Properties.Resources.UpdEvent_InvalidUpdater + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.CancelUpdProc:
                    detailText = Properties.Resources.UpdEvent_CancelUpdProc;
                    break;

                case FMAUpdProcEventKind.StopForScanning:
                    detailText = Properties.Resources.UpdEvent_StopForScanning;
                    break;

                case FMAUpdProcEventKind.SkipExecUpdater:
                    detailText = Properties.Resources.UpdEvent_SkipExecUpdater + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.CannotExecUpdater:
                    detailText = Properties.Resources.UpdEvent_CannotExecUpdater + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.UninstallCmdFailed:
                    detailText = Properties.Resources.UpdEvent_UninstallCmdFailed + "{" + kindName + "}";
                    break;

                // SetupCmdFailed is the one kind where the option string is optional: null gives
                // {Kind} and any other value gives {Kind/opt}.
                case FMAUpdProcEventKind.SetupCmdFailed:
                    detailText = Properties.Resources.UpdEvent_SetupCmdFailed;
                    if (fmaOptStr == null)
                    {
                        detailText = detailText + "{" + kindName + "}";
                    }
                    else
                    {
                        detailText = detailText + "{" + kindName + "/" + fmaOptStr + "}";
                    }
                    break;

                case FMAUpdProcEventKind.DownloadSuccess:
                    detailText = Properties.Resources.UpdEvent_DownloadNotify + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.CannotExecSCSI:
                    detailText = Properties.Resources.UpdEvent_CannotExecSCSI + "{" + kindName + "}";
                    break;

                case FMAUpdProcEventKind.SkipLogoff:
                    detailText = Properties.Resources.UpdEvent_SkipLogoff + "{" + kindName + "}";
                    break;

                // NoSpaceInDrive always adds the option string; a null fmaOptStr concatenates as
                // empty and gives {Kind/}.
                case FMAUpdProcEventKind.NoSpaceInDrive:
                    detailText = Properties.Resources.UpdEvent_NoSpaceInDrive;

                    detailText = detailText + "{" + kindName + "/" + fmaOptStr + "}";
                    break;

                case FMAUpdProcEventKind.DownloadFailed:
                    detailText = Properties.Resources.UpdEvent_DownloadFailed + "{" + kindName + "}";
                    break;
            }

            eventText = eventText + "[" + detailText + "]";

	        Properties.Resources.Culture = culture;
            return eventText;
        }

        // ScanSnapMode操作
        /// <summary>
        /// ScanSnapMode操作
        /// </summary>
        /// <param name="toStat">操作モード</param>
        /// <returns>操作結果</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static FMAScanSnapModeResp ScanSnapModeCtrlEx(FMAScanSnapMode toStat)
        {
            // Checks or changes the state of the scan-mode application in a fixed sequence and
            // returns at the first step that settles the answer. It returns Scanning while the
            // firmware tool's mutex exists (CheckStat and Sleep only), NotActive when the shared
            // memory mapping is absent, Active for a plain CheckStat, and Initializing when the
            // main window cannot be found. Otherwise the window's reply to a copied-data message
            // gives Accepted or NotReady. An exception during the send is logged and leaves
            // NotActive.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");

            FMAScanSnapModeResp res = FMAScanSnapModeResp.NotActive;
            IntPtr pFICtrData = IntPtr.Zero;

            // 動作条件(FirmUpdaterToolが起動していない)チェック
            if (toStat == FMAScanSnapMode.CheckStat || toStat == FMAScanSnapMode.Sleep)
            {
                // Only CheckStat and Sleep wait on the firmware tool; any other mode carries on
                // even while that mutex exists.
                if (MutexExist(FIRMUPDATER_TOOLMUTEX))
                {
                    res = FMAScanSnapModeResp.Scanning;
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FirmUpdater working, Busy.");

                    return res;
                }
            }

            // MappedMemory：FIProはこの共有メモリ削除を持って終了する・・
            IntPtr pMapMem = Win32.OpenFileMapping(Win32.FILE_MAP_READ, false, "ScandAll PRO (ScanSnap mode)");
            // The mapping is opened only as a presence test and its handle is closed at once.
            if (pMapMem == System.IntPtr.Zero)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ScanSnapMode MappedMemory Lost, NotActive");

                return res;
            }
            Win32.CloseHandle(pMapMem);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ScanSnapMode MappedMemory Active");

            // モード確認だけの場合はとりあえずActiveを返す
            if (toStat == FMAScanSnapMode.CheckStat)
            {
                res = FMAScanSnapModeResp.Active;
                return res;
            }

            // Handle
            IntPtr hwnd = System.IntPtr.Zero;

            // The window is found by class name alone. A mapping that exists while the window is
            // missing is read as the application still starting.
            hwnd = Win32.FindWindow(SCANSNAPMODE_WNDCLASS, null);
            if (hwnd == System.IntPtr.Zero)
            {
                res = FMAScanSnapModeResp.Initializing;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ScanSnapMode hWnd Lost, Initializing");

                return res;
            }

            try
            {
                // 接続先指定
                int iStopMode = (int)((toStat == FMAScanSnapMode.Sleep) ? SCANSNAP_SLEEP : SCANSNAP_WAKEUP);
                FICONTROLDATA ficontroldata;
                ficontroldata = new FICONTROLDATA();

                // The size counts the terminating null, so a 19-character name gives 20. cAppName
                // is marshalled as a fixed 100-character buffer.
                ficontroldata.appname.cAppName = "Central Admin Agent";
                ficontroldata.appname.iSize = "Central Admin Agent".Length + 1;
                ficontroldata.iStopMode = iStopMode;
                ficontroldata.iStringCodeType = 0;  // ASCII
                ficontroldata.iPopBalloonFlag = 0;
                ficontroldata.ascReserveString1.iSize = 0;
                ficontroldata.ascReserveString1.cString = "";
                ficontroldata.ascReserveString2.iSize = 0;
                ficontroldata.ascReserveString2.cString = "";
                System.Diagnostics.Process hProcess = System.Diagnostics.Process.GetCurrentProcess();
                ficontroldata.dwProcessId = hProcess.Id;

                // ポインタ変換
                pFICtrData = Marshal.AllocCoTaskMem(Marshal.SizeOf(ficontroldata));
                // The unmanaged block is released in finally, so every path after the allocation
                // frees it exactly once.
                System.Runtime.InteropServices.Marshal.StructureToPtr(ficontroldata, pFICtrData, true);

                // COPYDATASTRUCTにパック
                Win32.COPYDATASTRUCT cds;
                cds = new Win32.COPYDATASTRUCT();
                cds.dwData = System.IntPtr.Zero;
                cds.lpData = pFICtrData;
                // cbData is the marshalled size of the whole FICONTROLDATA, including both
                // fixed-size reserve strings.
                cds.cbData = Marshal.SizeOf(ficontroldata);

                // ウィンドウ動作確認
                int _iRet = 0;
                // Waits up to 10000 ms for the window to process the message. _iRet receives the
                // window's result; only 1 counts as accepted, and any other value yields NotReady.
                Win32.SendMessageTimeout(hwnd, 74, 0, ref cds,
                                    Win32.SendMessageTimeoutFlags.SMTO_NORMAL, 10000, out _iRet);
                res = ((_iRet == 1) ? FMAScanSnapModeResp.Accepted : FMAScanSnapModeResp.NotReady);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SendMessage Done, iRet " + _iRet);
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Control ScanSnapMode failure");
            }
            finally
            {
                if (pFICtrData != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pFICtrData);
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return res;
        }

        /// <summary>
        /// ScanSnapMode操作
        /// </summary>
        /// <param name="toStat">操作モード</param>
        /// <returns>操作結果</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static FMAScanSnapModeResp ScanSnapModeCtrl(FMAScanSnapMode toStat)
        {
            // Single-attempt form, with the same result as calling ScanSnapModeCtrlEx directly.
            return ScanSnapModeCtrlEx(toStat);
        }

        // ScanSnapMode操作（リトライ付き）
        /// <summary>
        /// ScanSnapMode操作（リトライ付き）
        /// </summary>
        /// <param name="toStat">操作モード</param>
        /// <param name="RetryCount">リトライ回数</param>
        /// <param name="Interval">リトライ間隔</param>
        /// <returns>操作結果</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static FMAScanSnapModeResp ScanSnapModeCtrl(FMAScanSnapMode toStat, int RetryCount, int Interval)
        {
            // Repeats ScanSnapModeCtrlEx only while the answer is Initializing or Scanning,
            // sleeping Interval ms after each such answer (1000 when Interval is zero or
            // negative). It stops when the sleep reports Signaled or when the retry budget runs
            // out, and returns the last answer.
            FMAScanSnapModeResp res = FMAScanSnapModeResp.NotActive;
            int retry = RetryCount;
            int interv = Interval > 0? Interval: 1000;
            FMASleepAndWait sw = new FMASleepAndWait();

            try
            {
                while (true)
                {
                    res = ScanSnapModeCtrlEx(toStat);
                    switch(res)
                    {
                        case FMAScanSnapModeResp.Initializing:
                        case FMAScanSnapModeResp.Scanning:
                            break;

                        default:
                            // 初期化中・スキャン中以外はリトライしない
                            return res;
                    }

                    // A Signaled result from SleepAndWait ends the wait early and stops retrying
                    // at once, keeping the last busy answer.
                    if (FMASleepAndWait.ExitReason.Signaled == sw.SleepAndWait(interv))
                    {
                        break;
                    }

                    // Post-decrement means the test sees the old count. RetryCount 3 therefore
                    // allows up to 4 calls, and RetryCount 0 still gives one call followed by one
                    // sleep.
                    if (retry-- <= 0)
                    {
                        break;
                    }
                }
            }
            finally
            {
                // Disposed in finally so the wait object is released on every exit, including the
                // early return inside the switch.
                sw.Dispose();
            }

            return res;
        }

		/// <summary>
		/// 指定ディレクトリに、ファイルを作成できるか確認する処理
		/// </summary>
		/// <param name="directoryPath">確認するディレクトリのパス</param>
		/// <exception cref="jp.co.teldanex.fiscannerManager.Agent.FMAException">アクセス不正</exception>		// 		v.3.3.0 PG開発標準(コメント)統一

        public static void CheckFolderAttribute(String directoryPath)
        {
            // Tests write access by creating and then deleting a file named from the current local
            // time as 14 digits: year, month, day, hour, minute and second. Any failure to create
            // the file is logged and thrown as FMAException(UnauthorizedAccessError) with the
            // directory as detail, whatever the actual cause. The finally block removes the probe
            // file whether or not creation succeeded; an error from that delete escapes as its own
            // exception.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            System.DateTime  dateTime = System.DateTime.Now;

            string checkFilePath = directoryPath +
                                   "\\" + String.Format("{0:d4}{1:d2}{2:d2}{3:d2}{4:d2}{5:d2}",
                                                           dateTime.Year,
                                                           dateTime.Month,
                                                           dateTime.Day,
                                                           dateTime.Hour,
                                                           dateTime.Minute,
                                                           dateTime.Second);

			// v.3.3.0 PG開発標準(トレース)統一（Tr.LogMsg削除）
            try
            {
                // ファイルを新規作成して、閉じておく
                FileStream fs = File.Create(checkFilePath);
                fs.Close();
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, String.Format("directoryPath Access Error. directoryPath={0}.\\nException={1}", directoryPath, ex.ToString()));

				// 		v.3.3.0 PG開発標準(コメント)統一
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.UnauthorizedAccessError, directoryPath);
            }
            finally
            {
                // checkFilePathが残っていたら、削除しておく
                if (File.Exists(checkFilePath))
                {
                    File.Delete(checkFilePath);
                }

                // for finally
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
         }

        /// <summary>
        /// 指定されたディレクトリを削除する
        /// </summary>
        /// <param name="targetDir">削除するディレクトリのフルパス</param>
        public static void EraseDir(string targetDir)
        {
            // 詳細トレースログ
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "EraseDir(S): Dir=" + targetDir);

            // Missing directories are ignored. Before the recursive delete, the attributes of
            // every file and subdirectory are reset to Normal, because DirectoryInfo.Delete(true)
            // fails on read-only files. Any other delete failure propagates.
            if (!Directory.Exists(targetDir))
            {
                return;
            }

            DirectoryInfo deleteDir = new DirectoryInfo(targetDir);

            // ディレクトリ属性を初期化
            resetAttbDirectory(deleteDir);

            // 詳細トレースログ
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Delete Directory: " + targetDir);

            deleteDir.Delete(true);

            // 詳細トレースログ
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "EraseDir(E)");

            return;
        }

        /// <summary>
        /// ディレクトリ属性をリセットする
        /// </summary>
        /// <param name="baseDirInfo">ディレクトリ情報</param>
        private static void resetAttbDirectory(System.IO.DirectoryInfo baseDirInfo)
        {
            // ディレクトリの属性初期化
            baseDirInfo.Attributes = System.IO.FileAttributes.Normal;

            // ファイルの属性初期化
            System.IO.FileInfo[] fileInfos = baseDirInfo.GetFiles();
            // Handles only the files directly in this directory. Deeper files are covered by the
            // recursive call for each subdirectory below, so the whole tree is reset depth-first.
            foreach (System.IO.FileInfo fileInfoTemp in fileInfos)
            {
                fileInfoTemp.Attributes = System.IO.FileAttributes.Normal;
            }

            // ディレクトリ内ループ
            DirectoryInfo[] dirInfoTemps = baseDirInfo.GetDirectories();
            foreach (System.IO.DirectoryInfo dirInfoTemp in dirInfoTemps)
            {
                // ディレクトリの属性初期化（再帰処理）
                resetAttbDirectory(dirInfoTemp);
            }
        }
        
        /// <summary>
        /// カルチャのIDを元にIDを変換する処理
        /// </summary>
        /// <param name="iMode">カルチャIDの変換</param>
        /// <param name="SrcID">変換するカルチャID</param>
        /// <returns>変換したカルチャ</returns>
        public static int ConvertCultureID(FMAConvCulMode iMode, Int32 SrcID)
        {
            //カルチャIDテーブル
            int[,] CulIDTbl = {
                {0x0004, 0x0804}, //カルチャID簡体中=・繁体中=・=國
                {0x7C04, 0x0404}, //繁体中「台湾」
                {0x0011, 0x0411}, //日本
                {0x0012, 0x0412}, //韓国
                {0x0019, 0x0419}, //ロシア語
                {0x000C, 0x040C}, //フランス
                {0x0007, 0x0407}, //ドイツ
                {0x0010, 0x0410}, //イタリア
                {0x0016, 0x0416}, //ブラジル・ブラジルポルトガル
                {0x000a, 0x0c0a}, //スペイン
                {0x0009, 0x0409}, //英語
                {0x001f, 0x041f}, //トルコ
                {0x0001, 0x0401}, //アラブ語
                {0x0000, 0}       // 0をセットすると英語になる
                };

            // Looks SrcID up in one column of the table and returns the other column of the same
            // row, falling back to English. In ERGCulToNeutral mode it searches specific IDs and
            // returns neutral ones: 0x0411 gives 0x0011, and an unknown 0x0413 gives 0x0009. In
            // the other mode it goes from neutral to specific: 0x0011 gives 0x0411, and unknown
            // IDs give 0x0409.
            int iColmun = 0;
            int iColmun2 = 0;
            int iOrg = 0;
            int RetID = 0;

            // 配列のロウ数を取得しておく
            int iLowMax = CulIDTbl.GetLength(0);

            // モードに合わせて、コラムを切り替えておき、
            // 比較フォールバックIDは英語とする
            if (iMode == FMAConvCulMode.ERGCulToNeutral)
            {
                iColmun = 1;
                iColmun2 = 0;
                iOrg = 0x0009;
            }
            else // 初期値と同じだけど、...
            {
                iColmun = 0;
                iColmun2 = 1;
                iOrg = 0x0409;
            }

            // The first matching row wins. Because of the final {0, 0} row, SrcID 0 maps to 0 in
            // either mode instead of falling back.
            for (int iCntLow = 0; iCntLow < iLowMax; iCntLow++)
            {
                if (SrcID == CulIDTbl[iCntLow, iColmun])
                {
                    // 検索IDとマッチした場合は、
                    // 元IDを変換IDで上書きする
                    // and　ループを抜ける
                    iOrg = CulIDTbl[iCntLow, iColmun2];
                    break;
                }
            }

            RetID = iOrg;

            return RetID;
        }

        /// <summary>
        /// プロセスに継承される環境変数windir\stiprocs.exeから参照するための
        /// スキャナー名を環境変数に設定する。
        /// </summary>
        /// <param name="name">スキャナー名</param>
        public static void SetScannerNameToEnv(string name)
        {
            // Writes name to the machine-scope variable only when the variable is unset or differs
            // ignoring case. A machine-level write updates the stored system environment and
            // broadcasts a settings change, so an equal value is left alone.
            Boolean oflag = false;
            try
            {
                // 現在設定されているスキャナー名を環境変数から取得
                String setname = Environment.GetEnvironmentVariable(SCANNERNAME_ENTRY_ENV, EnvironmentVariableTarget.Machine);
                if (String.IsNullOrEmpty(setname))
                {
                    // not exists entry
                    oflag = true;
                }
                else if (String.Compare(setname, name, true) != 0)
                {
                    // now differ
                    oflag = true;
                }

                // 一緒だったら、なにもせず戻る・違う場合は上書きしておく
                if (oflag)
                {
                    System.Environment.SetEnvironmentVariable(SCANNERNAME_ENTRY_ENV, name, EnvironmentVariableTarget.Machine);
                }
            }
            catch (Exception ex)
            {
                // Failures, such as lacking the rights to write machine variables, are traced at
                // Detail level and swallowed, so callers cannot tell whether the write happened.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SetScannerNameToEnv failed:" + name + ":" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// 指定されたミューテックス名が存在するかどうか
        /// </summary>
        /// <param name="strMutexName">ミューテックス名</param>
        /// <returns>
        ///   true:存在する
        ///   false:存在しない
        /// </returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static Boolean MutexExist(string strMutexName)
        {
            // Presence test through Win32.OpenMutex with full access. A non-zero handle is closed
            // at once and reported as true; a zero handle covers both a missing name and a refused
            // open, so both read as false.
            IntPtr hMutex = System.IntPtr.Zero;
            Boolean bRtn = false;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");

            try
            {
                hMutex = Win32.OpenMutex(Win32.MUTEX_ALL_ACCESS, false, strMutexName);
                if (hMutex != System.IntPtr.Zero)
                {
                    Win32.CloseHandle(hMutex);
                    bRtn = true;
                }
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "OpenMutex Error...return false");
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End....." + bRtn.ToString());
            return bRtn;
        }

        /// <summary>
        /// 指定されたイベント名が存在するかどうか
        /// </summary>
        /// <param name="strEventName">イベント名</param>
        /// <returns>
        ///   true:存在する
        ///   false:存在しない
        /// </returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static Boolean EventExist(string strEventName)
        {
            // Same pattern as MutexExist, for a named event: a zero handle, whether from absence
            // or refusal, gives false.
            IntPtr hEvent = System.IntPtr.Zero;
            Boolean bRtn = false;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");

            try
            {
                hEvent = Win32.OpenEvent(Win32.EVENT_ALL_ACCESS, false, strEventName);
                if (hEvent != System.IntPtr.Zero)
                {
                    Win32.CloseHandle(hEvent);
                    bRtn = true;
                }
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "OpenEvent Error...return false");
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End....." + bRtn.ToString());
            return bRtn;
        }

        /// <summary>
        /// サーバー指定：IPアドレスもしくはFQDN同士を比較して、異なる時　True、同じだったらFalseを返す
		/// Administratorが指定するため
        /// </summary>
        /// <param name="Svr1">一つめの比較項目</param>
        /// <param name="Svr2">二つめの比較項目</param>
        /// <returns>True:異なる False:同じ</returns>
        public static bool DiffTargetSvr(string Svr1, string Svr2)
        {
            // 両方使わない
            if (String.IsNullOrEmpty(Svr1) && String.IsNullOrEmpty(Svr2))
            {
                return false;
            }
            // どちらか一方だけ入っていたら「違う」
            if (String.IsNullOrEmpty(Svr1) || String.IsNullOrEmpty(Svr2))
            {
                return true;
            }

            // 指定していて、FQDNもしくはアドレス表記の結果が同じ
            if (String.Compare(Svr1, Svr2, true) == 0)
            {
                // A case-insensitive text match settles the comparison without DNS, so Server01
                // and server01 count as the same.
                return false;
            }

            // IPAddress型の配列で返ってくる。０は一つ目のアドレスになる
            try
            {
                // Both names are resolved and only the first address of each is compared. A host
                // name and its own IP literal therefore compare equal, while names whose first
                // returned addresses differ count as different. An empty result array throws
                // IndexOutOfRangeException, which the catch below treats as different.
                IPAddress[] obj1 = Dns.GetHostAddresses(Svr1);
                IPAddress[] obj2 = Dns.GetHostAddresses(Svr2);

                // 戻りが異なる、もしくは0の場合は、違うとみなす
                if (obj1[0].Equals(obj2[0]))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetHostAddresses err:" + ex.Message.ToString());

                // 名前解決できない場合は、一旦再設定させる
                return true;
            }

            return true;
        }

        /// <summary>
        /// ログオン時の処理内容を取得します
        /// </summary>
        /// <returns>ShutdownType</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static int GetShutdownType()
        {
            // Returns SHUTDOWN only when the HKLM value is exactly the integer 1. A missing key
            // makes regkey null, and a missing or non-integer value fails the cast; both throw
            // inside the try and are reported as LOGOFF, as is any other value such as 0 or 2.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetShutdownType().Start.");

            try
            {
                //「HKEY_LOCAL_MACHINE」にあるエージェントのサブキーを開いて、
                //読み取り専用で取得
                using (Microsoft.Win32.RegistryKey regkey =
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_SHUTDOWNTYPE))
                {
                    //「ShutdownType」という名前の値を取得する
                    int intValue = (int)regkey.GetValue(REG_SHUTDOWNTYPE_VALUE); // ★トレースログ強化
    				FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetShutdownType().Shutdown Result = " + intValue.ToString());

                    if (intValue == 1)
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetShutdownType().Shutdown.");

                        return (int)ShutdownType.SHUTDOWN;           // シャットダウンする
                    }
                    else
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "GetShutdownType().Log Off.");
                    }
                }

                return (int)ShutdownType.LOGOFF;                 // ログオフ
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "GetShutdownType().Error ex = " + ex.ToString());

                // エラーの場合は 「ログオフ」として処理する　→　必ずどちらかは設定された筈だから。
                return (int)ShutdownType.LOGOFF;
            }
        }

        /// <summary>
        /// ログオン時の処理内容を設定します
        /// </summary>
        /// <param name="shutdownType">ShutdownType</param>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void SetShutdownType(int shutdownType)
        {
            // CreateSubKey opens the key for writing, creating it if needed. The int is stored as
            // a DWORD, which the (int) cast in GetShutdownType reads back. Errors such as missing
            // rights are only traced.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SetShutdownType().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SetShutdownType().Set Value = " + shutdownType.ToString());

            try
            {
                //「HKEY_LOCAL_MACHINE」にあるエージェントのサブキーを開く
                //サブキーが存在しないときは、新しいサブキーを作成する
                using (Microsoft.Win32.RegistryKey regkey =
                    Microsoft.Win32.Registry.LocalMachine.CreateSubKey(REG_SHUTDOWNTYPE))
                {
                    //「ShutdownType」という名前の値を書き込む
                    //名前が重複している場合は、以前の値は上書きされる
                    regkey.SetValue(REG_SHUTDOWNTYPE_VALUE, shutdownType);
                }

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SetShutdownType().End.");
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "SetShutdownType().Error ex = " + ex.ToString());
            }
        }

        /// <summary>
        /// ログオン時の処理内容を確認します　Shutdownを実行済みかを確認する
        /// </summary>
        /// <returns>成否</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool AlreadyShutdownOperation()
        {
            // True only when GetShutdownType reports SHUTDOWN. That method already turns every
            // failure into LOGOFF, so this catch is a second layer that also answers false.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "AlreadyShutdownOperation().Start.");

            try
            {
                // 処理内容を取得
                int type = GetShutdownType();

                if (type == (int)ShutdownType.SHUTDOWN)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "AlreadyShutdownOperation(). Shutdown.");

                    return true;
                }
                else
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "AlreadyShutdownOperation(). Not Shutdown.(Logoff or Normal).");
                }

                return false;
            }
            catch(Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "AlreadyShutdownOperation(). Error. ex = " + ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// CanSessionChangeがサポートされているかを確認します
        /// </summary>
        /// <returns>真偽値　ture：サポートされてる　false：サポートされていない</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool IsSupportedCanSessionChange()
        {
            // Only NT version 5.0 answers false; every other version, including non-NT platforms,
            // answers true.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSupportedCanSessionChange().Start.");

            try
            {
                OperatingSystem os = System.Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT &&
                os.Version.Major == 5 &&
                os.Version.Minor == 0)
                {
                    // OSが Windows 2000 の場合、False
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSupportedCanSessionChange().Is Windows 2000.");
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSupportedCanSessionChange().End.");

                    return false;
                }

                // 上記ではじかれなければ、通常新Wndowsの筈だから、サーポートしている
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSupportedCanSessionChange().Supported.");
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSupportedCanSessionChange().End.");

                return true;
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "IsSupportedCanSessionChange(). Error. ex = " + ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// FMAUpdater.exe -uの排他確認 存在するとき　True 存在しない false
        /// </summary>
        /// <returns>成否</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool CheckExistsFMAUpdateU()
        {
            // The End trace is written before MutexExist runs. MutexExist catches its own errors,
            // so the result is its plain true or false presence answer.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckExistsFMAUpdateU().Start.");

            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckExistsFMAUpdateU().End.");

                return MutexExist(MUTEX_FMAUPDATEU);
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CheckExistsFMAUpdateU(). Error. ex = " + ex.ToString());
                
                return false;
            }
        }

        /// <summary>
        /// FMAReboater.exe -uの排他確認 存在するとき　True 存在しない false
        /// </summary>
        /// <returns>成否</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool CheckExistsFMARebooter(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Presence test for the rebooter's mutex through MutexExist, traced through the
            // supplied AMTrace, which must not be null.
            string methodName = "FMACommonLib.CheckExistsFMARebooter";
            trace.Info(methodName, "Start.");

            try
            {
                bool res = MutexExist(MUTEX_FMAREBOOTER);
                trace.Info(methodName, string.Format("End : result = {0}", res));

                return res;
            }
            catch (Exception ex)
            {
                trace.Error(methodName, string.Format("End : Exception. result = {0}", false));
                trace.Exception(methodName, ex);

                return false;
            }
        }

        /// <summary>
        /// ファイルの差分確認を行う　現在使用しているファイルと読み込んだファイルの差分確認
        /// </summary>
        /// <param name="currentDllPath">現在使用されている、旧FMAdminAgent_2.dllのフルパス</param>
        /// <param name="newerDllPath">読み込んだ、FMAdminAgent_2.dllのフルパス</param>
        /// <returns>真偽値 差分あり true 差分なし false</returns>
        public static bool CheckDiffFile(string currentDllPath, string newerDllPath)
        {
            // Compares the MD5 hashes returned by AMUtil.HashByMD5 as strings; different strings
            // mean the files differ. Any exception, such as a missing file, is logged and reported
            // as no difference, so a false result does not prove that the files are identical.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckDiffFile(S)");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckDiffFile() CurrentDLLPath = " + currentDllPath + " NewerDLLpath = " + newerDllPath);

            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Create Hash.");

                string currentHash = jp.co.teldanex.AriesManager.AriesUtil.AMUtil.HashByMD5(currentDllPath);
                string newerHash = jp.co.teldanex.AriesManager.AriesUtil.AMUtil.HashByMD5(newerDllPath);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Hash CurrentHash = " + currentHash + " NewerHash = " + newerHash);

                if(currentHash != newerHash)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckDiffFile(E) Diff True.");
                    return true;
                }
                
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CheckDiffFile(E) Not Diff.");
                return false;
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CheckDiffFile() Exception : " + ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// v2.3 ファイルをコピーする
        /// 目的は、読み込んだAgentのコピー　ファイルパスの制限を緩和する為にコピーを作成しておこうかと。
        /// 最終的には削除するつもりでいる。
        /// </summary>
        /// <param name="sourcePath">コピー元</param>
        /// <param name="destPath">コピー先</param>
        /// <param name="copyMaxCount">繰り返しできる最大数</param>
        /// <returns>真偽値　true コピーOK false コピーできない</returns>
        public static bool CopyFile(string sourcePath, string destPath, int copyMaxCount)
        {
            // Copies with overwrite, deleting the destination through DeleteFile before each
            // attempt, and counts a copy as successful only when the destination exists. Attempts
            // are one second apart and continue until success or until retryCount reaches
            // copyMaxCount. copyMaxCount 2 gives up to 3 attempts and 2 sleeps; 0 gives a single
            // attempt.
            int retryCount = 0;
            bool result;
            while (true)
            {
                // コピー先のファイルを削除しておく
                DeleteFile(destPath);

                // コピー元をコピー先へ
                try
                {
                    System.IO.File.Copy(sourcePath, destPath, true);

                    // ファイルのコピーができていたら抜ける
                    if (System.IO.File.Exists(destPath))
                    {
                        result = true;
                        break;
                    }
                }
                catch (Exception)
                {
                    // コピー失敗時はリトライする
                }

                // 回数制限で抜ける
                if (retryCount >= copyMaxCount)
                {
                    return false;
                }

                //１ｓ待機
                System.Threading.Thread.Sleep(1000);

                retryCount++;
            };

            return result;
        }

        /// <summary>
        /// Exeファイルを削除する　失敗しても気にしない
        /// 成功した場合は、ここで戻る
        /// </summary>
        /// <param name="deleteFilePath">削除するファイルのパス</param>
        public static void DeleteFile(string deleteFilePath)
        {
            // ファイルが無ければ何もしない・読み取り専用を解除しておく
            try
            {
                // Never throws. A missing file returns at once, and an error while checking the
                // file or clearing read-only returns silently. Deletion gets up to 4 attempts with
                // 1-second sleeps between them, for retryCount 0 through 3.
                if (!System.IO.File.Exists(deleteFilePath))
                {
                    return;
                }

                // Read-only is cleared first because File.Delete refuses read-only files.
                FileAttributeSetNormal(deleteFilePath);
            }
            catch (Exception)
            {
                // もう駄目
                return;
            }

            int retryCount = 0;
            while (true)
            {
                try
                {
                    System.IO.File.Delete(deleteFilePath);

                    // 削除できたら戻る
                    return;
                }
                catch
                {
                    // 削除失敗時はリトライする
                }

                // last
                if (retryCount >= 3)
                {
                    return;
                }

                //1s待機
                System.Threading.Thread.Sleep(1000);

                retryCount++;
            }
        }

        /// <summary>
        /// ファイルの読み取り専用を解除する
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        public static void FileAttributeSetNormal(String filePath)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FileAttributeSetNormal(S)");

            // GetAttributes sits outside the try, so a missing file throws to the caller; only the
            // later change is guarded. Only the ReadOnly bit is removed, so ReadOnly|Archive
            // becomes Archive, and SetAttributes is skipped when the bit is already clear.
            FileAttributes fileAttribute = System.IO.File.GetAttributes(filePath);

            // 読み取り専用の設定を落とす
            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FileAttributeSetNormal() Read Only ? Attribute : " + fileAttribute.ToString());

                if((fileAttribute & FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FileAttributeSetNormal() Is ReadOnly. SetNormal.");

                    // ビットで持ってるから、ビットで書き換える　
                    fileAttribute = fileAttribute & ~System.IO.FileAttributes.ReadOnly;

                    System.IO.File.SetAttributes(filePath, fileAttribute);
                }
            }
            catch(Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FileAttributeSetNormal(E) Error. " + ex.ToString());
            }
        }

        /// <summary>
        /// FMAgentバージョンの比較を行う　
        /// 「．」単位で分解して比較する　要素が無い場合や数値に変換できない場合は0とみなす
        /// </summary>
        /// <param name="strOld">比較元のバージョン文字列</param>
        /// <param name="strNew">比較対象のバージョン文字列</param>
        /// <returns>1：strNewが大きい　0：同じ　-1：strOldが大きい</returns>
        public static int CompareVerString(string strOld, string strNew)
        {
            // Compares the dot-separated parts numerically from left to right and returns at the
            // first difference. 3.3.10 against 3.3.9 returns -1 because 10 > 9, where a text
            // comparison would order them the other way. A part missing from the shorter string,
            // or one that is not a number, counts as 0, so 1.2 equals 1.2.0 and 1.2.x equals
            // 1.2.0. Null arguments throw at Split.
            string Val1 = strOld;
            string Val2 = strNew;

            // Val1の分解
            string[] Val1st = Val1.Split('.');

            // Val2の分解
            string[] Val2st = Val2.Split('.');

            // 最大配列数まで回してみる
            int intMax = Val1st.Length < Val2st.Length ? Val2st.Length : Val1st.Length;

            // 数値変換した配列を格納するスクラッチ
            int intVal1 = 0;
            int intVal2 = 0;

            for (int i = 0; i < intMax; i++)
            {
                // 数値変換　変換エラーの場合は０
                try
                {
                    // Indexing past the end of the shorter array throws IndexOutOfRangeException,
                    // which this catch turns into 0 just like a parse error.
                    intVal1 = Int32.Parse(Val1st[i]);
                }
                catch
                {
                    intVal1 = 0;
                }

                try
                {
                    intVal2 = Int32.Parse(Val2st[i]);
                }
                catch
                {
                    intVal2 = 0;
                }

                // 比較
                if (intVal1 < intVal2)
                {
                    // Val2が大きいので、1が返る
                    return 1;
                }
                else if (intVal1 > intVal2)
                {
                    // Val1が大きいので、-1が返る
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// 設定画面の起動確認をする
        /// </summary>
        /// <returns>true:起動中 false:未起動</returns>
        public static bool ExistingSettingMutex()
        {
            // Only the not-found exception means the window is closed. Other failures of
            // OpenExisting, such as denied access, propagate to callers, including SettingCheck
            // and SettingQuit.
            try
            {
                Mutex m = Mutex.OpenExisting(SettingMutexName);
                m.Close();

                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        /// <summary>
        /// 設定画面の起動確認をする
        /// </summary>
        /// <returns>1:起動中 0:未起動</returns>
        public static int SettingCheck()
        {
            // Integer form of ExistingSettingMutex for callers that expect 1 or 0.
            if (ExistingSettingMutex())
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 設定ユーティリティを閉じる
        /// </summary>
        public static void SettingQuit()
        {
            // Mutexが開いているか確認。
            if (!ExistingSettingMutex())
            {
                return;
            }

            // Opened only after the mutex check. If the window has no event, OpenExisting throws
            // WaitHandleCannotBeOpenedException to the caller.
            EventWaitHandle evntExit = EventWaitHandle.OpenExisting(SettingEventName);

            // Signals up to 60 times at 100 ms intervals, about 6 seconds in total. Once the mutex
            // disappears it sleeps another 100 ms and returns; if the mutex never disappears, a
            // plain Exception is thrown.
            for (int i = 60; i > 0; i--)
            {
                evntExit.Set();

                // 0.1s待って、Mutexが閉じられていたら終了。
                if (!ExistingSettingMutex())
                {
                    System.Threading.Thread.Sleep(100);
                    return;
                }

                System.Threading.Thread.Sleep(100);
            }

            // タイムアウト発生
            throw new Exception();
        }

        /// <summary>
        /// FMAMainS.exeの起動確認をする
        /// </summary>
        /// <returns>true:起動中 false:未起動</returns>
        public static bool ExistingFMAMainSMutex()
        {
            // Same test as ExistingSettingMutex, applied to the tray mutex; FMAMainSMutexName
            // equals MUTEX_FMAMAIN.
            try
            {
                Mutex m = Mutex.OpenExisting(FMAMainSMutexName);
                m.Close();

                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        /// <summary>
        /// リトライ間隔を計算
        /// </summary>
        /// <param name="retryIntervalRange">リトライ間隔のランダムレンジ(ms)</param>
        /// <param name="retryInterval">リトライ間隔(ms)</param>
        /// <param name="rnd">乱数</param>
        /// <returns>リトライ間隔(ms)</returns>
        public static int GetRetryInterval(int retryIntervalRange, int retryInterval, Random rnd)
        {
            // Adds a random whole-second delay below retryIntervalRange. With range 5000 and
            // interval 3000, rnd.Next(0, 5) gives 0 to 4, so the result is 3000 to 7000 in 1000 ms
            // steps. A range under 1000 divides down to 0, and Random.Next(0, 0) returns 0, so the
            // interval comes back unchanged. A zero or negative range skips the random part.
            int interval = 0;

            // リトライランダム設定
            if (retryIntervalRange > 0)
            {
                interval = retryInterval + (rnd.Next(0, retryIntervalRange / 1000)) * 1000;
            }
            else
            {
                interval = retryInterval;
            }

            return interval;
        }

        /// <summary>
        /// コンピュータ名を取得する。
        /// </summary>
        /// <returns>取得したコンピュータ名</returns>
        public static string GetComputerName()
        {
            // Asks Windows for the physical DNS host name, not the NetBIOS name, using a
            // 256-character buffer. A failed call or any exception returns an empty string, never
            // null.
            string returnValue = string.Empty;

            try
            {
                // 名前取得
                StringBuilder computerName = new StringBuilder(256);
                uint bufferSize = 256;
                bool result = Win32.GetComputerNameEx(Win32.COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, computerName, ref bufferSize);

                // Win32APIが失敗したら、空文字
                if (!result)
                {
                    return returnValue;
                }

                // 戻り値の準備
                returnValue = computerName.ToString();
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.Message);
                returnValue = string.Empty;
            }

            return returnValue;
        }

        /// <summary>
        /// 旧シリアル番号形式のスキャナかどうかを判定
        /// </summary>
        /// <param name="serialNo">スキャナシリアル番号</param>
        /// <returns>true:旧シリアル番号形式のスキャナ、false:新シリアル番号形式のスキャナ</returns>
        public static bool IsOldScannerSerialNoFormat(string serialNo)
        {
            // Decides the format by trimmed length alone: up to OLD_SERIALNO_FORMAT_LENGTH (2 + 6
            // = 8) characters is old and anything longer is new, so an empty or blank string
            // counts as old. The content is not checked, and a null serialNo throws at Trim.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Current SerialNo = " + serialNo);

            // トリムした長さが、旧シリアル番号形式の長さより長いなら、新シリアル番号形式。
            string trimSerial = serialNo.Trim();
            if (trimSerial.Length > OLD_SERIALNO_FORMAT_LENGTH)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "This Serial No Format is Newer.");
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

                return false;
            }

            // それ以外は、旧シリアル番号形式
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "This Serial No Format is old.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return true;
        }

        /// <summary>
        ///スキャナSerialNoの準備をする。　※SNは引数で渡される。RSは常駐アプリに確認
        /// </summary>
        /// <param name="serialNo">スキャナシリアル番号</param>
        /// <param name="destinationCode">スキャナ仕向コード</param>
        /// <returns>準備後のスキャナシリアル番号</returns>
        public static string CreateScannerSerialNo(string serialNo, string destinationCode)
        {
            // An old-format serial loses its zero padding and gets the destination code in
            // parentheses: 00012345 with code X1 gives 12345(X1), or just 12345 when the code is
            // null or empty. Non-numeric old serials such as AB123456 keep their text. A
            // new-format serial is returned as given, untrimmed, and the code is dropped.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Serial No = " + serialNo + "Destination Code = " + destinationCode);

            string resultValue = string.Empty;

            // シリアル番号はm_strScannertbSerialNoへ
            if (IsOldScannerSerialNoFormat(serialNo))
            {
                serialNo = TrimZeroOldSerialNo(serialNo);

                // 仕向けコードが取得できなかったら、シリアル番号のみで出力。
                if (string.IsNullOrEmpty(destinationCode))
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Serial No = " + serialNo);

                    resultValue = serialNo;
                }
                else
                {
                    resultValue = serialNo + "(" + destinationCode.ToString() + ")";
                }
            }
            else
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "This SerialNo is Newer.");
                resultValue = serialNo;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ResultValue = " + resultValue);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return resultValue;
        }

        /// <summary>
        /// 新形式のシリアル番号を旧形式に変換する
        /// </summary>
        /// <param name="newerSerialNo">新形式の開発基番</param>
        /// <returns>旧形式の開発基番</returns>
        public static string ToOlderSerialNoFormat(string newerSerialNo)
        {
            // Converts a new-format serial to the 8-character old form using only its last six
            // characters. A leading header letter in those six is replaced by ten times the
            // letter's position in CHK_SERIAL_HEADER, and a purely numeric result is then
            // zero-padded to 8 digits. A tail of 123456 gives 00123456, B12345 gives 2012345 and
            // then 02012345, and Y12345 gives 20012345. Old-format input is only trimmed and
            // returned.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");
            string returnValue = newerSerialNo.Trim();

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Source SerialNo = " + returnValue);

            // 旧形式のシリアル番号なら、何もせずに返す
            if (IsOldScannerSerialNoFormat(returnValue))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Old SerialNo Format. Not Convert.");
                return returnValue;
            }

            // 下位６桁を取得しておく。
            int Num = returnValue.Length - OLD_SERIALNO_FORMAT_VALUELENGTH;
            string subValue = returnValue.Substring(Num);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, subValue.Length.ToString()+ "Length Value = " + subValue);

            // A letter outside the header list, such as I, is kept as it is. The result is then
            // not numeric, and ToZeroPaddingOldSerialNo returns it unchanged.
            if (char.IsLetter(subValue.ToUpper(), 0))
            {
                subValue = ConvertToOldSerial(subValue);
            }

            // 数値ならゼロパディングして、8けたの文字列にして返す
            subValue = ToZeroPaddingOldSerialNo(subValue);

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Value = " + subValue);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return subValue;
        }

        /// <summary>
        /// 新形式のシリアル番号を旧形式仕様値に変換する
        /// </summary>
        /// <param name="currentSerialValue">新SerialNo</param>
        /// <returns>旧形式仕様値</returns>
        private static string ConvertToOldSerial(string currentSerialValue)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");


            // num counts the non-empty headers while walking CHK_SERIAL_HEADER, so at a match it
            // equals the 1-based position: A is 1, B is 2 and Y is 20. The matched letter is
            // replaced by NEW_SERIALNO_FORMAT_LENGTH * num in decimal, from 10 up to 200, and only
            // the first match is applied. Without a match the value is returned unchanged.
            int num = 0;
            // 渡された、SerialNo冒頭にHEADER値があれば、一定規則に則って返還する
            // HEADERの数だけまわして
            foreach(string newSerialValue in CHK_SERIAL_HEADER)
            {
                if(!String.IsNullOrEmpty(newSerialValue))
                {
                    num++;

                    // HEADERで判定
                    if(currentSerialValue.StartsWith(newSerialValue))
                    {
                        // currentSerialvauleからoldSerialValueを抜いた物だけ残る
                        currentSerialValue = currentSerialValue.Remove(0, newSerialValue.Length);

                        // 一定塊で置換
                        currentSerialValue = System.String.Format("{0}{1}", NEW_SERIALNO_FORMAT_LENGTH * num, currentSerialValue);

                        // 次の処理は実施しないので、ここで抜ける
                        break;
                    }
                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Serial No = " + currentSerialValue);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return currentSerialValue;
        }

        /// <summary>
        /// 旧形式のシリアル番号を８桁に0埋めする
        /// </summary>
        /// <param name="currentSerialNo">ゼロパディング前の開発基番</param>
        /// <returns>ゼロパディングした開発基番</returns>
        private static string ToZeroPaddingOldSerialNo(string currentSerialNo)
        {
            // Pads only text that parses as UInt32: 12345 becomes 00012345, a value already wider
            // than 8 digits keeps its width, and non-numeric text such as AB123456 comes back
            // unchanged. Values above 4294967295 fail TryParse and are also left alone.
            UInt32 intValue = 0;

            // 文字列内に数値のみを格納している場合、ゼロパディングを実施する
            if (UInt32.TryParse(currentSerialNo, out intValue))
            {
                currentSerialNo = intValue.ToString("D8");
            }

            // それ以外は　何もしないで返す。
            return currentSerialNo;
        }

        /// <summary>
        /// 旧形式のシリアル番号のゼロパディングを除去する
        /// </summary>
        /// <param name="currentSerialNo">ゼロパディング後の開発基番</param>
        /// <returns>ゼロパディングを除去した開発基番</returns>
        private static string TrimZeroOldSerialNo(string currentSerialNo)
        {
            // Inverse of ToZeroPaddingOldSerialNo for numeric text: 00012345 becomes 12345 and
            // 00000000 becomes 0. Non-numeric text is left untouched.
            UInt32 intValue = 0;

            // 文字列内に数値のみを格納している場合、ゼロパディングを除去する
            if (UInt32.TryParse(currentSerialNo, out intValue))
            {
                currentSerialNo = intValue.ToString();
            }

            // それ以外は　何もしないで返す。
            return currentSerialNo;
        }

        /// <summary>
        /// 新形式、旧形式のシリアル番号を同形式に変換してから比較を行う
        /// </summary>
        /// <param name="currentSerialNo">現在のシリアル番号</param>
        /// <param name="preSerialNo">以前のシリアル番号</param>
        /// <returns>true:同じ false:異なる</returns>
        public static bool IsEqualsSerialNo(string currentSerialNo, string preSerialNo)
        {
            // Brings both serials to a comparable old-style form before an ordinal, case-sensitive
            // Equals. For new against old, the new one goes through ToOlderSerialNoFormat and the
            // old one is padded; two old serials are both padded; two new serials are compared as
            // given, without trimming. For example, a current serial ending in B12345 and a
            // previous serial of 2012345 both become 02012345 and compare equal.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....Start.....");

            // preValue holds currentSerialNo and postValue holds preSerialNo; the branches below
            // keep that pairing.
            string preValue = currentSerialNo;
            string postValue = preSerialNo;

            // 新・旧判定
            bool preResult = IsOldScannerSerialNoFormat(preValue);
            bool postResult = IsOldScannerSerialNoFormat(postValue);

            // 新形式なら旧形式へ....
            if ((preResult == false) && (postResult != false))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Convert: CurrentSerial New -> Old");

                preValue = ToOlderSerialNoFormat(preValue);
                postValue = ToZeroPaddingOldSerialNo(postValue);
            }
            else if ((preResult != false) && (postResult == false))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Convert: PreSerial New -> Old");

                preValue = ToZeroPaddingOldSerialNo(preValue);
                postValue = ToOlderSerialNoFormat(postValue);
            }

            // 比較するだけだから、変数化してもすぐ廃棄。
            else if ((preResult != false) && (postResult != false))
            {
                // ゼロパディングあり/なし
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Need Zero Padding.");

                preValue = ToZeroPaddingOldSerialNo(preValue);
                postValue = ToZeroPaddingOldSerialNo(postValue);
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, String.Format("Current Serial:{0} Pre Serial:{1}", preValue, postValue));
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");

            return preValue.Equals(postValue);
        }

        /// <summary>
        /// UniqueIDを取得する
        /// </summary>
        /// <returns>UniqueID</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static string GetUniqueID()
        {
            // Reads the registry first. When that value is null or empty, it falls back to
            // Central_RegistedName from the agent settings file and, if that is non-empty, writes
            // it back to the registry so later calls skip the file. Any exception, including a
            // failed write-back, becomes a Critical FMAException. If both sources are empty, the
            // empty or null value is returned without error.
            string uniqueId = "";
            try
            {
                // レジストリから取得する
                uniqueId = FMAUtil.GetHKLMRegValue(REG_APP_INSTALL_PATH, REG_UNIQUEID_ENTRY);
                if (String.IsNullOrEmpty(uniqueId))
                {
                    // レジストリから取得できない場合は
                    // FMAAgent.xmlから取得してレジストリへ書き込む。
                    FMAgentSettingXml fmaAgentXml = new FMAgentSettingXml();
                    uniqueId = fmaAgentXml.Central_RegistedName;
                    if (!String.IsNullOrEmpty(uniqueId))
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Write UniqueID from FMAgentXML to registry. UniqueID:" + uniqueId);

                        FMAUtil.SetHKLMRegValue(REG_APP_INSTALL_PATH, REG_UNIQUEID_ENTRY, uniqueId);
                    }
                }
            }
            catch
            {
                // 取得できない場合は、異常終了とする。
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Cannot get UniqueID");

				// v.3.3.0 PG開発標準(コメント)統一
                throw new FMAException(FMAExceptionType.Critical, FMAExceptionCause.Internal);
            }

            return uniqueId;
        }

        /// <summary>
        /// UniqueIDを書き込む
        /// </summary>
        /// <param name="value">書き込むUniqueIDの値</param>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void SetUniqueID(string value)
        {
            // Write failures are traced and swallowed, so callers get no signal when the value was
            // not stored; GetUniqueID then falls back to the settings file.
            try
            {
                FMAUtil.SetHKLMRegValue(REG_APP_INSTALL_PATH, REG_UNIQUEID_ENTRY, value);
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Cannot set registry [UniqueID] key");
            }
        }

        /// <summary>
        /// ファイルのシェアを許可しつつ、リトライを含めて開く
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>FileStream</returns>
        public static FileStream OpenFileToRead(String filePath)
        {
            // Opens for reading while allowing others to read but not write. IOExceptions are
            // retried up to 20 attempts in total, 300 ms apart, about 5.7 seconds at most.
            // AMUtil.ThrowIfCannotRetry is consulted first, so any exception it rethrows ends the
            // loop at once. Exceptions that are not IOException, such as denied access, are never
            // caught here.
            var retryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException ex)
                {
                    // リトライ対象の場合にリトライ。
                    AriesManager.AriesUtil.AMUtil.ThrowIfCannotRetry(ex);
                    // The pre-increment makes the 20th failure rethrow, so there are at most 19
                    // sleeps.
                    if (++retryCount >= 20)
                    {
                        throw;
                    }

                    try
                    {
                        Thread.Sleep(300);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// ファイルを排他アクセス、リトライを含めて開く
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>FileStream</returns>
        public static FileStream OpenFileToWrite(String filePath)
        {
            // FileMode.Create truncates or creates the file, and FileShare.None blocks every other
            // open while the stream is held, which is when readers using OpenFileToRead need their
            // retries. Uses the same 20-attempt, 300 ms retry rule, and logs each retry after its
            // sleep.
            var retryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                catch (IOException ex)
                {
                    // リトライ対象の場合にリトライ。
                    AriesManager.AriesUtil.AMUtil.ThrowIfCannotRetry(ex);
                    if (++retryCount >= 20)
                    {
                        throw;
                    }

                    try
                    {
                        Thread.Sleep(300);
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Retry open xml file. Retry conut:" + retryCount.ToString());
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// カルチャで指定された言語での文言を取得する。
        /// </summary>
        /// <param name="resID">文字列リソースのキー</param>
        /// <param name="culture">取得する言語</param>
        /// <returns>文字列リソースの取得した文言</returns>
        public static string GetResource(string resID, System.Globalization.CultureInfo culture)
        {
            // Looks resID up in this assembly's Properties.Resources for the given culture, with
            // the usual ResourceManager fallback to parent and neutral resources. A missing key
            // yields null, and any exception is traced and also yields null. Unlike
            // GetUpdateKindName, it leaves the shared Properties.Resources.Culture untouched.
            string resContents = null;

            try
            {
                // A new ResourceManager is created on each call; the base name must match the
                // embedded resource name in this assembly.
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager("jp.co.teldanex.fiscannerManager.Agent.Properties.Resources", Assembly.GetExecutingAssembly());
                resContents = rm.GetString(resID, culture);
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.Message);
            }

            return resContents;
        }

        /// <summary>
        /// ERGディレクトリを得る
        /// </summary>
        /// <returns>ERGディレクトリ</returns>
        public static string getERG_Dir(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Builds the recovery-guide folder under %windir% from the device settings'
            // ScannerTool_Subfolder, with every SOP replaced by ERG (case-sensitive); a subfolder
            // of TOOLS\SOP gives windir\TOOLS\ERG. A rooted subfolder makes Path.Combine ignore
            // windir, and a null windir or subfolder throws.
            string WindowsDir = System.Environment.GetEnvironmentVariable("windir");
            
            FMADeviceSettingXml devXML = new FMADeviceSettingXml(trace);

            string strRecDir = devXML.ScannerTool_Subfolder;
            
            // v.2.3 ERGのファイルを置く場所がSOPではなく、ERGに変更されました
            // SOP→ERG に変更。OSは関係ない
            strRecDir = strRecDir.Replace("SOP", "ERG");
            
            strRecDir = Path.Combine(WindowsDir, strRecDir);

            return strRecDir;
        }

        /// <summary>
        /// ERGファイルからスキャナ名に対応したモデル名を得る
        /// </summary>
        internal static StringBuilder getERGModelName(string strERG_Dir, string ScannerName)
        {
                // v.2.3 ERGファイルから、取得したスキャナ名を１文字ずつ短くしていって合うまで検索する
                StringBuilder sb = new StringBuilder(260);
                // Searches the FileMap section of FtErIni.ini for the longest prefix of
                // ScannerName that has a value; ABC-1234 is tried as ABC-1234, ABC-123, ABC-12 and
                // so on down to A. The first non-empty value, at most 260 characters including the
                // terminator, is returned in the builder. An empty name or no match returns an
                // empty builder.
                string strErrIni = Path.Combine(strERG_Dir, "FtErIni.ini");

                // 桁あわせの必要がある
                for (int i = ScannerName.Length; i > 0; i--)
                {
                    string etmp = ScannerName.Substring(0, i);
                    // GetPrivateProfileString writes the empty default when the key is missing, so
                    // sb.Length > 0 means a real match; each call replaces what the previous call
                    // wrote.
                    Win32.GetPrivateProfileString("FileMap", etmp, "", sb, 260, strErrIni);

                    if (sb.Length > 0)
                    {
                        break;
                    }
                }

                return sb;
        }

        /// <summary>
        /// ERGファイルからスキャナ名に対応したモデル名を得る
        /// </summary>
        public static string getERGModelName(string ScannerName, jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Combines getERG_Dir with the prefix search. Any exception along the way is traced
            // and turned into an empty string, so an empty result means either "not found" or
            // "failed".
            string methodName = "FMACommonLib.getERGModelName";

            try
            {
                string strERG_Dir = FMACommonLib.getERG_Dir(trace);

                // ERGファイルから、取得したスキャナ名を１文字ずつ短くしていって合うまで検索する
                StringBuilder sb = FMACommonLib.getERGModelName(strERG_Dir, ScannerName);

                return sb.ToString();
            }
            catch (Exception ex)
            {
                trace.Error(methodName, "getERGModelName catch Exception..." + ex.Message.ToString());
                trace.Error(methodName, ex);

                return "";
            }
        }

        /// <summary>
        /// SNMPサービス存在確認
        /// </summary>
        /// <param name="trace">デバッグトレースオブジェクト</param>
        /// <param name="serviceStatus">SNMPサービスステータス</param>
        /// <returns>取得結果</returns>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static bool IsExistSnmpService(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace, out ServiceControllerStatus serviceStatus)
        {
            // Constructing ServiceController does not check that the service exists; reading
            // Status does, and throws InvalidOperationException when no SNMP service is installed.
            // Existence is therefore decided by the Status read, and serviceStatus stays Stopped
            // when that read fails.
            string methodName = "FMACommonLib.IsExistSnmpService";
            trace.Info(methodName, "Start");

            bool existService = false;
            serviceStatus = ServiceControllerStatus.Stopped;

            try
            {
                ServiceController sc = new ServiceController(SNMP_SERVICE_NAME);
                serviceStatus = sc.Status;
                existService = true;
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Warning(methodName, "SNMP Service is Nothing.");
                existService = false;
            }

            trace.Info(methodName, string.Format("End. existService={0}, serviceStatus={1}", existService.ToString(), (int)serviceStatus));
            return existService;
        }

        /// <summary>
        /// SNMPサービス操作
        /// </summary>
        /// <param name="validSnmpAgent">SNMP動作指定</param>
        /// <param name="trace">デバッグトレースオブジェクト</param>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void OperateSNMPService(bool validSnmpAgent, jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Acts on the SNMP service according to its current state. A stopped or stopping
            // service is started only when validSnmpAgent is true. A service in any other state is
            // stopped and started again whatever validSnmpAgent says. Each transition waits up to
            // 15 seconds, and a timeout or other failure is traced and thrown as
            // FMAException(Internal).
            string methodName = "FMACommonLib.OperateSNMPService";
            trace.Info(methodName, string.Format("Start. validSnmpAgent={0}", validSnmpAgent));

            TimeSpan waitTime = new TimeSpan(0, 0, 15);

            ServiceController sc;
            try
            {
                sc = new ServiceController(SNMP_SERVICE_NAME);
                // Reading Status here is what detects a missing service, so the return below
                // covers the not-installed case.
                trace.Info(methodName, string.Format("sc.Status={0}", (int)sc.Status));
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Warning(methodName, "SNMP Service is Nothing.");
                return;
            }

            try
            {
                if (sc.Status.Equals(ServiceControllerStatus.Stopped) ||
                    sc.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    // SNMPサービスがストップ状態の場合
                    // SNMPサービスを稼動させる場合は、スタートする
                    if (validSnmpAgent)
                    {
                        trace.Info(methodName, "Start SNMP Service.");
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, waitTime);
                        trace.Info(methodName, "Complete to start SNMP Service.");
                    }
                }
                else
                {
                    // SNMPサービスが稼動状態の場合
                    // SNMPサービスを停止する
                    trace.Info(methodName, "Stop SNMP Service.");
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, waitTime);
                    trace.Info(methodName, "Complete to stop SNMP Service.");

                    // SNMPサービスを再度スタートする
                    trace.Info(methodName, "Start SNMP Service.");
                    sc.Start();
                    sc.WaitForStatus(ServiceControllerStatus.Running, waitTime);
                    trace.Info(methodName, "Complete to start SNMP Service.");
                }
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Error(methodName, "Operate SNMP Service timeout.");
		// 		v.3.3.0 PG開発標準(コメント)統一
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }

            trace.Info(methodName, "End.");
            return;
        }

        /// <summary>
        /// SNMP拡張エージェント登録
        /// </summary>
        /// <param name="trace">デバッグトレースオブジェクト</param>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void RegistSnmpExtensionAgent(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Writes the scamib value under the version-specific ExtensionAgents key, with the
            // agent's registry key path as its data. The OS version is folded to major*100+minor,
            // so 6.1 gives 601 and uses the _OS_6 path, while 5.2 gives 502 and uses _OS_5. A
            // missing key raises FMAException with the localized SNMP-not-installed message, which
            // is rethrown untouched; every other error becomes FMAException(Internal).
            string methodName = "FMACommonLib.RegistSnmpExtensionAgent";
            trace.Info(methodName, "Start.");

            try
            {
                string regPath = null;
                int osVersion = Environment.OSVersion.Version.Major * 100 + Environment.OSVersion.Version.Minor;
                if (osVersion >= 600)
                {
                    regPath = REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_6;
                }
                else
                {
                    regPath = REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_5;
                }
                
                trace.Info(methodName, string.Format("osVersion={0:d}, regPath={1}", osVersion, regPath));
                if (FMAUtil.IsExistHKLMRegKey(regPath))
                {
                    FMAUtil.SetHKLMRegValue(regPath, REG_SNMP_EXTENSION_AGENT_REGIST_ENTRY , REG_APP_INSTALL_PATH);
                }
                else
                {
		// 		v.3.3.0 PG開発標準(コメント)統一
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ErrorOccuredByDetailMessage, Properties.Resources.ErrMsg_NotInstallSNMPService);
                }
            }
            catch (FMAException)
            {
                throw;
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Error(methodName, "Cannot regist SNMP extension agent.");
		// 		v.3.3.0 PG開発標準(コメント)統一
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }

            trace.Info(methodName, "End.");
            return;
        }

        /// <summary>
        /// SNMP拡張エージェント登録解除
        /// </summary>
        /// <param name="trace">デバッグトレースオブジェクト</param>
		// 		v.3.3.0 PG開発標準(コメント)統一
        public static void UnRegistSnmpExtensionAgent(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Mirror of RegistSnmpExtensionAgent: it deletes the scamib value when the key exists
            // and does nothing when the key is missing. Unlike registration, every exception,
            // including an FMAException from FMAUtil, is wrapped as FMAException(Internal).
            string methodName = "FMACommonLib.UnRegistSnmpExtensionAgent";
            trace.Info(methodName, "Start.");

            try
            {
                string regPath = null;
                int osVersion = Environment.OSVersion.Version.Major * 100 + Environment.OSVersion.Version.Minor;
                if (osVersion >= 600)
                {
                    regPath = REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_6;
                }
                else
                {
                    regPath = REG_SNMP_EXTENSION_AGENT_REGIST_PATH_OS_5;
                }

                trace.Info(methodName, string.Format("osVersion={0:d}, regPath={1}", osVersion, regPath));
                if (FMAUtil.IsExistHKLMRegKey(regPath))
                {
                    FMAUtil.DeleteHKLMRegValue(regPath, REG_SNMP_EXTENSION_AGENT_REGIST_ENTRY);
                }
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                trace.Error(methodName, "Cannot regist SNMP extension agent.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }

            trace.Info(methodName, "End.");
            return;
        }

        /// <summary>
        /// スタンバイ抑止
        /// </summary>
        /// <param name="trace">デバッグトレースオブジェクト</param>
        /// <param name="isLocked">処理結果</param>
        public static void LockStandby(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace, ref bool isLocked)
        {
            // Keeps the system from sleeping by setting ES_SYSTEM_REQUIRED | ES_CONTINUOUS. The
            // caller's isLocked flag makes repeated calls harmless and is set only after success.
            // The execution state belongs to the calling thread, so UnlockStandby must run on the
            // same thread to clear it. Every failure, including the one thrown inside the try,
            // reaches the caller as FMAException(Internal).
            string methodName = "FMACommonLib.LockStandby";
            trace.Info(methodName, string.Format("Start. Locked={0}", isLocked));

            try
            {
                // 既にロックされている場合はOK（何もしないで戻る）
                if (isLocked)
                {
                    trace.Info(methodName, "End : Already locked.");
                    return;
                }

                // スタンバイ抑制操作
                Win32.EXECUTION_STATE preStatus = Win32.SetThreadExecutionState(
                                                        Win32.EXECUTION_STATE.ES_SYSTEM_REQUIRED |
                                                        Win32.EXECUTION_STATE.ES_CONTINUOUS);
                // SetThreadExecutionState returns the previous state, or 0 when it fails; the
                // previous state is only logged.
                if ((uint)preStatus == 0)
                {
                    trace.Error(methodName, "SetThreadExecutionState failed.");
		// 		v.3.3.0 PG開発標準(コメント)統一
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "SetThreadExecutionState failed.");
                }
                
                // ロック取得
                isLocked = true;
                trace.Info(methodName, string.Format("End.SetThreadExecutionState Success. PreStatus={0}", preStatus));
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// スタンバイ抑止解除
        /// </summary>
        /// <param name="trace">デバッグトレースオブジェクト</param>
        /// <param name="isLocked">処理結果</param>
        public static void UnlockStandby(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace, ref bool isLocked)
        {
            // Clears the requirement by setting ES_CONTINUOUS on its own. Never throws: a failed
            // call or an exception is traced and leaves isLocked true, so a later call can try
            // again.
            string methodName = "FMACommonLib.UnlockStandby";
            trace.Info(methodName, string.Format("Start. Locked={0}", isLocked));

            try
            {
                // ロックされていない場合は何もしない（スタンバイ抑制がされていない場合は、処理なし）
                if (!isLocked)
                {
                    trace.Info(methodName, "End : not locked. Unlock Ignore.");
                    return;
                }

                // スタンバイ抑制操作
                Win32.EXECUTION_STATE preStatus = Win32.SetThreadExecutionState(
                                                        Win32.EXECUTION_STATE.ES_CONTINUOUS);
                if ((uint)preStatus == 0)
                {
                    trace.Error(methodName, "SetThreadExecutionState failed.");
                    return;
                }

                // ロック解除
                isLocked = false;
                trace.Info(methodName, string.Format("End.SetThreadExecutionState Success. PreStatus={0}", preStatus));
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                return;
            }
        }

        /// <summary>
        /// NetworkScannerモデル名取得
        /// </summary>
        /// <param name="trace">トレース</param>
        /// <returns>モデル名</returns>
        public static string GetNetworkScannerModelName(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Returns the Model value when the network-scanner key exists, or an empty string when
            // the key is missing or an exception occurs. If the key exists without the value,
            // whatever FMAUtil.GetHKLMRegValue returns is passed through.
            string methodName = "FMACommonLib.GetNetworkScannerModelName";
            trace.Info(methodName, "Start.");

            try
            {
                // 「Network Scanner」キー存在確認
                // 有ってもNetworkScanner以外だったら、無い事にする
                if (!FMAUtil.IsExistHKLMRegKey(NETSCANNER_REGKEY))
                {
                    trace.Info(methodName, "This is not NetworkScannerModel.");
                    return string.Empty;
                }

                string networkScannerModel = FMAUtil.GetHKLMRegValue(
                    NETSCANNER_REGKEY, NETSCANNER_REG_MODELNAME_VALUE);

                trace.Info(methodName, string.Format(
                    "End : NetworkScannerModel = {0}", networkScannerModel));

                return networkScannerModel;
            }
            catch (Exception ex)
            {
                trace.Exception(methodName, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// O1J70626 次スケジュール日
        /// </summary>
        /// <param name="trace"></param>
        /// <param name="startdate"></param>
        /// <param name="interval"></param>
        /// <param name="startToday"></param>
        public static DateTime GetNextScheduleDate(jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace, DateTime startdate, int interval, bool startToday)
        {
            // Works on whole dates, so time of day is ignored. A start date of tomorrow or later
            // is returned as it is. For today or earlier, the result is today plus the days left
            // in the current cycle: a start 10 days ago with interval 7 gives 10 % 7 = 3, so today
            // + 4. interval must be positive because it is used as a modulus.
            DateTime tmpStartDate  = startdate.Date;
            DateTime tmpTodayDate = DateTime.Today;

            // Comparing against tomorrow's date makes a start date of today count as past.
            if (tmpStartDate < tmpTodayDate.AddDays(1).Date)
            {
                // 過去の起動・実行日時
                int gapday = (tmpTodayDate - tmpStartDate).Days;
                // Returns today only for a gap of exactly one interval; any other exact multiple,
                // including 0, moves a full interval ahead, so 14 days with interval 7 gives today
                // + 7.
                if (startToday && gapday == interval)
                {
                    return tmpTodayDate;
                }

                // 今日以降の開始日時
                return tmpTodayDate.AddDays(interval - gapday % interval);
            }
            else
            {
                // スタートディレイ時
                return tmpStartDate;
            }
        }

        /// <summary>
        /// O1J70626 OSカルチャ情報を取得する
        /// </summary>
        /// <returns></returns>
        public static System.Globalization.CultureInfo GetOsCultureInfo()
        {
            // osLangCultureID from AMUtil.GetOsLanguageCulture is parsed as a numeric LCID, and
            // int.Parse throws if it is not numeric. Only an OS language whose parent culture is
            // Japanese is returned; any other OS language gives the current UI culture.
            string osLanguageID = null;
            string osLangCultureID = null;
            // OSに設定されている言語IDを取得(文言取得用の言語CultureID)
            jp.co.teldanex.AriesManager.AriesUtil.AMUtil.GetOsLanguageCulture(ref osLanguageID, ref osLangCultureID);

            // 取得した言語IDからカルチャ情報を取得する
            System.Globalization.CultureInfo osCulture = new System.Globalization.CultureInfo(int.Parse(osLangCultureID));

            // したがっている文言が利用できればOS言語で取得。利用できないようであれば現在のカルチャ情報
            if (jp.co.teldanex.AriesManager.AriesUtil.AMUtil.GetParentCulture(osCulture) == Win32.LANG_JAPANESE)
            {
                return osCulture;
            }
            else
            {
                return System.Globalization.CultureInfo.CurrentUICulture;
            }
        }

        /// <summary>
        /// 非サポートドライバのメッセージ取得
        /// </summary>
        /// <param name="notSupportList">ドライバ情報</param>
        /// <param name="cultureInfo">メッセージ言語指定</param>
        /// <param name="trace">デバッグトレースオブジェクト</param>
        /// <returns>呼び出し元毎に規定のメッセージが合成されたもの</returns>
        public static string GetNotSupportDriverMessage(ArrayList notSupportList, System.Globalization.CultureInfo cultureInfo, jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace)
        {
            // Builds one line per known product in notSupportList: the localized kind name
            // followed by the version in parentheses, wrapped for left-to-right display. The lines
            // are joined with CRLF and placed into the EventMsg_ScannerDriverNotSupport text as
            // its {0}. A null or empty list returns null. Entries with an unknown ReleaseType are
            // skipped; if every entry is skipped, the template gets an empty string. Entries must
            // be AMUpdateModuleInfo, or the foreach cast throws.
            string methodName = "FMACommonLib.GetNotSupportDriverMessage";
            trace.Info(methodName, "Start.");

            if (notSupportList == null || notSupportList.Count == 0)
            {
                trace.Info(methodName, "NotSupportList null or not exists.");
                return null;
            }

            // 結果格納
            StringBuilder sb = new StringBuilder();

            // ループ処理テンポラリ
            FMAUpdateProductId updId;
            string updName;

            foreach (jp.co.teldanex.AriesManager.AriesUtil.AMUpdateModuleInfo modInfo in notSupportList)
            {
                // updId is reset for each entry. The left-to-right wrapping below follows
                // GetOsCultureInfo, not the cultureInfo argument, which chooses only the names and
                // the template.
                updId = FMAUpdateProductId.UNKNOWN;

                // UpdateIDに変換
                if (!FMACommonLib.GetUpdIdbyReleaseId(modInfo.ReleaseType, out updId))
                {
                    // 未知のプロダクト。継続。
                    trace.Detail(methodName, "Unknown Module.Continue.");
                    continue;
                }

                if (sb.Length != 0)
                {
                    // 先頭以外では改行
                    sb.Append("\r\n");
                }

                // 文字列取得
                updName = FMACommonLib.GetUpdateKindName(updId, cultureInfo);

                // 文字列追加
                sb.Append(String.Format("{0}{1}", updName, ConvertToLTRString(String.Format("({0})", modInfo.UpdateDspVL), GetOsCultureInfo())));
            }

            // メッセージ
            string msg = String.Format(GetResource("EventMsg_ScannerDriverNotSupport", cultureInfo) + "\r\n", sb.ToString());

            trace.Info(methodName, String.Format("End. Message={0}", msg));

            return msg;
        }

        /// <summary>
        /// 端数切りのバージョン値に左から右に書くことを宣言する文字追加
        /// </summary>
        /// <param name="value">端数切りのバージョン値文字列</param>
        /// <param name="currentCulture">現在の言語</param>
        /// <returns>メモ帳用文字列</returns>
        public static string ConvertToLTRString(string value, System.Globalization.CultureInfo currentCulture)
        {
            // O1J70020　アラビヤ語の場合は、文字列をLTRで表示する
            if (jp.co.teldanex.AriesManager.AriesUtil.AMUtil.GetParentCulture(currentCulture) == 1)
            {
                // U+202A (left-to-right embedding) and U+202C (pop directional formatting) keep a
                // version such as (4.1.2) in reading order inside right-to-left text. This applies
                // when the parent culture ID is 1, the Arabic neutral ID in ConvertCultureID's
                // table.
                return String.Format("{0}{1}{2}", "\u202A", value, "\u202C");
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// IPv6未対応IPv4暫定対応：CenterServerに対してコネクションを張る際に、IPv6を使用させずIPv４を使用する様にする
        /// .Net3.5以下ではDefaultのdualModeがTrueになっているが、それが暫定対応ではIPv4になって欲しいが仕様となる
        /// </summary>
        /// <param name="props">チャネルのプロパティ</param>
        /// <returns>false:排他アドレスを使用しない設定をした true:設定なし</returns>
        public static bool SetExclusiveAddressUse(ref System.Collections.IDictionary props)
        {
            // Only NT 5.1 and later 5.x versions get exclusiveAddressUse set to false in the
            // channel properties, reported by returning false. Every other version leaves props
            // untouched and returns true.
            OperatingSystem os = System.Environment.OSVersion;

            if (os.Version.Major == 5 && os.Version.Minor >= 1)
            {
                // 排他アドレスを使用しない
                props["exclusiveAddressUse"] = false;

                return false;
            }

            return true;
        }

        /// <summary>
        /// 言語設定に応じて、サーバー送信用のカルチャを決定して返す。
        /// </summary>
        /// <returns>送信用カルチャ</returns>
        public static System.Globalization.CultureInfo GetSendServerCulture()
        {
            // Language_sendlang 1 selects the system default LCID; any other value, including 0,
            // uses the OS language saved in the registered server info file. An invalid saved
            // culture makes the CultureInfo constructor throw.
            System.Globalization.CultureInfo server_culture = null; // サーバ送信用言語(リソース用Culture)
            FMAgentSettingXml settingXml = new FMAgentSettingXml();

            switch (settingXml.Language_sendlang)
            {
                case 1:
                    // OSのカルチャを使用
                    server_culture = new System.Globalization.CultureInfo(Win32.GetSystemDefaultLCID());
                    break;
                default:
                    FMARegistedServerInfoXml registedServerInfo = new FMARegistedServerInfoXml();

                    // FMASetting起動時に指定したカルチャ情報から情報を取得
                    server_culture = new System.Globalization.CultureInfo(registedServerInfo.ServerInfo_OSLanguage);
                    break;
            }

            return server_culture;
        }

        /// <summary>
        /// アプリケーション名
        /// </summary>
        public struct ASC_APPNAME
        {
            /// <summary>
            /// Marshalled with the default sequential layout. ByValTStr makes cAppName a fixed
            /// 100-character inline buffer, so longer names are truncated; iSize carries the used
            /// length plus the terminator.
            /// </summary>
            public int iSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string cAppName;
        }

        /// <summary>
        /// 文字列
        /// </summary>
        public struct ASC_STRING
        {
            /// <summary>
            /// Same shape as ASC_APPNAME but with a 512-character buffer; ScanSnapModeCtrlEx sends
            /// both reserve strings with iSize 0 and empty text.
            /// </summary>
            public int iSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string cString;
        }

        /// <summary>
        /// ScanSnapMode制御データ
        /// </summary>
        public struct FICONTROLDATA
        {
            /// <summary>
            /// Field order and types define the unmanaged layout that the receiving window reads,
            /// so fields must not be reordered or resized. ScanSnapModeCtrlEx never assigns
            /// iRserve, so it is sent as 0.
            /// </summary>
            public int iStopMode;
            public int iStringCodeType;
            public ASC_APPNAME appname;
            public int iPopBalloonFlag;
            public int dwProcessId;
            public int iRserve;
            public ASC_STRING ascReserveString1;
            public ASC_STRING ascReserveString2;
        }

        /// <summary>
        /// ログオン時の処理内容
        /// </summary>
        public enum ShutdownType : int
        {
            /// <summary>
            /// Stored as the ShutdownType DWORD; GetShutdownType maps 1 to SHUTDOWN and every other
            /// value to LOGOFF.
            /// </summary>
            LOGOFF = 0,
            SHUTDOWN = 1,
        }
    }
}
