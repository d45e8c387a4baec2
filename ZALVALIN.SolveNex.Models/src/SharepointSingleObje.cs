/*
 * Maps the SharepointSingleObje table through Dapper.Contrib, keyed by the LOId string. It caches
 * item metadata, created and modified dates, and two download flags.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models
{
    [Table("SharepointSingleObje")]
    public class SharepointSingleObje
    {
        [ExplicitKey]
        public string  LOId { get; set; }
        public string Title { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string FileLeafRef { get; set; }
        public string TypeTerm { get; set; }
        public string ShortDesc { get; set; }
        public string ItemNumber { get; set; }
        /// <summary>
        /// Title1 to Title4 are separate strings, not derived from Title.
        /// </summary>
        public string Title1 { get; set; }
        public string Title2 { get; set; }
        public string Title3 { get; set; }
        public string Title4 { get; set; }
        public string Thumbnail { get; set; }
        public int Author { get; set; }
        public string Link { get; set; }
        /// <summary>
        /// An int, so LoSize cannot hold values above 2,147,483,647.
        /// </summary>
        public int LoSize { get; set; }
        /// <summary>
        /// The two download flags are independent, so either can be true without the other.
        /// </summary>
        public bool IsDownloaded { get; set; }
        public bool IsDownloadedToSchoolServer { get; set; }
    }
}
