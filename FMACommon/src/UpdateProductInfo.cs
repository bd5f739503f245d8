using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Update information of the product which will be installed.
    /// </summary>
    public class UpdateProductInfo
    {
        /// <summary>Update status</summary>
        public FMAUpdateState state;

        /// <summary>Release type</summary>
        public int releaseType;

        /// <summary>Release type ID</summary>
        public int releaseId;

        /// <summary>MD5 check</summary>
        public String md5 = "";

        /// <summary>Options</summary>
        public String options = "";

        /// <summary>Version information</summary>
        public String version = "";

        /// <summary>Display version information</summary>
        public String displayversion = "";

        /// <summary>Product id</summary>
        public FMAUpdateProductId id = FMAUpdateProductId.UNKNOWN;
    }
}
