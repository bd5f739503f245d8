using System;
using System.Threading;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 指定時間待機する。待機中にプロセス終了イベント(FMACommonLib.EVENT_PROCESS_EXIT)が
    /// シグナル状態になった場合は待機を打ち切る。
    /// </summary>
    public class FMASleepAndWait : IDisposable
    {
        /// <summary>
        /// 待機終了理由
        /// </summary>
        public enum ExitReason
        {
            /// <summary>指定時間が経過した</summary>
            Timeout,
            /// <summary>終了イベントがシグナル状態になった</summary>
            Signaled,
        }

        /// <summary>
        /// Named system event shared by every process opening the same name; manual reset keeps it
        /// signaled for all waiters until it is reset.
        /// </summary>
        private EventWaitHandle exitEvent =
            new EventWaitHandle(false, EventResetMode.ManualReset, FMACommonLib.EVENT_PROCESS_EXIT);

        /// <summary>
        /// 指定時間(ミリ秒)待機します。
        /// </summary>
        public ExitReason SleepAndWait(int millisecondsTimeout)
        {
            // Timeout.Infinite (-1) waits until the event is set; zero only polls its current
            // state.
            return exitEvent.WaitOne(millisecondsTimeout, false) ? ExitReason.Signaled : ExitReason.Timeout;
        }

        public void Dispose()
        {
            exitEvent.Close();
        }
    }
}
