/*
 * Stops and restarts a Windows service through FMAServiceControl, then polls until the helper
 * processes have really exited or appeared, judging each by a named mutex or an FMACommonLib
 * check. FMServiceReboot is the normal entry point: it takes a machine-wide named mutex so only
 * one reboot runs at a time, calls FMServiceStop then FMServiceStart, and releases the mutex in
 * finally. The stop path runs four checks in turn, while the start path waits only for Main-U. The
 * IsUpdate flag, set at construction, skips the Main-U waits and the Update-S stop wait. Each wait
 * loop throws FMAException after about 23 seconds, and a stop that fails after the service was
 * already stopped starts the service again.
 */
using System;
using Microsoft.Win32;

using jp.co.teldanex.AriesManager.AriesUtil;
using System.Threading;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// サービス再起動クラス
    /// </summary>
    public class FMServiceRebooter
    {
        #region 定数

        /// <summary>
        /// ログ出力用クラス名
        /// </summary>
        private const string CLASS_NAME = "FMServiceRebooter.";

        /// <summary>
        /// 更新後の完了待ち時間
        /// </summary>
        private const int COMPLETED_WAIT_TIME = 10 * 1000;

        /// <summary>
        /// プロセス確認間隔
        /// </summary>
        private const int PROCESS_WAITTIME = 1 * 1000;

        /// <summary>
        /// リトライ回数
        /// </summary>
        private const int PROCESS_RETRYCOUNT = 10;

        // ２重起動防止Mutex名
        private const string MUTEX_FMAREBOOTER = "Global\\jp.co.teldanex.fiscannerManager.Agent.FMAServiceRebooter.Mutex";
        /// <summary>
        /// The Global\ prefix puts these names in the machine-wide namespace, so a mutex held by a
        /// process in another session is still seen; the rebooter's own lock name works the same
        /// way.
        /// </summary>
        private const string MUTEX_FMAMAINU = "Global\\jp.co.teldanex.fiscannerManager.Agent.MainU.Mutex";
        private const string MUTEX_FMAUPDATEU = "Global\\jp.co.teldanex.fiscannerManager.Agent.UpdaterUI";
        /// <summary>
        /// Main-S is probed with the local OpenMutexExist, while Main-U and Update-U go through
        /// FMACommonLib.MutexExist.
        /// </summary>
        private const string MUTEX_FMAMAINS = "Global\\jp.co.teldanex.fiscannerManager.Agent.MainS.Mutex";

        #endregion

        #region 変数

        /// <summary>
        /// 再起動中ロック用Mutex
        /// </summary>
        private static Mutex existsMutex;

        /// <summary>
        /// 更新開始フラグ
        /// </summary>
        private bool IsUpdate;

        //ログインスタンスを保持するインスタンス変数
        AMTrace trace = null;

        #endregion
        #region 公開
        /// <summary>
        /// FMServiceRebooter
        /// </summary>
        /// <param name="isUpdate"></param>
        /// <param name="trace"></param>
        public FMServiceRebooter(bool isUpdate, AMTrace trace)
        {
            string methodName = CLASS_NAME + "FMServiceRebooter";
            this.trace = trace;

            // trace is used here and in every public method without a null check, so it must be
            // supplied.
            this.trace.Info(methodName, string.Format("Start. isUpdate={0}", isUpdate));
            // Only the wait helpers read this: when true, WaitMainU returns at once and
            // WaitDestroyUpdateS logs and returns, while Main-S and Update-U are still awaited.
            IsUpdate = isUpdate;
        }

        /// <summary>
        /// サービス開始.
        /// </summary>
        public void FMServiceStart()
        {
            string methodName = CLASS_NAME + "FMServiceStart";
            trace.Info(methodName, "Start.");

            // サービス開始
            try
            {
                // サービスコントローラ生成
                FMAServiceControl serviceControl = new FMAServiceControl();
                // サービス開始
                serviceControl.Start();
                // Start only issues the request; the wait below confirms that Main-U is up
                // (skipped when IsUpdate), and a timeout there throws.
                trace.Info(methodName, "Success to start service. So Starting wait.");

                // 開始待ち
                WaitStartAllProcess();
                trace.Info(methodName, "End : Success to start service.");
            }
            catch(Exception e)
            {
                trace.Error(methodName, "Failed to start service");
                trace.Exception(methodName, e);
                // Rethrown after logging so FMServiceReboot's catch sees the failure; nothing is
                // stopped or undone here.
                throw;
            }
        }
            
        /// <summary>
        /// サービス停止
        /// </summary>
        public void FMServiceStop()
        {
            string methodName = CLASS_NAME + "FMServiceStop";
            trace.Info(methodName, "Start.");
            // Lets the catch tell a failed Stop request (nothing done) from a timeout in the later
            // waits (service already stopped, so it is started again).
            bool isStop = false;

            try
            {
                // サービスコントローラ生成
                FMAServiceControl serviceControl = new FMAServiceControl();
                //サービス停止
                serviceControl.Stop();
                isStop = true;
                trace.Info(methodName, "Success to stop service. So Starting wait.");

                // 停止待ち
                WaitStopAllProcess();
                trace.Info(methodName, "End : Success to stop service.");
            }
            catch (Exception e)
            {
                trace.Error(methodName, "Failed to stop service");
                trace.Exception(methodName, e);

                // 中途で失敗した場合は、サービスを開始する
                if(isStop)
                {
                    // サービスコントローラ生成
                    FMAServiceControl serviceControl = new FMAServiceControl();
                    // サービス開始
                    serviceControl.Start();
                }
                // The original exception is rethrown after the restart; if that restart's Start
                // throws, its exception propagates instead.
                throw;
            }
        }

        /// <summary>
        /// サービス再起動
        /// </summary>
        public void FMServiceReboot()
        {
            string methodName = CLASS_NAME + "FMServiceReboot";
            trace.Info(methodName, "Start.");

            // 再起動中Mutexを作成（同時起動防止用）
            // Mutex生成失敗時は起動中と判断して終了とする
            if (!LockFMRebooter())
            {
                // The rebooter mutex is already held, so the call ends without stopping anything
                // and without telling the caller.
                trace.Info(methodName, "Failed to Lock.");
                return ;
            }

            // Stop must complete before Start; if Stop throws, Start is skipped and control goes
            // straight to the catch.
            try
            {
                // サービス停止
                FMServiceStop();

                // サービス開始
                FMServiceStart();

                // セッション変更に対応していない場合は待つ
                if (!FMACommonLib.IsSupportedCanSessionChange())
                {
                    // COMPLETED_WAIT_TIME is 10 * 1000 ms, so 10 seconds of extra settle time,
                    // added only when IsSupportedCanSessionChange returns false.
                    trace.Info(methodName, string.Format("wait. time={0}", COMPLETED_WAIT_TIME));
                    Thread.Sleep(COMPLETED_WAIT_TIME);
                }
                trace.Info(methodName, "End : Success to reboot service.");
            }
            catch (Exception e)
            {
                // Unlike FMServiceStop and FMServiceStart, failures are logged and swallowed here,
                // so callers of FMServiceReboot cannot tell success from failure.
                trace.Error(methodName, "Failed to reboot service.");
                trace.Exception(methodName, e);
            }
            finally
            {
                // 終了時にMutex解放
                CloseMutex();
            }
        }
        #endregion

        #region 非公開

        /// <summary>
        /// サービス停止プロセス確認待ち
        /// </summary>
        private void WaitStopAllProcess()
        {
            // サービス停止フェーズ Main-Sプロセスの終了確認
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait MainS.exe Stopping...");
            // The checks run one after another; each can block for about 23 seconds, and the first
            // timeout throws and skips the remaining checks.
            WaitMainS(false);

            // サービス停止フェーズ Main-Uプロセスの終了確認
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait MainU.exe Stopping...");
            WaitMainU(false);

            // サービス停止フェーズ Update-Sプロセスの終了確認
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait Update-S.exe Stopping...");
            WaitDestroyUpdateS();

            // サービス停止フェーズ Update-Uプロセスの終了確認
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait Update-U.exe Stopping...");
            WaitDestroyUpdateU();
        }

        /// <summary>
        /// サービス開始プロセス確認待ち
        /// </summary>
        private void WaitStartAllProcess()
        {
            // サービス開始フェーズ Main-Uプロセスの生成確認
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait MainU.exe Starting...");
            // Only Main-U is awaited on start, and with IsUpdate set this returns at once, so the
            // start path then returns without confirming any process.
            WaitMainU(true);
        }

        /// <summary>
        /// Main-Sの開始確認または終了確認
        /// </summary>
        /// <param name="isStartedCheck">True:開始確認, False:終了確認</param>
        private void WaitMainS(bool isStartedCheck)
        {
            // Worked timing for a process that never stops: at count 0 to 10 each pass sleeps 1 s
            // in WaitProcessEnd and 1 s below, then at count 11 the check sleeps 1 s and count >
            // PROCESS_RETRYCOUNT throws, giving 12 checks and about 23 seconds.
            int count = 0;

            while (true)
            {
                // 起動監視の場合
                if (isStartedCheck)
                {
                    // Mainプロセスが存在すれば終了する
                    if (WaitProcessStart(CheckAliveMainS()))
                    {
                        break;
                    }
                }
                // 停止監視の場合
                else
                {
                    // Mainプロセスが停止したことを確認したら終了する
                    if (!WaitProcessEnd(CheckAliveMainS()))
                    {
                        break;
                    }
                }

                // プロセス確認回数に達したら失敗
                if (count > PROCESS_RETRYCOUNT)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.Internal,
                        "Main-S.exe Destroy Error.");
                }

                // 繰り返し間隔待ち
                Thread.Sleep(PROCESS_WAITTIME);
                count++;
            }
        }

        /// <summary>
        /// Main-Uの開始確認または終了確認
        /// </summary>
        /// <param name="isStartedCheck">True:開始確認, False:終了確認</param>
        private void WaitMainU(bool isStartedCheck)
        {
            // 更新フラグが立っている場合は無視する
            if (IsUpdate)
            {
                return;
            }

            // Same retry arithmetic as WaitMainS; for a start check, the sleep inside
            // WaitProcessStart happens while the process is absent instead of present.
            int count = 0;

            while (true)
            {
                // 起動監視の場合
                if (isStartedCheck)
                {
                    // Mainプロセスが存在すれば終了する
                    if (WaitProcessStart(CheckAliveMainU()))
                    {
                        break;
                    }
                }
                // 停止監視の場合
                else
                {
                    // Mainプロセスが停止したことを確認したら終了する
                    if (!WaitProcessEnd(CheckAliveMainU()))
                    {
                        break;
                    }
                }

                // プロセス確認回数に達したら失敗
                if (count > PROCESS_RETRYCOUNT)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.Internal,
                        "Main-U.exe Destory Error.");
                }

                // 繰り返し間隔待ち
                Thread.Sleep(PROCESS_WAITTIME);
                count++;
            }
        }

        /// <summary>
        /// Update-Sの終了確認
        /// </summary>
        private void WaitDestroyUpdateS()
        {
            // 更新フラグが立っている場合は無視する
            if (IsUpdate)
            {
                // During a self-update the Update-S check is skipped entirely and the stop
                // proceeds straight to Update-U.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "IsSelfUpdate. Update-S.exe Check Ignore.");
                return;
            }

            int count = 0;

            while (true)
            {
                // 停止監視の場合
                {
                    // Update-Sプロセスが停止したことを確認したら終了する
                    if (!WaitProcessEnd(CheckAliveUpdateS()))
                    {
                        break;
                    }
                }

                // プロセス確認回数に達したら失敗
                if (count > PROCESS_RETRYCOUNT)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.Internal,
                        "Update-S.exe DestoryError.");
                }

                // 繰り返し間隔待ち
                Thread.Sleep(PROCESS_WAITTIME);
                count++;
            }
        }

        /// <summary>
        /// Update-Uの終了確認
        /// </summary>
        private void WaitDestroyUpdateU()
        {
            // No IsUpdate shortcut here: Update-U is awaited on every stop.
            int count = 0;

            while (true)
            {
                // 停止監視の場合
                {
                    // Update-Uプロセスが停止したことを確認したら終了する
                    if (!WaitProcessEnd(CheckAliveUpdateU()))
                    {
                        break;
                    }
                }

                // プロセス確認回数に達したら失敗
                if (count > PROCESS_RETRYCOUNT)
                {
                    throw new FMAException(
                        FMAExceptionType.Error,
                        FMAExceptionCause.Internal,
                        "Update-U.exe DestoryError.");
                }

                // 繰り返し間隔待ち
                Thread.Sleep(PROCESS_WAITTIME);
                count++;
            }
        }

        /// <summary>
        /// プロセスの開始確認
        /// </summary>
        /// <param name="isAliveResult">プロセスの生存確認結果</param>
        /// <returns>生存確認結果</returns>
        private bool WaitProcessStart(bool isAliveResult)
        {
            // 生きていなければ次のウェイト
            if (!isAliveResult)
            {
                // This sleep comes on top of the loop's own PROCESS_WAITTIME sleep, so each
                // unsuccessful pass waits two seconds; the input is returned unchanged.
                Thread.Sleep(PROCESS_WAITTIME);
            }

            return isAliveResult;
        }

        /// <summary>
        /// プロセスの終了確認
        /// </summary>
        /// <param name="isAliveResult">プロセスの生存確認結果</param>
        /// <returns>生存確認結果</returns>
        private bool WaitProcessEnd(bool isAliveResult)
        {
            // 生きていれば次のウェイト
            if (isAliveResult)
            {
                // Mirror of WaitProcessStart: sleeps only while the process is still alive and
                // passes the result through.
                Thread.Sleep(PROCESS_WAITTIME);
            }

            return isAliveResult;
        }

        /// <summary>
        /// FMASErviceRebooter更新中ロック
        /// </summary>
        /// <returns>ロック成功:true、ロック失敗:false</returns>
        private bool LockFMRebooter()
        {
            try
            {
                // existsMutex is static, so all instances in the process share it and each call
                // replaces it; the mutex is created without initial ownership.
                existsMutex = new Mutex(false, MUTEX_FMAREBOOTER); //Mutex生成

                // A zero timeout makes this a non-blocking attempt that returns false at once when
                // the mutex is held elsewhere.
                if (!existsMutex.WaitOne(0, false))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception from creating or waiting on the mutex is treated like a held lock:
                // the handle is released and closed, and false is returned.
                CloseMutex();
                return false;
            }
        }

        /// <summary>
        /// Mutexクローズ(Release)メソッド
        /// </summary>
        private void CloseMutex()
        {
            try
            {
                // The field is nulled after closing, so a second call finds null and does nothing.
                if (existsMutex != null)
                {
                    // Release comes before Close; the empty catch keeps this from throwing out of
                    // FMServiceReboot's finally block.
                    existsMutex.ReleaseMutex();
                    existsMutex.Close();
                    existsMutex = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Main-Sプロセスの動作中確認
        /// </summary>
        /// <returns>生存確認結果</returns>
        private bool CheckAliveMainS()
        {
            // Main-S側を確認するように変更
            return OpenMutexExist(MUTEX_FMAMAINS);
        }

        /// <summary>
        /// Main-Uプロセスの動作中確認
        /// </summary>
        /// <returns>生存確認結果</returns>
        private bool CheckAliveMainU()
        {
            // MutexExistを確認するように変更
            return FMACommonLib.MutexExist(MUTEX_FMAMAINU);
        }

        /// <summary>
        /// Update-Sプロセスの動作中確認
        /// </summary>
        /// <returns>生存確認結果</returns>
        private bool CheckAliveUpdateS()
        {
            // Update-S is the one process judged by FMACommonLib.ExistUpdateProc rather than by a
            // mutex name in this class.
            return FMACommonLib.ExistUpdateProc();
        }

        /// <summary>
        /// Update-Uプロセスの動作中確認
        /// </summary>
        /// <returns>生存確認結果</returns>
        private bool CheckAliveUpdateU()
        {
            // This mutex name is the one WaitDestroyUpdateU polls until it disappears.
            return FMACommonLib.MutexExist(MUTEX_FMAUPDATEU);
        }

        /// <summary>
        /// Mutexの存在確認を行うメソッド
        /// </summary>
        /// <param name="MutexName">Mutex名</param>
        /// <returns>存在確認結果</returns>
        private bool OpenMutexExist(string MutexName)
        {
            Mutex mtxExist = null;

            try
            {
                //Mutexを既存名から取得する
                mtxExist = Mutex.OpenExisting(MutexName);
                // The handle is closed at once so that this probe does not itself keep the named
                // mutex in existence between polls.
                mtxExist.Close();
            }
            catch (Exception)
            {
                // Any exception from OpenExisting, not only a missing name, is read as "not
                // alive".
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Mutex Not Alive.");
                return false;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Mutex Alive.");
            return true;
        }
        #endregion
    }
}
