/*
 * Keeps a list of external-scanner records, each identified by the pair of scanner real name and
 * serial number. The lookup methods hand out copies made with Clone. The list is created lazily by
 * SetExternalScannerInfo or ClearExternalScannerInfo; until then lookups find nothing and the list
 * property returns null. SetExternalScannerInfo replaces a record with the same name and serial in
 * place, or appends a new one. The two lookups return a clone of the first match, and GetSerialNo
 * finds a serial by scanner type, first by port and then by login status.
 */
using System;
using System.Collections;

namespace jp.co.teldanex.AriesManager.AriesUtil
{

    #region 外部接続装置情報リストクラス
    /// <summary>
    /// 外部接続装置情報リストクラス
    /// </summary>
    public class InventoryExternalScannerInfoList
    {
        #region プロパティ
        //外部接続装置情報
        public const string KEY_EXTERNAL_SCANNER_INFO = "externalScannerInfo=";
        /// <summary>
        /// Holds AMExternalScannerInfo objects and stays null until one of the two allocating
        /// methods runs.
        /// </summary>
        private ArrayList externalScannerInfoList;

        /// <summary>
        /// 外部接続装置情報リスト
        /// </summary>
        public ArrayList ExternalScannerInfoList
        {
            get
            {
                ArrayList localList = this.externalScannerInfoList;
                if (localList != null)
                {
                    // ArrayList.Clone is shallow. The returned list is independent, but its
                    // elements are the stored objects, so element changes such as those made by
                    // SetScannerStatusToOff are shared with the caller.
                    localList = (ArrayList)localList.Clone();
                }
                return localList;
            }
        }
        /// <summary>
        /// Allocates the list if needed and then empties it, so afterwards the list property
        /// returns an empty list rather than null.
        /// </summary>
        public void ClearExternalScannerInfo()
        {
            if (this.externalScannerInfoList == null)
            {
                this.externalScannerInfoList = new ArrayList();
            }

            this.externalScannerInfoList.Clear();
        }

        /// <summary>
        /// 外部接続装置情報取得
        /// </summary>
        /// <param name="ScannerRealName">スキャナ名</param>
        /// <param name="serialNo">シリアル番号</param>
        /// <returns>外部接続装置情報</returns>

        public AMExternalScannerInfo GetExternalScannerInfo(String ScannerRealName, String serialNo)
        {
            if (this.externalScannerInfoList == null || this.externalScannerInfoList.Count <= 0)
            {
                // A miss yields a new default instance rather than null; IsExternalScannerInfo is
                // the way to tell a miss apart from a match.
                return new AMExternalScannerInfo();
            }
            foreach (AMExternalScannerInfo scannerInfo in this.externalScannerInfoList)
            {
                // String.Equals compares ordinally and case-sensitively, and two nulls compare
                // equal, so a record with a null name and serial matches a null query.
                if (String.Equals(scannerInfo.ScannerRealName, ScannerRealName) && String.Equals(scannerInfo.SerialNo, serialNo))
                {
                    return scannerInfo.Clone();
                }
            }
            return new AMExternalScannerInfo();

        }

        /// <summary>
        /// 外部接続装置情報取得
        /// </summary>
        /// <param name="ScannerRealName">スキャナ名</param>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="info">外部接続装置情報</param>
        /// <returns></returns>
        public Boolean IsExternalScannerInfo(String ScannerRealName, String serialNo, ref AMExternalScannerInfo info)
        {
            if (this.externalScannerInfoList == null || this.externalScannerInfoList.Count <= 0)
            {
                // On false, the info argument is left exactly as the caller passed it.
                return false;
            }

            foreach (AMExternalScannerInfo scannerInfo in this.externalScannerInfoList)
            {
                if (String.Equals(scannerInfo.ScannerRealName, ScannerRealName) && String.Equals(scannerInfo.SerialNo, serialNo))
                {
                    info = scannerInfo.Clone();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 外部接続装置情報（ステータス以外）設定
        /// </summary>
        /// <param name="setInfo">外部接続装置情報</param>
        public void SetExternalScannerInfo(AMExternalScannerInfo setInfo)
        {
            if (this.externalScannerInfoList == null)
            {
                this.externalScannerInfoList = new ArrayList();
            }

            Int32 count = this.externalScannerInfoList.Count;
            for (Int32 i = 0; i < count; i++)
            {
                AMExternalScannerInfo targetInfo = (AMExternalScannerInfo)this.externalScannerInfoList[i];
                if (String.Equals(targetInfo.ScannerRealName, setInfo.ScannerRealName) && String.Equals(targetInfo.SerialNo, setInfo.SerialNo))
                {
                    // Writing at index i keeps the record's position in the list, and only the
                    // first matching record is replaced.
                    this.externalScannerInfoList[i] = setInfo.Clone();
                    return;
                }
            }

            // A clone is stored, so later changes the caller makes to setInfo do not reach the
            // list.
            this.externalScannerInfoList.Add(setInfo.Clone());            
        }

        /// <summary>
        /// 指定された番号の外部接続装置情報削除
        /// </summary>
        /// <param name="index">番号</param>
        public void DeleteExternalScannerInfo(Int32 index)
        {
            if (this.externalScannerInfoList == null)
            {
                return;
            }

            // RemoveAt throws ArgumentOutOfRangeException for an index outside 0 to Count-1. The
            // index follows the order seen in the list property.
            this.externalScannerInfoList.RemoveAt(index);
        }

        /// <summary>
        /// 外部接続装置情報のステータスをオフにする
        /// </summary>
        public void SetScannerStatusToOff()
        {
            if (this.externalScannerInfoList == null)
            {
                return;
            }

            foreach (AMExternalScannerInfo scannerInfo in this.externalScannerInfoList)
            {
                // Changes the stored objects directly, which also affects any caller holding them
                // through the list property's shallow copy.
                scannerInfo.Status = AMScannerAction.PowerOff;
            }
        }

        /// <summary>
        /// シリアルナンバー5530取得
        /// </summary>
        /// <returns>シリアルナンバー5530取得</returns>
        public String GetSerialNo(string scannerTypeName, string scannerPort)
        {
            String serial = null;
            if (this.externalScannerInfoList == null)
            {
                return serial;
            }

            foreach (AMExternalScannerInfo scannerInfo in this.externalScannerInfoList)
            {
                // Equals is called on each stored ScannerTypeName, so every stored record must
                // have a non-null type name.
                if (scannerInfo.ScannerTypeName.Equals(scannerTypeName))
                {
                    // A port matches when both ports are null or empty (for example, a null query
                    // against a stored ""), or when the two ports are equal.
                    if ((String.IsNullOrEmpty(scannerPort) && String.IsNullOrEmpty(scannerInfo.ScannerPort))
                         || String.Equals(scannerInfo.ScannerPort, scannerPort))
                    {
                        serial = scannerInfo.SerialNo;
                        return serial;
                    }
                }
            }
            // This second pass runs only when no port matched. It takes the first record of the
            // requested type whose status is Login, whatever its port.
            foreach (AMExternalScannerInfo scannerInfo in this.externalScannerInfoList)
            {

                if (scannerInfo.ScannerTypeName.Equals(scannerTypeName) && scannerInfo.Status == AMScannerAction.Login)
                {
                    serial = scannerInfo.SerialNo;
                    return serial;
                }
            }
            // Returns null when neither pass finds a record.
            return serial;

        }

        #endregion

    }
    #endregion
}
