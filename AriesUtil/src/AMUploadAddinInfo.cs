/*
 * Bundles an AMAddinInfo with the MD5 value string and file path of an uploaded package. The
 * constructor creates the inner AMAddinInfo, so addinInfo starts non-null. Clone builds a fresh
 * instance and copies name and version into that instance's own AMAddinInfo, rather than sharing
 * the reference, so later edits to one do not show in the other.
 */
namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// アプリケーションのアップロード情報格納クラス
    /// </summary>
    public class AMUploadAddinInfo
    {
        /// <summary>
        /// アプリケーション情報
        /// </summary>
        public AMAddinInfo addinInfo;



        private string md5Value;
        /// <summary>
        /// MD5値 プロパティ
        /// </summary>
        public string Md5Value
        {
            set { md5Value = value; }
            get { return md5Value; }
        }


        private string filePath;
        /// <summary>
        /// zipファイルパス プロパティ
        /// </summary>
        public string FilePath
        {
            set { filePath = value; }
            get { return filePath; }
        }
        

        //--------------------------------------------------


        public AMUploadAddinInfo()
        {
            // Creating the inner object here lets Clone and callers set AppName and AppVersion
            // without a null check on addinInfo.
            addinInfo = new AMAddinInfo();
        }

        /// <summary>
        /// コピーを返します。
        /// </summary>
        /// <returns>copy のコピー</returns>
        public AMUploadAddinInfo Clone()
        {
            AMUploadAddinInfo copy = new AMUploadAddinInfo();
            // Values are copied field by field into the new instance's own AMAddinInfo, so
            // changing the copy's name or version leaves this instance untouched.
            copy.addinInfo.AppName = this.addinInfo.AppName;
            copy.addinInfo.AppVersion = this.addinInfo.AppVersion;
            copy.filePath = this.filePath;
            copy.md5Value = this.md5Value;

            return copy;
        }
    }
}
