/*
 * Dapper.Contrib row for table Keyword, built from KeywordJSONData or left empty for Dapper. Id is
 * supplied by the caller.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Keyword")]
    public class Keyword
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Passing a null kw throws.
        /// </summary>
        public Keyword(KeywordJSONData kw)
        {
            this.Id = kw.id;
            this.Name = kw.name;
        }
        public Keyword() { }
    }
}
