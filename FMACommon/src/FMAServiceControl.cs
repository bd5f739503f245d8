/*
 * Controls the Windows service registered as CentralAdminAgent and asks it to launch programs.
 * Start and Stop drive the service through ServiceController, and ChgServiceReg switches its
 * registry startup value between automatic and manual. The program-launch methods first poll the
 * service every 100 ms until it reports Running. They then read an IPC ID from FMAgentSettingXml
 * to build the remoting URL, register a client IPC channel and call one method on the
 * FMAServiceRemote proxy. The channel is unregistered in a finally block, no state is kept between
 * calls, and failures are logged with FMATrace and surfaced as FMAException.
 */
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Threading;
using jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// FMAgentサービスプログラム(FMAgentService.exe）の制御を行うクラス
    /// </summary>
    public class FMAServiceControl
    {
        /// <summary>サービス名</summary>
        private const string ServiceIdName = "CentralAdminAgent";

        /// <summary>リモートオブジェクトURL(IPCチャネル用)</summary>
        private const string RemoteObjectUrl = "ipc://jp.co.teldanex.fiscannerManager.Agent.Service_{0}/FMAServiceRemote";

        /// <summary>
        /// プログラム実行時のウィンドウ状態
        /// </summary>
        public enum ExecWinStyle
        {
            /// <summary>標準</summary>
            Normal  = 0,
            /// <summary>最小化</summary>
            Minimized = 1,
            /// <summary>非表示</summary>
            Hidden = 2,
        }

        /// <summary>
        /// FMAgentサービスプログラム(FMAgentService.exe）を起動する
        /// </summary>
        public void Start()
        {
            try{
                // Start acts on the status read here: Running only puts automatic startup back,
                // Stopped starts the service and waits for it, and any other status, such as
                // StartPending, StopPending or Paused, is rejected by the default branch.
                ServiceController sc = new ServiceController(ServiceIdName);
                switch (sc.Status){
                    case ServiceControllerStatus.Running:
                        break;
                    case ServiceControllerStatus.Stopped:
                        //サービスを開始する
                        sc.Start();
                        // Polls every 100 ms for as long as the status stays StartPending; Running
                        // ends the wait, and any other status, for example Stopped after the
                        // service failed while starting, throws.
                        while(true){
                            //現在の状態を表示.サービスが開始する直前で再度状態を取得しないと
                            //Stateがnull以外にならない+sc. Refresh()しても状態が変化しない
                            sc = null;
                            sc = new System.ServiceProcess.ServiceController(ServiceIdName);
                            if(sc.Status == ServiceControllerStatus.Running){
                                //サービス開始した
                                break;
                            }
                            else if(sc.Status != ServiceControllerStatus.StartPending){
                                // This FMAException is caught by the catch block below and wrapped
                                // in a second FMAException that carries the same message.
                                throw new FMAException(FMAExceptionType.Error,FMAExceptionCause.Internal,"Service cannot be started");
                            }
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Wait starting Service");
                            System.Threading.Thread.Sleep(100);
                        }
                        break;
                    default:
                        throw new FMAException(FMAExceptionType.Error,FMAExceptionCause.Internal,"Service cannot be accessed");
                }
                //スタートアップを自動に戻す
                ChgServiceReg(true);

            }catch(Exception ex){
                // Every failure ends here, including a registry write error from ChgServiceReg
                // after the service is already running; the original exception is kept as the
                // inner exception.
                string strMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Start Service: " + strMsg);
                //呼び出し元ではFMAExceptionを補足するため変換する
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, strMsg, ex);
            }
        }

        /// <summary>
        /// FMAgentサービスプログラム(FMAgentService.exe）を停止する
        /// </summary>
        public void Stop()
        {
            // Same as Stop(false): startup is switched to manual only if the service is actually
            // running, and automatic startup is put back if stopping it fails.
            Stop(false);
        }

        /// <summary>
        /// FMAgentサービスプログラム(FMAgentService.exe）を停止する
        /// </summary>
        /// <param name="isSetting">true = 停止前にスタートアップを手動に変更する</param>
        public void Stop(bool isSetting)
        {
            // Set only once the Running branch has switched startup to manual, so the catch block
            // knows to put automatic startup back; a manual setting made at the top for isSetting
            // is not undone on failure.
            bool bStartRegSetting = false;

            try{

                // With isSetting the startup mode becomes manual before the status is even read,
                // so it ends up manual even when the service was already stopped.
                if(isSetting){
                    ChgServiceReg(false);
                }
                ServiceController sc = new ServiceController(ServiceIdName);
                ServiceControllerStatus scStatus = sc.Status;

                // Stopped only logs; Running stops the service and waits; any other status, such
                // as StopPending or StartPending, throws from the default branch.
                if (scStatus != ServiceControllerStatus.Stopped){
                    switch (scStatus){
                        case ServiceControllerStatus.Running:
                            if (isSetting == false){
                                // Manual startup is written before sc.Stop(), so a stopped service
                                // is not brought back by automatic startup at the next boot; with
                                // isSetting this already happened above.
                                ChgServiceReg(false);
                            }
                            bStartRegSetting = true;
                            sc.Stop();
                            // Same polling as in Start, but it waits for Stopped while the status
                            // stays StopPending.
                            while (true){
                                //Stateがnull以外にならない+sc. Refresh()しても状態が変化しない
                                sc = null;
                                sc = new System.ServiceProcess.ServiceController(ServiceIdName);
                                if (sc.Status == ServiceControllerStatus.Stopped){
                                    //サービス停止した
                                    break;
                                }
                                else if (sc.Status != ServiceControllerStatus.StopPending){
                                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Service cannot be stopped");
                                }
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait stopping Service");
                                System.Threading.Thread.Sleep(100);
                            }
                            break;
                        default:
                            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Service cannot accessed");
                    }
                }else{
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Already stopped Service.");
                }

            }catch(Exception ex){
                string strMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Stop Service: " + strMsg);
                // Only undoes the manual setting made in the Running branch; a failure before that
                // point leaves the registry as it was.
                if (bStartRegSetting){
                    ChgServiceReg(true);
                }
                //呼び出し元ではFMAExceptionを捕捉するため変換する
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, strMsg, ex);
            }
        }

        /// <summary>
        /// サービス登録のスタートアップを自動か手動に変更する
        /// </summary>
        /// <param name="chgAuto">【入力】true=自動,false=手動</param>
        private void ChgServiceReg(bool chgAuto)
        {
            // Must name the same service as ServiceIdName; the Start value under this key is the
            // startup type that the service control manager reads.
            const string FMAGENT_SERVICEPATH_3 = "SYSTEM\\CurrentControlSet\\Services\\CentralAdminAgent";

            string strSubKey = FMAGENT_SERVICEPATH_3;
            string strValueName = "Start";
            // ServiceStartMode.Automatic is 2 and Manual is 3, the same numbers the service
            // control manager keeps in the Start value; the Int32 is stored as a REG_DWORD.
            Int32 ui32Chg = (chgAuto == true)? ((int)ServiceStartMode.Automatic):((int)ServiceStartMode.Manual);

            // CreateSubKey opens the key if it exists and creates it otherwise; writing under
            // HKEY_LOCAL_MACHINE needs administrative rights, and a denial surfaces as an
            // exception handled below.
            try{
                // レジストリを指定サブキーを作成する（Localmachine）
                RegistryKey regKey =    Registry.LocalMachine.CreateSubKey(strSubKey);
                // 「Start」の値を変更する
                regKey.SetValue(strValueName, ui32Chg);
                regKey.Close();

            }catch(Exception ex){
            	   string strMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Change Registry: " + strMsg);
                // Rethrown unchanged; Start and Stop wrap it into FMAException.
                throw;
            }
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由でサービスプロセスを起動する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        /// <param name="winStyle">ウィンドウ実行状態</param>
        /// <param name="resultCode">【出力】処理結果コード</param>
        /// <remarks>ExecWinStyle指定が可能な暫定版処理。</remarks>
        public void ExecProgram(string exePgmPath, string exePgmArgs, string workingDir, ExecWinStyle winStyle, out int resultCode)
        {
            // Passes waitExec = true, so the remote call waits for the program to finish and its
            // result code comes back in resultCode.
            ExecProgramEx(exePgmPath, exePgmArgs, workingDir, winStyle, true, out resultCode);
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由でサービスプロセスを起動する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        /// <param name="winStyle">ウィンドウ実行状態</param>
        public void ExecProgram(string exePgmPath, string exePgmArgs, string workingDir, ExecWinStyle winStyle)
        {
            int resultCode;
            // Passes waitExec = false; the remote call does not wait for the program, and the
            // result code is discarded.
            ExecProgramEx(exePgmPath, exePgmArgs, workingDir, winStyle, false, out resultCode);
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由でサービスプロセスを起動する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        /// <param name="winStyle">ウィンドウ実行状態</param>
        /// <param name="waitExec">プログラムは終了を待つか</param>
        /// <param name="resultCode">【出力】処理結果コード</param>
        private void ExecProgramEx(string exePgmPath, string exePgmArgs, string workingDir, ExecWinStyle winStyle, bool waitExec, out int resultCode)
        {
            // Assigned up front so the out parameter has a defined value before the remote call
            // sets it.
            resultCode = 0;

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgram(S): \"" + exePgmPath + "\" " + exePgmArgs);

            // Waits, checking every 100 ms, while the service is StartPending; a Stopped, Paused
            // or other non-running service fails at once. Unlike Start, this never starts the
            // service itself.
            while (true) {
                //Stateがnull以外にならない+sc.Refresh()しても状態が変化しない
                ServiceController sc = null;
                sc = new System.ServiceProcess.ServiceController(ServiceIdName);
                if (sc.Status == ServiceControllerStatus.Running){
                    //サービス開始済み
                    break;
                }
                else if (sc.Status != ServiceControllerStatus.StartPending)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service not started");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Service not started");
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Wait starting Service");
                System.Threading.Thread.Sleep(100);
            }

            //リモーティングチャネルをオープンする。
            IpcClientChannel channel = null;
            jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject.FMAServiceRemote obj = null;

            try{
                // A new FMAgentSettingXml is created on each call to get the IPC ID that fills the
                // port name in RemoteObjectUrl.
                FMAgentSettingXml luserCacheXml = new FMAgentSettingXml();
                string ipcID = luserCacheXml.IPCConnection_IpcID;
                string url = string.Format(RemoteObjectUrl, ipcID);

                channel = new IpcClientChannel();
                // The channel is registered only for the length of this call; the finally block
                // unregisters it whether the remote call succeeds or throws.
                ChannelServices.RegisterChannel(channel,true);

                //サービス上のリモートオブジェクトにアクセス
                obj = (FMAServiceRemote)Activator.GetObject(
                    typeof(FMAServiceRemote),
                    url);
                // Activator.GetObject only builds a proxy and does not contact the service, so an
                // unreachable endpoint shows up as an exception from the remote call below, not
                // here.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Remote-CL connected:" + url);
                //処理実行のリモートメソッドをコールする
                string errMsg;
                // The remote side reports failure through its return value and errMsg rather than
                // by throwing; a false return is turned into an FMAException carrying errMsg.
                bool rtn = obj.ExecProgCall(exePgmPath, exePgmArgs, workingDir, winStyle, waitExec, out resultCode, out errMsg);
                if (!rtn)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "ExecProgCall(): " + errMsg);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, errMsg);
                }
            }
            catch(Exception ex){
                // FMAException instances, including the one thrown just above for a false return,
                // pass through unchanged; only remoting or settings errors are logged and wrapped.
                if (ex is FMAException){
                    throw;
                }
                string errMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service Remoting: " + errMsg);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, errMsg, ex);
            }finally{
                obj = null;

                //リモーティングチャネルをクローズする。
                if (channel != null){
                    ChannelServices.UnregisterChannel(channel);
                    channel = null;
                }
            }
            // Reached only on success, since every failure path above throws.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgram(E): RC=" + resultCode);
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由で共有メモリ経由でログインユーザを取得し、
        /// それぞれのローグインユーザのセッションで指定したプログラムを実行する。
        /// Idle状態などでログインユーザが無い場合は、サービスプロセスを再起動して取得する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        public bool ExecProgramAsLoginUser(string exePgmPath, string exePgmArgs, string workingDir)
        {
            int resCd;
            // waitExec is false and the remote result code is discarded; only the success flag is
            // returned.
            return  ExecProgramAsLoginUserEx(exePgmPath, exePgmArgs, workingDir, false, out resCd);
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由で共有メモリ経由でログインユーザを取得し、
        /// それぞれのローグインユーザのセッションで指定したプログラムを実行する。
        /// Idle状態などでログインユーザが無い場合は、サービスプロセスを再起動して取得する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        /// <param name="resultCode">【出力】処理結果コード</param>
        public bool ExecProgramAsLoginUser(string exePgmPath, string exePgmArgs, string workingDir, out int resultCode)
        {
            // waitExec = true, so the program's result code is passed back through resultCode.
            return ExecProgramAsLoginUserEx(exePgmPath, exePgmArgs, workingDir, true, out resultCode);
        }

        /// <summary>
        /// サービスに対し、リモートオブジェクト経由で共有メモリ経由でログインユーザを取得し、
        /// それぞれのローグインユーザのセッションで指定したプログラムを実行する。
        /// Idle状態などでログインユーザが無い場合は、サービスプロセスを再起動して取得する。
        /// </summary>
        /// <param name="exePgmPath">プログラム実行パス名</param>
        /// <param name="exePgmArgs">プログラム実行パラメータ</param>
        /// <param name="workingDir">作業ディレクトリ</param>
        /// <param name="waitExec">プログラムは終了を待つか</param>
        /// <param name="resultCode">【出力】処理結果コード</param>
        private bool ExecProgramAsLoginUserEx(string exePgmPath, string exePgmArgs, string workingDir, bool waitExec, out int resultCode)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgramAsLoginUser(S): \"" + exePgmPath + "\" " + exePgmArgs);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait=" + waitExec + ",WorkDir=" + workingDir);
            bool bRtn = false;
            resultCode = 0;

            // Same wait as in ExecProgramEx: 100 ms polls while StartPending, and an immediate
            // FMAException for any status other than Running.
            while (true)
            {
                //Stateがnull以外にならない+sc.Refresh()しても状態が変化しない
                ServiceController sc = null;
                sc = new System.ServiceProcess.ServiceController(ServiceIdName);
                if (sc.Status == ServiceControllerStatus.Running){
                    //サービス開始済み(準備できているかは、リモート起動可能にならないとわかない）
                    break;
                }
                else if (sc.Status != ServiceControllerStatus.StartPending)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service not started");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Service not started");
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Wait starting Service");
                System.Threading.Thread.Sleep(100);
            }

            //リモーティングチャネルをオープンする。
            IpcClientChannel channel = null;
            jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject.FMAServiceRemote obj = null;

            try{
                FMAgentSettingXml luserCacheXml = new FMAgentSettingXml();
                string ipcID = luserCacheXml.IPCConnection_IpcID;
                string url = string.Format(RemoteObjectUrl, ipcID);

                channel = new IpcClientChannel();
                ChannelServices.RegisterChannel(channel,true);

                //サービス上のリモートオブジェクトにアクセスする。
                obj = (FMAServiceRemote)Activator.GetObject(
                    typeof(FMAServiceRemote),
                    url);

                //起動リモートメソッドを呼び出す
                string errMsg;
                bool rtn;
                // Unlike ExecProgramEx, a false return is not turned into an exception: it is
                // returned to the caller and errMsg is dropped.
                rtn  = obj.ExecProgAsUserCall(exePgmPath, exePgmArgs, workingDir, waitExec, out resultCode, out errMsg);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Remote-CL connected:" + url);
                bRtn = rtn;
            }
            catch(Exception ex){
                // Errors other than FMAException, such as remoting failures when the service is
                // running but not yet accepting calls, are logged and wrapped.
                if (ex is FMAException){
                    throw;
                }
                string errMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service Remoting: " + errMsg);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, errMsg, ex);
            }finally{
                obj = null;

                //リモーティングチャネルをクローズする。
                if (channel != null){
                    ChannelServices.UnregisterChannel(channel);
                    channel = null;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgramAsLoginUser(E): rtn=" + bRtn);
            return bRtn;
        }

        /// <summary>
        /// Asks the service through ExecProgAsAllUsersCall to run the program in the session of
        /// every logged-in user. It uses the same wait, channel handling and error handling as
        /// ExecProgramAsLoginUserEx, but has no wait option and no result code.
        /// </summary>
        public bool ExecProgramAsAllLoginUsers(string exePgmPath, string exePgmArgs, string workingDir)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgramAsAllLoginUsers(S): \"" + exePgmPath + "\" " + exePgmArgs);

            bool bRtn = false;

            while (true)
            {
                //Stateがnull以外にならない+sc.Refresh()しても状態が変化しない
                ServiceController sc = null;
                sc = new System.ServiceProcess.ServiceController(ServiceIdName);
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    //サービス開始済み
                    break;
                }
                else if (sc.Status != ServiceControllerStatus.StartPending)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service not started");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Service not started");
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Wait starting Service");
                System.Threading.Thread.Sleep(100);
            }

            //リモーティングチャネルをオープンする。
            IpcClientChannel channel = null;
            jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject.FMAServiceRemote obj = null;

            try{
                FMAgentSettingXml luserCacheXml = new FMAgentSettingXml();
                string ipcID = luserCacheXml.IPCConnection_IpcID;
                string url = string.Format(RemoteObjectUrl, ipcID);

                channel = new IpcClientChannel();
                ChannelServices.RegisterChannel(channel, true);

                //サービス上のリモートオブジェクトにアクセスする。
                obj = (FMAServiceRemote)Activator.GetObject(
                    typeof(FMAServiceRemote),
                    url);

                //起動リモートメソッドを呼び出す
                string errMsg;
                bool rtn;
                // errMsg from the remote side is not used; callers see only the boolean.
                rtn  = obj.ExecProgAsAllUsersCall(exePgmPath, exePgmArgs, workingDir, out errMsg);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Remote-CL connected:" + url);
                bRtn = rtn;
            }
            catch(Exception ex){
                if (ex is FMAException){
                    throw;
                }
                string errMsg = ex.Message;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Service Remoting: " + errMsg);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, errMsg, ex);
            }finally{
                obj = null;

                //リモーティングチャネルをクローズする。
                if (channel != null){
                    ChannelServices.UnregisterChannel(channel);
                    channel = null;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "ExecProgramAsLoginUser(E): rtn=" + bRtn);
            return bRtn;
        }
    }
}
