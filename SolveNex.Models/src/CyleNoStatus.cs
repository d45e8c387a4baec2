/*
 * Two session states; default(CyleNoStatus), being zero, reads as NotInSession.
 */
namespace SolveNex.Models
{
    public enum CyleNoStatus
    {
        NotInSession = 0,
        InSession = 1
    } //.class
}
