using System.Collections.Generic;

namespace SolveNex.Models.Content.JSON
{
    /// <summary>
    /// One subobjective of an event, as the content JSON lists it.
    /// </summary>
    public class SubobjectiveJSONData
    {
        public string soID { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public List<KeywordJSONData> keywordList { get; set; }
    }
}
