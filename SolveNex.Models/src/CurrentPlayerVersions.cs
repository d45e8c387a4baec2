/*
 * Version numbers of the player frameworks: three integers, plus a widget player version kept as a
 * string.
 */
namespace SolveNex.Models
{
    public class CurrentPlayerVersions
    {
        public int ExternalWidgetFrameworkVersion { get; set; }
        public int PageFrameworkVersion { get; set; }
        public int WidgetFrameworkVersion { get; set; }
        public string WidgetPlayerVersion { get; set; }
    }
}
