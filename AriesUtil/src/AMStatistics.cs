/*
 * Keeps one scanner's statistics as string key/value pairs in a Hashtable, under fixed internal
 * key names. Data comes in three ways: parsed from comma-separated "key=value" text, set through
 * the typed properties, or passed to the field-by-field constructor. The typed properties convert
 * between the stored strings and int or DateTime values. ToString writes the table back in the
 * same comma form, Clone copies the six known fields through the properties, and CompareTo orders
 * instances by last scan time. The table is created on the first write, so an instance from the
 * default constructor has no table until something is set.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /**
     * スキャナ統計情報クラス.
     */
    public class AMStatistics:IComparable
    {
        #region 定数定義
        /**
         * スキャナ統計情報キー(スキャナ製品名).
         */
        private const string KEY_SCANNERTYPENAME = "stat_scannertypename";
        /**
         * スキャナ統計情報キー(シリアル番号).
         */
        private const string KEY_SERIALNO = "stat_serialno";
        /**
         * スキャナ統計情報キー(ADF スループット合計).
         */
        private const string KEY_ADF_TOTALTHROUGHPUT = "stat_adftotalthroughput";
        /**
         * スキャナ統計情報キー(FB スループット合計).
         */
        private const string KEY_FB_TOTALTHROUGHPUT = "stat_fbtotalthroughput";
        /**
         * スキャナ統計情報キー(RT スループット合計).
         */
        private const string KEY_RT_TOTALTHROUGHPUT = "stat_rttotalthroughput";
        /**
         * スキャナ統計情報キー(最終スキャン日時).
         */
        private const string KEY_LASTSCANDATETIME = "stat_lastscandatetime";
        #endregion

        /**
         * スキャナ統計情報.
         */
        private Hashtable statisticsValue;

        #region コンストラクタ
        /**
         * コンストラクタ.
         * 
         */
        public AMStatistics()
        {
        }

        /**
         * コンストラクタ.
         * 
         * @param statInfo カンマ区切り形式のスキャナ統計情報文字列
         */
        public AMStatistics(string statInfo)
        {
            // Null or empty text leaves the table uncreated, so every getter reports its unset
            // value.
            if (!String.IsNullOrEmpty(statInfo))
            {
                // Only the whole string is trimmed, so spaces next to commas or '=' stay part of
                // the keys and values.
                statInfo = statInfo.Trim();
                // Empty pieces, as from "a=1,,b=2" or a trailing comma, are skipped below.
                string[] splitStatInfo = statInfo.Split(',');
                foreach (string statValue in splitStatInfo)
                {
                    if (!String.IsNullOrEmpty(statValue))
                    {
                        // Each piece must contain '='; only the parts before the first and second
                        // '=' are used. Keys are not checked against the known constants, and
                        // values skip the property length checks. For
                        // "stat_serialno=AB12,stat_adftotalthroughput=300", AdfTotalThroughput
                        // then returns 300 and FbTotalThroughput returns -1.
                        string[] splitStatValue = statValue.Split('=');
                        SetValue(splitStatValue[0], splitStatValue[1]);
                    }
                }
            }
        }

        /**
         * コンストラクタ.
         * 
         * @param scannerTypeName スキャナ製品名
         * @param serialNo シリアル番号
         * @param adfTotalThroughput ADF スループット合計
         * @param fbTotalThroughput FB スループット合計
         * @param rtTotalThroughput RT スループット合計
         * @param lastScanDatetime 最終スキャン日時
         */
        public AMStatistics(string scannerTypeName, string serialNo, int adfTotalThroughput, int fbTotalThroughput, int rtTotalThroughput, DateTime lastScanDatetime)
        {
            // Every value goes through its property setter, so an empty or over-64-character name,
            // or a serial over 16 characters, throws AMException before the later fields are set.
            ScannerTypeName = scannerTypeName;
            SerialNo = serialNo;
            AdfTotalThroughput = adfTotalThroughput;
            FbTotalThroughput = fbTotalThroughput;
            RtTotalThroughput = rtTotalThroughput;
            LastScanDatetime = lastScanDatetime;
        }
        #endregion
        
        #region パラメータのセットゲット処理
        /**
         * スキャナ統計情報の値設定.
         *
         * 引数として渡されたキーと値を,スキャナ統計情報のValue-Keyリストに設定します。
         * @param key スキャナ統計情報キー
         * @param value スキャナ統計情報の値
         */
        private void SetValue(string key, string value)
        {
            if (statisticsValue == null)
            {
                statisticsValue = new Hashtable();
            }

            // Hashtable.Add throws on an existing key, so the old entry is removed first. A
            // repeated key in parsed text therefore keeps its last value.
            if (statisticsValue.ContainsKey(key))
            {
                statisticsValue.Remove(key);
            }
            statisticsValue.Add(key, value);
        }
        
        /**
         * スキャナ統計情報の値取得.
         *
         * 引数として渡されたキーに対応したスキャナ統計情報を返します。
         *
         * @param キー
         * @return キーに設定されている値
         */
        public string GetValue(string key)
        {
            if (statisticsValue == null)
            {
                return string.Empty;
            }
            
            // A missing key yields null from the indexer, and it is returned as an empty string
            // like an empty stored value. Callers cannot tell unset from empty.
            string value = (string)(statisticsValue[key]);
            if (String.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return value;
        }
        
        /**
         * スキャナ製品名取得/設定
         */
        public string ScannerTypeName
        {
            get
            {
                return GetValue(KEY_SCANNERTYPENAME);
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new AMException(
                        AMExceptionType.Error,
                        AMExceptionCause.InvalidValue,
                        "ScannerTypeName is empty.");
                }

                // 最大値確認(64byte)
                if (value.Length > 64)
                {
                    throw new AMException(
                        AMExceptionType.Error,
                        AMExceptionCause.InvalidValue,
                        "ScannerTypeName " + value + " has invalid length.");
                }

                SetValue(KEY_SCANNERTYPENAME, value);
            }
        }

        /**
         * シリアル番号取得/設定
         */
        public string SerialNo
        {
            get
            {
                return GetValue(KEY_SERIALNO);
            }
            set
            {
                // Null is stored as an empty string, which reads back the same as never set.
                if (String.IsNullOrEmpty(value))
                {
                    value = string.Empty;
                }

                // 最大値確認(16byte)
                if (value.Length > 16)
                {
                    throw new AMException(
                        AMExceptionType.Error,
                        AMExceptionCause.InvalidValue,
                        "SerialNo " + value + " has invalid length.");
                }

                SetValue(KEY_SERIALNO, value);
            }
        }

        /**
         * ADF スループット合計取得/設定
         */
        public int AdfTotalThroughput
        {
            get
            {
                string strAdfTotalThroughput = GetValue(KEY_ADF_TOTALTHROUGHPUT);
                // -1 marks a value that was never set; a stored 0 is returned as 0.
                if (String.IsNullOrEmpty(strAdfTotalThroughput))
                {
                    return -1;
                }

                int adfTotalThroughput = 0;
                // Text from the parsing constructor is not validated, so non-numeric text makes
                // Int32.Parse throw FormatException here. Parsing uses the current culture.
                adfTotalThroughput = Int32.Parse(strAdfTotalThroughput);

                return adfTotalThroughput;
            }
            set
            {
                SetValue(KEY_ADF_TOTALTHROUGHPUT, value.ToString());
            }
        }

        /**
         * FB スループット合計取得/設定
         */
        public int FbTotalThroughput
        {
            get
            {
                string strFbTotalThroughput = GetValue(KEY_FB_TOTALTHROUGHPUT);
                // Same handling as AdfTotalThroughput: unset gives -1, non-numeric stored text
                // throws on parse.
                if (String.IsNullOrEmpty(strFbTotalThroughput))
                {
                    return -1;
                }

                int fbTotalThroughput = 0;
                fbTotalThroughput = Int32.Parse(strFbTotalThroughput);

                return fbTotalThroughput;
            }
            set
            {
                SetValue(KEY_FB_TOTALTHROUGHPUT, value.ToString());
            }
        }

        /**
         * RT スループット合計取得/設定
         */
        public int RtTotalThroughput
        {
            get
            {
                string strRtTotalThroughput = GetValue(KEY_RT_TOTALTHROUGHPUT);
                // Same handling as AdfTotalThroughput: unset gives -1, non-numeric stored text
                // throws on parse.
                if (String.IsNullOrEmpty(strRtTotalThroughput))
                {
                    return -1;
                }

                int rtTotalThroughput = 0;
                rtTotalThroughput = Int32.Parse(strRtTotalThroughput);

                return rtTotalThroughput;
            }
            set
            {
                SetValue(KEY_RT_TOTALTHROUGHPUT, value.ToString());
            }
        }

        /**
         * 最終スキャン日時取得/設定
         */
        public DateTime LastScanDatetime
        {
            get
            {
                // Reads back the stored UTC text and converts it to local time. If the date was
                // never set, DateTime.MinValue is returned.
                string strLastScanDatetime = GetValue(KEY_LASTSCANDATETIME);
                if (String.IsNullOrEmpty(strLastScanDatetime))
                {
                    return DateTime.MinValue;
                }
                return DateTime.Parse(strLastScanDatetime).ToLocalTime();
            }
            set
            {
                // A value of Unspecified kind is treated as local by ToUniversalTime. "K" writes
                // "Z" for the UTC value, and FFFFFFF omits trailing zero fractions, so stored text
                // looks like "2020-01-02T03:04:05.5Z".
                SetValue(
                    KEY_LASTSCANDATETIME,
                    value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        #endregion

        #region 外部公開メソッド
        /**
         * 文字列に変換して返す.
         *
         * @return 文字列表現
         */
        public override string ToString()
        {
            if (statisticsValue == null)
            {
                return string.Empty;
            }

            ArrayList returnArray = new ArrayList();
            string temporaryString = string.Empty;
            // Hashtable enumeration order is not insertion order, so the order of pairs in the
            // output is not fixed.
            foreach (string key in statisticsValue.Keys)
            {
                temporaryString = key + "=" + GetValue(key);
                returnArray.Add(temporaryString);
            }

            // The result can be passed back to the string constructor, but a value containing ','
            // or '=' will not split back into the same pairs.
            return String.Join(",", (string[])returnArray.ToArray(typeof(string)));
        }

        /**
         * スキャナ統計情報のコピーを作成して返す.
         * 
         * @returns スキャナ統計情報のコピー
         */
        public AMStatistics Clone()
        {
            // Only the six known keys are copied; other keys taken in by the parsing constructor
            // are dropped.
            AMStatistics cloneInstance = new AMStatistics();
            // The source must have a non-empty ScannerTypeName, because the setter throws on
            // empty.
            cloneInstance.ScannerTypeName = ScannerTypeName;
            cloneInstance.SerialNo = SerialNo;
            // An unset throughput reads as -1, and that -1 is written into the copy as a real
            // stored value.
            cloneInstance.AdfTotalThroughput = AdfTotalThroughput;
            cloneInstance.FbTotalThroughput = FbTotalThroughput;
            cloneInstance.RtTotalThroughput = RtTotalThroughput;
            // An unset date reads as DateTime.MinValue, and the copy stores that as a real date.
            cloneInstance.LastScanDatetime = LastScanDatetime;

            return cloneInstance;
        }

        /**
         * 最終スキャン日時からスキャナ統計情報の比較を行う.
         * 
         * @param obj 比較対象のスキャナ統計情報
         * @return 1:objより新しい,0:obj==パラメータ自身,-1:objより古い
         */
        public int CompareTo(Object obj)
        {
            if (obj == null)
            {
                throw new AMException(
                    AMExceptionType.Error,
                    AMExceptionCause.InvalidValue,
                    "Object of AMStatistics is null.");
            }

            // The exact runtime types must match, so an instance of a subclass is rejected even
            // though it is an AMStatistics.
            if (this.GetType() != obj.GetType())
            {
                throw new AMException(
                    AMExceptionType.Error,
                    AMExceptionCause.InvalidValue,
                    "Object is not AMStatistics.");
            }

            // Orders by last scan time, oldest first when sorted ascending. A record without the
            // date sorts as the oldest.
            return LastScanDatetime.CompareTo(((AMStatistics)obj).LastScanDatetime);
        }
        #endregion
    }
}
