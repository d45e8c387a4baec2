/*
 * Explicit values 0–2; default(WidgetStatus) reads as AlreadyExist, not NotExist.
 */
namespace SolveNex.Models.Content
{
    public enum WidgetStatus
    {
        AlreadyExist = 0,
        NeedsUpdate =1,
        NotExist=2
    } //.enum
}
