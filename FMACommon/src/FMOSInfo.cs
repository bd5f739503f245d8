using System;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// AgentのOS情報
    /// </summary>
    internal class FMOSInfo
    {
        /// <summary>OS名</summary>
        public string OSName = string.Empty;
        /// <summary>OSバージョン(メジャー.マイナー.ビルド)</summary>
        public string OSVersion = string.Empty;

        /// <summary>
        /// OS情報を取得します。
        /// </summary>
        public void GetOSInfo(AMTrace trace)
        {
            OperatingSystem os = Environment.OSVersion;
            // This is the full platform text, which can include the service pack name.
            this.OSName = os.VersionString;
            // The revision number is dropped, so version 6.1.7601.0 becomes "6.1.7601".
            this.OSVersion = string.Format("{0}.{1}.{2}", os.Version.Major, os.Version.Minor, os.Version.Build);
            trace.Info("FMOSInfo.GetOSInfo", string.Format("OSName={0}, OSVersion={1}", this.OSName, this.OSVersion));
        }
    }
}
