/*
 * Maps WorkPlanLMSData, keyed by PageId, linking each page to ContenId and UserId strings.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models
{
    [Table("WorkPlanLMSData")]
    public class WorkPlanLMSData
    {
        [ExplicitKey]
        public string PageId { get; set; }
        public string ContenId { get; set; }
        public string UserId { get; set; }
    }
}
