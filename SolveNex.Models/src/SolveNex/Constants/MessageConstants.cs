/*
 * Fixed status and error texts shared as string constants, covering success and failure, session
 * and streaming state, server and licence errors, and download results for content, single objects
 * and Sharepoint documents. Because they are const, each value is copied into every referencing
 * assembly at compile time. Editing a text therefore takes effect in another assembly only after
 * that assembly is rebuilt.
 */
using System;

namespace SolveNex.Constants
{
    public static class MessageConstants
    {
        public const string SUCCESS = "Success";

        /// <summary>
        /// The value is Error, not Fail, so the text differs from the constant name.
        /// </summary>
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
        /// Ends with a period, as OPERATION_NOT_FOUND does; the other values have none.
        /// </summary>
        public const string ACCESS_DENIED = "Access is denied.";

        public const string OPERATION_NOT_FOUND = "Operation not found.";

        public const string SHARING_STOP = "Desktop sharing has stopped";

        public const string SOMEONE_ELSE_STREAMING = "Someone Else Streaming";

        public const string SMARTBOARD_NOT_FOUND = "No Active SmartBoard";

        public const string SERVER_NOT_FOUND = "Server Not Found";

        public const string SERVER_INTERNAL_ERROR = "Server Returned Internal Error";

        public const string SERVER_REQUEST_ERROR = "Server Returned Client Error";

        /// <summary>
        /// Licence is spelled with a c here and in the next constants, while LicenseStatus uses
        /// License.
        /// </summary>
        public const string LICENCE_EXPIRED = "Licence Expired";

        public const string LICENCE_VALIDATION_FAILED = "Licence Validation Failed";

        /// <summary>
        /// Written without spaces, unlike the spaced texts around it; SYSTEM_CANNOT_BE_INITIALIZED
        /// has the same form.
        /// </summary>
        public const string SYSTEM_NOT_INITIALIZED = "SystemNotInitialized";

        public const string SYSTEM_CANNOT_BE_INITIALIZED = "SystemCannotBeInitialized";

        public const string CONTENT_DOWNLOAD_SUCCESSFUL = "Content Download Successful";

        public const string CONTENT_DOWNLOAD_FAILED = "Content Download Failed";

        public const string CONTENT_DOWNLOAD_CANCELLED = "Content Download Cancelled";

        /// <summary>
        /// The value text keeps Obje, as in the constant name, not Object.
        /// </summary>
        public const string SINGLE_OBJE_DOWNLOAD_SUCCESSFUL = "Single Obje Download Successful";

        public const string SINGLE_OBJE_DOWNLOAD_FAILED = "Single Obje Download Failed";

        public const string SINGLE_OBJE_DOWNLOAD_CANCELLED = "Single Obje Download Cancelled";

        public const string CONTENT_LICENCE_VALIDATION_FAILED = "Content Licence Validation Failed";

        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_SUCCESSFUL = "Sharepoint Document Download Successful";

        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_FAILED = "Sharepoint Document Download Failed";

        public const string SHAREPOINT_DOCUMENT_DOWNLOAD_CANCELLED = "Sharepoint Document Download Cancelled";

        public const string DOWNLOADING_NEW_WORKPLAN = "Downloading New WorkPlan";

        public const string RECEIVING_NEW_FILE = "Receiving New File";

    } //.class
}
