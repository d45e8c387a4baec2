/*
 * Send progress states that start at 1, so default(ProgressStatus), which is 0, is unnamed.
 */
namespace ZALVALIN.SolveNex.Models
{
    public enum ProgressStatus
    {
        Queued = 1,
        Sending = 3,
        OnError = 4,
        Finished = 5,
        Cancelled = 6
    }
}
