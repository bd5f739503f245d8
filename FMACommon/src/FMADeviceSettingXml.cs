/*
 * Gives read-only access to a device-setting XML file: model-specific values come from a
 * Support/Model element chosen by name, and the rest come from fixed paths. Target_ModelName must
 * be set before any Support_Model_* getter is used, because each getter inserts the stored name
 * into an XPath template with string.Format. The setter checks that the model element exists
 * through CheckDeviceXML, which loads the whole file from disk on every call. The getters pass
 * their paths to the inherited ReadXML and return its string as is. Only XMLInfo_Version parses
 * its text, and it falls back to the base USER_XML_VERSION.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    #region FMADeviceSettingXml
    /// <summary>
    /// The base is built with OperateXMLType.DeviceSettingXML, and ReadXML, XmlFilePath and
    /// USER_XML_VERSION come from FMAXml, so this class holds no file state of its own beyond the
    /// chosen model name.
    /// </summary>
    public class FMADeviceSettingXml : FMAXml
    {
        #region constant
        // ---------------------------------------
        // <XMLInfo>
        //   <Version>n</Version>
        // --------------------------------------
        private const string TAG_XMLINFO_VERSION         = "XMLInfo/Version";
        // ---------------------------------------
        // <Support>
        //   <Model name="XXX">
        //       <Threshold>
        //         <pad>n</pad>
        //         <pick>n</pick>
        //       </Threshold>
        //       <IconType>n</IconType>
        //       <SOPSupportVer>x.x.x</SOPSupportVer>
        //       <SOPSupportFirm>x.x.x</SOPSupportFirm>
        //       <SOPVer>x.x.x</SOPVer>
        //       <STISupport>true or false</STISupport>
        //   </Model>
        //   <Suffix>
        // ---------------------------------------
        private const string TAG_SUPPORT_MODEL           = "Support/Model[@name='{0}']";
        /// <summary>
        /// Every Threshold path keeps the {0} placeholder for the model name. Most parts have a raw
        /// and a _percent entry, while prtcart has only a raw entry and percent stands alone.
        /// </summary>
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PAD = "Support/Model[@name='{0}']/Threshold/pad";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PICK = "Support/Model[@name='{0}']/Threshold/pick";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_BREAK = "Support/Model[@name='{0}']/Threshold/break";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_SEPARATOR = "Support/Model[@name='{0}']/Threshold/separator";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_FEED = "Support/Model[@name='{0}']/Threshold/feed";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_ASSIST = "Support/Model[@name='{0}']/Threshold/assist";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PRTCART = "Support/Model[@name='{0}']/Threshold/prtcart";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PERCENT = "Support/Model[@name='{0}']/Threshold/percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PAD_PERCENT = "Support/Model[@name='{0}']/Threshold/pad_percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_PICK_PERCENT = "Support/Model[@name='{0}']/Threshold/pick_percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_BREAK_PERCENT = "Support/Model[@name='{0}']/Threshold/break_percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_SEPARATOR_PERCENT = "Support/Model[@name='{0}']/Threshold/separator_percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_FEED_PERCENT = "Support/Model[@name='{0}']/Threshold/feed_percent";
        private const string TAG_SUPPORT_MODEL_THRESHOLD_ASSIST_PERCENT = "Support/Model[@name='{0}']/Threshold/assist_percent";
        private const string TAG_SUPPORT_MODEL_ICONTYPE  = "Support/Model[@name='{0}']/IconType";
        private const string TAG_SUPPORT_MODEL_SOPSUPPORTVER  = "Support/Model[@name='{0}']/SOPSupportVer";
        private const string TAG_SUPPORT_MODEL_SOPSUPPORTFIRM = "Support/Model[@name='{0}']/SOPSupportFirm";
        private const string TAG_SUPPORT_MODEL_SOPVER    = "Support/Model[@name='{0}']/SOPVer";
        private const string TAG_SUPPORT_MODEL_STISUPPORT = "Support/Model[@name='{0}']/STISupport";
        /// <summary>
        /// Suffix sits directly under Support and has no model placeholder, so it can be read
        /// without setting Target_ModelName.
        /// </summary>
        private const string TAG_SUPPORT_SUFFIX = "Support/Suffix";
        // ---------------------------------------
        // <ScannerTool>
        //   <Exename>xxx</Exename>
        // ---------------------------------------
        private const string TAG_SCANNERTOOL_EXENAME     = "ScannerTool/Exename";
        /// <summary>
        /// The ScannerTool paths have no placeholder and do not depend on the chosen model.
        /// </summary>
        private const string TAG_SCANNERTOOL_SUBFOLDER   = "ScannerTool/Subfolder";
        private const string TAG_SCANNERTOOL_PARAM       = "ScannerTool/Param";
        #endregion // constant
        private string ModelNameAttr = "";

        #region constructor
        // ---------------------------------
        // constructor
        public FMADeviceSettingXml(AMTrace parentTrace)
            : base(FMAXml.OperateXMLType.DeviceSettingXML, parentTrace)
        {            
        }
        #endregion

        #region public property

        /// <summary>
        /// Setting this checks that a Model element with the name exists before storing it. The
        /// check looks up the lower-cased name, the name is stored lower-cased as well, and the
        /// Support_Model_* getters build their XPath from the stored value. XPath attribute
        /// matching is case-sensitive, so the getters find the same element the check found.
        /// </summary>
        public string Target_ModelName
        {set{
            // ModelNameの存在チェック
            bool result = CheckDeviceXML(string.Format(TAG_SUPPORT_MODEL, value.ToLower()));
            // A failed check throws before the assignment below, so the previously stored model
            // name stays in effect.
            if (result == false)
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Not exist the scanner model");
            }
            // Stored only after the existence check has passed, so the name kept here always
            // matched an element when it was set.
            ModelNameAttr = value.ToLower();
        }}

        /// <summary>
        /// Reloads and parses the file on each call, with no caching. A missing element yields
        /// false, a missing file throws FMAException, and a malformed file lets the exception from
        /// XmlDocument.Load propagate to the caller.
        /// </summary>
        private bool CheckDeviceXML(string ElementPath)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            // XMLファイル確認
            if (System.IO.File.Exists(XmlFilePath) == false)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("XML file was not exist. XmlFileName={0}", XmlFilePath));
                // A missing file is reported by exception rather than false, so Target_ModelName
                // passes this error up instead of its own "Not exist the scanner model" one.
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Not exist XML file");
            }

            // XMLファイルのオープン
            System.Xml.XmlDocument XmlDocument = new System.Xml.XmlDocument();
            // The using block disposes the stream as soon as Load returns, so the file is not held
            // open while the XPath query runs.
            using (System.IO.FileStream FileStream = FMACommonLib.OpenFileToRead(XmlFilePath))
            {
                XmlDocument.Load(FileStream);
            }

            // 指定XPathのElement存在チェック
            System.Xml.XmlNode Node = XmlDocument.DocumentElement.SelectSingleNode(ElementPath);
            // SelectSingleNode returns the first match or null, so duplicate Model elements with
            // the same name still count as present.
            if (Node == null)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("Selected element was not exist. ElementName={0}", ElementPath));
                return false;
            }

            // The "End" trace is written only on the success path, while the not-found path logs
            // an Error and returns without it.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            return true;
        }

        /// <summary>
        ///     [XMLInfo] バージョン
        /// </summary>
        public int XMLInfo_Version
        {
            get
            {
                string xmlValue = ReadXML(TAG_XMLINFO_VERSION);
                try
                {
                    // Int32.Parse throws for null, non-numeric or out-of-range text, and the bare
                    // catch turns every such case into the fallback below.
                    return Int32.Parse(xmlValue);
                }
                catch
                {
                    // The fallback is parsed without its own guard, so a non-numeric
                    // USER_XML_VERSION would throw from this getter.
                    return Int32.Parse(USER_XML_VERSION);
                }
            }
        }
        /// <summary>
        ///     [Support]
        /// </summary>
        public string Support_Model_Threshold_Pad
        {
            get
            {
                string value = null;
                // Example: after Target_ModelName = "ABC" the stored name is "abc", and the path
                // becomes Support/Model[@name='abc']/Threshold/pad.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PAD, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Pad_Percent
        {
            get
            {
                string value = null;
                // Same lookup as the raw pad value, with the path ending in pad_percent, so the
                // two values are read independently and may differ in presence.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PAD_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Pick
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PICK, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Pick_Percent
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PICK_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Break
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_BREAK, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Break_Percent
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_BREAK_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Separator
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_SEPARATOR, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Separator_Percent
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_SEPARATOR_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Feed
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_FEED, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Feed_Percent
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_FEED_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Assist
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_ASSIST, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Assist_Percent
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_ASSIST_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Prtcart
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PRTCART, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_Threshold_Percent
        {
            get
            {
                string value = null;
                // Reads the standalone percent element, which does not belong to any single
                // threshold part.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_THRESHOLD_PERCENT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_IconType
        {
            get
            {
                string value = null;
                // IconType is returned as text, and any numeric meaning is left to the caller.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_ICONTYPE, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_SOPSupportVer
        {
            get
            {
                string value = null;
                // The SOP version values are returned as raw strings with no parsing or comparison
                // here, so callers must handle the x.x.x format themselves.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_SOPSUPPORTVER, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_SOPSupportFirm
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_SOPSUPPORTFIRM, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_SOPVer
        {
            get
            {
                string value = null;
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_SOPVER, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Model_STISupport
        {
            get
            {
                string value = null;
                // Returned as the raw string and not parsed to bool, so callers compare the text
                // themselves.
                value = ReadXML(string.Format(TAG_SUPPORT_MODEL_STISUPPORT, this.ModelNameAttr));

                return value;
            }
        }
        public string Support_Suffix
        {
            get
            {
                // Independent of the chosen model, and works even while ModelNameAttr is still
                // empty.
                return ReadXML(TAG_SUPPORT_SUFFIX);
            }
        }
        /// <summary>
        ///     [ScannerTool]
        /// </summary>
        public string ScannerTool_Exename
        {
            get
            {
                // The ScannerTool values are read from fixed paths and returned unchanged, so any
                // joining of subfolder, exe name and parameters happens in the caller.
                return ReadXML(TAG_SCANNERTOOL_EXENAME);
            }
        }
        public string ScannerTool_Subfolder
        {
            get
            {
                return ReadXML(TAG_SCANNERTOOL_SUBFOLDER);
            }
        }
        public string ScannerTool_Param
        {
            get
            {
                return ReadXML(TAG_SCANNERTOOL_PARAM);
            }
        }
        #endregion
    }
    #endregion // FMADeviceSettingXml
}
