/*
 * Takes one configuration file path, gets a folder from the native getSAPInstallDir export, and
 * runs ScandAllImpProc.exe from that folder with the quoted path plus /NEW and /COMSET, hidden.
 * Main waits for that process and returns its exit code, or one of the negative codes below.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    class FMASetSAPEnv
    {
        // エラーコード
        private const int RTN_ARGUMENT_NUM_ERR = -1;   //引数個数が不正
        /// <summary>
        /// Main returns these through the same value as the child's exit code, so a child exiting
        /// with -1, -2 or -3 looks the same to the caller.
        /// </summary>
        private const int RTN_EXEC_CMD_ERR = -2;   //コマンド実行時にエラー
        private const int RTN_INTERNAL_ERR = -3;   //SAP内部エラー発生
        
        // 実行ファイル名
        private const string EXEC_SET_SAP_ENV_NAME = "ScandAllImpProc.exe";
        
        // 実行引数
        private const string EXEC_SET_SAP_ENV_ARGUMENT_NEW = "/NEW";            // 新規登録
        private const string EXEC_SET_SAP_ENV_ARGUMENT_COMSET = "/COMSET";      // 共通設定使用

        // ScandAllPRO_check.dllのCのインポート
        [DllImport("ScandAllPRO_check.dll", EntryPoint = "getSAPInstallDir")]
        public static extern int getSAPInstallDir(System.Text.StringBuilder lpDir);

        // メイン関数
        static int Main(string[] args)
        {
            // 引数チェック
            if (args.Length != 1)
            {
                return RTN_ARGUMENT_NUM_ERR;
            }

            // 設定ファイルのパス
            string cfgPath = args[0];

            // SAPのインストール先を取得
            int result = 0;
            // The native call writes the folder into this 260-character buffer. The file name is
            // appended directly with no separator, so the folder must already end in one.
            System.Text.StringBuilder rootFolder = new System.Text.StringBuilder(260);
            result = getSAPInstallDir(rootFolder);

            // 戻り値が2以外はエラー
            if (result != 2)
            {
                // Any result other than 2, including 0, stops here before a process starts.
                return RTN_INTERNAL_ERR;
            }

            // 実行ファイル絶対パス
            string scandAllImpProc = String.Format("{0}{1}", rootFolder.ToString(), EXEC_SET_SAP_ENV_NAME);

            // プロセスの実行
            try
            {
                Process proc = null;

                // 新しいプロセスのオブジェクトを作成
                proc = new Process();

                // 起動する実行ファイルのパスを設定
                proc.StartInfo.FileName = scandAllImpProc;

                // プロセス起動時の引数の設定
                proc.StartInfo.Arguments = String.Format("\"{0}\" {1} {2}",
                    cfgPath, EXEC_SET_SAP_ENV_ARGUMENT_NEW, EXEC_SET_SAP_ENV_ARGUMENT_COMSET);

                // プロセスのウインドウスタイルを設定
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // ウインドウを作成しない
                proc.StartInfo.CreateNoWindow = true;
            
                // プロセスの実行
                proc.Start();

                // プロセスの終了待ち
                proc.WaitForExit();

                // 戻り値を返却
                return proc.ExitCode;
            }
            catch(Exception)
            {
                // Catches failures from starting, waiting or reading the exit code, for example an
                // executable that is missing. A nonzero exit from the child itself does not come
                // here.
                return RTN_EXEC_CMD_ERR;
            }
        }
    }
}
