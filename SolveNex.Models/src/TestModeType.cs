/*
 * Implicit values 0–3 follow declaration order; inserting a member renumbers later ones.
 */
namespace SolveNex.Models
{
    public enum TestModeType
    {
        Consortium, //0
        CyleNo, //1
        VCollab, //2
        Web //3
    }//.enum
}
