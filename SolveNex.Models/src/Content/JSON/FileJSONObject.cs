/*
 * Data-contract description of one file by id, name and path, all strings. EventJSON and
 * WidgetJSON use it in their files lists.
 */
using System.Net.Http;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class FileJSONObject
    {
        [DataMember]
        public string id                    { get; set; }
        [DataMember]
        public string name                  { get; set; }
        [DataMember]
        public string path                  { get; set; }

        public FileJSONObject()
        {
            
        }
    }
}
