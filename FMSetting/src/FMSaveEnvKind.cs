using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Win32;
using System.ServiceProcess;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// 設定ファイルの変更結果を返却する画面識別値
	/// </summary>
	public enum FMSaveEnvKind
	{
		/// <summary>
		/// SOP
		/// </summary>
		SOP = 0,
		/// <summary>
		/// PaperStreamIPドライバ(TWAIN)
		/// </summary>
		PaperStreamIP_TWAIN = 1,
		/// <summary>
		/// PaperStreamIPドライバ(ISIS)
		/// </summary>
		PaperStreamIP_ISIS = 2,
		/// <summary>
		/// PaperStreamCapture
		/// </summary>
		PaperStreamCapture = 3,
		/// <summary>
		/// ScandAL PRO
		/// </summary>
		ScandAllPRO = 4,
		/// <summary>
		/// agent機能自体のリセット
		/// </summary>
		AGENT = 5,
	};
}
