using System;

namespace jp.co.teldanex.fiscannerManager.Agent.Service.RemoteObject
{
    /// <summary>
    /// サービス処理用リモートクラス(FMAServiceControl から利用)
    /// サービスプロセスがイベントに処理を登録し、IPC で公開する。
    /// </summary>
    public class FMAServiceRemote : MarshalByRefObject
    {
        /// <summary>
        /// リモートオブジェクトの有効期間を無期限にする
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // Returning null gives the object no lease, so it is not disconnected after a period
            // of idleness.
            return null;
        }

        #region リモートコール契約
        /// <summary>
        /// サービスプロセスからプログラムを起動する
        /// </summary>
        public delegate bool CallHandler_execProg(string exePgmPath, string exePgmArgs, string workingDir, FMAServiceControl.ExecWinStyle winStyle, bool waitExec, out int resultCode, out string errMsg);
        /// <summary>
        /// The handler fields are static, so every instance that remoting creates for this type
        /// forwards to the same handlers. Subscribing once in the service process covers all
        /// callers.
        /// </summary>
        private static CallHandler_execProg onExecProg;
        /// <summary>
        /// ログオン中ユーザの権限でプログラムを起動する
        /// </summary>
        public delegate bool CallHandler_execProgAsUser(string exePgmPath, string exePgmArgs, string workingDir, bool waitExec, out int resultCode, out string errMsg);
        private static CallHandler_execProgAsUser onExecProgAsUser;
        /// <summary>
        /// ログオン中の全ユーザの権限でプログラムを起動する
        /// </summary>
        public delegate bool CallHandler_execProgAsAllUsers(string exePgmPath, string exePgmArgs, string workingDir, out string errMsg);
        private static CallHandler_execProgAsAllUsers onExecProgAsAllUsers;
        #endregion

        #region アプリからのリモートコール対象
        public static event CallHandler_execProg EventCall_execProg
        {
            add { onExecProg += value; }
            remove { onExecProg -= value; }
        }
        public bool ExecProgCall(string exePgmPath, string exePgmArgs, string workingDir, FMAServiceControl.ExecWinStyle winStyle, bool waitExec, out int resultCode, out string errMsg)
        {
            // With no handler attached this throws NullReferenceException. With several attached,
            // each runs in turn, and the caller sees only the return value and out values of the
            // last one.
            return onExecProg(exePgmPath, exePgmArgs, workingDir, winStyle, waitExec, out resultCode, out errMsg);
        }

        public static event CallHandler_execProgAsUser EventCall_execProgAsUser
        {
            add { onExecProgAsUser += value; }
            remove { onExecProgAsUser -= value; }
        }
        public bool ExecProgAsUserCall(string exePgmPath, string exePgmArgs, string workingDir, bool waitExec, out int resultCode, out string errMsg)
        {
            return onExecProgAsUser(exePgmPath, exePgmArgs, workingDir, waitExec, out resultCode, out errMsg);
        }

        public static event CallHandler_execProgAsAllUsers EventCall_execProgAsAllUsers
        {
            add { onExecProgAsAllUsers += value; }
            remove { onExecProgAsAllUsers -= value; }
        }
        public bool ExecProgAsAllUsersCall(string exePgmPath, string exePgmArgs, string workingDir, out string errMsg)
        {
            return onExecProgAsAllUsers(exePgmPath, exePgmArgs, workingDir, out errMsg);
        }
        #endregion
    }
}
