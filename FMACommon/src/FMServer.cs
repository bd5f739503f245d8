/*
 * Wraps the agent's calls to a central server's SOAP web service and its download and upload
 * pages, each with a configurable timeout and retry policy. A constructor fixes the protocol, host
 * and port once, builds the service URL and seeds the random generator used for retry waits. Each
 * public call then reads its timeout and retry settings for its service and function type from the
 * agent settings. SOAP calls map the service code in the return value to success, managed-status
 * updates or FMAException causes, and retry only WebExceptions and codes that AMUtil reports as
 * retryable. Downloads verify the file's MD5 and take the standby lock around each attempt, while
 * collected-info uploads run asynchronously and block on an event until a completion handler
 * reports back.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Services;
using System.Net.Security;
using System.Collections;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public class FMServer
    {
        /// <summary>
        /// Lowest server version CheckServerInfo accepts; the two parts are joined with a dot and
        /// compared with the server's own "major.minor" string.
        /// </summary>
        private const int SUPPORT_SERVER_MAJOR_VERSION = 4;
        private const int SUPPORT_SERVER_MINOR_VERSION = 0;
        /// <summary>
        /// File name looked up in the agent's common application folder. If that file exists,
        /// CheckServerInfo in the write-XML mode treats a failed server-info call as success.
        /// </summary>
        private const string SERVERINFO_XML_FILENAME = "FMARegisted_ServerInfo.xml";

        /// <summary>
        /// Full SOAP endpoint URL, built in InitProc from the scheme, host and port and assigned to
        /// the proxy.
        /// </summary>
        private string ServUrl;
        /// <summary>
        /// One proxy instance is shared by every SOAP call on this object. A Timeout set by one
        /// call therefore stays in effect for later calls whose settings give a negative timeout.
        /// </summary>
        private AMServer.AMService service = new AMServer.AMService();
        /// <summary>
        /// Generator passed to GetRetryInterval for every retry wait; seeded in InitProc.
        /// </summary>
        private Random rnd;
        private object lockObj = new object();
        /// <summary>
        /// Scheme, host and port are kept separately so GetDownloadUrl and GetUploadURL can build
        /// page URLs on the same server as the SOAP endpoint.
        /// </summary>
        private string SrvProtocol;
        private string SrvHost;
        private int SrvPort;
        /// <summary>
        /// Supplies timeout and retry parameters per service and function type; each public call
        /// reads it afresh.
        /// </summary>
        private FMAgentSettingXml fmAgentSettingXml;


        private AMTrace trace;

        /// <summary>
        /// trace is assigned before InitProc because InitProc logs through it. A null or empty seed
        /// gives a time-seeded generator.
        /// </summary>
        public FMServer(FMAProtcolType protocol, string host, int port, string seed, AMTrace trace)
        {
            this.trace = trace;
            InitProc(protocol, host, port, seed);
            fmAgentSettingXml = new FMAgentSettingXml();
        }

        /// <summary>
        /// Reads the central server's protocol, address and port from the user settings, then
        /// initialises exactly as the other constructor does.
        /// </summary>
        public FMServer(string seed, AMTrace trace)
        {
            this.trace = trace;

            FMAUserSettingXml userSetting = new FMAUserSettingXml(trace);
            InitProc(userSetting.Central_Protocol, userSetting.Central_Address,
                     userSetting.Central_PortNumber, seed);
            fmAgentSettingXml = new FMAgentSettingXml();
        }

        /// <summary>
        /// Any protocol value other than http selects https. The port is always written explicitly
        /// after the host, even 80 or 443, followed by the AmService.asmx path.
        /// </summary>
        private void InitProc(FMAProtcolType protocol, string host, int port, string seed)
        {
            string funcName = "FMServer.InitProc";
            trace.Info(funcName, string.Format("Start. host={0}, port={1}, protocol={2}, seed={3}",
                host, port, protocol, seed));
            if (protocol == FMAProtcolType.http)
            {
                ServUrl = "http";
            }
            else
            {
                ServUrl = "https";
            }

            SrvProtocol = ServUrl;
            SrvHost = host;
            SrvPort = port;

            //接続先URL作成
            ServUrl = ServUrl + "://" + host + ":" + port.ToString() + "/AmService/AmService.asmx";
            trace.Info(funcName, string.Format("Server Url={0}", ServUrl));
            // The certificate callback assigned next is static on ServicePointManager. It applies
            // to every HTTPS connection in the process and is replaced each time an FMServer is
            // constructed, rejecting any certificate with a policy error.
            service.Url = ServUrl;
            // サーバー証明書検証処理を設定
            ServicePointManager.ServerCertificateValidationCallback
                     = new RemoteCertificateValidationCallback(OnRemoteCertificateValidationCallback);

            // A WebProxy with no address sends requests directly rather than through the system's
            // default proxy; the WebClient transfers below are set up the same way.
            service.Proxy = new WebProxy();

            // With a non-empty seed, the string's hash becomes the seed, so the same seed within
            // one process yields the same sequence of retry intervals.
            if (string.IsNullOrEmpty(seed))
            {
                rnd = new Random();
            }
            else
            {
                rnd = new Random(seed.GetHashCode());
            }
        }

        /// <summary>
        /// Always throws, so nothing after a call to it in the retry loops runs. The exception
        /// message carries only the service code derived from servRC, for example "RC=-2", and
        /// servMsg goes only to the trace. Codes AMUtil reports as retryable get
        /// RetryableErrorInServer, which lets CheckServerInfo tell them apart from a permanent
        /// ErrorInServer.
        /// </summary>
        private void ThrowServerError(int servRC, string servMsg)
        {
            string funcName = "FMServer.ServError";
            string message = "RC=" + AMUtil.ServiceCode(servRC).ToString();
            trace.Error(funcName, string.Format("message={0}, server message={1}", message, servMsg));

            // リトライ可復帰不可
            if(AMUtil.IsServiveRetryable(servRC))
            {
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.RetryableErrorInServer, message);
            }
            else
            {
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.ErrorInServer, message);
            }
        }

        /// <summary>
        /// Always throws RetryOver_NetworkError with the same "RC=" message. FindAllTask and
        /// Download call it when their retries are used up.
        /// </summary>
        private void ServRetryOverError(int servRC, string servMsg)
        {
            string funcName = "FMServer.ServRetryOverError";
            string message = "RC=" + AMUtil.ServiceCode(servRC).ToString();
            trace.Error(funcName, string.Format("message={0}, server message={1}", message, servMsg));
            throw new FMAException(FMAExceptionType.Error,
                FMAExceptionCause.RetryOver_NetworkError, message);
        }

        // 強制終了
        private void ExitBySignal()
        {
            string funcName = "FMServer.ExitBySignal";

            trace.Info(funcName, "End signal");
            throw new FMAInterruptedException(FMAExceptionType.Error,
                FMAExceptionCause.ExitBySignal, "catch signal");
        }


        /**
         * インベントリ情報の送信
         */
        public void InformInventory(string[] inventory, WebServiceFunctionType functionType)
        {
            // Sends the inventory strings through the SOAP service. Service codes 0 and -8 return
            // normally. Codes -5 and -10 throw at once without retrying. Any other code is retried
            // while attempts remain and AMUtil calls it retryable.
            string funcName = "FMServer.InformInventory";

            trace.Info(funcName, string.Format("Start. type={0}", functionType));
            
            // Settings are chosen per service and function type. A negative timeout leaves the
            // proxy's current Timeout in place, possibly one set by an earlier call on this
            // object.
            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.Inventory, functionType);

            // タイムアウト
            if (webParam.timeout >= 0) service.Timeout = webParam.timeout;

            // retryCount is the number of retries, so the loop makes up to count + 1 attempts.
            // With a count of 2 it runs with retryCount 2, 1 and 0, and a failure on the attempt
            // with 0 throws.
            int retryCount = webParam.retryParameter.count;
            do
            {
                try
                {
                    int servRC;
                    string servMsg;
                    // The raw return value carries a service code that AMUtil.ServiceCode
                    // extracts. Decisions use that code, while the logs show the raw value in hex.
                    servRC = service.InformInventory(inventory, out servMsg);
                    int servCode = AMUtil.ServiceCode(servRC);
                    if (servCode == 0)
                    {
                        // Success also sets the server-side-registered flag on a freshly loaded
                        // user settings object, which NotifyScannerStatus does not do.
                        FMAUserSettingXml fmUserSettingXml = new FMAUserSettingXml();
                        fmUserSettingXml.Central_ServerSideRegistered = true;
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        // Status 1 is saved only when it changes, so repeated successful calls do
                        // not save it again each time.
                        if (info.ManagedStatus != 1)
                        {
                            info.ManagedStatus = 1;
                            info.SaveManagedStatus();
                        }
                        trace.Info(funcName,
                            string.Format("End : Success. result=0x{0}, ServiceCode=0", servRC.ToString("X")));
                        return;
                    }
                    else if (servCode == -8)
                    {
                        // Code -8 means the server does not manage this agent. Status 0 is saved
                        // unconditionally and the call returns normally, so the caller gets no
                        // exception.
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        info.ManagedStatus = 0;
                        info.SaveManagedStatus();
                        trace.Info(funcName,
                            string.Format("End : UnManaged. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        return;
                    }
                    else if (servCode == -5)
                    {
                        // Code -5 becomes OverRegisteredLimit and is never retried. Like every
                        // FMAException thrown inside the try, it passes straight through the first
                        // catch below.
                        trace.Info(funcName,
                            string.Format("End : LimitOver. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverRegisteredLimit);
                    }
                    else if (servCode == -10)
                    {
                        // Code -10 is treated as maintenance and thrown immediately, whatever the
                        // remaining retry count.
                        trace.Info(funcName,
                            string.Format("End : Maintenance. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        // サーバメンテナンス
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Maintenance);
                    }

                    // For any other code, a retryable code with retries left falls through to the
                    // sleep and the next attempt; otherwise ThrowServerError ends the call.
                    trace.Error(funcName, string.Format("Error. result=0x{0}", servRC.ToString("X")));
                    // リトライしない場合は、エラーで停止
                    if (retryCount <= 0 || (!AMUtil.IsServiveRetryable(servRC)))
                    {
                        ThrowServerError(servRC, servMsg);
                    }
                }
                catch (FMAException fe)
                {
                    // Rethrowing here keeps FMAExceptions raised inside the try, including those
                    // from ThrowServerError, from being rewrapped as NetworkErrorToServer by the
                    // general catch.
                    throw;
                }
                catch (Exception e)
                {
                    // A WebException with retries left falls through to the sleep and the next
                    // attempt. Any other exception, or one on the last attempt, is wrapped as
                    // NetworkErrorToServer.
                    if ((e is WebException) && (retryCount > 0))
                    {

                    }
                    else
                    {
                        trace.Error(funcName, "End : Internal Exception");
                        trace.Exception(funcName, e);
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, e.Message, e);
                    }
                }

                // リトライインターバル
                int retryInterval = FMACommonLib.GetRetryInterval(
                            webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                // The wait comes from FMACommonLib.GetRetryInterval, computed from the configured
                // interval, the interval range and this object's generator.
                trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                            retryCount, retryInterval));

                // Sleep blocks the calling thread for the whole interval. If this thread is
                // interrupted, ThreadInterruptedException is raised here outside the try and
                // propagates unwrapped.
                System.Threading.Thread.Sleep(retryInterval);
            } while ((--retryCount) >= 0);
            trace.Error(funcName, "End : Failed.");
        }


        private ArrayList GetStatistics()
        {
            string funcName = "FMClientInfo.GetStatistics";

            trace.Info(funcName, "Start.");

            try
            {
                ArrayList statList = new ArrayList();
                FMAStatisticsMain main = new FMAStatisticsMain(trace);
                int result = main.GetStatisticsList(ref statList);
                if (result == -1)
                {
                    trace.Error(funcName, string.Format("End : Failed. result={0}", result));
                    return null;
                }
                else
                {
                    trace.Info(funcName, string.Format("End : Success. Count={0}", statList.Count));
                    return statList;
                }
            }
            catch (Exception e)
            {
                trace.Error(funcName, "End : Failed to get statistics.");
                trace.Exception(funcName, e);
            }
            return null;
        }

        private void DeleteStatistics()
        {
            string funcName = "FMClientInfo.DeleteStatistics";

            trace.Info(funcName, "Start.");

            try
            {
                ArrayList statList = new ArrayList();
                FMAStatisticsMain main = new FMAStatisticsMain(trace);
                int result = main.DeleteStatisticsFile();
                if (result == -1)
                {
                    trace.Error(funcName, string.Format("End : Failed. result={0}", result));
                }
                else
                {
                    trace.Info(funcName, "End : Success.");
                }
            }
            catch (Exception e)
            {
                trace.Error(funcName, "End : Failed to delete statistics.");
                trace.Exception(funcName, e);
            }
        }

        /**
         * スキャナステータス情報通知
         */
        public void NotifyScannerStatus(string[] scannerStatusInfo, WebServiceFunctionType functionType)
        {
            // Follows the same retry pattern as InformInventory, for scanner status strings.
            // Success does not touch the user settings, and -5 becomes OverManagedLimit instead of
            // OverRegisteredLimit.
            string funcName = "FMServer.NotifyScannerStatus";
            trace.Info(funcName, string.Format("Start. type={0}", functionType));

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.NotifyScannerStatus, functionType);
            
            // タイムアウト
            if (webParam.timeout >= 0) service.Timeout = webParam.timeout;

            int retryCount = webParam.retryParameter.count;
            do
            {
                try
                {
                    // 送信データ作成
                    int servRC;
                    string servMsg;
                    servRC = service.NotifyScannerStatus(scannerStatusInfo, out servMsg);
                    int servCode = AMUtil.ServiceCode(servRC);
                    if (servCode == 0)
                    {
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        if (info.ManagedStatus != 1)
                        {
                            info.ManagedStatus = 1;
                            info.SaveManagedStatus();
                        }

                        trace.Info(funcName,
                            string.Format("End : Success. result=0x{0}, ServiceCode=0", servRC.ToString("X")));
                        return;
                    }
                    else if (servCode == -8)
                    {
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        info.ManagedStatus = 0;
                        info.SaveManagedStatus();
                        trace.Info(funcName,
                            string.Format("End : UnManaged. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        return;
                    }
                    else if (servCode == -5)
                    {
                        trace.Info(funcName,
                            string.Format("End : LimitOver. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.OverManagedLimit);
                    }
                    else if (servCode == -10)
                    {
                        trace.Info(funcName,
                            string.Format("End : Maintenance. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        // サーバメンテナンス
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Maintenance);
                    }

                    trace.Error(funcName, string.Format("Error. result=0x{0}, ServiceCode={1}", servRC.ToString("X"), servCode));
                    // Code -1 is logged as an authentication error and returns normally, with no
                    // retry and no exception for the caller.
                    if (servCode == -1)
                    {
                        trace.Error(funcName, "End : Authentication Error.");
                        return;
                    }
                    // リトライしない場合は、エラーで停止
                    if (retryCount <= 0 || (!AMUtil.IsServiveRetryable(servRC)))
                    {
                        ThrowServerError(servRC, servMsg);
                    }
                }
                catch (FMAException fe)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if ((e is WebException) && (retryCount > 0))
                    {

                    }
                    else
                    {
                        trace.Error(funcName, "End : Internal Exception");
                        trace.Exception(funcName, e);
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, e.Message, e);
                    }
                }

                // リトライインターバル
                int retryInterval = FMACommonLib.GetRetryInterval(
                            webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                            retryCount, retryInterval));


                System.Threading.Thread.Sleep(retryInterval);
            } while ((--retryCount) >= 0);
            trace.Error(funcName, "End : Failed.");
        }

        /**
         * タスク情報一覧取得
         */
        public void FindAllTask(string uniqueID, WebServiceFunctionType functionType, out int[] releaseType, out int[] releaseId,
            out string[] idString, out string[] md5, out string[] options)
        {
            // Fetches the task list for uniqueID as five parallel arrays filled by the proxy.
            // Unlike the other calls, any non-negative service code counts as success. When
            // retries run out, both server codes and WebExceptions end as RetryOver_NetworkError.
            string funcName = "FMServer.FindAllTask";
            trace.Info(funcName, string.Format("Start. type={0}", functionType));

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.FindAllTask, functionType);
            
            // タイムアウト
            if (webParam.timeout >= 0) service.Timeout = webParam.timeout;
            
            int retryCount = webParam.retryParameter.count;

            // The out parameters start as null so they are definitely assigned on every path out
            // of the method.
            releaseType = null;
            releaseId = null;
            idString = null;
            md5 = null;
            options = null;

            do
            {
                try
                {
                    // サーバから情報取得
                    int servRC;
                    string servMsg;
                    servRC = service.FindAllTask(
                        uniqueID, out releaseType, out releaseId, out idString, out md5, out options, out servMsg);
                    int servCode = AMUtil.ServiceCode(servRC);
                    // A non-negative code is the task count written to the log. For example, code
                    // 3 logs task=3 and keeps the arrays the proxy returned, and it also records
                    // managed status 1.
                    if (servCode >= 0)
                    {
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        if (info.ManagedStatus != 1)
                        {
                            info.ManagedStatus = 1;
                            info.SaveManagedStatus();
                        }
                        // With no tasks, all five arrays are replaced by empty ones, so callers
                        // receive non-null, zero-length arrays.
                        if (servCode == 0)
                        {
                            releaseType = new int[0];
                            releaseId = new int[0];
                            idString = new string[0];
                            md5 = new string[0];
                            options = new string[0];
                        }
                        trace.Info(funcName,
                            string.Format("End : Success. result=0x{0}, task={1}"
                                            , servRC.ToString("X")
                                            , servCode));
                        return;
                    }
                    else if (servCode == -8)
                    {
                        // When unmanaged, status 0 is saved and empty arrays are returned, so the
                        // caller sees no tasks rather than an error.
                        FMManagedStatusInfo info = new FMManagedStatusInfo(trace);
                        info.ManagedStatus = 0;
                        info.SaveManagedStatus();

                        releaseType = new int[0];
                        releaseId = new int[0];
                        idString = new string[0];
                        md5 = new string[0];
                        options = new string[0];
                        trace.Info(funcName,
                            string.Format("End : UnManaged. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        return;
                    }
                    else if (servCode == -10)
                    {
                        trace.Info(funcName,
                            string.Format("End : Maintenance. result=0x{0}, ServiceCode={1}"
                                            , servRC.ToString("X"), servCode));
                        // サーバメンテナンス
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Maintenance);
                    }

                    trace.Error(funcName, string.Format("Error. result=0x{0}, ServiceCode={1}", servRC.ToString("X"), servCode));
                    // Code -1 is only logged. It then follows the same retry decision as any other
                    // code.
                    if (servCode == -1)
                    {
                        trace.Info(funcName, "Authentication Error.");
                    }

                    // リトライしない場合は、エラーで停止
                    if (retryCount <= 0)
                    {
                        // The last attempt is checked before retryability. Even a non-retryable
                        // code on that attempt is therefore reported as RetryOver_NetworkError
                        // rather than ErrorInServer.
                        ServRetryOverError(servRC, servMsg);
                        return;
                    }
                    else if (!AMUtil.IsServiveRetryable(servRC))
                    {
                        ThrowServerError(servRC, servMsg);
                    }
                }
                catch (FMAException fe)
                {
                    throw;
                }
                catch (Exception e)
                {
                    // Non-WebExceptions are never retried. A WebException with retries left falls
                    // through to the sleep. On the last attempt it becomes RetryOver_NetworkError,
                    // not NetworkErrorToServer as in the other SOAP calls.
                    if (e is WebException)
                    {
                        if (retryCount <= 0)
                        {
                            trace.Error(funcName, "End : Retry Over.");
                            throw new FMAException(FMAExceptionType.Error,
                                FMAExceptionCause.RetryOver_NetworkError, e.Message, e);
                        }
                    }
                    else
                    {
                        trace.Error(funcName, "End : Internal Exception");
                        trace.Exception(funcName, e);
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, e.Message, e);
                    }
                }

                // リトライインターバル
                int retryInterval = FMACommonLib.GetRetryInterval(
                            webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                            retryCount, retryInterval));

                System.Threading.Thread.Sleep(retryInterval);
            } while ((--retryCount) >= 0);
            trace.Error(funcName, "End : Failed.");
        }

        /// <summary>
        /// サーバ情報取得
        /// </summary>
        public void GetServerInfo(WebServiceFunctionType functionType, out string[] serverInfo)
        {
            // Fetches the server's information strings, which CheckServerInfo parses. Any service
            // code other than 0 is an error; it is retried only while attempts remain and AMUtil
            // calls it retryable.
            string funcName = "FMServer.GetServerInfo";
            trace.Info(funcName, string.Format("Start. type={0}", functionType));

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.GetServerInfo, functionType);
            
            // タイムアウト
            if (webParam.timeout >= 0) service.Timeout = webParam.timeout;
            
            int retryCount = webParam.retryParameter.count;

            serverInfo = null;

            do
            {
                try
                {
                    int servRC;
                    string servMsg;
                    servRC = service.GetServerInfo(out serverInfo, out servMsg);
                    if (AMUtil.ServiceCode(servRC) == 0)
                    {
                        trace.Info(funcName, string.Format("End : Success. result=0x{0}", servRC.ToString("X")));
                        return;
                    }

                    trace.Error(funcName, string.Format("Error. result=0x{0}", servRC.ToString("X")));
                    // リトライしない場合は、エラーで停止
                    if (retryCount <= 0 || (!AMUtil.IsServiveRetryable(servRC)))
                    {
                        ThrowServerError(servRC, servMsg);
                    }
                }
                catch (FMAException fe)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if ((e is WebException) && (retryCount > 0))
                    {

                    }
                    else
                    {
                        trace.Error(funcName, "End : Internal Exception");
                        trace.Exception(funcName, e);
                        // SoapException is not a WebException, so a SOAP fault reaches this branch
                        // on any attempt. It is reported as an unsupported server version rather
                        // than as a network error.
                        if (e is System.Web.Services.Protocols.SoapException)
                        {
                            // バージョン非対応
                            throw new FMAException(FMAExceptionType.Error,
                                FMAExceptionCause.NotSupportedServerVL, e.Message, e);
                        }
                        else
                        {
                            throw new FMAException(FMAExceptionType.Error,
                                FMAExceptionCause.NetworkErrorToServer, e.Message, e);
                        }
                    }
                }

                // リトライインターバル
                int retryInterval = FMACommonLib.GetRetryInterval(
                            webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                            retryCount, retryInterval));

                System.Threading.Thread.Sleep(retryInterval);
            } while ((--retryCount) >= 0);
            trace.Error(funcName, "End : Failed.");
        }

        /**
         * タスク終了通知
         */
        public void NotifyResult(string uniqueID, string[] result, WebServiceFunctionType functionType)
        {
            // Reports a task's result strings for uniqueID. Only service code 0 is success, and no
            // code gets special handling. The retry rules match GetServerInfo, except that every
            // exception that is not retried becomes NetworkErrorToServer.
            string funcName = "FMServer.NotifyResult";
            trace.Info(funcName, string.Format("Start. uniqueID={0}, type={1}", uniqueID, functionType));

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.NotifyResult, functionType);
            
            // タイムアウト
            if (webParam.timeout >= 0) service.Timeout = webParam.timeout;
            
            int retryCount = webParam.retryParameter.count;
            do
            {
                try
                {
                    // サーバに通知
                    int servRC;
                    string servMsg;
                    servRC = service.NotifyResult(uniqueID, result, out servMsg);
                    if (AMUtil.ServiceCode(servRC) == 0)
                    {
                        trace.Info(funcName, string.Format("End : Success. result=0x{0}", servRC.ToString("X")));
                        return;
                    }

                    trace.Error(funcName, string.Format("Error. result=0x{0}", servRC.ToString("X")));
                    // リトライしない場合は、エラーで停止
                    if (retryCount <= 0 || (!AMUtil.IsServiveRetryable(servRC)))
                    {
                        ThrowServerError(servRC, servMsg);
                    }
                }
                catch (FMAException fe)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if ((e is WebException) && (retryCount > 0))
                    {

                    }
                    else
                    {
                        trace.Error(funcName, "End : Internal Exception");
                        trace.Exception(funcName, e);
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, e.Message, e);
                    }
                }
                // リトライインターバル
                int retryInterval = FMACommonLib.GetRetryInterval(
                            webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                            retryCount, retryInterval));

                System.Threading.Thread.Sleep(retryInterval);
            } while ((--retryCount) >= 0);
            trace.Error(funcName, "End : Failed.");
        }

        /**
         * インストーラー、複数ねらいタスク、戻る用ダウンロード
         */
        public void Download(string filePath, string uniqueID, int releaseType, int releaseId, string md5, 
                            WebServiceFunctionType functionType, ref bool isStandbyLocked)
        {
            // Downloads one release file from the server's download page to filePath and checks it
            // against md5. Each attempt deletes any old file, takes the standby lock, downloads
            // and hashes. A hash mismatch with retries left is retried like a network error. The
            // lock is released only between attempts, so on success or on any exception it stays
            // as it is, and the caller sees its state through isStandbyLocked.
            string funcName = "FMServer.Download";

            trace.Info(funcName, string.Format(
                "Start. uniqueID={0}, FilePath={1}, ReleaseType={2}, ID={3}, md5={4}, Locked={5} type={6}",
                uniqueID, filePath, releaseType, releaseId, md5, isStandbyLocked, functionType));
            
            // Only the retry settings are used here. The transfer goes through WebClient rather
            // than the SOAP proxy, so no timeout from these settings is applied.
            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.Download, functionType);

            int retryCount = webParam.retryParameter.count;
            string Url = "";

            do
            {
                try
                {
                    // ファイル存在チェック
                    if (File.Exists(filePath))
                        {
                            // 既に存在すれば削除
                            File.Delete(filePath);
                            trace.Detail(funcName, string.Format("Delete file. FilePath={0}", filePath));
                        }

                        // A new WebClient is created for every attempt. The mac, type and id
                        // entries set into QueryString are appended by WebClient to the page URL.
                        WebClient client = new WebClient();
                        client.Proxy = new WebProxy();
                        NameValueCollection nvc = new NameValueCollection();

                        Url = GetDownloadUrl(uniqueID, releaseType, releaseId, ref nvc);
                        client.QueryString = nvc;

                        //ロック状態の更新
                        FMACommonLib.LockStandby(trace, ref isStandbyLocked);


                        // The standby lock taken just above is held while DownloadFile blocks
                        // until the whole file has been written to filePath.
                        client.DownloadFile(Url, filePath);
                        {
                            // Any old file was deleted before the download, so a file found here
                            // was written by this attempt.
                            if (!File.Exists(filePath))
                            {
                                trace.Error(funcName, string.Format("Download file not found. FilePath={0}", filePath));
                                throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.DownloadUpdateError);
                            }

                            // A hashing failure is an internal error and is not retried. Its
                            // message is prefixed with the caller's file, line and method from
                            // GetStakFrameInfo.
                            string md5Str = "";
                            try {
                                md5Str = AMUtil.HashByMD5(filePath);
                            }
                            catch(AMException ae) {
                                trace.Error(funcName, string.Format("Failed to create hash. FilePath={0}", filePath));
                                trace.Exception(funcName, ae);
                                throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.Internal,
                                            string.Format("{0}AMUtil.HashByMD5() Error.\n{1}", GetStakFrameInfo(), ae.Message));
                            }

                            // The comparison is exact and case-sensitive, so the expected md5 must
                            // match HashByMD5's output character for character; a null md5 never
                            // matches.
                            if (md5Str.Equals(md5))
                            {
                                trace.Info(funcName, "End : Success.");
                                return;
                            }
                            else
                            {
                                // A mismatch with retries left leaves the try and goes to the
                                // unlock and sleep. On the last attempt it ends as
                                // RetryOver_NetworkError.
                                if (retryCount <= 0)
                                {
                                    trace.Error(funcName, "Retry over.");

                                    throw new FMAException(FMAExceptionType.Error,
                                        FMAExceptionCause.RetryOver_NetworkError);
                                }
                            }
                        }
	                }
                    catch (WebException e)
                        {
                            // HTTPエラー
                            string message = "";
                            // servRC and servCode stay 0 when no return code can be read from the
                            // exception, which is how such failures appear in the log.
                            int servRC = 0;
                            int servCode = 0;
                            bool retryable = false;
                            try
                            {
                                // ServiceReturnCode reads the server's return code and message
                                // from the WebException. If it throws AMException, the failure is
                                // treated as retryable, with servRC 0 and the AMException message.
                                servRC = AMUtil.ServiceReturnCode(e, out message);
                                servCode = AMUtil.ServiceCode(servRC);
                                retryable = AMUtil.IsServiveRetryable(servRC);
                            }
                            catch (AMException ae)
                            {
                                retryable = true;
                                message = ae.Message;

                                trace.Detail(funcName, "Failed to create ServiceCode.");
                                trace.Exception(funcName, ae);
                            }
                            trace.Error(funcName, string.Format("Error. result=0x{0}", servRC.ToString("X")));

                            // Code -4 is never retried, even when AMUtil calls it retryable.
                            // Non-retryable codes end the call through ThrowServerError on any
                            // attempt.
                            if ((!retryable) || (servCode == -4)) // -4:ターゲットが見つからない
                            {
                                ThrowServerError(servRC, message);
                                break;
                            }
                            else
                            {
                                // Retryable failures on the last attempt end as
                                // RetryOver_NetworkError. With retries left they fall through to
                                // the unlock and sleep below.
                                if (retryCount <= 0)
                                {
                                    ServRetryOverError(servRC, message);
                                }
                            }
                        }
                        catch (FMAException fe)
                        {
                            // 回復不能、リトライ終了等の場合を再スロー
                            throw;
                        }
                        catch (System.Threading.ThreadAbortException te)
                        {
                            // 強制終了
                            throw;
                        }
                        catch (System.Threading.ThreadInterruptedException te)
                        {
                            // 強制終了
                            throw;
                        }
                        catch (Exception e)
                        {
                                // Thread abort and interrupt were rethrown unwrapped by the
                                // catches above. Any other exception, such as an IOException from
                                // deleting or writing the file, becomes Internal with the caller's
                                // location and the full exception text, and is not retried.
                                trace.Error(funcName, "End : Internal Exception");
                                trace.Exception(funcName, e);
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.Internal,
                                        string.Format("{0}UnKnown Error.\n{1}",GetStakFrameInfo(), e.ToString()));
                        }

                        // リトライインターバル
                        int retryInterval = FMACommonLib.GetRetryInterval(
                                    webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                        trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                                    retryCount, retryInterval));

                        //ロック解除
                        FMACommonLib.UnlockStandby(trace, ref isStandbyLocked);
                        // UnlockStandby, called just above, updates isStandbyLocked. Because the
                        // release happens before the sleep, the lock is not held while waiting
                        // between attempts, and the next attempt takes it again.
                        trace.Info(funcName, string.Format("UnlockResult={0}", isStandbyLocked));

                        System.Threading.Thread.Sleep(retryInterval);

                } while ((--retryCount) >= 0);
                trace.Error(funcName, "End : Failed.");

        }


        /// <summary>
        /// サーバ情報のチェック
        /// </summary>
        public void CheckServerInfo(FMACheckServerInfoFlag srvInfoFlag, WebServiceFunctionType functionType)
        {
            // Fetches server info, checks the server version against the supported one and, unless
            // told not to, copies selected fields into a registered-server-info object.
            // srvInfoFlag decides how a failed fetch is handled. In VerCheckExistXml_WriteXml
            // mode, an existing saved server-info file turns the failure into success without any
            // version check.
            string funcName = "FMServer.CheckServerInfo";
            trace.Info(funcName, string.Format("Start. Flag={0}, type={1}", srvInfoFlag, functionType));

            // WEBサービス呼出
            string[] serverInfo = null; 
            try
            {
                GetServerInfo(functionType, out serverInfo );
            }
            catch (FMAInterruptedException ie)
            {
                // Interruptions pass through untouched, so they never get the saved-file fallback
                // or a changed cause.
                throw; 
            }
            catch (FMAException fe)
            {
                trace.Exception(funcName, fe);

                if (srvInfoFlag == FMACheckServerInfoFlag.VerCheckExistXml_WriteXml)
                {
                    // 通信エラー回避処理
                    string srvInfoSaveFilePath =
                            Path.Combine(FMACommonLib.GetAgentCommonAppLocation(),SERVERINFO_XML_FILENAME);
                    if (!File.Exists(srvInfoSaveFilePath))
                    {
                        trace.Error(funcName, string.Format("File not found. FilePath={0}", srvInfoSaveFilePath));
                        // サーバ情報記録ファイルが存在しない場合、エラーリスロー
                        // (再試行可能なサーバエラーもリトライオーバーとし、起動時の再試行対象にする)
                        if (fe.Cause == FMAExceptionCause.NetworkErrorToServer || fe.Cause == FMAExceptionCause.RetryableErrorInServer)
                        {
                            throw new FMAException(FMAExceptionType.Error,
                                FMAExceptionCause.RetryOver_NetworkError, fe.Message);
                        }
                        // With no saved file, other causes such as ErrorInServer or
                        // NotSupportedServerVL are rethrown unchanged.
                        throw;
                    }
                    // An existing saved file is enough here: the call succeeds without comparing
                    // versions or copying server info.
                    trace.Info(funcName, "End : Success.");
                    return;
                }

                trace.Info(funcName, "End : Error.");
                // In the other modes, only NetworkErrorToServer is converted to
                // RetryOver_NetworkError; retryable server errors keep their own cause.
                if (fe.Cause == FMAExceptionCause.NetworkErrorToServer)
                {
                    throw new FMAException(FMAExceptionType.Error,
                        FMAExceptionCause.RetryOver_NetworkError, fe.Message);
                }
                throw; 
            }


            // バージョン比較
            AMServerInfo servInfo = new AMServerInfo(serverInfo);

            // Both sides are "major.minor" strings. For example, server major 4 and minor 2 give
            // "4.2" against the supported "4.0". CompareVerString decides the order, and a
            // negative result rejects the server.
            string serverVersion = servInfo.MajorVersion + "." + servInfo.MinorVersion;
            string supportVersion = SUPPORT_SERVER_MAJOR_VERSION + "." + SUPPORT_SERVER_MINOR_VERSION;
            trace.Info(funcName, string.Format("ServerVersion = {0}, SupportVersion={1}", serverVersion, supportVersion));
            if (FMACommonLib.CompareVerString(supportVersion, serverVersion) < 0)
            {
                trace.Info(funcName, "End : Not support.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.NotSupportedServerVL);
            }

            //サーバ情報XMLファイルへ書き込みを行わないフラグの判定
            if (srvInfoFlag != FMACheckServerInfoFlag.VerCheckExistXml_NoXml)
            {
                // Only VerCheckExistXml_NoXml skips this. The listed server fields are set on a
                // new FMARegistedServerInfoXml object.
                FMARegistedServerInfoXml registedServer = new FMARegistedServerInfoXml();
                registedServer.ServerInfo_MajorVersion = servInfo.MajorVersion;            // メジャーバージョン
                registedServer.ServerInfo_MinorVersion = servInfo.MinorVersion;            // マイナーバージョン
                registedServer.ServerInfo_AuditLogMode = servInfo.AuditLogUse;               // 監査ログ送信有効/無効
                registedServer.ServerInfo_StatusSendMode = servInfo.StatusMonitorUse;           // ステータス送信有効/無効
                registedServer.ServerInfo_SendErrorMode = servInfo.SendErrorStatusUse;           // エラー発生後の送信有効/無効
                registedServer.ServerInfo_OSLanguage = servInfo.OSLanguage;                  // OSの言語
                registedServer.ServerInfo_IsErrorClearSupported = servInfo.IsErrorClearSupported;       // AC側でのエラークリア対応可否
                registedServer.ServerInfo_IsEventOccurredSupported = servInfo.IsEventOccurredSupported;    // 「アイテムがあるフォルダ」有効/無効
            }
            trace.Info(funcName, "End : Success.");
        }


        private string GetDownloadUrl(string uniqueID, int releaseType, int releaseId, ref NameValueCollection nvc)
        {
            // Builds the download page URL on the same scheme, host and port as the SOAP endpoint,
            // with the port formatted in decimal. It adds mac, type and id to the caller's
            // collection, which Download then assigns as the query string. NameValueCollection.Add
            // appends a second value under an existing key, so each attempt passes a fresh
            // collection.
            string funcName = "FMServer.GetDownloadUrl";

            trace.Info(funcName, string.Format(
                "Start. UniqueID={0}, ReleaseType={1}, ReleaseID={2}", uniqueID, releaseType, releaseId));

            nvc.Add("mac", uniqueID);
            nvc.Add("type", releaseType.ToString());
            nvc.Add("id", releaseId.ToString());

            string reqUrl = string.Format("{0}://{1}:{2:d}/AmService/Download.aspx",
                                                    SrvProtocol,
                                                    SrvHost,
                                                    SrvPort);

            trace.Info(funcName, string.Format("End : Success. url={0}", reqUrl));
            return reqUrl;
        }

        // ダウンロードファイルを保存するだけの空き容量確認
        private void CheckFreeDiskSpace(string filePath)
        {
            string funcName = "FMServer.CheckFreeDiskSpace";

            trace.Info(funcName, string.Format("Start. FilePath={0}", filePath));

            try
            {
                DriveInfo info = new DriveInfo(filePath.Substring(0, 1));
                if (info.TotalFreeSpace < (1024*1024*1024))
                {
                    trace.Error(funcName, string.Format("End : There wasn't enough disk size. size={0}", info.TotalFreeSpace));
                    // 空き容量不足
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.LackOfDiskSpace);
                }
            }
            catch (Exception e)
            {
                if (e is FMAException) throw;

                trace.Error(funcName, "End : Internal Error.");
                trace.Exception(funcName, e);
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.Internal,
                    e.Message, e);
            }
            trace.Info(funcName, "End : There is enough disk size.");
        }

        // サーバー証明書チェック
        private bool OnRemoteCertificateValidationCallback(
            Object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // 証明書エラーがない場合のみ許可
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        // Stackトレース作成
        private string GetStakFrameInfo()
        {
            // Frame 1 is the method that called this one, so the prefix names the code that raised
            // the error. Passing true requests file and line; without debug symbols these are null
            // and 0, giving a prefix such as ", 0, Download : ".
            System.Diagnostics.StackFrame callerFrame = new System.Diagnostics.StackFrame(1, true);
            string frameInfo = System.IO.Path.GetFileName(callerFrame.GetFileName()) + ", "
                        +callerFrame.GetFileLineNumber() + ", "
                        +callerFrame.GetMethod().Name + " : ";
            return frameInfo;
        }

        /// <summary>
        /// 収集ログファイルアップロード
        /// </summary>
        /// <param name="fileName">アップロードファイルパス</param>
        public int UploadCollectInfo(string fileName)
        {
            // Uploads a collected-information file. Its MD5 and the agent's unique ID go in the
            // query string, and the file goes to the upload page through UploadASync. Failures
            // while hashing or building the request are logged with their stack trace and rethrown
            // unchanged.
            string funcName = "FMServer.UploadCollectInfo";
            trace.Detail(funcName, string.Format("Start. path={0}", fileName));

            int retryCount = 0;
            string md5 = "";
            string url = "";
            NameValueCollection nvc = new NameValueCollection();
            try
            {
                // md5の取得
                md5 = AMUtil.HashByMD5(fileName);
                trace.Detail(funcName, string.Format("md5={0}", md5));
                // nvcの作成
                nvc.Add("uniqueid", FMACommonLib.GetUniqueID());
                nvc.Add("md5", md5);
                trace.Info(funcName, string.Format("nvc={0}", nvc.ToString()));
                // URLの取得
                url = GetUploadURL();
            }
            catch (Exception e)
            {
                trace.Error(e.StackTrace);
                throw;
            }
            // アップロード
            UploadASync(url, fileName, nvc);

            return retryCount;
        }

        // 個人情報ファイルアップロードURL作成
        private string GetUploadURL()
        {
            // Uses the same scheme, host and port as the SOAP endpoint, pointing at the
            // collected-info upload page.
            string funcName = "FMServer.GetUploadURL";
            trace.Info(funcName, "Start.");

            string reqUrl = string.Format("{0}://{1}:{2:d}/AmService/FiCollectInfoUpload.aspx",
                                                    SrvProtocol,
                                                    SrvHost,
                                                    SrvPort);

            trace.Info(funcName, string.Format("End : Success. url={0}", reqUrl));
            return reqUrl;
        }

        // 個人情報ファイルアップロード
        // リトライ処理も含む
        private void UploadFile(string url, string fileName, NameValueCollection nvc)
        {
            string funcName = "FMServer.UploadFile";
            int retryCount = 0;
            trace.Info(funcName, "Start.");

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.CollectInfo, WebServiceFunctionType.Normal);
            int maxRetry = webParam.retryParameter.count;

            while (true)
            {
                try
                {
                    WebClient client = new WebClient();
                    client.Proxy = new WebProxy();

                    trace.Info(funcName, string.Format("Upload Url={0}, fileName={1}", url, fileName));

                    
                    client.QueryString = nvc;
                    
                    client.UploadFile(url, fileName);
                }
                catch (WebException wex)
                {
                    int servRC = 0, servCode = 0;
                    string message = "";
                    trace.Error(funcName, "Web error.");
                    trace.Exception(funcName, wex);

                    try
                    {
                        // サービスコードを取得する
                        servRC = AMUtil.ServiceReturnCode(wex, out message);
                        servCode = AMUtil.ServiceCode(servRC);
                        trace.Info(funcName, string.Format("Return code={0}, Service code={1}, Service message ={2}",
                                                                                servRC, servCode, message));
                        
                        // リトライできない場合
                        bool retryFlg = AMUtil.IsServiveRetryable(servRC);
                        trace.Detail(funcName, string.Format("Retryable:{0}", retryFlg));
                        if (!retryFlg)
                        {
                            trace.Error(funcName, "Upload failed(retry disable)");
                            if (servCode == -3)
                            {
                                // 多重アップロード
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.MULTIPLE_UPLOAD_SERVER, wex.Message, wex);
                            }
                            else if (servCode == -1)
                            {
                                // 認証エラー
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.AUTHENTICATION_ERROR, wex.Message, wex);
                            }
                            else
                            {
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.NetworkErrorToServer, wex.Message, wex);
                            }
                        }
                    }
                    catch (FMAException fe)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        trace.Warning(funcName, "--- this is not a error ---");
                        trace.Exception(funcName, e);
                        trace.Warning(funcName, "---------------------------");
                    }

                    retryCount ++;
                    trace.Warning(funcName, string.Format("retryCount={0}", retryCount));
                    if (retryCount > maxRetry)
                    {
                        trace.Error(funcName, "Retry over");
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, wex.Message, wex);
                    }

                    // リトライインターバル
                    int retryInterval = FMACommonLib.GetRetryInterval(
                                webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                    trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                                retryCount, retryInterval));

                    System.Threading.Thread.Sleep(retryInterval);
                    continue;
                }
                catch (Exception e)
                {
                    trace.Error(funcName, "Upload Internal Error");
                    trace.Exception(funcName, e);
                    throw;
                }
                break;
            }

            trace.Detail(funcName, "Complete Upload");
        }
        // 個人情報ファイルアップロード(非同期)
        private void UploadASync(string url, string fileName, NameValueCollection nvc)
        {
            // Uploads fileName with WebClient.UploadFileAsync and blocks in WaitComplete until the
            // completion handler signals or the timeout passes, so the caller sees a synchronous
            // call. Only WebExceptions are retried, and only when the server code is retryable or
            // cannot be read. Timeouts and unrequested cancellations arrive as FMAException and
            // end the call at once.
            string funcName = "FMServer.UploadASync";

            trace.Detail(funcName, "start.");

            WebServiceParameter webParam = fmAgentSettingXml.GetWebServiceParameter(WebServiceType.CollectInfo, WebServiceFunctionType.Normal);

            // Counts failed attempts upward from 0, unlike the count-down loops of the SOAP calls.
            int retryCount = 0;
            int maxRetry = webParam.retryParameter.count;
            // The configured timeout bounds the wait in WaitComplete for each attempt; a value of
            // -1 waits without limit.
            int timeOut = webParam.timeout;

            trace.Detail(funcName, string.Format("maxRetryCount={0} timeout={1}", maxRetry, timeOut));
            while (true)
            {
                int servRC = 0, servCode = 0;
                string message = "";
                try
                {
                    // A new client and FMConnectInfo are created per attempt, so a late completion
                    // of an earlier attempt signals only that attempt's own event.
                    WebClient client = new WebClient();
                    client.QueryString = nvc;
                    client.Proxy = new WebProxy();
                    // One handler method serves every attempt. It finds the right attempt's state
                    // through the user-state argument passed to UploadFileAsync.
                    client.UploadFileCompleted += new UploadFileCompletedEventHandler(UploadFileCompleted);

                    FMConnectInfo connectInfo = new FMConnectInfo();
                    connectInfo.trace = trace;
                    // A null method makes WebClient use its default upload method, POST for http
                    // and https.
                    client.UploadFileAsync(new Uri(url), null, fileName, connectInfo);
                    WaitComplete(client, timeOut, connectInfo);

                    trace.Detail(funcName, "Complete Upload");
                }
                catch (FMAException fe)
                {
                    // FMAExceptions from WaitComplete, such as the timeout, an unrequested
                    // cancellation or the internal fallback, are not retried.
                    throw;
                }
                catch (WebException wex)
                {
                    // These are WebExceptions that WaitComplete rethrows from the error the
                    // completion handler stored.
                    trace.Error(funcName, "Web error.");
                    trace.Exception(funcName, wex);

                    try
                    {
                        // サービスコードを取得する
                        servRC = AMUtil.ServiceReturnCode(wex, out message);
                        servCode = AMUtil.ServiceCode(servRC);
                        trace.Info(funcName, string.Format("Return code={0}, Service code={1}, Service message ={2}",
                                                                                servRC, servCode, message));

                        // リトライできない場合
                        bool retryFlg = AMUtil.IsServiveRetryable(servRC);
                        if (!retryFlg)
                        {
                            trace.Error(funcName, "Upload failed(retry disable)");
                            if (servCode == -3)
                            {
                                // 多重アップロード
                                trace.Error(funcName, "Multiple Run.");
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.MULTIPLE_UPLOAD_SERVER, wex.Message, wex);
                            }
                            else if (servCode == -1)
                            {
                                // 認証エラー
                                trace.Error(funcName, "Authentication error.");
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.AUTHENTICATION_ERROR, wex.Message, wex);
                            }
                            else
                            {
                                throw new FMAException(FMAExceptionType.Error,
                                    FMAExceptionCause.NetworkErrorToServer, wex.Message, wex);
                            }
                        }
                    }
                    catch (FMAException fe)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        // If the return code cannot be read, the failure is only logged as a
                        // warning and counted as a retryable attempt.
                        trace.Warning(funcName, "--- this is not a error ---");
                        trace.Exception(funcName, e);
                        trace.Warning(funcName, "---------------------------");
                    }


                    retryCount++;
                    trace.Warning(funcName, string.Format("retryCount={0}", retryCount));
                    // With maxRetry 2, the first two failures make retryCount 1 and 2 and retry.
                    // The third makes it 3 and throws, so there are three attempts in all.
                    if (retryCount > maxRetry)
                    {
                        trace.Error(funcName, "Retry over");
                        throw new FMAException(FMAExceptionType.Error,
                            FMAExceptionCause.NetworkErrorToServer, wex.Message, wex);
                    }

                    // リトライインターバル
                    int retryInterval = FMACommonLib.GetRetryInterval(
                                webParam.retryParameter.intervalRange, webParam.retryParameter.interval, rnd);
                    trace.Info(funcName, string.Format("RetryCount={0}, interval={1}",
                                retryCount, retryInterval));

                    System.Threading.Thread.Sleep(retryInterval);
                    continue;
                }
                catch (Exception e)
                {
                    trace.Error(funcName, "Upload Internal Error");
                    trace.Exception(funcName, e);
                    throw;
                }
                // Reached only after a successful attempt, because every failure path above either
                // continues or throws.
                break;
            }
            trace.Info(funcName, "Complete.");
        }

        //待機
        private void WaitComplete(WebClient client, int timeOut, FMConnectInfo connectInfo)
        {
            // Blocks on the attempt's event for up to timeOut milliseconds, then decides by the
            // status the handler left rather than by the wait's return value. Unknown means no
            // result: the upload is cancelled, the handler gets up to five seconds to signal, and
            // a timeout FMAException is thrown. Error rethrows the handler's stored exception, and
            // UploadASync retries the WebExceptions among these.
            string funcName = "FMServer.WaitComplete";
            trace.Info(funcName, string.Format("Start. TimeOut={0}", timeOut));
            bool chKWaitOne = connectInfo.autoReset.WaitOne(timeOut, false);

            trace.Info(funcName, string.Format("WaitOne={0}", chKWaitOne));
            if (connectInfo.status == UploadStatus.OK)
            {
                trace.Info(funcName, string.Format("End : Complete. ConnectStatus={0}", connectInfo.status));
                return;
            }
            else if (connectInfo.status == UploadStatus.Unknown)
            {
                trace.Error(funcName, string.Format("End : Failed. ConnectStatus={0}", connectInfo.status));
                // isCanceled is set before CancelAsync so that the handler, when it runs, leaves
                // the status Unknown instead of recording an error.
                connectInfo.isCanceled = true;
                client.CancelAsync();
                // The five-second wait gives the handler time to finish before this attempt's
                // state is abandoned; whether the signal arrived is not checked.
                connectInfo.autoReset.WaitOne(5000, false);

                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.NetworkErrorToServer, "Timeout error.");

            }
            else if (connectInfo.status == UploadStatus.Error && connectInfo.connectException != null)
            {
                trace.Error(funcName, string.Format("ConnectStatus={0}", connectInfo.status));
                // Throwing the stored object restarts its stack trace at this point; the handler
                // has already logged the original.
                throw connectInfo.connectException;
            }
            // Reached only when the status is Error but no exception was stored.
            trace.Error(funcName, "Upload Failed");
            throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Internal Error.");
        }

        //アップロード完了
        private void UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            // Runs when an attempt's asynchronous upload ends, possibly on another thread, and
            // reports through the FMConnectInfo passed as user state. The status is reset to
            // Unknown first, so a cancel that this class requested ends as Unknown. An error
            // stores e.Error, a cancel not requested here becomes an FMAException, and only a
            // clean finish gives OK.
            string funcName = "FMServer.UploadFileCompleted";
            FMConnectInfo connectInfo = null;
            connectInfo = (FMConnectInfo)e.UserState;

            connectInfo.trace.Info(funcName, "start.");

            connectInfo.status = UploadStatus.Unknown;
            try
            {
                if (connectInfo.isCanceled)
                {
                    trace.Info(funcName, "Cancel.");
                }
                else if (e.Error != null)
                {
                    connectInfo.trace.Error(funcName, "Connect Error");
                    connectInfo.trace.Exception(funcName, e.Error);
                    connectInfo.connectException = e.Error;
                    connectInfo.status = UploadStatus.Error;
                }
                else if (e.Cancelled)
                {
                    connectInfo.trace.Error(funcName, "Connect Canceled");
                    connectInfo.connectException = new FMAException(FMAExceptionType.Error,
                        FMAExceptionCause.NetworkErrorToServer, "Upload failed.");
                    connectInfo.status = UploadStatus.Error;
                }
                else {
                    connectInfo.trace.Info(funcName, "Upload Success.");
                    connectInfo.isSuccess = true;
                    connectInfo.status = UploadStatus.OK;
                }
            }
            finally
            {
                connectInfo.trace.Info(funcName, "End.");
                // Set is in finally so WaitComplete is always released, even if logging throws.
                connectInfo.autoReset.Set();
            }
        }

        /// <summary>
        /// Per-attempt state shared between the waiting thread and the completion handler. The
        /// event is the only synchronisation, so the handler writes status and exception before
        /// calling Set.
        /// </summary>
        private class FMConnectInfo
        {
            internal bool isSuccess = false;
            internal bool isCanceled = false;
            /// <summary>
            /// Starts unsignalled. Each Set releases one WaitOne, after which the event resets
            /// itself.
            /// </summary>
            internal AutoResetEvent autoReset = new AutoResetEvent(false);
            internal Exception connectException = null;
            /// <summary>
            /// Unknown is both the initial value and the handler's result for a requested cancel;
            /// WaitComplete reads it as a timeout.
            /// </summary>
            internal UploadStatus status = UploadStatus.Unknown;
            internal AMTrace trace = null;
        }

        /// <summary>
        /// Outcome of one upload attempt, written by UploadFileCompleted and read by WaitComplete.
        /// </summary>
        internal enum UploadStatus
        {
            Unknown = 0,
            OK = 1,
            Error = -1
        }
    }
}
