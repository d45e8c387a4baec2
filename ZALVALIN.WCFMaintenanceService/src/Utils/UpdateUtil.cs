/*
 * Drives the update cycle when the configured update platform is OwnPlatform. CheckForUpdates
 * fetches the server's current application list and compares each entry with its local record in
 * CyleNoService.db and with the version actually installed. From that it decides whether to
 * download, retry, or only correct the stored status. Downloads go to a temp .msi file and, unless
 * deferred, are passed through Update to MsiInstallManager's install queue. Each UpdateItem's
 * Status is the shared state: it is written to the local database at each transition and reported
 * to the server, along with the device query string from GetDeviceInfoParams.
 */
using ZALVALIN.SolveNex.Models;
using ZALVALIN.SolveNex.Models.Update;
using ZALVALIN.SolveNex.Utils;
using ZALVALIN.CyleNoUtils;
using ZALVALIN.CyleNoUtils.Utils;
using ZALVALIN.WCFMaintenanceService.Common;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace ZALVALIN.WCFMaintenanceService.Utils
{
    public static class UpdateUtil
    {
        /// <summary>
        /// Local store of UpdateItem records; every method opens a fresh DBManager on this path for
        /// each read or write.
        /// </summary>
        private static readonly string UPDATE_DB_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "QUANETO", "Data", "CyleNoService.db");

        /// <summary>
        /// Relative operation paths, appended to Config.UpdateHttpConn to form the request URLs.
        /// </summary>
        const string OPERATION_GET_CURRENT_APPLICATIONS = "/Update/GetCurrentApps/";
        const string OPERATION_UPDATE_DEVICE_INSTALL_STATUS = "/Update/UpdateDeviceInstallStatus";

        /// <summary>
        /// Contains no await, so it runs synchronously on the caller's thread, including any MSI
        /// install started through Update, and returns an already completed task.
        /// </summary>
        public static async Task CheckForUpdates(CyleNoStatus currentCyleNoStatus)
        {
            if (SystemManager.CurrentSettings.Config.UpdatePlatform == UpdatePlatform.OwnPlatform)
                try
                {
                    Logger.Log("Checking for updates...");
                    bool hasNewUpdate = false;

                    // A failed or non-success HTTP response throws WebException here, which the
                    // catch at the end logs together with the server address.
                    List<UpdateItem> currentUpdateItems = GetCurrentUpdates();
                    if ((currentUpdateItems != null) && (currentUpdateItems.Count > 0))
                    {
                        // The database is read once into a snapshot; later writes in the loop go
                        // through the dbItem objects, not by re-reading.
                        var dbUpdateItems = new List<UpdateItem>();
                        using (var database = new DBManager(UPDATE_DB_PATH))
                        {
                            dbUpdateItems = database.Entity<UpdateItem>().ToList();
                        }
                        foreach (var updateItem in currentUpdateItems)
                        {
                            var dbItem = dbUpdateItems.FirstOrDefault(c => c.Id == updateItem.Id);
                            if (dbItem != null)
                            {
                                Version currentVersion = Version.Parse(dbItem.Version);
                                Version updateVersion = Version.Parse(updateItem.Version);
                                // Null when the product is not installed. Version.CompareTo(null)
                                // returns a positive value, so the checks below then treat the
                                // installed version as older than the one in the database.
                                Version installedVersion = MSIHelper.GetInstalledMSIVersionByUpgradeCode(updateItem.UpgradeCode);
                                
                                // Self-correction: if the record is not Succeeded but the
                                // installed product has already reached the stored version, the
                                // record is marked Succeeded. For example, a record at 1.2.0 in
                                // UpdateFailed with 1.2.0 installed becomes Succeeded and is
                                // reported before the switch runs.
                                if (dbItem.Status != UpdateStatus.Succeeded && currentVersion.CompareTo(installedVersion) <= 0)
                                {
                                    dbItem.Status = UpdateStatus.Succeeded;
                                    using (var database = new DBManager(UPDATE_DB_PATH))
                                    {
                                        database.InsertOrUpdateEntity<UpdateItem>(dbItem);
                                    }
                                    SendInstallStatusToServer(dbItem);
                                }
                                switch (dbItem.Status)
                                {
                                    // Settled states act only when the server offers a newer
                                    // version. For example, server 1.3.0 against stored 1.2.0
                                    // gives a positive CompareTo and triggers a download.
                                    case UpdateStatus.Succeeded:
                                    case UpdateStatus.NotStarted:
                                    case UpdateStatus.UpdateScheduled:
                                        if (updateVersion.CompareTo(currentVersion) > 0)
                                        {
                                            Logger.Log($"New version found for {updateItem.Name} OldVersion={dbItem.Version} NewVersion={updateItem.Version}");
                                            DownloadAndUpdateItem(updateItem, currentCyleNoStatus);
                                            hasNewUpdate = true;
                                        }
                                        break;
                                    // Failed downloads or installs are retried regardless of
                                    // version, and the server's entry is downloaded again.
                                    case UpdateStatus.Failed:
                                    case UpdateStatus.UpdateFailed:
                                        Logger.Log($"ReDownloading {updateItem.Name} v{dbItem.Version} because of install or download failure");
                                        DownloadAndUpdateItem(updateItem, currentCyleNoStatus);
                                        hasNewUpdate = true;
                                        break;
                                    // An in-flight state whose install has already caught up is
                                    // marked Succeeded. It is then installed again only if the
                                    // server version is newer than what is installed; this path
                                    // does not set hasNewUpdate.
                                    case UpdateStatus.Downloading:
                                    case UpdateStatus.Downloaded:
                                    case UpdateStatus.Installing:
                                        Logger.Log($"Installed version of {updateItem.Name} {installedVersion}");
                                        if (currentVersion.CompareTo(installedVersion) <= 0)
                                        {
                                            dbItem.Status = UpdateStatus.Succeeded;
                                            using (var database = new DBManager(UPDATE_DB_PATH))
                                            {
                                                database.InsertOrUpdateEntity<UpdateItem>(dbItem);
                                            }
                                            if (updateVersion.CompareTo(installedVersion) > 0)
                                            {
                                                DownloadAndUpdateItem(updateItem, currentCyleNoStatus);
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise the operation is treated as stuck once an
                                            // hour or more has passed since UpdateStartDateUtc;
                                            // for example, a download started 65 minutes ago is
                                            // marked Failed and restarted. Under an hour, nothing
                                            // is done this round.
                                            if (DateTime.UtcNow.Subtract(dbItem.UpdateStartDateUtc).CompareTo(new TimeSpan(1, 0, 0)) >= 0)
                                            {
                                                Logger.Log($"ReDownloading {updateItem.Name} v{dbItem.Version} because of install or download start date is out of date updateStartDate={dbItem.UpdateStartDateUtc}");
                                                dbItem.Status = UpdateStatus.Failed;
                                                UpdateOrInsertUpdateItem(dbItem);
                                                DownloadAndUpdateItem(updateItem, currentCyleNoStatus);
                                                hasNewUpdate = true;
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                Logger.Log($"New item found {updateItem.Name} Version={updateItem.Version}");
                                // The new item is stored as NotStarted first because
                                // DownloadAndUpdateItem acts only on items it finds in the
                                // database.
                                updateItem.Status = UpdateStatus.NotStarted;
                                UpdateOrInsertUpdateItem(updateItem);
                                DownloadAndUpdateItem(updateItem, currentCyleNoStatus);
                                hasNewUpdate = true;
                            }
                        }
                    }
                    // Statuses of all stored items are reported only when this pass started at
                    // least one download.
                    if (!hasNewUpdate)
                    {
                        Logger.Log($"No update found.");
                    }
                    else
                    {
                        SendAllInstallStatuses();
                    }
                }
                catch (Exception ex)
                {
                    if (ex is WebException)
                    {
                        Logger.LogError(ex, "Cant reach CyleNo server: " + SystemManager.CurrentSettings.Config.UpdateHttpConn);
                        return;
                    }
                    Logger.LogError(ex, "CheckForUpdates: ");
                }
        }

        /// <summary>
        /// Installs items left in Downloaded status, such as those whose install
        /// DownloadAndUpdateItem deferred. An exception while handing one over marks only that item
        /// UpdateFailed, and the loop continues with the rest.
        /// </summary>
        public static void CheckDownloadedItems()
        {
            if (SystemManager.CurrentSettings.Config.UpdatePlatform == UpdatePlatform.OwnPlatform)
            {
                var downloadedItems = new List<UpdateItem>();
                using (var database = new DBManager(UPDATE_DB_PATH))
                {
                    downloadedItems = database.Entity<UpdateItem>().ToList();
                }
                foreach (var item in downloadedItems)
                {
                    try
                    {
                        if (item.Status == UpdateStatus.Downloaded)
                        {
                            Update(item);
                        }
                    }
                    catch
                    {
                        item.Status = UpdateStatus.UpdateFailed;
                        UpdateOrInsertUpdateItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// The stored record is re-read, and an item already in Downloading is skipped so the same
        /// package is not fetched twice. After a successful download, the install runs only when
        /// the service status is not Ready; otherwise the item stays Downloaded, the state
        /// CheckDownloadedItems looks for.
        /// </summary>
        private static void DownloadAndUpdateItem(UpdateItem updateItem, CyleNoStatus currentStatus)
        {
            UpdateItem dbItem = null;
            using (var database = new DBManager(UPDATE_DB_PATH))
            {
                dbItem = database.Entity<UpdateItem>().FirstOrDefault(u => u.Id == updateItem.Id);
            }
            if (dbItem != null && dbItem.Status != UpdateStatus.Downloading)
            {
                var status = DownloadItem(updateItem);
                if ((status != UpdateStatus.Failed) && currentStatus != CyleNoStatus.Ready)
                {
                    Update(updateItem);
                }
            }
        }

        private static List<UpdateItem> GetCurrentUpdates()
        {
            List<UpdateItem> currentUpdateItems;
            // The request URL is the base connection, then the operation path, then the update
            // group, then the device query string.
            var httpRequestString = $"{SystemManager.CurrentSettings.Config.UpdateHttpConn}{OPERATION_GET_CURRENT_APPLICATIONS}{SystemManager.CurrentSettings.Config.UpdateGroup}?{GetDeviceInfoParams()}";
            var httpRequest = WebRequest.CreateHttp(httpRequestString);
            httpRequest.Headers.Add("AccessCode", "<ACCESS_CODE>");
            using (var response = (HttpWebResponse)httpRequest.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var resultJson = reader.ReadToEnd();
                // The response body is a JSON array of UpdateItem; the deserialized list may be
                // null, which the caller checks.
                currentUpdateItems = JsonUtil.DeserializeObject<List<UpdateItem>>(resultJson);
            }
            httpRequest.Abort();
            return currentUpdateItems;
        }

        private static UpdateStatus DownloadItem(UpdateItem updateItem)
        {
            try
            {
                // A GUID file name in the temp folder gives each download its own .msi path, which
                // MsiInstallManager later reads.
                string downloadedFile = Guid.NewGuid().ToString();
                string localFilePath = Path.GetTempPath() + downloadedFile + ".msi";
                // The start time and Downloading status are stored before the transfer, so
                // CheckForUpdates can time out a download that never finishes.
                updateItem.UpdateStartDateUtc = DateTime.UtcNow;
                updateItem.Status = UpdateStatus.Downloading;
                UpdateOrInsertUpdateItem(updateItem);
                Logger.Log("Download started-" + updateItem.Name + "_v" + updateItem.Version);
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    // The device query string is added to the item's download URL; the body is
                    // copied in 2048-byte chunks until Read returns 0.
                    using (var stream = client.OpenRead(updateItem.RequestUrl + "?" + GetDeviceInfoParams()))
                    {
                        var buffer = new byte[2048];
                        using (var fs = File.OpenWrite(localFilePath))
                        {
                            int bytesRead;
                            while (stream != null && (bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fs.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }
                updateItem.DownloadPath = localFilePath;
                updateItem.Status = UpdateStatus.Downloaded;
                UpdateOrInsertUpdateItem(updateItem);
                Logger.Log("Download finished-" + updateItem.Name + "_v" + updateItem.Version);
            }
            catch (Exception ex)
            {
                // Any failure, from the network or the file system, leaves the item Failed, and
                // CheckForUpdates retries it on its next pass.
                updateItem.Status = UpdateStatus.Failed;
                UpdateOrInsertUpdateItem(updateItem);
                Logger.LogError(ex, "DownloadItem-");
            }
            return updateItem.Status;
        }

        private static void Update(UpdateItem updateItem)
        {
            // Only MSI items are installed; other item types are left unchanged in their current
            // status.
            switch (updateItem.ItemType)
            {
                case UpdateItemType.Msi:
                    UpdateDownloadedMsiItem(updateItem);
                    break;
                default:
                    break;
            }
        }

        private static void UpdateDownloadedMsiItem(UpdateItem updateItem)
        {
            // msiexec /i installs the package and /qn runs it with no user interface.
            var msiItem = new Win32ProcessHelper("msiexec", "msiexec", "/i " + updateItem.DownloadPath + " /qn");
            MsiInstallManager.EnqueueItem(msiItem, updateItem);
        }

        /// <summary>
        /// Sends the status as its integer enum value along with the item Id. A failed request
        /// throws to the caller; SendAllInstallStatuses catches it per item, while DequeueItems'
        /// catch ends its drain.
        /// </summary>
        public static void SendInstallStatusToServer(UpdateItem updateItem)
        {
            var httpRequestString = $"{SystemManager.CurrentSettings.Config.UpdateHttpConn}{OPERATION_UPDATE_DEVICE_INSTALL_STATUS}?{GetDeviceInfoParams()}&status={(int)updateItem.Status}&applicationId={updateItem.Id}";
            var httpRequest = WebRequest.CreateHttp(httpRequestString);
            httpRequest.Headers.Add("AccessCode", "<ACCESS_CODE>");
            httpRequest.KeepAlive = false;
            using (var response = (HttpWebResponse)httpRequest.GetResponse())
            {
                response.Close();
            }
            httpRequest.Abort();
        }

        private static string GetDeviceInfoParams()
        {
            var biosSerialNumber = SystemChecker.GetBiosSerialNumber();
            var loggedInUserName = SystemChecker.GetLoggedInUserNameFromRegistry();

            ProcessorType processorType = SystemChecker.GetProcessorType();
            OSVersion operatingSystem = SystemChecker.GetOSVersion();

            var macAddress = SystemChecker.GetMACAddress();
            // The device id is created once and stored under HKLM, so every later request from
            // this machine sends the same UniqueDeviceId.
            object uniqueDeviceId = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\QUANETO", "AutoGeneratedDeviceId", null);
            if (uniqueDeviceId == null)
            {
                string id = Guid.NewGuid().ToString().ToUpper();
                Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\QUANETO", "AutoGeneratedDeviceId", id);
                uniqueDeviceId = id;
            }

            // Values are inserted into the query string as they are, and the enum values appear by
            // name.
            return $"BiosSerialNumber={biosSerialNumber}&Username={loggedInUserName}&ProcessorType={processorType}&OSVersion={operatingSystem}&UniqueDeviceId={uniqueDeviceId}&MacAddress={macAddress}";
        }

        /// <summary>
        /// Reports every stored item, not only those changed in this pass; a failed send is logged
        /// as a warning and does not stop the remaining items.
        /// </summary>
        public static void SendAllInstallStatuses()
        {
            Logger.Log("Sending Install Statusses..");
            var itemsToSend = new List<UpdateItem>();
            using (var database = new DBManager(UPDATE_DB_PATH))
            {
                itemsToSend = database.Entity<UpdateItem>().ToList();
            }
            if (itemsToSend != null)
            {
                foreach (var itemToSend in itemsToSend)
                {
                    try
                    {
                        SendInstallStatusToServer(itemToSend);
                        Logger.Log($"Install Status of {itemToSend.Name}_v{itemToSend.Version} is sent status: {itemToSend.Status}");
                    }
                    catch
                    {
                        Logger.LogWarn($"Failed to send Status of {itemToSend.Name}_v{itemToSend.Version}, status: {itemToSend.Status}");
                    }
                }
            }
            Logger.Log("Install statusses are sent");
        }

        /// <summary>
        /// An upsert on the item's record, used for every status change written by this class and
        /// by MsiInstallManager.
        /// </summary>
        public static void UpdateOrInsertUpdateItem(UpdateItem updateItem)
        {
            using (var db = new DBManager(UPDATE_DB_PATH))
            {
                db.InsertOrUpdateEntity<UpdateItem>(updateItem);
            }
        }
    }
}
