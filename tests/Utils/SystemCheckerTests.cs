using Microsoft.Win32;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.SolveNex.Models;

namespace Tests.Utils
{
    public class SystemCheckerTests
    {
        [Fact]
        public void WindowsTenIsToldByItsMajorVersionThoughCurrentVersionSaysEightPointOne()
        {
            const string path = @"SOFTWARE\MICROSOFT\WINDOWS NT\CURRENTVERSION";
            using (var key = Registry.LocalMachine.CreateSubKey(path))
            {
                // CurrentVersion 6.3 alone would read as Windows 8.1; the DWORD major version of
                // 10 must take precedence.
                key.SetValue("CurrentVersion", "6.3");
                key.SetValue("CurrentMajorVersionNumber", 10, RegistryValueKind.DWord);
            }
            try
            {
                Assert.Equal(OSVersion.WIN10, SystemChecker.GetOSVersion());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(path);
            }
        }
    }
}
