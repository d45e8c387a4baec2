/*
 * Bundles two connectivity flags, an offline-capability flag and a User; it holds no logic.
 */
namespace ZALVALIN.SolveNex.Models
{
    public class OfflineConfigurationData
    {
        public bool InternetStatus { get; set; }
        public bool CyleNoServerStatus { get; set; }
        public User User { get; set; }
        public bool IsOfflineCapable { get; set; }   
    }
}
