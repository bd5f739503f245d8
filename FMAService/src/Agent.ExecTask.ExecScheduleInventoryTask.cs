/*
 * Runs a background thread that checks once a minute whether the scheduled inventory send time has
 * passed. When it has, the thread queues an inventory task and a server-info check task through
 * request files. The constructor opens a dedicated log held in the static trace field, Start
 * launches the worker, and Exit or ThreadJoin stop it by clearing the shared flag and interrupting
 * the thread; ThreadJoin also disposes the log once the thread has ended. The interval comes from
 * a minute value in the settings, which GetSendInterval turns into seconds, and GetSendTime aligns
 * the first send time to a boundary of that interval. After each successful send,
 * GetNextInventorySendTime moves the send time forward past the current time.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// 棚卸一括送信情報送信タスク実行処理クラス
	/// </summary>
	class FMExecScheduleInventoryTask
	{
		#region 定数
		/// <summary>
		/// 棚卸一括送信情報送信タスク実行処理 履歴ファイル名
		/// </summary>
		private const String TRACE_NAME_EXECSCHEDULETASKLOG = "Logs\\scheduleinventorytask.log";
		
		#endregion

		#region フィールド

		/// <summary>
		/// 棚卸一括送信情報送信タスク実行 スレッド
		/// </summary>
		private System.Threading.Thread thread;

		/// <summary>
		/// true ：スレッド動作中 false:スレッド停止中
		/// </summary>
		private static volatile bool canThreadExecute;
		/// <summary>
		/// トレース
		/// </summary>
		private static AMTrace trace;
		
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		internal FMExecScheduleInventoryTask()
		{
			try
			{
				FMAgentSettingXml settingXml = new FMAgentSettingXml();
				String traceFileName = System.IO.Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), TRACE_NAME_EXECSCHEDULETASKLOG);
				AMTrace.Priotity tracePriority = AMTrace.StringToProiority(settingXml.ExecScheduleInventoryTaskTracePriority);
				// Trace type 2 selects the constructor that takes a day count; any other value
				// selects the one that takes a size and a generation count.
				if (settingXml.ExecScheduleInventoryTaskTraceType == 2)
				{      //日毎
					trace = new AMTrace(traceFileName, tracePriority, settingXml.ExecScheduleInventoryTaskTraceDays);
				}
				else
				{                                                                                          //サイズ基準
					trace = new AMTrace(traceFileName, tracePriority, settingXml.ExecScheduleInventoryTaskTraceSize, settingXml.ExecScheduleInventoryTaskTraceGeneration);
				}

			}
			catch (Exception)
			{
				// ConfigFile の取得に失敗した場合はManagerTracerを作成せずにThrowに戻す
				throw;
			}
		}

		/// <summary>
		/// 棚卸一括送信情報送信タスクを開始する
		/// </summary>
		internal void Start()
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.Start";
			trace.Info(METHOD_NAME, "start");

			//スレッド実行状態をtrueにする
			canThreadExecute = true;

			//スレッドの生成
			try
			{
				thread = new System.Threading.Thread(new System.Threading.ThreadStart(ExecScheduleInventoryTaskThread));
				// Copies the caller's UI culture to the worker so that resources looked up on the
				// worker use the same culture as the code that started it.
				thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
				thread.Start();
				trace.Info(METHOD_NAME, "ThreadStart success");
			}
			catch (Exception e)
			{
				trace.Error(METHOD_NAME, "ThreadStart failed");
				trace.Exception(METHOD_NAME, e);
				// Rethrown after logging so the caller learns the task did not start;
				// canThreadExecute has already been set to true at this point.
				throw;
			}
			
			trace.Info(METHOD_NAME, "end.");
		}

		/// <summary>
		/// 棚卸一括送信情報送信タスクを停止する
		/// </summary>
		internal void Exit()
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.Exit";
			try
			{
				//スレッド実行状態をfalseにして、スレッドにInterruptをかける
				canThreadExecute = false;
				// The flag is cleared before the interrupt so the loop will not begin another
				// pass. If the worker is not blocked when Interrupt is called, the interrupt takes
				// effect at its next Sleep.
				trace.Info(METHOD_NAME, "request interrupt");
				// thread is null if Start never ran; the resulting exception is caught below and
				// only logged.
				thread.Interrupt();
				trace.Info(METHOD_NAME, "end.");
			}
			catch (Exception e)
			{
				trace.Info(METHOD_NAME, String.Format("Exit(). message={0}", e.Message));
				trace.Exception(METHOD_NAME, e);
			}
		}

		/// <summary>
		/// スレッドを停止し、Thread.Joinを行い、停止の完了を待つ
		/// </summary>
		internal void ThreadJoin()
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.ThreadJoin";

			try
			{
				try
				{
					//スレッドが途中の場合はスレッドInterrupt
					if (canThreadExecute)
					{
						// Interrupts only if Exit has not already cleared the flag; because the
						// flag is static, a flag cleared by another instance also skips this step.
						canThreadExecute = false;
						trace.Info(METHOD_NAME, "request interrupt");
						thread.Interrupt();
					}

					//アリアファイルから停止要求の待ち時間を取得する
					FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(trace);
					// Join reads this value as milliseconds and returns after that time even if
					// the worker is still running.
					int threadStopLimit = agentSettingXml.Task_ScheduleInventoryThreadWaitTime;
					trace.Info(METHOD_NAME, String.Format("thread join and wait. threadStopLimit={0}", threadStopLimit));

					//スレッドの停止要求が成功するまで待つ
					thread.Join(threadStopLimit);
					trace.Info(METHOD_NAME, "end.");
				}
				catch (Exception excep)
				{
					//thread.joinで例外は発生しない
					trace.Info(METHOD_NAME, "End : This isn't error.");
					trace.Exception(METHOD_NAME, excep);
				}
			}
			finally
			{
				// The shared static trace is disposed only after the worker has ended; if the join
				// timed out, the trace is kept for the worker that is still running.
				if (thread == null || !thread.IsAlive)
				{
					trace.Dispose();
					trace = null;
				}
			}
		}

		/// <summary>
		/// 棚卸一括送信情報送信ワーカースレッド
		/// </summary>
		private void ExecScheduleInventoryTaskThread()
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.ExecScheduleInventoryTaskThread";
			trace.Info(METHOD_NAME, "start");

			try
			{
				// Settings are read once when the thread starts, so later changes to them do not
				// affect this run of the worker.
				FMAgentSettingXml agentSettingXml = new FMAgentSettingXml(trace);

				//定期送信時間を取得
				int regularTime = GetInterval(agentSettingXml.Central_RegularProcessTime);

				//初回棚卸送信時間を決める
				DateTime sendTime = GetSendTime(regularTime);

				//クライアント側          
				String machineName = FMACommonLib.GetComputerName();
				// Seeded with the hash of the computer name, so the retry-interval sequence comes
				// from that name and not from the clock.
				Random rnd = new Random(machineName.GetHashCode());

				//再送待ち時間の基本値
				int waitTime_Base = agentSettingXml.StatisticsWaitBaseTime;

				//再送待ち時間のランダム値
				int waitTime_Random = agentSettingXml.StatisticsWaitRandomTime;

				while (canThreadExecute)
				{
					try
					{
						// sendTime is passed by ref so the schedule that RequestSendInventory
						// advances carries over to later iterations.
						RequestSendInventory(regularTime,waitTime_Random,waitTime_Base,rnd,ref sendTime);

						// Because the check runs once a minute, a send happens up to a minute
						// after its scheduled time; Interrupt ends this Sleep at once with
						// ThreadInterruptedException.
						System.Threading.Thread.Sleep(60000);
					}
					//スレッドが中断されたとき
					catch (System.Threading.ThreadInterruptedException)
					{
						//スレッド終了
						trace.Info(METHOD_NAME, "catch ThreadInterruptedException. exit this thread.");
						break;
					}

				}

			}
			catch (Exception e)
			{
				//スレッド異常終了
				trace.Info(METHOD_NAME, String.Format("catch Exception,Thread Exit message={0}", e.Message));
				// 何もしない、スレッド終了
			}

			// Reached both after an interrupt and after any other exception has been logged; in
			// either case the worker ends and does not restart itself.
			trace.Info(METHOD_NAME, "end.");
		}

		/// <summary>
		/// 棚卸一括送信チェック
		/// </summary>
		/// <param name="regularTime">定期送信時間間隔</param>
		/// <param name="waitRandamTime">再送待ち時間ランダム値</param>
		/// <param name="waitBaseRandamTime">再送待ち時間基本値</param>
		/// <param name="rnd">ランダム値ジェネレータ</param>
		/// <param name="sendTime">定期送信時間</param>
		private void RequestSendInventory(int regularTime, int waitRandamTime,int waitBaseRandamTime, Random rnd,ref DateTime sendTime)
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.RequestSendInventory";

			trace.Detail(METHOD_NAME, String.Format("Start. regularTime =  {0},  waitRandamTime = {1} waitBaseRandamTime = {2}, sendTime = {3}"
				, regularTime
				, waitRandamTime
				, waitBaseRandamTime
				, sendTime));

			//日付を取得
			DateTime nowTime = DateTime.Now;

			//送信チェック
			if (!IsExecuteTime(nowTime,sendTime))
			{
				// Returns without changing sendTime, so the same time is checked again on the next
				// pass.
				trace.Detail(METHOD_NAME, "Not Need SendInventory.");
				return;
			}

			//再送待ち時間をランダムで決める
			int retryInterval = FMACommonLib.GetRetryInterval(waitRandamTime, waitBaseRandamTime, rnd);
				
			try
			{

				//統計情報送信タスクファイル書き込み
				FMClientInfo clientInfo = new FMClientInfo(trace);
				AMInventory inven = clientInfo.GetInventory(true);
				TaskInfo taskInfo = new TaskInfo();
				taskInfo.TaskData = inven.Export();


				FMOperateReqFile fmop = new FMOperateReqFile(trace);
				// The inventory request is written first, then the statistics are deleted and a
				// server-info check is requested. If any step throws, the remaining steps and the
				// schedule advance are skipped, so sendTime stays in the past and the whole send
				// is tried again a minute later.
				fmop.RequestTask(FMOperateReqFile.FuncType.Inventory, retryInterval, taskInfo);

				//統計情報ファイル削除
				clientInfo.DeleteStatistics();

				//棚卸しチェックタスク書き込以下
				fmop.RequestTask(FMOperateReqFile.FuncType.CheckServerInfo,retryInterval);

				//次回の棚卸送信時間を決める
				GetNextInventorySendTime(regularTime,nowTime,ref sendTime);

			}
			catch (Exception e)
			{
				// The error is only logged; the worker loop carries on.
				trace.Exception(METHOD_NAME, e);
			}

			trace.Detail(METHOD_NAME, "End.");
		}

		/// <summary>
		/// タスクが実行可能か
		/// </summary>
		/// <param name="nowTime">現在の時間</param>
		/// <param name="sendTime">送信予定の時間</param>
		/// <returns>タスク実行可能の可否</returns>
		private bool IsExecuteTime(DateTime nowTime,DateTime sendTime)
		{
			// Requires now to be strictly after sendTime; at exactly sendTime this returns false
			// and the send waits for the next minute's check.
			if ((nowTime - sendTime).TotalMilliseconds > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// 次回棚卸送信時間を決める
		/// </summary>
		/// <param name="regularTime">定期送信間隔（秒）</param>
		/// <param name="nowTime">現在時刻</param>
		/// <param name="sendTime">送信時刻</param>
		private void GetNextInventorySendTime(int regularTime, DateTime nowTime, ref DateTime sendTime)
		{
			TimeSpan span = nowTime - sendTime;

			do
			{
				// The do-while advances at least once. Example: sendTime 12:00, interval 10800 s
				// (3 h), now 12:01 gives 15:00. If now were 18:30, it would step to 15:00, 18:00
				// and 21:00 and stop at 21:00, skipping the missed slots instead of sending
				// several times.
				sendTime = sendTime.AddSeconds(regularTime);
				span = sendTime - nowTime;

			}while (span.TotalMilliseconds < 0);
		}


		/// <summary>
		/// 定期送信間隔を計算する
		/// </summary>
		/// <param name="strRegularTime">設定ファイルから受け取る定期送信間隔</param>
		/// <returns>結果</returns>
		private int GetInterval(String strRegularTime)
		{
			// Non-numeric or null text leaves 0, and GetSendInterval maps 0 to the default
			// interval.
			int regularTime = 0;
			try
			{
				//数値以外はエラー
				regularTime = int.Parse(strRegularTime);
			}
			catch
			{ 
			}

			// The setting is in minutes; the returned value is in seconds.
			return GetSendInterval(regularTime);
		}

		/// <summary>
		/// 送信時間を取得する
		/// </summary>
		/// <param name="intervalTime">送信時間間隔</param>
		/// <returns>送信時間</returns>
		private DateTime GetSendTime(int intervalTime)
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.GetSendTime";
			trace.Detail(METHOD_NAME, ".....Start.....");

			//間隔時間（分）に変換
			int intervalMinute = intervalTime / 60;

			DateTime sendTime = DateTime.Now;
			//送信時間から間隔時間分を引いた結果が、現在時間よりも以前だったら送信処理を行う
			int quotient = 0;
			int surplus = 0;
			int hour = 0;

			// 現在時間を取得
			DateTime nowTime = DateTime.Now;
			int nowHour = nowTime.Hour;
			int nowMinute = nowTime.Minute;

			//定期送信間隔毎に時間を決める
			if (intervalMinute < 60)
			{
				//定期送信間隔が1時間未満の場合
				hour = nowHour;
				// Under an hour, the current minute is rounded down to a multiple of the interval.
				// Example: interval 15 at 10:37 gives quotient 2 and minute 30, so 10:30.
				quotient = nowMinute / intervalMinute;
				surplus = intervalMinute * quotient;
			}
			else
			{
				//定期送信間隔が1時間以上の場合
				//1時間あたりの間隔
				int hoursMinute = intervalMinute / 60;
				// For an hour or more, the current hour is rounded down to a multiple of the
				// interval's hours, at minute 0. Example: 180 minutes at 14:25 gives hoursMinute
				// 3, quotient 4 and 12:00. With 1440 minutes hoursMinute is 24, so the result is
				// always midnight.
				quotient = nowHour / hoursMinute;
				hour = hoursMinute * quotient;
				surplus = 0;
			}

			sendTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, hour, surplus, 0);
			trace.Detail(METHOD_NAME, String.Format("time={0}",sendTime.ToString()));

			TimeSpan span = sendTime - DateTime.Now;

			//まだ送信して無い場合、定期送信間隔を足して送信させる
			while (span.TotalMilliseconds < 0)
			{
				// Steps forward by the interval until the time is no longer in the past: 12:00
				// becomes 15:00 in the 180-minute example, and 10:30 becomes 10:45 in the
				// 15-minute one.
				sendTime = sendTime.AddSeconds(intervalTime);
				span = sendTime - DateTime.Now;
			}

			trace.Detail(METHOD_NAME, String.Format(".....End. time={0}.....",sendTime.ToString()));
			return sendTime;
		}

		/// <summary>
		/// 送信時間間隔を決める
		/// </summary>
		/// <param name="interval">設定値</param>
		/// <returns>実行間隔</returns>
		private int GetSendInterval(int interval)
		{
			String METHOD_NAME = "FMExecScheduleInventoryTask.GetSendInterval";
			trace.Detail(METHOD_NAME, ".....Start.....");

			int sendInterval = 0;

			// Only the listed minute values are accepted. Each one either divides 60 or is a whole
			// number of hours that divides 24, so the alignment in GetSendTime repeats evenly
			// across the day.
			switch (interval)
			{
				case 5:
				case 10:
				case 15:
				case 30:
				case 60:
				case 120:
				case 180:
				case 360:
				case 720:
				case 1440:
					sendInterval = interval * 60;
					break;
				default:
					//指定値とは違う値の場合
					sendInterval = 720 * 60;
					break;
			}

			trace.Detail(METHOD_NAME, String.Format(".....End. time={0}.....", sendInterval));
			return sendInterval;
		}


	}
}
