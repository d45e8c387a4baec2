/*
 * Explicit values 0–2; default(ActiveCyleNoServerType) is SchoolServer, not None.
 */
namespace SolveNex.Models
{
    public enum ActiveCyleNoServerType
    {
        SchoolServer=0,
        GlobalServer=1,
        None=2

    } //.class
}
