/*
 * Maps the License table, keyed by the LicenseCode string, along with its creation date.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models  {
    [Table("License")]
    public class License   {
        [ExplicitKey]
        public string LicenseCode { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
