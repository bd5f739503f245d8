/*
 * Runs two WMI queries against the local root\CIMV2 namespace. CheckSCSIDriverStatus reports true
 * as soon as one Win32_SCSIController whose Availability equals 3 has a non-empty Name, and false
 * otherwise. GetScannerNameFromDeviceName collects the Caption of every CIM_LogicalDevice whose
 * Status is OK, empty or null; the query is not limited to SCSI devices. Both methods log any
 * exception raised inside their try block and fall back to false or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// WMIから情報を取得するクラス。
    /// </summary>
    class FMASTIInfoWMI
    {
        /// <summary>
        /// SCSIドライバーの状態が正常かを確認する。
        /// </summary>
        /// <returns>状態が正常である場合はTrue、異常である場合はFalse。</returns>
        public bool CheckSCSIDriverStatus()
        {
            string funcName = "FMASTIInfoWMI.CheckSCSIDriverStatus";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            try
            {
                //WMIで「SCSIドライバ」を検索する。
                ManagementScope scope = new ManagementScope(@"\ROOT\CIMV2");
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_SCSIController Where Availability=3");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection collection = searcher.Get();

                string strController = string.Empty;
                //総数分ループする
                foreach (ManagementObject devBase in collection)
                {
                    strController = devBase["Name"].ToString();
                    if (!string.IsNullOrEmpty(strController))
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: SCSI Driver Found. Name = " + strController);
                        // Returns at the first controller with a non-empty Name; later controllers
                        // are not examined.
                        return true;
                    }

                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Next Search...");
                }
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : Not Found.");

                //検索してもSCSIドライバが見つからなかった
                return false;
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, ex.Message);
                // A WMI failure is reported the same way as finding no controller, so callers
                // cannot tell the two apart.
                return false;
            }
        }

        /// <summary>
        /// SCSIデバイスのリストを取得する。
        /// </summary>
        /// <returns>取得したSCSIデバイスリスト。</returns>
        public List<string> GetScannerNameFromDeviceName()
        {
            string funcName = "FMASTIInfoWMI.GetScannerNameFromDeviceName";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            // Created before the try so the method returns a list, never null, even when the query
            // fails.
            List<string> devicelist = new List<string>();

            try
            {
                ManagementScope scope = new ManagementScope(@"\ROOT\CIMV2");
                
                //SCSI情報を全て取得する
                ObjectQuery query = new ObjectQuery("Select * From CIM_LogicalDevice Where (Status='OK' or Status='' or Status=Null)");

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection collection = searcher.Get();

                string strDirver = string.Empty;
                //総数分ループする
                foreach (ManagementObject devSCSI in collection)
                {
                    // A device whose Caption is null yields an empty string here and is skipped.
                    strDirver = Convert.ToString(devSCSI["Caption"]);
                    if (!string.IsNullOrEmpty(strDirver))
                    {
                        devicelist.Add(strDirver);
                    }
                }
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, ex.Message);
                //使用しているListをクリアする
                if (devicelist != null)
                {
                    // A failure partway through enumeration discards the names already collected,
                    // so the caller gets an empty list rather than a partial one.
                    devicelist.Clear();
                }
            }
            
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
            return devicelist;
        }
    }
}
