/*
 * Maps TeacherStarData, keyed by StudentPrincipalName, with the student's classroom and school,
 * the current star count and the count at the last sync.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models
{
    [Table("TeacherStarData")]
    public class TeacherStarData
    {
        [ExplicitKey]
        public string StudentPrincipalName { get; set; }

        public string StudentClassroom { get; set; }
        public string StudentSchool { get; set; }

        public int StarCount { get; set; }
        /// <summary>
        /// LastSyncedStarCount and SyncDate are set separately from StarCount; nothing here updates
        /// them together.
        /// </summary>
        public int LastSyncedStarCount { get; set; }
        public DateTime SyncDate { get; set; }
    }
}
