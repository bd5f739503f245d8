using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ScanSnapフレームワークとのコンタクトモード
    /// </summary>
    public enum FMAScanSnapMode
    {
        /// <summary>
        /// Modes for contacting the ScanSnap framework; CheckStat responses are described by
        /// FMAScanSnapModeResp.
        /// </summary>
        Wakeup,
        Sleep,
        CheckStat
    }

    /// <summary>
    /// FMAScanSnapMode.CheckStatの応答ステータス
    /// </summary>
    public enum FMAScanSnapModeResp
    {
        NotActive,
        Initializing,
        Scanning,
        Accepted,
        Active,
        NotReady,
    }

    /// <summary>
    /// 更新処理イベント
    /// </summary>
    public enum FMAUpdProcEventKind
    {
        /// <summary>
        /// 未設定
        /// </summary>
        None,

        /// <summary>
        /// MD5が一致しなかった場合
        /// </summary>
        UnmatchMD5,

        /// <summary>
        /// 展開に失敗した場合
        /// </summary>
        ExpandFailed,

        /// <summary>
        /// zipファイル無し
        /// </summary>
        InvalidUpdater,

        /// <summary>
        /// 更新処理中止
        /// </summary>
        CancelUpdProc,

        /// <summary>
        /// スキャン中のため更新を一時中止
        /// </summary>
        StopForScanning,

        /// <summary>
        /// Updater自動実行を回避
        /// </summary>
        SkipExecUpdater,

        /// <summary>
        /// Updater自動実行失敗
        /// </summary>
        CannotExecUpdater,

        /// <summary>
        /// アンインストーラ実行失敗
        /// </summary>
        UninstallCmdFailed,

        /// <summary>
        /// セットアップ実行失敗
        /// </summary>
        SetupCmdFailed,

        /// <summary>
        /// ダウンロード成功
        /// </summary>
        DownloadSuccess,

        /// <summary>
        /// SCSIコマンド失敗
        /// </summary>
        CannotExecSCSI,

        /// <summary>
        /// ログオフしない
        /// </summary>
        SkipLogoff,

        /// <summary>
        /// ドライブに空きがない
        /// </summary>
        NoSpaceInDrive,

        /// <summary>
        /// ダウンロード失敗
        /// </summary>
        DownloadFailed,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown = 99
    }

    /// <summary>
    /// Note that the order here (Error, Warning, Info) is the reverse of FMEventLevel, so these
    /// levels cannot be converted by casting between the two enums.
    /// </summary>
    public enum FMAUpdProcEventLevel
    {
        Error,
        Warning,
        Info,
    }

    /// <summary>
    /// イベントレベル
    /// </summary>
    public enum FMEventLevel
    {
        /// <summary>
        /// The ordinal rises with severity (Info 0, Warning 1, Error 2), the reverse of
        /// FMAUpdProcEventLevel.
        /// </summary>
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// 状況ステータス
    /// </summary>
    public enum FMAgentStatusType
    {
        /// <summary>
        /// メール送信
        /// </summary>
        SendMail,

        /// <summary>
        /// トラップ送信
        /// </summary>
        SendTrap,

        /// <summary>
        /// 更新動作
        /// </summary>
        Updating,

        /// <summary>
        /// サーバ通信
        /// </summary>
        ConnectServer,

        /// <summary>
        /// スキャナ接続
        /// </summary>
        ConnectScanner,

        /// <summary>
        /// ネットワーク動作モード
        /// </summary>
        NetworkAlive,

        /// <summary>
        /// Agent終了
        /// </summary>
        AgentExit,
    }

    /// <summary>
    /// 状況ステータスモード
    /// </summary>
    public enum FMAgentStatusMode
    {
        /// <summary>
        /// 開始
        /// </summary>
        Start,

        /// <summary>
        /// 終了
        /// </summary>
        End,

        /// <summary>
        /// 失敗
        /// </summary>
        Failed
    }

    /// <summary>
    /// ステータス発生状態
    /// </summary>
    public enum FMAgentOccured
    {

        /// <summary>
        /// 未使用
        /// </summary>
        None,

        /// <summary>
        /// 使用中
        /// </summary>
        Occured
    }

    /// <summary>
    /// Client側のアイコン表示ステータス
    /// </summary>
    public enum FMIconStatus
    {
        /// <summary>
        /// FMEventInfo.IconStatus returns ScannerOff whenever no status flag is set.
        /// </summary>
        ScannerOff,     // 通常
        ScannerOn,      // 接続
        Updating,       // 更新
        NetworkFailed   // ネットワークエラー時
    }

    /// <summary>
    /// ClientがAgentから受け取るイベント通知
    /// </summary>
    public enum EVENT_TYPE
    {
        /// <summary>
        /// Values run from 0 in declaration order; inserting a member in the middle shifts every
        /// value after it.
        /// </summary>
        EVENT_IGNORE = 0,		// 何も行わない
        EVENT_DEVCHG,		// デバイス構成が変更された場合
        EVENT_COPYDATA,		// CopyDataを受けた場合
        EVENT_CONSMINFO,	// 消耗品情報
        EVENT_SCNSWAP,		// スキャナ切り替え (LEDの終了処理用)
        EVENT_NETCHG,		// NICの有効無効状態が切り替わった場合
        EVENT_MENU_UPDATE,    // サービスからメニュー表示を更新するように依頼された場合
        EVENT_SYS_SESSIONCHG,// ログオンセッションの状態が変わった場合
        EVENT_SOPCHG,		// SOP構成が変更
        EVENT_CONSMSWAP,	// スキャナ切り替え (消耗品情報通知用)
        EVENT_READEND_JOB,	// ジョブ読み取り終了
        EVENT_NOTSUPPORT,	// 未サポートなスキャナを検出した（サーバサイドに未接続時）
        EVENT_NEW_SCANNER,	// 新しいスキャナを検出した場合
        TYPE_JAM_ERROR = 13,
    }

    /// <summary>
    /// 言語リソース変換モード
    /// </summary>
    public enum FMAConvCulMode
    {
        NeutralToERGCul,
        ERGCulToNeutral
    }

    /// <summary>
    /// セッション状態
    /// </summary>
    public enum FMASessionChgKind
    {
        /// <summary>
        /// Explicit values; Unknown (4) covers session changes outside the four handled kinds.
        /// </summary>
        Connect = 0,	// 接続
        Disconnect = 1,	// 切断
        Logon = 2,	// ロカールログオン
        Logoff = 3,	// ローカルログオフ
        Unknown = 4		// 不明なセッション（未サポート値）
    }

    /// <summary>
    /// スキャナの消耗品パーツ分類
    /// </summary>
    public enum CONSUM_KIND
    {
        /// <summary>
        /// Only the unknown part has an explicit value; roller kinds follow as 1 to 6 and ink
        /// positions as 7 to 10.
        /// </summary>
        CONSM_UNKNOWN = 0,		// 未定義

        CONSM_ROLLER_PAD,		// 給紙（パッド）ローラユニット
        CONSM_ROLLER_PCK,		// 給紙（ピック）ローラユニット
        CONSM_ROLLER_BRK,		// 給紙（ブレーキ）ローラユニット
        CONSM_ROLLER_SEP,		// 給紙（セパレーション）ローラ
        CONSM_ROLLER_FED,		// 給紙（フィード）ローラ
        CONSM_ROLLER_ASS,		// ASSローラ

        CONSM_INK_POST,			// プリインプリンタ印影位置（表面、後位置）
        CONSM_INK_PRE,			// プリインプリンタ印影位置（表面、前位置）
        CONSM_INK_FRNT,			// プリインプリンタ印影位置（表面）
        CONSM_INK_BACK,			// プリインプリンタ印影位置（裏面）
    }

    /// <summary>
    /// Explicit values with gaps (1, 2 and 4 are unused); cause numbers should stay stable across
    /// serialized exceptions, so existing values must not be renumbered.
    /// </summary>
    public enum FMAExceptionCause
    {
        /// <summary>
        /// その他
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// 文字数が長すぎる場合
        /// </summary>
        OverStringLimit = 3,

        /// <summary>
        /// IPアドレス範囲外の場合
        /// </summary>
        IPAddressOutofRange = 5,

        /// <summary>
        /// 使用禁止文字が使用されている場合
        /// </summary>
        UseProhibitChar = 6,

        /// <summary>
        /// ポート番号が不正（０番から割り当て可能な番号以外が使われている）
        /// </summary>
        PortNumberInvalid = 7,

        /// <summary>
        /// UI起動ユーザが管理者でない場合
        /// </summary>
        UI_NoAdminUser = 8,

        /// <summary>
        /// 複数人が機能設定UIを起動しようとした場合
        /// </summary>
        UI_AlreadyExec = 9,

        /// <summary>
        /// 必須項目の入力がない場合
        /// </summary>
        UI_NoRequirePara = 10,

        /// <summary>
        /// サーバへの通信が失敗した場合
        /// </summary>
        NetworkErrorToServer = 11,

        /// <summary>
        /// サーバ側がエラーを返してきた場合
        /// </summary>
        ErrorInServer = 12,

        /// <summary>
        /// NICの有効無効の動作が失敗した場合
        /// </summary>
        ErrorNICSetting = 13,

        /// <summary>
        /// Scannerが接続しているにもかかわらず、scanner managerがsend/putできない場合
        /// </summary>
        ErrorNoDriver = 14,

        /// <summary>
        /// エクスポートフォルダの存在チェックに失敗
        /// </summary>
        NotExistFolder = 15,

        /// <summary>
        /// サーバが返してくるXMLが不正な形式
        /// </summary>
        IncorrectFormat = 16,

        /// <summary>
        /// サーバから先が更新プログラムを正しく取得できない場合
        /// </summary>
        DownloadUpdateError = 17,

        /// <summary>
        /// ディスクの容量が足りない場合
        /// </summary>
        LackOfDiskSpace = 18,

        /// <summary>
        /// 未サポートのサーババージョンと通信した場合
        /// </summary>
        NotSupportedServerVL = 19,

        /// <summary>
        /// 複数接続されているケース
        /// </summary>
        MultipleConnectedScanner = 20,

        /// <summary>
        /// スキャナ接続時にそのドライバ固有のQuery実行が失敗したケース
        /// </summary>
        ScannerInfoAccessError = 21,

        /// <summary>
        /// 初期化処理の途中の処理失敗時に、その失敗に合致する原因がない場合
        /// </summary>
        FMAMainInitialError = 22,

        /// <summary>
        /// スキャン中のため更新できない場合
        /// </summary>
        ScanningCannotUpdate = 23,

        /// <summary>
        /// サーバ側で該当する更新がないとき
        /// </summary>
        UpdateNothing = 24,

        /// <summary>
        /// 複数人が更新を起動しようとした場合
        /// </summary>
        Updater_AlreadyExec = 25,

        /// <summary>
        /// Agent設定がない場合
        /// </summary>
        NotSettingAgentConfig = 26,

        /// <summary>
        /// 最大登録台数以上が指定された場合
        /// </summary>
        OverMaxNum = 27,

        /// <summary>
        /// メール送信に失敗した
        /// </summary>
        FailedToSendMail = 28,

        /// <summary>
        /// アクセス権がないファイル・ディレクトリなどにアクセスしようとした場合
        /// </summary>
        UnauthorizedAccessError = 29,

        /// <summary>
        /// テンプレートの取得ができなかった
        /// </summary>
        ErrorGetTemplate = 30,

        /// <summary>
        /// 件名が空
        /// </summary>
        EmptySubject = 31,

        /// <summary>
        /// 本文が空
        /// </summary>
        EmptyBody = 32,

        /// <summary>
        /// SOP保存時にスキャナが接続していない
        /// </summary>
        SaveSOP_NotConnectScanner = 33,

        /// <summary>
        /// SOP保存時にシステムがSOP機能をサポートしない
        /// </summary>
        SaveSOP_UnsupportedSOP = 34,

        /// <summary>
        /// SOP保存時にファームウェアバージョンが対応していない
        /// </summary>
        SaveSOP_UnsupportedFirmVL = 35,

        /// <summary>
        /// SOP保存時にスキャナがSOP機能をサポートしない
        /// </summary>
        SaveSOP_UnsupportedScanner = 36,

        /// <summary>
        /// NIC無効（スキャナ接続）状態
        /// </summary>
        NotConnectedNetwork = 37,

        /// <summary>
        /// SOP保存時にAgentのキャビネットがない
        /// </summary>
        SaveSOP_ErrorNoDriver = 38,

        /// <summary>
        /// SAP保存時にシステムにSAP（Profile管理ユーティリティ）のインストールがない
        /// </summary>
        SaveSAPEnv_ErrorNoSAP = 39,

        /// <summary>
        /// SAP保存時にSAP環境が対応外
        /// </summary>
        SaveSAPEnv_UnsupportedSAP = 40,

        /// <summary>
        /// SAP保存時にサイズがPSPフォーマットの制限を超えている
        /// </summary>
        SaveSAPEnv_SizeOver = 41,

        /// <summary>
        /// SAP保存時にユーザキャンセル
        /// </summary>
        SaveSAPEnv_CancelByUser = 42,

        /// <summary>
        /// SAP保存時にSAPプログラムの起動に失敗した
        /// </summary>
        SaveSAPEnv_ExecSAP = 43,

        /// <summary>
        /// SAP保存時にSAPプログラムのexport/import機能に失敗した
        /// </summary>
        SaveSAPEnv_ExecSAPExpImpCmd = 44,

        /// <summary>
        /// SAP保存時に保存可能数がPSPの制限を超えている
        /// </summary>
        SaveSAPEnv_OverProfileNum = 45,

        /// <summary>
        /// スキャナが使用中
        /// </summary>
        Scanner_InUse = 46,

        /// <summary>
        /// トラップ送信に失敗した
        /// </summary>
        FailedToSendTrap = 47,

        /// <summary>
        /// SOP保存時にSOP設定画面を起動する必要のある状態になっている
        /// </summary>
        SaveSOP_ShowSOPSettingUI = 48,

        /// <summary>
        /// AGENT保存時にAGENTのセットアップ完了後かつ設定が保存されていない
        /// </summary>
        SaveAGENT_NoAgentSetting = 49,

        /// <summary>
        /// 機能設定保存時に上書きをユーザがキャンセルした
        /// </summary>
        SaveEnvOverWrite_CancelByUser = 50,

        /// <summary>
        /// サーバへの通信が失敗してリトライオーバーした場合
        /// </summary>
        RetryOver_NetworkError = 51,

        /// <summary>
        /// SCANSNAP MANAGER終了指示を受信し終了した場合
        /// </summary>
        ExitBySignal = 52,

        ///<summary>
        /// SCANSNAP ServiceのタスクファイルのMutex取得がタイムアウトしたとき
        ///</summary>
        TaskFileAccessMutexTimeout = 53,

        ///<summary>
        /// Exceptionのインスタンス生成時、自身のMessageのプロパティに値がセットされる場合
        /// 気を付ける点は指定するMessageが自動生成される可能性がある点
        ///</summary>
        ErrorOccuredByDetailMessage = 54,

        /// <summary>
        /// Server側で起動した内部Threadでのエラーで再度Excepution発生しても良い場合
        /// </summary>
        RetryableErrorInServer = 55,

        /// <summary>
        /// インポートスケジュールの開始日から終了日までの日付が通信したサーバで対応している日付範囲を超えているケース
        /// </summary>
        IncorrectStartDateFormat = 56,

        /// <summary>
        /// サーバに対してスキャナの役注数が登録できない状態になっている（エラー通知）
        /// </summary>
        OverRegisteredLimit = 57,

        /// <summary>
        /// サーバに対してスキャナの利用許可数以上で動作している（バルーン通知）
        /// </summary>
        OverManagedLimit = 58,

        /// <summary>
        /// サーバがメンテナンス状態
        /// </summary>
        Maintenance = 59,

        /// <summary>
        /// 内部例外
        /// </summary>
        Internal = 99,
        AUTHENTICATION_ERROR = 100,
        MULTIPLE_UPLOAD_SERVER = 101,
        Error_Parameter_SourceFolderPath = 102,
        HttpStatus503 = 60,
    }

    public enum FMAExceptionType
    {
        /// <summary>
        /// Warning is 0, so default(FMAExceptionType) is Warning, while FMAException itself starts
        /// out as Error.
        /// </summary>
        Warning,
        Error,
        Critical,
        Info
    }

    public enum FMAUpdateProductId
    {
        /// <summary>
        /// Values follow declaration order from 0; UNKNOWN is last, so adding a product before it
        /// changes UNKNOWN's number.
        /// </summary>
        AGENT = 0,
        AGENT_ENV,
        IMPRINTER,
        FIRMWARE,
        CGA,
        SOP_ENV,
        PAPER_STREAM_IP_TWAIN,
        PAPER_STREAM_IP_TWAIN_ENV,
        PAPER_STREAM_IP_ISIS,
        PAPER_STREAM_IP_ISIS_ENV,
        TWAIN,
        TWAIN_ENV,
        ISIS,
        HVRS,
        SVRS,
        SDKRUNTIME,
        PAPER_STREAM_CAPTURE,
        PAPER_STREAM_CAPTURE_ENV,
        SCAN_SNAP_MANAGER_FI,
        BARCODE_2D,
        SCANDALL,
        SCANDALL_ENV,
        SCANDALLLITE,
        SCANTOSPS,
        ERG,
        MANUAL,
        USER,
        NW_TOOL,
        UNKNOWN
    }

    public enum FMAUpdateState
    {
        /// <summary>
        /// States are spaced by tens, with the three execution results grouped in the 30s, which
        /// leaves room to insert states within each stage.
        /// </summary>
        DownloadNothing = 0,
        DownloadWaiting = 10,
        DownloadFinished = 20,
        UpdateExec_Success = 30,
        UpdateExec_Failed = 31,
        UpdateExec_CannotApply = 32,
        UpdateNotifyFinished = 40
    }
    /// <summary>
    /// タスクファイルに設定する送信メール区分（スキャナ情報時を通常送信する場合）
    /// </summary>
    public enum FMAMailType
    {
        TestErrorMail = 0,      // Test.
        ErrorMail = 1,          // Error.
        ScannerInfoMail = 2,    // スキャナの稼動監視/Sense情報を取得.
        /// <summary>
        /// A separate test value 3 exists in addition to TestErrorMail 0, so a misdelivered default
        /// 0 can be told apart from an intended test mail.
        /// </summary>
        TestScannerInfoMail = 3,   // テストメール用. 値「0」が誤配信された場合の対策
    }

    public enum FMAProtcolType
    { 
        http,       // HTTP
        https       // HTTPS
    }

    /// <summary>
    /// Value type: assigning it copies all four fields, and default has protocol http, port 0 and
    /// null strings.
    /// </summary>
    [Serializable]
    public struct FMAServerParameter
    { 
        public FMAProtcolType protocol; // プロトコル
        public string host;             // サーバの証明書のホスト名として指定してある名称
        public int port;                // サーバへ接続する際のポート番号
        public string uniqueID;         // Agentをユニークに識別するID
    }
}
