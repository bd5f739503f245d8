/*
 * Keeps per-scanner operating statistics (model, serial number, three throughput totals and last
 * scan time) in an XML file through a DataSet with a single table. WriteStatisticsData either
 * loads the file or builds an empty schema. It then drops rows older than the configured number of
 * days, updates or adds the row for that scanner and day, and rewrites the whole file. Readers
 * call LoadFile first, then GetStatisticsCount, then GetScannerStatisticsData for each row index.
 * RotateScannerStatistics and the row reader throw if no DataSet is loaded. The methods share the
 * statisticsDS field and the path fixed at construction, and an instance does no locking of its
 * own.
 */
using System;
using System.IO;
using System.Data;
using System.Globalization;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /**** CLASS ****/
    /// <summary>
    /// 稼働統計情報ファイル管理
    /// </summary>
    internal class FMAStatisticsControl
    {
        /// <summary>
        /// XML定義情報
        /// </summary>
        private const string DATASET_NAME                  = "FiAgent_StatisticsInfo";
        /// <summary>
        /// These table and column names become the element names in the XML file, and ReadXml
        /// infers the same names when the file is read back. Renaming them means existing files no
        /// longer match the column lookups below.
        /// </summary>
        private const string STATISTICS_TABLENAME          = "StatisticsInfo";
        private const string STATISTICS_CLM_MODELNAME      = "ModelNameClm";
        private const string STATISTICS_CLM_SERIALNO       = "SerialNoClm";
        private const string STATISTICS_CLM_ADFTOTALTHROUGHPUT = "ADFTotalThroughputClm";
        private const string STATISTICS_CLM_FBTOTALTHROUGHPUT  = "FBTotalThroughputClm";
        private const string STATISTICS_CLM_RTTOTALTHROUGHPUT  = "RTTotalThroughputClm";
        private const string STATISTICS_CLM_LASTSCANDATETIME = "LastScanDateTimeClm";

        /// <summary>
        /// Values are written after conversion to UTC, so K emits "Z" and the F digits drop
        /// trailing zeros of the fraction. Invariant culture keeps the text the same on every
        /// machine locale so DateTime.Parse can read it back.
        /// </summary>
        private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

        /// <summary>
        /// DataSet情報
        /// </summary>
        private DataSet statisticsDS = null;
        /// <summary>
        /// Path of the XML file this instance checks, reads, rewrites and, when it cannot be
        /// parsed, deletes. It is set once by the constructor.
        /// </summary>
        private string strFilePath = string.Empty;

        /// <summary>
        /// Age limit used when WriteStatisticsData rotates. For example, with 30 any row whose last
        /// scan is more than 30 days before DateTime.Now is dropped.
        /// </summary>
        private int rotateLimitDays = 0;

        /// <summary>
        /// Trace情報
        /// </summary>
        private AMTrace trace = null;


        /// <summary>
        /// 稼働統計情報ファイル管理クラス
        /// </summary>
        /// <param name="parentXMLfilePath">ログ保管ファイルパス</param>
        /// <param name="limitDays">保管日数</param>
        /// <param name="trace">トレースオブジェクト</param>
        public FMAStatisticsControl(string parentXMLfilePath, int limitDays, AMTrace trace)
        {
            const string METHOD_NAME = "FMAStatisticsControl.FMAStatisticsControl";
            // Only the path and limit are stored; nothing is read from disk until LoadFile or
            // WriteStatisticsData runs.
            this.trace = trace;
            trace.Info(METHOD_NAME,string.Format("Start. XMLPath = {0} limitDays={1}",parentXMLfilePath,limitDays ));
            strFilePath = parentXMLfilePath;
            rotateLimitDays = limitDays;
            trace.Info(METHOD_NAME, "End.");
        }


        /// <summary>
        /// デストラクタ
        /// </summary>
        ~FMAStatisticsControl()
        {
            // Releases a DataSet that is still loaded when the object is collected.
            if (statisticsDS != null)
            {
                statisticsDS.Dispose();
                statisticsDS = null;
            }
        }



        /// <summary>
        /// Entryファイル存在確認
        /// </summary>
        public bool IsExistsEntryFile()
        {
            bool retVal = false;

            // Checks existence only; whether the content is valid XML is found out by LoadFile.
            retVal = System.IO.File.Exists( strFilePath );

            return retVal;
        }


        /// <summary>
        /// スキャナ稼働統計情報Write
        /// </summary>
        /// <param name="data">稼働統計情報</param>
        /// <returns>正常終了=0 異常終了=-1</returns>
        public int WriteStatisticsData(AMStatistics data)
        {
            const string METHOD_NAME = "FMAStatisticsControl.WriteStatisticsData";
            trace.Info(METHOD_NAME, string.Format("Start. data={0}", data.ToString()));
            int retVal = (int)FMAFunctionResult.NORMAL_END;
            int statisticsCount = 0;
            try
            {
                // LoadFile returns NOFILE (-5) when the file is absent, and PROG_ERROR after
                // deleting a file it could not parse. In either case an empty table is built
                // instead, and statisticsCount stays 0, so rotation is skipped and a new row is
                // added.
                retVal = LoadFile();
                if (retVal != (int)FMAFunctionResult.NORMAL_END)
                {
                    retVal = CreateDataSet();
                }
                else
                {
                    // The count comes from the freshly loaded table and is passed by reference so
                    // rotation can lower it before ReleaseScannerStatistics searches that many
                    // rows.
                    statisticsCount = GetStatisticsCount();
                }

                trace.Info(METHOD_NAME, string.Format("Count={0}", statisticsCount));

                // Rotation must run before the update, so the index range handed on matches the
                // rows still in the table. Example: 5 rows with 2 expired leave count 3, and the
                // search covers rows 0 to 2.
                RotateScannerStatistics(rotateLimitDays, ref statisticsCount);

                ReleaseScannerStatistics(statisticsCount, data);

                trace.Info(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.NORMAL_END));
                // Exceptions from rotation, date or number parsing, or writing the file are caught
                // below and reported as PROG_ERROR (-1).
                return (int)FMAFunctionResult.NORMAL_END;
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                trace.Exception(METHOD_NAME, ex);
                return (int)FMAFunctionResult.PROG_ERROR;
            }
        }

        /// <summary>
        /// スキャナ稼働統計情報件数取得
        /// </summary>
        /// <returns>ロード済み : 全情報数 , ロード失敗 : -1</returns>
        public int GetStatisticsCount()
        {
            const string METHOD_NAME = "FMAStatisticsControl.GetStatisticsCount";
            trace.Info(METHOD_NAME, "Start.");
            try
            {
                // -1 means nothing is loaded; callers treat any count of 0 or less as no data.
                if (statisticsDS == null)
                {
                    return -1;
                }
                // Only the first table is counted; a file written by this class reads back as the
                // single StatisticsInfo table.
                int count = statisticsDS.Tables[0].Rows.Count;

                trace.Info(METHOD_NAME, string.Format("End. Count={0}", count));
                return count;
            }
            catch (Exception ex)
            {
                // Any exception here, such as a loaded DataSet that has no table, also yields -1.
                trace.Error(METHOD_NAME, "Error. count=-1");
                trace.Exception(METHOD_NAME, ex);
                return -1;
            }
        }


        /// <summary>
        /// ファイル読み込み
        /// </summary>
        public int LoadFile()
        {
            const string METHOD_NAME = "FMAStatisticsControl.LoadFile";

            trace.Info(METHOD_NAME, "Start.");

            // A missing file is a normal result (NOFILE, -5) and leaves any currently loaded
            // DataSet untouched.
            if (IsExistsEntryFile() == false)
            {
                trace.Info(METHOD_NAME, "End : No file");
                return (int)FMAStatisticsResult.NOFILE;
            }

            try
            {
                // A previously loaded set is discarded, so after a successful call the rows
                // reflect only the file's current contents.
                if (statisticsDS != null)
                {
                    statisticsDS.Dispose();
                    statisticsDS = null;
                }
                // Without a schema, ReadXml infers the columns from the elements and reads every
                // value as a string; the readers below parse them.
                statisticsDS = new DataSet();
                statisticsDS.ReadXml(strFilePath);
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, "End : Error");
                trace.Exception(METHOD_NAME, ex);
                // A file that cannot be parsed is deleted, along with its rows, so the next
                // WriteStatisticsData starts a fresh file instead of failing on every call.
                FMACommonLib.DeleteFile(strFilePath);
                // Leaving statisticsDS null makes the row readers throw "No Load." instead of
                // working on a partly read set.
                if (statisticsDS != null)
                {
                    statisticsDS.Dispose();
                    statisticsDS = null;
                }
                return (int)FMAFunctionResult.PROG_ERROR;
            }

            trace.Info(METHOD_NAME, "End : Success");
            return (int)FMAFunctionResult.NORMAL_END;
        }

        /// <summary>
        /// スキャナ稼働統計情報取得
        /// </summary>
        /// <param name="index">取得対象行番号</param>
        /// <param name="statisticsData">稼働統計情報</param>
        public void GetScannerStatisticsData(int index, ref AMStatistics statisticsData)
        {
            const string METHOD_NAME = "FMAStatisticsControl.GetScannerStatisticsData";
            trace.Info(METHOD_NAME, "Start.");

            // Unlike the other methods, this reports "not loaded" by throwing FMAException; the
            // list builders in FMAStatisticsMain catch it and return PROG_ERROR.
            if (statisticsDS == null)
            {
                trace.Info(METHOD_NAME, "End : Dataset isn't load.");
                throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.Internal,
                                        "No Load.");
            }

            // A missing cell or an out-of-range index comes back from GetValueFromXML as an empty
            // string, not an exception.
            statisticsData.ScannerTypeName = GetValueFromXML(statisticsDS, index, STATISTICS_CLM_MODELNAME);
            statisticsData.SerialNo = GetValueFromXML(statisticsDS, index, STATISTICS_CLM_SERIALNO);

            string thStr = GetValueFromXML(statisticsDS, index, STATISTICS_CLM_ADFTOTALTHROUGHPUT);
            // An empty throughput cell is skipped, leaving the value the passed object already
            // held. A non-numeric value makes int.Parse throw.
            if (!string.IsNullOrEmpty(thStr))
            {
                statisticsData.AdfTotalThroughput = int.Parse(thStr);
            }

            thStr = GetValueFromXML(statisticsDS, index, STATISTICS_CLM_FBTOTALTHROUGHPUT);
            if (!string.IsNullOrEmpty(thStr))
            {
                statisticsData.FbTotalThroughput = int.Parse(thStr);
            }

            thStr = GetValueFromXML(statisticsDS, index, STATISTICS_CLM_RTTOTALTHROUGHPUT);
            if (!string.IsNullOrEmpty(thStr))
            {
                statisticsData.RtTotalThroughput = int.Parse(thStr);
            }

            // The scan time is required: an empty cell makes DateTime.Parse throw FormatException,
            // which ends the caller's whole read.
            statisticsData.LastScanDatetime = DateTime.Parse(GetValueFromXML(statisticsDS, index, STATISTICS_CLM_LASTSCANDATETIME));

            trace.Info(METHOD_NAME, string.Format("End. data={0}", statisticsData.ToString()));
        }


        /// <summary>
        /// スキャナ稼働統計情報切捨て
        /// </summary>
        /// <param name="limitDays">期限日数</param>
        /// <param name="count">全件数</param>
        public void RotateScannerStatistics(int limitDays, ref int count)
        {
            const string METHOD_NAME = "FMAStatisticsControl.RotateScannerStatistics";
            trace.Info(METHOD_NAME, string.Format("Start. limitDays={0} count={1}", limitDays, count));

            // This must follow a successful LoadFile or CreateDataSet.
            if (statisticsDS == null)
            {
                trace.Info(METHOD_NAME, "End : Dataset isn't load.");
                throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.Internal,
                                        "No Load.");
            }
            // count is the caller's row count and is not re-read from the table. A value of 0, or
            // -1 when the table is missing, ends the method without looking at any rows.
            if (count <= 0)
            {
                trace.Info(METHOD_NAME, "End : Statistics Information is nothing.");
                return;
            }

            DateTime now = DateTime.Now;
            // This is the cut-off. With limitDays 30, a row whose scan is at or after now minus 30
            // days is kept, and an earlier one is removed.
            DateTime baseTime = now.AddDays(-limitDays);

            // The loop walks from the last row to the first, so removing row ix does not shift
            // rows that are still to be visited.
            for (int ix = count - 1; ix >= 0; --ix)
            {
                DateTime scanTime = DateTime.Parse(GetValueFromXML(statisticsDS, ix, STATISTICS_CLM_LASTSCANDATETIME));
                // A positive CompareTo means the cut-off is later than the scan time, so the row
                // is older than the limit.
                if (baseTime.CompareTo(scanTime) > 0)
                {
                    trace.Info(METHOD_NAME, string.Format("Delete. data={0}, index={1}", now, ix));
                    RemoveValueFromXML(statisticsDS, ix);
                    // This keeps the caller's count equal to the rows left. For example, 5 rows
                    // with rows 1 and 3 expired leave count 3. Removal changes only memory until
                    // the DataSet is written.
                    --count;
                }
            }

            trace.Info(METHOD_NAME, string.Format("End : Success. count={0}", count));
        }

        /// <summary>
        /// スキャナ稼働統計情報登録
        /// </summary>
        /// <param name="count">全件数</param>
        /// <param name="data">登録情報</param>
        private void ReleaseScannerStatistics(int count, AMStatistics data)
        {
            const string METHOD_NAME = "FMAStatisticsControl.RotateScannerStatistics";
            trace.Info(METHOD_NAME, string.Format("Start. count={0} data={1}", count, data.ToString()));

            
            DataRow row = null;
            bool fg = false;

            // The search looks for a row with the same calendar day of last scan, model name and
            // serial number, and stops at the first match. This keeps the file at one row per
            // scanner per day.
            if (count > 0)
            {
                for (int ix = 0; ix < count; ++ix)
                {
                    string strModelName = GetValueFromXML(statisticsDS, ix, STATISTICS_CLM_MODELNAME);
                    string strSerialNo  = GetValueFromXML(statisticsDS, ix, STATISTICS_CLM_SERIALNO);
                    DateTime strScanDateTime = DateTime.Parse(GetValueFromXML(statisticsDS, ix, STATISTICS_CLM_LASTSCANDATETIME));

                    // Example: a scanner reporting twice on the same day overwrites the first
                    // row's totals and time, while a report on the next day adds a new row.
                    if( (strScanDateTime.Date.CompareTo( data.LastScanDatetime.Date ) == 0) &&
                        (strModelName == data.ScannerTypeName) &&
                        (strSerialNo == data.SerialNo) )
                    {
                        row = statisticsDS.Tables[0].Rows[ix];
                        fg = true;
                        break;
                    }
                }
            }
            // If there is no match, or the table is empty, a detached row is created; it is added
            // to the table only after its fields are set.
            if(row == null)
            {
                row = statisticsDS.Tables[0].NewRow();
            }

            row[STATISTICS_CLM_MODELNAME] = data.ScannerTypeName;
            row[STATISTICS_CLM_SERIALNO] = data.SerialNo;
            // The columns hold strings, so the integer totals are stored in their text form and
            // parsed again by GetScannerStatisticsData.
            row[STATISTICS_CLM_ADFTOTALTHROUGHPUT] = data.AdfTotalThroughput;
            row[STATISTICS_CLM_FBTOTALTHROUGHPUT] = data.FbTotalThroughput;
            row[STATISTICS_CLM_RTTOTALTHROUGHPUT] = data.RtTotalThroughput;
            row[STATISTICS_CLM_LASTSCANDATETIME] = data.LastScanDatetime.ToUniversalTime().ToString(DATETIME_FORMAT,CultureInfo.InvariantCulture);

            // fg separates an updated row, which is already in the table, from a new one. Adding
            // an attached row a second time would throw.
            if (!fg)
            {
                statisticsDS.Tables[0].Rows.Add(row);
            }
            trace.Info(METHOD_NAME, string.Format("ModelName : {0} " +
                                                    "SerialNo : {1} " +
                                                    "ADF : {2} " +
                                                    "FB : {3} " +
                                                    "RT : {4} " +
                                                    "DateTime : {5}",
                                                    data.ScannerTypeName,
                                                    data.SerialNo,
                                                    data.AdfTotalThroughput,
                                                    data.FbTotalThroughput,
                                                    data.RtTotalThroughput,
                                                    data.LastScanDatetime)
                                                    );

            // The whole DataSet is written back on every call, so rows removed by rotation
            // disappear from the file at this point.
            statisticsDS.WriteXml(strFilePath);

            trace.Info(METHOD_NAME, "End : Success");
        }

        /// <summary>
        /// DataSet作成
        /// </summary>
        /// <returns>正常終了=0 異常終了=-1</returns>
        private int CreateDataSet()
        {
            const string METHOD_NAME = "FMAStatisticsControl.CreateDataSet";
            trace.Info(METHOD_NAME, "Start.");

            try
            {
                // This path is only reached when loading failed, so any half-loaded set is
                // replaced.
                if (statisticsDS != null)
                {
                    statisticsDS.Dispose();
                    statisticsDS = null;
                }

                // The DataSet, table and column names here match what LoadFile reads back. Columns
                // added by name default to string type.
                statisticsDS = new DataSet(DATASET_NAME);
                DataTable table = statisticsDS.Tables.Add(STATISTICS_TABLENAME);
                table.Columns.Add(STATISTICS_CLM_MODELNAME);
                table.Columns.Add(STATISTICS_CLM_SERIALNO);
                table.Columns.Add(STATISTICS_CLM_ADFTOTALTHROUGHPUT);
                table.Columns.Add(STATISTICS_CLM_FBTOTALTHROUGHPUT);
                table.Columns.Add(STATISTICS_CLM_RTTOTALTHROUGHPUT);
                table.Columns.Add(STATISTICS_CLM_LASTSCANDATETIME);

                trace.Info(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.NORMAL_END));
                return (int)FMAFunctionResult.NORMAL_END;
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                trace.Exception(METHOD_NAME, ex);
                return (int)FMAFunctionResult.PROG_ERROR;
            }
        }

        /// <summary>
        /// XMLからの参照
        /// </summary>
        /// <param name="ds">DataSet変数</param>
        /// <param name="index">取得対象行番号</param>
        /// <param name="column">取得対象列名</param>
        /// <returns>取得値</returns>
        private string GetValueFromXML(DataSet ds, int index, string column)
        {
            const string METHOD_NAME = "FMAStatisticsControl.GetValueFromXML";

            string retc = string.Empty;
            try
            {
                // ToString turns a DBNull cell into an empty string, so an empty cell and a
                // missing one look the same to callers.
                retc = ds.Tables[0].Rows[index][column].ToString();
            }
            catch (Exception e)
            {
                // An out-of-range index or an unknown column is logged here, and the method still
                // returns the empty string.
                trace.Error(METHOD_NAME, string.Format("End. result={0}", retc));
                trace.Exception(METHOD_NAME, e);
                return retc;
            }

            return retc;
        }

        /// <summary>
        /// XMLからの行削除
        /// </summary>
        /// <param name="ds">DataSet</param>
        /// <param name="index">Index</param>
        private void RemoveValueFromXML(DataSet ds, int index)
        {
            const string METHOD_NAME = "FMAStatisticsControl.RemoveValueFromXML";
            trace.Detail(METHOD_NAME, string.Format("Start. index={0}", index));
            // Remove detaches the row immediately, and every later row's index drops by one.
            DataRow row = ds.Tables[0].Rows[index];
            ds.Tables[0].Rows.Remove(row);
            trace.Detail(METHOD_NAME, "End : Success.");
         }
     }
}
