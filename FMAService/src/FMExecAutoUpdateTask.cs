/*
 * Runs a background thread that files auto-update requests through FMOperateReqFile, first after a
 * configured startup delay and then once per configured interval. The constructor builds a static
 * trace log. Start, Exit, ThreadJoin and the worker thread all write to it, and the worker's loop
 * checks a static flag that Start sets. Exit and ThreadJoin stop the worker by clearing that flag
 * and interrupting its sleep. ThreadJoin then waits a bounded time and disposes the trace once the
 * thread has ended. Calls must run as constructor, Start, then Exit or ThreadJoin.
 */
using System;
using System.Linq;
using System.Threading;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 自動更新実行管理クラス
    /// </summary>
    class FMExecAutoUpdateTask
    {
        #region 定数定義

        /// <summary>トレースログファイル名</summary>
        private const string TRACE_NAME_EXECAUTOUPDATETASKLOG = @"Logs\autoupdatetask.log";

        #endregion

        #region メンバー変数

        /// <summary>スレッド</summary>
        private Thread thread;

        /// <summary>スレッドの存続インジケータ</summary>
        private static volatile bool canThreadExecute;

        /// <summary>トレースログインスタンス</summary>
        private static AMTrace trace;

        #endregion

        #region メソッド

        /// <summary>
        /// 起動時処理
        /// </summary>
        internal FMExecAutoUpdateTask()
        {
            try
            {
                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml();
                // The log file sits under the agent's common application folder; because trace is
                // static, constructing another instance replaces the log that every method here
                // writes to.
                string logPath = Path.Combine(
                                    FMACommonLib.GetAgentCommonAppLocation(),
                                    TRACE_NAME_EXECAUTOUPDATETASKLOG);

                AMTrace.Priotity priority = AMTrace.StringToProiority(agentSettingXml.ExecAutoUpdateTaskTracePriority);

                // A trace type of 2 builds the log with the day-count setting; any other value
                // uses the size and generation settings.
                if (agentSettingXml.ExecAutoUpdateTraceType == 2)
                {
                    trace = new AMTrace(logPath, priority, agentSettingXml.ExecAutoUpdateTaskTraceDays);
                }
                else
                {
                    trace = new AMTrace(logPath, priority, agentSettingXml.ExecAutoUpdateTaskTraceSize, agentSettingXml.ExecAutoUpdateTaskTraceGeneration);
                }
            }
            catch (Exception) 
            {
                // Any failure reading settings or opening the log reaches the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// スレッドスタート
        /// </summary>    
        internal void Start()
        {
            string methodName = "FMExecAutoUpdateTask.Start";
            trace.Info(methodName, "start");

            // The flag is set before the thread starts so the worker's loop sees true on its first
            // check.
            canThreadExecute = true;
            try
            {
                thread = new Thread(ExecAutoUpdateTaskThread);
                // The worker inherits the caller's UI culture, so culture-dependent text it
                // produces matches the starting thread.
                thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                thread.Start();

                trace.Info(methodName, "ThreadStart success");
            }
            catch (Exception ex)
            {
                trace.Error(methodName, "ThreadStart failed");
                trace.Exception(methodName, ex);

                throw;
            }

            trace.Info(methodName, "end.");
        }

        /// <summary>
        /// スレッド修了処理（待たない）
        /// </summary>
        internal void Exit()
        {
            string methodName = "FMExecAutoUpdateTask.Exit";

            try
            {
                // Clearing the flag first means the loop still ends at its next check even if the
                // interrupt lands between sleeps; the interrupt raises ThreadInterruptedException
                // at the worker's next blocking Sleep, and Exit itself does not wait.
                canThreadExecute = false;
                trace.Info(methodName, "request interrupt");
                thread.Interrupt();
                trace.Info(methodName, "end.");
            }
            catch (Exception ex)
            {
                trace.Info(methodName, string.Format("Exit(). message={0}", ex.Message));
                trace.Exception(methodName, ex);
            }
        }

        /// <summary>
        /// スレッド終了待機処理
        /// </summary>    
        internal void ThreadJoin()
        {
            string methodName = "FMExecAutoUpdateTask.ThreadJoin";

            try
            {
                // If Exit already cleared the flag, no second interrupt is sent and only the
                // bounded wait below runs.
                if (canThreadExecute)
                {
                    canThreadExecute = false;
                    trace.Info(methodName, "request interrupt");
                    thread.Interrupt();
                }

                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(trace);
                // The wait limit in milliseconds comes from the agent settings; Join returns after
                // that limit even if the worker is still busy, and its result is not checked.
                int threadStopLimit = agentSettingXml.Task_AutoUpdateThreadWaitTime;

                trace.Info(methodName, string.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));
                thread.Join(threadStopLimit);

                trace.Info(methodName, "end.");
            }
            catch (Exception ex)
            {
                //スレッドの終了状態の如何に関わらず正常終了
                trace.Info(methodName, "End : This isn't error.");
                trace.Exception(methodName, ex);
            }
            finally
            {
                // The static trace is kept while the thread is still running after the join
                // wait, so its next trace call does not fail.
                if (thread == null || !thread.IsAlive)
                {
                    // Once the trace is disposed and set to null, a new instance must be
                    // constructed before Start is used again.
                    trace.Dispose();
                    trace = null;
                }
            }
        }

        /// <summary>
        /// 一定間隔で自動更新処理を行うスレッド
        /// </summary>
        private void ExecAutoUpdateTaskThread()
        {
            string methodName = "FMExecAutoUpdateTask.AutoUpdateTaskThread";
            trace.Info(methodName, "start");

            try
            {
                FMAgentSettingXml settingXml = new FMAgentSettingXml(trace);
                string computerName = FMACommonLib.GetComputerName();
                // One generator, seeded from the computer name's hash, is created per thread run
                // and passed to every request, so successive random offsets come from a single
                // sequence.
                Random rnd = new Random(computerName.GetHashCode());
                int baseTime = settingXml.UpdateScheduleWaitBaseTime;
                int waitUpdateTime = settingXml.UpdateSchedulerWaitRandomTime;
                FMAUserSettingXml userXml = new FMAUserSettingXml(trace);
                // Both user settings are in minutes and are converted to milliseconds for
                // Thread.Sleep; for example 60 minutes becomes 60 * 60 * 1000 = 3,600,000 ms.
                int updateInterval = userXml.Central_UpdateInterval * 60 * 1000;
                int delayTime = userXml.Central_UpdateDelayTime * 60 * 1000;

                try
                {
                    trace.Info(methodName, string.Format("Waiting...updateDelayTime:{0}msec", delayTime));
                    // The first request is filed only after this delay; a delay of 0 files it at
                    // once, and an interrupt during this wait ends the thread before any request.
                    Thread.Sleep(delayTime);

                    //自動更新処理の要求
                    this.RequestAutoUpdate(baseTime, waitUpdateTime, rnd);
                    trace.Info(methodName, "Request First Update Complete.");

                    // The flag is checked only after each sleep and request, so clearing it
                    // without an interrupt still lets one more full interval and request run.
                    while (canThreadExecute)
                    {
                        trace.Info(methodName, string.Format("Waiting...{0}msec", updateInterval));
                        Thread.Sleep(updateInterval);

                        //自動更新処理の要求
                        this.RequestAutoUpdate(baseTime, waitUpdateTime, rnd);
                        trace.Info(methodName, "Request Update Complete.");
                    }
                }
                catch (ThreadInterruptedException)
                {
                    // An interrupt from Exit or ThreadJoin lands here and ends the thread
                    // normally.
                    trace.Info(methodName, "catch ThreadInterruptedException. exit this thread.");
                }
            }
            catch (Exception ex)
            {
                // Any other failure ends the thread after its message is logged; nothing is
                // rethrown, as an unhandled exception on a worker thread ends the whole process.
                trace.Info(methodName, string.Format("catch Exception,Thread Exit message={0}", ex.Message));
            }

            trace.Info(methodName, "end.");
        }

        /// <summary>
        /// 自動更新処理の要求を行うメソッド
        /// </summary>
        /// <param name="waitBaseTime">自動更新処理要求開始基準時間</param>
        /// <param name="waitRandamTime">自動更新処理要求開始ランダム時間</param>
        /// <param name="rnd">乱数発生インスタンス</param>
        private void RequestAutoUpdate(int waitBaseTime, int waitRandamTime, Random rnd)
        {
            string methodName = "FMExecAutoUpdateTask.RequestAutoUpdate";

            trace.Info(methodName, string.Format("WaitBaseTime : {0} WaitRandamTime : {1}", waitBaseTime, waitRandamTime));
            // The offset is computed from the base and random settings with the shared generator,
            // then only logged and passed to RequestTask; this method does not sleep on it.
            int randomTime = FMACommonLib.GetRetryInterval(waitRandamTime, waitBaseTime,rnd);
            trace.Info(methodName, string.Format("RandamTime : {0}", randomTime));

            try
            {
                FMOperateReqFile operateReqFile = new FMOperateReqFile(trace);
                operateReqFile.RequestTask(FMOperateReqFile.FuncType.AutoUpdate, randomTime);
            }
            catch (Exception ex)
            {
                // A failed request is logged and swallowed, so the worker's loop carries on to the
                // next interval.
                trace.Exception(methodName, ex);
            }

            trace.Info(methodName, "End.");
        }

        #endregion
    }
}
