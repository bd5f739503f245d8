/*
 * Reads the supported-scanner definitions from an XML file in the agent's install folder and
 * answers lookups against them. The constructor first builds the file path, then loads the file
 * through GetFMASTIInfoSupportScannerInfoList and LoadXML. LoadXML turns each ScannerInfo element
 * under the root into an entry, with an optional nested pre-support record, and copies every
 * non-empty vendor name into a second list. The lookup methods only read those two lists. Each
 * walks its list from the start and returns the first entry that matches. When no match is found
 * they return false or null, and they do the same when the file gave no entries and the lists were
 * never created.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Support Scanner Class
    /// </summary>
    internal class FMASTIInfoSupportScanner
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        internal FMASTIInfoSupportScanner()
        {
            // The trace label says Init, not the constructor's name; it only tags the log lines.
            string funcName = "FMASTIInfoSupportScanner.Init";


            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            //get base dir
            string basedir = FMACommonLib.GetAgentInstallLocation();
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Base Dir = " + basedir);
            // An empty or null install location stops construction here, before any path is built
            // or any file is touched.
            if (string.IsNullOrEmpty(basedir))
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Failed getting registry value");
            }

            // Plain concatenation with no separator inserted, so the install location must already
            // end with a path separator; otherwise the file name is joined onto the last folder
            // name.
            xmlFilePath = basedir + FMASTIINFOSUPPORTSCANNER_FILENAME;
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "XMLPath = " + xmlFilePath );

            //XML設定リストの生成
            GetFMASTIInfoSupportScannerInfoList();
        }
        #endregion

        #region Define
        /// <summary>
        /// Support Scanner  XMLファイル名
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_FILENAME = "FMASTIInfoSupportScannerInfo.xml";

        /// <summary>
        /// Support Scanner  XML Parent Tag
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_PARENT = "FMASTIInfoSupportScannerInfo";

        /// <summary>
        /// Support Scanner Tag
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_SUPPORTTMODE = "SupportScannerMode";

        /// <summary>
        /// Scanner Information Tag
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_SCANNERINFO = "ScannerInfo";

        /// <summary>
        /// Scanner Machine Name
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_SCANNERMACHINENAME = "ScannerMachineName";

        /// <summary>
        /// Vender Name
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_VENDORNAME = "VendorName";

        /// <summary>
        /// Vender Type
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_VENDORTYPE = "VendorType";

        /// <summary>
        /// Device Name
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_DEVICENAME = "DeviceName";

        /// <summary>
        /// Pre Support Information Tag
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_PRESUPPORTINFO = "PreSupportInfo";

        /// <summary>
        /// Pre Support Type
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_PRESUPPORTTYPE = "PreSupportType";

        /// <summary>
        /// Need Device Name
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_NEEDDEVICENAME = "NeedDeviceName";

        /// <summary>
        /// Device Install Check Kind
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_INSTALLCHECKKIND = "InstallCheckKind";

        /// <summary>
        /// Device Install check Path
        /// </summary>
        private const string FMASTIINFOSUPPORTSCANNER_TAG_INSTALLCHECKPATH = "InstallCheckPath";
        #endregion

        #region field
        /// <summary>
        /// XMLファイルパス
        /// </summary>
        private string xmlFilePath = String.Empty;

        /// <summary>
        /// Scanner Support List
        /// </summary>
        private List<FMASTIInfoSupportScannerInfo> supportScannerList;

        /// <summary>
        /// Vendor names taken from the loaded entries, in file order; duplicates are kept and
        /// entries with an empty vendor name add nothing.
        /// </summary>
        private List<string> supportVendorList;
        #endregion

        #region public property
        /// <summary>
        /// FmaSTIInfoDeviceScanner Supportファイル情報リストを設定 / 取得 ／で使用
        /// </summary>
        internal List<FMASTIInfoSupportScannerInfo> SupportScannerList
        {
            get
            {
                return supportScannerList;
            }
            set
            {
                supportScannerList = value;
            }
        }

        /// <summary>
        /// Vendor Name Support List
        /// </summary>
        internal List<string> SupportVendorList
        {
            get
            {
                return supportVendorList;
            }
            set
            {
                supportVendorList = value;
            }
        }
        #endregion

        #region internal method
        /// <summary>
        /// Support Scanner　チェック
        /// </summary>
        /// <param name="scannerMachineName"></param>
        /// <returns></returns>
        internal bool IsMatchedSupoortScanner(string scannerMachineName)
        {
            // Passing an empty vendor name switches the two-argument overload into its name-only
            // mode.
            return IsMatchedSupoortScanner(scannerMachineName, string.Empty);
        }

        /// <summary>
        /// Support Scanner　チェック
        /// </summary>
        /// <param name="scannerMachineName"></param>
        /// <returns></returns>
        internal bool IsMatchedSupoortScanner(string scannerMachineName, string vendorName)
        {
            const string funcName = "FMASTIInfoSupportScanner.IsMatchedSupoortScanner";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "In ScannerMachineName = " + scannerMachineName + " VendorName = " + vendorName);

            //vendorName スキップか取得
            var vendorNameSkip = string.IsNullOrEmpty(vendorName) ? true : false;

            // A null list means LoadXML found no children under the root, or a caller replaced the
            // list; either way nothing can match.
            if (supportScannerList == null || supportScannerList.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Scanner SupportList is not found. List is Null or Nothing.");
                return false;
            }

            foreach (FMASTIInfoSupportScannerInfo supportScannerInfo in supportScannerList)
            {
                if (supportScannerInfo != null)
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Scanner Info : Machine Name = " + supportScannerInfo.ScannerMachineName + " VendorName = " + supportScannerInfo.VendorName);

                    // Lowercasing uses the current culture and there is no Trim, so surrounding
                    // spaces in the XML text make a name unequal here even though
                    // SearchPreSupportInfo would still match it. scannerMachineName must not be
                    // null, or ToLower throws.
                    var supportScannerMachineName = supportScannerInfo.ScannerMachineName.ToLower();
                    var supportVendorName = supportScannerInfo.VendorName.ToLower();
                    var srcScannerMachineName = scannerMachineName.ToLower();
                    // With a vendor given, both fields must match. For example, machine "X1" with
                    // vendor "Abc" matches an entry "x1"/"ABC", but not an entry "x1"/"Other".
                    if (!vendorNameSkip)
                    {
                        //ベンダー名指定の場合
                        var srcVendorName = vendorName.ToLower();

                        // The first entry that matches wins; any later duplicates are never
                        // examined.
                        if (supportScannerMachineName == srcScannerMachineName && supportVendorName == srcVendorName)
                        {
                            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Target scanner is found.");
                            return true;
                        }
                    }
                    else
                    {
                        //ベンダー名省略の場合
                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Vendor Name is SkipMode.");
                        // In name-only mode the entry's vendor is ignored, so the first entry with
                        // this machine name matches, whatever its vendor.
                        if (supportScannerMachineName == srcScannerMachineName)
                        {
                            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Target scanner is found.");
                            return true;
                        }
                    }
                }
            }

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Target scanner is not found.");
            return false;
        }

        /// <summary>
        /// ベンダー名から含まれているかを確認
        /// </summary>
        /// <param name="vendorName"></param>
        /// <returns></returns>
        internal bool IsMatchedSupportVendorName(string vendorName)
        {
            const string funcName = "FMASTIInfoSupportScanner.IsMatchedSupportVendorName";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            // Same null-or-empty rule as the scanner list: no vendors loaded means no match.
            if (supportVendorList == null || supportVendorList.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Vendor is not found. List is Null or Nothing.");
                return false;
            }

            foreach (string supportVendor in supportVendorList)
            {
                // Null or empty vendor strings in the list are skipped rather than compared, so an
                // empty input never matches one of them.
                if (!string.IsNullOrEmpty(supportVendor))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Support Vendor Name : " + supportVendor + "Source Vendor Name : " + vendorName);
                    // Both sides are trimmed and lowercased, so " Vendor " matches "vendor".
                    // vendorName must not be null, or Trim throws.
                    if (supportVendor.Trim().ToLower() == vendorName.Trim().ToLower())
                    {
                        FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: VendorName Matched.");
                        return true;
                    }
                }
            }
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Target Vendor is not found.");
            return false;
        }

        /// <summary>
        /// デバイス名をもとにベンダー情報を検索
        /// </summary>
        /// <param name="supportDeviceName"></param>
        /// <returns></returns>
        internal FMASTIInfoSupportScannerInfo SearchSupportScannerFromDeviceName(string supportDeviceName)
        {
            // The trace label differs from the method name; it only tags log output. Unlike the
            // other lookups, no Start line is written.
            const string funcName = "FMASTIInfoSupportScanner.IsMatchedSupportScannerFromDeviceName";

            if (supportScannerList == null || supportScannerList.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Vendor is not found. List is Null or Nothing.");
                return null;
            }

            foreach (FMASTIInfoSupportScannerInfo supportScannerInfo in supportScannerList)
            {
                // Entries without a configured DeviceName are skipped. The actual comparison is
                // left to FMASTIInfoCommon.CheckEqualsDeviceName, which receives the entry's
                // machine name and its device name along with the name being searched.
                if (supportScannerInfo != null
                        && !string.IsNullOrEmpty(supportScannerInfo.DeviceName)
                        && FMASTIInfoCommon.CheckEqualsDeviceName(supportScannerInfo.ScannerMachineName, supportScannerInfo.DeviceName, supportDeviceName))
                {
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Device Found.");
                    return supportScannerInfo;
                }
            }

            // No entry matched, so the caller gets null, just as when the list is empty.
            return null;
        }

        /// <summary>
        /// 事前準備情報を検索
        /// </summary>
        /// <param name="scannerMachineName"></param>
        /// <returns></returns>
        internal FMASTIInfoPreSupportInfo SearchPreSupportInfo(string scannerMachineName)
        {
            const string funcName = "FMASTIInfoSupportScanner.SearchPreSupportInfo";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            if (supportScannerList == null || supportScannerList.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: Scanner SupportList is not found. List is Null or Nothing.");
                return null;
            }

            foreach (FMASTIInfoSupportScannerInfo supportScannerInfo in supportScannerList)
            {
                if (supportScannerInfo != null)
                {
                    // The names are trimmed and compared case-insensitively. An entry that matches
                    // but has no SupportInfo does not end the search. For example, with two "X1"
                    // entries where only the second carries pre-support data, the second one's
                    // data is returned.
                    if (supportScannerInfo.ScannerMachineName.Trim().ToLower() == scannerMachineName.Trim().ToLower())
                    {
                        if (supportScannerInfo.SupportInfo != null)
                        {
                            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: SupportInfo Found.");
                            return supportScannerInfo.SupportInfo;
                        }
                    }
                }
            }

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End: SupportInfo is Not Found.");
            return null;
        }
        #endregion

        #region private method
        /// <summary>
        /// 設定XMLから情報リストを生成
        /// </summary>
        private void GetFMASTIInfoSupportScannerInfoList()
        {
            const string funcName = "FMASTIInfoSupportScanner.GetFMASTIInfoSupportScannerInfoList";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            // Every exception from LoadXML is caught here: an unreadable file, malformed XML, or a
            // missing root element, which makes parent null so that HasChildNodes throws. Each is
            // logged by message and rethrown as an IncorrectFormat FMAException. The original
            // exception is not attached, so only the trace log keeps its message.
            try
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Load XML.");
                LoadXML();
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
            }
            catch (Exception ex)
            {
                FMASTIInfoCommon.WriteErrorTraceLog(funcName, ex.Message);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat);
            }
        }

        /// <summary>
        /// Builds one entry from a ScannerInfo element. It returns null only when the element is
        /// missing or has no child nodes at all. Tag names are matched case-sensitively, unknown
        /// tags are ignored, and if a tag repeats, the last non-empty value wins.
        /// </summary>
        private FMASTIInfoSupportScannerInfo GetFMASTIInfoSupportScannerInfo(XmlNode childNodes)
        {
            const string funcName = "FMASTIInfoSupportScanner.GetFMASTIInfoSupportScannerInfo";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            if (childNodes == null || childNodes.ChildNodes.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : ChileNode is Nothing or Null. Return NULL.");
                return null;
            }

            FMASTIInfoSupportScannerInfo supportScannerInfo = new FMASTIInfoSupportScannerInfo();

            foreach (XmlNode node in childNodes.ChildNodes)
            {
                if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_SCANNERMACHINENAME)
                {
                    // Empty text leaves the property untouched, so an entry keeps whatever value
                    // FMASTIInfoSupportScannerInfo starts with. The text is taken as-is,
                    // untrimmed.
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        supportScannerInfo.ScannerMachineName = node.InnerText;
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_VENDORNAME)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        supportScannerInfo.VendorName = node.InnerText;
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_VENDORTYPE)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        // Converting the text to a vendor type is left to
                        // FMASTIInfoCommon.StringToVendorType.
                        supportScannerInfo.VendorType = FMASTIInfoCommon.StringToVendorType(node.InnerText);
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_DEVICENAME)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        supportScannerInfo.DeviceName = node.InnerText;
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_PRESUPPORTINFO)
                {
                    // Assigned even when GetPreSupportInfo returns null, so an empty
                    // PreSupportInfo element clears a pre-support record set by an earlier one in
                    // the same entry.
                    supportScannerInfo.SupportInfo = GetPreSupportInfo(node);
                }
            }
            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");

            return supportScannerInfo;
        }

        /// <summary>
        /// Builds the pre-support record from a PreSupportInfo element. It follows the same rules
        /// as the entry parser: null when there are no child nodes, fields set only from non-empty
        /// text, and unknown tags ignored.
        /// </summary>
        private FMASTIInfoPreSupportInfo GetPreSupportInfo(XmlNode childNodes)
        {
            const string funcName = "FMASTIInfoSupportScanner.GetPreSupportInfo";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            if (childNodes == null || childNodes.ChildNodes.Count == 0)
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End : ChileNode is Nothing or Null. Return NULL.");
                return null;
            }

            FMASTIInfoPreSupportInfo preSupportInfo = new FMASTIInfoPreSupportInfo();

            foreach (XmlNode node in childNodes.ChildNodes)
            {
                if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_PRESUPPORTTYPE)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        // The text is converted to an enum value by
                        // FMASTIInfoCommon.StringToPreSupportType. InstallCheckKind below is
                        // handled the same way by its own converter.
                        preSupportInfo.PreSupportType = FMASTIInfoCommon.StringToPreSupportType(node.InnerText);
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_NEEDDEVICENAME)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        preSupportInfo.NeedDeviceName = node.InnerText;
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_INSTALLCHECKKIND)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        preSupportInfo.InstallCheckKind = FMASTIInfoCommon.StringToInstallCheckKind(node.InnerText);
                    }
                }
                else if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_INSTALLCHECKPATH)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        preSupportInfo.InstallCheckPath = node.InnerText;
                    }
                }
            }

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");

            return preSupportInfo;
        }

        /// <summary>
        /// XMLファイルをロードし、保持情報設定
        /// </summary>
        private void LoadXML()
        {
            const string funcName = "FMASTIInfoSupportScanner.LoadXML";

            FMASTIInfoCommon.WriteDetailTraceLog(funcName, "Start.");

            FileStream fs = null;

            try
            {
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "File Loading....");

                FileInfo fi = new FileInfo(xmlFilePath);
                XmlDocument doc = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities that the
                // file refers to.
                doc.XmlResolver = null;

                // XMLロード
                using (fs = FMACommonLib.OpenFileToRead(xmlFilePath))
                {
                    // The whole file is parsed into memory inside the using block, so the stream
                    // is closed before any nodes are read.
                    doc.Load(fs);
                }

                //親ノード取得
                XmlNode parent = doc.SelectSingleNode(FMASTIINFOSUPPORTSCANNER_TAG_PARENT);

                //子ノード有無チェック
                if (!parent.HasChildNodes)
                {
                    // Returning here leaves both lists null, so every lookup reports no match
                    // rather than throwing.
                    FMASTIInfoCommon.WriteDetailTraceLog(funcName, "ChildNode is Nothing.");
                    return;
                }

                // Both lists are created only after the root is known to have children; vendor
                // names are gathered as the entries are read.
                supportScannerList = new List<FMASTIInfoSupportScannerInfo>();
                supportVendorList = new List<string>();

                FMASTIInfoSupportScannerInfo supportScannerInfo = null;
                // Only ScannerInfo children become entries; any other child element under the root
                // is passed over.
                foreach (XmlNode node in parent.ChildNodes)
                {
                    supportScannerInfo = null;

                    if (node.Name == FMASTIINFOSUPPORTSCANNER_TAG_SCANNERINFO)
                    {
                        supportScannerInfo = GetFMASTIInfoSupportScannerInfo(node);

                        if (supportScannerInfo == null)
                        {
                            // An empty ScannerInfo element stops the whole scan. Entries read
                            // before it are kept and later ones are dropped: with three
                            // ScannerInfo elements where the second is empty, only the first is
                            // loaded.
                            break;
                        }

                        supportScannerList.Add(supportScannerInfo);

                        // Duplicate vendor names are not filtered, so two entries from the same
                        // vendor add that name twice.
                        if (!string.IsNullOrEmpty(supportScannerInfo.VendorName))
                        {
                            supportVendorList.Add(supportScannerInfo.VendorName);
                        }
                    }
                }

            }
            finally
            {
                // ファイルクローズ
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }

                // The End line is written even when loading throws, before the exception reaches
                // GetFMASTIInfoSupportScannerInfoList.
                FMASTIInfoCommon.WriteDetailTraceLog(funcName, "End.");
            }
        }
        #endregion
    }
}
