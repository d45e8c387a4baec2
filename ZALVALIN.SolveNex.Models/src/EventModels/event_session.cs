/*
 * String-typed counterpart of ClassroomSession for event payloads. StartTime and EndTime are
 * strings here, not DateTime. It lacks the nested Classroom, Description, the tick fields,
 * PollCount, MessageCount, SessionStatus, ShareStatus, GuestEnable and IsEtude.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_session {
        public string AllowedApps { get; set; }
        public string ClassCode { get; set; }
        public string ClassroomId { get; set; }
        /// <summary>
        /// A plain string, so copying it into ClassroomSession's DateTime fields requires parsing.
        /// </summary>
        public string EndTime { get; set; }
        public string VersionName { get; set; }
        public string gotItId { get; set; }
        public string TeacherName { get; set; }
        public string TeacherIpAddress { get; set; }
        public string TeacherDisplayName { get; set; }
        public string Name { get; set; }
        public string OSVersion { get; set; }
        public string TeacherBranch { get; set; }
        public string RestrictedApps { get; set; }
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        /// <summary>
        /// SessionId is a string here, as in ClassroomSession.
        /// </summary>
        public string SessionId { get; set; }
        public string SessionToken { get; set; }
        public string SessionType { get; set; }
        public string SmartboardIpAddress { get; set; }
        public string StartTime { get; set; }
        public string status { get; set; }
        public string studentPrincipalName { get; set; }

        public bool remoteControlStatus { get; set; }
        public bool isSynchronized { get; set; }
        public bool InternetLocked { get; set; }
        public bool gotItStatus { get; set; }

        /// <summary>
        /// VersionCode is the only integer field; every other field is a string or a bool.
        /// </summary>
        public int VersionCode { get; set; }
        public bool examStatus { get; set; }

    }
}
