/*
 * Entry point that sets up a trace log under the agent's common application location, runs the
 * upload once and returns its result code as the process exit code. Any exception escaping setup
 * or the run becomes code 99, and the trace is disposed on every path.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    class Program
    {
        /// <summary>
        /// アップロード収集情報のメイン
        /// </summary>
        /// <param name="args">[-send] [TargetFilePath]</param>
        /// <returns>成否</returns>
        static int Main(string[] args)
        {
            string methodName = "Program.Main";
            AMTrace trace = null;
            int result = 0;

            try
            {
                string logFilePath = string.Format("{0}\\logs\\UploadFiCollectInfo.log", FMACommonLib.GetAgentCommonAppLocation());
                FMAgentSettingXml agentSetting = new FMAgentSettingXml();
                AMTrace.Priotity tracePriority = AMTrace.StringToProiority(agentSetting.UploadFiCollectInfoTracePriority);
                // A trace type of 2 selects the constructor that takes the days setting; any other
                // value uses the size and generation settings instead.
                if (agentSetting.UploadFiCollectInfoTraceType == 2)
                {
                    trace = new AMTrace(logFilePath, tracePriority, agentSetting.UploadFiCollectInfoTraceDays);
                }
                else
                {
                    trace = new AMTrace(logFilePath, tracePriority, agentSetting.UploadFiCollectInfoTraceSize, agentSetting.UploadFiCollectInfoTraceGeneration);
                }

                UploadFiCollectInfo uploadFiCollectInfo = new UploadFiCollectInfo(trace);
                result = uploadFiCollectInfo.Run(args);
            }
            catch (Exception exp)
            {
                // trace is still null if the failure happened while reading settings or building
                // the log, so such errors return 99 without being logged.
                if (trace != null)
                {
                    trace.Error(methodName, "Error.");
                    trace.Exception(methodName, exp);
                }
                result = 99;
            }
            finally
            {
                if (trace != null)
                {
                    trace.Dispose();
                    trace = null;
                }
            }

            return result;
        }
    }
}
