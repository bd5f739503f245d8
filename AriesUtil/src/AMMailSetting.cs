/*
 * Value-type bundle of alert mail settings: the SMTP server address and port, a sender address and
 * an array of recipient addresses. All four are exposed through plain get/set properties with no
 * checks. Assigning the struct copies its four fields, but the recipient array is a reference, so
 * copies share one array.
 */
using System.Net;

/// <summary>
/// AriesUtil のクラスを表すクラスを宣言した名前空間です。
/// </summary>
namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// アラートメールの設定情報を格納したクラスです。
    /// </summary>
    public struct AMMailSetting
    {
        /// <summary>SMTPサーバーIPアドレス</summary>
        private System.Net.IPAddress smtpServer;
        /// <summary>SMTPサーバーポート番号</summary>
        private int smtpPort;
        /// <summary>送信元メールアドレス</summary>
        private string fromAddress;
        /// <summary>送信先メールアドレスの配列</summary>
        private string[] toAddress;

        /// <summary>
        /// SMTPサーバーIPアドレスのプロパティ。
        /// </summary>
        public System.Net.IPAddress SmtpServer
        {
            get { return smtpServer; }
            // In a default-constructed instance this is null and the port is 0, until each is set.
            set { smtpServer = value; }
        }

        /// <summary>
        /// SMTPサーバーポート番号のプロパティ。
        /// </summary>
        public int SmtpPort
        {
            get { return smtpPort; }
            set { smtpPort = value; }
        }


        /// <summary>
        /// 送信元メールアドレスのプロパティ。
        /// </summary>
        public string FromAddress
        {
            get { return fromAddress; }
            set { fromAddress = value; }
        }

        /// <summary>
        /// 送信先メールアドレスの配列のプロパティ。
        /// </summary>
        public string[] ToAddress
        {
            get { return toAddress; }
            // Returns the stored array itself, so changing an element through any copy of the
            // struct changes it for all copies that share the array.
            set { toAddress = value; }
        }
    }
}
