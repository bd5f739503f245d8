/*
 * Wraps named exports of external native libraries so callers get plain integers and strings. Each
 * public method traces its inputs, loads the library through DynCallDll in a using block, binds
 * one export to a private delegate, calls it, and returns the export's status code unchanged.
 * Methods with out parameters first set them empty, then fill them from StringBuilder buffers the
 * export writes into. Because the using block frees the library on return, every call reloads it
 * and no delegate outlives one method. The private delegates at the end fix each export's
 * signature and string marshaling.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 外部バージョンLibrary読み込み操作クラス
    /// </summary>
    public class CallExtVLDll
    {
        /// <summary>
        /// InstallVersion_～～.dllのgetInstallVersion呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="szInstVL">[OUT]バージョン番号文字列</param>
        /// <param name="szDispVL">[OUT]表示用バージョン番号文字列</param>
        /// <returns>バージョン状態（0=未導入；1=旧バージョン；2=新バージョン導入済み）-1はErr。</returns>
        public static int callgetInstallVersion(string dllPath, out string szInstVL, out string szDispVL)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                "call Dll=" + dllPath);

            // C# requires out parameters to be assigned on every path, and setting them empty here
            // is also what the caller receives when the status check below skips the copy.
            szInstVL = "";
            szDispVL = "";

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // These 512-character buffers set the capacity handed to the export; the delegate
                // gives them no MarshalAs, so, as the note at the delegate definitions explains,
                // they travel as ANSI text.
                StringBuilder szInstallVersion = new StringBuilder(512);
                StringBuilder szDisplayVersion = new StringBuilder(512);

                // getInstallVersion
                getInstallVersionDelegate getInstallVersion =
                    dyCall.GetFuncDelegate<getInstallVersionDelegate>("getInstallVersion");
                // The export fills both buffers and returns the version state; -1 comes from the
                // export itself, since this wrapper adds no error code of its own.
                int versionStat = getInstallVersion(szInstallVersion, szDisplayVersion);



                // Buffers are copied only for state 2, or for any state when the path ends with
                // InstallVer_ERG.dll; e.g. state 1 from another library returns empty strings,
                // while state 1 from that library returns whatever was written. The suffix test is
                // case-sensitive.
                if ((versionStat == 2) ||
                    ((dllPath.EndsWith("InstallVer_ERG.dll"))
                   )
                   )
                {
                    szInstVL = szInstallVersion.ToString();
                    szDispVL = szDisplayVersion.ToString();
                }

                FMATrace.TraceLogWrite(
                    FMATrace.TraceLogType.Detail,
                    "VL=" + szInstVL + " DispVL=" + szDispVL);

                // Returning inside the using block captures the value first, then FreeLibrary runs
                // before the caller gets it.
                return versionStat;
            }
        }

        /// <summary>
        /// InstallVersion_～～.dllのgetSAPInstallDir呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="strDir">[OUT]インストールディレクトリパス</param>
        /// <returns>0=証拠保全未導入(SAP Setup未実行)。1以上=SAP Setup済み。-1はErr。</returns>
        public static int callgetSAPInstallDir(string dllPath, out string strDir)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                "CallExtDll.callgetInstallVersion: Dll=" + dllPath);

            strDir = "";

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                StringBuilder szDir = new StringBuilder(512);

                // getSAPInstallDir
                getSAPInstallDirDelegate getSAPDir =
                    dyCall.GetFuncDelegate<getSAPInstallDirDelegate>("getInstallLocation");
                // The export looked up is getInstallLocation; the delegate type only fixes the
                // one-buffer signature.
                int liStat = getSAPDir(szDir);

                // Unlike callgetInstallVersion, the buffer is copied whatever the status, so a 0
                // or -1 may still come with text the export wrote.
                strDir = szDir.ToString();

                FMATrace.TraceLogWrite(
                    FMATrace.TraceLogType.Detail,
                    "CallExtDll.callgetSAPInstallDir: dir=" + strDir);

                return liStat; 
            }
        }


        /// <summary>
        /// InstallLevel_～～.dllのGetSCASupportLevel呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <returns>ｻﾎﾟｰﾄﾚﾍﾞﾙ番号。0=未導入時。-1はErr。</returns>
        public static int callgetSCASupportLevel(string dllPath)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                "call Dll=" + dllPath);

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // GetSCASupportLevel
                getSCASupportLevelDelegate supportLevel =
                    dyCall.GetFuncDelegate<getSCASupportLevelDelegate>("GetSCASupportLevel");
                // The export takes no arguments; the returned integer itself is the support level.
                int rtn = supportLevel();

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "rtn = " + rtn);

                return rtn;
            }
        }

        /// <summary>
        /// InstallVersion_～～.dllのExport_setting呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="dir">SAP環境導入ﾀﾞｲﾚｸﾄﾘのﾊﾟｽ</param>
        /// <param name="dspVL">外部ｿﾌﾄの表示用バージョン番号文字列</param>
        /// <param name="lcid"></param>
        /// <param name="detailMessage">[OUT]詳細メッセージ</param>
        /// <returns>0=未処理。1=ｴｸｽﾎﾟｰﾄ済み。-1はErr。</returns>
        public static int callExport_setting(
            string dllPath,
            string dir,
            string dspVL,
            int lcid,
            out string detailMessage)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                string.Format("CallExtDll.callExport_setting: Dll={0},dir={1},dspVL={2},lcid={3}",
                              dllPath, dir, dspVL, lcid));

            detailMessage = string.Empty;

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // 1025 characters leave room for 1024 characters plus a terminating null; the
                // delegate marks this buffer LPWStr, so the message comes back as UTF-16 while dir
                // and dspVL go in as ANSI strings.
                StringBuilder szDetailMessage = new StringBuilder(1024 + 1);

                // Export_setting
                Export_settingDelegate export =
                    dyCall.GetFuncDelegate<Export_settingDelegate>("Export_setting");
                // lcid is passed to the export unchanged.
                int rtn = export(dir, dspVL, lcid, szDetailMessage);
                // Copied whatever rtn is, so a -1 can carry an explanatory message.
                detailMessage = szDetailMessage.ToString();

                FMATrace.TraceLogWrite(
                    FMATrace.TraceLogType.Detail,
                    "CallExtDll.callExport_setting: detailMessage=" + detailMessage +
                    ",rtn = " + rtn);

                return rtn;
            }
        }

        /// <summary>
        /// InstallVersion_～～.dllのgetImportEnvVersion呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="szImpEnvVL">[OUT]import環境のﾊﾞｰｼﾞｮﾝ番号文字列</param>
        /// <returns>0=import環境導入なし。1以上=import環境あり。-1はErr。</returns>
        public static int callGetImportEnvVersion(string dllPath, out string szImpEnvVL)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                "CallExtDll.callGetImportEnvVersion: Dll=" + dllPath);

            szImpEnvVL = string.Empty;

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // Same 512-character ANSI buffer as the other version lookups.
                StringBuilder szImportEnvVersion = new StringBuilder(512);

                // getImportEnvVersion
                getImportEnvVersionDelegate GetIEnv =
                    dyCall.GetFuncDelegate<getImportEnvVersionDelegate>("getImportEnvVersion");
                int liStat = GetIEnv(szImportEnvVersion);

                // Copied whatever liStat is; a status of 0 may still return text the export wrote.
                szImpEnvVL = szImportEnvVersion.ToString();

                FMATrace.TraceLogWrite(
                    FMATrace.TraceLogType.Detail,
                    "CallExtDll.callGetImportEnvVersion: szImpEnvVL=" + szImpEnvVL +
                    ",rtn = " + liStat);

                return liStat;
            }
        }

        /// <summary>
        /// InstallVersion_～～.dllのVersioncheck_setting呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="szImpNewVL">import対象のﾊﾞｰｼﾞｮﾝ番号文字列</param>
        /// <param name="szImpOldVL">import環境のﾊﾞｰｼﾞｮﾝ番号文字列</param>
        /// <param name="szImpEnvVL">import環境のﾊﾞｰｼﾞｮﾝ番号文字列</param>
        /// <returns>-1以外=DLLの戻り値。0=False。1つ目:Setup未実行時、1=import可能、2つ目:import対象と環境が同じVL、 3=環境が新しいVL。
        /// -1はErr。</returns>
        public static int callVersioncheck_setting(
             string dllPath, string szImpNewVL, string szImpOldVL, string szImpEnvVL)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                string.Format("CallExtDll.callVersioncheck_setting: Dll={0},szImpNewVL={1},szImpOldVL={2},szImpEnvVL={3}",
                              dllPath, szImpNewVL, szImpOldVL, szImpEnvVL));

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // Versioncheck_setting
                Versioncheck_settingDelegate versioncheck =
                    dyCall.GetFuncDelegate<Versioncheck_settingDelegate>("Versioncheck_setting");
                // All three version strings go in as ANSI strings and nothing comes back but the
                // integer, so no buffer is needed.
                int rtn = versioncheck(szImpNewVL, szImpOldVL, szImpEnvVL);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "rtn = " + rtn);

                return rtn;
            }
        }

        /// <summary>
        /// CareRiverCheckLib.dllのgetSoftwareExternalInfo呼出
        /// </summary>
        /// <param name="dllPath">LibraryのPath</param>
        /// <param name="lcid"></param>
        /// <param name="externalInfo">[OUT]外部Software情報文字列</param>
        /// <returns>0=OK。1以上=ERROR。</returns>
        public static int callgetSoftwareExternalInfo(string dllPath, int lcid, out string externalInfo)
        {
            FMATrace.TraceLogWrite(
                FMATrace.TraceLogType.Detail,
                string.Format("CallExtDll.callgetSoftwareExternalInfo: Dll={0},lcid={1}",
                              dllPath, lcid));

            externalInfo = string.Empty;

            // Library読みこみ
            using (DynCallDll dyCall = new DynCallDll(dllPath))
            {
                // Same 1024-plus-one wide buffer as callExport_setting.
                StringBuilder szExternalInfo = new StringBuilder(1024 + 1);

                // getSoftwareExternalInfo
                getSoftwareExternalInfoDelegate func =
                    dyCall.GetFuncDelegate<getSoftwareExternalInfoDelegate>("getSoftwareExternalInfo");
                int rtn = func(lcid, szExternalInfo);
                // Copied whatever rtn is, so an error return of 1 or more can still carry text.
                externalInfo = szExternalInfo.ToString();

                FMATrace.TraceLogWrite(
                    FMATrace.TraceLogType.Detail,
                    "CallExtDll.callgetSoftwareExternalInfo: externalInfo=" + externalInfo +
                    ",rtn = " + rtn);

                return rtn;
            }
        }
        
        //####################################################################
        // delegate定義
        //  16文字より長い名前は、MarshalAs明示必要
        //  .NETの文字列型は、MarshalAsを付けないとANSI(ｼｬﾌﾄ-JIS2)扱い
        //
        //          注) 文字列戻り値として、delegate宣言からMarshalAs(Unicode)指示は外す
        //              (p/Invokeと違い、.NETが中で戻り値初期化時にANSI型[NULL埋め]を
        //              使うため、Unicode時は文字列未確定部分に残り値が残ってしまう)
        //####################################################################

        // getInstallVersion定義
        private delegate int getInstallVersionDelegate(
            StringBuilder lpVer,
            StringBuilder lpDspVL);

        // getSAPInstallDir定義
        private delegate int getSAPInstallDirDelegate(
           StringBuilder lpDir);

        // GetSCASupportLevel定義
        private delegate int getSCASupportLevelDelegate();

        // Export_setting定義
        private delegate int Export_settingDelegate(
            string szDir, string szDspVL, int iLCID
          , [MarshalAs(UnmanagedType.LPWStr)] StringBuilder szDetailMessage);

        // getImportEnvVersion定義
        private delegate int getImportEnvVersionDelegate(
            StringBuilder lpImpEnvVL);

        // Versioncheck_setting定義
        private delegate int Versioncheck_settingDelegate(
            string szImpNewVL, string szImpOldVL, string szImpEnvVL);

        // getExternalInfo定義
        private delegate int getSoftwareExternalInfoDelegate(
            int lcid
          , [MarshalAs(UnmanagedType.LPWStr)] StringBuilder szExternalInfo);
    }
}
