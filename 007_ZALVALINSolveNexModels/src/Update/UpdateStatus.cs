namespace ZALVALIN.SolveNex.Models.Update
{
    /// <summary>
    /// No explicit values, so reordering or inserting members renumbers later ones.
    /// </summary>
    public enum UpdateStatus
    {
        Added,
        Downloading,
        Downloaded,
        DownloadFailed,
        Installing,
        Installed,
        InstallSucceeded,
        InstallFailed,
    }
}
