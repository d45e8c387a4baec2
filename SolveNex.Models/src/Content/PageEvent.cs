/*
 * Link row between a page and an event. The string constructor takes eventId first and pageId
 * second, the reverse of the property order.
 */
namespace SolveNex.Models.Content
{
    public class PageEvent
    {
        public string PageId { get; set; }
        public string EventId { get; set; }

        public PageEvent(string eventId, string pageId)
        {
            EventId = eventId;
            PageId = pageId;
        }

        public PageEvent(Page page, Event eventt)
        {
            EventId = eventt.Id;
            PageId = page.Id;
        }
        public PageEvent()
        {

        }
    }
}
