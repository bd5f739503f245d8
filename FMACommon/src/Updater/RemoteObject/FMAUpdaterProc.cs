namespace jp.co.teldanex.fiscannerManager.Agent.Updater.RemoteObject
{
    public static class FMAUpdaterProc
    {
        public const string RemotePort_FMAUpdaterExec = @"jp.co.teldanex.fiscannerManager.Agent.UpdaterExec_{0}";
        public const string RemoteUri_FMAUpdaterExec = @"FMAUpdaterExecRemote";
        /// <summary>
        /// Repeats the exec port and URI literally, so all three must change together.
        /// </summary>
        public const string RemoteUrl_FMAUpdaterExec = @"ipc://jp.co.teldanex.fiscannerManager.Agent.UpdaterExec_{0}/FMAUpdaterExecRemote";

        public const string RemotePort_FMAUpdaterUI = @"jp.co.teldanex.fiscannerManager.Agent.UpdaterUI_{0}";
        public const string RemoteUri_FMAUpdaterUI = @"FMAUpdaterUIRemote";
        public const string RemoteUrl_FMAUpdaterUI = @"ipc://jp.co.teldanex.fiscannerManager.Agent.UpdaterUI_{0}/FMAUpdaterUIRemote";

        /// <summary>
        /// The Global\ prefix places this named mutex in the machine-wide kernel namespace, so
        /// every session shares it; unlike the ports, it has no {0}.
        /// </summary>
        public const string MutexName_FMAUpdaterUI = @"Global\jp.co.teldanex.fiscannerManager.Agent.UpdaterUI";

        /// <summary>
        /// ソフトウェア更新ツール起動元の種類です
        /// </summary>
        public enum UpdaterStartKind
        {
            /// <summary>
            /// 自動更新
            /// </summary>
            Auto = 0,

            /// <summary>
            /// 手動更新
            /// </summary>
            Manual = 1,

            /// <summary>
            /// 自己更新アップデータ
            /// </summary>
            Self = 2,

            /// <summary>
            /// シリアル継続アップデータ
            /// </summary>
            Cont = 3,

            /// <summary>
            /// ソフトウェア更新後アップデータ
            /// </summary>
            PostEnv = 4,

            /// <summary>
            /// アップデーターから再起動されたアップデーター
            /// </summary>
            Next = 5,

            /// <summary>
            /// 不明なアップデーター
            /// </summary>
            Unknown = 99,
            /// <summary>
            /// Declared after Unknown, but its explicit value 6 follows Next (5).
            /// </summary>
            MtnFwUpd = 6,
        }
    }
}
