/*
 * Plain holder for a widget as received; Widget's constructor copies all seven fields into the
 * matching properties.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class WidgetJSONData
    {
        public string id { get; set; }
        public int version { get; set; }
        public string launchLocation { get; set; }
        public string itemNum { get; set; }
        public string thumbnail { get; set; }
        public string title { get; set; }
        public string widgetType { get; set; }
    }
}
