/*
 * On each timer tick, launches the console executable from its fixed install path when no process
 * with its name is running; a running instance is left alone.
 */
using System.Diagnostics;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.WCFMaintenanceService.Common;

namespace ZALVALIN.WCFMaintenanceService.Threads
{
    class ConsoleChecker : AbstractTimer
    {
        public override void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Process[] consoles = Process.GetProcessesByName(ServiceConstants.CyleNoConsoleExeName);
            if (consoles.Length == 0)
            {
                var p = new Win32ProcessHelper(ServiceConstants.CyleNoConsoleExeName, ServiceConstants.CyleNoConsolePath);
                p.Run();
            }
        }
    }
}
