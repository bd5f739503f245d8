/*
 * Loads a device inventory XML file once, in the constructor, and answers lookups by tag name
 * against it. When the file has a scannerinformation element, the child nodes of its first
 * occurrence are treated as one entry per scanner and lookups search inside the chosen child;
 * otherwise lookups search the whole document. XML_Read trims and filters each value: placeholder
 * texts become empty, an empty nb_dest becomes "-", and model is replaced by a name from
 * FMACommonLib when one is returned.
 */
using System;
using System.Xml;
using System.IO;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 機器インベントリXMLファイルを読み出すクラス。
    /// </summary>
    class XML_ReadDevInv
    {
        private struct DEV_INFO
        {
            public string DeviceDesc;
            public string InternalName;
            public string XmlAccessName;
            public UInt32 HwCfg;

            public DEV_INFO(string str1, string str2, string str3, UInt32 ul1 )
            {
                DeviceDesc = str1;
                InternalName = str2;
                XmlAccessName = str3;
                HwCfg = ul1;
            }
        };
        
        XmlDocument Xmldoc = new XmlDocument();
        /// <summary>
        /// Set only when the file loaded without an exception; while it is false, XML_Read returns
        /// an empty string.
        /// </summary>
        private bool InitialOK;
        private AMTrace trace;
        /// <summary>
        /// Child nodes of the first scannerinformation element; stays null when that element is
        /// missing or loading failed.
        /// </summary>
        private XmlNodeList elementList;
        /// <summary>
        /// Chooses between lookups by scanner index and lookups over the whole document.
        /// </summary>
        private bool isAllInfo;


        public XML_ReadDevInv(string strSrc, AMTrace trace)
            {
                string method = "XML_ReadDevInv.XML_ReadDevInv";

                // Load failures are logged and not thrown, so a caller learns of them only through
                // empty read results.
                try
                {
                    /// ログ・トレースの初期化
                    this.trace = trace;

                    /// XMLの読み込み
                    using (FileStream fs = FMACommonLib.OpenFileToRead(strSrc))
                    {
                        Xmldoc.Load(fs);
                        XmlNodeList nodeList = Xmldoc.GetElementsByTagName("scannerinformation");
                        if (nodeList != null && nodeList.Count > 0)
                        {
                            elementList = Xmldoc.GetElementsByTagName("scannerinformation")[0].ChildNodes;
                            isAllInfo = true;
                        } 
                     }
                    
                    /// XMLファイル取得失敗した場合は、falseになり、フラグでチェックさせる。
                    InitialOK = true;
                }
                catch (Exception e)
                {
                    trace.Error(method, "Exception");
                    trace.Exception(method, e);
                }

            }

        /// <summary>
        /// XMLファイルに記述されているスキャナの数を返却する。
        /// </summary>
        /// <returns>スキャナの数を返却</returns>
        public int GetScannerCount()
        {
            // Returns 0 both when loading failed and when the file has no scannerinformation
            // element.
            if (elementList == null)
            {
                return 0;
            }

            return elementList.Count;
        }

        /// <summary>
        /// 引数に記述されているタグに該当する値を取得する。
        /// </summary>
        /// <param name="strTag">項目名</param>
        /// <returns>XMLから読み出した値</returns>
        public string XML_Read(string strTag)
        {
            // 0はファイルではノードが一つのみで、スキャナノードはないため
            string strRet = XML_Read(0, strTag);
            return strRet;
        }

        /// <summary>
        /// Returns the first value found for the tag, or an empty string when loading failed, the
        /// tag is missing or the lookup throws.
        /// </summary>
        public string XML_Read(int index, string strTag)
        {
            string method = "XML_ReadDevInv.XML_Read";
            trace.Info(method, string.Format("Start. Index={0} Tag={1}", index, strTag));

            string strRet = "";
            string strReadVal = "";

            // 無効値として扱う文字列
            string[] NgDev = { "NOT FOUND", "NOT AVAILABLE", "UNKNOWN" };
           

            /// デバイスソース作成に失敗していたら何もしない
            if (InitialOK == false)
            {
                return strRet;
            }

            try
            {
                XmlNodeList list2 = null;
                // index is used only in the per-scanner layout; otherwise it is ignored and the
                // first match anywhere in the document is used.
                if (isAllInfo)
                {
                    list2 = ((XmlElement)elementList[index]).GetElementsByTagName(strTag);
                }
                else
                {
                    list2 = Xmldoc.GetElementsByTagName(strTag);
                }

                if (list2.Count == 0)
                {
                    return strRet;
                }

                string chrEnter = "\r\n";
                // InnerXml of the first match keeps any inner markup. Only CR and LF are trimmed
                // from the ends, and every '%' is removed, e.g. "\r\n 50%\r\n" becomes " 50".
                strRet = list2[0].InnerXml;
                strRet = strRet.Trim(chrEnter.ToCharArray());
                strRet = strRet.Replace("%", "");

                // eml_org_name keeps its value as read. Other tags are blanked when the whole
                // value equals NOT FOUND, NOT AVAILABLE or UNKNOWN, ignoring case.
                if (strTag.ToLower() == "eml_org_name".ToLower())
                {
                    trace.Info("Tag is eml_org_nmae.");
                }
                else
                {
                    strReadVal = strRet.ToUpper();
                    for (int i = 0; i < NgDev.Length; i++)
                    {
                        if (NgDev[i].ToUpper() == strReadVal)
                        {
                            strRet = "";
                            break;
                        }
                    }
                }


                // ドライバ入ってないと取れない
                if (strTag.ToLower() == "nb_dest".ToLower())
                {
                    // 「-」
                    if (strReadVal.Length == 0)
                    {
                        // strReadVal holds the value from before blanking, so "-" comes only from
                        // an empty value in the file; a placeholder such as UNKNOWN still gives an
                        // empty string. For eml_org_name strReadVal stays empty.
                        strRet = "-";
                    }   
                }

                /// 製品名はローカルアプリから取得する。
                if (strTag.ToLower() == "model".ToLower())
                {
                    // スキャナ製品名取得。
                    String nscanner_model_name = FMACommonLib.GetNetworkScannerModelName(trace);
                    // A non-empty name from FMACommonLib overrides the file's value, whatever
                    // scanner index was asked for.
                    if (!string.IsNullOrEmpty(nscanner_model_name))
                    {
                        strRet = nscanner_model_name;
                    }
                }
              
            }
            catch (Exception e)
            {
                trace.Error(method, "Exception");
                trace.Exception(method, e);
                // Any exception gives an empty string, even if a value had already been read.
                strRet = "";
            }

            trace.Info(method, string.Format("End. strRet={0}", strRet));

            return strRet;

        }
    }
}
