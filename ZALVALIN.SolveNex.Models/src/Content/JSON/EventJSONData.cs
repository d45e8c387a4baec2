/*
 * Plain holder for an event as received in JSON, including nested widget, subobjective and keyword
 * lists.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class EventJSONData
    {
        public string id { get; set; }
        public string title { get; set; }
        public string topTitle { get; set; }
        public string code { get; set; }
        public int classroom { get; set; }
        public int version { get; set; }
        public int type { get; set; }
        public string displayName { get; set; }
        public string eventType { get; set; }
        /// <summary>
        /// Event's constructor does not read these three lists. Widget, Subobjective and Keyword
        /// each have a constructor that takes one element of the matching type.
        /// </summary>
        public List<WidgetJSONData> widgets { get; set; }
        public List<SubobjectiveJSONData> subobjectiveList { get; set; }
        public List<KeywordJSONData> keywordList { get; set; }
    }
}
