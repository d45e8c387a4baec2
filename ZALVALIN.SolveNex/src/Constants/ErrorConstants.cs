/*
 * Composite-format error templates whose {0}, {1} placeholders are filled in order, e.g. widget Id
 * then its source.
 */
namespace ZALVALIN.SolveNex.Constants
{
    public class ErrorConstants
    {
        public const string ERROR_OCCURED_WHEN_GETTING_WIDGET_INFO = "Error occured when getting widget (Id:{0})  from {1}";

        public const string ERROR_OCCURED_WHEN_SENDING_FILE = "Error occured when sending file: FileInfo:\n{0}";
    }
}
