namespace SolveNex.Models.Update
{
    /// <summary>
    /// Values run in lifecycle order from Added to the install result.
    /// </summary>
    public enum UpdateStatus
    {
        Added =0,
        Downloading =1,
        Downloaded =2,
        DownloadFailed=3,
        Installing=4,
        Installed=5,
        InstallSucceeded=6,
        InstallFailed=7
    }
}
