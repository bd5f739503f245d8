/*
 * Keeps UI notification state for the agent in one shared instance that GetInstance creates on its
 * first call. Status properties and the message box and balloon methods pass straight through to a
 * single FMEventInfo object. A separate list holds one send status per scanner, keyed by scanner
 * type name and serial number. SetEventStatus adds or updates entries in that list, and
 * GetEventStatus reads them back.
 */
using System;
using System.Collections;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// UIイベント情報をマネージする
	/// </summary>
	internal class UIEventTask
	{
		/// <summary>シングルトン用$B!%%$%s%9%?%s%9(B</summary>
		private static UIEventTask instance;

		/// <summary>$B%7%s%0%k%H%s%Q%?%s$R$b$H(B</summary>
		/// <returns>UIEventTask$B%$%s%9%?%s%9(B</returns>
		internal static UIEventTask GetInstance()
		{
			// Callers of GetInstance share one object, so they all see the same eventInfo, logon
			// flag and status list.
			if (instance == null)
			{
				instance = new UIEventTask();
			}

			return instance;
		}

		/// <summary>
		/// Set in the constructor and never reassigned here, so the pass-through properties below
		/// can use it without a null check.
		/// </summary>
		private FMEventInfo eventInfo;
		/// <summary>UIイベント通知用情報</summary>
		internal FMEventInfo EventInfo
		{
			get { return eventInfo; }
		}

		/// <summary>スキャナ接続状態</summary>
		internal FMAgentOccured ScannerConnectStatus
		{
			// Reads and writes go to eventInfo, so this class keeps no copy of the status values.
			get { return eventInfo.ScannerConnectStatus; }
			set { eventInfo.ScannerConnectStatus = value; }
		}

		/// <summary>ネットワークエラーイベント発行要求状態</summary>
		internal FMAgentOccured NetworkErrorStatus
		{
			get { return eventInfo.NetworkErrorStatus; }
			set { eventInfo.NetworkErrorStatus = value; }
		}

		/// <summary>メール送信イベント発行要求状態</summary>
		internal FMAgentOccured SendMailStatus
		{
			get { return eventInfo.SendMailStatus; }
			set { eventInfo.SendMailStatus = value; }
		}

		/// <summary>トラップ送信イベント発行要求状態</summary>
		internal FMAgentOccured SendTrapStatus
		{
			get { return eventInfo.SendTrapStatus; }
			set { eventInfo.SendTrapStatus = value; }
		}

		/// <summary>サーバ接続状態発行要求状態</summary>
		internal FMAgentOccured ServerConnectStatus
		{
			get { return eventInfo.ServerConnectStatus; }
			set { eventInfo.ServerConnectStatus = value; }
		}

		/// <summary>アップデート状態</summary>
		internal FMAgentOccured UpdateStatus
		{
			get { return eventInfo.UpdateStatus; }
			set { eventInfo.UpdateStatus = value; }
		}

		private bool isUserLogon;
		/// <summary>
		/// ユーザのログオン状態
		/// </summary>
		internal bool IsUserLogon
		{
			get { return isUserLogon; }
			set { isUserLogon = value; }
		}

		/// <summary>
		/// The lookups cast each element to FMSendEventStatusInfo, so anything else in the list
		/// makes foreach throw InvalidCastException.
		/// </summary>
		private ArrayList sendHardErrorOccuredList = new ArrayList();
		/// <summary>$B%O!<%I%(%i!<H/@8;~$K(By-mail$BAw?.$7$?$+$I$&$+%j%9%H(B</summary>
		internal ArrayList SendHardErrorOccuredList
		{
			get { return sendHardErrorOccuredList; }
			// Replacing the list swaps out every stored status at once; a null list would make
			// both lookups throw.
			set { sendHardErrorOccuredList = value; }
		}

		/// <summary>
		/// constructor
		/// </summary>
		internal UIEventTask()
		{
			eventInfo = new FMEventInfo();
		}

		/// <summary>
		/// set massage box info
		/// </summary>
		internal void SetMessageBoxInfo(DateTime eventTime, int level, string message)
		{
			eventInfo.SetMessageBoxInfo(eventTime, level, message);
		}

		/// <summary>
		/// remove massage box info
		/// </summary>
		internal void RemoveMessageBoxInfo()
		{
			eventInfo.RemoveMessageBoxInfo();
		}

		/// <summary>
		/// set balloon info
		/// </summary>
		internal void SetBalloonInfo(int level, string message)
		{
			eventInfo.SetBallonInfo(level, message);
		}

		/// <summary>
		/// remove balloon info
		/// </summary>
		internal void RemoveBalloonInfo()
		{
			eventInfo.RemoveBalloonInfo();
		}

		/// <summary>
		/// $B%O!<%I%(%i!<On@8;~$K%a!<%k$rAw?.$7$?$+$I$&$+$O;~9o=*N;(B
		/// <para> false:by-mail$BAw?.$?$?$7!"(Bby-UI$B$G?.:.Cf!"8e$K(B
		///  true:   by-mail$BAw?.CfH/@8!"<}Ez2s?t=*N;H/@8(B</para>
		/// </summary>
		/// <param name="scannerTypeName">$B%9%-%c%J<oJL(B</param>
		/// <param name="serialNo">$B%7%j%"%kHV9f(B</param>
		/// <returns>$BAw?.$7$?$+$I$&$+%U%i%0(B</returns>
		internal FMSendEventStatus GetEventStatus(string scannerTypeName, string serialNo)
		{
			// Linear search using string == (ordinal and case-sensitive); the first matching entry
			// wins.
			foreach (FMSendEventStatusInfo info in sendHardErrorOccuredList)
			{
				if (info.ScannerTypeName == scannerTypeName && info.SerialNo == serialNo)
				{
					return info.SendHardErrorOccured;
				}
			}
			// Returned when no entry matches, including when the list is empty.
			return FMSendEventStatus.Unknown;
		}

		/// <summary>
		/// $B%O!<%I%(%i!<On@8;~$K%a!<%k$rAw?.$7$?$+$I$&$+$r99?7$9$kJQ99$,$"$l$P!"99?7$9$k(B
		/// </summary>
		/// <param name="scannerTypeName">$B%9%-%c%J<oJL(B</param>
		/// <param name="serialNo">$B%7%j%"%kHV9f(B</param>
		/// <param name="status">$B%9%F!<%?%9(B</param>
		internal void SetEventStatus(string scannerTypeName, string serialNo, FMSendEventStatus status)
		{
			foreach (FMSendEventStatusInfo info in sendHardErrorOccuredList)
			{
				if (info.ScannerTypeName == scannerTypeName && info.SerialNo == serialNo)
				{
					// Updates the entry in place and returns, so a given type name and serial pair
					// never gets a second entry from this method.
					info.SendHardErrorOccured = status;
					return;
				}
			}
			// No entry yet: after SetEventStatus("A", "1", s), GetEventStatus("A", "1") returns s
			// instead of Unknown.
			FMSendEventStatusInfo statusInfo = new FMSendEventStatusInfo();
			statusInfo.ScannerTypeName = scannerTypeName;
			statusInfo.SerialNo = serialNo;
			statusInfo.SendHardErrorOccured = status;
			sendHardErrorOccuredList.Add(statusInfo);
		}
	}
}
