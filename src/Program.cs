/*
 * Reads the DisplayVersion of one uninstall entry under HKEY_LOCAL_MACHINE, trying the Wow6432Node
 * path first, and returns exit code 1 for versions 1.0.x where x is below 3009, else 0.
 */
using System;
using Microsoft.Win32;

namespace SolsaVan
{
    class Program
    {
        /// <summary>
        /// Uninstall subkey name used by both lookups.
        /// </summary>
        private const string GUID = "{5D45E67C-B04E-411F-93BB-947DAAF355D5}";

        static int Main(string[] args)
        {
            Int32 retVal = 0;
            string version = string.Empty;
            object regValue = null;

            string keyType = @"HKEY_LOCAL_MACHINE";
            string keyPath = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + GUID;
            string keyName = keyType + @"\" + keyPath;

            regValue = Registry.GetValue(keyName, "DisplayVersion", null);
            if (regValue != null)
            {
                version = Convert.ToString(regValue);
            }
            // Runs only when the first path gave no value, so a hit under Wow6432Node wins.
            if (regValue == null)
            {
                keyType = @"HKEY_LOCAL_MACHINE";
                keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + GUID;
                keyName = keyType + @"\" + keyPath;
                regValue = Registry.GetValue(keyName, "DisplayVersion", null);
                if (regValue != null)
                {
                    version = Convert.ToString(regValue);
                }
            }

            // If neither path had a value, version stays empty and the result stays 0.
            if (version != string.Empty)
            {
                string[] oldVersion = version.Split('.');
                // Example: "1.0.2500" gives 1, while "1.0.3009" or "2.0.100" give 0.
                if (Convert.ToInt16(oldVersion[0]) == 1 && Convert.ToInt16(oldVersion[1]) == 0 && Convert.ToInt32(oldVersion[2]) < 3009)
                {
                    retVal = 1;
                }
            }


            return retVal;
        }
    }
}
