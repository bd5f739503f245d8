/*
 * Remoting-exposed object through which the UI side reads pending notifications and reports agent
 * status. It works against the same UIEventTask singleton that the agent's worker threads update.
 * The public int methods return 0 on success and -1 on any exception instead of throwing across
 * the remoting boundary.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using jp.co.teldanex.fiscannerManager.Agent;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.FMEventManager
{
	/// <summary>
	/// AgentサービスのUserセクション側(クライアント側)。
	/// UIセクションと通信を行う
	/// </summary>
	public class FMRemoteInterface : MarshalByRefObject
	{
		/// <summary>
		/// Created lazily by CreateTrace and shared by all instances; nothing in this class
		/// disposes it.
		/// </summary>
		private static AMTrace staticTrace = null;

		/// <summary>
		/// 運転状態の通知、メッセージBOX、バルーンメッセージ情報を取得する
		/// </summary>
		/// <param name="eventInfo">運転状態の通知、メッセージBOX、バルーンメッセージ情報</param>
		/// <returns>処理結果コード OK:0  NG:-1</returns>
		public int GetEventInfoList(ref FMEventInfo eventInfo) {
			try {
				UIEventTask uiEventToskInstance = UIEventTask.GetInstance();
				if (uiEventToskInstance.EventInfo != null) {
					// A clone is handed out, and then the message box and balloon entries are
					// removed so each is delivered once. When EventInfo is null, the ref argument
					// is left unchanged and 0 is still returned.
					eventInfo = uiEventToskInstance.EventInfo.Clone();
					uiEventToskInstance.RemoveMessageBoxInfo();
					uiEventToskInstance.RemoveBalloonInfo();
				}
				return (0);
			}
			catch (Exception) {
				// 例外は捨てて、Agentでは通知しない
				return (-1);
			}
		}

		/// <summary>
		/// エージェントの種類、モード、ステータスを通知する
		/// </summary>
		/// <param name="statusType">エージェントの種類</param>
		/// <param name="statusMode">モード</param>
		/// <param name="waitStatusFlag">ステータス待ちが必要か</param>
		/// <returns>処理結果コード</returns>
		public int SetAgentStatus(FMAgentStatusType statusType, FMAgentStatusMode statusMode, bool waitStatusFlag) {
			String METHOD_NAME = "FMRemoteInterface.SetAgentStatus";

			//トレース作成
			AMTrace trace = null;

			try {
				// トレース作成
				trace = this.CreateTrace();
				trace.Info(METHOD_NAME, String.Format("Start. statusType={0}, statusMode={1}", statusType, statusMode));

				// 稼働中確認
				UIEventTask uiEventToskInstance = UIEventTask.GetInstance();

				// メール送信・トラップ送信・棚卸更新
				switch (statusType) {
					// Only Updating is handled. Start sets UpdateStatus only if
					// IsChangeStartStatus allows it, while any other mode clears it
					// unconditionally. A refused Start and other status types still return 0.
					case FMAgentStatusType.Updating:
						// ステータス開始				
						if (statusMode == FMAgentStatusMode.Start) {
							// ステータス開始 可能
							if (IsChangeStartStatus(waitStatusFlag, trace)) {
								uiEventToskInstance.UpdateStatus = FMAgentOccured.Occured;
							}
						}
						else {
							// ステータス終了
							uiEventToskInstance.UpdateStatus = FMAgentOccured.None;
						}
						break;

					default:
						break;
				}
			}
			catch (Exception e) {
				//ログ
				if (trace != null) {
					trace.Exception(METHOD_NAME, e);
				}
				return (-1);
			}
			return (0);
		}

		/// <summary>
		/// ステータス変更可能か
		/// </summary>
		/// <returns>true:可能 false:不可能</returns>
		public Boolean IsChangeStartStatus(Boolean waitStatusFlag, AMTrace trace) {
			String METHOD_NAME = "FMRemoteInterface.SetAgentStatus";
			trace.Detail(METHOD_NAME, "Start.");

			try {
				while (true) {
					UIEventTask uiEventToskInstance = UIEventTask.GetInstance();

					// The agent counts as free only when the mail, trap, update and server-connect
					// flags are all None. When waitStatusFlag is set, the loop polls once a second
					// until that holds.
					if (uiEventToskInstance.SendMailStatus == FMAgentOccured.None &&
						 uiEventToskInstance.SendTrapStatus == FMAgentOccured.None &&
						 uiEventToskInstance.UpdateStatus == FMAgentOccured.None &&
						 uiEventToskInstance.ServerConnectStatus == FMAgentOccured.None) {
						//空いている
						trace.Detail(METHOD_NAME, "End : result=True");
						return true;
					}
					else {
						//空いていない
						if (waitStatusFlag == false) {
							//稼働中でもステータス通知する場合
							trace.Detail(METHOD_NAME, "End : result=False");
							return false;
						}
					}
					//1秒待機
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e) {
				// An exception, such as an interrupt during the sleep, is logged and reported as
				// not free.
				trace.Exception(METHOD_NAME, e);
			}

			trace.Detail(METHOD_NAME, "End : result=False");
			return false;
		}

		/// <summary>
		/// AMTraceオブジェクトを生成する
		/// </summary>
		public AMTrace CreateTrace() {
			// Trace type 2 selects the day-count constructor; any other value selects the
			// size-and-generation one.
			if (staticTrace == null) {
				FMAgentSettingXml settingXml = new FMAgentSettingXml();
				AMTrace.Priotity priority = AMTrace.StringToProiority(settingXml.ServiceRemoteTracePriority);
				String traceFileName = String.Format("{0}logs\\FMAServiceRemote.log", FMACommonLib.GetAgentCommonAppLocation());
				if (settingXml.ServiceRemoteTraceType == 2) {      //日毎
					staticTrace = new AMTrace(traceFileName, priority, settingXml.ServiceRemoteTraceDays);
				}
				else {                                                                                          //サイズ基準
					staticTrace = new AMTrace(traceFileName, priority, settingXml.ServiceRemoteTraceSize, settingXml.ServiceRemoteTraceGeneration);
				}
			}
			return staticTrace;
		}
	}
}
