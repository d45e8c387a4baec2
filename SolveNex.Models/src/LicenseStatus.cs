/*
 * Zero is LicenseIsValid, so default(LicenseStatus) reads as a valid licence.
 */
namespace SolveNex.Models
{
    public enum LicenseStatus
    {
        LicenseIsValid = 0,
        LicenseExpired = 1,
        ValidationFailed = 2
    } //.class
}
