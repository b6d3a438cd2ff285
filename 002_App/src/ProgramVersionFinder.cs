/*
 * Finds the highest of four versions, 7 to 10, by matching value names under one HKLM registry key
 * against four fixed suffixes. It keeps the matching value name minus its last character. If no
 * name matches, NavVersion is 0 and InstallKeyName is empty.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Text;

namespace App
{
    public class ProgramVersionFinder
    {
        private int navVersion;
        private string installKeyName;

        public int NavVersion
        {
            get { return navVersion; }
            set { navVersion = value; }
        }

        public string InstallKeyName
        {
            get { return installKeyName; }
            set { installKeyName = value; }
        }

        public ProgramVersionFinder()
        {
            int newFinsqlVersion;
            string newFinsqlPath;
            getFinSQLInformation(out newFinsqlVersion, out newFinsqlPath);
            if (newFinsqlPath.Length > 0)
            {
                // Drops only the final character; for example, a 20-character name keeps its first
                // 19.
                newFinsqlPath = newFinsqlPath.Substring(0, newFinsqlPath.Length - 1);
            }
            // Nothing found yields version 0.
            NavVersion = newFinsqlVersion;
            InstallKeyName = newFinsqlPath;
        }

        private List<string> getRegValues(string regPath)
        {
            List<string> list;
            try
            {
                // The 64-bit registry view is read even when the process runs as 32-bit.
                RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                RegistryKey registryKey = baseKey.OpenSubKey(regPath, false);
                list = ((registryKey != null) ? registryKey.GetValueNames().ToList() : new List<string>());
                // When the key is missing, registryKey is null, Close throws, and the catch
                // returns an empty list.
                registryKey.Close();
                baseKey.Close();
            }
            catch
            {
                list = new List<string>();
            }
            return list;
        }

        private List<string> getFinsqlRegValues()
        {
            return getRegValues(StringTable.GetText643());
        }

        private void getFinSQLInformation(out int newFinsqlVersion, out string finsqlPath)
        {
            newFinsqlVersion = 0;
            finsqlPath = string.Empty;
            List<string> finsqlRegValues = getFinsqlRegValues();
            foreach (string item in finsqlRegValues)
            {
                // Each check only raises the version, so the highest match wins whatever the order
                // of the names. A later name matching the same version does not replace the first.
                if (item.EndsWith(StringTable.GetText644()) && newFinsqlVersion < 7)
                {
                    newFinsqlVersion = 7;
                    finsqlPath = item;
                }
                if (item.EndsWith(StringTable.GetText645()) && newFinsqlVersion < 8)
                {
                    newFinsqlVersion = 8;
                    finsqlPath = item;
                }
                if (item.EndsWith(StringTable.GetText646()) && newFinsqlVersion < 9)
                {
                    newFinsqlVersion = 9;
                    finsqlPath = item;
                }
                if (item.EndsWith(StringTable.GetText647()) && newFinsqlVersion < 10)
                {
                    newFinsqlVersion = 10;
                    finsqlPath = item;
                }
            }
        }
    }
}
