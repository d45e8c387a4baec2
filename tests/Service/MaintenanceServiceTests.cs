using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using UpdateServerStandIn;
using Xunit;
using ZALVALIN.WCFMaintenanceService;

namespace Tests.Service
{
    /// <summary>Each operation of IMaintenanceService, called by a WCF client.</summary>
    public class MaintenanceServiceTests : IClassFixture<HostedService>
    {
        /// <summary>
        /// One hosted service and its client are shared by every test in this class, so settings
        /// and registry values one test leaves behind are visible to the next.
        /// </summary>
        private readonly IMaintenanceService client;

        public MaintenanceServiceTests(HostedService service)
        {
            client = service.Client;
        }

        /// <summary>
        /// The QUANETO key must already exist: OpenSubKey returns null for a missing key, and the
        /// GetValue call would then throw.
        /// </summary>
        private static object QuanetoValue(string name)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\QUANETO"))
                return key.GetValue(name);
        }

        [Fact]
        public void KillProcessEndsTheNamedProcess()
        {
            var exe = Path.Combine(HostedService.TempRoot, "cylenokilltest");
            // The copy gives the sleeping process a name no other process has, so killing by that
            // name can reach only this process.
            File.Copy("/bin/sleep", exe, true);
            using (var process = Process.Start(exe, "30"))
            {
                Assert.True(client.KillProcess("cylenokilltest"));
                // WaitForExit returns false if the process is still alive after 5 s, so the assert
                // also checks that the kill was not just accepted but took effect.
                Assert.True(process.WaitForExit(5000));
            }
        }

        [Fact]
        public void LockAndUnlockOperationsSetTheLockValues()
        {
            Assert.True(client.ChangeLockRegistryValueToLockedState());
            // The lock values are stored and compared as the strings "1" and "0", not as numbers.
            Assert.Equal("1", QuanetoValue("CyleNoConsoleLockStatus"));
            Assert.True(client.UnLockMyComputer());
            Assert.Equal("0", QuanetoValue("CyleNoConsoleLockStatus"));

            Assert.True(client.ChangeVTabletLockRegistryValueToLockedState());
            Assert.Equal("1", QuanetoValue("VTabletLockStatus"));
            Assert.True(client.UnLockMyComputerByVTablet());
            Assert.Equal("0", QuanetoValue("VTabletLockStatus"));
        }

        [Fact]
        public void UserOperationsStorePrincipalTokenAndLastLogin()
        {
            client.UpdatePrincipalNameandToken("teacher@school", "token-1");
            client.SetLastLoginUserName("student@school");

            Assert.Equal("teacher@school", QuanetoValue("PrincipalName"));
            Assert.Equal("token-1", QuanetoValue("AccessToken"));
            Assert.Equal("student@school", QuanetoValue("LastLoginUserName"));
        }

        [Fact]
        public void DeleteFolderRemovesFolderWithItsFiles()
        {
            var folder = Path.Combine(HostedService.TempRoot, "delete-me");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "a.txt"), "a");

            Assert.True(client.DeleteFolder(folder));
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void GetRControlServiceVersionReturnsTheServiceAssemblyVersion()
        {
            Assert.Equal(typeof(MaintenanceService).Assembly.GetName().Version.ToString(), client.GetRControlServiceVersion());
        }

        [Fact]
        public void DenyAppAndTimeSyncHandTheirCommandsToPowerShell()
        {
            var log = Environment.GetEnvironmentVariable("POWERSHELL_STANDIN_LOG");
            // The log path comes from the fixture's constructor. Deleting a missing file does
            // nothing, so after this line the log holds only the commands from this test, in call
            // order.
            File.Delete(log);

            // The expected policy line below keeps the backslash the service puts between this
            // folder and policyRule.xml.
            Assert.True(client.DenyApp("/tmp/rules"));
            client.UpdateDateTimeFromTimerServer();

            var commands = File.ReadAllLines(log);
            Assert.Equal(new[]
            {
                @"Set-AppLockerPolicy -XmlPolicy /tmp/rules\policyRule.xml",
                "Invoke-Command -ScriptBlock {gpupdate.exe /target:user /force}",
                "Invoke-Command -ScriptBlock {w32tm /resync /rediscover}"
            }, commands);
        }

        [Fact]
        public void CheckForUpdatesAsksTheUpdateServerForTheGroupsApps()
        {
            using (var server = new UpdateServer())
            {
                // UseSettings replaces the process-wide settings, so later tests in the run see
                // this server's config until they set their own.
                HostedService.UseSettings(HostedService.SampleConfig(server.Url));

                client.CheckForUpdates();

                // Exactly one request may reach the server: a second or a missing request fails
                // the test.
                var request = Assert.Single(server.Requests);
                Assert.StartsWith("/Update/GetCurrentApps/default?BiosSerialNumber=", request);
            }
        }
    }
}
