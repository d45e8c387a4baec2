/*
 * Maps the TeacherPosition table through Dapper.Contrib, holding a teacher's position, branch, and
 * the school, city and county names and codes.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models
{
    [Table("TeacherPosition")]
    public class TeacherPosition
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string PrincipalName { get; set; }
        public string TeacherBranch { get; set; }
        public string Position { get; set; }
        public string CityName { get; set; }
        public string CityCode { get; set; }
        public string CountyName { get; set; }
        public string CountyCode { get; set; }
        public string SchoolName { get; set; }
        public string SchoolCode { get; set; }

        /// <summary>
        /// Gives each new instance a fresh Id: a Guid formatted with "N", which is 32 lowercase hex
        /// digits with no hyphens. When a row is loaded, the stored Id replaces this value once
        /// properties are assigned.
        /// </summary>
        public TeacherPosition()
        {
            Id = Guid.NewGuid().ToString("N").ToLower();
        }
    }
}
