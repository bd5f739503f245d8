/*
 * Two value types used as table rows: SEND_SCANNER_ERR_INFO pairs an error type and detail code
 * with flags for where the error goes and an event kind, and ERG_INFO groups four strings read for
 * an EG200 device.
 */
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    #region "送信先スキャナエラー詳細コード"
    /// <summary>
    /// 送信先スキャナエラー詳細コードの情報管理構造体
    /// </summary>
    public struct SEND_SCANNER_ERR_INFO
    {
        // 送信先エラーコード値
        public string type;

        // 詳細コード値
        public long detailCode;

        // エラー情報送信先 
        public bool sendServer;
        public bool sendMail;
        public bool sendTrap;

        // 上記以外のイベント種別
        public bool outputMib;        //MIB出力判定
        public AMScannerEventKind eventKind;

        /// <summary>
        /// Arguments are positional: p3 to p5 set the server, mail and trap flags in that order and
        /// p6 sets outputMib, so swapping two booleans at a call site still compiles but routes the
        /// error differently.
        /// </summary>
        public SEND_SCANNER_ERR_INFO(string p1, long p2, bool p3, bool p4, bool p5,bool p6 ,AMScannerEventKind p7)
        {
            this.type = p1;
            this.detailCode = p2;

            this.sendServer = p3;
            this.sendMail = p4;
            this.sendTrap = p5;

            this.outputMib = p6;
            this.eventKind = p7;
        }
    }
    #endregion

    #region "EG200取得情報"
    /// <summary>
    /// EG200取得情報管理構造体
    /// </summary>
    public struct ERG_INFO
    {
        public string strErrCode0;      // ERRORSTATUSPART0
        public string strErrCode1;      // ERRORSTATUSPART1
        public string strERG_Dir;       // 指令室/会議室
        public string strERG_ModelName; // 開閉音除外用機種名

        /// <summary>
        /// p1 to p4 map in declaration order to the two error status parts, the directory field and
        /// the model name.
        /// </summary>
        public ERG_INFO(string p1, string p2, string p3, string p4)
        {
            this.strErrCode0 = p1;
            this.strErrCode1 = p2;
            this.strERG_Dir = p3;
            this.strERG_ModelName = p4;
        }
    }
    #endregion
}
