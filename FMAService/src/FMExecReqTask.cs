/*
 * Runs a background worker that polls a request-task store and dispatches each due request by its
 * function type. Depending on the type, a request becomes a queued send task, a UI notification, a
 * firmware update run or an e-mail. The service creates the object, calls Start to launch the
 * worker, calls Exit to ask it to stop, and calls ThreadJoin last to wait for it and release the
 * log. The worker and the service thread share a static stop flag and a static trace, and
 * Thread.Interrupt wakes the worker from its sleep. Each handler decides whether its task is due,
 * does the work and removes the task so it runs once; hard-error and read-end events also move a
 * per-scanner error status kept in the UI event singleton.
 */
using System;
using System.Threading;
using System.Collections;
using System.Globalization;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// the class of calling execution task processing.
    /// </summary>
    internal class FMExecReqTask
    {
        #region Constants

        // trace name. this name is exe name.
        private const string TRACE_NAME_EXECREQTASK = "Logs\\execreqtask.log";

        #endregion

        #region Members

        /// <summary>
        /// Null until Start runs. Before that, Exit and ThreadJoin get a NullReferenceException
        /// that their catch blocks only log, and ThreadJoin's cleanup treats a null thread as
        /// finished.
        /// </summary>
        private Thread thread = null;
        /// <summary>
        /// Static, so every instance shares one flag. The worker loop reads it on each pass while
        /// Exit or ThreadJoin clear it from the service thread; volatile makes the worker see the
        /// cleared value instead of a cached one.
        /// </summary>
        private static volatile bool canThreadExecute;
        /// <summary>
        /// Shared by every instance and by the worker thread. Each constructor call replaces it,
        /// and ThreadJoin disposes it and sets it to null once the worker has ended.
        /// </summary>
        private static AMTrace trace;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// constructor.
        /// </summary>
        internal FMExecReqTask()
        {
            #region CreateTrace
            // The path is the agent's common application folder plus the relative log name, so the
            // file is written into a Logs folder under it.
            string tracePath;

            try
            {
                tracePath = System.IO.Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), TRACE_NAME_EXECREQTASK);

                // Retention policy and priority are read from the agent settings on each
                // construction, so a settings change applies only to an object created after it.
                FMAgentSettingXml agentSettings = new FMAgentSettingXml();
                // The priority text from the settings is converted into the trace priority passed
                // to whichever trace constructor is chosen below.
                AMTrace.Priotity priotity = AMTrace.StringToProiority(agentSettings.RequestEventTaskTracePriority);
                // A trace type of 2 keeps logs by number of days. Any other value, including an
                // unset or unknown one, takes the size-and-generation branch.
                if (agentSettings.RequestEventTaskTraceType == 2)
                {
                    // Traceの保持方法が日数保持の場合
                    trace = new AMTrace(tracePath, priotity, agentSettings.RequestEventTaskTraceDays);
                }
                else
                {
                    // Traceの保持方法がサイズ保持の場合
                    trace = new AMTrace(tracePath, priotity, agentSettings.RequestEventTaskTraceSize, agentSettings.RequestEventTaskTraceGeneration);
                }
            }
            catch (Exception)
            {
                // A failure to build the trace propagates to the caller, so no object is created
                // and the static trace keeps the value a previous instance set.
                throw;
            }
            
            #endregion


            // Reached only with a trace assigned, because every failure above leaves the
            // constructor.
            String methodName = "ExecRequestTask.ExecRequestTask";
            trace.Info(methodName, "Constructor");

        }

        #endregion

        #region Methods
        
        #region start

        /// <summary>
        /// start this thread.
        /// </summary>
        internal void Start()
        {
            String methodName = "ExecRequestTask.Start";
            trace.Info(methodName,"start");

            // The flag is raised before the thread exists so the worker's first loop check sees
            // true. Because the flag is static, this also reopens the loop after an earlier Exit.
            canThreadExecute = true;
            
            try
            {
                // A new thread is created on every call. A second Start overwrites the field,
                // leaving the earlier worker running under the same shared flag, and Exit and
                // ThreadJoin then reach only the newest thread.
                thread = new Thread(ExecReqTaskThread);

                // The worker takes the caller's UI culture, so culture-dependent text produced on
                // it matches the service thread.
                thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

                thread.Start();
                trace.Info(methodName, "ThreadStart success");
            }
            catch (Exception e)
            {
                trace.Error(methodName, "ThreadStart failed");
                trace.Exception(methodName, e);
                // A start failure is logged and rethrown, and the flag stays true although no
                // worker is running.
                throw;
            }
            
            trace.Info(methodName, "end.");
        }
        #endregion

        #region exit

        /// <summary>
        /// exit the thread.
        /// </summary>
        internal void Exit()
        {
            String methodName = "ExecRequestTask.Exit";
            try
            {
                // Clearing the flag before interrupting lets the worker leave at its next loop
                // check, even when a handler that catches every exception absorbs the interrupt.
                canThreadExecute = false;

                trace.Info(methodName, "request interrupt");

                // Thread.Interrupt wakes the worker out of Thread.Sleep with
                // ThreadInterruptedException. If the worker is busy, the exception arrives at its
                // next blocking wait instead.
                thread.Interrupt();

                trace.Info(methodName, "end.");
            }
            catch (Exception e)
            {
                // スレッドが停止中ならExceptionが発生する
                trace.Info(methodName, string.Format("Exit(). message={0}", e.Message));
                // Exit does not wait for the worker to finish; only ThreadJoin waits.
                trace.Exception(methodName, e);
            }
        }
        #endregion

        #region ThreadJoin

        /// <summary>
        /// サービス終了時にスレッドの終了を待ちます
        /// </summary>
        internal void ThreadJoin()
        {
            const string METHOD_NAME = "ExecRequestTask.ThreadJoin";
            try
            {
                try
                {
                    // The flag is still true only when Exit was not called first. In that case the
                    // stop request is made here, and it is not repeated when Exit already made it.
                    if (canThreadExecute)
                    {
                        // ループ延長
                        canThreadExecute = false;

                        trace.Info(METHOD_NAME, "request interrupt");

                        thread.Interrupt();
                    }

                    // スレッドの終了を待つ
                    FMAgentSettingXml fmSettings = new FMAgentSettingXml(trace);
                    // The limit is in milliseconds as taken by Thread.Join. A value of -1
                    // (Timeout.Infinite) waits without limit, and any other negative value makes
                    // Join throw, which the catch below logs.
                    int threadStopLimit = fmSettings.Task_RequestThreadWaitTime;
                    trace.Info(METHOD_NAME, string.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));
                    // Join's return value is not checked. Whether the worker ended is judged again
                    // from IsAlive in the finally block.
                    thread.Join(threadStopLimit);

                    trace.Info(METHOD_NAME, "end.");
                }
                catch (Exception e)
                {
                    // スレッドが停止中ならExceptionが発生する
                    trace.Info(METHOD_NAME, "End : This isn't error.");
                    trace.Exception(METHOD_NAME, e);
                }
            }
            finally
            {
                // トレースオブジェクトを開放して
                // サービス停止時のログを出力できるようにする
                // After this point the shared trace is gone, so nothing in this class may log
                // again. ThreadJoin must therefore be the last call made on the task; the trace
                // is kept while the worker is still running after the join wait.
                if (thread == null || !thread.IsAlive)
                {
                    trace.Dispose();
                    // With the field null, a later constructor call can create a fresh trace;
                    // until one does, any method here that logs throws a NullReferenceException.
                    trace = null;
                }
            }
        }
        #endregion

        #region ExecReqTaskThread
        /// <summary>
        /// the thread proc.
        /// </summary>
        private void ExecReqTaskThread()
        {
            String methodName = "ExecRequestTask.ExecEventTaskThread";
            trace.Info(methodName, "start");

            try
            {
                // The request store and the reusable task list live for the whole worker run; the
                // list is cleared and refilled on every pass.
                FMOperateReqFile opreqfile = new FMOperateReqFile(trace);
                ArrayList reqTaskList = new ArrayList();
                
                // The check interval is read once, when the worker starts, so a changed interval
                // in the agent settings takes effect only on the next Start.
                FMAgentSettingXml fmSettings = new FMAgentSettingXml(trace);
                // read agent xml.
                int reqRunnigInterval = fmSettings.Task_RequestCheckInterval;
                
                // loop
                while (canThreadExecute){
                    try
                    {
                        // One timestamp is taken per pass. Every handler in the pass compares its
                        // task time against this same moment, and most also use it as the log
                        // time, so the due set cannot shift midway through a pass.
                        DateTime currTime = DateTime.Now;

                        // Cleared before refilling, because GetAllTask fills the list passed by
                        // reference.
                        reqTaskList.Clear();
                        // get task.
                        opreqfile.GetAllTask(ref reqTaskList);

                        // 起動要求タスクがあるかどうかチェック
                        if (reqTaskList.Count == 0 || !IsExistTaskToDo(reqTaskList, currTime))
                        {
                            // The worker sleeps only when nothing is due. Once something is due,
                            // the loop re-reads the store right after dispatch without sleeping,
                            // which is why every handler must remove finished or rejected tasks.
                            // Example: one due task is handled and removed, the next pass finds
                            // nothing due, and the worker sleeps.
                            Thread.Sleep(reqRunnigInterval);
                            continue;
                        }

                        // start tasks
                        foreach (RequestTaskItem reqTask in reqTaskList)
                        {
                            // Every task in the list is dispatched, not only the due ones. Each
                            // handler checks its own due time, and a task that is not yet due
                            // stays in the store for a later pass.
                            switch (reqTask.FuncType)
                            { 
                                // 証跡送信処理呼出
                                case FMOperateReqFile.FuncType.Inventory:
                                    // Inventory requests send a stored or freshly gathered
                                    // inventory. DoInventory may also gather and store it while
                                    // the task is not yet due.
                                    DoInventory(opreqfile, reqTask, currTime);
                                    break;

                                // ファームウェア更新処理呼出（手動更新）
                                case FMOperateReqFile.FuncType.Update:
                                    // Manual update. Outcomes reported as FMAException are shown
                                    // to the user as a message box.
                                    DoUpdate(opreqfile, reqTask, currTime, true); 
                                    break;

                                // ファームウェア更新処理呼出（自動更新）
                                case FMOperateReqFile.FuncType.AutoUpdate:
                                    // Automatic update. It is skipped while an updater process
                                    // already runs, and it is filed again with a delay when the
                                    // updater reports it is already executing.
                                    DoUpdate(opreqfile, reqTask, currTime, false);
                                    break;

                                // ステータス送信処理呼出
                                case FMOperateReqFile.FuncType.SendStatus:
                                    // Status requests may carry a status payload or have none;
                                    // without one, DoSendStatus reads the live scanner status.
                                    DoSendStatus(opreqfile, reqTask, currTime);
                                    break;

                                // SOPイベント送信処理
                                case FMOperateReqFile.FuncType.SendSOPEvent:
                                    {
                                        // Fallback event time. GetSOPInfo leaves it untouched when
                                        // the payload cannot be parsed, and in that case the task
                                        // is removed below anyway.
                                        DateTime eventDateTime = DateTime.Now;
                                        // The SOP payload's own type selects the handler, not the
                                        // request's function type. A missing or unreadable payload
                                        // yields the invalid type and falls to the default branch.
                                        Bin2SOPObj.TYPE type = GetSOPInfo(reqTask, ref eventDateTime);

                                        switch(type)
                                        {
                                            // ハードエラー
                                            case Bin2SOPObj.TYPE.SOPDATA_ERROR:
                                                // Hard errors go to DoSendHardError with the event
                                                // time taken from the payload.
                                                DoSendHardError(opreqfile, reqTask, currTime, eventDateTime); 
                                                break;

                                            // ジョブ終了読み込み通知
                                            case Bin2SOPObj.TYPE.SOPDATA_COUNT:
                                                // Job-end events carry the scanner key used to pair
                                                // them with an earlier hard error for the same
                                                // scanner.
                                                DoReadEndJobEvent(opreqfile, reqTask, currTime, eventDateTime); 
                                                break;

                                            // INIT・起動
                                            case Bin2SOPObj.TYPE.SOPDATA_CHNGE:
                                                // The SOP payload is discarded so DoInventory sees
                                                // no data and gathers a fresh inventory, instead of
                                                // sending the SOP bytes as inventory data.
                                                reqTask.Data = null;
                                                DoInventory(opreqfile, reqTask, currTime); 
                                                break;

                                            // 不正なタスク, 解析失敗
                                            default:
                                                // Invalid or unparsable SOP requests are removed at
                                                // once, even before their scheduled time, so they
                                                // cannot stop the loop from sleeping.
                                                opreqfile.RemoveTask(reqTask.TaskID);
                                                break;
                                        }
                                    }
                                    break;

                                // スキャナイベント(消耗品交換情報/エラー情報/事後交換情報(消耗品切れ))送信処理呼出
                                case FMOperateReqFile.FuncType.SendConsumablesAndReplacingInfo:
                                    // Consumable, error and replacement events are sent only for
                                    // scanners that IsSuppportEventForScanner accepts.
                                    DoSendScannerEventLog(opreqfile, reqTask, currTime);
                                    break;

                                // サーバ情報監視処理呼出
                                case FMOperateReqFile.FuncType.CheckServerInfo:
                                    // Server-info checks only queue a send task while the agent is
                                    // Managed.
                                    DoCheckServerInfo(opreqfile, reqTask, currTime);
                                    break;

                                // Emain通知
                                case FMOperateReqFile.FuncType.SendMailScannerInfo:
                                    // Mail requests are handled only when due; failures are logged
                                    // and the request is still removed.
                                    DoSendMailScannerInfo(opreqfile, reqTask, currTime);
                                    break;

                                // Notify Support Status Info
                                case FMOperateReqFile.FuncType.NotifySupportStatus:
                                    // Support-status requests end in a balloon message on the UI.
                                    DoNotifySupportStatus(opreqfile, reqTask, currTime);
                                    break;

                                default:
                                    trace.Info(methodName, "Unknown function type. skip process");
                                    // 処理しない要求は削除する(残すと毎回実行対象となり、待たずにループし続ける)
                                    opreqfile.RemoveTask(reqTask.TaskID);
                                    break;
                            }
                        }
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {

                        // Breaking out ends the worker, and the handlers rethrow this exception so
                        // it reaches here. Any other exception that escapes a handler is caught
                        // outside the loop instead, which also ends the worker, with an error
                        // logged.
                        trace.Info(methodName, "catch ThreadInterruptedException. exit this thread.");
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                trace.Error(methodName, string.Format("catch Exception,Thread Exit message={0}", e.Message));
                trace.Exception(methodName, e);
            }
            // Logged on every way out: a cleared flag, an interrupt or an unexpected exception.
            trace.Info(methodName, "end.");
        }
        #endregion

        /// <summary>
        /// Returns true as soon as one task in the list is due. An empty list returns false.
        /// </summary>
        private bool IsExistTaskToDo(ArrayList reqTaskList,DateTime currTime)
        {
            foreach (RequestTaskItem reqTask in reqTaskList)
            {
                if (IsTimeToDo(reqTask.TaskTime, currTime))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A task is due only when the current time is strictly later than its task time. For a
        /// task set at 10:00:00, a pass at 10:00:00 gives false and one at 10:00:01 gives true.
        /// DateTime.CompareTo compares ticks only, so both values must use the same time kind.
        /// </summary>
        private bool IsTimeToDo(DateTime testTime, DateTime currTime)
        {
            bool runFlg = false;

            if (currTime.CompareTo(testTime) > 0)
            {
                runFlg = true;
            }

            return runFlg;
        }

        /// <summary>
        /// Any per-scanner status other than Normal counts as an unresolved hard error, so both
        /// Occured and NeedErrorClear give true.
        /// </summary>
        private bool IsSendHardErrorOccured(string scannerTypeName,string serialNo)
        {
            String methodName = "ExecRequestTask.IsSendHardErrorOccured";
            trace.Detail(methodName, string.Format("{0}, {1}", scannerTypeName,serialNo));

            // The status table lives in the UI event singleton, keyed by scanner type name and
            // serial number. UpdateSendEventInfo and ResetSendEventInfo write it.
            UIEventTask obj = UIEventTask.GetInstance();
            FMSendEventStatus status = obj.GetEventStatus(scannerTypeName,serialNo);
            if (status != FMSendEventStatus.Normal)
            {
                trace.Detail(methodName, string.Format("status={0}", status));
                return true;
            }

            trace.Detail(methodName, string.Format("status={0}", status));
            return false;
        }

        /// <summary>
        /// Read again from the registered-server file on every call, so a change in server support
        /// applies from the next read-end event.
        /// </summary>
        private bool IsServerClearEventSupported()
        {
            FMARegistedServerInfoXml serverInfo = new FMARegistedServerInfoXml(trace);
            return serverInfo.ServerInfo_IsErrorClearSupported;
        }
        #region DoInventory
        /// <summary>
        /// do inventory
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoInventory(FMOperateReqFile op,RequestTaskItem reqTask,DateTime currTime)
        {
		    String methodName = "ExecRequestTask.DoInventory";
            // get inventory
            AMInventory inv = null;
            // The task-file writer and the task record are used only when the request is due.
            OperateTaskFile taskFile = new OperateTaskFile(trace);
            TaskInfo taskInfo = new TaskInfo();
            // Set when the request carried no inventory. The same flag later decides whether the
            // gathered data is written back to the store.
            bool dataModified = false;

            // 要求タスク情報にInventory情報がない場合は取得する
            if (reqTask.Data == null || reqTask.Data.Length == 0)
            {
                dataModified = true;
            }


            try
            {

                // The inventory is gathered even when the task is not yet due, so the snapshot
                // sent later reflects the state at the first pass that dispatched this request.
                if (dataModified)
                {
                    FMClientInfo clientInfo = new FMClientInfo(trace);
                    inv = clientInfo.GetInventory(true);
                    // Storing the export in the task lets the due branch send it and lets the
                    // not-due branch persist it.
                    reqTask.Data = inv.Export();
                }
            }
            catch (Exception e)
            {
                trace.Error(methodName, "GetInventory failed.");
                trace.Exception(methodName, e);
                // A failure to gather the inventory drops the request without retry.
                op.RemoveTask(reqTask.TaskID);
                return;
            }

            // is do time?
            if (IsTimeToDo(reqTask.TaskTime,currTime))
            {
                trace.Info(methodName, "start");
                // write task

                FMClientInfo clientInfo = null;
                // For an unmanaged agent, the inventory is sent only when the scanner reports
                // Logout. Any other action drops the request unsent.
                FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);
                if (managedStatusInfo.ManagedStatus == (int)FMAManagedStatus.Unmanaged)
                {
                    clientInfo = new FMClientInfo(trace);
                    AMScannerStatusInfo scannerStatus = clientInfo.GetScannerStatus();
                    if (scannerStatus.ScannerAction != AMScannerAction.Logout)
                    {
                        op.RemoveTask(reqTask.TaskID);
                        trace.Info(methodName, "end. Status = Unmanaged Status");
                        return;
                    }
                }
                // Queued with the time of this pass as its log time, not the request's scheduled
                // time.
                taskInfo.SendMethod = OperateTaskFile.SendMethod.InformInventory;
                taskInfo.LogDatetime = currTime;
                taskInfo.TaskData = reqTask.Data;
                // Exceptions from queuing or from deleting statistics are not caught here, and
                // they reach the worker's outer handler with the request still in the store.
                taskFile.WriteTask(taskInfo);
                if (clientInfo == null)
                {
                    clientInfo = new FMClientInfo(trace);
                }
                // Statistics are cleared only after the inventory that carries them has been
                // queued. The client object from the unmanaged check is reused when one was made.
                clientInfo.DeleteStatistics();
                op.RemoveTask(reqTask.TaskID);
                trace.Info(methodName, "end. GetInventory and Send success.");
                return;
            }

            // When the task is not yet due, the freshly gathered inventory is persisted, so later
            // passes find data and skip gathering it again.
            if (dataModified)
            {
                // 要求タスク情報更新
                op.SetTaskData(reqTask.TaskID, reqTask.Data);
            }
        }
        #endregion

        #region DoUpdate
        /// <summary>
        /// do update firmware
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoUpdate(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime, bool isManual)
        {
            String methodName = "ExecRequestTask.DoUpdate";
            // is do time?
            if (IsTimeToDo(reqTask.TaskTime, currTime))
            {
                trace.Info(methodName, "start");

                try
                {
                    // Updates run only for centrally registered agents; otherwise the due request
                    // is simply removed.
                    FMAUserSettingXml us = new FMAUserSettingXml(trace);
                    if (us.Central_Registration)
                    {
                        FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);
                        if (managedStatusInfo.ManagedStatus == (int)FMAManagedStatus.Unmanaged)
                        {
                            // Thrown to reach the catch below. A manual request then gets the
                            // level 0 message box, and an automatic one is only logged.
                            throw new FMAException(FMAExceptionType.Info, FMAExceptionCause.UpdateNothing);
                        }

                        if (isManual)
                        {
                            // The manual path passes a non-null state, so StartUpdate runs the
                            // updater in manual mode and throws UpdateNothing when no product has
                            // pending work.
                            StartUpdate(true, WebServiceFunctionType.Display);
                        }
                        else
                        {
                            // The automatic path does nothing while an updater process already
                            // exists.
                            if (!IsUpdating())
                            {
                                StartUpdate(null, WebServiceFunctionType.Normal);
                            }
                        }
                    }
                }
                catch (FMAException fmae)
                {
                    // Only FMAException is caught here. Any other exception leaves DoUpdate before
                    // the removal below and reaches the worker's outer handler.
                    trace.Info(methodName, string.Format("Show Message. Messgae={0}", fmae.GetCauseString()));
                    trace.Exception(methodName, fmae);

                    // The message box level follows the cause: 0 for UpdateNothing, 1 for
                    // Updater_AlreadyExec and 2 for any other cause. It is stamped with
                    // DateTime.Now rather than the pass time.
                    if (isManual)
                    {
                        // 手動アップデート
                        if (fmae.Cause == FMAExceptionCause.UpdateNothing)
                        {
                            // スケジュール更新
                            this.NotifyUIMessageBoxInfo(DateTime.Now, 0, fmae.GetCauseString());
                        }
                        else if (fmae.Cause == FMAExceptionCause.Updater_AlreadyExec)
                        {
                            // 更新済み
                            this.NotifyUIMessageBoxInfo(DateTime.Now, 1, fmae.GetCauseString());
                        }
                        else
                        {
                            // その他
                            this.NotifyUIMessageBoxInfo(DateTime.Now, 2, fmae.GetCauseString());
                        }
                    }
                    else if (fmae.Cause == FMAExceptionCause.Updater_AlreadyExec)
                    {
                        // 他の更新処理が起動中、再度スケジュールで更新する
                        Random random = new Random();
                        // The retry delay is taken from the maintenance interval and its range,
                        // together with a fresh Random.
                        FMAgentSettingXml agSetting = new FMAgentSettingXml(trace);
                        int interval = FMACommonLib.GetRetryInterval(
                                            agSetting.Maintenance_IntervalRange,
                                            agSetting.Maintenance_Interval,
                                            random);

                        // A new automatic request is filed with that delay while the current one
                        // is removed below, so the retry is a separate task.
                        op.RequestTask(FMOperateReqFile.FuncType.AutoUpdate, interval);
                    }

                    
                }
                // task delete
                op.RemoveTask(reqTask.TaskID);
                trace.Info(methodName, "end.");
            }
        }
        #endregion

        #region DoSendStatus
        /// <summary>
        /// do send status
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoSendStatus(FMOperateReqFile op, RequestTaskItem reqTask,DateTime currTime)
        {
            String methodName = "ExecRequestTask.DoSendStatus";

            // is do time?
            if (IsTimeToDo(reqTask.TaskTime,currTime))
            {
                trace.Info(methodName, "start");

                // write task
                TaskInfo taskInfo = new TaskInfo();

                try
                {
                    // Read once, up front. The same object takes the PowerOff change and is used
                    // again in the final send check, so a PowerOff seen in this call already
                    // prevents sending: ManagedStatus becomes Unmanaged and the check below fails.
                    FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);

                        AMScannerStatusInfo scannerStatus = null;
                        taskInfo.SendMethod = OperateTaskFile.SendMethod.NotifyScannerStatus;
                        // The log time is the request's scheduled time, unlike DoInventory and
                        // DoCheckServerInfo, which use the pass time.
                        taskInfo.LogDatetime = reqTask.TaskTime;

                        // 引数でステータス送信要求情報が指定されていない場合
                        if (reqTask.Data == null || reqTask.Data.Length == 0)
                        {
                            FMClientInfo clientInfo = new FMClientInfo(trace);
                            FMScannerConnection netStatus = FMScannerConnection.USB;
                            // Live status from the scanner; the connection kind comes back in
                            // netStatus, overwriting the USB starting value.
                            scannerStatus = clientInfo.GetScannerStatus(out netStatus);

                            // USB通信ができない場合はステータス送信処理を終了
                            if (netStatus == FMScannerConnection.Network)
                            {
                                trace.Info(methodName, "End. Connection is network.");
                                // The request is removed before returning, so a network-connected
                                // scanner is not retried.
                                op.RemoveTask(reqTask.TaskID);
                                return;
                            }

                            // Managed時にLock中の場合は、Unknown通知となる。
                            UIEventTask uiEvent = UIEventTask.GetInstance();
                            // With no user logged on, whatever the scanner reported is replaced by
                            // Logout, and that is written to the MIB with the locked-scanner event
                            // type.
                            if (uiEvent.IsUserLogon == false)
                            {
                                scannerStatus.ScannerAction = AMScannerAction.Logout;
                                clientInfo.WriteMibInfoOperatingStatus(scannerStatus.ScannerAction, FMScannerEventType.DiscoverdScannerLocked);
                            }

                            // UI表示を更新する
                            if (AMScannerAction.PowerOn != scannerStatus.ScannerAction)
                            {
                                // For PowerOn the UI is not notified, and this branch attaches no
                                // status data to the task.
                                taskInfo.TaskData = scannerStatus.Export();

                                // UI表示を更新する
                                this.NotifyUIScannerStatus(scannerStatus.ScannerAction);
                                taskInfo.TaskData = scannerStatus.Export();
                            }

                            // Managed時にTurnedOffの場合は、Unmanaged状態とする。
                            if (scannerStatus.ScannerAction == AMScannerAction.PowerOff)
                            {
                                // Saved to the managed-status file here; the same in-memory change
                                // also makes the send check below fail.
                                managedStatusInfo.ManagedStatus = (int)FMAManagedStatus.Unmanaged;
                                managedStatusInfo.SaveManagedStatus();
                            }
                        }
                        else
                        {
                            try
                            {
                                // The status in the request is parsed instead of querying the
                                // scanner. A failure in parsing, in notifying the UI or in writing
                                // the MIB drops the request unsent.
                                scannerStatus = new AMScannerStatusInfo(reqTask.Data);

                                this.NotifyUIScannerStatus(scannerStatus.ScannerAction);

                                taskInfo.TaskData = scannerStatus.Export();

                                // The MIB operating status is written for every action except
                                // PowerOn.
                                if (AMScannerAction.PowerOn != scannerStatus.ScannerAction)
                                {
                                    FMClientInfo clientInfo = new FMClientInfo(trace);
                                    clientInfo.WriteMibInfoOperatingStatus(scannerStatus.ScannerAction);
                                }
                            }
                            catch (Exception)
                            {
                                // ステータス情報の解析失敗 ステータス送信しない
                                op.RemoveTask(reqTask.TaskID);
                                return;
                            }
                        }


                        // 送信モードを判定する
                        FMARegistedServerInfoXml serverInfo = new FMARegistedServerInfoXml();
                        // Queued only when the registered server has status send mode on and the
                        // agent is Managed. Otherwise the UI and MIB updates above have already
                        // happened, but nothing is sent.
                        if (serverInfo.ServerInfo_StatusSendMode && 
                            managedStatusInfo.ManagedStatus == (int)FMAManagedStatus.Managed)
                        {
                            OperateTaskFile file = new OperateTaskFile(trace);
                            file.WriteTask(taskInfo);
                        }

                }
                catch (System.Threading.ThreadInterruptedException)
                {
                    trace.Info(methodName, "catch ThreadInterruptedException. exit this thread.");
                    // Rethrown so the worker loop ends. The removal below is skipped, so the
                    // request stays in the store.
                    throw;
                }
                catch (Exception e)
                {
                    // Other failures are logged and the request is still removed, so a failed
                    // status send is not retried.
                    trace.Error(methodName, "GetInventory failed.");
                    trace.Exception(methodName, e);
                }
              
                // task delete
                op.RemoveTask(reqTask.TaskID);
                trace.Info(methodName, "end.");
            }
        }
        #endregion

        #region DoCheckServerInfo
        /// <summary>
        /// server infomation check do.
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoCheckServerInfo(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime)
        {
            const string METHOD_NAME = "ExecRequestTask.DoCheckServerInfo";

            // is do time?
            if (IsTimeToDo(reqTask.TaskTime, currTime))
            {
                trace.Info(METHOD_NAME, "start");

                // The managed state decides whether anything is queued, and it is logged again at
                // the end.
                FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);

                // Managed状態の場合、サーバ情報監視処理を行う
                if (managedStatusInfo.ManagedStatus == (int)FMAManagedStatus.Managed)
                {
                    OperateTaskFile file = new OperateTaskFile(trace);
                    TaskInfo taskInfo = new TaskInfo();

                    // The queued task carries only its method and the pass time; no payload is
                    // attached.
                    taskInfo.SendMethod = OperateTaskFile.SendMethod.CheckServerInfo;
                    taskInfo.LogDatetime = currTime;

                    // 要求
                    file.WriteTask(taskInfo);
                }

                // task delete
                op.RemoveTask(reqTask.TaskID);
                // The request is removed whatever the managed state, so requests made while
                // unmanaged are dropped with no effect.
                trace.Info(METHOD_NAME, string.Format("end. ManagedStatus={0}", managedStatusInfo.ManagedStatus));
            }
        }
        #endregion

        /// <summary>
        /// Returns the SOP payload's type and, on success, writes the payload's event time into
        /// eventDateTime. Null or empty data, or any parse failure, returns SOPDATA_INVAL and
        /// leaves eventDateTime unchanged.
        /// </summary>
        private Bin2SOPObj.TYPE GetSOPInfo(RequestTaskItem reqTask, ref DateTime eventDateTime)
        {
            String methodName = "ExecRequestTask.GetSOPInfo";
            try
            {
                if (reqTask.Data != null && reqTask.Data.Length != 0)
                {
                    SOPEventInfo sopEvent = new SOPEventInfo(reqTask.Data);
                    Bin2SOPObj sopObj = new Bin2SOPObj(sopEvent.SopEventData,trace);
                    // Assigned only after both parses have succeeded.
                    eventDateTime = sopEvent.EventDateTime;

                    trace.Info(methodName, "end. SelectSOPFuncType:" + sopObj.dtype.ToString());
                    return sopObj.dtype;
                }
            }
            catch (Exception e)
            {
                trace.Error(methodName, "end. Invalid SOP data.");
                trace.Exception(methodName, e);
            }

            return Bin2SOPObj.TYPE.SOPDATA_INVAL;
        }

        #region DoSendSOPEvent
        /// <summary>
        /// do send SOPEvent
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoSendHardError(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime, DateTime eventDateTime)
        {
            String methodName = "ExecRequestTask.DoSendSOPEvent";
            // is do time?
            if (IsTimeToDo(reqTask.TaskTime, currTime))
            {
                trace.Info(methodName, "start");

                try
                {
                    // This is always true when called from the dispatch loop, since GetSOPInfo
                    // returns the error type only for a non-empty payload.
                    if (reqTask.Data != null && reqTask.Data.Length != 0)
                    {
                        // check event is this scanner is supported.
                        if (IsSuppportEventForScanner(EVENT_TYPE.TYPE_JAM_ERROR))
                        {
                            // Jam-error support is decided from the scanner's inventory and vendor
                            // type; unsupported scanners have the request dropped without sending.
                            SOPEventInfo sopEvent = new SOPEventInfo(reqTask.Data);

                            // get inventory
                            FMClientInfo clientInfo = new FMClientInfo(trace);

                            // 基本情報がなければ取得する
                            AMInventory inv = clientInfo.GetInventory(false);

                            // Output
                            FMOutputScannerEvent output = new FMOutputScannerEvent(trace);
                            TaskInfo sendedTaskInfo = null;
                            // SendSopError reports through the ref argument which task it queued.
                            // A null value means nothing was sent and the per-scanner error status
                            // is left as it is.
                            output.SendSopError(sopEvent.SopEventData, eventDateTime, inv, ref sendedTaskInfo);
                            if (sendedTaskInfo != null)
                            {
                                // Update SendEvent Information.
                                UpdateSendEventInfo(sendedTaskInfo.TaskData);
                            }
                        }
                    }
                    else
                    {
                        // 処理不要
                        trace.Info(methodName, "reqTask.Data is null. This func returns nop.");
                    }
                }
                catch (System.Threading.ThreadInterruptedException)
                {
                    trace.Info(methodName, "catch ThreadInterruptedException. exit this thread.");
                    // Rethrown so the worker stops, leaving the request in the store.
                    throw;
                }
                catch (Exception e)
                {
                    // Other failures are logged and the request is removed anyway.
                    trace.Error(methodName, "GetInventory failed.");
                    trace.Exception(methodName, e);
                }

                // task delete
                op.RemoveTask(reqTask.TaskID);
                trace.Info(methodName, "end.");
            }
        }
        #endregion

        #region DoReadEndJobEvent
        /// <summary>
        /// do send ReadEndJobEvent
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoReadEndJobEvent(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime, DateTime eventDateTime)
        {
            String methodName = "ExecRequestTask.DoReadEndJobEvent";
            // is do time?
            if (IsTimeToDo(reqTask.TaskTime, currTime))
            {
                trace.Info(methodName, "start");

                // Statisticsの更新が完了してからInventoryを取得しなければ
                // Statistics情報は送信されない
                FMClientInfo clientInfo = null;
                try
                {
                    // A failure of SetStatistics is only logged, and the read-end handling carries
                    // on.
                    clientInfo = new FMClientInfo(trace);
                    // SOP情報解析前にする
                    clientInfo.SetStatistics();
                }
                catch (Exception e)
                {
                    trace.Error(methodName, "SetStatistics failed.");
                    trace.Exception(methodName, e);
                }
                trace.Info(methodName, "SetStatistics success");

                // ハードエラー発生とジョブ終了通知のデータはジョブ番号・プロセス番号と
                // SKEY2・SKEY1が一致することでハードエラーの発生を検出する
                // データの受け渡し用変数
                string scannerTypeName = string.Empty;
                string serialNo = string.Empty;

                // 送信すべきジョブ終了通知の情報
                SOPEventInfo sopEvent;
                Bin2SOPObj sopData;
                string[] processNos;
                string processNo;

                // 送信すべきかどうか
                try
                {
                    // The SOP process key holds the scanner type name and an optional process
                    // number, separated by a space.
                    sopEvent = new SOPEventInfo(reqTask.Data);
                    trace.Info(methodName, string.Format("{0}", sopEvent.SopEventData));

                    sopData = new Bin2SOPObj(sopEvent.SopEventData, trace);
                    trace.Info(methodName, string.Format("sopData sPid={0}", sopData.sPid));

                    // SKEYからスキャナタイプ名＋プロセス番号を取得し
                    // データベースよりシリアルNo.を取得する
                    processNos = sopData.sPid.Split(' ');
                    // Example: "ABC 2" gives type "ABC" and process "2". For "ABC" alone, or "ABC
                    // 2" with two spaces, the second piece is missing or empty, so the process
                    // number falls back to "0".
                    scannerTypeName = processNos[0];
                    processNo = "0";
                    if (processNos.Length > 1 && !string.IsNullOrEmpty(processNos[1]))
                    {
                        processNo = processNos[1];
                    }

                    if (clientInfo == null)
                    {
                        // Recreated when the constructor above failed, so the serial lookup and
                        // the later status read still have a client.
                        clientInfo = new FMClientInfo(trace);
                    }

                    serialNo = clientInfo.GetSerialNo(scannerTypeName, processNo);
                }
                catch (Exception fmae)
                {
                    trace.Error(methodName, "Send ReadEndJob failed.");
                    trace.Exception(methodName, fmae);
                    // Any failure in parsing or in the serial lookup drops the request.
                    op.RemoveTask(reqTask.TaskID);
                    trace.Info(methodName, "end.");
                    return;
                }

                trace.Info(methodName, string.Format("{0},{1}", scannerTypeName, serialNo));
                // ここではジョブ終了通知と紐付けするかどうかしか
                // 必要ではないので受け渡しに使ったSKEYは無効にする
                reqTask.Data = null;

                FMAUserSettingXml userSetting = new FMAUserSettingXml(trace);

                // A read-end is reported only for a scanner with an unresolved hard error, and
                // only when server clear support, the SNMP agent setting or mail notification is
                // on.
                if (IsSendHardErrorOccured(scannerTypeName,serialNo))
                {
                    if(IsServerClearEventSupported()|| userSetting.SNMPAgentSetting_ValidSnmpAgent ||  userSetting.MailNotification_MailNotifyControl)
                    {
                        trace.Info(methodName, "send ReadEndJob.");
                        
                        // 送信すべきジョブ終了通知の情報格納用
                        try
                        {
                            FMManagedStatusInfo managedStatusInfo = new FMManagedStatusInfo(trace);
                           
                            // コンソールからエラー解除している可能性があるので機器からステータスを取得し確認する
                            AMScannerStatusInfo scannerStatus = clientInfo.GetScannerStatus();
                            // The live status is narrowed to this scanner's action, picked by type
                            // name and serial number.
                            AMScannerAction action = scannerStatus.GetExternalScannerStatus(scannerTypeName, serialNo);
                            trace.Detail(methodName, string.Format("Action={0}",action));
                            // Queued when the agent is Managed; for an unmanaged agent, only when
                            // this scanner reports Logout.
                            if (managedStatusInfo.ManagedStatus == (int)FMAManagedStatus.Managed ||
                                action == AMScannerAction.Logout)
                            {
                                // 送信リストにタスクを書き込む
                                OperateTaskFile taskFile = new OperateTaskFile(trace);
                                TaskInfo taskInfo = new TaskInfo();

                                // SOPイベント要求
                                taskInfo.SendMethod = OperateTaskFile.SendMethod.NotifyScannerStatus;
                                taskInfo.LogDatetime = currTime;

                                // A minimal status record holding the ReadEnd error status, the
                                // event's own time as last scan time, a fresh unique ID and the
                                // scanner's identity; other fields keep their defaults.
                                AMScannerStatusInfo statusInfo = new AMScannerStatusInfo();
                                statusInfo.ErrStatus = AMErrorStatus.ReadEnd;
                                statusInfo.LastScanDateTime = eventDateTime;
                                statusInfo.UniqueID = FMACommonLib.GetUniqueID();
                                statusInfo.ScannerTypeName = scannerTypeName;
                                statusInfo.SerialNo = serialNo;
                                taskInfo.TaskData = statusInfo.Export();
                                
                                // The queued record is then passed to UpdateSendEventInfo, which
                                // moves the scanner from Occured to NeedErrorClear, or from any
                                // other status back to Normal.
                                taskFile.WriteTask(taskInfo);

                                // Update SendEvent Information.
                                UpdateSendEventInfo(taskInfo.TaskData);
                            }
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {

                            trace.Info(methodName, "catch ThreadInterruptedException. exit this thread.");
                            // Rethrown so the worker stops; the request is not removed.
                            throw;
                        }
                        catch (Exception e)
                        {
                            trace.Error(methodName, "Send ReadEndJob failed.");
                            trace.Exception(methodName, e);
                        }
                        trace.Info(methodName, "send ReadEndJob success.");
                    }
                }

                // task delete
                op.RemoveTask(reqTask.TaskID);
                trace.Info(methodName, "end.");

            }
        }
        #endregion

        #region NortifyUIScannerStatus

        /// <summary>
        /// UI表示の更新指示を投げる
        /// </summary>
        private void NotifyUIScannerStatus(AMScannerAction action)
        {
            String methodName = "ExecRequestTask.NortifyUIScannerStatus";
            trace.Info(methodName,string.Format("start. Status={0}", action.ToString()));

            try
            {
                // Only Logout sets Occured. Every other action, including PowerOff, sets None.
                FMAgentOccured uiStatus = FMAgentOccured.None;

                // ロック中の場合
                if (action == AMScannerAction.Logout)
                {
                    uiStatus = FMAgentOccured.Occured;
                }
                
                // UI表示してもらう
                UIEventTask mon = UIEventTask.GetInstance();
                // Exceptions are logged and rethrown, so the calling handler's own catch decides
                // whether its request survives.
                mon.ScannerConnectStatus = uiStatus;
            }
            catch (Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName,"End.");
        }
        #endregion

        #region NotifyUIMessageBoxInfo
        /// <summary>
        /// MessageBox情報をUIに通知
        /// </summary>
        /// <param name="dateTime">現在時刻</param>
        /// <param name="level">メッセージレベル</param>
        /// <param name="message">メッセージ内容</param>
        private void NotifyUIMessageBoxInfo(DateTime dateTime,int level,string message)
        {
            String methodName = "ExecRequestTask.NotifyUIMessageBoxInfo";

            try
            {
                UIEventTask mon = UIEventTask.GetInstance();
                // Passes the time, level and text straight to the singleton. Callers choose the
                // level; DoUpdate uses 0, 1 and 2.
                mon.SetMessageBoxInfo(dateTime, level,message);
            }
            catch (Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }
        #endregion

        #region NotifyUIServerConnectStatus

        /// <summary>
        /// UI表示の更新指示を投げる
        /// </summary>
        private void NotifyUIServerConnectStatus(FMAgentOccured occured)
        {
            String methodName = "ExecRequestTask.NotifyUIServerConnectStatus";
            trace.Info(methodName, string.Format("start. Occured={0}" ,occured));

            try
            {
                // UI表示してもらう
                UIEventTask mon = UIEventTask.GetInstance();
                // StartUpdate sets Occured before talking to the server and sets None in its
                // finally block.
                mon.ServerConnectStatus = occured;
            }
            catch (Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }
        #endregion

        #region NotifyUIBalloonMessage
        /// <summary>
        /// バルーンメッセージをUIに通知する
        /// </summary>
        /// <param name="level">バルーンメッセージレベル</param>
        /// <param name="message">バルーンメッセージ</param>
        private void NotifyUIBalloonMessage(int level, string message)
        {
            string methodName = "ExecRequestTask.NotifyUIBalloonMessage";
            trace.Info(methodName, string.Format("start. level={0} message={1}", level, message));

            // An empty message returns without error, so callers need not check the text they
            // built.
            if (string.IsNullOrEmpty(message))
            {
                trace.Warning(methodName, "End.Message is NULL. Ignore Show Balloon.");
                return;
            }

            try
            {
                // UI表示してもらう
                UIEventTask mon = UIEventTask.GetInstance();
                // DoNotifySupportStatus is the caller and passes level 1.
                mon.SetBalloonInfo(level, message);
            }
            catch (Exception e)
            {
                trace.Exception(methodName, e);
                throw;
            }
            trace.Info(methodName, "End.");
        }
        #endregion

        #region StartUpdate
        /// <summary>
        /// Updateの開始
        /// </summary>
        /// <param name="state">手動更新の場合、TRUE</param>
        /// <param name="functionType">WebServiceの呼び出し元ステータス</param>
        private void StartUpdate(object state, WebServiceFunctionType functionType)
        {
            // A null state means an automatic run and any non-null state a manual one; beyond that
            // null check, the value itself is not read.
            String METHOD_NAME = "ExecRequestTask.StartUpdate";
            trace.Info(METHOD_NAME, "Start.");

            FMAUserSettingXml UserSettingXml = new FMAUserSettingXml();
            FMAgentSettingXml AgentSettingXml = new FMAgentSettingXml();

            #region 更新情報取得
            // プロダクトごとの最新リリース情報を取得する
            FMAUpdateStateXml updStateXml = new FMAUpdateStateXml(trace);
            // The stored per-product release entries, indexed by the integer value of
            // FMAUpdateProductId. The loops below rely on every enum value being a valid index
            // into this array.
            UpdateProductInfo[] latestRelInfo = updStateXml.UpdateProduct_Info;
            // One flag per product, set when the server reply names a release for it; any product
            // left false is reset after the server exchange.
            bool[] hasLatestReleaseData = new bool[latestRelInfo.Length];
            FMAUpdateReleaseStateXML  updReleaseStateXml = new FMAUpdateReleaseStateXML();

            // Parallel arrays filled by FindAllTask: index i in each describes the same release.
            Int32[] hasUpdate;
            Int32[] nextReleases;
            string[] nextReleaseIDs;
            string[] md5;
            string[] options;
            try
            {
                // The UI shows a server connection for the whole exchange, and the finally block
                // below always sets it back to None.
                NotifyUIServerConnectStatus(FMAgentOccured.Occured);

                FMServer proxy;
                FMClientInfo clientInfo;
                AMInventory invnetory;
                int count;
                bool res;
                FMAUpdateProductId intIndex;
                int arrayIndex;
                try
                {
                    //先方WebServiceアクセス生成
                    proxy = new FMServer(FMACommonLib.GetComputerName(), trace);

                    //Inventry取得
                    clientInfo = new FMClientInfo(trace);
                    // The inventory is sent before the task query, and a failure in either call
                    // lands in the catches below with no flag set.
                    invnetory = clientInfo.GetInventory(false);

                    //Inventry送信
                    proxy.InformInventory(invnetory.Export(), functionType);
                    trace.Info(METHOD_NAME, "Success to send inventory.");

                    //更新確認
                    proxy.FindAllTask(FMACommonLib.GetUniqueID(), functionType, out hasUpdate, out nextReleases, out nextReleaseIDs, out md5, out options);
                    // An empty reply clears every product's network release status. The reset loop
                    // below then also returns every non-idle product to DownloadNothing.
                    if (hasUpdate.Length == 0)
                    {
                        trace.Info(METHOD_NAME, "FindAllTask : Task is Nothing.");

                        // 391:最新リリース情報取得状態をすべて不明に初期化する
                        updReleaseStateXml.ClearAllNetworkReleaseStatus();
                    }
                    else
                    {
                        for (count = 0; count < hasUpdate.Length; count++)
                        {
                            // Only logged; the arrays are read again in the loop below.
                            string debugstr = "FindAllTask..." +
                                "releaseType:" + hasUpdate[count].ToString() +
                                ",releaseId:" + nextReleases[count].ToString() +
                                ",idString:" + nextReleaseIDs[count].ToString() +
                                ",md5:" + md5[count].ToString() +
                                ",options:" + options[count].ToString();
                            trace.Info(METHOD_NAME, debugstr);
                        }
                    }

                    //更新
                    for (count = 0; count < hasUpdate.Length; count++)
                    {
                        // Release情報とUpdateProductIdの紐付けを確認する
                        res = FMACommonLib.GetUpdIdbyReleaseId(hasUpdate[count], out intIndex);
                        // Release types with no matching product are logged and skipped, and no
                        // product flag is set for them.
                        if (!res)
                        {
                            trace.Error(METHOD_NAME, string.Format("GetUpdIdbyReleaseId() failed: releaseType={0}", hasUpdate[count]));
                            continue;
                        }

                        // 配列位置
                        arrayIndex = (int)intIndex;

                        // タスクを取得する
                        // Itemステータスを初期値に戻した状態からUpdateする。
                        if (latestRelInfo[arrayIndex].releaseId != nextReleases[count] ||
                            latestRelInfo[arrayIndex].md5 != md5[count] ||
                            (latestRelInfo[arrayIndex].releaseType == (int)AMReleaseType.Firm ||
                            latestRelInfo[arrayIndex].releaseType == (int)AMReleaseType.ImprinterFirm ||
                            latestRelInfo[arrayIndex].releaseType == (int)AMReleaseType.CGAFirm) && latestRelInfo[arrayIndex].state == FMAUpdateState.DownloadNothing)
                        {
                            // This block runs when the release ID or MD5 differs from the stored
                            // one, or when a firmware-type entry is idle in DownloadNothing. &&
                            // binds tighter than ||, so the state test applies only to the three
                            // firmware types. Example: an unchanged ID and MD5 on an idle Firm
                            // entry is still queued again.
                            latestRelInfo[arrayIndex].state = FMAUpdateState.DownloadWaiting;
                            latestRelInfo[arrayIndex].releaseType = hasUpdate[count];
                            latestRelInfo[arrayIndex].releaseId = nextReleases[count];
                            latestRelInfo[arrayIndex].md5 = md5[count];
                            latestRelInfo[arrayIndex].options = options[count];
                            // Each changed product is persisted on its own, and only its network
                            // release status is cleared.
                            updStateXml.WriteUpdateProductInfo(intIndex, latestRelInfo[arrayIndex]);

                            // /391:最新リリース情報取得状態を設定する
                            // Agentに保持しているバージョンとサーバが返してきた
                            // バージョンが異なる場合はすべて不明に設定する
                            updReleaseStateXml.ClearNetworkReleaseStatus(intIndex);
                        }

                        // リリース情報を取得できたフラグを立てる
                        hasLatestReleaseData[arrayIndex] = true;
                    }
                }
                catch (FMAInterruptedException ie)
                {
                    trace.Warning(METHOD_NAME, "StartUpdate:catch exit signal.");
                    trace.Exception(METHOD_NAME, ie);
                    // Rethrown unchanged to the caller, skipping the reset and update steps below.
                    throw;
                }
                catch (FMAException fe)
                {
                    trace.Error(METHOD_NAME, "FMAException.");
                    trace.Exception(METHOD_NAME, fe);
                    if (fe.Cause == FMAExceptionCause.Updater_AlreadyExec)
                    {
                        // Updater_AlreadyExec propagates so DoUpdate can reschedule or tell the
                        // user. Other causes only set the network status and fall through to the
                        // reset and update steps.
                        throw;
                    }

                    // /391:最新リリース情報取得状態を設定する
                    // エラー発生時はすべての不明状態を再取得/失敗に設定する
                    NetworkErrorType networkState = NetworkErrorType.None;
                    
                    // RetryOver_NetworkError marks every product as RetryMust; any other cause
                    // marks them NetworkError.
                    if (fe.Cause == FMAExceptionCause.RetryOver_NetworkError)
                    {
                        networkState = NetworkErrorType.RetryMust;
                    }
                    else
                    {
                        networkState = NetworkErrorType.NetworkError;
                    }
                    updReleaseStateXml.SetAllNetworkReleaseStatus(networkState);
                }
                catch (Exception e)
                {
                    trace.Error(METHOD_NAME, "Cannot FindAllTask");
                    trace.Exception(METHOD_NAME, e);
                    // /391:最新リリース情報取得状態を設定する
                    // エラー発生時はすべての不明状態を再取得/失敗に設定する
                    updReleaseStateXml.SetAllNetworkReleaseStatus(NetworkErrorType.NetworkError);
                }

                // /405:ProductとOldReleaseInformationREsponceの整合性が取れていない場合を想定し、
                // リリースが返ってきていない場合に紐付くIndex場所を初期化する。
                // UPのみの特別な動きが必要なためにここで初期化処理を行う。
                foreach (int item in Enum.GetValues(typeof(FMAUpdateProductId)))
                {
                    // After a failed server exchange no flag is set, so every product not already
                    // in DownloadNothing is reset here.
                    if (latestRelInfo[item].state != FMAUpdateState.DownloadNothing &&
                        hasLatestReleaseData[item] == false)
                    {
                        latestRelInfo[item].state = FMAUpdateState.DownloadNothing;
                        latestRelInfo[item].releaseId = 0;
                        latestRelInfo[item].md5 = "";
                        latestRelInfo[item].options = "";
                        // The cleared entry is written back to the update-state file.
                        updStateXml.WriteUpdateProductInfo((FMAUpdateProductId)item, latestRelInfo[item]);

                        // /391:最新リリース情報取得状態を設定する
                        // 整合性が取れない場合は対象プロダクトのみ不明状態を再取得/なしに設定する
                        updReleaseStateXml.ClearNetworkReleaseStatus((FMAUpdateProductId)item);
                    }
                }

                // Stays true when no product has pending work; a manual run then ends with
                // UpdateNothing.
                bool AllDone = true;

                //Inventory情報に紐付く更新処理を待つ間待機
                foreach (int item in Enum.GetValues(typeof(FMAUpdateProductId)))
                {
                    trace.Detail(METHOD_NAME, string.Format("State={0}", latestRelInfo[item].state));
                    // The first product that is neither idle nor failed starts the updater. Every
                    // branch after the call either breaks or throws, so the updater is started at
                    // most once per call.
                    if (latestRelInfo[item].state != FMAUpdateState.DownloadNothing && 
                        latestRelInfo[item].state != FMAUpdateState.UpdateExec_Failed)
                    {

                        /////////////////////////////////////
                        // UpdateProductInfo.ini,アップデート実行
                        /////////////////////////////////////
                        AllDone = false;
                        bool result;
                        // The manual flag passed to the updater follows whether state is null.
                        if (state == null)
                        {
                            //別スレッドか自動更新
                            result = FMACommonLib.StartUpdateProc(false);
                        }
                        else
                        {
                            //アプリ起動から手動更新
                            result = FMACommonLib.StartUpdateProc(true);
                        }
                        if (result)
                        {
                            //Inventryに紐付く作業完了
                            break;
                        }
                        else
                        {
                            // A failed start ends an automatic run quietly. A manual run turns it
                            // into Updater_AlreadyExec, which DoUpdate shows as a level 1 message
                            // box.
                            if (state == null)
                            {
                                //別スレッドか自動更新。すぐに抜ける
                                break;
                            }
                            //アプリ起動から手動更新
                            //Inventryさーばーにアクセス可能かもしれないので
                            //再度情報をありぇすに取りに行く
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Updater_AlreadyExec);
                        }
                    }
                }

                // Example: all products are idle or failed, so AllDone stays true, and a manual
                // run throws UpdateNothing, which DoUpdate shows as a level 0 message box.
                if ((AllDone && state != null) )
                {
                    //Inventryに紐着く全てのプロダクト更新情報処理済みかつ、起動時更新の場合
                    //指定停止
                    throw new FMAException(FMAExceptionType.Info, FMAExceptionCause.UpdateNothing);
                }
            }
            catch (FMAException)
            {
                // FMAException passes through unchanged. Any other exception is logged and wrapped
                // as Internal, so callers only see FMAException from this block.
                throw;
            }
            catch (Exception e)
            {
                trace.Exception(METHOD_NAME, e);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
            finally
            {
                NotifyUIServerConnectStatus(FMAgentOccured.None);
            }

            #endregion

            // Written through the static FMATrace logger rather than the instance trace, and
            // reached only when no exception left the block above.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, ".....End.....");
        }
        #endregion

        #endregion

        #region UpdateSendEventInfo

        /// <summary>
        /// Advances the per-scanner error status from a queued send task's data. Example: an error
        /// record sent moves the scanner to Occured, the next read-end record moves it to
        /// NeedErrorClear, and the read-end after that resets it to Normal and clears the MIB trap
        /// event.
        /// </summary>
        private void UpdateSendEventInfo(string[] taskData)
        {
            const string METHOD_NAME = "ExecRequestTask.UpdateSendEventInfo";
            trace.Detail(METHOD_NAME, "start.");
            try
            {
                UIEventTask obj = UIEventTask.GetInstance();

                // The task data is parsed back into a status record, and a parse failure is
                // rethrown to the caller. Only an ErrorOccurred record with LogType "Error" sets
                // Occured, and statuses other than ErrorOccurred and ReadEnd leave the table
                // untouched.
                AMScannerStatusInfo sendScannerInfo = new AMScannerStatusInfo(taskData);
                trace.Detail(METHOD_NAME, string.Format("Send Complete Event is {0}", sendScannerInfo));

                FMClientInfo fmClientInfo = new FMClientInfo(trace);
                
                // エラー以外を送信した場合はなにもしない
             
                // エラー情報送信完了
                if (sendScannerInfo.ErrStatus == AMErrorStatus.ErrorOccurred &&
                    sendScannerInfo.LogType == "Error")
                {
                    // エラー発生通知
                    obj.SetEventStatus(sendScannerInfo.ScannerTypeName, 
                        sendScannerInfo.SerialNo,
                        FMSendEventStatus.Occured);
                    trace.Detail(METHOD_NAME, "End:ErrorEvent Send.");
                    return;
                }
                // エラー解除情報送信
                else if (sendScannerInfo.ErrStatus == AMErrorStatus.ReadEnd)
                {
                    // For a ReadEnd record, a prior Occured becomes NeedErrorClear. Any other
                    // current status, including NeedErrorClear and Normal, is reset to Normal.
                    FMSendEventStatus currStatus = obj.GetEventStatus(sendScannerInfo.ScannerTypeName,
                                           sendScannerInfo.SerialNo);
                    trace.Detail(METHOD_NAME, string.Format("errorStatus={0}",currStatus));
                    if (currStatus == FMSendEventStatus.Occured)
                    {
                        obj.SetEventStatus(sendScannerInfo.ScannerTypeName, 
                            sendScannerInfo.SerialNo, 
                            FMSendEventStatus.NeedErrorClear);

                        trace.Detail(METHOD_NAME, "Need Send Clear Event.");
                    }

                    // ステータスを戻す
                    else
                    {
                        this.ResetSendEventInfo(sendScannerInfo.ScannerTypeName, sendScannerInfo.SerialNo);
                        trace.Detail(METHOD_NAME, "Send Error Completed.");
                    }

                }
            }
            catch (Exception e)
            {
                trace.Exception(METHOD_NAME, e);
                // Rethrown so the calling handler logs the failure in its own catch.
                throw;
            }
            trace.Detail(METHOD_NAME, "End.");
        }

        /// <summary>
        /// Sets the scanner's status to Normal, then clears the MIB trap event. If the clear fails,
        /// the status is already Normal and the exception is rethrown.
        /// </summary>
        private void ResetSendEventInfo(string scannerTypeName,string serialNo)
        {
            const string METHOD_NAME = "ExecRequestTask.ResetSendEventInfo";
            trace.Detail(METHOD_NAME, "start.");

            try
            {
                UIEventTask obj = UIEventTask.GetInstance();
                obj.SetEventStatus(scannerTypeName, serialNo, FMSendEventStatus.Normal);

                FMClientInfo fmClient = new FMClientInfo(trace);
                fmClient.ClearMibInfoTrapEvent();
            }
            catch (Exception e)
            {
                trace.Exception(METHOD_NAME, e);
                throw;
            }
            trace.Detail(METHOD_NAME, "End.");
        }
        #endregion

        #region DoSendScannerEventLog

        /// <summary>
        /// スキャナエラー情報/消耗品情報/交換忘れ情報送信処理
        /// </summary>
        /// <param name="op"></param>
        /// <param name="reqTask"></param>
        /// <param name="currTime"></param>
        private void DoSendScannerEventLog(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime)
        {
            const string METHOD_NAME = "ExecRequestTask.DoSendScannerEventLog";
            // is do time?
            if (IsTimeToDo(reqTask.TaskTime, currTime))
            {
                trace.Info(METHOD_NAME, "start");

                try
                {
                    if (reqTask.Data != null && reqTask.Data.Length != 0)
                    {
                        // ステータス送信情報作成
                        TaskInfo sendedTaskInfo = null;
                        FMOutputScannerEvent output = new FMOutputScannerEvent(trace);
                        // 時間がでているのは送信のタイミングによって
                        // 消耗品・交換情報も変わる可能性があるため
                        ScannerEventLogInfo scannerInfo = new ScannerEventLogInfo(reqTask.Data);

                        // check event is this scanner is supported.
                        if (this.IsSuppportEventForScanner(scannerInfo.EventType))
                        {
                            // Sent with the event's own time. A read-end job event then resets the
                            // scanner's status to Normal whatever its current value, unlike the
                            // ReadEnd path in UpdateSendEventInfo.
                            output.SendErrAndCosumableInfo(scannerInfo,scannerInfo.EventDateTime, ref sendedTaskInfo);

                            // 交融情報はREQ完了時にクリア
                            if (scannerInfo.EventType == EVENT_TYPE.EVENT_READEND_JOB)
                            {
                                // Update SendEvent Information.
                                this.ResetSendEventInfo(scannerInfo.ScannerTypeName,scannerInfo.SerialNo);
                            }
                        }
                    }
                    else
                    {
                        // 処理不要
                        trace.Info(METHOD_NAME, "reqTask.Data is null. This func returns nop.");
                    }
                }
                catch (System.Threading.ThreadInterruptedException)
                {

                    trace.Info(METHOD_NAME, "catch ThreadInterruptedException. exit this thread.");
                    // Rethrown so the worker stops, leaving the request in the store.
                    throw;
                }
                catch (Exception e)
                {
                    // Other failures are logged and the request is still removed, with no retry.
                    trace.Error(METHOD_NAME, "SendConsumablesAndReplacingInfo failed.");
                    trace.Exception(METHOD_NAME, e);
                }

                // task delete
                op.RemoveTask(reqTask.TaskID);
                trace.Info(METHOD_NAME, "end.");

            }
        }
        #endregion

        #region IsSupportEventForScanner
        /// <summary>
        /// indicate support to a event for scanner.
        /// </summary>
        /// <param name="eventType">event type</param>
        /// <returns>true: supported.</returns>
        private bool IsSuppportEventForScanner(EVENT_TYPE eventType)
        {
            // Read-end and consumable-information events are accepted for every scanner without
            // reading the inventory.
            const string METHOD_NAME = "ExecRequestTask.IsSuppportEventForScanner";

            // ReadEndJob/AutomaticConsumablesError events always return true.
            // ensure delivery of the log.
            if (eventType == EVENT_TYPE.EVENT_READEND_JOB ||
                eventType == EVENT_TYPE.EVENT_CONSMINFO)
            {
                trace.Detail(METHOD_NAME, string.Format("eventType={0}", eventType));
                return true;
            }

            FMClientInfo clientInfo = new FMClientInfo(trace);
            // Starts as the SNMP device type, so if the call leaves it unset the event counts as
            // unsupported.
            FMInventoryType invType = FMInventoryType.FM_DEVICE_SNMP_INVENTORY;
            FMVendorType venderType = FMVendorType.UNKNOWN;
            clientInfo.GetInvTypeAndVenderType(ref invType, ref venderType);
            // Example: a non-SNMP inventory with a known vendor returns true; an SNMP device, or
            // the vendor OTHER, returns false.
            if (invType != FMInventoryType.FM_DEVICE_SNMP_INVENTORY &&
                venderType != FMVendorType.OTHER)
            {
                return true;
            }

            trace.Info(METHOD_NAME, string.Format("this event {0} is not support. invType={1}  venderType={2}", eventType, invType, venderType));
            return false;
        }
        #endregion

        #region DoSendMailScannerInfo

        private void DoSendMailScannerInfo(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime)
        {
            const string METHOD_NAME = "ExecRequestTask.DoSendMailScannerInfo";

            // The due check sits inside the try, so a failure anywhere is logged and handled by
            // the removal rule below.
            try
            {
                // is do time?
                if (this.IsTimeToDo(reqTask.TaskTime, currTime))
                {
                    trace.Info(METHOD_NAME, "start");
                    if (reqTask.Data != null && reqTask.Data.Length != 0)
                    {
                        // Holds the recipient, inventory and scanner action for the mail.
                        SendMailScannerInfo mailInfo = new SendMailScannerInfo(reqTask.Data);
                        
                        // エラー発生状態の取得
                        FMSendEventStatus currStatus = UIEventTask.GetInstance().
                                           GetEventStatus(mailInfo.Inventory.invBase.ScannerTypeName,
                                                          mailInfo.Inventory.invBase.SerialNo);

                        // Both Occured and NeedErrorClear count as an error for the mail, so an
                        // error that has not yet been cleared is still reported.
                        if (currStatus == FMSendEventStatus.Occured ||
                            currStatus == FMSendEventStatus.NeedErrorClear)
                        {
                            mailInfo.ErrorOccurred = true;
                        }
                        else
                        {
                            mailInfo.ErrorOccurred = false;
                        }

                        // Server, credentials, sender and code page come from the user settings.
                        // Only the recipient, the inventory and the action come from the request.
                        FMAEmail sender = new FMAEmail(FMAMailType.ScannerInfoMail);
                        FMAUserSettingXml userSetting = new FMAUserSettingXml(trace);

                        sender.NotifyControl = userSetting.MailNotification_MailNotifyControl;
                        sender.SmtpAddress = userSetting.MailNotification_SMTPAddress;
                        sender.SmtpPortNumber = userSetting.MailNotification_SMTPPortNumber;
                        sender.NeedSrvAuthority = userSetting.MailNotification_NeedSrvAuthority;
                        sender.AuthorityUserID = userSetting.MailNotification_AuthorityUserID;
                        sender.AuthorityPassword = userSetting.MailNotification_AuthorityPassword;
                        sender.FromMailAddress = userSetting.MailNotification_FromMailAddress;
                        sender.ToMailAddress = new string[] { mailInfo.MailAddress };
                        sender.CharCodePage = userSetting.MailNotification_CharCodePage;
                        sender.Inventory = mailInfo.Inventory;
                        sender.ScannerAction = mailInfo.ScannerAction;
                        sender.ErrorOccurred = mailInfo.ErrorOccurred;
                        // The stored neutral culture ID is converted before use. CultureInfo
                        // throws for an LCID it does not know, which the catch below logs.
                        int convertedParentLCID = FMACommonLib.ConvertCultureID(
                                                    FMAConvCulMode.NeutralToERGCul,
                                                    userSetting.MailNotification_parentLCID);
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("lcidForMail={0}", convertedParentLCID));
                        sender.Culture = new CultureInfo(convertedParentLCID);
                        // Per-recipient settings are looked up by the single address taken from
                        // the request.
                        sender.ToMailSettings = userSetting.GetSendScannnerInfoMailSettings(sender.ToMailAddress[0]);

                        sender.SendMail();
                    }
                    else
                    {
                        // 処理不要
                        trace.Info(METHOD_NAME, "reqTask.Data is null. This func returns nop.");
                    }
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                trace.Info(METHOD_NAME, "catch ThreadInterruptedException. exit this thread.");
                throw;
            }
            catch (Exception e)
            {
                trace.Error(METHOD_NAME, "DoSendMailScannerInfo failed.");
                trace.Exception(METHOD_NAME, e);
            }

            // task delete (予定時刻前のタスクは残す)
            if (this.IsTimeToDo(reqTask.TaskTime, currTime))
            {
                // Uses the same pass time, so this gives the same answer as the check above. A
                // request that is not due stays, and a due one is removed whether or not the mail
                // went out.
                op.RemoveTask(reqTask.TaskID);
            }
            // Logged on every dispatch, including passes where the request was not yet due.
            trace.Info(METHOD_NAME, "end.");
        }

        #endregion

        #region DoCheckNotSupportUpdModule
        /// <summary>
        /// Notify Support Status
        /// </summary>
        /// <param name="op">request task manager</param>
        /// <param name="reqTask">the task that this method do now.</param>
        /// <param name="currTime">current datetime.</param>
        private void DoNotifySupportStatus(FMOperateReqFile op, RequestTaskItem reqTask, DateTime currTime)
        {
            string METHOD_NAME = "ExecRequestTaskDoNotifySupportStatus";

            try
            {
                // is do time?
                if (this.IsTimeToDo(reqTask.TaskTime, currTime))
                {
                    trace.Info(METHOD_NAME, "start");
                    if (reqTask.Data != null && reqTask.Data.Length != 0)
                    {
                        // Uses the same payload type as scanner event logs; only its inventory's
                        // update information is read.
                        ScannerEventLogInfo scannerInfo = new ScannerEventLogInfo(reqTask.Data);

                        // The message lists the update modules reported as unsupported, in the OS
                        // culture.
                        string message = FMACommonLib.GetNotSupportDriverMessage(
                                          scannerInfo.Inventory.invUpdate.GetNotSupportUpdateModuleInfo(),
                                          FMACommonLib.GetOsCultureInfo(),
                                          trace);

                        trace.Detail(METHOD_NAME, string.Format("BalloonMessage={0}", message));
                        // Level 1 balloon; an empty message is skipped by NotifyUIBalloonMessage
                        // without error.
                        this.NotifyUIBalloonMessage(1, message);
                    }
                }
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                trace.Info(METHOD_NAME, "catch ThreadInterruptedException. exit this thread.");
                throw;
            }
            catch (Exception e)
            {
                trace.Error(METHOD_NAME, "DoCheckNotSupportStatus failed.");
                trace.Exception(METHOD_NAME, e);
            }

            // task delete (予定時刻前のタスクは残す)
            if (this.IsTimeToDo(reqTask.TaskTime, currTime))
            {
                // A due request with no payload is removed without any message being shown.
                op.RemoveTask(reqTask.TaskID);
            }
            trace.Info(METHOD_NAME, "end.");
        }
        #endregion

        #region IsUpdating

        /// <summary>
        /// 起動要求でアップデートが行われているかどうか判定する
        /// </summary>
        /// <returns>ture:起動要求アップデート中 false：起動要求アップデート未実施</returns>
        private bool IsUpdating()
        {
            const string METHOD_NAME = "ExecRequestTask.IsUpdating";
            trace.Info(METHOD_NAME, "Start.");

            // アップデートプロセスが多重起動している場合は起動要求アップデート中と判定する
            bool result = FMACommonLib.ExistUpdateProc();

            trace.Info(METHOD_NAME, string.Format("end. Result={0}", result));
            // The result comes only from the running-process check.
            return result;
        }
        #endregion
    }
}
