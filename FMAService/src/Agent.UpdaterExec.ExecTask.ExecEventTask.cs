/*
 * Runs a worker thread that drains task files saved while the server could not be reached, sending
 * each task to the server and then deleting it. The constructor opens a dedicated log held in a
 * static field and reads the expiry period; Start launches the worker, and Exit or ThreadJoin stop
 * it through the shared volatile flag and Thread.Interrupt. For each task, the worker drops it if
 * it has expired and otherwise dispatches it by send method to a server call. Around every server
 * call, the UIEventTask singleton's connection and network-error flags are updated to show the
 * call in progress and its outcome. The error cause decides whether a failed task is deleted or
 * kept.
 */
using System;

using jp.co.teldanex.fiscannerManager.Agent;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 上り通信 タスク実行処理クラス
    /// </summary>
    class ExecEventTask
    {
        #region 定数
        /// <summary>
        /// タスク実行処理 履歴ファイル名
        /// </summary>
        private const String TRACE_NAME_EXECEVENTTASKLOG = "Logs\\execeventtasklog.log";
        #endregion
        #region フィールド

        /// <summary>
        /// タスク実行スレッド
        /// </summary>
        private System.Threading.Thread thread;

        /// <summary>
        /// true ：スレッド動作中 false:スレッド停止中
        /// </summary>

        private static volatile bool canThreadExecute;

        /// <summary>
        /// トレース
        /// </summary>
        private static jp.co.teldanex.AriesManager.AriesUtil.AMTrace trace;

        /// <summary>
        /// サーバ通信しないタスク有効日数
        /// </summary>
        private int taskLimitDays = 30;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal ExecEventTask() {
            try {
                FMAgentSettingXml settingXml = new FMAgentSettingXml();
                String traceFileName = System.IO.Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), TRACE_NAME_EXECEVENTTASKLOG);
                jp.co.teldanex.AriesManager.AriesUtil.AMTrace.Priotity tracePriority = jp.co.teldanex.AriesManager.AriesUtil.AMTrace.StringToProiority(settingXml.ExecEventTaskTracePriority);
                if (settingXml.ExecEventTaskTraceType == 2) {      //日毎
                    trace = new jp.co.teldanex.AriesManager.AriesUtil.AMTrace(traceFileName, tracePriority, settingXml.ExecEventTaskTraceDays);
                }
                else {                                                                                          //サイズ基準
                    trace = new jp.co.teldanex.AriesManager.AriesUtil.AMTrace(traceFileName, tracePriority, settingXml.ExecEventTaskTraceSize, settingXml.ExecEventTaskTraceGeneration);
                }
                // Replaces the default of 30 days; this line runs only when the settings load
                // succeeds, since any failure is rethrown.
                taskLimitDays = settingXml.Task_EventLimitDays;
            }
            catch (Exception) {
                // ConfigFile の取得に失敗した場合はManagerTracerを作成せずにThrowに戻す
                throw;
            }
            // Logged after the try, which relies on trace having been created above.
            String METHOD_NAME = "ExecEventTask.ExecEventTask";
            trace.Info(METHOD_NAME, "Constructor");

        }

        /// <summary>
        /// 縮退運転中通信タスクを開始する
        /// </summary>
        internal void Start() {
            String METHOD_NAME = "ExecEventTask.Start";
            trace.Info(METHOD_NAME, "start");

            //スレッド実行状態をtrueにする
            canThreadExecute = true;

            //縮退運転開始スレッドの生成
            try {
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(ExecEventTaskThread));
                // Copies the caller's UI culture to the worker thread.
                thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                thread.Start();
                trace.Info(METHOD_NAME, "ThreadStart success");
            }
            catch (Exception e) {
                trace.Error(METHOD_NAME, "ThreadStart failed");
                trace.Exception(METHOD_NAME, e);
                // Rethrown so the caller learns the worker was not started.
                throw;
            }

            trace.Info(METHOD_NAME, "end.");
        }

        /// <summary>
        /// タスク実行スレッドを停止する
        /// </summary>
        internal void Exit() {
            String METHOD_NAME = "ExecEventTask.Exit";
            try {
                //スレッド実行状態をfalseにして、スレッドにInterruptをかける
                canThreadExecute = false;
                trace.Info(METHOD_NAME, "request interrupt");
                // thread is null if Start has not run; the resulting exception is caught and
                // logged below.
                thread.Interrupt();
                trace.Info(METHOD_NAME, "end.");
            }
            catch (Exception e) {
                trace.Info(METHOD_NAME, String.Format("Exit(). message={0}", e.Message));
                trace.Exception(METHOD_NAME, e);
            }
        }

        /// <summary>
        /// スレッドを停止し、Thread.Joinを行い、停止の完了を待つ
        /// </summary>
        internal void ThreadJoin() {
            String METHOD_NAME = "ExecEventTask.ThreadJoin";

            try {
                try {
                    //スレッドが途中の場合はスレッドInterrupt
                    if (canThreadExecute) {
                        // Skipped when Exit has already cleared the flag; the flag is static and
                        // shared by every instance of this class.
                        canThreadExecute = false;
                        trace.Info(METHOD_NAME, "request interrupt");
                        thread.Interrupt();
                    }

                    //アリアファイルから停止要求の待ち時間を取得する
                    FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(trace);
                    // Join reads this value as milliseconds and returns after that time even if
                    // the worker has not stopped.
                    int threadStopLimit = agentSettingXml.Task_EventThreadWaitTime;
                    trace.Info(METHOD_NAME, String.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));

                    //スレッドの停止要求が成功するまで待つ
                    thread.Join(threadStopLimit);
                    trace.Info(METHOD_NAME, "end.");
                }
                catch (Exception excep) {
                    //thread.joinで例外は発生しない
                    trace.Info(METHOD_NAME, "End : This isn't error.");
                    trace.Exception(METHOD_NAME, excep);
                }
            }
            finally {
                // The trace is static and disposed here, so the worker must not log after this
                // point; it is kept while the worker is still running after the join wait.
                if (thread == null || !thread.IsAlive) {
                    trace.Dispose();
                    trace = null;
                }
            }
        }

        /// <summary>
        /// 縮退運転中情報 ワーカースレッド
        /// オフライン保存タスクを確認 存在した場合、サーバに送信する
        /// </summary>
        private void ExecEventTaskThread() {
            String METHOD_NAME = "ExecEventTask.ExecEventTaskThread";
            trace.Info(METHOD_NAME, "start");

            //サーバ・クライアント
            FMServer fmaServer = null;

            try {
                //サーバー側         
                FMAServerParameter fmaServerParameter = FMACommonLib.GetFMAServerParameter();
                // The server proxy is built once per worker run from the shared server parameters
                // and this computer's name, and it is reused for every task.
                fmaServer = new FMServer(
                                fmaServerParameter.protocol
                                , fmaServerParameter.host
                                , fmaServerParameter.port
                                , FMACommonLib.GetComputerName()
                                , trace
                            );

                //縮退運転中情報保存ファイル操作クラス
                OperateTaskFile operateTask = new OperateTaskFile(trace);

                //縮退運転中情報構造体
                TaskInfo taskInfo = new TaskInfo();

                //ファイルを確認するインターバル
                FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(trace);
                // Read once: the sleep, in milliseconds, between checks when no task file is
                // waiting.
                int checkTimeInterval = agentSettingXml.Task_EventCheckInterval;

                while (canThreadExecute) {
                    try {
                        //タスク情報取得、保存ファイルが無い場合はsleep（Thread.CurrentThread.Interruptチェック）
                        taskInfo = operateTask.ReadTask();
                        if (taskInfo == null) {
                            System.Threading.Thread.Sleep(checkTimeInterval);
                            continue;
                        }

                        //有効期限チェック
                        if (IsExpiredTask(taskInfo.LogDatetime)) {
                            // Expired tasks are deleted without being sent.
                            trace.Info(METHOD_NAME, String.Format("Task Expired. DeleteTask. taskInfo={0}", taskInfo.ToString()));
                            operateTask.DeleteCurrentTask();
                            continue;
                        }
                        //送信方法別にサーバで処理を行う
                        switch (taskInfo.SendMethod) {
                            case OperateTaskFile.SendMethod.NotifyScannerStatus:
                                DoNotifyScannerStatus(fmaServer, taskInfo);
                                break;

                            case OperateTaskFile.SendMethod.InformInventory:
                                DoInformInventory(fmaServer, taskInfo);
                                break;

                            case OperateTaskFile.SendMethod.CheckServerInfo:
                                DoCheckServerInfo(fmaServer);
                                break;
                            // Unknown send methods call nothing but still reach the deletion
                            // below, so such tasks are discarded.
                            case OperateTaskFile.SendMethod.Unknown:
                            default:
                                break;
                        }

                        //縮退運転中情報削除
                        operateTask.DeleteCurrentTask();

                    }
                    //スレッドが中断されたとき
                    catch (System.Threading.ThreadInterruptedException excep) {
                        //スレッド終了
                        trace.Info(METHOD_NAME, "catch ThreadInterruptedException. exit this thread.");
                        // An interrupt during a server call or sleep inside this try ends the
                        // loop.
                        break;
                    }
                    catch (FMAException ex) {
                        // The server reported an error that is treated as not retryable, so the
                        // task is deleted.
                        if (ex.Cause == FMAExceptionCause.ErrorInServer) {
                            //再送不可エラー(サーバ異常エラー)
                            trace.Error(METHOD_NAME, "catch Unretryable Server Error, Delete task.");
                            operateTask.DeleteCurrentTask();
                        }
                        else if (ex.Cause == FMAExceptionCause.OverRegisteredLimit ||
                            ex.Cause == FMAExceptionCause.OverManagedLimit) {
                            // When the registration or management limit is exceeded, the task is
                            // deleted as well.
                            trace.Warning(METHOD_NAME, "catch limit over, Delete task.");
                            operateTask.DeleteCurrentTask();
                        }
                        else if (ex.Cause == FMAExceptionCause.Maintenance) {
                            // 情報通知取得異常
                            Random rhd = new Random();
                            FMAgentSettingXml agentSettingXml1 = new FMAgentSettingXml(trace);
                            // メンテナンスメッセージ表示中は指定間隔でリトライする
                            int intervalTime = FMACommonLib.GetRetryInterval(agentSettingXml1.Maintenance_IntervalRange, agentSettingXml1.Maintenance_Interval, rhd);
                            trace.Info(METHOD_NAME, String.Format("Maintenance. interval={0}", intervalTime));
                            // Maintenance keeps the task and sleeps for a randomized interval from
                            // the maintenance settings. An Interrupt during this sleep is not
                            // caught by the sibling catch above; it reaches the outer catch, which
                            // also ends the thread.
                            System.Threading.Thread.Sleep(intervalTime);
                        }

                        // For any other cause, DeleteCurrentTask is not called, and the loop goes
                        // straight on to the next read.
                        trace.Info(METHOD_NAME, String.Format("catch FMAException. message={0}", ex.Message));

                        //スレッド終了処理をしないように、通常の場合はcontinue

                    }
                }

            }
            catch (Exception e) {
                //スレッド異常終了
                trace.Info(METHOD_NAME, String.Format("catch Exception,Thread Exit message={0}", e.Message));
                // 何もしない、スレッド終了
            }

            // Any exception other than an FMAException or an interrupt, including one rethrown by
            // NotifyUIScannerStatus, ends the worker at the outer catch.
            trace.Info(METHOD_NAME, "end.");
        }

        /// <summary>
        /// スキャナ状態通知をサーバに行う
        /// </summary>
        /// <param name="fmaServer">FM-Serverダミークラス</param>
        /// <param name="taskInfo">縮退運転中情報</param>
        private void DoNotifyScannerStatus(FMServer fmaServer, TaskInfo taskInfo) {
            String METHOD_NAME = "ExecEventTask.DoNotifyScannerStatus";

            trace.Info(METHOD_NAME, String.Format("start. taskInfo={0}", taskInfo.ToString()));
            try {
                try {
                    // ServerConnectStatus is raised for the duration of the call and cleared in
                    // the finally block, whatever the outcome.
                    NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.Occured);
                    fmaServer.NotifyScannerStatus(taskInfo.TaskData, WebServiceFunctionType.Queue);
                }
                catch (FMAException e) {
                    // When the managed limit is exceeded, only a level-1 balloon with the cause
                    // text is set; the network-error flag is left as it was.
                    if (e.Cause == FMAExceptionCause.OverManagedLimit) {
                        //上限超過エラー
                        NotifyUIBalloonMessage(1, e.GetCauseString());
                    }
                    else if (e.Cause == FMAExceptionCause.Maintenance) {
                        // Maintenance clears the network-error flag instead of setting it.
                        NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.None);
                    }
                    else {
                        //なお、その他のエラーは、全て縮退運転に遷移する
                        NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.Occured);
                    }
                    // Rethrown so the worker loop can decide from the cause whether to delete or
                    // keep the task.
                    throw;
                }
            } finally {
                NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.None);
            }
            
            // Reached only on success; a successful send clears any earlier network-error state.
            NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.None);

            trace.Info(METHOD_NAME, "end.");
        }

        /// <summary>
        /// 棚卸情報をサーバに送信する
        /// </summary>
        /// <param name="fmaServer">FM-Serverダミークラス</param>
        /// <param name="taskInfo">縮退運転中情報</param>
        private void DoInformInventory(FMServer fmaServer, TaskInfo taskInfo) {
            String METHOD_NAME = "ExecEventTask.DoInformInventory";

            trace.Info(METHOD_NAME, String.Format("start. taskInfo={0}", taskInfo.ToString()));

            try {
                try {
                    NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.Occured);

                    fmaServer.InformInventory(
                                    taskInfo.TaskData
                                    , WebServiceFunctionType.Queue
                    );
                }
                catch (FMAException e) {
                    // Follows the same pattern as DoNotifyScannerStatus but has no balloon case:
                    // only Maintenance leaves the network-error flag clear.
                    if (e.Cause == FMAExceptionCause.Maintenance) {
                        NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.None);
                    }
                    else {
                        NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.Occured);
                    }
                    throw;
                }
            } finally {
                NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.None);
            }
            
            // Reached only on success, which clears the network-error flag.
            NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.None);


            trace.Info(METHOD_NAME, "end.");
        }

        /// <summary>
        /// サーバから情報を取得する
        /// </summary>
        /// <param name="fmaServer">FM-Serverダミークラス</param>
        private void DoCheckServerInfo(FMServer fmaServer) {
            String METHOD_NAME = "ExecEventTask.DoInformInventory";

            trace.Info(METHOD_NAME, "start.");

            try {
                try {
                    NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.Occured);
                    // Every FMAException from this call, including Maintenance, sets the
                    // network-error flag.
                    fmaServer.CheckServerInfo(FMACheckServerInfoFlag.BgServerInfoCheck, WebServiceFunctionType.Queue);
                }
                catch (FMAException) {
                    NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.Occured);
                    throw;
                }
            } finally {
                NotifyUIScannerStatus(SetNotifyUIMode.ServerConnectStatus, FMAgentOccured.None);
            }
            
            NotifyUIScannerStatus(SetNotifyUIMode.NetworkErrorStatus, FMAgentOccured.None);

            trace.Info(METHOD_NAME, "end.");
        }

        /// <summary>
        /// 縮退運転中情報が有効期限かどうか
        /// </summary>
        /// <param name="logDatetime">ログ日付</param>
        /// <returns>true:有効期限切れ false:有効期限内</returns>
        private Boolean IsExpiredTask(DateTime logDatetime) {
            String METHOD_NAME = "ExecEventTask.IsExpiredTask";

            trace.Info(METHOD_NAME, String.Format("IsExpiredTask(S). logDatetime={0}", logDatetime));

            //現在日 - 有効日数
            DateTime nowTime = DateTime.Now;
            // A task is expired when its log time is strictly earlier than now minus
            // taskLimitDays. Example: with 30 days, a task logged 31 days ago is expired and one
            // logged 29 days ago is not; a task dated in the future never expires.
            if (nowTime.AddDays(-(taskLimitDays)).CompareTo(logDatetime) > 0) {
                trace.Info(METHOD_NAME, "IsExpiredTask(E). return=true");
                return true;
            }

            trace.Info(METHOD_NAME, "IsExpiredTask(E). return=false");
            return false;
        }

        /// <summary>
        /// 運転状態に通知モード変更を行う
        /// </summary>
        /// <param name="mode">モード</param>
        /// <param name="status">通知モード</param>
        private void NotifyUIScannerStatus(SetNotifyUIMode mode, FMAgentOccured status) {
            String METHOD_NAME = "ExecEventTask.NortifyUIScannerStatus";

            trace.Info(METHOD_NAME, String.Format("start. Status={0}", status));

            try {
                // Both flags live on the UIEventTask singleton, and
                // FMRemoteInterface.IsChangeStartStatus checks ServerConnectStatus; mode selects
                // which flag is written.
                UIEventTask uiEventToskInstance = UIEventTask.GetInstance();
                if (mode == SetNotifyUIMode.NetworkErrorStatus) {
                    uiEventToskInstance.NetworkErrorStatus = status;
                }
                if (mode == SetNotifyUIMode.ServerConnectStatus) {
                    uiEventToskInstance.ServerConnectStatus = status;
                }
            }
            catch (Exception e) {
                trace.Exception(METHOD_NAME, e);
                // Rethrown, so a failure here propagates through the Do methods to the worker's
                // outer catch.
                throw;
            }

            trace.Info(METHOD_NAME, "End.");
        }

        /// <summary>
        /// UI停止に送るバルーンメッセージ情報を更新する
        /// </summary>
        /// <param name="level">メッセージレベル</param>
        /// <param name="message">メッセージ</param>
        private void NotifyUIBalloonMessage(int level, String message) {
            String METHOD_NAME = "ExecRequestTask.NotifyUIBalloonMessage";

            trace.Info(METHOD_NAME, String.Format("start. level={0} message={1}", level, message));

            // A null or empty message is skipped with a warning, so no empty balloon reaches the
            // UI.
            if (message == null || message.Length == 0) {
                trace.Warning(METHOD_NAME, "End.Message is NULL. Ignore Show Balloon.");
                return;
            }

            try {
                UIEventTask uiEventToskInstance = UIEventTask.GetInstance();
                uiEventToskInstance.SetBalloonInfo(level, message);
            }
            catch (Exception e) {
                trace.Exception(METHOD_NAME, e);
                throw;
            }

            trace.Info(METHOD_NAME, "End.");
        }

		/// <summary>
		/// Selects which UIEventTask flag NotifyUIScannerStatus writes.
		/// </summary>
		private enum SetNotifyUIMode
		{
			ServerConnectStatus = 0	//サーバ接続モード
			,NetworkErrorStatus = 1	//ネットワークエラーモード
		}
    }
}
