/*
 * Holds process-wide download progress as static properties: progress data for each item kind,
 * plus name lists of players downloading, downloaded or failed and of cancelled items.
 */
using System;
using System.Collections.Generic;
using SolveNex.Utils;
using System.Collections.Concurrent;
using SolveNex.Models;

namespace CyleNoUtils.Utils
{
    /// <summary>
    /// Nothing here creates the lists, so each stays null until a caller assigns it. List&lt;T&gt;
    /// has no built-in locking, so callers that share these lists across threads must synchronize.
    /// </summary>
    public class DownloadProgressUtil
    {
        public static List<DownloadAOProgressData> DownloadAOProgressDataList { get; set; }

        public static List<DownloadMobileAppProgressData> DownloadMobileAppProgressDataList { get; set; }

        public static List<DownloadDocumentProgressData> DownloadDocumentProgressDataList { get; set; }

        //Download
        public static List<String> DownloadingPlayers { get; set; }
        public static List<String> DownloadedPlayers { get; set; }
        public static List<String> FailedPlayers { get; set; }
        /// <summary>
        /// The total count is stored as a string, not a number.
        /// </summary>
        public static String TotalPlayersCount { get; set; }
        public static List<String> CancelledAOList { get; set; }
        public static List<String> CancelledMobileAppsList { get; set; }
        public static List<String> CancelledSharepointDocumentsList { get; set; }
    }
}
