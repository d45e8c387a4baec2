/*
 * One graded answer: the event code, the student's choice, the correct choice and a flag for
 * whether they matched. Nothing here compares the choices, so correctAnswer is whatever the caller
 * sets.
 */
using System.Net.Http;

namespace SolveNex.Models.Content
{
    public class ExamResultItem
    {
        public string id
        {
            get;
            set;
        }
        public string eventCode
        {
            get;
            set;
        }
        public string studentChoice
        {
            get;
            set;
        }
        public string correctChoice
        {
            get;
            set;
        }
        public bool correctAnswer
        {
            get;
            set;
        }

        
    }
}
