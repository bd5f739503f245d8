namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 更新情報管理クラス
    /// </summary>
    public class FMAUpdateReleaseStatus
    {
        // 更新対象のプロダクトID
        public FMAUpdateProductId productID = FMAUpdateProductId.UNKNOWN;

        // 更新対象のエラー異常発生有無
        public int updateErrorType;

        //　 更新対象のネットワークエラー発生有無
        public int networkErrorType;

        // 更新対象のネットワークエラー発生回数
        public int networkErrorCount;

        // 更新対象のエラー異常発生回数
        public int updateErrorCount;
    }
}
