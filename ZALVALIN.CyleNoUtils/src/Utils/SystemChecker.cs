using Microsoft.Win32;
using System;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text.RegularExpressions;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public static class SystemChecker
    {
        public static ZALVALIN.SolveNex.Models.ProcessorType GetProcessorType()
        {
            // Reads the machine-level value, not the process's own, so a 32-bit process on 64-bit
            // Windows still reports AMD64. Where there is none (Mono), the OS architecture is used.
            var architecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine)
                ?? System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString().Replace("X64", "AMD64");

            if (architecture.ToUpper().Contains("ARM"))
            {
                return ZALVALIN.SolveNex.Models.ProcessorType.ARM;
            }
            else if (architecture.ToUpper().Contains("AMD64"))
            {
                return ZALVALIN.SolveNex.Models.ProcessorType.X64;
            }

            return ZALVALIN.SolveNex.Models.ProcessorType.X86;
        }

        public static ZALVALIN.SolveNex.Models.OSVersion GetOSVersion()
        {
            RegistryKey registryBase = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

            RegistryKey registry = registryBase.OpenSubKey(@"SOFTWARE\MICROSOFT\WINDOWS NT\CURRENTVERSION");


            // Windows 10 and later still report "6.3" in CurrentVersion; they are told by
            // CurrentMajorVersionNumber (10 on Windows 10 and 11), which older versions lack.
            var osName = (string)registry?.GetValue("CurrentVersion");
            var majorVersion = registry?.GetValue("CurrentMajorVersionNumber");
            registry?.Close();
            registryBase.Close();

            if (majorVersion is int major && major >= 10)
            {
                return ZALVALIN.SolveNex.Models.OSVersion.WIN10;
            }

            if (osName == "6.1")
            {
                return ZALVALIN.SolveNex.Models.OSVersion.WIN7;
            }
            else if (osName == "6.2")
            {
                return ZALVALIN.SolveNex.Models.OSVersion.WIN8;
            }
            else if (osName == "6.3")
            {
                return ZALVALIN.SolveNex.Models.OSVersion.WIN8_1;
            }
            else if (osName == "6.4")
            {
                return ZALVALIN.SolveNex.Models.OSVersion.WIN10;
            }
            else
            {
                return ZALVALIN.SolveNex.Models.OSVersion.NONE;
            }
        }

        public static ZALVALIN.SolveNex.Models.OSLanguage GetOSLanguage()
        {
            // Uses the UI display language, not the regional format culture.
            var language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            if (language == "tr")
            {
                return ZALVALIN.SolveNex.Models.OSLanguage.TURKISH;
            }
            else if (language == "en")
            {
                return ZALVALIN.SolveNex.Models.OSLanguage.ENGLISH;
            }
            else if (language == "ru")
            {
                return ZALVALIN.SolveNex.Models.OSLanguage.RUSSIAN;
            }
            else
            {
                return ZALVALIN.SolveNex.Models.OSLanguage.NONE;
            }
        }

        public static string GetLoggedinUserName()
        {
            string username = string.Empty;
            ManagementClass mc = new ManagementClass("Win32_ComputerSystem");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                try
                {
                    // UserName is null when nobody is signed in at the console, for example in
                    // remote sessions. The catch then leaves the result empty.
                    username = mo.Properties["UserName"].Value.ToString().Trim();
                    break;
                }
                catch
                {

                }
            }

            return username;
        }

        public static string GetLoggedInUserNameFromRegistry()
        {
            string registryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI";
            string registryValueName = "LastLoggedOnUser";

            return (string)RegistryUtil.GetValue(RegistryHive.LocalMachine, registryKey, registryValueName, System.String.Empty);
        }

        public static string GetLoggedinUserSid()
        {
            string strRetval = string.Empty;
            var query = @"SELECT * FROM Win32_UserAccount where Domain='{0}' AND Name='{1}'";
            var loggedInUser = GetLoggedinUserName();

            var userFullName = loggedInUser.Split('\\');

            // Only the "DOMAIN\name" form is looked up. Anything else returns an empty string.
            if (userFullName.Length == 2)
            {
                var searcher =
                new ManagementObjectSearcher(string.Format(query, EscapeWqlString(userFullName[0]), EscapeWqlString(userFullName[1])));

                foreach (ManagementObject account in searcher.Get())
                {
                    return account["SID"] as string;
                }
            }

            return strRetval;
        }

        private static string EscapeWqlString(string value)
        {
            // Backslashes are escaped before quotes so the quote escapes are not doubled.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        public static string GetBiosSerialNumber()
        {

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(" Select SerialNumber From Win32_BIOS ");
            string serialNo = string.Empty;
            // If several BIOS rows are returned, the last one wins.
            foreach (ManagementObject queryObj in searcher.Get())
            {
                serialNo = queryObj["SerialNumber"].ToString();
            }

            return serialNo;
        }

        public static string GetSerialNumberOfOS()
        {
            // "=@" addresses the singleton instance of Win32_OperatingSystem.
            ManagementObject MOS = new ManagementObject("Win32_OperatingSystem=@");
            return (string)MOS["SerialNumber"];
        }


        public static string GetVolumeSerial(string strDriveLetter)
        {
            // An empty or null letter defaults to drive C. The letter is given without a colon.
            if ((strDriveLetter == "") || (strDriveLetter == null))
                strDriveLetter = "C";
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
            disk.Get();

            return disk["VolumeSerialNumber"].ToString();
        }

        public static string GetMACAddress()
        {
            string macAddress = null;

            // Prefers Wi-Fi, then Ethernet. GetPhysicalAddress never returns null, so the first
            // interface of a matching type with a non-empty address is taken, even if it is down.
            foreach (System.Net.NetworkInformation.NetworkInterface nic in
                     System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                {
                    macAddress = nic.GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(macAddress)) break;
                }
            }

            if (string.IsNullOrEmpty(macAddress))
            {
                foreach (System.Net.NetworkInformation.NetworkInterface nic in
                         System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                    {
                        macAddress = nic.GetPhysicalAddress().ToString();
                        if (!string.IsNullOrEmpty(macAddress)) break;
                    }
                }
            }

            if (string.IsNullOrEmpty(macAddress))
            {
                macAddress = string.Empty;
            }
            else
            {
                // Turns "001122AABBCC" into "00:11:22:AA:BB:CC" by adding a colon after each pair
                // and then trimming the trailing one.
                macAddress = Regex.Replace(macAddress, ".{2}", "$0:");
                macAddress = macAddress.Substring(0, macAddress.Length - 1);
            }

            Logger.Log("Mac Address: " + macAddress);
            return macAddress;
        }

        public static string GetCPUId()
        {
            string cpuInfo = string.Empty;
            ManagementClass managClass = new ManagementClass("Win32_Processor");
            ManagementObjectCollection managCollec = managClass.GetInstances();
            foreach (ManagementObject managObj in managCollec)
            {
                if (cpuInfo == string.Empty)
                {
                    // Get only the first CPU's ID
                    cpuInfo = managObj.Properties["ProcessorId"].Value.ToString();
                }
            }
            return cpuInfo;
        }

        public static string GetMyValidIP()
        {
            Logger.Log("Getting User Ip...");
            IPAddress myIP = null;
            var ipList = System.Net.Dns.GetHostEntry(String.Empty).AddressList;
            // Only IPv4 is considered. With no IPv4 address at all, ipv4[0] below throws.
            IPAddress[] ipv4 = Array.FindAll(ipList, a => a.AddressFamily == AddressFamily.InterNetwork);

            if (ipv4.Length > 1) {
                foreach (IPAddress ip in ipv4)
                {
                    // Skips link-local (169.x) and loopback (127.x) addresses by text prefix. With
                    // exactly one address, it is returned as is.
                    if (!ip.ToString().StartsWith("169") && !ip.ToString().StartsWith("127"))
                    {
                        myIP = ip;
                        break;
                    }
                }
            }
            
            if (myIP == null)
                myIP=ipv4[0];
                
            Logger.Log("User Ip is " + myIP.ToString());
            return myIP.ToString();
        }
    }
}
