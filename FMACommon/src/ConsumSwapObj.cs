/*
 * Carries one consumable-part replacement notice: kind, count, and the scanner type name and
 * serial number, set by the constructor.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 消耗部品交換通知用クラス
    /// </summary>
    public class ConsumSwapObj
    {
        public CONSUM_KIND Consm_Kind;
        public int Consm_Count;
        public string ScannerTypeName;
        public string SerialNo;

        public ConsumSwapObj(
                    int kind,
                    int count,
                    string scannerTypeName,
                    string serialNo)
        {
            // As with the report class, any int is accepted by the cast to CONSUM_KIND.
            this.Consm_Kind = (CONSUM_KIND)kind;
            this.Consm_Count = count;
            this.ScannerTypeName = scannerTypeName;
            this.SerialNo = serialNo;
        }
    }
}
