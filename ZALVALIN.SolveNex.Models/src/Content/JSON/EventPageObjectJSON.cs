/*
 * Data contract that groups PageObject entries under one event id for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class EventPageObjectJSON
    {
        [DataMember]
        public string eventid { get; set; }
        [DataMember]
        public List<PageObject> pageObjectList { get; set; }
    }
}
