/*
 * Reacts to availability and status notifications by logging each one and adjusting shared state.
 * Losing the network clears the internet and server flags in SystemManager's settings, and
 * regaining it starts an asynchronous status refresh. Server availability starts or stops the
 * update checker. A CyleNoNotAvailable status starts a check of downloaded items.
 */
using ZALVALIN.SolveNex.Interfaces;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.WCFMaintenanceService.Threads;
using ZALVALIN.WCFMaintenanceService.Utils;

namespace ZALVALIN.WCFMaintenanceService.Common
{
    class ServiceSettingsChangeObserver : IVClassSettingsChangeObserver
    {
        public void NetworkAvailabilityChanged(bool value)
        {
            Logger.Log("Network availability changed to " + value);
            if (value)
            {
                TriggerEvents.UpdateNetworkStatusAsync();
            }
            else
            {
                SystemManager.CurrentSettings.IsInternetAvailable = false;
                SystemManager.CurrentSettings.IsCyleNoServerAvailable = false;
            }
        }

        public void InternetAvailabilityChanged(bool value)
        {
            Logger.Log("Internet availability changed to " + value);
        }

        public void CyleNoServerAvailabilityChanged(bool value)
        {
            Logger.Log("CyleNo server availability changed to " + value);
            if (value)
            {
                Initializer.StartUpdateChecker();
            }
            else
            {
                Initializer.StopUpdateChecker();
            }
            
        }

        public void CyleNoStatusChanged(CyleNoStatus status)
        {
            Logger.Log("CyleNo status changed to " + status);
            if (status == CyleNoStatus.CyleNoNotAvailable)
            {
                UpdateUtil.CheckDownloadedItems();
            }
        }
    }
}
