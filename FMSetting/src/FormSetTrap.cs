/*
 * Shows and saves the SNMP settings: whether traps are sent, to which host and community, and
 * whether the SNMP extension agent is enabled. The constructor loads stored values through
 * getSettings. ChangeMaskAll then enables the host/community panel only while the trap box is
 * checked. OK runs setSettings, which validates through CheckSetings when traps are on, and in
 * display type 1 registers or unregisters the agent and drives the SNMP service. It then writes
 * the values back and sets IsChgSetting. The test button validates the same inputs and sends a
 * fixed test trap built from the unsaved fields and the machine's inventory.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.ServiceProcess;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Properties;


namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// SNMPTrap設定クラス
    /// </summary>
    public class FormSetTrap : Form
    {
        #region テストトラップデータ

        /// <summary> デフォルトコミュニティ名 </summary>
        private const string DefaultCommunity = "public";

        /// <summary> 重要度 </summary>
        private const string Trap_ErrorMessageLevel = "Test";
        /// <summary> メッセージコード </summary>
        private const string Trap_ErrorMessageCode = "0F090000";
        /// <summary> テストメッセージ本文 </summary>
        private const string Trap_ErrorMessageBody = "This is a test message from Scanner Central Admin Agent.";
        #endregion

        /// <summary>
        /// SnmpAgentに関する設定を非表示にした場合の高さ[px]
        /// </summary>
        private const int UNVISIBLE_SNMP_AGENT_SETTING_HEIGHT = 75;

        /// <summary>
        /// [SNMP連携]設定画面トピック。
        /// [ScannerCentralAdmin]→[共通]→[SNMP連携]
        /// </summary>
        private const string HelpTopic = @"CentralAdminAgent\screen\SNMPSettings.htm";

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxTrap;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxSNMPHostName;
		private System.Windows.Forms.Label labelCommunity;
		private System.Windows.Forms.TextBox textBoxCommunity;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonTestSNMP;
        private Panel panelSNMP;
        private GroupBox groupBoxSNMPTrap;
        private GroupBox groupBoxSNMPAgent;
        private CheckBox checkBoxSNMPAgent;

        /// <summary>
        /// Becomes true only when setSettings reaches its end and writes the values. It stays false
        /// after Cancel, a failed check or a declined restart prompt, so the caller can tell
        /// whether anything was saved.
        /// </summary>
        public bool IsChgSetting = false;
        /// <summary>
        /// Logger passed to the constructor and used by every method for Start/End and error
        /// entries; it must not be null, because the constructor logs through it first.
        /// </summary>
        private AMTrace trace;

        protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose call and only if the
			// container exists.
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Designer サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetTrap));
            this.checkBoxTrap = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSNMPHostName = new System.Windows.Forms.TextBox();
            this.labelCommunity = new System.Windows.Forms.Label();
            this.textBoxCommunity = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonTestSNMP = new System.Windows.Forms.Button();
            this.panelSNMP = new System.Windows.Forms.Panel();
            this.groupBoxSNMPTrap = new System.Windows.Forms.GroupBox();
            this.groupBoxSNMPAgent = new System.Windows.Forms.GroupBox();
            this.checkBoxSNMPAgent = new System.Windows.Forms.CheckBox();
            this.panelSNMP.SuspendLayout();
            this.groupBoxSNMPTrap.SuspendLayout();
            this.groupBoxSNMPAgent.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxTrap
            // 
            this.checkBoxTrap.AccessibleDescription = null;
            this.checkBoxTrap.AccessibleName = null;
            resources.ApplyResources(this.checkBoxTrap, "checkBoxTrap");
            this.checkBoxTrap.BackgroundImage = null;
            this.checkBoxTrap.Font = null;
            this.checkBoxTrap.Name = "checkBoxTrap";
            this.checkBoxTrap.UseVisualStyleBackColor = true;
            this.checkBoxTrap.CheckedChanged += new System.EventHandler(this.checkBoxTrap_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // textBoxSNMPHostName
            // 
            this.textBoxSNMPHostName.AccessibleDescription = null;
            this.textBoxSNMPHostName.AccessibleName = null;
            resources.ApplyResources(this.textBoxSNMPHostName, "textBoxSNMPHostName");
            this.textBoxSNMPHostName.BackgroundImage = null;
            this.textBoxSNMPHostName.Font = null;
            this.textBoxSNMPHostName.Name = "textBoxSNMPHostName";
            // 
            // labelCommunity
            // 
            this.labelCommunity.AccessibleDescription = null;
            this.labelCommunity.AccessibleName = null;
            resources.ApplyResources(this.labelCommunity, "labelCommunity");
            this.labelCommunity.Font = null;
            this.labelCommunity.Name = "labelCommunity";
            // 
            // textBoxCommunity
            // 
            this.textBoxCommunity.AccessibleDescription = null;
            this.textBoxCommunity.AccessibleName = null;
            resources.ApplyResources(this.textBoxCommunity, "textBoxCommunity");
            this.textBoxCommunity.BackgroundImage = null;
            this.textBoxCommunity.Font = null;
            this.textBoxCommunity.Name = "textBoxCommunity";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.UseVisualStyleBackColor = true;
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
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // buttonTestSNMP
            // 
            this.buttonTestSNMP.AccessibleDescription = null;
            this.buttonTestSNMP.AccessibleName = null;
            resources.ApplyResources(this.buttonTestSNMP, "buttonTestSNMP");
            this.buttonTestSNMP.BackgroundImage = null;
            this.buttonTestSNMP.Font = null;
            this.buttonTestSNMP.Name = "buttonTestSNMP";
            this.buttonTestSNMP.Click += new System.EventHandler(this.buttonTestSNMP_Click);
            this.buttonTestSNMP.UseVisualStyleBackColor = true;
            // 
            // panelSNMP
            // 
            this.panelSNMP.AccessibleDescription = null;
            this.panelSNMP.AccessibleName = null;
            resources.ApplyResources(this.panelSNMP, "panelSNMP");
            this.panelSNMP.BackgroundImage = null;
            this.panelSNMP.Controls.Add(this.textBoxCommunity);
            this.panelSNMP.Controls.Add(this.buttonTestSNMP);
            this.panelSNMP.Controls.Add(this.labelCommunity);
            this.panelSNMP.Controls.Add(this.textBoxSNMPHostName);
            this.panelSNMP.Controls.Add(this.label1);
            this.panelSNMP.Font = null;
            this.panelSNMP.Name = "panelSNMP";
            // 
            // groupBoxSNMPTrap
            // 
            this.groupBoxSNMPTrap.AccessibleDescription = null;
            this.groupBoxSNMPTrap.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSNMPTrap, "groupBoxSNMPTrap");
            this.groupBoxSNMPTrap.BackgroundImage = null;
            this.groupBoxSNMPTrap.Controls.Add(this.panelSNMP);
            this.groupBoxSNMPTrap.Controls.Add(this.checkBoxTrap);
            this.groupBoxSNMPTrap.Font = null;
            this.groupBoxSNMPTrap.Name = "groupBoxSNMPTrap";
            this.groupBoxSNMPTrap.TabStop = false;
            // 
            // groupBoxSNMPAgent
            // 
            this.groupBoxSNMPAgent.AccessibleDescription = null;
            this.groupBoxSNMPAgent.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSNMPAgent, "groupBoxSNMPAgent");
            this.groupBoxSNMPAgent.BackgroundImage = null;
            this.groupBoxSNMPAgent.Controls.Add(this.checkBoxSNMPAgent);
            this.groupBoxSNMPAgent.Font = null;
            this.groupBoxSNMPAgent.Name = "groupBoxSNMPAgent";
            this.groupBoxSNMPAgent.TabStop = false;
            // 
            // checkBoxSNMPAgent
            // 
            this.checkBoxSNMPAgent.AccessibleDescription = null;
            this.checkBoxSNMPAgent.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSNMPAgent, "checkBoxSNMPAgent");
            this.checkBoxSNMPAgent.BackgroundImage = null;
            this.checkBoxSNMPAgent.Font = null;
            this.checkBoxSNMPAgent.Name = "checkBoxSNMPAgent";
            this.checkBoxSNMPAgent.UseVisualStyleBackColor = true;
            // 
            // FormSetTrap
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxSNMPAgent);
            this.Controls.Add(this.groupBoxSNMPTrap);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetTrap";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelSNMP.ResumeLayout(false);
            this.panelSNMP.PerformLayout();
            this.groupBoxSNMPTrap.ResumeLayout(false);
            this.groupBoxSNMPTrap.PerformLayout();
            this.groupBoxSNMPAgent.ResumeLayout(false);
            this.groupBoxSNMPAgent.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


        /// --------------------------------------------------
        /// <summary>
        /// Formの初期化
        /// </summary>
        /// <param name="trace">AMTraceインスタンス</param>
        /// <remarks></remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// --------------------------------------------------
        public FormSetTrap(AMTrace trace)
        {
            const string thisMethodName = "FMFormSetTrap.FMFormSetTrap";

            // AMTrace 
            this.trace = trace;
            this.trace.Info(thisMethodName, "Start.");

            // Must run before getSettings, which writes into the controls and resizes the form.
            this.InitializeComponent();

            // This also catches F1 pressed while a child control has focus, because KeyPreview is
            // set in InitializeComponent.
            this.KeyDown += new KeyEventHandler(FormSetTrap_KeyDown);

            // A failure while reading stored settings is reported but does not stop the form from
            // opening. The controls keep whatever getSettings had set before the throw, for
            // example community already set to public.
            try
            {
                // 設定値の読み込み
                getSettings();
            }
            catch (FMAException faEx)
            {
                this.trace.Error(thisMethodName, "FMAException.");
                this.trace.Exception(thisMethodName, faEx);

                string causeString = faEx.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(causeString, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Runs after loading so the panel's enabled state matches the loaded trap flag even if
            // CheckedChanged did not fire because the value did not change.
            ChangeMaskAll();

            this.trace.Info(thisMethodName, "End.");
        }

        private void FormSetTrap_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // Reuses the Help button handler so F1 and the button open the same topic.
                buttonHelp_Click(sender, e);
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the fixed topic in the agent's compiled help file, with a new control as owner
            // rather than this form.
            Help.ShowHelp(new Control(), "ScannerCentralAdminAgent.chm", HelpNavigator.Topic, HelpTopic);
        }

        /// ------------------------------------------------------
        /// <summary>
        /// OKボタンクリックイベントハンドラー。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// </remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// ------------------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            const string thisMethodName = "FMFormSetTrap.buttonOK_Click";

            trace.Info(thisMethodName, "Start.");
            // エラー時にフォーカスをあてるコントロール
            Control errControl = null;

            try
            {
                // 他画面更新中であれば、終了
                if (FMSettingUtil.IsStartedUpdate(Text, trace)) {
                    // レジストリ書込中であればメッセージを表示し、戻る。
                    return;
                }

                // False means the user cancelled the SNMP service restart prompt. Nothing was
                // written and the dialog stays open for another try or Cancel.
                if (!setSettings(out errControl)) {
                    return;
                }
            }
            catch (FMAException faEx)
            {
                this.trace.Error(thisMethodName, "FMAException.");
                this.trace.Exception(thisMethodName, faEx);

                string causeString = faEx.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(causeString, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                //フォーカス移動
                if (errControl != null) {
                    // errControl is an out parameter passed straight through setSettings into
                    // CheckSetings. The text box stored there before the rethrow is therefore
                    // visible here even though setSettings ended by exception. Errors from the
                    // service checks leave it null.
                    errControl.Focus();
                }

                return;
            }

            // Reached only on success, when all values have been written; disposing the form then
            // closes it.
            trace.Info(thisMethodName, "End. Success.");
            // OKボタン押下時
            // FormClosingイベントが実行されるので Dispose する。
            Dispose();
        }

        /// ------------------------------------------------------
        /// <summary>
        /// FormSetTrap起動処理
        /// </summary>
        /// <remarks></remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// ------------------------------------------------------
        private void getSettings()
        {
            //設定値を取得する
            textBoxCommunity.Text = DefaultCommunity;
             
            // All stored values are read first and then copied into the controls. Setting
            // checkBoxTrap.Checked can raise CheckedChanged, which updates the panel.
            FMAUserSettingXml uxSettings = new FMAUserSettingXml();
            bool bTrap = uxSettings.TrapNotification_TrapNotifyControl;
            string strSNMPHostName = uxSettings.TrapNotification_TrapAddress;
            string strCommunity = uxSettings.TrapNotification_TrapCommunity;
            bool validSnmpAgent = uxSettings.SNMPAgentSetting_ValidSnmpAgent;

            checkBoxTrap.Checked = bTrap;
            textBoxSNMPHostName.Text = strSNMPHostName;
            // The community box starts at public and is replaced only by a non-empty stored value,
            // so a null or empty stored community shows public.
            if (strCommunity != null && strCommunity.Length != 0)
            {
                textBoxCommunity.Text = strCommunity;
            }

            FMAgentSettingXml adSettings = new FMAgentSettingXml();
            // Display type 0 removes the agent section. The group is hidden, and the form and its
            // three buttons move up by 75 px. The agent flag is forced off, so setSettings later
            // stores false. The window title is left as designed.
            if (adSettings.SNMPSupportMode_DisplayType == 0) {
                groupBoxSNMPAgent.Visible = false;
                this.Height -= UNVISIBLE_SNMP_AGENT_SETTING_HEIGHT;
                buttonOK.Top -= UNVISIBLE_SNMP_AGENT_SETTING_HEIGHT;
                buttonCancel.Top -= UNVISIBLE_SNMP_AGENT_SETTING_HEIGHT;
                buttonHelp.Top -= UNVISIBLE_SNMP_AGENT_SETTING_HEIGHT;
                checkBoxSNMPAgent.Checked = false;
                return;
            }

            // For any other display type the agent section stays, the title is replaced by the
            // SNMP_Linkage resource, and the stored agent flag is shown.
            this.Text = Resources.SNMP_Linkage;
            checkBoxSNMPAgent.Checked = validSnmpAgent;
        }

        /// ------------------------------------------------------
        /// <summary>
        /// FormSetSNMPTrap内の各部品に設定されている設定値をレジストリに書き込む
        /// </summary>
        /// <param name="errControl">エラー時にフォーカスをあてるコントロール</param>
        /// <returns>「OK」ボタン押下 : true  「Cancel」ボタン押下 : false</returns>
        /// <remarks></remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// <history>
        /// Ver0.2 2012/08/20 conv_VS2008 移行
        /// </history>
        /// ------------------------------------------------------
        private bool setSettings(out Control errControl)
        {
            const string thisMethodName = "FMFormSetTrap.setSettings";
            trace.Info(thisMethodName, "Start.");
            // Cleared first, so a failure outside host validation leaves no control to focus.
            errControl = null;

            FMAUserSettingXml uxSettings = new FMAUserSettingXml(trace);
            // Host and community are validated and trimmed only while traps are on. With traps
            // off, whatever is in the boxes is stored unchecked. A validation failure throws out
            // of this method before anything is written.
            if (checkBoxTrap.Checked) {
                CheckSetings(out errControl);
            }

            // 簡易表示モードでは、設定情報のチェック、指定ホストへのコマンド送信チェックは
            // 行わない。スキャナ情報はSNMP Extension Agent でのSNMPGetにより取得する。

            FMAgentSettingXml adSettings = new FMAgentSettingXml(trace);
            // Only display type 1 touches the SNMP service and the extension-agent registration.
            // For type 0 and any other value the method goes straight to storing the values.
            if (adSettings.SNMPSupportMode_DisplayType == 1) {

                // ServiceController
                ServiceControllerStatus retstatus;
                // 簡易表示モードで、サービスが登録されていなければエラー
                // （設定値をレジストリに保存するときに、エラーが発生しないように、ここで発生させる）
                bool exist = FMACommonLib.IsExistSnmpService(trace, out retstatus);
                // A checked agent with no SNMP service fails here, before registration or any
                // value is written.
                if (this.checkBoxSNMPAgent.Checked && !exist) {
                    trace.Info(thisMethodName, "Not exist SNMP Sevice.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ErrorOccuredByDetailMessage, FMACommonLib.GetResource("ErrMsg_NotInstallSNMPService", Thread.CurrentThread.CurrentCulture));
                }

                // サービスが、有効かつ実行中で、GUI側で指定した値（有効にする／無効にする）が
                // それとは逆の値になった場合は再起動が必要なので、ダイアログで確認する。

                if (exist && retstatus == ServiceControllerStatus.Running) {
                    DialogResult res;
                    trace.Info(thisMethodName, "Show [AskRebootSnmpAgent] message.");
                    // This prompt appears whenever the service exists and is running, whatever the
                    // agent checkbox says. Cancel returns false before registration and before any
                    // value is stored.
                    res = AMUtil.ShowLocalizedMessageBox(Resources.AskRebootSnmpAgent, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (res == DialogResult.Cancel) {
                        trace.Info(thisMethodName, "End. return=false");
                        return false;
                    }
                }

                // sysORTableにレジストリを登録／削除
                if (checkBoxSNMPAgent.Checked) {
                    // Registration follows the checkbox in both directions, so unchecking removes
                    // an earlier registration.
                    FMACommonLib.RegistSnmpExtensionAgent(trace);
                }
                else {
                    FMACommonLib.UnRegistSnmpExtensionAgent(trace);
                }

                // 起動や停止の必要があるかもしれないので、レジストリ書き込みの前に行う。
                FMACommonLib.OperateSNMPService(
                    checkBoxSNMPAgent.Checked,
                    trace);
            }

            // レジストリ操作
            uxSettings.TrapNotification_TrapAddress = this.textBoxSNMPHostName.Text;
            // These stores run only after every earlier step succeeded. An exception from
            // registration or service handling skips them, and IsChgSetting stays false.
            uxSettings.TrapNotification_TrapCommunity = this.textBoxCommunity.Text;
            uxSettings.TrapNotification_TrapNotifyControl = this.checkBoxTrap.Checked;
            uxSettings.SNMPAgentSetting_ValidSnmpAgent = this.checkBoxSNMPAgent.Checked;

            IsChgSetting = true;

            trace.Info(thisMethodName, "End. return=true");
            return true;
        }

        private void CheckSetings(out Control errControl)
        {
            const string thisMethodName = "FMFormSetTrap.CheckSetings";

            trace.Info(thisMethodName, "Start.");
            errControl = null;

            // The trimmed text is written back so the box and the later save use the same value;
            // for example, "  host " becomes "host".
            string hostName = this.textBoxSNMPHostName.Text.Trim();
            this.textBoxSNMPHostName.Text = hostName;
            try
            {
                FMSettingUtil.CheckHostName(hostName, trace);
            }
            catch (FMAException )
            {
                // The failing box is recorded in the out parameter before the exception is
                // rethrown, so callers can focus it after catching.
                errControl = this.textBoxSNMPHostName;
                throw;
            }

            string community = this.textBoxCommunity.Text.Trim();
            this.textBoxCommunity.Text = community;
            // An empty or all-space community becomes public, so after validation the community
            // box is never blank.
            if (string.IsNullOrEmpty(community))
            {
                this.textBoxCommunity.Text = DefaultCommunity;
            }
        }

        /// ------------------------------------------------------
        /// <summary>
        /// FormSetTrap内の、TrapありかTrapなしのチェックボックスの状態によってコントロールの活性化
        /// 非活性化を行う
        /// </summary>
        /// <remarks>
        /// </remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// ------------------------------------------------------
        private void ChangeMaskAll()
		{
			// The panel holds the host, community and test controls, so disabling it also blocks
			// sending a test trap while traps are off.
			if (checkBoxTrap.Checked)
			{
                panelSNMP.Enabled = true;
			}
			else
			{
                panelSNMP.Enabled = false;
			}
		}

		private void checkBoxTrap_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the panel's enabled state in step with every change of the trap checkbox.
			ChangeMaskAll();
		}

        /// ------------------------------------------------------
        /// <summary>
        /// テストトラップ送信ボタンクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>
        /// </remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// ------------------------------------------------------
        private void buttonTestSNMP_Click(object sender, EventArgs e)
        {
            const string thisMethodName = "FMFormSetTrap.buttonTestSNMP_Click";

            trace.Info(thisMethodName, "Start.");
            // エラー時にフォーカスをあてるコントロール
            Control errControl = null;

            // The whole form is disabled while validating and sending so that no second test or OK
            // can start. Both the error path and the normal path re-enable it.
            this.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Validation here also trims the boxes and may put public into an empty community,
                // which changes what OK later saves.
                CheckSetings(out errControl);
            }
            catch (FMAException faEx)
            {
                this.trace.Error(thisMethodName, "FMAException : CheckSettings");
                this.trace.Exception(thisMethodName, faEx);

                string causeString = faEx.GetCauseString();
                AMUtil.ShowLocalizedMessageBox(causeString, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                //フォーカス移動
                this.Enabled = true;
                if (errControl != null)
                {
                    errControl.Focus();
                }
                return;
            }

            // ExecSendTrap handles its own FMAException and shows the result, so execution
            // continues to re-enable the form whether or not sending worked.
            ExecSendTrap();

            this.Enabled = true;

            trace.Info(thisMethodName, "End : Success.");

        }

        /// ------------------------------------------------------
        /// <summary>
        /// テストトラップ送信メソッド
        /// </summary>
        /// <remarks></remarks>
        /// <history>
        /// Ver0.1 新規作成
        /// </history>
        /// <history>
        /// Ver0.2 2012/08/10 conv_VS2008 移行
        /// </history>
        /// ------------------------------------------------------
        private void ExecSendTrap()
        {
            const string thisMethodName = "FMFormSetTrap.ExecSendTrap";

            trace.Info(thisMethodName, "Start.");
            //イベント発生日時：現在時刻

            FMATrap trap = new FMATrap();
            // The trap is built from the current, possibly unsaved, box contents, so a test can be
            // sent before pressing OK.
            trap.NotifyControl = checkBoxTrap.Checked;
            trap.SNMPAddress = textBoxSNMPHostName.Text;
            trap.SNMPCommunity = textBoxCommunity.Text;

            try
            {
                FMClientInfo fmClient = new FMClientInfo(trace);
                AMInventory invt = fmClient.GetInventory(false);
                // The timestamp is formatted with en-US so the text does not depend on the user's
                // regional settings.
                CultureInfo ci = new CultureInfo("en-US");
                trap.EventDateTime = DateTime.Now.ToString(ci);
                ci.ClearCachedData();

                // Computer and scanner fields come from the local inventory read just above.
                trap.ComputerName = invt.invBase.Name;
                trap.ComputerIPAddress = invt.invBase.IpAddress.ToString();
                trap.ScannerType = invt.invBase.ScannerTypeName;
                trap.ScannerProductName = invt.invBase.ScannerRealName;
                trap.ScannerSerialNumber = invt.invBase.SerialNo;

                // A fixed level, code and body mark this as a test trap rather than a real scanner
                // event.
                trap.ErrorMessageLevel = Trap_ErrorMessageLevel;
                trap.ErrorMessageCode = Trap_ErrorMessageCode;
                trap.ErrorMessageBody = Trap_ErrorMessageBody;

                trap.SendTrap();

                // 「トラップ通知を送信しました。」をメッセージボックスで表示
                string arg1 = Resources.SendTestTrapOK;
                // Shown only when SendTrap returns without throwing.
                AMUtil.ShowLocalizedMessageBox(arg1, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (FMAException ee)
            {
                this.trace.Error(thisMethodName, "FMAException : Send test trap.");
                this.trace.Exception(thisMethodName, ee);

                string causeString = ee.GetCauseString();
                // Failures from reading the inventory or sending are shown here and not rethrown,
                // so buttonTestSNMP_Click continues after an FMAException.
                AMUtil.ShowLocalizedMessageBox(causeString, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }
    }
}
