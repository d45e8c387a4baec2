namespace ZALVALIN.SolveNex.Models.Content
{
    /// <summary>
    /// Link between a page and an event, without a table mapping.
    /// </summary>
    public class PageEvent
    {
        public string PageId { get; set; }
        public string EventId { get; set; }
        /// <summary>
        /// The second argument is stored as PageId despite its name.
        /// </summary>
        public PageEvent(string eventId, string widgetId)
        {
            this.EventId = eventId;
            this.PageId = widgetId;
        }

        public PageEvent(Page page, Event eventt)
        {
            this.EventId = eventt.Id;
            this.PageId = page.Id;
        }

        public PageEvent() { }
    }
}
