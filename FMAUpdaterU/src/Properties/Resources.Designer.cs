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
        ///   このクラスによって使用されるキャッシュされた ResourceManager インスタンスを返します。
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
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての resource lookup のスレッドの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap B01_64 {
            get {
                object obj = ResourceManager.GetObject("B01_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   更新機能のダウンローダの通知バルーンメッセージ - エラー時 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BalloonMsg_DownloadError {
            get {
                return ResourceManager.GetString("BalloonMsg_DownloadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能のダウンローダの通知バルーンメッセージ - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BalloonMsg_DownloadStart {
            get {
                return ResourceManager.GetString("BalloonMsg_DownloadStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能のダウンローダの通知バルーンメッセージ - 更新成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BalloonMsg_UpdateEnd {
            get {
                return ResourceManager.GetString("BalloonMsg_UpdateEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能のダウンローダの通知バルーンメッセージ - 更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string BalloonMsg_UpdateReady {
            get {
                return ResourceManager.GetString("BalloonMsg_UpdateReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの中止ボタン - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Downloading_Stop {
            get {
                return ResourceManager.GetString("button_Downloading_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの今すぐ使うボタン - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Reboot_No {
            get {
                return ResourceManager.GetString("button_Reboot_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの後で使うボタン - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Reboot_Yes {
            get {
                return ResourceManager.GetString("button_Reboot_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの終了ボタン - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Updated_End {
            get {
                return ResourceManager.GetString("button_Updated_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのダウンロードボタン - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_UpdateReady_No {
            get {
                return ResourceManager.GetString("button_UpdateReady_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの閉じるボタン - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_UpdateReady_Yes {
            get {
                return ResourceManager.GetString("button_UpdateReady_Yes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの中止ボタン - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Updating_Stop {
            get {
                return ResourceManager.GetString("button_Updating_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの説明欄 - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Explain_Downloading {
            get {
                return ResourceManager.GetString("Explain_Downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの説明欄 - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Explain_Reboot {
            get {
                return ResourceManager.GetString("Explain_Reboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの説明欄 - 更新成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Explain_Updated {
            get {
                return ResourceManager.GetString("Explain_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの説明欄 - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Explain_UpdateReady {
            get {
                return ResourceManager.GetString("Explain_UpdateReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの説明欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Explain_Updating {
            get {
                return ResourceManager.GetString("Explain_Updating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Downloading {
            get {
                return ResourceManager.GetString("Notify_Downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Reboot {
            get {
                return ResourceManager.GetString("Notify_Reboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updated {
            get {
                return ResourceManager.GetString("Notify_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_UpdateReady {
            get {
                return ResourceManager.GetString("Notify_UpdateReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄(再起動必要) に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_UpdateReady_Reboot {
            get {
                return ResourceManager.GetString("Notify_UpdateReady_Reboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updating {
            get {
                return ResourceManager.GetString("Notify_Updating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updating_ChkScanner {
            get {
                return ResourceManager.GetString("Notify_Updating_ChkScanner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updating_Firmware {
            get {
                return ResourceManager.GetString("Notify_Updating_Firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updating_Self {
            get {
                return ResourceManager.GetString("Notify_Updating_Self", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームの通知欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Notify_Updating_Shutdown {
            get {
                return ResourceManager.GetString("Notify_Updating_Shutdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ スキャナビジーメッセージ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string reqMsg_ScannerBusy {
            get {
                return ResourceManager.GetString("reqMsg_ScannerBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ スキャナOFFメッセージ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string reqMsg_ScannerOff {
            get {
                return ResourceManager.GetString("reqMsg_ScannerOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ スキャナIFメッセージ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string reqMsg_ScannerSCSI {
            get {
                return ResourceManager.GetString("reqMsg_ScannerSCSI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのタスクバー欄 - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Subject_Downloading {
            get {
                return ResourceManager.GetString("Subject_Downloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのタスクバー欄 - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Subject_Reboot {
            get {
                return ResourceManager.GetString("Subject_Reboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのタスクバー欄 - 更新成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Subject_Updated {
            get {
                return ResourceManager.GetString("Subject_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのタスクバー欄 - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Subject_UpdateReady {
            get {
                return ResourceManager.GetString("Subject_UpdateReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダ メインフォームのタスクバー欄 - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Subject_Updating {
            get {
                return ResourceManager.GetString("Subject_Updating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - チェック中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_Cheking {
            get {
                return ResourceManager.GetString("TipMsg_Cheking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - ダウンロード中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_Downloding {
            get {
                return ResourceManager.GetString("TipMsg_Downloding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - 確認再起動中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_Reboot {
            get {
                return ResourceManager.GetString("TipMsg_Reboot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - 更新成功 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_Updated {
            get {
                return ResourceManager.GetString("TipMsg_Updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - モジュール更新あり に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_UpdateReady {
            get {
                return ResourceManager.GetString("TipMsg_UpdateReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新機能ダウンローダの通知アイコンマウスオーバーメッセージ - 更新中 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string TipMsg_Updating {
            get {
                return ResourceManager.GetString("TipMsg_Updating", resourceCulture);
            }
        }
    }
}
