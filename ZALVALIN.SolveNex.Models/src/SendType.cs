/*
 * Kinds of send that start at 1, so the default value 0 names no member.
 */
namespace ZALVALIN.SolveNex.Models
{
    public enum SendType
    {
        SingleObject = 1,
        AdditionalResource = 2,
        MyZalvalinFiles = 3,
        Document = 4
    }
}
