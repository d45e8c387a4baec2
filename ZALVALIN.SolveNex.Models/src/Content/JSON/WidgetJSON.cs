/*
 * Data contract for a widget with its launch location, itemNum, version and its own FileJSONObject
 * files. EventJSON lists these per event.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class WidgetJSON
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string launchLocation { get; set; }
        [DataMember]
        public string itemNum { get; set; }
        [DataMember]
        public List<FileJSONObject> files { get; set; }
        [DataMember]
        public int version { get; set; }
    }
}
