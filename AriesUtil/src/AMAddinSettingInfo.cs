/*
 * Plain holder for an add-in setting record. It stores the setting name, the name and version of
 * the application it targets, the path of its settings file and an MD5 value string. Every
 * property reads or writes its field directly with no checks. Clone returns a new instance with
 * all five string fields copied, so the copy can be changed without touching the original.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// アドイン設定情報保持
    /// </summary>
    public class AMAddinSettingInfo
    {
        private string appSettingName;
        /// <summary>
        /// アドイン設定名 プロパティ
        /// </summary>
        public string AppSettingName
        {
            set { appSettingName = value; }
            get { return appSettingName; }
        }

        private string targetAppName;
        /// <summary>
        /// 対象アプリケーション名 プロパティ
        /// </summary>
        public string TargetAppName
        {
            set { targetAppName = value; }
            get { return targetAppName; }
        }


        private string targetAppVersion;
        /// <summary>
        /// 対象アプリケーションバージョン プロパティ
        /// </summary>
        public string TargetAppVersion
        {
            set { targetAppVersion = value; }
            get { return targetAppVersion; }
        }


        private string filePath;
        /// <summary>
        /// アドイン設定ファイルのパス プロパティ
        /// </summary>
        public string FilePath
        {
            set { filePath = value; }
            get { return filePath; }
        }

        private string md5Value;
        /// <summary>
        /// MD5値 プロパティ
        /// </summary>
        public string Md5Value
        {
            set { md5Value = value; }
            get { return md5Value; }
        }


        /// <summary>
        /// Leaves all five fields null until their properties are set, so callers must not assume
        /// any of them is present.
        /// </summary>
        public AMAddinSettingInfo()
        {
        }

        /// <summary>
        /// コピーを返します。
        /// </summary>
        /// <returns>copy のコピー</returns>
        public AMAddinSettingInfo Clone()
        {
            // Clone assigns the private fields directly, bypassing the properties. Since those
            // properties have no checks, the result is the same.
            AMAddinSettingInfo copy = new AMAddinSettingInfo();
            copy.appSettingName = this.appSettingName;
            copy.targetAppName = this.targetAppName;
            copy.targetAppVersion = this.targetAppVersion;
            copy.filePath = this.filePath;
            copy.md5Value = this.md5Value;
            return copy;
        }


    }
}
