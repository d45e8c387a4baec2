/*
 * Data contract for an event with its version, file entries and WidgetJSON widgets. Only members
 * marked DataMember are serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class EventJSON
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public int version { get; set; }
        [DataMember]
        public List<FileJSONObject> files { get; set; }
        [DataMember]
        public List<WidgetJSON> widgets { get; set; }
    }
}
