/*
 * Keyword id and name as received; Keyword copies both.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class KeywordJSONData
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
