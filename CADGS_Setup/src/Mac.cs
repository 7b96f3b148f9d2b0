/*
 * Collects machine identifiers used to bind a licence: the MAC of the local IPv4 address through
 * an ARP request, the Windows OS serial number through WMI, the MAC of the first active adapter,
 * and a new GUID. GetMacAddress passes GetLocalIP into GetMacUsingARP. If any step throws, it
 * falls back to the computer name, so callers get a string instead of an exception.
 */
using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CADGS_Setup
{
    class Mac
    {


        /// <summary>
        /// Native ARP request; returns 0 on success and sets PhyAddrLen to the number of bytes
        /// written.
        /// </summary>
        [DllImport("iphlpapi.dll", ExactSpelling = true)]
        public static extern int SendARP(int DestIP, int SrcIP, byte[] pMacAddr, ref uint PhyAddrLen);

        public static string GetMacUsingARP(string IPAddr)
        {
            IPAddress IP = IPAddress.Parse(IPAddr);
            byte[] macAddr = new byte[6];
            uint macAddrLen = (uint)macAddr.Length;

            // IPAddress.Address gives the IPv4 address as the integer SendARP takes; a nonzero
            // result becomes an exception.
            if (SendARP((int)IP.Address, 0, macAddr, ref macAddrLen) != 0)
                throw new Exception("ARP command failed");

            // Only the reported length is formatted, so six bytes become six lowercase two-digit
            // hex pairs joined by colons.
            string[] str = new string[(int)macAddrLen];
            for (int i = 0; i < macAddrLen; i++)
                str[i] = macAddr[i].ToString("x2");

            return string.Join(":", str);
        }

        /// <summary>
        /// 물리 어댑터의 맥주소를 조회 
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress3()
        {
            string macAddresses = string.Empty;
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nics)
            {
                // Only the first adapter that is up is used, and its address has no separators;
                // the result is empty when no adapter is up.
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    macAddresses += adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return macAddresses;
        }
        public static string GetMacAddress()
        {
            string rMac = "";
            try
            {
                rMac = GetMacUsingARP(GetLocalIP());
            }
            catch (Exception e) { rMac = SystemInformation.ComputerName; }
            return rMac;
        }

        public static string GetLocalIP()
        {
            IPHostEntry Host = Dns.GetHostEntry(Dns.GetHostName());
            string ret = string.Empty;

            // Takes the first IPv4 address of the host. If there is none, the empty result makes
            // IPAddress.Parse throw in GetMacUsingARP, which triggers the fallback.
            for (int i = 0; i < Host.AddressList.Length; i++)
                if (Host.AddressList[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    ret = Host.AddressList[i].ToString();
                    break;
                }

            return ret;
        }

        public static string GetgUID_()
        {
            string sRet = "";
            try
            {
                sRet = Guid.NewGuid().ToString();
            }
            catch (Exception e) { }
            return sRet;
        }
        public static string GetOsID()
        {
            string sRet = "";
            try
            {
                ManagementObjectSearcher searcher = new
                    System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                // Keeps the serial of the first OS entry longer than 10 characters, otherwise the
                // last one read; a WMI failure leaves an empty string.
                foreach (ManagementObject wmi in searcher.Get())
                {
                    sRet = wmi["SerialNumber"].ToString();
                    if (sRet.Length > 10) break;
                }
            }
            catch (Exception e) { }
            return sRet;
        }
    }
}
