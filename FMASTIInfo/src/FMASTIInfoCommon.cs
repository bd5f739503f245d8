/*
 * Decides whether scanners and installed driver modules are supported by the agent. It also
 * provides the shared helpers the STI info code uses for file paths, type conversions and trace
 * logging. Vendor names are classified first against the fixed own-vendor constant and then
 * against the supported-vendor list. Model names are matched through a device-setting object, with
 * a retry after trailing model suffixes are stripped. SOP and SCA support are judged by calling
 * InstallVer DLLs in the ExtDll folder under the agent install location and comparing the level
 * they report with a required minimum. Every trace writer swallows logging failures, so diagnostic
 * output never changes a result.
 */
using System;
using System.IO;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// STIスキャナ補助プログラム共通クラス。
    /// </summary>
    class FMASTIInfoCommon
    {
        /// <summary>
        /// STI VendorName
        /// </summary>
        public const string STI_VENDOR_NAME    = "pelvitia";

        /// <summary>
        /// PhysInfo(usb)
        /// </summary>
        public const string PHYSINFO_USB       = "USB";

        /// <summary>
        /// PhysInfo(scsi)
        /// </summary>
        public const string PHYSINFO_SCSI      = "SCSI";

        /// <summary>
        /// 前回取得STI情報ファイル名。
        /// </summary>
        public const string PREV_DEVICESCANNERINFO_FILENAME = "FMASTIPrevDeveiceInfo.inf";

        /// <summary>
        /// ModelSuffix 固定値。
        /// </summary>
        private const string DEF_MODEL_SUFFIX = "j,d,i,e,a";

        /// <summary>
        /// InstallVer_SOP.dll
        /// </summary>
        private const string SOP_INSTALLVER_DLLNAME = "InstallVer_SOP.dll";

        /// <summary>
        /// ExtDll文字列
        /// </summary>
        private const string INSTALLVER_DLL_DIRNAME = "ExtDll";

        /// <summary>
        /// 非対応を表す環境変数名。
        /// </summary>
        private const string ENV_NAME_NOTSUPPORT    = "NotSupport";

        /// <summary>
        /// Unknownを表す環境変数名。
        /// </summary>
        private const string ENV_NAME_UNKNOWN       = "Unknown";

        /// <summary>
        /// InstallDir
        /// </summary>
        private const string INSTALLDIR_EXTDLLDIR   = "%EXTDLLDIR%";

        /// <summary>
        /// ScannerName
        /// </summary>
        private const string DEVICENAME_SCANNERNAME = "%SCANNERNAME%";

        /// <summary>
        /// 前回スキャナデバイス情報パス。
        /// </summary>
        /// <returns>前回スキャナデバイス情報パス。</returns>
        public static string GetPreSTIInfoFilePath()
        {
            // Path.Combine inserts a separator when the common app location lacks a trailing one,
            // so the file always sits directly in that folder.
            return Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), PREV_DEVICESCANNERINFO_FILENAME);
        }

        /// <summary>
        /// 前回スキャナデバイス情報(復旧ログ)パス。
        /// </summary>
        /// <returns>前回スキャナデバイス情報(復旧ログ)パス。</returns>
        public static string GetPreSTIInfoMaintenanceInfoPath()
        {
            // The logs folder is added by plain concatenation before Path.Combine. The file
            // therefore lands inside logs only when GetAgentCommonAppLocation returns a path
            // ending in a separator; otherwise "logs" is glued onto the last folder name.
            return Path.Combine(FMACommonLib.GetAgentCommonAppLocation() + "logs\\", PREV_DEVICESCANNERINFO_FILENAME);
        }

        /// <summary>
        /// VendorNameが自社製品かチェック。
        /// </summary>
        /// <param name="vendorName">スキャナドライバ情報から取得したVendorName。</param>
        /// <returns>判定結果。</returns>
        public static bool IsVendorPelvitiaScanner(string vendorName)
        {
            const string methodName = "FMASTIInfoCommon.IsVendorPelvitiaScanner";
            WriteDetailTraceLog(methodName, "Start.");

            WriteDetailTraceLog(methodName, "In VendorName = " + vendorName);

            // Only the input is lower-cased, so the match is case-insensitive only because
            // STI_VENDOR_NAME is already lower case. A null vendorName throws
            // NullReferenceException here with no catch, and that exception also escapes
            // ConvertToVendorType.
            if (vendorName.ToLower() == STI_VENDOR_NAME)
            {
                WriteDetailTraceLog(methodName, "End : VendorName is pelvitia");
                return true;
            }

            WriteDetailTraceLog(methodName, "End: VendorName is other Products.");
            return false;
        }

        /// <summary>
        /// Agentが対応しているVendorNameかチェック。
        /// </summary>
        /// <param name="vendorName">VendorName</param>
        /// <returns>判定結果</returns>
        public static bool IsVendorSupported(string vendorName)
        {
            const string methodName = "FMASTIInfoCommon.IsVendorSupported";
            WriteDetailTraceLog(methodName, "Start.");
            WriteDetailTraceLog(methodName, "In VendorName = " + vendorName);

            try
            {
                // A new support-list object is built on every call. Any exception while building
                // it or matching the name is logged and reported as unsupported instead of being
                // thrown.
                FMASTIInfoSupportScanner cls = new FMASTIInfoSupportScanner();
                return cls.IsMatchedSupportVendorName(vendorName);
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 補助プログラムの動作モードを取得する。
        /// </summary>
        /// <returns>補助プログラムの動作モード。</returns>
        public static int GetScannerSupportMode()
        {
            const string methodName = "FMASTIInfoCommon.GetScannerSupportMode";
            WriteDetailTraceLog(methodName, "Start.");

            // Zero is returned both on failure and when the setting really holds 0, so callers
            // cannot tell a read error from a configured zero.
            int nMode = 0;
            try
            {
                FMAgentSettingXml agentSetting = new FMAgentSettingXml();
                nMode = agentSetting.FMASTISupportMode_ScannerSupportType;
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                return 0;
            }

            WriteDetailTraceLog(methodName, "End : Result = " + nMode.ToString());
            return nMode;
        }


        /// <summary>
        /// StiInstallPathを相対パス→絶対パスに変更
        /// </summary>
        /// <param name="sourcePath">sourcePath</param>
        /// <returns>targetPath</returns>
        public static string ConvertInstallPath(string sourcePath)
        {
            const string methodName = "FMASTIInfoCommon.ConvertInstallPath";
            WriteDetailTraceLog(methodName, "Start.");

            // The %EXTDLLDIR% token is replaced case-sensitively, and every occurrence is
            // replaced. For example, "%EXTDLLDIR%\InstallVer_X.dll" becomes "<install
            // location>\ExtDll\InstallVer_X.dll", while text without the token is returned
            // unchanged. A null sourcePath throws.
            string targetPath = sourcePath.Replace(INSTALLDIR_EXTDLLDIR, Path.Combine(FMACommonLib.GetAgentInstallLocation(), INSTALLVER_DLL_DIRNAME));

            WriteDetailTraceLog(methodName, "End: Covert Result = " + targetPath);

            return targetPath;
        }

        /// <summary>
        /// ScannerType(数値)を文字列に変換。
        /// </summary>
        /// <param name="scannerType">scannerType</param>
        /// <returns>判定結果</returns>
        public static string ScannerTypeToString(uint scannerType)
        {
            // Only 1 maps to SCSI; 0, 2 and every other value map to USB.
            if (scannerType == 1u)
            {
                return PHYSINFO_SCSI;
            }
            else
            {
                return PHYSINFO_USB;
            }
        }

        /// <summary>
        /// ScannerType(文字列)を数値に変換
        /// </summary>
        /// <param name="strScannerType">strScannerType</param>
        /// <returns>scannerType。変換できない場合はUSBを返す</returns>
        public static ScannerType ToScannerType(string strScannerType)
        {
            // The comparison is exact and case-sensitive: "SCSI" gives SCSI, while "scsi", null or
            // an empty string give USB.
            if (strScannerType == PHYSINFO_SCSI)
            {
                return ScannerType.SCSI;
            }
            else
            {
                return ScannerType.USB;
            }
        }

        /// <summary>
        /// STI情報XMLのPhysTypeをXML内のScannerType値に変換
        /// </summary>
        /// <param name="scannerConnection">DeviceScannerInfoType</param>
        /// <returns>scannerType</returns>
        public static uint STIPhysTypeToScannerType(uint scannerConnection)
        {
            //STIInfoXmlPhysTypeScannerScsiInt(0: Int,1:SCSI,2:usb)

            if (scannerConnection == (uint)FMASTIInfoWin32.STI_HW_CONFIG.STI_HW_CONFIG_USB)
            {
                // Here the fallback runs the other way: only the USB hardware-config value maps to
                // USB, and any other connection value becomes SCSI.
                return (uint)ScannerType.USB;
            }
            else
            {
                return (uint)ScannerType.SCSI;
            }
        }

        /// <summary>
        /// VendorType(文字列)を数値に変換
        /// </summary>
        /// <param name="strVendorName">strScannerType</param>
        /// <returns>VendorType</returns>
        public static VendorType ConvertToVendorType(string strVendorName)
        {
            // The own-vendor check runs first, so a name equal to STI_VENDOR_NAME is OurProducts
            // even if the supported-vendor list also contains it. Names matching neither become
            // OtherProducts.
            if (IsVendorPelvitiaScanner(strVendorName))
            {
                return VendorType.OurProducts;
            }
            if (IsVendorSupported(strVendorName))
            {
                return VendorType.AllianceProducts;
            }
            return VendorType.OtherProducts;
        }

        /// <summary>
        /// 指定したデバイス名が指定パターンと一致するかチェック
        /// </summary>
        /// <param name="strScannerName">スキャナ名称</param>
        /// <param name="xmlDeviceName">XML:デバイス名称</param>
        /// <param name="scsiDeviceName">モデル名を含む名称</param>
        /// <returns>判定結果</returns>
        /// <remarks>デバイス名称のパターンは、xmlDeviceName+"_%SCANNERNAME%"である前提です</remarks>
        public static bool CheckEqualsDeviceName(string strScannerName, string xmlDeviceName, string scsiDeviceName)
        {

            // The %SCANNERNAME% token is replaced case-sensitively. For example, xmlDeviceName
            // "Foo_%SCANNERNAME%" with scanner name "x1" gives "Foo_x1".
            string devName = xmlDeviceName.Replace(DEVICENAME_SCANNERNAME, strScannerName);

            // Both sides are trimmed and lower-cased, so " foo_X1 " matches "Foo_x1". A null
            // scsiDeviceName or xmlDeviceName throws.
            if ( scsiDeviceName.Trim().ToLower() == devName.Trim().ToLower())
            {
                return true;
            }
            return false;
        }

        /* For Trace */
        /// <summary>
        /// トレースログ書き込み初期化。
        /// </summary>
        public static void TraceInitialize()
        {
            try
            {
                // Switches FMATrace output to the STIInfo prefix. A failure is swallowed, and
                // later writes then go wherever FMATrace was already pointing.
                FMATrace.TraceLogChage(FMATrace.TraceLogPrefix.STIInfo);
            }
            catch
            {
                /* Logger Exception is throw  */
            }
        }

        /// <summary>
        /// トレースログ書き込み。
        /// </summary>
        /// <param name="source">呼び出し元メソッド情報</param>
        /// <param name="message">メッセージ情報</param>
        public static void WriteInfoTraceLog(string source, string message)
        {
            try
            {
                // Messages are written as "source : message". Any exception from formatting or
                // writing is swallowed, so logging can be called from catch blocks without causing
                // a second failure.
                string writeMsg = string.Format("{0} : {1}", source, message);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, writeMsg);
            }
            catch
            {
                /* Logger Exception is throw  */
            }
        }

        /// <summary>
        /// トレースログ書き込み。
        /// </summary>
        /// <param name="source">呼び出し元メソッド情報</param>
        /// <param name="message">メッセージ情報</param>
        public static void WriteWarningTraceLog(string source, string message)
        {
            try
            {
                string writeMsg = string.Format("{0} : {1}", source, message);
                // Same format and exception swallowing as the info writer, at Warning level.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, writeMsg);
            }
            catch
            {
                /* Logger Exception is throw  */
            }
        }


        /// <summary>
        /// トレースログ書き込み。
        /// </summary>
        /// <param name="source">呼び出し元メソッド情報</param>
        /// <param name="message">メッセージ情報</param>
        public static void WriteDetailTraceLog(string source, string message)
        {
            try
            {
                string writeMsg = string.Format("{0} : {1}", source, message);
                // Detail-level writer used for the Start/End tracing in every method here;
                // failures are swallowed as in the other writers.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, writeMsg);
            }
            catch
            {
                /* Logger Exception is throw  */
            }
        }

        /// <summary>
        /// トレースログ書き込み。
        /// </summary>
        /// <param name="source">呼び出し元メソッド情報</param>
        /// <param name="message">メッセージ情報</param>
        public static void WriteErrorTraceLog(string source, string message)
        {
            try
            {
                string writeMsg = string.Format("{0} : {1}", source, message);
                // Error-level writer. The callers pass only ex.Message, except
                // SetScannerNameToEnv, which passes the full exception text.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, writeMsg);
            }
            catch
            {
                /* Logger Exception is throw  */
            }
        }

        /// <summary>
        ///  スキャナ機種名からモデル判定。
        /// </summary>
        /// <param name="parentFdsXml">FMADeviceSettingXml</param>
        /// <param name="strScannerMachineName">strScannerMachineName</param>
        /// <returns>判定結果</returns>
        public static bool CheckAgentSupportedScanner(FMADeviceSettingXml parentFdsXml, string strScannerMachineName)
        {
            const string methodName = "FMASTIInfoCommon.CheckAgentSupportedScanner";
            FMADeviceSettingXml fds = parentFdsXml;
            // guideCH ends up holding the lower-cased name the settings object accepted, or stays
            // empty when no name was accepted.
            string guideCH = string.Empty;
            string supportModelSuffix = string.Empty;

            string strModelName = string.Empty;

            WriteDetailTraceLog(methodName, "Start.");
            WriteDetailTraceLog(methodName, "Source Scanner MachineName = " + strScannerMachineName);

            // パラメータ確認
            // FMASTIModelSuffixList関連項目チェック
            try
            {
                WriteDetailTraceLog(methodName, "Ger Sufix.");
                // Support_Suffix supplies the comma-separated suffix list. An FMAException while
                // reading it falls back to DEF_MODEL_SUFFIX; any other exception type propagates
                // to the caller.
                supportModelSuffix = fds.Support_Suffix;
            }
            catch (FMAException ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                supportModelSuffix = DEF_MODEL_SUFFIX;
            }

            WriteDetailTraceLog(methodName, "Sufix = "+supportModelSuffix);

            // 名称含有チェック
            try
            {
                // The full lower-cased name is tried first. If the setter accepts it without
                // FMAException, guideCH takes that name and no suffix stripping happens.
                fds.Target_ModelName = strScannerMachineName.ToLower();
                // モデル名がマッチしているか比較
                guideCH = strScannerMachineName.ToLower();
            }
            catch (FMAException ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);

                // Each suffix is tested once, in list order, against the name as already
                // shortened. With j,d,i,e,a, "x100ai" loses "i" to give "x100a", then loses "a" to
                // give "x100". "x100ia" only loses "a", because "i" was tested before it became
                // the last character.
                string[] sufix = supportModelSuffix.Split(',');
                strModelName = strScannerMachineName.ToLower();
                for (int ii = 0; ii < sufix.Length; ii++)
                {
                    if (strModelName.EndsWith(sufix[ii], StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Removal starts at the last occurrence of the suffix text and drops
                        // everything from there to the end.
                        strModelName = strModelName.Remove(strModelName.LastIndexOf(sufix[ii]));
                    }
                }

                try
                {
                    // The stripped name is tried only once. A second FMAException means the model
                    // is not recognised, and the method returns false without reading the
                    // STI-support flag.
                    fds.Target_ModelName = strModelName;
                    WriteDetailTraceLog(methodName, strModelName + " is found ! Agent support this model...");

                    guideCH = strModelName;
               }
                catch (FMAException ex1) 
                {
                    WriteErrorTraceLog(methodName, ex1.Message);
                    return false;
            }
            }

            // An empty guideCH means the accepted name was itself empty, for example when the
            // machine name is an empty string.
            if (guideCH.Length != 0)
            {
                WriteDetailTraceLog(methodName, "Support this one.");

                // The flag is read after Target_ModelName has been set. A model flagged "1" is
                // reported as false, so true means a recognised model without that flag; any other
                // flag value, including empty, gives true.
                if (fds.Support_Model_STISupport == "1")
                {
                    WriteDetailTraceLog(methodName, "End : Found STI Supported Scanner.");
                    return false;
                }

                WriteDetailTraceLog(methodName, "End : Found Scanner.");
                return true;
            }

            WriteDetailTraceLog(methodName, "End : Agent not support Scanner.");
            return false;
        }


        /// <summary>
        /// SOPサポート状況を取得。
        /// </summary>
        /// <returns>取得結果。</returns>
        public static bool CheckSOPSupported()
        {
            const string methodName = "FMASTIInfoCommon.CheckSOPSupported";
            WriteDetailTraceLog(methodName, "Start.");

            // The DLL is always looked up under the ExtDll folder of the agent install location,
            // not under a path taken from settings.
            string strExtDllDir = Path.Combine(FMACommonLib.GetAgentInstallLocation(), INSTALLVER_DLL_DIRNAME);
            string strDLLPath = Path.Combine(strExtDllDir, SOP_INSTALLVER_DLLNAME);

            WriteDetailTraceLog(methodName, "SOP Install Ver Path = " + strDLLPath);
            // DLLのチェック
            if (File.Exists(strDLLPath) == false)
            {
                WriteDetailTraceLog(methodName, "End : DLL is notfound. Result = false.");
                return false;
            }

            // DLLのチェック
            if (File.Exists(strDLLPath) == false)
            {
                WriteDetailTraceLog(methodName, "End : DLL is notfound. Result = false.");
                return false;
            }

            // 対応状況を取得するDLLメソッドを呼ぶ
            try
            {
                int intRetCode = CallExtVLDll.callgetSCASupportLevel(strDLLPath);
                WriteDetailTraceLog(methodName, "Call GetSCASupportLevel() : Result = " + intRetCode.ToString());

                // The level must be non-negative and at least 3: for example, -1 or 2 give false,
                // and 3 or 4 give true. Masking with 0x80000000 promotes both operands to long, so
                // the mask test is non-zero only when intRetCode is negative.
                if ((intRetCode & 0x80000000) == 0 && intRetCode >= 3)
                {
                    // 対応済み
                    WriteDetailTraceLog(methodName, "SOP is Supported. ");
                    return true;
                }
                else
                {
                    WriteDetailTraceLog(methodName, "End : SOP is not Supported. Result = false.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                WriteDetailTraceLog(methodName, "End : SOP is not Supported. Result = false.");
                return false;
            }
        }

        /// <summary>
        /// DLL情報を確認する。
        /// </summary>
        /// <param name="strDLLPath">DLLパス。</param>
        /// <param name="supportLV">対応バージョン。</param>
        /// <returns>取得結果。</returns>
        private static bool CallChkDLL(string strDLLPath, int supportLV)
        {
            const string methodName = "FMASTIInfoCommon.CallChkDLL";
            bool ret = false;
            // 指定されたDLLがインストールされているかチェックする
            try
            {
                string getInstallVer = string.Empty;
                string getDispVer = string.Empty;
                // getInstallVer and getDispVer are used only for the trace line below; the
                // decision rests on the two return codes.
                int intRetCode = CallExtVLDll.callgetInstallVersion(strDLLPath, out getInstallVer, out getDispVer);

                WriteDetailTraceLog(methodName, "DLL Ret = " + intRetCode.ToString());

                // A return code of 1 ends the check with true, so a module that reports itself as
                // not installed does not count against support. The level check runs only for
                // other codes.
                if (intRetCode == 1)
                {
                    WriteDetailTraceLog(methodName, "End:dll ret is not installed. Result TRUE.");
                    return true;
                }

                WriteDetailTraceLog(methodName, "Install Ver = " + getInstallVer + "DispVer = " + getDispVer);

                intRetCode = CallExtVLDll.callgetSCASupportLevel(strDLLPath);
                WriteDetailTraceLog(methodName, "SCA Support Ret = " + intRetCode.ToString());

                // バージョン情報を取得する
                if ((intRetCode & 0x80000000) == 0 && intRetCode >= supportLV)
                {
                    WriteDetailTraceLog(methodName, "This Module is Supported.");
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                ret = false;
            }

            WriteDetailTraceLog(methodName, "Result = " + ret);
            return ret;
        }

        /// <summary>
        /// 指定したSCA対応のDLLのうち1つでもDLLが確認できた場合はSCA対応しているとみなす
        /// </summary>
        /// <param name="checkDrvList">チェック対象のDLL名一覧。</param>
        /// <param name="checkSupportLV">対応バージョン。</param>
        /// <returns>取得結果。</returns>
        private static bool CheckSCAVerDLL(string[] checkDrvList, int checkSupportLV)
        {
            const string methodName = "FMASTIInfoCommon.CheckSCAVerDLL";
            WriteDetailTraceLog(methodName, "Start.");
            string extDllDir = Path.Combine(FMACommonLib.GetAgentInstallLocation(), INSTALLVER_DLL_DIRNAME);
            // bAllResult starts true and can only be lowered. Absent files are skipped, so an
            // empty list, or a list with no file present, returns true. Any present DLL whose
            // CallChkDLL result is false makes the whole result false even when others pass.
            bool bAllResult = true;

            try
            {
                bool ret = false;
                foreach (string strCheckDrvName in checkDrvList)
                {
                    string checkDLLPath = Path.Combine(extDllDir, strCheckDrvName);
                    if (File.Exists(checkDLLPath) == false)
                    {
                        WriteDetailTraceLog(methodName, "DLL is NotFound. Next Search... DLLPath = " + checkDLLPath);
                        continue;
                    }
                    // 見つけたDLLごとにSCA対応しているかどうかを判定する。
                    ret = CallChkDLL(checkDLLPath, checkSupportLV);
                    // The loop does not stop at the first failure, so every present DLL is still
                    // called and logged.
                    if (ret == false)
                    {
                        // SCA非対応という確認ができたら結果チェック用変数に未対応を記録しておく。
                        bAllResult = ret;
                    }
                    WriteDetailTraceLog(methodName, "DLL Result = " + ret);
                }
            }
            catch (Exception ex)
            {
                // Only failures outside CallChkDLL reach here, because CallChkDLL catches its own
                // exceptions.
                WriteErrorTraceLog(methodName, ex.Message);
                WriteDetailTraceLog(methodName, "End : SCA is not Supported. Result = false.");
                return false;
            }

            WriteDetailTraceLog(methodName, "Check Result = " + bAllResult);
            return bAllResult;
        }

        /// <summary>
        /// 指定機種のSCAサポート確認に必要なDLLのバージョンをチェックして、対応しているか返す。
        /// </summary>
        /// <param name="targetMachineName">対象機器名。</param>
        /// <returns>取得結果。</returns>
        public static bool CheckSCASupportedForSetEnv(string targetMachineName)
        {
            const string methodName = "FMASTIInfoCommon.CheckSCASupportedForSetEnv";
            WriteDetailTraceLog(methodName, "Start.");

            // 環境変数に対象Scannerをセットする
            SetScannerNameToEnv(targetMachineName);

            // The scanner name is put into the environment before the ISIS DLL is checked against
            // the ISIS level. An exception from SetScannerNameToEnv propagates out of this method.
            // An empty name skips the environment step, but the check still runs.
            return CheckSCAVerDLL(CHECKNEEDENVDLLLIST, (int)InstallVersionDLLLevel.ISIS);
        }

        /// <summary>
        /// SCAサポート状況を取得。
        /// </summary>
        /// <returns>取得結果。</returns>
        public static bool CheckSCASupported()
        {
            // Checks the HVRS and SVRS InstallVer DLLs against the SVRS level. Under the
            // all-present-must-pass rule, the result is true when neither file exists.
            const string methodName = "FMASTIInfoCommon.CheckSCASupported";
            WriteDetailTraceLog(methodName, "Start.");

            // 対応を確認するDLL（旧SCAモデル判定用）
            // InstallVer_HVRS.dll
            // InstallVer_SVRS.dll
            return CheckSCAVerDLL(CHECKOLDDLLLIST, (int)InstallVersionDLLLevel.SVRS);
        }

        /// <summary>
        /// SCAサポート状況を取得。Windows10以降は新しいバージョンに未対応機器の判定となっている。
        /// </summary>
        /// <returns>取得結果。</returns>
        public static bool CheckSCASupportedForNewerVL()
        {
            // Checks the three DLLs in CHECKDLLLIST against the PSIP level with the same rule, so
            // an install with none of them present also yields true.
            const string methodName = "FMASTIInfoCommon.CheckSCASupportedForNewerVL";
            WriteDetailTraceLog(methodName, "Start.");

            // 対応を確認するDLL（モデル判定用）
            // InstallVer_TWAIN.dll
            // InstallVer_PAPER_STREAM_IP_TWAIN.dll
            // InstallVer_PAPER_STREAM_IP_ISIS.dll
            return CheckSCAVerDLL(CHECKDLLLIST, (int)InstallVersionDLLLevel.PSIP);
        }

        /// <summary>
        /// Scanner名称をシステムに登録。
        /// </summary>
        /// <param name="strScannerName">スキャナ名。</param>
        public static void SetScannerNameToEnv(string strScannerName)
        {
            const string methodName = "FMASTIInfoCommon.SetScannerNameToEnv";
            WriteDetailTraceLog(methodName, "Start.");

            try
            {
                WriteDetailTraceLog(methodName, "In Scanner Name = " + strScannerName);

                // A null or empty name returns before the common library is called, so nothing is
                // written to the environment.
                if (String.IsNullOrEmpty(strScannerName))
                {
                    WriteDetailTraceLog(methodName, "End : ScannerName is NULL or Empty.");
                    return;
                }

                WriteDetailTraceLog(methodName, "Call FMACommonLib.SetScannerNameToEnv.");
                FMACommonLib.SetScannerNameToEnv(strScannerName);

                WriteDetailTraceLog(methodName, "End.");
            }
            catch (Exception e)
            {
                // Unlike most methods here, this one logs the full exception text and rethrows, so
                // callers such as CheckSCASupportedForSetEnv see the failure.
                WriteErrorTraceLog(methodName, "Exception : " + e.ToString());
                throw;
            }
        }

        /// <summary>
        /// 文字列をVendorTye列挙体に変換。
        /// </summary>
        /// <param name="strVendorType">文字列。</param>
        /// <returns>VendorType列挙体。</returns>
        public static VendorType StringToVendorType(string strVendorType)
        {
            try
            {
                // Parse failures are caught below. For example, "abc", null and "99999999999"
                // (overflow) all give Unknown, and so does any number that matches no listed
                // member.
                int intVendorType = Int32.Parse(strVendorType);

                if (intVendorType == (int)VendorType.OurProducts)
                {
                    return VendorType.OurProducts;
                }
                else if (intVendorType == (int)VendorType.AllianceProducts)
                {
                    return VendorType.AllianceProducts;
                }
                else if (intVendorType == (int)VendorType.OtherProducts)
                {
                    return VendorType.OtherProducts;
                }
                else
                {
                    return VendorType.Unknown;
                }
            }
            catch
            {
                return VendorType.Unknown;
            }
        }

        /// <summary>
        /// 文字列をPreSupportTye列挙体に変換。
        /// </summary>
        /// <param name="strPreSupportType">文字列。</param>
        /// <returns>PreSupportTye列挙体。</returns>
        public static PreSupportType StringToPreSupportType(string strPreSupportType)
        {
            try
            {
                // Same pattern as StringToVendorType: non-numeric, null, overflowing or unmatched
                // input gives PreSupportType.Unknown.
                int intPreSupportType = Int32.Parse(strPreSupportType);

                if (intPreSupportType == (int)PreSupportType.SOP)
                {
                    return PreSupportType.SOP;
                }
                else if (intPreSupportType == (int)PreSupportType.Other)
                {
                    return PreSupportType.Other;
                }
                else
                {
                    return PreSupportType.Unknown;
                }
            }
            catch
            {
                return PreSupportType.Unknown;
            }
        }

        /// <summary>
        /// 文字列をInstallCheckKind列挙体に変換。
        /// </summary>
        /// <param name="strInstallCheckKind">文字列。</param>
        /// <returns>PreSupportTye列挙体。</returns>
        public static InstallCheckKind StringToInstallCheckKind(string strInstallCheckKind)
        {
            try
            {
                // Same pattern again: only the numeric values of CheckVL and CheckEXE are
                // recognised, and everything else gives InstallCheckKind.Unknown.
                int intInstallCheckKind = Int32.Parse(strInstallCheckKind);

                if (intInstallCheckKind == (int)InstallCheckKind.CheckVL)
                {
                    return InstallCheckKind.CheckVL;
                }
                else if (intInstallCheckKind == (int)InstallCheckKind.CheckEXE)
                {
                    return InstallCheckKind.CheckEXE;
                }
                else
                {
                    return InstallCheckKind.Unknown;
                }
            }
            catch
            {
                return InstallCheckKind.Unknown;
            }
        }
        /// <summary>
        /// 呼び出し対象のモジュールかチェックする。SOPに対応していない機種の判定に使われる
        /// 対応していない判定ではない。
        /// </summary>
        /// <param name="preSupportInfo">プレサポート対応状況情報。</param>
        /// <returns>取得結果。</returns>
        public static bool CheckCallSupportModule(FMASTIInfoPreSupportInfo preSupportInfo)
        {
            const string methodName = "FMASTIInfoCommon.CheckCallSupportModule";
            WriteDetailTraceLog(methodName, "Start.");

            // Every field must be usable before any file is touched. A null info, an Unknown type
            // or kind, or an empty check path or device name all return false. NeedDeviceName is
            // only tested for emptiness here.
            try
            {
                // チェック対象のモジュールが有効かどうかをチェックする
                if (preSupportInfo == null || preSupportInfo.PreSupportType == PreSupportType.Unknown || preSupportInfo.InstallCheckKind == InstallCheckKind.Unknown || String.IsNullOrEmpty(preSupportInfo.InstallCheckPath) || String.IsNullOrEmpty(preSupportInfo.NeedDeviceName))
                {
                    WriteDetailTraceLog(methodName, "End : Device is NotSupported.");
                    // 呼び出し対象外
                    return false;
                }

                // DLLのチェック
                if (File.Exists(preSupportInfo.InstallCheckPath) == false)
                {
                    WriteDetailTraceLog(methodName, "End : Check DLL is NotFound. InstallCheckPath = " + preSupportInfo.InstallCheckPath);
                    return false;
                }

                // Only CheckVL leads to a real check. CheckEXE falls through to false, so true
                // means the DLL at InstallCheckPath reports an installed module at SVRS level or
                // above.
                if (preSupportInfo.InstallCheckKind == InstallCheckKind.CheckVL)
                {
                    // SCA対応デバイスがインストールされているか確認する
                    return CheckSCASupportedDriverInstalled(
                        preSupportInfo.InstallCheckPath);
                }

                return false;
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                WriteDetailTraceLog(methodName, "End : not Supported. Result = false.");
                return false;
            }
        }

        /// <summary>
        /// SCACバードウェアの対応が可能かチェックする。OpenSCAN判定に情報に
        /// 記載されているチェックすべきDLLのバージョンチェックを行い、確認済みなら対応可能と判定する
        /// </summary>
        /// <param name="strCheckDLLPath">バージョンチェックすべきDLLのパス。</param>
        /// <returns>取得結果。</returns>
        private static bool CheckSCASupportedDriverInstalled(string strCheckDLLPath)
        {
            const string methodName = "FMASTIInfoCommon.CheckSCASupportedDriverInstalled";
            WriteDetailTraceLog(methodName, "Start.");

            // 現状のSCA対応状況を調査
            // 対応状況を取得するDLLメソッドを呼ぶ
            try
            {
                // インストールされている場合はバージョンをチェックする
                string getInstallVer = string.Empty;
                string getDispVer = string.Empty;
                // Here a return code of 1 gives false, the opposite of CallChkDLL, so a module
                // that reports itself as not installed never counts as support.
                int intRetCode = CallExtVLDll.callgetInstallVersion(strCheckDLLPath, out getInstallVer, out getDispVer);

                // 未インストールの判定、未インストールの場合は非対応の判定を返す。
                if (intRetCode == 1)
                {
                    WriteDetailTraceLog(methodName, "End: dll ret is not installed.");
                    return false;
                }

                // The minimum is fixed at the SVRS level, whichever DLL the pre-support info
                // names, and the same non-negative test as the other level checks applies.
                intRetCode = CallExtVLDll.callgetSCASupportLevel(strCheckDLLPath);
                WriteDetailTraceLog(methodName, "GetSCASupportLevel() ret = " + intRetCode.ToString());

                // バージョン情報を取得する
                if ((intRetCode & 0x80000000) == 0 && intRetCode >= (int)InstallVersionDLLLevel.SVRS)
                {
                    // 対応しているDLLが１つでも存在していたらOpen
                    WriteDetailTraceLog(methodName, "SCASupported.");
                    return true;
                }
                else
                {
                    WriteDetailTraceLog(methodName, "End: SCA is Not Supported.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                WriteErrorTraceLog(methodName, ex.Message);
                WriteDetailTraceLog(methodName, "End : not Supported. Result = false.");
                return false;
            }
        }

        /// <summary>
        /// SCA対応を確認すべき対象のDLL一覧
        /// </summary>
        private static string[] CHECKDLLLIST = { 
            "InstallVer_TWAIN.dll", 
            "InstallVer_PAPER_STREAM_IP_TWAIN.dll",
            "InstallVer_PAPER_STREAM_IP_ISIS.dll"
        };

        /// <summary>
        /// InstallVer_ISIS.dll。SCA対応機器の判定を確認すべきモデル判定専用DLL
        /// </summary>
        private static string[] CHECKNEEDENVDLLLIST = {
                "InstallVer_ISIS.dll"
        };

        /// <summary>
        /// 旧モデル判定用のスキャナ情報を取得するバージョンDLL一覧
        /// InstallVer_HVRS.dll
        /// InstallVer_SVRS.dll
        /// </summary>
        private static string[] CHECKOLDDLLLIST = {
                "InstallVer_HVRS.dll",
                "InstallVer_SVRS.dll"
        };
    }
}
