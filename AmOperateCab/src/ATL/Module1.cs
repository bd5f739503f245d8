/*
 * Declares two value types whose static methods pass their pointer arguments unchanged to matching
 * static methods on Module1, plus the CmdReturnCode set of result codes. Neither type holds any
 * fields, so whatever Link, Release and Exchange do happens inside Module1.
 */
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using jp_co_teldanex_AriesManager_AmCab;

namespace ATL
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NodeHandle
    {
        [SpecialName]
        public unsafe static void Link(NodeHandle* self, NodeHandle* other)
        {
            Module1.Link(self, other);
        }

        [SpecialName]
        public unsafe static void Release(NodeHandle* self)
        {
            Module1.Release(self);
        }
    }
}

namespace std
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct NativeRef
    {
        [SpecialName]
        public unsafe static void Exchange(NativeRef* self, NativeRef* other)
        {
            Module1.Exchange(self, other);
        }
    }
}

namespace jp_co_teldanex_AriesManager_AmCab
{
    /// <summary>
    /// Zero is the only success value; every error code lies between 1001 and 1014, except
    /// PROGRAM_ERROR at 9999.
    /// </summary>
    public enum CmdReturnCode
    {
        PROGRAM_ERROR = 9999,
        NOT_ACCESS_FILE_ERROR = 1014,
        OUT_OF_MEMORY_ERROR = 1013,
        OVER_MAX_CAB_SIZE_ERROR = 1012,
        DECOMPRESS_CAB_ERROR = 1011,
        COMPRESS_CAB_ERROR = 1010,
        NOT_ARCHIVE_FILE_ERROR = 1009,
        DISK_SPACE_ERROR = 1008,
        NOT_ACCESS_DIR_ERROR = 1007,
        TOO_LONG_FILEPATH_ERROR = 1006,
        USE_BAN_CHAR_ERROR = 1005,
        USE_UNICODE_CHAR_ERROR = 1004,
        NO_EXIST_DIR_ERROR = 1003,
        NO_EXIST_FILE_ERROR = 1002,
        EXEC_PARA_ERROR = 1001,
        RETURN_NO_ERROR = 0,
    }
}
