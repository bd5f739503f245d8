/*
 * Holds one module's update state as four plain values (release type, module name, display version
 * string and status code) behind pass-through properties. Clone copies them into a new instance,
 * and the class is marked serializable so an instance can be copied by value.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 更新状態の情報
    /// </summary>
    [Serializable]    
    public class FMUpdateStatusInfo
    {
        //リリース種別
        private int releaseType = 0;
        /// <summary>
        /// モジュール名
        /// </summary>
        private string moduleName = string.Empty;

        /// <summary>
        /// バージョン
        /// </summary>
        private string dspVL = string.Empty;

        /// <summary>
        /// 更新ステータス
        /// </summary>
        private int status;

        /// <summary>
        /// 更新ステータス
        /// </summary>
        public int Status
        {
            // status has no initializer, so it reads 0 until set, the same starting value that
            // releaseType is given explicitly.
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// リリース種別
        /// </summary>
        public int ReleaseType
        {
            get{ return releaseType; }
            set{ releaseType = value; }
        }

        /// <summary>
        /// モジュール名
        /// </summary>
        public string ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        /// <summary>
        /// バージョン
        /// </summary>
        public string DspVL
        {
            get { return dspVL; }
            set { dspVL = value; }
        }

        /// <summary>
        /// FMUpdateStatusInfoクラスのClone。
        /// </summary>
        /// <returns>自クラスのClone情報。</returns>
        public FMUpdateStatusInfo Clone()
        {
            // Copies each of the four values through its property into a fresh instance; strings
            // are immutable, so changing the clone afterwards never affects the original.
            FMUpdateStatusInfo fmUpdateStatusInfo = new FMUpdateStatusInfo();
            fmUpdateStatusInfo.ReleaseType = this.ReleaseType;
            fmUpdateStatusInfo.ModuleName = this.ModuleName;
            fmUpdateStatusInfo.DspVL = this.DspVL;
            fmUpdateStatusInfo.Status = this.Status;
            return fmUpdateStatusInfo;
        }
    }
}
