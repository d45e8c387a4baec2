using System;
using ZALVALIN.WCFMaintenanceService.Utils;
using System.Net.NetworkInformation;
using ZALVALIN.WCFMaintenanceService.Common;
using System.Threading;
using System.ComponentModel;
using System.Net;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.CyleNoUtils;
using System.Management;
using Microsoft.Win32;
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Utils;

namespace ZALVALIN.WCFMaintenanceService.Threads
{
    public static class TriggerEvents
    {
        #region NetworkAvailabilityChanged
        internal static void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            SystemManager.CurrentSettings.IsNetworkAvailable = e.IsAvailable;
        }
        #endregion

        #region Update Network Status
        /// <summary>
        /// Update Internet and cyleNo server network statuses
        /// </summary>
        public static void UpdateNetworkStatusAsync()
        {
            #region Internet Connectivity

            // Only a connection not yet known to work is rechecked. Once true, the flag is never
            // cleared here.
            if (!SystemManager.CurrentSettings.IsInternetAvailable)
            {
                // The check runs on a background worker because one probe may block for several
                // seconds, up to five tries with 1 s sleeps.
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, e) =>
                {
                    Logger.Log("Checking Internet Connection...");
                    SystemManager.CurrentSettings.IsInternetAvailable = TryConnectToAddress(@"http://www.google.com");
                };
                worker.RunWorkerAsync();
            }

            #endregion

            #region cyleNo Connectivity

