/*
 * Data contract for a tree node whose childNodeList nests further NodeJSON, plus helpers that
 * derive sized thumbnail paths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class NodeJSON
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public bool leaf { get; set; }
        [DataMember]
        public string lang { get; set; }
        [DataMember]
        public bool disabled { get; set; }
        [DataMember]
        public string path { get; set; }
        [DataMember]
        public string thumbnail { get; set; }
        [DataMember]
        public string description { get; set; }
        /// <summary>
        /// Recursive: each child can carry its own childNodeList.
        /// </summary>
        [DataMember]
        public List<NodeJSON> childNodeList { get; set; }
        [DataMember]
        public int version { get; set; }

        /// <summary>
        /// Replace swaps every case-sensitive '.jpg' in thumbnail, so 'img/a.jpg' becomes
        /// 'img/a_small.jpg'. A name without '.jpg' comes back unchanged, and a null thumbnail
        /// throws.
        /// </summary>
        public string getSmallThumbnail()
        {
            return thumbnail.Replace(".jpg", "_small.jpg");
        }
        public string getMediumThumbnail()
        {
            return thumbnail.Replace(".jpg", "_medium.jpg");
        }
        public string getLargeThumbnail()
        {
            return thumbnail.Replace(".jpg", "_large.jpg");
        }
        /// <summary>
        /// Follows the same rule as getSmallThumbnail, using the '_metro.jpg' suffix.
        /// </summary>
        public string getMetroThumbnail()
        {
            return thumbnail.Replace(".jpg", "_metro.jpg");
        }
    }
}
