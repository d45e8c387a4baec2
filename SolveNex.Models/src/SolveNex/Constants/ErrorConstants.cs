/*
 * Composite format strings for error messages, with {0} and {1} placeholders filled at formatting
 * time.
 */
namespace SolveNex.Constants
{
    public class ErrorConstants
    {
        public const string ERROR_OCCURED_WHEN_GETTING_WIDGET_INFO = "Error occured when getting widget (Id:{0})  from {1}";

        public const string ERROR_OCCURED_WHEN_SENDING_FILE = "Error occured when sending file: FileInfo:\n{0}";
    }
}
