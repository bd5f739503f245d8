using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    //------------------------------------------------------------------------------
    // クラス名 ： FMASTIInfoMain
    // 機能概要 ： STI情報検索
    //------------------------------------------------------------------------------
    internal class FMASTIInfoMain
    {
        #region 定数
        //正常終了
        private const int FMASTIINFO_RESULT_OK = 0;
        //他ベンダーのスキャナを発見しました(False)
        private const int FMASTIINFO_RESULT_FOUND_OTHERVENDOR = 1;
        //未知のスキャナ(インストール要求)
        private const int FMASTIINFO_RESULT_NEED_MODULE = 2;
        //次実行処理なし(異常処理)
        private const int FMASTIINFO_RESULT_ERROR = -1;
        //スキャナが見つかったが未対応のスキャナ
        private const int FMASTIINFO_RESULT_NOTSUPPORT = -2;
        //指定したスキャナが見つからない
        private const int FMASTIINFO_RESULT_NOTFOUND = -3;
        //INV 呼出し種別 FTSCINFO
        private const int FMASTIINFO_INVTYPE_FTSCINFO = 0;
        //INV 呼出し種別 STI
        private const int FMASTIINFO_INVTYPE_STI = 1;
        //INV 呼出し種別 未知(STIとFTSCINFO以外の全て)
        private const int FMASTIINFO_INVTYPE_UNKNOWN = -1;
        //コマンドライン解析時の数
        private const int FMASTIINFO_CMD_LENGTH = 2;
        //スキャナサポートモード 自社製品のみ
        private const int FMASTIINFO_SUPPORTMODE_ONLY_OUR_PRODUCTS = 0;
        #endregion

        #region メンバ
        //トレース
        private static AMTrace trace;
        #endregion

        class PrevInfo
        {
            //１つ前回ランの繋がっていたスキャナ名
            internal string strPrevScannerName = string.Empty;
            //INV呼出し区分
            internal int prevInvType = FMASTIINFO_INVTYPE_UNKNOWN; //-1 UNKNOWN  0 FTSCINFO  1 STI 
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： main
        // 機能概要 ： Main
        // パラメータ ： args (IN)スキャナ名称
        //     復帰値 ： 処理結果
        //------------------------------------------------------------------------------
        private static int Main(string[] args)
        {
            string strMethodName = "FMASTIInfoMain.Main";

            try
            {
                //セッションID 取得
                FMASTIInfoCommon.TraceInitialize();

                //トレース生成(STI専用トレース出力)
                //設定ファイル取得
                FMAgentSettingXml xmlSetting = new FMAgentSettingXml();

                AMTrace.Priotity iTracePriotity = AMTrace.StringToProiority(xmlSetting.STIInfoTracePriority);

                string strTracePath = string.Format(@"{0}logs\FMASTIInfo.log", FMACommonLib.GetAgentCommonAppLocation());

                //ローテーション単位
                if (xmlSetting.STIInfoTraceType == (int)FMTraceType.Days)
                {
                    //日数単位
                    trace = new AMTrace(strTracePath, iTracePriotity, xmlSetting.STIInfoTraceDays);
                }
                else
                {
                    //世代単位
                    trace = new AMTrace(strTracePath, iTracePriotity, xmlSetting.STIInfoTraceSize, xmlSetting.STIInfoTraceGeneration);
                }

                //開始ログ
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

                //----------------------------------------
                //パラメーター取得
                //----------------------------------------
                List<FMASTIInfoDeviceScannerInfo> deList = null;

                //----------------------------------------
                //前回情報取得
                //----------------------------------------
                PrevInfo prevInfo = new PrevInfo();
                try
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Call GetPrevInfo");
                    // The argument check and the parse run inside their own try so that a failure
                    // here returns the error code without trying to enumerate devices.
                    prevInfo = GetPrevInfo(args);
                }
                catch (Exception exp)
                {
                    FMASTIInfoCommon.WriteErrorTraceLog(strMethodName, exp.Message);
                    return FMASTIINFO_RESULT_ERROR;
                }

                //前回スキャナ名取得
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Get PrevScanner Name = " + prevInfo.strPrevScannerName);
                //前回ＩＮＶ呼出し区分取得
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Get PrevInvType = " + prevInfo.prevInvType.ToString());

                //デバイス情報を取得する
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Call GetDeviceInfo.");
                GetDeviceInfo(ref deList);
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "GetDeviceInfo Success.");

                int iResult = FMASTIINFO_RESULT_ERROR;

                // CreateDeviceInfo both decides the result code and, when a scanner is chosen,
                // saves its details; nothing after this point saves scanner details again.
                iResult = CreateDeviceInfo(prevInfo, deList);

                //----------------------------------------
                //未対応の場合はSCSI情報取得を行う
                //----------------------------------------
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "STI Create Result = " + iResult.ToString());
                // Only these two codes are passed on, so CreateSCSIDeviceInfo can safely
                // return stiResult unchanged as its fallback.
                if (iResult == FMASTIINFO_RESULT_NOTSUPPORT
                    || iResult == FMASTIINFO_RESULT_NOTFOUND)
                {
                    List<FMASTIInfoSupportScannerInfo> scsiDeviceList;

                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Call GetSCSIDeviceInfo.");
                    scsiDeviceList = new List<FMASTIInfoSupportScannerInfo>();
                    GetSCSIDeviceInfo(ref scsiDeviceList);
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "GetSCSIDeviceInfo Success.");

                    // A SCSI scanner that needs a module or is SOP-only replaces the STI
                    // result; otherwise the STI result stands.
                    iResult = CreateSCSIDeviceInfo(iResult, scsiDeviceList);
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "SCSI Create Result = " + iResult.ToString());
                }

                //----------------------------------------
                //ＳＴＩ情報ファイルコピー
                //----------------------------------------
                try
                {
                    // The STI information file is moved aside only when the outcome is NotSupport
                    // or NeedModule, so other results leave it in place.
                    if (iResult == FMASTIINFO_RESULT_NOTSUPPORT
                      || iResult == FMASTIINFO_RESULT_NEED_MODULE)
                    {
                        // A failure while moving the file is logged and ignored, so the result
                        // code computed above is still returned.
                        CopyDeviceInfFile();
                    }
                }
                catch (Exception exp)
                {
                    FMASTIInfoCommon.WriteErrorTraceLog(strMethodName, exp.Message);
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Delete File Failed. but Ignore.");
                }

                //終了ログ
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End.");
                // Positive codes mean a scanner was handled (0 ok, 1 other vendor, 2 needs
                // module); negative codes mean error, unsupported or not found.
                return iResult;
            }
            catch (Exception exp)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(strMethodName, exp.Message);
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Result = " + FMASTIINFO_RESULT_ERROR.ToString());
                return FMASTIINFO_RESULT_ERROR;
            }
            finally
            {
                //トレースDisposeApp()
                if (trace != null)
                {
                    // The trace is shared through a static field, so it is cleared after Dispose
                    // to keep later calls from writing to a disposed trace.
                    trace.Dispose();
                    trace = null;
                }
            }
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CopyDeviceInfFile
        // 機能概要 ： STI 情報ファイルコピー処理
        // パラメータ ： なし
        //     復帰値 ： なし
        //------------------------------------------------------------------------------
        private static void CopyDeviceInfFile()
        {
            string strMethodName = "FMASTIInfoMain.CopyDeviceInfFile";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //ＳＴＩ情報保存ファイルパス
            string strSTIInfoFilePath = FMASTIInfoCommon.GetPreSTIInfoFilePath();

            //メンテナンス情報ファイルパス
            string strMaintenanceInfoFilePath = FMASTIInfoCommon.GetPreSTIInfoMaintenanceInfoPath();

            //「ＳＴＩデバイス情報」ファイルの存在チェック
            if (File.Exists(strSTIInfoFilePath))
            {
                //「ＳＴＩデバイス情報」ファイルをメンテナンス情報ファイルへコピーして削除する
                FMACommonLib.CopyFile(strSTIInfoFilePath, strMaintenanceInfoFilePath, 3);
                // The file is deleted only after the copy call returns; if the copy throws, the
                // file stays and Main ignores the exception.
                FMACommonLib.DeleteFile(strSTIInfoFilePath);
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End.");
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： GetPrevInfo
        // 機能概要 ： 前回実行したスキャナ情報取得
        // パラメータ ： args (IN)コマンドライン
        //     復帰値 ： スキャナ情報
        //------------------------------------------------------------------------------
        private static PrevInfo GetPrevInfo(string[] args)
        {
            string strMethodName = "FMASTIInfoMain.GetPrevInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            PrevInfo prevInfo = new PrevInfo();
            // Exactly two arguments are required: the previous scanner name and the INV call type.
            // Any other count yields the defaults, an empty name and UNKNOWN.
            if (args == null || args.Length != FMASTIINFO_CMD_LENGTH)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Args is not found. args Length is NULL or not " + FMASTIINFO_CMD_LENGTH.ToString());
                return prevInfo;
            }

            //スキャナ名
            string strScannerName = GetPrevScannerName(args);
            if (string.IsNullOrEmpty(strScannerName))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: ScannerName is null.");
                // An empty name also leaves the INV type at UNKNOWN, so the type is never read
                // without a name.
                return prevInfo;
            }

            prevInfo.strPrevScannerName = strScannerName;

            //ＩＮＶ呼出し区分
            prevInfo.prevInvType = GetPrevInvType(args);
    
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Prev Scanner Name = " + prevInfo.strPrevScannerName + " Prev InvType = " + prevInfo.prevInvType.ToString());
            return prevInfo;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： GetPrevScannerName
        // 機能概要 ： 前回スキャナ名を取得
        // パラメータ ： args (IN)コマンドライン
        //     復帰値 ： スキャナ名
        //------------------------------------------------------------------------------
        private static string GetPrevScannerName(string[] args)
        {
            string strMethodName = "FMASTIInfoMain.GetPrevScannerName";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //チェック
            if ((args == null) || (args.Length == 0))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Args is not found.");
                return string.Empty;
            }

            //スキャナ名
            string strModelName = args[0].ToString();
            if (string.IsNullOrEmpty(strModelName))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Length is Invalid.");
                return string.Empty;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Args Cmd ModelName = " + strModelName);
            return strModelName;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： GetPrevInvType
        // 機能概要 ： 前回ＩＮＶ呼出し区分
        // パラメータ ： args (IN)コマンドライン
        //     復帰値 ： ＩＮＶ呼出し区分
        //------------------------------------------------------------------------------
        private static int GetPrevInvType(string[] args)
        {
            string strMethodName = "FMASTIInfoMain.GetPrevInvType";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //チェック
            if ((args == null) || (args.Length < FMASTIINFO_CMD_LENGTH))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Args is not found.");
                return FMASTIINFO_INVTYPE_UNKNOWN;
            }

            //ＩＮＶ呼出し区分
            string strInvType = args[1].ToString();
            if (string.IsNullOrEmpty(strInvType))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Length is Invalid.");
                return FMASTIINFO_INVTYPE_UNKNOWN;
            }

            int iResult = FMASTIINFO_INVTYPE_UNKNOWN;

            // Any integer is accepted, not only -1, 0 or 1; a value such as "5" passes through
            // unchanged and later just fails the FTSCINFO test.
            if (!int.TryParse(strInvType, out iResult))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Unknown Args InvType = " + strInvType);
                return FMASTIINFO_INVTYPE_UNKNOWN;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Result = " + iResult.ToString());
            return iResult;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： GetDeviceInfo
        // 機能概要 ： デバイス情報を一覧を取得する
        // パラメータ ： deviceList (REF)スキャナ情報
        //     復帰値 ： なし
        //------------------------------------------------------------------------------
        private static void GetDeviceInfo(ref List<FMASTIInfoDeviceScannerInfo> deviceList)
        {
            string strMethodName = "FMASTIInfoMain.GetDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //リスト情報の育成
            FMASTIInfoDeviceInfo deviceInfo = new FMASTIInfoDeviceInfo();

            //一覧を取得する
            deviceInfo.GetDeviceInfo();

            deviceList = deviceInfo.DeviceList;

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: GetDeviceInfo Success.");
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： GetSCSIDeviceInfo
        // 機能概要 ： SCSI情報一覧を取得する
        // パラメータ ： scsiDeviceList (REF)スキャナ情報
        //     復帰値 ： なし
        //------------------------------------------------------------------------------
        private static void GetSCSIDeviceInfo(ref List<FMASTIInfoSupportScannerInfo> scsiDeviceList)
        {
            string strMethodName = "FMASTIInfoMain.GetSCSIDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //リスト情報の育成
            FMASTIInfoSCSIDeviceInfo deviceInfo = new FMASTIInfoSCSIDeviceInfo();

            //一覧を取得する
            deviceInfo.GetDeviceInfo();

            scsiDeviceList = deviceInfo.DeviceList;

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End.");
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CreateSCSIDeviceInfo
        // 機能概要 ： 発見したSCSI情報を検索する
        // パラメータ ： stiResult (IN)STI処理結果(-2,-3のみ渡される)
        //              scsiDeviceList (IN)SCSIデバイス一覧
        //     復帰値 ： 指定したスキャナのＳＴＩ情報
        //------------------------------------------------------------------------------
        private static int CreateSCSIDeviceInfo(int stiResult, List<FMASTIInfoSupportScannerInfo> scsiDeviceList)
        {
            string strMethodName = "FMASTIInfoMain.CreateSCSIDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "STI Result = " + stiResult.ToString());

            //SCSI情報の中身がない場合は、STIの結果を返す
            if (scsiDeviceList == null || scsiDeviceList.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: SCSI Device is Not Connected.");
                return stiResult;
            }

            //サポートスキャナ情報
            FMASTIInfoSupportScanner supportScanner = new FMASTIInfoSupportScanner();

            //SCSI接続したスキャナが完動モジュール対応かどうか調べる
            foreach (FMASTIInfoSupportScannerInfo ssi in scsiDeviceList)
            {
                if (ssi == null)
                {
                    continue;
                }

                // The first SCSI scanner with a non-OK result decides the outcome; later entries
                // are not examined.
                int ret = CheckInstalledAgentSTIModule(ssi.ScannerMachineName, supportScanner);
                //ＳＯＰモジュール対応スキャナか
                if (ret != FMASTIINFO_RESULT_OK)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Found SCSI Connect. ScannerName =  " + ssi.ScannerMachineName);
                    return ret;
                }
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : SCSI Scanner NotFound. Result = " + stiResult.ToString());
            // OK from every entry, or a list holding only nulls, falls back to the STI result.
            return stiResult;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： AlreadyScannerConnect
        // 機能概要 ： 前回と同じスキャナが繋がっているか判定する
        // パラメータ ： strPrevScannerName (IN)前回のスキャナ名
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static bool AlreadyScannerConnect(string strPrevScannerName)
        {
            //first Check Prev Model Name
            string strMethodName = "FMASTIInfoMain.AlreadyScannerConnect";

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "In Prev ScannerName = " + strPrevScannerName);

            if (string.IsNullOrEmpty(strPrevScannerName))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "PrevMachineName is NULL or Empty.");
                return false;
            }

            FMASTIInfoPrevDeviceScannerInfo prevInfo = new FMASTIInfoPrevDeviceScannerInfo();
            // A null PrevScannerInfo means no saved record from the last run exists, so nothing
            // can be compared.
            if (prevInfo.PrevScannerInfo == null)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Prev Support Scanner is not found.(file is not Exist.)");
                return false;
            }

            FMASTIInfoSupportScanner support;

            int supportMode = FMASTIInfoCommon.GetScannerSupportMode();

            //Already Connected Check Forece Support
            if (supportMode == FMASTIINFO_SUPPORTMODE_ONLY_OUR_PRODUCTS)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Scanner Mode Only Our Products.");

                //まず、自社またはアライアンスベンダーか確認
                if (!FMASTIInfoCommon.IsVendorSupported(prevInfo.PrevScannerInfo.VendorName))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Only OurProducts Scanner Mode Changed. Return False.");
                    return false;
                }

                //次に、STI対応かどうか
                support = new FMASTIInfoSupportScanner();

                if (!support.IsMatchedSupoortScanner(prevInfo.PrevScannerInfo.ScannerMachineName))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Only OurProducts Scanner Mode Changed. STI is not Supported Scanner. Return False.");
                    return false;
                }
            }

            string strLowerPrevModelName = prevInfo.PrevScannerInfo.ScannerMachineName.ToLower();

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Prev File ScannerModel is " + strLowerPrevModelName);

            // The name comparison ignores case; for example "ABC-1" matches "abc-1".
            if (strLowerPrevModelName == strPrevScannerName.ToLower())
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Prev Support Scanner is found.");
                return true;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Prev Support Scanner is not found.");
            return false;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckAgentSupportedScenner
        // 機能概要 ： 前回のスキャナがエージェント対応スキャナか調べる
        // パラメータ ： strPrevScannerModel (IN)前回のスキャナ名
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static bool CheckAgentSupportedScenner(string strPrevScannerModel)
        {
            string strMethodName = "FMASTIInfoMain.CheckAgentSupportedScenner";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "In PrevModelName = " + strPrevScannerModel);

            //引数チェック
            if (string.IsNullOrEmpty(strPrevScannerModel))
            {
                return false;
            }

            //デバイス設定情報クラス
            FMADeviceSettingXml deviceSettingXml = new FMADeviceSettingXml(trace);

            return FMASTIInfoCommon.CheckAgentSupportedScanner(deviceSettingXml, strPrevScannerModel);
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： SaveFileFoundDeviceInfo
        // 機能概要 ： 発見したスキャナを情報を保持する
        // パラメータ ： foundScannerInfo (IN)発見したスキャナ情報
        //     復帰値 ： なし
        //------------------------------------------------------------------------------
        private static void SaveFileFoundDeviceInfo(FMASTIInfoDeviceScannerInfo foundScannerInfo)
        {
            string strMethodName = "FMASTIInfoMain.SaveFileFoundDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");
            FMASTIInfoFTSCINFOXml infoXml = new FMASTIInfoFTSCINFOXml();
            infoXml.SaveSTIDeviceInfo(foundScannerInfo);
            FMASTIInfoPrevDeviceScannerInfo prevScannerInfo = new FMASTIInfoPrevDeviceScannerInfo();
            prevScannerInfo.PrevScannerInfo = foundScannerInfo;
            prevScannerInfo.SavePrevDeviceScannerInfo();
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End.");
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckOfflineOrNotSupport
        // 機能概要 ： 未対応が原因かオフラインが原因かを判定する
        // パラメータ ： prevInfo (IN)前回接続しているスキャナ名とINV区分
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static bool CheckOfflineOrNotSupport(PrevInfo prevInfo)
        {
            string strMethodName = "FMASTIInfoMain.CheckOfflineOrNotSupport";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //前回スキャナ名
            string strPrevScannerName = prevInfo.strPrevScannerName;

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Prev Model Name = " + strPrevScannerName);
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Prev InvType = " + prevInfo.prevInvType.ToString());

            //接続済スキャナか
            if (AlreadyScannerConnect(strPrevScannerName))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Offline(STI Already Connect Scanner.)");
                return true;
            }

            //エージェント対応スキャナか
            if (CheckAgentSupportedScenner(strPrevScannerName))
            {
                //前回のINV 区分がFTSCINFOかつエージェントがSOP 対応かどうか(エージェント未対応のスキャナはＳＴＩ対応モジュールもないので判定する必要がない)
                if (prevInfo.prevInvType == FMASTIINFO_INVTYPE_FTSCINFO
                    && FMASTIInfoCommon.CheckSOPSupported())
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Offline. Need Call FTSCINFO.");
                    return false;
                }

                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Offline(Agent Supported Scanner Prev Connected.)");
                return true;
            }
       
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Prev Scanner NotFound.");
            return false;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckDeviceListNothing
        // 機能概要 ： コンパイルされたスキャナリストの中身があるか判定する
        // パラメータ ： prevInfo (IN)前回接続したスキャナ情報
        //              deviceList (IN)コンパイルされたスキャナリスト
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static int CheckDeviceListNothing(PrevInfo prevInfo, List<FMASTIInfoDeviceScannerInfo> deviceList)
        {
            string strMethodName = "FMASTIInfoMain.CheckDeviceListNothing";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //スキャナを検索し、見つかった場合は次の処理
            if (deviceList != null && deviceList.Count != 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : List is Exists.");
                return FMASTIINFO_RESULT_OK;
            }

            //スキャナを発見していない場合は判定して終了
            //対応外か、繋がっているか判定し終了する
            if (CheckOfflineOrNotSupport(prevInfo))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Already Connect Scanner OffLine.");
                // True from CheckOfflineOrNotSupport means offline and maps to NotFound; false
                // maps to NotSupport.
                return FMASTIINFO_RESULT_NOTFOUND;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Offline. Not Support Scannner.");
            return FMASTIINFO_RESULT_NOTSUPPORT;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckNeedEnvDriverInstalled
        // 機能概要 ： 完動ドライバ特有の環境変数がセットされているか判定する
        // パラメータ ： deviceList (IN)コンパイルされたデバイスリスト
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static bool CheckNeedEnvDriverInstalled(List<FMASTIInfoDeviceScannerInfo> deviceList)
        {
            string strMethodName = "FMASTIInfoMain.CheckNeedEnvDriverInstalled";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            // This only tracks whether any matching scanner was found; a second match just logs
            // and does not change the result.
            bool bNotSupportDriverDataFound = false;

            //STIドライバが必要かチェックする
            foreach (FMASTIInfoDeviceScannerInfo si in deviceList)
            {
                //IfNullContinue
                if (si == null)
                {
                    continue;
                }


                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Set Machine Name Env.");
                // The environment value is set for every non-null entry, including other-vendor
                // ones, before the filters below, so the last entry in the list decides the final
                // value.
                FMASTIInfoCommon.SetScannerNameToEnv(si.ScannerMachineName);

                //他ベンダーチェック
                if (si.VendorType == VendorType.OtherProducts)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "found Other Product Scanner. Next Search...");
                    continue;
                }

                //エージェント対応チェック
                if (!CheckAgentSupportedScenner(si.ScannerMachineName))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "found Agent not supported Scanner. Next Search...");
                    continue;
                }

                //環境変数が存在しない完動ドライバ情報がセットされている場合はフラグを立てる
                if (!FMASTIInfoCommon.CheckSCASupportedForSetEnv(si.ScannerMachineName))
                {
                    if (bNotSupportDriverDataFound)
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Already Found Not Support Driver Data. Next Search...");
                    }
                    else
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Found Not Support Driver Data. Next Search...");
                        bNotSupportDriverDataFound = true;
                    }
                }
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Result = " + bNotSupportDriverDataFound.ToString());
            return bNotSupportDriverDataFound;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckInstalledAgentSTIModule
        // 機能概要 ： STI対応スキャナ情報を検索して対象モジュールが入っているか
        // パラメータ ： strScannerName (IN)スキャナ名
        //              supportInfo (IN)サポートスキャナ情報
        //     復帰値 ： 指定したスキャナのＳＴＩ情報
        //------------------------------------------------------------------------------
        private static int CheckInstalledAgentSTIModule(string strScannerName, FMASTIInfoSupportScanner supportInfo)
        {
            string strMethodName = "FMASTIInfoMain.CheckInstalledAgentSTIModule";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            FMASTIInfoPreSupportInfo preSupportInfo = supportInfo.SearchPreSupportInfo(strScannerName);

            //見つかったスキャナがＳＴＩ対応スキャナであった場合は対応状況をチェックする
            if (preSupportInfo != null && preSupportInfo.PreSupportType != PreSupportType.Unknown)
            {
                //対応モジュールがある場合
                if (FMASTIInfoCommon.CheckCallSupportModule(preSupportInfo))
                {
                    //SOPモジュール(非推奨)の場合は対応していないのでユーザ通知
                    if (preSupportInfo.PreSupportType == PreSupportType.SOP)
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: PreSupportType = SOP.");
                        return FMASTIINFO_RESULT_NOTSUPPORT;
                    }

                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: STI Scanner.");
                    return FMASTIINFO_RESULT_OK;
                }

                //対応モジュールOSではない場合
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End: Unknown Scanner.");
                // The scanner is STI-listed but no module can be called for it, so the caller is
                // told to request a module install.
                return FMASTIINFO_RESULT_NEED_MODULE;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End.");
            return FMASTIINFO_RESULT_OK;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CheckDriverSCASupported
        // 機能概要 ： 現在のドライバがＳＣＡ対応版の環境かをチェックする
        // パラメータ ： stiScannerList (IN)STIスキャナリスト
        //     復帰値 ： 判定結果
        //------------------------------------------------------------------------------
        private static bool CheckDriverSCASupported(List<FMASTIInfoDeviceScannerInfo> stiScannerList)
        {
            string strMethodName = "FMASTIInfoMain.CheckDriverSCASupported";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            //STIドライバが必要かチェックする
            if (CheckNeedEnvDriverInstalled(stiScannerList))
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Found Need Install Driver.");
                return false;
            }

            //ＳＣＡ対応版のドライバがインストールされているかチェックする
            if (FMASTIInfoCommon.CheckSOPSupported()
                && FMASTIInfoCommon.CheckSCASupported()
                && FMASTIInfoCommon.CheckSCASupportedForNewerVL())
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Installed Driver SCA Supported.");
                return true;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Installed Driver SCA NotSupported.");
            return false;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： FilterDeviceInfo
        // 機能概要 ： 指定したスキャナのＳＴＩ情報を取得する
        // パラメータ ： prevInfo (IN)指定したスキャナ名
        //              deviceList (IN)STIスキャナリスト
        //     復帰値 ： 指定したスキャナのＳＴＩ情報
        //------------------------------------------------------------------------------
        private static int FilterDeviceInfo(PrevInfo prevInfo, List<FMASTIInfoDeviceScannerInfo> deviceList)
        {
            string strMethodName = "FMASTIInfoMain.FilterDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "In PrevModelName = " + prevInfo.strPrevScannerName);
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "In PrevInvType = " + prevInfo.prevInvType.ToString());

            //サポート状況
            int supportMode = FMASTIInfoCommon.GetScannerSupportMode();

            FMASTIInfoSupportScanner supportScanner = new FMASTIInfoSupportScanner();
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Support Scanner Mode = " + supportMode.ToString());

            //最初に、ドライバがＳＣＡ対応推奨版かどうか調べる
            bool bDriverSCASupportedResult = CheckDriverSCASupported(deviceList);
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Driver Supported Result = " + bDriverSCASupportedResult.ToString());

            //エージェント対応スキャナ情報
            FMADeviceSettingXml deviceSettingXml = new FMADeviceSettingXml(trace);

            //ＳＴＩ対応スキャナ発見フラグ
            bool bSTISupportScannerFound = false;

            //指定スキャナ見つかりフラグ
            bool bSupportScannerFound = false;

            //他ベンダースキャナ発見
            bool bOtherVendorFound = false;

            //ＳＴＩスキャナ情報
            FMASTIInfoDeviceScannerInfo resultScannerInfo = null;

            //スキャナリストをチェック
            foreach (FMASTIInfoDeviceScannerInfo si in deviceList)
            {
                //IfNullContinue
                if (si == null)
                {
                    continue;
                }

                //判定開始

                //まず、通信制限かどうか
                if (supportMode == FMASTIINFO_SUPPORTMODE_ONLY_OUR_PRODUCTS
                    && si.VendorType == VendorType.OtherProducts)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "found Other Product Scanner. Next Scanner Search...");
                    continue;
                }

                //ＳＴＩ対応スキャナか？
                if (supportScanner.IsMatchedSupoortScanner(si.ScannerMachineName))
                {
                    //指定したスキャナのＳＴＩ情報取得
                    int ret = CheckInstalledAgentSTIModule(si.ScannerMachineName, supportScanner);

                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Check STI Module Installed = " + ret.ToString());

                    //該当スキャナがモジュールで動作するもの(SOP:非推奨、Unknown:ドライバをインストール対象)
                    if (ret == FMASTIINFO_RESULT_NOTSUPPORT
                        || ret == FMASTIINFO_RESULT_NEED_MODULE)
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : This Scanner is Already Agent Suppoted.(Need Module is Installed or NotSupportModel. ) Result NotSupport");
                        return ret; 
                    }

                    // When several STI scanners are present, the first one found is kept as the
                    // result.
                    if (bSTISupportScannerFound)
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Found Scanner is Already STISupported. Result NotSupport");
                        continue;
                    }

                    bSTISupportScannerFound = true;
                    resultScannerInfo = si;

                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Found STI Supported Scanner. Next Scanner Search...");
                    continue;
                }

                //直前に見つかったスキャナがＳＴＩ対応はあったが、Agent対応スキャナ
                //３つ目以降にエージェント対応スキャナが見つかっているパターンを考慮
                if (FMASTIInfoCommon.CheckAgentSupportedScanner(deviceSettingXml, si.ScannerMachineName))
                {
                    //ドライバがＳＣＡ未対応の場合は対応スキャナを返す
                    if (!bDriverSCASupportedResult)
                    {
                        resultScannerInfo = si;
                        FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "found Agent Supported. but STI Next Scanner Search...");
                        break;
                    }

                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : This Scanner is Already Agent Suppoted. Result NotSupport");
                    return FMASTIINFO_RESULT_NOTSUPPORT;
                }
                
                // These remaining branches rank the fallbacks: an STI pick beats an our-vendor
                // scanner, and an our-vendor scanner beats the first other-vendor scanner. Later
                // finds of the same or a lower rank keep the earlier one.
                if (supportMode == FMASTIINFO_SUPPORTMODE_ONLY_OUR_PRODUCTS)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "found Other Product Scanner. Next Scanner Search...");
                }
                else if (bSTISupportScannerFound)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Already STI ScannerInfo Found or Agent Support Scanner Found. Next Search...");
                }
                else if (bSupportScannerFound)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Already Our Vendor Scanner found. NextSearch...");
                }
                else if (si.VendorType == VendorType.OurProducts)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Agent Not Supported Scanner Found.(Pelvitia or AllianceVendor Scanner.) Next Search...");
                    resultScannerInfo = si;
                    bSupportScannerFound = true;
                }
                else if (bOtherVendorFound)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Agent Not Supported Scanner Found.(Pelvitia or AllianceVendor Scanner.) Next Search...");
                    bOtherVendorFound = true;
                }
                else
                {
                    resultScannerInfo = si;
                    bOtherVendorFound = true;
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Found Other Vendor Scanner. NextSearch...");
                }
            }

            //スキャナが見つからない場合は判定して終了
            //見つからない場合
            if (resultScannerInfo == null)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "not found Scanner.");

                //対応外か、繋がっているか判定し終了する
                if (CheckOfflineOrNotSupport(prevInfo))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "offline. Result = NotFound.");
                    return FMASTIINFO_RESULT_NOTFOUND;
                }

                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Unknown. Result = NotSupport.");
                return FMASTIINFO_RESULT_NOTSUPPORT;
            }

            //見つかった場合
            //ファイル保持
            int retVal = FMASTIINFO_RESULT_OK;

            //他ベンダーのスキャナの場合(False)
            if (resultScannerInfo.VendorType == VendorType.OtherProducts)
            {
                // Even when it was picked, an other-vendor scanner is not saved in
                // our-products-only mode; NotSupport is returned instead.
                if (supportMode == FMASTIINFO_SUPPORTMODE_ONLY_OUR_PRODUCTS)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Other Vendor Found. Result NotFound.");
                    return FMASTIINFO_RESULT_NOTSUPPORT;
                }

                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Other Vendor Found. Result OtherVendor.");

                retVal = FMASTIINFO_RESULT_FOUND_OTHERVENDOR;
            }

            //見つけたスキャナの情報を保持する
            SaveFileFoundDeviceInfo(resultScannerInfo);

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Result = " + retVal.ToString());
            return retVal;
        }

        //------------------------------------------------------------------------------
        // メソッド名 ： CreateDeviceInfo
        // 機能概要 ： コンパイルされたskファイルを作成する
        // パラメータ ： prevInfo (IN)前回スキャナ情報
        //              deviceList (IN)デバイスリスト
        //     復帰値 ： 指定したスキャナのＳＴＩ情報
        //------------------------------------------------------------------------------
        private static int CreateDeviceInfo(PrevInfo prevInfo, List<FMASTIInfoDeviceScannerInfo> deviceList)
        {
            string strMethodName = "FMASTIInfoMain.CreateDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "Start.");

            int iResult = FMASTIINFO_RESULT_ERROR;

            //スキャナを検索し、見つからない場合は次の処理
            iResult = CheckDeviceListNothing(prevInfo, deviceList);
            if (iResult != FMASTIINFO_RESULT_OK)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Scanner is not Connected. Result = " + iResult.ToString());
                return iResult;
            }

            iResult = FilterDeviceInfo(prevInfo, deviceList);

            FMASTIInfoCommon.WriteDetailTraceLog(strMethodName, "End : Filter Result = " + iResult.ToString());
            return iResult;
        }
    }
}
