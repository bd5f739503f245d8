using System.Xml.Serialization;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// 発信イベントのサブイベントを定義する。
    /// </summary>
    public class AMEventSubID
    {
        /// <summary>未定義</summary>
        public const int UnDefined = -1;
    }
}
