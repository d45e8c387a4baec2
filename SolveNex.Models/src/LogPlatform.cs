/*
 * Two members; zero, the default value, is EventLogs.
 */
namespace SolveNex.Models
{
    public enum LogPlatform
    {
        EventLogs=0,
        Log4Net=1
    }
}
