namespace jp.co.teldanex.fiscannerManager.Agent.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("jp.co.teldanex.fiscannerManager.Agent.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   「注意と警告」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_AttentionAndWarning {
            get {
                return ResourceManager.GetString("SettingAlert_AttentionAndWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「キャンセル」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Button_Cancel {
            get {
                return ResourceManager.GetString("SettingAlert_Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「デフォルト」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Button_Default {
            get {
                return ResourceManager.GetString("SettingAlert_Button_Default", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「OK」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Button_OK {
            get {
                return ResourceManager.GetString("SettingAlert_Button_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「給紙枚数確認」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_CheckPaperCount {
            get {
                return ResourceManager.GetString("SettingAlert_CheckPaperCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「消耗品情報」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ConsumableInfomation {
            get {
                return ResourceManager.GetString("SettingAlert_ConsumableInfomation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「データ不足」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_DataShortage {
            get {
                return ResourceManager.GetString("SettingAlert_DataShortage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「紙詰まり検出」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_DetectionJam {
            get {
                return ResourceManager.GetString("SettingAlert_DetectionJam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「汚れセンサー」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_DirtSensor {
            get {
                return ResourceManager.GetString("SettingAlert_DirtSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エージェント管理者権限で実行してください。」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ERR_ADMINISTRATOR {
            get {
                return ResourceManager.GetString("SettingAlert_ERR_ADMINISTRATOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「FIエージェント管理ツールが既に起動しています。」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ERR_ALREADY_STARTED {
            get {
                return ResourceManager.GetString("SettingAlert_ERR_ALREADY_STARTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「内部エラーが発生しました。」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ERR_INTERNAL {
            get {
                return ResourceManager.GetString("SettingAlert_ERR_INTERNAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルの読み込みに失敗しました。ファイルパス：{0}」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ERR_ReadFile {
            get {
                return ResourceManager.GetString("SettingAlert_ERR_ReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイルの書き込みに失敗しました。 ファイルパス：{0}」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ERR_WriteFile {
            get {
                return ResourceManager.GetString("SettingAlert_ERR_WriteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エラー」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Error {
            get {
                return ResourceManager.GetString("SettingAlert_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エラーレベル」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ErrorLevel {
            get {
                return ResourceManager.GetString("SettingAlert_ErrorLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「発生項目」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ErrorList {
            get {
                return ResourceManager.GetString("SettingAlert_ErrorList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「FIエージェント管理ツール設定が完了しました」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_INFO_WRITE_SUCCESS {
            get {
                return ResourceManager.GetString("SettingAlert_INFO_WRITE_SUCCESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「インク状態」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_InkStatus {
            get {
                return ResourceManager.GetString("SettingAlert_InkStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「mutex排他エラー」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_LockError {
            get {
                return ResourceManager.GetString("SettingAlert_LockError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「メンテナンス部品交換状態」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_MaintenacePartStatus {
            get {
                return ResourceManager.GetString("SettingAlert_MaintenacePartStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「メンテナンス情報」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_MaintenanceInformation {
            get {
                return ResourceManager.GetString("SettingAlert_MaintenanceInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「より多くの注意が必要です」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_MoreAttention {
            get {
                return ResourceManager.GetString("SettingAlert_MoreAttention", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「より警告が必要です」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_MoreWarning {
            get {
                return ResourceManager.GetString("SettingAlert_MoreWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「多重給紙」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_MultFeed {
            get {
                return ResourceManager.GetString("SettingAlert_MultFeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「紙無し」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_NoPaper {
            get {
                return ResourceManager.GetString("SettingAlert_NoPaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「開蓋」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_OpenCover {
            get {
                return ResourceManager.GetString("SettingAlert_OpenCover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「インク交換の必要あり」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ReplaceInk {
            get {
                return ResourceManager.GetString("SettingAlert_ReplaceInk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「メンテナンス部品交換要求」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ReplaceMaintenacePart {
            get {
                return ResourceManager.GetString("SettingAlert_ReplaceMaintenacePart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ローラー交換の必要あり」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_ReplaceRoller {
            get {
                return ResourceManager.GetString("SettingAlert_ReplaceRoller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ローラー状態」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_RollerStatus {
            get {
                return ResourceManager.GetString("SettingAlert_RollerStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「発報条件」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_SendCondition {
            get {
                return ResourceManager.GetString("SettingAlert_SendCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「メール発報」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_SendMail {
            get {
                return ResourceManager.GetString("SettingAlert_SendMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「サーバ発報」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_SendServer {
            get {
                return ResourceManager.GetString("SettingAlert_SendServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「TRAP発報」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_SendTrap {
            get {
                return ResourceManager.GetString("SettingAlert_SendTrap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「一時停止」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_TemporaryStop {
            get {
                return ResourceManager.GetString("SettingAlert_TemporaryStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「転送一時停止」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_TemporaryStopFromHost {
            get {
                return ResourceManager.GetString("SettingAlert_TemporaryStopFromHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「データ送信」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Title {
            get {
                return ResourceManager.GetString("SettingAlert_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「インク非純正(インク持ち逃げ)使用」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_UninstallationInk {
            get {
                return ResourceManager.GetString("SettingAlert_UninstallationInk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「緊急停止」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_UrgencyStop {
            get {
                return ResourceManager.GetString("SettingAlert_UrgencyStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「警告」 に類似した型指定されていない文字列を検索します。
        /// </summary>
        internal static string SettingAlert_Warning {
            get {
                return ResourceManager.GetString("SettingAlert_Warning", resourceCulture);
            }
        }
    }
}
