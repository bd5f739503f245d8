/*
 * Builds a notification mail's subject and body from a text template whose first line is the
 * subject and whose remaining lines are the body. The constructor reads the template file once.
 * Callers then set the scanner and event properties and call GetSubject and GetBody. Both pass
 * their text through ReplaceString, which swaps each brace placeholder for the current property
 * value, so values must be set before the Get call. A multi-line scanner message is indented so
 * its continuation lines line up under the placeholder's column.
 */
using System;
using System.Web;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;

/**
 **********************************************************************
 *  ファイル名 ：MailTemplate.cs
 *  概要       ：メールテンプレートファイルから件名と本文を作成する
 *
 **********************************************************************
**/

namespace jp.co.teldanex.fiscannerManager.Agent
{
    public class MailTemplate
    {
        // 置き換え文字列
        private const string TEST = "[Test] ";                          // テストメール用
        /// <summary>
        /// String.Replace matches each token literally and case-sensitively, so a template token
        /// spelled any other way is left in the text unchanged.
        /// </summary>
        private const string template_DateTime = "{DateTime}";          // 日時
        private const string template_ComputerName = "{ComputerName}";  // スキャナを接続しているPC
        private const string template_IPAddress = "{IPAddress}";        // スキャナのIPアドレス
        private const string template_Model = "{Model}";                // スキャナの型式
        private const string template_SerialNumber = "{SerialNumber}";  // スキャナのシリアル番号
        private const string template_EventType = "{EventType}";        // 発生したイベント
        private const string template_MessageCode = "{MessageCode}";    // メッセージコード
        private const string template_Message = "{Message}";            // スキャナからのメッセージ
        private const string template_ProductName = "{ProductName}";    // 製品名
        private const string template_ServerComputerName = "{ServerComputerName}";  // Serverの稼働するPC
        private const string template_AgentComputerName = "{AgentComputerName}";    // Agentの稼働しているPC

        // 置き換えに使用する内容
        private string p_DateTime;          // 日時
        private string p_ComputerName;      // スキャナを接続しているPC
        private string p_IPAddress;         // スキャナのIPアドレス
        private string p_Model;             // スキャナの型式
        /// <summary>
        /// RealModel appears in the {Model} text only when it is non-empty and differs from Model.
        /// </summary>
        private string p_RealModel;         // スキャナの実際の型式
        private string p_SerialNumber;      // スキャナのシリアル番号
        private string p_EventType;         // 発生したイベント
        private string p_MessageCode;       // メッセージコード
        private string p_Message;           // スキャナからのメッセージ
        private string p_ProductName;       // 製品名
        private bool p_TestMail = false;    // テストメールかどうか
        private string p_ServerComputerName;    // Serverの稼働するPC
        private string p_AgentComputerName; // Agentの稼働しているPC

        // テンプレートファイルの内容
        private string[] templateArray = new string[] { string.Empty };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="file">テンプレートファイルのパス</param>
        public MailTemplate(string file)
        {
            // ファイルをすべて読み込み、改行で分割して1行配列に格納する
            templateArray = System.IO.File.ReadAllLines(file);
        }

        /// <summary>
        /// 件名を作成する
        /// </summary>
        /// <returns>置き換え後の文字列</returns>
        public string GetSubject()
        {
            string subject = null;
            try 
            { 
                // An empty template file gives an empty array, so indexing throws and the catch
                // falls back to an empty subject.
                subject = templateArray[0]; 
            } 
            catch 
            { 
                subject = string.Empty; 
            }

            // テストメールの場合は件名にTESTと付加
            if (TestMail)
            {
                // The "[Test] " prefix is added after substitution, so it is never scanned for
                // placeholders; the body gets no such marker.
                subject = TEST + ReplaceString(subject);
            }
            else
            {
                subject = ReplaceString(subject);
            }

            return subject;
        }

        /// <summary>
        /// メール本文を作成する
        /// </summary>
        /// <returns>置き換え後の文字列</returns>
        public string GetBody()
        {
            string body = null;
            // With an empty array the count is -1 and Join throws, which the catch turns into an
            // empty body; a one-line template gives a count of 0 and also an empty body.
            // ReadAllLines drops the line endings, so the lines are rejoined with CRLF.
            try 
            { 
                // 1行目を除く
                body = string.Join("\r\n", templateArray, 1, (templateArray.Length - 1)); 
            }
            catch 
            { 
                body = string.Empty; 
            }

            body = ReplaceString(body);

            return body;
        }

