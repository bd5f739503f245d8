namespace jp.co.teldanex.fiscannerManager.Agent
{
    partial class FormSetServ
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetServ));
            this.checkBoxServ = new System.Windows.Forms.CheckBox();
            this.labelHostName = new System.Windows.Forms.Label();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.labelPortNo = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.groupBoxProtocol = new System.Windows.Forms.GroupBox();
            this.radioButtonHttps = new System.Windows.Forms.RadioButton();
            this.radioButtonHttp = new System.Windows.Forms.RadioButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.labelPortDefault = new System.Windows.Forms.Label();
            this.panelServ = new System.Windows.Forms.Panel();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.labelRgstStatus = new System.Windows.Forms.Label();
            this.labelSrvRgstStatus = new System.Windows.Forms.Label();
            this.groupBoxUpdate = new System.Windows.Forms.GroupBox();
            this.UpDownHour = new System.Windows.Forms.NumericUpDown();
            this.buttonInstallFolder = new System.Windows.Forms.Button();
            this.labelHours = new System.Windows.Forms.Label();
            this.textBoxInstallFolder = new System.Windows.Forms.TextBox();
            this.labelRegularInterval = new System.Windows.Forms.Label();
            this.labelInstallFolder = new System.Windows.Forms.Label();
            this.checkBoxRegularConfirmUpdate = new System.Windows.Forms.CheckBox();
            this.checkBoxInstallTarget = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoApply = new System.Windows.Forms.CheckBox();
            this.groupBoxServer = new System.Windows.Forms.GroupBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.folderBrowserDialogInstallFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxProtocol.SuspendLayout();
            this.panelServ.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            this.groupBoxUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHour)).BeginInit();
            this.groupBoxServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxServ
            // 
            this.checkBoxServ.AccessibleDescription = null;
            this.checkBoxServ.AccessibleName = null;
            resources.ApplyResources(this.checkBoxServ, "checkBoxServ");
            this.checkBoxServ.BackgroundImage = null;
            this.checkBoxServ.Font = null;
            this.checkBoxServ.Name = "checkBoxServ";
            this.checkBoxServ.UseVisualStyleBackColor = true;
            this.checkBoxServ.CheckedChanged += new System.EventHandler(this.checkBoxServ_CheckedChanged);
            // 
            // labelHostName
            // 
            this.labelHostName.AccessibleDescription = null;
            this.labelHostName.AccessibleName = null;
            resources.ApplyResources(this.labelHostName, "labelHostName");
            this.labelHostName.Font = null;
            this.labelHostName.Name = "labelHostName";
            // 
            // textBoxHost
            // 
            this.textBoxHost.AccessibleDescription = null;
            this.textBoxHost.AccessibleName = null;
            resources.ApplyResources(this.textBoxHost, "textBoxHost");
            this.textBoxHost.BackgroundImage = null;
            this.textBoxHost.Font = null;
            this.textBoxHost.Name = "textBoxHost";
            // 
            // labelPortNo
            // 
            this.labelPortNo.AccessibleDescription = null;
            this.labelPortNo.AccessibleName = null;
            resources.ApplyResources(this.labelPortNo, "labelPortNo");
            this.labelPortNo.Font = null;
            this.labelPortNo.Name = "labelPortNo";
            // 
            // textBoxPort
            // 
            this.textBoxPort.AccessibleDescription = null;
            this.textBoxPort.AccessibleName = null;
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.BackgroundImage = null;
            this.textBoxPort.Font = null;
            this.textBoxPort.Name = "textBoxPort";
            // 
            // groupBoxProtocol
            // 
            this.groupBoxProtocol.AccessibleDescription = null;
            this.groupBoxProtocol.AccessibleName = null;
            resources.ApplyResources(this.groupBoxProtocol, "groupBoxProtocol");
            this.groupBoxProtocol.BackgroundImage = null;
            this.groupBoxProtocol.Controls.Add(this.radioButtonHttps);
            this.groupBoxProtocol.Controls.Add(this.radioButtonHttp);
            this.groupBoxProtocol.Font = null;
            this.groupBoxProtocol.Name = "groupBoxProtocol";
            this.groupBoxProtocol.TabStop = false;
            // 
            // radioButtonHttps
            // 
            this.radioButtonHttps.AccessibleDescription = null;
            this.radioButtonHttps.AccessibleName = null;
            resources.ApplyResources(this.radioButtonHttps, "radioButtonHttps");
            this.radioButtonHttps.BackgroundImage = null;
            this.radioButtonHttps.Font = null;
            this.radioButtonHttps.Name = "radioButtonHttps";
            this.radioButtonHttps.TabStop = true;
            this.radioButtonHttps.UseVisualStyleBackColor = true;
            // 
            // radioButtonHttp
            // 
            this.radioButtonHttp.AccessibleDescription = null;
            this.radioButtonHttp.AccessibleName = null;
            resources.ApplyResources(this.radioButtonHttp, "radioButtonHttp");
            this.radioButtonHttp.BackgroundImage = null;
            this.radioButtonHttp.Font = null;
            this.radioButtonHttp.Name = "radioButtonHttp";
            this.radioButtonHttp.TabStop = true;
            this.radioButtonHttp.UseVisualStyleBackColor = true;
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
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // labelPortDefault
            // 
            this.labelPortDefault.AccessibleDescription = null;
            this.labelPortDefault.AccessibleName = null;
            resources.ApplyResources(this.labelPortDefault, "labelPortDefault");
            this.labelPortDefault.Font = null;
            this.labelPortDefault.Name = "labelPortDefault";
            // 
            // panelServ
            // 
            this.panelServ.AccessibleDescription = null;
            this.panelServ.AccessibleName = null;
            resources.ApplyResources(this.panelServ, "panelServ");
            this.panelServ.BackgroundImage = null;
            this.panelServ.Controls.Add(this.groupBoxStatus);
            this.panelServ.Controls.Add(this.groupBoxUpdate);
            this.panelServ.Controls.Add(this.groupBoxServer);
            this.panelServ.Font = null;
            this.panelServ.Name = "panelServ";
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.AccessibleDescription = null;
            this.groupBoxStatus.AccessibleName = null;
            resources.ApplyResources(this.groupBoxStatus, "groupBoxStatus");
            this.groupBoxStatus.BackgroundImage = null;
            this.groupBoxStatus.Controls.Add(this.labelRgstStatus);
            this.groupBoxStatus.Controls.Add(this.labelSrvRgstStatus);
            this.groupBoxStatus.Font = null;
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.TabStop = false;
            // 
            // labelRgstStatus
            // 
            this.labelRgstStatus.AccessibleDescription = null;
            this.labelRgstStatus.AccessibleName = null;
            resources.ApplyResources(this.labelRgstStatus, "labelRgstStatus");
            this.labelRgstStatus.Font = null;
            this.labelRgstStatus.Name = "labelRgstStatus";
            // 
            // labelSrvRgstStatus
            // 
            this.labelSrvRgstStatus.AccessibleDescription = null;
            this.labelSrvRgstStatus.AccessibleName = null;
            resources.ApplyResources(this.labelSrvRgstStatus, "labelSrvRgstStatus");
            this.labelSrvRgstStatus.Font = null;
            this.labelSrvRgstStatus.Name = "labelSrvRgstStatus";
            // 
            // groupBoxUpdate
            // 
            this.groupBoxUpdate.AccessibleDescription = null;
            this.groupBoxUpdate.AccessibleName = null;
            resources.ApplyResources(this.groupBoxUpdate, "groupBoxUpdate");
            this.groupBoxUpdate.BackgroundImage = null;
            this.groupBoxUpdate.Controls.Add(this.UpDownHour);
            this.groupBoxUpdate.Controls.Add(this.buttonInstallFolder);
            this.groupBoxUpdate.Controls.Add(this.labelHours);
            this.groupBoxUpdate.Controls.Add(this.textBoxInstallFolder);
            this.groupBoxUpdate.Controls.Add(this.labelRegularInterval);
            this.groupBoxUpdate.Controls.Add(this.labelInstallFolder);
            this.groupBoxUpdate.Controls.Add(this.checkBoxRegularConfirmUpdate);
            this.groupBoxUpdate.Controls.Add(this.checkBoxInstallTarget);
            this.groupBoxUpdate.Controls.Add(this.checkBoxAutoApply);
            this.groupBoxUpdate.Font = null;
            this.groupBoxUpdate.Name = "groupBoxUpdate";
            this.groupBoxUpdate.TabStop = false;
            // 
            // UpDownHour
            // 
            this.UpDownHour.AccessibleDescription = null;
            this.UpDownHour.AccessibleName = null;
            resources.ApplyResources(this.UpDownHour, "UpDownHour");
            this.UpDownHour.Font = null;
            this.UpDownHour.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.UpDownHour.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UpDownHour.Name = "UpDownHour";
            this.UpDownHour.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.UpDownHour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressUpDownHour);
            // 
            // buttonInstallFolder
            // 
            this.buttonInstallFolder.AccessibleDescription = null;
            this.buttonInstallFolder.AccessibleName = null;
            resources.ApplyResources(this.buttonInstallFolder, "buttonInstallFolder");
            this.buttonInstallFolder.BackgroundImage = null;
            this.buttonInstallFolder.Font = null;
            this.buttonInstallFolder.Name = "buttonInstallFolder";
            this.buttonInstallFolder.UseVisualStyleBackColor = true;
            this.buttonInstallFolder.Click += new System.EventHandler(this.buttonInstallFolder_Click);
            // 
            // labelHours
            // 
            this.labelHours.AccessibleDescription = null;
            this.labelHours.AccessibleName = null;
            resources.ApplyResources(this.labelHours, "labelHours");
            this.labelHours.Font = null;
            this.labelHours.Name = "labelHours";
            // 
            // textBoxInstallFolder
            // 
            this.textBoxInstallFolder.AccessibleDescription = null;
            this.textBoxInstallFolder.AccessibleName = null;
            resources.ApplyResources(this.textBoxInstallFolder, "textBoxInstallFolder");
            this.textBoxInstallFolder.BackgroundImage = null;
            this.textBoxInstallFolder.Font = null;
            this.textBoxInstallFolder.Name = "textBoxInstallFolder";
            // 
            // labelRegularInterval
            // 
            this.labelRegularInterval.AccessibleDescription = null;
            this.labelRegularInterval.AccessibleName = null;
            resources.ApplyResources(this.labelRegularInterval, "labelRegularInterval");
            this.labelRegularInterval.Font = null;
            this.labelRegularInterval.Name = "labelRegularInterval";
            // 
            // labelInstallFolder
            // 
            this.labelInstallFolder.AccessibleDescription = null;
            this.labelInstallFolder.AccessibleName = null;
            resources.ApplyResources(this.labelInstallFolder, "labelInstallFolder");
            this.labelInstallFolder.Font = null;
            this.labelInstallFolder.Name = "labelInstallFolder";
            // 
            // checkBoxRegularConfirmUpdate
            // 
            this.checkBoxRegularConfirmUpdate.AccessibleDescription = null;
            this.checkBoxRegularConfirmUpdate.AccessibleName = null;
            resources.ApplyResources(this.checkBoxRegularConfirmUpdate, "checkBoxRegularConfirmUpdate");
            this.checkBoxRegularConfirmUpdate.BackgroundImage = null;
            this.checkBoxRegularConfirmUpdate.Checked = true;
            this.checkBoxRegularConfirmUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRegularConfirmUpdate.Font = null;
            this.checkBoxRegularConfirmUpdate.Name = "checkBoxRegularConfirmUpdate";
            this.checkBoxRegularConfirmUpdate.UseVisualStyleBackColor = true;
            this.checkBoxRegularConfirmUpdate.CheckedChanged += new System.EventHandler(this.checkBoxRegularConfirmUpdate_CheckedChanged);
            // 
            // checkBoxInstallTarget
            // 
            this.checkBoxInstallTarget.AccessibleDescription = null;
            this.checkBoxInstallTarget.AccessibleName = null;
            resources.ApplyResources(this.checkBoxInstallTarget, "checkBoxInstallTarget");
            this.checkBoxInstallTarget.BackgroundImage = null;
            this.checkBoxInstallTarget.Font = null;
            this.checkBoxInstallTarget.Name = "checkBoxInstallTarget";
            this.checkBoxInstallTarget.UseVisualStyleBackColor = true;
            this.checkBoxInstallTarget.CheckedChanged += new System.EventHandler(this.checkBoxInstallTarget_CheckedChanged);
            // 
            // checkBoxAutoApply
            // 
            this.checkBoxAutoApply.AccessibleDescription = null;
            this.checkBoxAutoApply.AccessibleName = null;
            resources.ApplyResources(this.checkBoxAutoApply, "checkBoxAutoApply");
            this.checkBoxAutoApply.BackgroundImage = null;
            this.checkBoxAutoApply.Checked = true;
            this.checkBoxAutoApply.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoApply.Font = null;
            this.checkBoxAutoApply.Name = "checkBoxAutoApply";
            this.checkBoxAutoApply.UseVisualStyleBackColor = true;
            // 
            // groupBoxServer
            // 
            this.groupBoxServer.AccessibleDescription = null;
            this.groupBoxServer.AccessibleName = null;
            resources.ApplyResources(this.groupBoxServer, "groupBoxServer");
            this.groupBoxServer.BackgroundImage = null;
            this.groupBoxServer.Controls.Add(this.labelPortDefault);
            this.groupBoxServer.Controls.Add(this.groupBoxProtocol);
            this.groupBoxServer.Controls.Add(this.textBoxPort);
            this.groupBoxServer.Controls.Add(this.labelPortNo);
            this.groupBoxServer.Controls.Add(this.textBoxHost);
            this.groupBoxServer.Controls.Add(this.labelHostName);
            this.groupBoxServer.Font = null;
            this.groupBoxServer.Name = "groupBoxServer";
            this.groupBoxServer.TabStop = false;
            // 
            // buttonApply
            // 
            this.buttonApply.AccessibleDescription = null;
            this.buttonApply.AccessibleName = null;
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.BackgroundImage = null;
            this.buttonApply.Font = null;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // folderBrowserDialogInstallFolder
            // 
            resources.ApplyResources(this.folderBrowserDialogInstallFolder, "folderBrowserDialogInstallFolder");
            this.folderBrowserDialogInstallFolder.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // FormSetServ
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.panelServ);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxServ);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetServ";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBoxProtocol.ResumeLayout(false);
            this.groupBoxProtocol.PerformLayout();
            this.panelServ.ResumeLayout(false);
            this.groupBoxStatus.ResumeLayout(false);
            this.groupBoxStatus.PerformLayout();
            this.groupBoxUpdate.ResumeLayout(false);
            this.groupBoxUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDownHour)).EndInit();
            this.groupBoxServer.ResumeLayout(false);
            this.groupBoxServer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxServ;
        private System.Windows.Forms.Label labelHostName;
        private System.Windows.Forms.TextBox textBoxHost;
        private System.Windows.Forms.Label labelPortNo;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.GroupBox groupBoxProtocol;
        private System.Windows.Forms.RadioButton radioButtonHttp;
        private System.Windows.Forms.RadioButton radioButtonHttps;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label labelPortDefault;
        private System.Windows.Forms.Panel panelServ;
        private System.Windows.Forms.GroupBox groupBoxServer;
        private System.Windows.Forms.CheckBox checkBoxInstallTarget;
        private System.Windows.Forms.GroupBox groupBoxUpdate;
        private System.Windows.Forms.Button buttonInstallFolder;
        private System.Windows.Forms.TextBox textBoxInstallFolder;
        private System.Windows.Forms.Label labelInstallFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogInstallFolder;
        private System.Windows.Forms.NumericUpDown UpDownHour;
        private System.Windows.Forms.Label labelHours;
        private System.Windows.Forms.Label labelRegularInterval;
        private System.Windows.Forms.CheckBox checkBoxRegularConfirmUpdate;
        private System.Windows.Forms.CheckBox checkBoxAutoApply;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.Label labelRgstStatus;
        private System.Windows.Forms.Label labelSrvRgstStatus;
        private System.Windows.Forms.Button buttonApply;
    }
}
