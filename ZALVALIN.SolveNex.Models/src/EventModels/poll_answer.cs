/*
 * One student's answer to a poll, linking poll, student and teacher ids; every field, including
 * the duration, is a string.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class poll_answer {
        public string pollingId { get; set; }
        public string studentAnswer { get; set; }
        public string studentAnswerDuration { get; set; }
        public string studentId { get; set; }
        public string teacherId { get; set; }
    }
}
