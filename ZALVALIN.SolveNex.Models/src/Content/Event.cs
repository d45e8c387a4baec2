/*
 * Dapper.Contrib row for table Event. It is built from the scalar fields of an EventJSONData, or
 * created empty for Dapper.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;
using ZALVALIN.SolveNex.Models.Event;
using System;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Event")]
    public class Event
    {
        /// <summary>
        /// Id is supplied by the caller, not generated by the database.
        /// </summary>
        [ExplicitKey]
        public string Id { get; set; }
        public string Code { get; set; }
        public int Version { get; set; }
        public string Title { get; set; }
        public string TopTitle { get; set; }
        public int Classroom { get; set; }
        public int Type { get; set; }
        public string DisplayName { get; set; }
        public int SortOrder { get; set; }
        public string EventType { get; set; }


        /// <summary>
        /// Copies scalars only. The JSON widget, subobjective and keyword lists are dropped, and
        /// SortOrder stays 0 because the JSON has no counterpart.
        /// </summary>
        public Event(EventJSONData eventJSON)
        {
            this.Id = eventJSON.id;
            this.Code = eventJSON.code;
            this.Version = eventJSON.version;
            this.Title = eventJSON.title;
            this.TopTitle = eventJSON.topTitle;
            this.Classroom = eventJSON.classroom;
            this.Type = eventJSON.type;
            this.DisplayName = eventJSON.displayName;
            this.EventType = eventJSON.eventType;
        }
        public Event() { }
    }
}
