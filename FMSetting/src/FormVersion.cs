using System;
using System.Windows.Forms;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// バージョン情報画面のフォームクラスです。
	/// </summary>
	public partial class FormVersion : System.Windows.Forms.Form
	{
		/// <summary>
		/// ログのトレースクラス
		/// </summary>
		private AMTrace trace;

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="trace">ログのトレースクラス</param>
		public FormVersion(AMTrace trace)
		{
			//関数名定義
			const string FUNCTION_NAME = "FormVersion.FormVersion";

			this.trace = trace;
			this.trace.Info(FUNCTION_NAME, "Start.");

			InitializeComponent();

			// The version label's text in the form's resources holds {0} for the version number.
			labelVersion.Text = string.Format(labelVersion.Text, Application.ProductVersion);
			labelCopyright.Text = Properties.Resources.VersionInf_Copyright;

			this.trace.Info(FUNCTION_NAME, "End.");
		}
	}
}
