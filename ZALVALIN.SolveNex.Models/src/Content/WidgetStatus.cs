/*
 * Three outcomes for a widget; AlreadyExist is also the default value.
 */
namespace ZALVALIN.SolveNex.Models.Content
{
    public enum WidgetStatus
    {
        AlreadyExist = 0,
        NeedsUpdate = 1,
        NotExist = 2
    }
}
