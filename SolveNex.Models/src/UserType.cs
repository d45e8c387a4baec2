/*
 * Teacher is 0, so default(UserType) reads as Teacher.
 */
namespace SolveNex.Models
{
    public enum UserType
    {
        Teacher = 0,
        Student = 1,
        DebugUser = 2
    } //.enum
}
