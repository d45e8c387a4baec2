/*
 * Test report with no SQLite attributes. It carries the same student and answer fields as
 * SentTestReport, but names them Classroom and SchoolName and lacks the submission, teacher and
 * course fields.
 */
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class TestReport
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string ExamType { get; set; }
        public string PrincipalName { get; set; }
        public string Classroom { get; set; }
        public string SchoolName { get; set; }
        public string Score { get; set; }
        public int TotalAnswerCount { get; set; }
        public int TrueAnswerCount { get; set; }
        public string CorrectAnswers { get; set; }
        public string StudentAnswers { get; set; }

        
        
    }
    
}
