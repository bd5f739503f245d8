/*
 * Loads the scanner alert-notification settings through FMASettingAlertXML, shows them as one
 * combo box and three send-target check boxes (server, mail, trap) per event, and writes the
 * edited values back on OK. The constructor builds the controls, then FormInitialize loads the
 * normal settings, sets every caption from resources, fills the combo boxes and copies the loaded
 * values into the controls. RefrectionDisplayFromXML turns an FMASettingAlertXML into control
 * states, and GetDisplayInfo turns the control states back into a new FMASettingAlertXML. Roller
 * and ink send conditions are stored as SendConditionType values and translated to and from check
 * box and combo box pairs by small helper methods. The Default button reloads the default values
 * into the controls without saving, and the caller learns through CheckFormInitialise whether the
 * first load and setup succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 警告メール送信画面表示クラス
    /// </summary>
    public partial class FMASettingAlertForm : Form
    {
        #region 【定数】

        /// <summary>プログラム終了コード(成功)</summary>
        private const bool START_SUCCESS = true;
        /// <summary>プログラム終了コード(失敗)</summary>
        private const bool START_ERROR = false;

        #endregion<定数>

        /// <summary>
        /// FormInitialiseが正常に終了したかどうか
        /// </summary>
        private bool checkFormInitialize;

        /// <summary>
        /// FormInitialiseが正常に終了したかどうか
        /// </summary>
        public bool CheckFormInitialise {
            // Returns the flag stored once by the constructor; false means a load or setup error
            // was already shown to the user in a dialog, and the form's controls may be only
            // partly filled.
            get { return checkFormInitialize; }
        }

        /// <summary>
        /// FMASettingAlertFormのコンストラクタ
        /// </summary>
        public FMASettingAlertForm()
        {
            // InitializeComponent has to run first, because FormInitialize writes captions, items
            // and selections into controls that exist only after it has created them.
            InitializeComponent();
            // FormInitialize catches its own exceptions and returns false instead of throwing, so
            // the form is always constructed and the caller must check CheckFormInitialise before
            // showing it.
            checkFormInitialize = FormInitialize();
        }

        #region<フォームイベント系メソッド>

        /// <summary>
        /// フォームロードに伴うメソッド
        /// </summary>
        /// <returns></returns>
        private bool FormInitialize()
        {
            // Tag passed to every trace call in this method so its log lines can be told apart
            // from other methods.
            string location = "FMASettingAlertForm.FormInitalize";
            // Declared outside the try so the loaded settings are still in scope for the display
            // step in the second try block.
            FMASettingAlertXML fMASettingAlertXML = null;
            FMASettingAlertCommon.traceDateil(location, "Start.");

            // A load failure is reported with message code 0x03000003 and returns false before any
            // caption or item is set, so the controls keep their designer state.
            try
            {
                // Reads with ReadXmlType.Normal, the current saved settings, unlike the Default
                // button, which reads with ReadXmlType.Default.
                fMASettingAlertXML = new FMASettingAlertXML();
                // 設定XMLから値の読み込み
                fMASettingAlertXML.LoadFMASendErrorList(
                    FMASettingAlertCommon.ReadXmlType.Normal);
            }
            catch (Exception e)
            {
                int itemValue = 0x03000003;
                FMASettingAlertMessage.ShowDialogBox(itemValue, e);
                return false;
            }

            // Everything from captions to filling the controls shares one catch, which logs the
            // error and reports message code 0x0300FFFF.
            try
            {
                FMASettingAlertCommon.traceDateil(location, "Setting Resources.");
                // Appends the product version to the title coming from the resources; because the
                // code uses += it would add the version again if this method ever ran twice, but
                // only the constructor calls it.
                this.Text += string.Format(" {0}", Application.ProductVersion);

                label_Title.Text
                    = Properties.Resources.SettingAlert_Title;
                groupBox_ErrorList.Text
                    = Properties.Resources.SettingAlert_ErrorList;

                // 紙詰まりセンサー
                groupBox_DetectionJam.Text
                    = Properties.Resources.SettingAlert_DetectionJam;

                // Every event group reuses the same three shared resource strings for its server,
                // mail and trap boxes, so changing one of those resources changes the label in all
                // groups at once.
                checkBox_DetectionJam_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_DetectionJam_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_DetectionJam_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                //ふた
                groupBox_OpenCover.Text
                    = Properties.Resources.SettingAlert_OpenCover;

                checkBox_OpenCover_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_OpenCover_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_OpenCover_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 給紙補助
                groupBox_NoPaper.Text
                    = Properties.Resources.SettingAlert_NoPaper;

                checkBox_NoPaper_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_NoPaper_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_NoPaper_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 重送
                groupBox_MultFeed.Text
                    = Properties.Resources.SettingAlert_MultFeed;

                checkBox_MultFeed_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_MultFeed_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_MultFeed_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 汚れセンサー
                groupBox_DirtSensor.Text
                    = Properties.Resources.SettingAlert_DirtSensor;

                checkBox_DirtSensor_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_DirtSensor_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_DirtSensor_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 取り付けられていないインク量
                groupBox_UnInstallationInk.Text
                    = Properties.Resources.SettingAlert_UninstallationInk;

                checkBox_UninstallationInk_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_UninstallationInk_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_UninstallationInk_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // データ不足
                groupBox_DataShortage.Text
                    = Properties.Resources.SettingAlert_DataShortage;

                checkBox_DataShortage_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_DataShortage_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_DataShortage_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 機能停止エラー
                groupBox_LockError.Text
                    = Properties.Resources.SettingAlert_LockError;

                checkBox_LockError_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_LockError_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_LockError_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // 消耗品情報
                groupBox_ConsumableInfomation.Text
                    = Properties.Resources.SettingAlert_ConsumableInfomation;

                // ローラー
                groupBox_RollerStatus.Text
                    = Properties.Resources.SettingAlert_RollerStatus;

                // The roller group is the only group in this file whose three check boxes each
                // have their own send-condition combo box next to them.
                checkBox_RollerStatus_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_RollerStatus_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_RollerStatus_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // ローラー交換告知
                groupBox_RollerStatus_ReplaceRoller.Text
                    = Properties.Resources.SettingAlert_ReplaceRoller;

                checkBox_ReplaceRoller_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_ReplaceRoller_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_ReplaceRoller_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;
                
                // インク残量
                groupBox_InkStatus.Text
                    = Properties.Resources.SettingAlert_InkStatus;

                checkBox_InkStatus_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_InkStatus_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_InkStatus_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // インク交換告知
                groupBox_InkStatus_ReplaceInk.Text
                    = Properties.Resources.SettingAlert_ReplaceInk;

                checkBox_ReplaceInk_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_ReplaceInk_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_ReplaceInk_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // メンテナンス情報
                groupBox_MaintenanceInformation.Text
                    = Properties.Resources.SettingAlert_MaintenanceInformation;

                // メンテナンス部品の状態
                groupBox_MaintenancePartStatus.Text
                    = Properties.Resources.SettingAlert_MaintenacePartStatus;

                checkBox_MaintenanceInformation_SendServer.Text
                    = Properties.Resources.SettingAlert_SendServer;
                checkBox_MaintenanceInformation_SendMail.Text
                    = Properties.Resources.SettingAlert_SendMail;
                checkBox_MaintenanceInformation_SendTrap.Text
                    = Properties.Resources.SettingAlert_SendTrap;

                // ボタン
                button_Default.Text
                    = Properties.Resources.SettingAlert_Button_Default;
                button_OK.Text
                    = Properties.Resources.SettingAlert_Button_OK;
                button_Cancel.Text
                    = Properties.Resources.SettingAlert_Button_Cancel;

                // エラーレベル(グループ名の右側)
                label_ErrorLevel1.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                // All eight error-level labels share one resource string; label_ErrorLevel11
                // belongs to the lock-error group even though the numbering jumps from 7.
                label_ErrorLevel2.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel3.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel4.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel5.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel6.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel7.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;
                label_ErrorLevel11.Text
                    = Properties.Resources.SettingAlert_ErrorLevel;

                // 送信条件(グループ名の右側)
                label_SendCondition1.Text
                    = Properties.Resources.SettingAlert_SendCondition;
                // The three send-condition labels sit beside the three roller combo boxes and also
                // share a single resource string.
                label_SendCondition2.Text
                    = Properties.Resources.SettingAlert_SendCondition;
                label_SendCondition3.Text
                    = Properties.Resources.SettingAlert_SendCondition;

                FMASettingAlertCommon.traceDateil(location, "Setting Resources Success.");

                FMASettingAlertCommon.traceDateil(location, "Setting ComboBox.");

                // The position of each item is its value: index 0 is Warning and index 1 is Error,
                // and the ErrorLevelType values read from the settings are used directly as these
                // indexes in both directions.
                ArrayList comboBoxErrorLevelArrayList = new ArrayList();
                comboBoxErrorLevelArrayList.Add(Properties.Resources.SettingAlert_Warning);
                comboBoxErrorLevelArrayList.Add(Properties.Resources.SettingAlert_Error);

                // Same rule for send conditions: index 0 is the first item and index 1 the second;
                // SetCheckBoxAndComboBox maps OVER to 0 and BOTH to 1, and GetSendCondition casts
                // the index back.
                ArrayList comboBoxSendConditionArrayList = new ArrayList();
                comboBoxSendConditionArrayList.Add(Properties.Resources.SettingAlert_MoreWarning);
                comboBoxSendConditionArrayList.Add(Properties.Resources.SettingAlert_AttentionAndWarning);

                // 紙詰まりセンサー
                comboBox_DetectionJam.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                // MaxDropDownItems is set to the list size, two here, so the drop-down shows every
                // choice without a scroll bar; the same pattern repeats for each combo box below.
                comboBox_DetectionJam.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // ふた
                comboBox_OpenCover.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_OpenCover.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // 給紙補助
                comboBox_NoPaper.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_NoPaper.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // 重送
                comboBox_MultFeed.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_MultFeed.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // 汚れセンサー
                comboBox_DirtSensor.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_DirtSensor.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // 取り付けられていないインク量
                comboBox_UninstallationInk.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_UninstallationInk.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // データ不足
                comboBox_DataShortage.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_DataShortage.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // 機能停止エラー
                comboBox_LockError.Items.AddRange(comboBoxErrorLevelArrayList.ToArray());
                comboBox_LockError.MaxDropDownItems = comboBoxErrorLevelArrayList.Count;

                // ローラー
                comboBox_RollerStatus_SendServer.Items.AddRange(comboBoxSendConditionArrayList.ToArray());
                // The three roller combo boxes get the send-condition list instead of the
                // error-level list; each gets its own array from ToArray, although the item
                // strings themselves are shared.
                comboBox_RollerStatus_SendServer.MaxDropDownItems = comboBoxSendConditionArrayList.Count;

                comboBox_RollerStatus_SendMail.Items.AddRange(comboBoxSendConditionArrayList.ToArray());
                comboBox_RollerStatus_SendMail.MaxDropDownItems = comboBoxSendConditionArrayList.Count;

                comboBox_RollerStatus_SendTrap.Items.AddRange(comboBoxSendConditionArrayList.ToArray());
                comboBox_RollerStatus_SendTrap.MaxDropDownItems = comboBoxSendConditionArrayList.Count;


                // The lock-error combo box is disabled after it has been filled, so it still shows
                // the loaded level and GetDisplayInfo still reads that unchanged index when
                // saving.
                FMASettingAlertCommon.traceDateil(location, "Setting ComboBox Success.");
                // 機能停止エラーは設定値を変更できないため、コンボボックスを押せないように設定する。
                comboBox_LockError.Enabled = false;

                // This must run after the items are added, because setting SelectedIndex on an
                // empty combo box throws ArgumentOutOfRangeException; such a throw lands in the
                // catch below and FormInitialize returns false.
                RefrectionDisplayFromXML(fMASettingAlertXML);
            }
            catch (Exception e)
            {
                // Both the failure and the full exception are traced before the dialog is shown,
                // unlike the load failure above, which only shows the dialog.
                FMASettingAlertCommon.traceError(location, "Failed to FormInitalize.");
                FMASettingAlertCommon.traceException(location, e);
                int itemValue = 0x0300FFFF;
                FMASettingAlertMessage.ShowDialogBox(itemValue, e);
                return false;
            }

            // Reaching this point means the settings are loaded and every control is filled.
            FMASettingAlertCommon.traceDateil(location, "End.");
            return true;
        }

        /// <summary>
        /// ローラー情報の送信要否がサーバーへの送信にチェックが入った場合の動作
        /// </summary>
        /// <param name="sender">ローラー情報の送信要否のサーバーへの送信にチェックが入ると
        /// コンボボックスの選択状態を送信条件にし、選択可能となる。
        /// </param>
        /// <param name="e"></param>
        /// <remarks>
        /// チェックボックスのチェックが外れた時に、送信条件のコンボボックスを
        /// 使用不可の状態で送信条件を持たない状態に戻す。
        /// </remarks>
        private void checkBox_RollerStatus_SendServer_Click(object sender, EventArgs e)
        {
            // Inside Click the check box already holds its new state, because the CheckBox toggles
            // Checked before it raises Click; Click is raised only by user input, not when code
            // sets Checked.
            if (checkBox_RollerStatus_SendServer.Checked == true)
            {
                comboBox_RollerStatus_SendServer.Enabled = true;
                // Checking the box preselects index 1, the second condition, which
                // GetSendCondition later saves as the same value SetCheckBoxAndComboBox reads as
                // BOTH.
                comboBox_RollerStatus_SendServer.SelectedIndex = 1;
            }
            else
            {
                comboBox_RollerStatus_SendServer.Enabled = false;
                // Index -1 clears the selection; while the box is unchecked GetSendCondition
                // ignores the combo box and returns NOP, so nothing stale is saved.
                comboBox_RollerStatus_SendServer.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// ローラー情報の送信要否のメールへの送信にチェックを入れると
        /// </summary>
        /// <param name="sender">ローラー情報の送信要否のメールへの送信にチェックが入ると
        /// コンボボックスの選択状態を送信条件にし、選択可能となる。
        /// </param>
        /// <param name="e"></param>
        /// <remarks>
        /// チェックボックスのチェックが外れた時に、送信条件のコンボボックスを
        /// 使用不可の状態で送信条件を持たない状態に戻す。
        /// </remarks>
        private void checkBox_RollerStatus_SendMail_Click(object sender, EventArgs e)
        {
            // Same enable-and-select logic as the server handler, applied to the mail pair.
            if (checkBox_RollerStatus_SendMail.Checked == true)
            {
                comboBox_RollerStatus_SendMail.Enabled = true;
                comboBox_RollerStatus_SendMail.SelectedIndex = 1;
            }
            else
            {
                comboBox_RollerStatus_SendMail.Enabled = false;
                comboBox_RollerStatus_SendMail.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// ローラー情報の送信要否のトラップ送信にチェックが入ると
        /// コンボボックスの選択状態を送信条件にし、選択可能となる。
        /// </summary>
        /// <param name="sender">ローラー情報の送信要否のトラップ送信にチェックが入ると
        /// コンボボックスの選択状態を送信条件にし、選択可能となる。
        /// </param>
        /// <param name="e"></param>
        /// <remarks>
        /// チェックボックスのチェックが外れた時に、送信条件のコンボボックスを
        /// 使用不可の状態で送信条件を持たない状態に戻す。
        /// </remarks>
        private void checkBox_RollerStatus_SendTrap_Click(object sender, EventArgs e)
        {
            // Same enable-and-select logic as the server handler, applied to the trap pair.
            if (checkBox_RollerStatus_SendTrap.Checked == true)
            {
                comboBox_RollerStatus_SendTrap.Enabled = true;
                comboBox_RollerStatus_SendTrap.SelectedIndex = 1;
            }
            else
            {
                comboBox_RollerStatus_SendTrap.Enabled = false;
                comboBox_RollerStatus_SendTrap.SelectedIndex = -1;
            }

        }

        /// <summary>
        /// XMLの値を用いて、画面の値を初期化する。
        /// </summary>
        /// <param name="fmaSettingAlertXML"></param>
        /// <remarks>画面の値を初期化する。</remarks>
        private void RefrectionDisplayFromXML(FMASettingAlertXML fmaSettingAlertXML)
        {
            string location = "FMASettingAlertForm.RefrectionDisplayFromXML";
            // Each error level below is cast to int and used as the combo index, so 0 selects
            // Warning and 1 selects Error; any other value makes SelectedIndex throw
            // ArgumentOutOfRangeException, which both callers catch and report.
            FMASettingAlertCommon.traceDateil(location, "Start.");

            // 紙詰まりセンサー
            comboBox_DetectionJam.SelectedIndex = (int)fmaSettingAlertXML.DetectionJamErrorLevel;
            // Setting Checked from code raises no Click events, so values loaded here never
            // trigger the roller or lock-error handlers.
            checkBox_DetectionJam_SendServer.Checked = fmaSettingAlertXML.DetectionJamSendServer;
            checkBox_DetectionJam_SendMail.Checked = fmaSettingAlertXML.DetectionJamSendMail;
            checkBox_DetectionJam_SendTrap.Checked = fmaSettingAlertXML.DetectionJamSendTrap;

            // ふた
            comboBox_OpenCover.SelectedIndex = (int)fmaSettingAlertXML.OpenCoverErrorLevel;
            checkBox_OpenCover_SendServer.Checked = fmaSettingAlertXML.OpenCoverSendServer;
            checkBox_OpenCover_SendMail.Checked = fmaSettingAlertXML.OpenCoverSendMail;
            checkBox_OpenCover_SendTrap.Checked = fmaSettingAlertXML.OpenCoverSendTrap;

            // 給紙補助
            comboBox_NoPaper.SelectedIndex = (int)fmaSettingAlertXML.NoPaperErrorLevel;
            checkBox_NoPaper_SendServer.Checked = fmaSettingAlertXML.NoPaperSendServer;
            checkBox_NoPaper_SendMail.Checked = fmaSettingAlertXML.NoPaperSendMail;
            checkBox_NoPaper_SendTrap.Checked = fmaSettingAlertXML.NoPaperSendTrap;

            // 重送
            comboBox_MultFeed.SelectedIndex = (int)fmaSettingAlertXML.MultFeedErrorLevel;
            checkBox_MultFeed_SendServer.Checked = fmaSettingAlertXML.MultFeedSendServer;
            checkBox_MultFeed_SendMail.Checked = fmaSettingAlertXML.MultFeedSendMail;
            checkBox_MultFeed_SendTrap.Checked = fmaSettingAlertXML.MultFeedSendTrap;

            // 汚れセンサー
            comboBox_DirtSensor.SelectedIndex = (int)fmaSettingAlertXML.DirtSensorErrorLevel;
            checkBox_DirtSensor_SendServer.Checked = fmaSettingAlertXML.DirtSensorSendServer;
            checkBox_DirtSensor_SendMail.Checked = fmaSettingAlertXML.DirtSensorSendMail;
            checkBox_DirtSensor_SendTrap.Checked = fmaSettingAlertXML.DirtSensorSendTrap;

            // 取り付けられていないインク量
            comboBox_UninstallationInk.SelectedIndex = (int)fmaSettingAlertXML.UninstallationInkErrorLevel;
            checkBox_UninstallationInk_SendServer.Checked = fmaSettingAlertXML.UninstallationInkSendServer;
            checkBox_UninstallationInk_SendMail.Checked = fmaSettingAlertXML.UninstallationInkSendMail;
            checkBox_UninstallationInk_SendTrap.Checked = fmaSettingAlertXML.UninstallationInkSendTrap;

            // データ不足
            comboBox_DataShortage.SelectedIndex = (int)fmaSettingAlertXML.DataShortageErrorLevel;
            checkBox_DataShortage_SendServer.Checked = fmaSettingAlertXML.DataShortageSendServer;
            checkBox_DataShortage_SendMail.Checked = fmaSettingAlertXML.DataShortageSendMail;
            checkBox_DataShortage_SendTrap.Checked = fmaSettingAlertXML.DataShortageSendTrap;

            // 機能停止エラー
            comboBox_LockError.SelectedIndex = (int)fmaSettingAlertXML.LockErrorErrorLevel;
            // Because no Click event fires, the three lock-error boxes take their stored values as
            // they are, even if they differ; the linking done by the click handlers happens only
            // on user clicks.
            checkBox_LockError_SendServer.Checked = fmaSettingAlertXML.LockErrorSendServer;
            checkBox_LockError_SendMail.Checked = fmaSettingAlertXML.LockErrorSendMail;
            checkBox_LockError_SendTrap.Checked = fmaSettingAlertXML.LockErrorSendTrap;

            // ローラー
            SetCheckBoxAndComboBox(checkBox_RollerStatus_SendServer,
                comboBox_RollerStatus_SendServer, fmaSettingAlertXML.RollerStatusSendServerCondition);
            // Each roller channel goes through SetCheckBoxAndComboBox, which sets the check box,
            // the combo box's enabled state and its selection together, the way the roller click
            // handlers would.
            SetCheckBoxAndComboBox(checkBox_RollerStatus_SendMail,
                comboBox_RollerStatus_SendMail, fmaSettingAlertXML.RollerStatusSendMailCondition);
            SetCheckBoxAndComboBox(checkBox_RollerStatus_SendTrap,
                comboBox_RollerStatus_SendTrap, fmaSettingAlertXML.RollerStatusSendTrapCondition);
            
            // ローラー交換告知
            checkBox_ReplaceRoller_SendServer.Checked = fmaSettingAlertXML.ReplaceRollerNotifySendServer;
            // Roller replacement notices are plain booleans with no condition, so they map
            // straight onto the check boxes.
            checkBox_ReplaceRoller_SendMail.Checked = fmaSettingAlertXML.ReplaceRollerNotifySendMail;
            checkBox_ReplaceRoller_SendTrap.Checked = fmaSettingAlertXML.ReplaceRollerNotifySendTrap;

            // インク残量
            SetCheckBoxStatusForInkStatus(checkBox_InkStatus_SendServer,
                fmaSettingAlertXML.InkStatusSendServerCondition);
            // Ink status has no combo box, so only BOTH shows as checked; see
            // SetCheckBoxStatusForInkStatus.
            SetCheckBoxStatusForInkStatus(checkBox_InkStatus_SendMail,
                fmaSettingAlertXML.InkStatusSendMailCondition);
            SetCheckBoxStatusForInkStatus(checkBox_InkStatus_SendTrap,
                fmaSettingAlertXML.InkStatusSendTrapCondition);

            // インク交換告知
            checkBox_ReplaceInk_SendServer.Checked = fmaSettingAlertXML.ReplaceInkNotifySendServer;
            // Ink replacement notices are plain booleans, like the roller ones.
            checkBox_ReplaceInk_SendMail.Checked = fmaSettingAlertXML.ReplaceInkNotifySendMail;
            checkBox_ReplaceInk_SendTrap.Checked = fmaSettingAlertXML.ReplaceInkNotifySendTrap;

            // メンテナンス情報
            checkBox_MaintenanceInformation_SendServer.Checked = fmaSettingAlertXML.MaintenanceInformationSendServer;
            // Maintenance information also stores one boolean per send target.
            checkBox_MaintenanceInformation_SendMail.Checked = fmaSettingAlertXML.MaintenanceInformationSendMail;
            checkBox_MaintenanceInformation_SendTrap.Checked = fmaSettingAlertXML.MaintenanceInformationSendTrap;

            // The method has no catch of its own; a bad stored value throws to FormInitialize or
            // button_Default_Click, with the controls before it already updated.
            FMASettingAlertCommon.traceDateil(location, "End.");
        }

        /// <summary>
        /// XMLから値を取得してチェックボックスとコンボボックスをそれに合わせて設定する。
        /// </summary>
        /// <param name="chekBox">設定するチェックボックス</param>
        /// <param name="comboBox">設定するコンボボックス</param>
        /// <param name="conditionType">設定する値</param>
        private void SetCheckBoxAndComboBox(
            CheckBox chekBox,
            ComboBox comboBox,
            FMASettingAlertCommon.SendConditionType conditionType
        )
        {
            // Maps a stored send condition onto a check box and combo box pair; the three cases
            // listed set all three properties, so the pair is always left consistent.
            switch (conditionType)
            {
                // NOP: unchecked, disabled and with no selection, the same state as after the user
                // unchecks the box.
                case FMASettingAlertCommon.SendConditionType.NOP:
                    chekBox.Checked = false;
                    comboBox.Enabled = false;
                    comboBox.SelectedIndex = -1;
                    break;
                // OVER selects index 0, the first condition item.
                case FMASettingAlertCommon.SendConditionType.OVER:
                    chekBox.Checked = true;
                    comboBox.Enabled = true;
                    comboBox.SelectedIndex = 0;
                    break;
                // BOTH selects index 1, the same index the click handlers preselect when the user
                // checks the box.
                case FMASettingAlertCommon.SendConditionType.BOTH:
                    chekBox.Checked = true;
                    comboBox.Enabled = true;
                    comboBox.SelectedIndex = 1;
                    break;
                // Any other value leaves both controls exactly as they were, so on the Default
                // button the user's current roller state would stay visible.
                default:
                    break;
            }
        }

        /// <summary>
        /// XMLの値を元にしてインク情報の送信先設定を行う。
        /// </summary>
        /// <param name="chekBox">インク情報のチェックボックス</param>
        /// <param name="conditionType">XMLから取得した設定情報</param>
        private void SetCheckBoxStatusForInkStatus(CheckBox chekBox,
            FMASettingAlertCommon.SendConditionType conditionType)
        {
            // Only BOTH checks the box; NOP, OVER or any other value unchecks it, so a stored OVER
            // becomes NOP the next time OK saves, because GetSendCondtionForInkStatus returns only
            // BOTH or NOP.
            if (conditionType == FMASettingAlertCommon.SendConditionType.BOTH) {
                chekBox.Checked = true;
            }  else {
                chekBox.Checked = false;
            }
        }

        /// <summary>
        /// OKボタン押下時にFMASettinAlertXMLに、設定情報を取得する。
        /// </summary>
        /// <remarks>
        /// OKボタン押下時に配置されたUIから、FMASettinAlertXMLに、
        /// 設定情報を取得し、返す。
        /// FMASettinAlertXMLの生成時にXMLの読み込みは行わない。
        /// </remarks>
        private FMASettingAlertXML GetDisplayInfo()
        {
            // Tag for this method's trace lines.
            string location = "FMASettingAlertForm.GetDisplayInfo";
            FMASettingAlertCommon.traceDateil(location, "Start.");
            // A fresh object with no load call; it holds only what its constructor sets plus the
            // values assigned below, and it becomes the content that OK saves.
            FMASettingAlertXML alertXmlInfo = new FMASettingAlertXML();

            // 紙詰まりセンサー
            alertXmlInfo.DetectionJamErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_DetectionJam.SelectedIndex;
            // The error level above is the combo index cast back to ErrorLevelType, the reverse of
            // RefrectionDisplayFromXML: index 0 (Warning) gives value 0, index 1 (Error) gives
            // value 1.
            alertXmlInfo.DetectionJamSendServer = checkBox_DetectionJam_SendServer.Checked;
            alertXmlInfo.DetectionJamSendMail = checkBox_DetectionJam_SendMail.Checked;
            alertXmlInfo.DetectionJamSendTrap = checkBox_DetectionJam_SendTrap.Checked;

            // ふた
            alertXmlInfo.OpenCoverErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_OpenCover.SelectedIndex;
            alertXmlInfo.OpenCoverSendServer = checkBox_OpenCover_SendServer.Checked;
            alertXmlInfo.OpenCoverSendMail = checkBox_OpenCover_SendMail.Checked;
            alertXmlInfo.OpenCoverSendTrap = checkBox_OpenCover_SendTrap.Checked;

            // 給紙補助
            alertXmlInfo.NoPaperErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_NoPaper.SelectedIndex;
            alertXmlInfo.NoPaperSendServer = checkBox_NoPaper_SendServer.Checked;
            alertXmlInfo.NoPaperSendMail = checkBox_NoPaper_SendMail.Checked;
            alertXmlInfo.NoPaperSendTrap = checkBox_NoPaper_SendTrap.Checked;

            // 重送
            alertXmlInfo.MultFeedErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_MultFeed.SelectedIndex;
            alertXmlInfo.MultFeedSendServer = checkBox_MultFeed_SendServer.Checked;
            alertXmlInfo.MultFeedSendMail = checkBox_MultFeed_SendMail.Checked;
            alertXmlInfo.MultFeedSendTrap = checkBox_MultFeed_SendTrap.Checked;

            // 汚れセンサー
            alertXmlInfo.DirtSensorErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_DirtSensor.SelectedIndex;
            alertXmlInfo.DirtSensorSendServer = checkBox_DirtSensor_SendServer.Checked;
            alertXmlInfo.DirtSensorSendMail = checkBox_DirtSensor_SendMail.Checked;
            alertXmlInfo.DirtSensorSendTrap = checkBox_DirtSensor_SendTrap.Checked;

            // 取り付けられていないインク量
            alertXmlInfo.UninstallationInkErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_UninstallationInk.SelectedIndex;
            alertXmlInfo.UninstallationInkSendServer = checkBox_UninstallationInk_SendServer.Checked;
            alertXmlInfo.UninstallationInkSendMail = checkBox_UninstallationInk_SendMail.Checked;
            alertXmlInfo.UninstallationInkSendTrap = checkBox_UninstallationInk_SendTrap.Checked;

            // データ不足
            alertXmlInfo.DataShortageErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_DataShortage.SelectedIndex;
            alertXmlInfo.DataShortageSendServer = checkBox_DataShortage_SendServer.Checked;
            alertXmlInfo.DataShortageSendMail = checkBox_DataShortage_SendMail.Checked;
            alertXmlInfo.DataShortageSendTrap = checkBox_DataShortage_SendTrap.Checked;

            // 機能停止エラー
            alertXmlInfo.LockErrorErrorLevel =
                (FMASettingAlertCommon.ErrorLevelType)comboBox_LockError.SelectedIndex;
            // The lock-error level above comes from the disabled combo box, so it is always the
            // level that was loaded from the normal or default settings.
            alertXmlInfo.LockErrorSendServer = checkBox_LockError_SendServer.Checked;
            alertXmlInfo.LockErrorSendMail = checkBox_LockError_SendMail.Checked;
            alertXmlInfo.LockErrorSendTrap = checkBox_LockError_SendTrap.Checked;

            // ローラー
            alertXmlInfo.RollerStatusSendServerCondition
                = GetSendCondition(checkBox_RollerStatus_SendServer, comboBox_RollerStatus_SendServer);
            // Each roller channel is read through GetSendCondition, which combines the check box
            // state and the combo selection into one SendConditionType.
            alertXmlInfo.RollerStatusSendMailCondition
                = GetSendCondition(checkBox_RollerStatus_SendMail, comboBox_RollerStatus_SendMail);
            alertXmlInfo.RollerStatusSendTrapCondition
                = GetSendCondition(checkBox_RollerStatus_SendTrap, comboBox_RollerStatus_SendTrap);
           
            // ローラー交換告知
            alertXmlInfo.ReplaceRollerNotifySendServer = checkBox_ReplaceRoller_SendServer.Checked;
            // Roller and ink replacement notices and maintenance information are read back as
            // plain check box states.
            alertXmlInfo.ReplaceRollerNotifySendMail = checkBox_ReplaceRoller_SendMail.Checked;
            alertXmlInfo.ReplaceRollerNotifySendTrap = checkBox_ReplaceRoller_SendTrap.Checked;

            // インク残量
            alertXmlInfo.InkStatusSendServerCondition
                = GetSendCondtionForInkStatus(checkBox_InkStatus_SendServer);
            // Ink channels save only BOTH or NOP, depending on the check box alone.
            alertXmlInfo.InkStatusSendMailCondition
                = GetSendCondtionForInkStatus(checkBox_InkStatus_SendMail);
            alertXmlInfo.InkStatusSendTrapCondition
                = GetSendCondtionForInkStatus(checkBox_InkStatus_SendTrap);

            // インク交換告知
            alertXmlInfo.ReplaceInkNotifySendServer = checkBox_ReplaceInk_SendServer.Checked;
            alertXmlInfo.ReplaceInkNotifySendMail = checkBox_ReplaceInk_SendMail.Checked;
            alertXmlInfo.ReplaceInkNotifySendTrap = checkBox_ReplaceInk_SendTrap.Checked;

            // メンテナンス情報
            alertXmlInfo.MaintenanceInformationSendServer = checkBox_MaintenanceInformation_SendServer.Checked;
            alertXmlInfo.MaintenanceInformationSendMail = checkBox_MaintenanceInformation_SendMail.Checked;
            alertXmlInfo.MaintenanceInformationSendTrap = checkBox_MaintenanceInformation_SendTrap.Checked;

            // No exception is caught here; button_OK_Click handles any failure.
            FMASettingAlertCommon.traceDateil(location, "End.");
            // The caller owns the returned object and uses it only to save.
            return alertXmlInfo;
        }

        /// <summary>
        /// 画面のチェックボックスとコンボボックスから送信条件を設定する。
        /// </summary>
        /// <param name="checkBox">設定元のチェックボックス</param>
        /// <param name="comboBox">設定元のコンボボックス</param>
        /// <returns></returns>
        private FMASettingAlertCommon.SendConditionType GetSendCondition(
            CheckBox checkBox,
            ComboBox comboBox
        )
        {
            // When checked, the combo index is cast directly: index 0 becomes value 0 and index 1
            // becomes value 1, which round-trips only if those numbers are OVER and BOTH as used
            // in SetCheckBoxAndComboBox.
            if (checkBox.Checked == true)
            {
                return (FMASettingAlertCommon.SendConditionType)comboBox.SelectedIndex;
            }

            // When unchecked, the combo box is ignored; it is disabled and cleared in that state
            // anyway.
            return FMASettingAlertCommon.SendConditionType.NOP;
        }

        /// <summary>
        /// 送信条件を設定する。
        /// </summary>
        /// <param name="checkBox">設定元のチェックボックス</param>
        /// <returns></returns>
        private FMASettingAlertCommon.SendConditionType GetSendCondtionForInkStatus(CheckBox checkBox)
        {
            // This is the reverse of SetCheckBoxStatusForInkStatus: a checked box saves as BOTH,
            // and an unchecked one saves as NOP.
            if (checkBox.Checked == true) {
                return FMASettingAlertCommon.SendConditionType.BOTH;
            } else {
                return FMASettingAlertCommon.SendConditionType.NOP;
            }
        }

        /// <summary>
        ///　機能停止エラーのサーバーへの送信にチェックが入った時、
        ///　メールとトラップ送信も強制的にチェックを入れさせる。
        /// </summary>
        /// <param name="sender">機能停止エラーのサーバーへの送信</param>
        /// <param name="e"></param>
        private void checkBox_LockError_SendServer_Click(object sender, EventArgs e)
        {
            // Copies the clicked box's new state to the other two lock-error boxes, so unchecking
            // clears them too; setting Checked from code raises no Click, so the handlers never
            // call each other.
            checkBox_LockError_SendMail.Checked = checkBox_LockError_SendServer.Checked;
            checkBox_LockError_SendTrap.Checked = checkBox_LockError_SendServer.Checked;
        }

        /// <summary>
        ///　機能停止エラーのメールへの送信にチェックが入った時、
        ///　サーバーとトラップ送信も強制的にチェックを入れさせる。
        /// </summary>
        /// <param name="sender">機能停止エラーのメールへの送信</param>
        /// <param name="e"></param>
        private void checkBox_LockError_SendMail_Click(object sender, EventArgs e)
        {
            // Same mirroring starting from the mail box; since all three handlers do this, any
            // user click leaves the three boxes equal.
            checkBox_LockError_SendServer.Checked = checkBox_LockError_SendMail.Checked;
            checkBox_LockError_SendTrap.Checked = checkBox_LockError_SendMail.Checked;
        }

        /// <summary>
        /// 機能停止エラーのトラップ送信にチェックが入った時、
        /// サーバーとメールへの送信も強制的にチェックを入れさせる。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_LockError_SendTrap_Click(object sender, EventArgs e)
        {
            // Same mirroring starting from the trap box.
            checkBox_LockError_SendServer.Checked = checkBox_LockError_SendTrap.Checked;
            checkBox_LockError_SendMail.Checked = checkBox_LockError_SendTrap.Checked;
        }
        
        /// <summary>
        /// XMLを用いて、初期化の情報と、
        /// フォームの情報を上書き設定値に戻す。
        /// </summary>
        /// <param name="sender">デフォルトボタン押下</param>
        /// <param name="e"></param>
        /// <remarks>
        /// XMLを用いて、初期化の情報と、
        /// フォームの情報を上書き設定値に戻す。
        /// </remarks>
        private void button_Default_Click(object sender, EventArgs e)
        {
            // Tag for this handler's trace lines.
            string location = "FMASettingAlertForm.button_Default_Click";
            FMASettingAlertCommon.traceDateil(location, "Start.");
            // Declared outside the try so the second try block can display the loaded defaults.
            FMASettingAlertXML fMASettingAlertXML = null;

            try
            {
                // Default values only refill the controls; nothing is written until the user
                // presses OK.
                fMASettingAlertXML = new FMASettingAlertXML();
                // 設定XMLから初期値の読み込み
                fMASettingAlertXML.LoadFMASendErrorList(
                    FMASettingAlertCommon.ReadXmlType.Default);
            }
            catch (Exception ex)
            {
                // On a load failure the whole form closes after the dialog, so edits made before
                // pressing Default are lost.
                int itemValue = 0x03000003;
                FMASettingAlertMessage.ShowDialogBox(itemValue, ex);
                Close();
                return;
            }

            try
            {
                // This runs only after a successful load, so the controls are never partly
                // overwritten by a failed read.
                RefrectionDisplayFromXML(fMASettingAlertXML);
            }
            catch (Exception ex)
            {
                // A display failure, such as a stored level outside the combo range, is traced,
                // reported with 0x0300FFFF and also closes the form, possibly with some controls
                // already changed.
                FMASettingAlertCommon.traceError(location, "Failed to RefrectionDisplayFromXML.");
            FMASettingAlertCommon.traceException(location, ex);
            int itemValue = 0x0300FFFF;
            FMASettingAlertMessage.ShowDialogBox(itemValue, ex);
            Close();
            return;
            }
            
            // On success the form stays open showing the defaults, ready to be saved with OK or
            // dropped with Cancel.
            FMASettingAlertCommon.traceDateil(location, "End.");
        }

        /// <summary>
        /// 画面の情報をXMLに上書きする。
        /// </summary>
        /// <param name="sender">OKボタン押下</param>
        /// <param name="e"></param>
        /// <remarks>
        /// 画面の情報をXMLに上書きし、結果をメッセージで表示する。
        /// 失敗した場合は画面を閉じる。
        /// </remarks>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // Tag for this handler's trace lines.
            string location = "FMASettingAlertForm.button_OK_Click";
            FMASettingAlertCommon.traceDateil(location, "Start.");
            FMASettingAlertXML fmaSettingAlertXML = null;
            // Placeholder value; every path below sets a real message code before it is used.
            int itemValue = -1;

            // Reading the controls and saving are split into two try blocks so that each failure
            // can report its own message code.
            try
            {
                // 設定値の取得
                fmaSettingAlertXML = GetDisplayInfo();
            }
            catch (Exception ex)
            {
                // On failure to read the controls the exception is traced and the form closes
                // without saving anything.
                FMASettingAlertCommon.traceError(location, "Failed to GetDisplayInfo.");
                FMASettingAlertCommon.traceException(location, ex);
                itemValue = 0x0300FFFF;
                FMASettingAlertMessage.ShowDialogBox(itemValue, ex);
                Close();
                return;
            }

            // Saves the object built from the controls, replacing whatever the settings held
            // before.
            try
            {
                // 設定値を書き込む。
                fmaSettingAlertXML.SaveFMASendErrorList();
            }
            catch
            {
                // This catch takes no exception variable, so the save failure is not traced and
                // the dialog receives null instead of an exception.
                itemValue = 0x03000004;
                FMASettingAlertMessage.ShowDialogBox(itemValue, null);
                Close();
                return;
            }

            // On success a confirmation dialog is shown but the form stays open, so the user can
            // keep editing and press OK again.
            itemValue = 0x01000001;
            FMASettingAlertMessage.ShowDialogBox(itemValue, null);
            FMASettingAlertCommon.traceDateil(location, "End.");
        }

        /// <summary>
        /// 何もせず終了する。
        /// </summary>
        /// <param name="sender">キャンセルボタン押下</param>
        /// <param name="e"></param>
        /// <remarks>何もせず終了する。</remarks>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Tag for this handler's trace lines.
            string location = "FMASettingAlertForm.button_Cancel_Click";
            FMASettingAlertCommon.traceDateil(location, "Start.");
            // Closes without saving; changes since the last successful OK are dropped, while
            // settings already saved by OK stay saved.
            Close();
        }
        #endregion<フォームイベント系メソッド>
    }
}
