/*
 * Runs the life cycle of the statistics file for the agent, guarding each file step with
 * FMAStatisticsLock. New data goes into FMAStatistics.xml through WriteStatisticsData.
 * GetStatisticsList moves that file to FMAStatistics.xml.tmp and returns its rows, and
 * SendStatisticsComplete deletes the .tmp file afterwards. GetRemainStatisticsList reads a .tmp
 * file that was left behind, dropping rows past the age limit, and DeleteStatisticsFile removes
 * both files. The path and the age limit are read from agent settings in the constructor.
 */
using System;
using System.IO;
using System.Collections;
using jp.co.teldanex.AriesManager.AriesUtil;


namespace jp.co.teldanex.fiscannerManager.Agent
{
    /**** CLASS ****/
    /// <summary>
    /// 稼働統計情報操作
    /// </summary>
    public class FMAStatisticsMain
    {
        /// <summary>
        /// 統計情報ファイル名
        /// </summary>
        private const string FMA_STATISTICSFILE_NAME = "FMAStatistics.xml";

        /// <summary>
        /// 後始末用退避ファイル名
        /// </summary>
        private const string FMA_STATISTICSFILE_RENAMED_NAME = "FMAStatistics.xml.tmp";

        /// <summary>
        /// Trace情報
        /// </summary>
        private AMTrace trace = null;
        private string statisticsFilePath = string.Empty;   // FMAStatistics.xmlファイルフルパス
        /// <summary>
        /// The default of 30 days is replaced in the constructor by the value from agent settings.
        /// </summary>
        private int statisticsDays = 30;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace">トレースオブジェクト</param>
        public FMAStatisticsMain(AMTrace trace)
        {
            const string METHOD_NAME = "FMAStatisticsMain.FMAStatisticsMain";
            this.trace = trace;
            trace.Info(METHOD_NAME, "Start");
            // The path must be set here, before any public method derives the .tmp path from its
            // directory.
            GetAgentSettings();
            trace.Info(METHOD_NAME, "End.");

        }

        /// <summary>
        /// スキャナ稼働統計情報登録
        /// </summary>
        /// <param name="statisticsData">スキャナ稼働統計情報</param>
        public int WriteStatisticsData(AMStatistics statisticsData)
        {
            const string METHOD_NAME = "FMStatisticsMain.WriteStatisticsData";
            trace.Info(METHOD_NAME, string.Format("Start. data={0}", statisticsData.ToString()));
            int retVal = (int)FMAFunctionResult.NORMAL_END; //処理結果

            // The lock is taken before the control object is created, so loading, rotating and
            // rewriting happen as one step with respect to other processes.
            retVal = FMAStatisticsLock.LockStatistics(trace);
            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Lock failed. result={0}", retVal));
                return retVal;
            }

            try
            {
                // A new control object is created for each call, so the DataSet is always read
                // again from disk.
                FMAStatisticsControl statisticsControl = new FMAStatisticsControl(statisticsFilePath, statisticsDays, trace);

                retVal = statisticsControl.WriteStatisticsData(statisticsData);
            }
            finally
            {
                // finally releases the lock on every path out of the try block.
                FMAStatisticsLock.UnLockStatistics(trace);
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. result={0}", retVal));
            return retVal;
        }

        
        /// <summary>
        /// 送信完了統計情報削除
        /// </summary>
        public int SendStatisticsComplete()
        {
            const string METHOD_NAME = "FMAStatisticsMain.SendStatisticsComplete";
            trace.Info(METHOD_NAME, "Start.");
            int retVal = (int)FMAFunctionResult.NORMAL_END;
            string sendStatisticsFilePath = string.Empty;
            // The .tmp snapshot sits next to the main file. Deleting it marks the last list
            // returned by GetStatisticsList as sent.
            sendStatisticsFilePath = Path.Combine(Path.GetDirectoryName(statisticsFilePath), FMA_STATISTICSFILE_RENAMED_NAME);

            retVal = FMAStatisticsLock.LockStatistics(trace);
            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Lock failed. result={0}", retVal));
                return retVal;
            }

