/*
 * On each elapsed tick of the timer, runs the update check with the CyleNoStatus currently held in
 * the shared settings.
 */
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.WCFMaintenanceService.Common;
using ZALVALIN.WCFMaintenanceService.Utils;
using System.Timers;

namespace ZALVALIN.WCFMaintenanceService.Threads
{
    class UpdateChecker : AbstractTimer
    {
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            UpdateUtil.CheckForUpdates(SystemManager.CurrentSettings.CyleNoStatus);
        }
    }
}
