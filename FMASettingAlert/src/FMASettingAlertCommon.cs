/*
 * Keeps one static trace object, set through TraceSuccession, and offers three static wrappers
 * that forward detail, error and exception messages to it. Each wrapper does nothing while no
 * trace has been set. The class also defines enums for how XML defaults are read, which error
 * level is chosen and how send conditions are adjusted.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Properties;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ホスト通知設定画面 共通クラス
    /// </summary>
    class FMASettingAlertCommon
    {
        /// <summary>
        /// Shared by every caller in the process and null until TraceSuccession runs.
        /// </summary>
        private static AMTrace trace;

        /// <summary>
        /// トレースの引き継ぎ
        /// </summary>
        /// <param name="tTrace"></param>
        public static void TraceSuccession(AMTrace tTrace)
        {
            // Replaces any earlier trace, and passing null turns all three wrappers back into
            // no-ops.
            trace = tTrace;
        }
        public FMASettingAlertCommon()
        {
        }

        public static void traceDateil(string source, string str)
        {
            if (trace != null)
            {
                trace.Detail(source, str);
            }
        }

        public static void traceError(string source, string str)
        {
            if (trace != null)
            {
                trace.Error(source, str);
            }
        }

        public static void traceException(string source, Exception e)
        {
            if (trace != null)
            {
                trace.Exception(source, e);
            }
        }
        /// <summary>
        /// バージョン別のデフォルト値を使用するかどうか
        /// </summary>
        public enum ReadXmlType
        {
            Default,                                    // バージョン別のデフォルト値を使用する。
            Normal                                      // バージョン別のデフォルト値を使用しない(デフォルト値には存在するパラメータのみインポート:ファイルにのみ存在するパラメータは無視)
        }

        /// <summary>
        /// エラーレベル選択タイプ
        /// </summary>
        public enum ErrorLevelType
        {
            Warning,    // 警告
            Error       // エラー
        }

        /// <summary>
        /// 発報条件調整用
        /// </summary>
        public enum SendConditionType
        {
            OVER,   //過条件
            BOTH,   //以上条件
            /// <summary>
            /// OVER and BOTH take 0 and 1, while NOP is pinned to 4, so no member has the value 2
            /// or 3.
            /// </summary>
            NOP = 4 //対象以外
        }
    }
}
