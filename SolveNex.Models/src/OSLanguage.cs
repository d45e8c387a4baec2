/*
 * Three languages plus NotSupportedLanguage at 3; the default value is Turkish.
 */
namespace SolveNex.Models
{
    public enum OSLanguage
    {
        Turkish = 0,
        English = 1,
        Russian = 2,
        NotSupportedLanguage = 3
    } //.class
}
