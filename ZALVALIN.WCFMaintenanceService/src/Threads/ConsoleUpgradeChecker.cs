/*
 * While the status is CyleNoNotAvailable, checks the console's installed MSI version every five
 * minutes. When it differs from the version stored in SystemManager, restarts the running console
 * and records the new version. GetCyleNoConsoleInitialVersion looks up and logs the installed
 * version by upgrade code.
 */
namespace ZALVALIN.WCFMaintenanceService.Threads
{
    using System;
    using System.Diagnostics;
    using System.Timers;
    using ZALVALIN.CyleNoUtils.Utils;
    using ZALVALIN.WCFMaintenanceService.Common;
    using ZALVALIN.WCFMaintenanceService.Utils;
    using ZALVALIN.CyleNoUtils;

    public class ConsoleUpgradeChecker
    {
        public static Version GetCyleNoConsoleInitialVersion(string cyleNoConsoleUpgradeCode)
        {
            var version = MSIHelper.GetInstalledMSIVersionByUpgradeCode(cyleNoConsoleUpgradeCode);
            Logger.Log("CyleNoConsole Initial Version: "+version.ToString());
            return version;
        }

        public static void Start()
        {
            // The timer is held only in a local variable, so nothing here keeps a handle to stop
            // it once started.
            var consoleUpgradeCheckTimer = new Timer(ServiceConstants.CONSOLE_UPGRADE_CHECK_INTERVAL);
            consoleUpgradeCheckTimer.Elapsed += TimerElapsed;
            consoleUpgradeCheckTimer.Start();
        }

        private static void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (SystemManager.CurrentSettings.CyleNoStatus == SolveNex.Models.CyleNoStatus.CyleNoNotAvailable)
            {
                var currentVersion = MSIHelper.GetInstalledMSIVersionByUpgradeCode("{A47583A1-A6FB-48C7-86A7-CD43EBB5C44B}");
                // Version's != compares component values, so a null stored version also counts as
                // a change when a version is found.
                if (currentVersion != SystemManager.CyleNoConsoleVersion)
                {
                    Logger.Log("New CyleNoConsole version Found: "+ currentVersion);

                    //When Upgrade has been occured, we restart CyleNoConsole.
                    var consoles = Process.GetProcessesByName(ServiceConstants.CyleNoConsoleExeName);
                    // The stored version is updated only after a restart. If no console is
                    // running, the difference remains and is detected again on the next tick.
                    if (consoles != null && consoles.Length != 0)
                    {
                        consoles[0].Kill();
                        // Only the first matching process is killed, and the two-second pause
                        // gives it time to exit before a new instance is launched.
                        System.Threading.Thread.Sleep(2000);
                        var p = new Win32ProcessHelper(ServiceConstants.CyleNoConsoleExeName,ServiceConstants.CyleNoConsolePath);
                        p.Run();
                        SystemManager.CyleNoConsoleVersion = currentVersion;
                        Logger.Log("CyleNoConsole restarted due to version upgrade.");
                    }
                }
            }
        }
    }
}
