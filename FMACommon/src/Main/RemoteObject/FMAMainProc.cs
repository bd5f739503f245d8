namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    public static class FMAMainProc
    {
        public const string RemotePort_FMAMainU = @"jp.co.teldanex.fiscannerManager.Agent.MainU_{0}";
        public const string RemoteUri_FMAMainU = @"FMAMainURemote";
        /// <summary>
        /// Repeats the U port and URI literally, so all three must change together.
        /// </summary>
        public const string RemoteUrl_FMAMainU = @"ipc://jp.co.teldanex.fiscannerManager.Agent.MainU_{0}/FMAMainURemote";

        public const string RemotePort_FMAMainS = @"jp.co.teldanex.fiscannerManager.Agent.MainS_{0}";
        public const string RemoteUri_FMAMainS = @"FMAMainSRemote";
        public const string RemoteUrl_FMAMainS = @"ipc://jp.co.teldanex.fiscannerManager.Agent.MainS_{0}/FMAMainSRemote";
    }
}
