/*
 * Parsed keyword with an id and a name; Keyword's constructor copies both.
 */
namespace SolveNex.Models.Content.JSON
{
    public class KeywordJSONData
    {
        public string id            { get ;set ;}
        public string name                { get; set; }

	    public KeywordJSONData()
	    {

	    }

    }

}
