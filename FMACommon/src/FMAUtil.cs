/*
 * Static helpers that validate IPv4 addresses and host names, and read, write, delete and probe
 * entries under HKEY_LOCAL_MACHINE. CheckIPAddressFormat decides whether a string looks like a
 * dotted address; CheckIPAddressRange must run after it and tests the numeric range; IPAdrDelZero
 * strips leading zeros from each part. Every registry helper opens its subkey while holding the
 * shared registryLock and closes it in finally, so no key handle outlives a call. Failures to open
 * a key for writing or deleting surface as FMAException.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Security;
using System.Net.NetworkInformation;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// ライブラリクラス
    /// </summary>
    internal class FMAUtil
    {
        // Mono's file registry loses values of a key that another thread closes meanwhile:
        // the service's threads use it one at a time.
        private static readonly object registryLock = new object();

        // --- IP ADDRESS LIMIT RANGE ---
        private enum SetIpNumbers : long
        {
            IP_000000000000 = 000000000000,
            IP_001000000001 = 001000000001,
            IP_126255255254 = 126255255254,
            IP_128000000001 = 128000000001,
            IP_191255255254 = 191255255254,
            IP_192000000001 = 192000000001,
            IP_223255255254 = 223255255254,
        }

        /// <summary>
        /// constructor
        /// </summary>
        private FMAUtil()
        {

        }

        /// <summary>
        /// IPアドレスのフォーマット判定処理メソッド
        /// </summary>
        /// <param name="IpAddress">IP アドレス</param>
        /// <returns>IPアドレスの場合はTrue、ホスト名の場合はFalseを返す</returns>
        public static bool CheckIPAddressFormat(string IpAddress)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");
            try
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(IpAddress,
                    @"^[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}$") == false)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Parameter is HostName.");
                    return false;
                }
                else
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Parameter is IP Address.");
                    return true;
                }
            }
            finally
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");                
            }
        }

        /// <summary>
        /// IPアドレスのゼロサプレス処理メソッド
        /// </summary>
        /// <param name="IpAddress">IP アドレス</param>
        /// <returns>ゼロサプレスしたIPアドレスを返す</returns>
        public static string IPAdrDelZero(string IpAddress)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            String getDelZeroIp = null;

            // IPアドレスを分解する
            int ipNum1 = int.Parse(IpAddress.Split('.')[0]);
            int ipNum2 = int.Parse(IpAddress.Split('.')[1]);
            int ipNum3 = int.Parse(IpAddress.Split('.')[2]);
            int ipNum4 = int.Parse(IpAddress.Split('.')[3]);

            getDelZeroIp = ipNum1.ToString() + "." 
                         + ipNum2.ToString() + "."
                         + ipNum3.ToString() + "."
                         + ipNum4.ToString();

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            
            return (getDelZeroIp);
        }

        /// <summary>
        /// IPアドレスの範囲判定処理メソッド
        /// CheckIPAddressFormatメソッドによりフォーマットのチェックを実施後に
        /// コールすること
        /// </summary>
        /// <param name="IpAddress">IP アドレス</param>
        /// <returns>設定可能範囲であればTrue、範囲外であればFalseを返す</returns>
        public static bool CheckIPAddressRange(string IpAddress)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");
            
            int ipChkNum;
            long ipNum = 0;
            String IpNumFmt = "";

            try
            {
                // 分割IPアドレスの数値を判定する
                if (IpAddress.Split('.').Length == 4)
                {
                    for (ipChkNum = 0; ipChkNum < IpAddress.Split('.').Length; ipChkNum++)
                    {
                        // An empty part comes from input like 1..2.3; it is rejected here before
                        // int.Parse would throw on it.
                        if (IpAddress.Split('.')[ipChkNum] == "")
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Splited IP Address was Empty.");
                            return false;
                        }
                        // Non-digit parts make int.Parse throw FormatException, which propagates
                        // after the finally logs End; negatives such as -1 parse and are rejected
                        // here.
                        if (int.Parse(IpAddress.Split('.')[ipChkNum]) < 0)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                                String.Format("Splited IP Address was out of range. SplitIpNUm={0}", IpAddress.Split('.')[ipChkNum]));
                            return false;
                        }
                        if (int.Parse(IpAddress.Split('.')[ipChkNum]) > 255)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                                String.Format("Splited IP Address was out of range. SplitIpNUm={0}", IpAddress.Split('.')[ipChkNum]));
                            return false;
                        }

                        // 分割したIPアドレスを3ケタ0サプレスする
                        IpNumFmt += String.Format("{0:D3}", int.Parse(IpAddress.Split('.')[ipChkNum]));
                    }

                    // 判定用IPアドレスを数値に返還する
                    ipNum = Int64.Parse(IpNumFmt);

                    if (ipNum.Equals((long)SetIpNumbers.IP_000000000000))
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                            String.Format("IP Address was [0.0.0.0]. IPAddress={0}", IpNumFmt));
                        return false;
                    }
                    else if ((long)SetIpNumbers.IP_001000000001 <= ipNum &&
                             ipNum <= (long)SetIpNumbers.IP_126255255254)
                    {
                        // IPアドレス範囲内
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info,
                            String.Format("IP Address is Valid. IPAddress={0}", IpNumFmt));
                        return true;
                    }
                    else if ((long)SetIpNumbers.IP_128000000001 <= ipNum && 
                             ipNum <= (long)SetIpNumbers.IP_191255255254)
                    {
                        // IPアドレス範囲内
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info,
                            String.Format("IP Address is Valid. IPAddress={0}", IpNumFmt));
                        return true;
                    }
                    else if ((long)SetIpNumbers.IP_192000000001 <= ipNum &&
                             ipNum <= (long)SetIpNumbers.IP_223255255254)
                    {
                        // IPアドレス範囲内
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info,
                            String.Format("IP Address is Valid. IPAddress={0}", IpNumFmt));
                        return true;
                    }
                }

                // IPアドレス範囲外
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                    String.Format("IP Address was out of range. IPAddress={0}",IpNumFmt));
                // Reached when there are not exactly four parts, in which case IpNumFmt is still
                // empty, or when the number misses every span.
                return false;
            }
            finally
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
        }

        /// <summary>
        /// ホスト名のフォーマット判定処理メソッド
        /// </summary>
        /// <param name="HostName">ホスト名</param>
        /// <returns>ホスト名フォーマットであればTrue、フォーマット外であればFalse</returns>
        public static bool CheckHostNameFormat(string HostName)
        {
            // All-digit names are rejected first; ^[0-9]*$ also matches the empty string, so an
            // empty host name returns false here.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            //-----------------------------
            // 数字のみの場合
            //-----------------------------
            if (Regex.IsMatch(HostName, @"^[0-9]*$"))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                    String.Format("Host name was only number. HostName={0}", HostName));
                return false;
            }

            //-----------------------------
            // パターンマッチ
            //-----------------------------
            if (Regex.IsMatch(HostName, @"^(([0-9A-Za-z-]{1,63}\.)+)(([0-9A-Za-z_-]{1,63}\.)*)([a-zA-Z]{1,63})$") == false
                && Regex.IsMatch(HostName, @"^[a-zA-Z0-9]([a-zA-Z0-9-]*)$") == false
                )
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                    String.Format("Parameter was not Host Name. HostName={0}", HostName));
                return false;
            }

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            return true;
        }

        /// <summary>
        /// レジストリ読込処理メソッド
        /// </summary>
        /// <param name="OpenSubKey">レジストリOpen対象のサブキー</param>
        /// <param name="OpenKeyName">レジストリKey名</param>
        /// <returns>レジストリKey値</returns>
        public static string GetHKLMRegValue(string OpenSubKey, string OpenKeyName)
        {
            RegistryKey regkey = null;

            // The lock covers the whole try, including Close in finally, so no other helper here
            // opens or closes a key meanwhile.
            lock (registryLock)
            try
            {
                string rv = null;

                // OpenSubKeyメソッドに渡すサブキー名(サブツリー)は、
                // HKEY_LOCAL_MACHINEからの相対パス
                regkey = Registry.LocalMachine.OpenSubKey(OpenSubKey, false);
                // A missing subkey returns null without logging or throwing, the same result as a
                // missing value.
                if (regkey == null)
                {
                    return null;
                }

                // A missing value yields null, but a value of another type, such as a DWORD, makes
                // this cast throw InvalidCastException.
                rv = (string)regkey.GetValue(OpenKeyName);
                return rv;
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                }
            }
        }

        /// <summary>
        /// レジストリ書込処理メソッド
        /// </summary>
        /// <param name="OpenSubKey">レジストリOpen対象のサブキー</param>
        /// <param name="WriteKeyName">書込対象のレジストリKey名</param>
        /// <param name="WriteValue">書込対象のレジストリKey値</param>
        public static void SetHKLMRegValue(string OpenSubKey, string WriteKeyName, string WriteValue)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");
            
            RegistryKey regkey = null;
            lock (registryLock)
            try
            {
                // OpenSubKeyメソッドに渡すサブキー名(サブツリー)は、
                // HKEY_LOCAL_MACHINEからの相対パス
                regkey = Registry.LocalMachine.OpenSubKey(OpenSubKey, true);
                // Opened writable; null means the subkey does not exist, and this method does not
                // create it.
                if (regkey == null)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                            String.Format("Failed to open Registry sub key. OpenSubKey={0},WriteKeyName={1},WriteValue={2}",
                                          OpenSubKey, WriteKeyName, WriteValue));
                    // Thrown inside the try but not a SecurityException, so it passes the catch
                    // below and only finally runs.
                    throw new FMAException(FMAExceptionType.Error,
                                           FMAExceptionCause.Internal,
                                           "Failed to open Registry sub key");
                }

                // A string argument is stored as a string value, created or replaced.
                regkey.SetValue(WriteKeyName, WriteValue);
            }
            catch (SecurityException)
            {
                // Only SecurityException is translated; other exceptions, such as
                // UnauthorizedAccessException from SetValue, propagate as they are.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                        String.Format("Failed to open Registry sub key. OpenSubKey={0},WriteKeyName={1},WriteValue={2}",
                                      OpenSubKey, WriteKeyName, WriteValue));
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal,
                                       "Failed to open Registry sub key");
            }
            finally
            {
                // Closes the key and logs End on every path, including after the throws above.
                if (regkey != null)
                {
                    regkey.Close();
                }

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
        }

        /// <summary>
        /// レジストリ削除処理メソッド
        /// </summary>
        /// <param name="OpenSubKey">レジストリOpen対象のサブキー</param>
        /// <param name="DeleteKeyName">削除対象のレジストリKey名</param>
        public static void DeleteHKLMRegValue(string OpenSubKey, string DeleteKeyName)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            RegistryKey regkey = null;
            lock (registryLock)
            try
            {
                // OpenSubKeyメソッドに渡すサブキー名(サブツリー)は、
                // HKEY_LOCAL_MACHINEからの相対パス
                regkey = Registry.LocalMachine.OpenSubKey(OpenSubKey, true);
                if (regkey == null)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                            String.Format("Failed to open Registry sub key. OpenSubKey={0},DeleteKeyName={1}",
                                          OpenSubKey, DeleteKeyName));
                    throw new FMAException(FMAExceptionType.Error,
                                           FMAExceptionCause.Internal,
                                           "Failed to open Registry sub key");
                }

                // With one argument DeleteValue throws ArgumentException for an absent value; a
                // null DeleteKeyName raises ArgumentNullException, a subclass, so the catch below
                // absorbs it as well.
                regkey.DeleteValue(DeleteKeyName);
            }
            catch (ArgumentException)
            {
                // レジストリ削除処理で、対象となる値がレジストリに存在しない場合
                // 削除処理をスキップする
            }
            catch (SecurityException)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                        String.Format("Failed to open Registry sub key. OpenSubKey={0},DeleteKeyName={1}",
                                      OpenSubKey, DeleteKeyName));
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal,
                                       "Failed to open Registry sub key");
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                }

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
        }

        /// <summary>
        /// レジストリ Key存在確認処理メソッド
        /// </summary>
        /// <param name="checkSubKey">レジストリKey名</param>
        /// <returns>True:存在する / False:存在しない</returns>
        public static bool IsExistHKLMRegKey(string checkSubKey)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");
            
            RegistryKey regkey = null;

            lock (registryLock)
            try
            {
                // OpenSubKeyメソッドに渡すサブキー名(サブツリー)は、
                // HKEY_LOCAL_MACHINEからの相対パス
                regkey = Registry.LocalMachine.OpenSubKey(checkSubKey,false);
                // Only the subkey's existence is tested; it is opened read-only and closed again
                // in finally.
                if (regkey == null)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End(false)");                    
                    return false;
                }

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End(true)");
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a SecurityException for a key the process cannot read,
                // becomes FMAException, so callers never get false for an unreadable key.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error,
                        String.Format("Failed to open Registry sub key. checkSubKey={0}, Exception={1}",
                                      checkSubKey, ex.ToString()));
                                      
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal,
                                       "Failed to open Registry sub key");
            }
            finally
            {
                if (regkey != null)
                {
                    regkey.Close();
                }
            }

        }
    }
}
