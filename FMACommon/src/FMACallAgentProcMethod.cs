/*
 * Lets code in this library reach handlers another component registers, through two static events:
 * one sets the agent status and one controls the scan mode. Handlers subscribe through the public
 * event accessors, which forward to private backing events. The fma methods raise those events
 * synchronously and return the handler's result to the caller.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Agent-Client(WPF側の)相互呼出しメソッド
    /// </summary>
    public static class FMACallAgentProcMethod
    {
        // 【ActiveX】呼出しデリゲート定義
        public delegate bool CallHandlerFMASetAgentStatus(FMAgentStatusType statusType, FMAgentStatusMode statusMode, bool waitStatusflag);

        /// <summary>【ActiveX】呼出しイベント定義</summary>
        private static event CallHandlerFMASetAgentStatus eventCallSetAgentStatus;

        /// <summary>【ActiveX】呼出しイベント</summary>
        public static event CallHandlerFMASetAgentStatus EventCallSetAgentStatus
        {
            // Custom accessors keep the backing event private, so outside code can subscribe but
            // only fmaSetAgentStatus can raise it.
            add { eventCallSetAgentStatus += value; }
            remove { eventCallSetAgentStatus -= value; }
        }

        /// <summary>【ActiveX】呼出し</summary>
        /// <param name="statusType">ステータスタイプ</param>
        /// <param name="statusMode">ステータス変更モード</param>
        /// <param name="waitStatusFlag">バッチ処理完了まで待つか</param>
        /// <returns>リターンコード</returns>
        public static bool fmaSetAgentStatus(
            FMAgentStatusType statusType,
            FMAgentStatusMode statusMode,
            bool waitStatusFlag)
        {
            // The backing event is invoked directly: with no subscriber it is null and the call
            // throws NullReferenceException, and with several subscribers only the last handler's
            // return value comes back.
            return eventCallSetAgentStatus(statusType, statusMode, waitStatusFlag);
        }

        // 【ActiveX】呼出しデリゲート定義
        public delegate FMAScanSnapModeResp CallHandlerScanSnapModeCtrl(FMAScanSnapMode toStat, int retryCount, int interval);

        /// <summary>【ActiveX】呼出しイベント定義</summary>
        private static event CallHandlerScanSnapModeCtrl eventCallScanSnapModeCtrl;

        /// <summary>【ActiveX】呼出しイベント</summary>
        public static event CallHandlerScanSnapModeCtrl EventCallScanSnapModeCtrl
        {
            add { eventCallScanSnapModeCtrl += value; }
            remove { eventCallScanSnapModeCtrl -= value; }
        }

        /// <summary>【ActiveX】呼出し</summary>
        /// <param name="toStat">状態</param>
        /// <param name="retryCount">リトライ回数</param>
        /// <param name="interval">リトライインターバル(ミリ秒)</param>
        /// <returns>リターンコード</returns>
        public static FMAScanSnapModeResp fmaScanSnapModeCtrl(FMAScanSnapMode toStat,int retryCount,int interval)
        {
            // Same raising rule as fmaSetAgentStatus; retryCount and interval reach the handler
            // unchanged.
            return eventCallScanSnapModeCtrl(toStat, retryCount, interval);
        }
    }
}
