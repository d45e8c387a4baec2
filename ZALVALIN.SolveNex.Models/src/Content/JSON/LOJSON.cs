/*
 * Holds a code together with a launch path and a thumbnail path.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class LOJSON
    {
        public string code { get; set; }
        public string launchPath { get; set; }
        public string thumbnailPath { get; set; }
    }
}
