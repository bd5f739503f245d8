/*
 * Keeps per-scanner replacement flags for consumable and maintenance parts in memory and persists
 * them as an XML file through XmlSerializer. Records are FMConsumableFlagData entries in an
 * ArrayList, keyed by scanner type name plus serial number. Every lookup scans the list in order
 * and acts on the first record whose two keys both match. The constructor must run first: it loads
 * the main file, falls back to a backup copy, or starts from a new root object. Set and delete
 * calls change only memory, so SaveConsumableFlag must be called to write them out; the
 * parameterless ClearConsumableFlag saves on its own.
 */
namespace jp.co.teldanex.fiscannerManager.Agent {
    using System;
    using System.Collections;

    using System.IO;
    using System.Xml.Serialization;
    using jp.co.teldanex.AriesManager.AriesUtil;

    /// <summary>
    /// The part fields are split between two method families. GetConsumableFlag and
    /// SetConsumableFlagData handle AMConsumableType (pad, pick, brake, separator, print
    /// cartridge). GetMaintananceFlag and SetMaintenaceFlagData handle AMMaintanancePartType (feed,
    /// assist). A type that a family does not handle raises AMException.
    /// </summary>
    internal class FMConsumableFlag {

        /// <summary>
        /// 消耗品交換推奨しない
        /// </summary>
        public const int CONSUMABLE_FLAG_NONE    = 0x00;

        /// <summary>
        /// 消耗品交換推奨
        /// </summary>
        public const int CONSUMABLE_FLAG_WARNING = 0x01;

        /// <summary>
        /// ポップアップ表示
        /// </summary>
        public const int CONSUMABLE_FLAG_DANGER  = 0x10;


        private AMTrace trace;
        /// <summary>
        /// Root object that XmlSerializer reads and writes. Every list method treats a null
        /// flagList as having no records.
        /// </summary>
        private FMConsumableFlagXml flagXml;
        /// <summary>
        /// Both names are appended directly to the agent common location, with no separator added.
        /// The main file is what SaveConsumableFlag writes; the back file is a copy refreshed only
        /// in the constructor.
        /// </summary>
        private string FILE_NAME      = "FMAConsumable.xml";
        private string FILE_NAME_BACK = "FMAConsumable.back.xml";

