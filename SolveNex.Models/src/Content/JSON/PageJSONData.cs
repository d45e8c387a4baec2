/*
 * Plain carrier for one page as received; Page's constructor turns it into a stored Page.
 */
using System.Collections.Generic;

namespace SolveNex.Models.Content.JSON
{
    public class PageJSONData
    {
        public string id                        { get ;set ;}
        public string title                     { get; set; }
        public string code                      { get; set; }
        public string description               { get; set; }
        public string coursename                { get; set; }
        public int classroom                    { get; set; }
        /// <summary>
        /// Holds only a file name stem. Page's constructor wraps it as
        /// RICHBOOKEXPORT/PAGES/{id}/{thumbnail}.jpg.
        /// </summary>
        public string thumbnail                 { get; set; }
        public bool assesment                   { get; set; }
        public int type                         { get; set; }
        public string pageType                  { get; set; }
        public string owner                     { get; set; }
        /// <summary>
        /// Two event lists of the same type; Page's constructor reads neither of them.
        /// </summary>
        public List<EventJSONData> eventList    { get; set; }
        public List<EventJSONData> events         { get; set; }

	    public PageJSONData()
	    {

	    }

    }
}
