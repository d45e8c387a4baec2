/*
 * Data-contract shape of an event with its files and widgets; DataContractSerializer reads and
 * writes only the members marked DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class EventJSON
    {
        [DataMember]
        public string id                            { get; set;}
        [DataMember]
        public int version                          { get; set;}
        [DataMember]
        public List<FileJSONObject> files           { get; set;}
        [DataMember]
        public List<WidgetJSON> widgets             { get; set;}
    }
}