        //-----------------------------------------------
        // プロパティ
        //-----------------------------------------------
        public int PadFlag {
            // These properties all address the single record whose type name and serial number are
            // both empty strings. Getters return 0 when that record is absent, and setters create
            // it on first write, in memory only.
            get {
                return GetConsumableFlag(string.Empty, string.Empty, AMConsumableType.PadAssembly);
            }
            set {
                SetConsumableFlagData(string.Empty, string.Empty, AMConsumableType.PadAssembly, value);
            }
        }
        public int PickFlag {
            get {
                return GetConsumableFlag(string.Empty, string.Empty, AMConsumableType.PickRoller);
            }
            set {
                SetConsumableFlagData(string.Empty, string.Empty, AMConsumableType.PickRoller, value);
            }
        }
        public int BreakFlag {
            get {
                return GetConsumableFlag(string.Empty, string.Empty, AMConsumableType.BrakeRoller);
            }
            set {
                SetConsumableFlagData(string.Empty, string.Empty, AMConsumableType.BrakeRoller, value);
            }
        }
        public int SeparatorFlag {
            get {
                return GetConsumableFlag(string.Empty, string.Empty, AMConsumableType.SeparatorRoller);
            }
            set {
                SetConsumableFlagData(string.Empty, string.Empty, AMConsumableType.SeparatorRoller, value);
            }
        }
        public int FeedFlag {
            get {
                // Feed and assist go through the maintenance-part methods, since GetConsumableFlag
                // has no case for them.
                return GetMaintananceFlag(string.Empty, string.Empty, AMMaintanancePartType.FeedRoller);
            }
            set {
                SetMaintenaceFlagData(string.Empty, string.Empty, AMMaintanancePartType.FeedRoller, value);
            }
        }
        public int AssistFlag {
            get {
                return GetMaintananceFlag(string.Empty, string.Empty, AMMaintanancePartType.AssistRoller);
            }
            set {
                SetMaintenaceFlagData(string.Empty, string.Empty, AMMaintanancePartType.AssistRoller, value);
            }
        }
        public int PrintCartridgeFlag {
            get {
                return GetConsumableFlag(string.Empty, string.Empty, AMConsumableType.PrintCartridge);
            }
            set {
                SetConsumableFlagData(string.Empty, string.Empty, AMConsumableType.PrintCartridge, value);
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so edits made through it change the stored records
        /// directly. It is null whenever flagList is.
        /// </summary>
        public ArrayList FlagList {
            get {
                return this.flagXml.flagList;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="trace"></param>
        public FMConsumableFlag(AMTrace trace) {

            this.trace = trace;

            bool retVal = false;

            string location = FMACommonLib.GetAgentCommonAppLocation();
            string filePath = location + FILE_NAME;
            string backFilePath = location + FILE_NAME_BACK;

            // The main file is tried first. A successful load also overwrites the backup with it,
            // so the backup holds the last main file that loaded during construction.
            if (File.Exists(filePath)) {
                retVal = Load(filePath);
                if (retVal) {
                    File.Copy(filePath, backFilePath, true);
                    return;
                }
            }

            // Reached when the main file is absent or failed to load. A failed Load has already
            // deleted the main file, so the next SaveConsumableFlag recreates it from whatever
            // loads here.
            if (File.Exists(backFilePath)) {
                retVal = this.Load(backFilePath);
                if (retVal) {
                    return;
                }
            }

            // Neither file loaded, and any file that existed but failed has been deleted by Load,
            // so the object starts from a fresh root.
            flagXml = new FMConsumableFlagXml();
        }

        /// <summary>
        /// 消耗品交換フラグXMLの読込み
        /// </summary>
        /// <returns>
        /// true:成功、false:失敗
        /// </returns>
        public bool Load(string filePath) {
            string methodName = "FMConsumableFlag.Load";

            try {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(FMConsumableFlagXml));
                using (FileStream fs = new FileStream(filePath, FileMode.Open)) {
                    flagXml = (FMConsumableFlagXml)xmlSerializer.Deserialize(fs);
                }
            }
            catch (Exception exception) {
                // Any exception, whether from opening or deserializing, deletes the file before
                // tracing it and returning false. flagXml keeps its previous value because the
                // assignment never completed.
                File.Delete(filePath);
                trace.Exception(methodName, exception);
                return false;
            }
            return true;
        }


        public void SaveConsumableFlag() {
            string location = FMACommonLib.GetAgentCommonAppLocation();
            string filePath = location + FILE_NAME;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(FMConsumableFlagXml));
            // FileMode.Create truncates an existing file or makes a new one. I/O and serialization
            // exceptions are not caught here and reach the caller. The backup is not touched.
            using (FileStream fs = new FileStream(filePath, FileMode.Create)) {
                xmlSerializer.Serialize(fs, flagXml);
            }
        }

        /// <summary>
        /// Each assignment goes through the property setters, so the empty-key record is created if
        /// missing and left with all seven flags at CONSUMABLE_FLAG_NONE. Records for named
        /// scanners are untouched, and the result is written to disk at once.
        /// </summary>
        public void ClearConsumableFlag() {
            PadFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            PickFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            BreakFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            SeparatorFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            FeedFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            AssistFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
            PrintCartridgeFlag = FMConsumableFlag.CONSUMABLE_FLAG_NONE;

            SaveConsumableFlag();
        }

        /// <summary>
        /// Resets all seven flags of the first record matching both keys to CONSUMABLE_FLAG_NONE
        /// and keeps the record itself in the list. A null list returns without any change.
        /// </summary>
        public void ClearConsumableFlag(string scannerTypeName, string serialNo) {

            if (flagXml.flagList == null) {
                return;
            }

            int count = flagXml.flagList.Count;
            for (int i = 0; i < count; i++) {
                if (scannerTypeName == ((FMConsumableFlagData)flagXml.flagList[i]).scannerTypeName &&
                    serialNo == ((FMConsumableFlagData)flagXml.flagList[i]).serialNo) {

                    ((FMConsumableFlagData)flagXml.flagList[i]).pad = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).pick = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).brake = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).separator = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).feed = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).assist = FMConsumableFlag.CONSUMABLE_FLAG_NONE;
                    ((FMConsumableFlagData)flagXml.flagList[i]).printCartridge = FMConsumableFlag.CONSUMABLE_FLAG_NONE;

