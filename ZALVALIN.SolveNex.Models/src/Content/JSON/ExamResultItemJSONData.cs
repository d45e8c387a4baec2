/*
 * One exam answer record: the event code, the student and correct choices, asstype and a
 * correctanswer flag.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class ExamResultItemJSONData
    {
        public string eventcode { get; set; }
        public string studentchoice { get; set; }
        public string correctchoice { get; set; }
        public string asstype { get; set; }
        public bool correctanswer { get; set; }
    }
}
