/*
 * Dapper.Contrib row for table TeacherAssignment, with an Id supplied by the caller and
 * descriptive fields like those of Page.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("TeacherAssignment")]
    public class TeacherAssignment
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string CourseName { get; set; }
        /// <summary>
        /// This is a string here, unlike the int Classroom of Page and ReceivedExam.
        /// </summary>
        public string Classroom { get; set; }
        public string Thumbnail { get; set; }
        public bool Assesment { get; set; }
        public int Type { get; set; }
        public int SortOrder { get; set; }
    }
}
