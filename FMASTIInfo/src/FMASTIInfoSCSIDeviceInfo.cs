/*
 * Collects supported scanners reachable through a SCSI controller, using WMI. GetDeviceInfo resets
 * the list, asks FMASTIInfoWMI whether an available SCSI controller exists, fetches device
 * captions and keeps each match returned by FMASTIInfoSupportScanner. Afterward DeviceList reads
 * null when no controller or no captions were found, and an empty list when captions existed but
 * none matched or an exception came after the list was made. Otherwise it holds the matches.
 * Exceptions are logged and not rethrown.
 */
using System;
using System.Collections.Generic;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// SCSIデバイス情報を取得するクラス。
    /// </summary>
    class FMASTIInfoSCSIDeviceInfo
    {
        private List<FMASTIInfoSupportScannerInfo> deviceSCSIList;

        /// <summary>
        /// 指定したスキャナー情報を取得する
        /// </summary>
        internal List<FMASTIInfoSupportScannerInfo> DeviceList
        {
            get
            {
                return deviceSCSIList;
            }
        }

        internal void GetDeviceInfo()
        {
            string funcName = "FMASTIInfoSCSIMain.GetDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            try
            {
                // Reset first so that an early return or early exception never leaves results from
                // a previous call visible.
                deviceSCSIList = null;

                //必要な情報を取得するクラスをインスタンス化する。
                FMASTIInfoWMI objWmi = new FMASTIInfoWMI();

                //SCSIドライバーの状態を確認する。
                if (!objWmi.CheckSCSIDriverStatus())
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : SCSI Driver is Disabled or Not Installed.");
                    // Returns with deviceSCSIList left null, so no list from an earlier call is
                    // kept.
                    return;
                }

                //SCSRデバイスリストを取得する。
                List<string> scsiList = objWmi.GetScannerNameFromDeviceName();

                //取得したリストがない場合
                if (scsiList == null || scsiList.Count == 0)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : Device List is NULL or Nothing.");
                    return;
                }

                //スキャナー情報を取得する
                FMASTIInfoSupportScanner objScanner = new FMASTIInfoSupportScanner();

                deviceSCSIList = new List<FMASTIInfoSupportScannerInfo>();
                FMASTIInfoSupportScannerInfo infoSupportScanner = null;
                foreach (string devicename in scsiList)
                {
                    if (!string.IsNullOrEmpty(devicename))
                    {
                        // A null result is dropped. The loop does not remove duplicates, so two
                        // devices with the same caption that both match add two entries.
                        infoSupportScanner = objScanner.SearchSupportScannerFromDeviceName(devicename);
                        if (infoSupportScanner != null)
                        {
                            deviceSCSIList.Add(infoSupportScanner);
                        }
                    }
                }

                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, ex.Message);
                //エラーの場合、作成したデバイス一覧情報をクリアする。
                if (deviceSCSIList != null)
                {
                    // Clearing instead of nulling means a failure after the list was created shows
                    // up as an empty list, while a failure before that leaves null.
                    deviceSCSIList.Clear();
                }
            }
        }
    }
}
