/*
 * Maps numeric detail codes to localized resource text and shows them in message boxes. The top
 * byte of a code picks its kind: 0x01 information, 0x02 warning, 0x03 error. ShowDialogBox gets
 * the text from GetMessage, chooses the box by that byte, and for ERR_INTERNAL and ERR_READ_XML
 * appends the exception's message when one is given.
 */
using System;
using System.Windows.Forms;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Holds only constants and static methods. The codes are int constants so they can serve as
    /// switch case labels in GetMessage.
    /// </summary>
    class FMASettingAlertMessage
    {
        //!<summary>メッセージ表記名</summary>
        public const string MSG_TITLE = "FMASettingAlert";

        //INFO
        //!<summary>ファイル保存完了</summary>
        public const int INFO_WRITE_SUCCESS = 0x1000001;

        //ERROR
        //!<summary>多重起動エラー</summary>
        public const int ERR_ALREADY_STARTED = 0x3000001;
        //!<summary>権限エラー</summary>
        public const int ERR_ADMINISTRATOR = 0x3000002;
        //!<summary>ファイル読込エラー</summary>
        public const int ERR_READ_XML = 0x3000003;
        //!<summary>ファイル保存エラー</summary>
        public const int ERR_WRITE_XML = 0x3000004;
        //!<summary>内部処理エラー</summary>
        public const int ERR_INTERNAL = 0x300FFFF;

        /// <summary>
        /// メッセージの取得
        /// </summary>
        /// <param name="detailCode">詳細コード</param>
        /// <returns></returns>
        public static string GetMessage(int detailCode)
        {
            // A code not listed below leaves the text empty, so the box still opens but with no
            // body.
            string message = string.Empty;

            switch (detailCode)
            {
                //Infomation
                case INFO_WRITE_SUCCESS:
                    // The {0,0:X8} format writes the code as eight upper-case hex digits, for
                    // example 0x1000001 becomes 01000001, followed by a newline and the resource
                    // text.
                    message = string.Format("{0,0:X8}\n{1}", INFO_WRITE_SUCCESS, Properties.Resources.SettingAlert_INFO_WRITE_SUCCESS);
                    break;
                //Error
                case ERR_INTERNAL:
                    message = string.Format("{0,0:X8}\n{1}", ERR_INTERNAL, Properties.Resources.SettingAlert_ERR_INTERNAL);
                    break;
                case ERR_ALREADY_STARTED:
                    message = string.Format("{0,0:X8}\n{1}", ERR_ALREADY_STARTED, Properties.Resources.SettingAlert_ERR_ALREADY_STARTED);
                    break;
                case ERR_ADMINISTRATOR:
                    message = string.Format("{0,0:X8}\n{1}", ERR_ADMINISTRATOR, Properties.Resources.SettingAlert_ERR_ADMINISTRATOR);
                    break;
                case ERR_READ_XML:
                    message = string.Format("{0,0:X8}\n{1}", ERR_READ_XML, Properties.Resources.SettingAlert_ERR_ReadFile);
                    break;
                case ERR_WRITE_XML:
                    message = string.Format("{0,0:X8}\n{1}", ERR_WRITE_XML, Properties.Resources.SettingAlert_ERR_WriteFile);
                    break;
            }
            return message;
        }

        /// <summary>
        /// ダイアログ表示（メッセージ内容は設定ファイルから取得）
        /// </summary>
        /// <param name="detailCode">表示用の詳細コード</param>
        /// <param name="e">例外情報</param>
        public static void ShowDialogBox(int detailCode, Exception e)
        {
            string message = GetMessage(detailCode);

            // detailCode is int and the mask is uint, so both widen to long. For
            // ERR_ADMINISTRATOR, 0x3000002 & 0xFF000000 gives 0x03000000, which selects the error
            // branch. A code whose top byte is not 0x01, 0x02 or 0x03 shows no box at all.
            if ((detailCode & 0xFF000000) == 0x01000000)
            {
                ShowInformationBox(MSG_TITLE, message);
            }
            else
            {
                if ((detailCode & 0xFF000000) == 0x02000000)
                {
                    ShowWariningBox(MSG_TITLE, message);
                }
                else
                {
                    if ((detailCode & 0xFF000000) == 0x03000000)
                    {
                        //内部エラー、XML読込エラー
                        if (detailCode == ERR_INTERNAL|| detailCode == ERR_READ_XML)
                        {
                            // Exception text is appended only when e is given. Main passes an
                            // exception only from its catch block and passes null elsewhere.
                            if (e != null)
                            {
                                ShowErrorBox(MSG_TITLE, message, e);
                            }
                            else
                            {
                                ShowErrorBox(MSG_TITLE, message);
                            }
                        }
                        else
                        {
                            // Other error codes never show exception details, even when e is
                            // non-null.
                            ShowErrorBox(MSG_TITLE, message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 情報メッセージ表示
        /// </summary>
        /// <param name="messageBoxTitle">タイトル</param>
        /// <param name="message">メッセージ</param>
        private static void ShowInformationBox(string messageBoxTitle, string message)
        {
            // Asterisk shows the same icon as Information.
            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 警告メッセージ表示
        /// </summary>
        /// <param name="messageBoxTitle">タイトル</param>
        /// <param name="message">メッセージ</param>
        private static void ShowWariningBox(string messageBoxTitle, string message)
        {
            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="messageBoxTitle">タイトル</param>
        /// <param name="message">メッセージ</param>
        public static void ShowErrorBox(string messageBoxTitle, string message)
        {
            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// エラーメッセージ表示(Exception引数)
        /// </summary>
        /// <param name="messageBoxTitle">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="e">Exception情報</param>
        private static void ShowErrorBox(string messageBoxTitle, string message, Exception e)
        {
            // A blank line separates the coded message from e.Message. e must be non-null, which
            // ShowDialogBox checks before calling this overload.
            message = string.Format("{0}\n\n{1}", message, e.Message);
            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 確認メッセージ表示
        /// </summary>
        /// <param name="message">メッセージ</param>
        public static DialogResult ShowConfirmBox(string message)
        {
            // Button1 makes Yes the default, and the caller acts on the returned Yes or No.
            return MessageBox.Show(message, MSG_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
    }
}
