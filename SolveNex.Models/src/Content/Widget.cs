/*
 * Stored widget keyed by Id and built by copying every field of a WidgetJSONData.
 */
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class Widget
    {
        [PrimaryKey]
        public string Id                { get; set; }

        public string LaunchLocation    { get; set; }

        /// <summary>
        /// version and itemNum are lowercase property names, so code that refers to them must use
        /// them exactly as written.
        /// </summary>
        public int version              { get; set; }

        /// <summary>
        /// Unique means two widgets in one table cannot share an itemNum, so inserting a second one
        /// fails even under a different Id.
        /// </summary>
        [Unique]
        public string itemNum           { get; set; }

        public  string Thumbnail        { get; set; }

        public string Title             { get; set; }

        public string WidgetType        { get; set; }
        
        public Widget(WidgetJSONData widgetJSON)
        {
            Id = widgetJSON.id;
            LaunchLocation = widgetJSON.launchLocation;
            version = widgetJSON.version;
            itemNum = widgetJSON.itemNum;
            Thumbnail = widgetJSON.thumbnail;
            Title = widgetJSON.title;
            WidgetType = widgetJSON.widgetType;
        }
        public Widget()
        {

        }
    }
   

}
