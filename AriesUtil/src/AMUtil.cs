using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Xml;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    public class AMUtil
    {
        /// <summary>
        /// Declared as a struct without attributes, so fields marshal in declaration order to match
        /// the Win32 layout passed to CreateProcess.
        /// </summary>
        public struct STARTUPINFO
        {
            public uint cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public uint dwX;
            public uint dwY;
            public uint dwXSize;
            public uint dwYSize;
            public uint dwXCountChars;
            public uint dwYCountChars;
            public uint dwFillAttribute;
            public uint dwFlags;
            public ushort wShowWindow;
            public ushort cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        public struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public uint dwProcessId;
            public uint dwThreadId;
        }

        public struct SECURITY_ATTRIBUTES
        {
            public uint nLength;
            public IntPtr lpSecurityDescriptor;
            public bool bInheritHandle;
        }

        [DllImport("KERNEL32.DLL", EntryPoint = "CreateProcess", SetLastError = true)]
        public static extern bool Win32CreateProcess(
            string lpApplicationName,
            string lpCommandLine,
            IntPtr lpProcessAttribute,
            IntPtr lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO si,
            ref PROCESS_INFORMATION pi);

        [DllImport("KERNEL32.DLL", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern bool Win32CloseHandle(IntPtr hObject);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetLastError", SetLastError = true)]
        public static extern uint Win32GetLastError();

        [DllImport("KERNEL32.DLL", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        public static extern uint Win32WaitForSingleObject(
            IntPtr hObject, uint dwTimeout);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetExitCodeProcess", SetLastError = true)]
        public static extern bool Win32GetExitCodeProcess(
            IntPtr hProcess, ref uint lpdwExitCode);

        [DllImport("KERNEL32.DLL", EntryPoint = "ReadFile", SetLastError = true)]
        public static unsafe extern bool Win32ReadFile(
            IntPtr hFile,
            void* pBuffer,
            int NumberOfBytesToRead,
            int* pNumberOfBytesRead,
            int Overlapped);

        [DllImport("KERNEL32.DLL", EntryPoint = "CreatePipe", SetLastError = true)]
        public static extern bool Win32CreatePipe(
            ref IntPtr phRead, ref IntPtr phWrite, ref SECURITY_ATTRIBUTES lpsa,
            uint cbPipe);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetStdHandle", SetLastError = true)]
        public static extern IntPtr Win32GetStdHandle(uint fdwDevice);

        /// <summary>
        /// Exit codes from AmOperateCab, read by CreateExceptionForCab.
        /// </summary>
        private enum CmdReturnCode : int
        {
            RETURN_NO_ERROR               = 0,

            EXEC_PARA_ERROR               = 1001,
            NO_EXIST_FILE_ERROR           = 1002,
            NO_EXIST_DIR_ERROR            = 1003,
            USE_UNICODE_CHAR_ERROR        = 1004,
            USE_BAN_CHAR_ERROR            = 1005,
            TOO_LONG_FILEPATH_ERROR       = 1006,
            NOT_ACCESS_DIR_ERROR          = 1007,
            DISK_SPACE_ERROR              = 1008,
            NOT_ARCHIVE_FILE_ERROR        = 1009,
            COMPRESS_CAB_ERROR            = 1010,
            DECOMPRESS_CAB_ERROR          = 1011,
            OVER_MAX_CAB_SIZE_ERROR       = 1012,
            OUT_OF_MEMORY_ERROR           = 1013,
            NOT_ACCESS_FILE_ERROR         = 1014,

            PROGRAM_ERROR                 = 9999,
        }
        
        private enum set_ip_Numbers : long
        {
            IP_000000000000 = (long)0,

            IP_001000000001 = (long)1000000001,
            IP_126255255254 = (long)126255255254,

            IP_128000000001 = (long)128000000001,
            IP_191255255254 = (long)191255255254,

            IP_192000000001 = (long)192000000001,
            IP_223255255254 = (long)223255255254,

            IP_127000000001 = (long)127000000001,

            IP_128000000000 = (long)128000000000,
            IP_255255255252 = (long)255255255252
        }

        /// <summary>
        /// 600 MiB per cabinet part, counted in raw file bytes.
        /// </summary>
        private const int CAB_SEPARATE_LIMIT = 629145600;

        /// <summary>
        /// Returns the file's MD5 as 32 lowercase hex characters, or null for a null or empty path.
        /// Read failures are wrapped as FileAccess errors.
        /// </summary>
        public static string HashByMD5(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            byte[] hashBytes = null;
            try
            {
                using (FileStream f = OpenFileToRead(filePath))
                {
                    MD5 cryptoMD5 = MD5.Create();
                    hashBytes = cryptoMD5.ComputeHash(f);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read a file " + filePath + ".", e);
            }

            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; ++i)
            {
                result.Append(hashBytes[i].ToString("x2"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns normally for IOExceptions that may clear on their own, such as sharing
        /// violations, so the caller retries. Missing paths, missing drives, truncated streams,
        /// load failures and over-long paths are thrown at once, because retrying cannot help.
        /// </summary>
        public static void ThrowIfCannotRetry(IOException e)
        {
            if (e is DirectoryNotFoundException ||
                e is DriveNotFoundException ||
                e is EndOfStreamException ||
                e is FileLoadException ||
                e is FileNotFoundException ||
                e is PathTooLongException)
            {
                throw e;
            }
        }

        /// <summary>
        /// Opens for shared reading, with up to 20 attempts 300 ms apart (about 5.7 s of waiting)
        /// on retryable IOExceptions. Other exception types, such as UnauthorizedAccessException,
        /// propagate on the first attempt.
        /// </summary>
        public static FileStream OpenFileToRead(string filePath)
        {
            int retryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException ex)
                {
                    ThrowIfCannotRetry(ex);
                    if ((++retryCount) >= 20)
                    {
                        throw ex;
                    }
                    try { Thread.Sleep(300); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Creates or truncates the file with no sharing, using the same 20 × 300 ms retry rule as
        /// OpenFileToRead.
        /// </summary>
        public static FileStream OpenFileToWrite(string filePath)
        {
            int retryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
                }
                catch (IOException ex)
                {
                    ThrowIfCannotRetry(ex);
                    if ((++retryCount) >= 20)
                    {
                        throw ex;
                    }
                    try { Thread.Sleep(300); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Appends, creating the file if it is missing. Retries as OpenFileToRead does.
        /// </summary>
        public static FileStream OpenFileToWriteAppend(string filePath)
        {
            int retryCount = 0;
            while (true)
            {
                try
                {
                    return new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.None);
                }
                catch (IOException ex)
                {
                    ThrowIfCannotRetry(ex);
                    if ((++retryCount) >= 20)
                    {
                        throw ex;
                    }
                    try { Thread.Sleep(300); }
                    catch { }
                }
            }
        }

        public static void PutEventLog(int eventID, EventLogEntryType type, string msg, params object[] param)
        {
            const string sourceName = "Central Admin Server";
            PutEventLog(sourceName, eventID, type, msg, param == null ? new object[] { } : param);
        }

        /// <summary>
        /// Creating an event source needs administrative rights, so that failure is reported.
        /// Failures while formatting or writing the entry are swallowed, so logging never breaks
        /// the caller. An empty log name places new sources in the Application log.
        /// </summary>
        public static void PutEventLog(string sourceName, int eventID, EventLogEntryType type, string msg, params object[] param)
        {
            try
            {
                if (!EventLog.SourceExists(sourceName))
                {
                    EventLog.CreateEventSource(sourceName, "");
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to create Event Source.", e);
            }

            try
            {
                string txt = string.Format(msg, param);
                EventLog.WriteEntry(sourceName, txt, type, eventID);
            }
            catch { }
        }

        /// <summary>
        /// Streams the file in 256 KB blocks and flushes after each one. It throws as soon as the
        /// client is disconnected and returns the number of bytes sent.
        /// </summary>
        public static long WriteDownloadFile(HttpResponse response, string filePath)
        {
            if (response == null ||
                string.IsNullOrEmpty(filePath))
            {
                throw new AMException(AMExceptionType.Critical, AMExceptionCause.Internal, "AMUtil.WriteDownloadFile() parameter error");
            }

            long freeSize = 0;
            Stream s = null;
            try
            {
                s = OpenFileToRead(filePath);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open a file " + filePath + ".", e);
            }

            using (s)
            {
                long sLength = s.Length;
                int buffSize = 256 * 1024;
                byte[] buffer = new byte[buffSize];

                while (sLength > 0)
                {
                    if (response.IsClientConnected)
                    {
                        int n;
                        try
                        {
                            n = s.Read(buffer, 0, buffSize);
                        }
                        catch (Exception e)
                        {
                            throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read a file " + filePath + ".", e);
                        }
                        try
                        {
                            response.OutputStream.Write(buffer, 0, n);
                            response.Flush();
                        }
                        catch (Exception e)
                        {
                            throw new AMException(AMExceptionType.Error, AMExceptionCause.Network, "Failed to write data to the response stream.", e);
                        }
                        sLength -= n;
                        freeSize += n;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Error, AMExceptionCause.Network, "Response stream was closed.");
                    }
                }
            }

            return freeSize;
        }

        private static uint tmpNameCounter = 0;
        /// <summary>
        /// Name parts are process id, thread hash, a 17-digit local timestamp down to milliseconds,
        /// and a running counter. Process 1234, thread hash 10 and counter 3 give
        /// "1234_10_&lt;timestamp&gt;_3".
        /// </summary>
        public static string MakeTmpName(string prefix)
        {
            tmpNameCounter++;
            DateTime now = DateTime.Now;
            string postfix = string.Format("{0:d}_{1:d}_{2:d4}{3:d2}{4:d2}{5:d2}{6:d2}{7:d2}{8:d3}_{9:d}",
                                           Process.GetCurrentProcess().Id,
                                           Thread.CurrentThread.GetHashCode(),
                                           now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond,
                                           tmpNameCounter);

            if (string.IsNullOrEmpty(prefix))
            {
                return postfix;
            }
            else
            {
                return prefix + postfix;
            }
        }

        private static long AddressToLong(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress)) { return -1L; }

            string s = null;

            string[] addr = ipAddress.Split('.');
            if (addr.Length != 4) { return -1L; }

            for (int i = 0; i < addr.Length; i++)
            {
                if (addr[i] == "") { return -1L; }

                try
                {
                    int n = int.Parse(addr[i]);
                    if (n < 0 || 255 < n) { return -1L; }

                    s += string.Format("{0:d3}", n);
                }
                catch { return -1L; }
            }

            return long.Parse(s);
        }

        private static bool CheckIPArea(long ip)
        {
            //
            //001.000.000.001 <= ip <= 126.255.255.254
            //
            if (((long)set_ip_Numbers.IP_001000000001 <= ip && ip <= (long)set_ip_Numbers.IP_126255255254))
            {
                return true;
            }

            //
            //128.000.000.001 <= ip <= 191.255.255.254
            //
            if (((long)set_ip_Numbers.IP_128000000001 <= ip && ip <= (long)set_ip_Numbers.IP_191255255254))
            {
                return true;
            }

            //
            //192.000.000.001 <= ip <= 223.255.255.254
            //
            if (((long)set_ip_Numbers.IP_192000000001 <= ip && ip <= (long)set_ip_Numbers.IP_223255255254))
            {
                return true;
            }
            
            //
            //127.000.000.001 <= ip <= 127.000.000.001 
            //
            if ((long)set_ip_Numbers.IP_127000000001 == ip)
            {
                return true;
            }

            return false;
        }

        private static bool CheckNetmaskArea(long ip)
        {
            //from 128.000.000.000 to 255.255.255.252
            if (((long)set_ip_Numbers.IP_128000000000 <= ip && ip <= (long)set_ip_Numbers.IP_255255255252))
            {
                return true;
            }

            return false;
        }

        public static string GetIPAddress()
        {
            int iNetworkCard = 0;
            try
            {
                ManagementClass management = new ManagementClass("Win32_NetworkAdapterConfiguration");

                ManagementObjectCollection nc = management.GetInstances();

                foreach ( ManagementObject managementObject in nc )
                {
                    try
                    {
                        string[] ips = (string[])managementObject["IPAddress"];
                        if (null == ips) { continue; }
                        if (ips.Length < 1) { continue; }

                        bool ipflag = (bool)managementObject["IPEnabled"];
                        if (ipflag == false) { continue; }

                        bool bNotIpAddress = false;
                        int i=0;
                        for ( i=0;i<ips.Length; ++i)
                        {
                            //IPアドレスのフォーマットチェック
                            System.Net.IPAddress ipV4 = null;
                            if(System.Net.IPAddress.TryParse(ips[i], out ipV4))
                            {
                                if(ipV4.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    if(ipV4.ToString() == "0.0.0.0")
                                    {
                                        bNotIpAddress = false;
                                        continue;
                                    }

                                    //このIPアドレスがネットワーク接続状態であるかを調べます。
                                    if(EnabledNetConnectStatus(ipV4.ToString()) == false)
                                    {
                                        bNotIpAddress = false;
                                        continue;
                                    }

                                    bNotIpAddress = true;
                                    break;
                                }
                            }
                        }
                        //取得できなかった時
                        if(bNotIpAddress == false)
                        {
                            continue;
                        }

                        string strServerIP = ips[i];
                        return strServerIP;
                    }
                    catch(Exception)
                    {
                    }

                    iNetworkCard++;

                }

            }
            catch(ManagementException)
            {
            }
            catch(System.UnauthorizedAccessException)
            {
            }

            return string.Empty;
        }


        /// <summary>
        /// このIPアドレスがネットワーク接続状態であるかを調べます。
        /// </summary>
        private static bool EnabledNetConnectStatus(string ipAddress)
        {

            if (ipAddress == "0.0.0.0")
            {
                return false;
            }

            NetworkInterface[] arrNetIfs = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface netIf in arrNetIfs)
            {
                if (netIf.Supports(NetworkInterfaceComponent.IPv4))
                {
                    //IPインターフェース設定
                    IPInterfaceProperties properties = netIf.GetIPProperties();
                    if (properties != null)
                    {
                        foreach (UnicastIPAddressInformation addrInfo in properties.UnicastAddresses)
                        {
                            if (addrInfo != null)
                            {
                                if (addrInfo.Address != null)
                                {
                                    if (addrInfo.Address.ToString() == ipAddress)
                                    {
                                        if (netIf.OperationalStatus == OperationalStatus.Up)
                                        {
                                            return true;
                                        }

                                        // Once the address is found on a down interface, the rest
                                        // of that interface's addresses are skipped, but other
                                        // interfaces are still checked.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Turns a dotted IPv4 string into an IPAddress only when it passes AddressToLong and
        /// CheckIPArea. Every failure, including a rejected range, becomes a Warning/Format
        /// AMException without an inner exception.
        /// </summary>
        public static System.Net.IPAddress DotToIPAddress(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "ipAddress is empty.");
            }
            
            System.Net.IPAddress ip = null;
            try
            {
                long ipLong = AddressToLong(ipAddress);
                if (ipLong != -1L)
                {
                    if (CheckIPArea(ipLong))
                    {
                        string s = null;

                        string[] addr = ipAddress.Split('.');
                        for (int i = 0; i < addr.Length; i++)
                        {
                            int n = int.Parse(addr[i]);

                            if (i > 0) { s += "."; }

                            s += string.Format("{0:d}", n);
                        }

                        ip = System.Net.IPAddress.Parse(s);
                    }
                }

                if (ip == null) { throw new Exception(); }
            }
            catch
            {
                //ERROR で エラーを返す。
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Failed to convert " + ipAddress + " to IPAddress.");
            }

            return ip;
        }

        /// <summary>
        /// Tries the strict dotted form first and only then resolves the text through DNS. For a
        /// host name the first address in the DNS answer is returned, and that may be IPv6.
        /// </summary>
        public static System.Net.IPAddress ToIPAddress(string ipOrFqdn)
        {
            if (string.IsNullOrEmpty(ipOrFqdn))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "ipOrFqdn is empty.");
            }

            System.Net.IPAddress ip = null;
            try
            {
                ip = DotToIPAddress(ipOrFqdn);
            }
            catch
            {
                ip = null;
            }

            if (ip == null)
            {
                try
                {
                    System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(ipOrFqdn);
                    foreach (System.Net.IPAddress a in ipEntry.AddressList)
                    {
                        ip = a;

                        break;
                    }
                }
                catch (Exception e)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.Network, "Failed to convert " + ipOrFqdn + " to IPAddress.", e);
                }
            }

            if (ip == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Failed to convert " + ipOrFqdn + " to IPAddress.");
            }

            return ip;
        }

        public static void CheckIpOrFqdn(string ipOrFqdn) 
        {
            if (string.IsNullOrEmpty(ipOrFqdn))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "ipOrFqdn is empty.");
            }
            try
            {
                DotToIPAddress(ipOrFqdn);
            }
            catch
            {
                if (!Regex.IsMatch(ipOrFqdn, @"^(([\w-]{1,63}\.)*)(([\w-]{1,63}\.)+)([a-zA-Z]{1,63})(\]?)$"))
                {
                    //DWORK名称
                    CheckHostName(ipOrFqdn);
                }
            }
        }

        public static void CheckScannerName(string name) 
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "name is empty.");
            }
            if (name.Length > 64)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is too long.", name));
            }

            // Names made only of digits, such as "1234", are rejected even though the host-name
            // rule would accept them.
            if (Regex.IsMatch(name, @"^[0-9]([0-9]*)$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", name));
            }

            CheckHostName(name);
        }

        public static void CheckImageScannerName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "name is empty.");
            }
            if (name.Length > 64)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is too long.", name));
            }

            if (Regex.IsMatch(name, @"^[0-9]([0-9]*)$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", name));
            }

            if (!Regex.IsMatch(name, @"^[a-zA-Z0-9!@#$%^&\(\)\-_'{}.~]*$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", name));
            }
        }

        /// <summary>
        /// An empty name passes. A null name throws from the Length access.
        /// </summary>
        public static void CheckScannerTypeName(string scannerTypeName)
        {
            if (scannerTypeName.Length > 64)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is too long.", scannerTypeName));
            }

            if (!Regex.IsMatch(scannerTypeName, @"^[a-zA-Z0-9!@#$%^&\(\)\-_'{}.~]*$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", scannerTypeName));
            }
        }

        /// <summary>
        /// A single label: a letter or digit first, then letters, digits or hyphens. Dots are not
        /// allowed.
        /// </summary>
        public static void CheckHostName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "name is empty.");
            }

            if (!Regex.IsMatch(name, @"^[a-zA-Z0-9]([a-zA-Z0-9-]*)$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", name));
            }
        }

        public static void CheckMailAddressFormat(string mailAddress)
        {
            //FQDN
            if (!Regex.IsMatch(mailAddress, @"^[a-zA-Z0-9!#$%&'*+\-/=?^_`{|}~]+(\.?[a-zA-Z0-9!#$%&'*+\-/=?^_`{|}~])*@(([0-9A-Za-z_-]{1,63}\.)+)(([0-9A-Za-z_-]{1,63}\.)*)([a-zA-Z0-9]{1,63})$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", mailAddress));
            }

            //xxx.yyy.zzz.www
            if (Regex.IsMatch(mailAddress, @"^[a-zA-Z0-9!#$%&'*+\-/=?^_`{|}~]+(\.?[a-zA-Z0-9!#$%&'*+\-/=?^_`{|}~])*@[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$"))
            {
                int atmarkpos = mailAddress.IndexOf("@");
                string domainname = mailAddress.Substring(atmarkpos + 1);

                long iplong = AddressToLong(domainname);
                if (!CheckIPArea(iplong))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", mailAddress));
                }
            }
        }

        /// <summary>
        /// Entries are split on ';' and trimmed, and empty ones are skipped. Each entry may have at
        /// most 255 characters of host-pattern text. Rejoined with ';', the total may be at most
        /// 2064 characters.
        /// </summary>
        public static void CheckProxyOverrideFormat(string proxyOverrideList)
        {
            char englishSemicolon = ';';
            int ValueLength = 255;
            int SumOfValueLength = 2064;

            if (string.IsNullOrEmpty(proxyOverrideList))
            {
                return;
            }
            string buffSetValues = string.Empty;
            string[] proxyOverrideValue = proxyOverrideList.Split(englishSemicolon);
            foreach (string a in proxyOverrideValue)
            {
                if (!string.IsNullOrEmpty(a.Trim()))
                {
                    if (a.Trim().Length > ValueLength)
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is OverLength.", a));
                    }

                    if (!IsProxyOverrideAddressFormat(a.Trim()))
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", a));
                    }
                   
                    buffSetValues = buffSetValues  + a.Trim() + englishSemicolon;
                }
            }

            proxyOverrideList = buffSetValues.TrimEnd(new char[] { englishSemicolon });
            if (proxyOverrideList.Length > SumOfValueLength)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} LengthError.", proxyOverrideList));
            }
        }

        public static System.Net.IPAddress ToNetmask(string netmask)
        {
            if (string.IsNullOrEmpty(netmask))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "netmask is empty.");
            }

            System.Net.IPAddress nm = null;
            try
            {
                long nmLong = AddressToLong(netmask);
                if (nmLong != -1L)
                {
                    if (CheckNetmaskArea(nmLong)) { nm = System.Net.IPAddress.Parse(netmask); }
                }
            }
            catch
            {
                nm = null;
            }

            if (nm == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("Failed to convert {0} to Netmask.", netmask));
            }

            return nm;
        }

        /// <summary>
        /// Expects six colon-separated parts of one or two hex digits each. The normalized copy is
        /// lowercase two-digit: "A:b:0C:1:2:3" becomes "0a:0b:0c:01:02:03".
        /// </summary>
        public static byte[] MacAddress(string macAddress, out string arrangedMacAddress)
        {
            arrangedMacAddress = null;

            if (string.IsNullOrEmpty(macAddress))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MAC Address (null).");
            }

            string[] macParent = macAddress.Split(':');
            if (macParent.Length != 6)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MAC Address " + macAddress + ".");
            }

            byte[] mac = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                if (macParent[i].Length == 0 || macParent[i].Length > 2)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MAC Address " + macAddress + ".");
                }

                try
                {
                    mac[i] = byte.Parse(macParent[i], System.Globalization.NumberStyles.HexNumber);
                }
                catch
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MAC Address " + macAddress + ".");
                }
            }

            arrangedMacAddress = string.Format("{0:x2}:{1:x2}:{2:x2}:{3:x2}:{4:x2}:{5:x2}",
                                               mac[0], mac[1], mac[2], mac[3], mac[4], mac[5]);

            return mac;
        }

        /// <summary>
        /// MACアドレスの存在チェックの結果、18バイトのユニークIDに合わせたMACアドレス返す
        /// </summary>
        public static string MacAddressToUniqueID(string macAddress)
        {
            if (string.IsNullOrEmpty(macAddress))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MacAddress (null).");
            }

            string uniqueID = null;

            //機種名登録でのMACアドレス入力に対応
            if (Regex.IsMatch(macAddress, @"^(([0-9abcdefABCDEF]{1,2}):){5}([0-9abcdefABCDEF]{1,2})"))
            {
                //MACアドレスの6バイトの間の":"を取り除く
                string macAddress1 = null;
                MacAddress(macAddress, out macAddress1);

                uniqueID = macAddress1.Replace(":", "") + "00000000000000";

                return uniqueID;
            }
            else if (Regex.IsMatch(macAddress, @"^([0-9abcdefABCDEF]{12})(\d{14})"))
            {
                return macAddress;
            }
            else
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid MacAddress " + macAddress + ".");
            }
        }

        /// <summary>
        /// With the length capped at 26 and the required 12 hex + 14 digit start, a valid ID is
        /// exactly 26 characters. It is lowercased so comparisons ignore case.
        /// </summary>
        public static string UniqueID(string uniqueID)
        {
            if (string.IsNullOrEmpty(uniqueID))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid UniqueID (null).");
            }

            if (uniqueID.Length > 26)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid UniqueID length.");
            }

            if (Regex.IsMatch(uniqueID, @"^([0-9abcdefABCDEF]{12})(\d{14})"))
            {
                return uniqueID.ToLower(); //大文字小文字の区別を無くす。
            }
            else
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "Invalid UniqueID " + uniqueID + ".");
            }
        }

        /// <summary>
        /// Reads InstallDir and strips every trailing backslash, so callers can append
        /// "\AmManager". "C:\App\\" becomes "C:\App". A value made only of backslashes ends up
        /// empty and throws.
        /// </summary>
        public static string GetManagerInstallDir()
        {
            string initPath;

            try
            {
                RegistryKey regKey = GetServerRegistryKey();
                if (regKey == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.");
                }
                initPath = (string)regKey.GetValue("InstallDir");
                regKey.Close();
                if (initPath == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.");
                }

                // 末尾の\を取り除く
                string result = initPath;
                string ep;
                while (result.EndsWith("\\"))
                {
                    ep = result;
                    result = ep.Substring(0, ep.Length - 1);
                }
                if (string.IsNullOrEmpty(result))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "InstallDir is empty.");
                }

                return result;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.", e);
                }
            }
        }

        public static string GetDBManagerInstallDir()
        {
            string initPath;

            try
            {
                RegistryKey regKey = GetDBServerRegistryKey();
                if (regKey == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.");
                }
                initPath = (string)regKey.GetValue("InstallDir");
                regKey.Close();
                if (initPath == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.");
                }

                // 末尾の\を取り除く
                string result = initPath;
                string ep;
                while (result.EndsWith("\\"))
                {
                    ep = result;
                    result = ep.Substring(0, ep.Length - 1);
                }
                if (string.IsNullOrEmpty(result))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "InstallDir is empty.");
                }

                return result;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get InstallDir from the registry.", e);
                }
            }
        }

        public static string GetDBManagerInstanceName()
        {
            string instanceName;

            try
            {
                RegistryKey regKey = GetDBServerInstanceNameRegistryKey();
                if (regKey == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Instance from the registry.");
                }
                instanceName = (string)regKey.GetValue("Instance");
                regKey.Close();

                return instanceName;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Instance from the registry.", e);
                }
            }
        }

        public static int GetSQLServerInstallType()
        {
            string instanceType;

            try
            {
                RegistryKey regKey = GetDBServerInstallTypeRegistryKey();
                if (regKey == null)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Instance from the registry.");
                }
                instanceType = (string)regKey.GetValue("Type");
                regKey.Close();

                if (string.IsNullOrEmpty(instanceType))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Instance from the registry.");
                }

                int SQLInstallType = int.Parse(instanceType);

                return SQLInstallType;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Instance from the registry.", e);
                }
            }
        }

        /// <summary>
        /// Tries the TELDANEX key first and the Pelvitia key second. Errors from the first attempt
        /// are swallowed and errors from the second propagate. The returned key may be null and is
        /// the caller's to close.
        /// </summary>
        public static RegistryKey GetServerRegistryKey()
        {
            RegistryKey mlm = Registry.LocalMachine;

            try
            {
                RegistryKey regKey = mlm.OpenSubKey(@"SOFTWARE\TELDANEX\AriesManager\Server\CurrentVersion");
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch { }

            return mlm.OpenSubKey(@"SOFTWARE\Pelvitia\AriesManager\Server\CurrentVersion");
        }

        public static RegistryKey GetDBServerRegistryKey()
        {
            RegistryKey mlm = Registry.LocalMachine;

            try
            {
                RegistryKey regKey = mlm.OpenSubKey(@"SOFTWARE\TELDANEX\AriesManager\DBServer\CurrentVersion");
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch { }

            return mlm.OpenSubKey(@"SOFTWARE\Pelvitia\AriesManager\DBServer\CurrentVersion");
        }

        public static RegistryKey GetDBServerInstanceNameRegistryKey()
        {
            RegistryKey mlm = Registry.LocalMachine;

            try
            {
                RegistryKey regKey = mlm.OpenSubKey(@"SOFTWARE\TELDANEX\AriesManager\DBServer\DBServer");
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch { }

            return mlm.OpenSubKey(@"SOFTWARE\Pelvitia\AriesManager\DBServer\DBServer");
        }

        public static RegistryKey GetDBServerInstallTypeRegistryKey()
        {
            RegistryKey mlm = Registry.LocalMachine;

            try
            {
                RegistryKey regKey = mlm.OpenSubKey(@"SOFTWARE\TELDANEX\AriesManager\Server\DBServer");
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch { }

            return mlm.OpenSubKey(@"SOFTWARE\Pelvitia\AriesManager\Server\DBServer");
        }

        public static RegistryKey GetConsoleRegistryKey()
        {
            RegistryKey mlm = Registry.LocalMachine;

            try
            {
                RegistryKey regKey = mlm.OpenSubKey(@"SOFTWARE\TELDANEX\AriesManager\Console\CurrentVersion");
                if (regKey != null)
                {
                    return regKey;
                }
            }
            catch { }

            return mlm.OpenSubKey(@"SOFTWARE\Pelvitia\AriesManager\Console\CurrentVersion");
        }

        /// <summary>
        /// If neither server key exists, the call on a null key throws NullReferenceException.
        /// GetFlatBedOptionStatus and GetSppsOptionStatus catch that.
        /// </summary>
        public static RegistryKey GetServerOptionRegistryKey()
        {
            RegistryKey RegServerKey = GetServerRegistryKey();
            return RegServerKey.OpenSubKey("Options");
        }

        public static int GetFlatBedOptionStatus()
        {
            try
            {
                int status = -1;

                RegistryKey option_reg_key = GetServerOptionRegistryKey();
                if (option_reg_key == null)
                {
                    return 0;
                }
                // A missing value reads as 0. A value that is not a DWORD makes the cast throw,
                // and that is wrapped.
                status = (int)option_reg_key.GetValue("FlatbedScan", 0);
                option_reg_key.Close();
                return status;
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to get Flatbed from the registry.", e);
            }
        }

        /// <summary>
        /// With no Version.xml at all, version 1.0 is assumed. Otherwise the model-specific element
        /// NetScanner/dbversion or ImageScanner/dbversion is used, with a fallback to any dbversion
        /// element. Values left at -1 throw.
        /// </summary>
        public static void GetManagerDbVersion(bool isDBServerInstall, out int dbMajorVersion, out int dbMinorVersion)
        {
            dbMajorVersion = -1;
            dbMinorVersion = -1;

            string rootDir = null;
            string versionXmlFile = null;
            if (isDBServerInstall)
            {
                rootDir = GetDBManagerInstallDir() + @"\AmManager\DBServer";
                versionXmlFile = Path.Combine(rootDir, @"Version.xml");
            }
            else
            {
                rootDir = GetManagerInstallDir() + @"\AmManager";
                versionXmlFile = Path.Combine(rootDir, @"Version.xml");
            }
            if (!File.Exists(versionXmlFile))
            {
                dbMajorVersion = 1;
                dbMinorVersion = 0;

                return;
            }

            XmlDocument xmld = null;
            try
            {
                xmld = new XmlDocument();
                xmld.XmlResolver = null;
                xmld.Load(versionXmlFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

			string xmlPath;
            if (IsModelN1800())
            {
                xmlPath = string.Format("{0}/{1}", "NetScanner", "dbversion");
            }
            else
            {
                xmlPath = string.Format("{0}/{1}", "ImageScanner", "dbversion");
            }

            try
            {
                XmlNode xmlele = xmld.DocumentElement.SelectSingleNode(xmlPath);
                if (xmlele == null)
                {
                    GetManagerDbVersionFromOldXml(versionXmlFile, out dbMajorVersion, out dbMinorVersion);
                }
                else
                {
                    dbMajorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("major"));
                    dbMinorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("minor"));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }

            if ((dbMajorVersion == -1) || (dbMinorVersion == -1))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "DbVersion is Null " + versionXmlFile);
            }
        }

        /// <summary>
        /// Scans the whole file, so the last dbversion element that has attributes wins. A missing
        /// major or minor attribute makes int.Parse throw, and that is wrapped.
        /// </summary>
        private static void GetManagerDbVersionFromOldXml(string versionXmlFile, out int dbMajorVersion, out int dbMinorVersion)
        {
            dbMajorVersion = -1;
            dbMinorVersion = -1;

            FileStream st = null;
            try
            {
                st = OpenFileToRead(versionXmlFile);                       
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

            try
            {
                using (XmlTextReader tr = new XmlTextReader(st))
                {
                    tr.XmlResolver = null;
                    while (tr.Read())
                    {
                        if (((tr.NodeType == XmlNodeType.Element) && tr.HasAttributes) && tr.LocalName.Equals("dbversion"))
                        {
                            dbMajorVersion = int.Parse(tr.GetAttribute("major"));
                            dbMinorVersion = int.Parse(tr.GetAttribute("minor"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }
        }

        /// <summary>
        /// Unlike the DB version, a missing Version.xml throws here, while values left at -1 become
        /// 0.0 (see the comment below).
        /// </summary>
        public static void GetServerVersion(out int serverMajorVersion, out int serverMinorVersion)
        {
            serverMajorVersion = -1;
            serverMinorVersion = -1;

            // バージョン取得
            string rootDir = GetManagerInstallDir() + @"\AmManager";
            string versionXmlFile = Path.Combine(rootDir, @"Version.xml");
            XmlDocument xmld = null;
            try
            {
                xmld = new XmlDocument();
                xmld.XmlResolver = null;
                xmld.Load(versionXmlFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

			string xmlPath;
            if (IsModelN1800())
            {
                xmlPath = string.Format("{0}/{1}", "NetScanner", "serverversion");
            }
            else
            {
                xmlPath = string.Format("{0}/{1}", "ImageScanner", "serverversion");
            }
            try
            {
                XmlNode xmlele = xmld.DocumentElement.SelectSingleNode(xmlPath);
                if (xmlele == null)
                {
                    GetServerVersionFromOldXml(versionXmlFile, out serverMajorVersion, out serverMinorVersion);
                }
                else
                {
                    serverMajorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("major"));
                    serverMinorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("minor"));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }

            if ((serverMajorVersion == -1) || (serverMinorVersion == -1))
            {
				// 次の管理ユーティリティ再起動後にバージョン情報読込み処理を行うが、バージョン情報読込み中に
				// アクセス要求が発生した場合、serverMajorVersion等に-1が設定されたまま返却される。
				// ここで例外になるとアクセス要求処理側がエラー終了するため、0/0を返却する。

                serverMajorVersion = 0;
                serverMinorVersion = 0;
            }
        }

        private static void GetServerVersionFromOldXml(string versionXmlFile, out int serverMajorVersion, out int serverMinorVersion)
        {
            serverMajorVersion = -1;
            serverMinorVersion = -1;

            FileStream st = null;
            try
            {
                st = OpenFileToRead(versionXmlFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

            try
            {
                using (XmlTextReader tr = new XmlTextReader(st))
                {
                    tr.XmlResolver = null;
                    while (tr.Read())
                    {
                        if (((tr.NodeType == XmlNodeType.Element) && tr.HasAttributes) && tr.LocalName.Equals("serverversion"))
                        {
                            serverMajorVersion = int.Parse(tr.GetAttribute("major"));
                            serverMinorVersion = int.Parse(tr.GetAttribute("minor"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }
        }

        public static void GetConsoleVersion(out int consoleMajorVersion, out int consoleMinorVersion, out int consoleBuildnumberVersion)
        {
            consoleMajorVersion = -1;      // メジャーバージョン
            consoleMinorVersion = -1;      // マイナーバージョン
            consoleBuildnumberVersion = -1;     // ビルド番号

            // バージョン取得
            string rootDir = GetManagerInstallDir() + @"\AmManager";
            string versionXmlFile = Path.Combine(rootDir, @"Version.xml");
            XmlDocument xmld = null;
            try
            {
                xmld = new XmlDocument();
                xmld.XmlResolver = null;
                xmld.Load(versionXmlFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

            string xmlPath;
            if (IsModelN1800())
            {
                xmlPath = string.Format("{0}/{1}", "NetScanner", "consoleversion");
            }
            else
            {
                xmlPath = string.Format("{0}/{1}", "ImageScanner", "consoleversion") ;
            }

            try
            {
                XmlNode xmlele = xmld.DocumentElement.SelectSingleNode(xmlPath);
                if (xmlele == null)
                {
                    GetConsoleVersionFromOldXml(versionXmlFile, out consoleMajorVersion, out consoleMinorVersion, out consoleBuildnumberVersion);
                }
                else
                {
                    consoleMajorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("major"));
                    consoleMinorVersion = int.Parse(((XmlElement)xmlele).GetAttribute("minor"));
                    consoleBuildnumberVersion = int.Parse(((XmlElement)xmlele).GetAttribute("buildnumber"));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }

            // Missing console version values become 0.0.0 instead of an error, following the
            // server-version rule.
            if ((consoleMajorVersion == -1) || (consoleMinorVersion == -1) || (consoleBuildnumberVersion == -1))
            {
                consoleMajorVersion = 0;
                consoleMinorVersion = 0;
                consoleBuildnumberVersion = 0;
            }
        }

        private static void GetConsoleVersionFromOldXml(string versionXmlFile, out int consoleMajorVersion, out int consoleMinorVersion, out int consoleBuildnumberVersion)
        {
            consoleMajorVersion = -1;      // メジャーバージョン
            consoleMinorVersion = -1;      // マイナーバージョン
            consoleBuildnumberVersion = -1;     // ビルド番号

            FileStream st = null;
            try
            {
                st = OpenFileToRead(versionXmlFile);
             }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the Version.xml " + versionXmlFile + ".", e);
            }

            try
            {
                using (XmlTextReader tr = new XmlTextReader(st))
                {
                    tr.XmlResolver = null;
                    while (tr.Read())
                    {
                        if (((tr.NodeType == XmlNodeType.Element) && tr.HasAttributes) && tr.LocalName.Equals("consoleversion"))
                        {
                            consoleMajorVersion = int.Parse(tr.GetAttribute("major"));
                            consoleMinorVersion = int.Parse(tr.GetAttribute("minor"));
                            consoleBuildnumberVersion = int.Parse(tr.GetAttribute("buildnumber"));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read Version.xml from " + versionXmlFile + ".", e);
            }
        }

        /// <summary>
        /// Runs the given command line in directory and treats any non-zero exit as a failed
        /// extraction.
        /// </summary>
        public static void ExtractFileFromExe(string exeFile, string directory)
        {
            if (string.IsNullOrEmpty(exeFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "exeFile is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            Process mp = null;
            try
            {
                string stdoutStr = null;
                string createCmd = exeFile;
                int ret = Win32ExecProcess(createCmd, directory, out stdoutStr);

                if (ret != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to extract. " + stdoutStr);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void ExtractFileFromCab(string cabFile, string fileName, string directory, string subdirectory)
        {
            if (string.IsNullOrEmpty(cabFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fileName is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            Process mp = null;
            try
            {
                string stdoutStr = null;

                // ファイルを CAB から展開する
                string createCmd = string.Format("extrac32.exe /E /Y /L \"{0}\\\" \"{1}\" \"{2}\"",
                                                    directory, cabFile, fileName);

                int ret = Win32ExecProcess(createCmd, null, out stdoutStr);
                    if (ret != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to extract. " + stdoutStr);
                }

                // ファイルが展開されたかチェックする。
                string filePath = null;
                if (subdirectory == null)
                {
                    filePath = Path.Combine(directory, fileName);
                }
                else
                {
                    filePath = string.Format("{0}\\{1}\\{2}", directory, subdirectory, fileName);
                }

                if (!File.Exists(filePath))
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry,
                                          filePath + " is not found in " + cabFile + ".");
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void ExtractFileFromCabForRestore(string cabDir, string fileName, string directory, string subdirectory)
        {
            if (string.IsNullOrEmpty(cabDir))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fileName is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            Process mp = null;
            try
            {
                string cabFile = string.Format("{0}\\{1}", cabDir, "AMBACKUP-1.cab");

                string stdoutStr = null;

                // ファイルを CAB から展開する
                string createCmd = string.Format("extrac32.exe /E /A /Y /L \"{0}\\\" \"{1}\" \"{2}\"",
                                                    directory, cabFile, fileName);

                int ret = Win32ExecProcess(createCmd, null, out stdoutStr);
                    if (ret != 0)
                    {
                        throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to extract. " + stdoutStr);
                    }

                    // ファイルが展開されたかチェックする。
                    string filePath = null;
                    if (subdirectory == null)
                    {
                        filePath = Path.Combine(directory, fileName);
                    }
                    else
                    {
                        filePath = string.Format("{0}\\{1}\\{2}", directory, subdirectory, fileName);
                    }

                    if (!File.Exists(filePath))
                    {
                        throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry,
                                              filePath + " is not found in " + cabDir + ".");
                    }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void ExtractPatternMatchedFilesFromCab(string cabFile, string fileName, string directory, string subdirectory)
        {
            if (string.IsNullOrEmpty(cabFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fileName is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            Process mp = null;
            try
            {
                bool bFileExist = false;        // ファイルが存在するかどうか

                string stdoutStr = null;

                // ファイルを CAB から展開する
                string createCmd = string.Format("extrac32.exe /E /Y /L \"{0}\\\" \"{1}\" \"*{2}*\"",
                                                    directory, cabFile, fileName);

                int ret = Win32ExecProcess(createCmd, null, out stdoutStr);

                if (ret != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to extract. " + stdoutStr);
                }

                // ファイルが展開されたかチェックする。
                DirectoryInfo dirInfo = null;

                if (subdirectory == null)
                {
                    dirInfo = new DirectoryInfo(directory);
                }
                else
                {
                    dirInfo = new DirectoryInfo(string.Format("{0}\\{1}", directory, subdirectory));
                }

                // Success is decided by any file in the target folder whose name contains
                // fileName. A matching file left there beforehand also counts.
                FileInfo[] fileInfos = dirInfo.GetFiles();
                foreach (FileInfo fileInfo in fileInfos)
                {
                    if (fileInfo.Name.IndexOf(fileName) != -1)
                    {
                        bFileExist = true;
                        break;
                    }
                }

                if (!bFileExist)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry,
                                          "*" + fileName + "* is not found in " + cabFile + ".");
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Any type not listed, including 0, gives "Unknown".
        /// </summary>
        public static string ReleaseTypeToString(int type)
        {
            int releaseType = type;

            switch (releaseType)
            {
                case 1:
                    return "System";

                case 2:
                    return "Add-in";

                case 28:
                    return "Add-inSettings";

                case 3:
                    return "ScannerSettings";

                case 4:
                    return "JobSettings";

                case 5:
                    return "UserSettings";

                case 6:
                    return "AuditLog";

                default:
                    return "Unknown";

            }
        }

        /// <summary>
        /// ファイルを リネーム(移動)
        /// </summary>
        public static void Move(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fromPath is empty.");
            }
            if (string.IsNullOrEmpty(toPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "toPath is empty.");
            }

            try
            {
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        File.Move(fromPath, toPath);
                        break;
                    }
                    catch (IOException ex)
                    {
                        ThrowIfCannotRetry(ex);
                        if ((++retryCount) >= 20)
                        {
                            throw ex;
                        }
                        try { Thread.Sleep(300); }
                        catch { }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to move file {0} to {1}.", fromPath, toPath), e);
            }
        }

        /// <summary>
        /// ファイルを リロケート(移動) toPathに既にファイルが存在したら、温存させて移動を行う。
        /// </summary>
        public static void MoveFile(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fromPath is empty.");
            }
            if (string.IsNullOrEmpty(toPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "toPath is empty.");
            }

            // ファイルが存在している場合は、毀されないように重複していないファイル名で名前を変更します。
            string bakPath = null;
            try
            {
                FileInfo fileInfo = new FileInfo(toPath);
                if (fileInfo.Exists)
                {
                    // 毀されないように、重複しないファイル名変更
                    bakPath = Path.Combine(fileInfo.DirectoryName, MakeTmpName("AMUtil.MoveFile"));

                    // 対象の名前変更
                    Move(toPath, bakPath);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to move file {0} to {1}.", fromPath, toPath), e);
            }

            try
            {
                try
                {
                    // ファイルの移動
                    Move(fromPath, toPath);
                }
                catch (Exception e)
                {
                    // 失敗したら、重複を回避してリネーム
                    if (bakPath != null)
                    {
                        try
                        {
                            Move(bakPath, toPath);
                        }
                        catch { }
                        // Clearing bakPath keeps the finally block from deleting a file that has
                        // just been restored, or that could not be restored.
                        bakPath = null;
                    }

                    if (e is AMException)
                    {
                        throw e;
                    }
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to move file {0} to {1}.", fromPath, toPath), e);
                }
            }
            finally
            {
                if (bakPath != null)
                {
                    try
                    {
                        RemoveFile(bakPath);
                    }
                    catch { }
                }
            }
        }
        
        /// <summary>
        /// ファイルを リロケート(移動) toPathファイル有無に関係なく、移動を強制的に行う。
        /// </summary>
        public static void MoveFileForce(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fromPath is empty.");
            }
            if (string.IsNullOrEmpty(toPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "toPath is empty.");
            }

            // ファイルが存在している場合は、削除します。
            try
            {
                FileInfo fileInfo = new FileInfo(toPath);
                if (fileInfo.Exists) 
                {
                    // 削除
                    RemoveFile(toPath);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to move file {0} to {1}.", fromPath, toPath), e);
                }
            }

            try
            {
                // ファイルの移動
                Move(fromPath, toPath);
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to move file {0} to {1}.", fromPath, toPath), e);
                }
            }
        }

        public static void RemoveFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "filePath is empty.");
            }

            try
            {
                // File.Delete fails on read-only files, so that attribute is cleared first. A
                // missing file passes through, because File.Delete ignores it.
                if (File.Exists(filePath))
                {
                    FileAttributes attr = File.GetAttributes(filePath);
                    if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        attr &= ~FileAttributes.ReadOnly;
                        File.SetAttributes(filePath, attr);
                    }
                }
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        File.Delete(filePath);
                        break;
                    }
                    catch (IOException ex)
                    {
                        ThrowIfCannotRetry(ex);
                        if ((++retryCount) >= 20)
                        {
                            throw ex;
                        }
                        try { Thread.Sleep(300); }
                        catch { }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to remove a file {0}.", filePath), e);
            }
        }

        /// <summary>
        /// With isAll false, only the top directory's attribute is cleared and the delete is not
        /// recursive, so the directory must already be empty.
        /// </summary>
        public static void RemoveDirectory(string dir, bool isAll)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(dir);

                //読み取り専用を解除
                RemoveReadonlyAttribute(directoryInfo, isAll);

                //ディレクトリを丸ごと削除
                directoryInfo.Delete(isAll);
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to remove a directory {0}.", dir), e);
            }
        }

        /// <summary>
        /// 指定フォルダ以下の全ファイル・ディレクトリの属性から読み取り専用を解除する
        /// </summary>
        private static void RemoveReadonlyAttribute(DirectoryInfo dirInfo, bool isAll)
        {
            try
            {
                //ディレクトリの属性を削除
                if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // The attribute is replaced by Normal, so hidden and system flags are cleared
                    // along with read-only.
                    dirInfo.Attributes = FileAttributes.Normal;
                }
                if (isAll)
                {
                    //ファイルの属性を削除
                    foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
                    {
                        if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            fileInfo.Attributes = FileAttributes.Normal;
                        }
                    }

                    //再帰を使用して、サブディレクトリ以下の属性も削除
                    foreach (System.IO.DirectoryInfo subDirInfo in dirInfo.GetDirectories())
                    {
                        RemoveReadonlyAttribute(subDirInfo, isAll);
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to remove readonly attribute {0}.", dirInfo.FullName), e);
            }
        }

        /// <summary>
        /// Overwrites toPath. Lock-type failures are retried 20 times, 300 ms apart.
        /// </summary>
        public static void CopyFile(string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "fromPath is empty.");
            }
            if (string.IsNullOrEmpty(toPath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "toPath is empty.");

            }

            try
            {
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        File.Copy(fromPath, toPath, true);
                        break;
                    }
                    catch (IOException ex)
                    {
                        ThrowIfCannotRetry(ex);
                        if ((++retryCount) >= 20)
                        {
                            throw ex;
                        }
                        try { Thread.Sleep(300); }
                        catch { }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to copy a file {0} to {1}.", fromPath, toPath), e);
            }
        }

        public static string GetServiceUrl()
        {
            string filePath = string.Format(@"{0}\{1}\Data\Database\{2}", GetManagerInstallDir(), "AmManager", "ManagerPolicy.xml");

            int port = 80;
            bool isUseHttps = false;
            try
            {
                FileStream fi = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                using (XmlTextReader tr = new XmlTextReader(fi))
                {
                    tr.XmlResolver = null;
                    while (tr.Read())
                    {
                        string s = null;
                        int _port = -1;

                        if (tr.LocalName.Equals("ServiceHTTPSUse"))
                        {
                            s = tr.ReadString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (s.Equals("true", StringComparison.OrdinalIgnoreCase))
                                {
                                    isUseHttps = true;
                                }
                                else
                                {
                                    isUseHttps = false;
                                }
                            }
                        }
                        else if (tr.LocalName.Equals("ServicePort"))
                        {
                            s = tr.ReadString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                try
                                {
                                    _port = int.Parse(s);
                                    port = _port;
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to open the ManagerPolicy " + filePath + ".", e);
            }

            return string.Format("{0}://localhost:{1:d}", ((isUseHttps) ? "https" : "http"), port);
        }

        /// <summary>
        /// Packs the whole directory tree into one cabinet. A makecab exit code other than 0 fails
        /// with its output. The DDF, .inf and .rpt files are deleted whatever happens.
        /// </summary>
        public static void MakeCab(string directory, string cabFileName)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }
            if (string.IsNullOrEmpty(cabFileName))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFileName is empty.");
            }

            DirectoryInfo dirInfo = null;
            try
            {
                dirInfo = new DirectoryInfo(directory);
                if (!dirInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Directory {0} is not found.", directory));
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}.", directory), e);
            }

            // The cabinet's directory is written into the DDF, and its byte length in the ANSI
            // code page must not exceed 230. Multi-byte characters count more than once.
            try
            {
                FileInfo cabInfo = new FileInfo(cabFileName);
                //DDFファイルの制限。
                if (Encoding.Default.GetByteCount(cabInfo.DirectoryName) > 230)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Directory {0} is too long.", cabInfo.DirectoryName));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Failed to access the cabFile {0}.", cabFileName), e);
            }

            // The DDF is placed inside the packed directory and left out of the file list by name.
            // The .inf and .rpt names are relative, so makecab writes them into its working
            // directory, and the finally block deletes them from there.
            string ddfFile = string.Format("{0}\\{1}.ddf", directory, MakeTmpName("AriesMakeCab"));
            string infFile = string.Format("{0}.inf", MakeTmpName("AriesMakeCab"));
            string rptFile = string.Format("{0}.rpt", MakeTmpName("AriesMakeCab"));
            FileInfo ddfInfo = null;

            try
            {
                ddfInfo = new FileInfo(ddfFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the file {0}.", ddfFile), e);
            }
            MakeDDFFile(dirInfo, ddfInfo, cabFileName, infFile, rptFile);

            Process mp = null;
            try
            {
                mp = new Process();
                // makecab runs with the packed directory as its working directory, because every
                // path in the DDF is relative to it.
                mp.StartInfo.WorkingDirectory = directory;
                mp.StartInfo.FileName = "makecab.exe";
                mp.StartInfo.Arguments = string.Format("-F \"{0}\"", ddfInfo.Name);
                mp.StartInfo.CreateNoWindow = true;
                mp.StartInfo.UseShellExecute = false;
                mp.StartInfo.RedirectStandardOutput = true;
                mp.Start();

                string stdoutStr = mp.StandardOutput.ReadToEnd();

                mp.WaitForExit();
                if (mp.ExitCode != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to make CAB. " + stdoutStr);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute MakeCab command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch { }
                }
                try
                {
                    File.Delete(ddfFile);
                }
                catch { }
                try
                {
                    File.Delete(string.Format("{0}\\{1}", directory, infFile));
                }
                catch { }
                try
                {
                    File.Delete(string.Format("{0}\\{1}", directory, rptFile));
                }
                catch { }
            }
        }
        /*
         *  引数1: AmOperateCab.exe のあるディレクトリ
         *  引数2: 圧縮対象ディレクトリ
         *  引数3: 出力CAB File パス
        */
        public static void MakeCab2(string exeDir, string compressDir, string outputCabFilePath)
        {
            try
            {
                // exeDir is joined by plain concatenation, so it must already end with a
                // backslash.
                string exeFile = exeDir + @"AmOperateCab.exe";

                string cabdir = compressDir;
                // 末尾の\を取り除く
                while (cabdir.EndsWith("\\"))
                {
                    cabdir = cabdir.Substring(0, cabdir.Length - 1);
                }

                string stdoutStr = null;
                string cmd = string.Format(@"""{0}"" /M ""{1}"" ""{2}""", exeFile, cabdir, outputCabFilePath);
                int ret = Win32ExecProcess(cmd, null, out stdoutStr);

                AMException e1 = CreateExceptionForCab(ret, compressDir, outputCabFilePath);
                if (e1 != null)
                {
                    throw e1;
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute AmOperateCab command.", e);
                }
            }
        }

        /// <summary>
        /// Maps AmOperateCab exit codes to exceptions. 0 gives null, meaning success. Any code not
        /// in CmdReturnCode, including the Int32.MaxValue that Win32ExecProcess returns on launch
        /// failure, becomes Unknown.
        /// </summary>
        private static AMException CreateExceptionForCab(int exitCode, string directory, string cabFileName)
        {
            AMException e;
            switch (exitCode)
            {
                case (int)CmdReturnCode.RETURN_NO_ERROR:
                    e = null;
                    break;

                case (int)CmdReturnCode.EXEC_PARA_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, "Invalid parameter.");
                    break;
                case (int)CmdReturnCode.NO_EXIST_FILE_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, string.Format("File {0} is not found.", cabFileName));
                    break;
                case (int)CmdReturnCode.NO_EXIST_DIR_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, string.Format("Directory {0} is not found.", directory));
                    break;
                case (int)CmdReturnCode.USE_UNICODE_CHAR_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Directory {0} or File {1} contains Unicode char.", directory, cabFileName));
                    break;
                case (int)CmdReturnCode.USE_BAN_CHAR_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("File {0} contains banned char.", cabFileName));
                    break;
                case (int)CmdReturnCode.TOO_LONG_FILEPATH_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.OverLimit, string.Format("Directory {0} or File {1} is too long.", directory, cabFileName));
                    break;
                case (int)CmdReturnCode.NOT_ACCESS_DIR_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}.", directory));
                    break;
                case (int)CmdReturnCode.DISK_SPACE_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Out of disk space.");
                    break;
                case (int)CmdReturnCode.NOT_ARCHIVE_FILE_ERROR:
                    // This code gets an AMException built with the default constructor rather than
                    // a specific cause.
                    e = new AMException();
                    break;
                case (int)CmdReturnCode.COMPRESS_CAB_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "Failed to make CAB.");
                    break;
                case (int)CmdReturnCode.DECOMPRESS_CAB_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "Failed to expand.");
                    break;
                case (int)CmdReturnCode.OVER_MAX_CAB_SIZE_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.OverLimit, string.Format("Directory {0} is too big to compress.", directory));
                    break;
                case (int)CmdReturnCode.OUT_OF_MEMORY_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "Out of memory.");
                    break;
                case (int)CmdReturnCode.NOT_ACCESS_FILE_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the File {0}.", cabFileName));
                    break;
                case (int)CmdReturnCode.PROGRAM_ERROR:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Unknown, "Unexpected error occurred.");
                    break;
                default:
                    e = new AMException(AMExceptionType.Error, AMExceptionCause.Unknown, "Unexpected error occurred.");
                    break;
            }
            return e;
        }

        /// <summary>
        /// Writes a DDF that packs every file of dirInfo and, through MakeDirInDDF, every
        /// subdirectory with its relative path kept. MaxDiskSize=CDROM lets makecab split at that
        /// size. Exactly one cabinet name is templated here.
        /// </summary>
        private static void MakeDDFFile(DirectoryInfo dirInfo, FileInfo ddfInfo, string cabFile, string infFile, string rptFile)
        {
            try
            {
                FileInfo cabFileInfo = new FileInfo(cabFile);

                using (StreamWriter outFile = new StreamWriter(ddfInfo.FullName, true, Encoding.Default))
                {
                    outFile.WriteLine(".OPTION EXPLICIT");
                    outFile.WriteLine(".Set CabinetNameTemplate={0}", cabFileInfo.Name);
                    outFile.WriteLine(".Set DiskDirectoryTemplate=CDROM");
                    outFile.WriteLine(".Set MaxDiskSize=CDROM");
                    outFile.WriteLine(".Set CompressionType=MSZIP");
                    outFile.WriteLine(".Set UniqueFiles=\"OFF\"");
                    outFile.WriteLine(".Set Cabinet=on");
                    outFile.WriteLine(".Set DiskDirectory1=\"{0}\\\"", cabFileInfo.DirectoryName);
                    outFile.WriteLine(".Set InfFileName={0}", infFile);
                    outFile.WriteLine(".Set RptFileName={0}", rptFile);

                    FileInfo[] fileInfos = dirInfo.GetFiles();
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        if (fileInfo.Name == ddfInfo.Name)
                        {
                            continue;
                        }
                        outFile.WriteLine("\"{0}\"", fileInfo.Name);
                    }

                    DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
                    foreach (DirectoryInfo childDir in dirInfos)
                    {
                        MakeDirInDDF(childDir, outFile, "");
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to access the file or directory.", e);
            }
        }

        /// <summary>
        /// Writes a DestinationDir line so the files listed next land under the same relative
        /// folder inside the cabinet. It then recurses with the extended path, for example "a" then
        /// "a\b".
        /// </summary>
        private static void MakeDirInDDF(DirectoryInfo dir, StreamWriter w, string current)
        {
            try
            {
                string destDir = null;
                if (string.IsNullOrEmpty(current))
                {
                    destDir = dir.Name;
                }
                else
                {
                    destDir = string.Format("{0}\\{1}", current, dir.Name);
                }
                w.WriteLine(".Set DestinationDir=\"{0}\"", destDir);

                FileInfo[] fileInfos = dir.GetFiles();
                foreach (FileInfo fileInfo in fileInfos)
                {
                    if (string.IsNullOrEmpty(current))
                    {
                        w.WriteLine("\"{0}\\{1}\"", dir.Name, fileInfo.Name);
                    }
                    else
                    {
                        w.WriteLine("\"{0}\\{1}\\{2}\"", current, dir.Name, fileInfo.Name);
                    }
                }

                DirectoryInfo[] dirInfos = dir.GetDirectories();
                foreach (DirectoryInfo childDir in dirInfos)
                {
                    MakeDirInDDF(childDir, w, destDir);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to access the file or directory.", e);
            }
        }
        
        /// <summary>
        /// Expands every entry into directory, creating it if needed. /Y overwrites existing files.
        /// </summary>
        public static void ExpandCab(string cabFile, string directory)
        {
            if (string.IsNullOrEmpty(cabFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            FileInfo cabInfo;
            try
            {
                cabInfo = new FileInfo(cabFile);
                if (!cabInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, string.Format("CAB file {0} is not found.", cabFile));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the CAB file {0}", cabFile));
            }

            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}", directory), e);
            }

            Process mp = null;
            try
            {
                string stdoutStr = null;

                // ファイルを CAB から展開する
                string createCmd=string.Format("extrac32.exe /E /Y /L \"{0}\\\" \"{1}\"",
                                                        directory, cabFile);

                int ret=Win32ExecProcess(createCmd, null, out stdoutStr);
                if (ret != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to expand. " + stdoutStr);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void ExpandCab2(string exeDir, string cabFilePath, string expandDir)
        {
            try
            {
                if (!Directory.Exists(expandDir))
                {
                    Directory.CreateDirectory(expandDir);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}", expandDir), e);
            }

            try
            {
                string exeFile = exeDir + @"AmOperateCab.exe";

                string ed = expandDir;
                // 末尾の\を取り除く
                while (ed.EndsWith("\\"))
                {
                    ed = ed.Substring(0, ed.Length - 1);
                }

                string stdoutStr = null;
                // The fourth argument is passed as an empty quoted string.
                string cmd = string.Format(@"""{0}"" /E ""{1}"" ""{2}"" ""{3}""", exeFile, cabFilePath, ed, string.Empty);
                int ret = Win32ExecProcess(cmd, null, out stdoutStr);

                AMException e1 = CreateExceptionForCab(ret, expandDir, cabFilePath);
                if (e1 != null)
                {
                    throw e1;
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute AmOperateCab command.", e);
                }
            }
        }

        public static void ExpandCabForRestore(string cabFileDirectory, string directory)
        {
            if (string.IsNullOrEmpty(cabFileDirectory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            string cabFile = "";
            FileInfo cabInfo;
            try
            {
                cabFile = string.Format("{0}\\{1}", cabFileDirectory, "AMBACKUP-1.cab");
                cabInfo = new FileInfo(cabFile);
                if (!cabInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, string.Format("CAB file {0} is not found.", cabFile));
                }
                cabFile = cabInfo.FullName;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    // With /A, extrac32 follows the whole cabinet set starting at AMBACKUP-1.cab,
                    // so every part of a split backup is expanded.
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the CAB file {0}", cabFile));
            }

            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}", directory), e);
            }

            Process mp = null;
            try
            {
                string stdoutStr = null;

                // ファイルを CAB から展開する
                string createCmd = string.Format("extrac32.exe /E /A /Y /L \"{0}\\\" \"{1}\"",
                                                        directory, cabFile);
                    int ret = Win32ExecProcess(createCmd, null, out stdoutStr);
                if (ret != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to expand. " + stdoutStr);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same as ExpandCab, but runs extrac32 through Process and reads its standard output until
        /// it closes.
        /// </summary>
        public static void ExpandCabWithIndicator(string cabFile, string directory)
        {
            if (string.IsNullOrEmpty(cabFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFile is empty.");
            }
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }

            FileInfo cabInfo;
            try
            {
                cabInfo = new FileInfo(cabFile);
                if (!cabInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, string.Format("CAB file {0} is not found.", cabFile));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the CAB file {0}", cabFile));
            }

            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}", directory), e);
            }

            Process mp = null;
            try
            {
                mp = new Process();
                mp.StartInfo.FileName = "extrac32.exe";
                mp.StartInfo.Arguments = string.Format("/E /Y /L \"{0}\\\" \"{1}\"",
                                                        directory, cabFile);
                mp.StartInfo.CreateNoWindow = true;
                mp.StartInfo.UseShellExecute = false;
                mp.StartInfo.RedirectStandardOutput = true;
                mp.Start();

                string stdoutStr = mp.StandardOutput.ReadToEnd();

                mp.WaitForExit();
                if (mp.ExitCode != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, "Failed to expand. " + stdoutStr);
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute expand command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Keeps the low 16 bits as a signed value. 0x00010005 gives 5 and 0x8001FFFF gives -1.
        /// </summary>
        public static int ServiceCode(int returnCode)
        {
            short ret = (short)(returnCode & 0xffff);
            return ret;
        }

        /// <summary>
        /// The response header holds "&lt;hex code&gt; &lt;message&gt;". For example "80010002
        /// Busy" gives errorMessage "Busy" and returns 0x80010002 as a negative int. A missing
        /// response, a missing header or a bad number all become the same Warning AMException.
        /// </summary>
        public static int ServiceReturnCode(WebException webExp, out string errorMessage)
        {
            errorMessage = null;
            if (webExp == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.NoEntry, "There is no the returned info from CentricManager.");
            }
            try
            {
                string returncode = webExp.Response.Headers["X-iScannerCentricManager"];
                if (string.IsNullOrEmpty(returncode))
                {
                    throw new Exception();
                }

                string code = null;
                int p = returncode.IndexOf(" ");
                if (p != -1)
                {
                    code = returncode.Substring(0, p);
                    errorMessage = returncode.Substring(p + 1);
                }
                else
                {
                    code = returncode;
                }

                return int.Parse(code, System.Globalization.NumberStyles.HexNumber);
            }
            catch
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.NoEntry, "There is no the returned info from CentricManager.");
            }
        }

        /// <summary>
        /// A code counts as retryable when its top bit (0x80000000) is set, which is every negative
        /// int.
        /// </summary>
        public static bool IsServiveRetryable(int returnCode)
        {
            return (((returnCode & 0x80000000) == 0x80000000) ? true : false);
        }

        /// <summary>
        /// The service may stop only while _Delivery.lck is absent. If the install directory cannot
        /// be read, the answer is still yes.
        /// </summary>
        public static bool CanIStopAmService()
        {
            try
            {
                string filePath = string.Format(@"{0}\{1}\Data\Database\{2}", GetManagerInstallDir(), "AmManager", "_Delivery.lck");
                if (File.Exists(filePath))
                {
                    //スキャナからアクセスあり
                    return false;
                }
                return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Splits into numbered cabinets only when the total size exceeds CAB_SEPARATE_LIMIT.
        /// separated tells the caller which naming was used.
        /// </summary>
        public static void MakeCab(string directory, string cabFileName, out bool separated)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }
            if (string.IsNullOrEmpty(cabFileName))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFileName is empty.");
            }

            separated = false;

            DirectoryInfo dirInfo = null;
            try
            {
                dirInfo = new DirectoryInfo(directory);
                if (!dirInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Directory {0} is not found.", directory));
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}.", directory), e);
            }

            string cabFileFormat = null;
            FileInfo cabInfo;
            int pos;
            try
            {
                cabInfo = new FileInfo(cabFileName);

                //DDFファイルの制限。
                if (Encoding.Default.GetByteCount(cabInfo.DirectoryName) > 230)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Directory {0} is too long.", cabInfo.DirectoryName));
                }

                // The part number is inserted before the extension. "C:\out\data.cab" gives the
                // format "C:\out\data-{0:d}.cab", so parts are data-0.cab, data-1.cab and so on. A
                // name without a dot just gets "-0", "-1" appended. The doubled braces survive the
                // first Format as "{0:d}" for the second one below.
                pos = cabInfo.Name.LastIndexOf(".");
                if (pos == -1)
                {
                    cabFileFormat = string.Format("{0}-{{0:d}}", cabFileName);
                }
                else
                {
                    cabFileFormat = string.Format("{0}\\{1}-{{0:d}}.{2}",
                                                  cabInfo.DirectoryName,
                                                  cabInfo.Name.Substring(0, pos),
                                                  cabInfo.Name.Substring(pos + 1));
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Failed to access the cabFile {0}.", cabFileName), e);
            }

            List<string> list = new List<string>();
            long totalSize = 0;
            ListDirInDDF(dirInfo, list, null, ref totalSize);
            // The total is the sum of raw file sizes under the directory. At or below 629145600
            // bytes (600 × 1024 × 1024, 600 MiB) one cabinet is built under the requested name and
            // separated stays false.
            if (totalSize <= CAB_SEPARATE_LIMIT)
            {
                MakeCab(directory, cabFileName);
                return;
            }
            separated = true;

            int nextIndex = 0;
            int fileCount = 0;
            while (nextIndex < list.Count)
            {
                string ddfFile = string.Format("{0}\\{1}.ddf", directory, MakeTmpName("AriesMakeCab"));
                string infFile = string.Format("{0}.inf", MakeTmpName("AriesMakeCab"));
                string rptFile = string.Format("{0}.rpt", MakeTmpName("AriesMakeCab"));
                FileInfo ddfInfo = null;
                try
                {
                    ddfInfo = new FileInfo(ddfFile);
                }
                catch (Exception e)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the file {0}.", ddfFile), e);
                }
                // Each pass writes one DDF that starts at nextIndex, and gets back the index of
                // the last list entry it wrote. nextIndex++ below then moves past that entry, so
                // no entry is written twice or skipped.
                nextIndex = MakeDDFFileFromList(directory, list, nextIndex, ddfInfo, string.Format(cabFileFormat, fileCount), infFile, rptFile);

                Process mp = null;
                try
                {
                    mp = new Process();
                    mp.StartInfo.WorkingDirectory = directory;
                    mp.StartInfo.FileName = "makecab.exe";
                    mp.StartInfo.Arguments = string.Format("-F \"{0}\"", ddfInfo.Name);
                    mp.StartInfo.CreateNoWindow = true;
                    mp.StartInfo.UseShellExecute = false;
                    mp.StartInfo.RedirectStandardOutput = true;
                    mp.Start();

                    string stdoutStr = mp.StandardOutput.ReadToEnd();

                    mp.WaitForExit();
                    if (mp.ExitCode != 0)
                    {
                        throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to make CAB. " + stdoutStr);
                    }
                }
                catch (Exception e)
                {
                    if (e is AMException)
                    {
                        throw e;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute MakeCab command.", e);
                    }
                }
                finally
                {
                    if (mp != null)
                    {
                        try
                        {
                            mp.Close();
                        }
                        catch { }
                    }
                    try
                    {
                        File.Delete(ddfFile);
                    }
                    catch { }
                    try
                    {
                        File.Delete(string.Format("{0}\\{1}", directory, infFile));
                    }
                    catch { }
                    try
                    {
                        File.Delete(string.Format("{0}\\{1}", directory, rptFile));
                    }
                    catch { }
                }
                fileCount++;
                nextIndex++;
            }
        }

        /// <summary>
        /// Builds a backup as a makecab-numbered set AMBACKUP-n.cab in cabFileDirectory.
        /// </summary>
        public static void MakeCabForBackup(string directory, string cabFileDirectory)
        {
            if (string.IsNullOrEmpty(directory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "directory is empty.");
            }
            if (string.IsNullOrEmpty(cabFileDirectory))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "cabFileDirectory is empty.");
            }

            DirectoryInfo dirInfo = null;
            try
            {
                dirInfo = new DirectoryInfo(directory);
                if (!dirInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Directory {0} is not found.", directory));
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the directory {0}.", directory), e);
            }

            string cabFile = null;
            string cabFileFormat = null;

            try
            {
                cabFile = string.Format("{0}\\{1}", cabFileDirectory, "AMBACKUP-1.cab");
                FileInfo cabInfo = new FileInfo(cabFile);
                // A backup is refused if AMBACKUP-1.cab already exists in the target directory, so
                // an earlier backup is never mixed with a new one.
                if (cabInfo.Exists)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.AlreadyExist, string.Format("Cabinet File {0} has already been created.", cabFile));
                }

                //DDFファイルの制限。
                if (Encoding.Default.GetByteCount(cabInfo.DirectoryName) > 230)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Directory {0} is too long.", cabInfo.DirectoryName));
                }

                // makecab replaces the * with the cabinet number, so the parts are AMBACKUP-1.cab,
                // AMBACKUP-2.cab and so on. Restore and isBackupFileFolder rely on the first part
                // being named AMBACKUP-1.cab.
                cabFileFormat = "AMBACKUP-*.cab";
                cabFileDirectory = cabInfo.DirectoryName;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.InvalidValue, string.Format("Failed to access the cabFileDirectory {0}.", cabFileDirectory), e);
            }

            string ddfFile = string.Format("{0}\\{1}.ddf", directory, MakeTmpName("AriesMakeCab"));
            string infFile = string.Format("{0}.inf", MakeTmpName("AriesMakeCab"));
            string rptFile = string.Format("{0}.rpt", MakeTmpName("AriesMakeCab"));
            FileInfo ddfInfo = null;
            try
            {
                ddfInfo = new FileInfo(ddfFile);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the file {0}.", ddfFile), e);
            }
            MakeDDFFileFromList(dirInfo, ddfInfo, cabFileDirectory, cabFileFormat, infFile, rptFile);

            Process mp = null;
            try
            {
                mp = new Process();
                mp.StartInfo.WorkingDirectory = directory;
                mp.StartInfo.FileName = "makecab.exe";
                mp.StartInfo.Arguments = string.Format("-F \"{0}\"", ddfInfo.Name);
                mp.StartInfo.CreateNoWindow = true;
                mp.StartInfo.UseShellExecute = false;
                mp.StartInfo.RedirectStandardOutput = true;
                mp.Start();

                string stdoutStr = mp.StandardOutput.ReadToEnd();

                mp.WaitForExit();
                if (mp.ExitCode != 0)
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to make CAB. " + stdoutStr);
                }

                // The .inf and .rpt files are copied next to the cabinets before the finally block
                // deletes the working copies. File.Copy does not overwrite, and failures here are
                // ignored.
                try
                {
                    File.Copy(string.Format("{0}\\{1}", directory, infFile),
                              string.Format("{0}\\{1}", cabFileDirectory, infFile));
                              
                    File.Copy(string.Format("{0}\\{1}", directory, rptFile),
                              string.Format("{0}\\{1}", cabFileDirectory, rptFile));
                }
                catch { }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                else
                {
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to execute MakeCab command.", e);
                }
            }
            finally
            {
                if (mp != null)
                {
                    try
                    {
                        mp.Close();
                    }
                    catch { }
                }
                try
                {
                    File.Delete(ddfFile);
                }
                catch { }
                try
                {
                    File.Delete(string.Format("{0}\\{1}", directory, infFile));
                }
                catch { }
                try
                {
                    File.Delete(string.Format("{0}\\{1}", directory, rptFile));
                }
                catch { }
            }
        }

        /// <summary>
        /// A folder counts as a backup folder only if it contains AMBACKUP-1.cab.
        /// </summary>
        public static bool isBackupFileFolder(string folderPath)
        {
            bool ret = true;

            try
            {
                string filePath = folderPath + "\\AMBACKUP-1.cab";
                if (!File.Exists(filePath))
                {
                    ret = false;
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        private static bool IsProxyOverrideAddressFormat(string ServerName)
        {
            if (!Regex.IsMatch(ServerName, @"^[[0-9A-Za-z/:*._-]([0-9A-Za-z/:*._-]*)$"))
            {
                return false;
            }
            return true;
        }

        /// <summary> list[nextIndex] から分割サイズに達するまで出力し、最後に出力したインデックスを返す。 </summary>
        private static int MakeDDFFileFromList(string directory, List<string> list, int nextIndex, FileInfo ddfInfo, string cabFile, string infFile, string rptFile)
        {
            int index = new int();

            try
            {
                FileInfo cabFileInfo = new FileInfo(cabFile);

                using (StreamWriter outFile = new StreamWriter(ddfInfo.FullName, true, Encoding.Default))
                {
                    outFile.WriteLine(".OPTION EXPLICIT");
                    outFile.WriteLine(".Set CabinetNameTemplate={0}", cabFileInfo.Name);
                    outFile.WriteLine(".Set DiskDirectoryTemplate=CDROM");
                    outFile.WriteLine(".Set MaxDiskSize=CDROM");
                    outFile.WriteLine(".Set CompressionType=MSZIP");
                    outFile.WriteLine(".Set UniqueFiles=\"OFF\"");
                    outFile.WriteLine(".Set Cabinet=on");
                    outFile.WriteLine(".Set DiskDirectory1=\"{0}\\\"", cabFileInfo.DirectoryName);
                    outFile.WriteLine(".Set InfFileName={0}", infFile);
                    outFile.WriteLine(".Set RptFileName={0}", rptFile);

                    string lastDest = null;
                    int i;
                    // When a chunk starts in the middle of a subdirectory, the last DestinationDir
                    // line before nextIndex is written again. This keeps the chunk's first files
                    // under their folder inside the new cabinet.
                    if (nextIndex > 0)
                    {
                        for (i = 0; i < list.Count; i++)
                        {
                            if (list[i].IndexOf(".Set DestinationDir=") != -1)
                            {
                                lastDest = list[i];
                            }

                            if (i == nextIndex)
                            {
                                break;
                            }
                        }
                    }
                    if (list[nextIndex].IndexOf(".Set DestinationDir=") == -1 && lastDest != null)
                    {
                        outFile.WriteLine(lastDest);
                    }

                    // The size limit counts only file lines. DestinationDir lines are copied
                    // through and do not add to the total.
                    long total = 0;
                    for (int j = nextIndex; j < list.Count; j++)
                    {
                        if (list[j].IndexOf(".Set DestinationDir=") == -1)
                        {
                            int size = 0;
                            try
                            {
                                FileInfo f = new FileInfo(string.Format("{0}\\{1}", directory, list[j]));
                                size = (int)f.Length;
                            }
                            catch (Exception e)
                            {
                                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to access the file. {0}", string.Format("{0}\\{1}", directory, list[j])), e);
                            }
                            
                            if (total + size >= CAB_SEPARATE_LIMIT && total != 0)
                            {
                                break;
                            }
                            total += size;
                            outFile.WriteLine("\"{0}\"", list[j]);
                        }
                        else
                        {
                            outFile.WriteLine(list[j]);
                        }
                        index = j;
                    }
                }
                return index;
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to write the file. {0}", ddfInfo.FullName), e);
            }
        }

        /// <summary>
        /// Same layout as MakeDDFFile, but the cabinet name is a template and the target comes from
        /// DiskDirectoryTemplate. makecab therefore numbers the parts itself rather than using a
        /// fixed name.
        /// </summary>
        private static void MakeDDFFileFromList(DirectoryInfo dirInfo, FileInfo ddfInfo, string cabFileDirectory, string cabFile, string infFile, string rptFile)
        {
            try
            {
                using (StreamWriter outFile = new StreamWriter(ddfInfo.FullName, true, Encoding.Default))
                {
                    outFile.WriteLine(".OPTION EXPLICIT");
                    outFile.WriteLine(".Set CabinetNameTemplate={0}", cabFile);
                    outFile.WriteLine(".Set MaxDiskSize=CDROM");
                    outFile.WriteLine(".Set CompressionType=MSZIP");
                    outFile.WriteLine(".Set UniqueFiles=\"OFF\"");
                    outFile.WriteLine(".Set Cabinet=on");
                    outFile.WriteLine(".Set DiskDirectoryTemplate=\"{0}\\\"", cabFileDirectory);
                    outFile.WriteLine(".Set InfFileName={0}", infFile);
                    outFile.WriteLine(".Set RptFileName={0}", rptFile);

                    FileInfo[] fileInfos = dirInfo.GetFiles();
                    foreach (FileInfo fileInfo in fileInfos)
                    {
                        if (fileInfo.Name == ddfInfo.Name)
                        {
                            continue;
                        }
                        outFile.WriteLine("\"{0}\"", fileInfo.Name);
                    }

                    DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
                    foreach (DirectoryInfo childDir in dirInfos)
                    {
                        MakeDirInDDF(childDir, outFile, "");
                    }
                }
            }
            catch (Exception e)
            {
                if (e is AMException)
                {
                    throw e;
                }
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, string.Format("Failed to write the file. {0}", ddfInfo.FullName), e);
            }
        }

        /// <summary>
        /// Flattens the tree into the order makecab expects: a directory's files first, then for
        /// each subdirectory a DestinationDir line followed by that subdirectory's contents. Paths
        /// are relative to the root being packed. totalSize receives the sum of file lengths.
        /// </summary>
        private static void ListDirInDDF(DirectoryInfo dir, List<string> list, string current, ref long totalSize)
        {
            try
            {
                string destDir = null;

                FileInfo[] fileInfos = dir.GetFiles();
                foreach (FileInfo fileInfo in fileInfos)
                {
                    if (string.IsNullOrEmpty(current))
                    {
                        list.Add(fileInfo.Name);
                    }
                    else
                    {
                        list.Add(string.Format("{0}\\{1}", current, fileInfo.Name));
                    }
                    totalSize += fileInfo.Length;
                }

                DirectoryInfo[] dirInfos = dir.GetDirectories();
                foreach (DirectoryInfo childDir in dirInfos)
                {
                    if (string.IsNullOrEmpty(current))
                    {
                        destDir = childDir.Name;
                    }
                    else
                    {
                        destDir = string.Format("{0}\\{1}", current, childDir.Name);
                    }
                    list.Add(string.Format(".Set DestinationDir=\"{0}\"", destDir));
                    ListDirInDDF(childDir, list, destDir, ref totalSize);
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to access the file or directory.", e);
            }
        }
        /// <summary>
        /// Checks only the shape: four groups of 1 to 3 digits. Values over 255 still match.
        /// </summary>
        private static bool CheckIPAddressFormat(string IPAddress)
        {
            if (!Regex.IsMatch(IPAddress, @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$"))
            {
                return false;
            }
            return true;
        }

        public static string IPAddressToSort( System.Net.IPAddress ipAddr )
        {
            if (ipAddr == null)
            {
                return null;
            }
            byte[] barrIpAddress = ipAddr.GetAddressBytes();
            return string.Format("{0:d3}.{1:d3}.{2:d3}.{3:d3}", barrIpAddress[0], barrIpAddress[1], barrIpAddress[2], barrIpAddress[3]);
        }

        /// <summary>
        /// 現在取得している言語情報を返す
        /// </summary>
        public static string GetCurrentCulture()
        {
            String strOSLanguage = null;
            String strLocale = null;

            //OSから言語を取得
            GetOsLanguageCulture(ref strOSLanguage, ref strLocale);

            //デフォルトの言語を返す場合と、指定された言語情報を返す場合とで分岐
            CultureInfo ci = new CultureInfo(int.Parse(strLocale));
            if (GetParentCulture(ci) == 1)
            {
                return ci.LCID.ToString("D");
            }
            else
            {
                return strOSLanguage;
            }
        }

        /// <summary>
        /// OSの言語情報を取得する
        /// </summary>
        /// <param name="osLC">OSの言語コード</param>
        /// <param name="locale">ロケール</param>
        public static void GetOsLanguageCulture(ref string osLC, ref string locale)
        {
            ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                osLC = mo.Properties["OSLanguage"].Value.ToString();
                locale = mo.Properties["Locale"].Value.ToString();

                //16進数表記のロケール文字列を10進数に変換
                int intLocale = System.Convert.ToInt32(locale, 16);
                locale = intLocale.ToString();
            }
        }

        /// <summary>
        /// 文化名の親を取得、ロケールが中立文化の場合は、LCIDを返す
        /// </summary>
        /// <param name="culture">CultureInfo</param>
        /// <returns>中立文化のLCID</returns>
        public static int GetParentCulture(CultureInfo culture)
        {     
            if (culture.IsNeutralCulture)
            {
                return culture.LCID;
            }
            else
            {
                return GetParentCulture(culture.Parent); 
            }
        }

        /// <summary>
        /// SPPSオプションステータスを取得する
        /// </summary>
        public static int GetSppsOptionStatus()
        {
            const string SPPS_KEY_NAME = "SPPS";
            try
            {
                using (RegistryKey option_reg_key = GetServerOptionRegistryKey())
                {
                    // Returns 0 only when SPPS is the DWORD 1. A missing key or value, or any
                    // other value, gives -1.
                    int value = (int)option_reg_key.GetValue(SPPS_KEY_NAME);
                    if (value == 1)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// CultureInfoが中立文化の場合に、そのオブジェクトを返す
        /// </summary>
        /// <param name="cultureInfo">CultureInfo</param>
        /// <returns>CultureInfo</returns>
        public static CultureInfo GetNeutralCulture(CultureInfo cultureInfo)
        {
            if (cultureInfo.IsNeutralCulture)
            {
                return cultureInfo;
            }
            else
            {
                return GetNeutralCulture(cultureInfo.Parent);
            }
        }

        /// <summary>
        /// Keeps the names of entries that contain "=ON". "A=ON,B=OFF,C=ON" gives "A,C". Empty
        /// pieces are skipped and null input throws.
        /// </summary>
        public static string GetEnableOptions(string option)
        {
            string checkOption = "=ON";
            string[] separator = { "," };
            string[] splitStr = option.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            string enableOption = string.Empty;

            // 空文字の場合は空文字を返す。
            if(splitStr.Length == 0)
            {
                return string.Empty;
            }

            foreach(string opt in splitStr)
            {
                if(opt.Contains(checkOption))
                {
                    enableOption += ",";
                    enableOption += opt.Replace(checkOption, string.Empty);
                }
            }

            // 先頭の文字列が「,」の時削除
            if (!string.IsNullOrEmpty(enableOption) && enableOption.Length > 1)
            {
                enableOption = enableOption.Substring(1);
            }

            return enableOption;
        }

        /// <summary>
        /// Returns the text of the first OS element whose VALUE attribute equals buildOSVersion, or
        /// "" if none does. Load errors keep only their message.
        /// </summary>
        public static string GetUpdateSupportOS(string buildOSVersion)
        {
            string filePath = string.Format(@"{0}\{1}\Data\Database\{2}", GetManagerInstallDir(), "AmManager", "UpdateSupportOS.xml");

            try
            {
                // XMLから取得する
                XmlDocument xmld = new XmlDocument();
                xmld.XmlResolver = null;
                xmld.Load(filePath);

                XmlElement root = xmld.DocumentElement;
                XmlNodeList osNodeList = root.GetElementsByTagName("OS");

                for (int i = 0; i < osNodeList.Count; i++)
                {
                    string attrValue = ((XmlElement)osNodeList[i]).GetAttribute("VALUE");

                    // VALUE属性が一致するかを確認する。
                    if (attrValue == buildOSVersion)
                    {
                        return osNodeList[i].InnerText;
                    }
                }
                
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, e.Message);
            }
            return "";
        }
        
        /// <summary>
        /// Reads a certificate from the file and returns true only when it verifies (signature,
        /// chain to a trusted root, revocation) and its Issuer string equals the text of one of
        /// the Issuer nodes in DigitalSignature.xml. The comparison is case-sensitive.
        /// </summary>
        public static bool VerifyDigitalSignature(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, "filePath is empty.");
            }

            string dsXmlFile = string.Format(@"{0}\{1}\Data\Database\{2}", GetManagerInstallDir(), "AmManager", "DigitalSignature.xml");
            XmlDocument xmld = null;
            XmlNodeList selectedNodes = null;
            
            //証明書に格納された、本文の値
            const string xmlPath = @"FiScanner/VerifyDigitalSignature/Issuer";
            
            X509Certificate2 x509Cert = null;
            //証明書に格納された値（結果）格納場所
            string certParameter = null;
            if (!File.Exists(filePath))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.NoEntry, filePath + " is not found.");
            }
            try
            {
                x509Cert = new X509Certificate2();
                x509Cert.Import(filePath);
                //証明書にする
                certParameter = x509Cert.Issuer;
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess, "Failed to read a file " + filePath + ".", e);
            }
            // 証明書の検証
            if (!x509Cert.Verify())
            {
                return false;
            }

            if (!File.Exists(dsXmlFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, dsXmlFile + " is not found.");
            }
            try
            {
                xmld = new XmlDocument();
                xmld.XmlResolver = null;
                xmld.Load(dsXmlFile);
                //返却値配列
                selectedNodes = xmld.SelectNodes(xmlPath);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Environment, "Failed to read a file " + dsXmlFile + ".", e);
            }

            //チェック
            try
            {
                foreach (XmlNode node in selectedNodes)
                {
                    if (0 == string.Compare(certParameter, node.InnerText))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, string.Format("{0},{1} are error.", certParameter, selectedNodes.ToString()), e);
            }
            return false;
        }

        /// <summary>
        /// Dotted numeric comparison is tried first. If any part is not an int, it falls back to
        /// plain string comparison. Both branches below do the same thing.
        /// </summary>
        public static int CompareVersion(string newVL, string oldVL)
        {
            try
            {
                return CompareDotVersion(newVL, oldVL);
            }
            catch { }

            if (0 <= newVL.IndexOf('/'))
            {
                return newVL.CompareTo(oldVL);
            }
            else
            {
                return newVL.CompareTo(oldVL);
            }
        }

        /// <summary>
        /// Compares part by part as integers, so "1.10" is newer than "1.9" and returns 1. When the
        /// shared parts are equal, the longer version wins, so "1.2" against "1.2.0" returns -1. A
        /// non-numeric part throws FormatException.
        /// </summary>
        public static int CompareDotVersion(string newVL, string oldVL)
        {
            string[] new_cvers = newVL.Split('.');
            int new_len = new_cvers.Length;
            string[] old_cvers = oldVL.Split('.');
            int old_len = old_cvers.Length;

            int i;
            int num;

            //一番短い回数分で比較する
            num = (new_len < old_len) ? new_len : old_len;
            for (i = 0; i < num; i++)
            {
                int new_ver = int.Parse(new_cvers[i]);
                int old_ver = int.Parse(old_cvers[i]);
                if (new_ver < old_ver)
                {
                    return -1;
                }
                else if (old_ver < new_ver)
                {
                    return 1;
                }
            }
            if (new_len < old_len)
            {
                return -1;
            }
            else if (old_len < new_len)
            {
                return 1;
            }

            return 0;
        }

        public static bool CheckLDAPUserNameFormat(string ldapUserName)
        {
            if (string.IsNullOrEmpty(ldapUserName))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "ldapUserName is empty.");
            }

            if (ldapUserName.Length > 64)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is too long.", ldapUserName));
            }

            // The first character may not be @, ., :, ;, |, [, ], =, comma, +, *, ?, < > or a
            // quote. Later characters have the same ban except @ and the dot.
            if (!Regex.IsMatch(ldapUserName, @"^[^@.:;|[\]=,+*?<>""]([^[\]:;|=,+*?<>""]*)$"))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} has invalid format.", ldapUserName));
            }

            return true;
        }

        public static bool CheckNotSetLDAPUserName(string ldapUserName)
        {
            if (string.IsNullOrEmpty(ldapUserName))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, "ldapUserName is empty.");
            }

            if (ldapUserName.Length > 64)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.Format, string.Format("{0} is too long.", ldapUserName));
            }

            // "admin" is reserved, matched without regard to case and surrounding spaces.
            if (string.Compare(ldapUserName.Trim(), "admin", true) == 0)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue, string.Format("{0} has InvalidValue.", ldapUserName));
            }

            return true;
        }

        public static bool IsUpdateGroupSupported()
        {
            // Only the TELDANEX path is read here. The Pelvitia fallback used elsewhere is not
            // tried.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\TELDANEX\AriesManager\Server\CurrentVersion\Options");
            if (regKey == null)
            {
                return false;
            }

            try
            {
					int dashboard = (int)regKey.GetValue("Dashboard");

					if (dashboard == 1)
					{
						return true;
					}					
					else					
					{						
						return false;
					}
            }
            catch { }

            return false;
        }

        public static string ConvertToDots(uint longAddress)
        {
            int o1 = 0, o2 = 0, o3 = 0, o4 = 0;
            string s;

            try
            {
                s = System.Convert.ToString(longAddress, 2).PadLeft(32, '0');
                o1 = System.Convert.ToInt32(s.Substring(0, 8), 2);
                o2 = System.Convert.ToInt32(s.Substring(8, 8), 2);
                o3 = System.Convert.ToInt32(s.Substring(16, 8), 2);
                o4 = System.Convert.ToInt32(s.Substring(24, 8), 2);
            }
            catch
            {
                return longAddress.ToString();
            }

            return o1.ToString() + '.' + o2.ToString() + '.' + o3.ToString() + '.' + o4.ToString();
        }
        
        /// <summary>
        /// True only when ServerModel is the DWORD 1 under the TELDANEX key. A missing key or value
        /// gives false.
        /// </summary>
        public static bool IsModelN1800()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\TELDANEX\AriesManager\Server\CurrentVersion");
            if (regKey == null)
            {
                return false;
            }

            try
            {
                int dashboard = (int)regKey.GetValue("ServerModel");

                if (dashboard == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// The result comes from which registry entries can be read. Server present with Type 1
        /// means IncludeSQLServer. Type 2 means ExternalSQLServerInLocal if a DB install dir exists
        /// locally, otherwise ExternalSQLServerInRemote. A server whose Type cannot be read is
        /// OldEdition. DB server only is OnlySQLServerInstall. Neither is Unknown.
        /// </summary>
        public static CASInstallType GetCASInstallType()
        {
            CASInstallType retInstallType = CASInstallType.Unknown;

            try
            {
                string s = GetManagerInstallDir();

                try
                {
                    int SQLInstallType = GetSQLServerInstallType();

                    if (SQLInstallType == 1)
                    {
                        retInstallType = CASInstallType.IncludeSQLServer;
                    }
                    if (SQLInstallType == 2)
                    {
                        try
                        {
                            string ss = GetDBManagerInstallDir();
                            retInstallType = CASInstallType.ExternalSQLServerInLocal;
                        }
                        catch
                        {
                            retInstallType = CASInstallType.ExternalSQLServerInRemote;
                        }
                    }
                }
                catch
                {
                    retInstallType = CASInstallType.OldEdition;
                }
             }
            catch
            {
                try
                {
                    string ss = GetDBManagerInstallDir();
                    retInstallType = CASInstallType.OnlySQLServerInstall;
                }
                catch
                {
                    retInstallType = CASInstallType.Unknown;
                }
            }

            return retInstallType;
        }

        /// <summary>
        /// Returns the SQL instance name for the install type. Remote installs get an empty string
        /// and Unknown throws.
        /// </summary>
        public static string GetSQLServerConnectionString(CASInstallType installType)
        {
            string instalceName = "";
            switch(installType)
            {
                case CASInstallType.OldEdition:
                case CASInstallType.IncludeSQLServer:
                    instalceName = ".\\AmManager";
                    break;

                case CASInstallType.ExternalSQLServerInLocal:
                case CASInstallType.OnlySQLServerInstall:
                    instalceName = AMUtil.GetDBManagerInstanceName();
                    break;

                case CASInstallType.ExternalSQLServerInRemote:
                    instalceName = "";
                    break;

                default:
                    throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal, string.Format("Can not get instance name. installType={0}", installType));
            }

            return instalceName;
        }

        /// <summary>
        /// "HOST\INST" gives "MSSQL$INST". Empty input, or any text without exactly one backslash
        /// or with nothing after it, gives the default "MSSQLSERVER".
        /// </summary>
        public static string GetSQLServerServiceName(string instanceName)
        {
            string ServiceName = "";

            if (string.IsNullOrEmpty(instanceName))
            {
                ServiceName = "MSSQLSERVER";
            }
            else
            {
                string[] str = instanceName.Split(new char[] { '\\' });
                if (str.Length != 2)
                {
                    ServiceName = "MSSQLSERVER";
                }
                else if(string.IsNullOrEmpty(str[1]))
                {
                    ServiceName = "MSSQLSERVER";
                }
                else
                {
                    ServiceName = string.Format("MSSQL${0}", str[1]);
                }
            }

            return ServiceName;
        }

        /// <summary>
        /// The first row of CHK_SERIAL_HEADER_PAIR whose column-0 value starts the serial, ignoring
        /// case, has that prefix swapped for its column-1 value. Without a match the serial is
        /// returned unchanged.
        /// </summary>
        private static string ConvertToOldSerial(string currentSerialValue)
        {
            for (int i = 0; i < AMGeneric.CHK_SERIAL_HEADER_PAIR.GetLength(0); i++)
            {
                string currentHeader = AMGeneric.CHK_SERIAL_HEADER_PAIR[i, 0];
                if (currentSerialValue.StartsWith(currentHeader, true, null))
                {
                    currentSerialValue = currentSerialValue.Remove(0, currentHeader.Length);
                    currentSerialValue = string.Format("{0}{1}", AMGeneric.CHK_SERIAL_HEADER_PAIR[i, 1], currentSerialValue);
                    break;
                }
            }
            return currentSerialValue;
        }

        private static string ConvertToNewSerial(string oldSerialValue)
        {
            string retValue = oldSerialValue;
            if( oldSerialValue.Length <= 6 )
            {
                return retValue;
            }

            // The tail is the last five characters and the header is everything before it.
            // "1234567" splits into "12" and "34567". Only a header equal to a column-1 value is
            // replaced by its column-0 value.
            string extractSerialValue = oldSerialValue.Substring(oldSerialValue.Length - 6 + 1);
            string extractHeader = oldSerialValue.Substring(0, (oldSerialValue.Length - 6) + 1);

            for (int i = 0; i < AMGeneric.CHK_SERIAL_HEADER_PAIR.GetLength(0); i++)
            {
                string chkHeader = AMGeneric.CHK_SERIAL_HEADER_PAIR[i, 1];
                if( string.Compare(chkHeader, extractHeader) == 0)
                {
                    retValue = string.Format("{0}{1}", AMGeneric.CHK_SERIAL_HEADER_PAIR[i, 0], extractSerialValue);
                    break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Old format means 1 to 8 digits, optionally followed by one "(...)" suffix of letters and
        /// digits.
        /// </summary>
        public static bool IsOldScannerSerialNoFormat(string serialNo)
        {
            string regString = string.Format(@"^\d{{1,{0}}}(\([a-zA-Z0-9]+?\))?$", 8);
            return Regex.IsMatch(serialNo, regString);
        }

        /// <summary>
        /// New format means exactly 10 letters or digits, optionally followed by one "(...)"
        /// suffix.
        /// </summary>
        public static bool IsNewScannerSerialNoFormat(string serialNo)
        {
            string regString = string.Format(@"^[a-zA-Z0-9]{{{0}}}(\([a-zA-Z0-9]+?\))?$", 10);
            return Regex.IsMatch(serialNo, regString);
        }

        /// <summary>
        /// Only pads. A value already at or over TotalLength comes back unchanged.
        /// </summary>
        private static string ZeroPaddingSerial(string SerialNo, int TotalLength)
        {
            string retValue = SerialNo;
            for (int i = TotalLength - retValue.Length; i > 0; i--)
            {
                retValue = string.Format("0{0}", retValue);
            }

            return retValue;
        }

        /// <summary>
        /// "000" trims to an empty string.
        /// </summary>
        public static string ZeroTrimSerial(string SerialNo)
        {
            string retValue = Regex.Replace(SerialNo, "^0*", "");

            return retValue;
        }

        /// <summary>
        /// Only serials outside the old format lose a trailing "(...)" suffix.
        /// </summary>
        public static string CheckSerialFormat(string SerialNo)
        {
            if (!IsOldScannerSerialNoFormat(SerialNo))
            {
                return Regex.Replace(SerialNo, @"\(.+?\)$", "");
            }

            return SerialNo;
        }

        /// <summary>
        /// An old serial loses its suffix and is left-padded to 8 digits: "1234" becomes
        /// "00001234". A new serial keeps its last 6 characters, which have their header converted
        /// if they start with a letter, and is then padded to 8.
        /// </summary>
        public static string ToOlderSerialNoFormat(string SerialNo)
        {
            string retSerialValue = SerialNo;

            if (IsOldScannerSerialNoFormat(retSerialValue))
            {
                retSerialValue = Regex.Replace(retSerialValue, @"\(.+?\)$", "");
                retSerialValue = ZeroPaddingSerial(retSerialValue, 8);
            }
            else
            {
                int count = retSerialValue.Length - 6;
                retSerialValue = retSerialValue.Substring(count);

                // 先頭がアルファベット?
                // 例：A01234567へ変更
                if (Char.IsLetter(retSerialValue.ToUpper(), 0))
                {
                    retSerialValue = ConvertToOldSerial(retSerialValue);
                }

                retSerialValue = ZeroPaddingSerial(retSerialValue, 8);
            }

            return retSerialValue;
        }

        /// <summary>
        /// An old serial loses its suffix and leading zeros, is converted when longer than 6
        /// characters, and is padded back to 6. A new serial gives characters 4 to 9: "ABCD123456"
        /// becomes "123456".
        /// </summary>
        public static string ToNewerSerialNoFormat(string SerialNo)
        {
            string retSerialValue = SerialNo;

            if (IsOldScannerSerialNoFormat(retSerialValue))
            {
                retSerialValue = Regex.Replace(retSerialValue, @"\(.+?\)$", "");

                //パディングを削る
                retSerialValue = ZeroTrimSerial(retSerialValue);

                //アルファベットに変更するかチェックする
                if (retSerialValue.Length > 6)
                {
                    retSerialValue = ConvertToNewSerial(retSerialValue);
                }

                retSerialValue = ZeroPaddingSerial(retSerialValue, 6);
            }
            else
            {
                retSerialValue = retSerialValue.Substring(4, 6);
            }

            return retSerialValue;
        }


        /// <summary>
        /// ReleaseTypeをResourceID形式の文字列返却
        /// </summary>
        /// <param name="releaseType">ReleaseType</param>
        /// <returns>ResourceID</returns>
        public static string ReleaseType2ResourceID(int releaseType)
        {
            // 3 gives "ReleaseType_3". ResourceID2ReleaseType reverses this and throws if the
            // remainder is not an int.
            return string.Format("{0}{1}", "ReleaseType_", releaseType);
        }

        /// <summary>
        /// ResourceIDをReleaseTypeに変換
        /// </summary>
        /// <param name="resourceID">ResourceID</param>
        /// <returns>ReleaseType</returns>
        public static int ResourceID2ReleaseType(string resourceID)
        {
            string num = resourceID.Replace("ReleaseType_", "");
            int releaseType = int.Parse(num);
            return releaseType;
        }

        /// <summary>
        /// MessageBoxをRightToLeftリーディング対応するためのメソッド
        /// </summary>
        /// <param name="message">表示文字列</param>
        /// <param name="messageBoxTitle">問い合わせウィンドウのキャプション</param>
        /// <param name="buttons">問い合わせウィンドウのボタンの種類</param>
        /// <param name="icon">問い合わせウィンドウのアイコン</param>
        public static DialogResult ShowLocalizedMessageBox(string message, string messageBoxTitle,
                                                            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;

            return ShowLocalizedMessageBox(message, messageBoxTitle,
                                            buttons, icon, defaultButton);
        }

        /// <summary>
        /// MessageBoxをRightToLeftリーディング対応するためのメソッド
        /// </summary>
        /// <param name="message">表示文字列</param>
        /// <param name="messageBoxTitle">問い合わせウィンドウのキャプション</param>
        /// <param name="buttons">問い合わせウィンドウのボタンの種類</param>
        /// <param name="icon">問い合わせウィンドウのアイコン</param>
        /// <param name="defaultButton">問い合わせウィンドウの規定のボタン</param>
        public static DialogResult ShowLocalizedMessageBox(string message, string messageBoxTitle,
                            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                return MessageBox.Show(message, messageBoxTitle,
                            buttons, icon, defaultButton,
                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            else
            {
                return MessageBox.Show(message, messageBoxTitle,
                            buttons, icon, defaultButton);
            }
        }

         /// <summary>
        /// MessageBoxをRightToLeftリーディング対応するためのメソッド
        /// </summary>
        /// <param name="owner">親フォーム</param>
        /// <param name="message">表示文字列</param>
        /// <param name="messageBoxTitle">問い合わせウィンドウのキャプション</param>
        /// <param name="buttons">問い合わせウィンドウのボタンの種類</param>
        /// <param name="icon">問い合わせウィンドウのアイコン</param>
        public static DialogResult ShowLocalizedMessageBox(IWin32Window owner, string message, string messageBoxTitle,
                                                            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;

            return ShowLocalizedMessageBox(owner, message, messageBoxTitle,
                                            buttons, icon, defaultButton);
        }

        /// <summary>
        /// MessageBoxをRightToLeftリーディング対応するためのメソッド
        /// </summary>
        /// <param name="owner">親フォーム</param>
        /// <param name="message">表示文字列</param>
        /// <param name="messageBoxTitle">問い合わせウィンドウのキャプション</param>
        /// <param name="buttons">問い合わせウィンドウのボタンの種類</param>
        /// <param name="icon">問い合わせウィンドウのアイコン</param>
        /// <param name="defaultButton">問い合わせウィンドウの規定のボタン</param>
        public static DialogResult ShowLocalizedMessageBox(IWin32Window owner, string message, string messageBoxTitle,
                            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                return MessageBox.Show(owner, message, messageBoxTitle,
                            buttons, icon, defaultButton,
                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            else
            {
                return MessageBox.Show(owner, message, messageBoxTitle,
                            buttons, icon, defaultButton);
            }
        }

        /// <summary>
        /// 現在のカルチャーがサウジアラビアかを返す。
        /// </summary>
        /// <returns>サウジアラビアカルチャー：true、その他カルチャー：false</returns>
        public static bool IsHijra()
        {
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "ar-SA")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 現在のカルチャーがタイかを返す
        /// </summary>
        /// <returns>タイカルチャー：true、その他カルチャー：false</returns>
        public static bool IsBuddhist()
        {
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name == "th-TH")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 別プロセス起動の末、プロセスから標準出力から実行結果を得る。
        /// </summary>
        /// <param name="createCmd">プロセス起動に必要な呼び出しコマンド</param>
        /// <param name="executeDir">プロセスのカレントディレクトリ</param>
        /// <param name="stdoutStr">プロセスからの出力する文字列格納用</param>
        /// <returns>プロセスの終了コード</returns>
        public static int Win32ExecProcess(string createCmd, string executeDir, out string stdoutStr)
        {
            int exitCode = -1;

            STARTUPINFO si = new STARTUPINFO();
            PROCESS_INFORMATION pi = new PROCESS_INFORMATION();

            stdoutStr = null;

            IntPtr readHandle = IntPtr.Zero;
            IntPtr writeHandle = IntPtr.Zero;

            unsafe
            {
                try
                {
                    const uint STARTF_FORCEOFFFEEDBACK = 0x00000080;
                    const uint STARTF_USESTDHANDLES = 0x00000100;
                    const uint NORMAL_PRIORITY_CLASS = 0x00000020;
                    const uint CREATE_NO_WINDOW = 0x08000000;
                    const UInt32 INFINITE = 0xFFFFFFFF;

                    // パイプ作成
                    SECURITY_ATTRIBUTES sa = new SECURITY_ATTRIBUTES();
                    sa.nLength = (uint)Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));
                    sa.bInheritHandle = true;
                    // The pipe handles are marked inheritable so the child can write into the
                    // pipe. Only the write end is handed over, through hStdOutput. Standard input
                    // and standard error stay zero in STARTUPINFO.
                    bool ret = Win32CreatePipe(ref readHandle, ref writeHandle, ref sa, 0);
                    if (ret == false)
                    {
                        return Int32.MaxValue;
                    }

                    // プロセス作成
                    si.cb = (uint)Marshal.SizeOf(typeof(STARTUPINFO));
                    si.dwFlags = si.dwFlags | STARTF_FORCEOFFFEEDBACK | STARTF_USESTDHANDLES;
                    si.hStdOutput = writeHandle;
                    // The command line goes through CreateProcess with no application name, so its
                    // first token names the program and Windows searches for it. Handle
                    // inheritance must be true, or the child never receives the pipe's write end
                    // as its standard output.
                    ret = Win32CreateProcess(
                        null, // executable filename
                        createCmd, // parameters
                        IntPtr.Zero, // default security attributes
                        IntPtr.Zero, // default thread attributes
                        true, // inherit handles
                        NORMAL_PRIORITY_CLASS | CREATE_NO_WINDOW, // creation flags
                        IntPtr.Zero, // default environment variables
                        executeDir, // default current directory
                        ref si,
                        ref pi
                    );
                    if (ret == false)
                    {
                        return Int32.MaxValue;
                    }

                    // 親プロセス側の書き込みハンドルを閉じる
                    Win32CloseHandle(writeHandle);
                    writeHandle = IntPtr.Zero;

                    // パイプからデータ読み込み
                    const UInt32 BUFF_SIZE = 4096;
                    Int32 readSize;
                    sbyte* buff = stackalloc sbyte[(int)BUFF_SIZE];
                    stdoutStr = "";
                    // The pipe is drained before the wait for the child's exit, so a child that
                    // writes more than the pipe holds is not left blocked. Output is read in
                    // 4096-byte chunks and decoded with the system ANSI code page. The loop ends
                    // when ReadFile fails or returns zero bytes, which happens once no writer is
                    // left.
                    do
                    {
                        ret = Win32ReadFile(readHandle, buff, (int)BUFF_SIZE, &readSize, 0);
                        if (readSize > 0)
                        {
                            stdoutStr += new string(buff, 0, (int)readSize, System.Text.Encoding.Default);
                        }
                    } while (ret == true && readSize > 0);

                    // プロセス終了待ち
                    Win32WaitForSingleObject(pi.hProcess, INFINITE);

                    // リターンコード取得
                    uint retCode = 0;
                    Win32GetExitCodeProcess(pi.hProcess, ref retCode);
                    exitCode = (int)retCode;
                }
                catch
                {
                    exitCode = Int32.MaxValue;
                }
                finally
                {
                    // ハンドルのクローズ
                    if (pi.hThread != IntPtr.Zero)
                    {
                        Win32CloseHandle(pi.hThread);
                    }

                    if (pi.hProcess != IntPtr.Zero)
                    {
                        Win32CloseHandle(pi.hProcess);
                    }

                    if (readHandle != IntPtr.Zero)
                    {
                        Win32CloseHandle(readHandle);
                    }

                    if (writeHandle != IntPtr.Zero)
                    {
                        Win32CloseHandle(writeHandle);
                    }
                }
            }

            return exitCode;
        }
    }
}
