/*
 * Plain data holder for an app: its id, its title and its list of PageJSONData pages.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class AppJSONData
    {
        public string id { get; set; }
        public string title { get; set; }
        public List<PageJSONData> pageList { get; set; }
    }
}
