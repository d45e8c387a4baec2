/*
 * Plain holder for a playable item as received. Playable's constructor copies every field into its
 * upper-case properties.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class PlayableJSONData
    {
        public string id { get; set; }
        public string title { get; set; }
        public string fileName { get; set; }
        public string fileExtension { get; set; }
        public string description { get; set; }
        public string itemNum { get; set; }
        public string launchUrl { get; set; }
        public string url { get; set; }
        public string keywords { get; set; }
        public string course { get; set; }
        public  int version { get; set; }
        /// <summary>
        /// This is an int here and is widened to Playable's long SIZE on copy.
        /// </summary>
        public  int size { get; set; }
        public string thumbnailUrl { get; set; }
        public string thumbnailType { get; set; }
        public string type { get; set; }
        public string techType { get; set; }
        public string eduType { get; set; }
        public string commonType { get; set; }
        /// <summary>
        /// Copied to DOWNLOADED, which Dapper.Contrib maps as a column of the Playable table.
        /// </summary>
        public  bool downloaded { get; set; }
        public bool androidCompatible { get; set; }
    }
}
