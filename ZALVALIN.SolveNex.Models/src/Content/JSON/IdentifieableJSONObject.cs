/*
 * Data contract base class that gives derived types a serialized id.
 */
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class IdentifieableJSONObject
    {
        [DataMember]
        public string id { get; set; }
    }
}
