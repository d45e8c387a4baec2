/*
 * Maps rows of the AuthorizedApps table through Dapper.Contrib, keyed by the Publisher string.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models
{
    [Table("AuthorizedApps")]
    public class AuthorizedApps
    {
        [ExplicitKey]
        public string Publisher { get; set; }
        public string DisplayName { get; set; }
    }
}
