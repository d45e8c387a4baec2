/*
 * Storage model for one event. Id is the primary key and the SQLite attributes mark Code as
 * unique; the display fields are filled from an EventJSONData.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class Event
    {

        [PrimaryKey]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Unique means two events in one table cannot share a Code, so a second insert with the
        /// same code fails.
        /// </summary>
        [Unique]
        public string Code
        {
            get;
            set;
        }

        public int Version
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string TopTitle
        {
            get;
            set;
        }

        public int Classroom
        {
            get;
            set;
        }

        public int Type
        {
            get;
            set;
        }

        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// The JSON constructor does not set SortOrder, so it stays 0 until assigned.
        /// </summary>
        public int SortOrder
        {
            get;
            set;
        }

        public string EventType
        {
            get;
            set;
        }
        
        /// <summary>
        /// Copies nine scalar fields one by one and does not copy the widget, subobjective and
        /// keyword lists of eventJSON. A null eventJSON throws NullReferenceException.
        /// </summary>
        public Event(EventJSONData eventJSON)
        {
            Id = eventJSON.id;
            Code = eventJSON.code;
            Version = eventJSON.version;
            Title = eventJSON.title;
            TopTitle = eventJSON.topTitle;
            Classroom = eventJSON.classroom;
            Type = eventJSON.type;
            DisplayName = eventJSON.displayName;
            EventType = eventJSON.eventType;
        }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public Event()
        {
           
        }
    }
}