            if (!SystemManager.CurrentSettings.IsCyleNoServerAvailable)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, e) =>
                {
                    // If the config or test URL is missing, nothing is done and the flag stays
                    // false.
                    if (SystemManager.CurrentSettings.Config != null && SystemManager.CurrentSettings.Config.UpdateHttpConnTest != null)
                        SystemManager.CurrentSettings.IsCyleNoServerAvailable = TryConnectToAddressWithToken(SystemManager.CurrentSettings.Config.UpdateHttpConnTest);
                };
                worker.RunWorkerAsync();
            }

            #endregion
        }

        /// <summary>
        /// Connects to an address and returns the connection status
        /// </summary>
        /// <param name="url">Address to connect.</param>
        /// <param name="maxTryCount">Max retry count.</param>
        /// <param name="timeIntervalInMiliseconds">Interval between two retries.</param>
        /// <returns>Connection status.</returns>
        internal static bool TryConnectToAddress(string url, int maxTryCount = 5, int timeIntervalInMiliseconds = 1000)
        {
            for (int i = 0; i < maxTryCount; i++)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        using (client.OpenRead(new Uri(url)))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                    //If host is invalid.
                    if (ex is UriFormatException || ex is System.ArgumentNullException)
                        return false;
                }
                // No sleep after the last try. With the defaults, a failed check sleeps four
                // times, for at least 4 s in all.
                if (i != maxTryCount - 1)
                    Thread.Sleep(timeIntervalInMiliseconds);
            }

            return false;
        }

        /// <summary>
        /// Connects to an address with authorize header and returns the connection status
        /// </summary>
        /// <param name="url">Address to connect.</param>
        /// <param name="maxTryCount">Max retry count.</param>
        /// <param name="timeIntervalInMiliseconds">Interval between two retries.</param>
        /// <returns>Connection status.</returns>
        internal static bool TryConnectToAddressWithToken(string url, int maxTryCount = 5, int timeIntervalInMiliseconds = 1000)
        {
            for (int i = 0; i < maxTryCount; i++)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        // The server's test endpoint checks this header. It is set again for each
                        // new client on every try.
                        client.Headers["AccessCode"] = "<ACCESS_CODE>";
                        using (client.OpenRead(new Uri(url)))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                    //If host is invalid.
                    if (ex is UriFormatException || ex is System.ArgumentNullException)
                        return false;
                }
                if (i != maxTryCount - 1)
                    Thread.Sleep(timeIntervalInMiliseconds);
            }

            return false;
        }
        #endregion

        #region IsActiveSession Registry Event Watcher

        internal static void RegistryIsActiveSessionChangedEvent(object sender, EventArrivedEventArgs e)
        {
            // Raised by the watcher, and called with no sender at start to read the first value. Each
            // call rereads the flag for the logged-in user's SID, not for the service account.
            string loggedInUser = SystemChecker.GetLoggedinUserSid();
            // A missing value counts as "False", so the status becomes Closed.
            string isActiveSession = RegistryUtil.GetValue(RegistryHive.Users, $@"{loggedInUser}\Software\Quaneto", "IsActiveSession", "False") as string;

            if ("True".Equals(isActiveSession, StringComparison.InvariantCultureIgnoreCase))
                SystemManager.CurrentSettings.CyleNoStatus = CyleNoStatus.Running;
            else
                SystemManager.CurrentSettings.CyleNoStatus = CyleNoStatus.Closed;

            Logger.Log("Session status changed to " + SystemManager.CurrentSettings.CyleNoStatus);
        }

        #endregion

        #region cyleNoConsole Stop Event Watcher

        internal static void CyleNoConsoleStopEventArrived(object sender, EventArrivedEventArgs e)
        {
            // The process name from the stop event, without ".exe", is used both as the key for
            // removing the watcher and as the name to watch again.
            var procName = System.IO.Path.GetFileNameWithoutExtension(e.NewEvent.Properties["ProcessName"].Value as string);
            Logger.Log("Process stopped: " + procName);
            // Stop watchers are keyed by the process name passed in, so this removes the watcher
            // whose event just fired.
            ProcessObserver.StopObservingProcess(procName, ProcessObserver.ProcessEventType.Stop);

            // Milliseconds since the first start of the current run of restarts, capped at
            // int.MaxValue: a console already running at start has no start dates (DateTime.MinValue)
            // and counts as up for long.
            int totalTimeInCrisis = Convert.ToInt32(Math.Min(int.MaxValue, (DateTime.Now - SystemManager.FirstConsoleStartDate).TotalMilliseconds));

            // Milliseconds since the most recent start. This decides how long to wait before the
            // next start and whether the run of restarts counts as over.
            int timeSinceLastStart = Convert.ToInt32(Math.Min(int.MaxValue, (DateTime.Now - SystemManager.LastConsoleStartDate).TotalMilliseconds));

            Logger.Log($"Total: {totalTimeInCrisis} - Last:{timeSinceLastStart} - Count {SystemManager.ConsoleStartCount}");

            // Restart backoff has three tiers keyed on ConsoleStartCount. Counts 0-4 wait up to
            // L1, counts 5-9 wait up to L2, and from 10 on, restarts stop until the crisis window
            // has passed.
            if (SystemManager.ConsoleStartCount < 5)
            {
                // Sleep only for the part of the interval that has not yet elapsed. With L1 = 5000
                // and a crash after 1000 ms, it sleeps 4000 ms. This blocks the WMI event thread.
                if (timeSinceLastStart < ServiceConstants.CONSOLE_START_INTERVAL_L1)
                    Thread.Sleep(ServiceConstants.CONSOLE_START_INTERVAL_L1 - timeSinceLastStart);

                // A console that stayed up more than five L1 intervals counts as stable, so the
                // count starts over.
                if (timeSinceLastStart > 5 * ServiceConstants.CONSOLE_START_INTERVAL_L1)
                    SystemManager.ConsoleStartCount = 0;
            }
            else if (SystemManager.ConsoleStartCount < 10)
            {
                if (timeSinceLastStart < ServiceConstants.CONSOLE_START_INTERVAL_L2)
                    Thread.Sleep(ServiceConstants.CONSOLE_START_INTERVAL_L2 - timeSinceLastStart);

                // The count resets here only on the tenth start, and only when that run lasted
                // more than L1 + L2. Otherwise it moves into the third tier.
                if (SystemManager.ConsoleStartCount == 9 && timeSinceLastStart > (ServiceConstants.CONSOLE_START_INTERVAL_L1 + ServiceConstants.CONSOLE_START_INTERVAL_L2))
                    SystemManager.ConsoleStartCount = 0;
            }
            else
            {
                // The window covers five L1 waits, five L2 waits and one more L2. With L1 = 5000
                // and L2 = 15000 it is 5 × 20000 + 15000 = 115000 ms.
                int crisisLimit = 5 * (ServiceConstants.CONSOLE_START_INTERVAL_L1 + ServiceConstants.CONSOLE_START_INTERVAL_L2) + ServiceConstants.CONSOLE_START_INTERVAL_L2;
                if (totalTimeInCrisis > crisisLimit)
                {
                    SystemManager.ConsoleStartCount = 0;
                }
                else
                {
                    // Returning here skips re-registering the stop watcher, so nothing restarts
                    // the console again from this path.
                    Logger.Log("Something wrong with " + procName + ". I won't try to start it any more..");
                    return;
                }
            }

            // Re-registering starts the console if it is not running and updates the start dates
            // and count. The old stop watcher was removed above, so only one stays active.
            ProcessObserver.ObserveProcessEvents(procName, CyleNoConsoleStopEventArrived, ProcessObserver.ProcessEventType.Stop);
        }
        #endregion
    }
}
