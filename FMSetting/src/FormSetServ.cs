/*
 * Loads the central-server registration settings from the user settings XML into the form's
 * controls, keeps the dependent controls enabled or disabled to match three checkboxes, and writes
 * the settings back when OK or Apply is pressed. The constructor builds the controls, fills them
 * through GetSettings and then sets their enabled state through ChangeMaskAll. OK and Apply both
 * call SetSettings. On each save SetSettings clears the download folder and resets the update
 * state, then takes one of two paths. If the box is unchecked it unregisters and deletes
 * statistics; otherwise it validates input through CheckSettings, contacts the server and stores
 * the values. A shared errControl lets the button handlers put focus back on the field that failed
 * validation.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public partial class FormSetServ : Form
    {
        #region 定数

        /// <summary>
        /// Initial port text in GetSettings, kept when the stored port is zero or negative, and
        /// passed to CheckPortNumber during validation.
        /// </summary>
        private const int DEFAULT_PORT = 20444;

        /// <summary>
        /// Joined either to the saved custom install folder or to the common application data
        /// folder; SetSettings deletes that folder on every save.
        /// </summary>
        private const string DownloadSubDir = "CentralAdmin_download";

        /// <summary>
        /// Topic inside the compiled help file that buttonHelp_Click opens.
        /// </summary>
        private const string HelpTopic = "CentralAdminAgent\\screen\\CentralAdminServerSettings.htm";
        #endregion

        #region 内部変数

        /// <summary>
        /// Supplied by the caller and used by every method here; it is also passed on to the
        /// settings, update-state, statistics and server objects.
        /// </summary>
        private AMTrace trace;

        #endregion

        #region 外部変数

        /// <summary>
        /// 設定変更状態
        /// </summary>
        public bool IsChgSetting;

        #endregion


        #region コンストラクタ

        public FormSetServ(AMTrace trace)
		{
			string funcName = "FMFormSetServ.FMFormSetServ";
			this.trace = trace;

			this.trace.Info(funcName, "Start.");

			// Controls must exist before GetSettings writes into them; the checkbox CheckedChanged
			// handlers already fire while values are loaded.
			InitializeComponent();
            // The designer sets KeyPreview, so the form sees F1 even when a child control has
            // focus.
            this.KeyDown += new KeyEventHandler(FormSetServ_KeyDown);


			// A load failure only shows a message; the form still opens with whatever GetSettings
			// set before the exception.
			try
			{
				GetSettings();
			}
			catch (FMAException e)
			{
                trace.Error(funcName, "Failed to get settings");
				trace.Exception(funcName, e);

				string msg = e.GetCauseString();
				AMUtil.ShowLocalizedMessageBox(msg,
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            
			// Run once more after loading so the enabled state matches the loaded checkboxes, even
			// when no CheckedChanged event fired.
			ChangeMaskAll();
		}

        private void FormSetServ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                buttonHelp_Click(sender, e);
            }
        }

		#endregion


		#region イベントハンドラ

		/// <summary>
		/// ヘルプボタンクリック時の処理
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
            // A new Control serves as the required parent for the help window.
            Help.ShowHelp(new Control(), "ScannerCentralAdminAgent.chm",
                 HelpNavigator.Topic, HelpTopic);
        }

		/// <summary>
		/// OKボタンクリック時の処理
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string funcName = "FMFormSetServ.buttonOK_Click";

			this.trace.Info(funcName, "Start.");

			Control errControl = null;

			try
			{
				// The form is disabled with a wait cursor while the server may be contacted; every
				// catch branch and the early return enable it again.
				this.Enabled = false;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// When this returns true, nothing is saved and the form stays open.
				if (FMSettingUtil.IsStartedUpdate(this.Text, this.trace))
				{
					this.Enabled = true;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

					this.trace.Info(funcName, "Exec update.");
					return;
				}

				SetSettings(out errControl);
                // Set only when SetSettings returned without throwing, so a caller can tell after
                // closing that settings were stored.
                IsChgSetting = true;

				this.Enabled = true;

				this.trace.Info(funcName, "End : Success.");
			}
			catch (FMAInterruptedException)
			{
				// An interrupted save shows no message and leaves the form open.
				this.Enabled = true;
                this.trace.Warning(funcName, "End : Interrupted.");
				return;
			}
			catch (FMAException ex)
			{
				this.trace.Error(funcName, "End : Failed to set SCAInfo.");
				this.trace.Exception(funcName, ex);

				string msg = ex.GetCauseString(true);
				AMUtil.ShowLocalizedMessageBox(msg,
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

				this.Enabled = true;

				// CheckSettings sets errControl just before it rethrows, so the invalid field gets
				// focus; for server or other failures it stays null.
				if (errControl != null)
				{
					errControl.Focus();
				}

				return;
			}
			catch (Exception ex)
			{
				this.trace.Error(funcName, "End : Failed to internal.");
				this.trace.Exception(funcName, ex);

				string msg = ex.Message; 
				AMUtil.ShowLocalizedMessageBox(msg,
					Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

				this.Enabled = true;

				if (errControl != null)
				{
					errControl.Focus();
				}

				return;
			}

			// Reached only after a successful save, and it closes the form.
			this.Dispose();
		}

		#endregion


		#region プライベート メソッド

		/// <summary>
		/// 設定読込
		/// </summary>
		private void GetSettings()
		{
			string funcName = "FMFormSetServ.GetSettings";

			this.trace.Info(funcName, "Start.");

			// Defaults are set before reading, so if the XML read throws, the controls keep HTTP
			// and the default port.
			radioButtonHttp.Checked = true;
			textBoxPort.Text = DEFAULT_PORT.ToString();

            FMAUserSettingXml userSetting = new FMAUserSettingXml();
			bool registered = userSetting.Central_Registration;

            FMAProtcolType protocol = userSetting.Central_Protocol;
			string address = userSetting.Central_Address;
            int portNumber = userSetting.Central_PortNumber;

            bool applyUpdateAuto = userSetting.Central_ApplyUpdateAuto;
            bool confirmUpdateRegular = userSetting.Central_ConfirmUpdateRegular;
            int updateInterval = userSetting.Central_UpdateInterval;

            bool changeInstallFolder = userSetting.Central_ChangeInstallFolder;
            string changeInstallFolderPath = userSetting.Central_ChangeInstallFolderPath;

            bool serverRegistered = userSetting.Central_ServerSideRegistered;

			checkBoxServ.Checked = registered;

            if (protocol == FMAProtcolType.http)
			{
				radioButtonHttp.Checked = true;
			}
			else
			{
				radioButtonHttps.Checked = true;
			}

			textBoxHost.Text = address;

			// A stored value of 0 means no port is saved; the text then stays "20444".
			if (portNumber > 0)
			{
				textBoxPort.Text = portNumber.ToString();
			}

            checkBoxAutoApply.Checked = applyUpdateAuto;
            checkBoxRegularConfirmUpdate.Checked = confirmUpdateRegular;

            // The interval is stored in minutes and shown in hours, using integer division: 360
            // becomes 6, and 90 becomes 1.
            updateInterval = updateInterval / 60;
            UpDownHour.Text = updateInterval.ToString();

            checkBoxInstallTarget.Checked = changeInstallFolder;
            textBoxInstallFolder.Text = changeInstallFolderPath;
            // The status reads registered only when both the local flag and the server-side flag
            // are true.
            if (serverRegistered && registered)
            {
                labelRgstStatus.Text = Properties.Resources.ServerRegistered;
            }
            else
            {
                labelRgstStatus.Text = Properties.Resources.ServerUnregistered;
            }

            this.trace.Info(funcName, "End : Success.");
		}


		/// <summary>
		/// OK処理
		/// </summary>
		private void SetSettings(out Control errControl)
		{
			string funcName = "FMFormSetServ.SetSettings";

			this.trace.Info(funcName, "Start.");

			errControl = null;

            FMAUserSettingXml userSetting = new FMAUserSettingXml(this.trace);
            string downloadDir;
            // The path comes from the saved setting, not the text box, so the folder deleted is
            // the one from before this save.
            if (userSetting.Central_ChangeInstallFolder)
            {
                downloadDir = Path.Combine(userSetting.Central_ChangeInstallFolderPath, DownloadSubDir);
            }
            else
            {
                string parentDir = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                downloadDir = Path.Combine(parentDir, DownloadSubDir);
            }
            
            // A failed delete is only logged and the save goes on.
            try
            {
                if (Directory.Exists(downloadDir))
                {
                    this.trace.Info(funcName, String.Format("Delete download folder. path={0}", downloadDir));
                    FMACommonLib.EraseDir(downloadDir);
                }
            }
            catch (Exception e)
            {
                trace.Error(funcName, "Failed to delete folder.");
                trace.Exception(funcName, e);
            }

            FMAUpdateStateXml updateState = new FMAUpdateStateXml(this.trace);
            // Runs on every save, including an unregister.
            updateState.Init();

			// 登録しない場合
			if (checkBoxServ.Checked == false)
			{
				this.trace.Info(funcName, "Don't join SCA.");
                userSetting.Central_ServerSideRegistered = false;

                labelRgstStatus.Text = Properties.Resources.ServerUnregistered;

                FMAStatisticsMain statistics = new FMAStatisticsMain(this.trace);

                if (statistics.DeleteStatisticsFile() == -1)
                {
                    this.trace.Error(funcName, "Failed to delete statistics.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Statistics Delete Failed.");
                }

                userSetting.Central_Registration = checkBoxServ.Checked;
				return;
			}

			// Throws FMAException with errControl set; by this point the download folder and the
			// update state have already been reset.
			CheckSettings(out errControl);

            FMAProtcolType protocol;

			if (radioButtonHttp.Checked)
			{
				protocol = FMAProtcolType.http;
			}
			else
			{
				protocol = FMAProtcolType.https;
			}

			string hostName = textBoxHost.Text;
			// Cannot fail here, because CheckSettings rewrote the port text as a parsed integer.
			int portNumber = Int32.Parse(textBoxPort.Text);

            try
            {
                // With SettingOnly set, values are stored without contacting the server. Otherwise
                // the server check and the inventory send run before any server value is written,
                // so a failure leaves the previous settings in place.
                if (SettingProgram.SettingOnly == false)
                {
                    FMClientInfo clientInfo = new FMClientInfo(this.trace);
                    AMInventory inventory = clientInfo.GetInventory(false);

                    FMServer server = new FMServer(protocol, hostName, portNumber,
                        inventory.invBase.Name, this.trace);

                    server.CheckServerInfo(FMACheckServerInfoFlag.All,
                        WebServiceFunctionType.Display);

                    server.InformInventory(inventory.Export(), WebServiceFunctionType.Display);

                    this.trace.Info(funcName, "Success to send inventory.");
                }
            }
            catch (FMAInterruptedException)
            {
                this.trace.Warning(funcName, "End : Interrupted.");
                // Rethrown so the button handler shows the message and keeps the form open.
                throw;
            }
            catch (FMAException e)
            {
                this.trace.Error(funcName, "End : Failed to send inventory.");
                this.trace.Exception(funcName, e);

                throw;
            }
                                    
            userSetting.Central_Protocol = protocol;
            userSetting.Central_Address = hostName;
            userSetting.Central_PortNumber = portNumber;

            userSetting.Central_ApplyUpdateAuto = checkBoxAutoApply.Checked;
            userSetting.Central_ConfirmUpdateRegular = checkBoxRegularConfirmUpdate.Checked;
            // Hours are converted back to minutes, the inverse of GetSettings: 6 becomes 360.
            userSetting.Central_UpdateInterval = (Int32.Parse(UpDownHour.Value.ToString()) * 60);

            userSetting.Central_ChangeInstallFolder = checkBoxInstallTarget.Checked;

            // When the box is unchecked, the previously stored path is kept and only the flag
            // changes.
            if(checkBoxInstallTarget.Checked)
            {
                userSetting.Central_ChangeInstallFolderPath = textBoxInstallFolder.Text;
            }

            // UpdaterのLCID : 自エージェントの言語の親言語で登録
            userSetting.Central_UpdaterLCID = System.Threading.Thread.CurrentThread.CurrentCulture.Parent.LCID;
            this.trace.Info(funcName, String.Format("LCID={0}", userSetting.Central_UpdaterLCID));

            // Central_Registration is written last, so it becomes true only after every earlier
            // step succeeded.
            labelRgstStatus.Text = Properties.Resources.ServerRegistered;
            userSetting.Central_Registration = checkBoxServ.Checked;

			this.trace.Info(funcName, "End : Success.");
		}

		/// <summary>
		/// 設定チェック処理
		/// </summary>
		/// <param name="errControl"></param>
		private void CheckSettings(out Control errControl)
		{
			string funcName = "FMFormSetServ.CheckSettings";
			this.trace.Info(funcName, "Start.");

			errControl = null;

			/************************************************************
			 * 入力フィールドから取得した値を整形
			 ************************************************************/
			// サーバード名(前後の半角空白を削除)
			string hostName = textBoxHost.Text.Trim();
			// The trimmed text is written back, so the field shows exactly what was validated.
			textBoxHost.Text = hostName;

			try
			{
                FMSettingUtil.CheckHostName(hostName, this.trace);
			}
			catch (FMAException)
			{
				errControl = textBoxHost;
				throw;
			}


			// ポート番号(前後の半角空白を削除)
			string strPortNumber = textBoxPort.Text.Trim();
			textBoxPort.Text = strPortNumber;

			int portNumber = 0;
			try
			{
                // The number returned here is written back to the field in normalized form.
                portNumber = FMSettingUtil.CheckPortNumber(strPortNumber, DEFAULT_PORT, this.trace);
			}
			catch (FMAException)
			{
				errControl = textBoxPort;
				throw;
			}
			textBoxPort.Text = portNumber.ToString();

            // The folder checks run only when a custom install folder is chosen.
            if (checkBoxInstallTarget.Checked)
            {
                string installfolder = textBoxInstallFolder.Text.Trim();
                // The path is cut to the text box's MaxLength before it is checked.
                if (installfolder.Length > textBoxInstallFolder.MaxLength)
                {
                    installfolder = installfolder.Substring(0, textBoxInstallFolder.MaxLength);
                }
                textBoxInstallFolder.Text = installfolder;

                // An empty or all-blank path is rejected, and focus goes to the folder field.
                if (string.IsNullOrEmpty(installfolder))
                {
                    errControl = textBoxInstallFolder;
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
                }

                if (!Directory.Exists(installfolder))
                {
                    errControl = textBoxInstallFolder;
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.NotExistFolder, installfolder);
                }

                // The path is encoded to the current culture's ANSI code page and decoded again.
                // Characters that code page cannot hold come back changed, so any difference
                // rejects the path, and the converted form is reported in the message.
                int ansiCodepage = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage;
                byte[] path = System.Text.Encoding.GetEncoding(ansiCodepage).GetBytes(installfolder);
                string conversionPath = System.Text.Encoding.GetEncoding(ansiCodepage).GetString(path);
                if (conversionPath != installfolder)
                {
                    errControl = textBoxInstallFolder;
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UseProhibitChar, conversionPath);
                }
            }
        }


    /// <summary>
    /// A disabled panel also disables its children, so the inner states are only recomputed while
    /// the server box is checked and are refreshed when it is checked again.
    /// </summary>
    private void ChangeMaskAll()
    {
        if (checkBoxServ.Checked)
        {
            panelServ.Enabled = true;
            if (checkBoxRegularConfirmUpdate.Checked)
            {
                labelRegularInterval.Enabled = true;
                UpDownHour.Enabled = true;
                labelHours.Enabled = true;
            }
            else
            {
                labelRegularInterval.Enabled = false;
                UpDownHour.Enabled = false;
                labelHours.Enabled = false;
            }

            if (checkBoxInstallTarget.Checked)
            {
                labelInstallFolder.Enabled = true;
                textBoxInstallFolder.Enabled = true;
                buttonInstallFolder.Enabled = true;
            }
            else
            {
                labelInstallFolder.Enabled = false;
                textBoxInstallFolder.Enabled = false;
                buttonInstallFolder.Enabled = false;
            }
        }
        else
        {
            panelServ.Enabled = false;
        }
    }


		#endregion

        private void checkBoxServ_CheckedChanged(object sender, EventArgs e)
        {
            ChangeMaskAll();
        }

        private void checkBoxRegularConfirmUpdate_CheckedChanged(object sender, EventArgs e)
        {
            ChangeMaskAll();
        }

        private void checkBoxInstallTarget_CheckedChanged(object sender, EventArgs e)
        {
            ChangeMaskAll();
        }

        /// <summary>
        /// Opens the folder picker. A path longer than the text box's MaxLength shows an error and
        /// leaves the text box unchanged.
        /// </summary>
        private void buttonInstallFolder_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialogInstallFolder.ShowDialog();

            if (result == DialogResult.OK)
            {
                string path = folderBrowserDialogInstallFolder.SelectedPath;

                if (path.Length > textBoxInstallFolder.MaxLength)
                {
                    // The exception is thrown and caught here only to build the localized message
                    // through GetCauseString; it never leaves this method.
                    try
                    {
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverStringLimit);
                    }
                    catch (FMAException ex)
                    {
                        string msg = ex.GetCauseString();
                        AMUtil.ShowLocalizedMessageBox(msg,
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return;
                }

                textBoxInstallFolder.Text = path;
            }
        }

        /// <summary>
        /// Only digits and backspace pass; any other key is marked handled so it is not typed. The
        /// designer limits the value to 1–24.
        /// </summary>
        private void KeyPressUpDownHour(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Saves the same way as OK, but keeps the form open, leaves IsChgSetting unchanged and
        /// calls ControlAgent after the save.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            string funcName = "FMFormSetServ.buttonApply_Click";

            this.trace.Info(funcName, "Start.");

            Control errControl = null;

            try
            {
                this.Enabled = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (FMSettingUtil.IsStartedUpdate(this.Text, this.trace))
                {
                    this.Enabled = true;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }

                SetSettings(out errControl);

                // Reached only when SetSettings completed without an exception.
                FMSettingUtil.ControlAgent(this.trace);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.Enabled = true;

                this.trace.Info(funcName, "End : Success.");
            }
            catch (FMAException ex)
            {
                this.trace.Error(funcName, "End : Failed to setting.");
                this.trace.Exception(funcName, ex);

                string msg = ex.GetCauseString(true);
                AMUtil.ShowLocalizedMessageBox(msg,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.Enabled = true;

                if (errControl != null)
                {
                    errControl.Focus();
                }
            }
            catch (Exception ex)
            {
                this.trace.Error(funcName, "End : Failed to internal.");
                this.trace.Exception(funcName, ex);

                string msg = ex.Message;
                AMUtil.ShowLocalizedMessageBox(msg,
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.Enabled = true;

                if (errControl != null)
                {
                    errControl.Focus();
                }
            }
        }
    }
}
