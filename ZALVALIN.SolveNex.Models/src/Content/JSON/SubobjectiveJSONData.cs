/*
 * Subobjective as received, with its own keyword list. Subobjective copies soID, name, code and
 * description but not the keywords.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class SubobjectiveJSONData
    {
        public string soID { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string description { get; set; }
        public List<KeywordJSONData> keywordList { get; set; }
    }
}
