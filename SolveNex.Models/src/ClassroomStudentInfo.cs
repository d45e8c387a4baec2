/*
 * Table row, mapped through sqlite-net, describing one student in a classroom. It holds identity
 * fields, network addresses, an active flag, battery level and request time, along with classroom,
 * school and branch labels.
 */
using SQLite;
using System;

namespace SolveNex.Models
{
    public class ClassroomStudentInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string StudentNumber { get; set; }
        /// <summary>
        /// The key attribute is on PrincipalName, not Id, so rows are identified by principal name
        /// and a second row with the same one clashes with the first.
        /// </summary>
        [PrimaryKey]
        public string PrincipalName { get; set; }
        public string AlriniaId { get; set; }
        public string IPAddress { get; set; }
        public Boolean IsActive { get; set; }
        public float BatteryLevel { get; set; }
        public DateTime ReqTime { get; set; }

        public string Classroom { get; set; }
        public string SchoolName { get; set; }
        public string TeacherBranch { get; set; }
        public string MacAddress { get; set; }

    }
}
