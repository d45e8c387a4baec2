/*
 * Values are not in bitness order: ARM is 1, x64 is 2.
 */
namespace SolveNex.Models
{
    public enum ProcessorType
    {
        x86 = 0,
        ARM = 1,
        x64 = 2
    } //.enum
}
