/*
 * A single update item kind; Msi, which is 0, is also the default.
 */
namespace ZALVALIN.SolveNex.Models.Update
{
    public enum UpdateItemType
    {
        Msi = 0
    }
}
