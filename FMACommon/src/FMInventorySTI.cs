/*
 * Finds out whether a supported scanner is attached and in what state, using Windows Still Image
 * (STI) and a helper executable. GetDeviceInfo runs FMASTIInfo.exe from the agent install folder
 * and maps its exit code to an FMASTIResult. The static CheckOffBusy and GetSTIDeviceName both
 * create an IStillImage instance and read the device list that STI allocates. They keep scanner
 * entries whose vendor description matches STI_VENDOR_NAME and that IsSupportedScanner accepts,
 * then free the list. IsSupportedScanner looks the model up in FMADeviceSettingXml, first under
 * the full lower-cased name and then with model suffixes stripped. An instance holds only the
 * trace object passed to its constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using jp.co.teldanex.AriesManager.AriesUtil;
using FMInventoryWin32 = jp.co.teldanex.fiscannerManager.Agent.FMASTIInfoWin32;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// STIを使用したデバイスインベントリ情報取得及び登録クライアントクラス
    /// </summary>
    public class FMInventorySTI
    {
        /// <summary>
        /// STIインベントリ情報取得及び登録クライアントクラス命令実行結果
        /// </summary>
        public enum FMASTICmdResult
        {
            /// <summary>
            /// These are the exit codes of FMASTIInfo.exe as GetDeviceInfo reads them. ERROR and
            /// NOTSUPPORT have no branch of their own and fall through to OfforNone.
            /// </summary>
            OK = 0,
            OTHERVENDOR = 1,  //他ベンダ接続
            NEEDMODULE = 2,   //モジュール要
            ERROR = -1,        //エラー(ドライバエラー)
            NOTSUPPORT = -2, //未サポートデバイス
            NOTFOUND = -3, //スキャナ未接続・電源OFF
        };

        /// <summary>
        /// STIインベントリ情報取得及び登録クライアントクラス実行結果
        /// </summary>
        public enum FMASTIResult
        {
            /// <summary>
            /// GetDeviceInfo produces only the first five members and never returns Error.
            /// </summary>
            OfforNone = 0,      //OFF or 電源断
            Online = 1,         //認識OK
            OnlineOtherVendor,  //他ベンダ
            OnlineNeedModule,   //スキャナ自体は認識できているが、モジュールアップデートが必要な機種
            Notfound,    //USB NG状態   
            Error       //Exception
        }

        private AMTrace trace;
        private const string FMASTIINFOEXENAME = @"FMASTIInfo.exe";

        /// <summary>
        /// デバイスクラス・ユーザ名の対応情報
        /// </summary>
        private struct FMADeviceInfo
        {
            /// <summary>
            /// デバイス名
            /// </summary>
            public string DeviceDesc;
            /// <summary>
            /// 認識デバイス名
            /// </summary>
            public string InternalName;
            /// <summary>
            /// xmlファイル名
            /// </summary>
            public string XmlAccessName;

            /// <summary>
            /// ハードウェア詳細
            /// </summary>
            public uint HwCfg;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="str1">Input String</param>
            /// <param name="str2">Input String 2</param>
            /// <param name="str3">Input String 3</param>
            /// <param name="ul1">Input uint</param>
            public FMADeviceInfo(string str1, string str2, string str3, uint ul1)
            {
                // CheckOffBusy fills these with the lower-cased device description, the STI
                // internal name later passed to CreateDevice, the lower-cased XML model name and
                // the hardware configuration word from the device list.
                DeviceDesc = str1;
                InternalName = str2;
                XmlAccessName = str3;
                HwCfg = ul1;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace">トレースファイル出力クラス</param>
        public FMInventorySTI(AMTrace trace)
        {
            // A null trace is refused here because every method in the class logs through it.
            if (trace == null)
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Trace not found.");
            }

            this.trace = trace;
        }


        /// <summary>
        /// デバイスのインベントリ取得
        /// </summary>
        /// <param name="productName">Agentの機種名</param>
        /// <param name="invType">Inventoryフラグ</param>
        /// <returns>FMASTIResult</returns>
		public FMASTIResult GetDeviceInfo(string productName, int invType)
        {
            string methodName = "FMInventorySTI.GetDeviceInfo";
            trace.Info(methodName, string.Format("Start. ProductName={0} InventoryType={1}", productName, invType));
            FMASTIResult retVal = FMASTIResult.OfforNone;
            // The helper must sit in the agent install folder. When it is absent the method
            // returns OfforNone without starting anything, the same value used for a timeout or an
            // unrecognised exit code.
            string execPath = System.IO.Path.Combine(FMACommonLib.GetAgentInstallLocation(), FMASTIINFOEXENAME);

            if (!System.IO.File.Exists(execPath))
            {
                trace.Info(methodName, "FMASTIInfo.exe is nothing.");
                return FMASTIResult.OfforNone;
            }

            try
            {
                // Time limit, in milliseconds, for the helper to exit.
                int exitTime = 10000;
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = execPath;
                    p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    p.StartInfo.CreateNoWindow = true;

                    if (!string.IsNullOrEmpty(productName))
                    {
                        // Arguments are set only when productName is non-empty, and invType always
                        // follows them. Example: a productName of Model "A" with invType 3 gives
                        // "Model \"A\"" 3, where the inner quotes are escaped with a backslash so
                        // the name stays one argument. With an empty productName no arguments are
                        // passed at all, not even invType.
                        p.StartInfo.Arguments = "\"" + productName.Replace("\"", "\\\"") + "\""; // 引数は半角スペースで何個でも追加可能
                        string tmpArgs = invType.ToString();
                        p.StartInfo.Arguments += " " + tmpArgs;
                        trace.Info(methodName, "Arguments=" + p.StartInfo.Arguments);
                    }

                    trace.Info(methodName, "Call FMASTIInfo.exe");
                    p.Start();
                    trace.Info(methodName, "Call FMASTIInfo.exe waiting. time=" + exitTime);

                    // WaitForExit returns false if the helper is still running after 10 seconds.
                    // ExitCode is read only on the true branch, because reading it from a running
                    // process throws.
                    if (p.WaitForExit(exitTime))
                    {
                        int ret = p.ExitCode;
                        trace.Info(methodName, "FMASTIInfo.exe finished. result=" + ret);

                        // Example: exit code 1 gives OnlineOtherVendor, 2 gives OnlineNeedModule
                        // and -3 gives Notfound. Codes -1 and -2, and any other code, give
                        // OfforNone.
                        if (ret == (int)FMASTICmdResult.OK)
                        {
                            retVal = FMASTIResult.Online;
                        }
                        else if (ret == (int)FMASTICmdResult.OTHERVENDOR)
                        {
                            retVal = FMASTIResult.OnlineOtherVendor;
                        }
                        else if (ret == (int)FMASTICmdResult.NOTFOUND)
                        {
                            retVal = FMASTIResult.Notfound;
                        }
                        else if (ret == (int)FMASTICmdResult.NEEDMODULE)
                        {
                            retVal = FMASTIResult.OnlineNeedModule;
                        }
                        else
                        {
                            retVal = FMASTIResult.OfforNone;
                        }
                    }
                    else // exitTimeでタイムアウト。
                    {
                        trace.Info(methodName, "Timeout.");
                        retVal = FMASTIResult.OfforNone; // タイムアウトは0扱い

                        // A failure to kill the helper is only logged, so the method still returns
                        // OfforNone.
                        try
                        {
                            trace.Info(methodName, "Try to kill FMASTIInfo.exe.");
                            p.Kill();
                            trace.Info(methodName, "Finished to kill FMASTIInfo.exe.");
                        }
                        catch (Exception ex)
                        {
                            trace.Info(methodName, "This isn't error.");
                            trace.Exception(methodName, ex);
                        }
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception we)
            {
                trace.Error(methodName, "End : Win32Exception");
                trace.Exception(methodName, we);

                // A Win32Exception raised while starting or controlling the process is mapped by
                // native code: 2 becomes ScannerInfoAccessError, 5 becomes Internal, and any other
                // code is rethrown unchanged.
                if (we.NativeErrorCode == 2)
                {//FMASTIInfoが見当たらない場合
                    throw new FMAException
                                       (FMAExceptionType.Error,
                                        FMAExceptionCause.ScannerInfoAccessError);
                }
                else if (we.NativeErrorCode == 5)
                {//FMASTIInfo実行不能
                    throw new FMAException
                                       (FMAExceptionType.Error,
                                        FMAExceptionCause.Internal);
                }
                throw;
            }
            catch (FMAException fe)
            {
                trace.Error(methodName, "End : FMAException");
                trace.Exception(methodName, fe);
                throw;
            }

            trace.Info(methodName, "End : Success. status=" + retVal.ToString());
            return retVal;
        }

        /// <summary>
        /// Statusの参照とレディ状態を判定する
        /// </summary>
        /// <param name="stat">Statusの参照をエラーにした場合の返却値</param>
        /// <param name="trace">トレースファイル出力クラス</param>
        /// <returns>Scannerの状態</returns>
        internal static FMScannerStatus CheckOffBusy(FMClientInfoDef.FMFTSCStatus stat, AMTrace trace)
        {
            // Decides between Ready, Offline and Busy. The status passed in settles the answer
            // when it is ONLINE or ERROR. For any other status STI is inspected: no supported
            // scanner gives Offline, more than one gives Busy, and exactly one is tested by taking
            // and releasing a device lock.
            string methodName = "FMInventorySTI.CheckOffBusy";
            trace.Info(methodName, "Start. Status=" + stat.ToString());
            int nDevCnt = 0;
            string iconType = "";
            string xmlAccessName = "";
            ArrayList dInflist;
            FMScannerStatus retStatus = FMScannerStatus.UnKnown;
            FMInventoryWin32.IStiDevice instanceStiDevice = null;

            if (stat == FMClientInfoDef.FMFTSCStatus.ONLINE)
            { // 要求時のステータスが正常の場合はReady
                trace.Info(methodName, "End : Status=" + FMScannerStatus.Ready.ToString());
                return FMScannerStatus.Ready;
            }

            if (stat == FMClientInfoDef.FMFTSCStatus.ERROR)
            { // ドライバエラーの場合は、Readyではないので、後続処理は無し。
                trace.Info(methodName, "End : Status=" + FMScannerStatus.Offline.ToString());
                return FMScannerStatus.Offline;
            }

            dInflist = new ArrayList();

            //デバイス一覧システム割当メモリ解放用
            FMInventoryWin32.IStillImage stillImg = null;

            // STI allocates the device list and writes its address here. The finally block frees
            // it with LocalFree whenever it is non-zero, on success and on failure alike.
            IntPtr ppDeviceList = IntPtr.Zero;
            FMInventoryWin32.STI_DEVICE_INFORMATIONW stDevInfo = new FMInventoryWin32.STI_DEVICE_INFORMATIONW();

            try
            {
                // A COMException while creating the STI instance becomes an FMAException with
                // ScannerInfoAccessError before any device list is requested.
                trace.Info(methodName, "Call StiCreateInstanceW.");
                // STIバージョン(Unicode)
                FMInventoryWin32.StiCreateInstanceW(FMInventoryWin32.GetModuleHandleW(null),
                                                   0x01000002u,
                                                   out stillImg, IntPtr.Zero);
            }
            catch (System.Runtime.InteropServices.COMException coe)
            {
                trace.Error(methodName, "End : COMException");
                trace.Exception(methodName, coe);
                throw new FMAException
                                    (FMAExceptionType.Error,
                                     FMAExceptionCause.ScannerInfoAccessError);
            }

            try
            {
                // Returns the entry count and one block of contiguous STI_DEVICE_INFORMATIONW
                // records.
                stillImg.GetDeviceList(0, 0, out nDevCnt, ref ppDeviceList);
                // The pointer is read as a 64-bit integer for the per-entry offset arithmetic
                // below.
                long pMem = ppDeviceList.ToInt64();
                trace.Info(methodName, "GetDeviceList result. ListPtr=" + pMem);

                // Each record sits at base + size × i. With a record size of S bytes, entry 2
                // starts at base + 2S.
                for (int i = 0; i < nDevCnt; i++)
                {
                    // スペースアドレス算出
                    IntPtr p = new IntPtr(pMem + (long)Marshal.SizeOf(typeof(FMInventoryWin32.STI_DEVICE_INFORMATIONW)) * i);
                    stDevInfo = (FMInventoryWin32.STI_DEVICE_INFORMATIONW)Marshal.PtrToStructure(p, stDevInfo.GetType());
                    trace.Info(methodName, "DeviceType=" + stDevInfo.ToString() + ", VendorDescription=" + stDevInfo.pszVendorDescription + ", DeviceDescription=" + stDevInfo.pszDeviceDescription);

                    // Only entries whose DeviceType high word equals StiDeviceTypeScanner go
                    // through the vendor and model checks.
                    if (FMInventoryWin32.HIWORD((int)stDevInfo.DeviceType) == (int)FMInventoryWin32.STI_DEVICE_TYPE.StiDeviceTypeScanner)
                    { // スキャナ以外は除外
                        String vendordesc = stDevInfo.pszVendorDescription.ToLower();

                        // The vendor text is lower-cased before an ordinal equality test, so it
                        // matches the lower-case STI_VENDOR_NAME whatever case STI reports.
                        if (vendordesc == FMClientInfoDef.STI_VENDOR_NAME)
                        {
                            xmlAccessName = "";

                            // purpose: Is supported scanner?
                            if (IsSupportedScanner(stDevInfo.pszDeviceDescription, ref xmlAccessName, ref iconType, trace))
                            {
                                // Description and XML name are stored lower-cased. The internal
                                // name is kept as reported because CreateDevice opens the device
                                // by it.
                                dInflist.Add(new FMADeviceInfo(stDevInfo.pszDeviceDescription.ToLower(), stDevInfo.szDeviceInternalName, xmlAccessName.ToLower(), stDevInfo.dwHardwareConfiguration));
                                trace.Detail(methodName, "Add list. entry=" + stDevInfo.szDeviceInternalName);
                            }
                        }
                    }
                }

                FMADeviceInfo devEntry = new FMADeviceInfo("", "", "", 0); //対象デバイスかどうか。

                // Zero matches give Offline. Several matches, handled in the final else, give Busy
                // without any lock test.
                if (dInflist.Count == 0)
                {
                    retStatus = FMScannerStatus.Offline;
                }
                else if (dInflist.Count == 1)
                {
                    devEntry = (FMADeviceInfo)dInflist[0];
                    // A hardware configuration of 4 is reported as Busy without opening the
                    // device.
                    if (devEntry.HwCfg == 4u)
                    {
                        retStatus = FMScannerStatus.Busy;
                    }
                    else
                    {
                        try
                        {
                            // If the lock can be taken and released, the scanner is reachable but
                            // was not reported ONLINE, so the result is Offline. A COMException
                            // from open, lock or unlock is treated as Busy.
                            stillImg.CreateDevice(devEntry.InternalName, 1u, out instanceStiDevice, null);
                            instanceStiDevice.LockDevice(1000);
                            instanceStiDevice.UnLockDevice();
                            retStatus = FMScannerStatus.Offline;
                            trace.Info(methodName, "Can get lock.");
                        }
                        catch (System.Runtime.InteropServices.COMException coe)
                        {
                            retStatus = FMScannerStatus.Busy;
                            trace.Info(methodName, "Failed to get lock. COMException");
                            trace.Exception(methodName, coe);
                        }
                        catch (Exception e)
                        {
                            // Other exceptions are classified by their HResult. Only the
                            // lock-violation code sets Busy; any other code leaves retStatus at
                            // its starting value, UnKnown.
                            System.Reflection.PropertyInfo p = e.GetType().GetProperty(
                                "HResult",
                                System.Reflection.BindingFlags.Instance |
                                System.Reflection.BindingFlags.NonPublic);

                            object oHResult = p.GetValue(e, new object[0]);
                            int hResult = (int)oHResult;

                            if (hResult == -2147024863) // 0x80070021 ロック違反
                            {
                                retStatus = FMScannerStatus.Busy;
                            }

                            trace.Info(methodName, "Failed to get lock. Exception");
                            trace.Exception(methodName, e);
                        }
                    }
                }
                else
                {
                    retStatus = FMScannerStatus.Busy;
                }
            }
            catch (System.Runtime.InteropServices.COMException aae)
            {
                trace.Exception(methodName, aae);
                // A COMException with this particular error code is logged and yields Offline. Any
                // other COMException, and every other exception from this block, is rethrown as an
                // FMAException with ScannerInfoAccessError.
                if (aae.ErrorCode == -2147023727) // 0x80070491
                {
                    trace.Info(methodName, "Above error isn't error.");
                    retStatus = FMScannerStatus.Offline;
                }
                else
                {
                    trace.Error(methodName, "End : COMException");
                    throw new FMAException
                                        (FMAExceptionType.Error,
                                         FMAExceptionCause.ScannerInfoAccessError);
                }
            }
            catch (System.Exception ae)
            {
                trace.Error(methodName, "End : Exception");
                trace.Exception(methodName, ae);
                throw new FMAException
                                    (FMAExceptionType.Error,
                                     FMAExceptionCause.ScannerInfoAccessError);
            }
            finally
            {
                if (ppDeviceList != IntPtr.Zero)
                {
                    FMInventoryWin32.LocalFree(ppDeviceList);
                }
            }
            trace.Info(methodName, "End : Status=" + retStatus.ToString());
            return retStatus;
        }

        /// <summary>
        /// STIのDevice名を全部取得する
        /// </summary>
        /// <param name="DevNameList">Device名称のリスト</param>
        /// <param name="trace">トレースファイル出力クラス</param>
        public static void GetSTIDeviceName(ArrayList DevNameList, AMTrace trace)
        {
            // Appends the STI description, in its original case, of each supported scanner from
            // the configured vendor to the caller's list. Unlike CheckOffBusy it does not throw
            // for STI failures. A COMException at creation, or any exception during enumeration,
            // is logged and the method returns, keeping whatever names were already added.
            string methodName = "FMInventorySTI.GetSTIDeviceName";
            trace.Info(methodName, "Start.");

            int nDevCnt = 0;
            string iconType = "";
            string xmlAccessName = "";

            //デバイス一覧システム割当メモリ解放用
            FMInventoryWin32.IStillImage stillImg = null;

            IntPtr ppDeviceList = IntPtr.Zero;
            FMInventoryWin32.STI_DEVICE_INFORMATIONW stDevInfo = new FMInventoryWin32.STI_DEVICE_INFORMATIONW();

            // ■STIで登録されているDevice名称を取得
            try
            {
                trace.Info(methodName, "Call StiCreateInstanceW.");
                FMInventoryWin32.StiCreateInstanceW(FMInventoryWin32.GetModuleHandleW(null),
                                                   0x01000002u,
                                                   out stillImg, IntPtr.Zero);
            }
            catch (System.Runtime.InteropServices.COMException coe)
            {
                trace.Error(methodName, "End : COMException");
                trace.Exception(methodName, coe);
                return;
            }

            try
            {
                // The enumeration, address calculation and vendor and model filters below follow
                // the same steps as CheckOffBusy.
                stillImg.GetDeviceList(0, 0, out nDevCnt, ref ppDeviceList);
                long pMem = ppDeviceList.ToInt64();
                trace.Info(methodName, "GetDeviceList result. ListPtr=" + pMem);

                for (int i = 0; i < nDevCnt; i++)
                {
                    // スペースアドレス算出
                    IntPtr p = new IntPtr(pMem + (long)Marshal.SizeOf(typeof(FMInventoryWin32.STI_DEVICE_INFORMATIONW)) * i);
                    stDevInfo = (FMInventoryWin32.STI_DEVICE_INFORMATIONW)Marshal.PtrToStructure(p, stDevInfo.GetType());
                    trace.Info(methodName, "DeviceType=" + stDevInfo.ToString() + ", VendorDescription=" + stDevInfo.pszVendorDescription + ", DeviceDescription=" + stDevInfo.pszDeviceDescription);

                    if (FMInventoryWin32.HIWORD((int)stDevInfo.DeviceType) == (int)FMInventoryWin32.STI_DEVICE_TYPE.StiDeviceTypeScanner)
                    {
                        String vendordesc = stDevInfo.pszVendorDescription.ToLower();

                        if (vendordesc == FMClientInfoDef.STI_VENDOR_NAME)
                        {
                            xmlAccessName = "";

                            // purpose: Is supported scanner?
                            if (IsSupportedScanner(stDevInfo.pszDeviceDescription, ref xmlAccessName, ref iconType, trace))
                            {
                                DevNameList.Add(stDevInfo.pszDeviceDescription);
                                trace.Info("Add List");
                            }
                        }
                    }
                }
            }
            catch (System.Exception ae)
            {
                trace.Info(methodName, "End : Exception");
                trace.Exception(methodName, ae);
                return;
            }
            finally
            {
                if (ppDeviceList != IntPtr.Zero)
                {
                    FMInventoryWin32.LocalFree(ppDeviceList);
                }
            }
        }

        /// <summary>
        /// 骨格が対応しているか判定する
        /// </summary>
        /// <param name="realName">実機名</param>
        /// <param name="xmlName">xml上のモデル名</param>
        /// <param name="IconType">アイコン種別</param>
        /// <param name="trace">トレースファイル出力クラス</param>
        /// <returns>真：対応、偽：非対応</returns>
        public static bool IsSupportedScanner(string realName, ref string xmlName, ref string IconType, AMTrace trace)
        {
            // Decides support by looking the model up in FMADeviceSettingXml. An FMAException
            // while assigning Target_ModelName or reading its icon type is treated as the model
            // not being found, so the catch blocks form the fallback path.
            string methodName = "FMInventorySTI.IsSupportedScanner";
            trace.Info(methodName, "start. RealName=" + realName);

            FMADeviceSettingXml gScannerXMLInfo;
            string deviceID = "";
            // The outputs are reset first, so a false result always leaves xmlName empty and
            // IconType "1". IconType changes only after deviceID has been set.
            xmlName = "";
            IconType = "1";

            try
            {
                // A failure to load the device settings is logged and passed on. In CheckOffBusy
                // it becomes ScannerInfoAccessError, and in GetSTIDeviceName it ends the
                // enumeration quietly.
                gScannerXMLInfo = new FMADeviceSettingXml(trace);
            }
            catch (FMAException tFmaEx)
            {
                trace.Error(methodName, "FMAException.");
                trace.Exception(methodName, tFmaEx);
                throw;
            }

            string suffixStr;
            try
            {
                suffixStr = gScannerXMLInfo.Support_Suffix;
            }
            catch (FMAException ex)
            {
                // 接尾文字が取得できない場合はデフォルト値で処理継続する
                trace.Error(methodName, "FMAException.");
                trace.Exception(methodName, ex);
                suffixStr = FMClientInfoDef.DEF_MODEL_SUFFIX; // 定義ファイルに接尾文字が設定されて無かった場合のデフォルト値
            }

            try
            {   // そのまま取る
                // The first attempt uses the whole lower-cased name. deviceID is set only after
                // that assignment has not thrown.
                gScannerXMLInfo.Target_ModelName = realName.ToLower();
                deviceID = realName.ToLower();
                if (gScannerXMLInfo.Support_Model_IconType.Length > 0)
                {
                    IconType = gScannerXMLInfo.Support_Model_IconType;
                }
                trace.Info(methodName, "RealName found. IconType=" + IconType);
            }
            catch (FMAException e)
            {
                // 末尾文字で分岐して除いたものでもう一度探索する
                trace.Info(methodName, "RealName is not found.");
                trace.Exception(methodName, e);

                char[] s = { ',' };
                string[] code = suffixStr.Split(s);
                string suffix = realName.ToLower();

                // Each suffix, in list order, is stripped if the current name ends with it, so
                // several can come off in turn. Example with the default "j,d,i,e,a": "modelaj"
                // loses "j" to become "modela", then loses "a" to become "model"; "modelx" is left
                // unchanged.
                for (int i = 0; i < code.Length; i++)
                {
                    if (suffix.EndsWith(code[i], StringComparison.InvariantCultureIgnoreCase))
                    {
                        suffix = suffix.Remove(suffix.LastIndexOf(code[i]));
                    }
                }

                trace.Info(methodName, "RealName=" + suffix);

                try
                {
                    // デバイス独自のXMLファイルを参照できるか
                    gScannerXMLInfo.Target_ModelName = suffix;
                    // 登録対象のデバイスか判断
                    deviceID = suffix;
                    if (gScannerXMLInfo.Support_Model_IconType.Length > 0)
                    {
                        IconType = gScannerXMLInfo.Support_Model_IconType;
                    }
                    trace.Info(methodName, "RealName found. IconType=" + IconType);
                }
                catch (FMAException fe)
                {
                    trace.Info(methodName, "Not Support.");
                    trace.Exception(methodName, fe);
                }
            }

            // A non-empty deviceID means one lookup succeeded, and it becomes xmlName: either the
            // full lower-cased name or the suffix-stripped one. An empty realName always ends here
            // with false.
            if (deviceID.Length != 0)
            {
                xmlName = deviceID;
                trace.Info(methodName, "End. result=True, xmlName = " + xmlName);
                return true;
            }
            else
            {
                trace.Info(methodName, "End. result=False");
                return false;
            }
        }
    } //end of class FMInventorySTI
}
