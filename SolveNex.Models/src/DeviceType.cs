/*
 * Values start at 1, so default(DeviceType), zero, names no member.
 */
namespace SolveNex.Models
{
    public enum DeviceType
    {
        DomainJoined=1,
        NonDomainJoined=2
    } //.class
}
