using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using jp.co.teldanex.AriesManager.AriesUtil;
using FMInventoryWin32 = jp.co.teldanex.fiscannerManager.Agent.FMASTIInfoWin32;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// スキャナ・Agent情報取得UNIT
    /// </summary>
    public class FMClientInfo
    {
        /// <summary>
        /// Describes one scanner eligible for SOP export. ScannerCommandName is empty for the main
        /// scanner. For an external scanner it is the type name, followed by a space and the port
        /// unless the port is "0".
        /// </summary>
        public struct FMScannerInfoForSOP
        {
            public string ScannerTypeName;
            public string ScannerXmlName;
            public string ScannerCommandName;
        }

        #region 変数定義
        private AMTrace trace;

        /// <summary>
        /// 識別用機種毎の更新対象ソフトリスト格納版
        /// </summary>
        private AMReleaseType[] RELEASE_TYPE_INDIS = 
        {
            AMReleaseType.ScandAllPROLite,
            AMReleaseType.AgentSetting,
            AMReleaseType.ScandAllPRO,
            AMReleaseType.ScandAllProSetting,
            AMReleaseType.ScanToSPS,
            AMReleaseType.ERG,
            AMReleaseType.Barcode2DForPaperStream,
            AMReleaseType.Agent,
            AMReleaseType.Manual,
            AMReleaseType.PaperStreamCapture_Setting,
            AMReleaseType.PaperStreamCapture,
            AMReleaseType.ScanSnapManagerForFiSeries,
            AMReleaseType.FiApp
        };
        /// <summary>
        /// 識別用システム毎の更新対象ソフトリスト格納版
        /// </summary>
        private AMReleaseType[] RELEASE_TYPE_MACHINE = 
        {
            AMReleaseType.TwainDriver,
            AMReleaseType.IsisDriver,
            AMReleaseType.Svrs,
            AMReleaseType.ScannerControlRuntime,
            AMReleaseType.TwainDriverSetting,
            AMReleaseType.Firm,
            AMReleaseType.ImprinterFirm,
            AMReleaseType.CGAFirm,
            AMReleaseType.Hvrs,
            AMReleaseType.SOPSetting,
            AMReleaseType.PaperStreamIP_TWAIN,
            AMReleaseType.PaperStreamIP_TWAIN_Setting,
            AMReleaseType.PaperStreamIP_ISIS,
            AMReleaseType.PaperStreamIP_ISIS_Setting
        };

        #endregion
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace">トレース</param>
        public FMClientInfo(AMTrace trace)
        {
            // Every method logs through trace, so a null trace is rejected here rather than
            // failing later.
            if (trace == null)
            {
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.Internal, "Trace not found.");
            }

            this.trace = trace;
        }

        #region FMClientInfo機能
        /// <summary>
        /// スキャナ情報を取得する。
        /// </summary>
        /// <param name="isStatistics">統計情報取得フラグ</param>
        /// <returns>スキャナ情報</returns>
        public AMInventory GetInventory(bool isStatistics)
        {
            // Runs a full collection cycle, which may queue notifications and saves the inventory,
            // not just a read.
            return GetInternalInventory(isStatistics).Inventory;
        }
        /// <summary>
        /// 統計処理機能実行処理
        /// </summary>
        public void SetStatistics()
        {
            string FUNC = "FMClientInfo.SetStatistics";
            trace.Info(FUNC, "Start.");
            Mutex lockInventory = null;
            try
            {
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Warning(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }
                AMScannerStatusInfo scannerStatus = new AMScannerStatusInfo();
                FMInternalInventory savedInv = new FMInternalInventory();
                bool result = this.LoadInventoryXML(ref savedInv);
                FMInternalInventory prevInventory = null;
                if (result)
                {
                    prevInventory = savedInv.Clone();
                }
                else
                {
                    prevInventory = new FMInternalInventory();
                }
                FMAgentSettingXml agtXml = new FMAgentSettingXml(trace);
                this.SetMachineInfo(agtXml, prevInventory, ref savedInv);

                this.CreateStatistics( savedInv);
                trace.Info(FUNC, "End : Success.");
                return;
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }
        /// <summary>
        /// 統計情報ファイル削除処理
        /// </summary>
        public void DeleteStatistics()
        {
            DeleteStatisticsFile();
        }

        /// <summary>
        /// スキャナ状態情報を取得する。
        /// </summary>
        /// <param name="scannerName">スキャナ名・機種名</param>
        /// <param name="scannerEmuName">現在の動作モード名</param>
        /// <returns>スキャナ状態</returns>
        public FMScannerStatus GetScannerStatus(out string scannerName, out string scannerEmuName)
        {
            FMScannerConnection connection = FMScannerConnection.UnKnown;
            return GetScannerStatus(out scannerName, out scannerEmuName, out connection );
        }

        /// <summary>
        /// スキャナ状態情報を取得する。
        /// </summary>
        /// <param name="scannerName">スキャナ名・機種名</param>
        /// <param name="scannerEmuName">現在の動作モード名</param>
        /// <param name="connection">コネクションの種類</param>
        /// <returns>スキャナ状態</returns>
        public FMScannerStatus GetScannerStatus(out string scannerName, out string scannerEmuName, out FMScannerConnection connection)
        {
            string FUNC = "FMClientInfo.GetScannerStatus";
            trace.Info(FUNC, "Start.");
            FMInternalInventory machineInventory = GetMachineInfo();
            scannerName = machineInventory.Inventory.invBase.ScannerRealName;
            scannerEmuName = machineInventory.Inventory.invBase.ScannerTypeName;
            connection = FMScannerConnection.UnKnown;
            switch (machineInventory.status)
            {
            case FMScannerStatus.UnKnown:
            case FMScannerStatus.Offline:
                connection = FMScannerConnection.UnKnown;
                break;
            case FMScannerStatus.Ready:
            case FMScannerStatus.Busy:
            default:
                connection = FMScannerConnection.USB;
                if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface, 
                                            "SCSI", true) == 0)
                {
                    connection = FMScannerConnection.SCSI;
                }
                else if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface, 
                                            "Network", true) == 0)
                {
                    connection = FMScannerConnection.Network;
                }
                break;
            }

            trace.Info(FUNC, String.Format("End : Success. status={0}, scannerName={1}, scannerEmuName={2}, connection={3}",
                                            machineInventory.status, scannerName, scannerEmuName, connection));
            return machineInventory.status;
        }

        /// <summary>
        /// スキャナ状態情報を取得する。
        /// </summary>
        /// <param name="scannerName">スキャナ名・機種名</param>
        /// <param name="scannerEmuName">現在の動作モード名</param>
        /// <param name="connection">コネクションの種類</param>
        /// <param name="externalScannerlist">外部スキャナリスト</param>
        /// <returns>スキャナ状態</returns>
        public FMScannerStatus GetScannerStatus(out string scannerName, out string scannerEmuName, out FMScannerConnection connection, out ArrayList externalScannerlist)
        {
            string FUNC = "FMClientInfo.GetScannerStatus";
            trace.Info(FUNC, "Start.");
            FMInternalInventory machineInventory = GetMachineInfo();
            // The SOP environment string is rebuilt here because this path does not run
            // SetSoftwareInfo.
            SetSOPEnvInventory(ref machineInventory);
            scannerName = machineInventory.Inventory.invBase.ScannerRealName;
            scannerEmuName = machineInventory.Inventory.invBase.ScannerTypeName;
            connection = FMScannerConnection.UnKnown;
            switch (machineInventory.status)
            {
                case FMScannerStatus.UnKnown:
                case FMScannerStatus.Offline:
                    connection = FMScannerConnection.UnKnown;
                    break;
                case FMScannerStatus.Ready:
                case FMScannerStatus.Busy:
                default:
                    connection = FMScannerConnection.USB;
                    if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface,
                                                "SCSI", true) == 0)
                    {
                        connection = FMScannerConnection.SCSI;
                    }
                    else if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface,
                                                "Network", true) == 0)
                    {
                        connection = FMScannerConnection.Network;
                    }
                    break;
            }

            externalScannerlist = null;
            if (machineInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null
                                && machineInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count > 0)
            {
                externalScannerlist = new ArrayList();
                foreach (AMExternalScannerInfo exScanner in machineInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                {
                    externalScannerlist.Add(exScanner.Clone());
                }
            }

            trace.Info(FUNC, String.Format("End : Success. status={0}, scannerName={1}, scannerEmuName={2}, connection={3}",
                machineInventory.status, scannerName, scannerEmuName, connection));
            return machineInventory.status;
        }

        /// <summary>
        /// スキャナ状態情報を取得する。
        /// </summary>
        /// <returns>スキャナ状態情報</returns>
        public AMScannerStatusInfo GetScannerStatus()
        {
            FMScannerConnection connection = FMScannerConnection.UnKnown;
            return GetScannerStatus(out connection);
        }

        /// <summary>
        /// スキャナ状態情報を取得する。
        /// </summary>
        /// <returns>スキャナ状態情報</returns>
        public AMScannerStatusInfo GetScannerStatus(out FMScannerConnection connection)
        {
            string FUNC = "FMClientInfo.GetScannerStatusInfo";
            trace.Info(FUNC, "Start.");
            Mutex lockInventory = null;
            try
            {
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Error(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }
                AMScannerStatusInfo scannerStatus = new AMScannerStatusInfo();
                FMInternalInventory machineInventory = GetMachineInfo();
                SetUniqueInfoForStatus(ref scannerStatus);
                scannerStatus.ErrStatus = AMErrorStatus.Normal;
                scannerStatus.ScannerType = AMScannerType.Image;
                scannerStatus.ScannerAction = GetScannerAction(machineInventory.status);
                connection = FMScannerConnection.UnKnown;
                switch (machineInventory.status)
                {
                case FMScannerStatus.UnKnown:
                case FMScannerStatus.Offline:
                    connection = FMScannerConnection.UnKnown;
                    break;
                case FMScannerStatus.Ready:
                case FMScannerStatus.Busy:
                default:
                    connection = FMScannerConnection.USB;
                    if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface, 
                                                "SCSI", true) == 0)
                    {
                        connection = FMScannerConnection.SCSI;
                    }
                    else if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface, 
                                                        "Network", true) == 0)
                    {
                        connection = FMScannerConnection.Network;
                    }
                    break;
                }

                if (machineInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null)
                {
                    foreach (AMExternalScannerInfo exScannerInfo in machineInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                    {
                        AMExternalScannerStatusInfo exScannerStatus = new AMExternalScannerStatusInfo();
                        exScannerStatus.ScannerTypeName = exScannerInfo.ScannerTypeName;
                        exScannerStatus.SerialNo = exScannerInfo.SerialNo;
                        exScannerStatus.ScannerAction = exScannerInfo.Status;

                        // Deviceドライバ実行時のスキャナ情報がある場合、実行時の状態を優先する。
                        if (exScannerStatus.ScannerTypeName == machineInventory.Inventory.invBase.ScannerTypeName &&
                            exScannerStatus.SerialNo == machineInventory.Inventory.invBase.SerialNo)
                        {
                            exScannerStatus.ScannerAction = scannerStatus.ScannerAction;
                        }
                        scannerStatus.SetExternalScannerStatusList(exScannerStatus);
                    }
                }

                trace.Info(FUNC, string.Format("End : Success. statusInfo={0}", scannerStatus.ToString()));
                return scannerStatus;
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }

        /// <summary>
        /// スキャナ状態情報（PSIPNet用）を取得する。
        /// </summary>
        /// <returns>スキャナ状態情報（PSIPNet用）</returns>
        public AMScannerStatusInfo GetScannerStatusForPSIPNet(out FMScannerConnection connection)
        {
            string FUNC = "FMClientInfo.GetScannerStatusForPSIPNet";
            trace.Info(FUNC, "Start.");
            Mutex lockInventory = null;
            try
            {
                connection = FMScannerConnection.UnKnown;
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Error(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }
                AMScannerStatusInfo scannerStatus = new AMScannerStatusInfo();

                FMInternalInventory machineInventory = null;
                bool result = this.LoadInventoryXML(ref machineInventory);
                if (!result)
                {
                    return null;
                }
                SetUniqueInfoForStatus(ref scannerStatus);
                scannerStatus.ErrStatus = AMErrorStatus.Normal;
                scannerStatus.ScannerType = AMScannerType.Image;
                connection = FMScannerConnection.USB;

                if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface,
                                                "SCSI", true) == 0)
                {
                    connection = FMScannerConnection.SCSI;
                }
                else if (String.Compare(machineInventory.Inventory.invBase.ConnectionInterface,
                                                "Network", true) == 0)
                {
                    connection = FMScannerConnection.Network;
                }

                trace.Info(FUNC, string.Format("End : Success. statusInfo={0}", scannerStatus.ToString()));
                return scannerStatus;
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }

        /// <summary>
        /// スキャナ状態情報に一意情報を設定する。
        /// </summary>
        /// <param name="statusInfo">スキャナ状態情報</param>
        public void SetUniqueInfoForStatus(ref AMScannerStatusInfo statusInfo)
        {
            string FUNC = "FMClientInfo.SetUniqueInfoForStatus";
            trace.Info(FUNC, "Start.");
            try
            {
                FMInternalInventory inventory = new FMInternalInventory();
                LoadInventoryXML(ref inventory);
                SetNICInfo(ref inventory);
                statusInfo.UniqueID = FMACommonLib.GetUniqueID();
                statusInfo.MacAddress = inventory.Inventory.invBase.MacAddress;
                trace.Info("End : Succeess.");
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
        }
        /// <summary>
        /// スキャナ状態情報に一意情報を設定する。(電源OFF時)
        /// </summary>
        /// <param name="statusInfo">スキャナ状態情報</param>
        public void SetUniqueInfoForPowerOffStatus(ref AMScannerStatusInfo statusInfo)
        {
            string FUNC = "FMClientInfo.SetUniqueInfoForPowerOffStatus";
            trace.Info(FUNC, "Start.");
            try
            {
                FMInternalInventory inventory = new FMInternalInventory();
                LoadInventoryXML(ref inventory);
                SetNICInfo(ref inventory);
                statusInfo.UniqueID = FMACommonLib.GetUniqueID();
                statusInfo.MacAddress = inventory.Inventory.invBase.MacAddress;

                if (inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null)
                {
                    foreach (AMExternalScannerInfo exScannerInfo in inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                    {
                        AMExternalScannerStatusInfo exScannerStatus = new AMExternalScannerStatusInfo();
                        exScannerStatus.ScannerTypeName = exScannerInfo.ScannerTypeName;
                        exScannerStatus.SerialNo = exScannerInfo.SerialNo;
                        exScannerStatus.ScannerAction = AMScannerAction.PowerOff;
                        statusInfo.SetExternalScannerStatusList(exScannerStatus);
                    }
                }
                trace.Info("End : Succeess.");
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
        }

        /// <summary>
        /// スキャナ状態情報に一意情報を設定する。(Offline時)
        /// </summary>
        /// <param name="statusInfo">スキャナ状態情報</param>
        public void SetUniqueInfoForOffline(ref AMScannerStatusInfo statusInfo)
        {
            string FUNC = "FMClientInfo.SetUniqueInfoForOffline";
            trace.Info(FUNC, "Start.");
            try
            {
                FMInternalInventory inventory = new FMInternalInventory();
                LoadInventoryXML(ref inventory);
                statusInfo.UniqueID = FMACommonLib.GetUniqueID();
                statusInfo.MacAddress = inventory.Inventory.invBase.MacAddress;
                trace.Info("End : Succeess.");
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
        }


        /// <summary>
        /// スキャナ状態情報に一意情報を設定する。(Offline時,External情報含む)
        /// </summary>
        /// <param name="statusInfo">スキャナ状態情報</param>
        public void SetUniqueInfoForOfflineForExternal(ref AMScannerStatusInfo statusInfo)
        {
            string FUNC = "FMClientInfo.SetUniqueInfoForOffline";
            trace.Info(FUNC, "Start.");
            try
            {
                FMInternalInventory inventory = new FMInternalInventory();
                LoadInventoryXML(ref inventory);
                statusInfo.UniqueID = FMACommonLib.GetUniqueID();
                statusInfo.MacAddress = inventory.Inventory.invBase.MacAddress;

                if (inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null)
                {
                    foreach (AMExternalScannerInfo exScannerInfo in inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                    {
                        AMExternalScannerStatusInfo exScannerStatus = new AMExternalScannerStatusInfo();
                        exScannerStatus.ScannerTypeName = exScannerInfo.ScannerTypeName;
                        exScannerStatus.SerialNo = exScannerInfo.SerialNo;
                        exScannerStatus.ScannerAction = AMScannerAction.PowerOff;
                        statusInfo.SetExternalScannerStatusList(exScannerStatus);
                    }
                }
                trace.Info("End : Succeess.");
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
        }

        /// <summary>
        /// スキャナ処理状態判定処理
        /// </summary>
        /// <param name="status">スキャナ状態</param>
        /// <returns>スキャナ処理状態</returns>
        private AMScannerAction GetScannerAction(FMScannerStatus status)
        {
            string FUNC = "FMClientInfo.GetScannerAction";
            trace.Info(FUNC, String.Format("Start. status={0:d}", (Int32)status));
            AMScannerAction scannerAction = AMScannerAction.Unknown;
            switch(status)
            {
            case FMScannerStatus.Ready:
            case FMScannerStatus.Busy:
                scannerAction = AMScannerAction.Login;
                break;
            case FMScannerStatus.Offline:
                scannerAction = AMScannerAction.PowerOff;
                break;
            }

            trace.Info(FUNC, string.Format("End. scannerAction={0:d}", (Int32)scannerAction));
            return scannerAction; 
        }

        /// <summary>
        /// イベントログ用スキャナ情報取得処理
        /// </summary>
        /// <param name="statusInfo">スキャナ状態情報</param>
        public void GetEvnetLogInfo(ref AMScannerStatusInfo statusInfo)
        {
            string FUNC = "FMClientInfo.GetEvnetLogInfo";
            trace.Info(FUNC, "Start.");
            Mutex lockInventory = null;
            try
            {
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Error(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }
                FMInternalInventory savedInv = new FMInternalInventory();
                bool result = this.LoadInventoryXML(ref savedInv);
                FMInternalInventory prevInventory = null;
                if (result)
                {
                    prevInventory = savedInv.Clone();
                }
                else
                {
                    prevInventory = new FMInternalInventory();
                }
                FMAgentSettingXml agtXml = new FMAgentSettingXml(trace);
                this.SetMachineInfo(agtXml, prevInventory, ref savedInv);
                this.SetUniqueInfoForStatus(ref statusInfo);
                statusInfo.ErrStatus = AMErrorStatus.ErrorOccurred;
                statusInfo.ScannerType = AMScannerType.Image;
                statusInfo.SerialNo = savedInv.Inventory.invBase.SerialNo;
                statusInfo.ScannerTypeName = savedInv.Inventory.invBase.ScannerTypeName;
                trace.Info(FUNC, string.Format("End : Success. statusInfo={0}", statusInfo.ToString()));
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }

        /// <summary>
        /// SOP設定の出力可否を確認し、出力対象のスキャナ情報を返す
        /// </summary>
        /// <param name="list">出力対象のスキャナ情報リスト</param>
        public void IsExportSOPSetting(ref ArrayList list)
        {
            string FUNC = "FMClientInfo.IsExportSOPSetting";
            trace.Info(FUNC, "Start.");

            FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml(trace);
            FMInternalInventory currentInventory = GetInternalInventory(false);

            if (currentInventory.status != FMScannerStatus.Ready)
            {
                trace.Error(FUNC, "Scanner is offline.");
                throw new FMAException( FMAExceptionType.Error, FMAExceptionCause.ScannerInfoAccessError);
            }

            if (list == null)
            {
                list = new ArrayList();
            }
            list.Clear();

            if (currentInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null
                && currentInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count > 0)
            {
                FMScannerInfoForSOP scannerInfo;
                foreach (AMExternalScannerInfo exScanner in currentInventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                {
                    if( exScanner.Status == AMScannerAction.Login)
                    {
                        scannerInfo = new FMScannerInfoForSOP();
                        // An unsupported or emulating external scanner is skipped, but a failed
                        // SOP or firmware version check throws and ends the whole check.
                        if (CheckExportSOP(exScanner, currentInventory.SOPVersion, fmadsXml, ref scannerInfo)) 
                        {
                            list.Add(scannerInfo);
                        }
                    }
                }
                if (list.Count >= 1)
                {
                    return;
                }
            }
            {
                FMScannerInfoForSOP scannerInfo = new FMScannerInfoForSOP();
                try
                {
                    trace.Info(FUNC, string.Format("ScannerXmlName={0}", currentInventory.ScannerXmlName));
                    scannerInfo.ScannerXmlName = currentInventory.ScannerXmlName;
                    fmadsXml.Target_ModelName = currentInventory.ScannerXmlName;
                }
                catch (FMAException ex)
                {
                    trace.Error(FUNC, string.Format("Connected scanner was not supported by Agent. ScannerName={0}",
                                                    currentInventory.Inventory.invBase.ScannerTypeName));
                    trace.Exception(FUNC, ex);
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_UnsupportedScanner);
                }
                if (fmadsXml.Support_Model_STISupport == "1")
                {
                    trace.Error(FUNC, string.Format("STI ON ; Connected scanner was not supported by Agent. ScannerName={0}",
                                                currentInventory.Inventory.invBase.ScannerTypeName));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_UnsupportedScanner);
                }

                CheckSOPVer(currentInventory.SOPVersion, fmadsXml.Support_Model_SOPSupportVer);

                AMUpdateModuleInfo updateInfo = currentInventory.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.Firm);
                string imprinterVer = String.Empty;
                if( updateInfo != null )
                {
                    imprinterVer = updateInfo.UpdateVL;
                }
                this.CheckFirmVer(imprinterVer, fmadsXml.Support_Model_SOPSupportFirm);

                // Emulation mode is rejected, because the exported settings would belong to the
                // emulated model.
                if (currentInventory.Inventory.invBase.ScannerRealName != currentInventory.Inventory.invBase.ScannerTypeName)
                {
                    trace.Error(FUNC, string.Format("Scanner is EmulationMode. EmulationName = {0}, ScannerProductName={1}",
                                                currentInventory.Inventory.invBase.ScannerTypeName,
                                                currentInventory.Inventory.invBase.ScannerRealName));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.SaveSOP_UnsupportedScanner);
                }

                scannerInfo.ScannerTypeName = currentInventory.Inventory.invBase.ScannerTypeName;
                scannerInfo.ScannerCommandName = String.Empty;
                list.Add(scannerInfo);
                
                trace.Info(FUNC, "End.");
                return;
            }
        }

        /// <summary>
        /// Returns false when the model is unknown, when STI handling is configured for it, or when
        /// it runs in emulation mode. CheckSOPVer and CheckFirmVer throw instead of returning
        /// false.
        /// </summary>
        private bool CheckExportSOP(AMExternalScannerInfo exScannerInfo, string sopVersion, FMADeviceSettingXml devXml, ref FMScannerInfoForSOP scannerInfo)
        {
            string FUNC = "FMClientInfo.CheckExportSOP";
            trace.Detail(FUNC, "start.");

            string ModelName;
            string IconName;
            try
            {
                ModelName = string.Empty;
                IconName = string.Empty;
                if (!FMInventorySTI.IsSupportedScanner(exScannerInfo.ScannerTypeName, ref ModelName, ref IconName, this.trace))
                {
                    return false;
                }
                trace.Info(FUNC, string.Format("ScannerXmlName={0}", ModelName));
                scannerInfo.ScannerXmlName = ModelName;
                devXml.Target_ModelName = ModelName;
            }
            catch (FMAException ex)
            {
                trace.Error(FUNC, string.Format("Connected scanner was not supported by Agent. ScannerName={0}",
                                                exScannerInfo.ScannerTypeName));
                trace.Exception(FUNC, ex);
                return false;
            }
            if (devXml.Support_Model_STISupport == "1")
            {
                trace.Error(FUNC, string.Format("STI ON ; Connected scanner was not supported by Agent. ScannerName={0}",
                            exScannerInfo.ScannerTypeName));
                return false;
            }

            CheckSOPVer(sopVersion, devXml.Support_Model_SOPSupportVer);

            AMUpdateModuleInfo updateInfo = exScannerInfo.GetUpdateModuleInfo((int)AMReleaseType.Firm);
            string imprinterVer = String.Empty;
            if (updateInfo != null)
            {
                imprinterVer = updateInfo.UpdateVL;
            }
            CheckFirmVer(imprinterVer, devXml.Support_Model_SOPSupportFirm);

            if (exScannerInfo.ScannerRealName != exScannerInfo.ScannerTypeName)
            {
                trace.Error(FUNC, string.Format("Scanner is EmulationMode. EmulationName = {0}, ScannerProductName={1}",
                                                exScannerInfo.ScannerTypeName,
                                                exScannerInfo.ScannerRealName));
                return false;
            }

            scannerInfo.ScannerTypeName = exScannerInfo.ScannerTypeName;
            if (exScannerInfo.ScannerPort == "0")
            {
                scannerInfo.ScannerCommandName = string.Format( "{0}", exScannerInfo.ScannerTypeName);
            }
            else
            {
                scannerInfo.ScannerCommandName = string.Format("{0} {1}", exScannerInfo.ScannerTypeName, exScannerInfo.ScannerPort);
            }

            trace.Info(FUNC, "End.");
            return true;
        }
        
        /// <summary>
        /// Requires the scan application's version and the control module's environment string to
        /// be present. Only the major part of the version is compared with supportVL. Example:
        /// "7.2.1" gives 7, which passes for supportVL 7. A non-numeric major part makes int.Parse
        /// throw.
        /// </summary>
        public void IsExportScandAllProSetting(int supportVL, ref string scandAllProVersion, ref string scandAllProEnv)
        {
            string FUNC = "FMClientInfo.IsExportScandAllProSetting";
            trace.Info(FUNC, "Start.");

            FMInternalInventory currentInventory = GetInternalInventory(false);
            
            AMUpdateModuleInfo scandAllProInfo = 
                currentInventory.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.ScandAllPRO);

            if (scandAllProInfo == null || String.IsNullOrEmpty(scandAllProInfo.UpdateVL))
            {
                trace.Error(FUNC, "ScandAll PRO was not installed.");
                throw new FMAException(FMAExceptionType.Error, 
                    FMAExceptionCause.SaveSAPEnv_ErrorNoSAP);
            }

            AMUpdateModuleInfo scandAllProEnvInfo =
                currentInventory.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.ScandAllProSetting);

            if (scandAllProEnvInfo == null || String.IsNullOrEmpty(scandAllProEnvInfo.UpdateEnv))
            {
                trace.Error(FUNC, "ScandAll PRO was not installed.");
                throw new FMAException(FMAExceptionType.Error, 
                    FMAExceptionCause.SaveSAPEnv_ErrorNoSAP);
            }

            string[] vlArray = scandAllProInfo.UpdateVL.Split(new char[] { '.' });
            if (int.Parse(vlArray[0]) < supportVL)
            {
                trace.Error(FUNC, String.Format("Unsupported ScandAllPRO version. installVL={0}, supportVL={1}",
                    scandAllProInfo.UpdateVL, supportVL));
                throw new FMAException(FMAExceptionType.Error, 
                    FMAExceptionCause.SaveSAPEnv_UnsupportedSAP);
            }
            scandAllProVersion = scandAllProInfo.UpdateVL;
            scandAllProEnv = scandAllProEnvInfo.UpdateEnv;


            trace.Info(FUNC, "End : Success.");
        }

        /// <summary>
        /// Returns the saved inventory with software versions refreshed, without querying the
        /// scanner or taking the inventory lock.
        /// </summary>
        public FMInternalInventory GetExportSoftwareForExportSettings()
        {
            string FUNC = "FMClientInfo.GetExportSoftwareForExportSettings";
            trace.Info(FUNC, "Start.");

            FMInternalInventory savedInv = new FMInternalInventory();
            this.LoadInventoryXML(ref savedInv);
            this.SetSoftwareInfo(ref savedInv);
            trace.Info(FUNC, "End.");
            return savedInv;
        }

        /// <summary>
        /// SOPインストールの有無を返す
        /// </summary>
        /// <returns>ture：ｲﾝｽﾄｰﾙ済み　false：未ｲﾝｽﾄｰﾙ</returns>
        public bool IsSOPInstalled()
        {
            string FUNC = "FMClientInfo.IsSOPInstalled";
            trace.Info(FUNC, "Start.");

            FMInventoryFTSC ftsc = new FMInventoryFTSC(trace);

            // 情報取得モジュールが存在しなければインストールされていないと判断
            if (!File.Exists(ftsc.GetFTSCInfoExistPath()))
            {
                trace.Info(FUNC, "SOP is not installed.");
                return false;
            }

            trace.Info(FUNC, "End:SOP Installed.");
            return true;
        }

        /// <summary>
        /// UniqueIDを返す
        /// </summary>
        /// <returns>UniqueID</returns>
        public string GetUniqueID()
        {
            string FUNC = "FMClientInfo.GetUniqueID";
            string uniqueID = string.Empty;
            trace.Info(FUNC, "Start.");

            //UniqueIDが取得出来なければ、内部情報からUniqueIDを作成する。
            uniqueID = FMACommonLib.GetUniqueID();
            if (string.IsNullOrEmpty(uniqueID))
            {
                FMNICInfo nicInfo = new FMNICInfo();
                nicInfo.GetNicInfo(this.trace);
                uniqueID = CreateUniqueID(nicInfo.MACAdd);
            }

            trace.Info(FUNC, string.Format("End : UniqueID={0}", uniqueID));
            return uniqueID;
        }

        /// <summary>
        /// スキャナ情報取得方式と、ベンダーを返す
        /// </summary>
        /// <param name="invType">スキャナ情報取得方式</param>
        /// <param name="venderType">スキャナベンダー</param>
        public void GetInvTypeAndVenderType( ref FMInventoryType invType, ref FMVendorType venderType)
        {
            string FUNC = "FMClientInfo.GetInvTypeAndVenderType";
            trace.Info(FUNC, "Start.");

            FMInternalInventory inventory = new FMInternalInventory();
            if (this.LoadInventoryXML(ref inventory))
            {
                invType = inventory.InvType;
                venderType = inventory.VendorType;
                trace.Info(FUNC, string.Format("End : invType={0}  venderType={1}", invType, venderType));
            }
            else
            {
                trace.Info(FUNC, "End : Inventory XML not exist.");
            }
        }

        /// <summary>
        /// AgentのOS情報を返す
        /// </summary>
        /// <returns>Agent OSバージョン</returns>
        public string GetAgentOSVersion()
        {
            string FUNC = "FMClientInfo.GetAgentOSVersion";
            trace.Info(FUNC, "Start.");
            FMOSInfo osInfo = new FMOSInfo();
            osInfo.GetOSInfo(this.trace);

            trace.Info(FUNC, string.Format("End : OSVersion={0}", osInfo.OSVersion));

            return osInfo.OSVersion;
        }

        /// <summary>
        /// Agentのソフトウェアバージョン情報を返す。
        /// </summary>
        /// <param name="type">取得対象のソフトウェア</param>
        /// <returns>Agent ソフトウェアバージョン</returns>
        public string GetAgentSoftwareVersion(int type)
        {
            string FUNC = "FMClientInfo.GetAgentSoftwareVersion";
            trace.Info(FUNC, string.Format("Start. type={0}", type));

            FMInternalInventory inventory = null;

            switch (type)
            {
                case (int)AMReleaseType.Firm:
                case (int)AMReleaseType.ImprinterFirm:
                case (int)AMReleaseType.CGAFirm:
                    inventory = GetInternalInventory(false);
                    break;
                default:
                    inventory = new FMInternalInventory();
                    LoadInventoryXML(ref inventory);
                    SetSoftwareInfo(ref inventory);
                    break;
            }
            AMUpdateModuleInfo updateInfo = inventory.Inventory.invUpdate.GetUpdateModuleInfo( type);
            string softVersion = "";
            if (updateInfo != null)
            {
                softVersion = updateInfo.UpdateVL;
            }

            trace.Info(FUNC, string.Format("End : Version={0}", softVersion));

            return softVersion;
        }

        /// <summary>
        /// Agentのソフトウェア環境情報を返す。
        /// </summary>
        /// <param name="type">取得対象のソフトウェア</param>
        /// <returns>Agent ソフトウェアバージョン</returns>
        public string GetAgentEnvVersion(int type)
        {
            string FUNC = "FMClientInfo.GetAgentEnvVersion";
            trace.Info(FUNC, string.Format("Start. type={0}", type));

            FMInternalInventory inventory = null;

            switch (type)
            {
                case (int)AMReleaseType.SOPSetting:
                    inventory = GetInternalInventory(false);
                    break;
                case (int)AMReleaseType.ScandAllProSetting:
                case (int)AMReleaseType.AgentSetting:
                case (int)AMReleaseType.PaperStreamIP_TWAIN_Setting:
                case (int)AMReleaseType.PaperStreamIP_ISIS_Setting:
                case (int)AMReleaseType.PaperStreamCapture_Setting:
                    inventory = new FMInternalInventory();
                    LoadInventoryXML(ref inventory);
                    SetSoftwareInfo(ref inventory);
                    break;
                default:
                    throw new FMAException( FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
            AMUpdateModuleInfo updateInfo = inventory.Inventory.invUpdate.GetUpdateModuleInfo(type);
            string envVersion = "";
            if (updateInfo != null)
            {
                envVersion = updateInfo.UpdateEnv;
            }

            trace.Info(FUNC, string.Format("End : Version={0}", envVersion));

            return envVersion;
        }

        /// <summary>
        /// ScandAllProへの通知結果を返す。
        /// </summary>
        /// <param name="taskResult">通知結果</param>
        public void GetNotifyResult( ref AMTaskResult taskResult)
        {
            string FUNC = "FMClientInfo.GetNotifyResult";
            trace.Info(FUNC, "Start.");

            FMInternalInventory inventory = new FMInternalInventory();
            LoadInventoryXML(ref inventory);
            this.SetNICInfo(ref inventory);

            taskResult.Name = FMACommonLib.GetComputerName();
            taskResult.IPAddress = inventory.Inventory.invBase.IpAddress;

            trace.Info(FUNC, string.Format("End : TaskResult={0}", taskResult.ToString()));
        }

        /// <summary>
        /// 指定したスキャナモデル名からSerialNoを取得する。
        /// </summary>
        public string GetSerialNo(string scannerRealName)
        {
            string FUNC = "FMClientInfo.GetSerialNo";

            trace.Info(FUNC, string.Format("Start. scannerRealName={0}", scannerRealName));

            FMInternalInventory inventory = new FMInternalInventory();
            LoadInventoryXML(ref inventory);

            if (inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList == null) 
            {
                return inventory.Inventory.invBase.SerialNo;
            }

            foreach (AMExternalScannerInfo exScanner in inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
            {
                if (exScanner.ScannerRealName == scannerRealName && exScanner.Status == AMScannerAction.Login)
                {
                    return exScanner.SerialNo;
                }
            }
            return inventory.Inventory.invBase.SerialNo;
        }

        /// <summary>
        /// 指定したスキャナ型名＋ポート番号からSerialNoを取得する。
        /// </summary>
        public string GetSerialNo(string scannerTypeName, string scannerPort)
        {
            string FUNC = "FMClientInfo.GetSerialNo";

            trace.Info(FUNC, string.Format("Start. scannerTypeName={0}, scannerPort={1}", scannerTypeName, scannerPort));

            FMInternalInventory inventory = new FMInternalInventory();
            LoadInventoryXML(ref inventory);

            if (inventory.Inventory.invExternalScannerInfoList.ExternalScannerInfoList == null)
            {
                return inventory.Inventory.invBase.SerialNo;
            }

            return inventory.Inventory.invExternalScannerInfoList.GetSerialNo(scannerTypeName, scannerPort);
        }

        /// <summary>
        /// ConsumableDataを初期化
        /// </summary>
        /// <param name="trace">トレース</param>
        public static void InitializeCleanConsumableFlag(AMTrace trace)
        {
            string FUNC = "FMClientInfo.InitializeCleanConsumableFlag";
            trace.Info(FUNC, "Start.");

            try
            {
                FMConsumableFlag flag = new FMConsumableFlag(trace);
                if (flag.FlagList == null)
                {
                    return;
                }

                foreach (FMConsumableFlagData data in flag.FlagList)
                {
                    data.feed = 0;
                    data.assist = 0;
                }

                flag.SaveConsumableFlag();
            }
            catch (Exception e)
            {
                trace.Info(FUNC, "No task");
                trace.Exception(FUNC, e);
            }

            trace.Info(FUNC, "End.");
        }

        /// <summary>
        /// Builds a fallback unique ID from the MAC address with its colons removed, followed by
        /// the local time as yyyyMMddHHmmss. For a six-octet address this gives 12 hex characters
        /// plus 14 digits, 26 characters in all. The ID is saved at once, so later calls to
        /// FMACommonLib.GetUniqueID return it and no new one is made. A MAC address without colons
        /// is used unchanged.
        /// </summary>
        private string CreateUniqueID(string macAddress)
        {
            string FUNC = "FMClientInfo.CreateUniqueID";
            trace.Info(FUNC, string.Format("Start. MacAddress={0}", macAddress));
            string uniqueID = string.Empty;

            //MACアドレスの区切り文字を外して結合
            string[] str = macAddress.Split(':');
            // string.Join with a null separator concatenates the parts directly, so
            // "00:11:22:33:44:55" becomes "001122334455".
            uniqueID = string.Join(null, str);

            //結合された文字列に年月日時分秒を結合
            uniqueID += System.DateTime.Now.ToString("yyyyMMddHHmmss");

            //UniqueIDを保存
            FMACommonLib.SetUniqueID(uniqueID);

            trace.Info(FUNC, string.Format("End : UniqueID={0}", uniqueID));
            return uniqueID;
        }
        #endregion

        #region 内部タスク

        /// <summary>
        /// スキャナ情報を取得する。
        /// </summary>
        /// <param name="isStatistics">統計情報取得フラグ</param>
        /// <returns>スキャナ情報</returns>
        internal FMInternalInventory GetInternalInventory( bool isStatistics)
        {
            string FUNC = "FMClientInfo.GetInternalInventory";
            trace.Info(FUNC, string.Format("Start. isStatistics={0}", isStatistics));

            Mutex lockInventory = null;
            FMInternalInventory inventory = null;
            bool isSwapScanner = false;

            try
            {
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Error(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }

                inventory = new FMInternalInventory();
                bool result = this.LoadInventoryXML(ref inventory);
                FMInternalInventory prevInventory = null;
                if (result)
                {
                    prevInventory = inventory.Clone();
                }
                else
                {
                    // With no saved file, the previous state is an empty inventory. Swap detection
                    // then sees an empty previous type name and reports no swap.
                    prevInventory = new FMInternalInventory();
                }

                // Consumable events, mail triggers and version-mismatch notices all need the
                // finished inventory, so they run after collection. Saving comes last, so this
                // cycle's result becomes the "previous" state of the next cycle.
                GetInventory(ref inventory, prevInventory, isStatistics, out isSwapScanner);

                // 消費品情報の更新
                SetConsumableInventory(isSwapScanner, prevInventory, ref inventory);

                CheckSendMailScannerInfo(inventory);
                CheckNotifyNotSupportStatus(inventory);
                // Saved only after the notification checks, so a notification queued in this cycle
                // is not queued again next time from the same change.
                SaveInventory(inventory);

                trace.Info(FUNC, string.Format("End : Success. inventory={0}", inventory.ToString()));
                return inventory;
            }
            catch (AMException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }

        /// <summary>
        /// マシン情報取得処理
        /// </summary>
        /// <returns>マシン情報</returns>
        internal FMInternalInventory GetMachineInfo()
        {
            string FUNC = "FMClientInfo.GetMachineInfo";
            trace.Info(FUNC, "Start.");
            Mutex lockInventory = null;
            try
            {
                lockInventory = GetMutex();
                if (lockInventory == null)
                {
                    trace.Error(FUNC, "Lock failed.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Lock Failed.");
                }
                AMScannerStatusInfo scannerStatus = new AMScannerStatusInfo();
                FMInternalInventory savedInv = new FMInternalInventory();
                
                bool result = this.LoadInventoryXML(ref savedInv);
                FMInternalInventory prevInventory = null;
                if (result)
                {
                    prevInventory = savedInv.Clone();
                }
                else
                {
                    prevInventory = new FMInternalInventory();
                }

                FMAgentSettingXml agtXml = new FMAgentSettingXml(trace);

                this.SetMachineInfo(agtXml, prevInventory, ref savedInv);
                return savedInv;
            }
            catch (FMAException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                trace.Error(FUNC, "End : Error.");
                trace.Exception(FUNC, e);
                throw;
            }
            finally
            {
                this.ReleaseMutex(ref lockInventory);
            }
        }

        /// <summary>
        /// スキャナ情報を取得する内部メソッド
        /// </summary>
        /// <param name="inv">スキャナ情報</param>
        /// <param name="prevInventory">1回前のスキャナ情報</param>
        /// <param name="isStatistics">統計情報の取得・非取得</param>
        /// <param name="isSwapScanner">true：スキャナ交換あり　false：交換なし</param>
        private void GetInventory( ref FMInternalInventory inv, FMInternalInventory prevInventory,
                                    bool isStatistics, out bool isSwapScanner)
        {
            string FUNC = "FMClientInfo.GetInventory";
            trace.Detail(FUNC, string.Format("Start. isStatistics={0}", isStatistics));

            // スキャナ自動出力設定XMLからPowerSavingSettingを取得するために使用する
            FMAgentSettingXml agtXml = new FMAgentSettingXml(trace);

            //PC名を取得し設定する
            inv.Inventory.invBase.Name = FMACommonLib.GetComputerName();

            //OSInfoを設定する
            SetOSInfo(ref inv);

            //NICの情報を設定する
            SetNICInfo(ref inv);

            //UnInqueIDを設定する
            string uniqueID = FMACommonLib.GetUniqueID();
            if (string.IsNullOrEmpty(uniqueID))
            {
                uniqueID = CreateUniqueID(inv.Inventory.invBase.MacAddress);
                trace.Info(FUNC, string.Format("UniqueID was created", uniqueID));
            }
            inv.Inventory.invBase.UniqueID = uniqueID;
			
			inv.Inventory.invBase.ScannerType = AMScannerType.Image;
            inv.Inventory.invBase.IsSupportManagedSetting = true;

            //スキャナ情報を設定する
            SetMachineInfo(agtXml, prevInventory, ref inv);

            //スキャナが交代してるかどうか確認する
            isSwapScanner = IsScannerSwapped(inv, prevInventory);

            if (isSwapScanner)
            {
                // スキャナ交換されたので状態管理XMLのスキャナ状態をクリア
                FMAUpdateStateXml fmaUpdStateXml = new FMAUpdateStateXml(trace);
                fmaUpdStateXml.SetUpdateState(FMAUpdateProductId.FIRMWARE, FMAUpdateState.DownloadNothing);
            }

            // ErgModelName is recomputed only on a swap or on a change from UnKnown, NotSupport or
            // empty to a valid model. Otherwise the value loaded from the saved inventory is kept.
            if (isSwapScanner || isScannerConnectedFromInvalid( inv, prevInventory))
            {
                // スキャナが交換された場合や、有効なスキャナに切り替わった場合、
                // ERG設置済み機種モデル名を再設定する。
                inv.Inventory.invBase.ErgModelName = FMACommonLib.getERGModelName( inv.Inventory.invBase.ScannerTypeName, trace);
            }

            // 枚数トリガーのスキャナ情報通知設定について、スキャナ交換時または未設定時に前回通知枚数を再設定する。
            FMAUserSettingXml userXml = new FMAUserSettingXml( trace);

            // -1 means all three page counters were unavailable. In that case the scan-count
            // trigger baseline is left untouched.
            int total = GetTotalNumberOfScans( inv.Inventory);
            if( userXml.MailNotification_MailNotifyControl && total != -1)
            {
                // スキャナ情報通知機能がオンのとき
                SendScannerInfoMailSettings sendScannerInfo;
                foreach( string mailAddress in userXml.MailNotification_ToMailAddress)
                {
                    sendScannerInfo = userXml.GetSendScannnerInfoMailSettings( mailAddress);
                    if( sendScannerInfo.sendScannerInfo &&
                        sendScannerInfo.triggerType == FMSendMailTriggerType.ScanTrigger)
                    {
                        // Rebases the scan-count trigger on a swap or when no baseline exists yet
                        // (-1). This keeps a replacement scanner's lifetime count from firing a
                        // mail at once. Example: total 12345 with interval 1000 gives a baseline
                        // of 12000, so the next mail is due at 13000. Integer division truncates,
                        // so the baseline is never above the current total.
                        if( isSwapScanner || sendScannerInfo.lastNotifyThroughput == -1)
                        {
                            // 現在の枚数を通知間隔で切り捨てた値を設定する
                            sendScannerInfo.lastNotifyThroughput = total / sendScannerInfo.scanInterval * sendScannerInfo.scanInterval;
                            userXml.SetSendScannnerInfoMailSettings( sendScannerInfo);
                        }
                    }
                }
            }

            // ソフトウェアバージョンを設定する
            SetSoftwareInfo(ref inv);

            if (isStatistics)
            {
                //統計情報を取得する
                GetStatistics(ref inv);
            }
            inv.Inventory.invBase.SendInventoryDateTime = System.DateTime.Now;
        }

        /// <summary>
        /// ロックオブジェクト生成関数
        /// </summary>
        /// <returns>ロックオブジェクト</returns>
        private Mutex GetMutex()
        {
            Mutex lockObj = new Mutex(false, "Global\\GetInventory");

            // 他のGetInventoryが処理中なら最大で100秒待つ
            if (!lockObj.WaitOne(100000, false))
            {
                // タイムアウトが発生している場合はnullを返す
                return null;
            }

            return lockObj;
        }

        /// <summary>
        /// ロックオブジェクト解放関数
        /// </summary>
        /// <param name="lockObj">ロックオブジェクト</param>
        private void ReleaseMutex(ref Mutex lockObj)
        {
            if (lockObj != null)
            {
                lockObj.ReleaseMutex();
                lockObj.Close();
                lockObj = null;
            }
        }

        /// <summary>
        /// スキャナ情報XMLの読み込み
        /// </summary>
        /// <param name="inv">スキャナ情報XML</param>
        /// <returns>ｔｒｕｅ：情報あり　false：情報の取得失敗</returns>
        private bool LoadInventoryXML(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.LoadInventoryXML";
            string xmlPath = string.Empty;

            try
            {
                xmlPath = FMACommonLib.GetAgentCommonAppLocation() + "FMInventory.xml";
                if (File.Exists(xmlPath))
                {
                    // inv is replaced by a new object, so any reference the caller kept to the
                    // object it passed in no longer points at the loaded data.
                    inv = new FMInternalInventory(xmlPath);
                    return true;
                }
            }
            catch( Exception e)
            {
                this.trace.Exception( FUNC, e);
                this.trace.Info(FUNC, string.Format(
                    "This exception is not error. File should be deleted. FileName={0}", xmlPath));
                try
                {
                    if (File.Exists(xmlPath))
                    {
                        File.Delete(xmlPath);
                    }
                }
                catch { }   // ファイル削除中に発生する例外は無視する
            }
            return false;
        }

        /// <summary>
        /// スキャナ情報XMLの保存
        /// </summary>
        /// <param name="inventory">スキャナ情報XML</param>
        private void SaveInventory(FMInternalInventory inventory)
        {
            string FUNC = "FMClientInfo.SaveInventory";

            // Save failures are logged and swallowed. The in-memory inventory is still returned,
            // but the next run compares against the older file as its "previous" state.
            try
            {
                string xmlPath = FMACommonLib.GetAgentCommonAppLocation() + "FMInventory.xml";
                inventory.SaveXMLFile(xmlPath);
            }
            catch (Exception e)
            {
                this.trace.Exception(FUNC, e);
                this.trace.Info(FUNC, "This exception is not error.");
            }
            return;
        }

        /// <summary>
        /// OS情報を取得し設定する
        /// </summary>
        /// <param name="inv">スキャナ情報XML</param>
        private void SetOSInfo(ref FMInternalInventory inv)
        {
            FMOSInfo osInfo = new FMOSInfo();
            osInfo.GetOSInfo(this.trace);
            inv.Inventory.invBase.OSName = osInfo.OSName;
            inv.Inventory.invBase.OSVersion = osInfo.OSVersion;
        }

        /// <summary>
        /// NIC情報を取得し設定する
        /// </summary>
        /// <param name="inv">スキャナ情報XML</param>
        private void SetNICInfo(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetNICInfo";
            FMNICInfo nicInfo = new FMNICInfo();
            nicInfo.GetNicInfo(this.trace);
            if( string.IsNullOrEmpty( nicInfo.IPAdd ))
            {
                // IPアドレスが取れない場合は、既存情報があればそれを使う。
                if( inv.Inventory.invBase.IpAddress == null )
                {
                    this.trace.Error( FUNC, "Can't get IPAddress.");
                    throw new AMException( AMExceptionType.Error, AMExceptionCause.Network, "Can't get IPAddress.");
                }
            }
            else
            {
                inv.Inventory.invBase.IpAddress = AMUtil.ToIPAddress(nicInfo.IPAdd);
                inv.Inventory.invBase.MacAddress = nicInfo.MACAdd;
                inv.Inventory.invBase.Netmask = AMUtil.ToNetmask(nicInfo.Subnet);
            }
        }

        /// <summary>
        /// マシン情報を取得し設定する
        /// </summary>
        /// <param name="settingXML">agent_setting.xml情報</param>
        /// <param name="prevInv">前回のInventory情報</param>
        /// <param name="inv">スキャナ情報XML</param>
        private void SetMachineInfo(FMAgentSettingXml settingXML, FMInternalInventory prevInv, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetMachineInfo";
            trace.Info(FUNC, "Start.");

            // GetScannerInfoSTI, GetScannerInfoFTSC and SetMachineInventory treat a present
            // device-info file as fresh data. A file left over from an earlier cycle would
            // otherwise be read as the current scanner.
            this.CleanUpDeviceInfoXmlFile();

            FMClientInfoDef.FMFTSCStatus iFTSCStat = FMClientInfoDef.FMFTSCStatus.ERROR;
            FMInventorySTI.FMASTIResult stiResult = FMInventorySTI.FMASTIResult.Error;
            uint maintananceList = 0;
            FMSOPLevel soplevel = FMSOPLevel.Available;

            stiResult = GetSTIInfo(ref inv);
            FMInventoryFTSC devInfo = new FMInventoryFTSC(this.trace);
            // true means the STI result is taken as final and the slower FTSC device query is
            // skipped. When skipped, inv.status stays as GetSTIInfo set it.
            bool IsSkipCallFTSCInfo = this.IsSkipCallFTSCInfo( devInfo, stiResult, inv.VendorType, ref maintananceList);
            if (!IsSkipCallFTSCInfo)
            {
                // inv.status is a field and cannot be passed by ref directly, so it is copied out
                // and written back.
                FMScannerStatus status = inv.status;
                StartFTSCInfo(settingXML, devInfo, ref maintananceList, ref soplevel, ref iFTSCStat, ref status);
                inv.status = status;
            }
            
            FMFTSCScannerInfo currentInfo = new FMFTSCScannerInfo();
            currentInfo.productName = inv.Inventory.invBase.ScannerTypeName;
            currentInfo.xmlModelName = inv.ScannerXmlName;
            currentInfo.sopVer = inv.SOPVersion;
            currentInfo.iconType = ((int)FMScannerIconType.Unknown).ToString();
            currentInfo.sopLevel = soplevel;
            // Vendor and inventory type come from the previous inventory. SetMachineInventory
            // compares them with the new result to decide whether the stored machine data must be
            // cleared.
            currentInfo.vendorType = prevInv.VendorType;
            currentInfo.invType = prevInv.InvType;

            FMFTSCScannerInfo scannerInfo = new FMFTSCScannerInfo();
            // SOPVersion is a member of inv and cannot be passed by ref, so a local copy is
            // passed. It is written back even when GetScannerInfo leaves it unchanged.
            string tmpSOPVersion = inv.SOPVersion;
            GetScannerInfo(iFTSCStat, currentInfo, inv.status, IsSkipCallFTSCInfo, ref scannerInfo, ref tmpSOPVersion);
            inv.SOPVersion = tmpSOPVersion;

            this.SetMachineInventory(currentInfo, scannerInfo, ref inv);

            inv.isSupportScanner = scannerInfo.isAgentSupported;
            inv.ftscStatus = iFTSCStat;
            inv.driverErrorList = maintananceList;

            //スキャナ情報XMLの情報をFMMibInfo.iniに出力する。
            this.WriteMibInfoInventory(inv);
            trace.Info(FUNC, String.Format("End. isSupport={0}, ftscStatus={1}, driverError={2}",
                        inv.isSupportScanner, inv.ftscStatus, inv.driverErrorList));
        }

        /// <summary>
        /// Maps the STI query result to status, vendor type and vendor name. Notfound keeps the
        /// previous VendorType but still refreshes the name. Every result other than the four named
        /// ones is treated as an offline scanner of this vendor. The device-info file is copied to
        /// the log folder whether or not the query found anything.
        /// </summary>
        private FMInventorySTI.FMASTIResult GetSTIInfo(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.GetSTIInfo";
            trace.Info(FUNC, "Start.");
            FMInventorySTI.FMASTIResult stiResult = FMInventorySTI.FMASTIResult.OfforNone;

            FMInventorySTI devInfo = new FMInventorySTI(this.trace);
            stiResult = devInfo.GetDeviceInfo(inv.Inventory.invBase.ScannerTypeName, (int)inv.InvType);
            if (stiResult == FMInventorySTI.FMASTIResult.Online)
            {
                inv.status = FMScannerStatus.Ready;
                inv.VendorType = FMVendorType.PELVITIA;
                inv.VendorName = "pelvitia";
            }
            else if (stiResult == FMInventorySTI.FMASTIResult.OnlineOtherVendor)
            {
                inv.status = FMScannerStatus.Ready;
                inv.VendorType = FMVendorType.OTHER;
                inv.VendorName = GetVendorNameFromSTIResult();
            }
            else if (stiResult == FMInventorySTI.FMASTIResult.Notfound)
            {
                inv.status = FMScannerStatus.Offline;
                inv.VendorName = GetVendorNameFromSTIResult();
            }
            else if (stiResult == FMInventorySTI.FMASTIResult.OnlineNeedModule)
            {
                inv.status = FMScannerStatus.UnKnown;
                inv.VendorType = FMVendorType.PELVITIA;
                inv.VendorName = "pelvitia";
            }
            else
            {
                inv.status = FMScannerStatus.Offline;
                inv.VendorType = FMVendorType.PELVITIA;
                inv.VendorName = "pelvitia";
            }

            CopyDeviceInfoXmlFile();
            trace.Info(FUNC, string.Format("End : stiResult={0}, status={1}, Vendor={2}, VendorName={3}",
                                            stiResult, inv.status, inv.VendorType, inv.VendorName));
            return stiResult;
        }

        /// <summary>
        /// Reads the first "VendorName=" line of the STI info file written alongside the agent
        /// data. A missing file or missing key gives an empty string. The name "RENSARIX" is
        /// mapped, ignoring case, to "pelvitia", so both names are reported as the same vendor.
        /// </summary>
        private string GetVendorNameFromSTIResult()
        {
            string FUNC = "FMClientInfo.GetVendorNameFromSTIResult";
            trace.Info(FUNC, "Start.");
            string fileName = "FMASTIPrevDeveiceInfo.inf";
        
            string filePath = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), fileName);
            trace.Info(FUNC, String.Format("FilePath = {0}", filePath));

            if (!File.Exists(filePath))
            {
                trace.Info(FUNC, "End : STI File is NotExists.");
                return String.Empty;
            }

            string strVendorName = String.Empty;
            using (StreamReader sr = new StreamReader(filePath, Encoding.UTF8))
            {
                string inline;
                while ((inline = sr.ReadLine()) != null)
                {
                    // Splits on every '=' and uses only the second part, so a value that itself
                    // contains '=' is cut at its first '='.
                    string[] stringArray = inline.Split('=');
                    if (stringArray[0].Equals("VendorName"))
                    {
                        strVendorName = stringArray[1];
                        break;
                    }
                }
            }
            trace.Info(FUNC, String.Format("VendorName={0}", strVendorName));

            if (!string.IsNullOrEmpty(strVendorName) &&
                strVendorName.ToLower().Equals("RENSARIX".ToLower()))
            {
                strVendorName = "pelvitia";
            }

            trace.Info(FUNC, "End.");
            return strVendorName;
        }

        /// <summary>
        /// Decides whether the STI result is final. For Online, OnlineNeedModule and Notfound with
        /// this vendor, it first stores the driver error bits in uiErrorStatus, which
        /// GetVersionSupportStatus tests later. Other vendors are skipped without reading error
        /// bits. OfforNone, Error and unknown results fall through to the FTSC query.
        /// </summary>
        private bool IsSkipCallFTSCInfo( 
            FMInventoryFTSC devInfo,
            FMInventorySTI.FMASTIResult stiResult,
            FMVendorType vendorType, 
            ref uint uiErrorStatus)
        {
            switch (stiResult)
            {
                case FMInventorySTI.FMASTIResult.OfforNone:
                case FMInventorySTI.FMASTIResult.Error:
                    return false;
                case FMInventorySTI.FMASTIResult.Online:
                case FMInventorySTI.FMASTIResult.OnlineNeedModule:
                case FMInventorySTI.FMASTIResult.Notfound:
                    if (vendorType == FMVendorType.PELVITIA)
                    {
                        // ドライバのエラー状態を取得する
                        uiErrorStatus = 0;
                        uiErrorStatus = devInfo.GetUiDrvErrList(uiErrorStatus);
                    }
                    return true;
                case FMInventorySTI.FMASTIResult.OnlineOtherVendor:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Fills scannerInfo for the STI path. Without a device-info file, an UnKnown status gives
        /// a fixed "UnKnown" record. An Offline status reuses the previous record and only
        /// re-checks whether the model is supported. With a file, model and SOP version come from
        /// the file, and the SOP level is always NotInstalled on this path.
        /// </summary>
        private void GetScannerInfoSTI(string currentProductName, FMScannerStatus status,
                           FMFTSCScannerInfo prevScannerInfo, ref FMFTSCScannerInfo scannerInfo, ref string sopVersion)
        {
            string FUNC = "FMClientInfo.GetScannerInfoSTI";
            string xmlModelName = string.Empty;
            string iconType = string.Empty;
            trace.Info(FUNC, String.Format("Start. productName={0}, status={1}",
                                            currentProductName, status));
            String xmlPath = GetDeviceInfoXmlPath();
            if (!File.Exists(xmlPath))
            {
                if (status == FMScannerStatus.UnKnown)
                {
                    scannerInfo.invType = FMInventoryType.STI;
                    scannerInfo.productName = "UnKnown";
                    scannerInfo.sopLevel = FMSOPLevel.NotInstalled;
                    scannerInfo.sopVer = string.Empty;
                    scannerInfo.vendorType = FMVendorType.PELVITIA;
                    scannerInfo.isAgentSupported = false;
                    scannerInfo.xmlModelName = string.Empty;
                    scannerInfo.iconType = ((int)FMScannerIconType.Unknown).ToString();
                    return;
                }
                else if(status == FMScannerStatus.Offline)
                {
                    // FMFTSCScannerInfo is assigned as a whole. The fields set next overwrite only
                    // invType and the support fields, so name and SOP data from the previous cycle
                    // are kept for an offline scanner.
                    scannerInfo = prevScannerInfo;
                    scannerInfo.invType = FMInventoryType.STI;

                    if (FMInventorySTI.IsSupportedScanner(
                                        currentProductName, ref xmlModelName, ref iconType, trace))
                    {
                        SetSupportedScanner(xmlModelName, iconType, ref scannerInfo);
                        trace.Info(FUNC,
                        String.Format("End. ModelName={0}, IconType={1}, isSupport={2}",
                        scannerInfo.xmlModelName, scannerInfo.iconType, scannerInfo.isAgentSupported));

                        return;
                    }
                    else
                    {
                        scannerInfo.isAgentSupported = false;
                        return;
                    }
                }
            }
            XML_ReadDevInv xmlRDI = new XML_ReadDevInv(xmlPath, trace);
            scannerInfo.productName = xmlRDI.XML_Read("model");
            sopVersion = xmlRDI.XML_Read("sop_ver");
            scannerInfo.sopLevel = FMSOPLevel.NotInstalled;
            scannerInfo.sopVer = string.Empty;
            scannerInfo.invType = FMInventoryType.STI;

            if (FMInventorySTI.IsSupportedScanner(scannerInfo.productName, 
                                        ref xmlModelName, ref iconType, trace))
            {
                SetSupportedScanner(xmlModelName, iconType, ref scannerInfo);
                trace.Info(FUNC,
                String.Format("End. ProductName={0}, ModelName={1}, IconType={2}, isSupport={3}",
                   scannerInfo.productName,scannerInfo.xmlModelName, scannerInfo.iconType, scannerInfo.isAgentSupported));
            }
            else
            {
                scannerInfo.iconType = ((int)FMScannerIconType.Not_Supported).ToString();
                scannerInfo.isAgentSupported = false;
            }

        }

        /// <summary>
        /// Setting Target_ModelName on a fresh device-setting object has no effect beyond this
        /// method, because the object is not kept.
        /// </summary>
        private void SetSupportedScanner(string xmlModelName, string iconType, ref FMFTSCScannerInfo scannerInfo)
        {
            FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml(trace);
            fmadsXml.Target_ModelName = xmlModelName;
            scannerInfo.iconType = iconType;
            scannerInfo.xmlModelName = xmlModelName;
            scannerInfo.isAgentSupported = true;
        }

        /// <summary>
        /// Queries the scanner through the SOP API and maps the outcome to a scanner status. The
        /// configured delay runs first, on every call, including while an installer is running.
        /// During an update the device is not touched and the result is treated as OFForBUSY. A
        /// missing SOP DLL sets the SOP level to NotInstalled, which forces Offline below. Any
        /// other exception is logged and the current iFtscStat is kept.
        /// </summary>
        private void StartFTSCInfo(FMAgentSettingXml settingXML, FMInventoryFTSC devInfo, ref uint uiDrvErrList, ref FMSOPLevel soplevel,  
                                    ref FMClientInfoDef.FMFTSCStatus iFtscStat, ref FMScannerStatus deviceOnline)
        {
            string FUNC = "FMClientInfo.StartFTSCInfo";
            trace.Info(FUNC, "Start.");

            // スキャナ情報取得開始前に待ち時間を設ける
            System.Threading.Thread.Sleep(settingXML.ScannerTool_delay);

            // 排他制御用ハンドラを宣言
            IntPtr hMutex = System.IntPtr.Zero;

            string deviceInfoPath = GetDeviceInfoXmlPath();

            try
            {
                bool isMsiRunning = IsUpdating();
                if (isMsiRunning)
                {
                    // 更新中はFTSC_GetDevInfo()を行わず、OFF/BUSYとして扱う
                    trace.Info(FUNC, "Msi is Running. Set Status OfforBusy.");
                    iFtscStat = FMClientInfoDef.FMFTSCStatus.OFForBUSY;
                }
                else
                {
                    // 排他制御用ハンドラをセットする。
                    hMutex = MutexScannerUsing();
                    // SOPのAPIを使用してモデル名などの情報取得
                    iFtscStat = devInfo.FTSC_GetDevInfo(deviceInfoPath, out uiDrvErrList);
                }
            }
            catch (FMAException e)
            {
                if (e.Cause == FMAExceptionCause.ErrorNoDriver)
                {
                    soplevel = FMSOPLevel.NotInstalled;
                }
            }
            catch (System.Exception e)
            {
                trace.Info(FUNC, "FTSC_GetDevInfo() Error.");
                trace.Exception(FUNC, e);
                // デバイスドライバエラーが発生しても、続行する
            }
            finally
            {
                //排他制御用ハンドラを解放する。
                MutexScannerRelease(hMutex);

                // SOPから取得したスキャナ情報ファイルをコピーする。
                CopyDeviceInfoXmlFile();
            }

            // NotInstalled is checked before iFtscStat, so a missing SOP DLL reports Offline
            // whatever status the query left behind.
            if (soplevel == FMSOPLevel.NotInstalled)
            {
                deviceOnline = FMScannerStatus.Offline;
            }
            else if (iFtscStat == FMClientInfoDef.FMFTSCStatus.ONLINE)
            {
                deviceOnline = FMScannerStatus.Ready;
            }
            else if (iFtscStat == FMClientInfoDef.FMFTSCStatus.OFForBUSY)
            {
                // For OFForBUSY the final status is decided by FMInventorySTI.CheckOffBusy, not
                // fixed here.
                deviceOnline = FMInventorySTI.CheckOffBusy(iFtscStat, trace);
            }
            else if (iFtscStat == FMClientInfoDef.FMFTSCStatus.ERROR)
            {
                deviceOnline = FMScannerStatus.Offline;
            }
            else if (iFtscStat == FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE)
            {
                // ドライバ処理中にエラー発生
                deviceOnline = FMScannerStatus.Offline;
            }
            else
            {
                deviceOnline = FMScannerStatus.Offline;
            }
            trace.Info(FUNC, String.Format("End. iFtscStat={0}, DeviceOnline={1}", iFtscStat, deviceOnline));
        }

        /// <summary>
        /// Merges the FTSC result with the previous values. Product name "UnKnown" or an empty SOP
        /// version both force "UnKnown" with level NotEnough. A supported model whose SOP version
        /// is outside the configured range also becomes "UnKnown"/NotEnough. An unsupported model
        /// becomes "NotSupport" with level Available. The previous values are used only when the
        /// query was not READY or wrote no file.
        /// </summary>
        private void GetScannerInfoFTSC(string currentProductName, FMClientInfoDef.FMFTSCStatus iFTSCStat, 
                           string currentSOP_VL, FMSOPLevel currentSOPLevel, FMScannerStatus status,
                           ref FMFTSCScannerInfo scannerInfo, ref string sopVersion)
        {
            string FUNC = "FMClientInfo.GetScannerInfoFTSC";
            string xmlModelName = string.Empty;
            string iconType = string.Empty;
            trace.Info(FUNC, String.Format("Start. ProductName={0}, FTSCStatus={1}, SOP_VL={2} SOPLevel={3}, Status={4}",
                                            currentProductName, iFTSCStat, currentSOP_VL, currentSOPLevel, status));
            String xmlPath = GetDeviceInfoXmlPath();

            if (iFTSCStat == FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE ||
                currentSOPLevel == FMSOPLevel.NotInstalled)
            {
                currentProductName = "UnKnown";
                currentSOP_VL = string.Empty;
            }
            else if (iFTSCStat != FMClientInfoDef.FMFTSCStatus.ONLINE)
            {
                if (currentProductName == "UnKnown"
                         || currentSOP_VL.Length == 0)
                {
                    currentProductName = "UnKnown";
                    currentSOP_VL = string.Empty;
                    currentSOPLevel = FMSOPLevel.NotEnough;
                }
            }
            else if (!File.Exists(xmlPath))
            {
                if (currentProductName == "UnKnown"
                    || currentSOP_VL.Length == 0)
                {
                    currentProductName = "UnKnown";
                    currentSOP_VL = string.Empty;
                    currentSOPLevel = FMSOPLevel.NotEnough;
                }
            }
            else
            {
                XML_ReadDevInv xmlRDI = new XML_ReadDevInv(xmlPath, trace);
                currentProductName = xmlRDI.XML_Read("model");
                currentSOP_VL = xmlRDI.XML_Read("sop_ver");
                // sopVersion is updated only when the device-info file was read. On every other
                // path the caller's value is kept.
                sopVersion = currentSOP_VL;
                if (currentProductName == "UnKnown"
                    || currentSOP_VL.Length == 0)
                {
                    currentProductName = "UnKnown";
                    currentSOP_VL = string.Empty;
                    currentSOPLevel = FMSOPLevel.NotEnough;
                }
            }
            trace.Info(FUNC, string.Format("ProductName={0}, SOP_VL={1} SOPLevel={2}",
                       currentProductName, currentSOP_VL, currentSOPLevel));

            if (currentSOPLevel != FMSOPLevel.NotInstalled
                && currentSOPLevel != FMSOPLevel.NotEnough)
            {
                //FTSCINFOが取得成功している
                if (currentProductName != "UnKnown" && currentSOP_VL.Length != 0)
                {
                    if (FMInventorySTI.IsSupportedScanner(currentProductName, ref xmlModelName, ref iconType, trace))
                    {
                        FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml(trace);
                        fmadsXml.Target_ModelName = xmlModelName;

                        if (!CheckSOPSupport(currentSOP_VL, fmadsXml))
                        {
                            currentProductName = "UnKnown";
                            currentSOPLevel = FMSOPLevel.NotEnough;
                        }
                        else
                        {
                            currentSOPLevel = FMSOPLevel.Available;
                        }
                    }
                    else
                    {
                        // 対応スキャナ外の場合は不正判定を行わない
                        currentProductName = "NotSupport";
                        currentSOPLevel = FMSOPLevel.Available; 
                    }
                }
                else
                {
                    currentSOPLevel = FMSOPLevel.NotEnough;
                }
            }
            else
            {
                //FTSCINFOで想定外または取得失敗
                currentSOPLevel = FMSOPLevel.NotEnough;
            }

            scannerInfo.productName = currentProductName;
            scannerInfo.xmlModelName = xmlModelName;
            scannerInfo.sopLevel = currentSOPLevel;
            scannerInfo.iconType = iconType;
            scannerInfo.sopVer = currentSOP_VL;
            scannerInfo.invType = FMInventoryType.FTSCINFO;
            scannerInfo.vendorType = FMVendorType.PELVITIA;
            // isAgentSupported is always true on the FTSC path, even for "NotSupport" or
            // "UnKnown". Support is expressed through productName and sopLevel instead.
            scannerInfo.isAgentSupported = true; // FTSCINFOでは必ずサポート対象とする

            trace.Info(FUNC, String.Format("End : Success. result={0}", scannerInfo.ToString()));
        }

        /// <summary>
        /// SOPのサポート確認
        /// </summary>
        /// <param name="currentSOPVL">現在のSOPバージョン</param>
        /// <param name="fds">Device情報</param>
        /// <returns>true：サポートする　false：サポートしない</returns>
        private bool CheckSOPSupport(string currentSOPVL, FMADeviceSettingXml fds)
        {
            string FUNC = "FMClientInfo.CheckSOPSupport";
            trace.Info(FUNC, String.Format("Start. SOPVersion={0}", currentSOPVL));
            string supportSOPVersion = string.Empty;
            try
            {
                supportSOPVersion = fds.Support_Model_SOPVer;
            }
            catch (Exception)
            {
                trace.Info(FUNC, "All Support.");
                supportSOPVersion = "";
            }

            if (supportSOPVersion.Length > 0 &&
                FMACommonLib.CompareVerString(supportSOPVersion, currentSOPVL) < 0)
            {
                trace.Info(FUNC, "End : Not Support");
                return false;
            }

            //サポートしている
            trace.Info(FUNC, "End : Support");
            return true;
        }

        /// <summary>
        /// スキャナアクセス中を示すミューテックスを作成します。
        /// </summary>
        /// <returns>ハンドル番号</returns>
        private IntPtr MutexScannerUsing()
        {
            IntPtr lpMutexAttributes = new System.IntPtr(0);
            IntPtr hMutex = new System.IntPtr(0);

            try
            {
                hMutex = FMInventoryWin32.CreateMutex(lpMutexAttributes, true,
                    "Global\\jp.co.teldanex.fiscannerManager.Agent.ScannerAccessingMutex");

                // (注）CreateMutexの戻り値は、すでにミューテックスが作成されていてもnon-NULLとなる。
                //  そこでGetLastErrorの値を確認する必要がある。
                if (hMutex == System.IntPtr.Zero)
                {
                    return System.IntPtr.Zero;
                }
                int lastErrorCode = Marshal.GetLastWin32Error();
                if (lastErrorCode == 183) //ERROR_ALREADY_EXISTS = 183L
                {
                    return System.IntPtr.Zero;
                }
            }
            catch
            {
                return System.IntPtr.Zero;
            }
            return hMutex;
        }
        /// <summary>
        /// OS上の排他制御を解放します。
        /// </summary>
        /// <param name="ipMutex">ミューテックスのハンドル番号</param>
        private void MutexScannerRelease(IntPtr ipMutex)
        {
            if (ipMutex == System.IntPtr.Zero)
            {
                return;
            }
            try
            {
                FMInventoryWin32.ReleaseMutex(ipMutex);
                FMInventoryWin32.CloseHandle(ipMutex);
            }
            catch
            {
            }
            return;
        }

        /// <summary>
        /// デバイス管理ツールから、スキャナ情報取得情報
        /// </summary>
        private void GetScannerInfo(FMClientInfoDef.FMFTSCStatus iFTSCStat, 
            FMFTSCScannerInfo prevScannerInfo, FMScannerStatus status, bool isSkipFTSCInfo,
            ref FMFTSCScannerInfo scannerInfo, ref string sopVersion)
        {
            string FUNC = "FMClientInfo.GetScannerInfo";
            trace.Info(FUNC, "Start.");
            string productName = string.Empty;

            if (string.IsNullOrEmpty(prevScannerInfo.productName)
                || prevScannerInfo.productName.Length == 0)
            {
                productName = "UnKnown";
            }
            else
            {
                productName = prevScannerInfo.productName;
            }

            string SOP_VL = prevScannerInfo.sopVer;
            FMSOPLevel soplevel = prevScannerInfo.sopLevel;
            
            if (isSkipFTSCInfo)
            {
                GetScannerInfoSTI(productName, status, prevScannerInfo, ref scannerInfo, ref sopVersion);
                trace.Info(FUNC, String.Format("End. {0}", scannerInfo.ToString()));
            }
            else
            {
                GetScannerInfoFTSC(productName, iFTSCStat, SOP_VL, soplevel, status, ref scannerInfo, ref sopVersion);
                trace.Info(FUNC, String.Format("End. {0}", scannerInfo.ToString()));
            }
        }

        /// <summary>
        /// スキャナ情報XMLに値を返す処理
        /// </summary>
        /// <param name="prevScannerInfo">前回取得値</param>
        /// <param name="scannerInfo">今回取得値</param>
        /// <param name="inv">スキャナ情報XML</param>
        private void SetMachineInventory(FMFTSCScannerInfo prevScannerInfo, 
                FMFTSCScannerInfo scannerInfo, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetMachineInventory";
            trace.Info(FUNC, "start.");

            // 取得方式が変わった場合～変わっていなくてもSTIのスキャナが変わった場合は、情報を削除する
            if (scannerInfo.invType != prevScannerInfo.invType ||
                (scannerInfo.invType == FMInventoryType.STI && scannerInfo.productName != prevScannerInfo.productName))
            {
                trace.Info(FUNC, "Inventory Type is changed.");
                inv.ClearMachineInfo();
            }

            trace.Info(FUNC, String.Format("ProductName={0}, SOPLevel={1}, InvType={2}, Status={3} VendorName={4}",
                scannerInfo.productName, (int)scannerInfo.sopLevel, (int)scannerInfo.invType, (int)inv.status, inv.VendorName));

            // SOP情報取得結果を退避
            inv.InvType = scannerInfo.invType;
            inv.isSupportScanner = scannerInfo.isAgentSupported;

            if (scannerInfo.productName == "NotSupport")
            {
                // DUMMYデータを挿入する
                inv.ClearMachineInfo();
                inv.Inventory.invBase.ScannerTypeName = "NotSupport";
                inv.Inventory.invBase.ScannerRealName = "NotSupport";
                inv.ScannerXmlName = "NotSupport";
                inv.Inventory.invBase.ScannerIconType = (int) FMScannerIconType.Unknown;
                inv.status = FMScannerStatus.Offline; // 非対応スキャナの場合は強制的にオフラインにしておく
                return;
            }
            else if (scannerInfo.productName == "UnKnown")
            {
                // An "UnKnown" result with an Available SOP level keeps the stored machine data
                // and only replaces the names.
                if (scannerInfo.sopLevel != FMSOPLevel.Available)
                {
                    inv.ClearMachineInfo();
                }
                inv.Inventory.invBase.ScannerTypeName = "UnKnown";
                inv.Inventory.invBase.ScannerRealName = "UnKnown";
                inv.ScannerXmlName = "UnKnown";
                inv.Inventory.invBase.ScannerIconType = (int) FMScannerIconType.Unknown;
                if( scannerInfo.invType == FMInventoryType.STI )
                {
                    inv.VendorName = string.Empty;
                }
                inv.status = FMScannerStatus.Offline;    //UnKnownの場合は強制的にオフラインにしておく
                return;
            }
            // This early return happens before the device file is read, so serial number, counters
            // and consumable state stay as last saved.
            if (scannerInfo.sopLevel == FMSOPLevel.Available || scannerInfo.invType == FMInventoryType.STI)
            {
                // スキャナが power off / busy の場合は前回情報をそのまま使用する。
                if( inv.status == FMScannerStatus.Offline || inv.status == FMScannerStatus.Busy )
                {
                    return;
                }
            }

            //スキャナ情報ファイルから情報を取得

            XML_ReadDevInv xmlRDI = new XML_ReadDevInv(GetDeviceInfoXmlPath(), trace);
            string strModeName = xmlRDI.XML_Read("model");
            inv.Inventory.invBase.ScannerTypeName = strModeName;
            inv.ScannerXmlName = scannerInfo.xmlModelName;
            inv.Inventory.invBase.ScannerIconType = CheckValue(scannerInfo.iconType);

            
            //STIの場合、取得できない情報があるので、ここで処理する
            if (scannerInfo.invType == FMInventoryType.STI)
            {
                // STI does not supply serial number or destination code. They are blanked, so
                // IsScannerSwapped relies on the model name alone for STI scanners.
                inv.Inventory.invBase.SerialNo = string.Empty;
                inv.SerialNo = string.Empty;
                inv.DestinationCode = string.Empty;
            }
            //SerialNoの編集
            else
            {
                string strSerialNum = xmlRDI.XML_Read("n_serial");
                string strDestCode = xmlRDI.XML_Read("nb_dest");

                inv.SerialNo = strSerialNum;
                inv.DestinationCode = strDestCode;

                // The reported serial number is built from the trimmed raw serial plus the
                // destination code. The raw parts are kept separately in inv.SerialNo and
                // inv.DestinationCode for swap detection.
                inv.Inventory.invBase.SerialNo = FMACommonLib.CreateScannerSerialNo(strSerialNum.Trim(), strDestCode);
            }

            inv.Inventory.invBase.PowerSavingSetting = CheckValue(xmlRDI.XML_Read("sleepmode"));
            inv.Inventory.invBase.ScannerRealName = strModeName;
            //エミュレーションモードの取得
            int eml_mode = CheckValue(xmlRDI.XML_Read("eml_mode"));
            // In emulation mode ScannerTypeName holds the emulated model and ScannerRealName the
            // physical one. IsExportSOPSetting rejects a scanner whose two names differ.
            if (eml_mode > 0)
            {//エミュレーションモードの場合
                inv.Inventory.invBase.ScannerRealName = xmlRDI.XML_Read("eml_org_name");
            }
            inv.Inventory.invBase.ConnectionInterface = xmlRDI.XML_Read("phys_info");
            string firstScan = xmlRDI.XML_Read("first_num");
            System.DateTime dateFirscan = System.DateTime.MinValue;
            // Parsed with the invariant culture, so the result does not depend on the PC's
            // regional settings. Only the date part is kept. On failure DateOfRegistration is left
            // as it was and the flag marks it unset.
            if (System.DateTime.TryParse(firstScan, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateFirscan))
            {
                inv.Inventory.invBase.DateOfRegistration = dateFirscan.Date;
            }
            else
            {
                inv.Inventory.invBase.IsSetDateOfRegistration = false;
            }
            AMUpdateModuleInfo updateInfo = null;
            string dspVer = string.Empty;
            string envVer = string.Empty;

            // ファームウェア情報の取得処理
            dspVer = envVer = xmlRDI.XML_Read("firmware");
            updateInfo = new AMUpdateModuleInfo((int)AMReleaseType.Firm, dspVer, envVer, null, (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE, null);

            inv.Inventory.invUpdate.SetUpdateModuleInfo(updateInfo);

            // プリンタファームウェア情報の取得処理
            dspVer = envVer = xmlRDI.XML_Read("imprinter");
            updateInfo = new AMUpdateModuleInfo((int)AMReleaseType.ImprinterFirm, dspVer, envVer, null, (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE, null);

            inv.Inventory.invUpdate.SetUpdateModuleInfo(updateInfo);

            //スループット取得
            inv.Inventory.invBase.TotalThroughput = CheckValue(xmlRDI.XML_Read("nb_pages"));
            inv.Inventory.invBase.FbTotalThroughput = CheckValue(xmlRDI.XML_Read("nb_pages_FB"));
            inv.Inventory.invBase.RtTotalThroughput = CheckValue(xmlRDI.XML_Read("nb_pages_Return"));

            //消耗品情報
            inv.Inventory.invConsumable.PadAssembly = CheckValue(xmlRDI.XML_Read("nb_pad"));
            inv.Inventory.invConsumable.PickRoller = CheckValue(xmlRDI.XML_Read("nb_pick"));
            inv.Inventory.invConsumable.BrakeRoller = CheckValue(xmlRDI.XML_Read("nb_brake"));
            inv.Inventory.invConsumable.SeparatorRoller = CheckValue(xmlRDI.XML_Read("nb_separator"));
            inv.Inventory.invConsumable.FeedRoller = CheckValue(xmlRDI.XML_Read("nb_feed"));
            inv.Inventory.invConsumable.AssistRoller = CheckValue(xmlRDI.XML_Read("nb_assist"));

            inv.Inventory.invConsumable.PadAssemblyThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_pad"));
            inv.Inventory.invConsumable.PickRollerThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_pick"));
            inv.Inventory.invConsumable.BrakeRollerThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_brake"));
            inv.Inventory.invConsumable.SeparatorRollerThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_separator"));
            inv.Inventory.invConsumable.FeedRollerThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_feed"));
            inv.Inventory.invConsumable.AssistRollerThreshold = 
                CheckValue(xmlRDI.XML_Read("nb_lf_assist"));
            
            // Warning
            int check = 0;
            FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml( trace);

            //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
            try
            {
                if (!int.TryParse(xmlRDI.XML_Read("nb_wn_pad"), out check))
                {
                    int supportThreshold_pad = int.Parse(fmadsXml.Support_Model_Threshold_Pad);
                    int supportThreshold_pad_percent = int.Parse(fmadsXml.Support_Model_Threshold_Pad_Percent);
                    int setThreshold_pad = (supportThreshold_pad * supportThreshold_pad_percent) / 100;

                    // On the derived path the stored threshold becomes the model's full life
                    // value, replacing the nb_lf_pad value read above. The CRITICAL test below
                    // compares against this value.
                    inv.Inventory.invConsumable.PadAssemblyThreshold = supportThreshold_pad;
                    check = setThreshold_pad < inv.Inventory.invConsumable.PadAssembly ? 1 : 0;
                }
            }
            catch
            {
                // Support_Model_Threshold_Padが存在しない場合はデフォルト値0とする。
            }
            
            trace.Info(FUNC, string.Format("PadAssembly Status = {0}", check));
            inv.Inventory.invConsumable.PadAssemblyStatus = AMConsumableStatus.Normal;
            if (0 < check)
            {
                inv.Inventory.invConsumable.PadAssemblyStatus = AMConsumableStatus.Warning;
                // CRITICAL is reachable only after the warning flag is set. A count at or above
                // the threshold without a warning stays NORMAL.
                if (inv.Inventory.invConsumable.PadAssembly >= inv.Inventory.invConsumable.PadAssemblyThreshold)
                {
                    inv.Inventory.invConsumable.PadAssemblyStatus = AMConsumableStatus.Danger;
                }
            }
            // Reset so that a value left over from the pad block does not feed into the
            // pick-roller block.
            check = 0;

            //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
            try
            {
                if (!int.TryParse(xmlRDI.XML_Read("nb_wn_pick"), out check))
                {
                    int supportThreshold_pick = int.Parse(fmadsXml.Support_Model_Threshold_Pick);
                    int supportThreshold_pick_percent = int.Parse(fmadsXml.Support_Model_Threshold_Pick_Percent);
                    int setThreshold_pick = (supportThreshold_pick * supportThreshold_pick_percent) / 100;

                    inv.Inventory.invConsumable.PickRollerThreshold = supportThreshold_pick;
                    check = setThreshold_pick < inv.Inventory.invConsumable.PickRoller ? 1 : 0;
                }
            }
            catch
            {
                // Support_Model_Threshold_Pickがない場合はデフォルト値0とする。
            }

            trace.Info(FUNC, string.Format("PickRoller Status = {0}", check));
            inv.Inventory.invConsumable.PickRollerStatus = AMConsumableStatus.Normal;
            if (0 < check)
            {
                inv.Inventory.invConsumable.PickRollerStatus = AMConsumableStatus.Warning;
                if (inv.Inventory.invConsumable.PickRoller >= inv.Inventory.invConsumable.PickRollerThreshold)
                {
                    inv.Inventory.invConsumable.PickRollerStatus = AMConsumableStatus.Danger;
                }
            }
            check = 0;

            //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
            try
            {
                if (!int.TryParse(xmlRDI.XML_Read("nb_wn_brake"), out check))
                {
                    int supportThreshold_break = int.Parse(fmadsXml.Support_Model_Threshold_Break);
                    int supportThreshold_break_percent = int.Parse(fmadsXml.Support_Model_Threshold_Break_Percent);
                    int setThreshold_break = (supportThreshold_break * supportThreshold_break_percent) / 100;

                    inv.Inventory.invConsumable.BrakeRollerThreshold = supportThreshold_break;
                    check = setThreshold_break < inv.Inventory.invConsumable.BrakeRoller ? 1 : 0;
                }
            }
            catch
            {
                // Support_Model_Threshold_Breakがない場合はデフォルト値0とする。
            }

            trace.Info(FUNC, string.Format("BrakeRoller Status = {0}", check));
            inv.Inventory.invConsumable.BrakeRollerStatus = AMConsumableStatus.Normal;
            if (0 < check)
            {
                inv.Inventory.invConsumable.BrakeRollerStatus = AMConsumableStatus.Warning;
                if (inv.Inventory.invConsumable.BrakeRoller >= inv.Inventory.invConsumable.BrakeRollerThreshold)
                {
                    inv.Inventory.invConsumable.BrakeRollerStatus = AMConsumableStatus.Danger;
                }
            }
            check = 0;

            //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
            try
            {
                if (!int.TryParse(xmlRDI.XML_Read("nb_wn_separator"), out check))
                {
                    int supportThreshold_separator = int.Parse(fmadsXml.Support_Model_Threshold_Separator);
                    int supportThreshold_separator_percent = int.Parse(fmadsXml.Support_Model_Threshold_Separator_Percent);
                    int setThreshold_separator = (supportThreshold_separator * supportThreshold_separator_percent) / 100;

                    inv.Inventory.invConsumable.SeparatorRollerThreshold = supportThreshold_separator;
                    check = setThreshold_separator < inv.Inventory.invConsumable.SeparatorRoller ? 1 : 0;
                }
            }
            catch
            {
                // Support_Model_Threshold_Separatorがない場合はデフォルト値0とする。
            }

            trace.Info(FUNC, string.Format("SeparatorRoller Status = {0}", check));
            inv.Inventory.invConsumable.SeparatorRollerStatus = AMConsumableStatus.Normal;
            if (0 < check)
            {
                inv.Inventory.invConsumable.SeparatorRollerStatus = AMConsumableStatus.Warning;
                if (inv.Inventory.invConsumable.SeparatorRoller >= inv.Inventory.invConsumable.SeparatorRollerThreshold)
                {
                    inv.Inventory.invConsumable.SeparatorRollerStatus = AMConsumableStatus.Danger;
                }
            }

            //Feedローラ、Assistローラは、監視対象外用の値-1 を扱うため、 check = 0 処理は行わない。
            inv.Inventory.invConsumable.FeedRollerStatus = AMConsumableStatus.Normal;
            check = CheckValue(xmlRDI.XML_Read("nb_wn_feed"));
            if (check >= 0)
            {
                if (check > 0)
                {
                    inv.Inventory.invConsumable.FeedRollerStatus = AMConsumableStatus.Warning;
                }
                if (inv.Inventory.invConsumable.FeedRoller == -1)
                {
                    // FEEDの値が監視対象外だが、状態があるので、０を入れる
                    inv.Inventory.invConsumable.FeedRoller = 0;
                }
            }

            inv.Inventory.invConsumable.AssistRollerStatus = AMConsumableStatus.Normal;
            check = CheckValue(xmlRDI.XML_Read("nb_wn_assist"));
            if (check >= 0)
            {
                if (check > 0)
                {
                    inv.Inventory.invConsumable.AssistRollerStatus = AMConsumableStatus.Warning;
                }
                if (inv.Inventory.invConsumable.AssistRoller == -1)
                {
                    // ASSISTの値が監視対象外だが、状態があるので、０を入れる
                    inv.Inventory.invConsumable.AssistRoller = 0;
                }
            }


            //清掃関連情報を設定する
            inv.Inventory.invConsumable.AfterCleanThroughput = CheckValue(xmlRDI.XML_Read("nb_clean"));
            inv.Inventory.invConsumable.CleaningCycleThreshold = CheckValue(xmlRDI.XML_Read("nb_cyc_clean"));
            inv.Inventory.invConsumable.CleaningCycleStatus = AMCleaningStatus.Normal;
            // The cycle status is evaluated only when cleaning is enabled on the device and both
            // counters are non-negative. Otherwise it stays NORMAL.
            if(0 < CheckValue(xmlRDI.XML_Read("nb_conf_clean"))) // 清掃動作が有効
            {
                // 比較対象として設定されている値が共に正しい値を持っているときのみ処理を行う。
                // 片方でも不正な値が設定されている場合はスルーする。
                if (inv.Inventory.invConsumable.AfterCleanThroughput >= 0 &&
                    inv.Inventory.invConsumable.CleaningCycleThreshold >= 0){
                    inv.Inventory.invConsumable.CleaningCycleStatus =
                        inv.Inventory.invConsumable.AfterCleanThroughput >= inv.Inventory.invConsumable.CleaningCycleThreshold ?
                            AMCleaningStatus.Warning : AMCleaningStatus.Normal;
                }
            }

            inv.Inventory.invConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
            // ガラス清掃状態　0：清掃推奨状態
            //                 1：清掃要求状態
            //                 その他：清掃不要として扱う
            check = CheckValue(xmlRDI.XML_Read("nb_wn_vertical"));
            switch (check)
            {
                case 0: // 清掃推奨状態
                    inv.Inventory.invConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                    break;
                case 1: // 清掃要求状態
                    inv.Inventory.invConsumable.GlassCleaningStatus = AMCleaningStatus.Warning;
                    break;
                default:
                    inv.Inventory.invConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                    break;
            }

            //PrintCartridge関連情報を設定する
            inv.PrintCartridge[0] = CheckValue(xmlRDI.XML_Read("nb_inkpos")); // 後
            inv.PrintCartridge[1] = CheckValue(xmlRDI.XML_Read("nb_inkpre")); // 前
            inv.PrintCartridge[2] = CheckValue(xmlRDI.XML_Read("nb_inkfront")); // 前面（黒）
            inv.PrintCartridge[3] = CheckValue(xmlRDI.XML_Read("nb_inkback")); // 背面
            inv.Inventory.invConsumable.PrintCartridge = -1;
            inv.Inventory.invConsumable.PrintCartridgeType = AMPrintCartridgeType.Nothing;
            inv.Inventory.invConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
            // 有効な値の内、最も残量の少ないインク残量を採用する
            int worstInk = -1;
            AMPrintCartridgeType worstType = FindWorstInkCart(inv.PrintCartridge, out worstInk);
            if (worstType != AMPrintCartridgeType.Nothing)
            {
                inv.Inventory.invConsumable.PrintCartridge = worstInk;
                inv.Inventory.invConsumable.PrintCartridgeType = worstType;
                inv.Inventory.invConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
                // An empty cartridge (0) is CRITICAL regardless of the device's ink warning flag.
                if (inv.Inventory.invConsumable.PrintCartridge == 0)
                {
                    inv.Inventory.invConsumable.PrintCartridgeStatus = AMConsumableStatus.Danger;
                }
                else if (0 < CheckValue(xmlRDI.XML_Read("nb_wn_ink")))
                {
                    inv.Inventory.invConsumable.PrintCartridgeStatus = AMConsumableStatus.Warning;
                }
            }

            //EEPROM情報を設定する
            byte[] eepromInfo = null;
            System.DateTime eepromCollectDatetime = System.DateTime.MinValue;
            GetEepromInfo(ref eepromInfo, ref eepromCollectDatetime);
            if (eepromInfo != null)
            {
                inv.Inventory.invStatistics.EepromInfo = eepromInfo;
                inv.Inventory.invStatistics.EepromCollectDatetime = eepromCollectDatetime;
            }

            // マルチスキャナ管理機能
            FMAgentSettingXml agtXml = new FMAgentSettingXml(trace);
            // External scanner records are collected only when multi-scanner management is
            // enabled. Otherwise the loaded list is left as saved.
            if (agtXml.Setting_IsMultiManagedScanner)
            {
                SetExternalScannerInfo(xmlRDI, ref inv);
            }

            trace.Info(FUNC, "End.");

        }

        /// <summary>
        /// Updates one external record per supported scanner listed in the device-info file, up to
        /// the configured maximum. All stored records are marked off first, so a scanner absent
        /// from this read stays off while its last data is kept. A record is looked up by real
        /// model name and raw serial number and updated in place. After each update, the oldest
        /// records are evicted until the count is within the maximum.
        /// </summary>
        private void SetExternalScannerInfo(XML_ReadDevInv xmlRDI, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetExternalScannerInfo";
            string modelName = string.Empty;
            string iconType = string.Empty;

            trace.Info(FUNC, "start");

            FMAgentSettingXml fmagtXml = new FMAgentSettingXml();
            int maxScanner = fmagtXml.Setting_MaxManagedScanner;
            // Only the first maxScanner entries of the device-info file are read. Entries beyond
            // the limit are ignored in this cycle.
            int showScanner = xmlRDI.GetScannerCount();
            if( showScanner > maxScanner )
            {
                showScanner = maxScanner;
            }

            // 送信されるスキャナ情報をリセットする
            inv.Inventory.invExternalScannerInfoList.SetScannerStatusToOff();

            // スキャナ数分ループする
            for (int i = 0; i < showScanner; i++)
            {
                string ModelName = xmlRDI.XML_Read( i, "model");
                string strRealModeName = String.Empty;
                string strSerialNo = String.Empty;

                // The single-letter-case pair ModelName and modelName are different variables.
                // ModelName is the name from the device file. modelName receives the setting-file
                // model name used for the thresholds below.
                if (FMInventorySTI.IsSupportedScanner(ModelName, ref modelName, ref iconType, trace))
                {
                    string strSerialNum = xmlRDI.XML_Read( i, "n_serial");
                    string strDestCode = xmlRDI.XML_Read( i, "nb_dest");
                    strRealModeName = ModelName;

                    //エミュレーションモードの取得
                    int eml_mode = CheckValue( xmlRDI.XML_Read( i, "eml_mode"));
                    if (eml_mode > 0)
                    {//エミュレーションモードの場合
                        strRealModeName = xmlRDI.XML_Read( i, "eml_org_name");
                    }

                    strSerialNo = FMACommonLib.CreateScannerSerialNo(strSerialNum.Trim(), strDestCode);
                    
                    AMExternalScannerInfo newScannerInfo = inv.Inventory.invExternalScannerInfoList.GetExternalScannerInfo( strRealModeName, strSerialNum);

                    newScannerInfo.ScannerTypeName = ModelName;
                    newScannerInfo.SerialNo = strSerialNo;
                    newScannerInfo.ScannerRealName = strRealModeName;
                    newScannerInfo.ScannerPort = xmlRDI.XML_Read( i, "port_num");
                    newScannerInfo.PowerSavingSetting = CheckValue( xmlRDI.XML_Read( i, "sleepmode"));
                    newScannerInfo.ConnectionInterface = xmlRDI.XML_Read( i, "phys_info");
                    newScannerInfo.Status = AMScannerAction.Login; // 取得できたスキャナは動作中情報を設定する

                    trace.Info(FUNC, string.Format("ScannerRealName:{0}={1}, SerialNo:{2}={3}",
                        inv.Inventory.invBase.ScannerRealName,newScannerInfo.ScannerRealName,
                        inv.Inventory.invBase.SerialNo,newScannerInfo.SerialNo));
                    // The external record for the scanner also described in invBase takes its
                    // action from the status of this call, not the fixed LOGIN_ON.
                    if(inv.Inventory.invBase.ScannerRealName == newScannerInfo.ScannerRealName &&
                        inv.Inventory.invBase.SerialNo == newScannerInfo.SerialNo)
                    {
                        // 動作中であるかどうかは、呼び出し時の情報を使う
                        newScannerInfo.Status = GetScannerAction(inv.status);
                    }

                    string firstScan = xmlRDI.XML_Read( i, "first_num");
                    System.DateTime dateFirscan = System.DateTime.MinValue;
                    if (System.DateTime.TryParse(firstScan, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateFirscan))
                    {
                        newScannerInfo.DateOfRegistration = dateFirscan.Date;
                    }
                    else
                    {
                        newScannerInfo.IsSetDateOfRegistration = false;
                    }
                    
                    // エミュレーションスキャナ対応
                    newScannerInfo.ErgModelName = FMACommonLib.getERGModelName( newScannerInfo.ScannerTypeName, trace);
                    
                    AMUpdateModuleInfo exUpdateInfo = null;
                    string exDspVer = string.Empty;
                    string exEnvVer = string.Empty;

                    // ファームウェア情報の取得処理
                    exDspVer = exEnvVer = xmlRDI.XML_Read( i, "firmware");
                    exUpdateInfo = new AMUpdateModuleInfo((int)AMReleaseType.Firm, exDspVer, exEnvVer, null, (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE, null);

                    newScannerInfo.SetUpdateModuleInfo(exUpdateInfo);

                    // プリンタファームウェア情報の取得処理
                    exDspVer = exEnvVer = xmlRDI.XML_Read( i, "imprinter");
                    exUpdateInfo = new AMUpdateModuleInfo((int)AMReleaseType.ImprinterFirm, exDspVer, exEnvVer, null, (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE, null);

                    newScannerInfo.SetUpdateModuleInfo(exUpdateInfo);

                    // スキャナツールVLの取得処理
                    FMAUpdateStateXml fmaUpdXml = new FMAUpdateStateXml(trace);
                    // The scanner-tool version entry is added only when a per-scanner SOP setting
                    // exists for this type and serial number. Otherwise any entry stored earlier
                    // is kept.
                    bool isScannerTool = fmaUpdXml.GetExternalSOPSetting(
                        newScannerInfo.ScannerTypeName,
                        newScannerInfo.SerialNo,
                        ref exDspVer,
                        ref exEnvVer);
                    if (isScannerTool)
                    {
                        exUpdateInfo = new AMUpdateModuleInfo((int)AMReleaseType.SOPSetting, exDspVer, exEnvVer, null, (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE, null);
                        
                        newScannerInfo.SetUpdateModuleInfo(exUpdateInfo);
                    }

                    //スループット取得
                    newScannerInfo.TotalThroughput = CheckValue( xmlRDI.XML_Read( i, "nb_pages") );
                    newScannerInfo.FbThroughput = CheckValue( xmlRDI.XML_Read( i, "nb_pages_FB") );
                    newScannerInfo.RtThroughput = CheckValue( xmlRDI.XML_Read( i, "nb_pages_Return") );

                    //消耗品情報
                    newScannerInfo.InvConsumable.PadAssembly = CheckValue( xmlRDI.XML_Read( i, "nb_pad") );
                    newScannerInfo.InvConsumable.PickRoller = CheckValue( xmlRDI.XML_Read( i, "nb_pick") );
                    newScannerInfo.InvConsumable.BrakeRoller = CheckValue( xmlRDI.XML_Read( i, "nb_brake") );
                    newScannerInfo.InvConsumable.SeparatorRoller = CheckValue( xmlRDI.XML_Read( i, "nb_separator") );
                    newScannerInfo.InvConsumable.FeedRoller = CheckValue( xmlRDI.XML_Read( i, "nb_feed") );
                    newScannerInfo.InvConsumable.AssistRoller = CheckValue( xmlRDI.XML_Read( i, "nb_assist") );

                    // 消耗品交換推奨（閾値）
                    newScannerInfo.InvConsumable.PadAssemblyThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_pad") );
                    newScannerInfo.InvConsumable.PickRollerThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_pick") );
                    newScannerInfo.InvConsumable.BrakeRollerThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_brake") );
                    newScannerInfo.InvConsumable.SeparatorRollerThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_separator") );
                    newScannerInfo.InvConsumable.FeedRollerThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_feed") );
                    newScannerInfo.InvConsumable.AssistRollerThreshold = CheckValue( xmlRDI.XML_Read( i, "nb_lf_assist") );
                    
                    
                    // Warning
                    int check = 0;
                    FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml(trace);
                    // Threshold settings are looked up for this scanner's own model. The
                    // main-scanner block above uses the device-setting object without setting a
                    // target.
                    fmadsXml.Target_ModelName = modelName;

                    //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
                    try
                    {
                        if (!int.TryParse(xmlRDI.XML_Read(i, "nb_wn_pad"), out check))
                        {
                            int supportThreshold_pad = int.Parse(fmadsXml.Support_Model_Threshold_Pad);
                            int supportThreshold_pad_percent = int.Parse(fmadsXml.Support_Model_Threshold_Pad_Percent);
                            int setThreshold_pad = (supportThreshold_pad * supportThreshold_pad_percent) / 100;

                            newScannerInfo.InvConsumable.PadAssemblyThreshold = supportThreshold_pad;
                            check = setThreshold_pad < newScannerInfo.InvConsumable.PadAssembly ? 1 : 0;
                        }
                    }
                    catch
                    {
                        // Support_Model_Threshold_Padが存在しない場合はデフォルト値0とする。
                    }

                    trace.Info(FUNC, string.Format("PadAssembly Status = {0}", check));
                    newScannerInfo.InvConsumable.PadAssemblyStatus = AMConsumableStatus.Normal;
                    if (0 < check)
                    {
                        newScannerInfo.InvConsumable.PadAssemblyStatus = AMConsumableStatus.Warning;
                        if (newScannerInfo.InvConsumable.PadAssembly >= newScannerInfo.InvConsumable.PadAssemblyThreshold)
                        {
                            newScannerInfo.InvConsumable.PadAssemblyStatus = AMConsumableStatus.Danger;
                        }
                    }
                    check = 0;

                    //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
                    try
                    {
                        if (!int.TryParse(xmlRDI.XML_Read(i,"nb_wn_pick"), out check))
                        {
                            int supportThreshold_pick = int.Parse(fmadsXml.Support_Model_Threshold_Pick);
                            int supportThreshold_pick_percent = int.Parse(fmadsXml.Support_Model_Threshold_Pick_Percent);
                            int setThreshold_pick = (supportThreshold_pick * supportThreshold_pick_percent) / 100;

                            newScannerInfo.InvConsumable.PickRollerThreshold = supportThreshold_pick;
                            check = setThreshold_pick < newScannerInfo.InvConsumable.PickRoller ? 1 : 0;
                        }
                    }
                    catch
                    {
                        // Support_Model_Threshold_Pickがない場合はデフォルト値0とする。
                    }

                    trace.Info(FUNC, string.Format("PickRoller Status = {0}", check));
                    newScannerInfo.InvConsumable.PickRollerStatus = AMConsumableStatus.Normal;
                    if (0 < check)
                    {
                        newScannerInfo.InvConsumable.PickRollerStatus = AMConsumableStatus.Warning;
                        if (newScannerInfo.InvConsumable.PickRoller >= newScannerInfo.InvConsumable.PickRollerThreshold)
                        {
                            newScannerInfo.InvConsumable.PickRollerStatus = AMConsumableStatus.Danger;
                        }
                    }
                    check = 0;

                    //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
                    try
                    {
                        if (!int.TryParse(xmlRDI.XML_Read(i, "nb_wn_brake"), out check))
                        {
                            int supportThreshold_break = int.Parse(fmadsXml.Support_Model_Threshold_Break);
                            int supportThreshold_break_percent = int.Parse(fmadsXml.Support_Model_Threshold_Break_Percent);
                            int setThreshold_break = (supportThreshold_break * supportThreshold_break_percent) / 100;

                            newScannerInfo.InvConsumable.BrakeRollerThreshold = supportThreshold_break;
                            check = setThreshold_break < newScannerInfo.InvConsumable.BrakeRoller ? 1 : 0;
                        }
                    }
                    catch
                    {
                        // Support_Model_Threshold_Breakがない場合はデフォルト値0とする。
                    }

                    trace.Info(FUNC, string.Format("BrakeRoller Status = {0}", check));
                    newScannerInfo.InvConsumable.BrakeRollerStatus = AMConsumableStatus.Normal;
                    if (0 < check)
                    {
                        newScannerInfo.InvConsumable.BrakeRollerStatus = AMConsumableStatus.Warning;
                        if (newScannerInfo.InvConsumable.BrakeRoller >= newScannerInfo.InvConsumable.BrakeRollerThreshold)
                        {
                            newScannerInfo.InvConsumable.BrakeRollerStatus = AMConsumableStatus.Danger;
                        }
                    }
                    check = 0;

                    //SOP5.14で追加された値(nb_wn_xxxxx)を優先し、無い場合は従来の計算式で算出する。
                    try
                    {
                        if (!int.TryParse(xmlRDI.XML_Read(i, "nb_wn_separator"), out check))
                        {
                            int supportThreshold_separator = int.Parse(fmadsXml.Support_Model_Threshold_Separator);
                            int supportThreshold_separator_percent = int.Parse(fmadsXml.Support_Model_Threshold_Separator_Percent);
                            int setThreshold_separator = (supportThreshold_separator * supportThreshold_separator_percent) / 100;

                            newScannerInfo.InvConsumable.SeparatorRollerThreshold = supportThreshold_separator;
                            check = setThreshold_separator < newScannerInfo.InvConsumable.SeparatorRoller ? 1 : 0;
                        }
                    }
                    catch
                    {
                        // Support_Model_Threshold_Separatorがない場合はデフォルト値0とする。
                    }

                    trace.Info(FUNC, string.Format("SeparatorRoller Status = {0}", check));
                    newScannerInfo.InvConsumable.SeparatorRollerStatus = AMConsumableStatus.Normal;
                    if (0 < check)
                    {
                        newScannerInfo.InvConsumable.SeparatorRollerStatus = AMConsumableStatus.Warning;
                        if (newScannerInfo.InvConsumable.SeparatorRoller >= newScannerInfo.InvConsumable.SeparatorRollerThreshold)
                        {
                            newScannerInfo.InvConsumable.SeparatorRollerStatus = AMConsumableStatus.Danger;
                        }
                    }

                    //Feedローラ、Assistローラは、監視対象外用の値-1 を扱うため、 check = 0 処理は行わない。
                    newScannerInfo.InvConsumable.FeedRollerStatus = AMConsumableStatus.Normal;
                    check = CheckValue(xmlRDI.XML_Read(i, "nb_wn_feed"));
                    if (check >= 0)
                    {
                        if (check > 0)
                        {
                            newScannerInfo.InvConsumable.FeedRollerStatus = AMConsumableStatus.Warning;
                        }
                        if (newScannerInfo.InvConsumable.FeedRoller == -1)
                        {
                            // FEEDの値が監視対象外だが、状態があるので、０を入れる
                            newScannerInfo.InvConsumable.FeedRoller = 0;
                        }
                    }

                    newScannerInfo.InvConsumable.AssistRollerStatus = AMConsumableStatus.Normal;
                    check = CheckValue(xmlRDI.XML_Read(i, "nb_wn_assist"));
                    if (check >= 0)
                    {
                        if (check > 0)
                        {
                            newScannerInfo.InvConsumable.AssistRollerStatus = AMConsumableStatus.Warning;
                        }
                        if (newScannerInfo.InvConsumable.AssistRoller == -1)
                        {
                            // ASSISTの値が監視対象外だが、状態があるので、０を入れる
                            newScannerInfo.InvConsumable.AssistRoller = 0;
                        }
                    }

                    //清掃関連情報を設定する
                    newScannerInfo.InvConsumable.AfterCleanThroughput = CheckValue(xmlRDI.XML_Read(i, "nb_clean"));
                    newScannerInfo.InvConsumable.CleaningCycleThreshold = CheckValue(xmlRDI.XML_Read(i, "nb_cyc_clean"));
                    newScannerInfo.InvConsumable.CleaningCycleStatus = AMCleaningStatus.Normal;
                    if (0 < CheckValue(xmlRDI.XML_Read(i, "nb_conf_clean"))) // 清掃動作が有効
                    {
                        // 比較対象として設定されている値が共に正しい値を持っているときのみ処理を行う。
                        // 片方でも不正な値が設定されている場合はスルーする。
                        if (newScannerInfo.InvConsumable.AfterCleanThroughput >= 0 &&
                            newScannerInfo.InvConsumable.CleaningCycleThreshold >= 0)
                        {
                            newScannerInfo.InvConsumable.CleaningCycleStatus =
                                newScannerInfo.InvConsumable.AfterCleanThroughput >= newScannerInfo.InvConsumable.CleaningCycleThreshold ?
                                    AMCleaningStatus.Warning : AMCleaningStatus.Normal;
                        }
                    }

                    newScannerInfo.InvConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                    // ガラス清掃状態　0：清掃推奨状態
                    //                 1：清掃要求状態
                    //                 その他：清掃不要として扱う
                    check = CheckValue(xmlRDI.XML_Read(i, "nb_wn_vertical"));
                    switch (check)
                    {
                        case 0: // 清掃推奨状態
                            newScannerInfo.InvConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                            break;
                        case 1: // 清掃要求状態
                            newScannerInfo.InvConsumable.GlassCleaningStatus = AMCleaningStatus.Warning;
                            break;
                        default:
                            newScannerInfo.InvConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                            break;
                    }

                    //PrintCartridge関連情報を設定する
                    newScannerInfo.PrintCartridge[0] = CheckValue(xmlRDI.XML_Read(i, "nb_inkpos")); // 後
                    newScannerInfo.PrintCartridge[1] = CheckValue(xmlRDI.XML_Read(i, "nb_inkpre")); // 前
                    newScannerInfo.PrintCartridge[2] = CheckValue(xmlRDI.XML_Read(i, "nb_inkfront")); // 前面（黒）
                    newScannerInfo.PrintCartridge[3] = CheckValue(xmlRDI.XML_Read(i, "nb_inkback")); // 背面
                    newScannerInfo.InvConsumable.PrintCartridge = -1;
                    newScannerInfo.InvConsumable.PrintCartridgeType = AMPrintCartridgeType.Nothing;
                    newScannerInfo.InvConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
                    // 有効な値の内、最も残量の少ないインク残量を採用する
                    int worstInk = -1;
                    AMPrintCartridgeType worstType = FindWorstInkCart(newScannerInfo.PrintCartridge, out worstInk);
                    if (worstType != AMPrintCartridgeType.Nothing)
                    {
                        newScannerInfo.InvConsumable.PrintCartridge = worstInk;
                        newScannerInfo.InvConsumable.PrintCartridgeType = worstType;
                        newScannerInfo.InvConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
                        if (newScannerInfo.InvConsumable.PrintCartridge == 0)
                        {
                            newScannerInfo.InvConsumable.PrintCartridgeStatus = AMConsumableStatus.Danger;
                        }
                        else if (0 < CheckValue(xmlRDI.XML_Read(i, "nb_wn_ink")))
                        {
                            newScannerInfo.InvConsumable.PrintCartridgeStatus = AMConsumableStatus.Warning;
                        }
                    }

                    newScannerInfo.SendInventoryDatetime = System.DateTime.Now;

                    trace.Info(FUNC, string.Format("Export={0}", newScannerInfo.ToString()));
                    inv.Inventory.invExternalScannerInfoList.SetExternalScannerInfo(newScannerInfo);
                    // Eviction runs inside the loop, right after each update. A scanner updated
                    // earlier in this pass has a newer SendInventoryDatetime than any record not
                    // yet seen, so the records removed first are the stale ones.
                    if (inv.Inventory.invExternalScannerInfoList != null &&
                        inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null &&
                        inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count > maxScanner )
                    {
                        int deleteSize = inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count - maxScanner;
                        FMConsumableFlag flag = new FMConsumableFlag( trace);
                        for( int i2 = 0; i2 < deleteSize; i2++)
                        {
                            // 更新日時が一番古い物を削除する。
                            DeleteExternalScannerInfo(ref inv, ref flag);
                        }
                    }
                }
            }

            trace.Info(FUNC, "End.");
        }

        /// <summary>
        /// Removes the record with the oldest SendInventoryDatetime, together with its per-scanner
        /// SOP setting and consumable flags, so that a returning scanner starts clean. The
        /// comparison is strict, so among equal times the one earliest in the list is removed. The
        /// caller must ensure the list is not empty.
        /// </summary>
        private void DeleteExternalScannerInfo(ref FMInternalInventory inv, ref FMConsumableFlag flag)
        {
            int size = inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count;
            int deleteindex = 0;
            for (int i = 1; i < size; i++)
            {
                // 送信日時が最も古いスキャナを探す
                if (System.DateTime.Compare(
                    ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[deleteindex]).SendInventoryDatetime,
                    ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[i]).SendInventoryDatetime) > 0)
                {
                    deleteindex = i;
                }
            }
            //SOP削除
            FMAUpdateStateXml fmaUpdXml = new FMAUpdateStateXml(trace);
            fmaUpdXml.RemoveExternalSOPSetting(
                ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[deleteindex]).ScannerTypeName,
                ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[deleteindex]).SerialNo);

            // 消耗品削除
            flag.DeleteConsumabaleFlag(
                ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[deleteindex]).ScannerTypeName,
                ((AMExternalScannerInfo)inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList[deleteindex]).SerialNo);

            inv.Inventory.invExternalScannerInfoList.DeleteExternalScannerInfo(deleteindex);
        }

        /// <summary>
        /// 数値を引数とし、数字以外の場合は - 1 を返却
        /// </summary>
        /// <param name="strValue">値</param>
        /// <returns>数値不正：-1 数値正常：strValueの数字</returns>
        private int CheckValue(string strValue)
        {
            int retValue = -1;
            if (strValue.Length > 0)
            {
                int.TryParse(strValue, out retValue);
            }
            return retValue;
        }

        /// <summary>
        /// The collection time is the PC clock when the file was read, not a time reported by the
        /// scanner. On a missing file eepromInfo is null and the date is left unchanged.
        /// </summary>
        private void GetEepromInfo(ref byte[] eepromInfo, ref System.DateTime eepromCollectDatetime)
        {
            string FUNC = "FMClientInfo.GetEepromInfo";
            trace.Info(FUNC, "Start.");
            try
            {
                eepromInfo = null;
                string filePath = GetEEPROMFilePath();
                if (!File.Exists(filePath))
                {
                    trace.Info( FUNC, string.Format("End : EEPROM File is nothing. FilePath={0}", filePath));
                    return;
                }
                eepromInfo = File.ReadAllBytes(filePath);
                eepromCollectDatetime = System.DateTime.Now; // PC時刻を採用
                trace.Info(FUNC, "End : Success.");
            }
            catch (Exception e)
            {
                trace.Info(FUNC, "EEPROM Failed.");
                trace.Exception(FUNC, e);
            }
            return;
        }
        /// <summary>
        /// Path.GetTempPath depends on the account running the agent. This path and the EEPROM path
        /// below must be the ones the device query writes to.
        /// </summary>
        private string GetDeviceInfoXmlPath()
        {
            string ftscinfoFile = "fiAgent_Ftscinfo.xml";
            string tempDir = Path.Combine(Path.GetTempPath(), "fiscannerManager");
            String deviceInfo = Path.Combine(tempDir, ftscinfoFile);
            return deviceInfo;
        }

        /// <summary>
        /// EEPROM情報ファイルのパスを取得する
        /// </summary>
        /// <returns>パス</returns>
        private string GetEEPROMFilePath()
        {
            string eepromFile = "fiAgent_Ftscinfo.bin";
            string tempDir = Path.Combine(Path.GetTempPath(), "fiscannerManager");
            String deviceInfo = Path.Combine(tempDir, eepromFile);
            return deviceInfo;
        }

        private void CleanUpDeviceInfoXmlFile()
        {
            string deviceInfoPath = GetDeviceInfoXmlPath();
            FMACommonLib.DeleteFile(deviceInfoPath);
        }

        /// <summary>
        /// スキャナ情報ファイルをログフォルダにコピーする
        /// </summary>
        private void CopyDeviceInfoXmlFile()
        {
            string FUNC = "FMClientInfo.CopyDeviceInfoXmlFile";
            trace.Info(FUNC, "Start.");
            string deviceInfoPath = GetDeviceInfoXmlPath();
            const int RETRY_COUNT = 3;
            try
            {
                if (!File.Exists(deviceInfoPath))
                {
                    trace.Info(FUNC, "deviceInfoPath is Not Exists. Copy Ignore.");
                    return;
                }
                string copyPath = FMACommonLib.GetAgentCommonAppLocation() + "logs\\"
                                    + Path.GetFileName(deviceInfoPath);
                FMACommonLib.CopyFile(deviceInfoPath, copyPath, RETRY_COUNT);
				trace.Info(FUNC, "End.");
            }
            catch (Exception e)
            {
                trace.Exception(FUNC, e);
            }
        }

        /// <summary>
        /// Picks the lowest valid ink level. Only values from 0 to 100 count, so -1 (no data) and
        /// out-of-range values are skipped. The test uses &lt;=, so a tie goes to the later
        /// position. Example: {50, -1, 30, 30} gives 30 at index 3, so the type is POST_CARTRIDGE +
        /// 3. With no valid value the result is PRINTER_UNSUPPORTED and worstInk stays 100.
        /// </summary>
        private AMPrintCartridgeType FindWorstInkCart(int[] printInk, out int worstInk)
        {
            AMPrintCartridgeType worstType = AMPrintCartridgeType.Nothing;
            worstInk = 100; // MAXINKより大きな値が入らないように
            for (int i = 0; i < 4; i++)
            {
                // 不正な値でなく、worstInk以下の場合は処理する
                if (printInk[i] >= 0 &&
                    printInk[i] <= 100 &&
                    printInk[i] <= worstInk)
                {
                    worstInk = printInk[i];
                    worstType = (AMPrintCartridgeType)((int)AMPrintCartridgeType.Post + i);
                }
            }
            return worstType;
        }

        /// <summary>
        /// スキャナ交換を検知する
        /// </summary>
        /// <param name="inventory">取得したinventory</param>
        /// <param name="prevInventory">エージェントが自動更新する前のinventory</param>
        /// <returns>
        /// true：スキャナ交換された
        /// false：それ以外
        /// </returns>
        private bool IsScannerSwapped( FMInternalInventory inventory, FMInternalInventory prevInventory)
        {
            // With the same model, an STI result on either side counts as the same scanner,
            // because STI gives no serial number. Otherwise serial number and destination code
            // must both match.
            if( inventory.Inventory.invBase.ScannerTypeName == prevInventory.Inventory.invBase.ScannerTypeName)
            {
                // 機種名が同じ場合は以下の場合に同一とみなす
                // ①　InvTypeもしくはprevInvTypeがSTI
                // ②　①以外： シリアル番号、仕向け地情報が同じ
                if( inventory.InvType == FMInventoryType.STI ||
                    prevInventory.InvType == FMInventoryType.STI)
                {
                    return false;
                }
                if( FMACommonLib.IsEqualsSerialNo( inventory.SerialNo, prevInventory.SerialNo) &&
                    inventory.DestinationCode == prevInventory.DestinationCode)
                {
                    return false;
                }
            }
            // A different model counts as a swap only when both names are real. A change to or
            // from UnKnown or empty is treated as connect or disconnect, not as a swap. A change
            // involving "NotSupport" does count as a swap.
            if( inventory.Inventory.invBase.ScannerTypeName == "UnKnown" ||
                String.IsNullOrEmpty( inventory.Inventory.invBase.ScannerTypeName) ||
                prevInventory.Inventory.invBase.ScannerTypeName == "UnKnown" ||
                String.IsNullOrEmpty( prevInventory.Inventory.invBase.ScannerTypeName))
            {
                // どちらかが非接続状態の場合は、スキャナ交換ではない。
                return false;
            }
            return true;
        }

        /// <summary>
        /// スキャナが非接続状態から接続されたかチェックする
        /// </summary>
        /// <param name="inventory">取得したinventory</param>
        /// <param name="prevInventory">エージェントが自動更新する前のinventory</param>
        /// <returns>
        /// true：非接続状態から接続された
        /// false：それ以外
        /// </returns>
        private bool isScannerConnectedFromInvalid( FMInternalInventory inventory, FMInternalInventory prevInventory)
        {
            if( inventory.Inventory.invBase.ScannerTypeName == "UnKnown" ||
                inventory.Inventory.invBase.ScannerTypeName == "NotSupport" ||
                String.IsNullOrEmpty( inventory.Inventory.invBase.ScannerTypeName))
            {
                // スキャナが有効な状態になっていない場合はFALSE;
                return false;
            }
            if( prevInventory.Inventory.invBase.ScannerTypeName != "UnKnown" &&
                prevInventory.Inventory.invBase.ScannerTypeName != "NotSupport" &&
                !String.IsNullOrEmpty( prevInventory.Inventory.invBase.ScannerTypeName))
            {
                // 前回状態が無効な状態になっていない場合はFALSE;
                return false;
            }
            return true;
        }

        /// <summary>
        /// ソフトウェア情報を取得し設定する
        /// </summary>
        /// <param name="inv">スキャナ情報XML</param>
        private void SetSoftwareInfo(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetSoftwareInfo";
            trace.Info(FUNC, String.Format("Start. VendorType={0}, IsSupport={1}",
                        inv.VendorType, inv.isSupportScanner));
            bool isUpdatePsip = true;
            string tmpScannerName = inv.Inventory.invBase.ScannerTypeName;
            if (inv.VendorType == FMVendorType.OTHER ||
                ( inv.VendorType == FMVendorType.PELVITIA &&
                  inv.InvType == FMInventoryType.STI &&
                  !inv.isSupportScanner)
               )
            {
                isUpdatePsip = false; // 他社製スキャナ情報は取得しない。
                // "UnKnown" is published to the environment as the scanner name, so the SOP
                // components do not act on a scanner this agent does not handle.
                tmpScannerName = "UnKnown";
            }

            // SOPの各ユニットは接続中の機種名を参照して動作する。
            FMACommonLib.SetScannerNameToEnv(tmpScannerName);

            FMSoftwareInfo softInfo = new FMSoftwareInfo(this.trace);
            if (!IsUpdating())
            {
                softInfo.GetSoftInfo();

                FMSoftwareInfo.FMSoftwareVersionInfo versionInfo;
                foreach (AMReleaseType type in RELEASE_TYPE_INDIS)
                {
                    versionInfo = softInfo.GetVersionInfo(type);
                    SetUpdateModule(versionInfo, ref inv);
                }

                // PSIP関連は接続スキャナ情報を必要とする。
                FMSoftwareInfo.FMSoftwareVersionInfo versionInfoColumn;
                if (isUpdatePsip)
                {
                    foreach (AMReleaseType type in RELEASE_TYPE_MACHINE)
                    {
                        versionInfoColumn = softInfo.GetVersionInfo(type);
                        SetUpdateModule(versionInfoColumn, ref inv);
                    }

                    // "NODLL" marks a component that could not be found. The stored SOP version is
                    // kept rather than overwritten with it.
                    if (softInfo.SOPVersion != null && softInfo.SOPVersion.version != "NODLL")
                    {
                        inv.SOPVersion = softInfo.SOPVersion.version;
                    }
                }
                else
                {
                    // サポート外または未接続のスキャナなので、スキャナ関連の値を削除する。
                    foreach (AMReleaseType type in RELEASE_TYPE_MACHINE)
                    {
                        ClearUpdateModule(type, ref inv);
                    }
                }
            }
            // Runs after the version entries are written, because it appends to their display
            // versions.
            AddErrVersionGuidence(ref inv);
            // 取得直後に環境情報取得処理を行う。
            SetSOPEnvInventory(ref inv);
        }

        /// <summary>
        /// A null entry or the "NODLL" marker leaves any stored entry unchanged. Otherwise the
        /// entry is replaced, with its support status computed from the driver error bits.
        /// </summary>
        private void SetUpdateModule(FMSoftwareInfo.FMSoftwareVersionInfo versionInfo, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetUpdateModule";
            trace.Detail(FUNC, "Start.");

            if (versionInfo == null)
            {
                return;
            }

            if (versionInfo.version == "NODLL")
            {
                trace.Detail(FUNC, "End. Nothing.");
                return;
            }
            trace.Detail(FUNC, String.Format("ReleaseType={0}, Version={1}", versionInfo.type, versionInfo.version));

            // 対応状況
            int status = GetVersionSupportStatus(versionInfo.type, inv);
            trace.Detail(FUNC, String.Format("Status={0}",status));

            // スキャナにソフトウェアバージョン情報を保存する
            AMUpdateModuleInfo updateInfo = new AMUpdateModuleInfo((int)versionInfo.type, versionInfo.version, versionInfo.dspVersion, versionInfo.env, status, versionInfo.externalInfo);
            inv.Inventory.invUpdate.SetUpdateModuleInfo(updateInfo);
            trace.Detail(FUNC, "End. Success.");
            return;
        }

        /// <summary>
        /// Only the display version is blanked. The entry and its other fields stay in the
        /// inventory.
        /// </summary>
        private void ClearUpdateModule(AMReleaseType type, ref FMInternalInventory inv)
        {
            AMUpdateModuleInfo updateInfo = inv.Inventory.invUpdate.GetUpdateModuleInfo((int)type);
            if (updateInfo == null)
            {
                return;
            }
            updateInfo.UpdateDspVL = String.Empty; // 該当スキャナではない場合はバージョン情報を削除する
            inv.Inventory.invUpdate.SetUpdateModuleInfo(updateInfo);
        }

        /// <summary>
        /// Builds the scanner-tool environment string as firmware version plus "_" plus SOP
        /// version. For example, firmware "1.2" and SOP "5.14" give "1.2_5.14". It is empty when
        /// either part is missing. External scanners get the same string with their own firmware
        /// and the shared SOP version. Any exception is logged and swallowed, leaving the entries
        /// partly updated.
        /// </summary>
        private void SetSOPEnvInventory(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetSOPEnvInventory";
            trace.Info(FUNC, "Start.");
            try
            {
                AMUpdateModuleInfo envInfo = inv.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.SOPSetting);
                AMUpdateModuleInfo controlInfo = inv.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.Firm);

                if (envInfo == null)
                {
                    envInfo = new AMUpdateModuleInfo();
                    envInfo.ReleaseType = (int)AMReleaseType.SOPSetting;
                }
                if (controlInfo == null)
                {
                    envInfo.UpdateEnv = "";
                }
                else if (String.IsNullOrEmpty(controlInfo.UpdateVL) ||
                        String.IsNullOrEmpty(inv.SOPVersion))
                {
                    envInfo.UpdateEnv = "";
                }
                else
                {
                    envInfo.UpdateEnv = String.Format("{0}_{1}", controlInfo.UpdateVL, inv.SOPVersion);
                }

                inv.Inventory.invUpdate.SetUpdateModuleInfo(envInfo);

                trace.Info(FUNC, String.Format("SOP_ENV(from Inventory) VL={0}", envInfo.UpdateEnv));

                if (inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList == null)
                {
                    trace.Info(FUNC, "End : ExternalScanner not found.");
                    return;
                }

                AMUpdateModuleInfo exScannerEnvInfo;
                AMUpdateModuleInfo exScannerControlInfo;
                foreach (AMExternalScannerInfo exScanner in inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                {
                    exScannerEnvInfo = exScanner.GetUpdateModuleInfo((int)AMReleaseType.SOPSetting);
                    exScannerControlInfo = exScanner.GetUpdateModuleInfo((int)AMReleaseType.Firm);
                    if (exScannerEnvInfo == null)
                    {
                        exScannerEnvInfo = new AMUpdateModuleInfo();
                        exScannerEnvInfo.ReleaseType = (int)AMReleaseType.SOPSetting;
                    }
                    if (exScannerControlInfo == null)
                    {
                        exScannerEnvInfo.UpdateEnv = "";
                    }
                    else if (String.IsNullOrEmpty(exScannerControlInfo.UpdateVL) ||
                            String.IsNullOrEmpty(inv.SOPVersion))
                    {
                        exScannerEnvInfo.UpdateEnv = "";
                    }
                    else
                    {
                        exScannerEnvInfo.UpdateEnv = String.Format("{0}_{1}", exScannerControlInfo.UpdateVL, inv.SOPVersion);
                    }
                    exScanner.SetUpdateModuleInfo(exScannerEnvInfo);

                    trace.Info(FUNC, String.Format("SOP_ENV : ScannerTypeName={0}, SerialNo={1} VL={2}",
                        exScanner.ScannerRealName, exScanner.SerialNo, exScannerEnvInfo.UpdateEnv));

                }

                trace.Info(FUNC, "End.");
            }
            catch (Exception e)
            {
                trace.Error(FUNC, "End. Catch Exception");
                trace.Exception(FUNC, e);
            }
        }

        /// <summary>
        /// Decides whether driver-version errors may be reported for the connected scanner. For STI
        /// this requires a supported model, and the model's STISupport must not be "1"; if that
        /// setting cannot be read, errors are reported. For FTSC errors are reported only when the
        /// driver was not available.
        /// </summary>
        private bool CheckAddErrorList( FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.CheckAddErrorList";
            trace.Info(FUNC, String.Format("Start. ModelName={0}", inv.ScannerXmlName));

            if (inv.InvType == FMInventoryType.STI)
            {
                // STIの場合はサポートしていない場合はエラーを表示しない
                if (!inv.isSupportScanner)
                {
                    trace.Info(FUNC, "Not support.");
                    return false;
                }

                FMADeviceSettingXml fmadsXml = new FMADeviceSettingXml(trace);
                fmadsXml.Target_ModelName = inv.ScannerXmlName;

                try
                {
                    if (fmadsXml.Support_Model_STISupport == "1")
                    {
                        // STI ON
                        return false; // エラー判定無し
                    }

                    return true;
                }
                catch
                {
                    return true;
                }
            }

            if (inv.ftscStatus == FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends "  (NotSupport)" to the display version of every module flagged as not
        /// supported. SetVersionEndsWith skips entries that already end with it, so repeated cycles
        /// do not stack the suffix.
        /// </summary>
        private void AddErrVersionGuidence(ref FMInternalInventory inv)
        {
            string FUNC="FMClientInfo.AddErrVersionGuidence";
            trace.Info(FUNC, "Start.");

            string NOT_SUPPORT_MESSAGE = "  (NotSupport)";

            foreach (AMUpdateModuleInfo module in inv.Inventory.invUpdate.GetNotSupportUpdateModuleInfo())
            {
                trace.Detail(FUNC,string.Format("NotSupportModule = {0}", module));
                SetVersionEndsWith((AMReleaseType)module.ReleaseType, NOT_SUPPORT_MESSAGE, ref inv);
            }

            trace.Info(FUNC,"End.");
        }


        private void SetVersionEndsWith(AMReleaseType type, string message, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetVersionEndsWith";
            trace.Info(FUNC, string.Format("Start. type={0}, message={1}", type, message));

            AMUpdateModuleInfo updateInfo = inv.Inventory.invUpdate.GetUpdateModuleInfo((int)type);
            if( updateInfo == null || updateInfo.UpdateDspVL.EndsWith( message))
            {
                if (updateInfo != null)
                {
                    trace.Info(FUNC, string.Format("End. UpdateDspVL={0}", updateInfo.UpdateDspVL));
                }
                return;
            }

            updateInfo.UpdateDspVL += message;
            inv.Inventory.invUpdate.SetUpdateModuleInfo(updateInfo);
            trace.Info(FUNC, string.Format("End. UpdateDspVL={0}", updateInfo.UpdateDspVL));
        }

        /// <summary>
        /// Gives AMAC_ERROR_ENABLE when the module's bit is set in the driver error list, and
        /// AMAC_UPDATE_SUPPORT when it is not. Modules without a bit here, and scanners for which
        /// errors are not reported, get AMAC_UPDATE_ENABLE.
        /// </summary>
        private int GetVersionSupportStatus(AMReleaseType type, FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetVersionSupportStatus";
            trace.Info(FUNC, String.Format("Start. Type = {0}", type));
            uint checkFlag = 0;

            if( !CheckAddErrorList( inv))
            {
                trace.Info(FUNC, "End. Not Support Scanner Connected.");
                return (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE;
            }

            switch (type)
            {
                case AMReleaseType.TwainDriver:
                    checkFlag = 0x0002;
                    break;
                case AMReleaseType.IsisDriver:
                    checkFlag = 0x0004;
                    break;
                case AMReleaseType.Hvrs:
                    checkFlag = 0x0008;
                    break;
                case AMReleaseType.Svrs:
                    checkFlag = 0x0010;
                    break;
                case AMReleaseType.PaperStreamIP_TWAIN:
                    checkFlag = 0x0020;
                    break;
                case AMReleaseType.PaperStreamIP_ISIS:
                    checkFlag = 0x0040;
                    break;
                default:
                    trace.Detail(FUNC, "End. unknown type module.");
                    return (int)AMScannerUpdateModuleError.AMAC_UPDATE_ENABLE;
            }

            // チェックフラグが立っている場合は非対応
            if (IsNotSupportStatus(inv, checkFlag))
            {
                trace.Info(FUNC, "End. Not Support.");
                return (int)AMScannerUpdateModuleError.AMAC_ERROR_ENABLE;
            }

            trace.Info(FUNC, "End. support.");
            return (int)AMScannerUpdateModuleError.AMAC_UPDATE_SUPPORT;
        }


        private bool IsNotSupportStatus(FMInternalInventory inv, uint checkFlag)
        {
            string FUNC = "FMClientInfo.IsNotSupportStatus";
            trace.Info(FUNC, String.Format("Start. checkFlag={0}",checkFlag));

            if ((inv.driverErrorList & checkFlag) != 0)
            {
                trace.Info(FUNC, "End. True.");
                return true;
            }
            trace.Info(FUNC, "End. False.");
            return false;
        }

        /// <summary>
        /// Queues consumable replacement and warning events, and saves the per-part flags that stop
        /// repeats. When an external scanner list exists, only the per-scanner path runs and the
        /// main-scanner flags are not touched. After a scanner swap, replacement detection is
        /// skipped, because counters from a different unit would look like replaced parts. All
        /// flags are cleared instead and one swap event is queued.
        /// </summary>
        private void SetConsumableInventory(bool IsScannerSwapped, FMInternalInventory prevInv, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetConsumableInventory";
            if (inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null 
                    && inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count > 0)
            {
                SetExternalConsumableInventory(prevInv, ref inv);
                return;
            }

            FMAUserSettingXml userXml = new FMAUserSettingXml(trace);
            FMConsumableFlag flag = new FMConsumableFlag(trace);
            trace.Info(FUNC, String.Format("Start. {0}", flag.ToString()));

            if (!IsScannerSwapped)
            {
                if (SendConsumableSwap(inv.Inventory.invConsumable.PadAssembly, prevInv.Inventory.invConsumable.PadAssembly, true))
                {
                    trace.Info(FUNC, String.Format("PadAssembly was swapped. {0} < {1}",
                        inv.Inventory.invConsumable.PadAssembly, prevInv.Inventory.invConsumable.PadAssembly));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PAD, prevInv.Inventory.invConsumable.PadAssembly);
                    // 消耗品が交換されたので、判定フラグを０にする
                    flag.PadFlag = 0;
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PadAssembly, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.Inventory.invConsumable.PickRoller, prevInv.Inventory.invConsumable.PickRoller, true))
                {
                    trace.Info(FUNC, String.Format("Pick Roller was swapped. {0} < {1}",
                        inv.Inventory.invConsumable.PickRoller, prevInv.Inventory.invConsumable.PickRoller));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PCK, prevInv.Inventory.invConsumable.PickRoller);
                    // 消耗品が交換されたので、判定フラグを０にする
                    flag.PickFlag = 0;
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PickRoller, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.Inventory.invConsumable.BrakeRoller, prevInv.Inventory.invConsumable.BrakeRoller, true))
                {
                    trace.Info(FUNC, String.Format("Brake Roller was swapped. {0} < {1}",
                        inv.Inventory.invConsumable.BrakeRoller, prevInv.Inventory.invConsumable.BrakeRoller));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_BRK, prevInv.Inventory.invConsumable.BrakeRoller);
                    // 消耗品が交換されたので、判定フラグを０にする
                    flag.BreakFlag = 0;
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.BrakeRoller, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.Inventory.invConsumable.SeparatorRoller, prevInv.Inventory.invConsumable.SeparatorRoller, true))
                {
                    trace.Info(FUNC, String.Format("Separator Roller was swapped. {0} < {1}",
                        inv.Inventory.invConsumable.SeparatorRoller, prevInv.Inventory.invConsumable.SeparatorRoller));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_SEP, prevInv.Inventory.invConsumable.SeparatorRoller);
                    // 消耗品が交換されたので、判定フラグを０にする
                    flag.SeparatorFlag = 0;
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.SeparatorRoller, System.DateTime.Now);
                }
                // Feed ローラ状態が通常かつ、判定フラグが立っている場合はクリア
                if (inv.Inventory.invConsumable.FeedRollerStatus == AMConsumableStatus.Normal
                    && flag.FeedFlag != 0)
                {
                    flag.FeedFlag = 0;
                }
                // Assistローラ状態が通常かつ、判定フラグが立っている場合はクリア
                if (inv.Inventory.invConsumable.AssistRollerStatus == AMConsumableStatus.Normal
                    && flag.AssistFlag != 0)
                {
                    flag.AssistFlag = 0;
                }
                if (SendConsumableSwap(inv.PrintCartridge[0], prevInv.PrintCartridge[0], false))
                {
                    trace.Info(FUNC, String.Format("PrintCartridge[Post] was swapped. {0} > {1}",
                        inv.PrintCartridge[0], prevInv.PrintCartridge[0]));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_POST, prevInv.PrintCartridge[0]);
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.PrintCartridge[1], prevInv.PrintCartridge[1], false))
                {
                    trace.Info(FUNC, String.Format("PrintCartridge[Pre] was swapped. {0} > {1}",
                        inv.PrintCartridge[1], prevInv.PrintCartridge[1]));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_PRE, prevInv.PrintCartridge[1]);
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.PrintCartridge[2], prevInv.PrintCartridge[2], false))
                {
                    trace.Info(FUNC, String.Format("PrintCartridge[Front] was swapped. {0} > {1}",
                        inv.PrintCartridge[2], prevInv.PrintCartridge[2]));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_FRNT, prevInv.PrintCartridge[2]);
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                }
                if (SendConsumableSwap(inv.PrintCartridge[3], prevInv.PrintCartridge[3], false))
                {
                    trace.Info(FUNC, String.Format("PrintCartridge[Back] was swapped. {0} > {1}",
                        inv.PrintCartridge[3], prevInv.PrintCartridge[3]));
                    SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_BACK, prevInv.PrintCartridge[3]);
                    inv.Inventory.invConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                }
                // PrintCartridge状態が通常かつ、判定フラグが立っている場合はクリア
                if (inv.Inventory.invConsumable.PrintCartridgeStatus == AMConsumableStatus.Normal
                    && flag.PrintCartridgeFlag != 0)
                {
                    flag.PrintCartridgeFlag = 0;
                }
            }
            else
            {
                trace.Info(FUNC, "Scanner was swapped.");
                // 消耗品をクリア
                flag.ClearConsumableFlag();

                // スキャナ交換時のログ送信
                SendRequestScanenrSwap(inv.Inventory,
                    prevInv.Inventory.invBase.ScannerTypeName,
                    prevInv.SerialNo,
                    prevInv.DestinationCode,
                    inv.Inventory.invBase.ScannerTypeName,
                    inv.SerialNo,
                    inv.DestinationCode);
                // After the swap branch, the warning checks below run with cleared flags, so the
                // new scanner's current wear state is reported in this same cycle.
                inv.Inventory.invConsumable.ClearConsumableClearDatetime();
            }

            // パッド
            int iStatus = 0;
            int iTmp = 0;
            iTmp = flag.PadFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.PadAssemblyStatus,
                                        inv.Inventory.invConsumable.PadAssemblyThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=PadAssemble, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PAD, iStatus);
                flag.PadFlag = iTmp;
            }

            // ピックローラ
            iTmp = flag.PickFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.PickRollerStatus,
                                        inv.Inventory.invConsumable.PickRollerThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=Pick roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PCK, iStatus);
                flag.PickFlag = iTmp;
            }

            // ブレーキローラ
            iTmp = flag.BreakFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.BrakeRollerStatus,
                                        inv.Inventory.invConsumable.BrakeRollerThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=Brake roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_BRK, iStatus);
                flag.BreakFlag = iTmp;
            }

            // セパレータローラ
            iTmp = flag.SeparatorFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.SeparatorRollerStatus,
                                        inv.Inventory.invConsumable.SeparatorRollerThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=Separator roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_SEP, iStatus);
                flag.SeparatorFlag = iTmp;
            }

            // 給紙ローラ
            iTmp = flag.FeedFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.FeedRollerStatus,
                                        inv.Inventory.invConsumable.FeedRollerThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=Feed roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_FED, iStatus);
                flag.FeedFlag = iTmp;
            }

            // 搬送ローラ
            iTmp = flag.AssistFlag;
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.AssistRollerStatus,
                                        inv.Inventory.invConsumable.AssistRollerThreshold,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=Assist roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_ASS, iStatus);
                flag.AssistFlag = iTmp;
            }

            // インクカートリッジ
            iTmp = flag.PrintCartridgeFlag;
            // The cartridge has no count threshold, so -1 is passed. A first warning then sets
            // both flag bits and reports warning and danger together.
            iStatus = IsSendConsumable( inv.Inventory.invConsumable.PrintCartridgeStatus,
                                        -1,
                                        ref iTmp);
            if (iStatus != 0)
            {
                trace.Info(FUNC, String.Format("Send request consumable. Type=PrintCartridge roller, Status={0}", iStatus));
                SendRequestConsumable(inv.Inventory, ConvertPrintCartridgeType( inv.Inventory.invConsumable.PrintCartridgeType), iStatus);
                flag.PrintCartridgeFlag = iTmp;
            }

            flag.SaveConsumableFlag();

            trace.Info(FUNC, String.Format("End. flag={0}", flag.ToString()));
        }


        /// <summary>
        /// Per-scanner version of the consumable checks, keyed by type name and serial number. A
        /// scanner not present in the previous inventory is announced once as new. Its flags are
        /// created, or cleared if they remained from earlier, and replacement detection is skipped
        /// for it in this cycle.
        /// </summary>
        private void SetExternalConsumableInventory(FMInternalInventory prevInv, ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.SetExternalConsumableInventory";
            FMConsumableFlag flag = new FMConsumableFlag(trace);
            trace.Info(FUNC, String.Format("Start. {0}", flag.ToString()));

            foreach (AMExternalScannerInfo exScanner in inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
            {
                AMExternalScannerInfo prevScanner = null;
                FMConsumableFlagData fmConsumableFlag;
                // The previous record is matched by real model name and serial number, but the
                // flags are keyed by type name. For a scanner in emulation mode these two names
                // differ.
                if( !prevInv.Inventory.invExternalScannerInfoList.IsExternalScannerInfo(exScanner.ScannerRealName, exScanner.SerialNo, ref prevScanner))
                {
                    // 新規追加されたスキャナの場合消耗品フラグデータに情報がない場合は追加し、
                    // そうでなかったらデータをクリアする
                    trace.Info(FUNC, "New Scanner");
                    SendManagedNewScanner( inv.Inventory, exScanner.ScannerTypeName, exScanner.SerialNo);
                    fmConsumableFlag = flag.GetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo);
                    if (fmConsumableFlag == null)
                    {
                        fmConsumableFlag = new FMConsumableFlagData();
                        fmConsumableFlag.scannerTypeName = exScanner.ScannerTypeName;
                        fmConsumableFlag.serialNo = exScanner.SerialNo;
                        flag.SetConsumableFlagData(fmConsumableFlag);
                    }
                    else
                    {
                        flag.ClearConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo);
                    }
                }
                else
                {
                    trace.Info(FUNC, String.Format("ScannerRealName={0}, SerialNo={1}", exScanner.ScannerRealName, exScanner.SerialNo));
                    if (SendConsumableSwap(exScanner.InvConsumable.PadAssembly, prevScanner.InvConsumable.PadAssembly, true))
                    {
                        trace.Info(FUNC, String.Format("PadAssembly was swapped. {0} < {1}",
                            exScanner.InvConsumable.PadAssembly, prevScanner.InvConsumable.PadAssembly));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PAD, prevScanner.InvConsumable.PadAssembly,
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        // 消耗品が交換されたので、判定フラグを０にする
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo,
                            AMConsumableType.PadAssembly, 0);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PadAssembly, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.InvConsumable.PickRoller, prevScanner.InvConsumable.PickRoller, true))
                    {
                        trace.Info(FUNC, String.Format("Pick Roller was swapped. {0} < {1}",
                            exScanner.InvConsumable.PickRoller, prevScanner.InvConsumable.PickRoller));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PCK, prevScanner.InvConsumable.PickRoller,
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        // 消耗品が交換されたので、判定フラグを０にする
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo,
                            AMConsumableType.PickRoller, 0);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PickRoller, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.InvConsumable.BrakeRoller, prevScanner.InvConsumable.BrakeRoller, true))
                    {
                        trace.Info(FUNC, String.Format("Brake Roller was swapped. {0} < {1}",
                            exScanner.InvConsumable.BrakeRoller, prevScanner.InvConsumable.BrakeRoller));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_BRK, prevScanner.InvConsumable.BrakeRoller,
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        // 消耗品が交換されたので、判定フラグを０にする
                        flag.SetConsumableFlagData( exScanner.ScannerTypeName, exScanner.SerialNo,
                            AMConsumableType.BrakeRoller, 0);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.BrakeRoller, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.InvConsumable.SeparatorRoller, prevScanner.InvConsumable.SeparatorRoller, true))
                    {
                        trace.Info(FUNC, String.Format("Separator Roller was swapped. {0} < {1}",
                            exScanner.InvConsumable.SeparatorRoller, prevScanner.InvConsumable.SeparatorRoller));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_SEP, prevScanner.InvConsumable.SeparatorRoller,
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        // 消耗品が交換されたので、判定フラグを０にする
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo,
                            AMConsumableType.SeparatorRoller, 0);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.SeparatorRoller, System.DateTime.Now);
                    }
                    // Feed ローラ状態が通常かつ、判定フラグが立っている場合はクリア
                    if (exScanner.InvConsumable.FeedRollerStatus == AMConsumableStatus.Normal
                        && flag.GetMaintananceFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.FeedRoller) != 0)
                    {
                        flag.SetMaintenaceFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.FeedRoller, 0);
                    }
                    // Assistローラ状態が通常かつ、判定フラグが立っている場合はクリア
                    if (exScanner.InvConsumable.AssistRollerStatus == AMConsumableStatus.Normal
                        && flag.GetMaintananceFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.AssistRoller) != 0)
                    {
                        flag.SetMaintenaceFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.AssistRoller, 0);
                    }
                    if (SendConsumableSwap(exScanner.PrintCartridge[0], prevScanner.PrintCartridge[0], false))
                    {
                        trace.Info(FUNC, String.Format("PrintCartridge[Post] was swapped. {0} > {1}",
                            exScanner.PrintCartridge[0], prevScanner.PrintCartridge[0]));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_POST, prevScanner.PrintCartridge[0],
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.PrintCartridge[1], prevScanner.PrintCartridge[1], false))
                    {
                        trace.Info(FUNC, String.Format("PrintCartridge[Pre] was swapped. {0} > {1}",
                            exScanner.PrintCartridge[1], prevScanner.PrintCartridge[1]));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_PRE, prevScanner.PrintCartridge[1],
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.PrintCartridge[2], prevScanner.PrintCartridge[2], false))
                    {
                        trace.Info(FUNC, String.Format("PrintCartridge[Front] was swapped. {0} > {1}",
                            exScanner.PrintCartridge[2], prevScanner.PrintCartridge[2]));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_FRNT, prevScanner.PrintCartridge[2],
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                    }
                    if (SendConsumableSwap(exScanner.PrintCartridge[3], prevScanner.PrintCartridge[3], false))
                    {
                        trace.Info(FUNC, String.Format("PrintCartridge[Back] was swapped. {0} > {1}",
                            exScanner.PrintCartridge[3], prevScanner.PrintCartridge[3]));
                        SendRequestConsumableSwap(inv.Inventory, CONSUM_KIND.CONSM_INK_BACK, prevScanner.PrintCartridge[3],
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        exScanner.InvConsumable.SetConsumableClearDatetime(AMConsumableType.PrintCartridge, System.DateTime.Now);
                    }
                    // PrintCartridge状態が通常かつ、判定フラグが立っている場合はクリア
                    if (exScanner.InvConsumable.PrintCartridgeStatus == AMConsumableStatus.Normal
                        && flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PrintCartridge) != 0)
                    {
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PrintCartridge, 0);
                    }

                    // パッド
                    int iStatus = 0;
                    int iTmp = 0;
                    iTmp = flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PadAssembly);
                    iStatus = IsSendConsumable(exScanner.InvConsumable.PadAssemblyStatus,
                                                exScanner.InvConsumable.PadAssemblyThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=PadAssemble, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PAD, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PadAssembly, iTmp);
                    }

                    // ピックローラ
                    iTmp = flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PickRoller);
                    iStatus = IsSendConsumable( exScanner.InvConsumable.PickRollerStatus,
                                                exScanner.InvConsumable.PickRollerThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=Pick roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_PCK, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PickRoller, iTmp);
                    }

                    // ブレーキローラ
                    iTmp = flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.BrakeRoller);
                    iStatus = IsSendConsumable( exScanner.InvConsumable.BrakeRollerStatus,
                                                exScanner.InvConsumable.BrakeRollerThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=Brake roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_BRK, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.BrakeRoller, iTmp);
                    }

                    // セパレータローラ
                    iTmp = flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.SeparatorRoller);
                    iStatus = IsSendConsumable(exScanner.InvConsumable.SeparatorRollerStatus,
                                                exScanner.InvConsumable.SeparatorRollerThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=Separator roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_SEP, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.SeparatorRoller, iTmp);
                    }

                    // 給紙ローラ
                    iTmp = flag.GetMaintananceFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.FeedRoller);
                    iStatus = IsSendConsumable( exScanner.InvConsumable.FeedRollerStatus,
                                                exScanner.InvConsumable.FeedRollerThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=Feed roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_FED, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetMaintenaceFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.FeedRoller, iTmp);
                    }

                    // 搬送ローラ
                    iTmp = flag.GetMaintananceFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.AssistRoller);
                    iStatus = IsSendConsumable( exScanner.InvConsumable.AssistRollerStatus,
                                                exScanner.InvConsumable.AssistRollerThreshold,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=Assist roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, CONSUM_KIND.CONSM_ROLLER_ASS, iStatus, exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetMaintenaceFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMMaintanancePartType.AssistRoller, iTmp);
                    }

                    // インクカートリッジ
                    iTmp = flag.GetConsumableFlag(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PrintCartridge);
                    iStatus = IsSendConsumable( exScanner.InvConsumable.PrintCartridgeStatus,
                                                -1,
                                                ref iTmp);
                    if (iStatus != 0)
                    {
                        trace.Info(FUNC, String.Format("Send request consumable. Type=PrintCartridge roller, Status={0}", iStatus));
                        SendRequestConsumable(inv.Inventory, ConvertPrintCartridgeType(exScanner.InvConsumable.PrintCartridgeType), iStatus,
                            exScanner.ScannerTypeName, exScanner.SerialNo);
                        flag.SetConsumableFlagData(exScanner.ScannerTypeName, exScanner.SerialNo, AMConsumableType.PrintCartridge, iTmp);
                    }
                }
            }
            flag.SaveConsumableFlag();
            trace.Info(FUNC, String.Format("End. flag={0}", flag.ToString()));

        }

        // 消耗品交換推奨通知の送信判定
        private int IsSendConsumable(AMConsumableStatus status, int threshold, ref int flag)
        {
            // flagは送信状態を保存する。
            // 0x01は使用比率での送信を示す
            // 0x10は最大推奨枚数での送信を示す

            if (status == AMConsumableStatus.Warning &&
                ((flag & (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_RATIO) != (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_RATIO))
            {
                if (threshold == -1)
                {
                    flag = flag | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_RATIO | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_COUNT;
                    return (int)AMScannerEventStatus.AMAC_EVENTSTATUS_WARNING_AND_DANGEROUS;
                }
                flag = flag | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_RATIO;
                return (int)AMScannerEventStatus.AMAC_EVENTSTATUS_WARNING;
            }
            else if (status == AMConsumableStatus.Danger &&
                ((flag & (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_COUNT) != (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_COUNT))
            {
                if (threshold == -1)
                {
                    flag = flag | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_RATIO | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_COUNT;
                    return (int)AMScannerEventStatus.AMAC_EVENTSTATUS_WARNING_AND_DANGEROUS;
                }
                flag = flag | (int)fmConsumableNotify.AMAC_CONSUMABLE_RECOMMEND_COUNT;
                return (int)AMScannerEventStatus.AMAC_EVENTSTATUS_DANGEROUS;
            }
            return 0;
        }


        /// <summary>
        /// 消耗品交換推奨通知
        /// </summary>
        private void SendRequestConsumable(AMInventory inv, CONSUM_KIND kind, int level)
        {
            SendRequestConsumable(inv, kind, level, inv.invBase.ScannerTypeName, inv.invBase.SerialNo);
        }

        /// <summary>
        /// 消耗品交換推奨通知
        /// </summary>
        private void SendRequestConsumable(AMInventory inv, CONSUM_KIND kind, int level, string scannerTypeName, string serialNo)
        {
            string FUNC = "FMClientInfo.SendRequestConsumable";
            trace.Info(FUNC, String.Format("Start. Parts partsKind={0}, Level={1}", kind, level));
            ScannerEventLogInfo data = new ScannerEventLogInfo();
            data.EventType = EVENT_TYPE.EVENT_CONSMINFO;
            data.PartsKind = kind;
            data.Level = level;
            data.ScannerTypeName = scannerTypeName;
            data.SerialNo = serialNo;
            
            data.Inventory = inv;
            TaskInfo task = new TaskInfo();
            task.TaskData = data.Export();
            FMOperateReqFile fmorf = new FMOperateReqFile(trace);
            fmorf.RequestTask(FMOperateReqFile.FuncType.SendConsumablesAndReplacingInfo, 0, task);
            trace.Info(FUNC, "end");
        }

        /// <summary>
        /// 消耗品交換通知
        /// </summary>
        private void SendRequestConsumableSwap(AMInventory inv, CONSUM_KIND kind, int count)
        {
            SendRequestConsumableSwap(inv, kind, count, inv.invBase.ScannerTypeName, inv.invBase.SerialNo);
        }

        /// <summary>
        /// 消耗品交換通知
        /// </summary>
        private void SendRequestConsumableSwap(AMInventory inv, CONSUM_KIND kind, int count, string scannerTypeName, string serialNo)
        {
            string FUNC = "FMClientInfo.SendRequestConsumableSwap";
            trace.Info(FUNC, String.Format("Start. Parts partsKind={0}, count={1}", kind, count));
            ScannerEventLogInfo data = new ScannerEventLogInfo();
            data.EventType = EVENT_TYPE.EVENT_CONSMSWAP;
            data.ScannerTypeName = scannerTypeName;
            data.SerialNo = serialNo;
            data.PartsKind = kind;
            data.Count = count;
            data.Inventory = inv;
            TaskInfo task = new TaskInfo();
            task.TaskData = data.Export();
            FMOperateReqFile fmorf = new FMOperateReqFile(trace);
            fmorf.RequestTask(FMOperateReqFile.FuncType.SendConsumablesAndReplacingInfo, 0, task);
            trace.Info(FUNC, "end");
        }

        /// <summary>
        /// スキャナの交換通知
        /// </summary>
        private void SendRequestScanenrSwap(AMInventory inv, String prevTypeName,
            string prevSerialNo, string prevDestCode,
            string newTypeName, string newSerialNo, string newDestCode)
        {
            string FUNC = "FMClientInfo.SendRequestScanenrSwap";
            trace.Info(FUNC, String.Format("Start. old={0},{1},{2} new={3},{4},{5}",
                prevTypeName,prevSerialNo,prevDestCode,newTypeName,newSerialNo,newDestCode));
            ScannerEventLogInfo data = new ScannerEventLogInfo();
            data.EventType = EVENT_TYPE.EVENT_SCNSWAP;
            data.OldScannerInfo = String.Format("{0},{1},{2}", prevTypeName, prevSerialNo, prevDestCode);
            data.NewScannerInfo = String.Format("{0},{1},{2}", newTypeName, newSerialNo, newDestCode);
            data.Inventory = inv;
            TaskInfo task = new TaskInfo();
            task.TaskData = data.Export();
            FMOperateReqFile fmorf = new FMOperateReqFile(trace);
            fmorf.RequestTask(FMOperateReqFile.FuncType.SendConsumablesAndReplacingInfo, 0, task);
            trace.Info(FUNC, "end");
        }

        /// <summary>
        /// マルチスキャナ管理機能で新規スキャナを通知する
        /// </summary>
        private void SendManagedNewScanner(AMInventory inv, string scannerTypeName, string serialNo)
        {
            string FUNC = "FMClientInfo.SendManagedNewScanner";
            trace.Info(FUNC, String.Format("Start. scannerTypeName={0}, SerialNo={1}", scannerTypeName, serialNo));
            ScannerEventLogInfo data = new ScannerEventLogInfo();
            data.EventType = EVENT_TYPE.EVENT_NEW_SCANNER;
            data.ScannerTypeName = scannerTypeName;
            data.SerialNo = serialNo;
            data.Inventory = inv;
            TaskInfo task = new TaskInfo();
            task.TaskData = data.Export();
            FMOperateReqFile fmorf = new FMOperateReqFile(trace);
            fmorf.RequestTask(FMOperateReqFile.FuncType.SendConsumablesAndReplacingInfo, 0, task);
            trace.Info(FUNC, "end");
        }

        /// <summary>
        /// インクカートリッジの種類変換
        /// </summary>
        /// <param name="newType">ライブラリベースの値</param>
        /// <returns>送信内容の値</returns>
        private CONSUM_KIND ConvertPrintCartridgeType(AMPrintCartridgeType newType)
        {
            CONSUM_KIND kind = CONSUM_KIND.CONSM_UNKNOWN;
            switch (newType)
            {
            case AMPrintCartridgeType.Front:
                kind = CONSUM_KIND.CONSM_INK_FRNT;
                break;
            case AMPrintCartridgeType.Back:
                kind = CONSUM_KIND.CONSM_INK_BACK;
                break;
            case AMPrintCartridgeType.Post:
                kind = CONSUM_KIND.CONSM_INK_POST;
                break;
            case AMPrintCartridgeType.Pre:
                kind = CONSUM_KIND.CONSM_INK_PRE;
                break;
            }
            return kind;
        }

        /// <summary>
        /// 消耗品交換判定
        /// </summary>
        /// <param name="count">今回の値</param>
        /// <param name="preCount">前回の値</param>
        /// <param name="compareType">消耗品：true　インク：false</param>
        /// <returns>true：交換された　false：交換なし</returns>
        private bool SendConsumableSwap(int count, int preCount, bool compareType)
        {
            if (preCount == -1  || count == -1)
            {
                return false;
            }
            // 消耗品は値の減少、インクは値の増加で交換と判定する
            if (compareType)
            {
                if (count < preCount)
                {
                    return true;
                }
                return false;
            }
            if (count > preCount)
            {
                return true;
            }
            return false;
        }
        #endregion
		
        #region 統計処理メソッド

        /// <summary>
        /// 統計情報取得
        /// </summary>
        /// <param name="inv">スキャナ情報</param>
        private void CreateStatistics(FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.CreateStatistics";
            trace.Info(FUNC, "Start.");

            if (inv.status != FMScannerStatus.Ready)
            {
                // スキャナがレディ状態でなければ何もしない。
                trace.Info(FUNC, "Scanner isn't ready.");
                return;
            }

            if (inv.InvType == FMInventoryType.STI)
            {
                // STI経由ではハードウェア情報取得ができないため処理しない
                trace.Info(FUNC, "Get scanner information by STI.");
                return;
            }

            if (inv.Inventory.invExternalScannerInfoList != null &&
                inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList != null &&
                inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList.Count > 0)
            {
                foreach (AMExternalScannerInfo exScanner in inv.Inventory.invExternalScannerInfoList.ExternalScannerInfoList)
                {
                    string scannerTypeName = exScanner.ScannerTypeName;
                    if ( scannerTypeName == "UnKnown" ||
                        scannerTypeName == "NotSupport")
                    {
                        trace.Info(FUNC, string.Format("This scanner isn't support. Model name={0}", scannerTypeName));
                        return;
                    }

                    string SerialNO = exScanner.SerialNo;
                    int AdfThroughput = exScanner.TotalThroughput;
                    int FbThroughput = exScanner.FbThroughput;
                    int RtThroughput = exScanner.RtThroughput;
                    System.DateTime adjustmentDatetime = System.DateTime.Now;
                    AMStatistics statisticsData = new AMStatistics(scannerTypeName, SerialNO, AdfThroughput, FbThroughput, RtThroughput, adjustmentDatetime);
                    trace.Info(FUNC, String.Format("StatisticsData = {0}", statisticsData.ToString()));

                    FMAStatisticsMain fmasm = new FMAStatisticsMain(trace);
                    int result = fmasm.WriteStatisticsData(statisticsData);
                    if (result == -1)
                    {
                        trace.Error(FUNC, String.Format("End : Error. Result={0}", result));
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal,
                            String.Format("Statistics Write Failed. Result = {0}", result));
                    }

                    trace.Info(FUNC, String.Format("Success. result={0}", result));
                }
            }
            else
            {
                string scannerTypeName = inv.Inventory.invBase.ScannerTypeName;
                if (scannerTypeName == "UnKnown" ||
                    scannerTypeName == "NotSupport")
                {
                    trace.Info(FUNC, String.Format("This scanner isn't support. Model name={0}", scannerTypeName));
                    return;
                }

                string SerialNO = inv.Inventory.invBase.SerialNo;
                int AdfThroughput = inv.Inventory.invBase.TotalThroughput;
                int FbThroughput = inv.Inventory.invBase.FbTotalThroughput;
                int RtThroughput = inv.Inventory.invBase.RtTotalThroughput;
                System.DateTime adjustmentDatetime = System.DateTime.Now;
                AMStatistics statisticsData = new AMStatistics(scannerTypeName, SerialNO, AdfThroughput, FbThroughput, RtThroughput, adjustmentDatetime);
                trace.Info(FUNC, String.Format("StatisticsData = {0}", statisticsData.ToString()));

                FMAStatisticsMain fmasm = new FMAStatisticsMain(trace);
                int result = fmasm.WriteStatisticsData(statisticsData);
                if (result == -1)
                {
                    trace.Error(FUNC, String.Format("End : Error. Result={0}", result));
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal,
                        String.Format("Statistics Write Failed. Result = {0}", result));
                }
            }

            trace.Info(FUNC, "End : Success.");
        }

        /// <summary>
        /// 統計情報リスト取得
        /// </summary>
        /// <param name="inv">スキャナ情報</param>
        private void GetStatistics(ref FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.GetStatistics";
            trace.Info(FUNC, "Start.");

            ArrayList statisticsList = new ArrayList();
            FMAStatisticsMain fmasm = new FMAStatisticsMain(trace);
            int result = fmasm.GetStatisticsList(ref statisticsList);
            if (result == -1)
            {
                trace.Error(FUNC, String.Format("End : Failed. result={0}", result));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal,
                    String.Format("Statistics Load Failed. Result = {0}",result));
            }

            inv.Inventory.invStatistics.StatisticsList = statisticsList;
            trace.Info(FUNC, String.Format("End : Success. Count={0}", statisticsList.Count));
        }

        /// <summary>
        /// 統計情報ファイル削除処理
        /// </summary>
        private void DeleteStatisticsFile()
        {
            string FUNC = "FMClientInfo.DeleteStatisticsFile";
            trace.Info(FUNC, "Start.");

            FMAStatisticsMain fmasm = new FMAStatisticsMain(trace);
            fmasm.DeleteStatisticsFile();

            trace.Info(FUNC, "End : Success.");
        }
        #endregion
        #region SOP更新チェック処理
        /// <summary>
        /// SOPバージョンの更新可否チェック
        /// </summary>
        /// <param name="installSOPVer">インストール済みSOPバージョン</param>
        /// <param name="supportSOPVer">参照先SOPバージョン</param>
        private void CheckSOPVer(string installSOPVer, string supportSOPVer)
        {
            string FUNC = "FMClientInfo.CheckSOPVer";
            trace.Info(FUNC, String.Format("Start. Version={0}, supportVersion={1}"
                    , installSOPVer, supportSOPVer));

            if (string.IsNullOrEmpty(installSOPVer))
            {
                trace.Error(FUNC, "End : SOP was not installed.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.SaveSOP_ErrorNoDriver);
            }

            if (string.IsNullOrEmpty(supportSOPVer))
            {
                trace.Error(FUNC, "End : Connected scanner was not supported by SOP.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.SaveSOP_UnsupportedScanner);
            }

            // サポートバージョンのチェック
            if (!IsSupportVersion(installSOPVer, supportSOPVer))
            {
                trace.Error(FUNC, "End : Not support SOP version.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.SaveSOP_UnsupportedSOP);
            }

            trace.Error(FUNC, "End : Support SOP version");
        }

        /// <summary>
        /// Firmバージョンのサポートチェック
        /// </summary>
        /// <param name="installFirmVer">インストール済みFirmバージョン</param>
        /// <param name="supportFirmVer">参照先Firmバージョン</param>
        private void CheckFirmVer(string installFirmVer, string supportFirmVer)
        {
            string FUNC = "FMClientInfo.CheckFirmVer";
            trace.Info(FUNC, String.Format("Start. Version={0}, supportVersion={1}",
                    installFirmVer, supportFirmVer));

            if (string.IsNullOrEmpty(installFirmVer))
            {
                // Firm情報が取れない
                trace.Error(FUNC, "End : Connected scanner's firmware was not supported by SOP.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.SaveSOP_UnsupportedFirmVL);
            }

            if (string.IsNullOrEmpty(supportFirmVer))
            {
                trace.Error(FUNC, "End : Firmware that connected scanner was not supported by SOP.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.Internal);
            }

            if (supportFirmVer.CompareTo(installFirmVer) > 0)
            {
                trace.Error(FUNC, "End : Not supported Firm Version.");
                throw new FMAException(FMAExceptionType.Error,
                    FMAExceptionCause.SaveSOP_UnsupportedFirmVL);
            }

            trace.Error(FUNC, "End : Support Firm version");

        }

        /// <summary>
        /// サポートバージョンのチェック
        /// </summary>
        /// <param name="installVer">インストールバージョン</param>
        /// <param name="checkVer">サポートバージョン</param>
        /// <returns>
        /// サポートバージョンチェック結果
        /// <para>true : サポート</para>
        /// <para>false : 非サポート</para>
        /// </returns>
        private bool IsSupportVersion(string installVer, string checkVer)
        {
            string FUNC = "FMClientInfo.IsSupportVersion";
            trace.Info(FUNC, "Start.");
            // 入力値
            // 例
            // installVer="1.8.1001.0" 
            // checkVer  ="1.9.0.0" 
            ArrayList installVerList = new ArrayList();
            ArrayList checkVerList = new ArrayList();
            foreach (string install in installVer.Split('.'))
            {
                installVerList.Add(install);
            }
            foreach (string check in checkVer.Split('.'))
            {
                checkVerList.Add(check);
            }
            if (installVerList.Count != checkVerList.Count)
            {
                int addNum = 0;
                if (installVerList.Count > checkVerList.Count)
                {
                    //インストールバージョンの方の数が多かったらcheckList側を拡張する。
                    addNum = installVerList.Count - checkVerList.Count;
                    for (int i = 0; i < addNum; i++)
                    {
                        checkVerList.Add("0");
                    }
                }
                else
                {
                    //サポートバージョンの方の数が多かったらinstallList側を拡張する。
                    addNum = checkVerList.Count - installVerList.Count;
                    for (int i = 0; i < addNum; i++)
                    {
                        installVerList.Add("0");
                    }
                }
            }
            for (int i = 0; i < installVerList.Count; i++)
            {
                int install = int.Parse((string)installVerList[i]);
                int check = int.Parse((string)checkVerList[i]);
                if (install < check)
                {
                    trace.Info(FUNC, "End : Not support version.");
                    return false;
                }
                else if (install > check)
                {
                    break;
                }
            }
            trace.Info(FUNC, "End : Support version.");
            return true;
        }
        #endregion
        #region MIBデータ操作関数

        /// <summary>
        /// MIB更新処理
        /// </summary>
        /// <param name="inv">スキャナ情報</param>
        private void WriteMibInfoInventory(FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.WriteMibInfoInventory";
            trace.Info(FUNC, string.Format("Start. inv={0}", inv.ToString()));
            string path = FMACommonLib.GetAgentCommonAppLocation() + "FMMibInfo.ini";

            Win32.WritePrivateProfileString("ScannerInfo", "ModelName", inv.Inventory.invBase.ScannerTypeName, path);
            Win32.WritePrivateProfileString("ScannerInfo", "SerialNo", inv.Inventory.invBase.SerialNo, path);
            Win32.WritePrivateProfileString("ScannerInfo", "Vendor", inv.VendorName, path);


            // 消耗品状態
            FMMibInfoDef.FMMibInfoConsumableStatus consumableStatus = GetMibInfoConsumableStatus(
                inv.Inventory.invConsumable.PadAssembly, inv.Inventory.invConsumable.PadAssemblyStatus);
            if (consumableStatus != FMMibInfoDef.FMMibInfoConsumableStatus.Nothing)
            {
                Win32.WritePrivateProfileString("PadAssembly", "Status",
                    ((int)consumableStatus).ToString(), path);
                Win32.WritePrivateProfileString("PadAssembly", "Descr",
                    GetMibInfoConsumableDescr(AMConsumableType.PadAssembly,
                    consumableStatus), path);
            }
            else // 前回情報を消す
            {
                Win32.WritePrivateProfileString("PadAssembly", null, null, path);
            }

            consumableStatus = GetMibInfoConsumableStatus(
                inv.Inventory.invConsumable.PickRoller,
                inv.Inventory.invConsumable.PickRollerStatus);
            if (consumableStatus != FMMibInfoDef.FMMibInfoConsumableStatus.Nothing)
            {
                Win32.WritePrivateProfileString("PickRoller", "Status",
                    ((int)consumableStatus).ToString(), path);
                Win32.WritePrivateProfileString("PickRoller", "Descr", GetMibInfoConsumableDescr(AMConsumableType.PickRoller,
                    consumableStatus), path);
            }
            else
            {
                Win32.WritePrivateProfileString("PickRoller", null, null, path);
            }

            consumableStatus = GetMibInfoConsumableStatus(
                inv.Inventory.invConsumable.BrakeRoller,
                inv.Inventory.invConsumable.BrakeRollerStatus);
            if (consumableStatus != FMMibInfoDef.FMMibInfoConsumableStatus.Nothing)
            {
                Win32.WritePrivateProfileString("BrakeRoller", "Status",
                    ((int)consumableStatus).ToString(), path);
                Win32.WritePrivateProfileString("BrakeRoller", "Descr", GetMibInfoConsumableDescr(AMConsumableType.BrakeRoller,
                    consumableStatus), path);
            }
            else
            {
                Win32.WritePrivateProfileString("BrakeRoller", null, null, path);
            }

            consumableStatus = GetMibInfoConsumableStatus(
                inv.Inventory.invConsumable.SeparatorRoller,
                inv.Inventory.invConsumable.SeparatorRollerStatus);
            if (consumableStatus != FMMibInfoDef.FMMibInfoConsumableStatus.Nothing)
            {
                Win32.WritePrivateProfileString("SeparatorRoller", "Status",
                    ((int)consumableStatus).ToString(), path);
                Win32.WritePrivateProfileString("SeparatorRoller", "Descr", GetMibInfoConsumableDescr(AMConsumableType.SeparatorRoller,
                    consumableStatus), path);
            }
            else
            {
                Win32.WritePrivateProfileString("SeparatorRoller", null, null, path);
            }
            // The cartridge section is written from its status alone, since no counter is checked.
            // If the status matches none of the cases, consumableStatus keeps the value left by
            // the separator-roller block.
            if (inv.Inventory.invConsumable.PrintCartridgeType != AMPrintCartridgeType.Nothing)
            {
                switch (inv.Inventory.invConsumable.PrintCartridgeStatus)
                {
                    case AMConsumableStatus.Normal:
                        consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Normal;
                        break;
                    case AMConsumableStatus.Warning:
                        consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Warning;
                        break;
                    case AMConsumableStatus.Danger:
                        consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Danger;
                        break;
                }
                Win32.WritePrivateProfileString("PrintCartridge", "Status", ((int)consumableStatus).ToString(), path);
                Win32.WritePrivateProfileString("PrintCartridge", "Descr", GetMibInfoConsumableDescr(AMConsumableType.PrintCartridge,
                    consumableStatus), path);
            }
            else
            {
                Win32.WritePrivateProfileString("PrintCartridge", null, null, path);
            }
            // 動作状態
            AMScannerAction status = GetScannerAction(inv.status);
            WriteMibInfoOperatingStatus(status);

            // 通し枚数
            int totalThroughput = 0;

            // -1 counters are written as 0, so readers of the ini file never see -1.
            if (inv.Inventory.invBase.TotalThroughput != -1)
            {
                totalThroughput = inv.Inventory.invBase.TotalThroughput;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "AdfTotalThroughput",
                totalThroughput.ToString(), path);
            int fbTotalThroughput = 0;
            if (inv.Inventory.invBase.FbTotalThroughput != -1)
            {
                fbTotalThroughput = inv.Inventory.invBase.FbTotalThroughput;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "FbTotalThroughput",
                fbTotalThroughput.ToString(), path);
            int rtTotalThroughput = 0;
            if (inv.Inventory.invBase.RtTotalThroughput != -1)
            {
                rtTotalThroughput = inv.Inventory.invBase.RtTotalThroughput;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "RtTotalThroughput",
                rtTotalThroughput.ToString(), path);

            // バージョン
            AMUpdateModuleInfo updateInfo = null;
            string softVersion = string.Empty;

            updateInfo = inv.Inventory.invUpdate.GetUpdateModuleInfo((int)AMReleaseType.Firm);
            if (updateInfo != null)
            {
                softVersion = updateInfo.UpdateVL;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "FirmwareVersion",
                softVersion, path);

            WriteMibInfoErrorStatus();
            trace.Info(FUNC, "End.");
        }


        /// <summary>
        /// 動作状態更新
        /// </summary>
        /// <param name="scannerAction">状態</param>
        public void WriteMibInfoOperatingStatus(AMScannerAction scannerAction)
        {
            string FUNC = "FMClientInfo.WriteMibInfoOperatingStatus";
            trace.Info(FUNC, String.Format("Start.scannerAction={0}", scannerAction));
            string path = FMACommonLib.GetAgentCommonAppLocation() + "FMMibInfo.ini";
            FMMibInfoDef.FMMibInfoOperatingStatus type;
            switch (scannerAction)
            {
            case AMScannerAction.PowerOff:
                type = FMMibInfoDef.FMMibInfoOperatingStatus.PowerOff;
                break;
            case AMScannerAction.Login:
                type = FMMibInfoDef.FMMibInfoOperatingStatus.Login;
                break;
            default:
                type = FMMibInfoDef.FMMibInfoOperatingStatus.Unknown;
                break;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "OperatingStatus", ((int)type).ToString(), path);
            trace.Info(FUNC, "End.");
        }

        /// <summary>
        /// 動作状態更新(イベント種別付き)
        /// </summary>
        /// <param name="scannerAction">状態</param>
        /// <param name="eventType">更新契機のイベント種別</param>
        public void WriteMibInfoOperatingStatus(AMScannerAction scannerAction, FMScannerEventType eventType)
        {
            trace.Info("FMClientInfo.WriteMibInfoOperatingStatus", String.Format("eventType={0}", eventType));
            WriteMibInfoOperatingStatus(scannerAction);
        }
        /// <summary>
        /// 消耗品状態判定処理
        /// </summary>
        /// <param name="consumableCount">消耗品使用回数</param>
        /// <param name="status">消耗品状態</param>
        /// <returns>FMMibInfoConsumableStatus</returns>
        private FMMibInfoDef.FMMibInfoConsumableStatus GetMibInfoConsumableStatus(int consumableCount, AMConsumableStatus status)
        {
            string FUNC = "FMClientInfo.GetMibInfoConsumableStatus";
            trace.Info(FUNC, String.Format("Start. consumableCount={0:d},status={1:d}", consumableCount, (int)status));
            FMMibInfoDef.FMMibInfoConsumableStatus consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            if (consumableCount != -1)
            {
                switch (status)
                {
                case AMConsumableStatus.Normal:
                    consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Normal;
                    break;
                case AMConsumableStatus.Warning:
                    consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Warning;
                    break;
                case AMConsumableStatus.Danger:
                    consumableStatus = FMMibInfoDef.FMMibInfoConsumableStatus.Danger;
                    break;
                }
            }
            trace.Info(FUNC, String.Format("End. consumableStatus={0:d}", consumableStatus));
            return consumableStatus;
        }
        /// <summary>
        /// 消耗品メッセージ取得処理
        /// </summary>
        /// <param name="type">消耗品の種類</param>
        /// <param name="status">FMMibInfoConsumableStatus</param>
        /// <returns>メッセージ</returns>
        private string GetMibInfoConsumableDescr(AMConsumableType type, FMMibInfoDef.FMMibInfoConsumableStatus status)
        {
            string FUNC = "FMClientInfo.GetMibInfoConsumableDescr";
            trace.Info(FUNC, String.Format("Start. consumableCount={0:d},status={1:d}", (int)type, (int)status));
            string descr = String.Empty;
            switch (type)
            {
            case AMConsumableType.PadAssembly:
                descr = "PAD ASSY";
                break;
            case AMConsumableType.PickRoller:
                descr = "PICK ROLLER";
                break;
            case AMConsumableType.BrakeRoller:
                descr = "Brake Roller";
                break;
            case AMConsumableType.SeparatorRoller:
                descr = "Separator Roller";
                break;
            case AMConsumableType.PrintCartridge:
                descr = "Print Cartridge";
                break;
            }
            switch (status)
            {
            case FMMibInfoDef.FMMibInfoConsumableStatus.Normal:
                descr += " Normal";
                break;
            case FMMibInfoDef.FMMibInfoConsumableStatus.Warning:
                descr += " Replace soon";
                break;
            case FMMibInfoDef.FMMibInfoConsumableStatus.Danger:
                descr += " Replace now";
                break;
            }
            trace.Info(FUNC, String.Format("End. descr={0}", descr));
            return descr;
        }
        /// <summary>
        /// エラー状態更新
        /// </summary>
        public void WriteMibInfoErrorStatus()
        {
            string FUNC = "FMClientInfo.WriteMibInfoErrorStatus";
            trace.Info(FUNC, "Start.");
            String path = FMACommonLib.GetAgentCommonAppLocation() + "FMMibInfo.ini";
            // The same 1024-character buffer is reused for each read. Each GetPrivateProfileString
            // call rewrites it with the value or with the empty default.
            StringBuilder readValue = new StringBuilder(1024);
            string readStr = string.Empty;
            
            // パッド状態読み込み
            FMMibInfoDef.FMMibInfoConsumableStatus conStatusPad = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            Win32.GetPrivateProfileString("PadAssembly", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                conStatusPad = (FMMibInfoDef.FMMibInfoConsumableStatus)int.Parse(readStr);
            }
            // ピックローラ状態読み込み
            FMMibInfoDef.FMMibInfoConsumableStatus conStatusPick = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            Win32.GetPrivateProfileString("PickRoller", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                conStatusPick = (FMMibInfoDef.FMMibInfoConsumableStatus)int.Parse(readStr);
            }
            // ブレーキローラ状態読み込み
            FMMibInfoDef.FMMibInfoConsumableStatus conStatusBrake = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            Win32.GetPrivateProfileString("BrakeRoller", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                conStatusBrake = (FMMibInfoDef.FMMibInfoConsumableStatus)int.Parse(readStr);
            }
            // セパレータローラ状態読み込み
            FMMibInfoDef.FMMibInfoConsumableStatus conStatusSeparator = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            Win32.GetPrivateProfileString("SeparatorRoller", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                conStatusSeparator = (FMMibInfoDef.FMMibInfoConsumableStatus)int.Parse(readStr);
            }
            // インクカートリッジ状態読み込み
            FMMibInfoDef.FMMibInfoConsumableStatus conStatusCartridge = FMMibInfoDef.FMMibInfoConsumableStatus.Nothing;
            Win32.GetPrivateProfileString("PrintCartridge", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                conStatusCartridge = (FMMibInfoDef.FMMibInfoConsumableStatus)int.Parse(readStr);
            }


            FMMibInfoDef.FMMibInfoTrapEventStatus trapStatus = FMMibInfoDef.FMMibInfoTrapEventStatus.Info;
            Win32.GetPrivateProfileString("TrapEvent", "Status",
                String.Empty, readValue, (UInt32)readValue.Capacity, path);
            readStr = readValue.ToString();
            if (!String.IsNullOrEmpty(readStr))
            {
                trapStatus = (FMMibInfoDef.FMMibInfoTrapEventStatus)int.Parse(readStr);
            }
            FMMibInfoDef.FMMibInfoErrorStatus errorStatus = FMMibInfoDef.FMMibInfoErrorStatus.Nothing;
            if ((int)conStatusPad >= (int)FMMibInfoDef.FMMibInfoConsumableStatus.Warning ||
                (int)conStatusPick >= (int)FMMibInfoDef.FMMibInfoConsumableStatus.Warning ||
                (int)conStatusBrake >= (int)FMMibInfoDef.FMMibInfoConsumableStatus.Warning ||
                (int)conStatusSeparator >= (int)FMMibInfoDef.FMMibInfoConsumableStatus.Warning ||
                (int)conStatusCartridge >= (int)FMMibInfoDef.FMMibInfoConsumableStatus.Warning ||
                (int)trapStatus >= (int)FMMibInfoDef.FMMibInfoTrapEventStatus.Warning)
            {
                errorStatus = FMMibInfoDef.FMMibInfoErrorStatus.ErrorOccured;
            }
            Win32.WritePrivateProfileString("ScannerInfo", "ErrorStatus", ((int)errorStatus).ToString(), path);
            trace.Info(FUNC, "End.");
        }

        /// <summary>
        /// トラップイベント更新処理
        /// </summary>
        /// <param name="logType">ログ種類</param>
        /// <param name="occurredDatetime">発生日時</param>
        /// <param name="detailCode">詳細コード</param>
        /// <param name="descr">メッセージ内容</param>
        public void WriteMibInfoTrapEvent(String logType, System.DateTime occurredDatetime, 
            string detailCode, string descr)
        {
            string FUNC = "FMClientInfo.WriteMibInfoTrapEvent";
            trace.Info(FUNC, String.Format("Start. logType={0},occurredDatetime={1},detailCode={2},descr={3}",
                logType, occurredDatetime, detailCode, descr));
            String path = FMACommonLib.GetAgentCommonAppLocation() + "FMMibInfo.ini";
            Win32.WritePrivateProfileString("TrapEvent", "Status",
                ((int)ConvertLogTypeToFMMibInfoTrapEventStatus(logType)).ToString(), path);
            Win32.WritePrivateProfileString("TrapEvent", "Datetime",
                occurredDatetime.ToString("yyyy/MM/dd HH:mm:ss"), path);
            Win32.WritePrivateProfileString("TrapEvent", "DetailCode", detailCode, path);
            Win32.WritePrivateProfileString("TrapEvent", "Descr", descr, path);
            WriteMibInfoErrorStatus();
            trace.Info(FUNC, "End.");
        }

        /// <summary>
        /// ログ種類変換処理
        /// </summary>
        /// <param name="logType">ログ種類</param>
        ///  <returns>FMMibInfoTrapEventStatus</returns>
        private FMMibInfoDef.FMMibInfoTrapEventStatus ConvertLogTypeToFMMibInfoTrapEventStatus(String logType)
        {
            FMMibInfoDef.FMMibInfoTrapEventStatus status = FMMibInfoDef.FMMibInfoTrapEventStatus.Error;
            switch (logType)
            {
                case "Error":
                    status = FMMibInfoDef.FMMibInfoTrapEventStatus.Error;
                    break;
                case "Warning":
                    status = FMMibInfoDef.FMMibInfoTrapEventStatus.Warning;
                    break;
                case "Information":
                    status = FMMibInfoDef.FMMibInfoTrapEventStatus.Info;
                    break;
                default:
                    status = FMMibInfoDef.FMMibInfoTrapEventStatus.Error;
                    break;
            }
            return status;
        }

        /// <summary>
        /// トラップイベントクリア処理
        /// </summary>
        public void ClearMibInfoTrapEvent()
        {
            string FUNC = "FMClientInfo.ClearMibInfoTrapEvent";
            trace.Info(FUNC, "Start.");
            String path = FMACommonLib.GetAgentCommonAppLocation() + "FMMibInfo.ini";
            Win32.WritePrivateProfileString("TrapEvent", null, null, path);
            WriteMibInfoErrorStatus();
            trace.Info(FUNC, "End.");
        }

        #endregion
        #region マルチスキャナ関連処理

        /// <summary>
        /// スキャナ情報メール送信依頼の判定
        /// </summary>
        /// <param name="inventory">スキャナ情報</param>
        private void CheckSendMailScannerInfo(FMInternalInventory inventory)
        {
            string FUNC = "FMClientInfo.CheckSendMailScannerInfo";
            trace.Info(FUNC, "Start.");

            FMAUserSettingXml userXml = new FMAUserSettingXml(trace);
            if(!userXml.MailNotification_MailNotifyControl)
            {
                // 全体の通知設定がOFFの場合は、通知先毎のスキャナ情報通知は行わない
                trace.Info(FUNC, "End. MailNotification is false.");
                return;
            }

            string[] mailAddressList = userXml.MailNotification_ToMailAddress;
            foreach (string mailAddress in mailAddressList)
            {
                trace.Info(FUNC, string.Format("MailAddress={0}", mailAddress));
                SendScannerInfoMailSettings sendScannerInfo = userXml.GetSendScannnerInfoMailSettings(mailAddress);
                if (!sendScannerInfo.sendScannerInfo)
                {
                    // このメールアドレスに対しては、スキャナ情報通知を行わない
                    trace.Info(FUNC, "Continue. SendScannerInfo is false.");
                    continue;
                }

                if (sendScannerInfo.triggerType == FMSendMailTriggerType.DateTrigger)
                {
                    // 日付トリガー
                    System.DateTime dateSendInventory = inventory.Inventory.invBase.SendInventoryDateTime;
                    System.DateTime dateSend = dateSendInventory.Date; // 今日の日付け
                    System.DateTime dateNotify = System.DateTime.Parse(
                        string.IsNullOrEmpty(sendScannerInfo.nextNotifyDatetime)? sendScannerInfo.notifyStartDate : sendScannerInfo.nextNotifyDatetime );
                    dateNotify = dateNotify.Date; // 通知日
                    trace.Info(FUNC, string.Format("dateNotify={0},dateSendInventory={1}",
                        dateNotify.ToString(), dateSend.ToString()));
                    if (dateSend < dateNotify)
                    {
                        trace.Info(FUNC, "Do not reach date trigger.");
                        continue;
                    }

                    // Under Hijri or Buddhist calendar settings the next date is written in UTC
                    // with the invariant culture. This way the ISO-like string parses back with
                    // the Gregorian calendar on the next call.
                    if (AMUtil.IsHijra() || AMUtil.IsBuddhist())
                    {
                        sendScannerInfo.nextNotifyDatetime = FMACommonLib.GetNextScheduleDate(trace,
                            System.DateTime.Parse(sendScannerInfo.notifyStartDate, CultureInfo.InvariantCulture),
                            sendScannerInfo.dateInterval, false).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        sendScannerInfo.nextNotifyDatetime = FMACommonLib.GetNextScheduleDate(trace,
                            System.DateTime.Parse(sendScannerInfo.notifyStartDate),
                            sendScannerInfo.dateInterval, false).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK");
                    }
                    
                    userXml.SetSendScannnerInfoMailSettings(sendScannerInfo);
                }
                else
                {
                    // 枚数トリガー
                    int total = GetTotalNumberOfScans(inventory.Inventory);
                    if (total == -1)
                    {
                        // 未接続扱い
                        trace.Info(FUNC, "Scanner is not connected.");
                        continue;
                    }
                    int nextTrigger = sendScannerInfo.lastNotifyThroughput + sendScannerInfo.scanInterval;
                    trace.Info(FUNC, string.Format("NotifyThroughput={0},InventoryTotalThroughput={1}",nextTrigger, total));
                    if (total >= nextTrigger)
                    {
                        // 通知枚数に到達している場合は通知する
                        sendScannerInfo.lastNotifyThroughput = nextTrigger;
                        userXml.SetSendScannnerInfoMailSettings(sendScannerInfo);
                    }
                    else
                    {
                        trace.Info(FUNC, "Do not reach scan trigger.");
                        continue;
                    }
                }

                SendMailScannerInfo mailScannerInfo = new SendMailScannerInfo();
                mailScannerInfo.MailAddress = mailAddress;
                mailScannerInfo.Inventory = inventory.Inventory;
                mailScannerInfo.ScannerAction = GetScannerAction(inventory.status);

                TaskInfo task = new TaskInfo();
                task.TaskData = mailScannerInfo.Export();
                FMOperateReqFile fmorf = new FMOperateReqFile( this.trace);
                fmorf.RequestTask( FMOperateReqFile.FuncType.SendMailScannerInfo, 0, task);
            }
            trace.Info(FUNC, "End : Success.");
        }

        /// <summary>
        /// Adds the ADF, flatbed and return counters, skipping any that are -1. It gives -1 only
        /// when all three are -1. Example: 1000, -1 and 20 give 1020.
        /// </summary>
        public int GetTotalNumberOfScans(AMInventory inventory)
        {
            int adf = inventory.invBase.TotalThroughput;
            int fb = inventory.invBase.FbTotalThroughput;
            int rt = inventory.invBase.RtTotalThroughput;
            if (adf == -1 && fb == -1 && rt == -1)
            {
                return -1;
            }
            int total = 0;
            if (adf != -1)
            {
                total += adf;
            }
            if (fb != -1)
            {
                total += fb;
            }
            if (rt != -1)
            {
                total += rt;
            }
            return total;
        }

        /// <summary>
        /// 非対応のバージョンが存在する場合、ドライババージョン不一致の通知を依頼する
        /// </summary>
        /// <param name="inv">スキャナ情報</param>
        private void CheckNotifyNotSupportStatus(FMInternalInventory inv)
        {
            string FUNC = "FMClientInfo.CheckNotifyNotSupportStatus";
            trace.Info(FUNC,"Start.");
            if (inv.Inventory.invUpdate.GetNotSupportUpdateModuleInfo().Count != 0)
            {
                trace.Detail(FUNC,"Not Support Exists.");

                ScannerEventLogInfo data = new ScannerEventLogInfo();
                data.EventType = EVENT_TYPE.EVENT_NOTSUPPORT;
                data.Inventory = inv.Inventory;
                TaskInfo task = new TaskInfo();
                task.TaskData = data.Export();
                FMOperateReqFile fmorf = new FMOperateReqFile(trace);
                fmorf.RequestTask(FMOperateReqFile.FuncType.NotifySupportStatus, 0, task);
            }

            trace.Info(FUNC, "End.");
        }
        #endregion
        #region 更新判定
        /// <summary>
        /// Agentの更新中かどうかを判定します。
        /// </summary>
        /// <returns>
        /// true:更新中　false:更新中でない
        /// </returns>
        private bool IsUpdating()
        {
            string FUNC = "FMClientInfo.IsUpdating";
            trace.Info(FUNC, "Start.");
            if (IsMsiRunning() && FMACommonLib.ExistUpdateProc())
            {
                // ミューテックスのオープンに成功していて、プロセスが存在している場合は実行中と判定。
                trace.Info(FUNC, "End: Is Updating. Result = True");
                return true;
            }
            trace.Info(FUNC, "End: Result = false");
            return false;
        }
        /// <summary>
        /// インストーラ（MSI）が動作中かを判定します。
        /// </summary>
        /// <returns>
        /// 判定結果。
        /// <para>true:動作中　false:未動作</para>
        /// </returns>
        private bool IsMsiRunning()
        {
            string FUNC = "FMClientInfo.IsMsiRunning";
            trace.Info(FUNC, "Start.");

            try
            {
                Mutex msiMutex = Mutex.OpenExisting("Global\\_MSIExecute");
                msiMutex.Close();
                trace.Info(FUNC, "Msi is Runnging.");
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                trace.Warning(FUNC, "catch WaitHandleCannotBeOpenedException. MSI Mutex is not openned. Result False.");
                return false;
            }
            catch (Exception e)
            {
                trace.Exception(FUNC, e);
                trace.Warning(FUNC, "Error Ignore. Result False.");
                return false;
            }
        }
        #endregion
        #region PSIP処理
        /// <summary>
        /// PSIPNetのスキャナ状態を取得
        /// </summary>
        /// <returns>PSIPNetのスキャナ状態</returns>
        public int GetPSIPNetScannerStatus()
        {
            FMInventoryFTSC ftsc = new FMInventoryFTSC(trace);
            return ftsc.GetPSIPNetScannerStatus();
        }
        #endregion

    }
}
