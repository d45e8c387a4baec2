/*
 * Fixed header names, link schemes, port numbers and listener addresses shared by the program's
 * HTTP and socket communication, plus key names for license fields. Everything is a compile-time
 * constant except the three localhost URLs, which are built once when the class is first used.
 */
namespace ZALVALIN.SolveNex.Constants
{
    public static class CommunicationConstants
    {
        public const string DEBUG_ACCESS_TOKEN = "DEBUG_ACCESS_TOKEN_PLACEHOLDER";

        /// <summary>
        /// Custom HTTP header names; sender and receiver must use the exact same spelling for a
        /// header to match.
        /// </summary>
        public const string HTTP_HEADER_ACCESS_TOKEN = "CyleNo-AccessToken";
        public const string HTTP_HEADER_OPERATION = "CyleNo-Operation";
        public const string HTTP_HEADER_LMS_AUTHORIZATION = "LMS-Authorization";
        public const string HTTP_HEADER_DEVICE_AUTHORIZATION = "Device-Authorization";
        public const string HTTP_HEADER_ZALVALIN_ACCESS_TOKEN = "AccessCode";

        /// <summary>
        /// Link scheme prefixes, each ending in "://", so a full link is the prefix followed by its
        /// path.
        /// </summary>
        public const string PROTOCOL_HEADER_STUDENT = "studentvclass://";
        public const string PROTOCOL_HEADER_TEACHER = "teachervclass://";
        public const string PROTOCOL_HEADER_SMARTBOARD = "smartboardvclass://";
        public const string PROTOCOL_HEADER_CYLENO_LOCK = "vclasslockapp://";

        /// <summary>
        /// Raw socket ports, kept apart from the HTTP listener ports below.
        /// </summary>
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
        /// These prefixes repeat the PORT_ numbers as literals, so changing a port means editing
        /// both places. In HttpListener, "+" binds every host name on the port, while the vtablet
        /// prefix's "*" only catches requests no other prefix claims.
        /// </summary>
        public const string LISTENER_CLIENT_PREFIX =
            "http://+:8091/";

        public const string LISTENER_APP_PREFIX =
            "http://+:8092/";

        public const string LISTENER_CONTENT_PREFIX =
            "http://+:8095/";

        public const string LISTENER_SMARTBOARD_PREFIX =
            "http://+:8093/";

        public const string LISTENER_SMARTBOARD_CLIENT_PREFIX =
            "http://+:8096/";

        public const string LISTENER_VTABLET_PREFIX =
            "http://*:8094/";

        public static readonly string LISTENER_SMARTBOARD_PATH =
            "http://localhost:" + PORT_SMARTBOARD_LISTENER + "/";

        public static readonly string LOCALHOST_APP_LISTENER_URL =
            "http://localhost:" + PORT_APP_LISTENER + "/";

        public static readonly string LOCALHOST_CONTENT_LISTENER_URL =
            "http://localhost:" + PORT_CONTENT_LISTENER + "/";

        /// <summary>
        /// The expiration date has both a date key and a ticks key.
        /// </summary>
        public const string LICENSE_DEVICE_ACCESS_TOKEN = "DeviceAccessToken";
        public const string LICENSE_OWNER_USERNAME = "OwnerUsername";
        public const string LICENSE_IS_EXPIRABLE = "IsExpirable";
        public const string LICENSE_EXPIRATION_DATE = "ExpirationDate";
        public const string LICENSE_EXPIRATION_DATE_TICKS = "ExpirationDateTicks";
    }
}
