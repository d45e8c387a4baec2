/*
 * Dapper.Contrib row for table Widget, built from WidgetJSONData or left empty for Dapper. Id is
 * supplied by the caller.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Widget")]
    public class Widget
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string LaunchLocation { get; set; }
        /// <summary>
        /// Dapper.Contrib emits property names as column names on insert and update, so renaming
        /// version or itemNum renames the columns it writes.
        /// </summary>
        public int version { get; set; }
        public string itemNum { get; set; }
        public string Thumbnail { get; set; }
        public string Title { get; set; }
        public string WidgetType { get; set; }

        public Widget(WidgetJSONData widgetJSON)
        {
            this.Id = widgetJSON.id;
            this.LaunchLocation = widgetJSON.launchLocation;
            this.version = widgetJSON.version;
            this.itemNum = widgetJSON.itemNum;
            this.Thumbnail = widgetJSON.thumbnail;
            this.Title = widgetJSON.title;
            this.WidgetType = widgetJSON.widgetType;
        }
        public Widget() { }
    }
}
