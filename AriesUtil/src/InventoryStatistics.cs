/*
 * Holds a list of scanner statistics records, together with a raw EEPROM byte array and the time
 * it was collected. The statistics list is never null. Its setter turns null into an empty list,
 * rejects records whose ScannerTypeName is longer than 64 characters or whose SerialNo is longer
 * than 16, and stores a copy; the getter also returns a copy. Assigning EepromCollectDatetime
 * raises IsSetEepromCollectDatetime, which tells a real collection time apart from the DateTime
 * default.
 */
using System;
using System.Collections;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    #region 統計情報クラス
    /// <summary>
    /// 統計情報クラス
    /// </summary>
    public class InventoryStatistics
    {
        #region プロパティ
        //統計情報リスト
        public const string KEY_STATISTICS_LIST = "statisticslist=";
        //EEPROM情報
        public const string KEY_EEPROM_INFO = "eeprominfo=";
        //EEPROM取得日時
        public const string KEY_EEPROM_COLLECTDATETIME = "eepromcollectdatetime=";

        /// <summary>
        /// 日時フォーマット
        /// </summary>
        public const String DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";


        //EEPROMの情報
        private Byte[] eepromInfo;
        //EEPROM情報の取得日時
        private DateTime eepromCollectDatetime;
        //EEPROM情報の取得日時判定
        private Boolean isSetEepromCollectDatetime;
        //統計情報のリスト
        private ArrayList statisticsList = new ArrayList();

        /// <summary>
        /// 統計情報のリスト(AMStatisticsクラスのリスト)プロパティ
        /// </summary>
        /// <value>統計情報のリスト(AMStatisticsクラスのリスト)</value>
        public ArrayList StatisticsList
        {
            get
            {
                // The copy is shallow: changes to the returned list stay with the caller, but the
                // AMStatistics elements are shared.
                return (ArrayList)this.statisticsList.Clone();
            }
            set
            {
                if (value == null)
                {
                    this.statisticsList = new ArrayList();
                }
                else
                {
                    ArrayList newList = value;
                    // Every record is checked before the field is assigned, so a single bad record
                    // throws AMException and the previous list is kept. Elements are cast to
                    // AMStatistics and both strings are read, so other element types or null
                    // strings raise their own exceptions.
                    foreach (AMStatistics amStatistics in newList)
                    {
                        // A 64-character name passes, while a 65-character name throws.
                        if (amStatistics.ScannerTypeName.Length > 64)
                        {
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "ScannerTypeName " + amStatistics.ScannerTypeName + " has invalid length.");
                        }
                        if (amStatistics.SerialNo.Length > 16)
                        {
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, "SerialNo " + amStatistics.SerialNo + " has invalid length.");
                        }
                    }
                    // A copy is stored, so later Add or Remove calls on the caller's list cannot
                    // slip records past the length checks.
                    this.statisticsList = (ArrayList)newList.Clone();
                }
            }
        }

        /// <summary>
        /// EEPROM情報プロパティ
        /// </summary>
        /// <value>EEPROM情報</value>
        public Byte[] EepromInfo
        {
            get
            {
                return this.eepromInfo;
            }
            set
            {
                // The array reference is stored as is, so changes to the caller's array show
                // through EepromInfo.
                this.eepromInfo = value;
            }
        }

        /// <summary>
        /// EEPROM情報の取得日時プロパティ
        /// </summary>
        /// <value>EEPROM情報の取得日時</value>
        public DateTime EepromCollectDatetime
        {
            get
            {
                return this.eepromCollectDatetime;
            }
            set
            {
                this.eepromCollectDatetime = value;
                // Any assignment marks the time as set, even DateTime.MinValue.
                this.isSetEepromCollectDatetime = true;
            }
        }

        /// <summary>
        /// IsSetEepromCollectDatetimeプロパティ
        /// </summary>
        /// <value>IsSetEepromCollectDatetime</value>
        public Boolean IsSetEepromCollectDatetime
        {
            get
            {
                return this.isSetEepromCollectDatetime;
            }
            set
            {
                // The flag can be set back to false on its own; the stored time itself is kept.
                this.isSetEepromCollectDatetime = value;
            }
        }
        #endregion
    }

    #endregion
}
