/*
 * Dapper.Contrib row for table SentExam, keyed by SentPageId, with OriginalPageId kept as a
 * separate value.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("SentExam")]
    public class SentExam
    {
        [ExplicitKey]
        public string SentPageId { get; set; }
        public string Title { get; set; }
        public string OriginalPageId { get; set; }
        /// <summary>
        /// Each of the three assigned lists is stored as one string column.
        /// </summary>
        public string AssignedClassroomList { get; set; }
        public string AssignedEventList { get; set; }
        public string AssignedUserList { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Duration { get; set; }
        public bool Randomization { get; set; }
        public bool ResultVisible { get; set; }
        public string ExamType { get; set; }
        /// <summary>
        /// This is separate from EndDate; the class does not derive one from the other.
        /// </summary>
        public bool EndedByTeacher { get; set; }
        public string SessionId { get; set; }
    }
}
