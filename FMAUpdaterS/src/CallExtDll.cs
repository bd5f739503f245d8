/*
 * Calls exported functions of a native library whose path is given at run time. Each public method
 * loads the library, binds one named export to a matching delegate, calls it with the caller's
 * strings, logs the start and the result, and unloads the library when its using block ends.
 * DynCallDll owns the module handle from LoadLibrary until FreeLibrary, so a delegate it hands out
 * can only be called inside that using block. No state is kept between calls, and every call loads
 * the library again.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    class CallExtDll
    {
        /// <summary>
        /// Returns the export's integer result unchanged, so its meaning is set by the native side.
        /// The value is copied into rtn inside the using block so that it outlives the unload.
        /// </summary>
        public static int callVersioncheck(string dllPath, string newVL, string oldVL)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callVersioncheck(S): Dll=" + dllPath
                                                     + ",NewVL=" + newVL + ",OldVL=" + oldVL);
            int rtn;
            using (DynCallDll dynDll = new DynCallDll(dllPath))
            {
                var d = dynDll.GetFuncDelegate<VersioncheckDelegate>("Versioncheck");
                rtn = d(newVL, oldVL);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callVersioncheck(E): rtn=" + rtn);
            }

            return rtn;
        }
        /// <summary>
        /// This signature must match the native Versioncheck export, because the delegate is built
        /// over the raw function address with the default delegate string marshalling.
        /// </summary>
        private delegate int VersioncheckDelegate(string szInstallNewVL, string szInstallOldVL);


        /// <summary>
        /// Follows the same load, bind, call and unload steps as callVersioncheck, but binds the
        /// Versioncheck_setting export, which takes a third string.
        /// </summary>
        public static int callVersioncheckSetting(string dllPath, string newVL, string oldVL, string envVL)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callVersioncheckSetting(S): Dll=" + dllPath
                                                     + ",NewVL=" + newVL + ",OldVL=" + oldVL + ",EnvVL=" + envVL);
            int rtn;
            using (DynCallDll dynDll = new DynCallDll(dllPath))
            {
                var d = dynDll.GetFuncDelegate<VersioncheckSettingDelegate>("Versioncheck_setting");
                rtn = d(newVL, oldVL, envVL);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callVersioncheckSetting(E): rtn=" + rtn);
            }
            return rtn;
        }
        private delegate int VersioncheckSettingDelegate(string szImpNewVL, string szImpOldVL, string szImpEnvVL);

        /// <summary>
        /// Binds the Installcheck export and passes the version string and the install directory
        /// through unchanged.
        /// </summary>
        public static int callInstallcheck(string dllPath, string szInstallVL, string szInstallDir)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callInstallcheck(S): Dll=" + dllPath
                                                     + ",InstVL=" + szInstallVL + ",InstDir=" + szInstallDir);
            int rtn;
            using (DynCallDll dynDll = new DynCallDll(dllPath))
            {
                var d = dynDll.GetFuncDelegate<InstallcheckDelegate>("Installcheck");
                rtn = d(szInstallVL, szInstallDir);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callInstallcheck(E): rtn=" + rtn);
            }
            return rtn;
        }
        private delegate int InstallcheckDelegate(string szInstallVL, string szInstallDir);


        /// <summary>
        /// Unlike the other wrappers, this one returns the export's value marshalled as a bool
        /// rather than an int.
        /// </summary>
        public static bool callMakeIssFile(string dllPath, string szInstallDir, string szlang, string szIssFile)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callMakeIssFile(S): Dll=" + dllPath
                                                     + ",InstDir=" + szInstallDir + ",Lang=" + szlang+ ",IssFile=" + szIssFile);
            bool rtn;
            using (DynCallDll dynDll = new DynCallDll(dllPath))
            {
                var d = dynDll.GetFuncDelegate<MakeIssFileDelegate>("MakeIssFile");
                rtn = d(szInstallDir, szlang, szIssFile);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CallExtDll.callMakeIssFile(E): rtn=" + rtn);
            }
            return rtn;
        }
        private delegate bool MakeIssFileDelegate(string szInstallDir, string szlang, string szIssFile);
    }

    /// <summary>
    /// Holds one loaded module for its whole lifetime. GetFuncDelegate may only be used before
    /// Dispose, because Dispose releases the module that the returned function pointers point into.
    /// </summary>
    public class DynCallDll : IDisposable
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFilePath);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpFuncName);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Handle returned by LoadLibrary and passed unchanged to GetProcAddress and FreeLibrary.
        /// </summary>
        private IntPtr modHnd;

        public DynCallDll(string filePath)
        {
            modHnd = DynCallDll.LoadLibrary(filePath);
        }

        /// <summary>
        /// Looks up the export by name in the loaded module and wraps its raw address in a delegate
        /// of type funcType. The as cast yields null if the created delegate is not a funcType.
        /// </summary>
        public funcType GetFuncDelegate<funcType>(string method) where funcType : class
        {
            IntPtr ptr = DynCallDll.GetProcAddress(modHnd, method);
            funcType d = Marshal.GetDelegateForFunctionPointer(ptr, typeof(funcType)) as funcType;
            return d;
        }

        public void Dispose()
        {
            // Lowers the module's load count, and after this no delegate taken from this instance
            // may be called.
            FreeLibrary(modHnd);
        }
    }
}
