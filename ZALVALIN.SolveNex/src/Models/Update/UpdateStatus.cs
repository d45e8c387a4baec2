/*
 * Names the download and install stages an update item can be in.
 */
namespace ZALVALIN.SolveNex.Models.Update
{
    public enum UpdateStatus
    {
        Added,
        Downloading,
        Downloaded,
        DownloadFailed,
        Installing,
        Installed,
        InstallSucceeded,
        InstallFailed
    }
}
