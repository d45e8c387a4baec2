/*
 * Data-contract page object with the same fields as PageObject, except that id is a string rather
 * than an SQLite auto-incremented int. It has no type member and no table attributes.
 */
using System;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class PageObjectJSON_Old
    {
        [DataMember]
        public string id
        {
            get;
            set;
        }
        [DataMember]
        public string bookid
        {
            get;
            set;
        }
        [DataMember]
        public string pageid
        {
            get;
            set;
        }
        [DataMember]
        public string eventid
        {
            get;
            set;
        }
        [DataMember]
        public string content
        {
            get;
            set;
        }
        [DataMember]
        public DateTime createDate
        {
            get;
            set;
        }

        public PageObjectJSON_Old()
        {

        }
    }
}
