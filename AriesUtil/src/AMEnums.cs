using System;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Unknown is 4 here, not 0, so a default value of this type reads as NoRelease.
    /// </summary>
    public enum AMScannerStatus
    {
        NoRelease =     0,
        UpToDate =      1,
        Waiting =       2,
        Error =         3,
        Unknown =       4,
    }
    public enum AMScannerAction
    {
        Unknown = 0,
        PowerOff = 1,
        PowerOn = 2,
        Suspend = 3,
        Resume = 4,
        Login = 5,
        Logout = 6,
        ClearFatalError = 8,
        EventNotify = 9,
        SendMail = 10,
        ClearErrorLog = 11,
    }
    public enum AMRemoteAction
    {
        Unknown = 0,
        AutoRegist = 1,
    }
    public enum AMReleaseType
    {
        /// <summary>
        /// Every value is fixed explicitly, so the numbers stay put if members are reordered; add
        /// new kinds with an unused number rather than renumbering.
        /// </summary>
        Unknown =       0,
        SystemUpdate =  1,
        AppUpdate =     2,
        ScannerSetting = 3,
        Policy =        4,
        UserSetting =   5,
        AuditLog =      6,
        SecurityUpdate= 7,
        Option =        8,
        TwainDriver =   9,
        IsisDriver =    10,

        Svrs =          11,
        Hvrs =          12,
        ScannerControlRuntime =  13,
        ScandAllPRO =   14,
        ScandAllPROLite =  15,
        ScanToSPS =     16,

        ERG = 17,
        Manual = 18,
        Agent = 19,

        Firm = 20,   //3.26  

        ImprinterFirm = 21, //3.27
        CGAFirm = 22,    //3.27

        FiApp = 23,     //3.27


        SOPSetting = 24,
        TwainDriverSetting = 25,
        ScandAllProSetting = 26,

        AgentSetting = 27,

        AppSettingUpdate = 28,

        AutoDiscovery = 29,

        PaperStreamIP_TWAIN = 30, // For paper stream
        PaperStreamIP_ISIS = 31, // For paper stream
        ScanSnapManagerForFiSeries = 32, // For paper stream
        PaperStreamCapture = 33,// For paper stream
        Barcode2DForPaperStream = 34,// For paper stream

        PaperStreamIP_TWAIN_Setting = 35, // For paper stream setting
        PaperStreamIP_ISIS_Setting = 36, // For paper stream setting
        PaperStreamCapture_Setting = 37, // For paper stream

        /// <summary>
        /// The numbering jumps from 37 to 41 here, so 38 to 40 match no member; a cast from those
        /// numbers gives an unnamed value.
        /// </summary>
        NetworkSetupTool = 41, // For NST
    }
    public enum AMTimeLimitKind
    {
        Normal =        0,
        Forbidden =     1,
        Limited =       2,
    }
    /// <summary>
    /// No member has the value 0, so a default or uninitialised field of this type holds an unnamed
    /// value.
    /// </summary>
    public enum AMServiceCheckUpdate
    {
        UserSetting = 1,
        JobSetting = 2,
        /// <summary>
        /// Both is 3, which equals UserSetting | JobSetting (1 | 2), so a bitwise test against
        /// either flag is true for Both.
        /// </summary>
        Both = 3,
    }
    public enum AMScannerType
    {
        Network = 0,
        Image = 1,
    }
    public enum AMScannerEventKind
    {
        Nothing = 0,
        PeparJam = 1,
        MultiFeed = 2,
    }
    public enum AMStatisticsType
    {
        Adf = 0,
        Fb = 1,
        Rt = 2,
    }
    /// <summary>
    /// Unknown is 0, so a default value of this type reads as Unknown.
    /// </summary>
    public enum CASInstallType
    {
        Unknown =                   0, //Unknwon Type
        OldEdition =                1, //Old Edition
        IncludeSQLServer =          2, //SetupSDK-Patterm1, Include to SQL Server Install
        ExternalSQLServerInLocal =  3, //SetupSDK-Patterm2-1, SQL Server is already install in local
        ExternalSQLServerInRemote = 4, //SetupSDK-Patterm2-2, SQL Server is already install in remote
        OnlySQLServerInstall =      5, //SetupSDK-Patterm3, SQL Server can only install
    }
    public enum SQLServerInstallType
    {
        Unknown = 0, //unknwon type
        NewlyInstalled = 1, //SQL Server is newly installed
        AlreadyInstalled = 2, //SQL Server is already exist
    }
}
