/*
 * Enumerates user roles, with a debug role given value -1.
 */
namespace ZALVALIN.SolveNex.Models
{
    public enum ActiveUserType
    {
        DebugUser = -1,
        Teacher = 0,
        Student = 1,
        AOStudent = 2
    }
}
