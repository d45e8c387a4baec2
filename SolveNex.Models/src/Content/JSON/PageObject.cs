/*
 * One piece of page content tied to a book, a page and an event. It is marked both for
 * data-contract serialization and for an SQLite table.
 */
using SQLite;
using System;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class PageObject
    {
        /// <summary>
        /// AutoIncrement with PrimaryKey makes SQLite assign id on insert. Because id is also a
        /// DataMember, a received value travels with the object.
        /// </summary>
        [AutoIncrement, DataMember, PrimaryKey]
        public int id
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
        public DateTime createDate
        {
            get;
            set;
        }

        [DataMember]
        public string type
        {
            get;
            set;
        }

        public PageObject()
        {

        }
    }

}
