using System;
using Microsoft.Win32;
using System.Web;
using System.Windows.Forms;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// システムユーティリティのクラスを表すクラスを宣言した名前空間です。
    /// </summary>
    public class AMGeneric
    {
        /// <summary>ポート最小値</summary>
        public const int MIN_PORT = 1;
        /// <summary>ポート最大値</summary>
        public const int MAX_PORT = 65535;
        /// <summary>スキャナー名 文字列最大長</summary>
        public const int MAXLEN_SCANNER_NAME = 64;
        /// <summary>スキャナー名 文字列最小長</summary>
        public const int MINLEN_SCANNER_NAME = 1;
        /// <summary>システムバージョン文字列最大長</summary>
        public const int MAXLEN_SYSTEM_VL = 64;
        /// <summary>アドイン名文字列最大長</summary>
        public const int MAXLEN_ADDIN_NAME = 32;
        /// <summary>アドインバージョン文字列最大長</summary>
        public const int MAXLEN_ADDIN_VL = 32;
        /// <summary>アドインID文字列最大長</summary>
        public const int MAXLEN_ADDIN_ID = 65;
        /// <summary>ファームバージョン文字列最大長</summary>
        public const int MAXLEN_FIRM_VL = 512;
        /// <summary>イメージスキャナー用ファームバージョン文字列最大長</summary>
        public const int MAXLEN_FB_FIRM_VL = 64;
        /// <summary>セキュリティバージョン文字列最大長</summary>
        public const int MAXLEN_SECURITY_VL = 64;
        /// <summary>オプション情報文字列最大長</summary>
        public const int MAXLEN_OPTION = 2048;
        /// <summary>機種名 文字列最大長</summary>
        public const int MAXLEN_SCANNER_TYPE_NAME = 64;
        /// <summary>更新グループ名 文字列最大長</summary>
        public const int MAXLEN_UPDATE_GROUP_NAME = 32;
        /// <summary>アプリケーション種別名 文字列最大長</summary>
        public const int MAXLEN_APP_TYPE_NAME = 32;
        /// <summary>特殊設定更新設定名 文字列最大長</summary>
        public const int MAXLEN_SETTING_NAME = 32;
        /// <summary>コメント 文字列最大長</summary>
        public const int MAXLEN_COMMENT = 256;
        /// <summary>メッセージ 文字列最大長</summary>
        public const int MAXLEN_MESSAGE = 1024;
        /// <summary>イベントログ：発生源 文字列最大長</summary>
        public const int MAXLEN_SOURCE = 15;
        /// <summary>ユーザー名 文字列最大長</summary>
        public const int MAXLEN_USER_NAME = 1024;
        /// <summary>ユーザー設定ID 文字列最大長</summary>
        public const int MAXLEN_USER_SETTING_ID = 32;
        /// <summary>ユニークID 文字列最大長</summary>
        public const int MAXLEN_UNIQUE_ID = 26;
        /// <summary>スキャナーのシリアル番号 文字列最大長</summary>
        public const int MAXLEN_SERIAL_NO = 16;
        /// <summary>イメージスキャナーのシリアル番号 文字列最大長</summary>
        public const int MAXLEN_FB_SERIAL_NO = 16;
        /// <summary>パッドASSEMBLYの警告スキャン回数</summary>
        public const int PAD_ASSEMBLY_WARNING_FI6010N = 45000;
        /// <summary>ピックローラ―の警告スキャン回数</summary>
        public const int PICK_ROLLER_WARNING_FI6010N = 95000;
        /// <summary>パッドASSEMBLYの危険スキャン回数</summary>
        public const int PAD_ASSEMBLY_DANGER_FI6010N = 50000;
        /// <summary>ピックローラ―の危険スキャン回数</summary>
        public const int PICK_ROLLER_DANGER_FI6010N = 100000;
        /// <summary>OS名 文字列最大長</summary>
        public const int MAXLEN_OS_NAME = 254;
        /// <summary>OSのバージョン文字列最大長</summary>
        public const int MAXLEN_OS_VERSION = 32;
        /// <summary>接続インターフェース</summary>
        public const int MAXLEN_CONNECTION_INTERFACE = 32;
        /// <summary>省電力開始までの時間の上限</summary>
        public const int MAX_POWER_SAVING_SETTING = 999;
        /// <summary>更新モジュール版数最大長</summary>
        public const int MAXLEN_UPDATEVL = 512;
        /// <summary>更新モジュール版数最大長</summary>
        public const int MAXLEN_UPDATE_DSP_VL = 512;
        /// <summary>更新モジュール区分最大長</summary>
        public const int MAXLEN_UPDATE_ENV = 512;
        /// <summary>更新モジュール 追加情報最大長</summary>
        public const int MAXLEN_UPDATE_EXTERNAL_INFO = 1024;
        /// <summary>パッドアセンブリ 交換基準値</summary>
        public const int MAX_PAD_ASSEMBLY = 45000;
        /// <summary>ピックローラ 交換基準値</summary>
        public const int MAX_PICK_ROLLER = 95000;
        /// <summary>印字カートリッジ 交換基準値</summary>
        public const int MAX_PRINT_CARTRIDGE = 100;
        /// <summary>スキャナー 配置表示名 文字数最大長</summary>
        public const int MAXLEN_SCANNER_REAL_NAME = 64;
        /// <summary>イメージスキャナー 機種名 最大文字数</summary>
        public const int MAXLEN_FB_SCANNER_TYPE_NAME = 64;
        /// <summary>LDAPサーバー文字列最大長</summary>
        public const int MAXLEN_LDAP_SERVER = 255;
        /// <summary>検索DN文字列最大長</summary>
        public const int MAXLEN_LDAP_SEARCH_DN = 255;
        /// <summary>ユーザーDN文字列最大長</summary>
        public const int MAXLEN_LDAP_USER_DN = 512;
        /// <summary>ユーザーパスワード文字列最大長</summary>
        public const int MAXLEN_LDAP_USER_PASS = 255;
        /// <summary>LDAPサーバー種類:使用しない</summary>
        public const string LDAP_SERVER_TYPE_ACTIVE = "false";
        /// <summary>LDAPサーバー種類:使用する</summary>
        public const string LDAP_SERVER_TYPE_ACTIVE_GLOBAL = "true";
        /// <summary>LDAPサーバー種類:LDAP</summary>
        public const string LDAP_SERVER_TYPE_LDAP = "ldap";
        /// <summary>LDAPサーバー種類:共通LDAPを使用する</summary>
        public const string LDAP_SERVER_TYPE_COMMON_LDAP_USE = "commonLDAPUse";
        /// <summary>LDAPスキーマ項目文字列最大長</summary>
        public const int MAXLEN_LDAP_SCHEMA_ITEM = 100;
        /// <summary>LDAPサーバーユーザー文字列最大長</summary>
        public const int MAXLEN_LDAP_USER_NAME = 64;
        /// <summary>LDAPサーバーパスワード文字列最大長</summary>
        public const int MAXLEN_LDAP_INPUT_PASS = 256;
        /// <summary>LDAP一覧検索ユーザー件数最大値</summary>
        public const int MAXLEN_LDAP_ACCESS_DISPLAY_NUMBER = 1;
        /// <summary>時の最大値</summary>
        public const int MAX_HOUR = 23;
        /// <summary>時の最小値</summary>
        public const int MIN_HOUR = 0;
        /// <summary>分の最大値</summary>
        public const int MAX_MINUTE = 59;
        /// <summary>分の最小値</summary>
        public const int MIN_MINUTE = 0;
        /// <summary>true</summary>
        public const string VALUE_TRUE = "true";
        /// <summary>false</summary>
        public const string VALUE_FALSE = "false";
        /// <summary>ユーザー属性 LDAP(スナップイン用)</summary>
        public const string VALUE_LDAP = "ldap";
        /// <summary>ユーザー属性 ASPNETDB(スナップイン用)</summary>
        public const string VALUE_ASPNETDB = "aspnetdb";
        /// <summary>パネル機能 配置情報</summary>
        public const string VALUE_SCANNERINFO = "ScannerStatusInfo";
        /// <summary>パネル機能 メイン情報</summary>
        public const string VALUE_MAIN = "Main";

        /// <summary>レジストリーキーのトップ</summary>
        public const string TOP_REGISTRY_KEY = @"SOFTWARE\Pelvitia\AriesManager\";
        /// <summary>レジストリーキーのトップ</summary>
        public const string TOP_FI_REGISTRY_KEY = @"SOFTWARE\TELDANEX\AriesManager\";
        /// <summary>サーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_REGISTRY_KEY =
                    TOP_REGISTRY_KEY + @"Server\CurrentVersion";
        /// <summary>サーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_FI_REGISTRY_KEY =
                    TOP_FI_REGISTRY_KEY + @"Server\CurrentVersion";
        /// <summary>コンソールのインストール時に登録するレジストリーキー</summary>
        public const string CONSOLE_REGISTRY_KEY =
                    TOP_REGISTRY_KEY + @"Console\CurrentVersion";
        /// <summary>コンソールのインストール時に登録するレジストリーキー</summary>
        public const string CONSOLE_FI_REGISTRY_KEY =
                    TOP_FI_REGISTRY_KEY + @"Console\CurrentVersion";
        /// <summary>デリバリーサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_DBSERVER_REGISTRY_KEY =
                    TOP_REGISTRY_KEY + @"Server\DBServer";
                    /// <summary>デリバリーサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_FI_DBSERVER_REGISTRY_KEY =
                    TOP_FI_REGISTRY_KEY + @"Server\DBServer";
        /// <summary>DBサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_DB_REGISTRY_KEY =
                    TOP_REGISTRY_KEY + @"DBServer\CurrentVersion";
        /// <summary>DBサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_FI_DB_REGISTRY_KEY =
                    TOP_FI_REGISTRY_KEY + @"DBServer\CurrentVersion";
        /// <summary>DBサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_DB_DBSERVER_REGISTRY_KEY =
                    TOP_REGISTRY_KEY + @"DBServer\DBServer";
                    /// <summary>DBサーバーのインストール時に登録するレジストリーキー</summary>
        public const string MANAGER_FI_DB_DBSERVER_REGISTRY_KEY =
                    TOP_FI_REGISTRY_KEY + @"DBServer\DBServer";
        /// <summary>オプション情報取得用キー</summary>
        public const string OPTIONS_REGISTRY_KEY = @"Options";
        /// <summary>インストール先取得キー</summary>
        public const string INSTALL_DIR_VALUE_NAME = "InstallDir";
        /// <summary>イメージスキャナー対応フラグ取得キー</summary>
        public const string FLATBED_USAGE_VALUE_NAME = "FlatbedScan";
        /// <summary>DBサーバーインスタンス名称取得キー</summary>
        public const string DB_INSTANCE_VALUE_NAME = "Instance";
        /// <summary>DBサーバー種類名称取得キー</summary>
        public const string DB_SQL_SERVER_TYPE_VALUE_NAME = "Type";

        /// <summary>サーバーのトップフォルダ名</summary>
        public const string MANAGER_TOPDIR = @"AmManager";
        /// <summary>DBサーバーのトップフォルダ名</summary>
        public const string DBMANAGER_TOPDIR = @"DBServer";

        /// <summary>日時フォーマット指定子</summary>
        public const string DATETIME_SECOND_FORMAT = "yyyyMMdd HH:mm:ss";
        /// <summary>日時フォーマット指定子</summary>
        public const string DATETIME_DAY_FORMAT = "yyyyMMdd";
        /// <summary>日時フォーマット指定子</summary>
        public const string DATETIME_DB_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>日時フォーマット指定子</summary>
        public const string DATETIME_SCHEDULER_FORMAT = "yyyyMMddHHmm";
        /// <summary>日時フォーマット指定子</summary>
        public const string DATETIME_RELEASE_FORMAT = "yyyy-MM-dd-HH-mm-ss";

        /// <summary>サーバー設定ファイル</summary>
        public const string MANAGER_POLICYFILE = @"ManagerPolicy.xml";
        /// <summary>サーバー設定LDAPファイル</summary>
        public const string LDAP_POLICYFILE = @"LDAP.xml";
        /// <summary>サーバーデータファイル</summary>
        public const string SERVER_DATA_FILE = @"ServerData.xml";
        /// <summary>バージョン管理ファイル</summary>
        public const string VERSION_FILE = @"Version.xml";
        /// <summary>サーバー設定SPPSファイル</summary>
        public const string SPPS_POLICYFILE = @"SPPS.xml";

        /// <summary>サーバー設定 HTTPS通信使用</summary>
        public const string SERVICE_HTTPS_USE_TAG = @"ServiceHTTPSUse";
        /// <summary>サーバー設定 ポート番号</summary>
        public const string SERVICE_PORT_TAG = @"ServicePort";
        /// <summary>サーバー設定 管理者ログイン失敗</summary>
        public const string INVALID_ADMIN_LOGIN_TAG = @"InvalidAdminLogin";
        /// <summary>バージョン管理ファイル、既存ファイルチェック用</summary>
        public const string VERSION_TAG = @"Versions";
        /// <summary>バージョン管理ファイル、DBバージョン</summary>
        public const string VERSION_DB_TAG = @"dbversion";
        /// <summary>バージョン管理ファイル、サーバーバージョン</summary>
        public const string VERSION_SERVER_TAG = @"serverversion";
        /// <summary>バージョン管理ファイル、コンソールバージョン</summary>
        public const string VERSION_CONSOLE_TAG = @"consoleversion";
        /// <summary>バージョン管理ファイル</summary>
        public const string VERSION_MAJOR_TAG = @"major";
        /// <summary>バージョン管理ファイル</summary>
        public const string VERSION_MINOR_TAG = @"minor";
        /// <summary>バージョン管理ファイル</summary>
        public const string VERSION_BUILD_TAG = @"buildnumber";
        /// <summary>バージョン管理ファイル、NetScannerバージョン</summary>
        public const string VERSION_NETSCANNER_TAG = @"NetScanner";
        /// <summary>バージョン管理ファイル、ImageScannerバージョン</summary>
        public const string VERSION_IMAGESCANNER_TAG = @"ImageScanner";
        /// <summary>更新グループ用更新モジュールファイル名限界数</summary>
        public const string UPDATEGROUP_LIMIT_TAG = @"UpdateGroupLimit";

        /// <summary>コンソールのサイト名</summary>
        public const string SITE_NAME_OF_CONSOLE = "AmConsole";
        /// <summary>サーバーのサイト名</summary>
        public const string SITE_NAME_OF_SERVICE = "AmService";
        /// <summary>エージェントのサイト名</summary>
        public const string SITE_NAME_OF_AGENT = "AmAgent";

        /// <summary>イベント発生元名</summary>
        public const string EVENT_SOURCE_NAME = "Central Admin Server";

        /// <summary>ファイルアクセスのリトライ回数</summary>
        public const int FILE_IO_RETRY = 20;
        /// <summary>ファイルアクセスのリトライ時の待ち時間(ミリ秒)</summary>
        public const int FILE_IO_INTERVAL = 300;

        /// <summary>AmService配布フォルダ更新中ファイル</summary>
        public const string AMSERVICE_DELIVERY_LOCK_FILENAME = @"_Delivery.lck";

        //--------------------------------------------------
        /// <summary>DBサーバーの標準インスタンス名</summary>
        public const string DEFAULT_INSTANCE_NAME = @".\AmManager";
        /// <summary>DBサーバーインスタンスのサービス名</summary>
        public const string SERVICE_NAME_SQLSERVER_VARIABLE = @"MSSQL${0}";
        /// <summary>DBサーバーの標準サービス名</summary>
        public const string SERVICE_NAME_DEFAULT_SQLSERVER = @"MSSQLSERVER";

        //--------------------------------------------------
        /// <summary>拡張ヘッダー名</summary>
        public const string EXTENSION_HTTP_HEADER = @"X-iScannerCentricManager";
        /// <summary>サービスのエラーコードマスク</summary>
        public const int SERVICE_CODE_MASK = 0x0000FFFF;
        /// <summary>サービスのリトライフラグマスク</summary>
        public const uint SERVICE_RETRYABLE_MASK = 0x80000000;
        /// <summary>認証エラー</summary>
        public const int SERVICE_ERR_AUTH = -1;
        /// <summary>パラメータエラー</summary>
        public const int SERVICE_ERR_PARAM = -2;
        /// <summary>ファイルアクセスエラー</summary>
        public const int SERVICE_ERR_BUSY = -3;
        /// <summary>ファイルが見つからない</summary>
        public const int SERVICE_ERR_NOT_FOUND = -4;
        /// <summary>設定ファイルの制限値が超えた</summary>
        public const int SERVICE_ERR_LIMIT_OVER = -5;
        /// <summary>ファイルアップロード保存失敗</summary>
        public const int SERVICE_ERR_UPLOAD = -6;
        /// <summary>上書き保存エラー</summary>
        public const int SERVICE_ERR_OVER_WRITE = -7;
        /// <summary>未管理の機種名が含まれている</summary>
        public const int SERVICE_ERR_UNMANAGED = -8;
        /// <summary>サーバー内部で出たエラー</summary>
        public const int SERVICE_ERR_SERVER = -9;
        /// <summary>メンテナンス中</summary>
        public const int SERVICE_ERR_MAINTENANCE = -10;

        /// <summary>CABファイル名</summary>
        public const string CABFILE_NAME = "AMBACKUP-*.cab";
        /// <summary>最初のCABファイル名</summary>
        public const string FIRST_CABFILE_NAME = "AMBACKUP-1.cab";
        /// <summary>でコードしたオペレーションログ</summary>
        public const string EXPAND_USRLOGFILE_NAME = "OperationLog.csv";
        /// <summary>でコードしたシステムログ</summary>
        public const string EXPAND_SYSLOGFILE_NAME = "SystemLog.csv";
        /// <summary>改ざん検知の操作ログ</summary>
        public const string AUDIT_USRLOGFILE_NAME = "usrlog.csv";
        /// <summary>改ざん検知のシステムログ</summary>
        public const string AUDIT_SYSLOGFILE_NAME = "syslog.csv";

        /// <summary>セットアップモジュールのパス</summary>
        public const string SETSPPSMODULEPATH = @"\SPPS\SetSharePointConfig.exe";
        /// <summary>セットアップモジュール用のコマンド（復旧）</summary>
        public const string SETSPPSCOMMAND_RESTORE = "RESTORE";
        /// <summary>セットアップモジュール用のコマンド（Proxy）</summary>
        public const string SETSPPSCOMMAND_WEB_PROXY = "SHAREPOINT_PROXY";
        /// <summary>セットアップモジュール用のコマンド（Port）</summary>
        public const string SETSPPSCOMMAND_WEB_PORT = "SHAREPOINT_PORT";
        /// <summary>セットアップモジュール用のコマンド（インストール）</summary>
        public const string SETSPPSCOMMAND_INSTALL = "INSTALL";

        /// <summary>スキャナーのシステム名</summary>
        public const string DEFAULT_SYSTEM_NAME = "is001";
        /// <summary>スキャナーの機種名</summary>
        public const string DEFAULT_SCANNER_TYPE_NAME = "fi-6010N";

        //--------------------------------------------------
        /// <summary>LDAPの結果コード "Referrals relayed to client."</summary>
        public const int E_REFERRAL = 10;
        /// <summary>LDAPの結果コード "No Such Object."</summary>
        public const int E_NO_SUCH_OBJECT = 32;
        /// <summary>LDAPの結果コード "Invalid DN Syntax."</summary>
        public const int E_INVALID_DN_SYNTAX = 34;
        /// <summary>LDAPの結果コード "Generic error from the LDAP API."</summary>
        public const int E_OPERATION_ERROR = 1;
        /// <summary>LDAPの結果コード "LDAP Time Limit exceeded."</summary>
        public const int E_TIMEOUT = 85;
        /// <summary>LDAPの結果コード "Not Used."</summary>
        public const int E_NOT_USED = 81;
        /// <summary>LDAPの結果コード "A generic authentication error."</summary>
        public const int E_AUTHENTICATED_ERROR = 49;
        /// <summary>LDAPの結果コード "User.+ No Such Object"</summary>
        public const int E_USER_COUNT = 286064641;
        
        //--------------------------------------------------
        /// <summary>最新版ファイルへの削除指定文字列</summary>
        public const string DELETE_MODULE = "__delete__";
        
        //--------------------------------------------------
        /// <summary>署名ファイル名</summary>
        public const string DIGITAL_SIGNATURE = "DigitalSignature.xml";
        /// <summary>署名情報チェック対象キー名称</summary>
        public const string FI_SCANNER_VERIFY_DIGITAL_SIGNATURE_ISSUER =
            "FiScanner/VerifyDigitalSignature/Issuer";

        //--------------------------------------------------
        /// <summary>FIシリーズ向けアップデートモジュールの対応OSファイル</summary>
        public const string FI_UPDATEMODULE_SUPPORTOSFILE_NAME =
            "UpdateSupportOS.xml";
        /// <summary>対応OS一覧</summary>
        public const string SUPPORTOS_TAG = "OS";
        /// <summary>対応OSの値</summary>
        public const string SUPPORTOS_ATTRIBUTE = "VALUE";
        
        //--------------------------------------------------
        /// <summary>機種不明</summary>
        public const string SCANNERTYPENAME_UNKNOWN = "UnKnown";
        /// <summary>非対応機種</summary>
        public const string SCANNERTYPENAME_NOTSUPPORT = "NotSupport";
        /// <summary>不明</summary>
        public const int SCANNER_ICON_TYPE_UNKNOWN = 1;
        /// <summary>デフォルト</summary>
        public const int SCANNER_ICON_TYPE_DEFAULT = 3;
        
        //--------------------------------------------------
        /// <summary>初セットアップ用のオプション 初回セットアップ時のWindowsImageBackup賦課容量</summary>
        public const string SERVICE_OPTION_WINDOWSSIZE = "WindowsSize";
        /// <summary>初セットアップ用のオプション 初回セットアップ時のアプリケーションフォルダ賦課容量</summary>
        public const string SERVICE_OPTION_APPSIZE = "AppSize";
        /// <summary>初セットアップ用のオプション 初回セットアップ時の適応モジュール賦課容量</summary>
        public const string SERVICE_OPTION_DOWNLOADSIZE = "DownloadSize";
        
        //--------------------------------------------------
        /// <summary>情報イベントの文字列</summary>
        public const string SYSLOGTYPE_INFO = "Information";
        /// <summary>警告イベントの文字列</summary>
        public const string SYSLOGTYPE_WARINING = "Warning";
        /// <summary>致命的エラーイベントの文字列</summary>
        public const string SYSLOGTYPE_ERROR = "Error";
        
        //--------------------------------------------------
        /// <summary>アラートメール 文字コードの値 自動</summary>
        public const string ALERTMAIL_CHARSET_AUTO = "auto";
        /// <summary>アラートメール 文字コードの値 UTF-8</summary>
        public const string ALERTMAIL_CHARSET_UTF8 = "utf-8";

        /// <summary>メールのコンテンツ転送エンコード SevenBit</summary>
        public const string MAIL_CONTENT_TRANSFER_ENCODING_SEVENBIT =
            "SevenBit";

        /// <summary>アラートメール宛先アドレス 最大文字数</summary>
        public const int MAILADDRESS_MAX_LEN = 255;
        /// <summary>アラートメール宛先アドレス 最大設定数</summary>
        public const int MAILADDRESS_MAX_NUM = 5;

        //--------------------------------------------------
        /// <summary>キー(action)</summary>
        public const String KEY_ACTION = "action";
        /// <summary>キー(サーバー名)</summary>
        public const String KEY_SERVERNAME = "servername";
        /// <summary>キー(ポート)</summary>
        public const String KEY_PORT = "port";
        /// <summary>キー(プロトコル)</summary>
        public const String KEY_PROTOCOL = "protocol";
        /// <summary>キー(証明書自動更新)</summary>
        public const String KEY_AUTOFORCEREGIST = "autoforceregist";
        /// <summary>キー(パスワード)</summary>
        public const String KEY_PASSPHRASE = "passphrase";
        /// <summary>IPアドレス 0.0.0.0</summary>
        public const String IPADDRESS_ZERO = "0.0.0.0";
        
        //--------------------------------------------------
        /// <summary>2.6以降のアプリケーション設定更新条件</summary>
        public const int APP_SETTING_UPDATE_V2_6 = 9;

        //--------------------------------------------------
        /// <summary>変更グループDB設定フラグ バージョンアップ予定情報</summary>
        public const int CHANGE_GROUP_FLAG_SYSTEM_UPDATE = 1;
        /// <summary>変更グループDB設定フラグ アプリケーション予定情報</summary>
        public const int CHANGE_GROUP_FLAG_APP_UPDATE = 2;
        /// <summary>変更グループDB設定フラグ スキャナー設定情報</summary>
        public const int CHANGE_GROUP_FLAG_SCANNER_SETTING = 4;
        //--------------------------------------------------
        /// <summary>統計情報の配備数管理用のキー名</summary>
        public const string STATISTICS_FLATBED = "__flatbed__";
        /// <summary>リリース種類のリソースID接頭辞</summary>
        public const string UPDATERESOURCE_RESOURCE_ID = "ReleaseType_";

        /// <summary>旧形式シリアル番号 ヘッダ長</summary>
        public const int OLD_SERIALNO_FORMAT_HEADLENGTH = 2;
        /// <summary>旧形式シリアル番号 値の長さ</summary>
        public const int OLD_SERIALNO_FORMAT_VALUELENGTH = 6;
        /// <summary>旧形式シリアル番号 全体長</summary>
        public const int OLD_SERIALNO_FORMAT_LENGTH = 8;
        /// <summary>新形式シリアル番号 全体長</summary>
        public const int NEW_SERIALNO_FORMAT_LENGTH = 10;
        /// <summary>新形式シリアル番号 連番の長さ</summary>
        public const int NEW_SERIALNO_FORMAT_SEQNOLENGTH = 6;

        /// <summary>
        /// LDAP検索最大件数項目
        /// </summary>
        public static int[] LDAP_DISPLAY_NUMBER =
        {
                100,200,300,400,500,600,700,800,900,1000
        };

        /// <summary>
        /// AD検索タイムアウト項目
        /// </summary>
        public static int[] LDAP_SEARCH_TIMEOUT =
        {
                30,60,90,120,150,180,210,240,270,300
        };

        /// <summary>
        /// LDAPサーバー種類一覧
        /// </summary>
        public static string[] LDAP_SERVER_TYPE =
        {
                LDAP_SERVER_TYPE_ACTIVE_GLOBAL,
                LDAP_SERVER_TYPE_ACTIVE,
                LDAP_SERVER_TYPE_LDAP,
                LDAP_SERVER_TYPE_COMMON_LDAP_USE
        };

        /// <summary>
        /// LDAPユーザー属性一覧
        /// </summary>
        public static string[] LDAP_USER_ATTRIBUTE =
        {
                "uid",
                "cn"
        };

        /// <summary>シリアル番号ヘッダ文字と数値の配列</summary>
        public static string[,] CHK_SERIAL_HEADER_PAIR
            = new string[,]{
                {"A", "10"}, {"B", "11"}, {"C", "12"}, {"D", "13"}, {"E", "14"}, {"F", "15"}, {"G", "16"}, {"H", "17"}, {"J", "18"},     // A～H,J
                {"K", "19"}, {"L", "20"}, {"M", "21"}, {"N", "22"}, {"P", "23"}, {"R", "24"}, {"T", "25"}, {"U", "26"}, {"V", "27"},     // K～N,P,R,T～V
                {"W", "28"}, {"Y", "29"}};                                                                                                // W,Y
        }
}
