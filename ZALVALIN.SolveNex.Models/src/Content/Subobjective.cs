/*
 * Dapper.Contrib row for table Subobjective, built from SubobjectiveJSONData or left empty for
 * Dapper.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Subobjective")]
    public class Subobjective
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Id comes from soID. The keyword list is not copied, and a null so throws.
        /// </summary>
        public Subobjective(SubobjectiveJSONData so)
        {
            this.Id = so.soID;
            this.Name = so.name;
            this.Code = so.code;
            this.Description = so.description;
        }
        public Subobjective() { }
    }
}
