/*
 * Kinds of update package, where Msi, with value 0, is the only kind.
 */
namespace ZALVALIN.SolveNex.Models.Update
{
    public enum UpdateItemType
    {
        Msi
    }
}
