/*
 * Holds one task record made of a send method, a timestamp and argument strings. It is a mutable
 * holder, and ToString flattens all three into one comma-separated line.
 */
using System;

using static jp.co.teldanex.fiscannerManager.Agent.OperateTaskFile;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 実行タスク情報
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// 送信方式
        /// </summary>
        private SendMethod sendMethod;

        /// <summary>
        /// 記録日時
        /// </summary>
        private DateTime logDatetime;

        /// <summary>
        /// 実行データ引数
        /// </summary>
        private string[] taskData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TaskInfo()
        {
            // New records start with an Unknown send method, the construction time and no data.
            this.sendMethod = SendMethod.Unknown;
            this.logDatetime = DateTime.Now;
            this.taskData = null;
        }

        /// <summary>
        /// 送信方式 プロパティ
        /// </summary>
        public SendMethod SendMethod
        {
            get 
            {
                return this.sendMethod;
            }
            set
            {
                this.sendMethod = value;
            }
        }

        /// <summary>
        /// 記録日時 プロパティ
        /// </summary>
        public DateTime LogDatetime
        {
            get
            {
                return this.logDatetime;
            }
            set
            {
                this.logDatetime = value;
            }
        }

        /// <summary>
        /// 実行データ引数　プロパティ
        /// </summary>
        public string[] TaskData
        {
            get
            {
                return this.taskData;
            }
            set
            {
                // Stores the caller's array reference, so later changes to that array show up here
                // and in ToString.
                this.taskData = value;
            }
        }

        #region オーバーライド

        /// <summary>
        /// プロパティをすべて連結して文字列で返す
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // LogDatetime is formatted with the current culture's default DateTime pattern.
            string rcd = string.Format("Sendmethod={0},LogDatetime={1}",
                this.sendMethod.ToString(), this.logDatetime);
            // Null or empty data adds nothing; with {"a","b"} the line ends with ",a,b".
            if (this.taskData != null && this.taskData.Length > 0)
            {
                rcd = string.Format("{0},{1}", rcd, string.Join(",", this.taskData));
            }
            return rcd;
        }

        #endregion
    }
}
