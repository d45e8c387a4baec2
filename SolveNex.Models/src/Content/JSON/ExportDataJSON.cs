/*
 * Export entry that adds version and type to the id inherited from IdentifieableJSONObject, which
 * is also a data contract.
 */
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ExportDataJSON : IdentifieableJSONObject
    {
        [DataMember]
        public int version { get; set; }
        [DataMember]
        public string type { get; set; }
    }
}
