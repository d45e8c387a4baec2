using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UpdateServerStandIn;
using Xunit;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.Update;
using ZALVALIN.WCFMaintenanceService.Common;
using ZALVALIN.WCFMaintenanceService.Threads;
using ZALVALIN.WCFMaintenanceService.Utils;

namespace Tests.Service
{
    /// <summary>
    /// The update check (OwnPlatform) against the update server stand-in: packages are record files,
    /// msiexec is the stand-in on PATH, installed products go to a temporary MSI_PRODUCTS_DIR.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private const string AppUpgradeCode = "{5B0F8E2A-3C4D-4E5F-8A9B-0C1D2E3F4A5B}";
        /// <summary>
        /// The console's upgrade code; ConsoleUpgradeChecker looks up the installed console by it.
        /// </summary>
        private const string ConsoleUpgradeCode = "{A47583A1-A6FB-48C7-86A7-CD43EBB5C44B}";
        // UpdateUtil's UPDATE_DB_PATH: Program Files is empty under Mono, so relative to the current folder.
        private static readonly string DbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "QUANETO", "Data", "CyleNoService.db");
        private readonly string root = Path.Combine(HostedService.TempRoot, "update");
        private readonly string packages;
        private readonly string products;
        private readonly UpdateServer server;
        /// <summary>
        /// One second before the test starts, so that downloads written at the start still pass the
        /// last-write-time filter in Dispose despite coarse file times.
        /// </summary>
        private readonly DateTime started = DateTime.UtcNow.AddSeconds(-1);

        public UpdateTests()
        {
            // xUnit builds a new instance for each test, so every test starts with empty package
            // and product folders.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            packages = Directory.CreateDirectory(Path.Combine(root, "packages")).FullName;
            products = Path.Combine(root, "products");
            // Each test starts without a database, so the update items it sees come only from its
            // own checks.
            File.Delete(DbPath);
            Environment.SetEnvironmentVariable("MSI_PRODUCTS_DIR", products);
            var standIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "msiexec-standin");
            var path = Environment.GetEnvironmentVariable("PATH");
            // The environment is process-wide and this constructor runs for every test. Without
            // this check, PATH would grow by one entry per test.
            if (!path.StartsWith(standIn + ":"))
                Environment.SetEnvironmentVariable("PATH", standIn + ":" + path);
            server = new UpdateServer(packages);
            var config = HostedService.SampleConfig(server.Url);
            config.UpdateHttpConnTest = server.Url + "/Update/Test";
            HostedService.UseSettings(config);
        }

        public void Dispose()
        {
            // The checker's timer would otherwise keep calling a server that is disposed on the
            // next line, and would run into the next test.
            if (Initializer.UpdateChecker != null)
                Initializer.UpdateChecker.Stop();
            server.Dispose();
            File.Delete(DbPath);
            if (Directory.Exists(Path.GetDirectoryName(DbPath)))
                Directory.Delete(Path.GetDirectoryName(DbPath));
            // Downloads go to the temp folder as <guid>.msi and are never removed by the service.
            Guid guid;
            // Only GUID-named .msi files written since this test started are deleted; other .msi
            // files in the temp folder are left alone.
            foreach (var download in Directory.GetFiles(Path.GetTempPath(), "*.msi"))
                if (Guid.TryParse(Path.GetFileNameWithoutExtension(download), out guid) && File.GetLastWriteTimeUtc(download) >= started)
                    File.Delete(download);
            Directory.Delete(root, true);
        }

        private void AddPackage(string file, string version, string productCode, string upgradeCode = AppUpgradeCode, string name = "ClassroomApp")
        {
            var lines = new List<string> { "UpgradeCode=" + upgradeCode, "ProductVersion=" + version, "ProductName=" + name, "ExecutableNames=" + name + ".exe" };
            if (productCode != null)
                lines.Add("ProductCode=" + productCode);
            File.WriteAllLines(Path.Combine(packages, file), lines);
        }

        private void InstallProduct(string version, string productCode, string upgradeCode)
        {
            Directory.CreateDirectory(products);
            File.WriteAllLines(Path.Combine(products, productCode), new[] { "ProductCode=" + productCode, "UpgradeCode=" + upgradeCode, "ProductVersion=" + version });
        }

        private static List<UpdateItem> DbItems()
        {
            using (var database = new DBManager(DbPath))
                return database.Entity<UpdateItem>().ToList();
        }

        private int Downloads()
        {
            return server.Requests.Count(r => r.StartsWith("/Update/Download/"));
        }

        private UpdateStatus[] ReportedStatuses()
        {
            return server.Statuses.Where(s => s.ApplicationId == AppUpgradeCode).Select(s => s.Status).ToArray();
        }

        [Fact]
        public void ReachableServerStartsUpdateWhichInstallsNewPackageAndReportsIt()
        {
            AddPackage("app-1.0.msi", "1.0.0", "{11111111-0000-0000-0000-000000000001}");
            Initializer.UpdateChecker = new UpdateChecker();

            // The network check runs asynchronously, hence the polling loop below.
            TriggerEvents.UpdateNetworkStatusAsync();

            // The checker runs once the check and the round of all statuses are done.
            for (var i = 0; i < 100 && !Initializer.UpdateChecker.IsRunning; i++)
                Thread.Sleep(100);
            // The loop above waits at most 10 s (100 × 100 ms), so the asserts run even if the
            // checker never starts.
            Assert.True(SystemManager.CurrentSettings.IsCyleNoServerAvailable);
            Assert.True(Initializer.UpdateChecker.IsRunning);
            Assert.Equal(new Version(1, 0, 0), MSIHelper.GetInstalledMSIVersionByUpgradeCode(AppUpgradeCode));
            var item = Assert.Single(DbItems());
            Assert.Equal(UpdateStatus.Succeeded, item.Status);
            Assert.Equal("1.0.0", item.Version);
            // Reported by the install, then again by the round of all statuses.
            Assert.Equal(new[] { UpdateStatus.Succeeded, UpdateStatus.Succeeded }, ReportedStatuses());
            Assert.Equal(1, Downloads());
        }

        [Fact]
        public void OnlyANewerListedVersionIsDownloadedAndItReplacesTheInstalledOne()
        {
            AddPackage("app-1.0.msi", "1.0.0", "{11111111-0000-0000-0000-000000000001}");
            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);
            // The second check finds 1.0.0 already installed, so the download count stays at 1.
            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);
            Assert.Equal(1, Downloads());

            AddPackage("app-2.0.msi", "2.0.0", "{11111111-0000-0000-0000-000000000002}");
            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);

            Assert.Equal(2, Downloads());
            Assert.Equal(new Version(2, 0, 0), MSIHelper.GetInstalledMSIVersionByUpgradeCode(AppUpgradeCode));
            // Only one product record is left: installing 2.0.0 took the place of 1.0.0.
            Assert.Single(Directory.GetFiles(products));
            var item = Assert.Single(DbItems());
            Assert.Equal("2.0.0", item.Version);
            Assert.Equal(UpdateStatus.Succeeded, item.Status);
        }

        [Fact]
        public void InterruptedInstallWhoseVersionIsInstalledCountsAsSucceededWithoutDownload()
        {
            AddPackage("app-1.0.msi", "1.0.0", "{11111111-0000-0000-0000-000000000001}");
            InstallProduct("1.0.0", "{11111111-0000-0000-0000-000000000001}", AppUpgradeCode);
            // The database item is built from the server's own listing, so it matches the entry
            // the check compares against.
            var listed = server.CurrentApps().Single();
            listed.Status = UpdateStatus.Installing;
            // An item stored as Installing, with its version already installed, stands for an
            // install that was cut off.
            UpdateUtil.UpdateOrInsertUpdateItem(listed);

            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);

            Assert.Equal(0, Downloads());
            Assert.Equal(UpdateStatus.Succeeded, Assert.Single(DbItems()).Status);
            Assert.Equal(new[] { UpdateStatus.Succeeded }, ReportedStatuses());
        }

        [Fact]
        public void DownloadInterruptedOverAnHourAgoIsDownloadedAgainAndInstalled()
        {
            AddPackage("app-1.0.msi", "1.0.0", "{11111111-0000-0000-0000-000000000001}");
            var listed = server.CurrentApps().Single();
            listed.Status = UpdateStatus.Downloading;
            // Two hours old, past the one-hour limit after which a stalled download is started
            // again.
            listed.UpdateStartDateUtc = DateTime.UtcNow.AddHours(-2);
            UpdateUtil.UpdateOrInsertUpdateItem(listed);

            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);

            Assert.Equal(1, Downloads());
            Assert.Equal(UpdateStatus.Succeeded, Assert.Single(DbItems()).Status);
            Assert.Equal(new Version(1, 0, 0), MSIHelper.GetInstalledMSIVersionByUpgradeCode(AppUpgradeCode));
        }

        [Fact]
        public void FailedInstallIsReportedAndDownloadedAgainAtTheNextCheck()
        {
            // No ProductCode: msiexec refuses the package, so nothing gets installed.
            AddPackage("broken-1.0.msi", "1.0.0", null);

            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);

            // An empty Version (0.0) means no product with this upgrade code is installed.
            Assert.Equal(new Version(), MSIHelper.GetInstalledMSIVersionByUpgradeCode(AppUpgradeCode));
            Assert.Equal(UpdateStatus.UpdateFailed, Assert.Single(DbItems()).Status);
            Assert.Equal(new[] { UpdateStatus.UpdateFailed, UpdateStatus.UpdateFailed }, ReportedStatuses());

            // Because the failure was recorded, this check downloads the package again, which
            // brings the count to 2.
            UpdateUtil.CheckForUpdates(CyleNoStatus.CyleNoNotAvailable);

            Assert.Equal(2, Downloads());
        }

        [Fact]
        public void WhileConsoleIsReadyDownloadWaitsAndInstallsWhenSessionCloses()
        {
            AddPackage("app-1.0.msi", "1.0.0", "{11111111-0000-0000-0000-000000000001}");
            // While the console is Ready, the download happens but the install waits.
            SystemManager.CurrentSettings.CyleNoStatus = CyleNoStatus.Ready;

            UpdateUtil.CheckForUpdates(SystemManager.CurrentSettings.CyleNoStatus);

            Assert.Equal(UpdateStatus.Downloaded, Assert.Single(DbItems()).Status);
            // The products folder is never created, so nothing has been installed yet.
            Assert.False(Directory.Exists(products));

            SystemManager.CurrentSettings.CyleNoStatus = CyleNoStatus.Closed;

            // This is asserted right after the status write: moving to Closed installs the waiting
            // download before the setter returns.
            Assert.Equal(UpdateStatus.Succeeded, Assert.Single(DbItems()).Status);
            Assert.Equal(new Version(1, 0, 0), MSIHelper.GetInstalledMSIVersionByUpgradeCode(AppUpgradeCode));
        }

        [Fact]
        public void ConsoleUpgradeCheckerRestartsRunningConsoleWhenItsInstalledVersionChanges()
        {
            InstallProduct("1.0.0", "{22222222-0000-0000-0000-000000000001}", ConsoleUpgradeCode);
            SystemManager.CyleNoConsoleVersion = ConsoleUpgradeChecker.GetCyleNoConsoleInitialVersion(ConsoleUpgradeCode);
            Assert.Equal(new Version(1, 0, 0), SystemManager.CyleNoConsoleVersion);
            var exe = Path.Combine(root, ServiceConstants.CyleNoConsoleExeName);
            File.Copy("/bin/sleep", exe, true);
            // TimerElapsed is private and static; it is invoked directly with a null sender and
            // null args instead of waiting for the timer.
            var timerElapsed = typeof(ConsoleUpgradeChecker).GetMethod("TimerElapsed", BindingFlags.NonPublic | BindingFlags.Static);

            using (var console = Process.Start(exe, "30"))
            {
                timerElapsed.Invoke(null, new object[] { null, null });
                // The installed version is unchanged, so the running console is left alone.
                Assert.False(console.HasExited);

                // The old product record is removed before the new one is added, so 1.1.0 is the
                // only version found under the console's upgrade code.
                File.Delete(Path.Combine(products, "{22222222-0000-0000-0000-000000000001}"));
                InstallProduct("1.1.0", "{22222222-0000-0000-0000-000000000002}", ConsoleUpgradeCode);
                timerElapsed.Invoke(null, new object[] { null, null });

                Assert.True(console.WaitForExit(5000));
                Assert.Equal(new Version(1, 1, 0), SystemManager.CyleNoConsoleVersion);
            }
        }
    }
}