                    return;
                }
            }
            SaveConsumableFlag();
            return;
        }

        /// <summary>
        /// すべての消耗品交換フラグ値を文字列表現で返します
        /// </summary>
        /// <returns>すべての消耗品交換フラグ数値の文字列表現</returns>
        public override string ToString() {
            // Each record yields nine name=value pairs, all joined by commas into one line. A list
            // of one record gives ScannerTypeName=...,SerialNo=...,PadAssemblyFlag=0 and so on
            // through PrintCartridgeFlag. An empty list gives an empty string, while a null list
            // gives NULL.
            if (flagXml.flagList == null) {
                return "NULL";
            }

            ArrayList arrayStrs = new ArrayList();
            foreach (FMConsumableFlagData flagData in flagXml.flagList) {
                arrayStrs.Add(string.Format("ScannerTypeName={0}", flagData.scannerTypeName));
                arrayStrs.Add(string.Format("SerialNo={0}", flagData.serialNo));
                arrayStrs.Add(string.Format("PadAssemblyFlag={0}", flagData.pad));
                arrayStrs.Add(string.Format("PickRollerFlag={0}", flagData.pick));
                arrayStrs.Add(string.Format("BrakeRollerFlag={0}", flagData.brake));
                arrayStrs.Add(string.Format("SeparatorRollerFlag={0}", flagData.separator));
                arrayStrs.Add(string.Format("FeedFlag={0}", flagData.feed));
                arrayStrs.Add(string.Format("AssistFlag={0}", flagData.assist));
                arrayStrs.Add(string.Format("PrintCartridgeFlag={0}", flagData.printCartridge));
            }
            // ArrayList.ToArray(typeof(string)) builds the typed string[] that String.Join needs.
            return String.Join(",", (string[])arrayStrs.ToArray(typeof(string)));
        }

        /// <summary>
        /// 指定スキャナの交換部品フラグを取得する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        /// <returns>指定スキャナの交換部品フラグ</returns>
        public FMConsumableFlagData GetConsumableFlagData(string scannerTypeName, string serialNo) {

            if (flagXml.flagList == null) {
                return null;
            }

            foreach (FMConsumableFlagData current in flagXml.flagList) {

                if (scannerTypeName == current.scannerTypeName && serialNo == current.serialNo) {

                    // A copy is returned, so changes the caller makes do not reach the stored
                    // record until they are passed back through SetConsumableFlagData(data). Null
                    // means that no record matches or that the list is null.
                    FMConsumableFlagData data = Clone(current);
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定スキャナの消耗品交換フラグを取得する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        /// <param name="type">消耗品種別</param>
        /// <returns>指定スキャナの消耗品交換フラグ</returns>
        public int GetConsumableFlag(string scannerTypeName, string serialNo, AMConsumableType type) {

            // 0 equals CONSUMABLE_FLAG_NONE and is also the result when the list is null or no
            // record matches, so a missing scanner and an unflagged one look the same to the
            // caller.
            int result = 0;

            if (flagXml.flagList == null) {
                return result;
            }

            foreach (FMConsumableFlagData current in flagXml.flagList) {

                if (scannerTypeName == current.scannerTypeName && serialNo == current.serialNo) {

                    switch(type) {
                        case AMConsumableType.PadAssembly :
                            result = current.pad;
                            break;
                        case AMConsumableType.PickRoller :
                            result = current.pick;
                            break;
                        case AMConsumableType.BrakeRoller :
                            result = current.brake;
                            break;
                        case AMConsumableType.SeparatorRoller :
                            result = current.separator;
                            break;
                        case AMConsumableType.PrintCartridge :
                            result = current.printCartridge;
                            break;
                        default :
                            // The throw is reached only after a record matches. An unhandled type
                            // with no matching record returns 0 instead of throwing.
                            throw new AMException(AMExceptionType.Error,
                                AMExceptionCause.Internal,
                                string.Format("Type not found. type={0}", type));
                    }
                    // Leaves the foreach after the first match, so a later record with the same
                    // keys is never read.
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 指定スキャナのメンテナンス交換時期フラグを取得する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        /// <param name="type">消耗品種別</param>
        /// <returns>指定スキャナの消耗品交換フラグ</returns>
        public int GetMaintananceFlag(string scannerTypeName, string serialNo, AMMaintanancePartType type) {

            // Same lookup as GetConsumableFlag, but over the feed and assist fields. It returns 0
            // for a null list or no match.
            int result = 0;

            if (flagXml.flagList == null) {
                return result;
            }

            foreach (FMConsumableFlagData current in flagXml.flagList) {

                if (scannerTypeName == current.scannerTypeName && serialNo == current.serialNo) {

                    switch(type) {
                        case AMMaintanancePartType.FeedRoller :
                            result = current.feed;
                            break;
                        case AMMaintanancePartType.AssistRoller :
                            result = current.assist;
                            break;
                        default :
                            // As above, this exception needs a matching record to be reached.
                            throw new AMException(AMExceptionType.Error,
                                AMExceptionCause.Internal,
                                string.Format("Type not found. type={0}", type));
                     }
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 消耗品交換フラグを更新する
        /// </summary>
        /// <param name="data">消耗品交換フラグ情報</param>
        public void SetConsumableFlagData(FMConsumableFlagData data) {

            // Creating the list here lets a first write succeed on a root whose list was never
            // populated.
            if (flagXml.flagList == null) {
                flagXml.flagList = new ArrayList();
            }

            int count = flagXml.flagList.Count;
            for (int i = 0; i < count; i++) {
                if (data.scannerTypeName == ((FMConsumableFlagData)flagXml.flagList[i]).scannerTypeName &&
                    data.serialNo == ((FMConsumableFlagData)flagXml.flagList[i]).serialNo) {

                    // The stored entry is a clone, so the caller may keep editing data afterward
                    // without changing the list. A match replaces the whole record, all seven
                    // flags included.
                    flagXml.flagList[i] = Clone(data);
                    return;
                }
            }
            // No match appends a clone at the end. Nothing here saves, so the change stays in
            // memory until SaveConsumableFlag runs.
            flagXml.flagList.Add(Clone(data));
        }

        /// <summary>
        /// 消耗品交換フラグを更新する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        /// <param name="type">消耗品種別</param>
        /// <param name="flag">消耗品交換判定フラグ</param>
        public void SetConsumableFlagData(string scannerTypeName, string serialNo, AMConsumableType type, int flag) {

            if (flagXml.flagList == null) {
                flagXml.flagList = new ArrayList();
            }

            FMConsumableFlagData data = null;
            int count = flagXml.flagList.Count;
            for (int i = 0; i < count; i++) {
                if (scannerTypeName == ((FMConsumableFlagData)flagXml.flagList[i]).scannerTypeName &&
                    serialNo == ((FMConsumableFlagData)flagXml.flagList[i]).serialNo) {

                    // This keeps a reference to the stored record, so the switch below edits it in
                    // place rather than editing a copy.
                    data = (FMConsumableFlagData)flagXml.flagList[i];
                    break;
                }
            }
            if (data == null) {
                data = new FMConsumableFlagData();
                data.scannerTypeName = scannerTypeName;
                data.serialNo = serialNo;
                // The new record, with only its keys set, is appended before the switch. An
                // unhandled type therefore throws only after the record is already in the list.
                flagXml.flagList.Add(data);
            }

            switch (type) {
                case AMConsumableType.PadAssembly :
                    data.pad = flag;
                    break;
                case AMConsumableType.PickRoller :
                    data.pick = flag;
                    break;
                case AMConsumableType.BrakeRoller :
                    data.brake = flag;
                    break;
                case AMConsumableType.SeparatorRoller :
                    data.separator = flag;
                    break;
                case AMConsumableType.PrintCartridge :
                    data.printCartridge = flag;
                    break;
                default :
                    throw new AMException(AMExceptionType.Error,
                        AMExceptionCause.Internal,
                        string.Format("Type not found. type={0}", type));
            }
        }

        /// <summary>
        /// メンテナンス交換時期フラグを更新する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        /// <param name="type">消耗品種別</param>
        /// <param name="flag">消耗品交換判定フラグ</param>
        public void SetMaintenaceFlagData(string scannerTypeName, string serialNo, AMMaintanancePartType type, int flag) {

            if (flagXml.flagList == null) {
                flagXml.flagList = new ArrayList();
            }

            FMConsumableFlagData data = null;
            int count = flagXml.flagList.Count;
            for (int i = 0; i < count; i++) {
                if (scannerTypeName == ((FMConsumableFlagData)flagXml.flagList[i]).scannerTypeName &&
                    serialNo == ((FMConsumableFlagData)flagXml.flagList[i]).serialNo) {

                    data = (FMConsumableFlagData)flagXml.flagList[i];
                    break;
                }
            }
            if (data == null) {
                data = new FMConsumableFlagData();
                data.scannerTypeName = scannerTypeName;
                data.serialNo = serialNo;
                // Same find-or-append as SetConsumableFlagData, after which only feed or assist is
                // written. The other flags on the record stay as they were.
                flagXml.flagList.Add(data);
            }

            switch (type) {
                case AMMaintanancePartType.AssistRoller :
                    data.assist = flag;
                    break;
                case AMMaintanancePartType.FeedRoller :
                    data.feed = flag;
                    break;
                default :
                    throw new AMException(AMExceptionType.Error,
                        AMExceptionCause.Internal,
                        string.Format("Type not found. type={0}", type));
            }
        }

        /// <summary>
        /// 消耗品交換情報を削除する
        /// </summary>
        /// <param name="scannerTypeName">スキャナ機種名</param>
        /// <param name="serialNo">シリアルNo</param>
        public void DeleteConsumabaleFlag(string scannerTypeName, string serialNo) {

            if (flagXml.flagList == null) {
                return;
            }

            int count = flagXml.flagList.Count;
            for (int i = 0; i < count; i++) {
                if (scannerTypeName == ((FMConsumableFlagData)flagXml.flagList[i]).scannerTypeName &&
                    serialNo == ((FMConsumableFlagData)flagXml.flagList[i]).serialNo) {

                    // Returning right after RemoveAt keeps the loop from running on the count
                    // taken before the removal. Only the first matching record is removed, and the
                    // file is not rewritten here.
                    flagXml.flagList.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// 消耗品交換フラグ情報のコピーを返す
        /// </summary>
        /// <param name="current">コピー元フラグ情報</param>
        /// <returns>コピーされた消耗品交換フラグ情報</returns>
        public FMConsumableFlagData Clone(FMConsumableFlagData current) {
            // Copies all nine fields one by one into a new record. Strings are immutable, so
            // sharing them keeps the copy independent. A null argument throws
            // NullReferenceException on the first field read.
            FMConsumableFlagData flagData = new FMConsumableFlagData();

            flagData.scannerTypeName = current.scannerTypeName;
            flagData.serialNo        = current.serialNo;
            flagData.pad             = current.pad;
            flagData.pick            = current.pick;
            flagData.brake           = current.brake;
            flagData.separator       = current.separator;
            flagData.feed            = current.feed;
            flagData.assist          = current.assist;
            flagData.printCartridge  = current.printCartridge;

            return flagData;
        }
    }
}
