/*
 * Loads the mail notification settings from the user setting store into the dialog, lets the user
 * change them, and writes them back when OK is pressed. Recipients are kept in a BindingList of
 * records that pair each address with its own per-address settings object, and the list box is
 * bound to that list, so the add, edit and delete handlers change only the list. CheckSettings
 * trims and normalizes the text boxes in place. It must run before SetSettings or ExecSendMail
 * read those boxes, and both of them parse the port text. Two check boxes decide, through the mask
 * methods, which groups of controls are enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
using System.Text;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Properties;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    ///--------------------------------------------------------------------
    ///<summary>通知メール設定画面</summary>
    ///--------------------------------------------------------------------
    public partial class FormSetMail : Form
    {
        /// <summary>SMTPサーバのポート番号デフォルト値 </summary>
        private const int DEFAULT_PORT = 25;

        /// <summary>デフォルトメール送信者 </summary>
        private const string DefaultMailSender = "scanner@central.admin.agent";

        /// <summary>メールアドレス最大文字数</summary>
        private const int MailAddr_MaxLen = 256;

        /// <summary>
        /// Pairs a recipient address with its per-address settings. Instances are the items of
        /// toMailAddressInfoList. The list box shows ToMailAddress and returns
        /// SendScannerInfoSetting as its selected value.
        /// </summary>
        private class ToMailAddressInfo
        {
            private string toMailAddress;
            private SendScannerInfoMailSettings sendScannerInfoSetting;

            /// <summary>
            /// Stores both values as given, with no checks. The add and edit handlers pass the
            /// address taken from the settings object they store, so the two values match when they
            /// are built there.
            /// </summary>
            public ToMailAddressInfo(string address, SendScannerInfoMailSettings setting)
            {
                this.toMailAddress = address;
                this.sendScannerInfoSetting = setting;
            }

            /// <summary>
            /// GetSettings names this property as the list box DisplayMember by string, so renaming
            /// it breaks the binding at run time rather than at compile time.
            /// </summary>
            public String ToMailAddress
            {
                get { return this.toMailAddress; }
                set { this.toMailAddress = value; }
            }

            /// <summary>
            /// This is the list box ValueMember, so listBoxToMailAddress.SelectedValue returns this
            /// object, and the edit handler casts it back to SendScannerInfoMailSettings.
            /// </summary>
            public SendScannerInfoMailSettings SendScannerInfoSetting
            {
                get { return this.sendScannerInfoSetting; }
                set { this.sendScannerInfoSetting = value; }
            }
        }

        /// <summary>
        /// ヘルプトピック
        /// </summary>
        private const string HelpTopic = "CentralAdminAgent\\screen\\MailSettings.htm";

        /// <summary>
        /// 宛先メールアドレス数。
        /// </summary>
        private int toMailAddrMaxNum;

        /// <summary>
        /// 通知先情報変更フラグ（変更時はTrue）
        /// </summary>
        public bool IsChgSetting;

        /// <summary>
        /// トレースログ
        /// </summary>
        private AMTrace trace;

        /// <summary>
        /// 宛先 MailAddress Info List
        /// </summary>
        private BindingList<ToMailAddressInfo> toMailAddressInfoList = new BindingList<ToMailAddressInfo>();


        ///--------------------------------------------------------------------
        ///<summary>コンストラクタ</summary>
        ///--------------------------------------------------------
        public FormSetMail(
            AMTrace        trace )
        {
            String funcName = "FMFormSetMail.FormSetMail";

            // The trace is stored before GetSettings runs because the catch below logs through
            // this field.
            this.trace = trace;

            // The controls must exist before GetSettings, because GetSettings writes into them.
            InitializeComponent();

            // The maximum recipient count is read once here; the add handler compares the list
            // count with this value.
            FMAgentSettingXml st = new FMAgentSettingXml();
            toMailAddrMaxNum = st.Setting_ToMailAddrMaxNum;

            // KeyPreview is set in the designer, so this handler sees F1 before the focused child
            // control does.
            KeyDown += FormSetMail_KeyDown;
            
            // 設定値を取得する
            try
            {
                // A failure here leaves some controls at the defaults GetSettings sets first. The
                // error is logged and shown, and the dialog still opens.
                GetSettings();
            }
            catch (FMAException ex)
            {
                this.trace.Error(funcName, "Error. Get settings");
                this.trace.Exception(funcName, ex);
                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
            }

            // 各マスク処理を実行する。
            ChangeMaskAll();
        }

        /// <summary>
        /// ヘルプの実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSetMail_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F1 is acted on; other keys are ignored here.
            if (e.KeyCode == Keys.F1)
            {
                // Reuses the button handler, so the key and the button open the same help topic.
                buttonHelp_Click(sender, e);
            }
        }

        /// <summary>
        /// [ヘルプ]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the given topic of the compiled help file, with a new Control passed as the
            // parent argument.
            Help.ShowHelp(new Control(), "ScannerCentralAdminAgent.chm", HelpNavigator.Topic, HelpTopic);
        }

        ///--------------------------------------------------------------------
        ///<summary>「OK」ボタンクリック</summary>
        ///--------------------------------------------------------------------
        private void buttonOK_Click(object sender, EventArgs e)
        {
            String funcName = "FMFormSetMail.buttonOK_Click";
            // Stays null unless CheckSettings assigns a control. Because out parameters are passed
            // by reference, a control assigned before a throw is still visible here in the catch.
            Control errControl = null;

            // Only FMAException is caught. The dialog is disposed only when every step in this
            // block completes.
            try
            {
                // セットアップツール起動中は処理しない 
                if (FMSettingUtil.IsStartedUpdate(Text, trace))
                {
                    // Returning here skips the Dispose below, so the dialog stays open and nothing
                    // is written.
                    return;
                }

                // 入力値をチェックし、入力値を FMSettingDlg で管理している FMSettings にセットする
                SetSettings(out errControl);

                // LCIDを決定する
                FMAUserSettingXml ust = new FMAUserSettingXml();
                // A result of 1 from GetParentCulture is the case the code treats as the system
                // default language, and 9 is stored then.
                if (AMUtil.GetParentCulture(Thread.CurrentThread.CurrentCulture) == 1)
                {
                    // 言語がシステムのデフォルトなら英語を強制設定する
                    ust.MailNotification_parentLCID = 9;
                }
                else
                {
                    // Otherwise the parent culture's LCID is stored. For example, a thread culture
                    // of ja-JP has parent ja, stored as 17, the value labelled ja in
                    // getEncodingByCurrentLang.
                    ust.MailNotification_parentLCID = Thread.CurrentThread.CurrentCulture.Parent.LCID;
                }
            }
            catch (FMAException ex)
            {
                // This catches both the validation errors raised by CheckSettings and any
                // FMAException raised while the settings are written.
                trace.Error(funcName, "Exception.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);

                // errControl stays null when the exception did not come from a field check in
                // CheckSettings, and then no control is focused.
                if (errControl != null)
                {
                    errControl.Focus();
                }

                // Returning keeps the dialog open so the user can correct the field and press OK
                // again.
                return;
            }

            // フォーム閉じる
            Dispose();
        }

        ///--------------------------------------------------------------------
        /// <summary>
        /// 設定値を取得します。
        /// </summary>
        ///--------------------------------------------------------------------
        private void GetSettings()
        {
            // 初期表示は本メソッド中で行なう
            textBoxSMTPPortNo.Text = DEFAULT_PORT.ToString();
            // These defaults stay in place when the stored values are empty or zero, and also when
            // reading the store throws before the controls are filled.
            textBoxFromMailAddress.Text = DefaultMailSender;
            radioButtonEncodeAuto.Checked = true;

            // settingファイル確認
            FMAUserSettingXml st = new FMAUserSettingXml();
            // Every stored scalar value is read into a local before any control is touched, so an
            // exception from the store leaves the controls at the defaults above.
            bool   MailNotification_MailNotifyControl  = st.MailNotification_MailNotifyControl;
            string MailNotification_SMTPAddress        = st.MailNotification_SMTPAddress;
            int    MailNotification_SMTPPortNumber     = st.MailNotification_SMTPPortNumber;
            bool   MailNotification_NeedSrvAuthority   = st.MailNotification_NeedSrvAuthority;
            string MailNotification_AuthorityUserID    = st.MailNotification_AuthorityUserID;
            string MailNotification_AuthorityPassword  = st.MailNotification_AuthorityPassword;
            string MailNotification_FromMailAddress = st.MailNotification_FromMailAddress;
            string MailNotification_CharCodePage = st.MailNotification_CharCodePage;

            // Setting Checked raises CheckedChanged only when the value changes, and that runs
            // ChangeMaskAll. The constructor also calls ChangeMaskAll afterwards, which covers the
            // case where the value stays unchecked.
            checkBoxMail.Checked = MailNotification_MailNotifyControl;
            textBoxSMTPHostName.Text = MailNotification_SMTPAddress;

            // A stored port of zero or less keeps the default in the box. For example, a stored
            // 587 is shown as 587, and a stored 0 shows 25.
            if (MailNotification_SMTPPortNumber > 0)
            {
                textBoxSMTPPortNo.Text = MailNotification_SMTPPortNumber.ToString();
            }

            checkBoxSMTPLogin.Checked = MailNotification_NeedSrvAuthority;
            textBoxSMTPLoginUserId.Text = MailNotification_AuthorityUserID;
            textBoxSMTPLoginPasswd.Text = MailNotification_AuthorityPassword;

            // Null or empty entries in the stored recipient array are skipped. Each remaining
            // address gets its own settings object, looked up by address.
            if (st.MailNotification_ToMailAddress.Length > 0)
            {
                foreach (string address in st.MailNotification_ToMailAddress)
                {
                    if (!string.IsNullOrEmpty(address))
                    {
                        ToMailAddressInfo info = new ToMailAddressInfo(address,
                            st.GetSendScannnerInfoMailSettings(address));
                        toMailAddressInfoList.Add(info);
                    }
                }
            }

            // The binding is set after the list is filled. Later changes to the BindingList, such
            // as Add, Remove or indexer assignment, refresh the list box without any further code.
            listBoxToMailAddress.DataSource = toMailAddressInfoList;
            listBoxToMailAddress.DisplayMember = "ToMailAddress";
            listBoxToMailAddress.ValueMember = "SendScannerInfoSetting";
            // Clears any selection left by the binding, so the edit and delete handlers start with
            // nothing selected.
            listBoxToMailAddress.SelectedIndex = -1;

            // An empty stored sender keeps DefaultMailSender in the text box.
            if (!string.IsNullOrEmpty(MailNotification_FromMailAddress))
            {
                textBoxFromMailAddress.Text = MailNotification_FromMailAddress;
            }

            // The stored code page string is resolved to an Encoding, and the UTF-8 option is
            // chosen only when the result is the very same object as Encoding.UTF8. Any other
            // encoding selects the automatic option, and so does null, which is returned when the
            // string resolves to nothing, such as the empty string SetSettings stores for
            // automatic.
            Encoding enc = getEncodingByString(MailNotification_CharCodePage);
            if ((object)enc == (object)Encoding.UTF8)
            {
                radioButtonEncodeUtf8.Checked = true;
            }
            else
            {
                radioButtonEncodeAuto.Checked = true;
            }
        }

        ///--------------------------------------------------------------------
        ///<summary>入力値を保存</summary>
        ///--- 入力値を取得、形式チェックし、FMSettingsに設定 ----------
        ///--- FMSettingsをXMLとして、ファイルに保存 -------------------
        ///<param name="errControl">エラーのあったコントロール</param>
        /// <exception cref="FMAException">Exception occured.</exception>
        ///--------------------------------------------------------------------
        private void SetSettings(out Control errControl)
        {
            // Assigned first because an out parameter must be set before the method returns.
            // CheckSettings may replace it just before it throws.
            errControl = null;

            //XMLファイルに書き込み処理
            FMAUserSettingXml xmluser = new FMAUserSettingXml(trace);
            // With notification off, validation is skipped and only the on/off flag below is
            // assigned. The server, address and encoding values are not assigned in that case.
            if (checkBoxMail.Checked)
            {
                // 入力値の形式チェックを行なう
                CheckSettings(out errControl);

                // 送信情報通知設定
                xmluser.MailNotification_SMTPAddress = textBoxSMTPHostName.Text;
                // int.Parse relies on CheckSettings having just rewritten the port box with the
                // number that CheckPortNumber returned.
                xmluser.MailNotification_SMTPPortNumber = int.Parse(textBoxSMTPPortNo.Text);
                xmluser.MailNotification_NeedSrvAuthority = checkBoxSMTPLogin.Checked;
                // The user ID and password are assigned only when login is checked. With login
                // off, the values in the disabled boxes are not passed to the store.
                if (checkBoxSMTPLogin.Checked)
                {
                    xmluser.MailNotification_AuthorityUserID = textBoxSMTPLoginUserId.Text;
                    xmluser.MailNotification_AuthorityPassword = textBoxSMTPLoginPasswd.Text;
                }

                // Addresses are written in list order, taken from the same list that supplies the
                // per-address settings below.
                xmluser.MailNotification_ToMailAddress = GetToMailAddressArray();

                // The per-address settings are cleared before the loop, so only the settings of
                // recipients still in the list are set again.
                xmluser.ClearSendScannnerInfoMailSettings();
                foreach (ToMailAddressInfo info in toMailAddressInfoList)
                {
                    xmluser.SetSendScannnerInfoMailSettings(info.SendScannerInfoSetting);
                }

                xmluser.MailNotification_FromMailAddress = textBoxFromMailAddress.Text;
                {
                    // An empty string stands for automatic. The UTF-8 option stores
                    // Encoding.UTF8.CodePage as decimal text, which getEncodingByString reads back
                    // as an integer on the next load.
                    string strEncoding = "";    // 自動
                    if (radioButtonEncodeUtf8.Checked)
                    {
                        strEncoding = Encoding.UTF8.CodePage.ToString();
                    }
                    xmluser.MailNotification_CharCodePage = strEncoding;
                }
            }
            // This is assigned in both branches, so unchecking notification and pressing OK
            // assigns only this flag.
            xmluser.MailNotification_MailNotifyControl = checkBoxMail.Checked;
            // Set only when nothing above threw. The public field lets code outside the dialog see
            // that settings were written.
            IsChgSetting = true;
        }


        ///--------------------------------------------------------------------
        ///<summary>入力値チェックを行う</summary>
        ///<param name="errControl">エラーのあったコントロール</param>
        ///--------------------------------------------------------------------
        private void CheckSettings(out Control errControl)
        {
            String funcName = "FMFormSetMail.CheckSettings";

            errControl = null;

            // SMTPサーバーホスト名
            string hostName = textBoxSMTPHostName.Text.Trim();
            // The trimmed text is written back, so SetSettings and ExecSendMail later read the
            // cleaned value from the box.
            textBoxSMTPHostName.Text = hostName;
            try
            {
                FMSettingUtil.CheckHostName(hostName, trace);
            }
            catch (FMAException)
            {
                // errControl is assigned before the rethrow so the caller can focus this field. A
                // bare throw keeps the original exception and its cause text.
                errControl = textBoxSMTPHostName;
                throw;
            }

            // ポート番号
            string portNo = textBoxSMTPPortNo.Text.Trim();
            textBoxSMTPPortNo.Text = portNo;

            int portNum = 0;
            try
            {
                // CheckPortNumber returns the port as an int and also receives DEFAULT_PORT. Any
                // FMAException it raises marks the port box as the failing control.
                portNum = FMSettingUtil.CheckPortNumber(portNo, DEFAULT_PORT, trace);
            }
            catch (FMAException)
            {
                errControl = textBoxSMTPPortNo;
                throw;
            }

            // Rewrites the box with the returned number, which may differ from the typed text.
            // This is what lets SetSettings and ExecSendMail call int.Parse on the box.
            textBoxSMTPPortNo.Text = portNum.ToString();

            // ログオンID、パスワード
            bool isLogin = checkBoxSMTPLogin.Checked;
            // The user ID is trimmed and written back, while the password below is taken exactly
            // as typed, so spaces in it are kept.
            string loginUserId = textBoxSMTPLoginUserId.Text.Trim();
            textBoxSMTPLoginUserId.Text = loginUserId;
            string passWord = textBoxSMTPLoginPasswd.Text;

            // The user ID and password are required only when the login option is checked;
            // otherwise they are not checked at all.
            if (isLogin)
            {
                // ログオンIDが未設定
                if (string.IsNullOrEmpty(loginUserId))
                {
                    errControl = textBoxSMTPLoginUserId;
                    throw new FMAException(FMAExceptionType.Error,
                        FMAExceptionCause.UI_NoRequirePara);
                }
                // パスワードが未設定
                if (string.IsNullOrEmpty(passWord))
                {
                    errControl = textBoxSMTPLoginPasswd;
                    throw new FMAException(FMAExceptionType.Error,
                        FMAExceptionCause.UI_NoRequirePara);
                }
            }

            // 宛先メールアドレスが未設定
            if (listBoxToMailAddress.Items.Count == 0)
            {
                // An empty recipient list blocks both saving and test sending, and focus then goes
                // to the list box.
                errControl = listBoxToMailAddress;
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.UI_NoRequirePara);
            }

            // 送信者メールアドレスが未設定
            string fromMailAddress = textBoxFromMailAddress.Text.Trim();

            //システムデフォルトの設定
            if (string.IsNullOrEmpty(fromMailAddress))
            {
                // A blank sender is replaced by DefaultMailSender and written back to the box, so
                // that address is what gets saved and used for the test mail.
                fromMailAddress = DefaultMailSender;
            }

            textBoxFromMailAddress.Text = fromMailAddress;

            try
            {
                AMUtil.CheckMailAddressFormat(fromMailAddress);
            }
            catch (AMException ex)
            {
                // The AMException from the format check is logged and replaced by an FMAException
                // that carries the sender address, because every caller of CheckSettings catches
                // only FMAException.
                trace.Error(funcName, "AMException : Check Mail Address(From)");
                trace.Exception(funcName, ex);
                errControl = textBoxFromMailAddress;
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.IncorrectFormat,
                    fromMailAddress);
            }
        }

        ///--------------------------------------------------------------------
        ///<summary>各コントロールマスク処理</summary>
        ///--------------------------------------------------------------------
        private void ChangeMaskAll()
        {
            // [通知のみ]のチェック状態により、各コントロールの使用可否を変更する
            if (checkBoxMail.Checked)
            {
                // The login group is refreshed only while the panel is enabled. A disabled panel
                // disables its child controls whatever their own Enabled values are.
                panelMail.Enabled = true;
                ChangeMaskLogin();
            }
            else
            {
                panelMail.Enabled = false;
            }
        }

        ///-----------------------------------------------------------
        ///<summary>ログオン情報コントロールマスク処理</summary>
        ///-----------------------------------------------------------
        private void ChangeMaskLogin()
        {
            // The login group's Enabled state follows the login check box exactly. Disabled text
            // boxes keep their text, which SetSettings does not store while the box is unchecked.
            if (checkBoxSMTPLogin.Checked)
            {
                groupBoxSMTPLogin.Enabled = true;
            }
            else
            {
                groupBoxSMTPLogin.Enabled = false;
            }
        }

        ///--------------------------------------------------------------------
        ///<summary>[通知のみ]のチェック処理</summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        ///--------------------------------------------------------------------
        private void checkBoxMail_CheckedChanged(object sender, EventArgs e)
        {
            // 各マスク処理を実行する。
            ChangeMaskAll();
        }

        ///-------------------------------------------------------------------------
        ///<summary>[ログオン情報を利用して認証を行う]のチェック処理</summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        ///--------------------------------------------------------------------
        private void checkBoxSMTPLogin_CheckedChanged(object sender, EventArgs e)
        {
            // ログオン情報コントロールマスク処理を実行する。
            ChangeMaskLogin();
        }

        /// <summary>
        /// テスト送信処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        private void buttonTestMail_Click(object sender, EventArgs e)
        {
            String funcName = "FMFormSetMail.buttonTestMail_Click";
            trace.Info(funcName, "Start.");
            Control errControl = null;

            // The whole form is disabled during validation and sending, so the user cannot edit
            // fields or start a second send meanwhile. It is re-enabled on both the error path and
            // the success path.
            Enabled = false;
            // Cursor.Current shows the wait cursor while this handler keeps the UI thread busy.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //入力値の形式チェックを行なう
                CheckSettings(out errControl);
            }
            catch (FMAException ex)
            {
                trace.Error(funcName, "Settings Error.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);

                // The form is re-enabled before focusing, because a control on a disabled form
                // cannot take focus.
                Enabled = true;

                if (errControl != null)
                {
                    errControl.Focus();
                }
                return;
            }

            // テストメール送信実行
            ExecSendMail();
            // ExecSendMail catches and reports its own FMAExceptions, so this line is reached
            // after a failed send as well as a successful one.
            Enabled = true;

            trace.Info(funcName, "End : Success.");
        }

        /// <summary>
        /// テスト送信
        /// </summary>
        private void ExecSendMail()
        {
            String funcName = "FMFormSetMail.ExecSendMail";
            trace.Info(funcName, "Start.");

            // メール情報作成
            FMAEmail email = new FMAEmail(FMAMailType.TestErrorMail);

            // 送信情報通知制御フラグ
            email.NotifyControl = checkBoxMail.Checked;

            // SMTPサーバ名
            email.SmtpAddress = textBoxSMTPHostName.Text;

            // ポート番号
            email.SmtpPortNumber = Int32.Parse(textBoxSMTPPortNo.Text);

            // SMTPサーバ認証フラグ
            email.NeedSrvAuthority = checkBoxSMTPLogin.Checked;

            // Without login, both credentials are set to empty strings instead of the text still
            // sitting in the disabled boxes.
            if (checkBoxSMTPLogin.Checked)
            {
                //SMTPサーバログインID
                email.AuthorityUserID = textBoxSMTPLoginUserId.Text;

                //SMTPサーバパスワード
                email.AuthorityPassword = textBoxSMTPLoginPasswd.Text;
            }
            else
            {
                //SMTPサーバログインID
                email.AuthorityUserID = string.Empty;

                //SMTPサーバパスワード
                email.AuthorityPassword = string.Empty;
            }

            // 送信者メールアドレス
            email.FromMailAddress = textBoxFromMailAddress.Text;

            // 宛先メールアドレス
            email.ToMailAddress = GetToMailAddressArray();

            // 文字コードページ
            if (radioButtonEncodeUtf8.Checked)
            {
                // The UTF-8 option sends its code page as decimal text, the same format
                // SetSettings saves.
                email.CharCodePage = Encoding.UTF8.CodePage.ToString();
            }
            else
            {
                // In automatic mode the saved code page is used, but a saved UTF-8 value is
                // blanked, so UTF-8 is sent only when the UTF-8 option is checked. Any exception
                // while reading the store also gives an empty code page.
                try
                {
                    FMAUserSettingXml xmluser = new FMAUserSettingXml(trace);
                    email.CharCodePage = xmluser.MailNotification_CharCodePage;
                    if (email.CharCodePage == Encoding.UTF8.CodePage.ToString())
                    {
                        email.CharCodePage = string.Empty;
                    }
                }
                catch
                {
                    email.CharCodePage = string.Empty;
                }
            }

            // 本文
            try
            {
                // The body fields are filled from the local inventory. An FMAException while
                // gathering it is reported like a send failure, and SendMail is not reached.
                FMClientInfo clientInfo = new FMClientInfo(trace);
                AMInventory inventory = clientInfo.GetInventory(false);

                // Formatted first with the current culture, and formatted again with en-US in the
                // system-default case below.
                email.EventDateTime = DateTime.Now.ToString();
                email.ComputerName = inventory.invBase.Name;
                email.ComputerIPAddress = inventory.invBase.IpAddress.ToString();
                email.ScannerType = inventory.invBase.ScannerTypeName;
                email.ScannerProductName = inventory.invBase.ScannerRealName;
                email.ScannerSerialNumber = inventory.invBase.SerialNo;
                if (AMUtil.GetParentCulture(Thread.CurrentThread.CurrentCulture) == 1)
                {
                    // 言語がシステムのデフォルトなら英語を強制設定する
                    email.Culture = new CultureInfo("en-US");
                    email.EventDateTime = DateTime.Now.ToString(email.Culture);
                }
                // The error level, code and body are left empty for the test mail.
                email.ErrorMessageLevel = string.Empty;
                email.ErrorMessageCode = string.Empty;
                email.ErrorMessageBody = string.Empty;

                // テストメール送信実行
                email.SendMail();

                // 完了メッセージ表示
                String msg = Resources.SendTestMailOK;

                // 情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Information);

                trace.Info(funcName, "End : Success.");
            }
            catch (FMAException ex)
            {
                trace.Error(funcName, "End : Failed to Send test mail.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resolves a stored code page string, first as a numeric code page and then as an encoding
        /// name. For example, "65001" parses as an integer and resolves by number, and "utf-8"
        /// fails int.Parse and resolves by name. A string that is neither, including empty or null,
        /// makes both attempts throw, and null is returned.
        /// </summary>
        private Encoding getEncodingByString(String strCodePage)
        {
            Encoding enc = null;
            try
            {
                int codePage = int.Parse(strCodePage);
                enc = Encoding.GetEncoding(codePage);
            }
            catch
            {
                try
                {
                    enc = Encoding.GetEncoding(strCodePage);
                }
                catch
                {
                }
            }
            return enc;
        }

        /// <summary>
        /// Maps the LCID of the current thread culture's parent to a fixed code page and returns
        /// that Encoding; LCIDs not listed fall to the default branch. For example, ja-JP has
        /// parent ja with LCID 17, which gives 50220. en-US has parent en, which is not listed and
        /// gives 20127.
        /// </summary>
        private Encoding getEncodingByCurrentLang()
        {
            int codePage;
            int lcid = Thread.CurrentThread.CurrentCulture.Parent.LCID;
            switch (lcid)
            {
                case 4:                                         // zh
                    codePage = 936;
                    break;
                case 31748:                                     // zh-Hant
                    codePage = 950;
                    break;
                case 17:                                        // ja
                    codePage = 50220;
                    break;
                case 18:                                        // ko
                    codePage = 949;
                    break;
                case 7:                                         // de
                // These stacked case labels give the languages labelled de, es, fr, it and pt one
                // shared code page.
                case 10:                                        // es
                case 12:                                        // fr
                case 16:                                        // it
                case 22:                                        // pt
                    codePage = 28591;
                    break;
                case 25:                                        // ru
                    codePage = 20866;
                    break;
                default:
                    codePage = 20127;                           // 7bit US-ASCII
                    break;
            }

            var enc = Encoding.GetEncoding(codePage);
            return enc;
        }

        /// <summary>
        /// Returns the recipient addresses in list order as a new array, so changes to the array do
        /// not touch the list. An empty list gives an empty array, not null.
        /// </summary>
        private String[] GetToMailAddressArray()
        {
            List<String> list = new List<String>();
            foreach (ToMailAddressInfo info in toMailAddressInfoList)
            {
                list.Add(info.ToMailAddress);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Builds the sender-side settings from the current controls for FormSetToMailAddress
        /// without running CheckSettings. Only the port is validated here, through CheckPortNumber,
        /// and its FMAException propagates to the add or edit handler, so the dialog does not open.
        /// Unlike CheckSettings, it also trims the password and writes nothing back to the boxes.
        /// </summary>
        private SMTPMailSettings GetFromMailSettings()
        {
            SMTPMailSettings settings = new SMTPMailSettings();

            // 情報通知確認フラグ
            settings.NotifyControl = checkBoxMail.Checked;

            // メールサーバホスト名
            settings.SmtpAddress = textBoxSMTPHostName.Text.Trim();

            // ポート番号
            settings.SmtpPortNumber = FMSettingUtil.CheckPortNumber(textBoxSMTPPortNo.Text.Trim(), DEFAULT_PORT, trace);

            // ログオン情報を利用して認証を行う
            settings.NeedSrvAuthority = checkBoxSMTPLogin.Checked;
            if (checkBoxSMTPLogin.Checked)
            {
                // ログオンID
                settings.AuthorityUserID = textBoxSMTPLoginUserId.Text.Trim();

                // パスワード
                settings.AuthorityPassword = textBoxSMTPLoginPasswd.Text.Trim();
            }

            // 送信者メールアドレス
            settings.FromMailAddress = textBoxFromMailAddress.Text.Trim();

            // 文字コード
            if (radioButtonEncodeUtf8.Checked)
            {
                settings.CharCodePage = Encoding.UTF8.CodePage.ToString();
            }
            else
            {
                // The code page follows the same rule as ExecSendMail: the saved value is used in
                // automatic mode, a saved UTF-8 value is blanked, and any read failure also gives
                // an empty string.
                try
                {
                    FMAUserSettingXml xmluser = new FMAUserSettingXml(trace);
                    settings.CharCodePage = xmluser.MailNotification_CharCodePage;
                    if (settings.CharCodePage == Encoding.UTF8.CodePage.ToString())
                    {
                        settings.CharCodePage = string.Empty;
                    }
                }
                catch
                {
                    settings.CharCodePage = string.Empty;
                }
            }

            return settings;
        }

        /// <summary>
        /// 宛先アドレス追加
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        private void buttonAddToMailAddress_Click(object sender, EventArgs e)
        {
            String funcName = "FMFormSetMail.buttonAddToMailAddress_Click";
            trace.Info(funcName, "Start.");

            try
            {
                // Refuses to open the dialog once the list holds exactly toMailAddrMaxNum entries,
                // the count read in the constructor.
                if (listBoxToMailAddress.Items.Count == toMailAddrMaxNum)
                {
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverMaxNum);
                }

                // Runs before the dialog is built, so an invalid port stops the handler here with
                // an error message.
                SMTPMailSettings fromSMTPMailSettings = GetFromMailSettings();

                // 宛先アドレス設定ダイアログを開く
                FormSetToMailAddress setToAddressDlg = null;
                try
                {
                    // The wait cursor covers only the dialog construction, and finally restores
                    // the default cursor even if the constructor throws.
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // 宛先アドレス設定ダイアログを作成
                    setToAddressDlg = new FormSetToMailAddress(fromSMTPMailSettings, null, GetToMailAddressArray(), trace);
                }
                finally
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                // 宛先アドレス設定ダイアログを表示し、設定が終わるまで待機する
                setToAddressDlg.ShowDialog();
                // A record is added only when the dialog reports IsSet. Adding to the BindingList
                // appends a row to the list box.
                if (setToAddressDlg.IsSet)
                {
                    toMailAddressInfoList.Add(
                        new ToMailAddressInfo(
                            setToAddressDlg.ToMailSettings.mailAddress,
                            setToAddressDlg.ToMailSettings));
                }

                // ShowDialog does not dispose a modal form when it closes, so it is disposed here
                // after its results have been read.
                setToAddressDlg.Dispose();

                trace.Info(funcName, "End.");
            }
            catch (FMAException ex)
            {
                trace.Error(funcName, "End : Failed to add To Address.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 宛先アドレス編集
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        private void buttonEditToMailAddress_Click(object sender, EventArgs e)
        {
            String funcName = "FMFormSetMail.buttonEditToMailAddress_Click";
            trace.Info(funcName, "Start.");

            try
            {
                // 宛先アドレスの未選択
                if (listBoxToMailAddress.SelectedItems.Count == 0)
                {
                    // Editing needs exactly one selected address. No selection, or two or more,
                    // raises an error with localized detail text.
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.ErrorOccuredByDetailMessage,
                        FMACommonLib.GetResource("ErrMsg_NotSelectAddress", Thread.CurrentThread.CurrentCulture));
                }

                // 複数宛先アドレスの選択
                if (listBoxToMailAddress.SelectedItems.Count >= 2)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.ErrorOccuredByDetailMessage,
                        FMACommonLib.GetResource("ErrMsg_AddressMultiSelect", Thread.CurrentThread.CurrentCulture));
                }

                // Through the ValueMember set in GetSettings, SelectedValue is the
                // SendScannerInfoSetting of the single selected record.
                SendScannerInfoMailSettings setting = (SendScannerInfoMailSettings)listBoxToMailAddress.SelectedValue;

                SMTPMailSettings fromSMTPMailSettings = GetFromMailSettings();

                // 宛先アドレス設定ダイアログを開く
                FormSetToMailAddress setToAddressDlg = null;
                try
                {
                    // Passing the existing setting instead of null puts the dialog in edit mode
                    // for that address, with the current address list also supplied.
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // 宛先アドレス設定ダイアログを作成
                    setToAddressDlg = new FormSetToMailAddress(fromSMTPMailSettings, setting, GetToMailAddressArray(), trace);
                }
                finally
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                // 宛先アドレス設定ダイアログを表示し、設定が終わるまで待機する
                setToAddressDlg.ShowDialog();
                if (setToAddressDlg.IsSet)
                {
                    // リストボックスの値を更新する
                    for (int i = 0; i < toMailAddressInfoList.Count; i++)
                    {
                        // The record is found by comparing with the address stored inside the
                        // original setting, and the first match is replaced with a new record
                        // built from the dialog result, which may carry a changed address.
                        // Assigning through the indexer makes the BindingList refresh that row.
                        if (toMailAddressInfoList[i].ToMailAddress == setting.mailAddress)
                        {
                            toMailAddressInfoList[i] =
                                new ToMailAddressInfo(
                                    setToAddressDlg.ToMailSettings.mailAddress,
                                    setToAddressDlg.ToMailSettings);
                            break;
                        }
                    }
                }

                setToAddressDlg.Dispose();

                trace.Info(funcName, "End.");
            }
            catch (FMAException ex)
            {
                trace.Error(funcName, "End : Failed to edit To Address.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 宛先アドレス削除
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントデータを格納しているクラス</param>
        private void buttonDeleteToMailAddress_Click(object sender, EventArgs e)
        {
            String funcName = "FMFormSetMail.buttonDeleteToMailAddress_Click";
            trace.Info(funcName, "Start.");
            try
            {
                // 宛先アドレスの未選択
                if (listBoxToMailAddress.SelectedItems.Count == 0)
                {
                    // Deletion accepts one or many selected addresses and asks for confirmation
                    // once for all of them.
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.ErrorOccuredByDetailMessage,
                        FMACommonLib.GetResource("ErrMsg_NotSelectAddress", Thread.CurrentThread.CurrentCulture));
                }

                // 削除確認
                DialogResult result = AMUtil.ShowLocalizedMessageBox(Resources.AskDeleteMailAddress,
                                                                     System.Windows.Forms.Application.ProductName,
                                                                     MessageBoxButtons.OKCancel,
                                                                     MessageBoxIcon.Question);

                // 「キャンセル」選択の場合、処理終了
                if (result == DialogResult.Cancel)
                {
                    // Cancel, which is also returned when the message box is closed, removes
                    // nothing; OK goes on to delete.
                    return;
                }

                // Selected items are copied first because removing from the bound list changes
                // SelectedItems while it is being walked. For example, with items 0 and 2
                // selected, removing item 0 would shift the selection before item 2 is read.
                List<ToMailAddressInfo> list = new List<ToMailAddressInfo>();
                for (int i = 0; i < listBoxToMailAddress.SelectedItems.Count; i++)
                {
                    list.Add((ToMailAddressInfo)listBoxToMailAddress.SelectedItems[i]);
                }

                foreach (ToMailAddressInfo info in list)
                {
                    // Remove matches by reference, since ToMailAddressInfo does not override
                    // Equals. Each copied item is the exact object held in the list, so it is
                    // found.
                    toMailAddressInfoList.Remove(info);
                }

                trace.Info(funcName, "End.");
            }
            catch (FMAException ex)
            {
                trace.Error(funcName, "End : Failed to delete To Address.");
                trace.Exception(funcName, ex);

                String msg = ex.GetCauseString();

                // エラー情報
                AMUtil.ShowLocalizedMessageBox(msg,
                                               System.Windows.Forms.Application.ProductName,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
            }
        }

        ///--------------------------------------------------------------------
        ///<summary>SMTPMailの情報を収集するためのクラス</summary>
        ///--------------------------------------------------------------------
        public class SMTPMailSettings
        {
            //SMTPサーバアドレス
            internal String SmtpAddress = String.Empty;

            //情報通知制御フラグ
            internal bool NotifyControl = false;

            //ポート番号
            internal int SmtpPortNumber = 0;

            //ログオン情報を利用して認証の必要性フラグ
            internal bool NeedSrvAuthority = false;

            //ログオンID
            internal String AuthorityUserID = String.Empty;

            //パスワード
            internal String AuthorityPassword = String.Empty;

            //送信者メールアドレス
            internal String FromMailAddress = String.Empty;

            //文字コードページ
            internal String CharCodePage = String.Empty;

            //異常受信フラグ
            internal bool IsError = false;
        }
    }
}
