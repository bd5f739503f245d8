/*
 * Checks the launch conditions for the main settings window and then opens the server, mail, SNMP
 * and save/restore dialogs; when the server, mail or trap dialog reports a change, it restarts the
 * agent through FMSettingUtil.ControlAgent. IsStart runs the command-line, Administrator-role and
 * named-mutex checks in that order, shows the cause text and returns false when any of them throws
 * FMAException. The constructor starts a background thread that blocks on a named manual-reset
 * event; when that event is signalled, the thread closes the mutex and exits the application.
 * FormClosing and SessionEnding both cancel while FMACommonLib.CheckExistsFMARebooter returns
 * true, so the window and the session stay open during a restart.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using Microsoft.Win32;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// メイン画面のフォームクラスです。
	/// </summary>
	public partial class FormEnvMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// メニューのヘルプのトピックです。
		/// </summary>
		private const string HELP_TOPICS = "CentralAdminAgent\\screen\\CentralAdminAgentSettings.htm";

		/// <summary>
		/// 実行時パラメータ(環境設定のみ表示)
		/// </summary>
		private const string SETTINGS_ONLY_PARA = "--onlysetting";
		/// <summary>
		/// 多重起動チェック用のMUTEX名
		/// </summary>
		private string ExecMutexName = "Global\\jp.co.teldanex.fiscannerManager.Agent.FMASetting.mutex";
		/// <summary>
		/// 停止シグナル受信用のイベント名
		/// </summary>
		private string SettingEventName = "Global\\jp.co.teldanex.fiscannerManager.Agent.FMASetting.event";
		/// <summary>
		/// 多重起動チェック用のMUTEX
		/// </summary>
		private Mutex ExecMutex;
		/// <summary>
		/// ログのトレースクラス
		/// </summary>
		private AMTrace trace;
		/// <summary>
		/// 停止シグナル受信タスク
		/// </summary>
		private Thread tWaitRequestStop = null;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="trace">ログのトレースクラス</param>
		public FormEnvMain(AMTrace trace)
		{
			this.trace = trace;

			InitializeComponent();

			//システムイベントの設定
			SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
			//停止シグナル受信タスクを起動する。
			tWaitRequestStop = new Thread(WaitRequestStop);
			// Marking the thread as background stops a thread still blocked in WaitOne from
			// keeping the process alive after the message loop ends.
			tWaitRequestStop.IsBackground = true;
			tWaitRequestStop.Start();

			//SNMP機能連携の表示切替
			FMAgentSettingXml setXml = new FMAgentSettingXml(trace);
			// Only a value of 1 replaces the trap label with the SNMP linkage resource text; any
			// other value keeps the designer text.
			if (setXml.SNMPSupportMode_DisplayType == 1)
			{
				//ラベル名を変更
				labelSetTrap.Text = Properties.Resources.SNMP_Linkage;
			}
		}

		/// <summary>
		/// 停止通知を受け付ける処理です。
		/// </summary>
		private void WaitRequestStop()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.WaitRequestStop";
			trace.Info(FUNCTION_NAME, "Thread start.");
			
			 // The event is opened or created by name with manual reset, and the Global prefix
			 // shares it across sessions; the Reset below clears any signal already set, so the
			 // wait blocks until a new Set.
			 EventWaitHandle ev = new EventWaitHandle(
				  false, EventResetMode.ManualReset, SettingEventName);
			// non signal state:非シグナル状態。
			 ev.Reset();

			try
			{
				trace.Info(FUNCTION_NAME, "Wait stop event.");
				// Blocks with no timeout; the FormClosing handler wakes it with Thread.Interrupt,
				// which raises ThreadInterruptedException into the catch below, so that path logs
				// and ends without calling Application.Exit.
				ev.WaitOne();				// event wait

				trace.Info(FUNCTION_NAME, "Accept stop event.");

				//Mutexの解放
				if (ExecMutex != null)
				{
					//Mutexを解放
					ExecMutex.Close();
				}
				// The mutex handle is closed before exiting, so the global name is freed for the
				// next instance.
				Application.Exit();
			}
			catch (Exception ex)
			{
				//task kill
				trace.Info(FUNCTION_NAME, "Thread is error.");
				trace.Exception(FUNCTION_NAME, ex);
			}
		}

		/// <summary>
		/// コマンドラインをチェックします。
		/// </summary>
		private void CheckExecParameter()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.CheckExecParameter";

			//コマンドライン取得
			String[] args = Environment.GetCommandLineArgs();
			// Every argument, including the executable path in the first slot, is lower-cased
			// before comparison, so "--OnlySetting" also sets SettingOnly.
			foreach (String arg in args)
			{
				//環境設定のみ有効の判定
				if (arg.ToLower() == SETTINGS_ONLY_PARA)
				{
					trace.Detail(FUNCTION_NAME, "Exists onlysetting");
					SettingProgram.SettingOnly = true;
				}
			}
		}

		/// <summary>
		/// ログインユーザが管理者ユーザかどうかチェックします。
		/// </summary>
		private void IsAdminUser()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.IsAdminUser";

			//管理者チェック
			WindowsIdentity idReal = WindowsIdentity.GetCurrent();
			WindowsPrincipal userReal = new WindowsPrincipal(idReal);
			// Throwing instead of returning a flag lets IsStart handle this check and the mutex
			// check through one message path.
			if (!userReal.IsInRole(WindowsBuiltInRole.Administrator))
			{
				//管理者権限を持っていない場合
				trace.Error(FUNCTION_NAME, "No Admin User");
				throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoAdminUser);
			}
		}

		/// <summary>
		/// 多重起動チェックを行います。
		/// </summary>
		private void IsMultiExec()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.IsMultiExec";

			//多重起動チェック
			bool bState = false;
			try
			{
				// Passing true for initial ownership makes bState true only when this call created
				// the mutex, so a second instance gets false; the field keeps the handle open for
				// the life of the form.
				ExecMutex = new Mutex(true, ExecMutexName, out bState);
			}
			catch (Exception ex)
			{
				//mutex取得例外
				trace.Error(FUNCTION_NAME, "Mutex Error.");
				// A failure to create or open the mutex is treated the same as an instance already
				// running, so startup stops.
				trace.Exception(FUNCTION_NAME, ex);

				//falseとして判定する。
				bState = false;
			}
			if (!bState)
			{
				//多重起動時
				trace.Error(FUNCTION_NAME, "Already start.");
				throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_AlreadyExec);
			}
		}

		/// <summary>
		/// 起動制御を行います。
		/// </summary>
		/// <returns>true:呼び出し成功/false:呼び出し失敗</returns>
		public bool IsStart()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.IsStart";

			trace.Info(FUNCTION_NAME, "Start.");
			// The order matters: the command-line flag is set even if later checks fail, and a
			// non-administrator run throws before it can take the mutex.
			try
			{
				//コマンドラインチェック処理
				CheckExecParameter();
				//管理者ユーザ実行チェック処理
				IsAdminUser();
				//多重起動チェック処理
				IsMultiExec();
			}
			catch (FMAException ex)
			{
				trace.Error(FUNCTION_NAME, "End : Can't start.");
				trace.Exception(FUNCTION_NAME, ex);
				
				// Only FMAException is caught here; any other exception passes to the caller of
				// IsStart.
				string	WkMessage	= ex.GetCauseString();

				//メッセージ表示
				AMUtil.ShowLocalizedMessageBox(
					WkMessage
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);
				// False means one of the checks failed and its message box has already been shown.
				return false;
			}
			return true;
		}

		#region メニューイベント
		/// <summary>
		/// ヘルプメニューのクリックイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void ToolStripMenuItemHelp_Click(object sender, EventArgs e)
		{
			//オンラインヘルプを表示
			Help.ShowHelp(new Control(),
				"ScannerCentralAdminAgent.chm",
				HelpNavigator.Topic,
				HELP_TOPICS);
		}

		/// <summary>
		/// バージョンメニューのクリックイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void ToolStripMenuItemVersion_Click(object sender, EventArgs e)
		{
			// バージョン情報画面を表示
			FormVersion fv = new FormVersion(trace);
			// A form shown with ShowDialog is hidden, not disposed, on close, so it is disposed
			// explicitly once the modal call returns.
			fv.ShowDialog();
			fv.Dispose();
		}

		/// <summary>
		/// 終了メニューのクリックイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void ToolStripMenuItemClose_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		#region 基本設定ボタンイベント

		/// <summary>
		/// サーバ設定ボタンのクリックイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void buttonSetServ_Click(object sender, EventArgs e)
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.buttonSetServ_Click";

			trace.Info(FUNCTION_NAME, "Start.");

			//サーバ設定画面呼出し
			FormSetServ fss = new FormSetServ(trace);
			fss.ShowDialog();
			// IsChgSetting is read after the modal dialog closes and before Dispose, so the agent
			// restarts only when the dialog reports a change.
			if (fss.IsChgSetting)
			{
				ControlAgent();
			}
			fss.Dispose();

			trace.Info(FUNCTION_NAME, "End : Success.");

			return;
		}

		/// <summary>
		/// メール設定ボタンのクリックイベントハンドラです
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void buttonSetMail_Click(object sender, EventArgs e)
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.buttonSetMail_Click";

			trace.Info(FUNCTION_NAME, "Start.");

			//メール設定画面呼出し
			FormSetMail fsm = new FormSetMail(trace);
			fsm.ShowDialog();
			// Same pattern as the server dialog: restart only on a reported change, then dispose.
			if (fsm.IsChgSetting)
			{
				ControlAgent();
			}
			fsm.Dispose();

			trace.Info(FUNCTION_NAME, "End : Success.");

			return;

		}

		/// <summary>
		/// SNMP通知設定ボタンのクリックイベントハンドラです
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void buttonSetTrap_Click(object sender, EventArgs e)
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.buttonSetTrap_Click";

			trace.Info(FUNCTION_NAME, "Start.");

			//SNMP連携設定画面呼出し
			FormSetTrap	fst	= new FormSetTrap(trace);
			fst.ShowDialog();
			// Same pattern again for the SNMP dialog.
			if (fst.IsChgSetting)
			{
				ControlAgent();
			}
			fst.Dispose();

			trace.Info(FUNCTION_NAME, "End : Success.");

			return;

		}

		#endregion


		#region 拡張機能ボタンイベント

		/// <summary>
		/// 設定退避/設定復旧ボタンのクリックイベントハンドラです
		/// </summary>
		/// <param name="sender">イベントの送信元</param>
		/// <param name="e">イベントのデータを格納しているクラス</param>
		private void buttonSave_Click(object sender, EventArgs e)
		{
			// 設定退避/設定復旧画面を起動
			FormSaveEnv fes = new FormSaveEnv(trace);
			fes.ShowDialog();
			fes.Dispose();
		}

		#endregion


		/// <summary>
		/// サービス停止、再起動。
		/// </summary>
		private void ControlAgent()
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.ControlAgent";

			// The form is disabled and the wait cursor set before the restart; the finally block
			// restores both on success and on either catch path, including their early returns.
			trace.Info(FUNCTION_NAME, "Start.");

			//ダイアログが選択できないように無効にする。
			this.Enabled = false;
			//WaitCursolに変更
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				//サービス停止、再起動。
				FMSettingUtil.ControlAgent(trace);
				trace.Info(FUNCTION_NAME, "End : Success.");
			}
			catch (FMAException ex)
			{
				trace.Error(FUNCTION_NAME, "End : Failed.");
				trace.Exception(FUNCTION_NAME, ex);

				//エラーメッセージ装備
				string WkMessage = ex.GetCauseString();
				//メッセージ表示

				AMUtil.ShowLocalizedMessageBox(
					WkMessage
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);

				return;
			}
			catch (Exception ex)
			{
				trace.Error(FUNCTION_NAME, "End : Failed to internal.");
				trace.Exception(FUNCTION_NAME, ex);

				//エラーメッセージ装備
				string WkMessage = ex.Message;
				//メッセージ表示

				AMUtil.ShowLocalizedMessageBox(
					WkMessage
					, Application.ProductName
					, MessageBoxButtons.OK
					, MessageBoxIcon.Error);

				return;
			}
			finally
			{
				this.Enabled = true;
				//カーソルを元に戻す
				Cursor.Current = Cursors.Default;
			}

		}

		/// <summary>
		/// 終了イベント
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベント内容</param>
		private void SetEnvMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.SetEnvMain_FormClosing";

			try
			{
				// For UserClosing or TaskManagerClosing, a true result from the rebooter check
				// cancels the close and returns before the thread teardown, so the wait thread
				// keeps running; any other close reason skips this check.
				trace.Info(FUNCTION_NAME, string.Format("Start. Reason={0}", e.CloseReason.ToString()));
				
				//サービス再起動中判定
				if (e.CloseReason == CloseReason.UserClosing ||
					e.CloseReason == CloseReason.TaskManagerClosing)
				{
					//FiscannerRebooterのstart判定
					if(FMACommonLib.CheckExistsFMARebooter(trace))
					{
						trace.Info(FUNCTION_NAME, "End : Service is Rebooting now.");
						//画面を継続して表示させる
						e.Cancel = true;
						return;
					}
				}

				//Windowsを終了するをキャンセルした場合とサービス再起動した場合の判定。
				if (e.CloseReason != CloseReason.WindowsShutDown)
				{
					// The SessionEnding handler is detached for every close reason except
					// WindowsShutDown.
					trace.Info(FUNCTION_NAME, "Normal Close.");
					//システムイベントの解除
					SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);
				}

				//停止シグナル受信タスの起動解除。
				if (tWaitRequestStop != null)
				{
					// Interrupt wakes WaitOne; Join waits at most FMSettingThread_WaitTime
					// milliseconds from the settings XML, and clearing the field makes a later
					// FormClosing skip this block.
					tWaitRequestStop.Interrupt();
					FMAgentSettingXml xml = new FMAgentSettingXml(trace);
					int intTimeOut = xml.FMSettingThread_WaitTime;
					tWaitRequestStop.Join(intTimeOut);
					tWaitRequestStop = null;
				}

			}catch(Exception ex){
				// Exceptions from the rebooter check, the settings read or the thread teardown are
				// logged and swallowed, so the close is not cancelled.
				trace.Error(FUNCTION_NAME, "End : Exception.");
				trace.Exception(FUNCTION_NAME, ex);
			}
			trace.Info(FUNCTION_NAME, "End : Success.");
		}

		/// <summary>
		/// システムセッション終了イベントハンドラです。
		/// </summary>
		/// <param name="sender">イベント発生元</param>
		/// <param name="e">イベント内容</param>
		private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
		{
			//関数名定義
			const string FUNCTION_NAME = "FMSettingMain.SystemEvents_SessionEnding";

			try
			{
				// Only SessionEndReasons.Logoff is tested against the rebooter check; a system
				// shutdown passes through without a cancel request.
				trace.Info(FUNCTION_NAME, string.Format("Start. Reason = {0}", e.Reason.ToString()));
				
				//ログオフ絵と再起動中判定
				if (e.Reason == SessionEndReasons.Logoff )
				{
					//FiscannerRebooterのstart判定
					if(FMACommonLib.CheckExistsFMARebooter(trace))
					{
						// Setting Cancel asks Windows to keep the session open while the rebooter
						// check reports true.
						trace.Info(FUNCTION_NAME, "End : Service is Rebooting now.");
						//ログオフを行わない。
						e.Cancel = true;
						return;
					}
				}

				trace.Info(FUNCTION_NAME, "End : Success.");

			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the session end goes ahead without a
				// cancel request.
				trace.Error(FUNCTION_NAME, "End : Exception.");
				trace.Exception(FUNCTION_NAME, ex);
			}
		}

	}
}
