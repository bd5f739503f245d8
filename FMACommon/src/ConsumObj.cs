/*
 * Carries one consumable-part report: its kind, a status level, and the scanner type name and
 * serial number, all set once by the constructor.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 消耗部品情報類
    /// </summary>
    public class ConsumObj
    {
        public CONSUM_KIND Consm_Kind;
        public int Stat_Level;
        public string ScannerTypeName;
        public string SerialNo;

        public ConsumObj(
                    int Kind,
                    int Level,
                    string scannerTypeName,
                    string serialNo)
        {
            // The int is cast without a range check, so a number with no named CONSUM_KIND member
            // is stored as is.
            this.Consm_Kind = (CONSUM_KIND)Kind;
            this.Stat_Level = Level;
            this.ScannerTypeName = scannerTypeName;
            this.SerialNo = serialNo;
        }

    }
}
