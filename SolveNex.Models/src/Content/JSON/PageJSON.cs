/*
 * Data-contract shape of a page: an id, a thumbnail, a totalFileCount and its EventJSON list, each
 * event with its own files and widgets.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class PageJSON
    {
        [DataMember]
        public string id                        { get; set; }
        [DataMember]
        public string thumbnail                 { get; set; }
        [DataMember]
        public int totalFileCount               { get; set; }
        [DataMember]
        public List<EventJSON> events           { get; set; }
        
    }
}
