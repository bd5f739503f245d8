/*
 * Reads, writes and merges an XML settings document through the element helpers inherited from
 * FMAXml. The document holds a list of error codes to report, a list of error codes to exclude,
 * and switches for consumable and maintenance-part notifications. Each property maps one XPath
 * constant to ReadXML or WriteXML, and most have an ExistXMLElement companion so a caller can tell
 * a missing element from a stored value. The per-error-code properties share one field,
 * selectErrID, which Target_ErrorCodeID sets and which fills the ID predicate of their paths, so
 * an ID must be selected before those properties are used. MergeFMASendErrorList walks another
 * instance's ID lists, selects each ID on both objects and copies fields across, then merges the
 * exclusion list and the notification switches.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public class FMASendErrorListXml : FMAXml
    {
        /// <summary>
        /// Element paths for document-wide settings, passed unchanged to ReadXML, WriteXML and
        /// ExistXMLElement; they carry no error-code ID.
        /// </summary>
        private const string TAG_XMLINFO_VERSION = "XMLInfo/Version";
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER = "ConsumableInfo/RollerNotify/SendServer";
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL = "ConsumableInfo/RollerNotify/SendMail";
        private const string TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP = "ConsumableInfo/RollerNotify/SendTrap";
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER = "ConsumableInfo/ReplaceRollerNotify/SendServer";
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL = "ConsumableInfo/ReplaceRollerNotify/SendMail";
        private const string TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP = "ConsumableInfo/ReplaceRollerNotify/SendTrap";
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER = "ConsumableInfo/InklevelNotify/SendServer";
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL = "ConsumableInfo/InklevelNotify/SendMail";
        private const string TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP = "ConsumableInfo/InklevelNotify/SendTrap";
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER = "ConsumableInfo/ReplaceInkNotify/SendServer";
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL = "ConsumableInfo/ReplaceInkNotify/SendMail";
        private const string TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP = "ConsumableInfo/ReplaceInkNotify/SendTrap";
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER = "MaintenancePartsInfo/Notify/SendServer";
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL = "MaintenancePartsInfo/Notify/SendMail";
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP = "MaintenancePartsInfo/Notify/SendTrap";
        private const string TAG_MAINTENANCEPARTSINFO_NOTIFY_REPORTMODE = "MaintenancePartsInfo/Notify/ReportMode";
        /// <summary>
        /// The two list paths begin with "//", so GetElementAttrList matches ErrorCode elements
        /// under SendErrorList or ExceptErrorList at any depth, in document order.
        /// </summary>
        private const string TAG_SENDERRLIST_ERRCODE = "//SendErrorList/ErrorCode";
        private const string TAG_EXCEPTERRLIST_ERRCODE = "//ExceptErrorList/ErrorCode";
        /// <summary>
        /// The {0} placeholder receives an exclusion ID in AddExceptErrorCode; the ID is inserted
        /// as text into the quoted predicate.
        /// </summary>
        private const string TAG_EXCEPTERRLIST_ERRCODE_WITH_ID = "//ExceptErrorList/ErrorCode[@ID='{0}']";
        private const string ATTR_SENDERRLIST_ERRCODE = "ID";
        private const string TAG_ERRCODE_TYPE = "SendErrorList/ErrorCode[@ID='{0}']/Type";
        private const string TAG_ERRCODE_DETAILCODE = "SendErrorList/ErrorCode[@ID='{0}']/DetailCode";
        private const string TAG_ERRCODE_CODE_SENDSERVER = "SendErrorList/ErrorCode[@ID='{0}']/SendServer";
        private const string TAG_ERRCODE_CODE_SENDMAIL = "SendErrorList/ErrorCode[@ID='{0}']/SendMail";
        private const string TAG_ERRCODE_CODE_SENDTRAP = "SendErrorList/ErrorCode[@ID='{0}']/SendTrap";
        private const string TAG_ERRCODE_CODE_OUTPUTMIB = "SendErrorList/ErrorCode[@ID='{0}']/OutputMib";
        private const string TAG_ERRCODE_CODE_EVENT_KIND = "SendErrorList/ErrorCode[@ID='{0}']/EventKind";

        /// <summary>
        /// Currently selected error-code ID, shared by every ErrorCode_* property and
        /// IsExistErrorCode_* method; while it is still "", their paths carry an empty ID
        /// predicate.
        /// </summary>
        private string selectErrID = "";

        /// <summary>
        /// Opens the regular send-error-list document type; the base class resolves the file from
        /// the OperateXMLType value.
        /// </summary>
        public FMASendErrorListXml(AMTrace parentTrace)
            : base(OperateXMLType.SendErrListXML, parentTrace) //±æ”Y√ﬁ®Ø¿ª|¯|¡™|
        {
        }

        /// <summary>
        /// Only iTmpMode equal to 1 selects the temporary document type; 0, negative values or any
        /// other number fall back to the regular one.
        /// </summary>
        public FMASendErrorListXml(int iTmpMode, AMTrace parentTrace)
            : base((iTmpMode == 1 ? OperateXMLType.TmpSendErrListXML : OperateXMLType.SendErrListXML), parentTrace) //±æ”Y√ﬁ®Ø¿ª|¯|¡™|
        {
        }
        /// <summary>
        /// Same document type as the first constructor, but the caller gives the file path instead
        /// of letting the base class choose it.
        /// </summary>
        public FMASendErrorListXml(string xmlFilePath, AMTrace parentTrace)
            : base(OperateXMLType.SendErrListXML, xmlFilePath, parentTrace)
        {
        }

        /// <summary>
        /// Copies settings from srcFmaSendErrList into this document, in three stages: per-code
        /// entries, the exclusion list, then the consumable and maintenance switches. The source is
        /// changed only in its selected ID, which is left on the last source ID afterwards, and
        /// this object is left the same way.
        /// </summary>
        public void MergeFMASendErrorList(FMASendErrorListXml srcFmaSendErrList, bool isForceMerge)
        {
            string funcName = "FMAXml.MergeFMASendErrorList";

            WriteTrace(funcName, "Start.", AMTrace.Priotity.Detail);
            // Both ID lists are read from disk once, before the loop, so targetSendIDList reflects
            // this document as it was before the merge and is not refreshed as new codes are
            // written.
            List<string> srcSendIDList = srcFmaSendErrList.ErrorCode_SendIDList;
            List<string> targetSendIDList = ErrorCode_SendIDList;

            // The loop order matters: every ErrorCode_* property on either object resolves against
            // the ID set just below, so that ID must be set on both objects before any field is
            // copied.
            foreach (string srcErrorCodeID in srcSendIDList)
            {
                // Points the source's per-code getters at this ID.
                srcFmaSendErrList.Target_ErrorCodeID = srcErrorCodeID;
                // Points this object's setters at the same ID, so reads and writes address
                // matching entries.
                Target_ErrorCodeID = srcErrorCodeID;
                // For an ID already present here, only the fields the source actually contains
                // overwrite this document's values. For a new ID, the entry is built from the
                // source's values.
                if (targetSendIDList.Contains(srcErrorCodeID))
                {
                    //XML–Ë«”°Ì[XŒØ¡ƒƒ‡]Íü
                    //[XŒØ¡w´Ø[SendErrorList][]Á(Æ(Í∑Ã¿◊¡•c)) –Ø
                    //¨Ø[XŒØ¡Œ√π• Ãie®Ÿ◊¡´Ë((ÕÙ˘¯øS√’) –Ø

                    // Type–øDetailCode∞SendServer–øSendMail–øSendTrap–©”Å>∑””∂“∫XÂ–≠ﬁ
                    if (srcFmaSendErrList.IsExistErrorCode_Type() == true)
                    {
                        // Each guarded copy leaves this document's existing value in place when
                        // the source lacks that element, so a partial source entry updates only
                        // the fields it names.
                        ErrorCode_Type = srcFmaSendErrList.ErrorCode_Type;
                    }
                    if (srcFmaSendErrList.IsExistErrorCode_DetailCode() == true)
                    {
                        // DetailCode passes through a long: the source's hex text is parsed, and
                        // the setter writes it back as uppercase hex without leading zeros, so
                        // "00ff" is stored as "FF".
                        ErrorCode_DetailCode = srcFmaSendErrList.ErrorCode_DetailCode;
                    }
                    if (srcFmaSendErrList.IsExistErrorCode_SendServer() == true)
                    {
                        ErrorCode_SendServer = srcFmaSendErrList.ErrorCode_SendServer;
                    }
                    if (srcFmaSendErrList.IsExistErrorCode_SendMail() == true)
                    {
                        ErrorCode_SendMail = srcFmaSendErrList.ErrorCode_SendMail;
                    }
                    if (srcFmaSendErrList.IsExistErrorCode_SendTrap() == true)
                    {
                        ErrorCode_SendTrap = srcFmaSendErrList.ErrorCode_SendTrap;
                    }
                    if (srcFmaSendErrList.IsExistErrorCode_OutuptMib() == true)
                    {
                        // The Outupt spelling is the property's real name; it must be used as it
                        // stands.
                        ErrorCode_OutuptMib = srcFmaSendErrList.ErrorCode_OutuptMib;
                    }
                    // EventKind is copied only when the source element exists and parses to
                    // something other than Nothing. Unparseable text also reads as Nothing, so it
                    // never overwrites a stored event kind.
                    if (srcFmaSendErrList.IsExistErrorCode_EventKind() == true &&
                        srcFmaSendErrList.ErrorCode_EventKind != AMScannerEventKind.Nothing)
                    {
                        ErrorCode_EventKind = srcFmaSendErrList.ErrorCode_EventKind;
                    }
                }
                else
                {
                    // For a new ID, these five fields are read from the source without existence
                    // checks. The boolean getters use bool.Parse, so a missing or non-True/False
                    // value in the source raises out of the merge, and earlier fields for this ID
                    // may already have been written.
                    ErrorCode_Type = srcFmaSendErrList.ErrorCode_Type;
                    ErrorCode_DetailCode = srcFmaSendErrList.ErrorCode_DetailCode;
                    ErrorCode_SendServer = srcFmaSendErrList.ErrorCode_SendServer;
                    ErrorCode_SendMail = srcFmaSendErrList.ErrorCode_SendMail;
                    ErrorCode_SendTrap = srcFmaSendErrList.ErrorCode_SendTrap;
                    // OutputMib stays optional for new entries; when the source lacks it, nothing
                    // is written for that field.
                    if (srcFmaSendErrList.IsExistErrorCode_OutuptMib() == true)
                    {
                        ErrorCode_OutuptMib = srcFmaSendErrList.ErrorCode_OutuptMib;
                    }

                    // For a new entry, no EventKind element is written when the source value reads
                    // as Nothing, whether from a stored Nothing, a missing element or unparseable
                    // text.
                    if (srcFmaSendErrList.ErrorCode_EventKind != AMScannerEventKind.Nothing)
                    {
                        ErrorCode_EventKind = srcFmaSendErrList.ErrorCode_EventKind;
                    }
                }
            }

            //XML–Ë«”°Ì[–Ãﬁ≥¡ê‹ÿ∞ƒàÕÙ˘¯øS√’([–Ãﬁ≥¡ê‹ÿ∞ƒàÕÙ˘¯ –Ø
            //ê‹ÿ∞ƒàÕÙ˘¯ø ÕˆI±T¡|¢◊¡´Ë 4€º«‰L–Ãﬁ≥¡Ù˘¯øÙ≥(˛Ĺ·[ê‹ÿ◊S√’
            //¨Ø◊Í„F—jXÌX |Ãie®Ÿ◊¡´Ë((ÕÙ˘¯øS√’) –Ø
            {
                // Second stage: exclusion IDs are added as a set union. An ID already excluded
                // here is skipped, and nothing is ever removed from this document's list.
                List<string> srcExceptIDList = srcFmaSendErrList.ErrorCode_ExceptIDList;
                {
                    // This list is also read once, so it does not change while the loop adds
                    // entries.
                    List<string> targetExceptIDList = ErrorCode_ExceptIDList;
                    foreach (string srcExceptErrorCodeID in srcExceptIDList)
                    {
                        if (!targetExceptIDList.Contains(srcExceptErrorCodeID))
                        {
                            // Example: source excludes {A, B} and this document excludes {B}; only
                            // A is added, giving {B, A}.
                            AddExceptErrorCode(srcExceptErrorCodeID);
                        }
                    }
                }

                //XML–Ë«”°Ì[Œ÷‚ÿÀ›ÿ∞ƒà≥Ωøè‹]Íü ]Íü
                //Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø◊ﬁ’æ Œ÷‚ÿˆã—«„±⁄ÿ¿ 4€º«‰LŒ÷‚ÿÀ›ÿ∞ƒà≥Ωø„Ò» S√’
                //¨Ø¡π∏√√”˛È (¡ÆÙÿ Mergeàˆ[ ]Íü

                if (srcFmaSendErrList.IsExistConsumableInfo_RollerNotify_Server() == true)
                {
                    // Third stage: each consumable and maintenance switch is copied only where the
                    // source has the element. A setting absent from the source keeps this
                    // document's value.
                    ConsumableInfo_RollerNotify_Server = srcFmaSendErrList.ConsumableInfo_RollerNotify_Server;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_RollerNotify_Mail() == true)
                {
                    ConsumableInfo_RollerNotify_Mail = srcFmaSendErrList.ConsumableInfo_RollerNotify_Mail;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_RollerNotify_Trap() == true)
                {
                    ConsumableInfo_RollerNotify_Trap = srcFmaSendErrList.ConsumableInfo_RollerNotify_Trap;
                }
                // The Replace* switches are copied as booleans, so source text that fails to parse
                // arrives here as "True" because of the getter's fallback, not as the original
                // text.
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceRollerNotify_Server() == true)
                {
                    ConsumableInfo_ReplaceRollerNotify_Server = srcFmaSendErrList.ConsumableInfo_ReplaceRollerNotify_Server;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceRollerNotify_Mail() == true)
                {
                    ConsumableInfo_ReplaceRollerNotify_Mail = srcFmaSendErrList.ConsumableInfo_ReplaceRollerNotify_Mail;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceRollerNotify_Trap() == true)
                {
                    ConsumableInfo_ReplaceRollerNotify_Trap = srcFmaSendErrList.ConsumableInfo_ReplaceRollerNotify_Trap;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_InklevelNotify_Server() == true)
                {
                    ConsumableInfo_InklevelNotify_Server = srcFmaSendErrList.ConsumableInfo_InklevelNotify_Server;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_InklevelNotify_Mail() == true)
                {
                    ConsumableInfo_InklevelNotify_Mail = srcFmaSendErrList.ConsumableInfo_InklevelNotify_Mail;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_InklevelNotify_Trap() == true)
                {
                    ConsumableInfo_InklevelNotify_Trap = srcFmaSendErrList.ConsumableInfo_InklevelNotify_Trap;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceInkNotify_Server() == true)
                {
                    ConsumableInfo_ReplaceInkNotify_Server = srcFmaSendErrList.ConsumableInfo_ReplaceInkNotify_Server;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceInkNotify_Mail() == true)
                {
                    ConsumableInfo_ReplaceInkNotify_Mail = srcFmaSendErrList.ConsumableInfo_ReplaceInkNotify_Mail;
                }
                if (srcFmaSendErrList.IsExistConsumableInfo_ReplaceInkNotify_Trap() == true)
                {
                    ConsumableInfo_ReplaceInkNotify_Trap = srcFmaSendErrList.ConsumableInfo_ReplaceInkNotify_Trap;
                }

                // Œ÷‚ÿÀ›ÿ∞ƒà◊S√’[“^Õ≠  Ã
                if (srcFmaSendErrList.IsExistMaintenancePartsInfo_Notify_Server() == true)
                {
                    // The maintenance boolean getters have no fallback, so an element that exists
                    // in the source but holds text other than True/False raises here.
                    MaintenancePartsInfo_Notify_Server = srcFmaSendErrList.MaintenancePartsInfo_Notify_Server;
                }
                if (srcFmaSendErrList.IsExistMaintenancePartsInfo_Notify_Mail() == true)
                {
                    MaintenancePartsInfo_Notify_Mail = srcFmaSendErrList.MaintenancePartsInfo_Notify_Mail;
                }
                if (srcFmaSendErrList.IsExistMaintenancePartsInfo_Notify_Trap() == true)
                {
                    MaintenancePartsInfo_Notify_Trap = srcFmaSendErrList.MaintenancePartsInfo_Notify_Trap;
                }
                if (srcFmaSendErrList.IsExistMaintenancePartsInfo_Notify_ReportMode() == true)
                {
                    MaintenancePartsInfo_Notify_ReportMode = srcFmaSendErrList.MaintenancePartsInfo_Notify_ReportMode;
                }

                // The end trace is written only when every stage completes; an exception from any
                // getter or setter skips it.
                WriteTrace(funcName, "End.", AMTrace.Priotity.Detail);
            }
        }

        #region FMAºëÌ√ﬁ–ÿ∑XMLπ¸ÿambûÏª
        /// <summary>
        /// FMAºëÌ√ﬁ–ÿ∑XMLØ≥ªı∑ Ã
        /// </summary>
        public int XMLInfo_Version
        {
            // Unlike the other getters, this has no setter: the version is read-only from this
            // class.
            get
            {
                string version = ReadXML(TAG_XMLINFO_VERSION);

                try
                {                    
                    // Text that int.Parse cannot read, such as a missing value or "1.0", falls
                    // through to the catch.
                    return int.Parse(version);
                }
                catch
                {
                    // Falls back to the base class's USER_XML_VERSION constant; if that constant
                    // is not an integer string, this parse throws out of the getter.
                    return int.Parse(USER_XML_VERSION);
                }
            }
        }
        #endregion

        #region ŸΩƒΩÓ›ÿªJN’±¡¨º£ﬁ∫ﬁ∞ƒàÛÿæ
        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨º£ﬁ∫ﬁ∞ƒà¢Ø¯±
        /// </summary>
        public String ConsumableInfo_RollerNotify_Server
        {
            get
            {
                // Returned as raw text; no parsing or default is applied, so whatever ReadXML
                // yields for a missing element reaches the caller.
                return ReadXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER);
            }
            set
            {
                // Stored as given, with no validation of the text.
                WriteXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER, value);
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_RollerNotify_Server()
        {
            // Lets callers distinguish an absent element from one holding a value, which the merge
            // relies on before copying.
            return ExistXMLElement(TAG_CONSUMABLEINFO_ROLLERNOTIFY_SERVER);
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public String ConsumableInfo_RollerNotify_Mail
        {
            get
            {
                return ReadXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL);
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL, value);
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨¡◊™ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_RollerNotify_Mail()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_ROLLERNOTIFY_MAIL);
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁ◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public String ConsumableInfo_RollerNotify_Trap
        {
            get
            {
                return ReadXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP);
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP, value);
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’±¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_RollerNotify_Trap()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_ROLLERNOTIFY_TRAP);
        }
        #endregion

        #region ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨º£ﬁ∫ﬁ∞ƒàÛÿæ
        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨º£ﬁ∫ﬁ∞ƒà¢Ø¯±
        /// </summary>
        public Boolean ConsumableInfo_ReplaceRollerNotify_Server
        {
            // The Replace* switches read as booleans but fall back to true whenever the stored
            // text is missing or is not True/False.
            get
            {
                try
                {
                    // bool.Parse accepts "True" or "False" in any letter case, with surrounding
                    // white space; anything else reaches the catch.
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                // bool.ToString writes "True" or "False", which the getter parses back.
                WriteXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER, value.ToString());
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceRollerNotify_Server()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_SERVER);
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ConsumableInfo_ReplaceRollerNotify_Mail
        {
            get
            {
                try
                {
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL, value.ToString());
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨¡◊™ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceRollerNotify_Mail()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_MAIL);
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁ◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ConsumableInfo_ReplaceRollerNotify_Trap
        {
            get
            {
                try
                {
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP, value.ToString());
            }
        }

        /// <summary>
        /// ŸΩƒΩÓ›ÿªJN’Øÿ¯∆Ê›ÿ±¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceRollerNotify_Trap()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEROLLERNOTIFY_TRAP);
        }
        #endregion

        #region À›Ø‰·›ª÷›ÿªJN’Øæ¡¨º£ﬁ∫ﬁ∞ƒàÛÿæ
        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨º£ﬁ∫ﬁ∞ƒà¢Ø¯±
        /// </summary>
        public String ConsumableInfo_InklevelNotify_Server
        {
            // Plain text pass-through like the roller setting; no default is substituted.
            get
            {
                return ReadXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER);
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER, value);
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_InklevelNotify_Server()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_SERVER);
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public String ConsumableInfo_InklevelNotify_Mail
        {
            get
            {
                return ReadXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL);
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL, value);
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨¡◊™ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_InklevelNotify_Mail()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_MAIL);
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁ◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public String ConsumableInfo_InklevelNotify_Trap
        {
            get
            {
                return ReadXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP);
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP, value);
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øæ¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_InklevelNotify_Trap()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_INKLEVELNOTIFY_TRAP);
        }
        #endregion

        #region À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨º£ﬁ∫ﬁ∞ƒàÛÿæ
        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨º£ﬁ∫ﬁ∞ƒà¢Ø¯±
        /// </summary>
        public Boolean ConsumableInfo_ReplaceInkNotify_Server
        {
            // Same true-by-default parsing as the roller replacement switches.
            get
            {
                try
                {
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER, value.ToString());
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceInkNotify_Server()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_SERVER);
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ConsumableInfo_ReplaceInkNotify_Mail
        {
            get
            {
                try
                {
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL, value.ToString());
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨¡◊™ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceInkNotify_Mail()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_MAIL);
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁ◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ConsumableInfo_ReplaceInkNotify_Trap
        {
            get
            {
                try
                {
                    return (bool.Parse(ReadXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP)));
                }
                catch
                {
                    return true;
                }
            }
            set
            {
                WriteXML(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP, value.ToString());
            }
        }

        /// <summary>
        /// À›Ø‰·›ª÷›ÿªJN’Øÿ¯∆Ê›ÿæ¡¨¡◊™ﬁ’◊Ø°ºÃ›ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistConsumableInfo_ReplaceInkNotify_Trap()
        {
            return ExistXMLElement(TAG_CONSUMABLEINFO_REPLACEINKNOTIFY_TRAP);
        }
        #endregion

        #region Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø±¡¨º£ﬁ∫ﬁ∞ƒàÛÿæ
        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø±¡¨º£ﬁ∫ﬁ∞ƒà¢Ø¯±
        /// </summary>
        public Boolean MaintenancePartsInfo_Notify_Server
        {
            // No try/catch here: a missing or non-True/False value makes bool.Parse throw to the
            // caller, so check IsExistMaintenancePartsInfo_Notify_Server first when the element
            // may be absent.
            get
            {
                return (bool.Parse(ReadXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER)));
            }
            set
            {
                WriteXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER, value.ToString());
            }
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø±¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistMaintenancePartsInfo_Notify_Server()
        {
            return ExistXMLElement(TAG_MAINTENANCEPARTSINFO_NOTIFY_SERVER);
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean MaintenancePartsInfo_Notify_Mail
        {
            // Throws like the server switch when the stored text is not True/False.
            get
            {
                return (bool.Parse(ReadXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL)));
            }
            set
            {
                WriteXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL, value.ToString());
            }
        }

        /// <summary>
        /// Existence check for the mail switch, used by the merge before copying it.
        /// </summary>
        public bool IsExistMaintenancePartsInfo_Notify_Mail()
        {
            return ExistXMLElement(TAG_MAINTENANCEPARTSINFO_NOTIFY_MAIL);
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø¡◊™ﬁ’◊Ø°ºÃ›ﬁ◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean MaintenancePartsInfo_Notify_Trap
        {
            // Throws like the server switch when the stored text is not True/False.
            get
            {
                return (bool.Parse(ReadXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP)));
            }
            set
            {
                WriteXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP, value.ToString());
            }
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø¡◊™ﬁ’◊Ø°ºÃ›ﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨Ø¢¯ÿ∞ƒàÔ√’”√¢î
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ|false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistMaintenancePartsInfo_Notify_Trap()
        {
            return ExistXMLElement(TAG_MAINTENANCEPARTSINFO_NOTIFY_TRAP);
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø◊S√’[“^Õ≠  Ã
        /// </summary>
        public String MaintenancePartsInfo_Notify_ReportMode
        {
            // Kept as raw text; this class gives the value no meaning of its own.
            get
            {
                return ReadXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_REPORTMODE);
            }
            set
            {
                WriteXML(TAG_MAINTENANCEPARTSINFO_NOTIFY_REPORTMODE, value);
            }
        }

        /// <summary>
        /// Œ÷‚ÿÀ›ÿ∞ƒà≥Ωø◊S√’[“^Õ≠  Ãƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê
        /// </summary>
        /// <returns>true¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î (◊S√’[“^Õ≠  Ã¿›ÿ∞ƒà¢Ø¯±L0˜≈⁄ÿ)</returns>
        /// <returns>false¢¯ÿ∞ƒàﬂÔÔ°¨¢¯ÿ∞ƒàÔ√¢î◊ïÌÍ</returns>
        public bool IsExistMaintenancePartsInfo_Notify_ReportMode()
        {
            return ExistXMLElement(TAG_MAINTENANCEPARTSINFO_NOTIFY_REPORTMODE);
        }

        #endregion

        #region XMLŒ◊∞ƒàêÿƒﬁ”‡“◊—˚÷Í[…¨Ø‡„Ó√•¿ ˇÙ¡ÿ[X
        /// <summary>
        /// XMLŒ◊∞ƒàêÿƒﬁ”‡“ŸΩ›—ˆ[…¨Ø*,+\·∂“»∞º«ÍÆ–ƒÍ∏Ê,“^Õ≠µÿ¥•÷æ◊›⁄‘µÿ∏Ê¯â[Z
        /// </summary>
        /// <returns>*,+\·∂“»∞º«Í</returns>
        public List<string> ErrorCode_SendIDList
        {
            // Each call reloads the file from disk and returns one ID per matching element. It can
            // hold duplicates, and an element with no ID attribute contributes an empty string.
            get
            {
                return GetElementAttrList(TAG_SENDERRLIST_ERRCODE, ATTR_SENDERRLIST_ERRCODE);
            }
        }

        /// <summary>
        /// XMLŒ◊∞ƒà≈◊Á(≈◊ÿˆãÕÙ˘¯ )„Ó√•¨ˆ[…¨Ø*,+\·∂“»∞º«Í
        /// </summary>
        /// <returns>*,+\·∂“»∞º«Í</returns>
        public List<string> ErrorCode_ExceptIDList
        {
            // Uses the same ID attribute name as the send list, applied to the ExceptErrorList
            // elements.
            get
            {
                return GetElementAttrList(TAG_EXCEPTERRLIST_ERRCODE, ATTR_SENDERRLIST_ERRCODE);
            }
        }

        /// <summary>
        /// Œ◊∞ƒàêÿƒﬁ[…¨Ø‡„Ó√•ID[Øƒ◊ÃﬁÙ⁄ ’ﬁ∏∆Ø‰∫◊[
        /// </summary>
        public string Target_ErrorCodeID
        {
            // Write-only: the selection can be set but not read back. It takes effect on every
            // later ErrorCode_* access until it is set again.
            set 
            {
                selectErrID = value;
            }
        }
        #endregion

        #region Œ◊∞êÿƒﬁªÛÿæµÿ[…¨Øƒ‰º›ﬁÿÿ∏º«Í∞Ê
        /// <summary>
        /// Œ◊∞êÿƒﬁÕŸΩ›Ìﬂ[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public String ErrorCode_Type
        {
            get
            {
                // The path is built fresh on each access, so changing the selected ID between
                // calls changes which entry is read.
                return ReadXML(string.Format(TAG_ERRCODE_TYPE, selectErrID));
            }
            set
            {
                // Writes under whichever ID is currently selected, so select the ID first or the
                // value lands under the previous or empty ID.
                WriteXML(string.Format(TAG_ERRCODE_TYPE, selectErrID), value);
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁÕŸΩ›Ìﬂ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_Type()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_TYPE, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁŒ◊∞ƒàÿæ¬ﬁ[…¨Øƒ‰º›ﬁÿÿ∏º«Í 0x00000~0xFFFFF
        /// </summary>
        public long ErrorCode_DetailCode
        {
            get
            {
                // Parses the stored text as base-16 into a 32-bit unsigned value, then widens it
                // to long. For example, "1A2B" reads as 6699, and text above FFFFFFFF throws
                // OverflowException.
                return Convert.ToUInt32(ReadXML(string.Format(TAG_ERRCODE_DETAILCODE, selectErrID)), 16);                
            }
            set
            {
                // Writes uppercase hex with no prefix or padding: 6699 is stored as "1A2B", which
                // the getter reads back.
                WriteXML(string.Format(TAG_ERRCODE_DETAILCODE, selectErrID), value.ToString("X"));
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁŒ◊∞ƒàÿæ¬ﬁ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_DetailCode()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_DETAILCODE, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁ±¡¨º£ﬁ∫ﬁ∞ƒà[…¨Ø“ áÿ√¢˛¡Ù‹≥¿´Øÿæˇ
        /// </summary>
        public Boolean ErrorCode_SendServer
        {
            get
            {
                // Throws when the stored text is missing or not True/False; there is no default
                // for per-code switches.
                return (bool.Parse(ReadXML(string.Format(TAG_ERRCODE_CODE_SENDSERVER, selectErrID))));
            }
            set
            {
                WriteXML(string.Format(TAG_ERRCODE_CODE_SENDSERVER, selectErrID), value.ToString());
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁ±¡¨º£ﬁ∫ﬁ∞ƒà¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_SendServer()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_CODE_SENDSERVER, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁ¡◊™ﬁ’◊[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ErrorCode_SendMail
        {
            get
            {
                // Same strict parsing as SendServer; callers needing tolerance check
                // IsExistErrorCode_SendMail first.
                return (bool.Parse(ReadXML(string.Format(TAG_ERRCODE_CODE_SENDMAIL, selectErrID))));
            }
            set
            {
                WriteXML(string.Format(TAG_ERRCODE_CODE_SENDMAIL, selectErrID), value.ToString());
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨ØŒ◊∞ƒàÿæ¬ﬁ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_SendMail()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_CODE_SENDMAIL, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁ¡◊™ﬁ’◊Ø°ºÃ›ﬁ[…¨Øƒ‰º›ﬁÿÿ∏º«Í HP OVÃ´€Ì…ØÃ¡›ª÷›ÿªJN’ ’∏≥¿
        /// </summary>
        public Boolean ErrorCode_SendTrap
        {
            get
            {
                // Same strict parsing as SendServer.
                return (bool.Parse(ReadXML(string.Format(TAG_ERRCODE_CODE_SENDTRAP, selectErrID))));
            }
            set
            {
                WriteXML(string.Format(TAG_ERRCODE_CODE_SENDTRAP, selectErrID), value.ToString());
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨ØŒ◊∞ƒàÿæ¬ﬁ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_SendTrap()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_CODE_SENDTRAP, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁ·›øÿÒ≥[…¨Øƒ‰º›ﬁÿÿ∏º«Í
        /// </summary>
        public Boolean ErrorCode_OutuptMib
        {
            get
            {
                // Same strict parsing as SendServer; the misspelt name is the one the merge and
                // other callers use.
                return (bool.Parse(ReadXML(string.Format(TAG_ERRCODE_CODE_OUTPUTMIB, selectErrID))));
            }
            set
            {
                WriteXML(string.Format(TAG_ERRCODE_CODE_OUTPUTMIB, selectErrID), value.ToString());
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁÕ·›øÿÒ≥ƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨ØŒ◊∞ƒàÿæ¬ﬁ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_OutuptMib()
        {
            return ExistXMLElement(string.Format(TAG_ERRCODE_CODE_OUTPUTMIB, selectErrID));
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁÕÙ˘¯øÕˆÿæ[…¨Øƒ‰º›ﬁÿÿ∏º«Î
        /// </summary>
        public AMScannerEventKind ErrorCode_EventKind
        {
            get
            {
                // The event kind is stored as the enum's integer value, not its name.
                string strEventKind = ReadXML(string.Format(TAG_ERRCODE_CODE_EVENT_KIND, selectErrID));

                try
                {                    
                     // The cast does not check that the integer is a defined AMScannerEventKind
                     // member, so an unknown number comes back as an undefined enum value rather
                     // than Nothing.
                     return ((AMScannerEventKind)int.Parse(strEventKind));
                }
                catch
                {
                     // Missing or non-numeric text, for example "Error", reads as Nothing, which
                     // the merge treats as "no event kind".
                     return AMScannerEventKind.Nothing;
                }
            }
            set
            {
                // Writes the numeric form, such as "3" for a member whose value is 3, matching
                // what the getter parses.
                WriteXML(string.Format(TAG_ERRCODE_CODE_EVENT_KIND, selectErrID), ((int)value).ToString());
            }
        }

        /// <summary>
        /// Œ◊∞êÿƒﬁÕÙ˘¯øÕˆÿƒ‰º›ﬁÿÿ∏º«ÍÆ–ƒÍ∏Ê[…¨ØŒ◊∞ƒàÿæ¬ﬁ¢¯ÿ∞ƒàÔ√¢î
        /// </summary>
        public bool IsExistErrorCode_EventKind()
        {
            // Existence check only; the element may exist yet hold text that reads as Nothing.
            return ExistXMLElement(string.Format(TAG_ERRCODE_CODE_EVENT_KIND, selectErrID));
        }
        #endregion

        /// <summary>
        /// XML…¨Ø*,+\·∂“»∞µ–[»∞º«Í
        /// </summary>
        /// <param name="ElementPath">»∞º«Íªõ∏</param>
        /// <param name="attrName">ﬂ¸™∏µÿ¥•÷</param>
        /// <returns>[»∞º«Í(◊ℕı‹∏„”¬˛ëÿ˙€)</returns>
        private List<string> GetElementAttrList(string ElementPath, string attrName)
        {
            // Reads the file behind XmlFilePath directly instead of going through ReadXML, so it
            // sees the document as last stored on disk.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            // A missing file is reported as an FMAException after an error trace line, rather than
            // returning an empty list.
            if (!File.Exists(XmlFilePath))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("XML file was not exist. XmlFileName={0}", XmlFilePath));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Not exist XML file");
            }

            XmlDocument targetDoc = new XmlDocument();
            // With no resolver, the document loader does not fetch external DTDs or entities
            // referenced by the file.
            targetDoc.XmlResolver = null;

            // The stream is disposed as soon as loading finishes, so the file is held open only
            // during Load.
            using (FileStream fStream = FMACommonLib.OpenFileToRead(XmlFilePath))
            {
                targetDoc.Load(fStream);
            }

            XPathNavigator nv = targetDoc.CreateNavigator();
            // ElementPath must select nodes; the cast fails for an expression that returns a
            // number, string or boolean.
            XPathNodeIterator nvIter = (XPathNodeIterator)nv.Evaluate(ElementPath);
            List<string> v = new List<string>();
            while (nvIter.MoveNext())
            {
                // GetAttribute returns an empty string when the element lacks the attribute, so
                // such entries stay in the list as "".
                v.Add(nvIter.Current.GetAttribute(attrName, ""));
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            // An empty list means no element matched; the file itself existed and loaded.
            return v;
        }

        /// <summary>
        /// Adds one entry to the exclusion list. The ID is carried only by the path's predicate,
        /// and the element is given empty text because callers read back only the ID attribute.
        /// </summary>
        public void AddExceptErrorCode(string exceptErrorID)
        {
            WriteXML(string.Format(TAG_EXCEPTERRLIST_ERRCODE_WITH_ID, exceptErrorID), string.Empty);
        }

    }
}
