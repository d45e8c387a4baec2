/*
 * Data-contract base that supplies a serialized string id; ExportDataJSON inherits from it.
 */
using System.Net.Http;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class IdentifieableJSONObject
    {
        [DataMember]
        public string id { get; set; }

        public IdentifieableJSONObject()
        {
            
        }
    }
}
