/*
 * Writes one scanner's details to fiAgent_Ftscinfo.xml in a fiscannerManager folder under the temp
 * path. SaveSTIDeviceInfo copies the model name and a text form of the connection type into
 * fields, then calls SaveXML. SaveXML deletes any existing file and writes a fresh indented UTF-8
 * document from all the fields. In this class only modelName and phys_info are assigned after
 * construction, so the other elements carry their initial values: empty text, and 0 for eml_mode.
 * Each save replaces the whole file, so after several scanners are saved in turn it describes only
 * the last one.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Ftscinfo.xmlを出力するクラス。
    /// </summary>
    class FMASTIInfoFTSCINFOXml
    {
        #region 定数

        /// <summary>
        /// メンテナンスオフ通知時の値。
        /// </summary>
        private const int EML_MODE_OFF = 0;

        /// <summary>
        /// メンテナンスオン通知時の値。
        /// </summary>
        private const int EML_MODE_ON = 1;

        /// <summary>
        /// FTSCN_CGAファイル名
        /// </summary>
        private const String FTSCINFO_OUTPUTFILE = "fiAgent_Ftscinfo.xml";

        /// <summary>
        /// xml格納用定数
        /// </summary>
        private const String FTSCINFO_OUTDIR = "fiscannerManager";

        #endregion

        #region XMLタグ
        /// <summary>
        /// スキャン回数情報ルートタグ
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_SCANNER = "Scanner";

        /// <summary>
        /// モデル名
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_MODEL = "model";
        /// <summary>
        /// シリアル番号
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_N_SERIAL = "n_serial";
        /// <summary>
        /// 送り先の数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_DEST = "nb_dest";
        /// <summary>
        /// ファームのバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_FIRMWARE = "firmware";
        /// <summary>
        /// インプリンターの有無
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_IMPRINTER = "imprinter";
        /// <summary>
        /// ジョブ開始時にカウントアップされない合計用口数(ジャム原紙)
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_FIRST_NUM = "first_num";
        /// <summary>
        /// 総コード給紙された原稿の枚数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES = "nb_pages";
        /// <summary>
        /// 表面側に給紙された原稿の枚数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES_FB = "nb_pages_FB";
        /// <summary>
        /// 裏面側に給紙された原稿の枚数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES_Return = "nb_pages_Return";
        /// <summary>
        /// 総クリーニング用の併給口数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_CLEAN = "nb_clean";
        /// <summary>
        /// 分離ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_BRAKE = "nb_brake";
        /// <summary>
        /// ピックアップローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_PICK = "nb_pick";
        /// <summary>
        /// 搬送ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_SEPARATOR = "nb_separator";
        /// <summary>
        /// パッドユニット数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_PAD = "nb_pad";
        /// <summary>
        /// フィードローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_FEED = "nb_feed";
        /// <summary>
        /// 紙押さえローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_ASSIST = "nb_assist";
        /// <summary>
        /// 総インクニップ圧切替アーム作動回数（位置合わせ）
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_INKPOS = "nb_inkpos";
        /// <summary>
        /// 総インクニップ圧切替アーム作動回数（引用判別時）
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_INKPRE = "nb_inkpre";
        /// <summary>
        /// 総インク塗布ローラー作動回数（表面側）
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_INKFRONT = "nb_inkfront";
        /// <summary>
        /// 総インク塗布ローラー作動回数（裏面側）
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_INKBACK = "nb_inkback";
        /// <summary>
        /// ジョブ処理時の総分離ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_LF_BRAKE = "nb_lf_brake";
        /// <summary>
        /// ジョブ処理時の総ピックアップローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_LF_PICK = "nb_lf_pick";
        /// <summary>
        /// ジョブ処理時の総搬送ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_LF_SEPARATOR = "nb_lf_separator";
        /// <summary>
        /// ジョブ処理時の総紙押さえローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_LF_ASSIST = "nb_lf_assist";
        /// <summary>
        /// 総クリーニング代替カウンタ
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_CYC_CLEAN = "nb_cyc_clean";
        /// <summary>
        /// ウェイト情報に設定された総分離ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_BRAKE = "nb_wn_brake";
        /// <summary>
        /// ウェイト情報に設定された総ピックアップローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_PICK = "nb_wn_pick";
        /// <summary>
        /// ウェイト情報に設定された総搬送ローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_SEPARATOR = "nb_wn_separator";
        /// <summary>
        /// ウェイト情報に設定されたパッドユニット数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_PAD = "nb_wn_pad";
        /// <summary>
        /// ウェイト情報に設定された総フィードローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_FEED = "nb_wn_feed";
        /// <summary>
        /// ウェイト情報に設定された総紙押さえローラー数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_ASSIST = "nb_wn_assist";
        /// <summary>
        /// ウェイト情報に設定された総インクニップ圧切替アーム作動回数
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_NB_WN_INK = "nb_wn_ink";
        /// <summary>
        /// 接続状態
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_PHYS_INFO = "phys_info";
        /// <summary>
        /// メンテナンス状態
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_EML_MODE = "eml_mode";
        /// <summary>
        /// マシン識別名
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_EML_ORG_NAME = "eml_org_name";
        /// <summary>
        /// 制御モード
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_CGA = "CGA";
        /// <summary>
        /// 制御モードのバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_CGA_VER = "CGA_ver";
        /// <summary>
        /// IPアドレス
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_FI5000N_IP = "fi5000n_IP";
        /// <summary>
        /// fi5000nモジュール名
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_FI5000N_NAME = "fi5000n_name";
        /// <summary>
        /// パッケージバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_PACKAGE = "package";
        /// <summary>
        /// ISISカーネルバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_ISIS_VER = "ISIS_ver";
        /// <summary>
        /// TWAINセスメインバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_MINIDRIVER = "minidriver";
        /// <summary>
        /// SOP DLLバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_SOP_VER = "sop_ver";
        /// <summary>
        /// fi5000nモジュールバージョン
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_FI5000N_VER = "fi5000n_ver";
        /// <summary>
        /// ルートタグ
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_STATUS = "status";
        /// <summary>
        /// デバイス情報
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_DEV_STATUS = "dev_status";
        /// <summary>
        /// コマンド送信失敗：負荷
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_CMD_STATUS = "cmd_status";
        /// <summary>
        /// デバイスエラー
        /// </summary>
        private const string FMASTIINFOFTSCINFO_XML_TAG_ERR_STATUS = "err_status";
        #endregion

        /// <summary>
        /// モデル名
        /// </summary>
        private string modelName = string.Empty;

        /// <summary>
        /// ボードのシリアル番号
        /// </summary>
        private String n_serial = string.Empty;

        /// <summary>
        ///  送り先の数
        /// </summary>
        private string nb_dest = string.Empty;

        /// <summary>
        /// ファームのバージョン
        /// </summary>
        private string firmware = string.Empty;

        /// <summary>
        ///  インプリンターの状況
        /// </summary>
        private string imprinter = string.Empty;

        /// <summary>
        /// ジョブ開始時にカウントアップされない合計用口数
        /// </summary>
        private string first_num = string.Empty;

        /// <summary>
        /// 総コード給紙された原稿の枚数
        /// </summary>
        private string nb_pages = string.Empty;

        /// <summary>
        /// 表面側に給紙された原稿の枚数
        /// </summary>
        private string nb_pages_FB = string.Empty;

        /// <summary>
        /// 裏面側に給紙された原稿の枚数
        /// </summary>
        private string nb_pages_Return = string.Empty;

        /// <summary>
        ///  総クリーニング用の併給口数
        /// </summary>
        private string nb_clean = string.Empty;

        /// <summary>
        ///  分離ローラー数
        /// </summary>
        private string nb_brake = string.Empty;

        /// <summary>
        /// ピックアップローラー数
        /// </summary>
        private string nb_pick = string.Empty;

        /// <summary>
        /// 搬送ローラー数
        /// </summary>
        private string nb_separator = string.Empty;

        /// <summary>
        /// パッドユニット数
        /// </summary>
        private string nb_pad = string.Empty;

        /// <summary>
        ///  フィードローラー数
        /// </summary>
        private string nb_feed = string.Empty;

        /// <summary>
        /// 紙押さえローラー数
        /// </summary>
        private string nb_assist = string.Empty;

        /// <summary>
        ///  総インクニップ圧切替アーム作動回数（位置合わせ）
        /// </summary>
        private string nb_inkpos = string.Empty;

        /// <summary>
        /// 総インクニップ圧切替アーム作動回数（引用判別時）
        /// </summary>
        private string nb_inkpre = string.Empty;

        /// <summary>
        ///  総インク塗布ローラー作動回数（表面側）
        /// </summary>
        private string nb_inkfront = string.Empty;

        /// <summary>
        /// 総インク塗布ローラー作動回数（裏面側）
        /// </summary>
        private string nb_inkback = string.Empty;

        /// <summary>
        /// ジョブ処理時の総分離ローラー数
        /// </summary>
        private string nb_lf_brake = string.Empty;

        /// <summary>
        ///  ジョブ処理時の総ピックアップローラー数
        /// </summary>
        private string nb_lf_pick = string.Empty;

        /// <summary>
        /// ジョブ処理時の総搬送ローラー数
        /// </summary>
        private string nb_lf_separator = string.Empty;

        /// <summary>
        ///  ジョブ処理時の紙押さえローラー数
        /// </summary>
        private string nb_lf_assist = string.Empty;

        /// <summary>
        /// 総クリーニング代替カウンタ
        /// </summary>
        private string nb_cyc_clean = string.Empty;

        /// <summary>
        ///  ウェイト情報に設定された総分離ローラー数
        /// </summary>
        private string nb_wn_brake = string.Empty;

        /// <summary>
        /// ウェイト情報に設定された総ピックアップローラー数
        /// </summary>
        private string nb_wn_pick = string.Empty;

        /// <summary>
        ///  ウェイト情報に設定された総搬送ローラー数
        /// </summary>
        private string nb_wn_separator = string.Empty;

        /// <summary>
        /// ウェイト情報に設定されたパッドユニット数
        /// </summary>
        private string nb_wn_pad = string.Empty;

        /// <summary>
        ///  ウェイト情報に設定された総フィードローラー数
        /// </summary>
        private string nb_wn_feed = string.Empty;

        /// <summary>
        /// ウェイト情報に設定された総紙押さえローラー数
        /// </summary>
        private string nb_wn_assist = string.Empty;

        /// <summary>
        /// ウェイト情報に設定された総インクニップ圧切替アーム作動回数
        /// </summary>
        private string nb_wn_ink = string.Empty;

        /// <summary>
        ///  スキャナの接続方法
        /// </summary>
        private string phys_info = string.Empty;

        /// <summary>
        ///  エミュレートモード
        /// </summary>
        private string eml_mode = EML_MODE_OFF.ToString();
        /// <summary>
        /// エミュレートスキャナの情報
        /// </summary>
        private string eml_org_name = string.Empty;

        /// <summary>
        /// CGAモード情報
        /// </summary>
        private string cga = string.Empty;

        /// <summary>
        ///  CGAのバージョン情報
        /// </summary>
        private string cga_ver = string.Empty;

        /// <summary>
        /// CGAの接続先IPアドレス
        /// </summary>
        private string fi5000n_IP = string.Empty;

        /// <summary>
        ///  モジュール名情報
        /// </summary>
        private string fi5000n_name = string.Empty;

        /// <summary>
        ///  パッケージファイルバージョン
        /// </summary>
        private string package = string.Empty;

        /// <summary>
        /// ISISカーネルのバージョン
        /// </summary>
        private string isis_ver = string.Empty;

        /// <summary>
        /// TwSM.DLLのバージョン
        /// </summary>
        private string minidriver = string.Empty;

        /// <summary>
        /// SOP.DLLのバージョン
        /// </summary>
        private string sop_ver = string.Empty;

        /// <summary>
        /// モジュールのバージョン
        /// </summary>
        private string fi5000n_ver = string.Empty;

        /// <summary>
        /// デバイスのエラー情報
        /// </summary>
        private string dev_status = string.Empty;

        /// <summary>
        /// コマンドがエラーで送信出来ないエラーが発生
        /// </summary>
        private string cmd_status = string.Empty;

        /// <summary>
        /// デバイスステータスの結果がエラー状態
        /// </summary>
        private string err_status = string.Empty;

        #region メソッド

        /// <summary>
        /// デバイス情報を保存処理
        /// </summary>
        /// <param name="scannerInfo">デバイス情報</param>
        internal void SaveSTIDeviceInfo(FMASTIInfoDeviceScannerInfo scannerInfo)
        {
            string funcName = "FMASTIInfoFTSCINFOXml.SaveSTIDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            // A null record writes nothing and leaves any earlier file and the field values
            // untouched.
            if (scannerInfo == null)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, " End : In ScannerInfo obj is NULL. Not Save.");
                return;
            }

            // The fields keep these values on the instance, so a later call overwrites them and
            // the XML always reflects the most recent record passed in.
            modelName = scannerInfo.ScannerMachineName;
            // ScannerTypeToString turns the connection type into the text that ends up in the
            // phys_info element.
            phys_info = FMASTIInfoCommon.ScannerTypeToString(scannerInfo.ScannerType);
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Set Scanner Info is Scannar ModelName = " + modelName +
                " Phys Info = " + phys_info);

            // Every non-null call rewrites the file from scratch: saving scanner A and then
            // scanner B leaves a file that describes only B.
            SaveXML();

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
        }

        /// <summary>
        /// Ftscinfo.xmlファイルの出力処理を行う
        /// </summary>
        private void SaveXML()
        {
            string funcName = "FMASTIInfoFTSCINFOXml.SaveXML";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            //スキャン回数情報ファイルの作成をする場所
            string directorypath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), FTSCINFO_OUTDIR);
            // With a temp path of C:\Temp\ the folder is C:\Temp\fiscannerManager and the file
            // becomes C:\Temp\fiscannerManager\fiAgent_Ftscinfo.xml. CreateDirectory also creates
            // any missing parent folders.
            if (!Directory.Exists(directorypath))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Create Dir.");
                Directory.CreateDirectory(directorypath);
            }

            //Windowsのテンポラリフォルダのフルパスを取得し、上記連結
            string outFileName = System.IO.Path.Combine(directorypath, FTSCINFO_OUTPUTFILE);
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "XML File Path = " + outFileName);
            
            // The old file is removed before a new one is opened, so from here until the writer
            // finishes there is no complete file at that path.
            if (File.Exists(outFileName))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Delete File.");
                // Deletion is attempted only when the file exists, so a first run goes straight to
                // creating it.
                FMACommonLib.DeleteFile(outFileName);
            }

            // Declared outside the try so the finally block can close the stream even when
            // creating or using the XmlTextWriter throws.
            FileStream outStream = null;
            // Inside, WriteStartDocument(true) writes a declaration marked standalone, elements
            // are indented, and WriteElementString escapes markup characters in each value.
            // Disposing the writer at the end of the using block also closes outStream.
            try
            {
                // No exception is caught in this method. If opening or writing fails, the
                // exception reaches the caller of SaveSTIDeviceInfo, and the earlier file is
                // already deleted by then. outStream stays null when the open itself failed.
                outStream = FMACommonLib.OpenFileToWrite(outFileName);

                //xmlファイル作成
                using (System.Xml.XmlTextWriter writer = new XmlTextWriter(outStream, System.Text.Encoding.UTF8))
                {
                    // インデント
                    writer.Formatting = Formatting.Indented;

                    // XMLの作成開始
                    writer.WriteStartDocument(true);

                    // ルートエレメント
                    writer.WriteStartElement(FMASTIINFOFTSCINFO_XML_TAG_SCANNER);

                    //モデル名
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_MODEL, modelName);
                    //シリアル番号
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_N_SERIAL, n_serial);
                    //送り先の数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_DEST, nb_dest);
                    //ファームのバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_FIRMWARE, firmware);
                    //インプリンターの有無
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_IMPRINTER, imprinter);
                    //ジョブ開始時にカウントアップされない合計用口数(ジャム原紙)
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_FIRST_NUM, first_num);
                    //総コード給紙された原稿の枚数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES, nb_pages);
                    //表面側に給紙された原稿の枚数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES_FB, nb_pages_FB);
                    //裏面側に給紙された原稿の枚数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_PAGES_Return, nb_pages_Return);
                    //総クリーニング用の併給口数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_CLEAN, nb_clean);
                    //分離ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_BRAKE, nb_brake);
                    //ピックアップローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_PICK, nb_pick);
                    //搬送ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_SEPARATOR, nb_separator);
                    //パッドユニット数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_PAD, nb_pad);
                    //フィードローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_FEED, nb_feed);
                    //紙押さえローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_ASSIST, nb_assist);
                    //総インクニップ圧切替アーム作動回数（位置合わせ）
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_INKPOS, nb_inkpos);
                    //総インクニップ圧切替アーム作動回数（引用判別時）
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_INKPRE, nb_inkpre);
                    //総インク塗布ローラー作動回数（表面側）
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_INKFRONT, nb_inkfront);
                    //総インク塗布ローラー作動回数（裏面側）
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_INKBACK, nb_inkback);
                    //ジョブ処理時の総分離ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_LF_BRAKE, nb_lf_brake);
                    //ジョブ処理時の総ピックアップローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_LF_PICK, nb_lf_pick);
                    //ジョブ処理時の総搬送ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_LF_SEPARATOR, nb_lf_separator);
                    //ジョブ処理時の総紙押さえローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_LF_ASSIST, nb_lf_assist);
                    //総クリーニング代替カウンタ
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_CYC_CLEAN, nb_cyc_clean);
                    //ウェイト情報に設定された総分離ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_BRAKE, nb_wn_brake);
                    //ウェイト情報に設定された総ピックアップローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_PICK, nb_wn_pick);
                    //ウェイト情報に設定された総搬送ローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_SEPARATOR, nb_wn_separator);
                    //ウェイト情報に設定されたパッドユニット数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_PAD, nb_wn_pad);
                    //ウェイト情報に設定された総フィードローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_FEED, nb_wn_feed);
                    //ウェイト情報に設定された総紙押さえローラー数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_ASSIST, nb_wn_assist);
                    //ウェイト情報に設定された総インクニップ圧切替アーム作動回数
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_NB_WN_INK, nb_wn_ink);
                    //接続状態
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_PHYS_INFO, phys_info);
                    //メンテナンス状態
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_EML_MODE, eml_mode);
                    //マシン識別名
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_EML_ORG_NAME, eml_org_name);
                    //制御モード
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_CGA, cga);
                    //制御モードのバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_CGA_VER, cga_ver);
                    //IPアドレス
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_FI5000N_IP, fi5000n_IP);
                    //モジュール名
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_FI5000N_NAME, fi5000n_name);
                    //パッケージバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_PACKAGE, package);
                    //ISISカーネルバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_ISIS_VER, isis_ver);
                    //TWAINセスメインバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_MINIDRIVER, minidriver);
                    //SOP DLLバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_SOP_VER, sop_ver);
                    //fi5000nモジュールバージョン
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_FI5000N_VER, fi5000n_ver);

                    // The three status values sit in a nested status element after the last flat
                    // child. The resulting shape is a Scanner root holding model, n_serial and the
                    // other flat elements in the order above, then status holding dev_status,
                    // cmd_status and err_status.
                    writer.WriteStartElement(FMASTIINFOFTSCINFO_XML_TAG_STATUS);
                    //デバイス情報
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_DEV_STATUS, dev_status);
                    //コマンド送信失敗を示す値
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_CMD_STATUS, cmd_status);
                    //エラー状態を示す値
                    writer.WriteElementString(FMASTIINFOFTSCINFO_XML_TAG_ERR_STATUS, err_status);
                    // WriteEndElement closes the innermost open element, so this call ends status
                    // and the next one ends the Scanner root; swapping their positions around the
                    // status children would place those children under the root instead.
                    writer.WriteEndElement();

                    // ルートエレメント終了
                    writer.WriteEndElement();

                    // XMLの作成終了
                    writer.WriteEndDocument();
                }
            }
            finally
            {
                // After a normal run the writer has already closed outStream. FileStream accepts
                // Close and Dispose again, so this block does real work only when the writer was
                // never built or its constructor threw.
                if (outStream != null)
                {
                    outStream.Close();
                    outStream.Dispose();
                }
            }

            // Reached only when the whole document was written; a failure skips this line.
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
        }

        #endregion
    }
}
