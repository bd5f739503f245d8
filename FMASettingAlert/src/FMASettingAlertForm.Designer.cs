namespace jp.co.teldanex.fiscannerManager.Agent
{
    partial class FMASettingAlertForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMASettingAlertForm));
            this.groupBox_ErrorList = new System.Windows.Forms.GroupBox();
            this.groupBox_DetectionJam = new System.Windows.Forms.GroupBox();
            this.checkBox_DetectionJam_SendServer = new System.Windows.Forms.CheckBox();
            this.label_ErrorLevel1 = new System.Windows.Forms.Label();
            this.comboBox_DetectionJam = new System.Windows.Forms.ComboBox();
            this.checkBox_DetectionJam_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_DetectionJam_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_OpenCover = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel2 = new System.Windows.Forms.Label();
            this.comboBox_OpenCover = new System.Windows.Forms.ComboBox();
            this.checkBox_OpenCover_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_OpenCover_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_OpenCover_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_NoPaper = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel3 = new System.Windows.Forms.Label();
            this.comboBox_NoPaper = new System.Windows.Forms.ComboBox();
            this.checkBox_NoPaper_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_NoPaper_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_NoPaper_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_MultFeed = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel4 = new System.Windows.Forms.Label();
            this.comboBox_MultFeed = new System.Windows.Forms.ComboBox();
            this.checkBox_MultFeed_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_MultFeed_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_MultFeed_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_DirtSensor = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel5 = new System.Windows.Forms.Label();
            this.comboBox_DirtSensor = new System.Windows.Forms.ComboBox();
            this.checkBox_DirtSensor_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_DirtSensor_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_DirtSensor_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_UnInstallationInk = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel6 = new System.Windows.Forms.Label();
            this.comboBox_UninstallationInk = new System.Windows.Forms.ComboBox();
            this.checkBox_UninstallationInk_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_UninstallationInk_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_UninstallationInk_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_DataShortage = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel7 = new System.Windows.Forms.Label();
            this.comboBox_DataShortage = new System.Windows.Forms.ComboBox();
            this.checkBox_DataShortage_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_DataShortage_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_DataShortage_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_LockError = new System.Windows.Forms.GroupBox();
            this.label_ErrorLevel11 = new System.Windows.Forms.Label();
            this.comboBox_LockError = new System.Windows.Forms.ComboBox();
            this.checkBox_LockError_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_LockError_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_LockError_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_ConsumableInfomation = new System.Windows.Forms.GroupBox();
            this.groupBox_InkStatus_ReplaceInk = new System.Windows.Forms.GroupBox();
            this.checkBox_ReplaceInk_SendTrap = new System.Windows.Forms.CheckBox();
            this.checkBox_ReplaceInk_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_ReplaceInk_SendServer = new System.Windows.Forms.CheckBox();
            this.groupBox_RollerStatus_ReplaceRoller = new System.Windows.Forms.GroupBox();
            this.checkBox_ReplaceRoller_SendTrap = new System.Windows.Forms.CheckBox();
            this.checkBox_ReplaceRoller_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_ReplaceRoller_SendServer = new System.Windows.Forms.CheckBox();
            this.groupBox_InkStatus = new System.Windows.Forms.GroupBox();
            this.checkBox_InkStatus_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_InkStatus_SendMail = new System.Windows.Forms.CheckBox();
            this.checkBox_InkStatus_SendTrap = new System.Windows.Forms.CheckBox();
            this.groupBox_RollerStatus = new System.Windows.Forms.GroupBox();
            this.comboBox_RollerStatus_SendServer = new System.Windows.Forms.ComboBox();
            this.label_SendCondition3 = new System.Windows.Forms.Label();
            this.checkBox_RollerStatus_SendServer = new System.Windows.Forms.CheckBox();
            this.comboBox_RollerStatus_SendTrap = new System.Windows.Forms.ComboBox();
            this.checkBox_RollerStatus_SendMail = new System.Windows.Forms.CheckBox();
            this.label_SendCondition2 = new System.Windows.Forms.Label();
            this.checkBox_RollerStatus_SendTrap = new System.Windows.Forms.CheckBox();
            this.comboBox_RollerStatus_SendMail = new System.Windows.Forms.ComboBox();
            this.label_SendCondition1 = new System.Windows.Forms.Label();
            this.groupBox_MaintenanceInformation = new System.Windows.Forms.GroupBox();
            this.groupBox_MaintenancePartStatus = new System.Windows.Forms.GroupBox();
            this.checkBox_MaintenanceInformation_SendServer = new System.Windows.Forms.CheckBox();
            this.checkBox_MaintenanceInformation_SendTrap = new System.Windows.Forms.CheckBox();
            this.checkBox_MaintenanceInformation_SendMail = new System.Windows.Forms.CheckBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Default = new System.Windows.Forms.Button();
            this.label_Title = new System.Windows.Forms.Label();
            this.groupBox_ErrorList.SuspendLayout();
            this.groupBox_DetectionJam.SuspendLayout();
            this.groupBox_OpenCover.SuspendLayout();
            this.groupBox_NoPaper.SuspendLayout();
            this.groupBox_MultFeed.SuspendLayout();
            this.groupBox_DirtSensor.SuspendLayout();
            this.groupBox_UnInstallationInk.SuspendLayout();
            this.groupBox_DataShortage.SuspendLayout();
            this.groupBox_LockError.SuspendLayout();
            this.groupBox_ConsumableInfomation.SuspendLayout();
            this.groupBox_InkStatus_ReplaceInk.SuspendLayout();
            this.groupBox_RollerStatus_ReplaceRoller.SuspendLayout();
            this.groupBox_InkStatus.SuspendLayout();
            this.groupBox_RollerStatus.SuspendLayout();
            this.groupBox_MaintenanceInformation.SuspendLayout();
            this.groupBox_MaintenancePartStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ErrorList
            // 
            this.groupBox_ErrorList.Controls.Add(this.groupBox_DetectionJam);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_OpenCover);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_NoPaper);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_MultFeed);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_DirtSensor);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_UnInstallationInk);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_DataShortage);
            this.groupBox_ErrorList.Controls.Add(this.groupBox_LockError);
            resources.ApplyResources(this.groupBox_ErrorList, "groupBox_ErrorList");
            this.groupBox_ErrorList.Name = "groupBox_ErrorList";
            this.groupBox_ErrorList.TabStop = false;
            // 
            // groupBox_DetectionJam
            // 
            this.groupBox_DetectionJam.Controls.Add(this.checkBox_DetectionJam_SendServer);
            this.groupBox_DetectionJam.Controls.Add(this.label_ErrorLevel1);
            this.groupBox_DetectionJam.Controls.Add(this.comboBox_DetectionJam);
            this.groupBox_DetectionJam.Controls.Add(this.checkBox_DetectionJam_SendMail);
            this.groupBox_DetectionJam.Controls.Add(this.checkBox_DetectionJam_SendTrap);
            resources.ApplyResources(this.groupBox_DetectionJam, "groupBox_DetectionJam");
            this.groupBox_DetectionJam.Name = "groupBox_DetectionJam";
            this.groupBox_DetectionJam.TabStop = false;
            // 
            // checkBox_DetectionJam_SendServer
            // 
            resources.ApplyResources(this.checkBox_DetectionJam_SendServer, "checkBox_DetectionJam_SendServer");
            this.checkBox_DetectionJam_SendServer.Name = "checkBox_DetectionJam_SendServer";
            this.checkBox_DetectionJam_SendServer.UseVisualStyleBackColor = true;
            // 
            // label_ErrorLevel1
            // 
            resources.ApplyResources(this.label_ErrorLevel1, "label_ErrorLevel1");
            this.label_ErrorLevel1.Name = "label_ErrorLevel1";
            // 
            // comboBox_DetectionJam
            // 
            this.comboBox_DetectionJam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DetectionJam.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_DetectionJam, "comboBox_DetectionJam");
            this.comboBox_DetectionJam.Name = "comboBox_DetectionJam";
            // 
            // checkBox_DetectionJam_SendMail
            // 
            resources.ApplyResources(this.checkBox_DetectionJam_SendMail, "checkBox_DetectionJam_SendMail");
            this.checkBox_DetectionJam_SendMail.Name = "checkBox_DetectionJam_SendMail";
            this.checkBox_DetectionJam_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_DetectionJam_SendTrap
            // 
            resources.ApplyResources(this.checkBox_DetectionJam_SendTrap, "checkBox_DetectionJam_SendTrap");
            this.checkBox_DetectionJam_SendTrap.Name = "checkBox_DetectionJam_SendTrap";
            this.checkBox_DetectionJam_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_OpenCover
            // 
            this.groupBox_OpenCover.Controls.Add(this.label_ErrorLevel2);
            this.groupBox_OpenCover.Controls.Add(this.comboBox_OpenCover);
            this.groupBox_OpenCover.Controls.Add(this.checkBox_OpenCover_SendServer);
            this.groupBox_OpenCover.Controls.Add(this.checkBox_OpenCover_SendMail);
            this.groupBox_OpenCover.Controls.Add(this.checkBox_OpenCover_SendTrap);
            resources.ApplyResources(this.groupBox_OpenCover, "groupBox_OpenCover");
            this.groupBox_OpenCover.Name = "groupBox_OpenCover";
            this.groupBox_OpenCover.TabStop = false;
            // 
            // label_ErrorLevel2
            // 
            resources.ApplyResources(this.label_ErrorLevel2, "label_ErrorLevel2");
            this.label_ErrorLevel2.Name = "label_ErrorLevel2";
            // 
            // comboBox_OpenCover
            // 
            this.comboBox_OpenCover.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_OpenCover.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_OpenCover, "comboBox_OpenCover");
            this.comboBox_OpenCover.Name = "comboBox_OpenCover";
            // 
            // checkBox_OpenCover_SendServer
            // 
            resources.ApplyResources(this.checkBox_OpenCover_SendServer, "checkBox_OpenCover_SendServer");
            this.checkBox_OpenCover_SendServer.Name = "checkBox_OpenCover_SendServer";
            this.checkBox_OpenCover_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_OpenCover_SendMail
            // 
            resources.ApplyResources(this.checkBox_OpenCover_SendMail, "checkBox_OpenCover_SendMail");
            this.checkBox_OpenCover_SendMail.Name = "checkBox_OpenCover_SendMail";
            this.checkBox_OpenCover_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_OpenCover_SendTrap
            // 
            resources.ApplyResources(this.checkBox_OpenCover_SendTrap, "checkBox_OpenCover_SendTrap");
            this.checkBox_OpenCover_SendTrap.Name = "checkBox_OpenCover_SendTrap";
            this.checkBox_OpenCover_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_NoPaper
            // 
            this.groupBox_NoPaper.Controls.Add(this.label_ErrorLevel3);
            this.groupBox_NoPaper.Controls.Add(this.comboBox_NoPaper);
            this.groupBox_NoPaper.Controls.Add(this.checkBox_NoPaper_SendServer);
            this.groupBox_NoPaper.Controls.Add(this.checkBox_NoPaper_SendMail);
            this.groupBox_NoPaper.Controls.Add(this.checkBox_NoPaper_SendTrap);
            resources.ApplyResources(this.groupBox_NoPaper, "groupBox_NoPaper");
            this.groupBox_NoPaper.Name = "groupBox_NoPaper";
            this.groupBox_NoPaper.TabStop = false;
            // 
            // label_ErrorLevel3
            // 
            resources.ApplyResources(this.label_ErrorLevel3, "label_ErrorLevel3");
            this.label_ErrorLevel3.Name = "label_ErrorLevel3";
            // 
            // comboBox_NoPaper
            // 
            this.comboBox_NoPaper.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NoPaper.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_NoPaper, "comboBox_NoPaper");
            this.comboBox_NoPaper.Name = "comboBox_NoPaper";
            // 
            // checkBox_NoPaper_SendServer
            // 
            resources.ApplyResources(this.checkBox_NoPaper_SendServer, "checkBox_NoPaper_SendServer");
            this.checkBox_NoPaper_SendServer.Name = "checkBox_NoPaper_SendServer";
            this.checkBox_NoPaper_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_NoPaper_SendMail
            // 
            resources.ApplyResources(this.checkBox_NoPaper_SendMail, "checkBox_NoPaper_SendMail");
            this.checkBox_NoPaper_SendMail.Name = "checkBox_NoPaper_SendMail";
            this.checkBox_NoPaper_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_NoPaper_SendTrap
            // 
            resources.ApplyResources(this.checkBox_NoPaper_SendTrap, "checkBox_NoPaper_SendTrap");
            this.checkBox_NoPaper_SendTrap.Name = "checkBox_NoPaper_SendTrap";
            this.checkBox_NoPaper_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_MultFeed
            // 
            this.groupBox_MultFeed.Controls.Add(this.label_ErrorLevel4);
            this.groupBox_MultFeed.Controls.Add(this.comboBox_MultFeed);
            this.groupBox_MultFeed.Controls.Add(this.checkBox_MultFeed_SendServer);
            this.groupBox_MultFeed.Controls.Add(this.checkBox_MultFeed_SendMail);
            this.groupBox_MultFeed.Controls.Add(this.checkBox_MultFeed_SendTrap);
            resources.ApplyResources(this.groupBox_MultFeed, "groupBox_MultFeed");
            this.groupBox_MultFeed.Name = "groupBox_MultFeed";
            this.groupBox_MultFeed.TabStop = false;
            // 
            // label_ErrorLevel4
            // 
            resources.ApplyResources(this.label_ErrorLevel4, "label_ErrorLevel4");
            this.label_ErrorLevel4.Name = "label_ErrorLevel4";
            // 
            // comboBox_MultFeed
            // 
            this.comboBox_MultFeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_MultFeed.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_MultFeed, "comboBox_MultFeed");
            this.comboBox_MultFeed.Name = "comboBox_MultFeed";
            // 
            // checkBox_MultFeed_SendServer
            // 
            resources.ApplyResources(this.checkBox_MultFeed_SendServer, "checkBox_MultFeed_SendServer");
            this.checkBox_MultFeed_SendServer.Name = "checkBox_MultFeed_SendServer";
            this.checkBox_MultFeed_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_MultFeed_SendMail
            // 
            resources.ApplyResources(this.checkBox_MultFeed_SendMail, "checkBox_MultFeed_SendMail");
            this.checkBox_MultFeed_SendMail.Name = "checkBox_MultFeed_SendMail";
            this.checkBox_MultFeed_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_MultFeed_SendTrap
            // 
            resources.ApplyResources(this.checkBox_MultFeed_SendTrap, "checkBox_MultFeed_SendTrap");
            this.checkBox_MultFeed_SendTrap.Name = "checkBox_MultFeed_SendTrap";
            this.checkBox_MultFeed_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_DirtSensor
            // 
            this.groupBox_DirtSensor.Controls.Add(this.label_ErrorLevel5);
            this.groupBox_DirtSensor.Controls.Add(this.comboBox_DirtSensor);
            this.groupBox_DirtSensor.Controls.Add(this.checkBox_DirtSensor_SendServer);
            this.groupBox_DirtSensor.Controls.Add(this.checkBox_DirtSensor_SendMail);
            this.groupBox_DirtSensor.Controls.Add(this.checkBox_DirtSensor_SendTrap);
            resources.ApplyResources(this.groupBox_DirtSensor, "groupBox_DirtSensor");
            this.groupBox_DirtSensor.Name = "groupBox_DirtSensor";
            this.groupBox_DirtSensor.TabStop = false;
            // 
            // label_ErrorLevel5
            // 
            resources.ApplyResources(this.label_ErrorLevel5, "label_ErrorLevel5");
            this.label_ErrorLevel5.Name = "label_ErrorLevel5";
            // 
            // comboBox_DirtSensor
            // 
            this.comboBox_DirtSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DirtSensor.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_DirtSensor, "comboBox_DirtSensor");
            this.comboBox_DirtSensor.Name = "comboBox_DirtSensor";
            // 
            // checkBox_DirtSensor_SendServer
            // 
            resources.ApplyResources(this.checkBox_DirtSensor_SendServer, "checkBox_DirtSensor_SendServer");
            this.checkBox_DirtSensor_SendServer.Name = "checkBox_DirtSensor_SendServer";
            this.checkBox_DirtSensor_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_DirtSensor_SendMail
            // 
            resources.ApplyResources(this.checkBox_DirtSensor_SendMail, "checkBox_DirtSensor_SendMail");
            this.checkBox_DirtSensor_SendMail.Name = "checkBox_DirtSensor_SendMail";
            this.checkBox_DirtSensor_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_DirtSensor_SendTrap
            // 
            resources.ApplyResources(this.checkBox_DirtSensor_SendTrap, "checkBox_DirtSensor_SendTrap");
            this.checkBox_DirtSensor_SendTrap.Name = "checkBox_DirtSensor_SendTrap";
            this.checkBox_DirtSensor_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_UnInstallationInk
            // 
            this.groupBox_UnInstallationInk.Controls.Add(this.label_ErrorLevel6);
            this.groupBox_UnInstallationInk.Controls.Add(this.comboBox_UninstallationInk);
            this.groupBox_UnInstallationInk.Controls.Add(this.checkBox_UninstallationInk_SendServer);
            this.groupBox_UnInstallationInk.Controls.Add(this.checkBox_UninstallationInk_SendMail);
            this.groupBox_UnInstallationInk.Controls.Add(this.checkBox_UninstallationInk_SendTrap);
            resources.ApplyResources(this.groupBox_UnInstallationInk, "groupBox_UnInstallationInk");
            this.groupBox_UnInstallationInk.Name = "groupBox_UnInstallationInk";
            this.groupBox_UnInstallationInk.TabStop = false;
            // 
            // label_ErrorLevel6
            // 
            resources.ApplyResources(this.label_ErrorLevel6, "label_ErrorLevel6");
            this.label_ErrorLevel6.Name = "label_ErrorLevel6";
            // 
            // comboBox_UninstallationInk
            // 
            this.comboBox_UninstallationInk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_UninstallationInk.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_UninstallationInk, "comboBox_UninstallationInk");
            this.comboBox_UninstallationInk.Name = "comboBox_UninstallationInk";
            // 
            // checkBox_UninstallationInk_SendServer
            // 
            resources.ApplyResources(this.checkBox_UninstallationInk_SendServer, "checkBox_UninstallationInk_SendServer");
            this.checkBox_UninstallationInk_SendServer.Name = "checkBox_UninstallationInk_SendServer";
            this.checkBox_UninstallationInk_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_UninstallationInk_SendMail
            // 
            resources.ApplyResources(this.checkBox_UninstallationInk_SendMail, "checkBox_UninstallationInk_SendMail");
            this.checkBox_UninstallationInk_SendMail.Name = "checkBox_UninstallationInk_SendMail";
            this.checkBox_UninstallationInk_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_UninstallationInk_SendTrap
            // 
            resources.ApplyResources(this.checkBox_UninstallationInk_SendTrap, "checkBox_UninstallationInk_SendTrap");
            this.checkBox_UninstallationInk_SendTrap.Name = "checkBox_UninstallationInk_SendTrap";
            this.checkBox_UninstallationInk_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_DataShortage
            // 
            this.groupBox_DataShortage.Controls.Add(this.label_ErrorLevel7);
            this.groupBox_DataShortage.Controls.Add(this.comboBox_DataShortage);
            this.groupBox_DataShortage.Controls.Add(this.checkBox_DataShortage_SendServer);
            this.groupBox_DataShortage.Controls.Add(this.checkBox_DataShortage_SendMail);
            this.groupBox_DataShortage.Controls.Add(this.checkBox_DataShortage_SendTrap);
            resources.ApplyResources(this.groupBox_DataShortage, "groupBox_DataShortage");
            this.groupBox_DataShortage.Name = "groupBox_DataShortage";
            this.groupBox_DataShortage.TabStop = false;
            // 
            // label_ErrorLevel7
            // 
            resources.ApplyResources(this.label_ErrorLevel7, "label_ErrorLevel7");
            this.label_ErrorLevel7.Name = "label_ErrorLevel7";
            // 
            // comboBox_DataShortage
            // 
            this.comboBox_DataShortage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DataShortage.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_DataShortage, "comboBox_DataShortage");
            this.comboBox_DataShortage.Name = "comboBox_DataShortage";
            // 
            // checkBox_DataShortage_SendServer
            // 
            resources.ApplyResources(this.checkBox_DataShortage_SendServer, "checkBox_DataShortage_SendServer");
            this.checkBox_DataShortage_SendServer.Name = "checkBox_DataShortage_SendServer";
            this.checkBox_DataShortage_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_DataShortage_SendMail
            // 
            resources.ApplyResources(this.checkBox_DataShortage_SendMail, "checkBox_DataShortage_SendMail");
            this.checkBox_DataShortage_SendMail.Name = "checkBox_DataShortage_SendMail";
            this.checkBox_DataShortage_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_DataShortage_SendTrap
            // 
            resources.ApplyResources(this.checkBox_DataShortage_SendTrap, "checkBox_DataShortage_SendTrap");
            this.checkBox_DataShortage_SendTrap.Name = "checkBox_DataShortage_SendTrap";
            this.checkBox_DataShortage_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_LockError
            // 
            this.groupBox_LockError.Controls.Add(this.label_ErrorLevel11);
            this.groupBox_LockError.Controls.Add(this.comboBox_LockError);
            this.groupBox_LockError.Controls.Add(this.checkBox_LockError_SendServer);
            this.groupBox_LockError.Controls.Add(this.checkBox_LockError_SendMail);
            this.groupBox_LockError.Controls.Add(this.checkBox_LockError_SendTrap);
            resources.ApplyResources(this.groupBox_LockError, "groupBox_LockError");
            this.groupBox_LockError.Name = "groupBox_LockError";
            this.groupBox_LockError.TabStop = false;
            // 
            // label_ErrorLevel11
            // 
            resources.ApplyResources(this.label_ErrorLevel11, "label_ErrorLevel11");
            this.label_ErrorLevel11.Name = "label_ErrorLevel11";
            // 
            // comboBox_LockError
            // 
            this.comboBox_LockError.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_LockError.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_LockError, "comboBox_LockError");
            this.comboBox_LockError.Name = "comboBox_LockError";
            // 
            // checkBox_LockError_SendServer
            // 
            resources.ApplyResources(this.checkBox_LockError_SendServer, "checkBox_LockError_SendServer");
            this.checkBox_LockError_SendServer.Name = "checkBox_LockError_SendServer";
            this.checkBox_LockError_SendServer.UseVisualStyleBackColor = true;
            this.checkBox_LockError_SendServer.Click += new System.EventHandler(this.checkBox_LockError_SendServer_Click);
            // 
            // checkBox_LockError_SendMail
            // 
            resources.ApplyResources(this.checkBox_LockError_SendMail, "checkBox_LockError_SendMail");
            this.checkBox_LockError_SendMail.Name = "checkBox_LockError_SendMail";
            this.checkBox_LockError_SendMail.UseVisualStyleBackColor = true;
            this.checkBox_LockError_SendMail.Click += new System.EventHandler(this.checkBox_LockError_SendMail_Click);
            // 
            // checkBox_LockError_SendTrap
            // 
            resources.ApplyResources(this.checkBox_LockError_SendTrap, "checkBox_LockError_SendTrap");
            this.checkBox_LockError_SendTrap.Name = "checkBox_LockError_SendTrap";
            this.checkBox_LockError_SendTrap.UseVisualStyleBackColor = true;
            this.checkBox_LockError_SendTrap.Click += new System.EventHandler(this.checkBox_LockError_SendTrap_Click);
            // 
            // groupBox_ConsumableInfomation
            // 
            this.groupBox_ConsumableInfomation.Controls.Add(this.groupBox_InkStatus_ReplaceInk);
            this.groupBox_ConsumableInfomation.Controls.Add(this.groupBox_RollerStatus_ReplaceRoller);
            this.groupBox_ConsumableInfomation.Controls.Add(this.groupBox_InkStatus);
            this.groupBox_ConsumableInfomation.Controls.Add(this.groupBox_RollerStatus);
            resources.ApplyResources(this.groupBox_ConsumableInfomation, "groupBox_ConsumableInfomation");
            this.groupBox_ConsumableInfomation.Name = "groupBox_ConsumableInfomation";
            this.groupBox_ConsumableInfomation.TabStop = false;
            // 
            // groupBox_InkStatus_ReplaceInk
            // 
            this.groupBox_InkStatus_ReplaceInk.Controls.Add(this.checkBox_ReplaceInk_SendTrap);
            this.groupBox_InkStatus_ReplaceInk.Controls.Add(this.checkBox_ReplaceInk_SendMail);
            this.groupBox_InkStatus_ReplaceInk.Controls.Add(this.checkBox_ReplaceInk_SendServer);
            resources.ApplyResources(this.groupBox_InkStatus_ReplaceInk, "groupBox_InkStatus_ReplaceInk");
            this.groupBox_InkStatus_ReplaceInk.Name = "groupBox_InkStatus_ReplaceInk";
            this.groupBox_InkStatus_ReplaceInk.TabStop = false;
            // 
            // checkBox_ReplaceInk_SendTrap
            // 
            resources.ApplyResources(this.checkBox_ReplaceInk_SendTrap, "checkBox_ReplaceInk_SendTrap");
            this.checkBox_ReplaceInk_SendTrap.Name = "checkBox_ReplaceInk_SendTrap";
            this.checkBox_ReplaceInk_SendTrap.UseVisualStyleBackColor = true;
            // 
            // checkBox_ReplaceInk_SendMail
            // 
            resources.ApplyResources(this.checkBox_ReplaceInk_SendMail, "checkBox_ReplaceInk_SendMail");
            this.checkBox_ReplaceInk_SendMail.Name = "checkBox_ReplaceInk_SendMail";
            this.checkBox_ReplaceInk_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_ReplaceInk_SendServer
            // 
            resources.ApplyResources(this.checkBox_ReplaceInk_SendServer, "checkBox_ReplaceInk_SendServer");
            this.checkBox_ReplaceInk_SendServer.Name = "checkBox_ReplaceInk_SendServer";
            this.checkBox_ReplaceInk_SendServer.UseVisualStyleBackColor = true;
            // 
            // groupBox_RollerStatus_ReplaceRoller
            // 
            this.groupBox_RollerStatus_ReplaceRoller.Controls.Add(this.checkBox_ReplaceRoller_SendTrap);
            this.groupBox_RollerStatus_ReplaceRoller.Controls.Add(this.checkBox_ReplaceRoller_SendMail);
            this.groupBox_RollerStatus_ReplaceRoller.Controls.Add(this.checkBox_ReplaceRoller_SendServer);
            resources.ApplyResources(this.groupBox_RollerStatus_ReplaceRoller, "groupBox_RollerStatus_ReplaceRoller");
            this.groupBox_RollerStatus_ReplaceRoller.Name = "groupBox_RollerStatus_ReplaceRoller";
            this.groupBox_RollerStatus_ReplaceRoller.TabStop = false;
            // 
            // checkBox_ReplaceRoller_SendTrap
            // 
            resources.ApplyResources(this.checkBox_ReplaceRoller_SendTrap, "checkBox_ReplaceRoller_SendTrap");
            this.checkBox_ReplaceRoller_SendTrap.Name = "checkBox_ReplaceRoller_SendTrap";
            this.checkBox_ReplaceRoller_SendTrap.UseVisualStyleBackColor = true;
            // 
            // checkBox_ReplaceRoller_SendMail
            // 
            resources.ApplyResources(this.checkBox_ReplaceRoller_SendMail, "checkBox_ReplaceRoller_SendMail");
            this.checkBox_ReplaceRoller_SendMail.Name = "checkBox_ReplaceRoller_SendMail";
            this.checkBox_ReplaceRoller_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_ReplaceRoller_SendServer
            // 
            resources.ApplyResources(this.checkBox_ReplaceRoller_SendServer, "checkBox_ReplaceRoller_SendServer");
            this.checkBox_ReplaceRoller_SendServer.Name = "checkBox_ReplaceRoller_SendServer";
            this.checkBox_ReplaceRoller_SendServer.UseVisualStyleBackColor = true;
            // 
            // groupBox_InkStatus
            // 
            this.groupBox_InkStatus.Controls.Add(this.checkBox_InkStatus_SendServer);
            this.groupBox_InkStatus.Controls.Add(this.checkBox_InkStatus_SendMail);
            this.groupBox_InkStatus.Controls.Add(this.checkBox_InkStatus_SendTrap);
            resources.ApplyResources(this.groupBox_InkStatus, "groupBox_InkStatus");
            this.groupBox_InkStatus.Name = "groupBox_InkStatus";
            this.groupBox_InkStatus.TabStop = false;
            // 
            // checkBox_InkStatus_SendServer
            // 
            resources.ApplyResources(this.checkBox_InkStatus_SendServer, "checkBox_InkStatus_SendServer");
            this.checkBox_InkStatus_SendServer.Name = "checkBox_InkStatus_SendServer";
            this.checkBox_InkStatus_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_InkStatus_SendMail
            // 
            resources.ApplyResources(this.checkBox_InkStatus_SendMail, "checkBox_InkStatus_SendMail");
            this.checkBox_InkStatus_SendMail.Name = "checkBox_InkStatus_SendMail";
            this.checkBox_InkStatus_SendMail.UseVisualStyleBackColor = true;
            // 
            // checkBox_InkStatus_SendTrap
            // 
            resources.ApplyResources(this.checkBox_InkStatus_SendTrap, "checkBox_InkStatus_SendTrap");
            this.checkBox_InkStatus_SendTrap.Name = "checkBox_InkStatus_SendTrap";
            this.checkBox_InkStatus_SendTrap.UseVisualStyleBackColor = true;
            // 
            // groupBox_RollerStatus
            // 
            this.groupBox_RollerStatus.Controls.Add(this.comboBox_RollerStatus_SendServer);
            this.groupBox_RollerStatus.Controls.Add(this.label_SendCondition3);
            this.groupBox_RollerStatus.Controls.Add(this.checkBox_RollerStatus_SendServer);
            this.groupBox_RollerStatus.Controls.Add(this.comboBox_RollerStatus_SendTrap);
            this.groupBox_RollerStatus.Controls.Add(this.checkBox_RollerStatus_SendMail);
            this.groupBox_RollerStatus.Controls.Add(this.label_SendCondition2);
            this.groupBox_RollerStatus.Controls.Add(this.checkBox_RollerStatus_SendTrap);
            this.groupBox_RollerStatus.Controls.Add(this.comboBox_RollerStatus_SendMail);
            this.groupBox_RollerStatus.Controls.Add(this.label_SendCondition1);
            resources.ApplyResources(this.groupBox_RollerStatus, "groupBox_RollerStatus");
            this.groupBox_RollerStatus.Name = "groupBox_RollerStatus";
            this.groupBox_RollerStatus.TabStop = false;
            // 
            // comboBox_RollerStatus_SendServer
            // 
            this.comboBox_RollerStatus_SendServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RollerStatus_SendServer.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_RollerStatus_SendServer, "comboBox_RollerStatus_SendServer");
            this.comboBox_RollerStatus_SendServer.Name = "comboBox_RollerStatus_SendServer";
            // 
            // label_SendCondition3
            // 
            resources.ApplyResources(this.label_SendCondition3, "label_SendCondition3");
            this.label_SendCondition3.Name = "label_SendCondition3";
            // 
            // checkBox_RollerStatus_SendServer
            // 
            resources.ApplyResources(this.checkBox_RollerStatus_SendServer, "checkBox_RollerStatus_SendServer");
            this.checkBox_RollerStatus_SendServer.Name = "checkBox_RollerStatus_SendServer";
            this.checkBox_RollerStatus_SendServer.UseVisualStyleBackColor = true;
            this.checkBox_RollerStatus_SendServer.Click += new System.EventHandler(this.checkBox_RollerStatus_SendServer_Click);
            // 
            // comboBox_RollerStatus_SendTrap
            // 
            this.comboBox_RollerStatus_SendTrap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RollerStatus_SendTrap.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_RollerStatus_SendTrap, "comboBox_RollerStatus_SendTrap");
            this.comboBox_RollerStatus_SendTrap.Name = "comboBox_RollerStatus_SendTrap";
            // 
            // checkBox_RollerStatus_SendMail
            // 
            resources.ApplyResources(this.checkBox_RollerStatus_SendMail, "checkBox_RollerStatus_SendMail");
            this.checkBox_RollerStatus_SendMail.Name = "checkBox_RollerStatus_SendMail";
            this.checkBox_RollerStatus_SendMail.UseVisualStyleBackColor = true;
            this.checkBox_RollerStatus_SendMail.Click += new System.EventHandler(this.checkBox_RollerStatus_SendMail_Click);
            // 
            // label_SendCondition2
            // 
            resources.ApplyResources(this.label_SendCondition2, "label_SendCondition2");
            this.label_SendCondition2.Name = "label_SendCondition2";
            // 
            // checkBox_RollerStatus_SendTrap
            // 
            resources.ApplyResources(this.checkBox_RollerStatus_SendTrap, "checkBox_RollerStatus_SendTrap");
            this.checkBox_RollerStatus_SendTrap.Name = "checkBox_RollerStatus_SendTrap";
            this.checkBox_RollerStatus_SendTrap.UseVisualStyleBackColor = true;
            this.checkBox_RollerStatus_SendTrap.Click += new System.EventHandler(this.checkBox_RollerStatus_SendTrap_Click);
            // 
            // comboBox_RollerStatus_SendMail
            // 
            this.comboBox_RollerStatus_SendMail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RollerStatus_SendMail.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_RollerStatus_SendMail, "comboBox_RollerStatus_SendMail");
            this.comboBox_RollerStatus_SendMail.Name = "comboBox_RollerStatus_SendMail";
            // 
            // label_SendCondition1
            // 
            resources.ApplyResources(this.label_SendCondition1, "label_SendCondition1");
            this.label_SendCondition1.Name = "label_SendCondition1";
            // 
            // groupBox_MaintenanceInformation
            // 
            this.groupBox_MaintenanceInformation.Controls.Add(this.groupBox_MaintenancePartStatus);
            resources.ApplyResources(this.groupBox_MaintenanceInformation, "groupBox_MaintenanceInformation");
            this.groupBox_MaintenanceInformation.Name = "groupBox_MaintenanceInformation";
            this.groupBox_MaintenanceInformation.TabStop = false;
            // 
            // groupBox_MaintenancePartStatus
            // 
            this.groupBox_MaintenancePartStatus.Controls.Add(this.checkBox_MaintenanceInformation_SendServer);
            this.groupBox_MaintenancePartStatus.Controls.Add(this.checkBox_MaintenanceInformation_SendTrap);
            this.groupBox_MaintenancePartStatus.Controls.Add(this.checkBox_MaintenanceInformation_SendMail);
            resources.ApplyResources(this.groupBox_MaintenancePartStatus, "groupBox_MaintenancePartStatus");
            this.groupBox_MaintenancePartStatus.Name = "groupBox_MaintenancePartStatus";
            this.groupBox_MaintenancePartStatus.TabStop = false;
            // 
            // checkBox_MaintenanceInformation_SendServer
            // 
            resources.ApplyResources(this.checkBox_MaintenanceInformation_SendServer, "checkBox_MaintenanceInformation_SendServer");
            this.checkBox_MaintenanceInformation_SendServer.Name = "checkBox_MaintenanceInformation_SendServer";
            this.checkBox_MaintenanceInformation_SendServer.UseVisualStyleBackColor = true;
            // 
            // checkBox_MaintenanceInformation_SendTrap
            // 
            resources.ApplyResources(this.checkBox_MaintenanceInformation_SendTrap, "checkBox_MaintenanceInformation_SendTrap");
            this.checkBox_MaintenanceInformation_SendTrap.Name = "checkBox_MaintenanceInformation_SendTrap";
            this.checkBox_MaintenanceInformation_SendTrap.UseVisualStyleBackColor = true;
            // 
            // checkBox_MaintenanceInformation_SendMail
            // 
            resources.ApplyResources(this.checkBox_MaintenanceInformation_SendMail, "checkBox_MaintenanceInformation_SendMail");
            this.checkBox_MaintenanceInformation_SendMail.Name = "checkBox_MaintenanceInformation_SendMail";
            this.checkBox_MaintenanceInformation_SendMail.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Default
            // 
            resources.ApplyResources(this.button_Default, "button_Default");
            this.button_Default.Name = "button_Default";
            this.button_Default.UseVisualStyleBackColor = true;
            this.button_Default.Click += new System.EventHandler(this.button_Default_Click);
            // 
            // label_Title
            // 
            resources.ApplyResources(this.label_Title, "label_Title");
            this.label_Title.Name = "label_Title";
            // 
            // FMASettingAlertForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Default);
            this.Controls.Add(this.groupBox_MaintenanceInformation);
            this.Controls.Add(this.groupBox_ConsumableInfomation);
            this.Controls.Add(this.groupBox_ErrorList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FMASettingAlertForm";
            this.groupBox_ErrorList.ResumeLayout(false);
            this.groupBox_DetectionJam.ResumeLayout(false);
            this.groupBox_DetectionJam.PerformLayout();
            this.groupBox_OpenCover.ResumeLayout(false);
            this.groupBox_OpenCover.PerformLayout();
            this.groupBox_NoPaper.ResumeLayout(false);
            this.groupBox_NoPaper.PerformLayout();
            this.groupBox_MultFeed.ResumeLayout(false);
            this.groupBox_MultFeed.PerformLayout();
            this.groupBox_DirtSensor.ResumeLayout(false);
            this.groupBox_DirtSensor.PerformLayout();
            this.groupBox_UnInstallationInk.ResumeLayout(false);
            this.groupBox_UnInstallationInk.PerformLayout();
            this.groupBox_DataShortage.ResumeLayout(false);
            this.groupBox_DataShortage.PerformLayout();
            this.groupBox_LockError.ResumeLayout(false);
            this.groupBox_LockError.PerformLayout();
            this.groupBox_ConsumableInfomation.ResumeLayout(false);
            this.groupBox_InkStatus_ReplaceInk.ResumeLayout(false);
            this.groupBox_InkStatus_ReplaceInk.PerformLayout();
            this.groupBox_RollerStatus_ReplaceRoller.ResumeLayout(false);
            this.groupBox_RollerStatus_ReplaceRoller.PerformLayout();
            this.groupBox_InkStatus.ResumeLayout(false);
            this.groupBox_InkStatus.PerformLayout();
            this.groupBox_RollerStatus.ResumeLayout(false);
            this.groupBox_RollerStatus.PerformLayout();
            this.groupBox_MaintenanceInformation.ResumeLayout(false);
            this.groupBox_MaintenancePartStatus.ResumeLayout(false);
            this.groupBox_MaintenancePartStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_ErrorList;
        private System.Windows.Forms.CheckBox checkBox_DirtSensor_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_DirtSensor_SendMail;
        private System.Windows.Forms.CheckBox checkBox_DirtSensor_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel5;
        private System.Windows.Forms.ComboBox comboBox_DirtSensor;
        private System.Windows.Forms.CheckBox checkBox_LockError_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_LockError_SendMail;
        private System.Windows.Forms.CheckBox checkBox_LockError_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel11;
        private System.Windows.Forms.ComboBox comboBox_LockError;
        private System.Windows.Forms.CheckBox checkBox_DataShortage_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_DataShortage_SendMail;
        private System.Windows.Forms.CheckBox checkBox_DataShortage_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel7;
        private System.Windows.Forms.ComboBox comboBox_DataShortage;
        private System.Windows.Forms.CheckBox checkBox_UninstallationInk_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_UninstallationInk_SendMail;
        private System.Windows.Forms.CheckBox checkBox_UninstallationInk_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel6;
        private System.Windows.Forms.ComboBox comboBox_UninstallationInk;
        private System.Windows.Forms.CheckBox checkBox_MultFeed_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_MultFeed_SendMail;
        private System.Windows.Forms.CheckBox checkBox_MultFeed_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel4;
        private System.Windows.Forms.ComboBox comboBox_MultFeed;
        private System.Windows.Forms.CheckBox checkBox_NoPaper_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_NoPaper_SendMail;
        private System.Windows.Forms.CheckBox checkBox_NoPaper_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel3;
        private System.Windows.Forms.ComboBox comboBox_NoPaper;
        private System.Windows.Forms.CheckBox checkBox_OpenCover_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_OpenCover_SendMail;
        private System.Windows.Forms.CheckBox checkBox_OpenCover_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel2;
        private System.Windows.Forms.ComboBox comboBox_OpenCover;
        private System.Windows.Forms.CheckBox checkBox_DetectionJam_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_DetectionJam_SendMail;
        private System.Windows.Forms.CheckBox checkBox_DetectionJam_SendServer;
        private System.Windows.Forms.Label label_ErrorLevel1;
        private System.Windows.Forms.ComboBox comboBox_DetectionJam;
        private System.Windows.Forms.GroupBox groupBox_ConsumableInfomation;
        private System.Windows.Forms.GroupBox groupBox_InkStatus;
        private System.Windows.Forms.CheckBox checkBox_InkStatus_SendServer;
        private System.Windows.Forms.CheckBox checkBox_InkStatus_SendMail;
        private System.Windows.Forms.CheckBox checkBox_InkStatus_SendTrap;
        private System.Windows.Forms.GroupBox groupBox_RollerStatus;
        private System.Windows.Forms.ComboBox comboBox_RollerStatus_SendServer;
        private System.Windows.Forms.Label label_SendCondition3;
        private System.Windows.Forms.CheckBox checkBox_RollerStatus_SendServer;
        private System.Windows.Forms.ComboBox comboBox_RollerStatus_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_RollerStatus_SendMail;
        private System.Windows.Forms.Label label_SendCondition2;
        private System.Windows.Forms.CheckBox checkBox_RollerStatus_SendTrap;
        private System.Windows.Forms.ComboBox comboBox_RollerStatus_SendMail;
        private System.Windows.Forms.Label label_SendCondition1;
        private System.Windows.Forms.GroupBox groupBox_MaintenanceInformation;
        private System.Windows.Forms.CheckBox checkBox_MaintenanceInformation_SendServer;
        private System.Windows.Forms.CheckBox checkBox_MaintenanceInformation_SendMail;
        private System.Windows.Forms.CheckBox checkBox_MaintenanceInformation_SendTrap;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Default;
        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.GroupBox groupBox_MaintenancePartStatus;
        private System.Windows.Forms.GroupBox groupBox_RollerStatus_ReplaceRoller;
        private System.Windows.Forms.CheckBox checkBox_ReplaceRoller_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_ReplaceRoller_SendMail;
        private System.Windows.Forms.CheckBox checkBox_ReplaceRoller_SendServer;
        private System.Windows.Forms.GroupBox groupBox_InkStatus_ReplaceInk;
        private System.Windows.Forms.CheckBox checkBox_ReplaceInk_SendTrap;
        private System.Windows.Forms.CheckBox checkBox_ReplaceInk_SendServer;
        private System.Windows.Forms.CheckBox checkBox_ReplaceInk_SendMail;
        private System.Windows.Forms.GroupBox groupBox_LockError;
        private System.Windows.Forms.GroupBox groupBox_DataShortage;
        private System.Windows.Forms.GroupBox groupBox_DirtSensor;
        private System.Windows.Forms.GroupBox groupBox_UnInstallationInk;
        private System.Windows.Forms.GroupBox groupBox_MultFeed;
        private System.Windows.Forms.GroupBox groupBox_NoPaper;
        private System.Windows.Forms.GroupBox groupBox_OpenCover;
        private System.Windows.Forms.GroupBox groupBox_DetectionJam;
    }
}
