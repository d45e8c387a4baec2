/*
 * One stored event entry: its session, actor, type, date, data payload and synchronisation state.
 */
using System;
using SQLite;

namespace SolveNex.Models.Event
{
    public class EventItem
    {
        /// <summary>
        /// AutoIncrement makes SQLite assign Id on insert.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Id { get; set; }
        public string SessionId { get; set; }
        public string ActorId { get; set; }
        public EventType Type { get; set; }
        public DateTime EventDate { get; set; }
        public string Data { get; set; }
        public DateTime SyncDate { get; set; }
        public bool IsSynchronized { get; set; }
        public int TryCount { get; set; }
    }
}
