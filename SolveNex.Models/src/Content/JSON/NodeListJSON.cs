/*
 * Data-contract root holding the top-level NodeJSON list of a tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class NodeListJSON
    {
        [DataMember]
        public List<NodeJSON> nodeList { get; set; }
    }
}
