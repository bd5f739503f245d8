namespace jp_co_teldanex_AriesManager_AmCab
{
    using System;
    using System.Runtime.InteropServices;
    using ATL;
    using std;

    /// <summary>
    /// The tool's global functions: its start, and the native helpers that the types of src/ATL call.
    /// </summary>
    internal static class Module1
    {
        /// <summary>
        /// <c>AmOperateCab.exe /M "dir" "out.cab"</c> packs a folder into a cabinet,
        /// <c>/E "cab" "dir" "file"</c> expands a cabinet into a folder (an empty file: every
        /// file). The exit code is a CmdReturnCode.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                if (args.Length == 3 && args[0] == "/M")
                {
                    return (int)AmOperateCab.Compress(args[1], args[2]);
                }
                if (args.Length == 4 && args[0] == "/E")
                {
                    return (int)AmOperateCab.Decompress(args[1], args[2], args[3]);
                }
                return (int)CmdReturnCode.EXEC_PARA_ERROR;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return (int)CmdReturnCode.PROGRAM_ERROR;
            }
        }

        /// <summary>NodeHandle.Link: the handle takes the other's node.</summary>
        public static unsafe void Link(NodeHandle* self, NodeHandle* other)
        {
            *self = *other;
        }

        /// <summary>NodeHandle.Release: the handle lets its node go.</summary>
        public static unsafe void Release(NodeHandle* self)
        {
            *self = default(NodeHandle);
        }

        /// <summary>NativeRef.Exchange: the two swap what they refer to.</summary>
        public static unsafe void Exchange(NativeRef* self, NativeRef* other)
        {
            NativeRef tmp = *self;
            *self = *other;
            *other = tmp;
        }

        /// <summary>Frees a native object made with Marshal.AllocHGlobal (null is let be).</summary>
        public static unsafe void delete(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }
}
