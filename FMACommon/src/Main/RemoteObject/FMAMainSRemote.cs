/*
 * Exposes the agent's main-screen operations as a remoting object: the main screen subscribes
 * handlers through the public events, and callers reach it by invoking the public Fma methods on
 * this object. Each method forwards to one private delegate field. Most pass their arguments
 * straight through, while some first build a payload (a task result or an update-event status
 * record) or fill in fixed values such as status type, function type or exit timeout. Handlers
 * must be subscribed before the first call, because every method invokes its field without
 * checking for null.
 */
using System;
using System.Net;
using System.Xml.Serialization;
using System.Runtime.Remoting;

using jp.co.teldanex.AriesManager.AriesUtil;


namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
	/// <summary>
	/// Each delegate type matches the signature one public method forwards, and each private field
	/// collects the handlers added through its event; all fields start null until something
	/// subscribes.
	/// </summary>
	public class FMAMainSRemote : MarshalByRefObject
	{
		// FMAUpdateStatusSetメソッドデリゲート宣言
		public delegate bool CallHandlerFmaUpdateStatusSet(
			FMAgentStatusType statusType, FMAgentStatusMode statusMode, bool waitStatusflag);
		// FMAInventoryStatusSetメソッドデリゲート宣言
		public delegate bool CallHandlerFmaInventoryStatusSet(
			FMAgentStatusType statusType, FMAgentStatusMode statusMode, bool waitStatusflag);
		// FMAGetFMAServerParameterメソッドデリゲート宣言
		public delegate FMAServerParameter CallHandlerGetFMAServerParameter();
		// FMAInformInventoryメソッドデリゲート宣言
		public delegate void CallHandlerInformInventory(WebServiceFunctionType functionType);
		// FMAGetAgentOSverメソッドデリゲート宣言
		public delegate string CallHandlerGetAgentOSver();
		// FMAGetAgentSoftverメソッドデリゲート宣言
		public delegate string CallHandlerGetAgentSoftver(FMAUpdateProductId target);
		// FMAGetAgentEnvVerメソッドデリゲート宣言
		public delegate string CallHandlerGetAgentEnvVer(FMAUpdateProductId target);
		// FMANotifyResultメソッドデリゲート宣言
		public delegate void CallHandlerNotifyResult(
			string uniqueID, string[] result, WebServiceFunctionType functionType);
		// FMANotifyScannerStatusメソッドデリゲート宣言
		public delegate void CallHandlerNotifyScannerStatus(
			string[] scannerStatusInfo, WebServiceFunctionType functionType);
		// FMAMainWndProcメソッドデリゲート宣言
		public delegate void CallHandlerFmaMainWndProc(
			int wmType, byte[] byData );
		// FMAInventoryConsumSwapメソッドデリゲート宣言
		public delegate void CallHandlerFmaInventoryConsumSwap(
			int kind, int count );
		// FMAInventoryReportConsumメソッドデリゲート宣言
		public delegate void CallHandlerFmaInventoryReportConsum(
			int Kind,int Level ) ;
		// FMAInventoryScannerSwapメソッドデリゲート宣言
		public delegate void CallHandlerFmaInventoryScannerSwap(
			string OldInfo, string NewInfo) ;
		// FMAMainMenuUpdateメソッドデリゲート宣言
		public delegate void CallHandlerFmaMainMenuUpdate( ) ;
		// FMAMainMenuSendRetryメソッドデリゲート宣言
		public delegate void CallHandlerFmaMainMenuSendRetry( ) ;
		// FMAMainExitメソッドデリゲート宣言 
		public delegate bool CallHandlerFmaMainExit(
			int WaitTime, WebServiceFunctionType functionType) ;
		// FMAMainGetStatメソッドデリゲート宣言
		public delegate WorkingStat CallHandlerFmaMainGetStat();
		// FMAMainSessionChangeメソッドデリゲート宣言
		public delegate void CallHandlerFmaMainSessionChange(
			FMASessionChgKind chgKind, int sessionId) ;
		// FMAMainReportToMainSメソッドデリゲート宣言
		public delegate void CallHandlerFmaMainReportToMainS(int Stat) ;

		// FMAUpdateStatusSetメソッドデリゲートの参照格納用変数
		private CallHandlerFmaUpdateStatusSet   CallFmaUpdateStatusSet = null ;
		// FMAInventoryStatusSetメソッドデリゲートの参照格納用変数
		private CallHandlerFmaInventoryStatusSet  CallFmaInventoryStatusSet = null ;
		// FMAGetFMAServerParameterメソッドデリゲートの参照格納用変数
		private CallHandlerGetFMAServerParameter  CallFmaGetFMAServerParameter = null ;
		// FMAInformInventoryメソッドデリゲートの参照格納用変数
		private CallHandlerInformInventory  CallFmaInformInventory = null ;
		// FMAGetAgentOSverメソッドデリゲートの参照格納用変数
		private CallHandlerGetAgentOSver  CallFmaGetAgentOSVer = null ;
		// FMAGetAgentSoftverメソッドデリゲートの参照格納用変数
		private CallHandlerGetAgentSoftver  CallFmaGetAgentSoftVer = null ;
		// FMAGetAgentEnvVerメソッドデリゲートの参照格納用変数
		private CallHandlerGetAgentEnvVer  CallFmaGetAgentEnvVer = null ;
		// FMANotifyResultメソッドデリゲートの参照格納用変数
		private CallHandlerNotifyResult  CallFmaNotifyResult = null ;
		// FMANotifyScannerStatusメソッドデリゲートの参照格納用変数
		private CallHandlerNotifyScannerStatus  CallFmaNotifyScannerStatus = null ;
		// FMAMainWndProcメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainWndProc  CallFmaMainWndProc = null ;
		// FMAInventoryConsumSwapメソッドデリゲートの参照格納用変数
		private CallHandlerFmaInventoryConsumSwap  CallFmaInventoryConsumSwap = null ;
		// FMAInventoryReportConsumメソッドデリゲートの参照格納用変数
		private CallHandlerFmaInventoryReportConsum  CallFmaInventoryReportConsum = null ;
		// FMAInventoryScannerSwapメソッドデリゲートの参照格納用変数
		private CallHandlerFmaInventoryScannerSwap  CallFmaInventoryScannerSwap = null ;
		// FMAMainMenuUpdateメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainMenuUpdate  CallFmaMainMenuUpdate = null ;
		// FMAMainMenuSendRetryメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainMenuSendRetry  CallFmaMainMenuSendRetry = null ;
		// FMAMainReportToMainSメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainReportToMainS  CallFmaMainReportToMainS = null ;
		// FMAMainSessionChg参照格納用変数
		private CallHandlerFmaMainSessionChange  CallFmaMainSessionChange = null ;
		// FMAMainExitメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainExit  CallFmaMainExit = null ;
		// FMAMainGetStatメソッドデリゲートの参照格納用変数
		private CallHandlerFmaMainGetStat  CallFmaMainGetStat = null ;

		/// <summary>
		/// FMAUpdateStatusSetメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaUpdateStatusSet EventCallSetUpdateStatus
		{
			// Uses delegate combination, so several handlers may subscribe; for delegate types
			// with a return value, invoking the field returns only the last-added handler's
			// result.
			add
			{
				CallFmaUpdateStatusSet += value ;
			}
			// Removes the last matching occurrence; removing the only handler sets the field back
			// to null, after which the forwarding method throws NullReferenceException.
			remove
			{
				CallFmaUpdateStatusSet -= value ;
			}
		}

		/// <summary>
		/// FMAInventoryStatusSetメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaInventoryStatusSet EventCallSetInventoryStatus
		{
			add
			{
				CallFmaInventoryStatusSet += value ;
			}
			remove
			{
				CallFmaInventoryStatusSet -= value ;
			}
		}
		/// <summary>
		/// FMAGetFMAServerParameterメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerGetFMAServerParameter EventCallGetFMAServerParameter
		{
			add
			{
				CallFmaGetFMAServerParameter += value ;
			}
			remove
			{
				CallFmaGetFMAServerParameter -= value ;
			}
		}
		/// <summary>
		/// FMAInformInventoryメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerInformInventory EventCallInformInventory
		{
			add
			{
				CallFmaInformInventory += value ;
			}
			remove
			{
				CallFmaInformInventory -= value ;
			}
		}
		/// <summary>
		/// FMAGetAgentOSverメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerGetAgentOSver EventCallGetAgentOSver
		{
			add
			{
				CallFmaGetAgentOSVer += value ;
			}
			remove
			{
				CallFmaGetAgentOSVer -= value ;
			}
		}
		/// <summary>
		/// FMAGetAgentSoftverメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerGetAgentSoftver EventCallGetAgentSoftver
		{
			add
			{
				CallFmaGetAgentSoftVer += value ;
			}
			remove
			{
				CallFmaGetAgentSoftVer -= value ;
			}
		}
		/// <summary>
		/// FMAGetAgentEnvVerメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerGetAgentEnvVer EventCallGetAgentEnvVer
		{
			add
			{
				CallFmaGetAgentEnvVer += value ;
			}
			remove
			{
				CallFmaGetAgentEnvVer -= value ;
			}
		}
		/// <summary>
		/// FMANotifyResultメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerNotifyResult EventCallNotifyResult
		{
			add
			{
				CallFmaNotifyResult += value ;
			}
			remove
			{
				CallFmaNotifyResult -= value ;
			}
		}
		/// <summary>
		/// FMANotifyScannerStatusメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerNotifyScannerStatus EventCallNotifyScannerStatus
		{
			add
			{
				CallFmaNotifyScannerStatus += value ;
			}
			remove
			{
				CallFmaNotifyScannerStatus -= value ;
			}
		}
		/// <summary>
		/// FMAMainWndProcメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainWndProc EventCallFmaMainWndProc
		{
			add
			{
				CallFmaMainWndProc += value ;
			}
			remove
			{
				CallFmaMainWndProc -= value ;
			}
		}

		/// <summary>
		/// FmaInventoryConsumSwapメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaInventoryConsumSwap EventCallFmaInventoryConsumSwap
		{
			add
			{
				CallFmaInventoryConsumSwap += value ;
			}
			remove
			{
				CallFmaInventoryConsumSwap -= value ;
			}
		}

		/// <summary>
		/// FmaInventoryReportConsumメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaInventoryReportConsum EventCallFmaInventoryReportConsum
		{
			add
			{
				CallFmaInventoryReportConsum += value ;
			}
			remove
			{
				CallFmaInventoryReportConsum -= value ;
			}
		}

		/// <summary>
		/// FmaInventoryScannerSwapメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaInventoryScannerSwap EventCallFmaInventoryScannerSwap
		{
			add
			{
				CallFmaInventoryScannerSwap += value ;
			}
			remove
			{
				CallFmaInventoryScannerSwap -= value ;
			}
		}
		/// <summary>
		/// FmaMainMenuUpdateメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainMenuUpdate EventCallFmaMainMenuUpdate
		{
			add
			{
				CallFmaMainMenuUpdate += value ;
			}
			remove
			{
				CallFmaMainMenuUpdate -= value ;
			}
		}
		/// <summary>
		/// FmaMainMenuSendRetryメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainMenuSendRetry EventCallFmaMainMenuSendRetry
		{
			add
			{
				CallFmaMainMenuSendRetry += value ;
			}
			remove
			{
				CallFmaMainMenuSendRetry -= value ;
			}
		}
		/// <summary>
		/// FmaMainReportToMainSメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainReportToMainS EventCallFmaMainReportToMainS
		{
			add
			{
				CallFmaMainReportToMainS += value ;
			}
			remove
			{
				CallFmaMainReportToMainS -= value ;
			}
		}
		/// <summary>
		/// FMAMainSessionChangeメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainSessionChange EventCallFmaMainSessionChange
		{
			add
			{
				CallFmaMainSessionChange += value ;
			}
			remove
			{
				CallFmaMainSessionChange -= value ;
			}
		}
		/// <summary>
		/// FmaMainExitメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainExit EventCallFmaMainExit
		{
			// FmaMainExit returns whatever the last subscribed exit handler returns, so with two
			// handlers the first one's bool is discarded.
			add
			{
				CallFmaMainExit += value ;
			}
			remove
			{
				CallFmaMainExit -= value ;
			}
		}
		/// <summary>
		/// FmaMainGetStatメソッド デリゲート登録用イベント
		/// </summary>
		public event CallHandlerFmaMainGetStat EventCallFmaMainGetStat
		{
			// As with exit, only the last subscribed handler's WorkingStat reaches the caller of
			// FmaMainGetStat.
			add
			{
				CallFmaMainGetStat += value ;
			}
			remove
			{
				CallFmaMainGetStat -= value ;
			}
		}
		// RemotingのLifetimeをINFINITEにするには、
		// InitializeLifeTimeServiceメソッドをオーバーライドし
		// nullをリターンするようにします。
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the remoting runtime from disconnecting this object after idle
			// time, so subscribed handlers stay reachable while the hosting process runs.
			return null;
		}

		/// <summary>
		/// 資産管理エージェントメイン処理用アップデートステータスを
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public bool FmaUpdateStatusSet( FMAgentStatusMode statusMode, bool waitStatusflag )
		{
			// The status type is fixed to Updating here, so update callers choose only mode and
			// wait flag; FmaInventoryStatusSet shares the same handler shape but lets the caller
			// pass the type.
			FMAgentStatusType statusType = FMAgentStatusType.Updating;
			// Throws NullReferenceException if nothing has subscribed to EventCallSetUpdateStatus.
			return CallFmaUpdateStatusSet( statusType, statusMode, waitStatusflag );
		}
		/// <summary>
		/// 資産管理エージェントイベント処理用インベントリステータスを
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public bool FmaInventoryStatusSet(FMAgentStatusType statusType,
			FMAgentStatusMode statusMode, bool waitStatusflag )
		{
			return CallFmaInventoryStatusSet( statusType, statusMode, waitStatusflag );
		}

		/// <summary>
		/// 資産管理エージェント設定ファイルの取得を、
		/// 資産管理エージェントメイン画面に要求
		/// </summary>
		public FMAServerParameter FmaGetFMAServerParameter()
		{
			// Returns whatever the subscribed handler produces, including null if the handler
			// returns null.
			return CallFmaGetFMAServerParameter();
		}

		/// <summary>
		/// 資産管理エージェント資産情報送信処理呼び出しを
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaInformInventory(
			WebServiceFunctionType functionType)
		{
			CallFmaInformInventory( functionType );
		}

		/// <summary>
		/// OSのバージョンを管理サーバへ通知する
		/// </summary>
		public string FmaGetAgentOSVer()
		{
			return CallFmaGetAgentOSVer();
		}

		/// <summary>
		/// エージェントソフトウェアのバージョンを管理サーバへ通知する
		/// </summary>
		public string FmaGetAgentSoftVer(FMAUpdateProductId TargetName)
		{
			return CallFmaGetAgentSoftVer(TargetName);
		}

		/// <summary>
		/// 実行環境モジュールののバージョンを管理サーバへ通知する
		/// </summary>
		public string FmaGetAgentEnvVer(FMAUpdateProductId TargetName)
		{
			return CallFmaGetAgentEnvVer(TargetName);
		}

		/// <summary>
		/// 資産管理エージェントメイン処理結果通知処理呼び出しを
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaNotifyResult(
			int releaseId, int releaseType,
			bool success, long eventId, string msg,
			WebServiceFunctionType functionType)
		{
			// Builds the task result from the caller's release and outcome values plus the
			// computer's name and address read from the stored previous inventory.
			AMTaskResult taskResult = new AMTaskResult();
			FMAPrevInventoryXml prevInventory = new FMAPrevInventoryXml();
			FMAgentSettingXml agentSetting = new FMAgentSettingXml();

			taskResult.ReleaseID = releaseId;
			taskResult.ReleaseType = releaseType;
			// IPAddress.Parse throws FormatException for a malformed stored address, or
			// ArgumentNullException when it is null, before any handler is invoked.
			taskResult.IPAddress =	IPAddress.Parse( prevInventory.IPAddress );
			taskResult.Name = prevInventory.ComputerName;
			taskResult.Success = success;
			taskResult.EventID = eventId;
			taskResult.Message = msg;

			// Export turns the result into a string array; a new ID is requested from FMACommonLib
			// on every call and sent alongside it.
			CallFmaNotifyResult( FMACommonLib.GetUniqueID(), taskResult.Export(), functionType );
		}

		/// <summary>
		/// 資産管理エージェントアップデート処理結果通知処理を
		/// 資産管理エージェントメイン画通面に通知要求
		/// </summary>
		public void FmaNotifyUpdateProcEvent(
			FMAUpdProcEventLevel fmaUpdProcEventLevel, FMAUpdProcEventKind fmaUpdProcEventKind,
			FMAUpdateProductId? fmaUpdateProductId, string fmaOptStr,
			WebServiceFunctionType functionType)
		{
			FMAgentSettingXml agentSetting = new FMAgentSettingXml();
			FMAPrevInventoryXml prevInventory = new FMAPrevInventoryXml();

			// These fields are set the same way for every event, including Info-level ones; only
			// LogType, DetailCode and LogMessage depend on the inputs.
			AMScannerStatusInfo amScannerStatusInfo = new AMScannerStatusInfo();
			amScannerStatusInfo.UniqueID = FMACommonLib.GetUniqueID();
			amScannerStatusInfo.MacAddress = prevInventory.MacAddress;
			amScannerStatusInfo.ScannerAction = AMScannerAction.Unknown;
			amScannerStatusInfo.ErrStatus = AMErrorStatus.ErrorOccurred;
			amScannerStatusInfo.LogFile = AMLogFileNames.SystemLog;
			amScannerStatusInfo.LogDateTime = DateTime.Now;
			amScannerStatusInfo.ScannerType = AMScannerType.Image;

			// Scanner name and serial number are copied from the stored previous inventory, not
			// taken from the caller.
			amScannerStatusInfo.ScannerTypeName =  prevInventory.eml_org_name;
			amScannerStatusInfo.SerialNo = prevInventory.n_serial;

			// A level outside the three cases leaves LogType and DetailCode as the
			// AMScannerStatusInfo constructor set them.
			switch (fmaUpdProcEventLevel)
			{
				case FMAUpdProcEventLevel.Error:
					amScannerStatusInfo.LogType = "Error";
					amScannerStatusInfo.DetailCode = 528482305L;
					break;
				case FMAUpdProcEventLevel.Warning:
					amScannerStatusInfo.LogType = "Warning";
					// Only Warning consults the event kind; Error and Info each get a single code
					// whatever the kind.
					switch(fmaUpdProcEventKind)
					{
						case FMAUpdProcEventKind.InvalidUpdater:
						case FMAUpdProcEventKind.UninstallCmdFailed:
						case FMAUpdProcEventKind.SetupCmdFailed:
							// With a null product ID the lifted == comparison is false, so the
							// else branch runs; for example SetupCmdFailed with FIRMWARE takes the
							// first code, while any other product or null takes the second.
							if(FMAUpdateProductId.FIRMWARE == fmaUpdateProductId && true == fmaUpdateProductId.HasValue)
							{
								amScannerStatusInfo.DetailCode = 1870659588L;
							}
							else
							{
								amScannerStatusInfo.DetailCode = 1870659585L;
							}
							break;
						// These kinds share the non-firmware code of the case above, regardless of
						// product ID.
						case FMAUpdProcEventKind.CannotExecSCSI:
						case FMAUpdProcEventKind.NoSpaceInDrive:
							amScannerStatusInfo.DetailCode = 1870659585L;
							break;
						case FMAUpdProcEventKind.UnmatchMD5:
						case FMAUpdProcEventKind.ExpandFailed:
						case FMAUpdProcEventKind.StopForScanning:
						case FMAUpdProcEventKind.CannotExecUpdater:
						case FMAUpdProcEventKind.SkipLogoff:
						case FMAUpdProcEventKind.DownloadFailed:
							amScannerStatusInfo.DetailCode = 1870659586L;
							break;
						// Any warning kind not listed above gets -1.
						default:
							amScannerStatusInfo.DetailCode = -1;
							break;
					}
					break;
				case FMAUpdProcEventLevel.Info:
					amScannerStatusInfo.LogType = "Information";
					amScannerStatusInfo.DetailCode = 260046849L;
					break;
			}
			// The message text comes from all four inputs independently of the DetailCode chosen
			// above, so product and option string still affect Error and Info messages.
			amScannerStatusInfo.LogMessage = FMACommonLib.GetUpdateEventMessage(
				fmaUpdProcEventLevel, fmaUpdProcEventKind,
				fmaUpdateProductId, fmaOptStr);

			// Update events travel through the scanner-status handler, not the result handler used
			// by FmaNotifyResult.
			CallFmaNotifyScannerStatus(amScannerStatusInfo.Export(), functionType);
		}

		/// <summary>
		/// 資産管理エージェントメイン画面WndProcイベント処理を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainWndProc( int wmType, byte[] byData )
		{
			CallFmaMainWndProc( wmType,	byData );
		}

		/// <summary>
		/// 資産管理エージェントメイン画面WndProcイベント処理を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainWndProc( int wmType)
		{
			// Passes a zero-filled four-byte buffer so the handler always receives a non-null
			// array.
			byte[] dummy	= new byte[4] ;
			CallFmaMainWndProc( wmType, dummy );
		}

		/// <summary>
		/// 資産管理エージェントモジュール消耗品交換回数更新処理を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaInventoryConsumSwap(
			int kind, int count )
		{
			// Plain pass-through; kind and count reach the handler unchanged.
			CallFmaInventoryConsumSwap( kind, count );
		}

		/// <summary>
		/// 資産管理エージェントモジュール消耗品交換回数通知を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaInventoryReportConsum(int Kind, int Level)
		{
			CallFmaInventoryReportConsum( Kind, Level ) ;
		}
		
		/// <summary>
		/// 資産管理エージェントモジュールスキャナー交換通知を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaInventoryScannerSwap(
			string OldInfo, string NewInfo )
		{
			CallFmaInventoryScannerSwap( OldInfo, NewInfo ) ;
		}
		
		/// <summary>
		/// 資産管理エージェントモジュールセット更新通知を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainMenuUpdate()
		{
			CallFmaMainMenuUpdate() ;
		}

		/// <summary>
		/// 資産管理エージェントリトライ情報送信通知を
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainMenuSendRetry()
		{
			CallFmaMainMenuSendRetry() ;
		}
		
		/// <summary>
		/// 資産管理エージェントメアプリからの終了通知
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public bool FmaMainExit( int WaitTime )
		{
			// Caller-supplied wait time, tagged with the Display function type to set it apart
			// from the service-stop path below.
			return CallFmaMainExit( WaitTime, WebServiceFunctionType.Display) ;
		}

		/// <summary>
		/// 資産管理エージェントメアプリ終了通知
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public bool FmaMainExit()
		{
			// Reads settings on each call and uses the configured exit timeout with the
			// ServiceStop function type.
			FMAgentSettingXml settings = new FMAgentSettingXml();
			return CallFmaMainExit(
				settings.FMAMainSCtrl_ProgramExitTimeout,
				WebServiceFunctionType.ServiceStop);
		}

		/// <summary>
		/// 資産管理エージェントメインアプリ 
		/// 動作中かどうかの状態取得通知
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		// WorkingStat列挙型
		public enum WorkingStat
		{
			/// <summary>
			/// Idle is 0, so default(WorkingStat) reads as Idle.
			/// </summary>
			Idle       = 0x00, // Idle
			Busy       = 0x01  // Busy
		} ;
		public WorkingStat FmaMainGetStat()
		{
			// Forwards to the subscribed status handler; the summary above the enum belongs to
			// this method.
			return CallFmaMainGetStat() ;
		}

		/// <summary>
		/// メインサーバから企業データの受信状態受信の通知要求
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainSessionChange(
			FMASessionChgKind chgKind, int sessionId )
		{
			// Passes the change kind and session ID through without checking them.
			CallFmaMainSessionChange ( chgKind, sessionId) ;
		}
		
		/// <summary>
		/// 資産管理エージェントメインアプリからメインサーバへ
		/// 送受信中フラグの変更依頼
		/// 資産管理エージェントメイン画面に通知要求
		/// </summary>
		public void FmaMainReportToMainS( int Stat )
		{
			// Stat is passed through as a raw int; this class gives it no meaning.
			CallFmaMainReportToMainS( Stat ) ;
		}
	}
}
