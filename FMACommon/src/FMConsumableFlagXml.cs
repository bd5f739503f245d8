using System.Collections.Generic;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 消耗品フラグXML読出し・書込み用クラス【ローカル固有】
    /// </summary>
    [XmlInclude(typeof(FMConsumableFlagData))]
    public class FMConsumableFlagXml
    {
        /// <summary>
        /// Listオブジェクト【要アクセサ】
        /// </summary>
        public ArrayList flagList;
    }


    //
    // List container Class
    // ■消耗品フラグデータオブジェクト
    //

    /// <summary>
    /// 消耗品フラグデータオブジェクト【ローカル固有】
    /// </summary>
    public class FMConsumableFlagData
    {
        /// <summary>
        /// Every part flag uses 0 for absent, 1 for present and 2 for unknown.
        /// </summary>
        public int pad;             //0:なし 1:あり 2:不明
        public int pick;            //0:なし 1:あり 2:不明
        public int brake;           //0:なし 1:あり 2:不明
		public int separator;		//0:なし 1:あり 2:不明
        public int feed;            //0:なし 1:あり 2:不明
        public int assist;          //0:なし 1:あり 2:不明
        public int printCartridge;  //0:なし 1:あり 2:不明

        public string scannerTypeName = string.Empty;
        public string serialNo = string.Empty;
    }
}
