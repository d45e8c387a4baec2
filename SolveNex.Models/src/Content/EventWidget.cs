/*
 * Link row between an event and a widget, built either from two ids or from the two objects, whose
 * Id values it copies.
 */
namespace SolveNex.Models.Content
{
    public class EventWidget
    {
        public string EventId { get; set; }
        public string WidgetId { get; set; }

        public EventWidget(string eventId,string widgetId)
        {
            EventId = eventId;
            WidgetId = widgetId;
        }

        /// <summary>
        /// Throws NullReferenceException if either argument is null.
        /// </summary>
        public EventWidget(Event eventt, Widget widget)
        {
            EventId = eventt.Id;
            WidgetId = widget.Id;
        }
        public EventWidget()
        {

        }
    }
}
