/*
 * Builds and sends SMTP notification mails in two forms: error mails whose subject and body come
 * from a per-language template file filled with event details, and scanner information mails
 * assembled from an inventory snapshot under per-field send settings. The caller constructs it
 * with a mail type, assigns server, sender, recipients, culture, encoding and content through
 * properties, and then calls SendMail. SendMail acts only when NotifyControl is set, checks for a
 * network, builds the text once and sends it separately to each recipient through SendMailex. The
 * stored mail type also selects the template language source, the encoding fallback and the
 * timeout.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Net.Mail;
using System.Net;
using System.Net.NetworkInformation;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Every setting and content value is held as instance state, so one instance describes one
    /// notification. Nothing resets the fields after SendMail, so calling it again sends the same
    /// content again.
    /// </summary>
    public class FMAEmail
    {
        /**
         * テンプレートが置いてあるフォルダ指定
         */
        private const String TemplateFolder = @"template\";
        /// <summary>
        /// アプリケーション名
        /// </summary>
        private const String PRODUCTNAME = "Scanner Central Admin Agent";

        /// <summary>
        /// テンプレート指定パラメータ
        /// </summary>
        private const String TemplateMail_ja = "Mail_ja.txt";
        /// <summary>
        /// Template file names, one per language, are picked by GetTemplateFileName from a parent
        /// LCID and looked up under the template folder. Any LCID that its switch does not list
        /// gets Mail_en.txt.
        /// </summary>
        private const String TemplateMail_en = "Mail_en.txt";
        private const String TemplateMail_de = "Mail_de.txt";
        private const String TemplateMail_fr = "Mail_fr.txt";
        private const String TemplateMail_it = "Mail_it.txt";
        private const String TemplateMail_es = "Mail_es.txt";
        private const String TemplateMail_pt = "Mail_pt.txt";
        private const String TemplateMail_ru = "Mail_ru.txt";
        private const String TemplateMail_ko = "Mail_ko.txt";
        private const String TemplateMail_chs = "Mail_chs.txt";
        private const String TemplateMail_cht = "Mail_cht.txt";
        private const String TemplateMail_tr = "Mail_tr.txt";
        private const String TemplateMail_ar = "Mail_ar.txt";

        /// <summary>
        /// SMTPメールサーバ アドレス
        /// </summary>
        private String smtpAddress = String.Empty;

        /// <summary>
        /// SMTP ポート番号
        /// </summary>
        private Int32 smtpPortNumber;

        /// <summary>
        /// 認証用ユーザーID
        /// </summary>
        private String authorityUserID = String.Empty;

        /// <summary>
        /// 認証用パスワード
        /// </summary>
        private String authorityPassword = String.Empty;

        /// <summary>
        /// 送信元メールアドレス
        /// </summary>
        private String fromMailAddress = String.Empty;

        /// <summary>
        /// 送信先メールアドレス
        /// </summary>
        private String[] toMailAddress = new String[] { String.Empty };

        /// <summary>
        /// 送信設定情報
        /// </summary>
        private SendScannerInfoMailSettings toMailSettings;

        /// <summary>
        /// カルチャ設定取得
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// 文字コード
        /// </summary>
        private String charCodePage = String.Empty;

        /// <summary>
        /// 通知・制御設定
        /// </summary>
        private Boolean notifyControl;

        /// <summary>
        /// SMTPメールサーバ接続時、認証が必要かどうか
        /// </summary>
        private Boolean needSrvAuthority;
        
        /// <summary>
        /// イベント発生日時
        /// </summary>
        private String eventdateTime = "-";

        /// <summary>
        /// コンピューター名
        /// </summary>
        private String computerName = "-";

        /// <summary>
        /// IPアドレス
        /// </summary>
        private String computerIPAddress = "-";

        /// <summary>
        /// スキャナタイプ名
        /// </summary>
        private String scannerType = "-";

        /// <summary>
        /// 機種名
        /// </summary>
        private String scannerProductName = "-";

        /// <summary>
        /// スキャナのシリアル番号
        /// </summary>
        private String scannerSerialNumber = "-";
        
        /// <summary>
        /// エラーレベル
        /// </summary>
        private String errorMessageLevel = "-";

        /// <summary>
        /// エラーコード
        /// </summary>
        private String errorMessageCode = "-"; //nullでは解析できないため

        /// <summary>
        /// エラーメッセージ本文
        /// </summary>
        private String errorMessageBody = "-";

        /// <summary>
        /// メールタイプ
        /// </summary>
        private FMAMailType mailType;

        /// <summary>
        /// スキャナの動作状態
        /// </summary>
        private AMScannerAction scannerAction;

        /// <summary>
        /// スキャナ情報
        /// </summary>
        private AMInventory inventory;

        /// <summary>
        /// エラー発生の有無
        /// </summary>
        private bool errorOccurred;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">メールタイプ</param>
        public FMAEmail(FMAMailType type)
        {
            // Only the mail type is set here. Server, addresses, culture and content keep their
            // field defaults until they are assigned through the properties, and that has to
            // happen before SendMail.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);
            // The type drives everything downstream. TestErrorMail and ErrorMail use a template,
            // and every other type uses the scanner information builder. TestErrorMail also gets
            // the test SMTP timeout and takes its template language from the thread culture.
            this.Mailtype = type;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
        }

        /// <summary>
        /// メール送信用メソッド
        /// </summary>
        public void SendMail()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);

            // When NotifyControl is false, the method returns without checking the network,
            // building text or contacting the server, and it raises nothing.
            if (this.NotifyControl)
            {
                // The network check inside this try throws a NotConnectedNetwork FMAException
                // before any template or settings file is read. The outer catch logs that
                // exception and rethrows it unchanged.
                try
                {
                    // ネットワーク接続状態の確認
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        // 「ネットワーク未接続エラー」
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ErrorNICSetting, "NotConnectedNetwork");
                    }

                    // Exactly one of the two branches below fills subject and body, and the same
                    // pair is then reused for every recipient.
                    String subject = String.Empty;
                    String body = String.Empty;
                    // テンプレートありメール
                    if (mailType == FMAMailType.TestErrorMail || mailType == FMAMailType.ErrorMail)
                    {
                        // The path is resolved outside the inner try, so a missing template
                        // surfaces as its own ErrorGetTemplate exception instead of being
                        // rewrapped as an Internal one.
                        String templatePath = GetTemplatePath();    //テンプレート取得
                        try
                        {
                            // Each event field is copied into the template. A property set to null
                            // or empty arrives as an empty string, while one never assigned keeps
                            // its field default.
                            MailTemplate template = new MailTemplate(templatePath);
                            template.DateTime = this.EventDateTime;
                            template.ComputerName = this.ComputerName;
                            template.IPAddress = this.ComputerIPAddress;
                            template.Model = this.ScannerType;
                            // This reads the backing field directly; the ScannerProductName
                            // property returns the same value.
                            template.RealModel = scannerProductName;
                            template.SerialNumber = this.ScannerSerialNumber;
                            template.EventType = this.ErrorMessageLevel;
                            template.MessageCode = this.ErrorMessageCode;
                            template.Message = this.ErrorMessageBody;
                            template.ProductName = FMAEmail.PRODUCTNAME;

                            // Only TestErrorMail counts as a test here. ErrorMail produces the
                            // ordinary template output.
                            if (this.Mailtype == FMAMailType.TestErrorMail)
                            {
                                template.TestMail = true;
                            }
                            else
                            {
                                template.TestMail = false;
                            }

                            subject = template.GetSubject();    //メール件名
                            body = template.GetBody();          //メール本文                            
                            // Test error mails get a blank line, the notice text localized with
                            // this.culture and a trailing line break after the template body.
                            // ErrorMail bodies are left exactly as the template produced them.
                            if (mailType == FMAMailType.TestErrorMail)
                            {
                                //「[ご注意] このメールは、システム稼動状態を報告するメールです。」
                                body += "\r\n\r\n" + FMACommonLib.GetResource("MailBody_Proviso", this.culture) + "\r\n";
                            }

                        }
                        catch (Exception ex)
                        {
                            // Anything thrown while reading or filling the template, including the
                            // resource lookup for the notice, is logged with its stack. It is then
                            // replaced by an Internal FMAException that carries only the original
                            // message.
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                            //「スキャナ情報メール本文の作成に失敗しました。」
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
                        }
                    }
                    // スキャナ情報メール
                    else
                    {
                        // Every type other than the two error types takes this path. Only the
                        // first recipient is passed, and GetScannerInfoMailData uses it just in
                        // its trace line, so all recipients receive identical text.
                        GetScannerInfoMailData(this.ToMailAddress[0], Inventory, ScannerAction, ErrorOccurred, out subject, out body);
                    }


                    // Each recipient gets its own message, so one bad address or refused recipient
                    // does not stop the others. Failures are counted, and the latest one is kept
                    // for rethrowing.
                    int errorCount = 0;
                    FMAException fmaesndmaile = null;
                    foreach (String sendtomail in this.ToMailAddress)
                    {
                        try
                        {
                            // SendMailex rewraps every exception raised inside its try as an
                            // FMAException. This catch therefore covers those send failures, and
                            // the loop moves on to the next address.
                            this.SendMailex(subject, body, sendtomail);
                        }
                        catch (FMAException fmaex)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, fmaex.ToString());
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "SendMail Error. Error Address = " + sendtomail + " Next Send.");
                            errorCount++;
                            // Each failure overwrites this variable. With three failing addresses,
                            // the exception thrown afterwards is the third one, while all three
                            // appear in the trace log.
                            fmaesndmaile = fmaex;
                        }
                    }
                    // This is raised only after every recipient has been tried. A single failure
                    // among many addresses still makes the whole call throw, even though the other
                    // messages were sent.
                    if (errorCount > 0)
                    {
                        if (fmaesndmaile == null)
                        {
                            fmaesndmaile = new FMAException(FMAExceptionType.Error, FMAExceptionCause.FailedToSendMail, "SendMail Failed.");
                        }
                        throw fmaesndmaile;
                    }
                }
                catch (Exception ex)
                {
                    // Logs whatever escaped, including network, template and send failures, then
                    // rethrows with a bare throw. The caller therefore receives the original
                    // exception object with its stack.
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                    throw;
                }
                finally
                {
                    // Runs on success and on failure alike, closing the trace pair opened at the
                    // start of the method.
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
                }
            }
        }

        /// <summary>
        /// スキャナ情報メールの件名、本文を取得します。
        /// </summary>
        /// <param name="mailAddress">送信先</param>
        /// <param name="inv">スキャナから収集したスキャナ情報データ</param>
        /// <param name="action">動作状態</param>
        /// <param name="errorOccurred">エラー発生の有無</param>
        /// <param name="subject">出力したメールの件名</param>
        /// <param name="body">出力したメールの本文</param>
        private void GetScannerInfoMailData(String mailAddress, AMInventory inv, AMScannerAction action, bool errorOccurred, out String subject, out String body)
        {
            // inv must not be null, because it is dereferenced here before the try and an error at
            // this point would not be rewrapped. mailAddress is used only in this trace line.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, String.Format(FMATrace.TRACE_START + ". mailAddress={0},inv={1},action={2},errorOccurred={3}", mailAddress, inv.ToString(), action.ToString(), errorOccurred.ToString()));
            // The thread culture is saved so that it can be restored after each temporary switch
            // to this.culture for the date lines below.
            CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
            // Only TestScannerInfoMail counts as a test here. A test adds the subject prefix and
            // the closing notice, and it blanks the operating and error status values.
            bool isTestMail = mailType == FMAMailType.TestScannerInfoMail;

            try
            {
                // The subject is a fixed English string and is not localized with this.culture; a
                // test only adds a prefix. Only the body depends on the configured culture.
                subject = (isTestMail ? "[Test] " : "") + "Message from Scanner Central Admin Agent";
                // スキャナ名称
                //「スキャナ名称{0}からのメールです。」
                //本文
                body = String.Format(FMACommonLib.GetResource("MailBody_Prefix", this.culture), inv.invBase.Name);
                // Every line after this blank line is optional. A line appears only when its
                // toMailSettings flag is on and its value is present: a non-null string, a set
                // date, or a counter or consumable reading other than -1. For example,
                // TotalThroughput 1200 with FbTotalThroughput -1 yields an ADF line of label,
                // space, colon, space and 1200, but no FB line; each line ends in CRLF.
                body += "\r\n\r\n";
                // 送信メッセージ情報
                if (this.toMailSettings.attachMessage)
                {
                    // The configured free-text message is inserted verbatim before the data lines,
                    // followed by a blank line.
                    body += this.toMailSettings.message + "\r\n\r\n";
                }
                // 取得日時
                if (this.toMailSettings.collectedDatetime && inv.invBase.IsSendInventoryDateTime)
                {
                    //イベント発生日時は現在のカルチャを取得
                    Thread.CurrentThread.CurrentCulture = this.culture;
                    //「取得日時 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_CollectedDatetime", this.culture), inv.invBase.SendInventoryDateTime.ToString());
                    // The culture is restored right away, so only the ToString call above runs
                    // under this.culture and everything after it uses the original thread culture
                    // again.
                    Thread.CurrentThread.CurrentCulture = _culture;
                }
                // スキャナ名
                if (this.toMailSettings.name && inv.invBase.Name != null)
                {
                    //「スキャナ名 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_Name", this.culture), inv.invBase.Name);
                }
                // IPアドレス
                if (this.toMailSettings.ipAddress && inv.invBase.IpAddress != null)
                {
                    //「IPアドレス : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_IPAddress", this.culture), inv.invBase.IpAddress.ToString());
                }
                // 機種名
                if (this.toMailSettings.model && inv.invBase.ScannerTypeName != null)
                {
                    //「機種名 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_Model", this.culture), inv.invBase.ScannerTypeName);
                }
                // スキャナのシリアル番号
                if (this.toMailSettings.serialNo && inv.invBase.SerialNo != null)
                {
                    //「シリアル番号 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_SerialNo", this.culture), inv.invBase.SerialNo);
                }
                // OS名
                if (this.toMailSettings.osName && inv.invBase.OSName != null)
                {
                    //「OS名 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_OSName", this.culture), inv.invBase.OSName);
                }
                // MACアドレス
                if (this.toMailSettings.macAddress && inv.invBase.MacAddress != null)
                {
                    //「MACアドレス : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_MacAddress", this.culture), inv.invBase.MacAddress);
                }
                // 初回使用年月日
                if (this.toMailSettings.initialUse && inv.invBase.IsSetDateOfRegistration)
                {
                    //「初回使用年月日 : {0}」
                    //出力は現在カルチャ
                    Thread.CurrentThread.CurrentCulture = this.culture;
                    // ToShortDateString formats with the current thread culture, which is why that
                    // culture was switched just before this call. The resource label itself is
                    // fetched with this.culture explicitly.
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_InitialUse", this.culture), inv.invBase.DateOfRegistration.Date.ToShortDateString());
                    // After the restore, the remaining lines are formatted under the original
                    // thread culture, while their labels still come from this.culture. Consumable
                    // readings print as value / threshold, so a PickRoller of 45000 with threshold
                    // 200000 gives the pick label followed by 45000 / 200000, plus a status line.
                    // The print cartridge line has no threshold part.
                    Thread.CurrentThread.CurrentCulture = _culture;
                }
                // 接続ポート
                if (this.toMailSettings.connectInterface && inv.invBase.ConnectionInterface != null)
                {
                    //「接続ポート : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_ConnectionInterface", this.culture), inv.invBase.ConnectionInterface);
                }
                // 送信枚数の情報
                if (this.toMailSettings.totalThroughput)
                {
                    // ADF
                    if (inv.invBase.TotalThroughput != -1)
                    {
                        //「送信枚数(ADF) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_ADFTotalThroughput", this.culture), inv.invBase.TotalThroughput);
                    }
                    // FB
                    if (inv.invBase.FbTotalThroughput != -1)
                    {
                        //「送信枚数(FB) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_FBTotalThroughput", this.culture), inv.invBase.FbTotalThroughput);
                    }
                    // RT
                    if (inv.invBase.RtTotalThroughput != -1)
                    {
                        //「送信枚数(RT) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_RTTotalThroughput", this.culture), inv.invBase.RtTotalThroughput);
                    }
                }
                // スキャナ情報 - スキャナ消耗品情報
                if (this.toMailSettings.consumableInfo)
                {
                    // パット組
                    if (inv.invConsumable.PadAssembly != -1)
                    {
                        //「パット組 : {0} / {1}」
                        body += String.Format("{0} : {1} / {2}\r\n", FMACommonLib.GetResource("MailBody_Pad", this.culture), inv.invConsumable.PadAssembly, inv.invConsumable.PadAssemblyThreshold);
                        //「パット組(状態) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_PadStatus", this.culture), GetConsumableStatusString(inv.invConsumable.PadAssemblyStatus, this.culture));
                    }

                    // ピックローラ
                    if (inv.invConsumable.PickRoller != -1)
                    {
                        //「ピックローラ : {0} / {1}」
                        body += String.Format("{0} : {1} / {2}\r\n", FMACommonLib.GetResource("MailBody_Pick", this.culture), inv.invConsumable.PickRoller, inv.invConsumable.PickRollerThreshold);
                        //「ピックローラ(状態) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_PickStatus", this.culture), GetConsumableStatusString(inv.invConsumable.PickRollerStatus, this.culture));
                    }

                    // ブレーキローラ
                    if (inv.invConsumable.BrakeRoller != -1)
                    {
                        //「ブレーキローラ : {0} / {1}」
                        body += String.Format("{0} : {1} / {2}\r\n", FMACommonLib.GetResource("MailBody_Brake", this.culture), inv.invConsumable.BrakeRoller, inv.invConsumable.BrakeRollerThreshold);
                        //「ブレーキローラ(状態) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_BrakeStatus", this.culture), GetConsumableStatusString(inv.invConsumable.BrakeRollerStatus, this.culture));
                    }
                    // 分離パット
                    if (inv.invConsumable.SeparatorRoller != -1)
                    {
                        //「分離パット : {0} / {1}」
                        body += String.Format("{0} : {1} / {2}\r\n", FMACommonLib.GetResource("MailBody_Separator", this.culture), inv.invConsumable.SeparatorRoller, inv.invConsumable.SeparatorRollerThreshold);
                        //「分離パット(状態) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_SeparatorStatus", this.culture), GetConsumableStatusString(inv.invConsumable.SeparatorRollerStatus, this.culture));
                    }

                    // プリントカートリッジ
                    if (inv.invConsumable.PrintCartridge != -1)
                    {
                        //「プリントカートリッジ : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_PrintCartridge", this.culture), inv.invConsumable.PrintCartridge);
                        //「プリントカートリッジ(状態) : {0}」
                        body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_PrintCartridgeStatus", this.culture), GetConsumableStatusString(inv.invConsumable.PrintCartridgeStatus, this.culture));
                    }
                }
                // 動作状態
                if (this.toMailSettings.operatingStatus)
                {
                    //「動作状態 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_OperatingStatus", this.culture), isTestMail ? "" : GetOperatingStatusString(action, this.culture));
                }
                // エラーの有無
                if (this.toMailSettings.errorStatus)
                {
                    //「エラーの有無 : {0}」
                    body += String.Format("{0} : {1}\r\n", FMACommonLib.GetResource("MailBody_ErrorStatus", this.culture),
                        isTestMail ? "" :
                        errorOccurred ? FMACommonLib.GetResource("MailBody_ErrorStatus_Occurred", this.culture) : FMACommonLib.GetResource("MailBody_ErrorStatus_Nothing", this.culture));
                }
                // AgentMngrモジュール情報
                if (this.toMailSettings.softwareVersion)
                {
                    // Walks every AMReleaseType value in ascending value order, so the version
                    // lines follow that order. A newly added release type appears here once
                    // GetUpdIdbyReleaseId maps it.
                    foreach (AMReleaseType relID in Enum.GetValues(typeof(AMReleaseType)))
                    {
                        AMUpdateModuleInfo module = inv.invUpdate.GetUpdateModuleInfo((int)relID);
                        FMAUpdateProductId updId;
                        // A version line is written only when the module exists, has a display
                        // version and its release ID maps to an update product ID. Failing any one
                        // of these silently skips that module.
                        if (module != null &&
                            !String.IsNullOrEmpty(module.UpdateDspVL) &&
                            FMACommonLib.GetUpdIdbyReleaseId((int)relID, out updId))
                        {
                            // Unlike the other body lines, this format has two spaces before the
                            // colon.
                            body += String.Format("{0}  : {1}\r\n", FMACommonLib.GetUpdateKindName(updId, this.culture), module.UpdateDspVL);
                        }
                    }
                }
                // テストメールの注意書き
                if (isTestMail)
                {
                    //「[ご注意] このメールは、システム稼動状態を報告するメールです。」
                    body += String.Format("\r\n{0}\r\n", FMACommonLib.GetResource("MailBody_Proviso", this.culture));
                }

                // The complete subject and body, including any configured message text, are
                // written to the trace at Info level.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, String.Format("End. subject={0},body=\r\n{1}", subject, body));
            }
            catch (Exception ex)
            {
                // Any failure while assembling the text, such as a failing resource lookup, is
                // logged and rewrapped as an Internal FMAException that carries only the message.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                //「スキャナ情報メール本文の作成に失敗しました。」
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
        }

        /// <summary>消耗品の状態を示す文字列取得</summary>
        /// <param name="status">消耗品の状態を示す値</param>
        /// <param name="culuterInfo">出力リソース用カルチャ</param>
        /// <returns></returns>
        private String GetConsumableStatusString(AMConsumableStatus status, CultureInfo culuterInfo)
        {
            // The result stays null for any status other than the three listed. String.Format
            // renders a null argument as an empty string, so such a consumable gets a status line
            // with an empty value.
            String result = null;

            switch (status)
            {
                case AMConsumableStatus.Normal:  // 0：正常（Normal）
                    result = FMACommonLib.GetResource("MailBody_ConsmStatus_Normal", culuterInfo);  //「正常」
                    break;
                case AMConsumableStatus.Warning:  // 1：要注意（Pre-warning）
                    result = FMACommonLib.GetResource("MailBody_ConsmStatus_Warning", culuterInfo); //「要注意」
                    break;
                case AMConsumableStatus.Danger:  // 2：要交換（Danger）
                    result = FMACommonLib.GetResource("MailBody_ConsmStatus_Danger", culuterInfo);  //「要交換」
                    break;
            }

            return result;
        }

        /// <summary>
        /// 操作状態を示す文字列取得
        /// </summary>
        /// <param name="action"></param>
        /// <param name="culuterInfo"></param>
        /// <returns></returns>
        private String GetOperatingStatusString(AMScannerAction action, CultureInfo culuterInfo)
        {
            // Only the two listed actions have their own text. Every other action value maps to
            // the unknown-status resource.
            String result = null;
            switch (action)
            {
                case AMScannerAction.PowerOff: //AMScannerAction.PowerOff = 0x01
                    result = FMACommonLib.GetResource("MailBody_OperatingStatus_Poweroff", culuterInfo);
                    break;
                case AMScannerAction.Login: //AMScannerAction.Login = 0x05
                    result = FMACommonLib.GetResource("MailBody_OperatingStatus_Login", culuterInfo);
                    break;
                default:
                    result = FMACommonLib.GetResource("MailBody_OperatingStatus_Unknown", culuterInfo);
                    break;
            }
            return result;
        }

        /// <summary>
        /// テンプレートのパスを取得する
        /// </summary>
        /// <returns></returns>
        private string GetTemplatePath()
        {
            // Looks first under GetAgentCommonAppLocation and then under GetAgentInstallLocation,
            // each followed by the template folder and the file name. A copy in the first location
            // therefore overrides the one in the second.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);
            String templatePath;
            // The path is built by plain string concatenation, so each location string must end
            // with a directory separator for the result to point inside it. GetTemplateFileName is
            // evaluated again on every use.
            if (File.Exists(FMACommonLib.GetAgentCommonAppLocation() + TemplateFolder + GetTemplateFileName()))
            {
                templatePath = FMACommonLib.GetAgentCommonAppLocation() + TemplateFolder + GetTemplateFileName();
            }
            else if (File.Exists(FMACommonLib.GetAgentInstallLocation() + TemplateFolder + GetTemplateFileName()))
            {
                templatePath = FMACommonLib.GetAgentInstallLocation() + TemplateFolder + GetTemplateFileName();
            }
            else
            {
                // Neither copy exists. The missing file name is logged here, but the thrown
                // exception carries only the ErrorGetTemplate cause.
                String message = "Not found Template.'" + GetTemplateFileName() + "'";
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, message);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ErrorGetTemplate);
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            return templatePath;
        }

        /// <summary>
        /// テンプレートファイル名を取得する
        /// </summary>
        /// <returns></returns>
        private String GetTemplateFileName()
        {
            //国際化フォルダ取得
            int parentLCID;
            // A test error mail follows the parent of the running thread's culture; a ja-JP thread
            // has parent ja, whose LCID 17 selects Mail_ja.txt. Other mails use the parent LCID
            // saved in the user settings, read through a new settings object on each call.
            if (this.Mailtype == FMAMailType.TestErrorMail)
            {
                parentLCID = Thread.CurrentThread.CurrentCulture.Parent.LCID;
            }
            else
            {
                FMAUserSettingXml xml = new FMAUserSettingXml();
                parentLCID = xml.MailNotification_parentLCID;
            }
            String mailtemplate;
            // These parent LCID values match the ones labelled in getEncodingByCurrentLang, so for
            // these languages the template language and the fallback encoding stay aligned.
            switch (parentLCID)
            {
                case 4:
                    mailtemplate = TemplateMail_chs;
                    break;
                case 31748:
                    mailtemplate = TemplateMail_cht;
                    break;
                case 17:
                    mailtemplate = TemplateMail_ja;
                    break;
                case 18:
                    mailtemplate = TemplateMail_ko;
                    break;
                case 25:
                    mailtemplate = TemplateMail_ru;
                    break;
                case 12:
                    mailtemplate = TemplateMail_fr;
                    break;
                case 7:
                    mailtemplate = TemplateMail_de;
                    break;
                case 16:
                    mailtemplate = TemplateMail_it;
                    break;
                case 22:
                    mailtemplate = TemplateMail_pt;
                    break;
                case 10:
                    mailtemplate = TemplateMail_es;
                    break;
                case 9:
                    mailtemplate = TemplateMail_en;
                    break;
                case 31:
                    mailtemplate = TemplateMail_tr;
                    break;
                // Unlisted languages get the English template rather than an error. In that case
                // GetTemplatePath fails only when Mail_en.txt itself is missing.
                default:
                    mailtemplate = TemplateMail_en;
                    break;
            }
            return mailtemplate;
        }

        /// <summary>
        /// メール送信用メソッド
        /// </summary>
        private void SendMailex(String subject, String body, String to)
        {
            // Sends one message to a single recipient. SendMail calls it once per address, and
            // every exception raised inside the try leaves as an FMAException.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);

            // A fresh client and message are built on every call, so each recipient gets its own
            // SMTP send with the same server settings.
            SmtpClient smtpClient = new SmtpClient();

            MailMessage msg = new MailMessage();

            try
            {
                smtpClient.Host = this.SmtpAddress;

                smtpClient.Port = this.SmtpPortNumber;

                // Credentials are attached only when authentication is required. Otherwise the
                // client sends with no credentials set, and AuthorityUserID and AuthorityPassword
                // are ignored.
                if (this.NeedSrvAuthority == true)
                {
                    smtpClient.Credentials = new NetworkCredential(this.AuthorityUserID, this.AuthorityPassword);
                }

                // Timeouts come from the agent settings, and SmtpClient.Timeout is in
                // milliseconds. Test error mails read a separate timeout setting from all other
                // types.
                FMAgentSettingXml xml = new FMAgentSettingXml();
                if (this.Mailtype == FMAMailType.TestErrorMail)
                {
                    smtpClient.Timeout = xml.Setting_TestMailTimeout;
                }
                else
                {
                    smtpClient.Timeout = xml.Setting_MailTimeout;
                }

                // An empty or malformed sender address makes MailAddress throw ArgumentException
                // or FormatException. The catches below rewrap either one as Internal.
                msg.From = new MailAddress(this.FromMailAddress);

                // Only this call's recipient goes on the To line, so recipients do not see each
                // other's addresses. A never-assigned ToMailAddress holds one empty string, which
                // fails here.
                msg.To.Add(new MailAddress(to));

                FMAUserSettingXml userSettingXml = new FMAUserSettingXml();
                //返信アドレス
                if (userSettingXml.MailNotification_SenderMailAddress.Length != 0)
                {
                    // A configured sender address becomes the message's Sender header, distinct
                    // from From. An empty setting leaves Sender unset.
                    msg.Sender = new MailAddress(userSettingXml.MailNotification_SenderMailAddress);
                }

                //拡張ヘッダ
                string[] additionalHeaders = userSettingXml.MailNotification_AdditionalMailHeader;
                // A null or empty header list is skipped entirely, and empty entries inside the
                // list are ignored one by one.
                if (additionalHeaders != null && additionalHeaders.Length != 0)
                {
                    for (int i = 0; i < additionalHeaders.Length; i++)
                    {
                        if (String.IsNullOrEmpty(additionalHeaders[i]))
                        {
                            //なにもしない
                        }
                        else
                        {
                            string targetString = additionalHeaders[i];
                            //「:」で区切る
                            int indexofcolon = targetString.IndexOf(":");
                            // Each entry is split at its first colon. For example, X-Example: abc
                            // gives the name X-Example and the value " abc", with the leading
                            // space kept. An entry with no colon makes Substring throw
                            // ArgumentOutOfRangeException, which becomes an Internal FMAException,
                            // and nothing is sent.
                            string headKey = targetString.Substring(0, indexofcolon);
                            string headValue = targetString.Substring(indexofcolon + 1);
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Head Key = " + headKey);
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Head Value = " + headValue);
                            msg.Headers.Add(headKey, headValue);
                        }
                    }
                }

                //文字コード取得
                Encoding emailCharCodePage = this.getEncodingByString(this.CharCodePage);
                // A CharCodePage that parses neither as a code page number nor as an encoding name
                // yields null, and the language-based default is used instead.
                if (emailCharCodePage == null)
                {
                    emailCharCodePage = this.getEncodingByCurrentLang();
                }

                //件名をエンコードに変更する V3.4.0.0 対応
                bool enableExtHeader = false;
                // Only ISO-2022-JP and US-ASCII take the manual path. For those, the subject is
                // Base64-encoded by EncodeMailHeader and the body is sent 7-bit; every other
                // encoding is left to MailMessage.
                switch (emailCharCodePage.CodePage)
                {
                    case 50220: // iso-2022-jp
                    case 20127: // us-ascii
                        enableExtHeader = true;
                        break;
                    default:
                        enableExtHeader = false;
                        break;
                }

                if (enableExtHeader)
                {
                    // The subject is assigned as a ready-made encoded word built by
                    // EncodeMailHeader, and SubjectEncoding is not set on this path.
                    msg.Subject = this.EncodeMailHeader(subject, emailCharCodePage);
                }
                else
                {
                    // For other encodings, MailMessage encodes the subject itself using the chosen
                    // encoding.
                    msg.SubjectEncoding = emailCharCodePage;
                    msg.Subject = subject;
                }

                //本文をエンコードに変更する V3.4.0.0 対応
                bool enableExtBody = false;
                switch (emailCharCodePage.CodePage)
                {
                    case 50220: // iso-2022-jp
                    case 20127: // us-ascii
                        enableExtBody = true;
                        break;
                    default:
                        enableExtBody = false;
                        break;
                }

                if (enableExtBody)
                {
                    // The body goes in as a text/plain alternate view in the chosen charset.
                    // SevenBit transfer encoding writes its bytes without Base64 or
                    // quoted-printable, which suits both encodings on this path because each
                    // produces only 7-bit bytes.
                    AlternateView plainView = AlternateView.CreateAlternateViewFromString(body, emailCharCodePage, "text/plain");
                    plainView.TransferEncoding = System.Net.Mime.TransferEncoding.SevenBit;
                    msg.AlternateViews.Add(plainView);
                }
                else
                {
                    msg.BodyEncoding = emailCharCodePage;
                    msg.Body = body;
                }

                // Send blocks until the server accepts the message or the configured timeout
                // elapses.
                smtpClient.Send(msg);
            }
            catch (SmtpException ex)
            {
                // SMTP failures often wrap the underlying cause, such as a socket error, so the
                // inner message is preferred when one is present. The full exception is already in
                // the trace.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                // InnerExceptionが存在する場合は処理置き換え
                if (ex.InnerException != null)
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.FailedToSendMail, ex.InnerException.Message);
                else
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.FailedToSendMail, ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException must be caught before its base class
                // ArgumentException, or the compiler rejects the later catch. All of these catches
                // map to the same Internal cause.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            catch (FormatException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);

            }
            catch (ArgumentException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            finally
            {
                // The message is disposed on every path, which also releases any alternate view
                // added for 7-bit bodies.
                msg.Dispose();
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            }
        }

        /// <summary>
        /// メール送信用メソッド
        /// </summary>
        private void SendMailex(String subject, String body)
        {
            // Builds a single message addressed to every entry of ToMailAddress at once, so all
            // recipients share one To line. A single malformed address stops the message before it
            // is sent. SendMail uses the per-recipient overload.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);

            SmtpClient smtpClient = new SmtpClient();

            MailMessage msg = new MailMessage();

            try
            {
                smtpClient.Host = this.SmtpAddress;

                smtpClient.Port = this.SmtpPortNumber;

                if (this.NeedSrvAuthority == true)
                {
                    smtpClient.Credentials = new NetworkCredential(this.AuthorityUserID, this.AuthorityPassword);
                }

                FMAgentSettingXml xml = new FMAgentSettingXml();
                if (mailType == FMAMailType.TestErrorMail)
                {
                    smtpClient.Timeout = xml.Setting_TestMailTimeout;
                }
                else
                {
                    smtpClient.Timeout = xml.Setting_MailTimeout;
                }

                msg.From = new MailAddress(this.FromMailAddress);

                foreach (string to in this.ToMailAddress)
                {
                    msg.To.Add(new MailAddress(to));
                }
                {
                    //文字コード取得
                    Encoding emailCharCodePage = this.getEncodingByString(this.CharCodePage);
                    if (emailCharCodePage == null)
                    {
                        emailCharCodePage = this.getEncodingByCurrentLang();
                    }


                    {
                        //件名をエンコードに変更する
                        bool mailHeaderEncode = true;
                        if (mailHeaderEncode)
                        {
                            // Unlike the per-recipient overload, the subject here is always turned
                            // into a Base64 encoded word, whatever encoding is chosen.
                            msg.Subject = this.EncodeMailHeader(subject, emailCharCodePage);
                        }
                        else
                        {
                            msg.SubjectEncoding = emailCharCodePage;
                            msg.Subject = subject;
                        }

                        {
                            //本文をエンコードに変更する
                            switch (emailCharCodePage.CodePage)
                            {
                                // The body handling matches the per-recipient overload: a 7-bit
                                // alternate view for ISO-2022-JP and US-ASCII, and BodyEncoding
                                // for everything else.
                                case 50220: // iso-2022-jp
                                case 20127: // us-ascii
                                    {
                                        AlternateView plainView = AlternateView.CreateAlternateViewFromString(body, emailCharCodePage, "text/plain");
                                        plainView.TransferEncoding = System.Net.Mime.TransferEncoding.SevenBit;
                                        msg.AlternateViews.Add(plainView);
                                    }
                                    break;
                                default: // ShiftJIS, UTF8
                                    {
                                        msg.BodyEncoding = emailCharCodePage;
                                        msg.Body = body;
                                    }
                                    break;
                            }

                        }
                        {
                            smtpClient.Send(msg);
                        }

                    }
                }

            }
            catch (SmtpException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                // InnerExceptionが存在する場合は処理置き換え
                if (ex.InnerException != null)
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.FailedToSendMail, ex.InnerException.Message);
                else
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.FailedToSendMail, ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            catch (FormatException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);

            }
            catch (ArgumentException ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.ToString());
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, ex.Message);
            }
            finally
            {
                msg.Dispose();
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            }
        }

        /// <summary>
        /// コードページ情報を文字列から取得(処理順CodePage->Name)
        /// </summary>
        /// <param name="strCodePage"></param>
        /// <returns></returns>
        private Encoding getEncodingByString(String strCodePage)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);
            // Tries the string first as a numeric code page, then as an encoding name, and returns
            // null when both attempts fail. For example, 65001 resolves through the number, utf-8
            // fails Int32.Parse and resolves by name, and an empty or null string fails both.
            // Exceptions from either attempt are swallowed.
            Encoding ret = null;

            //文字列からコードページ
            try
            {
                int codepage = Int32.Parse(strCodePage);
                ret = Encoding.GetEncoding(codepage);
            }
            catch
            {
                //文字列から名前
                try
                {
                    ret = Encoding.GetEncoding(strCodePage);
                }
                catch
                {

                }
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            return ret;

        }

        /// <summary>
        /// 現在のカルチャに応じたCodePageを返します。
        /// </summary>
        /// <returns></returns>
        private Encoding getEncodingByCurrentLang()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);
            int ret = 0;
            int lcid;
            // Both test types follow the parent of the running thread's culture here, whereas
            // template selection does this only for TestErrorMail. Every other type uses the saved
            // mail language.
            if (this.Mailtype == FMAMailType.TestErrorMail || this.Mailtype == FMAMailType.TestScannerInfoMail)
            {
                // テストメール、テストスキャナ情報メールの場合は「リソースの言語」
                lcid = Thread.CurrentThread.CurrentCulture.Parent.LCID;
            }
            else
            {
                // テストメール、テストスキャナ情報メール以外の場合は「送信メールの言語」
                FMAUserSettingXml xml = new FMAUserSettingXml();
                lcid = xml.MailNotification_parentLCID;
            }
            // For example, a parent LCID of 7 gives 28591. A value of 17 gives 50220, which takes
            // the manual 7-bit path in SendMailex, and 9, 1 or any unlisted value gives 20127,
            // which takes that path too.
            switch (lcid)
            {
                case 4:// 中国語（簡体字）
                    ret = 936;// Simplified Chinese; Chinese (PRC, Singapore)
                    break;
                case 31748:// 中国語（繁体字）
                    ret = 950;// Traditional Chinese; Chinese (Taiwan)
                    break;
                case 17:// 日本語
                    ret = 50220; // iso-2022-jp
                    break;
                case 18:// 韓国語
                    ret = 949;// Korean
                    break;
                case 25:// ロシア語
                    ret = 20866;// Russian (KOI8-R); Cyrillic (KOI8-R)
                    break;
                case 12: // フランス語
                case 7:// ドイツ語
                case 16:// イタリア語
                case 22:// ポルトガル語
                case 10: // スペイン語
                    ret = 28591; // Western European (ISO-8859-1)
                    break;
                case 31:// トルコ語
                    ret = 1254;// Turkish
                    break;
                case 1:// アラビア語
                    //日本で、Arabic(us7ascii) は使用不可の為 0(IANACharSet)
                    ret = 20127;
                    break;
                case 9:// 英語
                default: //それ以外の言語
                    ret = 20127; // us-ascii
                    break;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            // The code page is resolved only here, so one that is unavailable on the platform
            // throws at this point. SendMailex catches that as Internal.
            return Encoding.GetEncoding(ret);
        }

        /// <summary>
        /// ヘッダ拡張形式に変更する
        /// </summary>
        /// <param name="str"></param>
        /// <param name="enc"></param>
        /// <returns></returns>
        private String EncodeMailHeader(String str, Encoding enc)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_START);
            // The whole subject is encoded in one piece. For example, Test under US-ASCII gives
            // the hex bytes 54 65 73 74, which encode in Base64 to VGVzdA==, so the result is
            // =?us-ascii?B?VGVzdA==?=.
            var encodeSubject = Convert.ToBase64String(enc.GetBytes(str));
            // BodyName supplies the charset label inside the encoded word, for example iso-2022-jp
            // for code page 50220.
            encodeSubject = string.Format("=?{0}?B?{1}?=", enc.BodyName, encodeSubject);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, FMATrace.TRACE_END);
            return encodeSubject;
        }

        /// <summary>
        /// SMTPメールサーバ アドレス
        /// </summary>
        public String SmtpAddress
        {
            get { return smtpAddress; }
            set { smtpAddress = value; }
        }

        /// <summary>
        /// SMTPメールサーバ ポート番号
        /// </summary>
        public Int32 SmtpPortNumber
        {
            get { return smtpPortNumber; }
            set { smtpPortNumber = value; }
        }


        /// <summary>
        /// 認証用ユーザーID
        /// </summary>
        public String AuthorityUserID
        {
            get { return authorityUserID; }
            set { authorityUserID = value; }
        }

        /// <summary>
        /// 認証用パスワード
        /// </summary>
        public String AuthorityPassword
        {
            get { return authorityPassword; }
            set { authorityPassword = value; }
        }

        /// <summary>
        /// 送信元メールアドレス
        /// </summary>
        public String FromMailAddress
        {
            get { return fromMailAddress; }
            set { fromMailAddress = value; }
        }

        /// <summary>
        /// 送信先メールアドレス
        /// </summary>
        public String[] ToMailAddress
        {
            // Each entry becomes one separate message in SendMail, and the first entry is also
            // passed to the scanner information builder for its trace. The default is a
            // one-element array holding an empty string.
            get { return toMailAddress; }
            set { toMailAddress = value; }
        }

        /// <summary>
        /// 送信設定情報
        /// </summary>
        public SendScannerInfoMailSettings ToMailSettings
        {
            // Only the scanner information path reads this. Each of its flags turns one body line
            // or block on.
            get { return toMailSettings; }
            set { toMailSettings = value; }
        }

        /// <summary>
        /// カルチャ取得プロパティ
        /// </summary>
        public CultureInfo Culture
        {
            // Supplies the language of every resource text and the formatting culture for the two
            // date lines in scanner information mails. Template choice and the encoding fallback
            // use the thread culture or the saved setting instead.
            get { return culture; }
            set { culture = value; }
        }

        /// <summary>
        /// 文字コード
        /// </summary>
        public String CharCodePage
        {
            // May hold a code page number or an encoding name. Anything that resolves to neither
            // falls back to the language-based default at send time.
            get { return charCodePage; }
            set { charCodePage = value; }
        }

        /// <summary>
        /// 通知・制御設定
        /// </summary>
        public Boolean NotifyControl
        {
            // Must be true for SendMail to do anything at all.
            get { return notifyControl; }
            set { notifyControl = value; }
        }

        /// <summary>
        /// SMTPメールサーバ接続時、認証が必要かどうか
        /// </summary>
        public Boolean NeedSrvAuthority
        {
            // When true, AuthorityUserID and AuthorityPassword are sent as network credentials.
            get { return needSrvAuthority; }
            set { needSrvAuthority = value; }
        }

        /// <summary>
        /// イベント発生日時
        /// </summary>
        public String EventDateTime
        {
            get { return eventdateTime; }
            // Null or empty is stored as an empty string, so the "-" default survives only if the
            // property is never assigned. The same rule applies to every event text property
            // below.
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    eventdateTime = "";
                }
                else
                {
                    eventdateTime = value;
                }
            }
        }

        /// <summary>
        /// コンピューター名
        /// </summary>
        public String ComputerName
        {
            get { return computerName; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    computerName = "";
                }
                else
                {
                    computerName = value;
                }
            }
        }

        /// <summary>
        /// IPアドレスの設定
        /// </summary>
        public String ComputerIPAddress
        {
            get { return computerIPAddress; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    computerIPAddress = "";
                }
                else
                {
                    computerIPAddress = value;
                }
            }
        }

        /// <summary>
        /// スキャナタイプ名
        /// </summary>
        public String ScannerType
        {
            get { return scannerType; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    scannerType = "";
                }
                else
                {
                    scannerType = value;
                }
            }
        }

        ///<summary>
        ///機種名
        ///</summary>
        public String ScannerProductName
        {
            get { return scannerProductName; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    scannerProductName = "";
                }
                else
                {
                    scannerProductName = value;
                }
            }
        }

        /// <summary>
        /// スキャナのシリアル番号
        /// </summary>
        public String ScannerSerialNumber
        {
            get { return scannerSerialNumber; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    scannerSerialNumber = "";
                }
                else
                {
                    scannerSerialNumber = value;
                }
            }
        }

        /// <summary>
        /// エラーレベル
        /// </summary>
        public String ErrorMessageLevel
        {
            get { return errorMessageLevel; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    errorMessageLevel = "";
                }
                else
                {
                    errorMessageLevel = value;
                }
            }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public String ErrorMessageCode
        {
            get { return errorMessageCode; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    errorMessageCode = "";
                }
                else
                {
                    errorMessageCode = value;
                }
            }
        }

        /// <summary>
        /// エラーメッセージ本文
        /// </summary>
        public String ErrorMessageBody
        {
            get { return errorMessageBody; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    errorMessageBody = "";
                }
                else
                {
                    errorMessageBody = value;
                }
            }
        }

        /// <summary>
        /// メールタイプ
        /// </summary>
        public FMAMailType Mailtype
        {
            // Every branch reads the type at send time, so changing it after construction affects
            // the next SendMail.
            get { return mailType; }
            set { mailType = value; }
        }

        /// <summary>
        /// スキャナ情報
        /// </summary>
        public AMInventory Inventory
        {
            // Required for scanner information mails, where it is dereferenced immediately; error
            // mails never read it.
            get { return inventory; }
            set { inventory = value; }
        }

        /// <summary>
        /// スキャナの動作状態
        /// </summary>
        public AMScannerAction ScannerAction
        {
            // The operating status is shown only in scanner information mails, only when its
            // settings flag is on, and only when the mail is not a test.
            get { return scannerAction; }
            set { scannerAction = value; }
        }

        /// <summary>
        /// エラー発生の有無
        /// </summary>
        public bool ErrorOccurred
        {
            // Picks the occurred or nothing wording of the error status line in scanner
            // information mails. A test mail leaves that value empty.
            get { return errorOccurred; }
            set { errorOccurred = value; }
        }
    }
}
