/*
 * A single member, Msi, at 0, which is also the default value.
 */
namespace SolveNex.Models.Update
{
    public enum UpdateItemType
    {
        Msi=0
    } //.enum
}
