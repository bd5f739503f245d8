/*
 * Holds an application name and version pair and converts between that pair and a single
 * space-separated identifier string. The string constructor splits such a string into the two
 * fields, and GetAppID joins them back with one space. Clone copies both fields into a new
 * instance.
 */
using System;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// アプリケーションインストール情報
    /// </summary>
    public class AMAddinInfo
    {
                                   

        private string appName;
        /// <summary>
        /// アプリケーションインストール情報：アプリケーション名
        /// </summary>
        public string AppName
        {
            set { appName = value; }
            get { return appName; }
        }


        private string appVersion;
        /// <summary>
        /// アプリケーションインストール情報：バージョン
        /// </summary>
        public string AppVersion
        {
            set { appVersion = value; }
            get { return appVersion; }
        }
        


        /// <summary>
        /// アプリケーション識別情報を取得します。
        /// </summary>
        /// <returns>アプリケーション識別子の文字列表現</returns>
        public string GetAppID()
        {
            // A null field formats as empty text, so name "AppA" with no version gives "AppA "
            // with a trailing space. Passing that back to the string constructor trims it to
            // "AppA", which sets only the name.
            return String.Format("{0} {1}", appName, appVersion);
        }
        

        //--------------------------------------------------


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AMAddinInfo()
        {

        }

        /// <summary>
        /// コピーを返します。
        /// </summary>
        /// <returns>このインスタンスのコピー</returns>
        public AMAddinInfo Clone()
        {
            AMAddinInfo copy = new AMAddinInfo();
            copy.appName = this.appName;
            copy.appVersion = this.appVersion;
            return copy;
        }

        /// <summary>アプリケーション識別情報から生成</summary>
        /// <param name="appID">アプリケーション識別情報</param>
        public AMAddinInfo(string appID)
        {
            // Null or empty input leaves both fields null.
            if (!String.IsNullOrEmpty(appID))
            {
                // アプリケーション名とバージョンを空白で区切った文字列として渡される
                appID = appID.Trim();	// 前後のスペースやタブは排除
                // Only the first space splits the string, and tabs are never split points. Trim
                // has already removed leading whitespace, so a found space is always past index 0.
                // Whitespace-only input trims to "" and takes the else branch, which sets the name
                // to "".
                int indexSpace = appID.IndexOf(' ');
                if (indexSpace > 0)
                {
                    this.appName = appID.Substring(0, indexSpace);
                    // Takes everything after the first space. For example, "AppA 1.0 beta" gives
                    // name "AppA" and version "1.0 beta".
                    this.appVersion = appID.Substring(indexSpace + 1, appID.Length - indexSpace - 1);
                }
                // 空白を含まない場合はアプリケーション名のみ
                else
                {
                    this.appName = appID;
                }
            }
        }


    }
}
