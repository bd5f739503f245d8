/*
 * Keeps a per-product update-state XML file. ReadUpdateInfo loads one UpdateProductInfo per
 * FMAUpdateProductId from the UpdateData/Product elements named after each enum member.
 * WriteUpdateProductInfo and the setters write values back by passing XPath strings to the base
 * class's ReadXML and WriteXML. A separate External section holds SOP_ENV version entries keyed by
 * scanner type name and serial number; these are created by loading, editing and saving the file
 * directly. Init reads the old contents, resets the file, then restores the version data of the
 * products IsMatchRemainProduct selects, plus the External entries read before the reset.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;

using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /**
     * @file
     * @brief update状態保存XMLファイル処理を定義する
     * @date 2010/09/22
     */
    /**
     * @brief update状態保存XMLファイル処理クラス
     * @detail
     */
    public class FMAUpdateStateXml : FMAXml
    {
        const string TAG_XMLINFO_VERSION = "XMLInfo/Version";
        const string TAG_UPDATEDATA = "UpdateData/Product";
        const string TAG_PRODUCT = "UpdateData/Product[@name='{0}']";
        const string TAG_PRODUCT_STATE = "UpdateData/Product[@name='{0}']/State";
        const string TAG_PRODUCT_TYPE = "UpdateData/Product[@name='{0}']/ReleaseType";
        const string TAG_PRODUCT_ID = "UpdateData/Product[@name='{0}']/ReleaseID";
        const string TAG_PRODUCT_MD5 = "UpdateData/Product[@name='{0}']/md5";
        const string TAG_PRODUCT_OPTIONS = "UpdateData/Product[@name='{0}']/options";
        const string TAG_PRODUCT_Version = "UpdateData/Product[@name='{0}']/Version";
        const string TAG_PRODUCT_DisplayVersion = "UpdateData/Product[@name='{0}']/DisplayVersion";
        /// <summary>
        /// External entries are matched on three attributes at once (product name, scanner type
        /// name and serial number), so an entry is found or updated only when all three agree.
        /// </summary>
        const string TAG_EXTERNAL_PRODUCT = "External/Product[@name='{0}' and @scannertypename='{1}' and @serialno='{2}']";
        const string TAG_EXTERNAL_PRODUCT_TYPE = "External/Product[@name='{0}' and @scannertypename='{1}' and @serialno='{2}']/ReleaseType";
        const string TAG_EXTERNAL_PRODUCT_VERSION = "External/Product[@name='{0}' and @scannertypename='{1}' and @serialno='{2}']/Version";
        const string TAG_EXTERNAL_PRODUCT_DISPLAYVERSION = "External/Product[@name='{0}' and @scannertypename='{1}' and @serialno='{2}']/DisplayVersion";

        /**
         * @brief コンストラクタ<br>
         * @param parentTrace
         *        parentTrace[in] - トレース情報
         * @detail
         */
        public FMAUpdateStateXml(AMTrace parentTrace)
            :
            base(
            OperateXMLType.UpdateStateXML,
            parentTrace
            )
        {
        }

        /**
         * @brief Update状態XML初期化処理<br>
         * @note
         * @detail
         */
        public void Init()
        {
            InitUpdateStatus();
        }

        /**
         * @brief Update状態XMLファイルを初期化する
         * @note 機能ユニット一覧、認証情報の項目の値を初期化する
         * @detail
         */
        void InitUpdateStatus()
        {
            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");
                
                UpdateProductInfo[] arr = null;
                // The old contents must be read before InitXMLFile overwrites them. A failed read,
                // for instance a missing file or unparsable State text, is only logged and leaves
                // arr null, so the reset still happens but nothing is restored.
                try
                {
                    arr = ReadUpdateInfo();
                }
                catch (Exception readEx)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, "ReadUpdateInfo Exception = " + readEx.Message);
                }
                ArrayList list = null;
                // External is only collected when present and the product list was read (a
                // missing file fails both); list stays null otherwise, so no External element is
                // recreated after the reset.
                if (arr != null && ExistXMLElement("External"))
                {

                    list = GetExternalSOPSettingList();
                }
                //InitXMLFile will be overwritten when exist updatestate.xml.
                InitXMLFile(OperateXMLType.UpdateStateXML);

                // ReadUpdateInfo returns one slot per enum member, so in practice only the null
                // case returns here, and list is null then as well.
                if (arr == null || arr.Length == 0)
                {
                    return;
                }
                // Only products accepted by IsMatchRemainProduct that still had both Version and
                // DisplayVersion get their old State, release fields, md5, options and versions
                // back; every other product keeps what InitXMLFile wrote.
                foreach (UpdateProductInfo updateProductInfo in arr)
                {
                    //set the settings of original value of product remaining after old updatexxx.xml is deleted not to initialize so much.
                    if (IsMatchRemainProduct(updateProductInfo.id) &&
                        (String.IsNullOrEmpty(updateProductInfo.version) == false) &&
                        (String.IsNullOrEmpty(updateProductInfo.displayversion) == false))
                    {
                        WriteUpdateProductInfo(updateProductInfo.id, updateProductInfo);

                    }
                }
                // The saved External nodes still belong to the document loaded before the reset,
                // so their values outlive the overwrite, and each one is appended again as a new
                // entry.
                if (list != null)
                {
                    SetExternalSOPSettingList(list);
                }

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End.");
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, so Init never throws and the file may be left
                // half restored.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Exception = " + ex.Message);
            }
        }

        /**
         * @brief 指定した機能ユニット列挙型が、Versionと、DisplayVersionがあり、且つInitしないであるかどうかを判定する
         * @param id 機能ユニット列挙型
         * @return [true] - Initしない、[false] - Initする
         * @note
         * @detail
         */
        bool IsMatchRemainProduct(FMAUpdateProductId id)
        {
            // Exactly the seven listed ids return true; every other member falls through to false
            // and is therefore reset by Init.
            bool ret = false;

            switch (id)
            {
                case FMAUpdateProductId.AGENT_ENV:
                case FMAUpdateProductId.SOP_ENV:
                case FMAUpdateProductId.PAPER_STREAM_IP_TWAIN_ENV:
                case FMAUpdateProductId.PAPER_STREAM_IP_ISIS_ENV:
                case FMAUpdateProductId.PAPER_STREAM_CAPTURE_ENV:
                case FMAUpdateProductId.SCANDALL_ENV:
                case FMAUpdateProductId.USER:
                    ret = true;
                    break;
            }

            return ret;
        }

        /**
         * @brief XMLのバージョンを取得する<br>
         * @return int - XMLバージョン
         * @detail
         */
        public int XMLInfo_Version
        {
            get
            {
                string version = ReadXML(TAG_XMLINFO_VERSION);
                // Anything Int32.Parse rejects here (null, empty or non-numeric text from ReadXML)
                // falls back to USER_XML_VERSION instead of throwing.
                try
                {
                    return Int32.Parse(version);
                }
                catch
                {
                    return Int32.Parse(USER_XML_VERSION);
                }
            }
            set
            {
                // Stored as decimal text so the getter can parse it back.
                WriteXML(TAG_XMLINFO_VERSION,value.ToString());
            }
        }

        //--------------------------------------------------
        //---機能ユニットプログラムのアップデート状態取得/設定
        //--------------------------------------------------
        /**
         * @brief 指定したアップデート状態の機能ユニットプログラム数を取得する<br>
         * @param fmaUpdateState - FMAUpdateState アップデート状態<br>
         * @return int - 該当する機能ユニットプログラム数<br>
         * @detail
         */
        public int GetStateCount(FMAUpdateState fmaUpdateState)
        {
            //機能ユニットプログラム状態取得
            UpdateProductInfo[] updateProduct = ReadUpdateInfo();

            //機能ユニットプログラムアップデート状態数取得
            int count = 0;
            // Since ReadUpdateInfo yields one entry per enum member, the count ranges from zero to
            // the member count; its exceptions (no location, missing file, bad State or release
            // text) reach the caller unchanged.
            for (int i = 0; i < updateProduct.Length; ++i)
            {
                if (updateProduct[i].state == fmaUpdateState)
                {   
                    ++count;
                }
            }

            return count;
        }



        /**
         * @brief 機能ユニットプログラムのアップデート状態を設定する<br>
         * @param fmaUpdateModuleList - FMAUpdateProductId 機能ユニットプログラム<br>
         * @param fmaUpdateState - FMAUpdateState アップデート状態<br>
         * @detail
         */
        public void SetUpdateState(FMAUpdateProductId fmaUpdateModuleList,
                                   FMAUpdateState fmaUpdateState )
        {
            // Only the State child changes and the rest of the product entry stays as it is; the
            // state is stored by enum name, the form ReadUpdateInfo parses back with Enum.Parse.
            WriteXML(string.Format(TAG_PRODUCT_STATE,fmaUpdateModuleList),
                     fmaUpdateState.ToString());
        }
        


        /// <summary>
        /// Each of these getters reads the file again and returns the Version text of one fixed
        /// product; what a missing element yields is decided by ReadXML.
        /// </summary>
        public string UserAppVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.USER));
            }
        }
        public string SOP_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.SOP_ENV));
            }
        }
        public string ScandAll_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.SCANDALL_ENV));
            }
        }
        public string CentralAdminAgent_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.AGENT_ENV));
            }
        }
        public string PaperStreamIP_TWAIN_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.PAPER_STREAM_IP_TWAIN_ENV));
            }
        }
        public string PaperStreamIP_ISIS_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.PAPER_STREAM_IP_ISIS_ENV));
            }
        }
        public string PaperStreamCapture_SettingVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_Version, FMAUpdateProductId.PAPER_STREAM_CAPTURE_ENV));
            }
        }

        /// <summary>
        /// Same pattern for the DisplayVersion child of each product.
        /// </summary>
        public string SOP_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.SOP_ENV));
            }
        }
        public string ScandAll_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.SCANDALL_ENV));
            }
        }
        public string CentralAdminAgent_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.AGENT_ENV));
            }
        }
        public string PaperStreamIP_TWAIN_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.PAPER_STREAM_IP_TWAIN_ENV));
            }
        }
        public string PaperStreamIP_ISIS_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.PAPER_STREAM_IP_ISIS_ENV));
            }
        }
        public string PaperStreamCapture_SettingDisplayVersion
        {
            get
            {
                return ReadXML(string.Format(TAG_PRODUCT_DisplayVersion, FMAUpdateProductId.PAPER_STREAM_CAPTURE_ENV));
            }
        }


        //--------------------------------------------------
        //---機能ユニットプログラム状態取得
        //--------------------------------------------------
        /**
         * @brief 機能ユニットプログラム状態を取得する<br>
         * @return UpdateProduct - UpdateProduct 機能ユニットプログラム状態<br>
         * @detail
         */
        public UpdateProductInfo[] UpdateProduct_Info
        {
            get
            {
                // Each access reloads and parses the file, so two reads can differ if the file
                // changed between them, and a property get can throw whatever ReadUpdateInfo
                // throws.
                return ReadUpdateInfo();
            }
        }
        /// <summary>
        /// Builds the product array straight from the file rather than through ReadXML, and hands a
        /// default entry to WriteUpdateProductInfo for any product that has no element.
        /// </summary>
        UpdateProductInfo[] ReadUpdateInfo()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            //FiAgentへのサーバー引渡しファイルパスを取得する
            string commonAppLocation = FMACommonLib.GetAgentCommonAppLocation();
            // A null location means no file path can be formed; this and the missing-file check
            // below throw FMAException, which Init catches but GetStateCount and
            // UpdateProduct_Info pass on.
            if (commonAppLocation == null)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Failed getting registry value");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Failed getting registry value");
            }

            // Joined by plain concatenation, not Path.Combine, so any separator has to come from
            // one of the two strings.
            string xmlFileName = commonAppLocation + UPDATESTATE_XML;

            if (File.Exists(xmlFileName) == false)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("XML file was not exist. XmlFileName={0}", xmlFileName));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Not exist XML file");
            }


            //XMLファイル読み込みおよび、データチェック
            XmlDocument xml = new XmlDocument();
            // The document is parsed into memory and the stream closed at once; everything below
            // reads this in-memory copy, which is never saved.
            using (FileStream fs = FMACommonLib.OpenFileToRead(xmlFileName))
            {
                xml.Load(fs);
            }

            // The array is indexed by each member's integer value, so the members must run from 0
            // without gaps. For example, with members numbered 0 to 7 the array has 8 slots and
            // each id sits at its own number.
            int numOfProductComponent = Enum.GetValues(typeof(FMAUpdateProductId)).Length;
            UpdateProductInfo[] updateProduct = new UpdateProductInfo[numOfProductComponent];

            foreach (FMAUpdateProductId fmaUpdateProductId in Enum.GetValues(typeof(FMAUpdateProductId)))
            {
                int i = (int)fmaUpdateProductId;
                updateProduct[i] = new UpdateProductInfo();

                string path = string.Format(TAG_PRODUCT, fmaUpdateProductId);

                updateProduct[i].id = fmaUpdateProductId;

                // The path is evaluated relative to the file's root element, whatever its name, so
                // UpdateData must be a direct child of that root.
                XmlNode myNode = xml.DocumentElement.SelectSingleNode(path);
                if (myNode == null)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, string.Format("Selected element was not exist. ElementName={0}", path));
                    // The skipped product still gets a slot holding its id and UpdateProductInfo's
                    // default field values, and the same values are handed to
                    // WriteUpdateProductInfo.
                    WriteUpdateProductInfo(fmaUpdateProductId, updateProduct[i]);
                    continue;
                }

                // Children are matched by exact, case-sensitive element name in any order. Unknown
                // children are ignored, and a product lacking a child keeps that field's default.
                for (int j = 0; j < myNode.ChildNodes.Count; j++)
                {
                    /* updateProduct.xml */                 
                    if (myNode.ChildNodes[j].Name == "State")
                    {
                        // Enum.Parse throws on text that is neither an FMAUpdateState name nor a
                        // number, and Int32.Parse below throws on non-numeric release fields;
                        // either one aborts the whole read, not just this product.
                        updateProduct[i].state = (FMAUpdateState)Enum.Parse(typeof(FMAUpdateState), myNode.ChildNodes[j].InnerText);
                    }
                    else if (myNode.ChildNodes[j].Name == "ReleaseType")
                    {
                        updateProduct[i].releaseType = Int32.Parse(myNode.ChildNodes[j].InnerText);
                    }
                    else if (myNode.ChildNodes[j].Name == "ReleaseID")
                    {
                        updateProduct[i].releaseId = Int32.Parse(myNode.ChildNodes[j].InnerText);
                    }
                    else if (myNode.ChildNodes[j].Name == "md5")
                    {
                        updateProduct[i].md5 = myNode.ChildNodes[j].InnerText;
                    }
                    else if (myNode.ChildNodes[j].Name == "options")
                    {
                        updateProduct[i].options = myNode.ChildNodes[j].InnerText;
                    }
                    else if (myNode.ChildNodes[j].Name == "Version")
                    {
                        updateProduct[i].version = myNode.ChildNodes[j].InnerText;
                    }
                    else if (myNode.ChildNodes[j].Name == "DisplayVersion")
                    {
                        updateProduct[i].displayversion = myNode.ChildNodes[j].InnerText;
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            return updateProduct;
        }

        /// <summary>
        /// Updateプロダクト情報の保存を行う。
        /// </summary>
        /// <param name="fmaUpdateProductId"></param>
        /// <param name="updateProductInfo"></param>
        public void WriteUpdateProductInfo(FMAUpdateProductId fmaUpdateProductId, UpdateProductInfo updateProductInfo)
        {
            // Writes the seven children with one WriteXML call each. Enum and int fields go out
            // through ToString so that ReadUpdateInfo can parse them back. The id parameter, not
            // updateProductInfo.id, chooses the element.
            WriteXML(string.Format(TAG_PRODUCT_STATE, fmaUpdateProductId), updateProductInfo.state.ToString());
            WriteXML(string.Format(TAG_PRODUCT_TYPE, fmaUpdateProductId), updateProductInfo.releaseType.ToString());
            WriteXML(string.Format(TAG_PRODUCT_ID, fmaUpdateProductId), updateProductInfo.releaseId.ToString());
            WriteXML(string.Format(TAG_PRODUCT_MD5, fmaUpdateProductId), updateProductInfo.md5);
            WriteXML(string.Format(TAG_PRODUCT_OPTIONS, fmaUpdateProductId), updateProductInfo.options);
            WriteXML(string.Format(TAG_PRODUCT_Version, fmaUpdateProductId), updateProductInfo.version);
            WriteXML(string.Format(TAG_PRODUCT_DisplayVersion, fmaUpdateProductId), updateProductInfo.displayversion);
        }

        /// <summary>
        /// 指定した登録済みのSCANMONスキャンアプリケーションのバージョン情報を取得する。
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="version">バージョン</param>
        /// <param name="dspVL">フォーマットされているバージョン</param>
        /// <returns>存在したかどうか</returns>
        public bool GetExternalSOPSetting(string scannerTypeName, string serialNo,ref string version,ref string dspVL)
        {
            // Both outputs are cleared first, so a false return always leaves them empty.
            version = string.Empty;
            dspVL = string.Empty;
            // Example: scanner type A1 with serial 123 gives External/Product[@name='SOP_ENV' and
            // @scannertypename='A1' and @serialno='123'].
            if (!ExistXMLElement(string.Format(TAG_EXTERNAL_PRODUCT, FMAUpdateProductId.SOP_ENV,scannerTypeName,serialNo)))
            {
                return false;
            }

            // Only Version and DisplayVersion are returned; the entry's ReleaseType is not read.
            version = ReadXML(string.Format(TAG_EXTERNAL_PRODUCT_VERSION, FMAUpdateProductId.SOP_ENV,scannerTypeName,serialNo));
            dspVL = ReadXML(string.Format(TAG_EXTERNAL_PRODUCT_DISPLAYVERSION, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo));
            return true;
        }

        /// <summary>
        /// 指定したSCANMONスキャンアプリケーションのバージョン情報を設定する。未登録の場合は新規に作成する。
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="version">バージョン</param>
        /// <param name="dspVL">プログラムが認識しているフォーマットされているバージョン</param>
        public void SetExternalSOPSetting(string scannerTypeName, string serialNo,string version, string dspVL)
        {

            // An unknown key is appended as a new entry. A known key has its three children
            // overwritten in place, with ReleaseType set to the same fixed 24 that
            // CreateExternalSOPSetting writes.
            if (!ExistXMLElement(string.Format(TAG_EXTERNAL_PRODUCT, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo)))
            {
                CreateExternalSOPSetting(scannerTypeName, serialNo, version, dspVL);
                return;
            }

            WriteXML(string.Format(TAG_EXTERNAL_PRODUCT_TYPE, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo), 24.ToString());
            WriteXML(string.Format(TAG_EXTERNAL_PRODUCT_VERSION, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo), version);
            WriteXML(string.Format(TAG_EXTERNAL_PRODUCT_DISPLAYVERSION, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo), dspVL);
        }

        public void RemoveExternalSOPSetting(string scannerTypeName, string serialNo)
        {
            // Uses the same three-attribute match as the getter and setter, with the product name
            // fixed to SOP_ENV.
            RemoveAllXML(string.Format(TAG_EXTERNAL_PRODUCT, FMAUpdateProductId.SOP_ENV, scannerTypeName, serialNo));
        }

        public ArrayList GetExternalSOPSettingList()
        {
            const string TRACE_ID = "FMAUpdateStateXml.GetExternalSOPSettingList";
            ArrayList list = null;
            // Returns null, not an empty list, when the file or the External element is missing;
            // InitUpdateStatus tests for null before restoring.
            if (File.Exists(this.XmlFilePath) == false)
            {
                WriteTrace(TRACE_ID, string.Format("XML file was not exist. XmlFileName={0}", this.XmlFilePath), AMTrace.Priotity.Error);
                return list;
            }

            XmlDocument doc = new XmlDocument();
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                doc.Load(fs);
            }
            XmlElement myDoc = doc.DocumentElement;

            XmlNode ext = myDoc.SelectSingleNode("External");
            if (ext == null)
            {
                return list;
            }
            // An External element with no children yields an empty list rather than null.
            list = new ArrayList();
            foreach(XmlNode extNode  in ext.ChildNodes)
            {
                //List.Addしたノード情報をを再作成に使用するが、XmlDocumentに登録すると作成されたLoadごとに解放されてしまうため
                //そのまま登録しておかないといけない。
                list.Add(extNode);
            }
            return list;
            
        }

        public void SetExternalSOPSettingList(ArrayList list)
        {
            // Each node needs scannertypename and serialno attributes and Version and
            // DisplayVersion children, or a NullReferenceException stops the loop with the earlier
            // entries already saved. Each entry costs one full load and save of the file.
            foreach (XmlNode extNode in list)
            {
                CreateExternalSOPSetting(extNode.Attributes["scannertypename"].Value, extNode.Attributes["serialno"].Value,
                    extNode.SelectSingleNode("Version").InnerText, extNode.SelectSingleNode("DisplayVersion").InnerText);
            }
        }
        // ( External要素はある前提でApeendする。なければ事前に作っておく )
        public void CreateExternalSOPSetting(string scannerTypeName, string serialNo, string version, string dspVL)
        {
            const string TRACE_ID = "FMAUpdateStateXml.CreateExternalSOPSetting";
            // Works on the file directly instead of through WriteXML: load the whole document,
            // append, then save the whole document.
            if (File.Exists(this.XmlFilePath) == false)
            {
                WriteTrace(TRACE_ID, string.Format("XML file was not exist. XmlFileName={0}", this.XmlFilePath), AMTrace.Priotity.Error);
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Not exist XML file");
            }

            XmlDocument doc = new XmlDocument();
            using (FileStream fs = FMACommonLib.OpenFileToRead(this.XmlFilePath))
            {
                doc.Load(fs);
            }
            XmlElement myDoc = doc.DocumentElement;

            // External要素なかったら、作る
            XmlElement ext = null;
            XmlNode extNode = myDoc.SelectSingleNode("External");
            if (extNode == null)
            {
                ext = doc.CreateElement("External");
                myDoc.AppendChild(ext);
            }
            else
            {
                ext = (XmlElement)extNode;
            }

            // The new Product is appended without a lookup, so calling this for a key already
            // present adds a second matching entry; SetExternalSOPSetting checks for one first.
            XmlElement prod = doc.CreateElement("Product");
            prod.SetAttribute("name", FMAUpdateProductId.SOP_ENV.ToString());
            prod.SetAttribute("scannertypename", scannerTypeName);
            prod.SetAttribute("serialno", serialNo);
            ext.AppendChild(prod);

            XmlElement relType = doc.CreateElement("ReleaseType");
            // ReleaseType is written as the same fixed value that SetExternalSOPSetting writes for
            // existing entries.
            relType.InnerText = 24.ToString();
            prod.AppendChild(relType);

            XmlElement ver = doc.CreateElement("Version");
            ver.InnerText = version;
            prod.AppendChild(ver);

            XmlElement dspVersion = doc.CreateElement("DisplayVersion");
            dspVersion.InnerText = dspVL;
            prod.AppendChild(dspVersion);

            // Saving is tried up to 20 times with a 300 ms pause after each failure, about 6
            // seconds in the worst case. If every attempt fails, the method returns without
            // throwing and the new entry is lost.
            for (int i = 0; i < 20; i++) /* for:Count */
            {
                try
                {
                    doc.Save(this.XmlFilePath);
                }
                catch
                {
                    WriteTrace(TRACE_ID, "Write XML Retry", AMTrace.Priotity.Warning);

                    System.Threading.Thread.Sleep(300); // 300msec
                    continue;
                }

                break;  /* 正常時はループを抜ける */
            }

        }
	}
}
