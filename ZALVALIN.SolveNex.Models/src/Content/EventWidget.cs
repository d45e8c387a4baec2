/*
 * Pairs an event id with a widget id; no Table attribute is set here. The object constructor reads
 * both Ids and throws on a null argument.
 */
namespace ZALVALIN.SolveNex.Models.Content
{
    public class EventWidget
    {
        public string EventId { get; set; }
        public string WidgetId { get; set; }
        public EventWidget(string eventId, string widgetId)
        {
            this.EventId = eventId;
            this.WidgetId = widgetId;
        }

        public EventWidget(Event eventt, Widget widget)
        {
            this.EventId = eventt.Id;
            this.WidgetId = widget.Id;
        }

        public EventWidget() { }
    }
}
