namespace SolveNex.Models.Content
{
    /// <summary>
    /// Link row joining a page to an event.
    /// </summary>
    public class PageEvent
    {
        public string PageId { get; set; }
        public string EventId { get; set; }

        /// <summary>
        /// The second argument is stored as PageId.
        /// </summary>
        public PageEvent(string eventId, string widgetId)
        {
            EventId = eventId;
            PageId = widgetId;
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
