/*
 * Serializes access to the statistics files across processes with one named system mutex.
 * LockStatistics waits up to 5 seconds and returns NORMAL_END or PROG_ERROR. A successful lock
 * must be paired with UnLockStatistics, which releases and closes the handle and clears the static
 * field, so the next lock opens a fresh handle. The "Global\" prefix makes the name visible to
 * every session on the machine.
 */
using System;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 稼働統計情報ロック
    /// </summary>
    public class FMAStatisticsLock
    {
        /// <summary>
        /// 稼働統計情報書込み用
        /// </summary>
        private const string STATISTICS_WRITE_MUTEX_NAME = @"Global\jp.co.teldanex.fiscannerManager.StatisticsWrite";

        /// <summary>
        /// 稼働統計情報ロック待機時間
        /// </summary>
        private const int STATISTICS_MUTEX_TIMEOUT = 5000;

        /// <summary>
        /// インスタンス用
        /// </summary>
        private static Mutex statisticsMutex = null;

        /// <summary>
        /// 稼働統計情報要ロック
        /// </summary>
        public static int LockStatistics(AMTrace trace)
        {
            const string METHOD_NAME = "FMAStatisticsLock.LockStatistics";
            // This is a timeout in milliseconds, passed straight to WaitOne.
            int waitTime = STATISTICS_MUTEX_TIMEOUT;

            trace.Info(METHOD_NAME, string.Format("Start. WaitTime={0}", waitTime));

            try
            {
                int retc = GetMutexLock(GetMutex(), waitTime, trace);

                trace.Info(METHOD_NAME, string.Format("End. result={0}", retc));
                return retc;
            }
            catch (Exception ex) 
            {
                trace.Error(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                trace.Exception(METHOD_NAME, ex);

                // If waiting throws, the handle is released and closed here before PROG_ERROR is
                // returned.
                UnLockStatistics(trace);
                return (int)FMAFunctionResult.PROG_ERROR;
            }
        }

        /// <summary>
        /// 稼働統計情報ファイルロック解除
        /// </summary>
        public static void UnLockStatistics(AMTrace trace)
        {
            const string METHOD_NAME = "FMAStatisticsLock.UnLockStatistics";

            trace.Info(METHOD_NAME, "Start.");

            try
            {
                // A null field means no handle is open, so a second unlock does nothing.
                if (statisticsMutex != null)
                {
                    statisticsMutex.ReleaseMutex();
                    statisticsMutex.Close();
                    statisticsMutex = null;
                }
            }
            catch (Exception ex)
            {
                trace.Error(METHOD_NAME, "End : Error");
                trace.Exception(METHOD_NAME, ex);
            }

            trace.Info(METHOD_NAME, "End : Success");
        }


        /// <summary>
        /// Mutex情報取得
        /// </summary>
        private static Mutex GetMutex()
        {
            if (statisticsMutex == null)
            {
                // Passing false means creating or opening the mutex does not take it; ownership
                // comes only from WaitOne. The static field is shared by every caller in the
                // process.
                statisticsMutex = new Mutex(false, STATISTICS_WRITE_MUTEX_NAME);
            }
            return statisticsMutex;
        }

        /// <summary>
        /// ミューテックスロック
        /// </summary>
        /// <param name="waitTime">待機時間</param>
        /// <returns>ロック状態</returns>
        private static int GetMutexLock(Mutex mutex, int waitTime, AMTrace trace)
        {
            const string METHOD_NAME = "FMAStatisticsLock.GetMutexLock";
            trace.Info(METHOD_NAME, string.Format("Start. WaitTime={0}", waitTime));

            // WaitOne returns false when 5000 ms pass without gaining ownership; the handle then
            // stays in the static field.
            if (mutex.WaitOne(waitTime, false) == false)
            {
                trace.Error(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.PROG_ERROR));
                return (int)FMAFunctionResult.PROG_ERROR;
            }

            trace.Info(METHOD_NAME, string.Format("End. result={0}", (int)FMAFunctionResult.NORMAL_END));
            return (int)FMAFunctionResult.NORMAL_END;
        }
    }
}
