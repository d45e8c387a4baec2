/*
 * Holds fixed status and error strings for sessions, connections, server responses, licences, and
 * downloads of content, single objects and SharePoint documents. Each is a public const, so its
 * value is copied into every calling assembly at compile time. Changing a string therefore means
 * rebuilding every project that uses it.
 */
namespace ZALVALIN.SolveNex.Constants
{
    public static class MessageConstants
    {
        /// <summary>
        /// FAIL's text is "Error", not "Fail", so code should compare against the constant rather
        /// than a literal guessed from its name.
        /// </summary>
        public const string SUCCESS = "Success";
        public const string FAIL = "Error";
        public const string CONTENT_EXISTS = "Content Exists";
        public const string ALREADY_STREAMING = "Already Streaming";
        public const string NO_SESSION = "No Session";
        public const string NO_SESSION_OFFLINE = "No Session Offline";
        public const string INVALID_SESSION_CODE = "Invalid Code";
        public const string CONNECTION_ERROR_CODE = "Connection Error";
        public const string INCOMPATIBLE_VERSION = "Incompatible Version";
        public const string TEACHER_UNREACHABLE = "Teacher Unreachable";
        public const string TEACHER_NOT_AVAILABLE = "Teacher Not Available";
        /// <summary>
        /// This value and the next are worded as sentences ending with a period, unlike the short
        /// labels around them, so exact-match comparisons must include the period.
        /// </summary>
        public const string ACCESS_DENIED = "Access is denied.";
        public const string OPERATION_NOT_FOUND = "Operation not found.";
        public const string SHARING_STOP = "Desktop sharing has stopped";
        public const string SOMEONE_ELSE_STREAMING = "Someone Else Streaming";
        public const string SMARTBOARD_NOT_FOUND = "No Active SmartBoard";
        public const string SERVER_NOT_FOUND = "Server Not Found";
        public const string SERVER_INTERNAL_ERROR = "Server Returned Internal Error";
        public const string SERVER_REQUEST_ERROR = "Server Returned Client Error";
        public const string SERVER_UNAUTHORIZED_ACCESS_ERROR = "Unauthorized Access to Server";
        public const string LICENCE_EXPIRED = "Licence Expired";
        public const string LICENCE_VALIDATION_FAILED = "Licence Validation Failed";
        /// <summary>
        /// This value and the next are written without spaces, unlike the other strings, so text
        /// built from or parsed into them cannot assume spaced words.
        /// </summary>
        public const string SYSTEM_NOT_INITIALIZED = "SystemNotInitialized";
        public const string SYSTEM_CANNOT_BE_INITIALIZED = "SystemCannotBeInitialized";        
        /// <summary>
        /// Content, single object and SharePoint downloads each get a successful, failed and
        /// cancelled triple, with CONTENT_LICENCE_VALIDATION_FAILED placed between the second and
        /// third groups.
        /// </summary>
        public const string CONTENT_DOWNLOAD_SUCCESSFUL = "Content Download Successful";
        public const string CONTENT_DOWNLOAD_FAILED = "Content Download Failed";
        public const string CONTENT_DOWNLOAD_CANCELLED = "Content Download Cancelled";
        public const string SINGLE_OBJE_DOWNLOAD_SUCCESSFUL = "Single Obje Download Successful";
        public const string SINGLE_OBJE_DOWNLOAD_FAILED = "Single Obje Download Failed";
        public const string SINGLE_OBJE_DOWNLOAD_CANCELLED = "Single Obje Download Cancelled";
        public const string CONTENT_LICENCE_VALIDATION_FAILED = "Content Licence Validation Failed";
        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_SUCCESSFUL = "Sharepoint Document Download Successful";
        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_FAILED = "Sharepoint Document Download Failed";
        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_CANCELLED = "Sharepoint Document Download Cancelled";
        public const string DOWNLOADING_NEW_WORKPLAN = "Downloading New WorkPlan";
        public const string RECEIVING_NEW_FILE = "Receiving New File";
    }
}
