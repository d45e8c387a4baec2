/*
 * Data contract for one file reference with id, name and path, used by EventJSON and WidgetJSON.
 */
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class FileJSONObject
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string path { get; set; }
    }
}
