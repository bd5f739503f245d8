/*
 * Packs one kind of settings into a CAB file in a folder the caller chooses, and reports which
 * kinds this machine can export. SaveEnv is the entry point. It checks the output folder, rebuilds
 * a scratch folder under the temp path, and has a per-kind routine fill its Disc subfolder with
 * exported data, a CheckVL DLL and an install-info ini. It then checks disk space, packs the
 * scratch folder into the CAB and checks the CAB size. The per-kind routines run external programs
 * or DLLs and map their return codes to FMAException causes. CheckEnableExport builds the infoList
 * that SaveEnv reads for ScandAllPRO, so it runs first.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Properties;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Keeps no per-export state beyond the devXml model name set during an SOP export. Every
    /// SaveEnv call uses the same fixed scratch folder name under the temp path and removes it when
    /// it finishes.
    /// </summary>
    public class FMSettingEnv
    {
        // outディレクトリ最大パス文字数
        private const int OUTDIR_MAX_PATH_LENGTH = 100;

        // outディレクトリ最大パスByteカウント数
        private const int OUTDIR_MAX_PATH_BYTE = 230;

        // FjLaunch.exe実行タイムアウトミリ秒
        private const int FJLAUNCH_TIMEOUT = 30000;

        // 設定エクスポート最大ファイルサイズ
        private const long SAVE_ENV_MAX_SIZE = 500L * 1024L * 1024L;

        // 一時格納用一時フォルダ名
        private const string FOLDER_NAME_INTEGRATE_TEMP = "FMASaveEnv_Temp";
        // ディスクイメージフォルダ名
        private const string FOLDER_NAME_DISC = "Disc";
        // エクスポートCABファイル名
        public const string CAB_NAME_SAVE_SOP_INFO = "SOP_{0}.cab";
        /// <summary>
        /// Each pattern's {0} is filled with the caller's dispInfo by CreateCabFileName, and the
        /// result is joined to the output folder; for example dispInfo "ABC" with kind AGENT gives
        /// Agent_ABC.cab.
        /// </summary>
        public const string CAB_NAME_SAVE_SAP_INFO = "ScandAll_{0}.cab";
        public const string CAB_NAME_SAVE_TWAIN_INFO = "Twain_{0}.cab";
        public const string CAB_NAME_SAVE_AGENT_INFO = "Agent_{0}.cab";
        public const string CAB_NAME_SAVE_PAPERSTREAM_IP_TWAIN_INFO = "PaperStreamIP_TWAIN_{0}.cab";
        public const string CAB_NAME_SAVE_PAPERSTREAM_IP_ISIS_INFO = "PaperStreamIP_ISIS_{0}.cab";
        public const string CAB_NAME_SAVE_PAPERSTREAM_CAPTURE_INFO = "PaperStreamCapture_{0}.cab";

        // SOP用モジュール名/引数
        private const string EXEC_SOP_MODULE_NAME = "FjLaunch.exe";
        /// <summary>
        /// These flags are assembled into the command lines of ExecFjLaunchCmd and into the setup
        /// commands written by CreateInstallInfoIniSOP; the GET form exports here, and the SET form
        /// is only written into the ini for the importing side.
        /// </summary>
        private const string EXEC_SOP_MODULE_ARGUMENT_GET = "/GETSOPSETDATA";
        private const string EXEC_SOP_MODULE_ARGUMENT_SET = "/SETSOPSETDATA";
        private const string EXEC_SOP_MODULE_ARGUMENT_PATH = "/PATH";
        private const string EXEC_SOP_MODULE_ARGUMENT_SILENT = "/Silent";

        /// <summary>
        /// The password flags pair with /PWDPATH the same way /GETSOPSETDATA and /SETSOPSETDATA
        /// pair with /PATH, and produce or consume the .sop_password file next to the .sop file.
        /// </summary>
        private const string EXEC_SOP_MODULE_ARGUMENT_PWD_PATH = "/PWDPATH";
        private const string EXEC_SOP_MODULE_ARGUMENT_GETPASSWORD_PATH = "/GETPASSWORD";
        private const string EXEC_SOP_MODULE_ARGUMENT_SETPASSWORD_PATH = "/SETPASSWORD";

        // ScandAll PRO用モジュール名/引数
        private const string EXEC_SAP_ENV_MODULE_NAME = "ScandAllExport.exe";
        /// <summary>
        /// /AUTO is followed by the quoted target CAB path and then by this /PUB /BAR pair, in that
        /// order, in ExecScandAllPROExportCmd.
        /// </summary>
        private const string EXEC_SAP_ENV_MODULE_ARGUMENT_AUTO = "/AUTO";
        private const string EXEC_SAP_ENV_MODULE_ARGUMENT_PUB_BAR = "/PUB /BAR";
        private const string EXEC_SAP_ENV_IMP_MODULE_NAME = "FMASetSAPEnv.exe";

        //template folder name
        private const string EmailTemplateFolder = @"template\";

        // Agent用モジュール名/引数
        private const string EXEC_AGENT_ENV_IMP_MODULE_NAME = "InstUtil.exe";
        /// <summary>
        /// Two spellings of one folder name: the trailing-backslash form is used for string
        /// concatenation when copying files, the bare form inside the ini setup command where the
        /// path is quoted as a whole.
        /// </summary>
        private const string AGENT_ENV_IMPDIR_NAME = @"AgentSetting\";
        private const string AGENT_ENV_IMPDIR_NAME_FOR_INI = @"AgentSetting";

        // SAP設定エクスポート対応バージョン
        internal const int SAP_SAVE_ENV_SUPPORT_VL = 2;

        // 設定情報種別(iniの設定用)
        private const string KIND_SOP = "SOP_ENV";
        /// <summary>
        /// Written into the ini Kind entry so the ini states which settings kind the package holds.
        /// </summary>
        private const string KIND_SAP_ENV = "SCANDALL_ENV";
        private const string KIND_TWAIN_ENV = "TWAIN_ENV";
        private const string KIND_AGENT_ENV = "AGENT_ENV";

        // 設定情報種別CheckVL名(iniの設定用)
        private const string CHECKVL_SOP = "FMACheckSOP.dll";
        /// <summary>
        /// Each name is both the file looked up under the install CheckVL folder and the name it
        /// gets when copied into the package; the same name is stored as the ini CheckEnv entry.
        /// </summary>
        private const string CHECKVL_SAP_ENV = "FMACheckSAPEnv.dll";
        private const string CHECKVL_AGENT_ENV = "FMACheckAgentEnv.dll";

        /// <summary>
        /// For these three kinds the DLL is not only copied: SaveEnvSetting first loads it and
        /// calls its export routine to write the settings.
        /// </summary>
        private const string CHECKVL_PAPERSTREAM_IP_TWAIN_ENV = "FMACheckPSTwainEnv.dll";
        private const string CHECKVL_PAPERSTREAM_IP_ISIS_ENV = "FMACheckPSIsisEnv.dll";
        private const string CHECKVL_PAPERSTREAM_CAPTURE_ENV = "FMACheckPSCaptureEnv.dll";

        // 反映対象デバイス(iniの設定用)
        private const string UPDATE_DEVICE_PC = "PC";
        /// <summary>
        /// SOP packages use SCANNER and ScandAllPRO packages use PC; the agent ini sets no update
        /// device.
        /// </summary>
        private const string UPDATE_DEVICE_SCANNER = "SCANNER";

        // LogSvrプロキシ実行時の送信フラグ名(iniの設定用)
        private const string EXEC_USER_TYPE_LOGIN = "LOGIN";

        // CheckVL配置フォルダ
        private const string CHECKVL_DIR = "CheckVL";

        // 設定反映NG(iniの設定用)
        private const string SETTING_NG = "NG";

        // SOPパスワードコマンドのモード
        private enum FMSOPPassCmdMode : int { GET = 0, SET = 1};

        // エージェントのデバイス設定情報XML
        private FMADeviceSettingXml devXml;

        // クライアント情報取得用
        private FMClientInfo clientInfo;

        // トレース
        private AMTrace trace;

        /// <summary>
        /// Fills the given buffer with a folder path and returns a status; ExecScandAllPROExportCmd
        /// treats only SAP_SAVE_ENV_SUPPORT_VL as success and puts the export tool's file name
        /// directly after the returned text with no separator added.
        /// </summary>
        [DllImport("ScandAllPRO_check.dll")]
        public static extern int getSAPInstallDir(System.Text.StringBuilder lpDir);
 
        /// <summary>
        /// FMSettingEnvのフィールドを初期化を行います
        /// </summary>
        /// <param name="trace">トレース情報</param>
        public FMSettingEnv(AMTrace trace)
        {
            // The same trace sink is handed to both helpers so their log lines go to the same
            // place as this class's.
            this.trace = trace;

            // devXml is shared by the SOP routines, which read its scanner tool subfolder and
            // support firm and version fields to build command lines, file names and the ini.
            devXml = new FMADeviceSettingXml(trace);
            clientInfo = new FMClientInfo(trace);
        }

        /// <summary>
        /// 各設定情報ファイル一式の保存を行います。
        /// </summary>
        /// <param name="saveEnvKind">保存する情報の種類（SOP, ScandAllPro, Agent）</param>
        /// <param name="outputDir">保存先</param>
        /// <param name="dispInfo">エクスポートする情報の表示名。SOP：機種名、ScandAllPro：SAPバージョン、Agent:AgentのCOM名</param>
        /// <param name="infoList">保存する情報のパラメータ。SOPの場合のみ、機種名、SOP対応機種名、SOPコマンド名（省略可能）を順に格納している</param>
        public void SaveEnv(FMSaveEnvKind saveEnvKind, string outputDir, string dispInfo, ArrayList infoList)
        {
            string methodName = "FMSettingEnv.SaveEnv";
            trace.Info(methodName, string.Format("Start. Kind={0}, OutputDir={1}. DisplayInfo={2}, infoList={3}",
                                                    saveEnvKind, outputDir, dispInfo, infoList == null ? 0 : infoList.Count));
            // 作業用フォルダ格納用フォルダ
            string tmpFolder = null;

            // Exception policy for the whole export: FMAExceptions raised anywhere inside pass
            // through unchanged, any other exception is logged and replaced with a cause of
            // Unknown, and in every case the finally block removes the scratch folder.
            try
            {
                // 1.保存先ディレクトリのチェック

                // 1.1 ディレクトリ存在チェック
                if (Directory.Exists(outputDir) == false)
                {
                    // A missing folder fails first, before any length test, and the folder path is
                    // attached to the exception.
                    trace.Error(methodName, string.Format("OutputDir was not exist. outputDir={0}", outputDir));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.NotExistFolder, outputDir);
                }

                // 1.2 ディレクトリパス文字数、Byteカウントチェック
                //     100文字以上、230byte以上はエラー
                if (outputDir.Length > OUTDIR_MAX_PATH_LENGTH)
                {
                    // Length is counted in UTF-16 characters and then, separately, in bytes of the
                    // system default encoding; for instance 90 characters of which 50 take two
                    // bytes each count 140 bytes and pass both limits, while 101 plain ASCII
                    // characters fail the first.
                    trace.Error(methodName, string.Format("OutputDir's length was too long. length={0}", outputDir.Length));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverStringLimit);
                }
                if (System.Text.Encoding.Default.GetByteCount(outputDir) > OUTDIR_MAX_PATH_BYTE)
                {
                    trace.Error(methodName, string.Format("OutputDir's ByteCount was too long. ByteCount={0}", System.Text.Encoding.Default.GetByteCount(outputDir)));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverStringLimit);
                }

                // 1.3　ディレクトリパスにマルチバイト文字が含まれないかどうかチェック
                //     マルチバイト文字を使用する場合、FJLaunch.exeが正しく動作しないため、変換チェックする。
                byte[] outputDirByte = System.Text.Encoding.Default.GetBytes(outputDir);
                // Round-trips the path through the default code page; a character that the code
                // page cannot represent comes back replaced, so the rebuilt path no longer names
                // the existing directory and the check below rejects it.
                string outputDirToMultiByte = System.Text.Encoding.Default.GetString(outputDirByte);

                if (Directory.Exists(outputDirToMultiByte) == false)
                {
                    trace.Error(methodName, string.Format("outputDir included UNICODE string. UNICODE={0}, MultiByte={1}", outputDir, outputDirToMultiByte));
                    // The UNICODE and MultiByte forms are both logged so the differing character
                    // can be found from the trace.
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UseProhibitChar);
                }

                // 2.ファイル格納用フォルダのチェック
                //   指定されたフォルダのファイル属性なしをチェックする。
                //   (ハードウェア暗号化による暗号化フォルダを指定することはできないため)
                FMACommonLib.CheckFolderAttribute(outputDir);

                // 3.作業用フォルダ、格納用フォルダの生成
                //   キットのルートに設定情報を一時格納する作業フォルダを作成し、その下にDiscイメージ情報用フォルダを作成する。
                tmpFolder = Path.GetTempPath() + FOLDER_NAME_INTEGRATE_TEMP;
                // The exported files go into Disc, but the CAB is later made from the parent
                // tmpFolder, and the disk check also measures tmpFolder, so both must be built
                // from this same root.
                string tmpDir = tmpFolder + @"\" + FOLDER_NAME_DISC;

                // 3.1 すでに、作業用フォルダが残っていないかどうかチェック
                if (Directory.Exists(tmpFolder))
                {
                    // Clears a scratch folder left behind by an earlier run so stale files never
                    // end up in the new CAB.
                    DeleteDirectory(tmpFolder);
                }

                // 3.2 作業用フォルダ、格納用フォルダの生成
                Directory.CreateDirectory(tmpDir);

                // 4.各設定情報の保存(SOP/ScandAllPRO/Agent)
                switch (saveEnvKind)
                {
                    // For SOP the model name is pushed into devXml before SaveEnvSOP runs; the
                    // helpers called from SaveEnvSOP then read other devXml properties to build
                    // paths and names.
                    case FMSaveEnvKind.SOP:
                        // 機種名、SOP機種名、SOP追加機種名を取得する。
                        string scannerTypeName = string.Empty;
                        string scannerCommandName = string.Empty;
                        // A non-empty list must hold at least three strings in the order model
                        // name, SOP type name, command name; fewer makes the indexing throw, and
                        // the outer catch turns that into Unknown.
                        if (infoList != null && infoList.Count > 0)
                        {
                            devXml.Target_ModelName = (string)infoList[0];
                            scannerTypeName = (string)infoList[1];
                            scannerCommandName = (string)infoList[2];
                        }
                        else
                        {
                            // A null or empty list is reported as no scanner connected rather than
                            // as bad input.
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_NotConnectScanner);
                        }

                        SaveEnvSOP(tmpDir, dispInfo, scannerTypeName, scannerCommandName);

                        break;
                    // The two values are the version and settings version that CheckEnableExport
                    // stored in that order; they name the exported CAB and fill the ini VL.
                    case FMSaveEnvKind.ScandAllPRO:
                        string scandAllProVersion = string.Empty;
                        string scandAllProEnv = string.Empty;
                        if (infoList != null && infoList.Count > 0)
                        {
                            scandAllProVersion = (string)infoList[0];
                            scandAllProEnv = (string)infoList[1];
                        }
                        else
                        {
                            // Reached when CheckEnableExport was not called or returned nothing
                            // for this kind.
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_ErrorNoSAP);
                        }
                        SaveEnvScandAllPRO(tmpDir, dispInfo, scandAllProVersion, scandAllProEnv);

                        break;
                    // The agent export needs no list entries; only dispInfo is used, for the ini
                    // display name.
                    case FMSaveEnvKind.AGENT:
                        SaveEnvAgent(tmpDir, dispInfo);

                        break;
                    // The three kinds below differ only in which CheckVL DLL SaveEnvSetting loads
                    // and calls.
                    case FMSaveEnvKind.PaperStreamIP_TWAIN:
                        SaveEnvSetting(CHECKVL_PAPERSTREAM_IP_TWAIN_ENV, tmpDir, dispInfo);

                        break;
                    case FMSaveEnvKind.PaperStreamIP_ISIS:
                        SaveEnvSetting(CHECKVL_PAPERSTREAM_IP_ISIS_ENV, tmpDir, dispInfo);

                        break;
                    case FMSaveEnvKind.PaperStreamCapture:
                        SaveEnvSetting(CHECKVL_PAPERSTREAM_CAPTURE_ENV, tmpDir, dispInfo);

                        break;
                }

                //Twainに対応するサポートモデルはサポートおらず、別途DLL作成をする必要があるため
                //ひとまずTwain用の設定エクスポートは未対応の扱いとする

                // 5.各設定情報ファイル一式の保存先に十分な空きがあるかどうかのチェック
                if (CheckDiskSize(outputDir, tmpFolder) == false)
                {
                    // Checked after the export so the real size of what was written is known; the
                    // free space must be at least three times that size, and UNC targets skip the
                    // check.
                    trace.Error(methodName, string.Format("Savefolder was disksize error. SaveFolder={0}", outputDir));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.LackOfDiskSpace);
                }

                // 6.CABファイル名を作る
                string fileName = CreateCabFileName(outputDir, saveEnvKind, dispInfo);

                // CreateCabFileName returns an empty string for any kind outside its switch, which
                // also means no per-kind export ran above.
                if (fileName == "")
                {
                    trace.Error(methodName, "Create cab file name was error.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}Create cab file name Error.", GetStakFrameInfo()));
                }

                // 7.CABファイル作成
                try
                {
                    // Packs the whole scratch root, Disc subfolder included, into the target file;
                    // the stack frame text and the inner exception are kept in the message.
                    AMUtil.MakeCab2(FMACommonLib.GetAgentInstallLocation(), tmpFolder, fileName);
                }
                catch (Exception e)
                {
                    trace.Error(methodName, "Error : MakeCab");
                    trace.Exception(methodName, e);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}MakeCab Error.\n{1}", GetStakFrameInfo(), e.ToString()));
                }

                // 8.CABファイルが500MB以上にならないかどうかのチェック
                if (CheckFileSize(fileName) == false)
                {
                    // An oversized CAB is deleted so a package that failed the limit is not left
                    // in the output folder.
                    File.Delete(fileName);
                    trace.Error(methodName, string.Format("Create cab file size was mor large than {0}B.", SAVE_ENV_MAX_SIZE));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_SizeOver);
                }

                trace.Info(methodName, "End : Success.");
                return;
            }
            catch (FMAException)
            {
                // Rethrown as is so the specific cause set deeper in the call chain reaches the
                // caller.
                throw;
            }
            catch (Exception e)
            {
                // Any non-FMA exception, such as an I/O error while creating folders or copying,
                // ends here with only the cause Unknown kept.
                trace.Error(methodName, "End : Exception.");
                trace.Exception(methodName, e);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown);
            }
            finally
            {
                // 9.作業用フォルダの消去
                if (Directory.Exists(tmpFolder))
                {
                    // tmpFolder stays null when validation fails before step 3, and
                    // Directory.Exists returns false for null, so nothing is deleted then.
                    trace.Detail(methodName, string.Format("Directory was deleted. Dir={0}", tmpFolder));
                    DeleteDirectory(tmpFolder);
                }
            }
        }

        /// <summary>
        /// 各設定情報がエクスポートが可能かどうかを調べます
        /// </summary>
        /// <param name="kind">対象とする情報の種類（SOP, ScandAllPro, Agent）</param>
        /// <param name="infoList">情報を出力した結果を格納して返す</param>
        public void CheckEnableExport(FMSaveEnvKind kind, ref ArrayList infoList)
        {
            // Only ScandAllPRO fills infoList; for SOP nothing happens and for AGENT the check
            // only throws on failure, leaving infoList as the caller passed it.
            switch (kind)
            {
                case FMSaveEnvKind.SOP:
                    break;
                case FMSaveEnvKind.ScandAllPRO:
                    string scandAllVersion = string.Empty;
                    string scandAllEnvVersion = string.Empty;
                    // A fresh list replaces the caller's, so SaveEnv later finds version at index
                    // 0 and settings version at index 1.
                    infoList = new ArrayList();

                    clientInfo.IsExportScandAllProSetting((int)FMSettingEnv.SAP_SAVE_ENV_SUPPORT_VL, ref scandAllVersion, ref scandAllEnvVersion);
                    infoList.Add(scandAllVersion);
                    infoList.Add(scandAllEnvVersion);

                    break;
                case FMSaveEnvKind.AGENT:
                    // Throws SaveAGENT_NoAgentSetting when the user settings XML is missing, which
                    // is the file CopyAgentSetting copies without an existence check.
                    IsExportAgentSetting();

                    break;
            }
        }

        /// <summary>
        /// 各設定情報がエクスポートが可能かどうかを調べます(SOP専用)
        /// </summary>
        /// <param name="scannerList">機器名リスト(出力)</param>
        public void CheckEnableSOPExport(ref ArrayList scannerList)
        {
            // The helper adds entries to this new list; callers receive it through the ref
            // parameter, and any earlier contents are discarded.
            scannerList = new ArrayList();

            clientInfo.IsExportSOPSetting(ref scannerList);
        }

        /// <summary>
        /// SOP設定情報一式の保存を行います
        /// </summary>
        /// <param name="outDir">エクスポートファイルを格納するフォルダ</param>
        /// <param name="dispInfo">エクスポートする情報の表示名</param>
        /// <param name="scannerTypeName">SOPの機種名</param>
        /// <param name="scannerCommandName">SOPのコマンド名</param>
        private void SaveEnvSOP(string outDir, string dispInfo, string scannerTypeName, string scannerCommandName)
        {
            // The order matters: the two exports write the .sop and .sop_password files that the
            // ini created last refers to by the same firm_version name.
            string methodName = "FMSettingEnv.SaveEnv_SOP";
            trace.Info(methodName, string.Format("Start. OutputDir={0} DispInfo={1}, ScannerTypeName={2}", outDir, dispInfo, scannerTypeName));

            try
            {
                // 1.FjLaunchを起動する。
                ExecFjLaunchCmd(outDir, scannerCommandName);

                // 1-2.FjLaunchを起動する。(SOPユーザーパスワード)
                ExecFjLaunchCmdForSOPPassword(outDir, FMSOPPassCmdMode.GET, scannerCommandName);

                // 2.CheckVLをコピーする
                string sourceFile = string.Format(@"{0}{1}\{2}", FMACommonLib.GetAgentInstallLocation(), CHECKVL_DIR, CHECKVL_SOP);
                // Copied with overwrite so a stale copy in the package folder never blocks the
                // export.
                string destinationFile = string.Format(@"{0}\{1}", outDir, CHECKVL_SOP);
                File.Copy(sourceFile, destinationFile, true);

                // 3.FMAInstallInfo.iniを作成する。
                CreateInstallInfoIniSOP(outDir, dispInfo, scannerTypeName);

                trace.Info(methodName, "End : Success.");
            }
            catch (Exception e)
            {
                trace.Error(methodName, "End : Exception");
                trace.Exception(methodName, e);
                // The exception is logged here and rethrown unchanged, so an FMAException cause
                // from the external call survives to SaveEnv.
                throw;
            }
        }

        /// <summary>
        /// FjLaunchのSOPモジュール(FJLaunch.exe)を呼び出し、SOPパスワードの入出力を行う。
        /// /GETPASSWORDまたは/SETPASSWORDオプションを指定する。
        /// </summary>
        /// <param name="outEnvDir"></param>
        /// <param name="cmdMode"></param>
        /// <param name="scannerCommandName"></param>
        private void ExecFjLaunchCmdForSOPPassword(string outEnvDir, FMSOPPassCmdMode cmdMode, string scannerCommandName)
        {
            // Mirrors ExecFjLaunchCmd but uses the password flags and the .sop_password extension;
            // it also treats exit code -9 like -8.
            string methodName = "FMSettingEnv.ExecFjLaunchCmdForSOPPassword";
            trace.Info(methodName, string.Format("Start. outEnvDir={0}, cmdMode={1}", outEnvDir, cmdMode));
            
            string scannerToolFolder = devXml.ScannerTool_Subfolder;
            // The tool path is built from %windir% plus the devXml subfolder, so devXml must
            // already describe the target model.
            string fjLaunchExe = string.Format(@"{0}\{1}\{2}", Environment.ExpandEnvironmentVariables(@"%windir%"), scannerToolFolder, EXEC_SOP_MODULE_NAME);

            // The firm and version fields form the file base name, and CreateInstallInfoIniSOP
            // builds the same name for its second setup command.
            string fileName = string.Format("{0}_{1}.sop_password", devXml.Support_Model_SOPSupportFirm, devXml.Support_Model_SOPSupportVer);

            Process FjLaunch = null;

            FjLaunch = new Process();
            FjLaunch.StartInfo.FileName = fjLaunchExe;

            string cmd = string.Empty;
            // GET is the mode used during export; SET exists for symmetry with the ini's import
            // command.
            if (cmdMode == FMSOPPassCmdMode.GET)
            {
                cmd = EXEC_SOP_MODULE_ARGUMENT_GETPASSWORD_PATH;
            }
            else
            {
                cmd = EXEC_SOP_MODULE_ARGUMENT_SETPASSWORD_PATH;
            }
            trace.Info(methodName, string.Format("Args cmd = {0}", cmd));


            // With a command name the switch is prefixed with a slash; for example command name X
            // in GET mode gives: /X /GETPASSWORD /PWDPATH "outdir\firm_ver.sop_password".
            if (string.IsNullOrEmpty(scannerCommandName))
            {
                FjLaunch.StartInfo.Arguments = string.Format("{0} {1} \"{2}\\{3}\"", cmd, EXEC_SOP_MODULE_ARGUMENT_PWD_PATH, outEnvDir, fileName);
            }
            else
            {
                FjLaunch.StartInfo.Arguments = string.Format("/{0} {1} {2} \"{3}\\{4}\"", scannerCommandName, cmd, EXEC_SOP_MODULE_ARGUMENT_PWD_PATH, outEnvDir, fileName);
            }
            FjLaunch.StartInfo.CreateNoWindow = true;
            FjLaunch.Start();
            // Waits at most FJLAUNCH_TIMEOUT, 30 seconds, before treating the tool as hung.
            if (FjLaunch.WaitForExit(FJLAUNCH_TIMEOUT))
            {
                if (FjLaunch.ExitCode != 0)
                {
                    trace.Error(methodName, string.Format("Failed to exec FjLaunch. ErrorCode={0}", FjLaunch.ExitCode));
                    // Nonzero exit codes become causes the user can act on, namely a settings
                    // screen left open, a scanner access failure or no scanner connected; every
                    // other code becomes Unknown with the code in the message.
                    switch (FjLaunch.ExitCode)
                    {
                        case -1:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                        case -2: // FjLaunchを起動したときの3つめのダイアログの[OK]をクリックしないで、/GETSOPSETDATAを押下したときでもこのエラーとなる。
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_ShowSOPSettingUI);
                        case -3:
                        case -4:
                        case -5:
                        case -6:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                        case -7: // FjLaunch実行によるエミュレーション失敗
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ScannerInfoAccessError);
                        case -9: // どちらのスキャナも表示していないのにもかかわらず、/GETSOPSETDATAを押下
                        case -8: // エミュレータダイアログを表示するよう設定したにもかかわらず、ダイアログで何も押下せずに/GETSOPSETDATAを押下
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_NotConnectScanner);
                        default:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                    }
                }
            }
            else
            {
                trace.Error(methodName, "Failed to be timeout FjLaunch.");
                try
                {
                    // Kill can fail if the process exits between the timeout and this call; that
                    // failure is only logged so the timeout error is still reported.
                    FjLaunch.Kill();
                }
                catch (Exception e)
                {
                    trace.Error(methodName, "Failed to kill FjLaunch.");
                    trace.Exception(methodName, e);
                }
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch was timeout.", GetStakFrameInfo()));
            }
            // Reached only on exit code zero within the timeout.
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// FjLaunchのSOPモジュール(FJLaunch.exe)を呼び出し、SOP設定を出力する。
        /// /GETSOPSETDATAオプションをしていすることによって、設定出力を行う。
        /// </summary>
        /// <param name="outEnvDir"></param>
        /// <param name="scannerCommandName"></param>
        private void ExecFjLaunchCmd(string outEnvDir, string scannerCommandName)
        {
            // Writes the SOP settings file firm_ver.sop into outEnvDir; the same base name is used
            // by the ini setup command, so both must change together.
            string methodName = "FMSettingEnv.ExecFjLaunchCmd";
            trace.Info(methodName, string.Format("Start. outEnvDir={0} scannerCommandName={1}", outEnvDir, scannerCommandName));

            string scannerToolFolder = devXml.ScannerTool_Subfolder;
            string fjLaunchExe = string.Format(@"{0}\{1}\{2}", Environment.ExpandEnvironmentVariables(@"%windir%"), scannerToolFolder, EXEC_SOP_MODULE_NAME);

            string fileName = string.Format("{0}_{1}.sop", devXml.Support_Model_SOPSupportFirm, devXml.Support_Model_SOPSupportVer);
            Process FjLaunch = null;
            
            FjLaunch = new Process();
            FjLaunch.StartInfo.FileName = fjLaunchExe;

            // Without a command name the arguments are: /GETSOPSETDATA /PATH
            // "outdir\firm_ver.sop"; with command name X the switch /X is put first.
            if (string.IsNullOrEmpty(scannerCommandName))
            {
                FjLaunch.StartInfo.Arguments = string.Format("{0} {1} \"{2}\\{3}\"", EXEC_SOP_MODULE_ARGUMENT_GET, EXEC_SOP_MODULE_ARGUMENT_PATH, outEnvDir, fileName);
            }
            else
            {
                FjLaunch.StartInfo.Arguments = string.Format("/{0} {1} {2} \"{3}\\{4}\"", scannerCommandName, EXEC_SOP_MODULE_ARGUMENT_GET, EXEC_SOP_MODULE_ARGUMENT_PATH, outEnvDir, fileName);
            }
            FjLaunch.StartInfo.CreateNoWindow = true;
            FjLaunch.Start();
            // Same 30-second limit as the password export.
            if (FjLaunch.WaitForExit(FJLAUNCH_TIMEOUT))
            {
                if (FjLaunch.ExitCode != 0)
                {
                    trace.Error(methodName, string.Format("Failed to exec FjLaunch. ErrorCode={0}", FjLaunch.ExitCode));
                    // Same mapping as the password variant except that only -8 means no scanner
                    // connected here; -9 falls to default and becomes Unknown.
                    switch (FjLaunch.ExitCode)
                    {
                        case -1:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                        case -2: // FjLaunchを起動したときの3つめのダイアログの[OK]をクリックしないで、/GETSOPSETDATAを押下したときでもこのエラーとなる。
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_ShowSOPSettingUI);
                        case -3:
                        case -4:
                        case -5:
                        case -6:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                        case -7: // FjLaunch実行によるエミュレーション失敗
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ScannerInfoAccessError);
                        case -8: // どちらのスキャナも表示していないのにもかかわらず、/GETSOPSETDATAを押下
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_NotConnectScanner);
                        default:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch Error. ExitCode={1}", GetStakFrameInfo(), FjLaunch.ExitCode.ToString()));
                    }
                }
            }
            else
            {
                // On timeout the process is killed if possible and the export fails as Unknown.
                trace.Error(methodName, "Failed to be timeout FjLaunch.");
                try
                {
                    FjLaunch.Kill();
                }
                catch (Exception e)
                {
                    trace.Error(methodName, "Failed to kill FjLaunch.");
                    trace.Exception(methodName, e);
                }
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                                string.Format("{0}FjLaunch was timeout.", GetStakFrameInfo()));
            }
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// インストール情報INIを作成する
        /// </summary>
        /// <param name="outIniDir">出力先フォルダ名</param>
        /// <param name="dispInfo">出力情報</param>
        /// <param name="scannerTypeName">SOPの機種名</param>
        private void CreateInstallInfoIniSOP(string outIniDir, string dispInfo, string scannerTypeName)
        {
            // Builds the ini describing the SOP package; it is written into outIniDir next to the
            // .sop, .sop_password and CheckVL files.
            string methodName = "FMSettingEnv.CreateInstallInfoIniSOP";
            trace.Info(methodName, string.Format("Start. outEnvDir={0} dispInfo={1}, scannerTypeName={2}", outIniDir, dispInfo, scannerTypeName));

            FMInstallInfoIni installInfoIni = new FMInstallInfoIni(trace);

            // 種類
            installInfoIni.Kind = KIND_SOP;
            // ディスプレイリング用機種名
            installInfoIni.DspInf = dispInfo;
            // VL
            installInfoIni.VL = string.Format("{0}_{1}_{2}", devXml.Support_Model_SOPSupportFirm, devXml.Support_Model_SOPSupportVer, DateTime.Now.ToString("yyyyMMddHHmmssfff"));

            // スキャナ機種名
            installInfoIni.Scanner = scannerTypeName;

            // インストールコマンド(インストール)
            installInfoIni.SetUpCmnArray = new string[2];
            // The %WINDIR% and %OWNDIR% tokens are written literally, not expanded here; the first
            // entry applies the .sop settings with /SETSOPSETDATA /PATH and the second the
            // password file with /SETPASSWORD /PWDPATH, both in [S,RTN] form.
            installInfoIni.SetUpCmnArray[0] = string.Format(@"[S,RTN]""%WINDIR%\{0}\{1}"" {2} {3} ""%OWNDIR%\{4}_{5}.sop""",
                                                    devXml.ScannerTool_Subfolder, EXEC_SOP_MODULE_NAME, EXEC_SOP_MODULE_ARGUMENT_SET, EXEC_SOP_MODULE_ARGUMENT_PATH,
                                                    devXml.Support_Model_SOPSupportFirm, devXml.Support_Model_SOPSupportVer);
            // The name built here must match the one ExecFjLaunchCmdForSOPPassword wrote, or the
            // import would point at a missing file.
            installInfoIni.SetUpCmnArray[1] = string.Format(@"[S,RTN]""%WINDIR%\{0}\{1}"" {2} {3} ""%OWNDIR%\{4}_{5}.sop_password""",
                                                    devXml.ScannerTool_Subfolder, EXEC_SOP_MODULE_NAME, EXEC_SOP_MODULE_ARGUMENT_SETPASSWORD_PATH, EXEC_SOP_MODULE_ARGUMENT_PWD_PATH,
                                                    devXml.Support_Model_SOPSupportFirm, devXml.Support_Model_SOPSupportVer);


            // 設定反映可否チェック用DLL
            installInfoIni.CheckEnv = CHECKVL_SOP;

            // 反映先デバイス
            installInfoIni.UpdateDevice = UPDATE_DEVICE_SCANNER;

            // エミュレートフラグ
            installInfoIni.Emulate = SETTING_NG;

            // INIファイル出力
            installInfoIni.CreateInstallInfoIni(outIniDir);
            // Kind, display name, VL, scanner, two setup commands, CheckVL, SCANNER device and the
            // NG emulate flag are all set before the single write above.
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// ScandAllPROの設定情報一式の保存を行います
        /// </summary>
        /// <param name="outDir">エクスポートファイルを格納するフォルダ</param>
        /// <param name="dispInfo">情報の表示名</param>
        /// <param name="scandAllProVersion">ScandAllPROバージョン情報</param>
        /// <param name="scandAllProEnv">ScandAllPROの設定バージョン情報</param>
        private void SaveEnvScandAllPRO(string outDir, string dispInfo, string scandAllProVersion, string scandAllProEnv)
        {
            // The export runs first because the ini step below reads the size of the CAB it
            // produces.
            string methodName = "FMSettingEnv.SaveEnvScandAllPRO";
            trace.Info(methodName, string.Format("Start. OutputDir={0} dispInfo={1} Version={2}, Env={3}", outDir, dispInfo, scandAllProVersion, scandAllProEnv));

            // 1.ScandAllPROの設定情報のエクスポートを行う
            ExecScandAllPROExportCmd(outDir, scandAllProVersion);
            // Copies the ScandAllPRO CheckVL DLL from the install folder into the package,
            // overwriting any copy there.
            string sourceFile = string.Format(@"{0}{1}\{2}", FMACommonLib.GetAgentInstallLocation(), CHECKVL_DIR, CHECKVL_SAP_ENV);
            string destinationFile = string.Format(@"{0}\{1}", outDir, CHECKVL_SAP_ENV);
            File.Copy(sourceFile, destinationFile, true);

            // Must run after the export and use the same version string, since it looks for the
            // CAB named from that version.
            CreateInstallInfoIniScandAllPROEnv(outDir, dispInfo, scandAllProVersion, scandAllProEnv);
            
            trace.Info(methodName, "End. Success.");
        }

        /// <summary>
        /// ScandAllPROのエクスポートを行うモジュールScandAllExport.exeを呼び出し、ScandAllPROの設定をエクスポートする。
        /// </summary>
        /// <param name="outEnvDir"></param>
        /// <param name="scandAllVersion"></param>
        private void ExecScandAllPROExportCmd(string outEnvDir, string scandAllVersion)
        {
            // Runs the export tool without a timeout and maps its exit codes to causes; on success
            // the exported CAB sits in outEnvDir as version_lcid.cab.
            string methodName = "FMSettingEnv.ExecScandAllPROExportCmd";
            trace.Info(methodName, "Start.");
            int rtn = 0; // リターンコード
            // 260 characters is the buffer size handed to getSAPInstallDir for the folder path.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(260);

            // ScandAllPROが存在するかを確認し、存在時のフォルダを取得する。
            rtn = getSAPInstallDir(sb);
            if (rtn != SAP_SAVE_ENV_SUPPORT_VL)
            {
                trace.Error(methodName, string.Format("Failed to call to getSAPInstallDir. ExitCode={0}", rtn));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                    string.Format("{0}getSAPInstallDir Error. ExitCode={1}", GetStakFrameInfo(), rtn.ToString()));
            }

            // The tool path is the returned folder text with the module name appended directly.
            string scandAllExportCmd = string.Format("{0}{1}", sb.ToString(), EXEC_SAP_ENV_MODULE_NAME);

            String lcid;
            // Uses the LCID of the parent culture; for example en-US gives en, LCID 9, so version
            // V yields V_9.cab, and the ini step computes the same name this same way.
            lcid = Thread.CurrentThread.CurrentCulture.Parent.LCID.ToString();
            string outCabName = string.Format("{0}_{1}.cab", scandAllVersion, lcid);

            Process scandAllExport = null;

            scandAllExport = new Process();
            scandAllExport.StartInfo.FileName = scandAllExportCmd;
            scandAllExport.StartInfo.Arguments = string.Format("{0} \"{1}\\{2}\" {3}", EXEC_SAP_ENV_MODULE_ARGUMENT_AUTO, outEnvDir, outCabName, EXEC_SAP_ENV_MODULE_ARGUMENT_PUB_BAR);

            scandAllExport.StartInfo.CreateNoWindow = true;
            scandAllExport.Start();
            // Waits with no time limit, unlike the 30-second wait used for the SOP exports.
            scandAllExport.WaitForExit();

            // Each known code gets a specific cause, and both already-running import and export
            // cases share SaveSAPEnv_ExecSAPExpImpCmd; any other code becomes Unknown with the
            // code in the message.
            switch (scandAllExport.ExitCode)
            {
                case (int)FMA_SAPExportError.ERROR_NORMAL:
                    trace.Info(methodName, string.Format("ScandAllExport.exe is successed. ExitCode={0}", scandAllExport.ExitCode));
                    break;
                case (int)FMA_SAPExportError.ERROR_CANCELED:
                    trace.Warning(methodName, string.Format("End : ScandAllExport.exe is canceled. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_CancelByUser);
                case (int)FMA_SAPExportError.ERROR_FOR_STORAGE:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Over 100 profiles. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_OverProfileNum);
                case (int)FMA_SAPExportError.ERROR_ACTIVATE:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Already exec ScandAll PRO. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_ExecSAP);
                case (int)FMA_SAPExportError.ERROR_DISK_FREE_SPACE:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Lack of disk space. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.LackOfDiskSpace);
                case (int)FMA_SAPExportError.ERROR_EXECUTE_IMPORT_EXPAPRT:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Already exec ScandAllImportCmd. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_ExecSAPExpImpCmd);
                case (int)FMA_SAPExportError.ERROR_EXECUTE_EXPAPRT:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Already exec ScandAllExportCmd. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_ExecSAPExpImpCmd);
                case (int)FMA_SAPExportError.ERROR_TELECOGNIZE_SIZE_LIMIT:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Over the archive file size limit. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSAPEnv_SizeOver);
                default:
                    trace.Error(methodName, string.Format("End : ScandAllExport.exe errror : Unexpected Error occured. ExitCode={0}", scandAllExport.ExitCode));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown,
                        string.Format("{0}ScandAllExport.exe Error. ExitCode={1}", GetStakFrameInfo(), scandAllExport.ExitCode.ToString()));
            }

            try
            {
                // Brings this application's main window back to the foreground after the export
                // tool closes; any failure here is ignored because the export already succeeded.
                Process current = Process.GetCurrentProcess();
                ActivateWindow(current.MainWindowTitle);
            }
            catch
            {
                //例外は無視して処理を継続する
            }

            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// ScandAllPROの設定情報一式のインストール情報INIを作成する
        /// </summary>
        /// <param name="outIniDir">出力先フォルダ名</param>
        /// <param name="dispInfo">出力情報</param>
        /// <param name="scandAllVersion">ScandAllPRO設定情報のバージョン</param> 
        /// <param name="scandAllEnv">ScandAllPRO設定情報(SAPE_YYYYMMDDHHMMSSmmm)</param>
        private void CreateInstallInfoIniScandAllPROEnv(string outIniDir, string dispInfo, string scandAllVersion, string scandAllEnv)
        {
            // Builds the ScandAllPRO package ini; it must run after ExecScandAllPROExportCmd
            // because it measures the CAB that call wrote.
            string methodName = "FMSettingEnv.CreateInstallInfoIniScandAllPROEnv";
            trace.Info(methodName, string.Format("Start. dispInfo={0}, scandAllVersion={1}, scandAllEnv={2}",
                                                                dispInfo, scandAllVersion, scandAllEnv));
            String lcid;
            lcid = Thread.CurrentThread.CurrentCulture.Parent.LCID.ToString();
            // Same name rule as the exporter: version plus parent-culture LCID.
            string outCabName = string.Format("{0}_{1}.cab", scandAllVersion, lcid);
            // VL is the settings version from infoList plus a timestamp down to milliseconds, for
            // example E_20240101120000123 when the settings version is E.
            FMInstallInfoIni installInfoIni = new FMInstallInfoIni(trace);
            
            // 種類
            installInfoIni.Kind = KIND_SAP_ENV;
            // ディスプレイリング用の情報
            installInfoIni.DspInf = dispInfo;
            // VL
            installInfoIni.VL = string.Format("{0}_{1}", scandAllEnv, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            // 圧縮解除後のサイズ(MB)として、CABファイルサイズの2倍を設定する。
            installInfoIni.AppSize = (this.GetFileSize(string.Format(@"{0}\{1}", outIniDir, outCabName)) * 2).ToString();

            // インストールコマンド
            installInfoIni.SetUpCmd = string.Format(
                "\"[S,RTN]\"%CAADIR%{0}\" \"%OWNDIR%\\{1}\"\"",
                EXEC_SAP_ENV_IMP_MODULE_NAME.ToString(), outCabName);

            // 設定反映可否チェック用DLL
            installInfoIni.CheckEnv = CHECKVL_SAP_ENV;

            // 反映先デバイス
            installInfoIni.UpdateDevice = UPDATE_DEVICE_PC;

            // INIファイル出力
            installInfoIni.CreateInstallInfoIni(outIniDir);
            // AppSize is twice the CAB size in whole MiB; a 3,500,000-byte CAB gives 3 MiB after
            // integer division, so AppSize is 6, and a CAB under 1 MiB gives 0.
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// TWAINの設定情報一式の保存を行います
        /// </summary>
        /// <param name="outDir">エクスポートファイルを格納するフォルダ</param>
        private void SaveEnv_TWAIN(string outDir)
        {
        }

        /// <summary>
        /// エージェントの設定情報一式の保存を行います
        /// </summary>
        /// <param name="outDir">エクスポートファイルを格納するフォルダ</param>
        /// <param name="dispInfo">情報の表示名</param>
        private void SaveEnvAgent(string outDir, string dispInfo)
        {
            // The three steps run in order, and any failure stops the sequence with an
            // FMAException.
            string methodName = "FMSettingEnv.SaveEnvAgent";
            trace.Info(methodName, string.Format("Start. outDir={0}", outDir));

            // 1.エージェント設定のコピー
            CopyAgentSetting(outDir);

            // 2.CheckVLをコピーする
            CopyAgentCheckVL(outDir);

            // 3.INIファイルの作成
            CreateInstallInfoIniAgentEnv(outDir, dispInfo);

            trace.Info(methodName, "End : Success");
        }

        /// <summary>
        /// エージェント設定コピー
        /// </summary>
        /// <param name="outEnvDir">保存先フォルダ</param>
        /// <exception cref="FMAException">エージェント設定の出力に失敗した</exception>
        private void CopyAgentSetting(string outEnvDir)
        {
            // Copies the agent settings into outEnvDir\AgentSetting\ for the ini's -settingcopy
            // command: the user settings XML always, two other XML files only if present, and the
            // template folder.
            string methodName = "FMSettingEnv.CopyAgentSetting";
            trace.Info(methodName, "Start.");

            try
            {
                // 保存先ディレクトリの末尾に区切り文字を付加する
                if (outEnvDir[outEnvDir.Length - 1] != Path.DirectorySeparatorChar)
                {
                    // Adds a trailing separator so the plain concatenations below form valid
                    // paths; an empty outEnvDir makes the index check throw, which the catch turns
                    // into Unknown.
                    outEnvDir += Path.DirectorySeparatorChar;
                }

                // 保存先フォルダ以下にAgentSettingフォルダを作成する
                Directory.CreateDirectory(outEnvDir + AGENT_ENV_IMPDIR_NAME);

                // ユーザー情報のコピー
                string sourceFile = FMACommonLib.GetAgentCommonAppLocation() + FMAXml.USER_SETTING_XML;
                // Copied without an existence check, so a missing user settings file fails the
                // export; IsExportAgentSetting checks for the same file beforehand.
                string destinationFile = outEnvDir + AGENT_ENV_IMPDIR_NAME + FMAXml.USER_SETTING_XML;
                File.Copy(sourceFile, destinationFile, true);

                // FMAgent_Setting.xmlが存在している場合のみ、これをコピー
                sourceFile = FMACommonLib.GetAgentCommonAppLocation() + FMAXml.AGENT_SETTING_XML;
                // Optional file: skipped when absent instead of failing.
                destinationFile = outEnvDir + AGENT_ENV_IMPDIR_NAME + FMAXml.AGENT_SETTING_XML;
                if (File.Exists(sourceFile))
                {
                    File.Copy(sourceFile, destinationFile, true);
                }

                // Failed to send Error Event XMLをコピー
                sourceFile = FMACommonLib.GetAgentCommonAppLocation() + FMAXml.SEND_ERR_LIST_XML;
                // Also optional, copied only when present.
                destinationFile = outEnvDir + AGENT_ENV_IMPDIR_NAME + FMAXml.SEND_ERR_LIST_XML;
                // FMASendErrorList.xmlが存在している場合のみコピーする
                if (File.Exists(sourceFile))
                {
                    File.Copy(sourceFile, destinationFile, true);
                }

                // template フォルダ(email template)
                string sourceDir = FMACommonLib.GetAgentCommonAppLocation() + EmailTemplateFolder;
                // EmailTemplateFolder ends in a backslash, so appending a bare file name below
                // yields a full path.
                string destinationDir = outEnvDir + AGENT_ENV_IMPDIR_NAME + EmailTemplateFolder;
                // Created even when the source has no files, so the package always contains the
                // template folder.
                Directory.CreateDirectory(destinationDir);

                // コピー
                string[] files = System.IO.Directory.GetFiles(sourceDir, "*");
                // Only files directly in the template folder are copied; GetFiles without a search
                // option does not descend into subfolders, and a missing source folder throws into
                // the catch below.
                foreach (string s in files)
                {
                    // コピー先のファイル名を作成
                    string destfile = destinationDir + System.IO.Path.GetFileName(s);
                    // Overwrite there when identical name file exist
                    System.IO.File.Copy(s, destfile, true);
                }


            }
            catch (Exception e)
            {
                // Every failure in the copy steps, whether a missing file, access denied or a path
                // error, is reported only as Unknown, with details in the trace.
                trace.Error(methodName, "Failed to copy Scanner Central Admin Agent Settings.");
                trace.Exception(methodName, e);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown);
            }

            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// エージェント設定エクスポート用CheckVLコピー
        /// </summary>
        /// <param name="outCheckVLDir">保存先フォルダ</param>
        /// <exception cref="FMAException">エージェント設定エクスポート用CheckVLのコピーに失敗した</exception>
        private void CopyAgentCheckVL(string outCheckVLDir)
        {
            // Copies the agent CheckVL DLL into the package with overwrite; any failure is logged
            // and becomes Unknown.
            string methodName = "FMSettingEnv.CopyAgentCheckVL";

            try
            {
                // CheckVLのコピー
                string sourceFile = string.Format(@"{0}{1}\{2}", FMACommonLib.GetAgentInstallLocation(), CHECKVL_DIR, CHECKVL_AGENT_ENV);
                string destinationFile = string.Format(@"{0}\{1}", outCheckVLDir, CHECKVL_AGENT_ENV);
                File.Copy(sourceFile, destinationFile, true);
            }
            catch (Exception e)
            {
                trace.Error(methodName, "Failed to copy CheckVL.");
                trace.Exception(methodName, e);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown);
            }
        }

        /// <summary>
        /// エージェント設定インストール情報INI作成
        /// </summary>
        /// <param name="outIniDir">出力先フォルダ名</param>
        /// <param name="dispInfo">出力情報</param>
        private void CreateInstallInfoIniAgentEnv(string outIniDir, string dispInfo)
        {
            // Writes the agent package ini, pointing its setup command at the AgentSetting folder
            // filled by CopyAgentSetting.
            string methodName = "FMSettingEnv.CreateInstallInfoIniAgentEnv";
            trace.Info(methodName, string.Format("Start. dispInfo={0}", dispInfo));

            FMInstallInfoIni installInfoIni = new FMInstallInfoIni(trace);

            // 種類
            installInfoIni.Kind = KIND_AGENT_ENV;
            // ディスプレイリング用の情報
            installInfoIni.DspInf = dispInfo;
            // VL
            installInfoIni.VL = string.Format("{0}_{1}", FMACommonLib.GetAgentInstallVer(), DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            // サイズ
            installInfoIni.AppSize = "1";
            // インストールコマンド
            installInfoIni.SetUpCmd = string.Format("\"[S,RTN]\"%CAADIR%{0}\" -e \"%OWNDIR%\\{1}\" -norestart -settingcopy -copytmp\"", EXEC_AGENT_ENV_IMP_MODULE_NAME, AGENT_ENV_IMPDIR_NAME_FOR_INI);
            // 設定反映可否チェック用DLL
            installInfoIni.CheckEnv = CHECKVL_AGENT_ENV;

            // iniファイル出力
            installInfoIni.CreateInstallInfoIni(outIniDir);
            // No UpdateDevice or Emulate entry is set for the agent kind, unlike the SOP and
            // ScandAllPRO inis.
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// エージェント設定情報がエクスポートが可能かどうかを調べます
        /// </summary>
        private void IsExportAgentSetting()
        {
            // Passes silently when the user settings XML exists; that file is what
            // CopyAgentSetting copies unconditionally.
            string methodName = "FMSettingEnv.IsExportAgentSetting";
            trace.Info(methodName, "Start.");
            var fileUser = FMACommonLib.GetAgentCommonAppLocation() + FMAXml.USER_SETTING_XML;
            if (File.Exists(fileUser) == false)
            {
                trace.Error(methodName, "Central Admin Agent is not be configured.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveAGENT_NoAgentSetting);
            }
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// 専用ライブラリのロードと、DLL内の指定メソッドを呼び出し、PaperStreamの設定取得し、
        /// outDir配下に指定CheckVL名でファイルを出力する。
        /// </summary>
        /// <param name="dllName">dll名</param>
        /// <param name="outDir">出力先ディレクトリ名</param>
        /// <param name="dispInfo">ディスプレイ用情報</param>
        private void SaveEnvSetting(string dllName, string outDir, string dispInfo)
        {
            // The CheckVL DLL is used twice: first loaded from the install folder to export the
            // settings into outDir, then, only on success, copied into outDir.
            string methodName = "FMSettingEnv.SaveEnvSetting";
            trace.Info(methodName, string.Format("Start. dllName={0},outDir={1},dispInfo={2}", dllName, outDir, dispInfo));

            string sourceCheckVLFile = string.Format(@"{0}{1}\{2}", FMACommonLib.GetAgentInstallLocation(), CHECKVL_DIR, dllName);

            string destinationCheckVLFile = string.Format(@"{0}\{1}", outDir, dllName);

            int iRet = -1;
            string errDetail = null;

            try
            {
                trace.Info(methodName, "Export_setting start.");
                // The parent culture's LCID is passed so the DLL can use it; errDetail carries the
                // DLL's own error text back.
                iRet = CallExtVLDll.callExport_setting(sourceCheckVLFile, outDir, dispInfo, Thread.CurrentThread.CurrentCulture.Parent.LCID, out errDetail);
                trace.Info(methodName, string.Format("Export_setting finished. rtn={0},errDetail={1}", iRet, errDetail));
            }
            catch (Exception e)
            {
                // 処理失敗時の例外トレース情報
                trace.Exception(methodName, e);
                // A failure to load or call the DLL is reported as Unknown, separate from a
                // nonzero return code.
                trace.Error(methodName, "Load DLL error.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown);
            }

            // 設定エクスポート失敗
            if (iRet != 0)
            {
                // The message joins a localized failure text, a localized detail separator, the
                // return code and errDetail with blank lines between them, for example "text,
                // blank line, separator, blank line, RC=5, blank line, detail".
                string errMessage = string.Format("{0}\r\n\r\n{1}\r\n\r\nRC={2:d}\r\n\r\n{3}",
                FMACommonLib.GetResource("ErrMsg_FailedSaveEnvSetting", Thread.CurrentThread.CurrentCulture), FMACommonLib.GetResource("ErrSep_Detail", Thread.CurrentThread.CurrentCulture), iRet, errDetail);

                // ErrorOccuredByDetailMessage carries this full text so the caller can show the
                // DLL's own explanation.
                throw new FMAException(FMAExceptionType.Error
                    , FMAExceptionCause.ErrorOccuredByDetailMessage
                    , errMessage);
            }

            // Copied last so a failed export leaves no CheckVL in the package folder.
            File.Copy(sourceCheckVLFile, destinationCheckVLFile, true);

            trace.Info(methodName, "End. Success.");
        }

        /// <summary>
        /// キットに格納する情報の種類名を返す
        /// </summary>
        /// <param name="saveEnvKind">情報の種類</param>
        /// <returns>キットに格納する情報の種類名</returns>
        internal string GetSaveEnvKindName(FMSaveEnvKind saveEnvKind)
        {
            // Maps each exportable kind to its localized display name from Resources; a kind
            // outside the switch throws Unknown.
            string name = null;

            switch (saveEnvKind)
            {
                case FMSaveEnvKind.SOP:
                    name = Resources.ExpInf_SOP;
                    break;
                case FMSaveEnvKind.PaperStreamIP_TWAIN:
                    name = Resources.ExpInf_PaperStreamIP_TWAIN;
                    break;

                case FMSaveEnvKind.PaperStreamIP_ISIS:
                    name = Resources.ExpInf_PaperStreamIP_ISIS;
                    break;
                case FMSaveEnvKind.PaperStreamCapture:
                    name = Resources.ExpInf_PaperStreamCapture;
                    break;

                case FMSaveEnvKind.ScandAllPRO:
                    name = Resources.ExpInf_ScandAll;
                    break;
                case FMSaveEnvKind.AGENT:
                    name = Resources.ExpInf_SCAAgent;
                    break;
                default:
                    throw new FMAException(FMAExceptionType.Error
                        , FMAExceptionCause.Unknown);
            }

            return name;
        }

        /// <summary>
        /// SOP情報、ScandAllPRO情報、AGENT情報更新
        /// </summary>
        /// <returns>設定情報ソフトウェア情報配列</returns>
        internal FMSaveEnvSoftwareInfo[] GetSaveEnvSoftwareInfo()
        {
            // Builds the list of kinds offered for export, in a fixed order: SOP, the three
            // PaperStream kinds, ScandAllPRO, then AGENT.
            string methodName = "FMSettingEnv.GetSaveEnvSoftwareInfo";
            trace.Info(methodName, "Start.");

            // A local FMClientInfo is created here and hides the field of the same name for the
            // rest of the method.
            FMClientInfo clientInfo = new FMClientInfo(trace);
            // 内部棚卸情報
            FMInternalInventory internalInventory = clientInfo.GetExportSoftwareForExportSettings();

            ////////////////////////////////////////////////
            // 各ソフトのインストール確認
            ArrayList list = new ArrayList();

            if (clientInfo.IsSOPInstalled())
            {
                trace.Info(methodName, "SOP is Installed.");

                // SOP is included based on the installed check alone, not on an update module
                // entry.
                list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.SOP, GetSaveEnvKindName(FMSaveEnvKind.SOP)));
            }

            string vl;

            // A kind is offered when its update module entry has a non-empty UpdateVL; a missing
            // entry gives an empty string through GetVersionFromUpdateModuleInfo and the kind is
            // left out.
            vl = GetVersionFromUpdateModuleInfo(internalInventory.Inventory.invUpdate.GetUpdateModuleInfo(30));
            if (!string.IsNullOrEmpty(vl))
            {
                trace.Info(methodName, string.Format("PSTwainVer={0}", vl));
                list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.PaperStreamIP_TWAIN, GetSaveEnvKindName(FMSaveEnvKind.PaperStreamIP_TWAIN)));
            }

            vl = GetVersionFromUpdateModuleInfo(internalInventory.Inventory.invUpdate.GetUpdateModuleInfo(31));
            if (!string.IsNullOrEmpty(vl))
            {
                trace.Info(methodName, string.Format("PSISISVer={0}", vl));
                list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.PaperStreamIP_ISIS, GetSaveEnvKindName(FMSaveEnvKind.PaperStreamIP_ISIS)));
            }

            vl = GetVersionFromUpdateModuleInfo(internalInventory.Inventory.invUpdate.GetUpdateModuleInfo(33));
            if (!string.IsNullOrEmpty(vl))
            {
                trace.Info(methodName, string.Format("PSCaptureVer={0}", vl));
                list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.PaperStreamCapture, GetSaveEnvKindName(FMSaveEnvKind.PaperStreamCapture)));
            }

            vl = GetVersionFromUpdateModuleInfo(internalInventory.Inventory.invUpdate.GetUpdateModuleInfo(14));
            if (!string.IsNullOrEmpty(vl))
            {
                trace.Info(methodName, string.Format("ScandAllProVer={0}", vl));
                list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.ScandAllPRO, GetSaveEnvKindName(FMSaveEnvKind.ScandAllPRO)));
            }

            // エージェントのインストールされていないことはないので、常に追加する。
            list.Add(new FMSaveEnvSoftwareInfo(FMSaveEnvKind.AGENT, GetSaveEnvKindName(FMSaveEnvKind.AGENT)));

            trace.Info(methodName, "End.");
            // The ArrayList is typed to FMSaveEnvSoftwareInfo, so every element must be of that
            // type for the cast to succeed.
            return (FMSaveEnvSoftwareInfo[])list.ToArray(typeof(FMSaveEnvSoftwareInfo));
        }

        /// <summary>
        /// アップデートモジュール情報VLを取得します。
        /// </summary>
        /// <param name="moduleInfo">AMUpdateModuleInfo</param> 
        /// <returns>バージョン情報VL</returns>
        private string GetVersionFromUpdateModuleInfo(AMUpdateModuleInfo moduleInfo)
        {
            // Turns a missing module entry into an empty string so callers can test with
            // IsNullOrEmpty instead of checking for null.
            if (moduleInfo == null)
            {
                return string.Empty;
            }

            return moduleInfo.UpdateVL;
        }

        /// <summary>
        /// 指定パス配下のドライブの空き容量が、指定フォルダサイズの３倍以上であるかどうかチェックする
        /// </summary>
        /// <param name="checkDiskSizeDir">ディスクサイズを調べるディレクトリ</param>
        /// <param name="checkSizeFolder">ディレクトリを作成したフォルダ</param>
        /// <returns>true:出力先に余裕がある false:保存先に余裕がない</returns>
        private bool CheckDiskSize(string checkDiskSizeDir, string checkSizeFolder)
        {
            // Returns true when the target drive's free space is at least three times the size of
            // checkSizeFolder; for example a 100 MB folder needs 300 MB free, and 299 MB returns
            // false.
            string methodName = "FMSettingEnv.CheckDiskSize";

            trace.Info(methodName, string.Format("Start. DiskSizeDir={0}, CreateFileFolder={1}", checkDiskSizeDir, checkSizeFolder));
            // Paths starting with two backslashes are treated as network shares and skip the
            // measurement, returning true.
            if (!checkDiskSizeDir.StartsWith(@"\\")) {
                // The drive is taken from the root of the output path, so a folder on D: is
                // checked against D:.
                DriveInfo drive = new DriveInfo(new DirectoryInfo(checkDiskSizeDir).Root.Name);
                
                // ドライブの空きサイズ
                long freeSize = drive.TotalFreeSpace;

                // Folderの作成したファイルのサイズ
                long folderSize = GetFolderSize(checkSizeFolder);

                // folderSize*3 is computed in long arithmetic.
                if (freeSize < (folderSize * 3))
                {
                    trace.Info(methodName, string.Format("End : Don't enough disk size. freeSize={0}, freeSize={1}", freeSize, folderSize));
                    return false;
                }
            
                trace.Info(methodName, string.Format("End : Success. freeSize={0}, freeSize={1}", freeSize, folderSize));
            }

            return true;
        }

        /// <summary>
        /// 指定フォルダのサイズを調べます
        /// </summary>
        /// <param name="folderPath">調べるフォルダ</param>
        /// <returns>サイズ</returns>
        private long GetFolderSize(string folderPath)
        {
            // Sums file lengths recursively over all subfolders; directory entries themselves add
            // nothing.
            string methodName = "FMSettingEnv.GetFolderSize";
            trace.Info(methodName, string.Format("Start. FolderPath={0}", folderPath));
            // フォルダの情報を取得
            DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
            //ディレクトリサイズ
            long dirSize = 0;

            //ディレクトリ内の全ファイルの合計サイズ
            foreach (FileInfo file in dirInfo.GetFiles())
            {
                dirSize += file.Length;
            }
            //ディレクトリ内の全ディレクトリの合計サイズ
            foreach (DirectoryInfo subdirInfo in dirInfo.GetDirectories())
            {
                // Recursion follows every subfolder, so nesting depth is bounded only by the
                // stack.
                dirSize += GetFolderSize(subdirInfo.FullName);
            }
            trace.Info(methodName, string.Format("End : Success. DiskSize={0}", dirSize));
            return dirSize;

        }

        /// <summary>
        /// Cabファイルのパスを作成する
        /// </summary>
        /// <param name="saveFileDir">保存先ディレクトリ</param>
        /// <param name="saveEnvKind">保存する情報の種類</param>
        /// <param name="dispInfo">表示用機種名</param>
        /// <returns>Cabファイル名</returns>
        private string CreateCabFileName(string saveFileDir, FMSaveEnvKind saveEnvKind, string dispInfo)
        {
            // The kind picks the pattern and dispInfo fills it; the result is joined to
            // saveFileDir with Path.Combine.
            string methodName = "FMSettingEnv.CreateCabFileName";
            trace.Info(methodName, string.Format("Start. SaveFileDir={0}, SaveKind={1}, DispInfo={2}", saveFileDir, saveEnvKind, dispInfo));
            string fileName = string.Empty;
            string cabName = string.Empty;
            switch (saveEnvKind)
            {
                case FMSaveEnvKind.SOP:
                    cabName = string.Format(CAB_NAME_SAVE_SOP_INFO, dispInfo);
                    break;
                case FMSaveEnvKind.ScandAllPRO:
                    cabName = string.Format(CAB_NAME_SAVE_SAP_INFO, dispInfo);
                    break;
                case FMSaveEnvKind.AGENT:
                    cabName = string.Format(CAB_NAME_SAVE_AGENT_INFO, dispInfo);
                    break;
                case FMSaveEnvKind.PaperStreamIP_TWAIN:
                    cabName = string.Format(CAB_NAME_SAVE_PAPERSTREAM_IP_TWAIN_INFO, dispInfo);
                    break;
                case FMSaveEnvKind.PaperStreamIP_ISIS:
                    cabName = string.Format(CAB_NAME_SAVE_PAPERSTREAM_IP_ISIS_INFO, dispInfo);
                    break;
                case FMSaveEnvKind.PaperStreamCapture:
                    cabName = string.Format(CAB_NAME_SAVE_PAPERSTREAM_CAPTURE_INFO, dispInfo);
                    break;
                default:
                    // An empty string here is the signal SaveEnv tests for to report an unknown
                    // kind.
                    cabName = "";
                    break;
            }

            if (cabName == "")
            {
                fileName = "";
            }
            else
            {
                // Path.Combine adds a separator if saveFileDir lacks one, so a folder with or
                // without a trailing backslash gives the same file path.
                fileName = Path.Combine(saveFileDir, cabName);
            }
            trace.Info(methodName, string.Format("End : Success. FilePath={0}", fileName));
            return fileName;
        }

        /// <summary>
        /// ディレクトリを削除する。
        /// </summary>
        /// <param name="dir">削除するディレクトリ</param>
        private void DeleteDirectory(string dir)
        {
            // Clears read-only flags first because DirectoryInfo.Delete with recursion throws on
            // read-only files.
            string methodName = "FMSettingEnv.DeleteDirectory";
            trace.Info(methodName, string.Format("Start. DeleteDir={0}", dir));
            // Remove read-only attributes first, then delete the folder and everything under it.
            DirectoryInfo directoryInfo = new DirectoryInfo(dir);
            // フォルダ、ファイルの読み取り専用属性をはずす。
            RemoveReadonlyAttribute(directoryInfo);
            // フォルダ、サブフォルダ、ファイルの削除
            directoryInfo.Delete(true);
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// ディレクトリ、サブディレクトリ、ファイルを再帰してすべてのReadonlyファイル属性をはずす
        /// </summary>
        /// <param name="dirInfo">処理対象のディレクトリ</param>
        private void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            // Any item that has the read-only flag gets its attributes set to Normal, which also
            // clears its other attributes; subfolders are handled by recursion.
            string methodName = "FMSettingEnv.RemoveReadonlyAttribute";
            trace.Info(methodName, string.Format("Start. Directory={0}", dirInfo.Root));
            //基のディレクトリの属性をチェック
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                //ReadOnly属性を削除
                dirInfo.Attributes = FileAttributes.Normal;
            }
            //基のディレクトリにあるファイル一覧を取得
            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                //ファイルの属性がReadOnlyかどうか調べる
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    //属性がReadOnlyのとき、ReadOnlyを削除
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }
            //基のディレクトリにあるディレクトリ一覧を取得、再帰を使用
            foreach (DirectoryInfo directoryInfo in dirInfo.GetDirectories())
            {
                // Depth-first: each subfolder clears its own files before its own subfolders.
                RemoveReadonlyAttribute(directoryInfo);
            }
            trace.Info(methodName, "End : Success.");
        }

        /// <summary>
        /// ファイル毎の上限チェック。
        /// ファイルのサイズが OK なら true, NG なら false。
        /// </summary>
        /// <param name="filePath">作成されたCABファイルのパス</param>
        /// <returns>true:OK false:NG</returns>
        private bool CheckFileSize(string filePath)
        {
            // Fails at or above 500 MiB, which is 524,288,000 bytes; a file of exactly that size
            // is rejected.
            FileInfo fInfo = new FileInfo(filePath);
            long fileSize = fInfo.Length;
            if (fileSize >= SAVE_ENV_MAX_SIZE)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ファイルのサイズを取得する
        /// </summary>
        /// <param name="filePath">ファイル名</param>
        /// <returns>ファイルサイズ(MB)</returns>
        private int GetFileSize(string filePath)
        {
            // Integer MiB rounded down, so 1,048,575 bytes gives 0 and 2,097,152 bytes gives 2.
            FileInfo fInfo = new FileInfo(filePath);
            long fileSize = fInfo.Length;
            int viewFileSize = (int)(fileSize / 1024 / 1024);
            return viewFileSize;
        }

        /// <summary>
        /// スタックフレーム情報を呼び出し文字列に展開する
        /// </summary>
        /// <returns>スタックフレーム文字列</returns>
        private string GetStakFrameInfo()
        {
            // Frame 1 is the caller of this method, so the text names the method that raised the
            // error; without debug symbols the file name is empty and GetFileLineNumber returns 0.
            StackFrame sf = new StackFrame(1, true);
            // The result ends in " : " so callers can put their message directly after it.
            string stackFrame = System.IO.Path.GetFileName(sf.GetFileName()) + ", " +
                            sf.GetFileLineNumber() + ", " + sf.GetMethod().Name + " : ";
            return stackFrame;
        }

        /// <summary>
        /// Finds a top-level window by exact title; the class name is passed as null so any window
        /// class matches.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the window with this title to the front if one is found; an empty title or no
        /// match leaves the focus where it is.
        /// </summary>
        static void ActivateWindow(string winTitle)
        {
            IntPtr hWnd = FindWindow(null, winTitle);
            if (hWnd != IntPtr.Zero)
            {
                SetForegroundWindow(hWnd);
            }
        }
    }
}