            try
            {
                try
                {
                    // Only the snapshot is deleted; FMAStatistics.xml, which may have received new
                    // rows since the rename, is left alone.
                    FMACommonLib.DeleteFile(sendStatisticsFilePath);
                }
                catch (Exception ex)
                {
                    trace.Error(METHOD_NAME, string.Format("End : Delete isn't failed. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                    trace.Exception(METHOD_NAME, ex);
                    // Returning inside try still runs the finally below, so the lock is released.
                    return (int)FMAFunctionResult.PROG_ERROR;
                }
            }
            finally
            {
                FMAStatisticsLock.UnLockStatistics(trace);
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. result={0}", retVal));
            return retVal;
        }

        /// <summary>
        /// 稼働統計情報ファイル削除
        /// </summary>
        public int DeleteStatisticsFile()
        {
            const string METHOD_NAME = "FMAStatisticsMain.DeleteStatisticsFile";
            trace.Info(METHOD_NAME, "Start.");
            int retVal = (int)FMAFunctionResult.NORMAL_END;
            string deleteFilePath = string.Empty;
            deleteFilePath = Path.Combine(Path.GetDirectoryName(statisticsFilePath), FMA_STATISTICSFILE_RENAMED_NAME);

            retVal = FMAStatisticsLock.LockStatistics(trace);
            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Lock failed. result={0}", retVal));
                return retVal;
            }

            try
            {
                try
                {
                    trace.Info(METHOD_NAME, string.Format("Delete statistics file. FilePath={0}", statisticsFilePath));
                    // Both the live file and any leftover snapshot are removed under one lock. If
                    // the first deletion throws, the second is skipped.
                    FMACommonLib.DeleteFile(statisticsFilePath);
                    trace.Info(METHOD_NAME, string.Format("Delete remain statistics file. FilePath={0}", deleteFilePath));
                    FMACommonLib.DeleteFile(deleteFilePath);
                }
                catch (Exception ex)
                {
                    trace.Error(METHOD_NAME, string.Format("End : Delete isn't failed. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                    trace.Exception(METHOD_NAME, ex);
                    return (int)FMAFunctionResult.PROG_ERROR;
                }
            }
            finally
            {
                FMAStatisticsLock.UnLockStatistics(trace);
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. result={0}", retVal));
            return retVal;
        }

        /// <summary>
        /// 送信用統計情報ファイルリネーム
        /// </summary>
        /// <returns>正常終了=0、異常終了=-1、ファイルなし=-5</returns>
        private int RenameFile(string fileName, string renameFileName)
        {
            const string METHOD_NAME = "FMAStatisticsMain.RenameFile";
            trace.Info(METHOD_NAME, string.Format("Start. {0} => {1}", fileName, renameFileName));

            try
            {
                // A missing source file is reported as NOFILE (-5) rather than as an error, and
                // GetStatisticsList passes it on as "nothing to send".
                if(!File.Exists(fileName)){
                    trace.Info(METHOD_NAME, string.Format("End : File is nothing. result={0}", (int)FMAStatisticsResult.NOFILE));
                    return (int)FMAStatisticsResult.NOFILE;
                }
                // File.Move throws if the destination already exists. GetStatisticsList calls this
                // only after seeing that the .tmp file is absent.
                File.Move(fileName, renameFileName);

                trace.Info(METHOD_NAME, string.Format("End : Success. result={0}", (int)FMAFunctionResult.NORMAL_END));
                return (int)FMAFunctionResult.NORMAL_END;
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, string.Format("End : Error. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                trace.Exception(METHOD_NAME, ex);
                return (int)FMAFunctionResult.PROG_ERROR;
            }
        }

        /// <summary>
        /// スキャナ稼働統計情報リスト取得
        /// </summary>
        /// <param name="statisticsDataArray">スキャナ稼働統計情報リスト</param>
        public int GetStatisticsList(ref ArrayList statisticsDataArray)
        {
            const string METHOD_NAME = "FMAStatisticsMain.GetStatisticsList";
            trace.Info(METHOD_NAME, "Start.");
            int retVal = (int)FMAFunctionResult.NORMAL_END;

            string tmpfile = Path.Combine(Path.GetDirectoryName(statisticsFilePath), FMA_STATISTICSFILE_RENAMED_NAME);

            retVal = FMAStatisticsLock.LockStatistics(trace);
            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Lock failed. result={0}", retVal));
                return retVal;
            }

            try
            {
                string targetFile = string.Empty;
                // When a snapshot is already present, it is left in place and the rows are read
                // from FMAStatistics.xml without renaming it.
                if (File.Exists(tmpfile))
                {
                    trace.Info(METHOD_NAME, "Exist renamed file.");
                    targetFile = statisticsFilePath;
                }
                else
                {
                    // Moving the file out makes later WriteStatisticsData calls start a new
                    // FMAStatistics.xml, so data written after this point is not in the returned
                    // list.
                    retVal = RenameFile(statisticsFilePath, tmpfile);
                    if (retVal != (int)FMAFunctionResult.NORMAL_END)
                    {
                        trace.Info(METHOD_NAME, string.Format("End : Failed to rename statistics file. result = {0}", retVal));
                        return retVal;
                    }
                    targetFile = tmpfile;
                }

                FMAStatisticsControl statisticsControl = new FMAStatisticsControl(targetFile, statisticsDays, trace);

                // This check matters for the branch that reads FMAStatistics.xml directly, since
                // that file may not exist.
                if (statisticsControl.IsExistsEntryFile() == false)
                {
                    trace.Info(METHOD_NAME, string.Format("End : File is nothing. result={0}", (int)FMAStatisticsResult.NOFILE));
                    return (int)FMAStatisticsResult.NOFILE;
                }

                // LoadFile deletes a file it cannot parse, so a corrupt snapshot is lost and its
                // error code is returned here.
                retVal = statisticsControl.LoadFile();
                if (retVal != (int)FMAFunctionResult.NORMAL_END)
                {
                    trace.Info(METHOD_NAME, string.Format("End : Failed to load. result={0}", retVal));
                    return retVal;
                }

                // Unlike GetRemainStatisticsList, no rotation happens here, so rows are returned
                // whatever their age.
                int totalCount = statisticsControl.GetStatisticsCount();
                if (totalCount <= 0)
                {
                    trace.Info(METHOD_NAME, string.Format("End : Sending file is nothing. result={0}", (int)FMAStatisticsResult.NOFILE));
                    return (int)FMAStatisticsResult.NOFILE;
                }

                try
                {
                    // The caller's list is replaced only once rows are known to exist; on the
                    // earlier returns it keeps whatever it already held.
                    statisticsDataArray = new ArrayList();

                    for (int i = 0; i < totalCount; i++)
                    {
                        AMStatistics statistics = new AMStatistics();

                        // This throws on a row with an unreadable date or number, or on a missing
                        // DataSet, which abandons the whole list with PROG_ERROR.
                        statisticsControl.GetScannerStatisticsData(i, ref statistics);
                        statisticsDataArray.Add(statistics);
                    }
                }
                catch (Exception ex)
                {
                    trace.Error(METHOD_NAME, string.Format("End : Error. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                    trace.Exception(METHOD_NAME, ex);
                    return (int)FMAFunctionResult.PROG_ERROR;
                }
            }
            finally
            {
                FMAStatisticsLock.UnLockStatistics(trace);
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. result={0}, list={1}", (int)FMAFunctionResult.NORMAL_END, statisticsDataArray.Count));
            return (int)FMAFunctionResult.NORMAL_END;
        }

        /// <summary>
        /// 送信失敗分の稼働統計情報リスト取得
        /// </summary>
        /// <param name="remainStatisticsDataArray">送信失敗分のスキャナ稼働統計情報リスト</param>
        public int GetRemainStatisticsList(ref ArrayList remainStatisticsDataArray)
        {
            const string METHOD_NAME = "FMAStatisticsMain.GetRemainStatisticsList";
            trace.Info(METHOD_NAME, "Start.");

            string statisticsTmpFilePath = Path.Combine(Path.GetDirectoryName(statisticsFilePath), FMA_STATISTICSFILE_RENAMED_NAME);

            // Only the snapshot left by an earlier GetStatisticsList without a following
            // SendStatisticsComplete is read here.
            FMAStatisticsControl statisticsControl = new FMAStatisticsControl(statisticsTmpFilePath, statisticsDays, trace);

            if (statisticsControl.IsExistsEntryFile() == false)
            {
                trace.Info(METHOD_NAME, "End : Remain file is nothing.");
                return (int)FMAStatisticsResult.NOFILE;
            }

            // The lock covers only the file read; rotation and row reading below work on the
            // in-memory copy after the lock is released.
            int retVal = FMAStatisticsLock.LockStatistics(trace);
            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Lock failed. result={0}", retVal));
                return retVal;
            }

            try
            {
                retVal = statisticsControl.LoadFile();
            }
            finally
            {
                FMAStatisticsLock.UnLockStatistics(trace);
            }

            if (retVal != (int)FMAFunctionResult.NORMAL_END)
            {
                trace.Error(METHOD_NAME, string.Format("End : Failed to load. result={0}", retVal));
                return retVal;
            }

            try
            {
                int totalCount = statisticsControl.GetStatisticsCount();

                // Rotation changes only the loaded DataSet, so the snapshot file keeps its expired
                // rows unless every row has expired.
                statisticsControl.RotateScannerStatistics(statisticsDays, ref totalCount);

                if (totalCount <= 0)
                {
                    // If every row is past the limit, the snapshot is deleted so it is not offered
                    // again. This deletion runs outside the lock.
                    FMACommonLib.DeleteFile(statisticsTmpFilePath);
                    trace.Info(METHOD_NAME, string.Format("End : Remain file is nothing. result={0}", (int)FMAStatisticsResult.NOFILE));
                    return (int)FMAStatisticsResult.NOFILE;
                }

                remainStatisticsDataArray = new ArrayList();

                for (int i = 0; i < totalCount; i++)
                {
                    AMStatistics statistics = new AMStatistics();
                    statisticsControl.GetScannerStatisticsData(i, ref statistics);
                    remainStatisticsDataArray.Add(statistics);
                }
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, string.Format("End : Error. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                trace.Exception(METHOD_NAME, ex);
                return (int)FMAFunctionResult.PROG_ERROR;
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. result={0}, list={1}", (int)FMAFunctionResult.NORMAL_END, remainStatisticsDataArray.Count));
            return (int)FMAFunctionResult.NORMAL_END;
        }

        /// <summary>
        /// エージェント設定情報取得
        /// </summary>
        private void GetAgentSettings()
        {
            // ファイルパス取得
            string appDir = FMACommonLib.GetAgentCommonAppLocation();

            // 稼働統計情報ファイルフルパス
            statisticsFilePath = Path.Combine(appDir, FMA_STATISTICSFILE_NAME);

            // statisticsDays is taken from the settings object's Statistics_LimitDays each time an
            // instance is constructed.
            FMAgentSettingXml settingXml = new FMAgentSettingXml();

            statisticsDays = settingXml.Statistics_LimitDays;
        }
    }


    /**** ENUM ****/
    /// <summary>
    /// 稼働統計情報処理結果返却値
    /// </summary>
    public enum FMAStatisticsResult : int
    {
        /// <summary>
        /// OK
        /// </summary>
        OK        = 0,
        
        /// <summary>
        /// ERROR
        /// </summary>
        ERROR     = -1,
        
        /// <summary>
        /// ファイルなし戻り値
        /// </summary>
        NOFILE    = -5,
    }
}
