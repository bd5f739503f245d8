/*
 * Holds one scanner's identity as a plain mutable record: machine name, vendor name, vendor type
 * and a raw hardware configuration value, each exposed through a get/set property over a private
 * field. The two string fields start as String.Empty and the scanner type starts as the USB value
 * of STI_HW_CONFIG, so a freshly built instance has defaults without any setter being called. No
 * setter validates its value, so null or any uint can still be stored.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Scanner情報型
    /// </summary>
    internal class FMASTIInfoDeviceScannerInfo
    {
        #region internal property
        /// <summary>
        /// スキャナマシン名　 を設定 / 取得 するプロパティ
        /// </summary>
        internal string ScannerMachineName
        {
            get
            {
                // Returns String.Empty rather than null until a value is assigned, but a null can
                // still be stored through the setter.
                return this.scannerMachineName;
            }
            set
            {
                this.scannerMachineName = value;
            }
        }

        /// <summary>
        /// ベンダー名　 を設定/取得 するプロパティ
        /// </summary>
        internal string VendorName
        {
            get
            {
                return this.vendorName;
            }
            set
            {
                this.vendorName = value;
            }
        }

        /// <summary>
        /// ベンダータイプ　 を設定/取得 するプロパティ
        /// </summary>
        internal VendorType VendorType
        {
            get
            {
                return this.vendorType;
            }
            set
            {
                this.vendorType = value;
            }
        }

        /// <summary>
        /// スキャナタイプ　 を設定/取得 するプロパティ
        /// </summary>
        internal uint ScannerType
        {
            get
            {
                // Kept as a raw uint instead of STI_HW_CONFIG, so any value can be held, including
                // OR-ed flag bits such as 0x00000004 | 0x00000002; the default is
                // STI_HW_CONFIG_USB, 0x00000004.
                return this.scannerType;
            }
            set
            {
                this.scannerType = value;
            }
        }
        #endregion


        #region private field
        /// <summary>
        /// スキャナマシン名
        /// </summary>
        private string scannerMachineName = String.Empty;

        /// <summary>
        /// ベンダー名
        /// </summary>
        private string vendorName = String.Empty;

        /// <summary>
        /// ベンダータイプ
        /// </summary>
        private VendorType vendorType;

        /// <summary>
        /// スキャナタイプ
        /// </summary>
        private uint scannerType = (uint)FMASTIInfoWin32.STI_HW_CONFIG.STI_HW_CONFIG_USB;
        #endregion


        //-----------------
        // メソッド
        //-----------------
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FMASTIInfoDeviceScannerInfo()
        {
        }
        #endregion
    }
}
