/*
 * Export entry with a version and a type; its id comes from the IdentifieableJSONObject data
 * contract it extends.
 */
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ExportDataJSON: IdentifieableJSONObject
    {
        [DataMember]
        public int version { get; set; }
        [DataMember]
        public string type { get; set; }
    }
}
