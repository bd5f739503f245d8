using System.Management;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// The FMASTIInfoPreSupportInfo
    /// </summary>
    internal class FMASTIInfoPreSupportInfo
    {
        #region Property

        /// <summary>
        /// Gets and Sets the preSupportType.
        /// </summary>
        internal PreSupportType PreSupportType
        {
            get { return this.preSupportType; }
            set { this.preSupportType = value; }
        }

        /// <summary>
        /// Gets and Sets the needDeviceName.
        /// </summary>
        internal string NeedDeviceName
        {
            get { return this.needDeviceName; }
            set { this.needDeviceName = value; }
        }

        /// <summary>
        /// Gets and Sets the installCheckKind.
        /// </summary>
        internal InstallCheckKind InstallCheckKind
        {
            get { return this.installCheckKind; }
            set { this.installCheckKind = value; }
        }

        /// <summary>
        /// Gets and Sets the installCheckPath.
        /// </summary>
        internal string InstallCheckPath
        {
            // The stored path is returned only after ConvertInstallPath, so a read may differ from
            // what was set.
            get
            {
                string path = this.installCheckPath;
                return FMASTIInfoCommon.ConvertInstallPath(path);
            }
            // The raw value is stored unchanged; conversion happens on each read.
            set { this.installCheckPath = value; }
        }

        #endregion

        #region Private Field

        /// <summary>
        /// The pre support type.
        /// </summary>
        private PreSupportType preSupportType = PreSupportType.Unknown;

        /// <summary>
        /// The need device name.
        /// </summary>
        private string needDeviceName = string.Empty;

        /// <summary>
        /// The install check kind.
        /// </summary>
        private InstallCheckKind installCheckKind = InstallCheckKind.Unknown;

        /// <summary>
        /// The install check path.
        /// </summary>
        private string installCheckPath = string.Empty;

        #endregion
    }
}
