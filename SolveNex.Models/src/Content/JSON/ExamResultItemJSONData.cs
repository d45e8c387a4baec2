/*
 * All-lowercase form of an exam result that adds an asstype field and has no id. ExamResultItem
 * holds the same answer fields in camel case, and no conversion between the two appears here.
 */
using System.Net.Http;

namespace SolveNex.Models.Content.JSON
{
    public class ExamResultItemJSONData
    {
        public string eventcode
        {
            get;
            set;
        }
        public string studentchoice
        {
            get;
            set;
        }
        public string correctchoice
        {
            get;
            set;
        }
        public string asstype
        {
            get;
            set;
        }
        public bool correctanswer
        {
            get;
            set;
        }

        
    }
}
