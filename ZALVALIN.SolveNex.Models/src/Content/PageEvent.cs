/*
 * Pairs a page id with an event id. The string constructor takes eventId first, while the object
 * constructor takes page first; a null object argument throws.
 */
namespace ZALVALIN.SolveNex.Models.Content
{
    public class PageEvent
    {
        public string PageId { get; set; }
        public string EventId { get; set; }
        public PageEvent(string eventId, string pageId)
        {
            this.EventId = eventId;
            this.PageId = pageId;
        }

        public PageEvent(Page page, Event eventt)
        {
            this.EventId = eventt.Id;
            this.PageId = page.Id;
        }

        public PageEvent() { }
    }
}
