/*
 * Holds the install paths, process names and timer intervals shared by the service's checkers;
 * both paths are built once, from the 32-bit Program Files folder, when the class is first used.
 */
using System;

namespace ZALVALIN.WCFMaintenanceService.Common
{
    public static class ServiceConstants
    {
        public static readonly string CyleNoConsolePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\Sebit\CyleNoConsole\CyleNoConsole.exe";

        public static readonly string CONFIG_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\SEBIT\CyleNoMaintenanceService\config\config.json";

        public const string CyleNoConsoleExeName = "CyleNoConsole";
        public const string CyleNoMaintenanceServiceExeName = "CyleNoMaintenanceService";
        public const int CONSOLE_START_INTERVAL = 5000;
        /// <summary>
        /// The L1 and L2 values are 5 and 15 seconds converted to milliseconds, giving 5000 and
        /// 15000.
        /// </summary>
        public static readonly int CONSOLE_START_INTERVAL_L1 = Convert.ToInt32(TimeSpan.FromSeconds(5).TotalMilliseconds);
        public static readonly int CONSOLE_START_INTERVAL_L2 = Convert.ToInt32(TimeSpan.FromSeconds(15).TotalMilliseconds);
        /// <summary>
        /// 300000 ms is five minutes, the period of ConsoleUpgradeChecker's timer.
        /// </summary>
        public const int CONSOLE_UPGRADE_CHECK_INTERVAL = 300000;
    }
}
