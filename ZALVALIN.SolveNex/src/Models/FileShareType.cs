/*
 * Names five file-share categories, numbered zero to four by default.
 */
namespace ZALVALIN.SolveNex.Models
{
    public enum FileShareType
    {
        myDocument,
        zalvalinDocument,
        zalvalinExam,
        screenManagement,
        myZALVALINFiles
    }
}
