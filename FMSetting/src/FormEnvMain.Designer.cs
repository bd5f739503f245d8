namespace jp.co.teldanex.fiscannerManager.Agent
{
	partial class FormEnvMain
	{
		/// <summary>
		/// Designer 変数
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEnvMain));
			this.groupSet = new System.Windows.Forms.GroupBox();
			this.buttonSetTrap = new System.Windows.Forms.Button();
			this.labelSetTrap = new System.Windows.Forms.Label();
			this.buttonSetMail = new System.Windows.Forms.Button();
			this.labelSetMain = new System.Windows.Forms.Label();
			this.buttonSetServ = new System.Windows.Forms.Button();
			this.labelSetServ = new System.Windows.Forms.Label();
			this.groupExp = new System.Windows.Forms.GroupBox();
			this.buttonSave = new System.Windows.Forms.Button();
			this.labelSave = new System.Windows.Forms.Label();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.ToolStripMenuItemFileTop = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemHelpTop = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.groupSet.SuspendLayout();
			this.groupExp.SuspendLayout();
			this.menuStripMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupSet
			// 
			this.groupSet.AccessibleDescription = null;
			this.groupSet.AccessibleName = null;
			resources.ApplyResources(this.groupSet, "groupSet");
			this.groupSet.BackgroundImage = null;
			this.groupSet.Controls.Add(this.buttonSetTrap);
			this.groupSet.Controls.Add(this.labelSetTrap);
			this.groupSet.Controls.Add(this.buttonSetMail);
			this.groupSet.Controls.Add(this.labelSetMain);
			this.groupSet.Controls.Add(this.buttonSetServ);
			this.groupSet.Controls.Add(this.labelSetServ);
			this.groupSet.Font = null;
			this.groupSet.Name = "groupSet";
			this.groupSet.TabStop = false;
			// 
			// buttonSetTrap
			// 
			this.buttonSetTrap.AccessibleDescription = null;
			this.buttonSetTrap.AccessibleName = null;
			resources.ApplyResources(this.buttonSetTrap, "buttonSetTrap");
			this.buttonSetTrap.BackgroundImage = null;
			this.buttonSetTrap.Font = null;
			this.buttonSetTrap.Name = "buttonSetTrap";
			this.buttonSetTrap.UseVisualStyleBackColor = true;
			this.buttonSetTrap.Click += new System.EventHandler(this.buttonSetTrap_Click);
			// 
			// labelSetTrap
			// 
			this.labelSetTrap.AccessibleDescription = null;
			this.labelSetTrap.AccessibleName = null;
			resources.ApplyResources(this.labelSetTrap, "labelSetTrap");
			this.labelSetTrap.Font = null;
			this.labelSetTrap.Name = "labelSetTrap";
			// 
			// buttonSetMail
			// 
			this.buttonSetMail.AccessibleDescription = null;
			this.buttonSetMail.AccessibleName = null;
			resources.ApplyResources(this.buttonSetMail, "buttonSetMail");
			this.buttonSetMail.BackgroundImage = null;
			this.buttonSetMail.Font = null;
			this.buttonSetMail.Name = "buttonSetMail";
			this.buttonSetMail.UseVisualStyleBackColor = true;
			this.buttonSetMail.Click += new System.EventHandler(this.buttonSetMail_Click);
			// 
			// labelSetMain
			// 
			this.labelSetMain.AccessibleDescription = null;
			this.labelSetMain.AccessibleName = null;
			resources.ApplyResources(this.labelSetMain, "labelSetMain");
			this.labelSetMain.Font = null;
			this.labelSetMain.Name = "labelSetMain";
			// 
			// buttonSetServ
			// 
			this.buttonSetServ.AccessibleDescription = null;
			this.buttonSetServ.AccessibleName = null;
			resources.ApplyResources(this.buttonSetServ, "buttonSetServ");
			this.buttonSetServ.BackgroundImage = null;
			this.buttonSetServ.Font = null;
			this.buttonSetServ.Name = "buttonSetServ";
			this.buttonSetServ.UseVisualStyleBackColor = true;
			this.buttonSetServ.Click += new System.EventHandler(this.buttonSetServ_Click);
			// 
			// labelSetServ
			// 
			this.labelSetServ.AccessibleDescription = null;
			this.labelSetServ.AccessibleName = null;
			resources.ApplyResources(this.labelSetServ, "labelSetServ");
			this.labelSetServ.Font = null;
			this.labelSetServ.Name = "labelSetServ";
			// 
			// groupExp
			// 
			this.groupExp.AccessibleDescription = null;
			this.groupExp.AccessibleName = null;
			resources.ApplyResources(this.groupExp, "groupExp");
			this.groupExp.BackgroundImage = null;
			this.groupExp.Controls.Add(this.buttonSave);
			this.groupExp.Controls.Add(this.labelSave);
			this.groupExp.Font = null;
			this.groupExp.Name = "groupExp";
			this.groupExp.TabStop = false;
			// 
			// buttonSave
			// 
			this.buttonSave.AccessibleDescription = null;
			this.buttonSave.AccessibleName = null;
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.BackgroundImage = null;
			this.buttonSave.Font = null;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// labelSave
			// 
			this.labelSave.AccessibleDescription = null;
			this.labelSave.AccessibleName = null;
			resources.ApplyResources(this.labelSave, "labelSave");
			this.labelSave.Font = null;
			this.labelSave.Name = "labelSave";
			// 
			// menuStripMain
			// 
			this.menuStripMain.AccessibleDescription = null;
			this.menuStripMain.AccessibleName = null;
			resources.ApplyResources(this.menuStripMain, "menuStripMain");
			this.menuStripMain.BackgroundImage = null;
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFileTop,
            this.ToolStripMenuItemHelpTop});
			this.menuStripMain.Name = "menuStripMain";
			// 
			// ToolStripMenuItemFileTop
			// 
			this.ToolStripMenuItemFileTop.AccessibleDescription = null;
			this.ToolStripMenuItemFileTop.AccessibleName = null;
			resources.ApplyResources(this.ToolStripMenuItemFileTop, "ToolStripMenuItemFileTop");
			this.ToolStripMenuItemFileTop.BackgroundImage = null;
			this.ToolStripMenuItemFileTop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemClose});
			this.ToolStripMenuItemFileTop.Name = "ToolStripMenuItemFileTop";
			this.ToolStripMenuItemFileTop.ShortcutKeyDisplayString = null;
			// 
			// ToolStripMenuItemClose
			// 
			this.ToolStripMenuItemClose.AccessibleDescription = null;
			this.ToolStripMenuItemClose.AccessibleName = null;
			resources.ApplyResources(this.ToolStripMenuItemClose, "ToolStripMenuItemClose");
			this.ToolStripMenuItemClose.BackgroundImage = null;
			this.ToolStripMenuItemClose.Name = "ToolStripMenuItemClose";
			this.ToolStripMenuItemClose.ShortcutKeyDisplayString = null;
			this.ToolStripMenuItemClose.Click += new System.EventHandler(this.ToolStripMenuItemClose_Click);
			// 
			// ToolStripMenuItemHelpTop
			// 
			this.ToolStripMenuItemHelpTop.AccessibleDescription = null;
			this.ToolStripMenuItemHelpTop.AccessibleName = null;
			resources.ApplyResources(this.ToolStripMenuItemHelpTop, "ToolStripMenuItemHelpTop");
			this.ToolStripMenuItemHelpTop.BackgroundImage = null;
			this.ToolStripMenuItemHelpTop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemHelp,
            this.ToolStripMenuItemVersion});
			this.ToolStripMenuItemHelpTop.Name = "ToolStripMenuItemHelpTop";
			this.ToolStripMenuItemHelpTop.ShortcutKeyDisplayString = null;
			// 
			// ToolStripMenuItemHelp
			// 
			this.ToolStripMenuItemHelp.AccessibleDescription = null;
			this.ToolStripMenuItemHelp.AccessibleName = null;
			resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
			this.ToolStripMenuItemHelp.BackgroundImage = null;
			this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
			this.ToolStripMenuItemHelp.Click += new System.EventHandler(this.ToolStripMenuItemHelp_Click);
			// 
			// ToolStripMenuItemVersion
			// 
			this.ToolStripMenuItemVersion.AccessibleDescription = null;
			this.ToolStripMenuItemVersion.AccessibleName = null;
			resources.ApplyResources(this.ToolStripMenuItemVersion, "ToolStripMenuItemVersion");
			this.ToolStripMenuItemVersion.BackgroundImage = null;
			this.ToolStripMenuItemVersion.Name = "ToolStripMenuItemVersion";
			this.ToolStripMenuItemVersion.ShortcutKeyDisplayString = null;
			this.ToolStripMenuItemVersion.Click += new System.EventHandler(this.ToolStripMenuItemVersion_Click);
			// 
			// FormEnvMain
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.groupExp);
			this.Controls.Add(this.groupSet);
			this.Controls.Add(this.menuStripMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStripMain;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEnvMain";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetEnvMain_FormClosing);
			this.groupSet.ResumeLayout(false);
			this.groupSet.PerformLayout();
			this.groupExp.ResumeLayout(false);
			this.groupExp.PerformLayout();
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.GroupBox groupSet;
		private System.Windows.Forms.Button buttonSetServ;
		private System.Windows.Forms.Label labelSetServ;
		private System.Windows.Forms.Label labelSetMain;
		private System.Windows.Forms.Button buttonSetMail;
		private System.Windows.Forms.Button buttonSetTrap;
		private System.Windows.Forms.Label labelSetTrap;
		private System.Windows.Forms.GroupBox groupExp;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Label labelSave;
		private System.Windows.Forms.MenuStrip menuStripMain;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelpTop;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemVersion;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFileTop;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemClose;
	}
}
