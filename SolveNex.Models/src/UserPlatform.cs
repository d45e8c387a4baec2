/*
 * Implicit values ActiveDirectory 0 and Sharepoint 1; reordering would swap them.
 */
namespace SolveNex.Models
{
    public enum UserPlatform
    {
        ActiveDirectory,        //0
        Sharepoint              //1
    } //.class
}
