/*
 * Wraps a list of EventItem so the collection can be indexed and enumerated directly; the indexer
 * and both enumerators forward to EventItems.
 */
using Dapper.Contrib.Extensions;
using System.Collections;
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Event
{
    public class EventCollection : IEnumerable<EventItem>
    {
        public EventCollection()
        {
            EventItems = new List<EventItem>();
        }
        /// <summary>
        /// Stores the given list itself rather than a copy, so later changes to it show through; a
        /// null argument makes indexing and enumeration throw.
        /// </summary>
        public EventCollection(List<EventItem> eventItems)
        {
            EventItems = eventItems;
        }
        /// <summary>
        /// A long, while EventItem.SessionId is a string, and nothing here ties the two together.
        /// </summary>
        public long SessionId { get; set; }
        public List<EventItem> EventItems { get; set; }

        public EventItem this[int index]
        {
            get
            {
                return EventItems[index];
            }
            set
            {
                EventItems[index] = value;
            }
        }

        public IEnumerator<EventItem> GetEnumerator()
        {
            return EventItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return EventItems.GetEnumerator();
        }
    }
}
