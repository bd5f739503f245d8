/*
 * Dialog that edits one recipient's scanner-information notification mail. The constructor checks
 * the SMTP settings once, then GetSettings copies the given SendScannerInfoMailSettings (or
 * defaults) into the controls, and ChangeMaskAll enables or disables the panels to match. On OK,
 * SetSettings runs CheckSettings and builds a new toMailSettingsEdit from the controls; the result
 * is compared with the loaded toMailSettingsBase to decide IsSet, and the caller reads
 * ToMailSettings. Under Hijra or Buddhist calendars the start date is typed into a text box rather
 * than picked, and every date that is stored is written with DATETIME_FORMAT. The test button runs
 * the same checks and sends one mail through FMAEmail.
 */
using System;
using System.Windows.Forms;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Globalization;
using System.Threading;
using jp.co.teldanex.fiscannerManager.Agent.Properties;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 通知メール先設定ウィンドウ
    /// </summary>
    public partial class FormSetToMailAddress : Form
    {
        /// <summary>
        /// Topic path inside the compiled help file opened by buttonHelp_Click, reached by the
        /// button or by F1.
        /// </summary>
        private const string helpTopic = @"CentralAdminAgent\screen\MailAddressSettings.htm";

		/// <summary>
		/// メール送信日時 : 日時フォーマット
		/// </summary>
		private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";

		/// <summary>
		/// トレース
		/// </summary>
		private AMTrace trace;

		/// <summary>
		/// 初期 To メールアドレス
		/// </summary>
		private string initialMailAddress;

		/// <summary>
		/// 登録済みのメールアドレスリスト
		/// </summary>
		private string[] registMailAddressList;

		/// <summary>
		/// スキャナ情報通知待機時間
		/// </summary>
		private enum ScanIntervalList : int
		{
			/// <summary>
			/// 1000枚
			/// </summary>
			Interval_1000 = 1000,

			/// <summary>
			/// 5000枚
			/// </summary>
			Interval_5000 = 5000,

			/// <summary>
			/// 10000枚
			/// </summary>
			Interval_10000 = 10000,

			/// <summary>
			/// 100000枚
			/// </summary>
			Interval_100000 = 100000,
		}

		/// <summary>
		/// スキャナ情報通知項目
		/// </summary>
		private enum SendScannerInfoList : int
		{
			/// <summary>
			/// スキャナ名
			/// </summary>
			Name = 0,

			/// <summary>
			/// IP アドレス
			/// </summary>
			IPAddress,

			/// <summary>
			/// 機種名
			/// </summary>
			Model,

			/// <summary>
			/// シリアル番号
			/// </summary>
			SerialNo,

			/// <summary>
			/// OS 名
			/// </summary>
			OSName,

			/// <summary>
			/// MAC アドレス
			/// </summary>
			MACAddress,

			/// <summary>
			/// 情報取得日時
			/// </summary>
			CollectedDate,

			/// <summary>
			/// 初回使用日
			/// </summary>
			InitialUse,

			/// <summary>
			/// 接続インタフェース
			/// </summary>
			ConnectInterface,

			/// <summary>
			/// 総処理枚数
			/// </summary>
			TotalThroughput,

			/// <summary>
			/// 消耗品情報
			/// </summary>
			ConsumableInfo,

			/// <summary>
			/// スキャナ動作情報
			/// </summary>
			OperatingStatus,

			/// <summary>
			/// エラー情報
			/// </summary>
			ErrorStatus,

            /// <summary>
            /// ソフトウェア情報
            /// </summary>
            SoftwareVersion,
		}

		/// <summary>
		/// スキャナ情報通知メール設定
		/// </summary>
		private readonly SendScannerInfoMailSettings toMailSettingsBase = null;

		/// <summary>
		/// スキャナ情報通知メール設定（設定中）
		/// </summary>
		private SendScannerInfoMailSettings toMailSettingsEdit = null;

		/// <summary>
		/// 設定済みかどうか
		/// </summary>
		/// <returns>true : 設定済み / false : 未設定</returns>
		private bool isSet = false;
		
		/// <summary>
		/// SMTP settings.
		/// </summary>
		private FormSetMail.SMTPMailSettings smtpSettings;

		/// <summary>
		/// 通知日返還用日付形式
		/// </summary>
		private string dateViewFormat = string.Format("d", Thread.CurrentThread.CurrentCulture);

		#region プロパティ

		/// <summary>
		/// メール設定の取得
		/// </summary>
		internal SendScannerInfoMailSettings ToMailSettings
		{
			// Null until SetSettings has completed without throwing, on OK or on a test send; each
			// successful run replaces it with a new object.
			get { return toMailSettingsEdit; }
		}

		/// <summary>
		/// 設定済みか取得する
		/// </summary>
		internal bool IsSet
		{
			// Becomes true only in buttonOK_Click, when there were no loaded settings or the user
			// confirmed a change; otherwise it keeps its initial false.
			get { return isSet; }
		}

		#endregion

		#region コンストラクタ

        /// <summary>
        /// メール設定画面 コンストラクタ
        /// </summary>
        /// <param name="mailSettings">スキャナ情報通知メール設定</param>
        /// <param name="mailAddressList">登録済みのメールアドレスリスト</param>
        /// <param name="trace">トレース</param>
		public FormSetToMailAddress(FormSetMail.SMTPMailSettings smtp,
			SendScannerInfoMailSettings mailSettings,string[] mailAddressList, AMTrace trace)
        {
            string fn = "FormSetToMailAddress.FormSetToMailAddress";
            this.trace = trace;
			trace.Info(fn, "Start.");

            InitializeComponent();

			// The SMTP check runs once, here, and its result is cached in IsError; ExecSendMail
			// reads only that flag, so a test send does not check the SMTP values again.
			smtpSettings = smtp;
			// Check the SMTP settings.
			smtpSettings.IsError = CheckSMTPSettings();

            // Kept as given, possibly null; null marks a new recipient in buttonOK_Click,
            // CheckSettings and upDownDateInterval_ValueChanged.
            this.toMailSettingsBase = mailSettings;

            this.registMailAddressList = mailAddressList;

            // InitializeComponent must have run first, because GetSettings fills controls that it
            // creates. If GetSettings throws, the message is shown and the dialog still opens with
            // whatever was filled in before the failure.
            try
            {
                // 各コントロールに設定ファイルからデータを設定
                GetSettings(mailSettings);
            }
            catch (FMAException ex)
            {
                // 設定取得エラー
                this.trace.Error(fn, "Error. Get settings");
                this.trace.Exception(fn, ex);

                // エラーメッセージ表示
                string message = ex.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // コントロールのマスク状態を変更
            ChangeMaskAll();

            // ChangeMaskAll is needed even after GetSettings, because the CheckedChanged handlers
            // fire only when a value actually changes; a check box that stays unchecked would
            // otherwise leave its panel in the designer's enabled state.
            this.trace.Info(fn, "End.");
        }

		#endregion

		/// <summary>
		/// F1キー押下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormSetToMailAddress_KeyDown(object sender, KeyEventArgs e)
		{
			string fn = "FormSetToMailAddress.FormSetToMailAddress_KeyDown";
			trace.Info(fn, "Start.");

			// KeyPreview is set on the form, so F1 arrives here even while a child control has
			// focus.
			if (e.KeyCode == Keys.F1)
			{
				this.buttonHelp_Click(sender, e);
            }

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// 「ヘルプ」ボタンクリックイベント処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.buttonHelp_Click";
			trace.Info(fn, "Start.");

			// A new Control serves as the parent of the help window.
			Help.ShowHelp(new Control(),
				"ScannerCentralAdminAgent.chm", HelpNavigator.Topic, helpTopic);

			trace.Info(fn, "End.");
		}

        /// <summary>
        /// 「OK」ボタンクリックイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
			string fn = "FormSetToMailAddress.buttonOK_Click";
			trace.Info(fn, "Start.");

            // CheckSettings and SetSettings set this out parameter before they throw, and that
            // assignment is visible here, so the catch block can focus the offending control.
            Control errControl = null;

            try
            {
                // 設定のセーブ
                SetSettings(out errControl);
            }
            catch (FMAException ex)
            {
                trace.Error(fn, "Exception.");
                trace.Exception(fn, ex);

                // エラーメッセージ表示
                string message = ex.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(message, Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                // フォーカスを合わせる
                if (errControl != null)
                {
                    errControl.Focus();
                }

                return;
            }

            // When there were no loaded settings, any valid input counts as set. When there were,
            // an unchanged result leaves isSet false and closes the dialog anyway; a changed one
            // asks for confirmation, and Cancel keeps the dialog open.
            if (toMailSettingsBase == null )
            {
                isSet = true;
            }
            // 変更があった場合はダイアログを表示
            else if (!this.toMailSettingsEdit.Equals(toMailSettingsBase))
            {
                trace.Info(fn, "Settings are changed.");

                DialogResult result = AMUtil.ShowLocalizedMessageBox(
                    Resources.AskUpdateMailSettings,
                    Application.ProductName,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                isSet = true;
            }

			trace.Info(fn, "End.");

            this.Close();
        }

        /// <summary>
        /// 設定値を取得する
        /// </summary>
		private void GetSettings(SendScannerInfoMailSettings mailSettings)
		{
			// Builds the check list in enum order, so each item's index equals its
			// SendScannerInfoList value, which is the index SetSettings reads back. Control values
			// set here fire their change handlers, which refresh the masks and the next-schedule
			// label.
			string fn = "FormSetToMailAddress.GetSettings";
			trace.Info(fn, "Start.");

            // ユーザ設定ファイル取得クラスのインスタンスを作成
            FMAUserSettingXml fmaUserSettingXml = new FMAUserSettingXml(this.trace);

            // 日付の取得
            textBoxStartDateHijra.Text = DateTime.Today.Date.ToString(dateViewFormat);

            // A null argument loads the defaults of a new settings object; toMailSettingsBase
            // still stays null.
            if (mailSettings == null)
            {
                mailSettings = new SendScannerInfoMailSettings();
            }
            
			// 送信先メールアドレス
			this.textBoxToMailAddress.Text = mailSettings.mailAddress;
			// Remembered so that CheckSettings does not report the recipient's own unchanged
			// address as a duplicate.
			this.initialMailAddress = mailSettings.mailAddress;

			// スキャナ情報送信
			if (mailSettings.sendScannerInfo)
			{
				this.checkBoxSendScannerInfo.Checked = true;
			}
			else
			{
				this.checkBoxSendScannerInfo.Checked = false;
			}

			// スキャナ情報送信項目
			foreach (SendScannerInfoList scanInfo in Enum.GetValues(
				typeof(SendScannerInfoList)))
			{
				// Items.Add with a bool adds the item already checked or unchecked. The label text
				// comes from localized resources, while the check state comes from the matching
				// settings field.
				switch (scanInfo)
				{
					case SendScannerInfoList.Name:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_Name", Thread.CurrentThread.CurrentCulture),
							mailSettings.name);
						break;
					
					case SendScannerInfoList.IPAddress:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_IPAddress", Thread.CurrentThread.CurrentCulture),
							mailSettings.ipAddress);
						break;
					
					case SendScannerInfoList.Model:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_Model", Thread.CurrentThread.CurrentCulture),
							mailSettings.model);
						break;
					
					case SendScannerInfoList.SerialNo:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_SerialNo", Thread.CurrentThread.CurrentCulture),
							mailSettings.serialNo);
						break;
					
					case SendScannerInfoList.OSName:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_OSName", Thread.CurrentThread.CurrentCulture),
							mailSettings.osName);
						break;
					
					case SendScannerInfoList.MACAddress:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_MacAddress", Thread.CurrentThread.CurrentCulture),
							mailSettings.macAddress);
						break;
					
					case SendScannerInfoList.CollectedDate:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_CollectedDatetime", Thread.CurrentThread.CurrentCulture),
							mailSettings.collectedDatetime);
						break;
					
					case SendScannerInfoList.InitialUse:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_InitialUse", Thread.CurrentThread.CurrentCulture),
						    mailSettings.initialUse);
						break;
					
					case SendScannerInfoList.ConnectInterface:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_ConnectionInterface", Thread.CurrentThread.CurrentCulture),
						    mailSettings.connectInterface);
						break;
					
					case SendScannerInfoList.TotalThroughput:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_TotalThroughput", Thread.CurrentThread.CurrentCulture),
						    mailSettings.totalThroughput);
						break;
					
					case SendScannerInfoList.ConsumableInfo:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_ConsumableInfo", Thread.CurrentThread.CurrentCulture),
						    mailSettings.consumableInfo);
						break;
					
					case SendScannerInfoList.OperatingStatus:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_OperatingStatus", Thread.CurrentThread.CurrentCulture),
						    mailSettings.operatingStatus);
						break;
					
					case SendScannerInfoList.ErrorStatus:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_ErrorStatus", Thread.CurrentThread.CurrentCulture),
						    mailSettings.errorStatus);
						break;
					
					case SendScannerInfoList.SoftwareVersion:
						this.checkedListBoxScannerInfo.Items.Add(
							FMACommonLib.GetResource("MailBody_SoftwareVersion", Thread.CurrentThread.CurrentCulture),
						    mailSettings.softwareVersion);
						break;
				}
			}

			// 通知トリガー
			if (mailSettings.triggerType ==
				FMSendMailTriggerType.DateTrigger)
			{
				// Any trigger type other than DateTrigger selects the scan trigger.
				this.radioButtonSendDateTrigger.Checked = true;
			}
			else
			{
				this.radioButtonSendScanTrigger.Checked = true;
			}
			
			this.upDownDateInterval.Text = mailSettings.dateInterval.ToString();

			// Alternative calendars use the free-text box, and the picker is hidden. The stored
			// start date is parsed with the invariant culture and shown in the current culture's
			// short-date form.
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				this.textBoxStartDateHijra.Visible = true;
				this.dateTimeStartDate.Visible = false;

				if (String.IsNullOrEmpty(mailSettings.notifyStartDate))
				{
					textBoxStartDateHijra.Text = DateTime.Now.Date.ToString(dateViewFormat);
				}
				else
				{
					textBoxStartDateHijra.Text = DateTime.Parse(mailSettings.notifyStartDate, CultureInfo.InvariantCulture).Date.ToString(dateViewFormat);
				}
			}
			else
			{
				this.textBoxStartDateHijra.Visible = false;
				this.dateTimeStartDate.Visible = true;

				if (String.IsNullOrEmpty(mailSettings.notifyStartDate))
				{
					// With no stored start date the picker shows the current time. The
					// non-alternative-calendar path parses the stored value with the current
					// culture.
					this.dateTimeStartDate.Value = DateTime.Now;
				}
				else
				{
					this.dateTimeStartDate.Value = DateTime.Parse(mailSettings.notifyStartDate);
				}
			}

			// The label shows the stored next-notification date when one exists; otherwise it
			// shows the start date that was just loaded.
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				this.labelNextScheduleView.Text =
					(!String.IsNullOrEmpty(mailSettings.nextNotifyDatetime)) ?
					DateTime.Parse(mailSettings.nextNotifyDatetime).Date.ToString(dateViewFormat) :
					DateTime.Parse(textBoxStartDateHijra.Text).ToString(dateViewFormat);
			}
			else
			{
				this.labelNextScheduleView.Text =
					(!String.IsNullOrEmpty(mailSettings.nextNotifyDatetime)) ?
					DateTime.Parse(mailSettings.nextNotifyDatetime).Date.ToString(dateViewFormat) :
					dateTimeStartDate.Value.ToString(dateViewFormat);
			}

			// スキャナ情報通知待機時間
			foreach (ScanIntervalList interval in Enum.GetValues(
				typeof(ScanIntervalList)))
			{
				// Items are boxed ints in ascending order (1000, 5000, 10000, 100000). A stored
				// value that matches none of them leaves nothing selected, and SetSettings then
				// falls back.
				this.comboBoxScanInterval.Items.Add((int)interval);
				if (mailSettings.scanInterval == (int)interval)
				{
					this.comboBoxScanInterval.SelectedItem = (int)interval;
				}
			}

			// 総処理枚数
            // FMClientInfo クラスのインスタンスを作成
            FMClientInfo fmClientInfo = new FMClientInfo(this.trace);

            // 台帳の取得
            AMInventory inventory = fmClientInfo.GetInventory(false);

            // スキャン台数の取得
            int totalNumberOfScans = fmClientInfo.GetTotalNumberOfScans(inventory);

            // -1 from GetTotalNumberOfScans is shown as "-".
            if (totalNumberOfScans != -1)
            {
                this.labelNumberOfSheetsView.Text = totalNumberOfScans.ToString();
            }
            else
            {
                this.labelNumberOfSheetsView.Text = "-";
            }

			// メッセージを添付する

			if (mailSettings.attachMessage)
			{
				this.checkBoxAddMsg.Checked = true;
			}
			else
			{
				this.checkBoxAddMsg.Checked = false;
			}

			// 追加メッセージ
			this.textBoxAddMsg.Text = mailSettings.message;
			
			trace.Info(fn, "End.");
		}

		/// <summary>
		/// 設定値をセットする
		/// </summary>
		private void SetSettings(out Control errControl)
		{
			// Validation runs first, so a failing check throws before toMailSettingsEdit is
			// replaced and the previous result is kept.
			string fn = "FormSetToMailAddress.SetSettings";
			trace.Info(fn, "Start.");

			errControl = null;

			// 必要項目のチェック
			CheckSettings(out errControl);

			// 送信先メールアドレス
			this.toMailSettingsEdit = new SendScannerInfoMailSettings();
			// The address is trimmed, matching the value that CheckSettings validated.
			this.toMailSettingsEdit.mailAddress = this.textBoxToMailAddress.Text.Trim();

			// スキャナ情報送信
			this.toMailSettingsEdit.sendScannerInfo = this.checkBoxSendScannerInfo.Checked;

			// スキャナ情報送信項目
			this.toMailSettingsEdit.name =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.Name);
			this.toMailSettingsEdit.ipAddress =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.IPAddress);
			this.toMailSettingsEdit.model =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.Model);
			this.toMailSettingsEdit.serialNo =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.SerialNo);
			this.toMailSettingsEdit.osName =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.OSName);
			this.toMailSettingsEdit.macAddress =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.MACAddress);
			this.toMailSettingsEdit.collectedDatetime =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.CollectedDate);
			this.toMailSettingsEdit.initialUse =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.InitialUse);
			this.toMailSettingsEdit.connectInterface =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.ConnectInterface);
			this.toMailSettingsEdit.totalThroughput =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.TotalThroughput);
			this.toMailSettingsEdit.consumableInfo =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.ConsumableInfo);
			this.toMailSettingsEdit.operatingStatus =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.OperatingStatus);
			this.toMailSettingsEdit.errorStatus =
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.ErrorStatus);
			this.toMailSettingsEdit.softwareVersion = 
				this.checkedListBoxScannerInfo.GetItemChecked((int)
				SendScannerInfoList.SoftwareVersion);

			// 通知トリガー
			if (this.radioButtonSendDateTrigger.Checked)
			{
				this.toMailSettingsEdit.triggerType =
					FMSendMailTriggerType.DateTrigger;
			}
			else
			{
				this.toMailSettingsEdit.triggerType =
					FMSendMailTriggerType.ScanTrigger;
			}

			// The up-down value is a whole decimal between 1 and 366, so its string always parses
			// as an int.
			this.toMailSettingsEdit.dateInterval = Int32.Parse(this.upDownDateInterval.Value.ToString());
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				// Under alternative calendars the typed date is read as local midnight and stored
				// as UTC text in the invariant culture. CheckSettings rebuilds the same string to
				// tell an unchanged past start date from an edited one.
				this.toMailSettingsEdit.notifyStartDate = DateTime.Parse(this.textBoxStartDateHijra.Text).ToUniversalTime()
					.ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture);
			}
			else
			{
				// The picker value is written in local time, with the current culture as the
				// formatter.
				this.toMailSettingsEdit.notifyStartDate = this.dateTimeStartDate.Value.ToString(DATETIME_FORMAT);
			}

			// スキャナ情報通知待機時間
			// With nothing selected, the loaded value is kept.
			this.toMailSettingsEdit.scanInterval = (this.comboBoxScanInterval.SelectedItem != null) ?
				(int)this.comboBoxScanInterval.SelectedItem :
				((this.toMailSettingsBase != null) ? this.toMailSettingsBase.scanInterval :
				new SendScannerInfoMailSettings().scanInterval);

			// メッセージを添付する
			this.toMailSettingsEdit.attachMessage = this.checkBoxAddMsg.Checked;

			// 追加メッセージ
			this.toMailSettingsEdit.message = this.textBoxAddMsg.Text;

			// The next-notification date comes from the label's text, which updateNextNotify or
			// upDownDateInterval_ValueChanged last wrote in short-date form.
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				this.toMailSettingsEdit.nextNotifyDatetime = DateTime.Parse(this.labelNextScheduleView.Text).ToUniversalTime()
					.ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture);
			}
			else
			{
				this.toMailSettingsEdit.nextNotifyDatetime = DateTime.Parse(this.labelNextScheduleView.Text).Date
					.ToString(String.Format(DATETIME_FORMAT));
			}

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// Check the SMTP settings.
		/// </summary>
		/// <returns>Return error.</returns>
		private bool CheckSMTPSettings()
		{
			// SMTPアドレスの書式チェック
			try
			{
				// Each failed step returns true: the return value means "has an error", not "is
				// valid".
				FMSettingUtil.CheckHostName(smtpSettings.SmtpAddress, trace);
			}
			catch
			{
				return true;
			}

			// SMTPポート番号の書式チェック
			try
			{
				FMSettingUtil.CheckPortNumber(smtpSettings.SmtpPortNumber.ToString(),
					25, trace);
			}
			catch
			{
				return true;
			}

			// サーバ認証を行うかを確認する
			if (smtpSettings.NeedSrvAuthority)
			{
				// 認証ユーザID未入力チェック
				if (string.IsNullOrEmpty(smtpSettings.AuthorityUserID))
				{
					return true;
				}

				// 認証パスワード未入力チェック
				if (string.IsNullOrEmpty(smtpSettings.AuthorityPassword))
				{
					return true;
				}
			}

			// 送信元メールアドレス未入力チェック
			if (string.IsNullOrEmpty(smtpSettings.FromMailAddress))
			{
				return true;
			}

			// 送信元メールアドレス書式チェック
			try
			{
				AMUtil.CheckMailAddressFormat(smtpSettings.FromMailAddress);
			}
			catch
			{
				return true;
			}

			return false;
		}

		#region 必要項目のチェック

		/// <summary>
		/// 必要項目のチェック
		/// </summary>
		private void CheckSettings(out Control errControl)
		{
			string fn = "FormSetToMailAddress.CheckSettings";
			trace.Info(fn, "Start.");

			errControl = null;

			// Checks run in a fixed order and stop at the first failure: empty address, address
			// format, duplicate address, scanner items, message text, then start date.
			string toMail = this.textBoxToMailAddress.Text.Trim();
			// 送信先メールアドレス未入力チェック
			if (string.IsNullOrEmpty(toMail))
			{
				errControl = this.textBoxToMailAddress;
				throw new FMAException(FMAExceptionType.Error,
					FMAExceptionCause.UI_NoRequirePara);
			}

			// 送信先メールアドレス書式チェック
			try
			{
				AMUtil.CheckMailAddressFormat(toMail);
			}
			catch (AMException ex)
			{
				// メールアドレス書式エラー
				this.trace.Error(fn, "AMException : Check Mail Address(To)");
				this.trace.Exception(fn, ex);

				errControl = this.textBoxToMailAddress;
				throw new FMAException(FMAExceptionType.Error,
					FMAExceptionCause.IncorrectFormat, toMail);
			}

			// アドレス重複確認
			foreach (string registAddress in registMailAddressList)
			{
				if (!string.IsNullOrEmpty(initialMailAddress) && toMail == 
					initialMailAddress)
				{
					continue;
				}

				if (toMail == registAddress)
				{
					errControl = this.textBoxToMailAddress;
					throw new FMAException(FMAExceptionType.Error,
						FMAExceptionCause.ErrorOccuredByDetailMessage,
						FMACommonLib.GetResource("ErrMsg_DuplicateAddress", Thread.CurrentThread.CurrentCulture));
				}
			}

			// スキャナ情報送信のチェック
			if (checkBoxSendScannerInfo.Checked)
			{
				// スキャナ情報送信項目未チェック
				if (this.checkedListBoxScannerInfo.CheckedItems.Count == 0)
				{
					errControl = this.checkedListBoxScannerInfo;
					throw new FMAException(FMAExceptionType.Error,
						FMAExceptionCause.UI_NoRequirePara);
				}

				// 添付メッセージで未入力チェック
				if (this.checkBoxAddMsg.Checked && string.IsNullOrEmpty(this.textBoxAddMsg.Text.Trim()))
				{
					errControl = this.textBoxAddMsg;
					throw new FMAException(FMAExceptionType.Error,
						FMAExceptionCause.UI_NoRequirePara);
				}
			}

			DateTime curValue;

			// The start date is checked only for the free-text box; the picker's minimum is raised
			// by setMinDate instead.
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				if (!DateTime.TryParse(this.textBoxStartDateHijra.Text, out curValue))
				{
					throw new FMAException(FMAExceptionType.Error,
						FMAExceptionCause.IncorrectStartDateFormat);
				}

				// A past start date is rejected for new settings. For existing settings it is
				// accepted only when, after the same UTC conversion, it equals the stored start
				// date, so an untouched earlier date still passes.
				if (curValue.Date < DateTime.Today.Date)
				{
					if (this.toMailSettingsBase == null)
					{
						throw new FMAException(FMAExceptionType.Error,
							FMAExceptionCause.IncorrectStartDateFormat);
					}
					else
					{
						if (toMailSettingsBase.notifyStartDate !=
							curValue.ToUniversalTime().ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture))
						{
							throw new FMAException(FMAExceptionType.Error,
								FMAExceptionCause.IncorrectStartDateFormat);
						}
					}
				}
			}

			trace.Info(fn, "End.");
		}

		#endregion

		#region マスク形状

		/// <summary>
		/// マスク情報変更
		/// </summary>
		private void ChangeMaskAll()
		{
			string fn = "FormSetToMailAddress.ChangeMaskAll";
			trace.Info(fn, "Start.");

			// When scanner information is off, the whole lower panel is disabled, including
			// trigger, message and test controls; the nested panel masks below are still updated.
			if (this.checkBoxSendScannerInfo.Checked)
			{
				this.panelToMailSetting.Enabled = true;
			}
			else
			{
				this.panelToMailSetting.Enabled = false;
			}

			// 通知トリガー
			ChangeMaskSendTrigger();
						
			// メッセージを添付する
			ChangeMaskAttachMsg();

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// 通知トリガーのマスク情報を変更
		/// </summary>
		private void ChangeMaskSendTrigger()
		{
			string fn = "FormSetToMailAddress.ChangeMaskSendTrigger";
			trace.Info(fn, "Start.");

			// Only one trigger's panel is usable at a time, following the selected radio button.
			if (this.radioButtonSendDateTrigger.Checked)
			{
				this.panelDateTrigger.Enabled = true;
				this.panelScanTrigger.Enabled = false;
			}
			else
			{
				this.panelDateTrigger.Enabled = false;
				this.panelScanTrigger.Enabled = true;
			}

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// メッセージを添付のマスク情報を変更
		/// </summary>
		private void ChangeMaskAttachMsg()
		{
			string fn = "FormSetToMailAddress.ChangeMaskAttachMsg";
			trace.Info(fn, "Start.");

			if (this.checkBoxAddMsg.Checked)
			{
				this.panelAttachMsg.Enabled = true;
			}
			else
			{
				this.panelAttachMsg.Enabled = false;
			}

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// スキャナ情報送信のチェック状態変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxSendScannerInfo_CheckedChanged(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.checkBoxSendScannerInfo_CheckedChanged";
			trace.Info(fn, "Start.");

			// Both radio buttons share one handler, so it runs for the one being cleared and for
			// the one being set; the result depends only on the final state.
			ChangeMaskAll();

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// 通知トリガのチェック状態変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButtonSendTrigger_CheckedChanged(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.radioButtonSendTrigger_CheckedChanged";
			trace.Info(fn, "Start.");

			ChangeMaskSendTrigger();

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// メッセージ文のチェック状態変更
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxAddMsg_CheckedChanged(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.checkBoxAddMsg_CheckedChanged";
			trace.Info(fn, "Start.");

			ChangeMaskAttachMsg();

			trace.Info(fn, "End.");
		}

		#endregion

		/// <summary>
		/// 開始日から通知日までの間隔
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void upDownDateInterval_KeyPress(object sender, KeyPressEventArgs e)
		{
			string fn = "FormSetToMailAddress.upDownDateInterval_KeyPress";
			trace.Info(fn, "Start.");

			// Only digits and backspace (character 8) reach the control; all other keys are marked
			// handled and dropped.
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				if (e.KeyChar != 8)
				{
					e.Handled = true;
				}
			}

			trace.Info(fn, "End.");
		}

		/// <summary>
		/// 追加メッセージ文に入った時に、OKボタンを無効に
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxAddMsg_Enter(object sender, EventArgs e)
		{
			// Clearing AcceptButton means pressing Enter in the message box does not press OK;
			// Leave restores it.
			this.AcceptButton = null;
		}


		/// <summary>
		/// 追加メッセージ文から出た時に、OKボタンを有効に
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxAddMsg_Leave(object sender, EventArgs e)
		{
			this.AcceptButton = this.buttonOK;
		}

		/// <summary>
		/// 通知日を更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void updateNextNotify(object sender, EventArgs e)
		{
			trace.Info("FormSetToMailAddress.updateNextNotify", "Start.");

			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				// Under alternative calendars the label copies the typed text as is, without
				// parsing or reformatting.
				this.labelNextScheduleView.Text = this.textBoxStartDateHijra.Text;
			}
			else
			{
				// This runs on ValueChanged and on Leave of the picker, so after the start date
				// changes the label shows the start date itself until the interval changes again.
				this.labelNextScheduleView.Text = this.dateTimeStartDate.Value.ToString(dateViewFormat);
			}

			trace.Info("FormSetToMailAddress.updateNextNotify", "End.");
		}


		/// <summary>
		/// 開始日の可能な最小値を更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void setMinDate(object sender, EventArgs e)
		{
			trace.Info("FormSetToMailAddress.setMinDate", "Start.");

			DateTime curValue = DateTime.Today;

			// On entry to the picker, the minimum is raised to today. The value is moved up first,
			// so it is never below the new minimum; that move also fires updateNextNotify.
			if (this.dateTimeStartDate.MinDate < curValue)
			{
				if (this.dateTimeStartDate.Value < curValue)
				{
					this.dateTimeStartDate.Value = curValue;
				}

				this.dateTimeStartDate.MinDate = curValue;
			}

			trace.Info("FormSetToMailAddress.setMinDate", "End.");
		}

		/// <summary>
		/// テスト送信
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonTestMail_Click(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.buttonTestMail_Click";
			trace.Info(fn, "Start.");

			Control errControl = null;

			// The whole form is disabled while sending and re-enabled on the check-failure path
			// and after ExecSendMail returns.
			this.Enabled = false;

			// カーソルを砂時計型に変更
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// 必要項目のチェック
				CheckSettings(out errControl);
			}
			catch (FMAException ex)
			{
				trace.Error(fn, "Settings Error.");
				trace.Exception(fn, ex);

				// エラーメッセージ表示
				string message = ex.GetCauseString();
				AMUtil.ShowLocalizedMessageBox(message, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);

				this.Enabled = true;

				// フォーカスを合わせる
				if (errControl != null)
				{
					errControl.Focus();
				}

				return;
			}

			// メール送信処理
			ExecSendMail();

			this.Enabled = true;

			trace.Info(fn, "End : Success.");
		}

		/// <summary>
		/// メール送信処理(テスト送信)
		/// </summary>
		private void ExecSendMail()
		{
			string fn = "FormSetToMailAddress.ExecSendMail";
			trace.Info(fn, "Start.");

			// 送信元情報のエラーチェック
			if (smtpSettings.IsError)
			{
				// Uses the result cached by the constructor's CheckSMTPSettings; no mail is built
				// when the SMTP settings failed it.
				AMUtil.ShowLocalizedMessageBox(
				   Resources.ErrorFromSettings,
				   Application.ProductName,
				   MessageBoxButtons.OK,
				   MessageBoxIcon.Error);

				trace.Info(fn, "End : Failed to from settings.");

				return;
			}

			// メール接続情報の生成
			FMAEmail email = new FMAEmail(FMAMailType.TestScannerInfoMail);
			email.NotifyControl = smtpSettings.NotifyControl;
			email.SmtpAddress = smtpSettings.SmtpAddress;
			email.SmtpPortNumber = smtpSettings.SmtpPortNumber;
			email.NeedSrvAuthority = smtpSettings.NeedSrvAuthority;
			email.AuthorityUserID = smtpSettings.AuthorityUserID;
			email.AuthorityPassword = smtpSettings.AuthorityPassword;
			email.FromMailAddress = smtpSettings.FromMailAddress;
			// The raw, untrimmed address text is sent to; SetSettings stores the trimmed form.
			email.ToMailAddress = new string[1] { this.textBoxToMailAddress.Text };
			email.CharCodePage = smtpSettings.CharCodePage;
			// When GetParentCulture returns 1 the mail is built for en-US; for any other result
			// the current UI culture is used.
			if (AMUtil.GetParentCulture(Thread.CurrentThread.CurrentCulture) ==
				1)
			{
				email.Culture = new CultureInfo("en-US");
			}
			else
			{
				email.Culture = Thread.CurrentThread.CurrentCulture;
			}

			// 各コントローラからクラスへ設定を転送する
			Control errControl = null;

			// FMClientInfo クラスのインスタンスを作成
			FMClientInfo fmClientInfo = null;

			try
			{
				// FMClientInfo クラスのインスタンスを作成
				fmClientInfo = new FMClientInfo(this.trace);

				// 台帳の取得
				AMInventory inventory = fmClientInfo.GetInventory(false);

				email.Inventory = inventory;
				// SetSettings validates again and replaces toMailSettingsEdit, which
				// ToMailSettings exposes; the mail then carries exactly those values.
				SetSettings(out errControl);
				email.ToMailSettings = this.toMailSettingsEdit;

				// メール送信
				email.SendMail();

				// メール送信成功
				string msg = Resources.SendTestMailOK;
				AMUtil.ShowLocalizedMessageBox(
					msg, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);

				trace.Info(fn, "End : Success.");
			}
			catch (FMAException ex)
			{
				trace.Error(fn, "End : Failed to Send test mail.");
				this.trace.Exception(fn, ex);

				// エラーメッセージ表示
				string message = ex.GetCauseString();
				AMUtil.ShowLocalizedMessageBox(message,
					Application.ProductName, MessageBoxButtons.OK, 
					MessageBoxIcon.Error);

				// フォーカスを合わせる
				if (errControl != null)
				{
					errControl.Focus();
				}
			}
		}

		/// <summary>
		/// スキャナ情報送信項目の間隔が変更された時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void upDownDateInterval_ValueChanged(object sender, EventArgs e)
		{
			string fn = "FormSetToMailAddress.upDownDateInterval_ValueChanged";
			trace.Info(fn, "Start.");

			// Today at midnight. The stored start date is compared with it to pick between
			// computing a next date and showing today.
			DateTime curValue = DateTime.Today;
			if (AMUtil.IsHijra() == true || AMUtil.IsBuddhist() == true)
			{
				// An unreadable start date leaves the label as it is. It is reported when the
				// settings are checked.
				DateTime startDate;
				if (!DateTime.TryParse(textBoxStartDateHijra.Text, out startDate))
				{
					trace.Info(fn, "End : Invalid start date.");
					return;
				}

				// No stored settings, no stored start date, or a stored start date other than
				// today: a start date other than today gets GetNextScheduleDate from that date
				// with the interval, and a start date of today shows today. When the stored start
				// date is today, the next date is always computed from the start date.
				if ((this.toMailSettingsBase == null) ||
					String.IsNullOrEmpty(this.toMailSettingsBase.notifyStartDate) ||
					(curValue.Date != DateTime.Parse(this.toMailSettingsBase.notifyStartDate, CultureInfo.InvariantCulture).Date))
				{
					if (startDate.Date != curValue)
					{
						this.labelNextScheduleView.Text = FMACommonLib.GetNextScheduleDate(trace,
							startDate.Date, (int)upDownDateInterval.Value, true).ToString(dateViewFormat);
					}
					else
					{
						this.labelNextScheduleView.Text = curValue.ToString(dateViewFormat);
					}
				}
				else
				{
					this.labelNextScheduleView.Text = FMACommonLib.GetNextScheduleDate(trace,
						startDate.Date, (int)upDownDateInterval.Value, true).ToString(dateViewFormat);
				}
			}
			else
			{
				// Same decision as the branch above, but the dates come from the picker and the
				// stored start date is parsed with the current culture.
				if ((this.toMailSettingsBase == null) ||
					String.IsNullOrEmpty(this.toMailSettingsBase.notifyStartDate) ||
					(curValue.Date != DateTime.Parse(this.toMailSettingsBase.notifyStartDate).Date))
				{
					if (this.dateTimeStartDate.Value.Date != curValue)
					{
						this.labelNextScheduleView.Text = FMACommonLib.GetNextScheduleDate(trace,
							this.dateTimeStartDate.Value.Date, (int)this.upDownDateInterval.Value, true).ToString(dateViewFormat);
					}
					else
					{
						this.labelNextScheduleView.Text = curValue.ToString(dateViewFormat);
					}
				}
				else
				{
					this.labelNextScheduleView.Text = FMACommonLib.GetNextScheduleDate(trace,
						this.dateTimeStartDate.Value.Date, (int)this.upDownDateInterval.Value, true).ToString(dateViewFormat);
				}
			}

			trace.Info(fn, "End : Success.");
		}
	}
}
