/*
 * Holds shared header names, URI scheme prefixes, socket ports and HTTP listener addresses, so
 * every part that sends or receives uses the same values.
 */
namespace SolveNex.Constants
{
    public static class CommunicationConstants
    {
        public const string DEBUG_ACCESS_TOKEN = "<DEBUG_ACCESS_TOKEN>";

        /// <summary>
        /// Custom HTTP header names, which both sides must spell exactly alike.
        /// </summary>
        public const string HTTP_HEADER_ACCESS_TOKEN = "CyleNo-AccessToken";
        public const string HTTP_HEADER_OPERATION = "CyleNo-Operation";
        public const string HTTP_HEADER_LMS_AUTHORIZATION = "LMS-Authorization";
        public const string HTTP_HEADER_CLIENT_ID = "Client-Id";
        public const string HTTP_HEADER_CLIENT_SECRET = "Client-Secret";

        /// <summary>
        /// Scheme prefixes, each ending in "://", for building or matching URIs of that scheme.
        /// </summary>
        public const string PROTOCOL_HEADER_STUDENT = "studentvclass://";
        public const string PROTOCOL_HEADER_TEACHER = "teachervclass://";
        public const string PROTOCOL_HEADER_SMARTBOARD = "smartboardvclass://";
        public const string PROTOCOL_HEADER_CYLENO_LOCK = "vclasslockapp://";

        public const int SOCKET_PORT_SMARTBOARD_FILE = 5016;

        public const int SOCKET_PORT_SMARTBOARD = 5017;

        public const int SOCKET_PORT_IMAGE = 5018;

        public const int SOCKET_PORT_FILE = 5019;

        public const int PORT_CLIENT_LISTENER = 8091;
        public const int PORT_APP_LISTENER = 8092;
        public const int PORT_CONTENT_LISTENER = 8095;
        public const int PORT_SMARTBOARD_CLIENT_LISTENER = 8096;
        public const int PORT_SMARTBOARD_LISTENER = 8093;
        public const int PORT_VTABLET_LISTENER = 8094;
        /// <summary>
        /// These prefixes repeat the port numbers as literals, so changing a PORT_ constant means
        /// changing the matching prefix as well; "+" binds every host name, while the tablet prefix
        /// uses "*".
        /// </summary>
        public const string LISTENER_CLIENT_PREFIX = "http://+:8091/";
        public const string LISTENER_APP_PREFIX = "http://+:8092/";
        public const string LISTENER_CONTENT_PREFIX = "http://+:8095/";
        public const string LISTENER_SMARTBOARD_PREFIX = "http://+:8093/";
        public const string LISTENER_SMARTBOARD_CLIENT_PREFIX = "http://+:8096/";
        public const string LISTENER_VTABLET_PREFIX = "http://*:8094/";
        public static readonly string LISTENER_SMARTBOARD_PATH = "http://localhost:" + PORT_SMARTBOARD_LISTENER + "/";
        public static readonly string LOCALHOST_APP_LISTENER_URL = "http://localhost:" + PORT_APP_LISTENER + "/";
        public static readonly string LOCALHOST_CONTENT_LISTENER_URL = "http://localhost:" + PORT_CONTENT_LISTENER + "/";
    }
}
