/*
 * Plain carrier for one event as received, with its widgets, subobjectives and keywords nested as
 * lists.
 */
using System.Collections.Generic;

namespace SolveNex.Models.Content.JSON
{
    public class EventJSONData
    {
        public string id                                    { get; set; }
        public string title                                 { get; set; }
        public string topTitle                              { get; set; }
        public string code                                  { get; set; }
        public int    classroom                             { get; set; }
        public int    version                               { get; set; }
        public int    type                                  { get; set; }
        public string displayName                           { get; set; }
        public string eventType                             { get; set; }
        /// <summary>
        /// The Event(EventJSONData) constructor ignores these three lists. Widget and Keyword each
        /// have a constructor that takes the matching item type.
        /// </summary>
        public List <WidgetJSONData>    widgets             { get; set; }
        public List <SubobjectiveJSONData> subobjectiveList { get; set; }
        public List <KeywordJSONData>   keywordList         { get; set; }

        
        
       
        public EventJSONData()
	    {

	    }

    }
}
