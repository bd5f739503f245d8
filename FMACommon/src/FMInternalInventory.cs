/*
 * Keeps one scanner's inventory in memory and moves it to and from an XML file.
 * FMInternalInventory wraps an AMInventory together with acquisition type, SOP version, vendor,
 * serial number, destination code, four print counters and a scanner XML name. SaveXMLFile copies
 * these into an FMInventoryXML and serializes it, and the file-path constructor reverses that,
 * casting the stored ints back to enums. Clone copies by going through AMInventory.Export.
 * ToStringArrayFMAInventory and ToString flatten part of the state into key=value strings.
 * ClearMachineInfo resets device, consumable and update-module fields to their unknown values but
 * leaves vendor and acquisition data alone.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using jp.co.teldanex.AriesManager.AriesUtil;


namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// デバイスインベントリ情報取得及び書込みクラス
    /// </summary>
    ///
    [Serializable]
    [XmlRootAttribute("InventoryInfo", Namespace = "", IsNullable = false)]
    public class FMInventoryXML
    {
        /// <summary>
        /// Serialized under the root element InventoryInfo. The two enums are kept as plain ints,
        /// so the file holds numbers, and an int with no matching member still casts back to the
        /// enum as that number.
        /// </summary>
        public string[] inventory;   // .AMInventory.Export()の情報
        public int invType;       // FMInventoryType
        public string sopVersion;  // SOPバージョン
        public int vendorType;    // FMVendorType
        public string vendorName;  // ベンダ名
        /// <summary>
        /// These two start as empty strings, and XmlSerializer creates the object through its
        /// default constructor, so an absent element deserializes to empty rather than null.
        /// </summary>
        public string serialNo = string.Empty; // 製造番号
        public string destinationCode = string.Empty; // 仕向け地コード
        /// <summary>
        /// Has no initializer, so when the element is missing from a file this stays null, and the
        /// file-path constructor stores that null in place of the four -1 defaults.
        /// </summary>
        public int[] printCartridge; // 印刷カウンタ
        public string scannerXmlName; // スキャナ独自情報ファイル名
    }

    /// <summary>
    /// FMA内在のGetInventory用クラス
    /// </summary>
    public class FMInternalInventory
    {
        #region "内部定数"

        /// <summary>
        /// ファイル名
        /// </summary>
        public const string INVENTORY_FILE_NAME = "FMInventory.xml";

        /// <summary>
        /// インベントリ読込方式
        /// </summary>
        private const string KEY_INVENTORY_TYPE = "InventoryType=";

        /// <summary>
        /// SOPバージョン情報
        /// </summary>
        private const string KEY_SOP_VERSION = "SOPVersion=";

        /// <summary>
        /// ベンダータイプ情報
        /// </summary>
        private const string KEY_VENDOR_TYPE = "VendorType=";

        /// <summary>
        /// ベンダ名
        /// </summary>
        private const string KEY_VENDOR_NAME = "VendorName=";

        /// <summary>
        /// （前）製造番号
        /// </summary>
        private const string KEY_SERIAL_NO_BEFORE = "SerialNoBefore=";

        /// <summary>
        /// （前）仕向け地コード
        /// </summary>
        private const string KEY_DESTINATION_CODE_BEFORE = "DestinationCodeBefore=";

        /// <summary>
        /// 印刷カウンタ（後）
        /// </summary>
        private const string KEY_PRINT_CARTRIDGE_POST = "PrintCartridge(POST)=";

        /// <summary>
        /// 印刷カウンタ（前）
        /// </summary>
        private const string KEY_PRINT_CARTRIDGE_PRE = "PrintCartridge(PRE)=";

        /// <summary>
        /// 印刷カウンタ（表面）
        /// </summary>
        private const string KEY_PRINT_CARTRIDGE_FRONT = "PrintCartridge(FRONT)=";

        /// <summary>
        /// 印刷カウンタ（裏面）
        /// </summary>
        private const string KEY_PRINT_CARTRIDGE_BACK = "PrintCartridge(BACK)=";

        /// <summary>
        /// スキャナ独自情報ファイル名
        /// </summary>
        private const string KEY_SCANNER_XML_NAME = "ScannerXmlName=";

        #endregion "内部定数"

        #region "内部変数"

        /// <summary>
        /// 骨格情報
        /// </summary>
        private AMInventory inv;
        /// <summary>
        /// 取得方式
        /// </summary>
        private FMInventoryType invType;
        /// <summary>
        /// SOPバージョン情報
        /// </summary>
        private string sopVersion = string.Empty;
        /// <summary>
        /// ベンダ種別
        /// </summary>
        private FMVendorType vendorType;
        /// <summary>
        /// ベンダ名
        /// </summary>
        private string vendorName = string.Empty;
        /// <summary>
        /// 製造番号
        /// </summary>
        private string serialNo = string.Empty;
        /// <summary>
        /// 仕向け地コード
        /// </summary>
        private string destinationCode = string.Empty;
        /// <summary>
        /// （before）印刷カウンタ、-1は取得出来なかった意味[post, pre, front, back]
        /// </summary>
        private int[] printCartridge = new int[] { -1, -1, -1, -1 };
        /// <summary>
        /// スキャナ独自情報ファイル名
        /// </summary>
        private string scannerXmlName = string.Empty;

        /// <summary>
        /// These are internal fields without properties, so only code in the same assembly can read
        /// or set them. status starts at UnKnown and ftscStatus at DRV_NOT_AVAILABLE.
        /// </summary>
        internal bool isSupportScanner;
        internal uint driverErrorList;

        internal FMScannerStatus status = FMScannerStatus.UnKnown;
        internal FMClientInfoDef.FMFTSCStatus ftscStatus = FMClientInfoDef.FMFTSCStatus.DRV_NOT_AVAILABLE;

        #endregion "内部変数"

        /// <summary>
        /// 骨格情報
        /// </summary>
        public AMInventory Inventory
        {
            get { return inv; }
            private set { inv = value; }
        }

        /// <summary>
        /// 取得方式
        /// </summary>
        public FMInventoryType InvType
        {
            get { return invType; }
            set { invType = value; }
        }

        /// <summary>
        /// SOPバージョン情報
        /// </summary>
        public string SOPVersion
        {
            get { return sopVersion; }
            set { sopVersion = value; }
        }

        /// <summary>
        /// ベンダ種別
        /// </summary>
        public FMVendorType VendorType
        {
            get { return vendorType; }
            set { vendorType = value; }
        }

        /// <summary>
        /// ベンダ名
        /// </summary>
        public string VendorName
        {
            get { return vendorName; }
            set { vendorName = value; }
        }

        /// <summary>
        /// 製造番号
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        /// <summary>
        /// 仕向け地コード
        /// </summary>
        public string DestinationCode
        {
            get { return destinationCode; }
            set { destinationCode = value; }
        }

        /// <summary>
        /// （before）印刷カウンタ[post, pre, front, back]
        /// <list type="">
        ///   <item>-1で取得出来なかった意味</item>
        /// </list>
        /// </summary>
        public int[] PrintCartridge
        {
            get { return printCartridge; }
            set { printCartridge = value; }
        }

        /// <summary>
        /// スキャナ独自情報ファイル名
        /// </summary>
        public string ScannerXmlName
        {
            get { return scannerXmlName; }
            set { scannerXmlName = value; }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FMInternalInventory()
        {
            // Starts from an empty AMInventory plus the field defaults, including the
            // {-1,-1,-1,-1} print counters. Clone builds on this constructor and then overwrites
            // every field.
            inv = new AMInventory();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">読み込むファイルパス</param>
        public FMInternalInventory(string filePath)
        {

            // The reader rejects any DTD and has no XmlResolver, so the file is parsed without
            // loading external documents. Open, parse and cast failures reach the caller, because
            // nothing here catches them.
            XmlSerializer serializer = new XmlSerializer(typeof(FMInventoryXML));
            FMInventoryXML inventXml = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (FileStream file = AMUtil.OpenFileToRead(filePath))
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                inventXml = (FMInventoryXML)serializer.Deserialize(reader);
            }

            inv = new AMInventory(inventXml.inventory);                       // 骨格情報
            invType = (FMInventoryType)inventXml.invType;       // 取得方式
            sopVersion = inventXml.sopVersion; // SOPバージョン情報
            vendorType = (FMVendorType)inventXml.vendorType;    // ベンダ種別
            vendorName = inventXml.vendorName;   // ベンダ名
            serialNo = inventXml.serialNo;    // 製造番号
            destinationCode = inventXml.destinationCode; // 仕向け地コード
            // Each value is taken as read from the file, so a missing printCartridge element
            // leaves this field null instead of four -1 entries.
            printCartridge = inventXml.printCartridge;    // （before）印刷カウンタ
            scannerXmlName = inventXml.scannerXmlName; // スキャナ独自情報ファイル名
        }

        /// <summary>
        /// XMLファイルへの書き出し
        /// </summary>
        /// <param name="filePath">書き出すファイルパス</param>
        public void SaveXMLFile(String filePath)
        {
            FMInventoryXML inventXml = new FMInventoryXML();
            // Export supplies the AMInventory content as strings, the same form the file-path
            // constructor passes back to new AMInventory. A save followed by a load therefore
            // round-trips through that string form.
            inventXml.inventory = (string[])inv.Export();         // 骨格情報
            inventXml.invType = (int)invType;               // 取得方式
            inventXml.sopVersion = sopVersion;       // SOPバージョン情報
            inventXml.vendorType = (int)vendorType;          // ベンダ種別
            inventXml.vendorName = vendorName;        // ベンダ名
            inventXml.serialNo = serialNo;         // 製造番号
            inventXml.destinationCode = destinationCode;  // 仕向け地コード
            inventXml.printCartridge = printCartridge;         // （before）印刷カウンタ
            inventXml.scannerXmlName = scannerXmlName;      // スキャナ独自情報ファイル名

            XmlSerializer serializer = new XmlSerializer(typeof(FMInventoryXML));
            // The using block closes the file even when Serialize throws, and the exception still
            // reaches the caller.
            using (FileStream file = AMUtil.OpenFileToWrite(filePath))
            {
                serializer.Serialize(file, inventXml);
            }
        }

        /// <summary>
        /// オブジェクトのディープコピー作成
        /// </summary>
        /// <returns>新たに作成したオブジェクト</returns>
        public FMInternalInventory Clone()
        {
            FMInternalInventory clone = new FMInternalInventory();

            // Rebuilding from Export gives the clone its own AMInventory instance instead of
            // sharing inv.
            clone.Inventory = new AMInventory(inv.Export());
            clone.InvType = invType;
            clone.SOPVersion = sopVersion;
            clone.VendorType = vendorType;
            clone.VendorName = vendorName;
            clone.SerialNo = serialNo;
            clone.DestinationCode = destinationCode;
            // The int array is cloned so the two objects' print counters change independently, and
            // a null array stays null. Strings and enums are assigned directly because they cannot
            // be changed in place.
            clone.printCartridge = printCartridge == null ? null : (int[])printCartridge.Clone();
            clone.scannerXmlName = scannerXmlName;
            return clone;
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns>メンバを列挙したcsv文字列</returns>
        public override string ToString()
        {
            // The array always holds at least the InventoryType, VendorType and VendorName
            // entries, so the builder is never empty when the trailing comma is removed.
            string[] lst = ToStringArrayFMAInventory();

            // csv文字列に変換する
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < lst.Length; i++)
            {
                str.Append(lst[i]);
                str.Append(",");
            }
            // 最後の","の削除
            str.Remove(str.Length - 1, 1);

            return str.ToString();
        }

        /// <summary>
        /// インベントリ情報を文字列配列として出力する
        /// </summary>
        /// <returns>骨格情報に取得方式、SOPバージョン、ベンダ情報を加えた文字列配列</returns>
        public string[] ToStringArrayFMAInventory()
        {
            string[] lst = inv.Export();
            ArrayList orgLst = new ArrayList(lst);
            orgLst.Add(KEY_INVENTORY_TYPE + ((int)invType).ToString());
            if (!string.IsNullOrEmpty(sopVersion))
            {
                orgLst.Add(KEY_SOP_VERSION + sopVersion);
            }
            orgLst.Add(KEY_VENDOR_TYPE + ((int)vendorType).ToString());
            orgLst.Add(KEY_VENDOR_NAME + vendorName);
            return (string[])orgLst.ToArray(typeof(string));
        }

        /// <summary>
        /// インベントリの機器情報をクリアする
        /// </summary>
        public void ClearMachineInfo()
        {
            // Resets device identity and throughput fields to placeholders: empty strings, icon
            // type 1, and -1 for values not obtained. The -1 follows the same convention as the
            // print counters.
            Inventory.invBase.ScannerTypeName = string.Empty;
            Inventory.invBase.ScannerIconType = 1;
            Inventory.invBase.SetScannerRealNameNull();
            Inventory.invBase.SerialNo = string.Empty;
            Inventory.invBase.ConnectionInterface = string.Empty;
            Inventory.invBase.PowerSavingSetting = -1;
            Inventory.invBase.IsSetDateOfRegistration = false;
            Inventory.invBase.TotalThroughput = -1;
            Inventory.invBase.FbTotalThroughput = -1;
            Inventory.invBase.RtTotalThroughput = -1;
            // Removes the update-module entries for these four release types. ClearUpdateModule
            // tolerates both a null list and entries that are not present.
            ClearUpdateModule(AMReleaseType.Firm);        // マイコンFWアップデートモジュール  20
            ClearUpdateModule(AMReleaseType.ImprinterFirm); // スタートアップFWアップデートモジュール 21
            ClearUpdateModule(AMReleaseType.CGAFirm);     // ブートストラップFWアップデートモジュール 22
            ClearUpdateModule(AMReleaseType.Hvrs);        // スキャナソフトアップデートモジュール 12

            // 消耗品情報のクリア
            Inventory.invConsumable.PadAssembly = -1;
            // Counters and thresholds are set to -1, and the statuses and cartridge type fall back
            // to their enum defaults, so every consumable reads as not obtained.
            Inventory.invConsumable.PickRoller = -1;
            Inventory.invConsumable.BrakeRoller = -1;
            Inventory.invConsumable.SeparatorRoller = -1;
            Inventory.invConsumable.FeedRoller = -1;
            Inventory.invConsumable.AssistRoller = -1;
            Inventory.invConsumable.PadAssemblyThreshold = -1;
            Inventory.invConsumable.PickRollerThreshold = -1;
            Inventory.invConsumable.BrakeRollerThreshold = -1;
            Inventory.invConsumable.SeparatorRollerThreshold = -1;
            Inventory.invConsumable.FeedRollerThreshold = -1;
            Inventory.invConsumable.AssistRollerThreshold = -1;
            Inventory.invConsumable.PadAssemblyStatus = default(AMConsumableStatus);
            Inventory.invConsumable.PickRollerStatus = default(AMConsumableStatus);
            Inventory.invConsumable.BrakeRollerStatus = default(AMConsumableStatus);
            Inventory.invConsumable.SeparatorRollerStatus = default(AMConsumableStatus);
            Inventory.invConsumable.FeedRollerStatus = default(AMConsumableStatus);
            Inventory.invConsumable.AssistRollerStatus = default(AMConsumableStatus);
            Inventory.invConsumable.PrintCartridge = -1;
            Inventory.invConsumable.PrintCartridgeType = default(AMPrintCartridgeType);
            Inventory.invConsumable.PrintCartridgeStatus = default(AMConsumableStatus);
        }

        /// <summary>
        /// 指定されたモジュールの情報をクリアする
        /// </summary>
        /// <param name="releaseType">モジュール種別</param>
        private void ClearUpdateModule(AMReleaseType releaseType)
        {
            // A null list means there is nothing to remove. The Contains check keeps Remove from
            // being called for an absent type, and the release type is cast to int to match how
            // the list is queried.
            if (Inventory.invUpdate.UpdateModuleInfoList == null)
            {
                return;
            }
            if (Inventory.invUpdate.UpdateModuleInfoList.Contains((int)releaseType))
            {
                Inventory.invUpdate.UpdateModuleInfoList.Remove((int)releaseType);
            }
        }
    }
}
