/*
 * Collects the string names of operations, grouped into application, client, service, socket,
 * protocol and content regions, along with the key names used for their parameters. Every value is
 * a compile-time constant matched as an exact string, and the same string often appears under more
 * than one constant in different regions. Four static methods build allow-lists of operation names
 * for websocket callers: a common list, a student list, an empty student-client list and a teacher
 * list. Each call returns a new list, so callers can change it without affecting later calls, and
 * the student and teacher lists come back sorted.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolveNex.Constants
{
    /// <summary>
    /// Because these are const fields, their values are copied into every assembly that uses them
    /// at compile time, so a changed value only takes effect in other assemblies once they are
    /// rebuilt.
    /// </summary>
    public static class OperationConstants
    {
        #region Application operations
        public const string APP_OPERATION_GET_TEACHER_APPVERSION = "getteacherappversion";
        public const string APP_OPERATION_GET_STUDENT_APPVERSION = "getstudentappversion";
        /// <summary>
        /// Camel-cased like getAllAppNames, unlike most values here; both are in the common
        /// allow-list, so callers must send this exact casing wherever the check is case-sensitive.
        /// </summary>
        public const string APP_OPERATION_GET_SYSTEM_INFO = "getSystemInfo";
        public const string APP_OPERATION_GET_LOCK_STATUS = "getlockstatus";
        public const string APP_OPERATION_GET_VTABLET_LOCK_MESSAGE = "getvtabletlockmessage";
        public const string APP_OPERATION_GET_WORKPLAN_LIST = "getworkplanlist";
        public const string APP_OPERATION_GET_OFFLINE_EXAM_LIST = "getofflineexamlist";
        /// <summary>
        /// joinclass is in the student allow-list; CLIENT_OPERATION_JOIN_CLASS, despite the similar
        /// name, holds a different value, joinclassresponse.
        /// </summary>
        public const string APP_OPERATION_JOIN_CLASS = "joinclass";
        public const string APP_OPERATION_SEND_POLL_ANSWER = "sendpollanswer";
        public const string APP_OPERATION_GET_STUDENT_PHOTO = "getstudentphoto";
        public const string APP_OPERATION_GET_POLL_IMAGE_FROM_TEACHER = "getpollimagefromteacher";
        /// <summary>
        /// Holds the same value as CLIENT_OPERATION_GET_ALL_APP; GetAllowedCommonOperations lists
        /// the client constant, which therefore also admits this one.
        /// </summary>
        public const string APP_OPERATION_GET_ALL_APP = "getAllAppNames";
        public const string APP_OPERATION_RESTORE_SESSION_STUDENT = "restoresessionstudent";
        public const string APP_OPERATION_GET_CLASS_INFO_STUDENT = "getclassinfostudent";
        /// <summary>
        /// These three values carry a richbook/ path prefix and equal CONTENT_OPERATION_GET_LOS,
        /// GET_PAGELIST and GET_EVENTLIST, so either constant yields the same string.
        /// </summary>
        public const string APP_OPERATION_GET_LOS = "richbook/getlos";
        public const string APP_OPERATION_GET_PAGELIST = "richbook/getpagelist";
        public const string APP_OPERATION_GET_EVENTLIST = "richbook/geteventlist";
        public const string APP_OPERATION_GET_AUTHORIZED_APPS_LIST = "getauthorizedappslist";
        public const string APP_OPERATION_GET_TEST_MODES = "gettestmodes";
        public const string APP_OPERATION_ENABLE_SELECTED_TEST_MODE = "enableselectedtestmode";
        public const string APP_OPERATION_DISABLE_SELECTED_TEST_MODE = "disableselectedtestmode";
        /// <summary>
        /// startclass and stopclass have no client constant with the same value; the client region
        /// ends a class with endclass.
        /// </summary>
        public const string APP_OPERATION_START_CLASS = "startclass";
        public const string APP_OPERATION_STOP_CLASS = "stopclass";
        public const string APP_OPERATION_RESTORE_SESSION_TEACHER = "restoresessionteacher";
        public const string APP_OPERATION_GET_GROUP_LIST = "getgrouplist";
        public const string APP_OPERATION_GET_STUDENT_LIST = "getstudentlist";
        /// <summary>
        /// Shares the value sendpoll with CLIENT_OPERATION_SEND_POLL; an exact-string check cannot
        /// tell which of the two a caller meant.
        /// </summary>
        public const string APP_OPERATION_SEND_POLL = "sendpoll";
        public const string APP_OPERATION_GET_POLL_STATUS = "getpollstatus";
        /// <summary>
        /// This teacher-list name differs from both client screenshot values, getscreenshot and
        /// takescreenshot.
        /// </summary>
        public const string APP_OPERATION_GET_STUDENT_SCREENSHOT = "getstudentscreenshot";
        public const string APP_OPERATION_SEND_IMAGE_TO_SMARTBOARD = "sendimagetosmartboard";
        public const string APP_OPERATION_SEND_IMAGE_TO_STUDENTS = "sendimagetostudents";
        public const string APP_OPERATION_SEND_FILE_TO_STUDENTS = "sendfiletostudents";
        public const string APP_OPERATION_SEND_FILE_TO_SMARTBOARD = "sendfiletosmartboard";
        public const string APP_OPERATION_SEND_FILE_TO_CLASSROOM = "sendfiletoclassroom";
        public const string APP_OPERATION_SEND_SHAREPOINT_DOCUMENTS_TO_STUDENTS = "sendsharepointdocumentstostudents";
        public const string APP_OPERATION_SEND_SHAREPOINT_DOCUMENTS_TO_SMARTBOARD = "sendsharepointdocumentstosmartboard";
        public const string APP_OPERATION_SEND_SHAREPOINT_DOCUMENTS_TO_CLASSROOM = "sendsharepointdocumentstoclassroom";
        public const string APP_OPERATION_SEND_SMARTBOARD_IMAGE_TO_STUDENTS = "sendsmartboardimagetostudents";
        /// <summary>
        /// Mixed case: SOCKET_OPERATION_SEND_EVENT_TO_SMARTBOARD holds sendeventtosmartboard, so
        /// the two match only under a case-insensitive comparison.
        /// </summary>
        public const string APP_OPERATION_SEND_EVENT_TO_SMARTBOARD = "sendEventToSmartboard";
        /// <summary>
        /// Same value as CLIENT_OPERATION_GET_POLL_IMAGE; this constant is the one placed in the
        /// teacher allow-list.
        /// </summary>
        public const string APP_OPERATION_GET_POLL_IMAGE = "getpollimage";
        public const string APP_OPERATION_REDIRECT_TO_URL = "redirecttourl";
        public const string APP_OPERATION_REDIRECT_TO_CONTENT = "redirecttocontent";
        public const string APP_OPERATION_SEND_MESSAGE = "sendmessage";
        public const string APP_OPERATION_END_POLL = "endpoll";
        /// <summary>
        /// startSBTrackpad and stopSBTrackpad equal the SOCKET_OPERATION trackpad constants, and
        /// their capital letters affect where they land when GetAllowedTeacherAppOperations sorts.
        /// </summary>
        public const string APP_OPERATION_START_SB_TRACKPAD = "startSBTrackpad";
        public const string APP_OPERATION_STOP_SB_TRACKPAD = "stopSBTrackpad";
        /// <summary>
        /// The application lock names are computerlock and computerunlock, while the client region
        /// uses lockComputer and unlockComputer.
        /// </summary>
        public const string APP_OPERATION_LOCK_COMPUTER = "computerlock";
        public const string APP_OPERATION_UNLOCK_COMPUTER = "computerunlock";
        public const string APP_OPERATION_ENABLE_ALL_CAMERA = "enableallcamera";
        public const string APP_OPERATION_DISABLE_ALL_CAMERA = "disableallcamera";
        public const string APP_OPERATION_ENABLE_ALL_INTERNET = "enableallinternet";
        public const string APP_OPERATION_DISABLE_ALL_INTERNET = "disableallinternet";
        public const string APP_OPERATION_START_SCREEN_SHARE = "startscreenshare";
        public const string APP_OPERATION_STOP_SCREEN_SHARE = "stopscreenshare";
        public const string APP_OPERATION_START_STUDENT_STREAMING = "startstudentstreaming";
        public const string APP_OPERATION_STOP_STUDENT_STREAMING = "stopstudentstreaming";
        public const string APP_OPERATION_REQUEST_ALL_APPS = "requestallapps";
        /// <summary>
        /// The client constant with the matching name, CLIENT_OPERATION_UPDATE_APP_RESTRICTIONS,
        /// has the unrelated value lockApp, so neither value can be derived from the other by
        /// renaming.
        /// </summary>
        public const string APP_OPERATION_UPDATE_APP_RESTRICTIONS = "updateapprestrictions";
        public const string APP_OPERATION_SEND_START_SMARTBOARD_CONTROL = "sendstartsmartboardcontrol";
        public const string APP_OPERATION_SEND_STOP_SMARTBOARD_CONTROL = "sendstopsmartboardcontrol";
        public const string APP_OPERATION_SEND_WIDGET_TO_STUDENTS = "sendwidgettostudents";
        public const string APP_OPERATION_SEND_WIDGET_TO_SMARTBOARD = "sendwidgettosmartboard";
        public const string APP_OPERATION_SEND_WIDGET_TO_CLASSROOM = "sendwidgettoclassroom";
        public const string APP_OPERATION_LAUNCH_APP_ON_STUDENTS = "launchapponstudents";
        /// <summary>
        /// Begins with the text of APP_OPERATION_LAUNCH_APP_ON_STUDENTS, so a prefix or contains
        /// match on launchapponstudents would also catch this name; only exact comparison separates
        /// them. The shorter name is in the teacher allow-list, this one is not.
        /// </summary>
        public const string APP_OPERATION_LAUNCH_APP_ON_STUDENTS_FOR_SESSION_HISTORY = "launchapponstudentsforsessionhistory";

        public const string APP_OPERATION_SEND_RESOURCE_TO_STUDENTS = "sendresourcetostudents";
        public const string APP_OPERATION_SEND_RESOURCE_TO_CLASSROOM = "sendresourcetoclassroom";
        public const string APP_OPERATION_OPEN_RESOURCE = "openresource";

        public const string APP_OPERATION_GET_SESSION_EVENT_LIST = "getsessioneventlist";
        public const string APP_OPERATION_GET_SESSION_EVENT_BY_ID = "getsessioneventbyid";
        public const string APP_OPERATION_GET_RESOURCE_LIST_FROM_SHAREPOINT = "getresourcelistfromsharepoint";

        /// <summary>
        /// The value is uploadcontenttovclass; that string, not the constant name, is what the
        /// teacher allow-list contains and what must be matched.
        /// </summary>
        public const string APP_OPERATION_UPLOAD_CONTENT_TO_CYLENO = "uploadcontenttovclass";
        public const string APP_OPERATION_GET_DOCUMENT_LIST_FROM_SHAREPOINT = "getdocumentlistfromsharepoint";
        public const string APP_OPERATION_DOWNLOAD_DOCUMENT_FROM_SHAREPOINT = "downloaddocumentfromsharepoint";
        public const string APP_OPERATION_DOWNLOAD_SINGLE_OBJE_FROM_LMS = "downloadsingleobjefromlms";
        public const string APP_OPERATION_DOWNLOAD_MOBILE_APP_FROM_LMS = "downloadmobileappfromlms";
        public const string APP_OPERATION_GET_SINGLE_OBJE_LIST_FROM_SHAREPOINT = "getsingleobjelistfromsharepoint";
        public const string APP_OPERATION_GET_MOBILE_APP_LIST_FROM_SHAREPOINT = "getmobileapplistfromsharepoint";

        public const string APP_OPERATION_SEND_SINGLE_OBJECT_TO_STUDENTS = "sendsingleobjecttostudents";
        public const string APP_OPERATION_SEND_SINGLE_OBJECT_TO_SMARTBOARD = "sendsingleobjecttosmartboard";
        public const string APP_OPERATION_SEND_SINGLE_OBJECT_TO_CLASSROOM = "sendsingleobjecttoclassroom";
        public const string APP_OPERATION_ADD_STAR_TO_STUDENTS = "addstartostudents";
        public const string APP_OPERATION_GET_TOTAL_STAR_COUNT = "gettotalstarcount";
        public const string APP_OPERATION_OPEN_FILE = "openfile";
        public const string APP_OPERATION_OPEN_FILE_ON_TEACHER = "openfileonteacher";
        public const string APP_OPERATION_OPEN_SHAREPOINT_DOCUMENT = "opensharedocument";
        public const string APP_OPERATION_GET_SAVED_EXAM_ANSWERS = "getsavedexamanswers";

        /// <summary>
        /// Progress queries for downloads and file transfers; none of these four names appears in
        /// any allow-list below.
        /// </summary>
        public const string APP_OPERATION_GET_DOWNLOAD_PROGRESS = "getdownloadprogress";
        public const string APP_OPERATION_GET_SEND_FILE_PROGRESS = "getsendfileprogress";
        public const string APP_OPERATION_GET_RECEIVE_FILE_PROGRESS = "getreceivefileprogress";
        public const string APP_OPERATION_GET_DOWNLOAD_PLAYERS_PROGRESS = "getdownloadplayersprogress";
        public const string APP_OPERATION_GET_SINGLE_OBJECT_THUMBNAIL = "getsingleobjectthumbnail";
        public const string APP_OPERATION_JOIN_STUDENT_TO_SESSION = "joinstudenttosession";
        public const string APP_OPERATION_REMOVE_STUDENT_FROM_SESSION = "removestudentfromsession";
        /// <summary>
        /// The same name appears, after an operation= prefix, in
        /// CONTENT_SUB_OPERATION_SET_USER_DATA.
        /// </summary>
        public const string APP_OPERATION_SET_USER_DATA = "setuserdata";
        #endregion
        #region Client operations
        /// <summary>
        /// Client constants often reuse an APP_OPERATION value (sendpoll, redirecttourl,
        /// sendmessage, endpoll), but not always: this one appends response to joinclass.
        /// </summary>
        public const string CLIENT_OPERATION_JOIN_CLASS = "joinclassresponse";
        public const string CLIENT_OPERATION_SMARTBOARD_JOIN_CLASS = "smartboardjoinclass";
        public const string CLIENT_OPERATION_SMARTBOARD_LEAVE_CLASS = "smartboardleaveclass";
        public const string CLIENT_OPERATION_SEND_STATUS = "sendstatus";
        public const string CLIENT_OPERATION_SEND_SMARTBOARD_STATUS = "sendsmartboardstatus";
        public const string CLIENT_OPERATION_SEND_ANSWER = "sendanswer";
        public const string CLIENT_OPERATION_SEND_ONLINE_EXAM_RESULT = "sendonlineexamresult";
        public const string CLIENT_OPERATION_GET_POLL_IMAGE = "getpollimage";
        public const string CLIENT_OPERATION_GET_CLASS_INFO_FROM_TEACHER = "getclassinfofromteacher";
        public const string CLIENT_OPERATION_GET_CLASS_INFO_FROM_TEACHER_FOR_SB = "getclassinfofromteacherforsmartboard";
        public const string CLIENT_OPERATION_SEND_POLL = "sendpoll";
        public const string CLIENT_OPERATION_START_STUDENT_SCREEN_SHARE = "startStudentScreenShare";
        public const string CLIENT_OPERATION_STOP_STUDENT_SCREEN_SHARE = "stopStudentScreenShare";
        public const string CLIENT_OPERATION_REDIRECT_TO_URL = "redirecttourl";
        public const string CLIENT_OPERATION_REDIRECT_TO_CONTENT = "redirecttocontent";
        public const string CLIENT_OPERATION_SEND_MESSAGE = "sendmessage";
        public const string CLIENT_OPERATION_END_CLASS = "endclass";
        public const string CLIENT_OPERATION_END_POLL = "endpoll";
        public const string CLIENT_OPERATION_ENABLE_CAMERA = "enableCamera";
        public const string CLIENT_OPERATION_DISABLE_CAMERA = "disableCamera";
        /// <summary>
        /// Camel-cased, unlike the application value computerlock, so a case-sensitive check
        /// against an all-lowercase lockcomputer would fail.
        /// </summary>
        public const string CLIENT_OPERATION_LOCK_COMPUTER = "lockComputer";
        public const string CLIENT_OPERATION_UNLOCK_COMPUTER = "unlockComputer";
        public const string CLIENT_OPERATION_UPDATE_APP_RESTRICTIONS = "lockApp";
        public const string CLIENT_OPERATION_DISABLE_INTERNET = "disableInternet";
        public const string CLIENT_OPERATION_ENABLE_INTERNET = "enableInternet";
        public const string CLIENT_OPERATION_GET_ALL_APP = "getAllAppNames";
        public const string CLIENT_OPERATION_START_SMARTBOARD_STUDENT_CONTROL = "startsmartboardcontrol";
        public const string CLIENT_OPERATION_STOP_SMARTBOARD_STUDENT_CONTROL = "stopsmartboardcontrol";
        public const string CLIENT_OPERATION_GET_SCREENSHOT = "getscreenshot";
        public const string CLIENT_OPERATION_START_STUDENT_STREAMING = "startStudentStreaming";
        public const string CLIENT_OPERATION_STOP_STUDENT_STREAMING = "stopStudentStreaming";
        public const string CLIENT_OPERATION_DISMISS_STUDENT = "dismissstudent";
        public const string CLIENT_OPERATION_SEND_ONLINE_EXAM = "sendonlineexam";
        public const string CLIENT_OPERATION_FINISH_ONLINE_EXAM = "finishonlineexam";

        public const string CLIENT_OPERATION_SEND_WIDGET_TO_STUDENTS = "sendwidgettostudents";
        public const string CLIENT_OPERATION_SEND_OBJECT_TO_STUDENTS = "sendobjecttostudents";
        public const string CLIENT_OPERATION_IS_WIDGET_NEEDS_TO_BE_SENT = "iswidgetneedstobesent";
        public const string CLIENT_OPERATION_IS_OBJECT_NEEDS_TO_BE_SENT = "isobjectneedstobesent";
        public const string CLIENT_OPERATION_LAUNCHAPPBYID = "launchappbyId";

        public const string CLIENT_OPERATION_ADD_STAR = "addstar";
        public const string CLIENT_OPERATION_TAKE_SCREENSHOT = "takescreenshot";
        public const string CLIENT_OPERATION_SEND_WIDGET_TO_SMARTBOARD = "sendwidgettosmartboard";
        public const string CLIENT_OPERATION_SEND_OBJECT_TO_SMARTBOARD = "sendobjecttosmartboard";
        public const string CLIENT_OPERATION_OPEN_WIDGET_ON_SMARTBOARD = "openwidgetonsmartboard";
        public const string CLIENT_OPERATION_FORCE_TO_GET_WORKPLAN = "forcetogetworkplan";
        /// <summary>
        /// enableselectedtestmode and disableselectedtestmode are also the APP_OPERATION test-mode
        /// values, so one string serves both constants.
        /// </summary>
        public const string CLIENT_OPERATION_ENABLE_SELECTED_TEST_MODE = "enableselectedtestmode";
        public const string CLIENT_OPERATION_DISABLE_SELECTED_TEST_MODE = "disableselectedtestmode";
        public const string CLIENT_OPERATION_LAUNCH_URL_ON_SMARTBOARD = "launchurlonsmartboard";
        #endregion
        #region Service operations
        /// <summary>
        /// The only service operation; no allow-list method includes it.
        /// </summary>
        public const string SERVICE_OPERATION_IS_NOTIFICATION_NEEDED = "isnotificationneeded";
        #endregion
        #region Socket operations - Smartboard

        /// <summary>
        /// Socket values overlap other regions: sendimagetosmartboard, openwidgetonsmartboard and
        /// the trackpad names equal APP_ or CLIENT_ constants, whereas startRdpViewer and
        /// stopRdpViewer appear nowhere else.
        /// </summary>
        public const string SOCKET_OPERATION_SEND_IMAGE_TO_SMARTBOARD = "sendimagetosmartboard";
        public const string SOCKET_OPERATION_OPEN_EVENT_ON_SMARTBOARD = "openeventonsmartboard";
        public const string SOCKET_OPERATION_OPEN_WIDGET_ON_SMARTBOARD = "openwidgetonsmartboard";
        public const string SOCKET_OPERATION_START_SB_Trackpad = "startSBTrackpad";
        public const string SOCKET_OPERATION_STOP_SB_Trackpad = "stopSBTrackpad";
        public const string SOCKET_OPERATION_START_RDP_VIEWER = "startRdpViewer";
        public const string SOCKET_OPERATION_STOP_RDP_VIEWER = "stopRdpViewer";
        #endregion
        #region Socket operations - Student

        /// <summary>
        /// sendimagetostudents equals APP_OPERATION_SEND_IMAGE_TO_STUDENTS, and
        /// sendwidgettosmartboard equals both the APP_ and CLIENT_ widget-to-smartboard constants.
        /// </summary>
        public const string SOCKET_OPERATION_SEND_IMAGE_TO_STUDENTS = "sendimagetostudents";
        public const string SOCKET_OPERATION_SEND_EVENT_TO_SMARTBOARD = "sendeventtosmartboard";
        public const string SOCKET_OPERATION_SEND_WIDGET_TO_SMARTBOARD = "sendwidgettosmartboard";
        #endregion
        #region Protocol operations to student devices
        /// <summary>
        /// Several protocol values repeat elsewhere: endpoll, finishonlineexam,
        /// startsmartboardcontrol and stopsmartboardcontrol also belong to CLIENT_ or APP_
        /// constants.
        /// </summary>
        public const string PROTOCOL_OPERATION_START_POLL = "startpoll";
        public const string PROTOCOL_OPERATION_SHOW_MESSAGE = "showmessage";
        public const string PROTOCOL_OPERATION_SHOW_ADMIN_MESSAGE = "showadminmessage";
        public const string PROTOCOL_OPERATION_SHOW_URL = "showurl";
        public const string PROTOCOL_OPERATION_SHOW_NOTIFICATION = "shownotification";
        public const string PROTOCOL_OPERATION_END_LESSON = "endlesson";
        public const string PROTOCOL_OPERATION_END_POLL = "endpoll";
        public const string PROTOCOL_OPERATION_FINISH_ONLINE_EXAM = "finishonlineexam";
        public const string PROTOCOL_OPERATION_START_SMARTBOARD_CONTROL = "startsmartboardcontrol";
        public const string PROTOCOL_OPERATION_STOP_SMARTBOARD_CONTROL = "stopsmartboardcontrol";
        public const string PROTOCOL_OPERATION_SHOW_IMAGE = "showimage";
        public const string PROTOCOL_OPERATION_SHOW_FILE = "showfile";
        public const string PROTOCOL_OPERATION_GET_ONLINE_EXAM = "getonlineexam";
        public const string PROTOCOL_OPERATION_SHOW_WIDGET = "showwidget";
        public const string PROTOCOL_OPERATION_WORKPLAN_RECEIVED = "workplanreceived";
        public const string PROTOCOL_OPERATION_LOCK = "lock";
        public const string PROTOCOL_OPERATION_VTABLET_LOCK = "vtabletlock";
        public const string PROTOCOL_OPERATION_VTABLET_UNLOCK = "vtabletunlock";
        public const string PROTOCOL_OPERATION_KILL_APP = "killapp";
        #endregion
        #region Content operations
        /// <summary>
        /// The first three equal the richbook/ APP_OPERATION constants; useractions exists only
        /// here.
        /// </summary>
        public const string CONTENT_OPERATION_GET_LOS = "richbook/getlos";
        public const string CONTENT_OPERATION_GET_PAGELIST = "richbook/getpagelist";
        public const string CONTENT_OPERATION_GET_EVENTLIST = "richbook/geteventlist";
        public const string CONTENT_OPERATION_USER_ACTIONS = "richbook/useractions";

        /// <summary>
        /// Unlike the bare names above, each value already contains the operation key and an equals
        /// sign, in the form operation=name; setuserdata here matches APP_OPERATION_SET_USER_DATA
        /// after that prefix.
        /// </summary>
        public const string CONTENT_SUB_OPERATION_SET_USER_DATA = "operation=setuserdata";
        public const string CONTENT_SUB_OPERATION_GET_USER_DATA = "operation=getuserdata";
        public const string CONTENT_SUB_OPERATION_UPDATE_USER_DATA = "operation=updateuserdata";
        public const string CONTENT_SUB_OPERATION_GENERATE_REPORT = "operation=generatereport";
        #endregion

        /// <summary>
        /// These APP_OPERATION constants follow the content region; everything from
        /// createlessonplan through getsentexamlist except finishonlineexam is in the teacher
        /// allow-list, and the last three are in no list.
        /// </summary>
        public const string APP_OPERATION_CREATE_LESSONPLAN = "createlessonplan";
        public const string APP_OPERATION_UPDATE_LESSONPLAN = "updatelessonplan";
        public const string APP_OPERATION_CREATE_WORKPLAN = "createworkplan";
        public const string APP_OPERATION_UPDATE_WORKPLAN = "updateworkplan";
        public const string APP_OPERATION_CREATE_EXAM = "createexam";
        public const string APP_OPERATION_UPDATE_EXAM = "updateexam";
        public const string APP_OPERATION_DELETE_PAGE = "deletepage";
        public const string APP_OPERATION_SEND_WORKPLAN = "sendworkplan";
        public const string APP_OPERATION_SEND_ONLINE_EXAM = "sendonlineexam";
        /// <summary>
        /// finishonlineexam is also the value of CLIENT_OPERATION_FINISH_ONLINE_EXAM and
        /// PROTOCOL_OPERATION_FINISH_ONLINE_EXAM.
        /// </summary>
        public const string APP_OPERATION_FINISH_ONLINE_EXAM = "finishonlineexam";
        public const string APP_OPERATION_SEND_OFFLINE_EXAM = "sendofflineexam";
        public const string APP_OPERATION_GET_ONLINE_EXAM_REPORT = "getonlineexamreport";
        public const string APP_OPERATION_GET_SENT_EXAM_LIST = "getsentexamlist";
        public const string APP_OPERATION_DELETE_SINGLE_OBJECT = "deletesingleobject";
        public const string APP_OPERATION_DELETE_SHAREPOINT_DOCUMENT = "deletesharepointdocument";
        public const string APP_OPERATION_CANCEL_CONTENT_DOWNLOAD = "cancelcontentdownload";
        #region Parameters of operations

        /// <summary>
        /// Parameter key names: most are lowercase, but appId, pageId, sentpageId, resultVisible,
        /// pageList and processId are mixed case and must be matched exactly wherever a
        /// case-sensitive lookup is used.
        /// </summary>
        public const string PARAM_ACCESS_TOKEN = "accesstoken";
        public const string PARAM_ID = "id";
        public const string PARAM_SESSION_CODE = "sessioncode";
        public const string PARAM_SESSION_ID = "sessionid";
        public const string PARAM_CLASS_NAME = "classname";
        public const string PARAM_SESSION_TIME_LENGTH = "sessiontimelength";
        public const string PARAM_IS_INTERNET_LOCKED = "isinternetlocked";
        public const string PARAM_IS_APP_RESTRICTED = "isapprestricted";
        public const string PARAM_RESTRICTED_APPS = "restrictedapps";
        public const string PARAM_ALLOWED_APPS = "allowedapps";
        public const string PARAM_USERNAME = "username";
        public const string PARAM_IMAGE_ADDRESS = "imageaddress";
        public const string PARAM_FILE_ADDRESS = "fileaddress";
        public const string PARAM_FILE_NAME = "filename";
        public const string PARAM_REDIRECT_URL = "redirecturl";
        public const string PARAM_DOCUMENT_URL = "documenturl";
        public const string PARAM_USERNAME_LIST = "usernamelist";
        public const string PARAM_STUDENT_PRINCIPAL_NAME = "studentprincipalname";
        public const string PARAM_CLASSROOM_LIST = "classroomlist";
        public const string PARAM_MESSAGE = "message";
        public const string PARAM_APP_ID = "appId";
        public const string PARAM_APP_DISPLAY_NAME = "appdisplayname";
        public const string PARAM_PAGE_ID = "pageId";
        public const string PARAM_SENT_PAGE_ID = "sentpageId";
        public const string PARAM_TEST_MODE_ID = "testmodeid";
        public const string PARAM_TEST_MODE_URL = "testmodeurl";
        public const string PARAM_WIDGET_METADATA = "widgetmetadata";
        public const string PARAM_WIDGET_ID = "widgetid";
        public const string PARAM_WIDGET_PATH = "widgetpath";
        public const string PARAM_WIDGET_TYPE = "widgettype";
        public const string PARAM_WIDGET_VERSION = "widgetversion";
        public const string PARAM_EVENT_ID = "eventid";
        public const string PARAM_EVENT_LIST = "eventlist";
        public const string PARAM_TITLE = "title";
        public const string PARAM_DURATION = "duration";
        public const string PARAM_RANDOMIZATION = "randomization";
        public const string PARAM_RESULT_VISIBLE = "resultVisible";
        public const string PARAM_PAGE_LIST = "pageList";
        public const string PARAM_RICHBOOK_CONTENT_ID = "richbookcontentid";
        public const string PARAM_RICHBOOK_CONTENT_URL = "richbookcontenturl";
        public const string PARAM_SHAREPOINT_DOCUMENT_NAME = "spdocumentname";
        public const string PARAM_SINGLE_OBJE_ID = "singleobjeid";
        public const string PARAM_SP_USER_ID = "spuserid";
        public const string PARAM_SINGLE_OBJE_LOID = "singleobjeloid";
        public const string PARAM_PAGE_TYPE = "pagetype";
        public const string PARAM_SINGLEOBJE_CONTENT_ID = "singleobjecontentid";
        /// <summary>
        /// principalname differs from PARAM_STUDENT_PRINCIPAL_NAME's studentprincipalname, so the
        /// two are separate keys.
        /// </summary>
        public const string PARAM_PRINCIPAL_NAME = "principalname";
        public const string PARAM_IS_SMARTBOARD_SELECTED = "issmartboardselected";
        public const string PARAM_DOWNLOAD_TYPE = "downloadtype";
        public const string PARAM_SEND_RESOURCE_PROCESS_ID = "sendresourceprocessid";
        public const string PARAM_RESOURCE_ID = "resourceid";
        public const string PARAM_OPERATING_SYSTEM = "os";
        public const string PARAM_ANDROID = "android";
        public const string PARAM_POLL_ID = "pollid";
        public const string PARAM_POLL_QUESTION = "pollquestion";
        public const string PARAM_POLL_ANSWER = "pollanswer";
        public const string PARAM_POLL_IS_WITH_IMAGE = "iswithimage";
        public const string PARAM_POLL_IMAGE_ADDRESS = "pollimageaddress";
        public const string PARAM_PROCESS_ID = "processId";
        public const string PARAM_KEY_DOWNLOADING = "downloading";
        public const string PARAM_KEY_DOWNLOADED = "downloaded";
        public const string PARAM_KEY_FAILED = "failed";
        public const string PARAM_KEY_COUNT = "count";
        public const string PARAM_REQUEST = "request";
        public const string PARAM_APP_SMALL_ICON = "appsmallicon";
        public const string PARAM_APP_LARGE_ICON = "applargeicon";
        public const string PARAM_APP_STORE_ICON = "appstoreicon";
        #endregion
        #region operation lists called from websocket
        /// <summary>
        /// The common allow-list holds getteacherappversion, getSystemInfo and getAllAppNames in
        /// that order, unsorted, unlike the student and teacher lists; a new list is built on every
        /// call.
        /// </summary>
        public static List<string> GetAllowedCommonOperations()
        {
            return new List<string>()
            {
                 APP_OPERATION_GET_TEACHER_APPVERSION,
                 APP_OPERATION_GET_SYSTEM_INFO,
                 CLIENT_OPERATION_GET_ALL_APP
            };
        }
        /// <summary>
        /// Commands a student device may call over the websocket; returned in sorted order.
        /// </summary>
        public static List<string> GetAllowedStudentAppOperations()
        {
            // Only these six operations are allowed; others such as getstudentappversion or
            // getclassinfostudent are left out and so fail a membership check.
            var appOperationList = new List<string>()
            {
                 APP_OPERATION_JOIN_CLASS,
                 APP_OPERATION_SEND_POLL_ANSWER,
                 APP_OPERATION_GET_STUDENT_PHOTO,
                 APP_OPERATION_RESTORE_SESSION_STUDENT,
                 APP_OPERATION_GET_WORKPLAN_LIST,
                 APP_OPERATION_GET_OFFLINE_EXAM_LIST
            };

            // OrderBy uses the default, culture-sensitive string comparer and returns a new list;
            // for these lowercase names the result is getofflineexamlist, getstudentphoto,
            // getworkplanlist, joinclass, restoresessionstudent, sendpollanswer.
            return appOperationList.OrderBy(x => x).ToList();
        }
        /// <summary>
        /// Returns a new empty list on every call, so any membership check against it finds
        /// nothing.
        /// </summary>
        public static List<string> GetAllowedStudentClientOperationList()
        {
            return new List<string>()
            {
            };
        }
        /// <summary>
        /// Builds the teacher allow-list from APP_OPERATION values only, then sorts it the same way
        /// as the student list; the sort runs again on every call.
        /// </summary>
        public static List<string> GetAllowedTeacherAppOperations()
        {
            // Many APP_OPERATION names, including sendfiletostudents, finishonlineexam and
            // launchapponstudentsforsessionhistory, are not listed, so a check against this list
            // rejects them.
            var appOperationList = new List<string>()
            {
                 APP_OPERATION_GET_AUTHORIZED_APPS_LIST,
                 APP_OPERATION_START_CLASS,
                 APP_OPERATION_STOP_CLASS,
                 APP_OPERATION_GET_GROUP_LIST,
                 APP_OPERATION_GET_STUDENT_LIST,
                 APP_OPERATION_SEND_POLL,
                 APP_OPERATION_GET_POLL_STATUS,
                 APP_OPERATION_GET_STUDENT_SCREENSHOT,
                 APP_OPERATION_SEND_IMAGE_TO_SMARTBOARD,
                 APP_OPERATION_SEND_IMAGE_TO_STUDENTS,
                 APP_OPERATION_SEND_SMARTBOARD_IMAGE_TO_STUDENTS,
                 APP_OPERATION_SEND_EVENT_TO_SMARTBOARD,
                 APP_OPERATION_GET_POLL_IMAGE,
                 APP_OPERATION_REDIRECT_TO_URL,
                 APP_OPERATION_REDIRECT_TO_CONTENT,
                 APP_OPERATION_SEND_MESSAGE,
                 APP_OPERATION_END_POLL,
                 APP_OPERATION_START_SB_TRACKPAD,
                 APP_OPERATION_STOP_SB_TRACKPAD,
                 APP_OPERATION_LOCK_COMPUTER,
                 APP_OPERATION_UNLOCK_COMPUTER,
                 APP_OPERATION_ENABLE_ALL_CAMERA,
                 APP_OPERATION_DISABLE_ALL_CAMERA,
                 APP_OPERATION_ENABLE_ALL_INTERNET,
                 APP_OPERATION_DISABLE_ALL_INTERNET,
                 APP_OPERATION_START_SCREEN_SHARE,
                 APP_OPERATION_STOP_SCREEN_SHARE,
                 APP_OPERATION_REQUEST_ALL_APPS,
                 APP_OPERATION_UPDATE_APP_RESTRICTIONS,
                 APP_OPERATION_SEND_START_SMARTBOARD_CONTROL,
                 APP_OPERATION_SEND_STOP_SMARTBOARD_CONTROL,
                 APP_OPERATION_SEND_WIDGET_TO_STUDENTS,
                 APP_OPERATION_SEND_WIDGET_TO_SMARTBOARD,
                 APP_OPERATION_CREATE_LESSONPLAN,
                 APP_OPERATION_UPDATE_LESSONPLAN,
                 APP_OPERATION_CREATE_WORKPLAN,
                 APP_OPERATION_UPDATE_WORKPLAN,
                 APP_OPERATION_CREATE_EXAM,
                 APP_OPERATION_UPDATE_EXAM,
                 APP_OPERATION_DELETE_PAGE,
                 APP_OPERATION_SEND_WORKPLAN,
                 APP_OPERATION_SEND_ONLINE_EXAM,
                 APP_OPERATION_SEND_OFFLINE_EXAM,
                 APP_OPERATION_GET_ONLINE_EXAM_REPORT,
                 APP_OPERATION_GET_SENT_EXAM_LIST,
                 APP_OPERATION_UPLOAD_CONTENT_TO_CYLENO,
                 APP_OPERATION_LAUNCH_APP_ON_STUDENTS

            };

            // The culture-sensitive sort orders mixed-case names by letter rather than by
            // character code: stopclass sorts before stopSBTrackpad here, whereas an ordinal sort
            // would put stopSBTrackpad first because S precedes c in character codes.
            return appOperationList.OrderBy(x => x).ToList();
        }

        #endregion
    }
}
