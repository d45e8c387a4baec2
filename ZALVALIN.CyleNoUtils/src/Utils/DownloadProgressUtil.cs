/*
 * Holds download progress state in static properties, so all code in the process reads and writes
 * the same lists and count. Each property stays null until some caller assigns it, so readers must
 * assign it or check it for null first.
 */
using ZALVALIN.SolveNex.Models;
using System.Collections.Generic;

namespace ZALVALIN.CyleNoUtils.Utils
{
    public class DownloadProgressUtil
    {
        public static List<DownloadAOProgressData> DownloadAOProgressDataList { get; set; }
        public static List<DownloadMobileAppProgressData> DownloadMobileAppProgressDataList { get; set; }
        public static List<DownloadDocumentProgressData> DownloadDocumentProgressDataList { get; set; }
        public static List<string> DownloadingPlayers { get; set; }
        public static List<string> DownloadedPlayers { get; set; }
        public static List<string> FailedPlayers { get; set; }
        public static string TotalPlayersCount { get; set; }
        public static List<string> CancelledAOList { get; set; }
        public static List<string> CancelledMobileAppsList { get; set; }
        public static List<string> CancelledSharepointDocumentsList { get; set; }

    }
}
