/*
 * Stored keyword keyed by Id, built from a KeywordJSONData by copying id and name; a null argument
 * throws NullReferenceException.
 */
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class Keyword
    {
        [PrimaryKey]
        public string Id                        { get; set;}
        public string Name                     { get; set; }
        public Keyword(KeywordJSONData kw)
        {
            Id = kw.id;
            Name = kw.name;
        }
        public Keyword()
        {

        }
    }

}
