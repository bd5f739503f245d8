using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// AgentのNIC情報(接続中の最初のIPv4ネットワークアダプタ)
    /// </summary>
    internal class FMNICInfo
    {
        /// <summary>IPアドレス(取得できない場合は空)</summary>
        public string IPAdd = string.Empty;
        /// <summary>サブネットマスク</summary>
        public string Subnet = string.Empty;
        /// <summary>MACアドレス(xx:xx:xx:xx:xx:xx)</summary>
        public string MACAdd = string.Empty;

        /// <summary>
        /// NIC情報を取得します。
        /// </summary>
        public void GetNicInfo(AMTrace trace)
        {
            // The first adapter in the enumeration order that passes both filters wins. The other
            // adapters are never reported.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                // An adapter that is up but has only IPv6 addresses passes this check and is then
                // skipped by the inner loop.
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation addr in nic.GetIPProperties().UnicastAddresses)
                {
                    if (addr.Address.AddressFamily != AddressFamily.InterNetwork)
                    {
                        continue;
                    }
                    this.IPAdd = addr.Address.ToString();
                    this.Subnet = addr.IPv4Mask.ToString();
                    // For example, bytes 00 1A 2B 3C 4D 5E become "00:1A:2B:3C:4D:5E" in uppercase
                    // hex. An adapter with no physical address gives an empty string.
                    this.MACAdd = BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':');
                    trace.Info("FMNICInfo.GetNicInfo", string.Format("IP={0}, Subnet={1}, MAC={2}", this.IPAdd, this.Subnet, this.MACAdd));
                    return;
                }
            }
            // The fields keep their earlier values, which are empty on a new instance. The trace
            // must not be null here or above.
            trace.Error("FMNICInfo.GetNicInfo", "No connected network adapter.");
        }
    }
}
