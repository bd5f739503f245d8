/*
 * Writes trace lines to a dated log file in the agent's logs folder. TraceLogWrite is the single
 * entry point: it gives up when logging is disabled or re-entered, checks disk space and folder
 * size through CheckDisk, loads the minimum level on first use and hands the line to TraceOutProc.
 * TraceOutProc opens or rolls over the file through TraceLogOpen. All state lives in static fields
 * shared by every caller, and TraceLogChage switches the file-name prefix and forces the next
 * write to reopen the file.
 */
using System;

using System.IO;
using System.Diagnostics;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// トレースログ出力を行うメソッドを提供する静的クラス
    /// </summary>
    public static class FMATrace
    {
        /// <summary>トレースログファイル接頭辞。</summary>
        public enum TraceLogPrefix { Main = 0, MainS = 8, MainU = 9, STIInfo = 10, Scheduler = 1, Updtr = 2, UpdtrS = 6, UpdtrU = 7, SelfUpdtr = 3, Service = 4, Default = 5 }

        /// <summary>トレースログレベル。</summary>
        public enum TraceLogType { Detail, Info, Warning, Error }

        /// <summary>処理開始・終了のトレース文字列。</summary>
        public const string TRACE_START = "Start";
        public const string TRACE_END = "End";


        /// <summary>トレースログファイルオープン状態。</summary>
        private enum FileOpen { open = 1, notopen = 0, error = -1 }

        /// <summary>トレースログファイルオープン状態。 </summary>
        private static FileOpen FileState = FileOpen.notopen;

        /// <summary>トレースログファイルの接頭辞。</summary>
        private static string TraceFilePrefix = "FMAL";

        /// <summary>トレースログファイルのレベル。</summary>
        private static int TraceLogLevel = -1;

        /// <summary>トレースログファイルの保存日数。</summary>
        private static int TraceLogPeriod = -1;

        /// <summary>トレースログレベルのタグ。</summary>
        private const string TAG_TRACELOG_LEVEL  = "TraceLog/Level";

        /// <summary>トレースログファイルの世代管理タグ。</summary>
        private const string TAG_TRACELOG_PERIOD = "TraceLog/Period";

        /// <summary>FMAgent設定ファイル名。</summary>
        private const string AGENT_SETTING_XML = "FMAgent_Setting.xml";

        /// <summary>トレースログ世代管理のデフォルト文字列。</summary>
        private const string DefaultLevelXML = "0";
        /// <summary>
        /// These text defaults are what GetXMLString returns when a setting is missing;
        /// GetLevelSetting and GetPeriodSetting parse them into 0 and 14, matching DefaultLevel and
        /// DefaultPeriod.
        /// </summary>
        private const string DefaultPeriodXML  = "14";

        /// <summary>トレースログのデフォルトレベル。</summary>
        private const int DefaultLevel = 0;

        /// <summary>トレースログファイルのデフォルトの世代数。</summary>
        private const int DefaultPeriod = 14;

        /// <summary>トレースログファイルの最小世代数。</summary>
        private const int MinPeriod = 3;

        /// <summary>トレースログファイルの最大世代数。</summary>
        private const int MaxPeriod = 30;

        /// <summary>トレースログファイルの現在の更新日。</summary>
        private static DateTime TraceFileData;

        /// <summary>トレースログファイルに出力するオブジェクト。</summary>
        private static StreamWriter strmWriter;

        /// <summary>初回異常フラグ</summary>
        private static bool CheckThread = false;

        /// <summary>トレース無効化フラグ</summary>
        private static bool FromTrace = false;

        /// <summary>ログ定期監視のカウント。</summary>
        private static int Count_LogWrite = 0;

        /// <summary>ログ出力禁止。</summary>
        private static bool Cannot_LogWrite = false;


        /// <summary>
        /// トレースログファイルの接頭辞を設定する。
        /// </summary>
        /// <param name="FilePrefix">トレースログファイルの接頭辞。</param>
        public static void TraceLogChage(TraceLogPrefix FilePrefix)
        {
            // Each listed enum value maps to a fixed file-name prefix; any other value keeps the
            // current prefix but still forces the reopen below.
            if (FilePrefix == TraceLogPrefix.Main)
            {
                TraceFilePrefix = "MAIN";
            }
            else if (FilePrefix == TraceLogPrefix.MainS)
            {
                TraceFilePrefix = "MAINS";
            }
            else if (FilePrefix == TraceLogPrefix.MainU)
            {
                TraceFilePrefix = "MAINU";
            }
            else if (FilePrefix == TraceLogPrefix.Scheduler)
            {
                TraceFilePrefix = "SCHE";
            }
            else if (FilePrefix == TraceLogPrefix.Updtr)
            {
                TraceFilePrefix = "UPDT";
            }
            else if (FilePrefix == TraceLogPrefix.UpdtrS)
            {
                TraceFilePrefix = "UPDS";
            }
            else if (FilePrefix == TraceLogPrefix.UpdtrU)
            {
                TraceFilePrefix = "UPDU";
            }
            else if (FilePrefix == TraceLogPrefix.SelfUpdtr)
            {
                TraceFilePrefix = "SUPDT";
            }
            else if (FilePrefix == TraceLogPrefix.Service)
            {
                TraceFilePrefix = "SRVC";
            }
            else if (FilePrefix == TraceLogPrefix.STIInfo)
            {
                TraceFilePrefix = "STI";
            }
            else  if (FilePrefix == TraceLogPrefix.Default)
            {
                TraceFilePrefix = "FMAL";
            }

            // Marking the file as not open makes the next TraceLogOpen build a new name with the
            // new prefix; it also clears an earlier error state, so a failed open is tried again.
            FileState = FileOpen.notopen;

            if (strmWriter != null)
            {
                strmWriter.Close();
            }
        }

        /// <summary>
        /// トレースログファイルに情報を出力する。
        /// </summary>
        /// <param name="Level">ログの種類</param>
        /// <param name="Message">出力メッセージ</param>
        /// <returns>true = 成功, false = トレースログファイル出力失敗</returns>
        public static bool TraceLogWrite(TraceLogType Level, string Message)
        {
            // Once CheckDisk has found the logs folder over 1 GB, this flag stays set for the life
            // of the process and every later call returns false.
            if (Cannot_LogWrite)
            {
                return false;
            }
            // FromTrace is true only while this class is calling
            // FMACommonLib.GetAgentCommonAppLocation; a trace call made during that lookup returns
            // here instead of recursing into it.
            if (FromTrace)
            {
                return false;
            }
            if (!CheckDisk())
            {
                return false;
            }

            //トレース出力機能の設定を読込む。
            if (TraceLogLevel < 0)
            {
                // Loaded once, on the first call that passes the disk check, because TraceLogLevel
                // starts at -1 and GetLevelSetting always stores a value from 0 to 3.
                GetLevelSetting();
            }

            //  ログ出力要求レベルをチェック
            if ((int)Level < TraceLogLevel)
            {
                // Messages below the configured level are dropped; with level 2 in the settings,
                // Detail (0) and Info (1) are skipped, while Warning and Error are written.
                return false;
            }

            return TraceOutProc(Level, Message);
        }


        /// <summary>
        /// ログ出力先ディスクのチェック。
        /// </summary>
        private static bool CheckDisk()
        {
            String drvpath = Environment.GetEnvironmentVariable("SystemDrive");
            DriveInfo dinfo = new DriveInfo(drvpath);
            // 0x19000000 bytes is 400 MB; with less free space on the system drive nothing is
            // written, and this check runs on every call.
            if (dinfo.AvailableFreeSpace < 0x19000000)
            {
                return false;
            }

            //  定期容量監視
            if ((Count_LogWrite % 1000) == 0)
            {
                // The folder-size scan runs on the first call and then once every 1000 calls: the
                // counter starts at 0, climbs to 1000 and is reset to 1 below, so it is a multiple
                // of 1000 only at 0 and at 1000.
                FromTrace = true; 
                String logpath = FMACommonLib.GetAgentCommonAppLocation() + "logs\\";
                FromTrace = false;

                //ログディレクトリ直下のファイルの容量取得
                DirectoryInfo foldlog = new DirectoryInfo(logpath);
                long chksize = 0;
                // Only files directly in the logs folder are counted; subfolders are left out.
                foreach (FileInfo fi in foldlog.GetFiles())
                {
                    chksize += fi.Length;
                }

                //判定１ GB
                if (0x40000000 < chksize)
                {
                    Cannot_LogWrite = true;
                    return false;
                }
            }

            //  カウント定周回数
            if (Count_LogWrite == 1000)
            {
                Count_LogWrite = 1;
            }
            else
            {
                Count_LogWrite++;
            }

            return true;
        }

        /// <summary>
        /// 設定ファイルからトレースログレベルを取得する。
        /// </summary>
        private static void GetLevelSetting()
        {
            String strLevel = GetXMLString(TAG_TRACELOG_LEVEL);
            int l;

            // Text that is not an integer from 0 (Detail) to 3 (Error) falls back to DefaultLevel,
            // so every message is written; "5" or "abc" both give level 0.
            if (!int.TryParse(strLevel, out l) || l < (int)TraceLogType.Detail || l > (int)TraceLogType.Error)
            {
                TraceLogLevel = DefaultLevel;
                return;
            }

            TraceLogLevel = l;
        }

        /// <summary>
        /// 設定ファイルからトレースログの世代管理期間を取得する。
        /// </summary>
        private static void GetPeriodSetting()
        {
            String strPeriod = GetXMLString(TAG_TRACELOG_PERIOD);
            int p;

            // Non-numeric text or a value outside 3 to 30 days falls back to 14; "2" becomes 14
            // rather than being raised to 3.
            if ( !int.TryParse(strPeriod, out p) || p < MinPeriod || p > MaxPeriod )
            {
               TraceLogPeriod = DefaultPeriod;
               return;
            }

            TraceLogPeriod = p;
        }

        /// <summary>
        /// XMLファイルから文字列を取得する。
        /// </summary>
        /// <param name="ElementPath">タグパス名を格納する文字列</param>
        /// <returns>取得した文字列を戻す</returns>
        private static String GetXMLString(String ElementPath)
        {
            try
            {
                FromTrace = true;
                String strSettingPath = FMACommonLib.GetAgentCommonAppLocation();
                FromTrace = false;
                String strPath = null;
                strPath = strSettingPath + AGENT_SETTING_XML;

                //指定XMLファイルの存在チェック
                if (!File.Exists(strPath))
                {
                    // With no settings file, both known tags get their default text.
                    if (ElementPath == TAG_TRACELOG_LEVEL)
                    {
                        return DefaultLevelXML;
                    }

                    if (ElementPath == TAG_TRACELOG_PERIOD)
                    {
                        return DefaultPeriodXML;
                    }
                }

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                using (FileStream fs = FMACommonLib.OpenFileToRead(strPath))
                {
                    xmlDoc.Load(fs);
                }
                System.Xml.XmlNode xmlNode = xmlDoc.DocumentElement.SelectSingleNode(ElementPath);

                if (xmlNode == null)
                {
                    if (ElementPath == TAG_TRACELOG_LEVEL)
                    {
                        return DefaultLevelXML;
                    }

                    if (ElementPath == TAG_TRACELOG_PERIOD)
                    {
                        return DefaultPeriodXML;
                    }
                }
                return xmlNode.InnerText;
            }
            catch
            {
                // Any failure while reading or parsing the file also falls back to the defaults,
                // so GetLevelSetting and GetPeriodSetting always receive text they can parse.
                if (ElementPath == TAG_TRACELOG_LEVEL)
                {
                    return DefaultLevelXML;
                }

                if (ElementPath == TAG_TRACELOG_PERIOD)
                {
                    return DefaultPeriodXML;
                }
                return null;
            }
        }

        /// <summary>
        /// トレースログファイルにログメッセージを出力する本体。
        /// </summary>
        /// <param name="Level">ログの種類</param>
        /// <param name="Message">出力メッセージ</param>
        /// <returns>　true = 成功, false = トレースログファイル>出力失敗</returns>
        private static bool TraceOutProc(TraceLogType Level, string Message)
        {
            bool rtn;
            //  ログファイルオープン
            rtn = TraceLogOpen();
            if (!rtn)
            {
                return false;
            }

            // Frame 2 skips TraceOutProc and TraceLogWrite and lands on the code that called
            // TraceLogWrite, so the method, file and line logged are the caller's; another wrapper
            // layer between them would shift this to the wrong frame. File and line are available
            // only when debug symbols are present.
            try
            {
                //  メソッド名抽出
                StackFrame caller = new StackFrame(2, true);
                string method_nm = caller.GetMethod().Name;

                //  ファイル名,行番号抽出
                string file_nm = Path.GetFileName(caller.GetFileName());
                int line_no = caller.GetFileLineNumber();

                //  現在時刻抽出
                DateTime now = DateTime.Now;
                // Only the time of day is written, because the date is already in the file name.
                string work_date = now.ToString("HH:mm:ss.fff");

                //ログメッセージ出力
                TextWriter tw = TextWriter.Synchronized(strmWriter);
                // Fields are time, level, file:line, managed thread id, method and message,
                // separated by commas; commas inside the message are written as they are.
                tw.WriteLine(work_date + "," + Level + "," + file_nm + ":" + line_no + "," + System.Threading.Thread.CurrentThread.ManagedThreadId + "," + method_nm + "," + Message);
                // Flushed after every line so the file stays current even if the process ends
                // abruptly.
                tw.Flush();
            }
            catch
            {
                // Any failure while formatting or writing is reported as false instead of being
                // thrown to the caller.
                return false;
            }

            return true;
        }

        /// <summary>
        /// トレースログファイルを開く。
        /// </summary>
        /// <returns>　true = 成功, false = トレースログファイル>オープン失敗</returns>
        private static bool TraceLogOpen()
        {
            // Once an open has failed, every later write returns false until TraceLogChage resets
            // the state.
            if (FileState == FileOpen.error)
            {
                return false;
            }

            try
            {
                //トレースがオープン済みか
                DateTime dtNow = DateTime.Today;
                // The file is reused only while it is open and was opened for today's date; the
                // first write after midnight falls through and opens a new dated file.
                int n = TraceFileData.CompareTo(dtNow);
                if (FileState == FileOpen.open && n == 0)
                {
                    return true;
                }

                // Stored before the open attempt, so the pruning below and the new file name both
                // use today's date.
                TraceFileData = dtNow;

                //格納先パス
                FromTrace = true;
                String pass = FMACommonLib.GetAgentCommonAppLocation();
                FromTrace = false;

                if (string.IsNullOrEmpty(pass))
                {
                    FileState = FileOpen.error;
                    return false;
                }
                pass = pass + @"logs\";

                //トレース設定を取得
                if (TraceLogPeriod < 0)
                {
                    // The retention period is read once, the first time a file is opened.
                    GetPeriodSetting();
                }

                //世代容量を超えないように古い世代トレースファイルファイルを削除
                foreach (string pathString in Directory.GetFiles(pass, "*.log*"))
                {
                    // Names without an eight-digit date before .log or .log.tmp fail ParseExact
                    // and are skipped by the empty catch. With a period of 14, a file dated 15
                    // days before today is deleted, while one dated exactly 14 days before is kept
                    // because the comparison is strict.
                    try
                    {
                        // ファイル名から日付を取得
                        System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(pathString, @"(?<date>[0-9]{8})(.(log|log.tmp)$)");
                        string strDate = m.Groups["date"].Value;
                        DateTime dt = DateTime.ParseExact(strDate,"yyyyMMdd",null);

                        if (TraceFileData.CompareTo(dt.AddDays(TraceLogPeriod)) > 0)
                        {
                            File.Delete(pathString);
                        }
                    }
                    catch { 
                        continue; 
                    }
                }

                //トレースファイルをオープンする
                string fileName = pass + TraceFilePrefix + TraceFileData.ToString("yyyyMMdd") + ".log";
                
                try
                {
                    // AppendText creates the file if needed and appends to it otherwise; an
                    // IOException, such as the file being held open elsewhere, leads to the .tmp
                    // fallback.
                    strmWriter = File.AppendText(fileName);
                }
                catch (IOException)
                {
                    //初回異常が発生した場合、連続してエラーを起こしているのでtmpファイルを作成しない
                    if (CheckThread)
                    {
                        // After a first successful open, a later IOException returns true without
                        // a new writer, so lines keep going to the writer already held; a .tmp
                        // file is created only before any open has succeeded.
                        return true;
                    }
                    //1日の容量を制限しているので、古い世代も使用し、同じファイルに書き込むようにする
                    fileName = fileName + ".tmp";
                    // The .tmp name still carries the eight-digit date, so the pruning above
                    // removes it on the same schedule; a failure here goes to the outer catch and
                    // sets the error state.
                    strmWriter = File.AppendText(fileName);
                }
                CheckThread = true;
                FileState = FileOpen.open;
            }
            catch (Exception)
            {
                FileState = FileOpen.error;
                return false;
            }
            return true;
        }
    }
}
