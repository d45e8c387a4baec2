/*
 * Plain carrier for one widget as received. Widget's constructor copies all seven fields, so a
 * field added here must also be copied there to be stored.
 */
namespace SolveNex.Models.Content.JSON
{
    public class WidgetJSONData
    {
        public string id                        { get; set; }
        public int version                      { get; set; }
        public string launchLocation            { get; set; }
        public string itemNum                   { get; set; }
        public string thumbnail                 { get; set; }
        public string title                     { get; set; }
        public string widgetType                { get; set; }

	    public WidgetJSONData()
	    {

	    }
    }

   
}
