/*
 * sqlite-net row linking a content ID to a page ID and a user ID, keyed by ContentId.
 */
using SQLite;

namespace SolveNex.Models.Content
{
    public class ContentPage
    {
        [PrimaryKey]
        public string ContentId { get; set; }
        public string PageId { get; set; }
        public string UserId { get; set; }

    }
}
