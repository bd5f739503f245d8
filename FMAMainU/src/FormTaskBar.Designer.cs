namespace jp.co.teldanex.fiscannerManager.Agent
{
    partial class FormTaskBar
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTaskBar));
            this.notifyIconMainU = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripMainU = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuStripItem_ShowSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStripItem_ServerRetry = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStripItem_ApplyUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripMainU.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIconMainU
            // 
            this.notifyIconMainU.ContextMenuStrip = this.contextMenuStripMainU;
            resources.ApplyResources(this.notifyIconMainU, "notifyIconMainU");
            // 
            // contextMenuStripMainU
            // 
            this.contextMenuStripMainU.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuStripItem_ShowSetting,
            this.MenuStripItem_ServerRetry,
            this.MenuStripItem_ApplyUpdate});
            this.contextMenuStripMainU.Name = "contextMenuStripMainU";
            this.contextMenuStripMainU.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStripMainU.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStripMainU, "contextMenuStripMainU");
            // 
            // MenuStripItem_ShowSetting
            // 
            this.MenuStripItem_ShowSetting.Name = "MenuStripItem_ShowSetting";
            resources.ApplyResources(this.MenuStripItem_ShowSetting, "MenuStripItem_ShowSetting");
            this.MenuStripItem_ShowSetting.Click += new System.EventHandler(this.MenuStripItem_ShowSetting_Click);
            // 
            // MenuStripItem_ServerRetry
            // 
            this.MenuStripItem_ServerRetry.Name = "MenuStripItem_ServerRetry";
            resources.ApplyResources(this.MenuStripItem_ServerRetry, "MenuStripItem_ServerRetry");
            // 
            // MenuStripItem_ApplyUpdate
            // 
            this.MenuStripItem_ApplyUpdate.Name = "MenuStripItem_ApplyUpdate";
            resources.ApplyResources(this.MenuStripItem_ApplyUpdate, "MenuStripItem_ApplyUpdate");
            this.MenuStripItem_ApplyUpdate.Click += new System.EventHandler(this.MenuStripItem_ApplyUpdate_Click);
            // 
            // FormTaskBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormTaskBar";
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.FormTaskBar_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTaskBar_FormClosing);
            this.contextMenuStripMainU.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIconMainU;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMainU;
        private System.Windows.Forms.ToolStripMenuItem MenuStripItem_ShowSetting;
        private System.Windows.Forms.ToolStripMenuItem MenuStripItem_ServerRetry;
        private System.Windows.Forms.ToolStripMenuItem MenuStripItem_ApplyUpdate;
    }
}
