namespace jp.co.teldanex.fiscannerManager.Agent
{
    partial class FormSetToMailAddress
    {
        /// <summary>
        /// デザイナで使用する変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetToMailAddress));
            this.labelToMailAddress = new System.Windows.Forms.Label();
            this.textBoxToMailAddress = new System.Windows.Forms.TextBox();
            this.checkBoxSendScannerInfo = new System.Windows.Forms.CheckBox();
            this.checkedListBoxScannerInfo = new System.Windows.Forms.CheckedListBox();
            this.groupBoxSendScannerInfo = new System.Windows.Forms.GroupBox();
            this.panel_ScannerInfo = new System.Windows.Forms.Panel();
            this.radioButtonSendDateTrigger = new System.Windows.Forms.RadioButton();
            this.radioButtonSendScanTrigger = new System.Windows.Forms.RadioButton();
            this.labelDateInterval = new System.Windows.Forms.Label();
            this.upDownDateInterval = new System.Windows.Forms.NumericUpDown();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelSendStart = new System.Windows.Forms.Label();
            this.dateTimeStartDate = new System.Windows.Forms.DateTimePicker();
            this.labelScanInterval = new System.Windows.Forms.Label();
            this.comboBoxScanInterval = new System.Windows.Forms.ComboBox();
            this.labelThroughput = new System.Windows.Forms.Label();
            this.groupBoxSendTrigger = new System.Windows.Forms.GroupBox();
            this.panelScanTrigger = new System.Windows.Forms.Panel();
            this.labelNumberOfSheetsView = new System.Windows.Forms.Label();
            this.labelTotalThroughput = new System.Windows.Forms.Label();
            this.labelTotalNumberOfSheets = new System.Windows.Forms.Label();
            this.panelDateTrigger = new System.Windows.Forms.Panel();
            this.textBoxStartDateHijra = new System.Windows.Forms.TextBox();
            this.labelNextScheduleView = new System.Windows.Forms.Label();
            this.labelNextSchedule = new System.Windows.Forms.Label();
            this.checkBoxAddMsg = new System.Windows.Forms.CheckBox();
            this.textBoxAddMsg = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelToMailSetting = new System.Windows.Forms.Panel();
            this.buttonTestMail = new System.Windows.Forms.Button();
            this.panelAttachMsg = new System.Windows.Forms.Panel();
            this.panel_AddMsg = new System.Windows.Forms.Panel();
            this.groupBoxSendScannerInfo.SuspendLayout();
            this.panel_ScannerInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upDownDateInterval)).BeginInit();
            this.groupBoxSendTrigger.SuspendLayout();
            this.panelScanTrigger.SuspendLayout();
            this.panelDateTrigger.SuspendLayout();
            this.panelToMailSetting.SuspendLayout();
            this.panelAttachMsg.SuspendLayout();
            this.panel_AddMsg.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelToMailAddress
            // 
            this.labelToMailAddress.AccessibleDescription = null;
            this.labelToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.labelToMailAddress, "labelToMailAddress");
            this.labelToMailAddress.Font = null;
            this.labelToMailAddress.Name = "labelToMailAddress";
            // 
            // textBoxToMailAddress
            // 
            this.textBoxToMailAddress.AccessibleDescription = null;
            this.textBoxToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.textBoxToMailAddress, "textBoxToMailAddress");
            this.textBoxToMailAddress.BackgroundImage = null;
            this.textBoxToMailAddress.Font = null;
            this.textBoxToMailAddress.Name = "textBoxToMailAddress";
            // 
            // checkBoxSendScannerInfo
            // 
            this.checkBoxSendScannerInfo.AccessibleDescription = null;
            this.checkBoxSendScannerInfo.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSendScannerInfo, "checkBoxSendScannerInfo");
            this.checkBoxSendScannerInfo.BackgroundImage = null;
            this.checkBoxSendScannerInfo.Font = null;
            this.checkBoxSendScannerInfo.Name = "checkBoxSendScannerInfo";
            this.checkBoxSendScannerInfo.UseVisualStyleBackColor = true;
            this.checkBoxSendScannerInfo.CheckedChanged += new System.EventHandler(this.checkBoxSendScannerInfo_CheckedChanged);
            // 
            // checkedListBoxScannerInfo
            // 
            this.checkedListBoxScannerInfo.AccessibleDescription = null;
            this.checkedListBoxScannerInfo.AccessibleName = null;
            resources.ApplyResources(this.checkedListBoxScannerInfo, "checkedListBoxScannerInfo");
            this.checkedListBoxScannerInfo.BackgroundImage = null;
            this.checkedListBoxScannerInfo.CheckOnClick = true;
            this.checkedListBoxScannerInfo.Font = null;
            this.checkedListBoxScannerInfo.FormattingEnabled = true;
            this.checkedListBoxScannerInfo.Name = "checkedListBoxScannerInfo";
            // 
            // groupBoxSendScannerInfo
            // 
            this.groupBoxSendScannerInfo.AccessibleDescription = null;
            this.groupBoxSendScannerInfo.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSendScannerInfo, "groupBoxSendScannerInfo");
            this.groupBoxSendScannerInfo.BackgroundImage = null;
            this.groupBoxSendScannerInfo.Controls.Add(this.panel_ScannerInfo);
            this.groupBoxSendScannerInfo.Font = null;
            this.groupBoxSendScannerInfo.Name = "groupBoxSendScannerInfo";
            this.groupBoxSendScannerInfo.TabStop = false;
            // 
            // panel_ScannerInfo
            // 
            this.panel_ScannerInfo.AccessibleDescription = null;
            this.panel_ScannerInfo.AccessibleName = null;
            resources.ApplyResources(this.panel_ScannerInfo, "panel_ScannerInfo");
            this.panel_ScannerInfo.BackgroundImage = null;
            this.panel_ScannerInfo.Controls.Add(this.checkedListBoxScannerInfo);
            this.panel_ScannerInfo.Font = null;
            this.panel_ScannerInfo.Name = "panel_ScannerInfo";
            // 
            // radioButtonSendDateTrigger
            // 
            this.radioButtonSendDateTrigger.AccessibleDescription = null;
            this.radioButtonSendDateTrigger.AccessibleName = null;
            resources.ApplyResources(this.radioButtonSendDateTrigger, "radioButtonSendDateTrigger");
            this.radioButtonSendDateTrigger.BackgroundImage = null;
            this.radioButtonSendDateTrigger.Font = null;
            this.radioButtonSendDateTrigger.Name = "radioButtonSendDateTrigger";
            this.radioButtonSendDateTrigger.TabStop = true;
            this.radioButtonSendDateTrigger.UseVisualStyleBackColor = true;
            this.radioButtonSendDateTrigger.CheckedChanged += new System.EventHandler(this.radioButtonSendTrigger_CheckedChanged);
            // 
            // radioButtonSendScanTrigger
            // 
            this.radioButtonSendScanTrigger.AccessibleDescription = null;
            this.radioButtonSendScanTrigger.AccessibleName = null;
            resources.ApplyResources(this.radioButtonSendScanTrigger, "radioButtonSendScanTrigger");
            this.radioButtonSendScanTrigger.BackgroundImage = null;
            this.radioButtonSendScanTrigger.Font = null;
            this.radioButtonSendScanTrigger.Name = "radioButtonSendScanTrigger";
            this.radioButtonSendScanTrigger.TabStop = true;
            this.radioButtonSendScanTrigger.UseVisualStyleBackColor = true;
            this.radioButtonSendScanTrigger.CheckedChanged += new System.EventHandler(this.radioButtonSendTrigger_CheckedChanged);
            // 
            // labelDateInterval
            // 
            this.labelDateInterval.AccessibleDescription = null;
            this.labelDateInterval.AccessibleName = null;
            resources.ApplyResources(this.labelDateInterval, "labelDateInterval");
            this.labelDateInterval.Font = null;
            this.labelDateInterval.Name = "labelDateInterval";
            // 
            // upDownDateInterval
            // 
            this.upDownDateInterval.AccessibleDescription = null;
            this.upDownDateInterval.AccessibleName = null;
            resources.ApplyResources(this.upDownDateInterval, "upDownDateInterval");
            this.upDownDateInterval.Font = null;
            this.upDownDateInterval.Maximum = new decimal(new int[] {
            366,
            0,
            0,
            0});
            this.upDownDateInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownDateInterval.Name = "upDownDateInterval";
            this.upDownDateInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownDateInterval.ValueChanged += new System.EventHandler(this.upDownDateInterval_ValueChanged);
            this.upDownDateInterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.upDownDateInterval_KeyPress);
            // 
            // labelDate
            // 
            this.labelDate.AccessibleDescription = null;
            this.labelDate.AccessibleName = null;
            resources.ApplyResources(this.labelDate, "labelDate");
            this.labelDate.Font = null;
            this.labelDate.Name = "labelDate";
            // 
            // labelSendStart
            // 
            this.labelSendStart.AccessibleDescription = null;
            this.labelSendStart.AccessibleName = null;
            resources.ApplyResources(this.labelSendStart, "labelSendStart");
            this.labelSendStart.Font = null;
            this.labelSendStart.Name = "labelSendStart";
            // 
            // dateTimeStartDate
            // 
            this.dateTimeStartDate.AccessibleDescription = null;
            this.dateTimeStartDate.AccessibleName = null;
            resources.ApplyResources(this.dateTimeStartDate, "dateTimeStartDate");
            this.dateTimeStartDate.BackgroundImage = null;
            this.dateTimeStartDate.CalendarFont = null;
            this.dateTimeStartDate.CustomFormat = null;
            this.dateTimeStartDate.Font = null;
            this.dateTimeStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeStartDate.Name = "dateTimeStartDate";
            this.dateTimeStartDate.ValueChanged += new System.EventHandler(this.updateNextNotify);
            this.dateTimeStartDate.Leave += new System.EventHandler(this.updateNextNotify);
            this.dateTimeStartDate.Enter += new System.EventHandler(this.setMinDate);
            // 
            // labelScanInterval
            // 
            this.labelScanInterval.AccessibleDescription = null;
            this.labelScanInterval.AccessibleName = null;
            resources.ApplyResources(this.labelScanInterval, "labelScanInterval");
            this.labelScanInterval.Font = null;
            this.labelScanInterval.Name = "labelScanInterval";
            // 
            // comboBoxScanInterval
            // 
            this.comboBoxScanInterval.AccessibleDescription = null;
            this.comboBoxScanInterval.AccessibleName = null;
            resources.ApplyResources(this.comboBoxScanInterval, "comboBoxScanInterval");
            this.comboBoxScanInterval.BackgroundImage = null;
            this.comboBoxScanInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScanInterval.Font = null;
            this.comboBoxScanInterval.FormattingEnabled = true;
            this.comboBoxScanInterval.Name = "comboBoxScanInterval";
            // 
            // labelThroughput
            // 
            this.labelThroughput.AccessibleDescription = null;
            this.labelThroughput.AccessibleName = null;
            resources.ApplyResources(this.labelThroughput, "labelThroughput");
            this.labelThroughput.Font = null;
            this.labelThroughput.Name = "labelThroughput";
            // 
            // groupBoxSendTrigger
            // 
            this.groupBoxSendTrigger.AccessibleDescription = null;
            this.groupBoxSendTrigger.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSendTrigger, "groupBoxSendTrigger");
            this.groupBoxSendTrigger.BackgroundImage = null;
            this.groupBoxSendTrigger.Controls.Add(this.panelScanTrigger);
            this.groupBoxSendTrigger.Controls.Add(this.panelDateTrigger);
            this.groupBoxSendTrigger.Controls.Add(this.radioButtonSendScanTrigger);
            this.groupBoxSendTrigger.Controls.Add(this.radioButtonSendDateTrigger);
            this.groupBoxSendTrigger.Font = null;
            this.groupBoxSendTrigger.Name = "groupBoxSendTrigger";
            this.groupBoxSendTrigger.TabStop = false;
            // 
            // panelScanTrigger
            // 
            this.panelScanTrigger.AccessibleDescription = null;
            this.panelScanTrigger.AccessibleName = null;
            resources.ApplyResources(this.panelScanTrigger, "panelScanTrigger");
            this.panelScanTrigger.BackgroundImage = null;
            this.panelScanTrigger.Controls.Add(this.labelNumberOfSheetsView);
            this.panelScanTrigger.Controls.Add(this.labelTotalThroughput);
            this.panelScanTrigger.Controls.Add(this.labelThroughput);
            this.panelScanTrigger.Controls.Add(this.comboBoxScanInterval);
            this.panelScanTrigger.Controls.Add(this.labelTotalNumberOfSheets);
            this.panelScanTrigger.Controls.Add(this.labelScanInterval);
            this.panelScanTrigger.Font = null;
            this.panelScanTrigger.Name = "panelScanTrigger";
            // 
            // labelNumberOfSheetsView
            // 
            this.labelNumberOfSheetsView.AccessibleDescription = null;
            this.labelNumberOfSheetsView.AccessibleName = null;
            resources.ApplyResources(this.labelNumberOfSheetsView, "labelNumberOfSheetsView");
            this.labelNumberOfSheetsView.Font = null;
            this.labelNumberOfSheetsView.Name = "labelNumberOfSheetsView";
            // 
            // labelTotalThroughput
            // 
            this.labelTotalThroughput.AccessibleDescription = null;
            this.labelTotalThroughput.AccessibleName = null;
            resources.ApplyResources(this.labelTotalThroughput, "labelTotalThroughput");
            this.labelTotalThroughput.Font = null;
            this.labelTotalThroughput.Name = "labelTotalThroughput";
            // 
            // labelTotalNumberOfSheets
            // 
            this.labelTotalNumberOfSheets.AccessibleDescription = null;
            this.labelTotalNumberOfSheets.AccessibleName = null;
            resources.ApplyResources(this.labelTotalNumberOfSheets, "labelTotalNumberOfSheets");
            this.labelTotalNumberOfSheets.Font = null;
            this.labelTotalNumberOfSheets.Name = "labelTotalNumberOfSheets";
            // 
            // panelDateTrigger
            // 
            this.panelDateTrigger.AccessibleDescription = null;
            this.panelDateTrigger.AccessibleName = null;
            resources.ApplyResources(this.panelDateTrigger, "panelDateTrigger");
            this.panelDateTrigger.BackgroundImage = null;
            this.panelDateTrigger.Controls.Add(this.textBoxStartDateHijra);
            this.panelDateTrigger.Controls.Add(this.labelNextScheduleView);
            this.panelDateTrigger.Controls.Add(this.dateTimeStartDate);
            this.panelDateTrigger.Controls.Add(this.labelNextSchedule);
            this.panelDateTrigger.Controls.Add(this.labelSendStart);
            this.panelDateTrigger.Controls.Add(this.labelDate);
            this.panelDateTrigger.Controls.Add(this.upDownDateInterval);
            this.panelDateTrigger.Controls.Add(this.labelDateInterval);
            this.panelDateTrigger.Font = null;
            this.panelDateTrigger.Name = "panelDateTrigger";
            // 
            // textBoxStartDateHijra
            // 
            this.textBoxStartDateHijra.AccessibleDescription = null;
            this.textBoxStartDateHijra.AccessibleName = null;
            resources.ApplyResources(this.textBoxStartDateHijra, "textBoxStartDateHijra");
            this.textBoxStartDateHijra.BackgroundImage = null;
            this.textBoxStartDateHijra.Font = null;
            this.textBoxStartDateHijra.Name = "textBoxStartDateHijra";
            this.textBoxStartDateHijra.TextChanged += new System.EventHandler(this.updateNextNotify);
            // 
            // labelNextScheduleView
            // 
            this.labelNextScheduleView.AccessibleDescription = null;
            this.labelNextScheduleView.AccessibleName = null;
            resources.ApplyResources(this.labelNextScheduleView, "labelNextScheduleView");
            this.labelNextScheduleView.Font = null;
            this.labelNextScheduleView.Name = "labelNextScheduleView";
            // 
            // labelNextSchedule
            // 
            this.labelNextSchedule.AccessibleDescription = null;
            this.labelNextSchedule.AccessibleName = null;
            resources.ApplyResources(this.labelNextSchedule, "labelNextSchedule");
            this.labelNextSchedule.Font = null;
            this.labelNextSchedule.Name = "labelNextSchedule";
            // 
            // checkBoxAddMsg
            // 
            this.checkBoxAddMsg.AccessibleDescription = null;
            this.checkBoxAddMsg.AccessibleName = null;
            resources.ApplyResources(this.checkBoxAddMsg, "checkBoxAddMsg");
            this.checkBoxAddMsg.BackgroundImage = null;
            this.checkBoxAddMsg.Font = null;
            this.checkBoxAddMsg.Name = "checkBoxAddMsg";
            this.checkBoxAddMsg.UseVisualStyleBackColor = true;
            this.checkBoxAddMsg.CheckedChanged += new System.EventHandler(this.checkBoxAddMsg_CheckedChanged);
            // 
            // textBoxAddMsg
            // 
            this.textBoxAddMsg.AccessibleDescription = null;
            this.textBoxAddMsg.AccessibleName = null;
            resources.ApplyResources(this.textBoxAddMsg, "textBoxAddMsg");
            this.textBoxAddMsg.BackgroundImage = null;
            this.textBoxAddMsg.Font = null;
            this.textBoxAddMsg.Name = "textBoxAddMsg";
			this.textBoxAddMsg.Leave += new System.EventHandler(this.textBoxAddMsg_Leave);
			this.textBoxAddMsg.Enter += new System.EventHandler(this.textBoxAddMsg_Enter);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // buttonHelp
            // 
            this.buttonHelp.AccessibleDescription = null;
            this.buttonHelp.AccessibleName = null;
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.BackgroundImage = null;
            this.buttonHelp.Font = null;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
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
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelToMailSetting
            // 
            this.panelToMailSetting.AccessibleDescription = null;
            this.panelToMailSetting.AccessibleName = null;
            resources.ApplyResources(this.panelToMailSetting, "panelToMailSetting");
            this.panelToMailSetting.BackgroundImage = null;
            this.panelToMailSetting.Controls.Add(this.buttonTestMail);
            this.panelToMailSetting.Controls.Add(this.panelAttachMsg);
            this.panelToMailSetting.Controls.Add(this.checkBoxAddMsg);
            this.panelToMailSetting.Controls.Add(this.groupBoxSendTrigger);
            this.panelToMailSetting.Controls.Add(this.groupBoxSendScannerInfo);
            this.panelToMailSetting.Font = null;
            this.panelToMailSetting.Name = "panelToMailSetting";
            // 
            // buttonTestMail
            // 
            this.buttonTestMail.AccessibleDescription = null;
            this.buttonTestMail.AccessibleName = null;
            resources.ApplyResources(this.buttonTestMail, "buttonTestMail");
            this.buttonTestMail.BackgroundImage = null;
            this.buttonTestMail.Font = null;
            this.buttonTestMail.Name = "buttonTestMail";
            this.buttonTestMail.UseVisualStyleBackColor = true;
            this.buttonTestMail.Click += new System.EventHandler(this.buttonTestMail_Click);
            // 
            // panelAttachMsg
            // 
            this.panelAttachMsg.AccessibleDescription = null;
            this.panelAttachMsg.AccessibleName = null;
            resources.ApplyResources(this.panelAttachMsg, "panelAttachMsg");
            this.panelAttachMsg.BackgroundImage = null;
            this.panelAttachMsg.Controls.Add(this.panel_AddMsg);
            this.panelAttachMsg.Controls.Add(this.label1);
            this.panelAttachMsg.Font = null;
            this.panelAttachMsg.Name = "panelAttachMsg";
            // 
            // panel_AddMsg
            // 
            this.panel_AddMsg.AccessibleDescription = null;
            this.panel_AddMsg.AccessibleName = null;
            resources.ApplyResources(this.panel_AddMsg, "panel_AddMsg");
            this.panel_AddMsg.BackgroundImage = null;
            this.panel_AddMsg.Controls.Add(this.textBoxAddMsg);
            this.panel_AddMsg.Font = null;
            this.panel_AddMsg.Name = "panel_AddMsg";
            // 
            // FormSetToMailAddress
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelToMailSetting);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxSendScannerInfo);
            this.Controls.Add(this.textBoxToMailAddress);
            this.Controls.Add(this.labelToMailAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetToMailAddress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSetToMailAddress_KeyDown);
            this.groupBoxSendScannerInfo.ResumeLayout(false);
            this.panel_ScannerInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upDownDateInterval)).EndInit();
            this.groupBoxSendTrigger.ResumeLayout(false);
            this.groupBoxSendTrigger.PerformLayout();
            this.panelScanTrigger.ResumeLayout(false);
            this.panelScanTrigger.PerformLayout();
            this.panelDateTrigger.ResumeLayout(false);
            this.panelDateTrigger.PerformLayout();
            this.panelToMailSetting.ResumeLayout(false);
            this.panelToMailSetting.PerformLayout();
            this.panelAttachMsg.ResumeLayout(false);
            this.panelAttachMsg.PerformLayout();
            this.panel_AddMsg.ResumeLayout(false);
            this.panel_AddMsg.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelToMailAddress;
        private System.Windows.Forms.TextBox textBoxToMailAddress;
        private System.Windows.Forms.CheckBox checkBoxSendScannerInfo;
        private System.Windows.Forms.CheckedListBox checkedListBoxScannerInfo;
		private System.Windows.Forms.GroupBox groupBoxSendScannerInfo;
		private System.Windows.Forms.RadioButton radioButtonSendDateTrigger;
		private System.Windows.Forms.RadioButton radioButtonSendScanTrigger;
		private System.Windows.Forms.Label labelDateInterval;
        private System.Windows.Forms.NumericUpDown upDownDateInterval;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelSendStart;
        private System.Windows.Forms.DateTimePicker dateTimeStartDate;
        private System.Windows.Forms.Label labelScanInterval;
        private System.Windows.Forms.ComboBox comboBoxScanInterval;
        private System.Windows.Forms.Label labelThroughput;
        private System.Windows.Forms.GroupBox groupBoxSendTrigger;
        private System.Windows.Forms.CheckBox checkBoxAddMsg;
        private System.Windows.Forms.TextBox textBoxAddMsg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelToMailSetting;
        private System.Windows.Forms.Panel panelScanTrigger;
        private System.Windows.Forms.Panel panelDateTrigger;
        private System.Windows.Forms.Panel panelAttachMsg;
        private System.Windows.Forms.Label labelNextSchedule;
        private System.Windows.Forms.Label labelTotalNumberOfSheets;
        private System.Windows.Forms.Label labelTotalThroughput;
        private System.Windows.Forms.Label labelNumberOfSheetsView;
        private System.Windows.Forms.Label labelNextScheduleView;
        private System.Windows.Forms.Button buttonTestMail;
        private System.Windows.Forms.TextBox textBoxStartDateHijra;
        private System.Windows.Forms.Panel panel_ScannerInfo;
        private System.Windows.Forms.Panel panel_AddMsg;
    }
}
