/*
 * Dapper.Contrib row for table ContentPage that ties a ContentId to a PageId and a UserId.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("ContentPage")]
    public class ContentPage
    {
        [ExplicitKey]
        public string ContentId { get; set; }
        public string PageId { get; set; }
        public string UserId { get; set; }
    }
}
