/*
 * Gives typed read and write access to a registered-server-info XML file through the inherited
 * ReadXML and WriteXML. Each typed getter parses the stored text and returns a fixed default on
 * any parse failure: major version 3, minor version 0, and false for AuditLogMode,
 * IsErrorClearSupported and IsEventOccurredSupported, but true for StatusSendMode and
 * SendErrorMode. Setters write value.ToString(), and Boolean.Parse accepts the "True"/"False" text
 * that bool.ToString produces, so written values read back unchanged. No state is kept beyond the
 * base class, and calls need no particular order.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    #region FMARegistedServerInfoXml
    /// <summary>
    /// The parameterless constructor passes null as the parent trace, so it runs without a parent
    /// AMTrace.
    /// </summary>
    public class FMARegistedServerInfoXml : FMAXml
    {
        #region constant
        private const string TAG_XMLINFO_VERSION = "XMLInfo/Version";
        private const string TAG_SERVERINFO_MAJORVERSION         = "ServerInfo/MajorVersion";
        private const string TAG_SERVERINFO_MINORVERSION         = "ServerInfo/MinorVersion";
        private const string TAG_SERVERINFO_AUDITLOGMODE         = "ServerInfo/AuditLogMode";
        private const string TAG_SERVERINFO_STATUSSENDMODE       = "ServerInfo/StatusSendMode";
        private const string TAG_SERVERINFO_SENDERRORMODE        = "ServerInfo/SendErrorMode";
        private const string TAG_SERVERINFO_OSLANGUAGE = "ServerInfo/OSLanguage";
        private const string TAG_SERVERINFO_ISERRORCLEARSUPPORTED= "ServerInfo/IsErrorClearSupported";
        private const string TAG_SERVERINFO_ISEVENTOCCURREDSUPPORTED = "ServerInfo/IsEventOccurredSupported";
        #endregion

        #region constructor
        // ---------------------------------
        // constructor
        public FMARegistedServerInfoXml(AMTrace parentTrace)
            : base(FMAXml.OperateXMLType.RegistedServerInfoXML, parentTrace)
        {
        }
        // ---------------------------------
        // constructor
        public FMARegistedServerInfoXml()
            : base(FMAXml.OperateXMLType.RegistedServerInfoXML, null)
        {
        }
        #endregion constructor

        #region property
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
                    return Int32.Parse(xmlValue);
                }
                catch
                {
                    // Falls back to the base USER_XML_VERSION, and that parse is not guarded.
                    return Int32.Parse(USER_XML_VERSION);
                }
            }
            set
            {
                // Stores the integer as decimal text, which Int32.Parse in the getter reads back.
                WriteXML(TAG_XMLINFO_VERSION, value.ToString());
            }
        }
        /// <summary>
        ///     [ServerInfo] 
        /// </summary>
        public int ServerInfo_MajorVersion
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_MAJORVERSION);
                try
                {
                    return Int32.Parse(xmlValue);
                }
                catch
                {
                    // Example: an absent or non-numeric MajorVersion reads as 3, while the minor
                    // version below falls back to 0.
                    return 3;
                }

            }
            set
            {
                WriteXML(TAG_SERVERINFO_MAJORVERSION, value.ToString());
            }
        }
        public int ServerInfo_MinorVersion
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_MINORVERSION);
                try
                {
                    return Int32.Parse(xmlValue);
                }
                catch
                {
                    return 0;
                }

            }
            set
            {
                WriteXML(TAG_SERVERINFO_MINORVERSION, value.ToString());
            }
        }
        public bool ServerInfo_AuditLogMode
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_AUDITLOGMODE);
                try
                {
                    // Boolean.Parse accepts "true" or "false" in any case with surrounding
                    // whitespace, so text such as "1" or "yes" fails and yields false.
                    return Boolean.Parse(xmlValue);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                // Writes "True" or "False", which the getter above parses back to the same value.
                WriteXML(TAG_SERVERINFO_AUDITLOGMODE, value.ToString());
            }
        }
        public bool ServerInfo_StatusSendMode
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_STATUSSENDMODE);
                try
                {
                    return Boolean.Parse(xmlValue);
                }
                catch
                {
                    // Unlike AuditLogMode, an unreadable StatusSendMode defaults to true, so
                    // sending stays on unless it is explicitly false.
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_SERVERINFO_STATUSSENDMODE, value.ToString());
            }
        }
        public bool ServerInfo_SendErrorMode
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_SENDERRORMODE);
                try
                {
                    return Boolean.Parse(xmlValue);
                }
                catch
                {
                    // SendErrorMode also defaults to true on any parse failure.
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_SERVERINFO_SENDERRORMODE, value.ToString());
            }
        }
        public string ServerInfo_OSLanguage
        {
            get
            {
                // Returned as raw text with no parsing or default, and the setter writes whatever
                // string it is given.
                return ReadXML(TAG_SERVERINFO_OSLANGUAGE);
            }
            set
            {
                WriteXML(TAG_SERVERINFO_OSLANGUAGE, value);
            }
        }
        public bool ServerInfo_IsErrorClearSupported
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_ISERRORCLEARSUPPORTED);
                try
                {
                    return Boolean.Parse(xmlValue);
                }
                catch
                {
                    // The two capability flags default to false, so a missing element counts as
                    // unsupported.
                    return false;
                }
            }
            set
            {
                WriteXML(TAG_SERVERINFO_ISERRORCLEARSUPPORTED, value.ToString());
            }
        }
        public bool ServerInfo_IsEventOccurredSupported
        {
            get
            {
                string xmlValue = ReadXML(TAG_SERVERINFO_ISEVENTOCCURREDSUPPORTED);
                try
                {
                    return Boolean.Parse(xmlValue);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                // Writes "True" or "False" like the other bool setters, so it reads back through
                // Boolean.Parse.
                WriteXML(TAG_SERVERINFO_ISEVENTOCCURREDSUPPORTED, value.ToString());
            }
        }
        #endregion property
    }
    #endregion // FMARegistedServerInfoXml
}
