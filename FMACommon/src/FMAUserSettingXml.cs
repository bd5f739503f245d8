/*
 * Reads and writes per-user agent settings held in an XML document, addressing each value by a
 * path such as Central/Address through ReadXML, WriteXML, ExistXMLElement, RemoveAllXML and
 * ReadXMLForMultiValue from FMAXml. Constructors pick the file type the base class works on
 * (normal, old-format or temporary), and most then run a version check that throws or
 * reinitializes when the stored version is newer than USER_XML_VERSION. Typed properties parse the
 * stored text on every get and fall back to a fixed default when parsing fails. Each property
 * pairs with an IsExist method, which MergeFMAUserSettigs uses to copy only the items present in
 * another instance. Per-recipient scanner notification settings live in NotifyScannerInfo elements
 * keyed by an Address attribute.
 */
using System;
using System.IO;
using System.Xml.XPath;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// ユーザ設定情報 (XML) を操作するためのクラス。
	/// </summary>
	public class FMAUserSettingXml : FMAXml
	{
		#region 定数定義
		#region タグ定義
		/// <summary>
		/// USER XML バージョン情報タグ
		/// </summary>
		private const string TAG_XMLINFO_VERSION = "XMLInfo/Version";

		/// <summary>
		/// セントラル登録情報タグ
		/// </summary>
		private const string TAG_CENTRAL_REGISTRATION = "Central/Registration";

		/// <summary>
		/// Centralルータアドレスタグ
		/// </summary>
		private const string TAG_CENTRAL_ADDRESS = "Central/Address";

		/// <summary>
		/// Centralルータポート番号タグ
		/// </summary>
		private const string TAG_CENTRAL_PORTNUMBER = "Central/PortNumber";

		/// <summary>
		/// Centralルータプロトコルタグ
		/// </summary>
		private const string TAG_CENTRAL_PROTOCOL = "Central/Protocol";

		/// <summary>
		/// 更新適用時の挙動
		/// </summary>
		private const string TAG_CENTRAL_APPLYUPDATEAUTO = "Central/ApplyUpdateAuto";

		/// <summary>
		/// 定期確認間隔
		/// </summary>
		private const string TAG_CENTRAL_CONFIRMUPDATEREGULAR = "Central/ConfirmUpdateRegular";

		/// <summary>
		/// 定期確認時間
		/// </summary>
		private const string TAG_CENTRAL_UPDATEINTERVAL = "Central/UpdateInterval";

		/// <summary>
		/// 更新完了時間
		/// </summary>
		private const string TAG_CENTRAL_UPDATEDELAYTIME = "Central/UpdateDelayTime";

		/// <summary>
		/// エージェントインストールフォルダ変更
		/// </summary>
		private const string TAG_CENTRAL_CHANGEINSTALLFOLDER = "Central/ChangeInstallFolder";

		/// <summary>
		/// エージェントインストールフォルダ変更パス
		/// </summary>
		private const string TAG_CENTRAL_CHANGEINSTALLFOLDERPATH = "Central/ChangeInstallFolderPath";

		/// <summary>
		/// アップデータ言語
		/// </summary>
		private const string TAG_CENTRAL_UPDATERLCID = "Central/UpdaterLCID";

		/// <summary>
		/// アップデータのUI
		/// </summary>
		private const string TAG_CENTRAL_UPDATEREADYBALLOONONLY = "Central/UpdateReadyBalloonOnly";

		/// <summary>
		/// プログラムのダウンロードに失敗しても更新処理を継続するか
		/// </summary>
		private const string TAG_CENTRAL_UPDATEDOWNLOADERRCONTINUE = "Central/UpdateDownloadErrContinue";

		/// <summary>
		/// Central側の登録状態
		/// </summary>
		private const string TAG_CENTRAL_SERVERSIDEREGISTERED = "Central/ServerSideRegistered";

		/// <summary>
		/// メール通知タグ（メール通知制御情報）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_MAILNOTIFYCONTROL = "MailNotification/MailNotifyControl";

		/// <summary>
		/// メール通知タグ（メール送信先アドレス）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_TOMAILADDRESS = "MailNotification/ToMailAddress";

		/// <summary>
		/// メール通知タグ（メール送信元アドレス）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_FROMMAILADDRESS = "MailNotification/FromMailAddress";

		/// <summary>
		/// メール通知タグ（文字コードページ）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_CHARCODEPAGE = "MailNotification/CharCodePage";

		/// <summary>
		/// メール通知タグ（SMTPサーバアドレス）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_SMTPADDRESS = "MailNotification/SMTPAddress";

		/// <summary>
		/// メール通知タグ（SMTPポート番号）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_SMTPPORTNUMBER = "MailNotification/SMTPPortNumber";

		/// <summary>
		/// メール通知タグ（SMTP認証要否）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NEEDSRVAUTHORITY = "MailNotification/NeedSrvAuthority";

		/// <summary>
		/// メール通知タグ（認証用ユーザID）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_AUTHORITYUSERID = "MailNotification/AuthorityUserID";

		/// <summary>
		/// メール通知タグ（認証用パスワード）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_AUTHORITYPASSWORD = "MailNotification/AuthorityPassword";

		/// <summary>
		/// メール通知タグ（親エージェントの言語）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_PARENTLCID = "MailNotification/parentLCID";

		/// <summary>
		/// メール通知タグ（送信元メールアドレス表示）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_SENDERMAILADDRESS = "MailNotification/SenderMailAddress";

		/// <summary>
		/// メール通知タグ（追加のメールヘッダ）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER = "MailNotification/AdditionalMailHeader";

		/// <summary>
		/// メール通知タグ（追加のメールヘッダ /ヘッダ項目）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER_ADDHEADER = "MailNotification/AdditionalMailHeader/AddHeader";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO = "MailNotification/NotifyScannerInfo";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /スキャナ情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDSCANNERINFO = "MailNotification/NotifyScannerInfo[@Address='{0}']/SendScannerInfo";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /スキャナ名称情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NAME = "MailNotification/NotifyScannerInfo[@Address='{0}']/Name";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /IPアドレス情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_IPADDRESS = "MailNotification/NotifyScannerInfo[@Address='{0}']/IPAddress";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /型式情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MODEL = "MailNotification/NotifyScannerInfo[@Address='{0}']/Model";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /機番情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SERIALNO = "MailNotification/NotifyScannerInfo[@Address='{0}']/SerialNo";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /MACアドレス情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MACADDRESS = "MailNotification/NotifyScannerInfo[@Address='{0}']/MacAddress";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /OS情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OSNAME = "MailNotification/NotifyScannerInfo[@Address='{0}']/OSNAME";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /最終採取日時情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_COLLECTEDDATETIME = "MailNotification/NotifyScannerInfo[@Address='{0}']/CollectedDatetime";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /初版利用開始日情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INITIALUSE = "MailNotification/NotifyScannerInfo[@Address='{0}']/InitialUse";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /接続インターフェース情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INTERFACE = "MailNotification/NotifyScannerInfo[@Address='{0}']/Interface";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /総スループット情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_TOTALTHROUGHPUT = "MailNotification/NotifyScannerInfo[@Address='{0}']/TotalThroughput";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /消耗品情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_CONSUMALBEINFO = "MailNotification/NotifyScannerInfo[@Address='{0}']/ConsumalbeInfo";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /動作状態情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OPERATINGSTATUS = "MailNotification/NotifyScannerInfo[@Address='{0}']/OperatingStatus";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /エラー発生状態情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ERRORSTATUS = "MailNotification/NotifyScannerInfo[@Address='{0}']/ErrorStatus";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /ソフトウェアバージョン情報送信制御）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SOFTWAREVERSION = "MailNotification/NotifyScannerInfo[@Address='{0}']/SoftwareVersion";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /送信タイミング種別）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDTRIGGER = "MailNotification/NotifyScannerInfo[@Address='{0}']/SendTrigger";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /日付指定間隔）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_DATEINTERVAL = "MailNotification/NotifyScannerInfo[@Address='{0}']/DateInterval";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /通知開始日）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NOTIFYSTARTDATE = "MailNotification/NotifyScannerInfo[@Address='{0}']/NotifyStartDate";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /スキャン枚数間隔）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SCANINTERVAL = "MailNotification/NotifyScannerInfo[@Address='{0}']/ScanInterval";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /メッセージ付加有無）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ATTACHMESSAGE = "MailNotification/NotifyScannerInfo[@Address='{0}']/AttachMessage";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /メッセージ内容）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MESSAGE = "MailNotification/NotifyScannerInfo[@Address='{0}']/Message";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /次回メール通知日時）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NEXTNOTIFYDATETIME = "MailNotification/NotifyScannerInfo[@Address='{0}']/NextNotifyDatetime";

		/// <summary>
		/// メール通知タグ（スキャナ情報通知 /前回通知時のスループット）
		/// </summary>
		private const string TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_LASTNOTIFYTHROUGHPUT = "MailNotification/NotifyScannerInfo[@Address='{0}']/LastNotifyThroughput";

		/// <summary>
		/// Trap通知タグ（Trap通知制御情報）
		/// </summary>
		private const string TAG_TRAPNOTIFICATION_TRAPNOTIFYCONTROL = "TrapNotification/TrapNotifyControl";

		/// <summary>
		/// Trap通知タグ（Trap送信先アドレス）
		/// </summary>
		private const string TAG_TRAPNOTIFICATION_TRAPADDRESS = "TrapNotification/TrapAddress";

		/// <summary>
		/// Trap通知タグ（Trapコミュニティ名）
		/// </summary>
		private const string TAG_TRAPNOTIFICATION_TRAPCOMMUNITY = "TrapNotification/TrapCommunity";

		/// <summary>
		/// SNMPエージェント機能設定タグ（SNMPエージェント機能有効設定）
		/// </summary>
		private const string TAG_SNMPAGENTSETTING_VALIDSNMPAGENT = "SNMPAgentSetting/ValidSnmpAgent";

		/// <summary>
		/// スキャナ情報エクスポートタグ（最終出力フォルダパス）
		/// </summary>
		private const string TAG_EXPORTSCANNERSETTING_SAVEINFOLDER = "ExportScannerSetting/SaveInFolder";

		/// <summary>
		/// エージェント生成情報エクスポートタグ（最終出力フォルダパス）
		/// </summary>
		private const string TAG_EXPORTAGENTSETTING_SAVEINFOLDER = "ExportAgentSetting/SaveInFolder";
		#endregion
		#endregion
		#region Public 構造体
		/// <summary>
		/// 読込みモードを示す値です。
		/// </summary>
		public enum ReadMode
		{
			/// <summary>
			/// Normal makes the constructors that take a ReadMode pass
			/// OperateXMLType.UserSettingXML to the base class.
			/// </summary>
			Normal = 0,		// 通常モード
			/// <summary>
			/// OldSetting makes those constructors pass OperateXMLType.OldUserSettingXML instead;
			/// the version check after construction runs the same way for both modes.
			/// </summary>
			OldSetting		// 旧形式の XML
		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// Works on the current user-setting XML with the caller's trace and runs the version
		/// check. With chkErrInit true, a file whose version is too new is reinitialized instead of
		/// causing an exception.
		/// </summary>
		public FMAUserSettingXml(bool chkErrInit, AMTrace parentTrace) : base(FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			// The base constructor has already run here, so the check reads the version from the
			// document the base class opened.
			FMAUserSettingXml_Exec(chkErrInit);
		}

		/// <summary>
		/// Behaves like the constructor above with chkErrInit false, so a stored version newer than
		/// USER_XML_VERSION throws FMAException.
		/// </summary>
		public FMAUserSettingXml(AMTrace parentTrace) : base(FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			FMAUserSettingXml_Exec(false);
		}

		/// <summary>
		/// Passes a null trace to the base class; the cast selects the base overload that takes an
		/// AMTrace. Because chkErrInit is false, a newer file version throws.
		/// </summary>
		public FMAUserSettingXml() : base(FMAXml.OperateXMLType.UserSettingXML, (AMTrace) null)
		{
			FMAUserSettingXml_Exec(false);
		}

		/// <summary>
		/// 読込みモードを指定して、USER XML クラスのインスタンスを生成します。
		/// 特に指定しないかぎり、他のコンストラクタ呼出しの場合は readMode= 通常モード で動作します。
		/// </summary>
		/// <param name="readMode">読込みモード</param>
		/// <param name="parentTrace">呼び出し元のトレースオブジェクト</param>
		public FMAUserSettingXml(ReadMode readMode, AMTrace parentTrace) : base((readMode == ReadMode.OldSetting) ? FMAXml.OperateXMLType.OldUserSettingXML : FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			// The read mode changes only the file type given to the base class. The check runs
			// with chkErrInit false, so a newer version throws in either mode.
			FMAUserSettingXml_Exec(false);
		}

		/// <summary>
		/// 読込みモードを指定して、USER XML クラスのインスタンスを生成します。
		/// 特に指定しないかぎり、他のコンストラクタ呼出しの場合は readMode= 通常モード で動作します。
		/// </summary>
		/// <param name="readMode">読込みモード</param>
		public FMAUserSettingXml(ReadMode readMode) : base((readMode == ReadMode.OldSetting) ? FMAXml.OperateXMLType.OldUserSettingXML : FMAXml.OperateXMLType.UserSettingXML, (AMTrace) null)
		{
			// Same as the overload above but without a parent trace; a newer version still throws
			// because chkErrInit is false.
			FMAUserSettingXml_Exec(false);
		}

		/// <summary>
		/// 読込みモードを指定して、USER XML クラスのインスタンスを生成します。
		/// 特に指定しないかぎり、他のコンストラクタ呼出しの場合は readMode= 通常モード で動作します。
		/// </summary>
		/// <param name="chkErrInit">XMLのバージョンが新しい場合にXMLファイルを初期化するかどうかを指定します。</param>
		/// <param name="readMode">読込みモード</param>
		/// <param name="parentTrace">呼び出し元のトレースオブジェクト</param>
		public FMAUserSettingXml(bool chkErrInit, ReadMode readMode, AMTrace parentTrace) : base((readMode == ReadMode.OldSetting) ? FMAXml.OperateXMLType.OldUserSettingXML : FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			// This is the only ReadMode overload where the caller decides whether a newer version
			// throws or triggers reinitialization.
			FMAUserSettingXml_Exec(chkErrInit);
		}

		/// <summary>
		/// テンポラリモードを指定して、USER XML クラスのインスタンスを生成します。
		/// テンポラリモードではバージョンチェックを行いません。
		/// </summary>
		/// <param name="chkErrInit">XMLのバージョンが新しい場合にXMLファイルを初期化するかどうかを指定します。</param>
		/// <param name="iTmpMode">0 = 通常モード, 1 = テンポラリモード</param>
		/// <param name="parentTrace">呼び出し元のトレースオブジェクト</param>
		public FMAUserSettingXml(bool chkErrInit, int iTmpMode, AMTrace parentTrace) : base((iTmpMode == 1) ? FMAXml.OperateXMLType.TmpUserSettingXML : FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			// Only the value 1 selects the temporary file and skips the check. Any other value
			// builds a normal user-setting instance and runs it. For example, iTmpMode 1 gives
			// TmpUserSettingXML with no check, while iTmpMode 0 or 2 gives UserSettingXML and a
			// check using chkErrInit.
			if (iTmpMode != 1)
			{
				FMAUserSettingXml_Exec(chkErrInit);
			}
		}

		/// <summary>
		/// テンポラリモードを指定して、USER XML クラスのインスタンスを生成します。
		/// テンポラリモードではバージョンチェックを行いません。
		/// </summary>
		/// <param name="iTmpMode">0 = 通常モード, 1 = テンポラリモード</param>
		/// <param name="parentTrace">呼び出し元のトレースオブジェクト</param>
		public FMAUserSettingXml(int iTmpMode, AMTrace parentTrace) : base((iTmpMode == 1) ? FMAXml.OperateXMLType.TmpUserSettingXML : FMAXml.OperateXMLType.UserSettingXML, parentTrace)
		{
			// Same rule as the overload above: 1 skips the check, and any other value checks with
			// chkErrInit false, so a newer version throws.
			if (iTmpMode != 1)
			{
				FMAUserSettingXml_Exec(false);
			}
		}

		/// <summary>
		/// XMLファイルパスを指定して、USER XML クラスのインスタンスを生成します。
		/// XML のバージョンチェックを行いません。
		/// </summary>
		/// <param name="xmlFilePath">XMLファイルパス</param>
		/// <param name="parentTrace">呼び出し元のトレースオブジェクト</param>
		public FMAUserSettingXml(string xmlFilePath, AMTrace parentTrace) : base(FMAXml.OperateXMLType.UserSettingXML, xmlFilePath, parentTrace)
		{
		}
		#endregion
		#region private メソッド
		/// <summary>
		/// 各コンストラクタで共通処理する内容を引き受ける
		/// </summary>
		/// <param name="chkErrInit">XMLのバージョンが新しい場合にXMLファイルを初期化するかどうか</param>
		private void FMAUserSettingXml_Exec(bool chkErrInit)
		{
			// Both version strings must be integers. int.Parse is called outside any try block, so
			// a missing or non-numeric stored version throws its parse exception out of the
			// constructor.
			const string FUNCTION_NAME = "FMAUserSettingXml.FMAUserSettingXml_Exec";

			//XMLバージョンチェックをする
			string strVersion = ReadXML(TAG_XMLINFO_VERSION);
			//ファイルのバージョンの方が高ければTraceする
			if (int.Parse(strVersion) > int.Parse(USER_XML_VERSION))
			{
				// Reached only when the stored version is strictly greater, for example 3 against
				// 2. Equal or lower versions return without writing any trace.
				WriteTrace(FUNCTION_NAME, "XML Version: " + strVersion, AMTrace.Priotity.Error);
				// With chkErrInit false the constructor fails and the caller gets no instance;
				// only callers passing true reach InitXMLFile.
				if (chkErrInit == false)
				{
					// Exception発行（これ以上処理ができない為）
					throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "XML Version is higher");
				}
				//バージョン間で差分があるのかもしれないので一旦初期化する
				try
				{
					// The type passed here is always UserSettingXML, whichever file type the base
					// class was built with.
					InitXMLFile(FMAXml.OperateXMLType.UserSettingXML);
				}
				catch (Exception e)
				{
					// A failed reinitialization is traced along with its exception details and
					// then replaced by an FMAException, so callers see the same exception type on
					// both failure paths of this method.
					WriteTrace(FUNCTION_NAME, "Exception occured InitXMLFile().", AMTrace.Priotity.Error);
					WriteTraceException(FUNCTION_NAME, e);

					// Exception発行（これ以上処理ができない為）
					throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Failed to initialize XML-File");
				}
			}
		}
		#endregion

		#region Public メソッド

		/// <summary>
		/// 指定したユーザー設定情報を現在のインスタンスで使用している情報にマージします。
		/// 指定したユーザー設定情報に存在する項目だけが上書きされます。
		/// </summary>
		/// <param name="srcFmaUserSetting">マージ元のユーザー設定情報</param>
		/// <param name="isForceMerge">強制的に上書きするかどうか</param>
		public void MergeFMAUserSettigs(FMAUserSettingXml srcFmaUserSetting, bool isForceMerge)
		{
			const string FUNCTION_NAME = "FMAXml.MergeFMAUserSettigs";
			// Detail-level Start and End traces bracket the merge. An exception from any getter or
			// setter below leaves out the End trace.
			base.WriteTrace(FUNCTION_NAME, "Start.", AMTrace.Priotity.Detail);

			// Each item is copied only when its element exists in the source, so items absent from
			// the source leave this instance unchanged. The copy goes through the typed getter and
			// setter, so an unparseable source value arrives here as that getter's default. For
			// example, a source PortNumber that int.Parse rejects is written here as
			// DEFAULT_User_Setting_PortNumber.
			if (srcFmaUserSetting.IsExistCentral_Registration())
			{
				this.Central_Registration = srcFmaUserSetting.Central_Registration;
			}
			if (srcFmaUserSetting.IsExistCentral_Address())
			{
				this.Central_Address = srcFmaUserSetting.Central_Address;
			}
			if (srcFmaUserSetting.IsExistCentral_PortNumber())
			{
				this.Central_PortNumber = srcFmaUserSetting.Central_PortNumber;
			}
			if (srcFmaUserSetting.IsExistCentral_Protocol())
			{
				this.Central_Protocol = srcFmaUserSetting.Central_Protocol;
			}
			if (srcFmaUserSetting.IsExistCentral_ApplyUpdateAuto())
			{
				this.Central_ApplyUpdateAuto = srcFmaUserSetting.Central_ApplyUpdateAuto;
			}
			if (srcFmaUserSetting.IsExistCentral_ConfirmUpdateRegular())
			{
				this.Central_ConfirmUpdateRegular = srcFmaUserSetting.Central_ConfirmUpdateRegular;
			}
			if (srcFmaUserSetting.IsExistCentral_UpdateInterval())
			{
				this.Central_UpdateInterval = srcFmaUserSetting.Central_UpdateInterval;
			}
			if (srcFmaUserSetting.IsExistCentral_UpdateDelayTime())
			{
				this.Central_UpdateDelayTime = srcFmaUserSetting.Central_UpdateDelayTime;
			}
			if (srcFmaUserSetting.IsExistCentral_ChangeInstallFolder())
			{
				this.Central_ChangeInstallFolder = srcFmaUserSetting.Central_ChangeInstallFolder;
			}
			if (srcFmaUserSetting.IsExistCentral_ChangeInstallFolderPath())
			{
				this.Central_ChangeInstallFolderPath = srcFmaUserSetting.Central_ChangeInstallFolderPath;
			}
			if (srcFmaUserSetting.IsExistCentral_UpdaterLCID())
			{
				this.Central_UpdaterLCID = srcFmaUserSetting.Central_UpdaterLCID;
			}
			if (srcFmaUserSetting.IsExistCentral_UpdateReadyBalloonOnly())
			{
				this.Central_UpdateReadyBalloonOnly = srcFmaUserSetting.Central_UpdateReadyBalloonOnly;
			}
			if (srcFmaUserSetting.IsExistCentral_UpdateDownloadErrContinue())
			{
				this.Central_UpdateDownloadErrContinue = srcFmaUserSetting.Central_UpdateDownloadErrContinue;
			}
			// ServerSideRegistered, like the two export folders further down, is copied only on a
			// forced merge, even when it is present in the source.
			if (srcFmaUserSetting.IsExistCentral_ServerSideRegistered())
			{
				if (isForceMerge)
				{
					this.Central_ServerSideRegistered = srcFmaUserSetting.Central_ServerSideRegistered;
				}
			}
			// Copied as the parsed bool, so unreadable source text becomes false here.
			if (srcFmaUserSetting.IsExistMailNotification_MailNotifyControl())
			{
				this.MailNotification_MailNotifyControl = srcFmaUserSetting.MailNotification_MailNotifyControl;
			}
			// The recipient list and the per-recipient scanner settings are merged together. The
			// list is replaced, every NotifyScannerInfo element is cleared, and settings are
			// rebuilt from the source for each listed address. Recipients that were here but are
			// not in the source lose their scanner settings. If the source has no ToMailAddress
			// element, this block does not run and the existing scanner settings stay.
			if (srcFmaUserSetting.IsExistMailNotification_ToMailAddress())
			{
				// The getter splits the stored text on commas, so empty entries can appear in this
				// array; the loop below skips them.
				string[] toMailAddress = srcFmaUserSetting.MailNotification_ToMailAddress;
				this.MailNotification_ToMailAddress = toMailAddress;

				// メール情報を一度クリアする
				this.ClearSendScannnerInfoMailSettings();

				// スキャナ情報
				foreach (string mailAddress in toMailAddress)
				{
					// Empty entries are skipped so no settings are written under an empty Address.
					// For example, "a@x," splits into "a@x" and "", and only "a@x" is processed.
					if (string.IsNullOrEmpty(mailAddress) == false)
					{
						// Read from the source. An address with no NotifyScannerInfo element in
						// the source yields the getter's defaults, and those defaults are written
						// here.
						SendScannerInfoMailSettings settings = srcFmaUserSetting.GetSendScannnerInfoMailSettings(mailAddress);
						// Without force, the schedule state is reset: nextNotifyDatetime becomes
						// empty and lastNotifyThroughput becomes -1, the same value the getter
						// uses for an unparseable throughput. A forced merge keeps the source's
						// schedule.
						if (isForceMerge == false)
						{
							settings.nextNotifyDatetime      = "";
							settings.lastNotifyThroughput    = -1;
						}
						// Writes every field of the settings under this recipient's Address in
						// this document.
						this.SetSendScannnerInfoMailSettings(settings);
					}
				}
			}
			if (srcFmaUserSetting.IsExistMailNotification_FromMailAddress())
			{
				this.MailNotification_FromMailAddress = srcFmaUserSetting.MailNotification_FromMailAddress;
			}
			if (srcFmaUserSetting.IsExistMailNotification_CharCodePage())
			{
				this.MailNotification_CharCodePage = srcFmaUserSetting.MailNotification_CharCodePage;
			}
			if (srcFmaUserSetting.IsExistMailNotification_SMTPAddress())
			{
				this.MailNotification_SMTPAddress = srcFmaUserSetting.MailNotification_SMTPAddress;
			}
			if (srcFmaUserSetting.IsExistMailNotification_SMTPPortNumber())
			{
				this.MailNotification_SMTPPortNumber = srcFmaUserSetting.MailNotification_SMTPPortNumber;
			}
			if (srcFmaUserSetting.IsExistMailNotification_NeedSrvAuthority())
			{
				this.MailNotification_NeedSrvAuthority = srcFmaUserSetting.MailNotification_NeedSrvAuthority;
			}
			if (srcFmaUserSetting.IsExistMailNotification_AuthorityUserID())
			{
				this.MailNotification_AuthorityUserID = srcFmaUserSetting.MailNotification_AuthorityUserID;
			}
			// The getter decrypts the source password and the setter here encrypts it again, so
			// the value goes through a DecryptString and EncryptString round trip rather than a
			// raw text copy.
			if (srcFmaUserSetting.IsExistMailNotification_AuthorityPassword())
			{
				this.MailNotification_AuthorityPassword = srcFmaUserSetting.MailNotification_AuthorityPassword;
			}
			if (srcFmaUserSetting.IsExistMailNotification_parentLCID())
			{
				this.MailNotification_parentLCID = srcFmaUserSetting.MailNotification_parentLCID;
			}
			if (srcFmaUserSetting.IsExistMailNotification_SenderMailAddress())
			{
				this.MailNotification_SenderMailAddress = srcFmaUserSetting.MailNotification_SenderMailAddress;
			}
			// If the source element exists but holds no AddHeader entries, its getter returns
			// null. This setter ignores null, so the headers here are kept rather than cleared.
			if (srcFmaUserSetting.IsExistMailNotification_AdditionalMailHeader())
			{
				this.MailNotification_AdditionalMailHeader = srcFmaUserSetting.MailNotification_AdditionalMailHeader;
			}
			if (srcFmaUserSetting.IsExistTrapNotification_TrapNotifyControl())
			{
				this.TrapNotification_TrapNotifyControl = srcFmaUserSetting.TrapNotification_TrapNotifyControl;
			}
			if (srcFmaUserSetting.IsExistTrapNotification_TrapAddress())
			{
				this.TrapNotification_TrapAddress = srcFmaUserSetting.TrapNotification_TrapAddress;
			}
			if (srcFmaUserSetting.IsExistTrapNotification_TrapCommunity())
			{
				this.TrapNotification_TrapCommunity = srcFmaUserSetting.TrapNotification_TrapCommunity;
			}
			if (srcFmaUserSetting.IsExistSNMPAgentSetting_ValidSnmpAgent())
			{
				this.SNMPAgentSetting_ValidSnmpAgent = srcFmaUserSetting.SNMPAgentSetting_ValidSnmpAgent;
			}
			// The export folder, like the agent export folder below, is copied only on a forced
			// merge.
			if (srcFmaUserSetting.IsExistExportScannerSetting_SaveInFolder())
			{
				if (isForceMerge)
				{
					this.ExportScannerSetting_SaveInFolder = srcFmaUserSetting.ExportScannerSetting_SaveInFolder;
				}
			}
			// Same forced-only rule as the scanner export folder above.
			if (srcFmaUserSetting.IsExistExportAgentSetting_SaveInFolder())
			{
				if (isForceMerge)
				{
					this.ExportAgentSetting_SaveInFolder = srcFmaUserSetting.ExportAgentSetting_SaveInFolder;
				}
			}

			// Reached only if every copy above succeeded.
			base.WriteTrace(FUNCTION_NAME, "End.", AMTrace.Priotity.Detail);
		}

		#region プロパティ情報

		/// <summary>
		/// XMLバージョンを取得／設定します。
		/// XMLバージョンが省略した場合は既定のバージョンを返します。
		/// </summary>
		public int XMLInfo_Version
		{
			get
			{
				// The version is read on every access; nothing is cached.
				string strVersion = ReadXML(TAG_XMLINFO_VERSION);
				try
				{
					return int.Parse(strVersion);
				}
				catch
				{
					// An unparseable or missing version reads as USER_XML_VERSION, the same value
					// the constructor check compares against.
					return int.Parse(USER_XML_VERSION);
				}
			}
			set
			{
				// Written as decimal text by int.ToString, the form the getter and the constructor
				// check parse back.
				WriteXML(TAG_XMLINFO_VERSION, value.ToString());
			}
		}
		/// <summary>
		/// クライアント登録状態を取得／設定します。
		/// クライアント登録状態が省略した場合はfalseを返します。
		/// </summary>
		public bool Central_Registration
		{
			get
			{
				string strReg = ReadXML(TAG_CENTRAL_REGISTRATION);
				try
				{
					// bool.Parse accepts "True" or "False" in any letter case, with surrounding
					// whitespace, and throws on null or any other text. The catch-all turns every
					// such failure into false.
					return bool.Parse(strReg);
				}
				catch
				{
					return false;
				}
			}
			set
			{
				// bool.ToString writes "True" or "False", which bool.Parse reads back.
				WriteXML(TAG_CENTRAL_REGISTRATION, value.ToString());
			}
		}

		/// <summary>
		/// クライアント登録状態の有無を取得します。
		/// </summary>
		public bool IsExistCentral_Registration()
		{
			// Tests presence only. An element whose text the getter cannot parse still counts as
			// existing, which is why the merge can copy it as the getter's default.
			return ExistXMLElement(TAG_CENTRAL_REGISTRATION);
		}

		/// <summary>
		/// Centralルータアドレスを取得／設定します。
		/// Centralルータアドレスが省略した場合は""を返します。
		/// </summary>
		public string Central_Address
		{
			get
			{
				// Returned exactly as ReadXML gives it, with no trimming and no default
				// substitution.
				return ReadXML(TAG_CENTRAL_ADDRESS);
			}
			set
			{
				// Written as given, with no format check on the address.
				WriteXML(TAG_CENTRAL_ADDRESS, value);
			}
		}

		/// <summary>
		/// Centralルータアドレスの有無を取得します。
		/// </summary>
		public bool IsExistCentral_Address()
		{
			return ExistXMLElement(TAG_CENTRAL_ADDRESS);
		}

		/// <summary>
		/// Centralルータポート番号を取得／設定します。
		/// Centralルータポート番号が省略した場合は既定のポート番号を返します。
		/// </summary>
		public int Central_PortNumber
		{
			get
			{
				string strPort = ReadXML(TAG_CENTRAL_PORTNUMBER);
				try
				{
					return int.Parse(strPort);
				}
				catch
				{
					// The fallback parses DEFAULT_User_Setting_PortNumber, which is a string. That
					// default must itself be an integer string, or this catch block throws.
					return int.Parse(DEFAULT_User_Setting_PortNumber);
				}
			}
			set
			{
				// Any int is stored; there is no port range check.
				WriteXML(TAG_CENTRAL_PORTNUMBER, value.ToString());
			}
		}

		/// <summary>
		/// Centralルータポート番号の有無を取得します。
		/// </summary>
		public bool IsExistCentral_PortNumber()
		{
			return ExistXMLElement(TAG_CENTRAL_PORTNUMBER);
		}

		/// <summary>
		/// Centralルータプロトコルを取得／設定します。
		/// Centralルータプロトコルが省略した場合は値0のプロトコルを返します。
		/// </summary>
		public FMAProtcolType Central_Protocol
		{
			get
			{
				string strProtocol = ReadXML(TAG_CENTRAL_PROTOCOL);
				try
				{
					// Enum.Parse accepts a member name or a numeric string, so a stored name and a
					// stored number both read back. The setter below stores the name that ToString
					// gives for defined values.
					return (FMAProtcolType) Enum.Parse(typeof(FMAProtcolType), strProtocol);
				}
				catch
				{
					// Parsing "0" yields the enum value 0 even if no member has that value, so
					// this fallback does not throw.
					return (FMAProtcolType) Enum.Parse(typeof(FMAProtcolType), "0");
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_PROTOCOL, value.ToString());
			}
		}

		/// <summary>
		/// Centralルータプロトコルの有無を取得します。
		/// </summary>
		public bool IsExistCentral_Protocol()
		{
			return ExistXMLElement(TAG_CENTRAL_PROTOCOL);
		}

		/// <summary>
		/// 更新適用時の挙動を取得／設定します。
		/// 更新適用時の挙動が省略した場合はtrueを返します。
		/// </summary>
		public bool Central_ApplyUpdateAuto
		{
			get
			{
				string strApply = ReadXML(TAG_CENTRAL_APPLYUPDATEAUTO);
				try
				{
					return bool.Parse(strApply);
				}
				catch
				{
					// A missing or unparseable value reads as true here, unlike Registration,
					// which falls back to false.
					return true;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_APPLYUPDATEAUTO, value.ToString());
			}
		}

		/// <summary>
		/// 更新適用時の挙動の有無を取得します。
		/// </summary>
		public bool IsExistCentral_ApplyUpdateAuto()
		{
			return ExistXMLElement(TAG_CENTRAL_APPLYUPDATEAUTO);
		}

		/// <summary>
		/// 定期確認間隔を取得／設定します。
		/// 定期確認間隔が省略した場合はtrueを返します。
		/// </summary>
		public bool Central_ConfirmUpdateRegular
		{
			get
			{
				string strInterval = ReadXML(TAG_CENTRAL_CONFIRMUPDATEREGULAR);
				try
				{
					return bool.Parse(strInterval);
				}
				catch
				{
					// Also defaults to true when the text is not a bool.
					return true;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_CONFIRMUPDATEREGULAR, value.ToString());
			}
		}

		/// <summary>
		/// 定期確認間隔の有無を取得します。
		/// </summary>
		public bool IsExistCentral_ConfirmUpdateRegular()
		{
			return ExistXMLElement(TAG_CENTRAL_CONFIRMUPDATEREGULAR);
		}

		/// <summary>
		/// 定期確認時間を取得／設定します。
		/// 定期確認時間が省略した場合は既定値を返します。
		/// </summary>
		public int Central_UpdateInterval
		{
			get
			{
				string strTime = ReadXML(TAG_CENTRAL_UPDATEINTERVAL);
				try
				{
					return int.Parse(strTime);
				}
				catch
				{
					// Falls back to DEFAULT_User_Setting_UpdateInterval under the same rule as the
					// port: that default must be an integer string.
					return int.Parse(DEFAULT_User_Setting_UpdateInterval);
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_UPDATEINTERVAL, value.ToString());
			}
		}

		/// <summary>
		/// 定期確認時間の有無を取得します。
		/// </summary>
		public bool IsExistCentral_UpdateInterval()
		{
			return ExistXMLElement(TAG_CENTRAL_UPDATEINTERVAL);
		}

		/// <summary>
		/// 更新完了時間を取得／設定します。
		/// 更新完了時間が省略した場合は30を返します。
		/// </summary>
		public int Central_UpdateDelayTime
		{
			get
			{
				string strTime = ReadXML(TAG_CENTRAL_UPDATEDELAYTIME);
				try
				{
					return int.Parse(strTime);
				}
				catch
				{
					// Unlike the neighbouring numeric settings, this default is the literal 30
					// rather than a named constant; values that parse are not range-checked.
					return 30;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_UPDATEDELAYTIME, value.ToString());
			}
		}

		/// <summary>
		/// 更新完了時間の有無を取得します。
		/// </summary>
		public bool IsExistCentral_UpdateDelayTime()
		{
			return ExistXMLElement(TAG_CENTRAL_UPDATEDELAYTIME);
		}

		/// <summary>
		/// エージェントインストールフォルダ変更を取得／設定します。
		/// エージェントインストールフォルダ変更が省略した場合はfalseを返します。
		/// </summary>
		public bool Central_ChangeInstallFolder
		{
			get
			{
				string strChange = ReadXML(TAG_CENTRAL_CHANGEINSTALLFOLDER);
				try
				{
					return bool.Parse(strChange);
				}
				catch
				{
					// An unreadable flag counts as false.
					return false;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_CHANGEINSTALLFOLDER, value.ToString());
			}
		}

		/// <summary>
		/// エージェントインストールフォルダ変更の有無を取得します。
		/// </summary>
		public bool IsExistCentral_ChangeInstallFolder()
		{
			return ExistXMLElement(TAG_CENTRAL_CHANGEINSTALLFOLDER);
		}

		/// <summary>
		/// エージェントインストールフォルダ変更パスを取得／設定します。
		/// エージェントインストールフォルダ変更パスが省略した場合は""を返します。
		/// </summary>
		public string Central_ChangeInstallFolderPath
		{
			get
			{
				// Stored as plain text; this property does no path validation or normalization.
				return ReadXML(TAG_CENTRAL_CHANGEINSTALLFOLDERPATH);
			}
			set
			{
				WriteXML(TAG_CENTRAL_CHANGEINSTALLFOLDERPATH, value);
			}
		}

		/// <summary>
		/// エージェントインストールフォルダ変更パスの有無を取得する
		/// </summary>
		public bool IsExistCentral_ChangeInstallFolderPath()
		{
			return ExistXMLElement(TAG_CENTRAL_CHANGEINSTALLFOLDERPATH);
		}

		/// <summary>
		/// アップデータ言語を取得／設定します。
		/// アップデータ言語が省略した場合は9(英語)を返します。
		/// </summary>
		public int Central_UpdaterLCID
		{
			get
			{
				string strLCID = ReadXML(TAG_CENTRAL_UPDATERLCID);
				try
				{
					return int.Parse(strLCID);
				}
				catch
				{
					// A missing or non-integer LCID reads as 9. Values that do parse are returned
					// without any range check.
					return 9;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_UPDATERLCID, value.ToString());
			}
		}

		/// <summary>
		/// アップデータ言語の有無を取得します。
		/// </summary>
		public bool IsExistCentral_UpdaterLCID()
		{
			return ExistXMLElement(TAG_CENTRAL_UPDATERLCID);
		}

		/// <summary>
		/// アップデータのUIを取得／設定します。
		/// アップデータのUIが省略した場合はtrueを返します。
		/// </summary>
		public bool Central_UpdateReadyBalloonOnly
		{
			get
			{
				string strUpdateReadyBalloonOnly = ReadXML(TAG_CENTRAL_UPDATEREADYBALLOONONLY);
				try
				{
					return bool.Parse(strUpdateReadyBalloonOnly);
				}
				catch
				{
					// Defaults to true when the stored text is not a bool.
					return true;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_UPDATEREADYBALLOONONLY, value.ToString());
			}
		}

		/// <summary>
		/// アップデータのUIの有無を取得します。
		/// </summary>
		public bool IsExistCentral_UpdateReadyBalloonOnly()
		{
			return ExistXMLElement(TAG_CENTRAL_UPDATEREADYBALLOONONLY);
		}

		/// <summary>
		/// プログラムのダウンロードに失敗しても更新処理を継続するかを取得／設定します。
		/// プログラムのダウンロードに失敗しても更新処理を継続するが省略した場合はfalseを返します。
		/// </summary>
		public bool Central_UpdateDownloadErrContinue
		{
			get
			{
				string strFlag = ReadXML(TAG_CENTRAL_UPDATEDOWNLOADERRCONTINUE);
				try
				{
					return bool.Parse(strFlag);
				}
				catch
				{
					// Defaults to false when the stored text is not a bool.
					return false;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_UPDATEDOWNLOADERRCONTINUE, value.ToString());
			}
		}

		/// <summary>
		/// プログラムのダウンロードに失敗しても更新処理を継続するの有無を取得します。
		/// </summary>
		public bool IsExistCentral_UpdateDownloadErrContinue()
		{
			return ExistXMLElement(TAG_CENTRAL_UPDATEDOWNLOADERRCONTINUE);
		}

		/// <summary>
		/// Central側の登録状態
		/// </summary>
		public bool Central_ServerSideRegistered
		{
			get
			{
				string strEnable = ReadXML(TAG_CENTRAL_SERVERSIDEREGISTERED);
				try
				{
					return bool.Parse(strEnable);
				}
				catch
				{
					// Defaults to false. MergeFMAUserSettigs copies this item only on a forced
					// merge.
					return false;
				}
			}
			set
			{
				WriteXML(TAG_CENTRAL_SERVERSIDEREGISTERED, value.ToString());
			}
		}

		/// <summary>
		/// Central側の登録状態の有無を取得します。
		/// </summary>
		public bool IsExistCentral_ServerSideRegistered()
		{
			return ExistXMLElement(TAG_CENTRAL_SERVERSIDEREGISTERED);
		}

		/// <summary>
		/// メール通知制御情報を取得／設定します。
		/// メール通知制御情報が省略した場合はfalse(無効)を返します。
		/// </summary>
		public bool MailNotification_MailNotifyControl
		{
			get
			{
				string strMailNotifyControl = ReadXML(TAG_MAILNOTIFICATION_MAILNOTIFYCONTROL);
				try
				{
					// Parsed the same way as the other flags, with a fallback of false.
					return bool.Parse(strMailNotifyControl);
				}
				catch
				{
					return false;
				}
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_MAILNOTIFYCONTROL, value.ToString());
			}
		}

		/// <summary>
		/// メール通知制御情報の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_MailNotifyControl()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_MAILNOTIFYCONTROL);
		}

		/// <summary>
		/// メール送信先アドレスのアドレス情報を取得／設定します。
		/// アドレスはカンマ区切りで保存されます。
		/// </summary>
		public string[] MailNotification_ToMailAddress
		{
			get
			{
				string strToMailAddress = ReadXML(TAG_MAILNOTIFICATION_TOMAILADDRESS);

				// Split keeps empty entries. For example, "a@x,,b@x" gives three elements, the
				// middle one empty, so callers must skip empty strings as the merge does.
				return strToMailAddress.Split(',');
			}
			set
			{
				// string.Join writes the array back comma-separated. An address containing a comma
				// would therefore come back as two entries after Split.
				string strSendTo = string.Join(",", value);
				WriteXML(TAG_MAILNOTIFICATION_TOMAILADDRESS, strSendTo);
			}
		}

		/// <summary>
		/// メール送信先アドレスのアドレス情報の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_ToMailAddress()
		{
			// Presence of the ToMailAddress element is what makes the merge rebuild all scanner
			// notification settings.
			return ExistXMLElement(TAG_MAILNOTIFICATION_TOMAILADDRESS);
		}

		/// <summary>
		/// メール送信元アドレスのアドレス情報を取得／設定します。
		/// メール送信元アドレスのアドレス情報が省略した場合は""を返します。
		/// </summary>
		public string MailNotification_FromMailAddress
		{
			get
			{
				return ReadXML(TAG_MAILNOTIFICATION_FROMMAILADDRESS);
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_FROMMAILADDRESS, value);
			}
		}

		/// <summary>
		/// メール送信元アドレスのアドレス情報の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_FromMailAddress()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_FROMMAILADDRESS);
		}

		/// <summary>
		/// 文字コードページを取得／設定します。
		/// 文字コードページが省略した場合は""を返します。
		/// </summary>
		public string MailNotification_CharCodePage
		{
			get
			{
				// Kept as text; the code page it names is not checked here.
				return ReadXML(TAG_MAILNOTIFICATION_CHARCODEPAGE);
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_CHARCODEPAGE, value);
			}
		}

		/// <summary>
		/// 文字コードページの有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_CharCodePage()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_CHARCODEPAGE);
		}

		/// <summary>
		/// SMTPサーバアドレスを取得／設定します。
		/// SMTPサーバアドレスが省略した場合は""を返します。
		/// </summary>
		public string MailNotification_SMTPAddress
		{
			get
			{
				return ReadXML(TAG_MAILNOTIFICATION_SMTPADDRESS);
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_SMTPADDRESS, value);
			}
		}

		/// <summary>
		/// SMTPサーバアドレスの有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_SMTPAddress()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_SMTPADDRESS);
		}

		/// <summary>
		/// SMTPポート番号を取得／設定します。
		/// SMTPポート番号が省略した場合は25を返します。
		/// </summary>
		public int MailNotification_SMTPPortNumber
		{
			get
			{
				string strSMTPPortNumber = ReadXML(TAG_MAILNOTIFICATION_SMTPPORTNUMBER);
				try
				{
					return int.Parse(strSMTPPortNumber);
				}
				catch
				{
					// 25 is the standard SMTP port. Any integer that parses, including 0 or a
					// negative number, is returned unchanged.
					return 25;
				}
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_SMTPPORTNUMBER, value.ToString());
			}
		}

		/// <summary>
		/// SMTPポート番号の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_SMTPPortNumber()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_SMTPPORTNUMBER);
		}

		/// <summary>
		/// SMTP認証要否情報を取得／設定します。
		/// SMTP認証要否情報が省略した場合はfalseを返します。
		/// </summary>
		public bool MailNotification_NeedSrvAuthority
		{
			get
			{
				string strNeedSrvAuthority = ReadXML(TAG_MAILNOTIFICATION_NEEDSRVAUTHORITY);
				try
				{
					// Defaults to false when the stored text is not a bool.
					return bool.Parse(strNeedSrvAuthority);
				}
				catch
				{
					return false;
				}
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_NEEDSRVAUTHORITY, value.ToString());
			}
		}

		/// <summary>
		/// SMTP認証要否情報の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_NeedSrvAuthority()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_NEEDSRVAUTHORITY);
		}

		/// <summary>
		/// 認証用ユーザIDを取得／設定します。
		/// 認証用ユーザIDが省略した場合は""を返します。
		/// </summary>
		public string MailNotification_AuthorityUserID
		{
			get
			{
				return ReadXML(TAG_MAILNOTIFICATION_AUTHORITYUSERID);
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_AUTHORITYUSERID, value);
			}
		}

		/// <summary>
		/// 認証用ユーザIDの有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_AuthorityUserID()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_AUTHORITYUSERID);
		}

		/// <summary>
		/// 認証用パスワードを取得／設定します。
		/// パスワードは暗号化して保存されます。
		/// </summary>
		public string MailNotification_AuthorityPassword
		{
			get
			{
				string strAuthorityPassword = ReadXML(TAG_MAILNOTIFICATION_AUTHORITYPASSWORD);
				// The stored text goes through DecryptString on every read, so the element is
				// expected to hold what the setter's EncryptString produced.
				return FMACommonLib.DecryptString(strAuthorityPassword, false);
			}
			set
			{
				// Encrypted before writing, so a password set through this property is not stored
				// as entered.
				string strTmp = FMACommonLib.EncryptString(value);
				WriteXML(TAG_MAILNOTIFICATION_AUTHORITYPASSWORD, strTmp);
			}
		}

		/// <summary>
		/// 認証用パスワードの有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_AuthorityPassword()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_AUTHORITYPASSWORD);
		}

		/// <summary>
		/// メール通知情報送信系統の親エージェントの言語を取得／設定します。
		/// メール通知情報送信系統の親エージェントの言語が省略した場合は既定の言語を返します。
		/// </summary>
		public int MailNotification_parentLCID
		{
			get
			{
				string strParentLCID = ReadXML(TAG_MAILNOTIFICATION_PARENTLCID);
				try
				{
					return int.Parse(strParentLCID);
				}
				catch
				{
					// Falls back to DEFAULT_User_Setting_parentLCID, which must itself be an
					// integer string for this catch block to succeed.
					return int.Parse(DEFAULT_User_Setting_parentLCID);
				}
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_PARENTLCID, value.ToString());
			}
		}

		/// <summary>
		/// メール通知情報送信系統の親エージェントの言語の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_parentLCID()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_PARENTLCID);
		}

		/// <summary>
		/// 送信元メールアドレス表示を取得／設定します。
		/// 送信元メールアドレス表示が省略した場合は""を返します。
		/// </summary>
		public string MailNotification_SenderMailAddress
		{
			get
			{
				return ReadXML(TAG_MAILNOTIFICATION_SENDERMAILADDRESS);
			}
			set
			{
				WriteXML(TAG_MAILNOTIFICATION_SENDERMAILADDRESS, value);
			}
		}

		/// <summary>
		/// 送信元メールアドレス表示の有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_SenderMailAddress()
		{
			return ExistXMLElement(TAG_MAILNOTIFICATION_SENDERMAILADDRESS);
		}

		/// <summary>
		/// 追加のメールヘッダを取得／設定します。
		/// 追加のメールヘッダが省略した場合はnullを返します。
		/// </summary>
		public string[] MailNotification_AdditionalMailHeader
		{
			get
			{
				// ReadXMLForMultiValue collects the header values into an ArrayList. A null list
				// and an empty list both become null, so callers never receive a zero-length
				// array.
				System.Collections.ArrayList tmpList = ReadXMLForMultiValue(TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER);
				if (tmpList != null && tmpList.Count != 0)
				{
					// ToArray(typeof(string)) needs every element to be a string; otherwise it
					// throws InvalidCastException.
					return (string[]) tmpList.ToArray(typeof(string));
				}

				return null;
			}
			set
			{
				// A null value is ignored and the stored headers stay. An empty array removes all
				// AddHeader entries and writes none, after which the getter returns null.
				if (value != null)
				{
					// The stored headers are replaced: each entry gets an AddHeader of its own, in
					// array order.
					RemoveAllXML(TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER_ADDHEADER);
					// Numbering restarts at 0 on each set, so the headers {"X-A: 1", "X-B: 2"}
					// become AddHeader[@No='0'] and AddHeader[@No='1'].
					int no = 0;
					foreach (string data in value)
					{
						// The No attribute is part of the path, so each WriteXML call targets a
						// separate AddHeader element instead of overwriting one.
						WriteXML(string.Format(TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER_ADDHEADER + "[@No='{0}']", no++), data);
					}
				}
			}
		}

		/// <summary>
		/// 追加のメールヘッダの有無を取得します。
		/// </summary>
		public bool IsExistMailNotification_AdditionalMailHeader()
		{
			// Tests the AdditionalMailHeader parent, not any AddHeader child, so it can return
			// true while the getter returns null.
			return ExistXMLElement(TAG_MAILNOTIFICATION_ADDTIONALMAILHEADER);
		}
		
		/// <summary>
		/// スキャナ情報の送信設定を取得
		/// </summary>
		/// <param name="mailAddress">送信先メールアドレス</param>
		/// <returns>スキャナ情報の送信設定</returns>
		public SendScannerInfoMailSettings GetSendScannnerInfoMailSettings(string mailAddress)
		{
			// A new settings object is filled field by field. Each read is independent, so an
			// address with no stored element yields a fully defaulted result rather than an error.
			SendScannerInfoMailSettings returnValue = new SendScannerInfoMailSettings();
			string value             = null;

			// The address is inserted into the [@Address='{0}'] predicate of each path through
			// string.Format.
			returnValue.mailAddress = mailAddress;

			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDSCANNERINFO, mailAddress));
			// sendScannerInfo defaults to false, so an address with no stored settings does not
			// receive scanner information. The fourteen item flags below default to true.
			try { returnValue.sendScannerInfo = bool.Parse(value); } catch { returnValue.sendScannerInfo = false; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NAME, mailAddress));
			try { returnValue.name            = bool.Parse(value); } catch { returnValue.name            = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_IPADDRESS, mailAddress));
			try { returnValue.ipAddress       = bool.Parse(value); } catch { returnValue.ipAddress       = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MODEL, mailAddress));
			try { returnValue.model           = bool.Parse(value); } catch { returnValue.model           = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SERIALNO, mailAddress));
			try { returnValue.serialNo        = bool.Parse(value); } catch { returnValue.serialNo        = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MACADDRESS, mailAddress));
			try { returnValue.macAddress      = bool.Parse(value); } catch { returnValue.macAddress      = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OSNAME, mailAddress));
			try { returnValue.osName          = bool.Parse(value); } catch { returnValue.osName          = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_COLLECTEDDATETIME, mailAddress));
			try { returnValue.collectedDatetime = bool.Parse(value); } catch { returnValue.collectedDatetime = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INITIALUSE, mailAddress));
			try { returnValue.initialUse      = bool.Parse(value); } catch { returnValue.initialUse      = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INTERFACE, mailAddress));
			try { returnValue.connectInterface = bool.Parse(value); } catch { returnValue.connectInterface = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_TOTALTHROUGHPUT, mailAddress));
			try { returnValue.totalThroughput = bool.Parse(value); } catch { returnValue.totalThroughput = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_CONSUMALBEINFO, mailAddress));
			try { returnValue.consumableInfo = bool.Parse(value); } catch { returnValue.consumableInfo = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OPERATINGSTATUS, mailAddress));
			try { returnValue.operatingStatus = bool.Parse(value); } catch { returnValue.operatingStatus = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ERRORSTATUS, mailAddress));
			try { returnValue.errorStatus     = bool.Parse(value); } catch { returnValue.errorStatus     = true; }
			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SOFTWAREVERSION, mailAddress));
			try { returnValue.softwareVersion = bool.Parse(value); } catch { returnValue.softwareVersion = true; }

			value                     = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDTRIGGER, mailAddress));
			// The setter stores the trigger as its integer value, which Enum.Parse reads back. The
			// fallback "0" gives the enum value 0.
			try { returnValue.triggerType = (FMSendMailTriggerType) Enum.Parse(typeof(FMSendMailTriggerType), value); }  catch { returnValue.triggerType = (FMSendMailTriggerType) Enum.Parse(typeof(FMSendMailTriggerType), "0");      }
			value                     = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_DATEINTERVAL, mailAddress));
			// The defaults are a dateInterval of 1 and, below, a scanInterval of 1000 when the
			// text is not an integer; neither value is range-checked.
			try { returnValue.dateInterval = int.Parse(value); }                                                  catch { returnValue.dateInterval    = 1;           }

			// notifyStartDate, message and nextNotifyDatetime are copied as raw strings, with no
			// parsing and no default.
			returnValue.notifyStartDate   = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NOTIFYSTARTDATE, mailAddress));
			value                     = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SCANINTERVAL, mailAddress));
			try { returnValue.scanInterval = int.Parse(value); }                                                  catch { returnValue.scanInterval    = 1000;        }

			value                         = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ATTACHMESSAGE, mailAddress));
			// attachMessage defaults to false, like sendScannerInfo.
			try { returnValue.attachMessage   = bool.Parse(value); } catch { returnValue.attachMessage   = false; }
			returnValue.message           = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MESSAGE, mailAddress));

			returnValue.nextNotifyDatetime = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NEXTNOTIFYDATETIME, mailAddress));
			value                     = this.ReadXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_LASTNOTIFYTHROUGHPUT, mailAddress));
			// -1 is the fallback for lastNotifyThroughput and the same value a non-forced merge
			// writes.
			try { returnValue.lastNotifyThroughput = int.Parse(value); }                                          catch { returnValue.lastNotifyThroughput = -1;          }

			return returnValue;
		}

		/// <summary>
		/// スキャナ情報の送信設定をセット
		/// </summary>
		/// <param name="settings">送信設定</param>
		public void SetSendScannnerInfoMailSettings(SendScannerInfoMailSettings settings)
		{

			// Writes all 23 fields under the given address, with bools as "True" or "False" so
			// GetSendScannnerInfoMailSettings parses them back. No field is skipped, so every
			// stored value for this address is replaced.
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDSCANNERINFO, settings.mailAddress), settings.sendScannerInfo.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NAME, settings.mailAddress), settings.name.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_IPADDRESS, settings.mailAddress), settings.ipAddress.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MODEL, settings.mailAddress), settings.model.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SERIALNO, settings.mailAddress), settings.serialNo.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MACADDRESS, settings.mailAddress), settings.macAddress.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OSNAME, settings.mailAddress), settings.osName.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_COLLECTEDDATETIME, settings.mailAddress), settings.collectedDatetime.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INITIALUSE, settings.mailAddress), settings.initialUse.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_INTERFACE, settings.mailAddress), settings.connectInterface.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_TOTALTHROUGHPUT, settings.mailAddress), settings.totalThroughput.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_CONSUMALBEINFO, settings.mailAddress), settings.consumableInfo.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_OPERATINGSTATUS, settings.mailAddress), settings.operatingStatus.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ERRORSTATUS, settings.mailAddress), settings.errorStatus.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SOFTWAREVERSION, settings.mailAddress), settings.softwareVersion.ToString());
			// Cast to int so the number, not the member name, is stored; Enum.Parse in the getter
			// accepts either form.
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SENDTRIGGER, settings.mailAddress), ((int)settings.triggerType).ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_DATEINTERVAL, settings.mailAddress), settings.dateInterval.ToString());
			// The string fields are written unchanged, so an empty nextNotifyDatetime from a
			// non-forced merge is stored as empty.
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NOTIFYSTARTDATE, settings.mailAddress), settings.notifyStartDate);
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_SCANINTERVAL, settings.mailAddress), settings.scanInterval.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_ATTACHMESSAGE, settings.mailAddress), settings.attachMessage.ToString());
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_MESSAGE, settings.mailAddress), settings.message);
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_NEXTNOTIFYDATETIME, settings.mailAddress), settings.nextNotifyDatetime);
			this.WriteXML(string.Format(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO_LASTNOTIFYTHROUGHPUT, settings.mailAddress), settings.lastNotifyThroughput.ToString());
		}

		/// <summary>
		/// スキャナ情報通知の送信設定をすべて削除
		/// </summary>
		public void ClearSendScannnerInfoMailSettings()
		{
			// The path passed to RemoveAllXML has no Address predicate, so the removal is not
			// limited to one recipient. The merge calls this between replacing the recipient list
			// and rewriting each recipient's settings.
			RemoveAllXML(TAG_MAILNOTIFICATION_NOTIFYSCANNERINFO);
		}

		/// <summary>
		/// Trap通知制御情報を取得／設定します。
		/// Trap通知制御情報が省略した場合はfalse(無効)を返します。
		/// </summary>
		public bool TrapNotification_TrapNotifyControl
		{
			get
			{
				string strTrapNotifyControl = ReadXML(TAG_TRAPNOTIFICATION_TRAPNOTIFYCONTROL);
				try
				{
					// Defaults to false when the stored text is not a bool.
					return bool.Parse(strTrapNotifyControl);
				}
				catch
				{
					return false;
				}
			}
			set
			{
				WriteXML(TAG_TRAPNOTIFICATION_TRAPNOTIFYCONTROL, value.ToString());
			}
		}

		/// <summary>
		/// Trap通知制御情報の有無を取得します。
		/// </summary>
		public bool IsExistTrapNotification_TrapNotifyControl()
		{
			return ExistXMLElement(TAG_TRAPNOTIFICATION_TRAPNOTIFYCONTROL);
		}

		/// <summary>
		/// Trap送信先アドレスを取得／設定します。
		/// Trap送信先アドレスが省略した場合は""を返します。
		/// </summary>
		public string TrapNotification_TrapAddress
		{
			get
			{
				// Returned as stored; this property does no address format check.
				return ReadXML(TAG_TRAPNOTIFICATION_TRAPADDRESS);
			}
			set
			{
				WriteXML(TAG_TRAPNOTIFICATION_TRAPADDRESS, value);
			}
		}

		/// <summary>
		/// Trap送信先アドレスの有無を取得します。
		/// </summary>
		public bool IsExistTrapNotification_TrapAddress()
		{
			return ExistXMLElement(TAG_TRAPNOTIFICATION_TRAPADDRESS);
		}

		/// <summary>
		/// Trapコミュニティを取得／設定します。
		/// Trapコミュニティが省略した場合は""を返します。
		/// </summary>
		public string TrapNotification_TrapCommunity
		{
			get
			{
				// Returned as stored, with no default substitution.
				return ReadXML(TAG_TRAPNOTIFICATION_TRAPCOMMUNITY);
			}
			set
			{
				WriteXML(TAG_TRAPNOTIFICATION_TRAPCOMMUNITY, value);
			}
		}

		/// <summary>
		/// Trapコミュニティの有無を取得します。
		/// </summary>
		public bool IsExistTrapNotification_TrapCommunity()
		{
			return ExistXMLElement(TAG_TRAPNOTIFICATION_TRAPCOMMUNITY);
		}

		/// <summary>
		/// SNMPエージェント機能有効制御情報を取得／設定します。
		/// SNMPエージェント機能有効制御情報が省略した場合はtrue(有効)を返します。
		/// </summary>
		public bool SNMPAgentSetting_ValidSnmpAgent
		{
			get
			{
				string strValidSnmpAgent = ReadXML(TAG_SNMPAGENTSETTING_VALIDSNMPAGENT);
				try
				{
					// Unlike most flags here, this one defaults to true when the text is not a
					// bool.
					return bool.Parse(strValidSnmpAgent);
				}
				catch
				{
					return true;
				}
			}
			set
			{
				WriteXML(TAG_SNMPAGENTSETTING_VALIDSNMPAGENT, value.ToString());
			}
		}

		/// <summary>
		/// SNMPエージェント機能有効制御情報の有無を取得します。
		/// </summary>
		public bool IsExistSNMPAgentSetting_ValidSnmpAgent()
		{
			return ExistXMLElement(TAG_SNMPAGENTSETTING_VALIDSNMPAGENT);
		}

		/// <summary>
		/// スキャナ情報エクスポート／最終出力フォルダパスを取得／設定します。
		/// スキャナ情報エクスポート／最終出力フォルダパスが省略した場合は""を返します。
		/// </summary>
		public string ExportScannerSetting_SaveInFolder
		{
			get
			{
				// MergeFMAUserSettigs copies this folder only on a forced merge.
				return ReadXML(TAG_EXPORTSCANNERSETTING_SAVEINFOLDER);
			}
			set
			{
				WriteXML(TAG_EXPORTSCANNERSETTING_SAVEINFOLDER, value);
			}
		}

		/// <summary>
		/// スキャナ情報エクスポート／最終出力フォルダパスの有無を取得します。
		/// </summary>
		public bool IsExistExportScannerSetting_SaveInFolder()
		{
			return ExistXMLElement(TAG_EXPORTSCANNERSETTING_SAVEINFOLDER);
		}

		/// <summary>
		/// エージェント生成情報エクスポート／最終出力フォルダパスを取得／設定します。
		/// エージェント生成情報エクスポート／最終出力フォルダパスが省略した場合は""を返します。
		/// </summary>
		public string ExportAgentSetting_SaveInFolder
		{
			get
			{
				// Also copied by the merge only when it is forced.
				return ReadXML(TAG_EXPORTAGENTSETTING_SAVEINFOLDER);
			}
			set
			{
				WriteXML(TAG_EXPORTAGENTSETTING_SAVEINFOLDER, value);
			}
		}

		/// <summary>
		/// エージェント生成情報エクスポート／最終出力フォルダパスの有無を取得します。
		/// </summary>
		public bool IsExistExportAgentSetting_SaveInFolder()
		{
			return ExistXMLElement(TAG_EXPORTAGENTSETTING_SAVEINFOLDER);
		}
		#endregion

		#endregion
	}
}
