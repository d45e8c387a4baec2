/*
 * Page object that is both serialized as a data contract and stored in table PageObject through
 * Dapper.Contrib.
 */
using System;
using System.Runtime.Serialization;
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    [Table("PageObject")]
    public class PageObject
    {
        /// <summary>
        /// Key marks id as database-generated: Dapper.Contrib leaves it out of inserts and returns
        /// the new value.
        /// </summary>
        [Key]
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public string content { get; set; }
        [DataMember]
        public string bookid { get; set; }
        [DataMember]
        public string pageid { get; set; }
        [DataMember]
        public string eventid { get; set; }
        [DataMember]
        public DateTime createDate { get; set; }
        [DataMember]
        public string type { get; set; }
    }
}
