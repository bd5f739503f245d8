/*
 * Gives named, typed get/set access to single elements of an inventory XML document. Each property
 * pairs with one TAG_ path constant and forwards to ReadXML or WriteXML, which come from the
 * FMAXml base; the class itself declares only constants and keeps no other state.
 * FMAPrevInventoryXml passes PrevInventoryXML to the base constructor. FMANewInventoryXml inherits
 * every accessor unchanged and only passes NewInventoryXML through the protected constructor, so
 * both types use one element layout. Most values travel as raw strings; the Int32 properties parse
 * on read, fall back to a default on any parse failure, and format with ToString on write. A
 * static check reports whether the new inventory file exists on disk.
 */
using System;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// １世代前の情報XMLファイルを操作するクラス
    /// </summary>
    public class FMAPrevInventoryXml : FMAXml
    {
        //タグ名
        private const string TAG_XMLINFO_VERSION = "XMLInfo/Version";
        /// <summary>
        /// Each TAG_ constant is a slash-separated element path handed unchanged to ReadXML or
        /// WriteXML, and its first segment groups the values under Manage, Software, Hardware or
        /// AddInfo. XML names are case-sensitive, so every segment must match the stored document
        /// exactly: Hardware/model is lower-case while Hardware/ProductName is not, and renaming a
        /// constant's value moves the data to a different element.
        /// </summary>
        private const string TAG_LASTUPDATE = "Manage/LastUpdate";
        /// <summary>
        /// The suffixed LastUpdate_ paths are separate elements beside Manage/LastUpdate. Each
        /// property below writes only its own path, so stamping one of them through this class
        /// leaves the others as they were.
        /// </summary>
        private const string TAG_LASTUPDATE_SYSTEM = "Manage/LastUpdate_SYSTEM";
        private const string TAG_LASTUPDATE_SOFTVL = "Manage/LastUpdate_SOFTVL";
        private const string TAG_LASTUPDATE_DEVICE = "Manage/LastUpdate_DEVICE";
        private const string TAG_LASTUPDATE_ONSTART = "Manage/LastUpdate_ONSTART";
        /// <summary>
        /// These two Manage paths are independent of the LastUpdate family. Nothing here updates
        /// them together with any timestamp.
        /// </summary>
        private const string TAG_LASTSENDINVENTORY = "Manage/LastSendInventory";
        private const string TAG_LASTTARGET_SERVER = "Manage/LastTarget_SERVER";
        /// <summary>
        /// Software group. These are plain text elements; no path in this group is read as a number
        /// by any property in this class.
        /// </summary>
        private const string TAG_COMPUTERNAME = "Software/ComputerName";
        private const string TAG_OSNAME = "Software/OSName";
        private const string TAG_OSVERSION = "Software/OSVersion";
        private const string TAG_MACADDRESS = "Software/MacAddress";
        private const string TAG_IPADDRESS = "Software/IPAddress";
        private const string TAG_SUBNETMASK = "Software/SubnetMask";
        /// <summary>
        /// From here the Software paths mostly come in Ver/DspVer pairs. The two members of a pair
        /// are distinct elements, and nothing in this class derives one from the other or keeps
        /// them consistent.
        /// </summary>
        private const string TAG_VERTWAINDRV = "Software/VerTWAINDrv";
        private const string TAG_DSPVERTWAINDRV = "Software/DspVerTWAINDrv";
        private const string TAG_VERTWAINENV = "Software/VerTWAINEnv";
        private const string TAG_DSPVERTWAINENV = "Software/DspVerTWAINEnv";
        private const string TAG_VERISISDRV = "Software/VerISISDrv";
        private const string TAG_DSPVERISISDRV = "Software/DspVerISISDrv";
        private const string TAG_VERSVRSDRV = "Software/VerSVRSDrv";
        private const string TAG_DSPVERSVRSDRV = "Software/DspVerSVRSDrv";
        private const string TAG_VERSCANDALL = "Software/VerScandAll";
        private const string TAG_DSPVERSCANDALL = "Software/DspVerScandAll";
        private const string TAG_VERSCANDALLENV = "Software/VerScandAllEnv";
        private const string TAG_DSPVERSCANDALLENV = "Software/DspVerScandAllEnv";
        private const string TAG_VERSCANDALLSETTING = "Software/VerScandAllSetting";
        private const string TAG_DSPVERSCANDALLSETTING = "Software/DspVerScandAllSetting";
        private const string TAG_VERSCANDALLLITE = "Software/VerScandAllLite";
        private const string TAG_DSPVERSCANDALLLITE = "Software/DspVerScandAllLite";
        private const string TAG_VERSDK = "Software/VerSDK";
        private const string TAG_DSPVERSDK = "Software/DspVerSDK";
        private const string TAG_VERUSERUPP = "Software/VerUserUpp";
        private const string TAG_DSPVERUSERUPP = "Software/DspVerUserUpp";
        private const string TAG_VERSCANTOSPS = "Software/VerScantoSPS";
        private const string TAG_DSPVERSCANTOSPS = "Software/DspVerScantoSPS";
        /// <summary>
        /// The Agent and AgentSetting pairs follow the same Ver/DspVer pattern as the driver
        /// entries above.
        /// </summary>
        private const string TAG_VERAGENT = "Software/VerAgent";
        private const string TAG_DSPVERAGENT = "Software/DspVerAgent";
        private const string TAG_VERAGENTSETTING = "Software/VerAgentSetting";
        private const string TAG_DSPVERAGENTSETTING = "Software/DspVerAgentSetting";
        private const string TAG_VERSOP = "Software/VerSOP";
        private const string TAG_DSPVERSOP = "Software/DspVerSOP";
        private const string TAG_VERSOPENV = "Software/VerSOPEnv";
        private const string TAG_DSPVERSOPENV = "Software/DspVerSOPEnv";
        private const string TAG_VERSOPSETTING = "Software/VerSOPSetting";
        private const string TAG_DSPVERSOPSETTING = "Software/DspVerSOPSetting";
        private const string TAG_VERERG = "Software/VerERG";
        private const string TAG_DSPVERERG = "Software/DspVerERG";
        private const string TAG_VERMANUAL = "Software/VerManual";
        private const string TAG_DSPVERMANUAL = "Software/DspVerManual";
        /// <summary>
        /// Hardware group. It mixes identity fields, version pairs and counters, and every one of
        /// them is exposed as a string property.
        /// </summary>
        private const string TAG_MODEL = "Hardware/model";
        private const string TAG_PRODUCTNAME = "Hardware/ProductName";
        private const string TAG_ICONTYPE = "Hardware/IconType";
        /// <summary>
        /// The n_ prefix is part of the stored element name and is used unchanged as the property
        /// name.
        /// </summary>
        private const string TAG_N_SERIAL = "Hardware/n_serial";
        private const string TAG_N_DESTINATION = "Hardware/n_destination";
        /// <summary>
        /// The constant is named VERFIRMWARE, but the element is Hardware/VerFirm, and the
        /// properties built on these two constants are VerFirmware and DspVerFirmware. Searching a
        /// stored file needs the shorter element name.
        /// </summary>
        private const string TAG_VERFIRMWARE = "Hardware/VerFirm";
        private const string TAG_DSPVERFIRMWARE = "Hardware/DspVerFirm";
        private const string TAG_VERIMPRINTER = "Hardware/VerImprinter";
        private const string TAG_DSPVERIMPRINTER = "Hardware/DspVerImprinter";
        /// <summary>
        /// first_num and the nb_ paths hold values that read like counts. They are still exchanged
        /// as strings, so any numeric handling is left to callers.
        /// </summary>
        private const string TAG_FIRST_NUM = "Hardware/first_num";
        private const string TAG_NB_PAGES = "Hardware/nb_pages";
        private const string TAG_NB_PAGES_FB = "Hardware/nb_pages_FB";
        private const string TAG_NB_PAGES_RETURN = "Hardware/nb_pages_Return";
        private const string TAG_NB_CLEAN = "Hardware/nb_clean";
        private const string TAG_NB_BRAKE = "Hardware/nb_brake";
        private const string TAG_NB_PICK = "Hardware/nb_pick";
        private const string TAG_NB_SEPARATOR = "Hardware/nb_separator";
        private const string TAG_NB_PAD = "Hardware/nb_pad";
        private const string TAG_NB_FEED = "Hardware/nb_feed";
        private const string TAG_NB_ASSIST = "Hardware/nb_assist";
        private const string TAG_NB_INKPOS = "Hardware/nb_inkpos";
        private const string TAG_NB_INKPRE = "Hardware/nb_inkpre";
        private const string TAG_NB_INKFRONT = "Hardware/nb_inkfront";
        private const string TAG_NB_INKBACK = "Hardware/nb_inkback";
        /// <summary>
        /// The TAG_LF_ constants resolve to nb_lf_ elements, not lf_ ones, and their properties
        /// carry the nb_lf_ names.
        /// </summary>
        private const string TAG_LF_BRAKE = "Hardware/nb_lf_brake";
        private const string TAG_LF_PICK = "Hardware/nb_lf_pick";
        private const string TAG_LF_SEPARATOR = "Hardware/nb_lf_separator";
        private const string TAG_LF_PAD = "Hardware/nb_lf_pad";
        private const string TAG_LF_FEED = "Hardware/nb_lf_feed";
        private const string TAG_LF_ASSIST = "Hardware/nb_lf_assist";
        /// <summary>
        /// The TAG_LFWN_ constants resolve to nb_wn_ elements. The LF in the constant name does not
        /// appear in the path or in the property names (nb_wn_brake and so on).
        /// </summary>
        private const string TAG_LFWN_BRAKE = "Hardware/nb_wn_brake";
        private const string TAG_LFWN_PICK = "Hardware/nb_wn_pick";
        private const string TAG_LFWN_SEPARATOR = "Hardware/nb_wn_separator";
        private const string TAG_LFWN_PAD = "Hardware/nb_wn_pad";
        private const string TAG_LFWN_FEED = "Hardware/nb_wn_feed";
        private const string TAG_LFWN_ASSIST = "Hardware/nb_wn_assist";
        private const string TAG_LFWN_INK = "Hardware/nb_wn_ink";
        /// <summary>
        /// The element name nb_cyc_clean keeps the nb_ prefix, while the constant drops it.
        /// </summary>
        private const string TAG_CYC_CLEAN = "Hardware/nb_cyc_clean";
        private const string TAG_PHYS_INFO = "Hardware/phys_info";
        private const string TAG_EML_MODE = "Hardware/eml_mode";
        private const string TAG_EML_ORG_NAME = "Hardware/eml_org_name";
        /// <summary>
        /// CGA, VerCGA and DspVerCGA are three separate Hardware elements; writing one leaves the
        /// other two untouched.
        /// </summary>
        private const string TAG_CGA = "Hardware/CGA";
        private const string TAG_VERCGA = "Hardware/VerCGA";
        private const string TAG_DSPVERCGA = "Hardware/DspVerCGA";
        /// <summary>
        /// These two constants sit among the Hardware constants, but their paths live under the
        /// Software group, so VerHVRSDrv and DspVerHVRSDrv are read and written as Software
        /// elements.
        /// </summary>
        private const string TAG_VERHVRSDRV = "Software/VerHVRSDrv";
        private const string TAG_DSPVERHVRSDRV = "Software/DspVerHVRSDrv";
        private const string TAG_SLEEPMODE = "Hardware/sleepmode";
        /// <summary>
        /// fi5000n_IP and fi5000n_name are Hardware elements separate from Software/IPAddress and
        /// Software/ComputerName. Setting one pair never changes the other.
        /// </summary>
        private const string TAG_FI5000N_IP = "Hardware/fi5000n_IP";
        private const string TAG_FI5000N_NAME = "Hardware/fi5000n_name";
        /// <summary>
        /// DeviceOnlineStat belongs to the Hardware group even though it is declared after the
        /// other Hardware entries.
        /// </summary>
        private const string TAG_DEVICEONLINESTAT = "Hardware/DeviceOnlineStat";
        /// <summary>
        /// AddInfo group. It holds the only integer-typed properties apart from XMLInfo_Version,
        /// together with several plain string fields.
        /// </summary>
        private const string TAG_PRODUCTTYPE = "AddInfo/producttype";
        private const string TAG_SUPPORTED = "AddInfo/supported";
        /// <summary>
        /// Every statflag path is exposed as an Int32 property that parses on read and returns 0
        /// when parsing fails. Changing one of these paths changes where that integer is stored,
        /// not how it is converted.
        /// </summary>
        private const string TAG_STATFLAGPAD = "AddInfo/statflagPad";
        private const string TAG_STATFLAGPCKROLLER = "AddInfo/statflagPckroller";
        private const string TAG_STATFLAGBRKROLLER = "AddInfo/statflagBrkroller";
        private const string TAG_STATFLAGSEPROLLER = "AddInfo/statflagSeproller";
        private const string TAG_STATFLAGASSROLLER = "AddInfo/statflagAssroller";
        private const string TAG_STATFLAGFEEDROLLER = "AddInfo/statflagFeedroller";
        private const string TAG_STATFLAGPRTCART = "AddInfo/statflagPrtCart";
        /// <summary>
        /// PrtCartType is a string element that sits beside statflagPrtCart. Unlike that flag, it
        /// is never parsed.
        /// </summary>
        private const string TAG_PRTCARTTYPE = "AddInfo/PrtCartType";
        /// <summary>
        /// The element names InvGetType and VendorType start with a capital letter, but the
        /// properties built on them are invGetType and vendorType.
        /// </summary>
        private const string TAG_INVGETTYPE = "AddInfo/InvGetType";
        private const string TAG_VENDORTYPE = "AddInfo/VendorType";


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMAPrevInventoryXml(AMTrace parentTrace)
            : base(OperateXMLType.PrevInventoryXML, parentTrace)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected FMAPrevInventoryXml(OperateXMLType type, AMTrace parentTrace)
            : base(type, parentTrace)
        {
        }       

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMAPrevInventoryXml()
            : base(OperateXMLType.PrevInventoryXML, null)
        {
        }

        /// <summary>
        /// 文書区分
        /// </summary>
        public Int32 XMLInfo_Version
        {
            // Reads the version as text and converts it. ReadXML runs outside the try, so any
            // exception it raises reaches the caller unchanged; only the conversion is guarded.
            get
            {
                // The raw text is whatever ReadXML yields for this path, including its result when
                // the element is absent.
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_XMLINFO_VERSION);
                try
                {
                    // Int32.Parse uses the Integer number style: " 4 " gives 4, "-1" gives -1,
                    // while "4.0", "" and null throw. "2147483648" throws on overflow, so each of
                    // these lands in the catch below.
                    return Int32.Parse(val);
                }
                catch
                {
                    // On any parse failure the getter parses USER_XML_VERSION instead, a member
                    // reached through FMAXml or one of its bases. That second Parse is outside any
                    // try, so if that value is not an integer string the exception reaches the
                    // caller.
                    return Int32.Parse(USER_XML_VERSION);
                }
            }

            // Stores the number as its decimal string, so setting 3 writes "3" and a later get
            // returns 3 without reaching the fallback.
            set
            {
                // value.ToString() uses the current culture. A reader parsing under the same
                // culture gets the same number back.
                this.WriteXML(FMAPrevInventoryXml.TAG_XMLINFO_VERSION, value.ToString());
            }
        }

        /// <summary>
        /// 最終更新日
        /// </summary>
        public string LastUpdate
        {
            // Returns the stored text as is. No date parsing or formatting happens here, so the
            // string's format is whatever the writer used.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTUPDATE);
            }

            // Stores the given string without validation. Keeping a consistent date format across
            // the LastUpdate fields is left to callers.
            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTUPDATE, value);
            }
        }

        /// <summary>
        /// システム最終更新日
        /// </summary>
        public string LastUpdate_SYSTEM
        {
            // Pass-through to ReadXML for its own Manage path. It has no link to LastUpdate, so
            // the two can hold different values.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTUPDATE_SYSTEM);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTUPDATE_SYSTEM, value);
            }
        }

        /// <summary>
        /// ソフト最終更新日
        /// </summary>
        public string LastUpdate_SOFTVL
        {
            // Same raw-string read as the other LastUpdate_ fields, but for its own element only.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTUPDATE_SOFTVL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTUPDATE_SOFTVL, value);
            }
        }

        /// <summary>
        /// デバイス最終更新日
        /// </summary>
        public string LastUpdate_DEVICE
        {
            // Raw string read of the DEVICE timestamp element; no conversion.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTUPDATE_DEVICE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTUPDATE_DEVICE, value);
            }
        }

        /// <summary>
        /// 起動時最終更新日
        /// </summary>
        public string LastUpdate_ONSTART
        {
            // Raw string read of the ONSTART timestamp element; no conversion.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTUPDATE_ONSTART);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTUPDATE_ONSTART, value);
            }
        }

        /// <summary>
        /// デバイス認証実行日
        /// </summary>
        public string LastSendInventory
        {
            // Returns the LastSendInventory text unparsed. Whether it is a date is not checked
            // here.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTSENDINVENTORY);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTSENDINVENTORY, value);
            }
        }

        /// <summary>
        /// デバイス認証情報送信先
        /// </summary>
        public string LastTarget_SERVER
        {
            // Returns the stored target text unchanged. Nothing in this class validates it as a
            // host name or address.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LASTTARGET_SERVER);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LASTTARGET_SERVER, value);
            }
        }

        /// <summary>
        /// ComputerName
        /// </summary>
        public string ComputerName
        {
            // The computer name is stored and returned as text. Case and surrounding whitespace
            // survive a round trip because nothing here normalises them.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_COMPUTERNAME);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_COMPUTERNAME, value);
            }
        }

        /// <summary>
        /// OSName
        /// </summary>
        public string OSName
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_OSNAME);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_OSNAME, value);
            }
        }

        /// <summary>
        /// OSVersion
        /// </summary>
        public string OSVersion
        {
            // The OS version is kept as text, so comparing two values read here compares strings
            // unless the caller parses them first.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_OSVERSION);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_OSVERSION, value);
            }
        }

        /// <summary>
        /// MacAddress
        /// </summary>
        public string MacAddress
        {
            // No format conversion is applied, so whatever separator style was written is what
            // readers get back.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_MACADDRESS);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_MACADDRESS, value);
            }
        }

        /// <summary>
        /// IPAddress
        /// </summary>
        public string IPAddress
        {
            // Stored as an unparsed string. Nothing here checks it against SubnetMask or
            // fi5000n_IP.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_IPADDRESS);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_IPADDRESS, value);
            }
        }

        /// <summary>
        /// SubnetMask
        /// </summary>
        public string SubnetMask
        {
            // Returned independently of IPAddress. A reader that needs both makes two separate
            // ReadXML calls.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_SUBNETMASK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_SUBNETMASK, value);
            }
        }


        /// <summary>
        /// VerAgent
        /// </summary>
        public string VerAgent
        {
            // VerAgent and DspVerAgent are read separately. A caller that wants a matching pair
            // must read both and cannot rely on this class to relate them.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERAGENT);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERAGENT, value);
            }
        }

        /// <summary>
        /// DspVerAgent
        /// </summary>
        public string DspVerAgent
        {
            // The Dsp-prefixed sibling of VerAgent, kept as its own element and returned as text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERAGENT);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERAGENT, value);
            }
        }

        /// <summary>
        /// VerAgentSetting
        /// </summary>
        public string VerAgentSetting
        {
            // VerAgentSetting and its Dsp partner follow the same independent-pair rule as
            // VerAgent.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERAGENTSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERAGENTSETTING, value);
            }
        }

        /// <summary>
        /// DspVerAgentSetting
        /// </summary>
        public string DspVerAgentSetting
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERAGENTSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERAGENTSETTING, value);
            }
        }

        /// <summary>
        /// VerScandAll
        /// </summary>
        public string VerScandAll
        {
            // First of the ScandAll family: base, Env, Setting and Lite, each with a Dsp sibling.
            // Every one is a separate Software element.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSCANDALL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSCANDALL, value);
            }
        }

        /// <summary>
        /// DspVerScandAll
        /// </summary>
        public string DspVerScandAll
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALL, value);
            }
        }
        
        /// <summary>
        /// VerScandAllEnv
        /// </summary>
        public string VerScandAllEnv
        {
            // The Env variant is read from its own path and does not fall back to VerScandAll when
            // missing.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSCANDALLENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSCANDALLENV, value);
            }
        }

        /// <summary>
        /// DspVerScandAllEnv
        /// </summary>
        public string DspVerScandAllEnv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLENV, value);
            }
        }


        /// <summary>
        /// VerScandAllSetting
        /// </summary>
        public string VerScandAllSetting
        {
            // The Setting variant has no fallback to the base ScandAll version either.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSCANDALLSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSCANDALLSETTING, value);
            }
        }

        /// <summary>
        /// DspVerScandAllSetting
        /// </summary>
        public string DspVerScandAllSetting
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLSETTING, value);
            }
        }

        /// <summary>
        /// VerScandAllLite
        /// </summary>
        public string VerScandAllLite
        {
            // The Lite variant is stored apart from the base ScandAll version, so both can be
            // present at once.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSCANDALLLITE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSCANDALLLITE, value);
            }
        }

        /// <summary>
        /// DspVerScandAllLite
        /// </summary>
        public string DspVerScandAllLite
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLLITE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSCANDALLLITE, value);
            }
        }

        /// <summary>
        /// VerSDK
        /// </summary>
        public string VerSDK
        {
            // Plain Ver/DspVer pair for SDK, read as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSDK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSDK, value);
            }
        }

        /// <summary>
        /// DspVerSDK
        /// </summary>
        public string DspVerSDK
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSDK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSDK, value);
            }
        }

        /// <summary>
        /// VerUserUpp
        /// </summary>
        public string VerUserUpp
        {
            // Plain Ver/DspVer pair for UserUpp, read as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERUSERUPP);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERUSERUPP, value);
            }
        }

        /// <summary>
        /// DspVerUserUpp
        /// </summary>
        public string DspVerUserUpp
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERUSERUPP);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERUSERUPP, value);
            }
        }

        /// <summary>
        /// VerScantoSPS
        /// </summary>
        public string VerScantoSPS
        {
            // Ver/DspVer pair for ScantoSPS. The element names keep the mixed-case "Scanto"
            // spelling.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSCANTOSPS);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSCANTOSPS, value);
            }
        }

        /// <summary>
        /// DspVerScantoSPS
        /// </summary>
        public string DspVerScantoSPS
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSCANTOSPS);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSCANTOSPS, value);
            }
        }

        /// <summary>
        /// VerTWAINDrv
        /// </summary>
        public string VerTWAINDrv
        {
            // The TWAIN driver and TWAIN environment entries are two separate pairs; neither is
            // derived from the other.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERTWAINDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERTWAINDRV, value);
            }
        }

        /// <summary>
        /// DspVerTWAINDrv
        /// </summary>
        public string DspVerTWAINDrv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERTWAINDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERTWAINDRV, value);
            }
        }

        /// <summary>
        /// VerTWAINEnv
        /// </summary>
        public string VerTWAINEnv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERTWAINENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERTWAINENV, value);
            }
        }

        /// <summary>
        /// DspVerTWAINEnv
        /// </summary>
        public string DspVerTWAINEnv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERTWAINENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERTWAINENV, value);
            }
        }

        /// <summary>
        /// VerISISDrv
        /// </summary>
        public string VerISISDrv
        {
            // ISIS driver version pair, returned as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERISISDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERISISDRV, value);
            }
        }

        /// <summary>
        /// DspVerISISDrv
        /// </summary>
        public string DspVerISISDrv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERISISDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERISISDRV, value);
            }
        }

        /// <summary>
        /// VerSVRSDrv
        /// </summary>
        public string VerSVRSDrv
        {
            // SVRS driver pair. It is distinct from the HVRS pair further below, which also lives
            // under Software.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSVRSDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSVRSDRV, value);
            }
        }

        /// <summary>
        /// DspVerSVRSDrv
        /// </summary>
        public string DspVerSVRSDrv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSVRSDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSVRSDRV, value);
            }
        }

        /// <summary>
        /// VerSOP
        /// </summary>
        public string VerSOP
        {
            // The SOP family has base, Env and Setting pairs, each read from its own path with no
            // fallback between them.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSOP);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSOP, value);
            }
        }

        /// <summary>
        /// DspVerSOP
        /// </summary>
        public string DspVerSOP
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSOP);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSOP, value);
            }
        }

        /// <summary>
        /// VerSOPEnv
        /// </summary>
        public string VerSOPEnv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSOPENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSOPENV, value);
            }
        }

        /// <summary>
        /// DspVerSOPEnv
        /// </summary>
        public string DspVerSOPEnv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSOPENV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSOPENV, value);
            }
        }

        /// <summary>
        /// VerSOPSetting
        /// </summary>
        public string VerSOPSetting
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERSOPSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERSOPSETTING, value);
            }
        }

        /// <summary>
        /// DspVerSOPSetting
        /// </summary>
        public string DspVerSOPSetting
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERSOPSETTING);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERSOPSETTING, value);
            }
        }

        /// <summary>
        /// VerERG
        /// </summary>
        public string VerERG
        {
            // ERG version pair, returned as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERERG);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERERG, value);
            }
        }

        /// <summary>
        /// DspVerERG
        /// </summary>
        public string DspVerERG
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERERG);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERERG, value);
            }
        }

        /// <summary>
        /// VerManual
        /// </summary>
        public string VerManual
        {
            // Manual version pair, returned as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERMANUAL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERMANUAL, value);
            }
        }

        /// <summary>
        /// DspVerManual
        /// </summary>
        public string DspVerManual
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERMANUAL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERMANUAL, value);
            }
        }

        /// <summary>
        /// model
        /// </summary>
        public string model
        {
            // The property keeps the lower-case name of its element (Hardware/model). It is a
            // separate value from ProductName.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_MODEL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_MODEL, value);
            }
        }

        /// <summary>
        /// ProductName
        /// </summary>
        public string ProductName
        {
            // Returned as stored, with no relation enforced to model or producttype.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_PRODUCTNAME);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_PRODUCTNAME, value);
            }
        }

        /// <summary>
        /// IconType
        /// </summary>
        public string IconType
        {
            // IconType is a plain string. Nothing here restricts it to a fixed set of values.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_ICONTYPE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_ICONTYPE, value);
            }
        }

        /// <summary>
        /// n_serial
        /// </summary>
        public string n_serial
        {
            // The serial is kept as text, so leading zeros or letters in it are preserved.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_N_SERIAL);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_N_SERIAL, value);
            }
        }

        /// <summary>
        /// n_destination
        /// </summary>
        public string n_destination
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_N_DESTINATION);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_N_DESTINATION, value);
            }
        }

        /// <summary>
        /// VerFirm
        /// </summary>
        public string VerFirmware
        {
            // Reads the Hardware/VerFirm element. The property name is longer than the element
            // name, as noted at the constant.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERFIRMWARE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERFIRMWARE, value);
            }
        }

        /// <summary>
        /// DspVerFirm
        /// </summary>
        public string DspVerFirmware
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERFIRMWARE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERFIRMWARE, value);
            }
        }

        /// <summary>
        /// VerImprinter
        /// </summary>
        public string VerImprinter
        {
            // Imprinter version pair under Hardware, returned as raw text.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERIMPRINTER);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERIMPRINTER, value);
            }
        }

        /// <summary>
        /// DspVerImprinter
        /// </summary>
        public string DspVerImprinter
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERIMPRINTER);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERIMPRINTER, value);
            }
        }

        /// <summary>
        /// VerCGA
        /// </summary>
        public string VerCGA
        {
            // VerCGA is distinct from the CGA element read further below; the two are never
            // combined here.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERCGA);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERCGA, value);
            }
        }

        /// <summary>
        /// DspVerCGA
        /// </summary>
        public string DspVerCGA
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERCGA);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERCGA, value);
            }
        }

        /// <summary>
        /// VerHVRSDrv
        /// </summary>
        public string VerHVRSDrv
        {
            // Reads a Software path even though it is placed among the Hardware accessors.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VERHVRSDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VERHVRSDRV, value);
            }
        }

        /// <summary>
        /// DspVerHVRSDrv
        /// </summary>
        public string DspVerHVRSDrv
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DSPVERHVRSDRV);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DSPVERHVRSDRV, value);
            }
        }

        /// <summary>
        /// first_num
        /// </summary>
        public string first_num
        {
            // first_num is exposed as a string like the nb_ counters that follow it.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_FIRST_NUM);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_FIRST_NUM, value);
            }
        }

        /// <summary>
        /// nb_pages
        /// </summary>
        public string nb_pages
        {
            // Although these elements read like counts, they come back as strings. A caller doing
            // arithmetic must parse them itself and decide what an empty or non-numeric value
            // means, unlike the statflag properties, which return 0 in that case.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_PAGES);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_PAGES, value);
            }
        }

        /// <summary>
        /// nb_pages_FB
        /// </summary>
        public string nb_pages_FB
        {
            // The FB and Return page counts are separate elements from nb_pages, and no total
            // across them is computed here.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_PAGES_FB);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_PAGES_FB, value);
            }
        }

        /// <summary>
        /// nb_pages_Return
        /// </summary>
        public string nb_pages_Return
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_PAGES_RETURN);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_PAGES_RETURN, value);
            }
        }

        /// <summary>
        /// nb_clean
        /// </summary>
        public string nb_clean
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_CLEAN);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_CLEAN, value);
            }
        }

        /// <summary>
        /// nb_brake
        /// </summary>
        public string nb_brake
        {
            // The nb_ part counters (brake, pick, separator, pad, feed, assist) are independent
            // strings with no shared validation.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_BRAKE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_BRAKE, value);
            }
        }

        /// <summary>
        /// nb_pick
        /// </summary>
        public string nb_pick
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_PICK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_PICK, value);
            }
        }

        /// <summary>
        /// nb_separator
        /// </summary>
        public string nb_separator
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_SEPARATOR);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_SEPARATOR, value);
            }
        }

        /// <summary>
        /// nb_pad
        /// </summary>
        public string nb_pad
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_PAD);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_PAD, value);
            }
        }

        /// <summary>
        /// nb_feed
        /// </summary>
        public string nb_feed
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_FEED);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_FEED, value);
            }
        }

        /// <summary>
        /// nb_assist
        /// </summary>
        public string nb_assist
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_ASSIST);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_ASSIST, value);
            }
        }

        /// <summary>
        /// nb_inkpos
        /// </summary>
        public string nb_inkpos
        {
            // The ink counters share the nb_ink prefix but are each a separate Hardware element.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_INKPOS);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_INKPOS, value);
            }
        }

        /// <summary>
        /// nb_inkpre
        /// </summary>
        public string nb_inkpre
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_INKPRE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_INKPRE, value);
            }
        }

        /// <summary>
        /// Same raw-string pattern as the other ink counters, bound to Hardware/nb_inkfront.
        /// </summary>
        public string nb_inkfront
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_INKFRONT);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_INKFRONT, value);
            }
        }

        /// <summary>
        /// Bound to Hardware/nb_inkback. It is separate from nb_inkfront, so front and back are
        /// updated one at a time.
        /// </summary>
        public string nb_inkback
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_NB_INKBACK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_NB_INKBACK, value);
            }
        }


        /// <summary>
        /// nb_lf_brake
        /// </summary>
        public string nb_lf_brake
        {
            // The nb_lf_ accessors mirror the nb_ part counters one for one (brake through
            // assist). They are separate elements, so updating nb_brake leaves nb_lf_brake
            // unchanged.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_BRAKE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_BRAKE, value);
            }
        }

        /// <summary>
        /// nb_lf_pick
        /// </summary>
        public string nb_lf_pick
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_PICK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_PICK, value);
            }
        }

        /// <summary>
        /// nb_lf_separator
        /// </summary>
        public string nb_lf_separator
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_SEPARATOR);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_SEPARATOR, value);
            }
        }

        /// <summary>
        /// nb_lf_pad
        /// </summary>
        public string nb_lf_pad
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_PAD);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_PAD, value);
            }
        }

        /// <summary>
        /// nb_lf_feed
        /// </summary>
        public string nb_lf_feed
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_FEED);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_FEED, value);
            }
        }

        /// <summary>
        /// nb_lf_assist
        /// </summary>
        public string nb_lf_assist
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LF_ASSIST);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LF_ASSIST, value);
            }
        }

        /// <summary>
        /// nb_wn_brake
        /// </summary>
        public string nb_wn_brake
        {
            // The nb_wn_ accessors mirror the same parts again, plus an ink entry that has no
            // nb_lf_ counterpart.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_BRAKE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_BRAKE, value);
            }
        }

        /// <summary>
        /// nb_wn_pick
        /// </summary>
        public string nb_wn_pick
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_PICK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_PICK, value);
            }
        }

        /// <summary>
        /// nb_wn_separator
        /// </summary>
        public string nb_wn_separator
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_SEPARATOR);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_SEPARATOR, value);
            }
        }

        /// <summary>
        /// nb_wn_pad
        /// </summary>
        public string nb_wn_pad
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_PAD);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_PAD, value);
            }
        }

        /// <summary>
        /// nb_wn_feed
        /// </summary>
        public string nb_wn_feed
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_FEED);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_FEED, value);
            }
        }

        /// <summary>
        /// nb_wn_assist
        /// </summary>
        public string nb_wn_assist
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_ASSIST);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_ASSIST, value);
            }
        }

        /// <summary>
        /// nb_wn_ink
        /// </summary>
        public string nb_wn_ink
        {
            // nb_wn_ink is the only nb_wn_ value without a matching nb_lf_ element.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_LFWN_INK);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_LFWN_INK, value);
            }
        }         

        /// <summary>
        /// nb_cyc_clean
        /// </summary>
        public string nb_cyc_clean
        {
            // Exposed as a string like the other counters and read from the nb_cyc_clean element.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_CYC_CLEAN);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_CYC_CLEAN, value);
            }
        }

        /// <summary>
        /// phys_info
        /// </summary>
        public string phys_info
        {
            // phys_info is returned as stored; any inner structure is left for the caller to
            // interpret.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_PHYS_INFO);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_PHYS_INFO, value);
            }
        }

        /// <summary>
        /// eml_mode
        /// </summary>
        public string eml_mode
        {
            // eml_mode and eml_org_name are independent strings; setting one does not clear or set
            // the other.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_EML_MODE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_EML_MODE, value);
            }
        }

        /// <summary>
        /// eml_org_name
        /// </summary>
        public string eml_org_name
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_EML_ORG_NAME);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_EML_ORG_NAME, value);
            }
        }

        /// <summary>
        /// CGA
        /// </summary>
        public string CGA
        {
            // The CGA element itself, separate from the VerCGA/DspVerCGA pair above.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_CGA);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_CGA, value);
            }
        }
                
        /// <summary>
        /// sleepmode
        /// </summary>
        public string sleepmode
        {
            // Returned as text; no numeric or boolean conversion is applied.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_SLEEPMODE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_SLEEPMODE, value);
            }
        }

        /// <summary>
        /// fi5000n_IP
        /// </summary>
        public string fi5000n_IP
        {
            // A Hardware element separate from Software/IPAddress and read from its own path.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_FI5000N_IP);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_FI5000N_IP, value);
            }
        }

        /// <summary>
        /// fi5000n_name
        /// </summary>
        public string fi5000n_name
        {
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_FI5000N_NAME);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_FI5000N_NAME, value);
            }
        }

        /// <summary>
        /// 機器種別情報
        /// </summary>
        public string producttype
        {
            // Kept as a string even though it sits in the AddInfo group with the integer statflag
            // values.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_PRODUCTTYPE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_PRODUCTTYPE, value);
            }
        }     

        /// <summary>
        /// 対応機能フラグ
        /// </summary>
        public string supported
        {
            // The supported value is returned as raw text. Splitting it into individual flags, if
            // needed, happens outside this class.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_SUPPORTED);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_SUPPORTED, value);
            }
        }

        /// <summary>
        /// statflagPad
        /// </summary>
        public Int32 statflagPad
        {
            // First of the integer statflag properties; the later ones repeat this read, parse and
            // fallback sequence, each for its own path. Only the Parse call is guarded, so a
            // ReadXML failure still reaches the caller.
            get
            {
                // The raw text is read first so that only the conversion sits inside the try.
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGPAD);
                try
                {
                    // For example, "1" gives 1 and " 2 " gives 2, since surrounding whitespace is
                    // allowed. "1.5", "", null and "9999999999" all throw and fall to the catch.
                    return Int32.Parse(val);
                }
                catch
                {
                    // Returns 0 for a stored "0" and for an absent or bad value alike, so callers
                    // cannot tell those cases apart through this property.
                    return 0;
                }
            }

            // Writes value.ToString(), so setting 7 stores "7", and a later read under the same
            // culture returns 7.
            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGPAD, value.ToString());
            }
        }

        /// <summary>
        /// statflagPckroller
        /// </summary>
        public Int32 statflagPckroller
        {
            // Same read, parse and fallback sequence as statflagPad, bound to the Pckroller path.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGPCKROLLER);
                try
                {
                    // "-3" parses to -3. Negative values are accepted because Parse allows a
                    // leading sign.
                    return Int32.Parse(val);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGPCKROLLER, value.ToString());
            }
        }

        /// <summary>
        /// statflagBrkroller
        /// </summary>
        public Int32 statflagBrkroller
        {
            // Same sequence, bound to the Brkroller path.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGBRKROLLER);
                try
                {
                    // A value with a trailing non-digit, such as "2a", throws here and yields 0
                    // instead of 2.
                    return Int32.Parse(val);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGBRKROLLER, value.ToString());
            }
        }

        /// <summary>
        /// statflagSeproller
        /// </summary>
        public Int32 statflagSeproller
        {
            // Same sequence, bound to the Seproller path.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGSEPROLLER);
                try
                {
                    // Hex text such as "0x1" is not accepted by Parse, so it reads back as 0.
                    return Int32.Parse(val);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGSEPROLLER, value.ToString());
            }
        }

        /// <summary>
        /// statflagAssroller
        /// </summary>
        public Int32 statflagAssroller
        {
            // Same sequence, bound to the Assroller path.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGASSROLLER);
                try
                {
                    // "+4" parses to 4 because a leading plus sign is allowed.
                    return Int32.Parse(val);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGASSROLLER, value.ToString());
            }
        }

        /// <summary>
        /// statflagFeedroller
        /// </summary>
        public Int32 statflagFeedroller
        {
            // Same sequence, bound to the Feedroller path.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGFEEDROLLER);
                try
                {
                    // Thousands separators such as "1,000" are not allowed by this Parse overload,
                    // so they read back as 0.
                    return Int32.Parse(val);
                }
                catch
                {
                    return 0;
                }
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGFEEDROLLER, value.ToString());
            }
        }

        /// <summary>
        /// statflagPrtCart
        /// </summary>
        public Int32 statflagPrtCart
        {
            // Same sequence, bound to the PrtCart path. It is separate from the PrtCartType
            // string.
            get
            {
                string val = this.ReadXML(FMAPrevInventoryXml.TAG_STATFLAGPRTCART);
                try
                {
                    // Any value beyond Int32 range overflows, and the catch turns that into 0.
                    return Int32.Parse(val);
                }
                catch
                {
                    // 0 here cannot be told apart from an element that is missing or unreadable.
                    return 0;
                }
            }

            // Writes the decimal text; PrtCartType is not touched by this setter.
            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_STATFLAGPRTCART, value.ToString());
            }
        }

        /// <summary>
        /// PrtCartType
        /// </summary>
        public string PrtCartType
        {
            // Returned as raw text, independent of the integer statflagPrtCart value.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_PRTCARTTYPE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_PRTCARTTYPE, value);
            }
        }

        /// <summary>
        /// DeviceOnlineStat
        /// </summary>
        public string DeviceOnlineStat
        {
            // A Hardware element read as plain text; no online or offline state is parsed out of
            // it.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_DEVICEONLINESTAT);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_DEVICEONLINESTAT, value);
            }
        }

        /// <summary>
        /// 情報取得種別
        /// </summary>
        public string invGetType
        {
            // Reads the AddInfo/InvGetType element through a lower-camel property name.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_INVGETTYPE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_INVGETTYPE, value);
            }
        }

        /// <summary>
        /// 製品区分
        /// </summary>
        public string vendorType
        {
            // Reads the AddInfo/VendorType element through a lower-camel property name.
            get
            {
                return this.ReadXML(FMAPrevInventoryXml.TAG_VENDORTYPE);
            }

            set
            {
                this.WriteXML(FMAPrevInventoryXml.TAG_VENDORTYPE, value);
            }
        }

    }       //FMAPrevInventoryXml end.

    /// <summary>
    /// 最新の情報XMLファイルを操作するクラス
    /// </summary>
    public class FMANewInventoryXml : FMAPrevInventoryXml
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMANewInventoryXml(AMTrace parentTrace)
            : base(OperateXMLType.NewInventoryXML, parentTrace)
        {
        }

        /// <summary>
        /// 最新の情報取得結果XMLが存在するかチェック
        /// </summary>
        public static bool ExistNewInventoryFile()
        {
            // Declared before the try so that the catch can log it. If the location lookup throws,
            // the logged path is still the empty string.
            string filePath = string.Empty;

            try
            {
                // The location and NEWINVENTRY_XML are joined by plain concatenation with no
                // separator added. NEWINVENTRY_XML comes from a base member because the static
                // method names it without qualification.
                filePath = FMACommonLib.GetAgentCommonAppLocation() + NEWINVENTRY_XML;
                // File.Exists returns false instead of throwing for a missing file, an invalid
                // path or a denied access, so this line reports absence in those cases.
                return File.Exists(filePath);
            }
            catch (System.Exception ex)
            {
                // Any exception from the path building ends here. The first trace entry records
                // the path that was reached, and the second records the exception message.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("Deleted failed. FileName={0}", filePath));
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, ex.Message);
                // Failure is reported as "file not present", so callers see the same result for an
                // error as for a missing file.
                return false;
            }
        }

    }       //FMANewInventoryXml end.

}
