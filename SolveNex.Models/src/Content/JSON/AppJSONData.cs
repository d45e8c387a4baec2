/*
 * Parsed app payload: an id, a title and its pages as PageJSONData, each of which carries its own
 * events.
 */
using System.Collections.Generic;
using SQLite;

namespace SolveNex.Models.Content.JSON
{
    public class AppJSONData
    {
        public string id                        { get; set; }
        public string title                     { get; set; }
        public List<PageJSONData> pageList        { get; set; }

        public AppJSONData()
	    {

	    }

    }
}
