/*
 * Numbers skip declaration order: NotSupportedOS is 2, Windows7 is 3.
 */
namespace SolveNex.Models
{
    public enum OSVersion
    {
        Windows8 = 0,
        Windows8_1 = 1,
        Windows7 = 3,
        NotSupportedOS = 2
    } //.class
}
