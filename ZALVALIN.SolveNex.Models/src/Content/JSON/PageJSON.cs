/*
 * Data contract for a page: its id, thumbnail, total file count and its EventJSON events with
 * their files.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class PageJSON
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string thumbnail { get; set; }
        [DataMember]
        public int totalFileCount { get; set; }
        [DataMember]
        public List<EventJSON> events { get; set; }
    }
}
