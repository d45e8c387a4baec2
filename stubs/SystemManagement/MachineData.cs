// Stand-in for System.Management (WMI) off Windows: the instances of the WMI classes the
// service queries, read from this machine (DMI files, /etc/machine-id, /etc/passwd, the
// current user). Any other class is refused as WMI refuses an unknown class.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    internal static class MachineData
    {
        public static List<ManagementObject> Instances(string className)
        {
            switch ((className ?? string.Empty).ToLowerInvariant())
            {
                case "win32_bios":
                    return One(new Dictionary<string, object> { { "SerialNumber", BiosSerialNumber() } });
                case "win32_computersystem":
                    return One(new Dictionary<string, object>
                    {
                        { "Name", Environment.MachineName },
                        { "Domain", Environment.UserDomainName },
                        { "UserName", Environment.UserDomainName + "\\" + Environment.UserName }
                    });
                case "win32_useraccount":
                    return UserAccounts();
                default:
                    throw new ManagementException("Invalid class");
            }
        }

        private static List<ManagementObject> One(Dictionary<string, object> values)
        {
            return new List<ManagementObject> { new ManagementObject(values) };
        }

        private static string BiosSerialNumber()
        {
            foreach (var file in new[] { "/sys/class/dmi/id/product_serial", "/sys/class/dmi/id/product_uuid", "/etc/machine-id" })
            {
                try
                {
                    var value = File.ReadAllText(file).Trim();
                    if (value.Length > 0)
                        return value;
                }
                catch (Exception)
                {
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// One account per /etc/passwd line; Linux has no SIDs, so the SID is the one Windows
        /// file sharing gives a Unix user: S-1-22-1-uid.
        /// </summary>
        private static List<ManagementObject> UserAccounts()
        {
            var accounts = new List<ManagementObject>();
            if (!File.Exists("/etc/passwd"))
                return accounts;
            foreach (var fields in File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).Where(f => f.Length > 2))
            {
                accounts.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Name", fields[0] },
                    { "Domain", Environment.UserDomainName },
                    { "SID", "S-1-22-1-" + fields[2] }
                }));
            }
            return accounts;
        }
    }
}
