/*
 * Installs downloaded MSI update packages one at a time. Two parallel queues hold the msiexec
 * process and its UpdateItem, and a static flag keeps a second drain from starting while one runs.
 * Each install kills the item's executables, runs msiexec and waits for it to exit. It then checks
 * the installed version by the package's UpgradeCode, stores the resulting status and reports it
 * to the server. The drain keeps calling itself until the queues are empty.
 */
using ZALVALIN.SolveNex.Models.Update;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.WCFMaintenanceService.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace ZALVALIN.WCFMaintenanceService.Utils
{
    class MsiInstallManager
    {
        /// <summary>
        /// Kept in lockstep with MsiItemQueue: entries are always enqueued and dequeued in pairs,
        /// so the Nth process belongs to the Nth update item.
        /// </summary>
        static readonly Queue<UpdateItem> UpdateItemQueue = new Queue<UpdateItem>();
        static readonly Queue<Win32ProcessHelper> MsiItemQueue = new Queue<Win32ProcessHelper>();
        /// <summary>
        /// True while DequeueItems is draining the queues; it is reset only in DequeueItems' catch
        /// block, which is reached when the queues run out.
        /// </summary>
        static bool IsMsiInstallInProgress { get; set; }

        /// <summary>
        /// Runs on the caller's thread. If no drain is active, this call installs the item (and any
        /// queued after it) before returning.
        /// </summary>
        public static void EnqueueItem(Win32ProcessHelper msiItem, UpdateItem updateItem)
        {
            Logger.Log("MSI package added to queue " + updateItem.Name + "_v" + updateItem.Version);
            MsiItemQueue.Enqueue(msiItem);
            UpdateItemQueue.Enqueue(updateItem);
            ItemAdded();
        }

        static void ItemAdded()
        {
            if (!IsMsiInstallInProgress)
            {
                DequeueItems();
            }
        }

        static void DequeueItems()
        {
            try
            {
                IsMsiInstallInProgress = true;
                // Dequeue on an empty queue throws InvalidOperationException; the catch below
                // treats that as the normal end of the drain and clears the in-progress flag.
                var msiItem = MsiItemQueue.Dequeue();
                var updateItem = UpdateItemQueue.Dequeue();

                Logger.Log("Update started-" + updateItem.Name + "_v" + updateItem.Version);

                updateItem.UpdateStartDateUtc = DateTime.UtcNow;
                updateItem.Status = UpdateStatus.Installing;
                UpdateUtil.UpdateOrInsertUpdateItem(updateItem);

                // ExecutableNames is a comma-separated list; each entry's extension is stripped
                // because GetProcessesByName expects a bare process name.
                foreach (var executableName in updateItem.ExecutableNames.Split(','))
                {
                    var executableProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(executableName));
                    foreach (var executableProcess in executableProcesses)
                    {
                        try
                        {
                            // The maintenance service's own process is skipped so an update that
                            // lists it does not kill the service doing the install.
                            if (executableProcess.ProcessName != ServiceConstants.CyleNoMaintenanceServiceExeName)
                            {
                                executableProcess.Kill();
                            }
                        }
                        catch
                        {
                            Logger.LogWarn($"Cant kill {executableProcess.ProcessName} which is executable of {updateItem.Name}_v{updateItem.Version}");
                        }
                    }
                }

                // A short pause gives the killed processes time to exit before msiexec starts
                // replacing their files.
                Thread.Sleep(100);

                msiItem.RunAsAdmin();
                Logger.Log("MSI package install started " + updateItem.Name + "_v" + updateItem.Version);
                msiItem.WaitForExit();

                // The UpgradeCode read from the downloaded .msi identifies the installed product,
                // so the version that actually landed can be checked.
                var updateUpgradeCode = MSIHelper.GetPropertyOfMSI(updateItem.DownloadPath, "UpgradeCode");
                var versionAfterUpdate = MSIHelper.GetInstalledMSIVersionByUpgradeCode(updateUpgradeCode);
                var updateVersion = Version.Parse(updateItem.Version);
                if (versionAfterUpdate == null)
                {
                    updateItem.Status = UpdateStatus.UpdateFailed;
                }
                else updateItem.Status = updateVersion.CompareTo(versionAfterUpdate) > 0 ? UpdateStatus.UpdateFailed : UpdateStatus.Succeeded;
                updateItem.UpdateFinishDateUtc = DateTime.UtcNow;
                UpdateUtil.UpdateOrInsertUpdateItem(updateItem);
                UpdateUtil.SendInstallStatusToServer(updateItem);
                Logger.Log("MSI package install finished " + updateItem.Name + "_v" + updateItem.Version);
                Logger.Log("Update finished: " + updateItem.Name + "_v" + updateItem.Version);
                // Recursion drives the drain: each finished install moves on to the next queued
                // pair, until an empty queue throws.
                DequeueItems();
            }
            catch (Exception ex)
            {
                // InvalidOperationException is the expected empty-queue signal and is not logged.
                // Any other failure, such as a server error while reporting, is logged and also
                // ends the drain; items still queued wait for the next EnqueueItem call.
                if (!(ex is InvalidOperationException))
                {
                    Logger.LogError(ex, "DequeueMSIItem- ");
                }
                IsMsiInstallInProgress = false;
            }
        }
    }
}
