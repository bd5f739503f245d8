/*
 * Fills a list box with one row per scanner entry, in list order, and returns the chosen entry's
 * names. Because rows and list entries share indexes, GetSelectScanner maps the selected row
 * straight back to its entry. The caller learns the user's choice from the DialogResult set by the
 * OK and Cancel buttons.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Dialog that lets the user pick which of several connected scanners has its SOP settings
    /// exported. The list holds FMClientInfo.FMScannerInfoForSOP entries.
    /// </summary>
    public class FormSelectScanner : Form
    {
        /// <summary>
        /// Set from the constructor argument and used unchecked, so a null trace throws on the
        /// first log call.
        /// </summary>
        AMTrace trace = null;
        /// <summary>
        /// Kept so the selected row index can be mapped back to its entry.
        /// </summary>
        ArrayList scannerList;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSelectScanner;
        private System.Windows.Forms.ListBox listBoxScanner;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public FormSelectScanner(AMTrace trace, ArrayList scannerList)
        {
            string methodName = "FMFormSelectScanner.FMFormSelectScanner";
            this.trace = trace;
            this.trace.Info(methodName, string.Format("Start. Count={0}", scannerList.Count));

            this.InitializeComponent();

            // スキャナ一覧を表示
            // An external scanner's command name holds its type name and port, so it tells two
            // scanners of one type apart; the main scanner has none and shows its type name.
            this.scannerList = scannerList;
            // Each element must be an FMScannerInfoForSOP; any other type throws
            // InvalidCastException here.
            foreach (FMClientInfo.FMScannerInfoForSOP info in scannerList)
            {
                this.listBoxScanner.Items.Add(string.IsNullOrEmpty(info.ScannerCommandName) ? info.ScannerTypeName : info.ScannerCommandName);
            }
            // Preselecting the first row means OK always returns a scanner; with an empty list
            // this setter throws ArgumentOutOfRangeException.
            this.listBoxScanner.SelectedIndex = 0;

            this.trace.Info(methodName, "End.");
        }

        /// <summary>
        /// 選択されたスキャナの情報を返します。
        /// </summary>
        /// <returns>XML name, type name and command name, in the order SaveEnv reads them</returns>
        public ArrayList GetSelectScanner()
        {
            string methodName = "FMFormSelectScanner.GetSelectScanner";
            // Row i was added from entry i, so the selected index picks the matching entry.
            FMClientInfo.FMScannerInfoForSOP info = (FMClientInfo.FMScannerInfoForSOP)this.scannerList[this.listBoxScanner.SelectedIndex];
            this.trace.Info(methodName, string.Format("Selected. ScannerTypeName={0}, ScannerCommandName={1}", info.ScannerTypeName, info.ScannerCommandName));

            ArrayList selectScanner = new ArrayList();
            selectScanner.Add(info.ScannerXmlName);
            selectScanner.Add(info.ScannerTypeName);
            selectScanner.Add(info.ScannerCommandName);
            return selectScanner;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Cancel close the dialog through their DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectScanner));
            this.labelSelectScanner = new System.Windows.Forms.Label();
            this.listBoxScanner = new System.Windows.Forms.ListBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // labelSelectScanner
            //
            resources.ApplyResources(this.labelSelectScanner, "labelSelectScanner");
            this.labelSelectScanner.Name = "labelSelectScanner";
            //
            // listBoxScanner
            //
            resources.ApplyResources(this.listBoxScanner, "listBoxScanner");
            this.listBoxScanner.FormattingEnabled = true;
            this.listBoxScanner.Name = "listBoxScanner";
            //
            // buttonOK
            //
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // FormSelectScanner
            //
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listBoxScanner);
            this.Controls.Add(this.labelSelectScanner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectScanner";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
