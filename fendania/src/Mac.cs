/*
 * Static helpers that produce machine identifiers: a MAC address from an ARP request to the local
 * IPv4 address, the physical address of the first active adapter, a fresh GUID, and the Windows OS
 * serial number from WMI. Login.dtCheck uses GetOsID to tie the licence to one machine.
 * GetMacAddress, GetgUID_ and GetOsID catch their failures and return a fallback value instead of
 * throwing, while GetMacUsingARP throws when ARP fails.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace fendania
{
    class Mac
    {
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(Int32 DestIP, Int32 SrcIP, [Out] byte[] pMacAddr, ref UInt32 PhyAddrLen);

        /// <summary>
        /// Resolves IPAddr with the Win32 SendARP call and formats the returned bytes as lowercase
        /// hex pairs joined by colons. Any nonzero return throws. Only IPv4 works, because
        /// IPAddress.Address is the 32-bit form.
        /// </summary>
        public static string GetMacUsingARP(string IPAddr)
        {
            IPAddress IP = IPAddress.Parse(IPAddr);
            byte[] macAddr = new byte[6];
            UInt32 macAddrLen = (uint)macAddr.Length;

            if (SendARP((Int32)IP.Address, 0, macAddr, ref macAddrLen) != 0)
            {
                throw new Exception("ARP command failed");
            }

            // SendARP sets macAddrLen to the number of bytes it actually wrote, so the result has
            // that many pairs, for example six pairs such as "0a:1b:...".
            string[] str = new string[(int)macAddrLen];
            for (int i = 0; i < macAddrLen; i++)
            {
                str[i] = macAddr[i].ToString("x2");
            }
            return string.Join(":", str);
        }

        /// <summary>
        /// Uses only the first interface that is Up, formatted by PhysicalAddress.ToString as hex
        /// with no separators; returns empty when no interface is Up.
        /// </summary>
        public static string GetMacAddress3()
        {
            string physicalAddress = string.Empty;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up)
                {
                    physicalAddress += nic.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return physicalAddress;
        }
        /// <summary>
        /// Falls back to the computer name when ARP fails, and also when GetLocalIP finds no IPv4
        /// address and parsing its empty result throws.
        /// </summary>
        public static string GetMacAddress()
        {
            string tmpKeys = "";
            try
            {
                tmpKeys = GetMacUsingARP(GetLocalIP());
            }
            catch (Exception)
            {
                tmpKeys = System.Windows.Forms.SystemInformation.ComputerName;
            }
            return tmpKeys;
        }
        //PC의 IP Address
        public static string GetLocalIP()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            string localIP = string.Empty;
            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = host.AddressList[i].ToString();
                    break;
                }
            }
            return localIP;

        }
        public static string GetgUID_()
        {
            string tmpKeys = "";
            try
            {
                tmpKeys = Guid.NewGuid().ToString();
            }
            catch (Exception)
            {
            }
            return tmpKeys;
        }


        /// <summary>
        /// Keeps the SerialNumber of the first Win32_OperatingSystem object longer than 10
        /// characters, otherwise the last one read; returns empty when the query fails before any
        /// value is read.
        /// </summary>
        public static string GetOsID()
        {
            string tmpKeys = "";
            try
            {
                System.Management.ManagementObjectSearcher moSearcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                foreach (System.Management.ManagementObject mo in moSearcher.Get())
                {
                    tmpKeys = (string)mo["SerialNumber"];
                    if (tmpKeys.Length > 10)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return tmpKeys;
        }
    }
}
