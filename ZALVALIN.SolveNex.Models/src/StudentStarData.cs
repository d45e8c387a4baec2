/*
 * Maps StudentStarData, storing one star count per TeacherPrincipalName key.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models
{
    [Table("StudentStarData")]
    public class StudentStarData
    {
        [ExplicitKey]
        public string TeacherPrincipalName { get; set; }

        public int StarCount { get; set; }
    }
}
