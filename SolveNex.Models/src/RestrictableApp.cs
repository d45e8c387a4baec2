/*
 * Describes an app by its package, developer and executable name.
 */
namespace SolveNex.Models
{
    public class RestrictableApp
    {
        public string Package { get; set; }
        public string Developer { get; set; }
        public string ExeName { get; set; }

    }
}
