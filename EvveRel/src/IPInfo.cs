using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EvveRel
{
    /// <summary>
    /// An IPv4 address found for a MAC address in this machine's ARP (neighbour) table.
    /// </summary>
    public class IPInfo
    {
        public string IPAddress { get; private set; }

        private IPInfo(string ipAddress)
        {
            IPAddress = ipAddress;
        }

        /// <summary>
        /// Looks the MAC address up in the ARP table ("arp -a" on Windows, /proc/net/arp elsewhere);
        /// separators and case are ignored; the address is an entry's first column. Returns null when no
        /// entry matches.
        /// </summary>
        public static IPInfo GetIPInfo(string macAddress)
        {
            string wanted = NormalizeMac(macAddress);
            string[] lines;
            int macColumn;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("arp", "-a");
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                using (Process process = Process.Start(startInfo))
                {
                    lines = process.StandardOutput.ReadToEnd().Split('\n');
                    process.WaitForExit();
                }
                macColumn = 1;
            }
            else
            {
                lines = File.ReadAllLines("/proc/net/arp");
                macColumn = 3;
            }

            foreach (string line in lines)
            {
                string[] columns = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length > macColumn && NormalizeMac(columns[macColumn]) == wanted)
                {
                    return new IPInfo(columns[0]);
                }
            }
            return null;
        }

        private static string NormalizeMac(string macAddress)
        {
            return new string((macAddress ?? "").Where(Uri.IsHexDigit).ToArray()).ToUpperInvariant();
        }
    }
}
