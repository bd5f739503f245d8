namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// The devices type.
    /// </summary>
    internal enum ScannerType
    {
        /// <summary>
        /// The usb.
        /// </summary>
        USB = 0,

        /// <summary>
        /// The scsi.
        /// </summary>
        SCSI = 1,

        /// <summary>
        /// The Unknown.
        /// </summary>
        Unknown = 2
    }

    /// <summary>
    /// The scanner support type.
    /// </summary>
    internal enum ScannerSupportMode
    {
        /// <summary>
        /// Support only our products.
        /// </summary>
        OnlyOurProducts = 0,

        /// <summary>
        /// Support our and other products.
        /// </summary>
        Both = 1
    }

    /// <summary>
    /// The VendorType
    /// </summary>
    internal enum VendorType
    {
        /// <summary>
        /// Our products.
        /// </summary>
        OurProducts = 0,

        /// <summary>
        /// Other products.
        /// </summary>
        OtherProducts = 1,

        /// <summary>
        /// Alliance Products.
        /// </summary>
        AllianceProducts = 2,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 9
    }

    /// <summary>
    /// The PreSupportType
    /// </summary>
    internal enum PreSupportType
    {
        /// <summary>
        /// The SOP.
        /// </summary>
        SOP = 0,

        /// <summary>
        /// The Support Other products.
        /// </summary>
        Other = 1,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 9,
    }

    /// <summary>
    /// The InstallCheckKind
    /// </summary>
    internal enum InstallCheckKind
    {
        /// <summary>
        /// Check VL.
        /// </summary>
        CheckVL = 0,

        /// <summary>
        /// Check Exe.
        /// </summary>
        CheckEXE = 1,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 9,
    }

    /// <summary>
    /// The support level that InstallVer_*.dll GetSCASupportLevel reports (as FMInventoryFTSC checks it).
    /// </summary>
    internal enum InstallVersionDLLLevel
    {
        SVRS = 1,
        ISIS = 2,
        PSIP = 3,
    }

}
