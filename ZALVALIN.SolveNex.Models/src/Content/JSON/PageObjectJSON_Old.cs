/*
 * Data contract with the same fields as PageObject except type, and with id held as a string
 * rather than an int.
 */
using System;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class PageObjectJSON_Old
    {
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string bookid { get; set; }
        [DataMember]
        public string pageid { get; set; }
        [DataMember]
        public string eventid { get; set; }
        [DataMember]
        public string content { get; set; }
        [DataMember]
        public DateTime createDate { get; set; }
    }
}
