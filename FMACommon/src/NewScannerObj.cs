/*
 * Holds the type name and serial number of a newly connected scanner, both set once by the
 * constructor.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 新規スキャナ接続クラス
    /// </summary>
    public class NewScannerObj
    {
        public string ScannerTypeName;
        public string SerialNo;

        public NewScannerObj(string scannerTypeName, string serialNo)
        { 
            this.ScannerTypeName = scannerTypeName;
            this.SerialNo = serialNo;
        }

    }
}
