/*
 * Holds the data for one trap send: the hard-error status plus the scanner type name and serial
 * number, with both strings starting empty instead of null.
 */
using System.ServiceProcess;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	#region 構造体

	/// <summary>
	/// トラップ送信構造体。
	/// </summary>
	internal class FMSendEventStatusInfo
	{
		/* メンバ変数 */
		internal FMSendEventStatus SendHardErrorOccured; //ハードエラー発生時
		internal string ScannerTypeName = string.Empty;
		internal string SerialNo = string.Empty;
		
	}
	#endregion
}
