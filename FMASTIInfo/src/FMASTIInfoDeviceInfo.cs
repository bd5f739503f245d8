/*
 * Enumerates imaging devices through the Still Image (STI) COM interface and keeps a list of
 * scanner records. GetDeviceInfo creates the STI object and asks it for the device array twice. It
 * walks the native array entry by entry and passes each scanner entry's description, lowercased
 * vendor and hardware configuration to CreateDeviceInfo, which fills one
 * FMASTIInfoDeviceScannerInfo. The list lives in deviceList and is read through DeviceList: it is
 * null until GetDeviceInfo builds one, and a no-device result clears it. COM failures other than
 * the no-device code surface as FMAException, and a finally block frees the native array buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// デバイス情報を格納するクラス。
    /// </summary>
    class FMASTIInfoDeviceInfo
    {
        #region メンバー変数

        /// <summary>
        /// デバイス情報のリスト
        /// </summary>
        private List<FMASTIInfoDeviceScannerInfo> deviceList;

        #endregion

        #region プロパティ

        /// <summary>
        /// 取得したデバイス情報リストを取得する。
        /// </summary>
        internal List<FMASTIInfoDeviceScannerInfo> DeviceList
        {
            // Returns the field itself, not a copy. It is null before the first successful
            // GetDeviceInfo. A reference a caller already holds is emptied if a later call hits
            // the no-device case (Clear), but keeps its old entries if a later call builds a new
            // list.
            get
            {
                return deviceList;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Windows HAL内部のスキャナー情報取得しスキャナー情報を取得する。
        /// </summary>
        internal void GetDeviceInfo()
        {
            string funcName = "FMASTIInfoDeviceInfo.GetDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            int deviceCount = 0;
            // Holds the buffer address as a 64-bit number so per-entry byte offsets can be added
            // to it whether the process is 32- or 64-bit.
            long deviceAddress = 0;
            FMASTIInfoWin32.IStillImage fmasStill = null;
            IntPtr fmasBuffPtr = IntPtr.Zero;
            // Created up front because its GetType() supplies the target type for
            // Marshal.PtrToStructure inside the loop.
            FMASTIInfoWin32.STI_DEVICE_INFORMATIONW fmasStiInfo = new FMASTIInfoWin32.STI_DEVICE_INFORMATIONW();

            try
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Create STI Info.");
                // GetModuleHandleW(null) gives the handle of the module that started the process,
                // and the zero pointer in the last argument asks for no aggregating outer object.
                FMASTIInfoWin32.StiCreateInstanceW(FMASTIInfoWin32.GetModuleHandleW(null), FMASTIInfoWin32.STI_VERSION, out fmasStill, new IntPtr());
            }
            catch (COMException cex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, cex.Message);
                // Any COMException while creating the STI object becomes ScannerInfoAccessError,
                // and the method stops before any buffer is requested; deviceList keeps whatever
                // it held before.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ScannerInfoAccessError);
            }

            try
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Load Support Scanner List.");

                IntPtr tmpBufPtr = IntPtr.Zero;
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Call Win32API.GetDeviceList.");
                // The first call only reads the device count; the list it hands back is freed.
                fmasStill.GetDeviceList(0, 0, out deviceCount, ref tmpBufPtr);
                if (tmpBufPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(tmpBufPtr);
                    tmpBufPtr = IntPtr.Zero;
                }
                // The second call hands back a new buffer with the device entries, which is freed
                // below; deviceCount is read again at this point.
                fmasStill.GetDeviceList(0, 0, out deviceCount, ref fmasBuffPtr);
                deviceAddress = fmasBuffPtr.ToInt64();

                //フィールドの一覧取得
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Create Accessible Device Info List.");
                // A new list replaces the old one on every successful enumeration, so a scanner
                // found by an earlier call but gone now drops out.
                deviceList = new List<FMASTIInfoDeviceScannerInfo>();

                // The count from the second call bounds the loop; a count of zero leaves an empty
                // but non-null list.
                for (int device_num = 0; device_num < deviceCount; device_num++)
                {
                    // Entry i starts i structure sizes past the base address; with a 100-byte
                    // structure, entry 2 would start 200 bytes in. tmpBufPtr now points inside
                    // fmasBuffPtr's block and is not freed on its own.
                    tmpBufPtr = new IntPtr(deviceAddress + Marshal.SizeOf(typeof(FMASTIInfoWin32.STI_DEVICE_INFORMATIONW)) * device_num);
                    // Object(デバイスインフォメーション)をアンマネージド構造体に変換
                    fmasStiInfo = (FMASTIInfoWin32.STI_DEVICE_INFORMATIONW)Marshal.PtrToStructure(tmpBufPtr, fmasStiInfo.GetType());

                    //画像入力機の場合だけ処理を行う
                    if (FMASTIInfoWin32.HIWORD((int)fmasStiInfo.DeviceType) == FMASTIInfoWin32.StiDeviceTypeScanner)
                    {
                        // Only entries whose DeviceType, after HIWORD, equals StiDeviceTypeScanner
                        // get here; other device types are skipped without any log line.
                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Scanner is found.");

                        // The vendor text is lowercased once, here, so both the stored VendorName
                        // and the VendorType derived from it in CreateDeviceInfo see the lowercase
                        // form.
                        string strScannerVendor = fmasStiInfo.pszVendorDescription.ToLower();
                        FMASTIInfoDeviceScannerInfo getScannerInfo = null;

                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Vendor Name = " + strScannerVendor);
                        // The hardware configuration is cast to uint because
                        // STIPhysTypeToScannerType takes it in that form and maps it to the
                        // connection type.
                        getScannerInfo = CreateDeviceInfo(fmasStiInfo.pszDeviceDescription, strScannerVendor, (uint)fmasStiInfo.dwHardwareConfiguration);

                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Add Scanner Info.");
                        deviceList.Add(getScannerInfo);

                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Next Scanner Search...");
                    }
                }

                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : Normal.");

            }
            catch (COMException comex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, comex.ErrorCode + " " + comex.Message);

                // The no-device code is treated as an empty result rather than an error: the
                // method logs, clears any list it holds and returns normally.
                if (comex.ErrorCode == FMASTIInfoWin32.STI_E_NODEVICE)
                {
                    FMASTIInfoCommon.WriteErrorTraceLog(funcName, "Win32API.GetDeviceList: Result No Much.");
                    //過去に情報をとっていた場合は、クリアする
                    if (deviceList != null)
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Found Device List Clear.");
                        // If no list was ever built on this instance, deviceList stays null here
                        // rather than becoming empty.
                        deviceList.Clear();
                    }

                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : Device is Not found.");
                }
                else
                {
                    FMASTIInfoCommon.WriteErrorTraceLog(funcName, "Throw FMAException. Other ComException.");
                    // Exceptions of other types, such as those from PtrToStructure or
                    // CreateDeviceInfo, are not caught and leave the method unchanged; the finally
                    // block runs in every one of these cases.
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.ScannerInfoAccessError);
                }
            }
            finally
            {
                if (fmasBuffPtr != IntPtr.Zero)
                {
                    //メモリの開放
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Memory Free.");
                    // Frees the entry array from the second GetDeviceList call once, whether the
                    // loop finished, hit the no-device case or threw.
                    Marshal.FreeHGlobal(fmasBuffPtr);
                }
            }
        }

        /// <summary>
        /// デバイス情報からスキャナー情報を作成する。
        /// </summary>
        /// <param name="strScannerName">スキャナーの型番</param>
        /// <param name="strVenderName">スキャナーのベンダー</param>
        /// <param name="scannerConnection">スキャナーの接続方法</param>
        /// <returns>作成したスキャナー情報</returns>
        private FMASTIInfoDeviceScannerInfo CreateDeviceInfo(string strScannerName, string strVenderName, uint scannerConnection)
        {
            // Builds a new record on every call, so the result is never null and each entry in
            // deviceList is its own object.
            string funcName = "FMASTIInfoDeviceInfo.CreateDeviceInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            // The assignments below keep their order because ConvertToVendorType reads VendorName
            // back from this record; setting VendorType first would read that property before it
            // is assigned.
            FMASTIInfoDeviceScannerInfo getDeviceScanner = new FMASTIInfoDeviceScannerInfo();
            //スキャナーの型番設定
            getDeviceScanner.ScannerMachineName = strScannerName;
            //ベンダー名の設定
            getDeviceScanner.VendorName = strVenderName;
            //スキャナー接続方法の設定
            getDeviceScanner.ScannerType = FMASTIInfoCommon.STIPhysTypeToScannerType(scannerConnection);
            //ベンダーの種別の設定
            getDeviceScanner.VendorType = FMASTIInfoCommon.ConvertToVendorType(getDeviceScanner.VendorName);
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Get Vendor Info : Machine Name = " + getDeviceScanner.ScannerMachineName +
                " Vendor Name = " + getDeviceScanner.VendorName + " ScannerType = " + getDeviceScanner.ScannerType.ToString() +
                " Vendor Type = " + getDeviceScanner.VendorType);

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
            return getDeviceScanner;
        }

        #endregion
    }
}
