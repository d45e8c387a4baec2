/*
 * Static, process-wide state read and written by the service's components: the current settings,
 * console start counters and timestamps, the last recorded console version and a device access
 * token.
 */
using System;
using ZALVALIN.SolveNex.Models.Config;
using ZALVALIN.SolveNex.Models.Settings;

namespace ZALVALIN.WCFMaintenanceService.Common
{
    public static class SystemManager
    {

        public static CyleNoSettings CurrentSettings { get; set; }

        public static int ConsoleStartCount = 0;

        //Console TimeStamp için.
        public static DateTime FirstConsoleStartDate { get; set; }
        public static DateTime LastConsoleStartDate { get; set; }

        public static Version CyleNoConsoleVersion { get; set; }
        public static string  DeviceAccessToken { get; set; }
    }
}
