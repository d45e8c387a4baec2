/*
 * Two update sources; zero, the default value, is SCCM.
 */
namespace SolveNex.Models
{
    public enum UpdatePlatform
    {
        SCCM = 0,
        CyleNoUpdateWeb = 1
    } //.class
}
