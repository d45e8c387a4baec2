/*
 * Enumerable collection of EventItem records with a long SessionId; indexing and enumeration both
 * go straight to EventItems.
 */
using System.Collections;
using System.Collections.Generic;

namespace SolveNex.Models.Event
{
    public class EventCollection : IEnumerable<EventItem>
    {
        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException from List.
        /// </summary>
        public EventItem this[int index]
        {
            get { return EventItems[index]; }
            set { EventItems[index] = value; }
        }

        public EventCollection()
            : base()
        {
            EventItems = new List<EventItem>();
        }

        /// <summary>
        /// Stores the given list itself rather than a copy, so later changes through either
        /// reference are seen by both. A null list makes indexing and enumeration throw.
        /// </summary>
        public EventCollection(List<EventItem> eventItems)
        {
            EventItems = eventItems;
        }

        public long SessionId { get; set; }
        public List<EventItem> EventItems { get; set; }

        public IEnumerator<EventItem> GetEnumerator()
        {
            return EventItems.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return EventItems.GetEnumerator();
        }
    }
}
