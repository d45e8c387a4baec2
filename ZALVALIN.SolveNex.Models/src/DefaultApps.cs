/*
 * Maps the DefaultApps table, with the same shape as AuthorizedApps, keyed by Publisher.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models
{
    [Table("DefaultApps")]
    public class DefaultApps
    {
        [ExplicitKey]
        public string Publisher { get; set; }
        public string DisplayName { get; set; }
    }
}