        /// <summary>
        /// 置き換え記号「{}」内の文字列を置き換えて返す
        /// </summary>
        /// <param name="str">置き換え前の文字列</param>
        /// <returns>置き換え後の文字列</returns>
        private string ReplaceString(string str)
        {
            // Replace with a null value removes the token, so an unset property leaves a blank
            // instead of failing. Inside this class the name DateTime means the string property,
            // so System.DateTime must be written out in full.
            string result = str.Replace(template_DateTime, DateTime);
            result = result.Replace(template_ComputerName, ComputerName);
            result = result.Replace(template_IPAddress, IPAddress);

            string realModel;
            // Example: Model "M1" with RealModel "M2" gives "M1(M2)"; with RealModel null, empty
            // or "M1" it gives "M1".
            if (Model == RealModel || string.IsNullOrEmpty(RealModel))
            {
                realModel = Model;
            }
            else
            {
                realModel = Model + "(" + RealModel + ")";
            }
            result = result.Replace(template_Model, realModel);

            result = result.Replace(template_SerialNumber, SerialNumber);
            result = result.Replace(template_EventType, EventType);
            result = result.Replace(template_MessageCode, MessageCode);
            result = result.Replace(template_ProductName, ProductName);
            result = result.Replace(template_ServerComputerName, ServerComputerName);
            result = result.Replace(template_AgentComputerName, AgentComputerName);

            // スキャナからのメッセージは複数行の可能性があるため、それに該当する行だけ2行目以降に
            // ちゃんと文字を入れる
            string[] rlines = result.Split( '\n' );
            // ind tracks the position in rlines because foreach gives no index, and the matching
            // element is overwritten in place.
            int ind = 0;
            foreach( string line in rlines ){
              // The other placeholders are already expanded at this point, so the prefix measured
              // below includes their substituted text.
              int messageIndex = line.IndexOf(template_Message);
              if( messageIndex != -1 ) {
                // The column is the byte count, in the system's default ANSI encoding, of the text
                // before the first {Message} on the line, so a double-byte character counts as two
                // columns. Example: a prefix of "Msg: " gives 5.
                int subStrlength = System.Text.Encoding.Default.GetByteCount(line.Remove(messageIndex)) ;
                string[] lines = new string[] { string.Empty };
                // If Message is null, Split throws and the single empty element stays, so the
                // token is simply removed.
                try { lines = Message.Split('\n'); }catch { lines[0] = string.Empty; }
                int numOfLine = 0;
                foreach( string mline in lines ){
                  if( numOfLine != 0 ){
                    // Padding to width plus length adds exactly width spaces. The first message
                    // line is not padded because it already follows the prefix. Example: with
                    // width 5, the message "a\nb" becomes "a" and "     b".
                    lines[ numOfLine ] = mline.PadLeft( subStrlength + mline.Length, ' ' );
                  }
                  numOfLine++;
                }
                string resultMessage = string.Join("\r\n", lines);
                // Replace expands every {Message} on this line into the same block, all indented
                // to the column of the first occurrence.
                rlines[ ind ] = line.Replace(template_Message, resultMessage);
              }
              ind++;
            }
            // Each line split on '\n' still ends with its '\r', so joining with '\n' restores the CRLF.
            result = string.Join("\n", rlines);
            
            return result;
        }

        /// <summary>
        /// 日時　プロパティ
        /// </summary>
        public string DateTime
        {
            get { return p_DateTime; }
            set { p_DateTime = value; }
        }

        /// <summary>
        /// スキャナを接続しているPC　プロパティ
        /// </summary>
        public string ComputerName
        {
            get { return p_ComputerName; }
            set { p_ComputerName = value; }
        }

        /// <summary>
        /// スキャナのIPアドレス　プロパティ
        /// </summary>
        public string IPAddress
        {
            get { return p_IPAddress; }
            set { p_IPAddress = value; }
        }

        /// <summary>
        /// スキャナの型式　プロパティ
        /// </summary>
        public string Model
        {
            get { return p_Model; }
            set { p_Model = value; }
        }

        /// <summary>
        /// スキャナの実際の型式　プロパティ
        /// </summary>
        public string RealModel
        {
            get { return p_RealModel; }
            set { p_RealModel = value; }
        }

        /// <summary>
        /// スキャナのシリアル番号　プロパティ
        /// </summary>
        public string SerialNumber
        {
            get { return p_SerialNumber; }
            set { p_SerialNumber = value; }
        }

        /// <summary>
        /// 発生したイベント　プロパティ
        /// </summary>
        public string EventType
        {
            get { return p_EventType; }
            set { p_EventType = value; }
        }

        /// <summary>
        /// メッセージコード　プロパティ
        /// </summary>
        public string MessageCode
        {
            get { return p_MessageCode; }
            set { p_MessageCode = value; }
        }

        /// <summary>
        /// スキャナからのメッセージ　プロパティ
        /// </summary>
        public string Message
        {
            get { return p_Message; }
            set { p_Message = value; }
        }

        /// <summary>
        /// 製品名　プロパティ
        /// </summary>
        public string ProductName
        {
            get { return p_ProductName; }
            set { p_ProductName = value; }
        }

        /// <summary>
        /// Serverの稼働するPC　プロパティ
        /// </summary>
        public string ServerComputerName
        {
            get { return p_ServerComputerName; }
            set { p_ServerComputerName = value; }
        }

        /// <summary>
        /// Agentの稼働しているPC　プロパティ
        /// </summary>
        public string AgentComputerName
        {
            get { return p_AgentComputerName; }
            set { p_AgentComputerName = value; }
        }

        /// <summary>
        /// テストメールかどうか プロパティ
        /// </summary>
        public bool TestMail
        {
            // TestMail affects only GetSubject; GetBody ignores it.
            get { return p_TestMail; }
            set { p_TestMail = value; }
        }

    }
}
