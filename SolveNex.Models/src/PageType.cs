/*
 * Three page kinds, 0–2; the default value is lessonPlan.
 */
namespace SolveNex.Models
{
    public enum PageType
    {
        lessonPlan = 0,
        workPlan = 1,
        exam = 2
    } //.class
}
