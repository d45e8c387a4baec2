/*
 * Data holder pairing a ProductJson string with a DisplayName for an authorized app.
 */
namespace SolveNex.Models
{
    public class AuthorizedApps
    {
        public string ProductJson { get; set; }
        public string DisplayName { get; set; }
    }
}
