/*
 * Reads, writes and deletes string values under SOFTWARE\<folder> in the current user's registry
 * hive, and reads one value from the 64-bit local machine view. Reads return an empty string
 * rather than null when a key or value is missing.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace CADGS_Setup
{
    //레지스트리를 읽어 오기 위해 만들어진 tool 
    class RegisterTool
    {
        /// <summary>
        /// A missing value makes ToString throw, and the catch turns that into an empty string.
        /// </summary>
        public string RegReadUsera(string foldername, string keyName)
        {
            string sValue_ = "";
            try
            {
                string sAppRegKey = @"SOFTWARE\" + foldername;
                using RegistryKey oAppRegKey = Registry.CurrentUser.OpenSubKey(sAppRegKey);
                if (oAppRegKey == null)
                {
                    sValue_ = "";
                    return sValue_;
                }
                sValue_ = oAppRegKey.GetValue(keyName).ToString();

            }
            catch (Exception e) { sValue_ = ""; }

            return sValue_;
        }

        /// <summary>
        /// The cast to string means a non-string value such as a DWORD throws to the caller. NUL
        /// characters are removed and surrounding whitespace is trimmed.
        /// </summary>
        public string RegReadUser(string foldername, string keyName)
        {
            string sValue_ = "";
            string sValue = "";

            string sAppRegKey;

            sAppRegKey = @"SOFTWARE\" + foldername;
            using RegistryKey oAppRegKey = Registry.CurrentUser.OpenSubKey(sAppRegKey);

            if (oAppRegKey == null)
            {
                return sValue_;
            }

            if (oAppRegKey != null)
            {
                sValue = (string)oAppRegKey.GetValue(keyName);
                if (sValue != null)
                {
                    sValue_ = sValue;
                }
                else { sValue_ = ""; }
            }
            sValue_ = sValue_.Replace("\0", string.Empty);
            return sValue_.Trim();
        }

        /// <summary>
        /// Deletes the whole SOFTWARE\&lt;folder&gt; key, and keyName is not used. DeleteSubKey
        /// throws when the key has subkeys or does not exist, which gives false.
        /// </summary>
        public bool RegDeleteUser(string foldername, string keyName)
        {
            bool ret = false;
            string sAppRegKey;
            sAppRegKey = @"SOFTWARE\" + foldername;

            try
            {

                Registry.CurrentUser.DeleteSubKey(sAppRegKey);
                ret = true;
            }
            catch (Exception e) { ret = false; }
            return ret;
        }

        /// <summary>
        /// foldername is the full path under the local machine hive, without the SOFTWARE prefix
        /// the other methods add. It is read from the 64-bit view even in a 32-bit process.
        /// </summary>
        public string RegReadLocal(string foldername, string keyName)
        {
            string sValue_ = "";
            string sValue = string.Empty;
            using (RegistryKey hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey settings = hive.OpenSubKey(foldername))
                {
                    if (settings != null)
                    {
                        sValue = (string)settings.GetValue(keyName) ?? string.Empty;


                    }

                }
            }

            sValue_ = sValue;
            sValue_ = sValue_.Replace("\0", string.Empty);
            return sValue_.Trim();
        }



        public void WriteUserReg(string foldername, string keyName, string keyvalue)
        {
            string sAppRegKey = @"SOFTWARE\" + foldername;
            using RegistryKey oAppRegKey = Registry.CurrentUser.CreateSubKey(sAppRegKey);
            if (oAppRegKey == null)
            {
                return;
            }

            oAppRegKey.SetValue(keyName, keyvalue);
        }
    }
       

}
