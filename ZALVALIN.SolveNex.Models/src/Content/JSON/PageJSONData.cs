/*
 * Plain holder for a page as received. Page's constructor copies its scalars and builds the
 * thumbnail path from id and thumbnail.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class PageJSONData
    {
        public string id { get; set; }
        public string title { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public string coursename { get; set; }
        public int classroom { get; set; }
        public string thumbnail { get; set; }
        public bool assesment { get; set; }
        public int type { get; set; }
        public string pageType { get; set; }
        public string owner { get; set; }
        /// <summary>
        /// There are two event lists, eventList and events; Page's constructor reads neither.
        /// </summary>
        public List<EventJSONData> eventList { get; set; }
        public List<EventJSONData> events { get; set; }
    }
}
