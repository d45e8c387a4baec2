using Microsoft.Win32;
using System;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public static class RegistryUtil
    {
        /// <summary>
        /// Returns defaultValue only when an exception is thrown, such as a missing key making
        /// OpenSubKey return null. A present key without the named value returns null, not
        /// defaultValue.
        /// </summary>
        public static object GetValue(RegistryHive hive, string registryKey, string registryValue, object defaultValue)
        {
            try
            {
                // Chooses the 64-bit view on a 64-bit OS so a 32-bit process reads the same keys
                // as native tools instead of the redirected view.
                using (RegistryKey registryBase = RegistryKey.OpenBaseKey(hive, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
                using (RegistryKey registry = registryBase.OpenSubKey(registryKey))
                {
                    return registry.GetValue(registryValue);
                }
            }
            catch
            {
                return defaultValue;
            }
        }

        public static void SetValue(RegistryHive hive, string registryKey, string registryValueName, string registryValue)
        {
            using (RegistryKey registryBase = RegistryKey.OpenBaseKey(hive, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            // CreateSubKey opens the key if it exists and creates the whole path if not, so writes
            // never fail for a missing key.
            using (RegistryKey registry = registryBase.CreateSubKey(registryKey))
            {
                registry.SetValue(registryValueName, registryValue);
            }
        }

        public static void SetValue(RegistryHive hive, string registryKey, string registryValueName, int registryValue)
        {
            using (RegistryKey registryBase = RegistryKey.OpenBaseKey(hive, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            using (RegistryKey registry = registryBase.CreateSubKey(registryKey))
            {
                // Stored explicitly as DWord. Without the kind, an int would still be stored as DWord,
                // but stating it keeps the type fixed.
                registry.SetValue(registryValueName, registryValue, RegistryValueKind.DWord);
            }
        }
    }
}
