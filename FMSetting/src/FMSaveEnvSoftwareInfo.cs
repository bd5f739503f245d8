using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 下位連携ソフトウェア選択コンボボックスに乘せる情報
    /// </summary>
    class FMSaveEnvSoftwareInfo
    {
        /// <summary>
        /// 下位連携ソフトウェアの種別
        /// </summary>
        public FMSaveEnvKind kind;

        /// <summary>
        /// 下位連携ソフトウェアの表示名
        /// </summary>
        public String displayName = String.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMSaveEnvSoftwareInfo(FMSaveEnvKind kind, String displayName)
        {
            this.kind = kind;
            this.displayName = displayName;
        }

        /// <summary>
        /// コンボボックスの表示名
        /// </summary>
        public override string ToString()
        {
            // The combo box shows this return value as the item text, so a null displayName passed
            // to the constructor would replace the String.Empty default and leave the entry blank.
            return displayName;
        }
    }
}
