/*
 * Maps the [Information] section of an install_info.ini file onto one string property per key,
 * plus a list of numbered setup commands. GetInstallInfoIni builds the file path from a parent
 * directory and copies each key it can read into the matching property. CreateInstallInfoIni
 * builds the same path and makes sure the file exists. It then writes every property back in a
 * fixed order and throws FMAException at the first write that fails or exceeds a length limit. The
 * numbered SetupCmdNN keys pass through setUpCmdArray: GetCmdArray fills it in key order, and
 * SetCmdArray writes it back up to the first null slot.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// install_info.ini読み書き用クラス
    /// </summary>
    public class FMInstallInfoIni
    {
        /// <summary>
        /// Both profile calls are compared against this value. A read that returns it leaves the
        /// target property unchanged, and a write that returns it is treated as a failure and
        /// raised as FMAException.
        /// </summary>
        private const int INI_FILE_ERROR = 0;
        /// <summary>
        /// Checked against DspInf.Length before the write. A 64-character value is accepted and a
        /// 65-character one throws without that key being written. The quotes added around the
        /// value are not counted.
        /// </summary>
        private const int MAXLEN_DSPINF = 64; // 表示用インストール情報、格納領域の最大バイト
        /// <summary>
        /// The same check applies to VL: a value longer than 64 characters makes
        /// CreateInstallInfoIni throw before the VL key is written.
        /// </summary>
        private const int MAXLEN_VL     = 64; // ドライバーバージョン名格納域の最大バイト
        /// <summary>
        /// Upper length of one setup command. It applies both to SetUpCmd written as SetupCmd01 and
        /// to each entry written by SetCmdArray, so a 256-character command throws.
        /// </summary>
        private const int MAXLEN_SETUPCMD = 255; // コマンドライン上の最大文字列

        /// <summary>
        /// Both public methods join this to the caller's directory with a backslash; nothing else
        /// in the class chooses the file name.
        /// </summary>
        private const string FILE_NAME_INSTALL_INFO_INI = "install_info.ini";   // install_info.ini ファイル名

        /// <summary>
        /// Every key this class reads or writes lives under this one section.
        /// </summary>
        private const string SECTION_NAME = "Information";      // セクション名
        /// <summary>
        /// Keys are matched exactly as spelled here, so changing one changes which entry of the
        /// file is read and written.
        /// </summary>
        private const string KEY_KIND = "Kind";                 // キー名
        private const string KEY_URL = "URL";                   // キー名
        private const string KEY_HTML = "HTML";                 // キー名
        private const string KEY_PATH = "PATH";                 // キー名
        private const string KEY_DSPINF = "DspInf";             // キー名
        private const string KEY_VL = "VL";                     // キー名
        private const string KEY_WINDOWSSIZE = "WindowsSize";   // キー名
        private const string KEY_APPSIZE = "AppSize";           // キー名
        private const string KEY_SCANNER = "Scanner";           // キー名
        private const string KEY_HSCANNER = "hScanner";         // キー名
        private const string KEY_NOTOS = "NotOS";               // キー名
        /// <summary>
        /// Equals KEY_SETUPCMD_BASE plus "01". A lone SetUpCmd therefore lands in the same key that
        /// SetCmdArray uses for the first array entry and that GetCmdArray reads back into slot 0.
        /// </summary>
        private const string KEY_SETUPCMD = "SetupCmd01";       // キー名
        /// <summary>
        /// Numbered keys are this base plus a two-digit index starting at 01: SetupCmd01,
        /// SetupCmd02, ..., SetupCmd99, then SetupCmd100 for the hundredth slot, because format
        /// "00" widens to three digits.
        /// </summary>
        private const string KEY_SETUPCMD_BASE = "SetupCmd";    // キー名ベース
        private const string KEY_CHECKVL = "CheckVL";           // キー名
        private const string KEY_REBOOT = "Reboot";             // キー名
        private const string KEY_UPDATEDEVICE = "UpdateDevice"; // キー名
        private const string KEY_SCSI = "SCSI";                 // キー名
        private const string KEY_EMULATE = "Emulate";           // キー名
        private const string KEY_VLNOCHECK = "VLNoCheck";       // キー名
        private const string KEY_CHECKENV = "CheckENV";         // キー名

        /// <summary>
        /// Logger used by every method for start, end and error lines. It is not checked, so a null
        /// trace fails at the first trace call.
        /// </summary>
        private AMTrace trace;

        /// <summary>
        /// Only stores the logger; no file is touched until GetInstallInfoIni or
        /// CreateInstallInfoIni is called.
        /// </summary>
        public FMInstallInfoIni(AMTrace trace)
        {
            this.trace = trace;;
        }

        /// <summary>
        /// install_info.iniのパス
        /// </summary>
        private string installInfoIniPath = string.Empty;
        /// <summary>
        /// Both public methods overwrite this with parent + "\" + install_info.ini, replacing
        /// whatever was assigned. GetCmdArray and SetCmdArray read this value, so they only reach
        /// the intended file after one of the public methods has set it.
        /// </summary>
        public string InstallInfoIniPath
        {
            get { return installInfoIniPath; }
            set { installInfoIniPath = value; }
        }

        /// <summary>
        /// 製品種別
        /// </summary>
        private string kind = string.Empty;
        public string Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>
        /// URL
        /// </summary>
        private string url = string.Empty;
        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// HTML
        /// </summary>
        private string html = string.Empty;
        public string HTML
        {
            get { return html; }
            set { html = value; }
        }

        /// <summary>
        /// パス
        /// </summary>
        private string path = string.Empty;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private string dspInf = string.Empty;
        /// <summary>
        /// Written with surrounding double quotes and limited to 64 characters. The profile read
        /// strips a surrounding pair of quotes, so a value read back matches what was set,
        /// including leading or trailing spaces that an unquoted value would lose.
        /// </summary>
        public string DspInf
        {
            get { return dspInf; }
            set { dspInf = value; }
        }

        private string vl = string.Empty;
        /// <summary>
        /// Written without quotes but, like DspInf, refused when longer than 64 characters.
        /// </summary>
        public string VL
        {
            get { return vl; }
            set { vl = value; }
        }

        private string windowsSize = string.Empty;
        public string WindowsSize
        {
            get { return windowsSize; }
            set { windowsSize = value; }
        }


        private string appSize = string.Empty;
        public string AppSize
        {
            get { return appSize; }
            set { appSize = value; }
        }


        private string scanner = string.Empty;
        public string Scanner
        {
            get { return scanner; }
            set { scanner = value; }
        }


        private string hscanner = string.Empty;
        public string hScanner
        {
            get { return hscanner; }
            set { hscanner = value; }
        }


        private string notOS = string.Empty;
        public string NotOS
        {
            get { return notOS; }
            set { notOS = value; }
        }

        private string setUpCmd = string.Empty;
        /// <summary>
        /// When non-empty, CreateInstallInfoIni writes only this string, as SetupCmd01, and ignores
        /// setUpCmdArray. When null or empty, the array is written instead.
        /// </summary>
        public string SetUpCmd
        {
            get { return setUpCmd; }
            set { setUpCmd = value; }
        }

        /// <summary>
        /// Holds up to 100 numbered setup commands, with slot i mapping to key SetupCmd(i+1). A new
        /// instance has 100 null slots, so CreateInstallInfoIni writes no numbered command until a
        /// caller fills slot 0.
        /// </summary>
        private string[] setUpCmdArray = new string[100];
        /// <summary>
        /// Returns and accepts the array reference itself, so changes a caller makes to the
        /// returned array are what CreateInstallInfoIni later writes. An assigned array of any
        /// length, or null, is accepted.
        /// </summary>
        public string[] SetUpCmnArray
        {
            get { return setUpCmdArray; }
            set { setUpCmdArray = value; }
        }

        private string checkVL = string.Empty;
        public string CheckVL
        {
            get { return checkVL; }
            set { checkVL = value; }
        }


        private string reboot = string.Empty;
        public string Reboot
        {
            get { return reboot; }
            set { reboot = value; }
        }


        private string updateDevice = string.Empty;
        public string UpdateDevice
        {
            get { return updateDevice; }
            set { updateDevice = value; }
        }

        private string scsi = string.Empty;
        public string SCSI
        {
            get { return scsi; }
            set { scsi = value; }
        }

        private string emulate = string.Empty;
        public string Emulate
        {
            get { return emulate; }
            set { emulate = value; }
        }

        private string vlNoCheck = string.Empty;
        public string VLNoCheck
        {
            get { return vlNoCheck; }
            set { vlNoCheck = value; }
        }

        private string checkEnv = string.Empty;
        public string CheckEnv
        {
            get { return checkEnv; }
            set { checkEnv = value; }
        }

        /// <summary>
        /// install_info.ini 読み込み処理
        /// </summary>
        /// <param name="parentinstallInfoIniPath">install_info.iniファイルの親ディレクトリパス</param>
        public void GetInstallInfoIni(string parentinstallInfoIniPath)
        {
            string METHOD_NAME = "FMInstallInfoIni.GetInstallInfoIni";
            // A read that returns INI_FILE_ERROR is not logged. To the caller, a missing file and
            // a file whose keys are all empty look the same: every property keeps its previous
            // value.
            trace.Info(METHOD_NAME, string.Format("Start. path = {0}", parentinstallInfoIniPath));

            // Plain concatenation with a backslash: parent C:\Setup gives
            // C:\Setup\install_info.ini. The parent is not checked or normalised.
            InstallInfoIniPath = string.Format("{0}\\{1}", parentinstallInfoIniPath, FILE_NAME_INSTALL_INFO_INI);

            // One buffer with a capacity of 1024 characters is reused for every key below,
            // including the numbered setup commands. Each value is therefore copied out with
            // ToString straight after its own call, and values are limited to what fits in that
            // capacity.
            StringBuilder sb = new StringBuilder(1024);

            // Every key follows the same pattern with a null default. On a return of
            // INI_FILE_ERROR the property keeps its current value, which is string.Empty on a new
            // instance but may be an older value if this object was filled before.
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_KIND,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.Kind = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_URL,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.URL = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_HTML,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.HTML = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_PATH,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.Path = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_DSPINF,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.DspInf = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_VL,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.VL = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_WINDOWSSIZE,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.WindowsSize = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_APPSIZE,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.AppSize = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_SCANNER,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.Scanner = sb.ToString();
            }

            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_HSCANNER,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.hScanner = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_NOTOS,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.NotOS = sb.ToString();
            }
            // Reads SetupCmd01 onward into a fresh 100-slot array that replaces setUpCmdArray,
            // including any array a caller assigned earlier.
            setUpCmdArray = GetCmdArray(KEY_SETUPCMD_BASE, sb);
            // SetUpCmd is cleared for a null or empty array and takes the only entry of a
            // one-element array. For any other length it keeps its current value, and the commands
            // stay reachable through SetUpCmnArray.
            if (setUpCmdArray == null || setUpCmdArray.Length == 0)
            {
                this.SetUpCmd = string.Empty;
            }
            else if (setUpCmdArray.Length == 1)
            {
                this.SetUpCmd = setUpCmdArray[0];
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_CHECKVL,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.CheckVL = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_REBOOT,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.Reboot = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_UPDATEDEVICE,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.UpdateDevice = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_SCSI,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.SCSI = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_EMULATE,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.Emulate = sb.ToString();
            }
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_VLNOCHECK,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    InstallInfoIniPath) != INI_FILE_ERROR)
            {
                this.VLNoCheck = sb.ToString();
            }
            // Uses the backing field rather than the property; both hold the path set at the start
            // of this method.
            if (Win32.GetPrivateProfileString(
                    SECTION_NAME,
                    KEY_CHECKENV,
                    null,
                    sb,
                    (uint)sb.Capacity,
                    installInfoIniPath) != INI_FILE_ERROR)
            {
                this.CheckEnv = sb.ToString();
            }
            trace.Info(METHOD_NAME, "End.");
        }

        /// <summary>
        /// install_info.ini新規作成処理<br />
        /// </summary>
        /// <param name="parentinstallInfoIniPath">install_info.iniファイルの親ディレクトリパス</param>
        public void CreateInstallInfoIni(string parentinstallInfoIniPath)
        {
            string METHOD_NAME = "FMInstallInfoIni.CreateInstallInfoIni";
            // Writes the properties as they stand, so they must be filled before this call; an
            // empty-string property still produces its key with an empty value.
            trace.Info(METHOD_NAME, string.Format("Start. path = {0}", parentinstallInfoIniPath));
            
            // Recomputes the path from the new parent, so an earlier read from another directory
            // does not redirect these writes.
            this.InstallInfoIniPath = string.Format("{0}\\{1}", parentinstallInfoIniPath, FILE_NAME_INSTALL_INFO_INI);

            // Append mode creates the file when it is missing and leaves an existing file's
            // content in place, so keys this method does not write, such as higher SetupCmdNN
            // entries from an earlier file, remain. A new file receives only the UTF-16 byte-order
            // mark. Closing at once releases the handle before the profile writes open the file.
            StreamWriter fileW = new StreamWriter(InstallInfoIniPath, true, System.Text.Encoding.Unicode);
            fileW.Close();

            // Writes run in a fixed order. Each failure logs the key, value and path, then throws
            // FMAException with CAUSE_FILE_NOT_WRITABLE. Keys written before the failing one stay
            // in the file, and later keys are not written.
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_KIND,
                    Kind,
                    this.InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_KIND, Kind, InstallInfoIniPath));
                // GetStakFrameInfo is called from this method, so the message prefix names
                // CreateInstallInfoIni as the throwing method.
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_KIND, Kind, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_URL,
                    URL,
                    this.InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_URL, URL, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_URL, URL, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_HTML,
                    HTML,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_HTML, HTML, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_HTML, HTML, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_PATH,
                    Path,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_PATH, Path, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_PATH, Path, InstallInfoIniPath));
            }
            // The length check runs first and short-circuits, so a DspInf over 64 characters
            // throws with the same write-error message without calling the write. The quotes are
            // added only to the value passed on: a 10-character DspInf is stored as 12 characters,
            // its text between two double quotes. A null DspInf throws NullReferenceException here
            // instead of FMAException.
            if (DspInf.Length > MAXLEN_DSPINF || Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_DSPINF,
                    string.Format("\"{0}\"", DspInf),
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_DSPINF, DspInf, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_DSPINF, DspInf, InstallInfoIniPath));
            }
            // The same short-circuit as DspInf: a VL over 64 characters throws before any write of
            // this key, and a null VL raises NullReferenceException.
            if (VL.Length > MAXLEN_VL || Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_VL,
                    VL,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_VL, VL, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_VL, VL, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_WINDOWSSIZE,
                    WindowsSize,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_WINDOWSSIZE, WindowsSize, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_WINDOWSSIZE, WindowsSize, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_APPSIZE,
                    AppSize,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_APPSIZE, AppSize, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_APPSIZE, AppSize, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_SCANNER,
                    Scanner,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_SCANNER, Scanner, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_SCANNER, Scanner, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_HSCANNER,
                    hScanner,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_HSCANNER, hScanner, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_HSCANNER, hScanner, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_NOTOS,
                    NotOS,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_NOTOS, NotOS, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_NOTOS, NotOS, InstallInfoIniPath));
            }
            // A non-empty SetUpCmd takes priority. Only SetupCmd01 is written and setUpCmdArray is
            // ignored, so an array filled by GetInstallInfoIni is not written back in this case.
            if (!string.IsNullOrEmpty(SetUpCmd))
            {
                // A command of 256 or more characters throws before the write, with the same
                // message as a failed write.
                if (SetUpCmd.Length > MAXLEN_SETUPCMD || Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_SETUPCMD,
                    SetUpCmd,
                    InstallInfoIniPath) == INI_FILE_ERROR)
                {
                    trace.Error(METHOD_NAME,
                        string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_SETUPCMD, SetUpCmd, InstallInfoIniPath));
                    throw new FMAException(
                        FMAException.TYPE_EXCEPTION,
                        FMAException.CAUSE_FILE_NOT_WRITABLE,
                        string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                        this.GetStakFrameInfo(), SECTION_NAME, KEY_SETUPCMD, SetUpCmd, InstallInfoIniPath));
                }
            }
            else
            {
                // SetCmdArray logs and rethrows its exceptions, so an over-long or failed
                // command write stops the rest of this method.
                this.SetCmdArray(KEY_SETUPCMD_BASE, this.setUpCmdArray);
            }
            // CheckVL and the keys after it are written only once the setup command step has
            // finished without throwing.
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_CHECKVL,
                    CheckVL,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_CHECKVL, CheckVL, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_CHECKVL, CheckVL, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_REBOOT,
                    Reboot,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_REBOOT, Reboot, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_REBOOT, Reboot, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_UPDATEDEVICE,
                    UpdateDevice,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_UPDATEDEVICE, UpdateDevice, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_UPDATEDEVICE, UpdateDevice, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_SCSI,
                    SCSI,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_SCSI, SCSI, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_SCSI, SCSI, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_EMULATE,
                    Emulate,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_EMULATE, Emulate, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_EMULATE, Emulate, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_VLNOCHECK,
                    VLNoCheck,
                    InstallInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_VLNOCHECK, VLNoCheck, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error.\nSection={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_VLNOCHECK, VLNoCheck, InstallInfoIniPath));
            }
            if (Win32.WritePrivateProfileString(
                    SECTION_NAME,
                    KEY_CHECKENV,
                    CheckEnv,
                    installInfoIniPath) == INI_FILE_ERROR)
            {
                trace.Error(METHOD_NAME,
                    string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_CHECKENV, CheckEnv, InstallInfoIniPath));
                throw new FMAException(
                    FMAException.TYPE_EXCEPTION,
                    FMAException.CAUSE_FILE_NOT_WRITABLE,
                    string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}", 
                    this.GetStakFrameInfo(), SECTION_NAME, KEY_CHECKENV, CheckEnv, InstallInfoIniPath));
            }
            trace.Info(METHOD_NAME, "End.");
        }

        /// <summary>
        /// スタックトレースから実施箇所文字列作成
        /// </summary>
        /// <returns>ファイル名, 行数, メソッド名</returns>
        private string GetStakFrameInfo()
        {
            // Frame 1 is the method that called GetStakFrameInfo, so the text names the place that
            // builds the exception message, not this helper. Passing true asks for file and line
            // information.
            StackFrame stackFrame = new StackFrame(1, true);
            // Produces text such as "FMInstallInfoIni.cs, N, CreateInstallInfoIni : ", which is
            // placed directly before the message. Without symbol files the file name is null and
            // the line number 0, giving ", 0, CreateInstallInfoIni : ".
            string stackInfo = System.IO.Path.GetFileName(stackFrame.GetFileName()) + ", " + stackFrame.GetFileLineNumber()
                             + ", " + stackFrame.GetMethod().Name + " : ";
            return stackInfo;
        }

        /// <summary>
        /// Writes cmdArray entries in order as baseKeyName01, baseKeyName02, ... and stops at the
        /// first null entry, so any non-null entries after it are never written. For example,
        /// {"a.exe", "b.exe", null, "c.exe"} writes only SetupCmd01=a.exe and SetupCmd02=b.exe. An
        /// empty string is written as an empty value and does not end the list.
        /// </summary>
        private void SetCmdArray(string baseKeyName, string[] cmdArray)
        {
            string METHOD_NAME = "FMInstallInfoIni.SetCmdArray";
            // A null array is logged with count 0 rather than being dereferenced.
            trace.Info(METHOD_NAME, string.Format("Start. baseKeyName={0}, cmdArrayCount={1}", baseKeyName, cmdArray == null ? 0 : cmdArray.Length));
            try
            {
                // Null or zero-length input writes nothing and returns normally, leaving any
                // SetupCmdNN keys already in the file as they were.
                if (cmdArray == null || cmdArray.Length == 0)
                {
                    trace.Info(METHOD_NAME, "End : Array cmd is Nothing.");
                    return;
                }
                // i advances only after a successful write, so it always gives the index of the
                // next key.
                int i = 0;
                foreach (string cmd in cmdArray)
                {
                    if (cmd == null)
                    {
                        break;
                    }
                    int keyIndex = i + 1;
                    // "00" pads to two digits: i = 0 gives SetupCmd01, i = 8 gives SetupCmd09 and
                    // i = 99 gives SetupCmd100.
                    string key = baseKeyName + keyIndex.ToString("00");
                    // Length is checked before the write. An over-long entry throws with nothing
                    // written for it, while the entries before it stay in the file.
                    if (cmd.Length > MAXLEN_SETUPCMD || Win32.WritePrivateProfileString(SECTION_NAME, key, cmd, this.InstallInfoIniPath) == INI_FILE_ERROR)
                    {
                        trace.Error(METHOD_NAME,
                            string.Format("WritePrivateProfileString Error. Section={0}, Key={1}, KeyValue={2}, IniFilePath={3}", SECTION_NAME, KEY_SETUPCMD, cmd, InstallInfoIniPath));
                        // Thrown inside the try, so the catch below also logs it before passing it
                        // on.
                        throw new FMAException(
                            FMAException.TYPE_EXCEPTION,
                            FMAException.CAUSE_FILE_NOT_WRITABLE,
                            string.Format("{0}WritePrivateProfileString Error. Section={1}, Key={2}, KeyValue={3}, IniFilePath={4}",
                            this.GetStakFrameInfo(), SECTION_NAME, KEY_SETUPCMD, cmd, InstallInfoIniPath));
                    }
                    ++i;
                }
                trace.Info(METHOD_NAME, "End : Success.");
            }
            catch (Exception ex)
            {
                // Every exception, including the FMAException above, is logged at info and
                // exception level. It is then rethrown with throw, which keeps its original stack
                // trace for the caller of CreateInstallInfoIni.
                trace.Info(METHOD_NAME, "Exception.");
                trace.Exception(METHOD_NAME, ex);
                throw;
            }
        }

        /// <summary>
        /// Reads baseKeyName01 up to baseKeyName100 into a new 100-slot array and always returns
        /// that array, never null. The first read that returns INI_FILE_ERROR or throws ends the
        /// scan, so a gap ends the list. With SetupCmd01, SetupCmd02 and SetupCmd04 present, slots
        /// 0 and 1 are filled and slots 2 to 99 stay null.
        /// </summary>
        private string[] GetCmdArray(string baseKeyName, StringBuilder sb)
        {
            string[] cmdArray = new string[100];
            int i = 0;
            // Matches the array size, so the loop stops after slot 99 and never indexes past the
            // end.
            int maxLimit = 100;
            while (true)
            {
                if (i == maxLimit)
                {
                    break;
                }

                int keyIndex = i + 1;
                string key = baseKeyName + keyIndex.ToString("00");
                try
                {
                    if (Win32.GetPrivateProfileString(
                            SECTION_NAME,
                            key,
                            null,
                            sb,
                            (uint)sb.Capacity,
                            this.InstallInfoIniPath) != INI_FILE_ERROR)
                    {
                        // The value is copied into the slot at once because the next iteration
                        // reads into the same sb.
                        cmdArray[i] = sb.ToString();
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                    // An exception from the read is swallowed: whatever was read before it is kept
                    // and returned as a normal result.
                    break;
                }
                ++i;
            }
            return cmdArray;
        }
    }
}
