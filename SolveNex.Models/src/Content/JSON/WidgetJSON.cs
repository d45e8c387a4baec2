/*
 * Data-contract shape of a widget: its launch location, item number and version, and the files it
 * needs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class WidgetJSON
    {
        [DataMember]
        public string id                        { get; set;}
        [DataMember]
        public string launchLocation            { get; set;}
        /// <summary>
        /// itemNum is a string here; Widget marks its own copy of it Unique.
        /// </summary>
        [DataMember]
        public string itemNum                   { get; set;}
        [DataMember]
        public List<FileJSONObject> files       { get; set;}

        [DataMember]
        public int version                      { get; set; }
    }
}
