/*
 * Stored test report keyed by Id. It holds a student's score, the answer counts, the correct and
 * given answers, and whether the report was submitted.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class SentTestReport
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string ExamType { get; set; }
        public string PrincipalName { get; set; }
        public string StudentClassroom { get; set; }
        public string StudentSchool { get; set; }
        /// <summary>
        /// Score is a string kept apart from the integer TotalAnswerCount and TrueAnswerCount, and
        /// nothing here derives one from the others.
        /// </summary>
        public string Score { get; set; }
        public int TotalAnswerCount { get; set; }
        public int TrueAnswerCount { get; set; }
        public string CorrectAnswers { get; set; }
        public string StudentAnswers { get; set; }
        /// <summary>
        /// False until set.
        /// </summary>
        public Boolean ReportSubmitted { get; set; }
        public string TeacherUsername { get; set; }
        public string Coursename { get; set; }

        
        public SentTestReport()
        {
            
        }
    }
    

}
