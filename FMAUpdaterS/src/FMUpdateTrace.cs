/*
 * Provides a lazily created, process-wide trace logger for the updater, configured from the agent
 * settings. Kind must be set before the first Instance access, because the constructor reads it
 * once to choose between the self-update log file and the normal log file with their own settings.
 * Dispose releases the logger and clears the singleton, so the next Instance access builds a new
 * one and reads Kind again.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public class FMUpdateTrace
    {
        private static volatile FMUpdateTrace instance = null;
        /// <summary>
        /// Defaults to Auto, so the normal log settings are used unless this is set to Self first.
        /// </summary>
        private static volatile FMAUpdaterProc.UpdaterStartKind kind = FMAUpdaterProc.UpdaterStartKind.Auto;
        /// <summary>
        /// Lock shared by creation in Instance and teardown in Dispose, so a logger cannot be built
        /// and cleared at the same time.
        /// </summary>
        private static object webSyncObj = new Object();

        protected AMTrace trace;
        public AMTrace Trace
        {
            get { return trace; }
        }

        private FMUpdateTrace()
        {
            FMAgentSettingXml setting = new FMAgentSettingXml();

            if (kind == FMAUpdaterProc.UpdaterStartKind.Self)
            {
                // 自分自身の更新の場合はログのパラメーターを変える
                AMTrace.Priotity priolity = AMTrace.StringToProiority(setting.UpdaterSSelfTracePriority);
                string fileName = string.Format(
                    "{0}logs\\FMAUpdateSSelf.log"
                    , FMACommonLib.GetAgentCommonAppLocation());

                // Trace type 2 keeps logs by day count, and any other value rotates by size and
                // generation count.
                if (setting.UpdaterSSelfTraceType == 2) // ファイル名保存形式
                {
                    trace = new AMTrace(fileName, priolity, setting.UpdaterSSelfTraceDays);
                }
                else // ファイルサイズ/世代管理形式
                {
                    trace = new AMTrace(fileName, priolity,
                        setting.UpdaterSSelfTraceSize, setting.UpdaterSSelfTraceGeneration);
                }
            }
            else
            {
                AMTrace.Priotity priolity = AMTrace.StringToProiority(setting.UpdaterSTracePriority);
                string fileName = string.Format(
                    "{0}logs\\FMAUpdateS.log"
                    , FMACommonLib.GetAgentCommonAppLocation());

                if (setting.UpdaterSTraceType == 2) // ファイル名保存形式
                {
                    trace = new AMTrace(fileName, priolity, setting.UpdaterSTraceDays);
                }
                else // ファイルサイズ/世代管理形式
                {
                    trace = new AMTrace(fileName, priolity,
                        setting.UpdaterSTraceSize, setting.UpdaterSTraceGeneration);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                // Any exception here is swallowed, including a second Dispose on an instance whose
                // trace is already null.
                lock (webSyncObj)
                {
                    trace.Dispose();
                    trace = null;
                    instance = null;
                }
            }
            catch
            {
                // 無視
            }
        }

        public static FMUpdateTrace Instance
        {
            get
            {
                // The volatile field lets the unlocked first check see a fully built instance, and
                // the second check inside the lock stops two threads from both constructing one.
                if (instance == null)
                {
                    lock (webSyncObj)
                    {
                        if (instance == null)
                        {
                            instance = new FMUpdateTrace();
                        }
                    }
                }
                return instance;
            }
        }

        public static FMAUpdaterProc.UpdaterStartKind Kind
        {
            set { kind = value; }
        }

    }
}
