/*
 * User roles. Teacher is 0 and is thus the default, while DebugUser is -1.
 */
namespace ZALVALIN.SolveNex.Models
{
    public enum UserType
    {
        DebugUser = -1,
        Teacher = 0,
        Student = 1,
        AOStudent =2
    }
}
