/*
 * Maps a row of the AdditionalResource table through Dapper.Contrib. Every field is a plain
 * string, including dates, sizes and list-like values such as classrooms, except two bool download
 * flags.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("AdditionalResource")]
    public class AdditionalResource
    {
        /// <summary>
        /// ExplicitKey makes Dapper.Contrib insert the id as given instead of expecting a
        /// database-generated key, so id must be set before Insert.
        /// </summary>
        [ExplicitKey]
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string createdate { get; set; }
        public string course { get; set; }
        public string ownerId { get; set; }
        public string productId { get; set; }
        public string sharetype { get; set; }
        public string term { get; set; }
        public string classrooms { get; set; }
        public string favouriteListType { get; set; }
        public string ownerName { get; set; }
        public string currNodes { get; set; }
        public string subSubjects { get; set; }
        public string status { get; set; }
        public string commonTypes { get; set; }
        public string fileName { get; set; }
        public string fileExtension { get; set; }
        public string fileSize { get; set; }
        public string downloadUrl { get; set; }
        public string systemResource { get; set; }
        public string url { get; set; }
        public bool downloaded { get; set; }
        /// <summary>
        /// Has no Write(false) or Computed attribute, so Dapper.Contrib treats IsDownloading as a
        /// column like the others.
        /// </summary>
        public bool IsDownloading { get; set; }
    }
}
