/*
 * Dapper.Contrib row for table ReceivedExam. It holds the exam's descriptive fields, its schedule,
 * duration and options, and the teacher and school it came from; Id is supplied by the caller.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("ReceivedExam")]
    public class ReceivedExam
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CourseName { get; set; }
        public int Classroom { get; set; }
        public string Thumbnail { get; set; }
        public bool Assesment { get; set; }
        public int Type { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// AssignedEventList and AssignedClassroomList are single strings, not collections; this
        /// class enforces no format on them.
        /// </summary>
        public string AssignedEventList { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// A plain int; this class sets no unit or range for it.
        /// </summary>
        public int Duration { get; set; }
        public bool Randomization { get; set; }
        public bool ResultVisible { get; set; }
        public string ExamType { get; set; }
        public string TeacherUsername { get; set; }
        public string AssignedClassroomList { get; set; }
        public string SchoolName { get; set; }
    }
}
