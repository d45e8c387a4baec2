/*
 * Holds the state of one live classroom session: identity and codes, teacher details, timing,
 * internet and app restrictions, counters, client version and assorted status flags. It has no
 * logic and no table mapping. OfflineClassroomSession repeats the same properties except the
 * nested Classroom, so moving a session between the two types means copying member by member.
 */
using System;

namespace ZALVALIN.SolveNex.Models
{
    public class ClassroomSession
    {
        public string SessionId { get; set; }
        /// <summary>
        /// The nested classroom is separate from ClassroomId, and neither is derived from the
        /// other, so they can disagree if only one is set.
        /// </summary>
        public Classroom Classroom { get; set; }
        public string ClassCode { get; set; }
        public string SessionToken { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string SchoolName { get; set; }
        public string ClassroomId { get; set; }
        public string SchoolCode { get; set; }
        /// <summary>
        /// StartTime and ClassStartTimeTicks are independent, so setting one leaves the other
        /// unchanged; the same holds for EndTime and ClassFinishTimeTicks.
        /// </summary>
        public DateTime StartTime { get; set; }
        public long ClassStartTimeTicks { get; set; }
        public DateTime EndTime { get; set; }
        public long ClassFinishTimeTicks { get; set; }
        public string TeacherIpAddress { get; set; }
        public bool InternetLocked { get; set; }
        /// <summary>
        /// RestrictedApps and AllowedApps are single strings, and nothing here parses or checks
        /// them.
        /// </summary>
        public string RestrictedApps { get; set; }
        public string AllowedApps { get; set; }
        public string TeacherName { get; set; }
        public string TeacherDisplayName { get; set; }
        public string TeacherBranch { get; set; }
        public int PollCount { get; set; }
        public int MessageCount { get; set; }
        public string SessionType { get; set; }
        public bool SessionStatus { get; set; }
        public bool ShareStatus { get; set; }
        public string VersionName { get; set; }
        public string OSVersion { get; set; }
        public int VersionCode { get; set; }
        public bool GuestEnable { get; set; }
        public bool IsEtude { get; set; }
        public string studentPrincipalName { get; set; }
        public string status { get; set; }
        public string SmartboardIpAddress { get; set; }
        public bool remoteControlStatus { get; set; }
        public bool isSynchronized { get; set; }
        public bool gotItStatus { get; set; }
        public string gotItId { get; set; }
        public bool examStatus { get; set; }
    }
}
