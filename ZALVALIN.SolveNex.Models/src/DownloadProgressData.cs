namespace ZALVALIN.SolveNex.Models
{
    /// <summary>
    /// Item types of DownloadProgressUtil's lists (learning objects, mobile apps, documents). No
    /// code reads their members yet, so they have none.
    /// </summary>
    public class DownloadAOProgressData
    {
    }

    public class DownloadMobileAppProgressData
    {
    }

    public class DownloadDocumentProgressData
    {
    }
}
