/*
 * Loads a native library by path when constructed, hands out delegates bound to its named exports,
 * and unloads it on Dispose. The module handle is the only state: the constructor sets it and
 * every later call uses it, so delegates from GetFuncDelegate must not be called after Dispose.
 * CallExtVLDll opens one instance per native call in a using block.
 */
using System;
using System.Runtime.InteropServices;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 動的Function呼出
    /// </summary>
    internal class DynCallDll : IDisposable
    {
        #region Win32 API定義
        // Win32Library読込API宣言
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFilePath);

        // Win32 Function取得API宣言
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpFuncName);

        // Win32 Library開放API宣言
        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);
        #endregion

        /// <summary>Modul Handle</summary>
        private IntPtr modHnd = IntPtr.Zero;


        #region コンストラクタ/デストラクタ系
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filePath">Library Path</param>
        public DynCallDll(string filePath)
        {
            // Win32Library読込API(Kernel32)
            modHnd = LoadLibrary(filePath);
        }
        #endregion

        /// <summary>
        /// 開放処理
        /// </summary>
        public void Dispose()
        {
            // Win32Library開放API呼出 (Kernel32)
            FreeLibrary(modHnd);
        }

        /// <summary>
        /// Library内Function名呼出
        /// </summary>
        /// <typeparam name="funcType"></typeparam>
        /// <param name="method">Win32 Function名</param>
        /// <returns>delegateに変換したFunction</returns>
        public funcType GetFuncDelegate<funcType>(string method) where funcType : class
        {
            // If the library failed to load the handle is zero, GetProcAddress finds nothing, and
            // GetDelegateForFunctionPointer throws on the zero address, so a bad path or export
            // name surfaces as an exception here. GetProcAddress has no CharSet, so the name is
            // passed as ANSI, the form that lookup takes.
            IntPtr FuncAddr = IntPtr.Zero;

            // Win32 Function取得API(Kernel32)
            FuncAddr = GetProcAddress(modHnd, method);

            // delegateに変枠
            funcType ret = Marshal.GetDelegateForFunctionPointer(FuncAddr, typeof(funcType)) as funcType;
            return ret;
        }
    }
}
