namespace ZALVALIN.SolveNex.Models
{
    /// <summary>
    /// One student's answer to a poll, as EventDataHelper.convert_poll_answer reads it.
    /// </summary>
    public class UserPoll
    {
        public string PollId { get; set; }
        public string Data { get; set; }
        public string UserId { get; set; }
    }
}
