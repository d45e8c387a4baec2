/*
 * Data contract that wraps the top-level NodeJSON list of a node tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class NodeListJSON
    {
        [DataMember]
        public List<NodeJSON> nodeList { get; set; }
    }
}
