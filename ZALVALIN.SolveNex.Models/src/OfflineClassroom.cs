/*
 * Maps the OfflineClassroom table, keyed by Id, adding a teacher principal name and a request
 * time. As in Classroom, setting Name copies the value into ADGroupName.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models
{
    [Table("OfflineClassroom")]
    public class OfflineClassroom
    {
        [ExplicitKey]
        public string Id { get; set; }
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                ADGroupName = value;
            }
        }
        /// <summary>
        /// Keeps its own value only when assigned after Name; any later Name assignment overwrites
        /// it.
        /// </summary>
        public string ADGroupName { get; set; }
        public string SchoolName { get; set; }
        public string TeacherPrincipalName { get; set; }

        public DateTime ReqTime { get; set; }
    }
}
