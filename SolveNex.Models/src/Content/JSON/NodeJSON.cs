/*
 * Data-contract tree node. Each node holds its own fields and a childNodeList of further nodes,
 * and derives sized thumbnail paths from its thumbnail string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class NodeJSON
    {
        [DataMember]
        public string id                    { get; set; }
        [DataMember]
        public string name                  { get; set; }
        [DataMember]
        public bool leaf                    { get; set; }
        [DataMember]
        public string lang                  { get; set; }
        [DataMember]
        public bool disabled                { get; set; }
        [DataMember]
        public string path                  { get; set; }
        [DataMember]
        public string thumbnail             { get; set; }

        [DataMember]
        public string description           { get; set; }

        /// <summary>
        /// May be null, so code that walks the tree should check it before iterating.
        /// </summary>
        [DataMember]
        public List<NodeJSON> childNodeList { get; set; }

        [DataMember]
        public int version { get; set; }

        /// <summary>
        /// Replaces every ".jpg" in thumbnail with "_small.jpg", so "img/a.jpg" becomes
        /// "img/a_small.jpg". A path without ".jpg" comes back unchanged, and a null thumbnail
        /// throws NullReferenceException.
        /// </summary>
        public string getSmallThumbnail()
        {
            return thumbnail.Replace(".jpg", "_small.jpg");
        }

        /// <summary>
        /// Same rule as above with "_medium.jpg"; the next two methods use "_large.jpg" and
        /// "_metro.jpg".
        /// </summary>
        public string getMediumThumbnail()
        {
            return thumbnail.Replace(".jpg", "_medium.jpg");
        }

        public string getLargeThumbnail()
        {
            return thumbnail.Replace(".jpg", "_large.jpg");
        }

        public string getMetroThumbnail()
        {
            return thumbnail.Replace(".jpg", "_metro.jpg");
        }

    }
}
