/*
 * Dapper.Contrib row for table SentTestReport holding a student's result: identity fields, score,
 * answer counts and answer strings.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("SentTestReport")]
    public class SentTestReport
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Title { get; set; }        
        public string ExamType { get; set; }     
        public string PrincipalName { get; set; }
        public string StudentClassroom { get; set; }
        public string StudentSchool { get; set; }
        /// <summary>
        /// Score is a string while the counts are ints; nothing here computes one from the other.
        /// </summary>
        public string Score { get; set; }
        public int TotalAnswerCount { get; set; }
        public int TrueAnswerCount { get; set; }
        public string CorrectAnswers { get; set; }
        public string StudentAnswers { get; set; }
        public bool ReportSubmitted { get; set; }
        public string TeacherUsername { get; set; }
        public string Coursename { get; set; }
    }
}
