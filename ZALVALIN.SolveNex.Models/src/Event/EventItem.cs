/*
 * Maps one row of the EventItem table, keyed by Id. It records an event's actor, type, date and
 * Data payload along with sync bookkeeping: SyncDate, IsSynchronized and TryCount.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models.Event
{
    [Table("EventItem")]
    public class EventItem
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string SessionId { get; set; }
        public string ActorId { get; set; }
        public EventType Type { get; set; }
        public DateTime EventDate { get; set; }
        public string Data { get; set; }
        public DateTime SyncDate { get; set; }
        public bool IsSynchronized { get; set; }
        public int TryCount { get; set; }
        /// <summary>
        /// Separate from EventDate; nothing here derives one from the other.
        /// </summary>
        public long EventDateTicks { get; set; }
    }
}
