/*
 * Data-contract wrapper that groups a list of PageObject records under one event id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class EventPageObjectJSON
    {
        [DataMember]
        public string eventid
        {
            get;
            set;
        }
        /// <summary>
        /// Holds PageObject itself, so one class serves as both the wire shape and the SQLite row.
        /// </summary>
        [DataMember]
        public List<PageObject> pageObjectList
        {
            get;
            set;
        }

        public EventPageObjectJSON()
        {

        }
    }
}
