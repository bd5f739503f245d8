namespace jp.co.teldanex.fiscannerManager.Agent
{
    partial class FormSetMail
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetMail));
            this.checkBoxMail = new System.Windows.Forms.CheckBox();
            this.groupBoxMailAddr = new System.Windows.Forms.GroupBox();
            this.panel_ToMailAddress = new System.Windows.Forms.Panel();
            this.listBoxToMailAddress = new System.Windows.Forms.ListBox();
            this.buttonDeleteToMailAddress = new System.Windows.Forms.Button();
            this.buttonEditToMailAddress = new System.Windows.Forms.Button();
            this.buttonAddToMailAddress = new System.Windows.Forms.Button();
            this.labelFromMailAddr = new System.Windows.Forms.Label();
            this.textBoxFromMailAddress = new System.Windows.Forms.TextBox();
            this.labelToMailAddr = new System.Windows.Forms.Label();
            this.groupBoxSMTPServ = new System.Windows.Forms.GroupBox();
            this.checkBoxSMTPLogin = new System.Windows.Forms.CheckBox();
            this.groupBoxSMTPLogin = new System.Windows.Forms.GroupBox();
            this.textBoxSMTPLoginPasswd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSMTPLoginUserId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSMTPPortNoDefault = new System.Windows.Forms.Label();
            this.textBoxSMTPPortNo = new System.Windows.Forms.TextBox();
            this.labelPortNo = new System.Windows.Forms.Label();
            this.textBoxSMTPHostName = new System.Windows.Forms.TextBox();
            this.labelHostName = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonTestMail = new System.Windows.Forms.Button();
            this.panelMail = new System.Windows.Forms.Panel();
            this.groupBoxCharEncode = new System.Windows.Forms.GroupBox();
            this.radioButtonEncodeUtf8 = new System.Windows.Forms.RadioButton();
            this.radioButtonEncodeAuto = new System.Windows.Forms.RadioButton();
            this.groupBoxMailAddr.SuspendLayout();
            this.panel_ToMailAddress.SuspendLayout();
            this.groupBoxSMTPServ.SuspendLayout();
            this.groupBoxSMTPLogin.SuspendLayout();
            this.panelMail.SuspendLayout();
            this.groupBoxCharEncode.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxMail
            // 
            this.checkBoxMail.AccessibleDescription = null;
            this.checkBoxMail.AccessibleName = null;
            resources.ApplyResources(this.checkBoxMail, "checkBoxMail");
            this.checkBoxMail.BackgroundImage = null;
            this.checkBoxMail.Font = null;
            this.checkBoxMail.Name = "checkBoxMail";
            this.checkBoxMail.UseVisualStyleBackColor = true;
            this.checkBoxMail.CheckedChanged += new System.EventHandler(this.checkBoxMail_CheckedChanged);
            // 
            // groupBoxMailAddr
            // 
            this.groupBoxMailAddr.AccessibleDescription = null;
            this.groupBoxMailAddr.AccessibleName = null;
            resources.ApplyResources(this.groupBoxMailAddr, "groupBoxMailAddr");
            this.groupBoxMailAddr.BackgroundImage = null;
            this.groupBoxMailAddr.Controls.Add(this.panel_ToMailAddress);
            this.groupBoxMailAddr.Controls.Add(this.buttonDeleteToMailAddress);
            this.groupBoxMailAddr.Controls.Add(this.buttonEditToMailAddress);
            this.groupBoxMailAddr.Controls.Add(this.buttonAddToMailAddress);
            this.groupBoxMailAddr.Controls.Add(this.labelFromMailAddr);
            this.groupBoxMailAddr.Controls.Add(this.textBoxFromMailAddress);
            this.groupBoxMailAddr.Controls.Add(this.labelToMailAddr);
            this.groupBoxMailAddr.Font = null;
            this.groupBoxMailAddr.Name = "groupBoxMailAddr";
            this.groupBoxMailAddr.TabStop = false;
            // 
            // panel_ToMailAddress
            // 
            this.panel_ToMailAddress.AccessibleDescription = null;
            this.panel_ToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.panel_ToMailAddress, "panel_ToMailAddress");
            this.panel_ToMailAddress.BackgroundImage = null;
            this.panel_ToMailAddress.Controls.Add(this.listBoxToMailAddress);
            this.panel_ToMailAddress.Font = null;
            this.panel_ToMailAddress.Name = "panel_ToMailAddress";
            // 
            // listBoxToMailAddress
            // 
            this.listBoxToMailAddress.AccessibleDescription = null;
            this.listBoxToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.listBoxToMailAddress, "listBoxToMailAddress");
            this.listBoxToMailAddress.BackgroundImage = null;
            this.listBoxToMailAddress.Font = null;
            this.listBoxToMailAddress.FormattingEnabled = true;
            this.listBoxToMailAddress.Name = "listBoxToMailAddress";
            this.listBoxToMailAddress.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // buttonDeleteToMailAddress
            // 
            this.buttonDeleteToMailAddress.AccessibleDescription = null;
            this.buttonDeleteToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.buttonDeleteToMailAddress, "buttonDeleteToMailAddress");
            this.buttonDeleteToMailAddress.BackgroundImage = null;
            this.buttonDeleteToMailAddress.Font = null;
            this.buttonDeleteToMailAddress.Name = "buttonDeleteToMailAddress";
            this.buttonDeleteToMailAddress.UseVisualStyleBackColor = true;
            this.buttonDeleteToMailAddress.Click += new System.EventHandler(this.buttonDeleteToMailAddress_Click);
            // 
            // buttonEditToMailAddress
            // 
            this.buttonEditToMailAddress.AccessibleDescription = null;
            this.buttonEditToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.buttonEditToMailAddress, "buttonEditToMailAddress");
            this.buttonEditToMailAddress.BackgroundImage = null;
            this.buttonEditToMailAddress.Font = null;
            this.buttonEditToMailAddress.Name = "buttonEditToMailAddress";
            this.buttonEditToMailAddress.UseVisualStyleBackColor = true;
            this.buttonEditToMailAddress.Click += new System.EventHandler(this.buttonEditToMailAddress_Click);
            // 
            // buttonAddToMailAddress
            // 
            this.buttonAddToMailAddress.AccessibleDescription = null;
            this.buttonAddToMailAddress.AccessibleName = null;
            resources.ApplyResources(this.buttonAddToMailAddress, "buttonAddToMailAddress");
            this.buttonAddToMailAddress.BackgroundImage = null;
            this.buttonAddToMailAddress.Font = null;
            this.buttonAddToMailAddress.Name = "buttonAddToMailAddress";
            this.buttonAddToMailAddress.UseVisualStyleBackColor = true;
            this.buttonAddToMailAddress.Click += new System.EventHandler(this.buttonAddToMailAddress_Click);
            // 
            // labelFromMailAddr
            // 
            this.labelFromMailAddr.AccessibleDescription = null;
            this.labelFromMailAddr.AccessibleName = null;
            resources.ApplyResources(this.labelFromMailAddr, "labelFromMailAddr");
            this.labelFromMailAddr.Font = null;
            this.labelFromMailAddr.Name = "labelFromMailAddr";
            // 
            // textBoxFromMailAddress
            // 
            this.textBoxFromMailAddress.AccessibleDescription = null;
            this.textBoxFromMailAddress.AccessibleName = null;
            resources.ApplyResources(this.textBoxFromMailAddress, "textBoxFromMailAddress");
            this.textBoxFromMailAddress.BackgroundImage = null;
            this.textBoxFromMailAddress.Font = null;
            this.textBoxFromMailAddress.Name = "textBoxFromMailAddress";
            // 
            // labelToMailAddr
            // 
            this.labelToMailAddr.AccessibleDescription = null;
            this.labelToMailAddr.AccessibleName = null;
            resources.ApplyResources(this.labelToMailAddr, "labelToMailAddr");
            this.labelToMailAddr.Font = null;
            this.labelToMailAddr.Name = "labelToMailAddr";
            // 
            // groupBoxSMTPServ
            // 
            this.groupBoxSMTPServ.AccessibleDescription = null;
            this.groupBoxSMTPServ.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSMTPServ, "groupBoxSMTPServ");
            this.groupBoxSMTPServ.BackgroundImage = null;
            this.groupBoxSMTPServ.Controls.Add(this.checkBoxSMTPLogin);
            this.groupBoxSMTPServ.Controls.Add(this.groupBoxSMTPLogin);
            this.groupBoxSMTPServ.Controls.Add(this.labelSMTPPortNoDefault);
            this.groupBoxSMTPServ.Controls.Add(this.textBoxSMTPPortNo);
            this.groupBoxSMTPServ.Controls.Add(this.labelPortNo);
            this.groupBoxSMTPServ.Controls.Add(this.textBoxSMTPHostName);
            this.groupBoxSMTPServ.Controls.Add(this.labelHostName);
            this.groupBoxSMTPServ.Font = null;
            this.groupBoxSMTPServ.Name = "groupBoxSMTPServ";
            this.groupBoxSMTPServ.TabStop = false;
            // 
            // checkBoxSMTPLogin
            // 
            this.checkBoxSMTPLogin.AccessibleDescription = null;
            this.checkBoxSMTPLogin.AccessibleName = null;
            resources.ApplyResources(this.checkBoxSMTPLogin, "checkBoxSMTPLogin");
            this.checkBoxSMTPLogin.BackgroundImage = null;
            this.checkBoxSMTPLogin.Font = null;
            this.checkBoxSMTPLogin.Name = "checkBoxSMTPLogin";
            this.checkBoxSMTPLogin.UseVisualStyleBackColor = true;
            this.checkBoxSMTPLogin.CheckedChanged += new System.EventHandler(this.checkBoxSMTPLogin_CheckedChanged);
            // 
            // groupBoxSMTPLogin
            // 
            this.groupBoxSMTPLogin.AccessibleDescription = null;
            this.groupBoxSMTPLogin.AccessibleName = null;
            resources.ApplyResources(this.groupBoxSMTPLogin, "groupBoxSMTPLogin");
            this.groupBoxSMTPLogin.BackgroundImage = null;
            this.groupBoxSMTPLogin.Controls.Add(this.textBoxSMTPLoginPasswd);
            this.groupBoxSMTPLogin.Controls.Add(this.label2);
            this.groupBoxSMTPLogin.Controls.Add(this.textBoxSMTPLoginUserId);
            this.groupBoxSMTPLogin.Controls.Add(this.label1);
            this.groupBoxSMTPLogin.Font = null;
            this.groupBoxSMTPLogin.Name = "groupBoxSMTPLogin";
            this.groupBoxSMTPLogin.TabStop = false;
            // 
            // textBoxSMTPLoginPasswd
            // 
            this.textBoxSMTPLoginPasswd.AccessibleDescription = null;
            this.textBoxSMTPLoginPasswd.AccessibleName = null;
            resources.ApplyResources(this.textBoxSMTPLoginPasswd, "textBoxSMTPLoginPasswd");
            this.textBoxSMTPLoginPasswd.BackgroundImage = null;
            this.textBoxSMTPLoginPasswd.Font = null;
            this.textBoxSMTPLoginPasswd.Name = "textBoxSMTPLoginPasswd";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // textBoxSMTPLoginUserId
            // 
            this.textBoxSMTPLoginUserId.AccessibleDescription = null;
            this.textBoxSMTPLoginUserId.AccessibleName = null;
            resources.ApplyResources(this.textBoxSMTPLoginUserId, "textBoxSMTPLoginUserId");
            this.textBoxSMTPLoginUserId.BackgroundImage = null;
            this.textBoxSMTPLoginUserId.Font = null;
            this.textBoxSMTPLoginUserId.Name = "textBoxSMTPLoginUserId";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // labelSMTPPortNoDefault
            // 
            this.labelSMTPPortNoDefault.AccessibleDescription = null;
            this.labelSMTPPortNoDefault.AccessibleName = null;
            resources.ApplyResources(this.labelSMTPPortNoDefault, "labelSMTPPortNoDefault");
            this.labelSMTPPortNoDefault.Font = null;
            this.labelSMTPPortNoDefault.Name = "labelSMTPPortNoDefault";
            // 
            // textBoxSMTPPortNo
            // 
            this.textBoxSMTPPortNo.AccessibleDescription = null;
            this.textBoxSMTPPortNo.AccessibleName = null;
            resources.ApplyResources(this.textBoxSMTPPortNo, "textBoxSMTPPortNo");
            this.textBoxSMTPPortNo.BackgroundImage = null;
            this.textBoxSMTPPortNo.Font = null;
            this.textBoxSMTPPortNo.Name = "textBoxSMTPPortNo";
            // 
            // labelPortNo
            // 
            this.labelPortNo.AccessibleDescription = null;
            this.labelPortNo.AccessibleName = null;
            resources.ApplyResources(this.labelPortNo, "labelPortNo");
            this.labelPortNo.Font = null;
            this.labelPortNo.Name = "labelPortNo";
            // 
            // textBoxSMTPHostName
            // 
            this.textBoxSMTPHostName.AccessibleDescription = null;
            this.textBoxSMTPHostName.AccessibleName = null;
            resources.ApplyResources(this.textBoxSMTPHostName, "textBoxSMTPHostName");
            this.textBoxSMTPHostName.BackgroundImage = null;
            this.textBoxSMTPHostName.Font = null;
            this.textBoxSMTPHostName.Name = "textBoxSMTPHostName";
            // 
            // labelHostName
            // 
            this.labelHostName.AccessibleDescription = null;
            this.labelHostName.AccessibleName = null;
            resources.ApplyResources(this.labelHostName, "labelHostName");
            this.labelHostName.Font = null;
            this.labelHostName.Name = "labelHostName";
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
            // panelMail
            // 
            this.panelMail.AccessibleDescription = null;
            this.panelMail.AccessibleName = null;
            resources.ApplyResources(this.panelMail, "panelMail");
            this.panelMail.BackgroundImage = null;
            this.panelMail.Controls.Add(this.groupBoxCharEncode);
            this.panelMail.Controls.Add(this.buttonTestMail);
            this.panelMail.Controls.Add(this.groupBoxSMTPServ);
            this.panelMail.Controls.Add(this.groupBoxMailAddr);
            this.panelMail.Font = null;
            this.panelMail.Name = "panelMail";
            // 
            // groupBoxCharEncode
            // 
            this.groupBoxCharEncode.AccessibleDescription = null;
            this.groupBoxCharEncode.AccessibleName = null;
            resources.ApplyResources(this.groupBoxCharEncode, "groupBoxCharEncode");
            this.groupBoxCharEncode.BackgroundImage = null;
            this.groupBoxCharEncode.Controls.Add(this.radioButtonEncodeUtf8);
            this.groupBoxCharEncode.Controls.Add(this.radioButtonEncodeAuto);
            this.groupBoxCharEncode.Font = null;
            this.groupBoxCharEncode.Name = "groupBoxCharEncode";
            this.groupBoxCharEncode.TabStop = false;
            // 
            // radioButtonEncodeUtf8
            // 
            this.radioButtonEncodeUtf8.AccessibleDescription = null;
            this.radioButtonEncodeUtf8.AccessibleName = null;
            resources.ApplyResources(this.radioButtonEncodeUtf8, "radioButtonEncodeUtf8");
            this.radioButtonEncodeUtf8.BackgroundImage = null;
            this.radioButtonEncodeUtf8.Font = null;
            this.radioButtonEncodeUtf8.Name = "radioButtonEncodeUtf8";
            this.radioButtonEncodeUtf8.TabStop = true;
            this.radioButtonEncodeUtf8.UseVisualStyleBackColor = true;
            // 
            // radioButtonEncodeAuto
            // 
            this.radioButtonEncodeAuto.AccessibleDescription = null;
            this.radioButtonEncodeAuto.AccessibleName = null;
            resources.ApplyResources(this.radioButtonEncodeAuto, "radioButtonEncodeAuto");
            this.radioButtonEncodeAuto.BackgroundImage = null;
            this.radioButtonEncodeAuto.Font = null;
            this.radioButtonEncodeAuto.Name = "radioButtonEncodeAuto";
            this.radioButtonEncodeAuto.TabStop = true;
            this.radioButtonEncodeAuto.UseVisualStyleBackColor = true;
            // 
            // FormSetMail
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelMail);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxMail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetMail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBoxMailAddr.ResumeLayout(false);
            this.groupBoxMailAddr.PerformLayout();
            this.panel_ToMailAddress.ResumeLayout(false);
            this.groupBoxSMTPServ.ResumeLayout(false);
            this.groupBoxSMTPServ.PerformLayout();
            this.groupBoxSMTPLogin.ResumeLayout(false);
            this.groupBoxSMTPLogin.PerformLayout();
            this.panelMail.ResumeLayout(false);
            this.groupBoxCharEncode.ResumeLayout(false);
            this.groupBoxCharEncode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxMail;
        private System.Windows.Forms.GroupBox groupBoxMailAddr;
        private System.Windows.Forms.Label labelToMailAddr;
        private System.Windows.Forms.Label labelFromMailAddr;
        private System.Windows.Forms.TextBox textBoxFromMailAddress;
        private System.Windows.Forms.GroupBox groupBoxSMTPServ;
        private System.Windows.Forms.Label labelSMTPPortNoDefault;
        private System.Windows.Forms.TextBox textBoxSMTPPortNo;
        private System.Windows.Forms.Label labelPortNo;
        private System.Windows.Forms.TextBox textBoxSMTPHostName;
        private System.Windows.Forms.Label labelHostName;
        private System.Windows.Forms.CheckBox checkBoxSMTPLogin;
        private System.Windows.Forms.GroupBox groupBoxSMTPLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSMTPLoginUserId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSMTPLoginPasswd;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonTestMail;
        private System.Windows.Forms.Panel panelMail;
        private System.Windows.Forms.RadioButton radioButtonEncodeUtf8;
        private System.Windows.Forms.RadioButton radioButtonEncodeAuto;
        private System.Windows.Forms.GroupBox groupBoxCharEncode;
        private System.Windows.Forms.ListBox listBoxToMailAddress;
        private System.Windows.Forms.Button buttonDeleteToMailAddress;
        private System.Windows.Forms.Button buttonEditToMailAddress;
        private System.Windows.Forms.Button buttonAddToMailAddress;
        private System.Windows.Forms.Panel panel_ToMailAddress;
    }
}
