/*
 * Holds one scanner's consumable-part state: per-part counters, usage statuses, thresholds, a
 * print-cartridge type and a table of reset timestamps keyed by consumable type. The public KEY_
 * constants are "name=" prefixes for a key=value text form, and the two private prefixes describe
 * a single reset-date entry. GetConsumableClearDatetimeToString writes one entry as
 * "consumabletype=<int>,cleardatetime=<UTC time>". SetStringToConsumableClearDatetime reads that
 * same shape back and stores it through SetConsumableClearDatetime, so both sides must agree on
 * the prefixes and on the Int32 key. Counters and thresholds start at -1, and only PrintCartridge
 * checks the value it is given.
 */
using System;
using System.Globalization;
using System.Collections;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    #region 消耗品情報クラス
    /// <summary>
    /// 消耗品情報クラス
    /// </summary>
    public class InventoryConsumable
    {
        #region プロパティ

        #region 消耗品セット時カウント関連

        /// <summary>パッドアセンブリ回数（1以上）</summary>
        public const String KEY_PAD_ASSEMBLY = "pad=";
        /// <summary>ピックローラ回数（1以上）</summary>
        public const String KEY_PICKROLLER = "pick=";
        /// <summary>ブレーキローラ回数（1以上）</summary>
        public const String KEY_BRAKE_ROLLER = "brakeroller=";
        /// <summary>セパレータローラ回数（1以上）</summary>
        public const String KEY_SEPARATOR_ROLLER = "separatorroller=";
        /// <summary>フィードローラ回数（1以上）</summary>
        public const String KEY_FEED_ROLLER = "feedroller=";
        /// <summary>アシストローラ回数（1以上）</summary>
        public const String KEY_ASSIST_ROLLER = "assistroller=";
        /// <summary>プリントカートリッジ回数（1以上）</summary>
        public const String KEY_PRINT_CARTRIDGE = "printcartridge=";

        #endregion

        #region 取得すべきステータス
        //パッドアセンブリステータス
        public const string KEY_PAD_ASSEMBLY_STATUS = "padassemblystatus=";
        //ピックローラステータス
        public const string KEY_PICK_ROLLER_STATUS = "pickrollerstatus=";
        //ブレーキローラステータス
        public const string KEY_BRAKE_ROLLER_STATUS = "brakerollerstatus=";
        //セパレータローラステータス
        public const string KEY_SEPARATOR_ROLLER_STATUS = "separatorrollerstatus=";
        //フィードローラステータス
        public const string KEY_FEED_ROLLER_STATUS = "feedrollerstatus=";
        //アシストローラステータス
        public const string KEY_ASSIST_ROLLER_STATUS = "assistrollerstatus=";
        //プリントカートリッジステータス
        public const string KEY_PRINT_CARTRIDGE_STATUS = "printcartridgestatus=";
        //ガラスクリーニングステータス
        public const string KEY_GLASS_CLEANING_STATUS = "glasscleaningstatus=";
        //クリーニングカウンタステータス
        public const string KEY_CLEANING_CYCLE_STATUS = "cleaningcyclestatus=";
        //クリーニング実施後処理枚数
        public const string KEY_AFTER_CLEAN_THROUGHPUT = "aftercleanthroughput=";
        //クリーニングカウンタしきい値
        public const string KEY_CLEANING_CYCLE_THRESHOLD = "cleaningthreshold=";
        //パッドアセンブリしきい値
        public const string KEY_PAD_ASSEMBLY_THRESHOLD = "padthreshold=";
        //ピックローラしきい値
        public const string KEY_PICKROLLER_THRESHOLD = "picthresholdk=";
        //ブレーキローラしきい値
        public const string KEY_BRAKE_ROLLER_THRESHOLD = "brakerollerthreshold=";
        //セパレータローラしきい値
        public const string KEY_SEPARATOR_ROLLER_THRESHOLD = "separatorrollerthreshold=";
        //フィードローラしきい値
        public const string KEY_FEED_ROLLER_THRESHOLD = "feedrollerthreshold=";
        //アシストローラしきい値
        public const string KEY_ASSIST_ROLLER_THRESHOLD = "assistrollerthreshold=";
        //プリントカートリッジ属性
        public const string KEY_PRINT_CARTRIDGE_TYPE = "printcartridgetype=";
        //消耗品リセット日付リスト
        public const string KEY_CONSUMABLE_CLEAR_DATETIME_LIST = "consumablecleardatetimelist=";

        #endregion

        #region 消耗品リセット日付文字列変換用
        //消耗品属性
        private const string KEY_CONSUMABLE_TYPE = "consumabletype=";
        //日付
        private const string KEY_CLEAR_DATETIME = "cleardatetime=";
        #endregion

        /// <summary>パッドアセンブリ使用量</summary>
        private AMConsumableStatus padAssemblyStatus;
        /// <summary>ピックローラ使用量</summary>
        private AMConsumableStatus pickRollerStatus;
        /// <summary>ブレーキローラ使用量</summary>
        private AMConsumableStatus brakeRollerStatus;
        /// <summary>セパレータローラ使用量</summary>
        private AMConsumableStatus separatorRollerStatus;
        /// <summary>フィードローラ使用量</summary>
        private AMConsumableStatus feedRollerStatus;
        /// <summary>アシストローラ使用量</summary>
        private AMConsumableStatus assistRollerStatus;
        /// <summary>プリントカートリッジ使用量</summary>
        private AMConsumableStatus printCartridgeStatus;
        /// <summary>プリントカートリッジ属性</summary>
        private AMPrintCartridgeType printCartridgeType;
        /// <summary>ガラスクリーニング使用量</summary>
        private AMCleaningStatus glassCleaningStatus;
        /// <summary>クリーニングカウンタ使用量</summary>
        private AMCleaningStatus cleaningCycleStatus;
        /// <summary>消耗品リセット日付リスト</summary>
        private Hashtable consumableClearDatetimeList;

        /// <summary>パッドアセンブリ回数（1以上）</summary>
        private int padAssembly = -1;
        /// <summary>ピックローラ回数（1以上）</summary>
        private int pickRoller = -1;
        /// <summary>ブレーキローラ回数（1以上）</summary>
        private int brakeRoller = -1;
        /// <summary>セパレータローラ回数（1以上）</summary>
        private int separatorRoller = -1;
        /// <summary>フィードローラ回数（1以上）</summary>
        private int feedRoller = -1;
        /// <summary>アシストローラ回数（1以上）</summary>
        private int assistRoller = -1;
        /// <summary>プリントカートリッジ回数（1以上）</summary>
        private int printCartridge = -1;
        //クリーニング実施後処理枚数
        private int afterCleanThroughput = -1;
        //パッドアセンブリしきい値
        private int padAssemblyThreshold = -1;
        //ピックローラしきい値
        private int pickRollerThreshold=-1;
        //ブレーキローラしきい値
        private int brakeRollerThreshold =-1;
        //セパレータローラしきい値
        private int separatorRollerThreshold=-1;
        //フィードローラしきい値
        private int feedRollerThreshold=-1;
        //アシストローラしきい値
        private int assistRollerThreshold=-1;
        //クリーニングカウンタしきい値
        private int cleaningCycleThreshold=-1;

        /// <summary>
        /// 交換回数(PadAssembly)プロパティ
        /// </summary>
        /// <value>交換回数(PadAssembly)</value>
        public int PadAssembly
        {
            // Returns -1 until the setter is first called, because the field starts at -1. The
            // setter stores any int as given, including 0 and negatives, whatever range the
            // summary states.
            get
            {
                return this.padAssembly;
            }
            set
            {
                this.padAssembly = value;
            }
        }

        /// <summary>
        /// 交換回数(PickRoller)プロパティ
        /// </summary>
        /// <value>交換回数(PickRoller)</value>
        public int PickRoller
        {
            // Same pattern as PadAssembly: -1 until assigned, and the setter has no range check.
            get
            {
                return this.pickRoller;
            }
            set
            {
                this.pickRoller = value;
            }
        }

        /// <summary>
        /// 交換回数(BrakeRoller)プロパティ
        /// </summary>
        /// <value>交換回数(BrakeRoller)</value>
        public int BrakeRoller
        {
            get
            {
                return this.brakeRoller;
            }
            set
            {
                this.brakeRoller = value;
            }
        }

        /// <summary>
        /// 交換回数(SeparatorRoller)プロパティ
        /// </summary>
        /// <value>交換回数(SeparatorRoller)</value>
        public int SeparatorRoller
        {
            // Same pattern again: -1 until assigned, and any int is stored unchanged.
            get
            {
                return this.separatorRoller;
            }
            set
            {
                this.separatorRoller = value;
            }
        }

        /// <summary>
        /// 交換回数(FeedRoller)プロパティ
        /// </summary>
        /// <value>交換回数(FeedRoller)</value>
        public int FeedRoller
        {
            get
            {
                return this.feedRoller;
            }
            set
            {
                this.feedRoller = value;
            }
        }

        /// <summary>
        /// 交換回数(AssistRoller)プロパティ
        /// </summary>
        /// <value>交換回数(AssistRoller)</value>
        public int AssistRoller
        {
            get
            {
                return this.assistRoller;
            }
            set
            {
                this.assistRoller = value;
            }
        }

        /// <summary>
        /// 交換回数(PrintCartridge)プロパティ
        /// </summary>
        /// <value>交換回数(PrintCartridge)</value>
        public int PrintCartridge
        {
            get
            {
                return this.printCartridge;
            }
            set
            {
                // Only values above 100 are rejected. For example, 100, 0 and the initial -1 all
                // pass, while 101 throws.
                if (100 < value)
                {
                    // The field is assigned only after this check, so a rejected value leaves the
                    // previous count in place; the message carries the rejected number, e.g.
                    // "printCartridge 101.".
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "printCartridge " + value + ".");
                }
                this.printCartridge = value;
            }
        }

        /// <summary>
        /// パッドアセンブリ使用量ステータスプロパティ
        /// </summary>
        /// <value>パッドアセンブリ使用量ステータス</value>
        public AMConsumableStatus PadAssemblyStatus
        {
            // No default is assigned in this class, so before the setter runs this returns the
            // default value of AMConsumableStatus.
            get
            {
                return this.padAssemblyStatus;
            }
            set
            {
                this.padAssemblyStatus = value;
            }
        }

        /// <summary>
        /// ピックローラ使用量ステータスプロパティ
        /// </summary>
        /// <value>ピックローラ使用量ステータス</value>
        public AMConsumableStatus PickRollerStatus
        {
            get
            {
                return this.pickRollerStatus;
            }
            set
            {
                this.pickRollerStatus = value;
            }
        }

        /// <summary>
        /// ブレーキローラ使用量ステータスプロパティ
        /// </summary>
        /// <value>ブレーキローラ使用量ステータス</value>
        public AMConsumableStatus BrakeRollerStatus
        {
            get
            {
                return this.brakeRollerStatus;
            }
            set
            {
                this.brakeRollerStatus = value;
            }
        }

        /// <summary>
        /// セパレータローラ使用量ステータスプロパティ
        /// </summary>
        /// <value>セパレータローラ使用量ステータス</value>
        public AMConsumableStatus SeparatorRollerStatus
        {
            get
            {
                return this.separatorRollerStatus;
            }
            set
            {
                this.separatorRollerStatus = value;
            }
        }

        /// <summary>
        /// フィードローラ使用量ステータスプロパティ
        /// </summary>
        /// <value>フィードローラ使用量ステータス</value>
        public AMConsumableStatus FeedRollerStatus
        {
            get
            {
                return this.feedRollerStatus;
            }
            set
            {
                this.feedRollerStatus = value;
            }
        }

        /// <summary>
        /// アシストローラ使用量ステータスプロパティ
        /// </summary>
        /// <value>アシストローラ使用量ステータス</value>
        public AMConsumableStatus AssistRollerStatus
        {
            get
            {
                return this.assistRollerStatus;
            }
            set
            {
                this.assistRollerStatus = value;
            }
        }

        /// <summary>
        /// プリントカートリッジ使用量プロパティ
        /// </summary>
        /// <value>プリントカートリッジ使用量</value>
        public AMConsumableStatus PrintCartridgeStatus
        {
            get
            {
                return this.printCartridgeStatus;
            }
            set
            {
                this.printCartridgeStatus = value;
            }
        }

        /// <summary>
        /// ガラスクリーニング使用量プロパティ
        /// </summary>
        /// <value>ガラスクリーニング使用量</value>
        public AMCleaningStatus GlassCleaningStatus
        {
            // The two cleaning statuses use AMCleaningStatus, not the AMConsumableStatus type used
            // by the part statuses above.
            get
            {
                return this.glassCleaningStatus;
            }
            set
            {
                this.glassCleaningStatus = value;
            }
        }

        /// <summary>
        /// クリーニングカウンタ使用量プロパティ
        /// </summary>
        /// <value>クリーニングカウンタ使用量</value>
        public AMCleaningStatus CleaningCycleStatus
        {
            get
            {
                return this.cleaningCycleStatus;
            }
            set
            {
                this.cleaningCycleStatus = value;
            }
        }

        //クリーニング実施後処理枚数プロパティ
        public int AfterCleanThroughput
        {
            // -1 until assigned; the value is stored without a range check.
            get
            {
                return this.afterCleanThroughput;
            }
            set
            {
                this.afterCleanThroughput = value;
            }
        }

        //クリーニングカウンタしきい値プロパティ
        public int CleaningCycleThreshold
        {
            // All thresholds in this class start at -1 and keep that value until their setters
            // run.
            get
            {
                return this.cleaningCycleThreshold;
            }
            set
            {
                this.cleaningCycleThreshold = value;
            }
        }

        //パッドアセンブリしきい値プロパティ
        public int PadAssemblyThreshold
        {
            get
            {
                return this.padAssemblyThreshold;
            }
            set
            {
                this.padAssemblyThreshold = value;
            }
        }

        //ピックローラしきい値プロパティ
        public int PickRollerThreshold
        {
            get
            {
                return this.pickRollerThreshold;
            }
            set
            {
                this.pickRollerThreshold = value;
            }
        }

        //ブレーキローラしきい値プロパティ
        public int BrakeRollerThreshold
        {
            get
            {
                return this.brakeRollerThreshold;
            }
            set
            {
                this.brakeRollerThreshold = value;
            }
        }

        //セパレータローラしきい値プロパティ
        public int SeparatorRollerThreshold
        {
            get
            {
                return this.separatorRollerThreshold;
            }
            set
            {
                this.separatorRollerThreshold = value;
            }
        }

        //フィードローラしきい値プロパティ
        public int FeedRollerThreshold
        {
            get
            {
                return this.feedRollerThreshold;
            }
            set
            {
                this.feedRollerThreshold = value;
            }
        }

        //アシストローラしきい値プロパティ
        public int AssistRollerThreshold
        {
            get
            {
                return this.assistRollerThreshold;
            }
            set
            {
                this.assistRollerThreshold = value;
            }
        }

        //プリントカートリッジ属性プロパティ
        public AMPrintCartridgeType PrintCartridgeType
        {
            // No default is assigned here, so this returns the enum's default value until it is
            // set.
            get
            {
                return this.printCartridgeType;
            }
            set
            {
                this.printCartridgeType = value;
            }
        }

        //消耗品リセット日付リストプロパティ
        public Hashtable ConsumableClearDatetimeList
        {
            get
            {
                // The field is read once into a local, so the null check and the clone act on the
                // same table.
                Hashtable localList = this.consumableClearDatetimeList;
                // Returns null when no reset date has ever been set. After
                // ClearConsumableClearDatetime it returns an empty table instead, because clearing
                // keeps the table object.
                if (localList != null)
                {
                    // Hashtable.Clone is shallow, but the values are boxed DateTime structs.
                    // Adding, removing or replacing entries in the returned copy therefore never
                    // changes the stored table.
                    localList = (Hashtable)localList.Clone();
                }
                return localList;
            }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// 消耗品リセット日付設定
        /// </summary>
        /// <param name="consumableType">消耗品属性</param>
        /// <param name="clearDatetime">日付</param>
        public void SetConsumableClearDatetime(AMConsumableType consumableType, DateTime clearDatetime)
        {
            // The table is created lazily on first use, and this method is the only place that
            // allocates it.
            if (this.consumableClearDatetimeList == null)
            {
                this.consumableClearDatetimeList = new Hashtable();
            }
            // Keys are the enum cast to Int32, not the boxed enum. A boxed enum and a boxed Int32
            // with the same number are different Hashtable keys, so
            // GetConsumableClearDatetimeToString, which takes an Int32, finds only entries stored
            // this way.
            if (this.consumableClearDatetimeList.ContainsKey((Int32)consumableType))
            {
                // Hashtable.Add throws ArgumentException on a duplicate key, so any existing entry
                // is removed first. The result is that the last write wins.
                this.consumableClearDatetimeList.Remove((Int32)consumableType);
            }
            // The time is stored exactly as passed, with no time-zone conversion.
            // AMConsumableType.Unknown is accepted here; only the string parser filters it out.
            this.consumableClearDatetimeList.Add((Int32)consumableType, clearDatetime);
        }
        #endregion

        #region インターナルメソッド
        /// <summary>
        /// 消耗品リセット日付文字列取得
        /// </summary>
        /// <param name="key">消耗品属性</param>
        /// <returns>文字列</returns>
        internal String GetConsumableClearDatetimeToString(Int32 key)
        {
            // A null return means no date has been set for this key, either because the table
            // does not exist yet or because the key is missing from it.
            if (this.consumableClearDatetimeList == null || !this.consumableClearDatetimeList.ContainsKey(key))
            {
                return null;
            }

            // Every value in the table comes from the DateTime parameter of
            // SetConsumableClearDatetime, so this unboxing cast matches what was stored.
            DateTime clearDatetime = (DateTime)this.consumableClearDatetimeList[key];
            // Produces, for example, "consumabletype=3,cleardatetime=<time>". The literal prefixes
            // equal the private KEY_CONSUMABLE_TYPE and KEY_CLEAR_DATETIME constants that the
            // parser matches. ToUniversalTime converts Local or Unspecified values to UTC, so K
            // writes "Z". The F digits drop trailing zero fractions, and the invariant culture
            // keeps the text independent of the machine's locale.
            return String.Format("{0}{1},{2}{3}",
                "consumabletype=",
                key,
                "cleardatetime=",
                clearDatetime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 消耗品リセット日付設定(文字列)
        /// </summary>
        /// <param name="clearDatetimeInfo">文字列</param>
        internal void SetStringToConsumableClearDatetime(String clearDatetimeInfo)
        {
            // Null or empty input returns at once and leaves the table untouched.
            if (String.IsNullOrEmpty(clearDatetimeInfo))
            {
                return;
            }
            // Only the whole string is trimmed. Each comma-separated piece must start exactly with
            // its prefix, so a piece with a space after the comma matches nothing and is ignored.
            clearDatetimeInfo = clearDatetimeInfo.Trim();
            String[] clearDatetimeInfoArrays = clearDatetimeInfo.Split(',');
            // Unknown and DateTime.MinValue serve as "not found" markers, which are checked after
            // the loop.
            AMConsumableType amConsumableType = AMConsumableType.Unknown;
            DateTime clearDatetime = DateTime.MinValue;

            // Pieces may come in any order. Unrecognised pieces are skipped, and a repeated prefix
            // overwrites the value read earlier.
            foreach (String clearDatetimeInfoArray in clearDatetimeInfoArrays)
            {
                if (clearDatetimeInfoArray.IndexOf(KEY_CONSUMABLE_TYPE) == 0)
                {
                    // Int32.Parse throws FormatException or OverflowException for non-numeric or
                    // out-of-range text, and the exception reaches the caller. The parsed number
                    // is cast to the enum without checking that it names a defined member.
                    amConsumableType = (AMConsumableType)Int32.Parse(clearDatetimeInfoArray.Substring(KEY_CONSUMABLE_TYPE.Length));
                }
                else if (clearDatetimeInfoArray.IndexOf(KEY_CLEAR_DATETIME) == 0)
                {
                    // Reads the UTC text written by GetConsumableClearDatetimeToString, and
                    // ToLocalTime leaves the stored value in local time. Malformed text makes
                    // DateTime.Parse throw FormatException.
                    clearDatetime = DateTime.Parse(clearDatetimeInfoArray.Substring(KEY_CLEAR_DATETIME.Length)).ToLocalTime();
                }
            }

            // Both parts are required. For example, "consumabletype=3" alone stores nothing, and
            // neither does a type of Unknown or a parsed time equal to DateTime.MinValue.
            if (amConsumableType != AMConsumableType.Unknown && clearDatetime != DateTime.MinValue)
            {
                // Storing through SetConsumableClearDatetime means an existing date for the same
                // type is replaced rather than duplicated.
                this.SetConsumableClearDatetime(amConsumableType, clearDatetime);
            }
        }

        #endregion

        /// <summary>
        /// 消耗品リセット日付クリア
        /// </summary>
        public void ClearConsumableClearDatetime()
        {
            // Without a table there is nothing to clear, and the field stays null, so the list
            // property keeps returning null.
            if (this.consumableClearDatetimeList == null)
            {
                return;
            }
            // Clear empties the table but keeps it allocated, so later calls to
            // SetConsumableClearDatetime reuse the same instance.
            this.consumableClearDatetimeList.Clear();
        }
    }
    #endregion
}
