/*
 * Constants for scanner output events. Roller replacement requests are bounded by the values 1 and
 * 6, and ink replacement requests by 7 and 10, so the two ranges sit side by side without
 * overlapping. The keywords NOP, NEAREND, OVER and BOTH pair by name with codes 0 to 3, where BOTH
 * (3) equals NEAR (1) | OVER (2). The completion flags 0x10, 0x20 and 0x30 follow the same pattern
 * one hex digit up. The file also holds the main window caption and fallback keywords for missing,
 * unavailable or unknown values.
 */
namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Output定義値
    /// </summary>
    public static class FMOutputScannerEventDef
    {
        /// <summary>外部入出力装置交換ローラ交換要求（トップ）</summary>
        public const int CONSM_ROLLER_TOP = 1;
        /// <summary>外部入出力装置交換ローラ交換要求（エンド）</summary>
        public const int CONSM_ROLLER_END = 6;
        /// <summary>外部入出力装置交換インク交換要求（トップ）</summary>
        public const int CONSM_INK_TOP = 7;
        /// <summary>外部入出力装置交換インク交換要求（エンド）</summary>
        public const int CONSM_INK_END = 10;

        /// <summary>NOP</summary>
        public const string KEYWORD_NOP = "NOP";
        /// <summary>NEAR</summary>
        public const string KEYWORD_NEAR = "NEAREND";
        /// <summary>OVER</summary>
        public const string KEYWORD_OVER = "OVER";
        /// <summary>BOTH</summary>
        public const string KEYWORD_BOTH = "BOTH";
        /// <summary>NOP</summary>
        public const int CONSM_NOP = 0;
        /// <summary>NEAR</summary>
        public const int CONSM_NEAR = 1;
        /// <summary>OVER</summary>
        public const int CONSM_OVER = 2;
        /// <summary>BOTH</summary>
        public const int CONSM_BOTH = 3;

        /// <summary>NEAR完了</summary>
        public const int CONSM_NEAR_DONE = 0x0010;
        /// <summary>OVER完了</summary>
        public const int CONSM_OVER_DONE = 0x0020;
        /// <summary>BOTH完了</summary>
        public const int CONSM_BOTH_DONE = 0x0030;

        /// <summary>メインウィンドウのキャプション</summary>
        public const string FMAMAIN_WNDCAPTION = "jp.co.teldanex.fiscannerManager.Agent";

        /// <summary>NOT FOUND</summary>
        public const string KEYWORD_NOTFOUND = "NOT FOUND";
        /// <summary>NOT AVAILABLE</summary>
        public const string KEYWORD_NOTAVAIL = "NOT AVAILABLE";
        /// <summary>UNKNOWN</summary>
        public const string KEYWORD_UNKNOWN = "UNKNOWN";

        /// <summary>
        /// Held as the string "1" rather than an int, so it compares only against text values.
        /// </summary>
        public const string ICON_TYPE_UNKNOWN = "1";

    }
}
