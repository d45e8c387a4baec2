/*
 * Data holder with a single settable ProductJson string for an allowed-app entry.
 */
namespace SolveNex.Models
{
    public class AllowedApps
    {
        public string ProductJson { get; set; }
    }
}
