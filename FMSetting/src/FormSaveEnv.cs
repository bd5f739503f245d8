/*
 * Shows a dialog that exports the settings of one chosen scanning environment as a .cab file into
 * a folder the user picks. The file name is a fixed prefix for that environment kind plus a
 * user-given identifier. The constructor fills the folder box with the last-used export folder
 * from the user settings file, and Load fills the kind list from FMSettingEnv. Pressing OK runs
 * ExportScannerInfo, which checks the inputs in a fixed order, decides which scanners to export,
 * asks before overwriting an existing file and then calls SaveEnv. Each check that fails throws
 * FMAException and hands back, through an out parameter, the control that should get focus.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public class FormSaveEnv : Form
    {
        /// <summary>
        /// Topic page inside ScannerCentralAdminAgent.chm, opened by both the Help button and the
        /// F1 key.
        /// </summary>
        private const string HELP_TOPICS = "CentralAdminAgent\\screen\\ScannerSettingsExport.htm";
        /// <summary>
        /// Logger shared with every helper this form creates: FMSettingEnv, FMAUserSettingXml and
        /// FormSelectScanner.
        /// </summary>
        AMTrace trace = null;
        /// <summary>
        /// Created in the constructor. Load uses it to list the kinds, and ExportScannerInfo uses
        /// it to check which scanners apply and to write the file.
        /// </summary>
        FMSettingEnv settingEnv;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSaveResource;
        private System.Windows.Forms.ComboBox comboBoxSaveResource;
        private System.Windows.Forms.Label labelSaveFolder;
        private System.Windows.Forms.TextBox textBoxSaveFolder;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogSaveEnv;
        private System.Windows.Forms.Button buttonSaveFolderRefer;
        private System.Windows.Forms.Label labelIdentifier;
        private System.Windows.Forms.TextBox textBoxIdentifier;
        private System.Windows.Forms.ToolTip toolTip1;

        public FormSaveEnv(AMTrace trace)
        {
            // Tag used on every trace entry written by this method.
            string methodName = "FMFormSaveEnv.FMFormSaveEnv";
            this.trace = trace;
            this.trace.Info(methodName, "Start.");

            // Must run before getSettings, because getSettings writes into textBoxSaveFolder,
            // which is created here.
            this.InitializeComponent();
            try
            {
                // 環境保存機能での処理を行うインスタンス生成
                this.settingEnv = new FMSettingEnv(this.trace);

                // If the settings cannot be read, the error is shown and the form still opens,
                // with the save folder empty.
                this.getSettings();
            }
            catch (FMAException eofe)
            {
                this.trace.Error(methodName, "FMAException");
                this.trace.Exception(methodName, eofe);
                // GetCauseString turns the exception's cause into the message text shown to the
                // user.
                string message = eofe.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // F1 reaches this handler even while a child control has focus, because
            // InitializeComponent sets KeyPreview to true.
            KeyDown += new KeyEventHandler(this.FormSaveEnv_KeyDown);
            this.trace.Info(methodName, "End.");
        }

        /// <summary>
        /// ユーザ設定ファイルから各項目の値を取得し設定します。
        /// </summary>
        private void getSettings()
        {
            FMAUserSettingXml xml = new FMAUserSettingXml(this.trace);
            string exportFolder = xml.ExportScannerSetting_SaveInFolder;
            // Directory.Exists returns false for null, empty or deleted paths. So a stored folder
            // that is gone leaves the box empty instead of showing a stale path.
            if (!Directory.Exists(exportFolder))
            {
                this.textBoxSaveFolder.Text = "";
                return;
            }
            this.textBoxSaveFolder.Text = exportFolder;

            return;
        }

        /// <summary>
        /// フォームロード時の処理を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSaveEnv_Load(object sender, EventArgs e)
        {
            // 選択可能なスキャン環境を追加
            // Add the selectable scanning environment
            foreach (FMSaveEnvSoftwareInfo info in this.settingEnv.GetSaveEnvSoftwareInfo())
            {
                // Items are the info objects themselves, so ExportScannerInfo can cast
                // SelectedItem back and read its kind. With no DisplayMember set, the list shows
                // each object's ToString.
                this.comboBoxSaveResource.Items.Add(info);
            }
        }

        /// <summary>
        /// オンラインヘルプ表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSaveEnv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Reuses the Help button handler, so F1 and the button open the same topic.
                this.buttonHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// ヘルプボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(new Control(), "ScannerCentralAdminAgent.chm", HelpNavigator.Topic, HELP_TOPICS);
        }

        /// <summary>
        /// OKボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string methodName = "FMFormSaveEnv.buttonOK_Click";

            Control errControl = null;

            try
            {
                // Disabling the form blocks a second OK click while the export and its nested
                // dialogs run. The finally block re-enables it on every exit path.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;

                // 一定時間は他の端末から更新できないチェック
                if (FMSettingUtil.IsStartedUpdate(this.Text, this.trace))
                {
                    // Returning here still runs finally, so the form is enabled again. No message
                    // is shown from this method.
                    return;
                }

                // An out argument refers to the caller's variable. So a control assigned inside
                // ExportScannerInfo before it throws is still seen by the finally block below.
                this.ExportScannerInfo(out errControl);
                // Brings this form back to the front after the folder, scanner-choice and
                // overwrite dialogs that ExportScannerInfo may have shown.
                this.Activate();

                string message = Properties.Resources.SaveEnvOK;
                AMUtil.ShowLocalizedMessageBox(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (FMAException fmafe)
            {
                trace.Error(methodName, "FMAException : Export setting.");
                trace.Exception(methodName, fmafe);
                this.Activate();

                // 取消ではない場合にエラーメッセージを表示
                if (fmafe.Cause != FMAExceptionCause.Error_Parameter_SourceFolderPath
                    && fmafe.Cause != FMAExceptionCause.SaveEnvOverWrite_CancelByUser)
                {
                    // No message is shown for the two causes tested above. ExportScannerInfo
                    // raises SaveEnvOverWrite_CancelByUser when the user declines the scanner
                    // choice or the overwrite question.
                    string message = fmafe.GetCauseString();
                    AMUtil.ShowLocalizedMessageBox(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            finally
            {
                this.Enabled = true;
                if (errControl != null)
                {
                    // Focus is set only after Enabled is restored, because a control on a disabled
                    // form cannot take focus.
                    errControl.Focus();
                }
            }
        }

        /// <summary>
        /// 保存先参照ボタン押下時の処理を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSaveFolderRefer_Click(object sender, EventArgs e)
        {
            DialogResult ret = this.folderBrowserDialogSaveEnv.ShowDialog();
            if (ret == DialogResult.OK)
            {
                string path = this.folderBrowserDialogSaveEnv.SelectedPath;
                // A path longer than MaxLength is rejected rather than cut short, so the box keeps
                // its earlier value.
                if (path.Length > this.textBoxSaveFolder.MaxLength)
                {
                    try
                    {
                        // The exception is built and caught here only so that GetCauseString
                        // yields the message text for OverStringLimit.
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverStringLimit);
                    }
                    catch (FMAException fmafe)
                    {
                        string message = fmafe.GetCauseString();
                        AMUtil.ShowLocalizedMessageBox(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return;
                }
                this.textBoxSaveFolder.Text = path;
            }
        }

        /// <summary>
        /// 設定情報をエクスポートします。
        /// </summary>
        /// <param name="errControl">エラー時に他コントロールのFocus変更するための引数を返す</param>
        /// <param name="errControl">Argument is returned to change the focus of other controls at the error</param>
        private void ExportScannerInfo(out Control errControl)
        {
            string methodName = "FMFormSaveEnv.ExportScannerInfo";
            this.trace.Info(methodName, "Start.");

            // エラーにより他コントロールのFocus変更するための引数を返し
            errControl = null;
            // 選択しているスキャン環境
            if (this.comboBoxSaveResource.SelectedIndex < 0)
            {
                // The checks run in order: kind, then identifier, then folder. The first failure
                // decides which control receives focus.
                errControl = this.comboBoxSaveResource;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            // 文字数を整える前に確認する
            this.textBoxIdentifier.Text = this.textBoxIdentifier.Text.Trim();
            // Trimming first means an identifier of only spaces counts as empty. Writing the
            // trimmed text back keeps the saved name equal to what the box shows.
            if (string.IsNullOrEmpty(this.textBoxIdentifier.Text))
            {
                errControl = this.textBoxIdentifier;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            // 識別子にファイル名に使用できない文字が含まれているとき
            if (this.textBoxIdentifier.Text.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
            {
                // The identifier becomes part of a file name, so input such as "a/b" or "x:y" is
                // refused.
                errControl = this.textBoxIdentifier;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UseProhibitChar);
            }

            // Shift-JIS環境で文字化けするか
            byte[] shiftjisBytes = Encoding.Default.GetBytes(this.textBoxIdentifier.Text);
            string shiftjis = Encoding.Default.GetString(shiftjisBytes);
            // Any character the default encoding cannot represent comes back changed after the
            // round trip, so the strings differ and the identifier is refused.
            if (this.textBoxIdentifier.Text != shiftjis)
            {
                errControl = this.textBoxIdentifier;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UseProhibitChar);
            }

            string exportFolder = this.textBoxSaveFolder.Text.Trim();
            // 保存先フォルダのネットワークパスの文字数はMAX_PATH(259文字)以内になるはず。
            // 保存先フォルダの最大文字数はMAX_PATH - 30文字以内で作られているはず。
            if (exportFolder.Length > this.textBoxSaveFolder.MaxLength)
            {
                // MaxLength limits typing only. Text set in code, such as a stored folder loaded
                // by getSettings, can be longer, so it is cut to MaxLength here.
                exportFolder = exportFolder.Substring(0, this.textBoxSaveFolder.MaxLength);
            }
            // Writing back keeps the box equal to the checked value, which is the value stored in
            // user settings after a successful save.
            this.textBoxSaveFolder.Text = exportFolder;

            // 保存先フォルダが記述されていないとき
            if (string.IsNullOrEmpty(exportFolder))
            {
                errControl = this.textBoxSaveFolder;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.UI_NoRequirePara);
            }

            // フォルダの存在チェック
            // 存在しないとき
            if (!Directory.Exists(exportFolder))
            {
                errControl = this.textBoxSaveFolder;
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.NotExistFolder, exportFolder);
            }

            FMSaveEnvSoftwareInfo info = (FMSaveEnvSoftwareInfo)this.comboBoxSaveResource.SelectedItem;
            FMSaveEnvKind kind = info.kind;

            string saveFileName;

            // The name is a prefix chosen by kind, plus the identifier, plus ".cab". For example,
            // AGENT with identifier "Office1" gives "Agent_Office1.cab". A kind not listed throws
            // Unknown.
            switch (kind)
            {
                case FMSaveEnvKind.SOP:
                    saveFileName = string.Format("SOP_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                case FMSaveEnvKind.PaperStreamIP_TWAIN:
                    saveFileName = string.Format("PaperStreamIP_TWAIN_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                case FMSaveEnvKind.PaperStreamIP_ISIS:
                    saveFileName = string.Format("PaperStreamIP_ISIS_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                case FMSaveEnvKind.PaperStreamCapture:
                    saveFileName = string.Format("PaperStreamCapture_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                case FMSaveEnvKind.ScandAllPRO:
                    saveFileName = string.Format("ScandAll_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                case FMSaveEnvKind.AGENT:
                    saveFileName = string.Format("Agent_{0}.cab", this.textBoxIdentifier.Text);
                    break;
                default:
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Unknown);
            }

            // 空き容量のチェック
            string sysdrv = Environment.GetEnvironmentVariable("SystemDrive");
            // The free-space check reads the drive named by the SystemDrive variable, for example
            // C:, whatever drive exportFolder is on.
            DriveInfo hdd = new DriveInfo(sysdrv);
            // The threshold is 10485760 bytes, that is 10 × 1024 × 1024.
            if (hdd.AvailableFreeSpace < 10485760L)
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.LackOfDiskSpace);
            }

            // This block only logs and rethrows, so buttonOK_Click still receives the original
            // exception.
            try
            {
                ArrayList selectScanner = null;

                if (kind == FMSaveEnvKind.SOP)
                {
                    ArrayList fmscannerInfoForSOPList = null;
                    // Fills the list with the scanners that can be exported for this kind. The
                    // count decides among three cases: choose, fail, or use the single scanner.
                    this.settingEnv.CheckEnableSOPExport(ref fmscannerInfoForSOPList);

                    // 2台以上存在する場合処理
                    if (fmscannerInfoForSOPList.Count > 1)
                    {
                        // With two or more scanners the user picks one. The using block disposes
                        // the dialog whether or not the user confirms.
                        using (FormSelectScanner formSelectScanner = new FormSelectScanner(this.trace, fmscannerInfoForSOPList))
                        {
                            DialogResult dialogResult = formSelectScanner.ShowDialog();
                            if (dialogResult != DialogResult.OK)
                            {
                                errControl = this.buttonOK;
                                // A cancelled choice reuses the overwrite-cancel cause, so
                                // buttonOK_Click shows no error, and focus moves to OK.
                                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveEnvOverWrite_CancelByUser);
                            }
                            selectScanner = formSelectScanner.GetSelectScanner();
                        }
                    }
                    // 1台も存在しない場合処理
                    else if (fmscannerInfoForSOPList.Count <= 0)
                    {
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_NotConnectScanner);
                    }
                    // 1台のみ存在する場合処理
                    else
                    {
                        // With exactly one scanner, selectScanner is built directly as three
                        // names: XML name, type name, command name, in that order, and passed to
                        // SaveEnv.
                        FMClientInfo.FMScannerInfoForSOP fmscannerInfoForSOP = (FMClientInfo.FMScannerInfoForSOP)fmscannerInfoForSOPList[0];
                        selectScanner = new ArrayList();
                        selectScanner.Add(fmscannerInfoForSOP.ScannerXmlName);
                        selectScanner.Add(fmscannerInfoForSOP.ScannerTypeName);
                        selectScanner.Add(fmscannerInfoForSOP.ScannerCommandName);
                    }
                }
                else
                {
                    //保存環境に対応する対象スキャナ取得
                    this.settingEnv.CheckEnableExport(kind, ref selectScanner);
                }

                string destPath = Path.Combine(exportFolder, saveFileName);
                if (File.Exists(destPath))
                {
                    string overMessage = string.Format(Properties.Resources.AskOverWriteFile, destPath);
                    // Button2 (No) is the default, so pressing Enter does not overwrite an
                    // existing file.
                    DialogResult dialogResult = AMUtil.ShowLocalizedMessageBox(overMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    if (dialogResult != DialogResult.Yes)
                    {
                        errControl = this.textBoxSaveFolder;
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveEnvOverWrite_CancelByUser);
                    }
                }

                this.settingEnv.SaveEnv(kind, exportFolder, this.textBoxIdentifier.Text, selectScanner);

                //設定画面で保存環境の作成機能を利用する毎に利用者が設定している各種類の共有ファイルを保存する
                FMAUserSettingXml xml = new FMAUserSettingXml(this.trace);
                // The folder is stored only after SaveEnv returns, so a failed export leaves the
                // previously stored folder unchanged for the next time getSettings reads it.
                xml.ExportScannerSetting_SaveInFolder = this.textBoxSaveFolder.Text;
                trace.Info(methodName, "End : Success.");
            }
            catch (Exception exp)
            {
                trace.Error(methodName, "Exception.");
                trace.Exception(methodName, exp);
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// 保存フォルダにマウスポインターが乗ったときにToolTipTextの変更を行います。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxSaveFolder_MouseHover(object sender, EventArgs e)
        {
            // Sets the tooltip to the current full path on each hover, so a path wider than the
            // box can still be read.
            this.toolTip1.SetToolTip(this.textBoxSaveFolder, textBoxSaveFolder.Text);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it also releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies their localized sizes and texts from resources, and wires
        /// the events. AcceptButton makes Enter press OK. CancelButton, together with
        /// buttonCancel's DialogResult, lets Esc close the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSaveEnv));
            this.labelSaveResource = new System.Windows.Forms.Label();
            this.comboBoxSaveResource = new System.Windows.Forms.ComboBox();
            this.labelSaveFolder = new System.Windows.Forms.Label();
            this.textBoxSaveFolder = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.folderBrowserDialogSaveEnv = new System.Windows.Forms.FolderBrowserDialog();
            this.buttonSaveFolderRefer = new System.Windows.Forms.Button();
            this.labelIdentifier = new System.Windows.Forms.Label();
            this.textBoxIdentifier = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            //
            // labelSaveResource
            //
            this.labelSaveResource.AccessibleDescription = null;
            this.labelSaveResource.AccessibleName = null;
            resources.ApplyResources(this.labelSaveResource, "labelSaveResource");
            this.labelSaveResource.Font = null;
            this.labelSaveResource.Name = "labelSaveResource";
            this.toolTip1.SetToolTip(this.labelSaveResource, resources.GetString("labelSaveResource.ToolTip"));
            //
            // comboBoxSaveResource
            //
            this.comboBoxSaveResource.AccessibleDescription = null;
            this.comboBoxSaveResource.AccessibleName = null;
            resources.ApplyResources(this.comboBoxSaveResource, "comboBoxSaveResource");
            this.comboBoxSaveResource.BackgroundImage = null;
            this.comboBoxSaveResource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaveResource.Font = null;
            this.comboBoxSaveResource.FormattingEnabled = true;
            this.comboBoxSaveResource.Name = "comboBoxSaveResource";
            this.toolTip1.SetToolTip(this.comboBoxSaveResource, resources.GetString("comboBoxSaveResource.ToolTip"));
            //
            // labelSaveFolder
            //
            this.labelSaveFolder.AccessibleDescription = null;
            this.labelSaveFolder.AccessibleName = null;
            resources.ApplyResources(this.labelSaveFolder, "labelSaveFolder");
            this.labelSaveFolder.Font = null;
            this.labelSaveFolder.Name = "labelSaveFolder";
            this.toolTip1.SetToolTip(this.labelSaveFolder, resources.GetString("labelSaveFolder.ToolTip"));
            //
            // textBoxSaveFolder
            //
            this.textBoxSaveFolder.AccessibleDescription = null;
            this.textBoxSaveFolder.AccessibleName = null;
            resources.ApplyResources(this.textBoxSaveFolder, "textBoxSaveFolder");
            this.textBoxSaveFolder.BackgroundImage = null;
            this.textBoxSaveFolder.Font = null;
            this.textBoxSaveFolder.Name = "textBoxSaveFolder";
            this.toolTip1.SetToolTip(this.textBoxSaveFolder, resources.GetString("textBoxSaveFolder.ToolTip"));
            this.textBoxSaveFolder.MouseHover += new System.EventHandler(this.textBoxSaveFolder_MouseHover);
            //
            // buttonOK
            //
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.toolTip1.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            this.toolTip1.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonHelp
            //
            this.buttonHelp.AccessibleDescription = null;
            this.buttonHelp.AccessibleName = null;
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.BackgroundImage = null;
            this.buttonHelp.Font = null;
            this.buttonHelp.Name = "buttonHelp";
            this.toolTip1.SetToolTip(this.buttonHelp, resources.GetString("buttonHelp.ToolTip"));
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            //
            // folderBrowserDialogSaveEnv
            //
            resources.ApplyResources(this.folderBrowserDialogSaveEnv, "folderBrowserDialogSaveEnv");
            this.folderBrowserDialogSaveEnv.RootFolder = System.Environment.SpecialFolder.MyComputer;
            //
            // buttonSaveFolderRefer
            //
            this.buttonSaveFolderRefer.AccessibleDescription = null;
            this.buttonSaveFolderRefer.AccessibleName = null;
            resources.ApplyResources(this.buttonSaveFolderRefer, "buttonSaveFolderRefer");
            this.buttonSaveFolderRefer.BackgroundImage = null;
            this.buttonSaveFolderRefer.Font = null;
            this.buttonSaveFolderRefer.Name = "buttonSaveFolderRefer";
            this.toolTip1.SetToolTip(this.buttonSaveFolderRefer, resources.GetString("buttonSaveFolderRefer.ToolTip"));
            this.buttonSaveFolderRefer.UseVisualStyleBackColor = true;
            this.buttonSaveFolderRefer.Click += new System.EventHandler(this.buttonSaveFolderRefer_Click);
            //
            // labelIdentifier
            //
            this.labelIdentifier.AccessibleDescription = null;
            this.labelIdentifier.AccessibleName = null;
            resources.ApplyResources(this.labelIdentifier, "labelIdentifier");
            this.labelIdentifier.Font = null;
            this.labelIdentifier.Name = "labelIdentifier";
            this.toolTip1.SetToolTip(this.labelIdentifier, resources.GetString("labelIdentifier.ToolTip"));
            //
            // textBoxIdentifier
            //
            this.textBoxIdentifier.AccessibleDescription = null;
            this.textBoxIdentifier.AccessibleName = null;
            resources.ApplyResources(this.textBoxIdentifier, "textBoxIdentifier");
            this.textBoxIdentifier.BackgroundImage = null;
            this.textBoxIdentifier.Font = null;
            this.textBoxIdentifier.Name = "textBoxIdentifier";
            this.toolTip1.SetToolTip(this.textBoxIdentifier, resources.GetString("textBoxIdentifier.ToolTip"));
            //
            // FormSaveEnv
            //
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxIdentifier);
            this.Controls.Add(this.labelIdentifier);
            this.Controls.Add(this.buttonSaveFolderRefer);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxSaveFolder);
            this.Controls.Add(this.labelSaveFolder);
            this.Controls.Add(this.comboBoxSaveResource);
            this.Controls.Add(this.labelSaveResource);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveEnv";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FormSaveEnv_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
