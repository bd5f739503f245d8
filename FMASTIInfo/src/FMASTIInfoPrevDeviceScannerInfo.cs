/*
 * Keeps the identity of the last recorded scanner (model, vendor and connection type) in a small
 * key=value text file, whose path comes from FMASTIInfoCommon.GetPreSTIInfoFilePath. The
 * constructor stores that path and loads the file at once, so PrevScannerInfo is filled after
 * construction when the file exists and parses, and is null otherwise. A caller can replace
 * PrevScannerInfo and call SavePrevDeviceScannerInfo to rewrite the file, which a later instance
 * then reads back through the same keys. Read and write errors are written to the error trace log
 * and are not rethrown.
 */
using System;
using System.IO;
using System.Text;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// The FMASTIInfoPrevDeviceScannerInfo
    /// </summary>
    internal class FMASTIInfoPrevDeviceScannerInfo
    {
        #region Constructor

        /// <summary>
        /// The Constructor.
        /// </summary>
        public FMASTIInfoPrevDeviceScannerInfo()
        {
            string methodName = "FMASTIInfoPrevDeviceScannerInfo.Init";
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "Start.");
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "call GetPrevDeviceScannerInfo.");
            string prevFilePath = FMASTIInfoCommon.GetPreSTIInfoFilePath();

            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "PrevFilePath = " + prevFilePath);
            // The path must be stored before GetPrevDeviceScannerInfo runs, because that method
            // reads only this field to find the file.
            this.prevDeviceInfoFilePath = prevFilePath;

            GetPrevDeviceScannerInfo();
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "End.");
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets and Sets the PrevScannerInfo.
        /// </summary>
        public FMASTIInfoDeviceScannerInfo PrevScannerInfo
        {
            get { return this.prevScannerInfo; }
            set { this.prevScannerInfo = value; }
        }

        #endregion

        #region Private Field

        /// <summary>
        /// The model name that key in pre device info file.
        /// </summary>
        private const string PREV_MODELNAMEKEY = "ModelName";

        /// <summary>
        /// The vendor name that key in pre device info file.
        /// </summary>
        private const string PREV_VENDORNAMEKEY = "VendorName";

        /// <summary>
        /// The phy type that key in pre device info file.
        /// </summary>
        private const string PREV_PHYSTYPEKEY = "PhysType";
        
        /// <summary>
        /// The previous scanner info.
        /// </summary>
        private FMASTIInfoDeviceScannerInfo prevScannerInfo = null;

        /// <summary>
        /// The device info file path.
        /// </summary>
        private string prevDeviceInfoFilePath = string.Empty;
        #endregion

        #region Method

        /// <summary>
        /// Save current info to file.
        /// </summary>
        public void SavePrevDeviceScannerInfo()
        {
            string methodName = "FMASTIInfoPrevDeviceScannerInfo.SavePrevDeviceScannerInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "Start.");

            // With nothing to save, the method returns before the delete, so an existing file on
            // disk is left as it was.
            if (this.prevScannerInfo == null)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(methodName, "PrevScannerInfo is null. Not save.");
                return;
            }

            FMASTIInfoCommon.WriteDetailTraceLog(
                methodName,
                "Save Info : Machine Name = " +
                    this.prevScannerInfo.ScannerMachineName +
                    " VendorName = " +
                    this.prevScannerInfo.VendorName +
                    " ScannerType = " +
                    this.prevScannerInfo.ScannerType.ToString());
            try
            {
                // The old file is deleted and then recreated with three lines, for example
                // "ModelName=X", "VendorName=Y" and "PhysType=Z". The keys match the PREV_
                // constants that GetPrevDeviceScannerInfo looks for. If the delete succeeds and
                // writing then throws, the error is only logged and the file can be left missing
                // or partly written.
                FMACommonLib.DeleteFile(this.prevDeviceInfoFilePath);

                using (StreamWriter writer = new StreamWriter(this.prevDeviceInfoFilePath))
                {
                    writer.WriteLine("ModelName=" + this.prevScannerInfo.ScannerMachineName);
                    writer.WriteLine("VendorName=" + this.prevScannerInfo.VendorName);
                    // PhysType is stored as the text from ScannerTypeToString, and ToScannerType
                    // turns that text back into a value when the file is read.
                    string phyType = FMASTIInfoCommon.ScannerTypeToString(this.prevScannerInfo.ScannerType);
                    writer.WriteLine("PhysType=" + phyType);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(methodName, ex.Message);
            }
        }

        /// <summary>
        /// Get the info of the previous connected device and save to the local field.
        /// </summary>
        public void GetPrevDeviceScannerInfo()
        {
            string methodName = "FMASTIInfoPrevDeviceScannerInfo.GetPrevDeviceScannerInfo";
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "Start.");
            FMASTIInfoCommon.WriteDetailTraceLog(methodName, "Path = " + this.prevDeviceInfoFilePath);
            // Without a file, prevScannerInfo keeps its current value, which is null when this is
            // called from the constructor.
            if (File.Exists(this.prevDeviceInfoFilePath) == false)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(methodName, "End : File is not Exists.");
                return;
            }

            try
            {
                string prevModelName = string.Empty;
                string prevVendorName = string.Empty;
                string prevScannerType = string.Empty;

                // These starting values are always replaced by the conversions after the file is
                // read, so they never reach prevScannerInfo.
                VendorType vendorType = VendorType.OurProducts;
                ScannerType scnType = ScannerType.USB;

                using (StreamReader sr = new StreamReader(
                    this.prevDeviceInfoFilePath,
                    Encoding.GetEncoding("UTF-8")))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Each line is split at every '=', so "ModelName=A=B" gives the value "A".
                        // Blank lines and unknown keys fall to the default case and are ignored,
                        // and a repeated key keeps its last value. A known key with no '=' has no
                        // second element, so the lookup throws and the catch below clears the
                        // info.
                        string[] splitData = line.Split('=');
                        switch (splitData[0])
                        {
                            case PREV_MODELNAMEKEY:
                                prevModelName = splitData[1];
                                break;
                            case PREV_VENDORNAMEKEY:
                                prevVendorName = splitData[1];
                                break;
                            case PREV_PHYSTYPEKEY:
                                prevScannerType = splitData[1];
                                break;
                            default:
                                break;
                        }
                    }
                }

                FMASTIInfoCommon.WriteDetailTraceLog(
                    methodName,
                    "File Get PrevModelName : " +
                        prevModelName + " " +
                        "PrevVendor : " + prevVendorName + " " +
                        "PrevScannerType : " + prevScannerType);
                // A key missing from the file leaves its variable as an empty string, and that
                // empty string is what these converters receive.
                vendorType = FMASTIInfoCommon.ConvertToVendorType(prevVendorName);
                scnType = FMASTIInfoCommon.ToScannerType(prevScannerType);
                this.prevScannerInfo = new FMASTIInfoDeviceScannerInfo();
                this.prevScannerInfo.ScannerMachineName = prevModelName;
                this.prevScannerInfo.VendorName = prevVendorName;
                this.prevScannerInfo.VendorType = vendorType;
                // The ScannerType property takes a uint, so the enum value is cast before it is
                // stored.
                this.prevScannerInfo.ScannerType = (uint)scnType;
                FMASTIInfoCommon.WriteDetailTraceLog(methodName, "End : Normal.");
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(methodName, ex.Message);
                // Any failure while reading or converting discards the result, so callers see null
                // and never a half-filled object.
                this.prevScannerInfo = null;
            }
        }
        #endregion
    }
}
