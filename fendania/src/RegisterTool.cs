/*
 * Reads, writes and deletes string values under HKEY_CURRENT_USER\SOFTWARE, and reads one value
 * from the 64-bit view of HKEY_LOCAL_MACHINE. Each method opens and disposes its own key, so no
 * state is shared and the calls can come in any order.
 */
using Microsoft.Win32;
using System;

namespace fendania
{
   internal class RegisterTool
    {
        /// <summary>
        /// 读取注册表
        /// </summary>
        public string RegReadUsera(string foldername, string keyName)
        {
            string regKey = @"SOFTWARE\" + foldername;
            using RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey);
            if (rk == null)
                return null;
            // A missing value gives null, and a non-string value such as a DWORD comes back as its
            // ToString text.
            string keyValue = rk.GetValue(keyName)?.ToString();
            return keyValue;
        }
        /// <summary>
        /// 读取注册表
        /// </summary>
        public string RegReadUser(string foldername, string keyName)
        {
            string Result = "";
            string keyValue = "";
            string regKey = @"SOFTWARE\" + foldername;
            using RegistryKey rk = Registry.CurrentUser.OpenSubKey(regKey);
            if (rk == null)
                return Result;
            if(rk != null)
            {
                // The cast throws InvalidCastException for a non-string value. A missing value
                // yields null, which becomes an empty result below.
                keyValue=(string)rk.GetValue(keyName);
                if(keyValue != null)
                {
                    Result = keyValue;
                }
                else
                {
                    Result = "";
                }
            }
            return Result;
        }
        /// <summary>
        /// 删除注册表
        /// </summary>
        public bool RegDeleteUser(string foldername, string keyName)
        {
            bool Result = false;
            string regKey = @"SOFTWARE\" + foldername;
            try
            {
                // keyName is not used, so the whole subkey is removed. DeleteSubKey throws if the
                // key is missing or has child keys, and the method then returns false.
                Registry.CurrentUser.DeleteSubKey(regKey);
                Result = true; 
            }
            catch (Exception)
            {
                Result = false;
            }
            return Result;
        }
        /// <summary>
        /// 读取本地注册表
        /// </summary>
        public string RegReadLocal(string foldername, string keyName)
        {
            string Result = "";
            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // foldername is the full path under HKEY_LOCAL_MACHINE, with no SOFTWARE prefix
                // added. A missing subkey leaves the empty result, while a missing value returns
                // null.
                using (RegistryKey skey = rk.OpenSubKey(foldername))
                {
                    if (skey != null)
                        Result = (string)skey.GetValue(keyName);
                }
            }
            return Result;
        }
        /// <summary>
        /// 修改注册表
        /// </summary>
        public void WriteUserReg(string foldername, string keyName, string keyvalue)
        {
            string regKey = @"SOFTWARE\" + foldername;
            using RegistryKey rk=Registry.CurrentUser.CreateSubKey(regKey);
            if (rk == null)
                return;

            // CreateSubKey opens the key or creates it along with any missing parents, so this
            // write works on first use and stores the value as a string.
            rk.SetValue(keyName, keyvalue);
        }
    }
}
