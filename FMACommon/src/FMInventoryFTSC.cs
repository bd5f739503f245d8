/*
 * Runs the scanner tool ftscinfo.exe as a hidden child process to write a device inventory file,
 * but only after checking that the tool exists and that a table of driver check DLLs reports
 * enough support. FTSC_GetDevInfo builds the tool path with GetFTSCInfoExistPath and calls
 * IsFtscAvailable, which gets its result from GetUiDrvErrList; that method walks
 * SCASUPPORT_CHECKLIST, calls CallChkDll for each entry and ORs the entry's bit into an error mask
 * whenever a check fails. The tool is started only when that mask is zero, with its arguments and
 * timeout read from settings files or, when those can't be read, from the constants here.
 * GetPSIPNetScannerStatus runs the same tool with the network switch and returns its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Every method writes to the trace given to the constructor, and the constructor rejects null,
    /// so the methods call trace without checking it.
    /// </summary>
    class FMInventoryFTSC
    {
        /// <summary>
        /// One row of the driver check table: the DLL file name inside the Extdll folder, whether
        /// an install-version query is tried before the support level, the bit set in the error
        /// mask when the check fails, whether the check is repeated for each STI device name passed
        /// through an environment variable, and the lowest support level that passes.
        /// </summary>
        private struct SCASUPPORT_CHKINF
        {
            public string strDllName;
            public bool bChkExist;
            public UInt32 uiChkBit;
            public bool bNeedEnv;
            public int operationalSupportLV;

            public SCASUPPORT_CHKINF(string str1, bool bnChk, uint uiCBit, bool bnSEnv, int operationalLV)
            {
                strDllName = str1;
                bChkExist = bnChk;
                uiChkBit = uiCBit;
                bNeedEnv = bnSEnv;
                operationalSupportLV = operationalLV;
            }
        };

        private const string FJTW_VER_KEYROOT = "SOFTWARE\\FUJITSU\\Fujitsu TWAIN32";
        private const string FJTW_VER_VALROOT = "InstalledVersion";
        private const string FJTW_VER_SUBKEY = "FJTWAIN";
        private const string FJTW_PATH_VAL = "Path";

        /// <summary>
        /// Subfolder under the windir folder where the tool is looked for, used when the device
        /// settings file can't supply one.
        /// </summary>
        private const string SOP_SUBFOLDER = "twain_32\\Fjscan32\\SOP";

        /// <summary>
        /// Tool file name, used when the device settings file can't supply one.
        /// </summary>
        private const string FTSCINFO_NAME = "ftscinfo.exe";
        /// <summary>
        /// Argument template; %temp% and %outputfile% are not expanded by Windows but replaced as
        /// plain text in FTSC_GetDevInfo with the output folder and the output file name without
        /// extension.
        /// </summary>
        private const string FTSCINFO_PARAM = "-path \"%temp%\" -n %outputfile% -Silent -ow -AllInfo";
        private const string FTSCINFO_PSIPNET_PARAM = "/Network";
        /// <summary>
        /// Wait limit in milliseconds, used when the agent setting can't be read or is zero.
        /// </summary>
        private const int FTSCINFO_TIMEOUT = 10000;
        private AMTrace trace = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace">AMTraceオブジェクト</param>
        public FMInventoryFTSC(AMTrace trace)
        {
            // Check for null trace object
            if (trace == null)
            {
                // Thrown before any field is set, so no instance ever exists without a trace.
                throw new FMAException
                    (FMAExceptionType.Error,
                    FMAExceptionCause.Internal,
                    "Trace not found."
                    );
            }

            this.trace = trace;
        }

        // エラーIDに適合ドライバ情報を入れる
        private SCASUPPORT_CHKINF[] SCASUPPORT_CHECKLIST = new SCASUPPORT_CHKINF[] {  
                                          new SCASUPPORT_CHKINF("InstallVer_SOP.dll",                  false, 0x01, false, 3), 
                                          new SCASUPPORT_CHKINF("InstallVer_TWAIN.dll",                true,  0x02, false, 3), 
                                          new SCASUPPORT_CHKINF("InstallVer_ISIS.dll",                 true,  0x04, true,  2), 
                                          new SCASUPPORT_CHKINF("InstallVer_HVRS.dll",                 true,  0x08, false, 1), 
                                          new SCASUPPORT_CHKINF("InstallVer_SVRS.dll",                 true,  0x10, false, 1),
                                          new SCASUPPORT_CHKINF("InstallVer_PAPER_STREAM_IP_TWAIN.dll",true,  0x20, false, 3), 
                                          new SCASUPPORT_CHKINF("InstallVer_PAPER_STREAM_IP_ISIS.dll", true,  0x40, false, 3)  
                                      };

        /// <summary>
        /// FTSCINFOを実行し機器インベントリファイルを作成する
        /// </summary>
        /// <param name="strXMLOutputFolder">機器インベントリファイルの出力先</param>
        /// <param name="uiDrvErrList">ドライバエラーリスト</param>
        /// <returns>戻り値</returns>
        public FMClientInfoDef.FMFTSCStatus FTSC_GetDevInfo(string strXMLOutputFolder, out UInt32 uiDrvErrList)
        {
            string method = "FMInventoryFTSC.FTSC_GetDevInfo";
            string strExe;
            string strTempolaryFolder;
            string outputFile;
            string param;

            // Starting value; it is also what gets returned when the tool exits with a code other
            // than 0, 1 or -1, e.g. exit code 2 gives OFForBUSY.
            FMClientInfoDef.FMFTSCStatus iRtn = FMClientInfoDef.FMFTSCStatus.OFForBUSY;
            trace.Info(method, string.Format("Start. folder={0}", strXMLOutputFolder));
            System.Diagnostics.Trace.WriteLine("▼ FTSC_GetDevInfo");

            try
            {
                // ftscinfo.exe path取得
                strExe = GetFTSCInfoExistPath();

                // When this fails the tool is never started and the caller gets DRV_NOT_AVAILABLE
                // together with the error mask in uiDrvErrList, e.g. 0x01 when the exe is missing
                // or 0x04 when only the ISIS check failed.
                if (!IsFtscAvailable(strExe, out uiDrvErrList))
                {
                    trace.Info(method, string.Format("End : FTSCINFO.exe don't have to start. result = {0}",
                                    FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE));
                    return FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE;
                }
                // 機器インベントリファイルの出力先
                strTempolaryFolder = Path.GetDirectoryName(strXMLOutputFolder);

                // 出力ファイル名
                outputFile = Path.GetFileNameWithoutExtension(strXMLOutputFolder);

                // strXMLOutputFolder is split as a file path: for C:\inv\dev.xml the folder is
                // C:\inv and the name is dev. The folder is created when it is missing so the tool
                // has somewhere to write.
                if (!Directory.Exists(strTempolaryFolder))
                {
                    Directory.CreateDirectory(strTempolaryFolder);
                }

                int lTimeout;

                FMADeviceSettingXml settings;
                // Any failure reading the device settings falls back to the built-in argument
                // template.
                try
                {
                    settings = new FMADeviceSettingXml(trace);
                    param = settings.ScannerTool_Param;
                }
                catch
                {
                    param = FTSCINFO_PARAM;
                }

                trace.Info(method, string.Format("param={0}", param));

                // With the default template, folder C:\inv and name dev, the arguments become
                // -path "C:\inv" -n dev -Silent -ow -AllInfo. A template from settings without the
                // placeholders is passed on unchanged.
                param = param.Replace("%temp%", strTempolaryFolder);
                param = param.Replace("%outputfile%", outputFile);

                FMAgentSettingXml config;
                try
                {
                    config = new FMAgentSettingXml();
                    lTimeout = config.ScannerTool_timeout;

                    // A zero setting is treated as unset and becomes 10000 ms.
                    if (lTimeout == 0)
                    {
                        lTimeout = FTSCINFO_TIMEOUT;
                    }
                }
                catch
                {
                    // 取れない場合は10000にする
                    lTimeout = FTSCINFO_TIMEOUT;
                }
                trace.Info(method, string.Format("File = {0} : Arg={1}", strExe, param));

                Process myProcess = new Process();

                myProcess.StartInfo.FileName = strExe;

				// ftscinfo.exeを実行する
                myProcess.StartInfo.Arguments = param;
                // Both settings keep any window of the tool from showing on the desktop.
                myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				// ローカルアプリのみ起動されたくない為non displayで起動する
                myProcess.StartInfo.CreateNoWindow = true;

                // A failure to start raises Win32Exception, which the handler below turns into a
                // result by its native error code.
                myProcess.Start();

                trace.Info(method, string.Format("Waiting. MaxWaitTime={0}", lTimeout));

                // ftscinfo.exeの処理が完了するのを待機
                if (myProcess.WaitForExit(lTimeout))
                {
                    // ftscinfo.exe結果を取得する
                    int iExitCode = myProcess.ExitCode;


                    // Exit code 0 maps to ONLINE, 1 to OFForBUSY and -1 to ERROR; only the ERROR
                    // case writes an error to the trace.
                    if (iExitCode == 0)
                    {
                        // オンライン
                        iRtn = FMClientInfoDef.FMFTSCStatus.ONLINE;
                        trace.Info(method, string.Format("ExitCode={0}", iExitCode));
                    }
                    else if (iExitCode == 1)
                    {
                        // オフラインとBusy
                        iRtn = FMClientInfoDef.FMFTSCStatus.OFForBUSY;
                    }
                    else if (iExitCode == -1)
                    {
                        // FTSCINFO 実行失敗
                        iRtn = FMClientInfoDef.FMFTSCStatus.ERROR;
                        trace.Error(method, "ftscinfo.exe error.");
                    }
                    trace.Info(method, string.Format("ExitCode={0} iOnline={1}", iExitCode, iRtn));
                }
                else
                {
                    // A timeout is reported the same way as an offline or busy scanner. The
                    // process is then killed, and a failed kill, e.g. because it exited in the
                    // meantime, is only logged.
                    iRtn = FMClientInfoDef.FMFTSCStatus.OFForBUSY;
                    trace.Info(method, "timeout.");
                    //プロセスが終了しない場合は、強制的に終了させる
                    try
                    {
                        trace.Info(method, "Try to kill ftscinfo.exe");
                        myProcess.Kill();
                        trace.Info(method, "Killed ftscinfo.exe");
                    }
                    catch
                    {
                        trace.Info(method, "Failed Kill ftscinfo.exe");
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                // Native code 2 (file not found) becomes ErrorNoDriver and 5 (access denied)
                // becomes Internal; any other code is rethrown unchanged.
                trace.Error(method, string.Format("Win32Exception. NativeErrorCode={0}", e.NativeErrorCode));
                trace.Exception(method, e);
                if (e.NativeErrorCode == 2)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.ErrorNoDriver);
                }
                else if (e.NativeErrorCode == 5)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.Internal);
                }
                else
                {
                    throw;
                }
            }
            catch (FMAException e)
            {
                // FMAException is logged and rethrown; exception types not caught here reach the
                // caller unlogged.
                trace.Error(method, string.Format("FMAException. Cause={0}", e.Cause));
                trace.Exception(method, e);
                throw;
            }
            return iRtn;
        }

        /// <summary>
        /// FtscAvailable Driverのインストールチェック
        /// </summary>
        /// <returns>結果 true:Driverあり  false:Driverなし </returns>
        public bool IsFtscAvailable(string strFtscPath, out UInt32 uiDrvErrList)
        {
            string method = "FMInventoryFTSC.IsFtscAvailable";
            trace.Info(method, string.Format("Start. EXEPath={0}", strFtscPath));
        
            bool bResult = false;
            // Cleared first so the out value is defined on every return path, including the
            // exception path.
            uiDrvErrList = 0;

            // A missing exe returns false with mask 0x01 before any driver DLL is checked.
            try
            {             
                // FTSCINFO 存在チェック
                if (!File.Exists(strFtscPath))
                {
                    // FTSC機器が存在しなかった場合、機器インベントリ取得を行わずに処理終了。
                    uiDrvErrList = 0x00000001;
                    trace.Info(method, string.Format("End : ftscinfo.exe is nothing. ErrorList={0}, result={1}",
                        uiDrvErrList, bResult));

                    return bResult;
                }

                // OEM_DRV_CHECK_SKIP MASKしていないOEM仕様のチェック
                uiDrvErrList = GetUiDrvErrList(uiDrvErrList);

                // True only when the exe exists and every checklist entry that is not skipped
                // passed.
                if (uiDrvErrList == 0)
                {
                    // FTSCINFO利用可能
                    bResult = true;
                }
                trace.Info(method, string.Format("End : Success. ErrorList={0}, result={1}",
                        uiDrvErrList, bResult));
            }
            catch (Exception e)
            {
                // このチェックでエラーが発生した場合、FTSCINFO取得が正常に出来る可能性が有るので、
                // 動作が仕様に満たないドライバであっても取得してみる。
                trace.Info(method, string.Format("End : Exception. ErrorList={0}, result={1}",
                        uiDrvErrList, bResult));
                // An exception leaves bResult false, so FTSC_GetDevInfo does not start the tool;
                // if GetUiDrvErrList itself threw, the mask stays 0.
                trace.Exception(method, e);
            }

            return bResult; 
        }

        /// <summary>
        ///  DVCASUPPORTを含んだUI_DRV_ERR_LISTを取得する
        /// </summary>
        /// <param name="currentUiErrList"> コール時のUI_DRV_ERR_LIST HW機器の制御に問題がある場合以外使用しない</param>
        /// <returns> UI_DRV_ERR_LIST </returns>
        public UInt32 GetUiDrvErrList(UInt32 currentUiErrList)
        {
            string method = "FMInventoryFTSC.GetUiDrvErrList";
            trace.Info(method, string.Format("Start. ErrorList={0}", currentUiErrList));

            UInt32 ulSkipVer = 0;
            // The result starts from the caller's mask, and failed checks only OR bits into it, so
            // bits already set are kept.
            UInt32 ulRet = currentUiErrList;

            // The check DLLs are looked up in an Extdll folder next to the running assembly.
            string strStiPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Extdll");

            // When the exe is missing the mask is replaced by 0x01 rather than ORed, so bits
            // passed in by the caller are dropped; the DLL checks below still run.
            string strPath = GetFTSCInfoExistPath();
            if (!File.Exists(strPath))
            {
                //Error code in case of FTSCINFO not exists
                ulRet = 0x00000001; 
            }         

            // 設定ファイルから OEM_DRV_CHECK_SKIP値 取得 
            FMAgentSettingXml settings;
            // A bit set in the skip mask skips the checklist entry with the same bit, e.g. 0x0C
            // skips the ISIS and HVRS entries. If the setting can't be read, the mask is 0 and
            // every entry is checked.
            try
            {
                settings = new FMAgentSettingXml();
                ulSkipVer = (UInt32)settings.ScannerTool_SkipDriverCheck;
            }
            catch (Exception e)
            {
                ulSkipVer = 0x000000;
                trace.Info(method, string.Format("Exception. SKipMask={0}", ulSkipVer));
                trace.Exception(method, e);
            }

            // 接続されているSTIデバイス名前の取得
            System.Collections.ArrayList strSTIDeviceList = new System.Collections.ArrayList();

            // When no STI device name is found, one "UnKnown" entry is added so the
            // device-dependent checks still run once.
            FMInventorySTI.GetSTIDeviceName(strSTIDeviceList, trace);
            if (strSTIDeviceList.Count == 0)
            {
                strSTIDeviceList.Add("UnKnown");
            }

            // ドライバチェック
            foreach (SCASUPPORT_CHKINF chkinf in SCASUPPORT_CHECKLIST)
            {
                string strDllChkPath = Path.Combine(strStiPath, chkinf.strDllName);
                // Only entries whose bit is clear in the skip mask are checked.
                if ((ulSkipVer & chkinf.uiChkBit) == 0)
                {
                    // For device-dependent entries the scanner name is set in the environment
                    // before each DLL call. The first device that fails sets the bit and ends the
                    // loop, so the bit means at least one device failed.
                    if (chkinf.bNeedEnv == true)
                    {
                        foreach (string strKeyDev in strSTIDeviceList)
                        {
                            // 環境変数設定
                            FMACommonLib.SetScannerNameToEnv(strKeyDev);

                            // デバイス依存必要ありのチェック
                            if (CallChkDll(strDllChkPath, chkinf.bChkExist, chkinf.operationalSupportLV) == false)
                            {
                                // チェック不可
                                ulRet |= chkinf.uiChkBit;
                                trace.Info(method, string.Format("CheckDll Failed. CheckDllPath={0}, uiDrvErrList={1}", strDllChkPath, ulRet));

                                // Leaving the loop here means the remaining device names are not
                                // checked for this entry.
                                break;
                            }
                            else
                            {
                                // チェック成功
                                trace.Info(method, "CheckDll : OK.");
                            }
                        }
                    }
                    else
                    {
                        // デバイス依存無しチェック
                        if (CallChkDll(strDllChkPath, chkinf.bChkExist, chkinf.operationalSupportLV) == false)
                        {
                            // チェック不可
                            ulRet |= chkinf.uiChkBit;
                            // A device-independent entry is checked once, and its bit is set if
                            // that check fails.
                            trace.Info(method, string.Format("CheckDll Failed. CheckDllPath={0}, uiDrvErrList={1}",
                                strDllChkPath, ulRet));
                        }
                        else
                        {
                            // チェック成功
                            trace.Info(method, "CheckDll : OK.");
                        }
                    }
                }
            }

            trace.Info(method, string.Format("End : Success. uiDrvErrList={0}", ulRet));

            return ulRet;
        }

        /// <summary>
        /// CheckDllのコール
        /// </summary>
        /// <param name="strDllFullPath">dllのフルパス</param>
        /// <param name="chkExist">true:VER取得チェックをする。false:VER取得チェックはしない</param>
        /// <returns>チェック結果  true:OK false:結果NG</returns>
        private bool CallChkDll(string strDllFullPath, bool chkExist, int checkSupportLV)
        {
            string method = "FMInventoryFTSC.CallChkDll";
            trace.Info(method, string.Format("Start. DllPath={0}, exists={1}, checkSupportLV={2}",
                strDllFullPath, chkExist, checkSupportLV));

            // Starts as a failure, so the install-version path and the support-level test are the
            // only ways to pass.
            bool bRet = false;
            string pInstallVersion = "";
            string pInstallDate = "";
            int iCheckResult = 0;

            try
            {
                // When chkExist is set, an install-version query that returns 1 passes at once
                // without the support level being read; any other result falls through to the
                // support-level test.
                if (chkExist == true)
                {
                    // INSTALL_VERSION取得可能かどうかチェック
                    iCheckResult = CallExtVLDll.callgetInstallVersion(strDllFullPath, out pInstallVersion, out pInstallDate);

                    trace.Info(method, string.Format("callgetInstallVersion() result={0}", iCheckResult));

                    if (iCheckResult == 1)
                    {
                        // 取得できていればOKにする
                        trace.Info(method, "End : Result=True");
                        return true;
                    }
                }

                // SCAからSupportLevel取得
                iCheckResult = CallExtVLDll.callgetSCASupportLevel(strDllFullPath);

                // Passes when the result is not negative (high bit clear) and at least the entry's
                // level. For example, a result of 2 passes the ISIS entry (level 2) but fails the
                // TWAIN entry (level 3).
                if (((iCheckResult & 0x80000000) == 0) && (iCheckResult >= checkSupportLV))
                {
                    bRet = true;
                }
            }
            catch (Exception e)
            {
                // このチェックでエラーが発生した場合、FTSCINFO取得が正常に出来る可能性が有るので、
                // 動作が仕様に満たないドライバであっても取得してみる。
                trace.Info(method, "This error ignore.");
                // An exception counts as a failed check, so the caller sets this entry's bit.
                trace.Exception(method, e);
            }

            trace.Info(method, string.Format("End : Result={0}", bRet));
            return bRet;
        }

        /// <summary>
        /// FTSCINFO.exeのフルパスを取得
        /// </summary>
        /// <returns>FTSCINFO.exeのフルパス</returns>
        public string GetFTSCInfoExistPath()
        {
            // The built path is not checked here; callers test it with File.Exists.
            string strKeyVal = string.Empty;

            string strPath = string.Empty;
            // The path is based on the windir environment variable.
            strPath = System.Environment.GetEnvironmentVariable("windir");


            // Subfolder from the device settings file, or the built-in SOP subfolder when the file
            // can't be read.
            FMADeviceSettingXml settings;
            try
            {
                settings = new FMADeviceSettingXml(trace);
                strKeyVal = settings.ScannerTool_Subfolder;
            }
            catch
            {
                strKeyVal = SOP_SUBFOLDER;
            }

            // With the defaults and windir C:\Windows, the result is
            // C:\Windows\twain_32\Fjscan32\SOP\ftscinfo.exe.
            strPath = Path.Combine(strPath, strKeyVal);

            
            // The settings file is read a second time for the exe name, and only a failure on this
            // read falls back to the built-in name.
            try
            {
                FMADeviceSettingXml settings2 = new FMADeviceSettingXml(trace);
                strKeyVal = settings2.ScannerTool_Exename;
            }
            catch
            {
                strKeyVal = FTSCINFO_NAME;
            }
            strPath = Path.Combine(strPath, strKeyVal);

            return strPath;
        }
    // PSIP Network スキャナ状態の取得
    public int GetPSIPNetScannerStatus()
    {
        // Runs the tool with only the network switch and hands its exit code back unchanged.
        string method = "FMInventoryFTSC.GetPSIPNetScannerStatus";
        trace.Info(method, "Start.");

        string strExe;
        int lTimeout;
        int iExitCode = 16;        // 失敗時を想定して１６で初期化

        try
        {
            // ftscinfo.exe path取得
            strExe = GetFTSCInfoExistPath();
    
            FMAgentSettingXml config;
            try
            {
                config = new FMAgentSettingXml();
                lTimeout = config.ScannerTool_timeout;
                if (lTimeout == 0)
                {
                    lTimeout = FTSCINFO_TIMEOUT;
                }
            }
            catch
            {
                // 取れない場合は10000にする
                lTimeout = FTSCINFO_TIMEOUT;
            }

            trace.Info(method, string.Format("strExeFullPath={0}", strExe ));

            Process myProcess = new Process();

            // No output path is passed in this mode; only the exit code is used.
            myProcess.StartInfo.FileName = strExe;

            // ftscinfo.exeを実行する （Network指定）
            myProcess.StartInfo.Arguments = FTSCINFO_PSIPNET_PARAM;
            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // ローカルアプリのみ起動されたくない為non displayで起動する
            myProcess.StartInfo.CreateNoWindow = true;

            myProcess.Start();

            trace.Info(method, string.Format("Waiting. MaxWaitTime={0}", lTimeout));

            // ftscinfo.exeの処理が完了するのを待機
            if (myProcess.WaitForExit(lTimeout))
            {
                // ftscinfo.exe結果を取得する
                iExitCode = myProcess.ExitCode;         
            }
            else
            {
                // A timeout returns 1, and the process is killed; a failed kill is only logged.
                iExitCode = 1;
                trace.Info(method, "timeout.");
                //プロセスが終了しない場合は、強制的に終了させる
                try
                {
                    trace.Info(method, "Try to kill ftscinfo.exe");
                    myProcess.Kill();
                    trace.Info(method, "Killed ftscinfo.exe");
                }
                catch
                {
                    trace.Info(method, "Failed Kill ftscinfo.exe");
                }
            }
        }
        catch (System.ComponentModel.Win32Exception e)
        {
            // Unlike FTSC_GetDevInfo, every exception here is swallowed and turned into 1, so
            // callers only ever see an exit code.
            trace.Error(method, string.Format("Win32Exception. NativeErrorCode={0}", e.NativeErrorCode));
            trace.Exception(method, e);
            iExitCode = 1;
        }
        catch (FMAException e)
        {
            trace.Error(method, string.Format("FMAException. Cause={0}", e.Cause));
            trace.Exception(method, e);
            iExitCode = 1;
        }
        catch (Exception e)
        {
            trace.Exception(method, e);
            iExitCode = 1;
        }

        trace.Info(method, string.Format("End. result={0}", iExitCode ));
        return iExitCode;
    }
  }
}
