/*
 * Maps the OfflineClassroomSession table through Dapper.Contrib, keyed by SessionId. It has the
 * same properties as ClassroomSession except the nested Classroom object, so each value is stored
 * as its own column.
 */
using System;
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models
{
    [Table("OfflineClassroomSession")]
    public class OfflineClassroomSession
    {
        /// <summary>
        /// ExplicitKey means Dapper.Contrib expects the caller to set SessionId before Insert; no
        /// key is generated for it.
        /// </summary>
        [ExplicitKey]
        public string SessionId { get; set; }
        public string ClassCode { get; set; }
        public string SessionToken { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string SchoolName { get; set; }
        /// <summary>
        /// With no nested Classroom, this string is the only classroom reference a stored session
        /// keeps.
        /// </summary>
        public string ClassroomId { get; set; }
        public string SchoolCode { get; set; }
        /// <summary>
        /// StartTime and ClassStartTimeTicks are separate columns; nothing here keeps them in step,
        /// and the same holds for EndTime and ClassFinishTimeTicks.
        /// </summary>
        public DateTime StartTime { get; set; }
        public long ClassStartTimeTicks { get; set; }
        public DateTime EndTime { get; set; }
        public long ClassFinishTimeTicks { get; set; }
        public string TeacherIpAddress { get; set; }
        public bool InternetLocked { get; set; }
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
        /// <summary>
        /// An ordinary column that nothing in this class updates.
        /// </summary>
        public bool isSynchronized { get; set; }
        public bool gotItStatus { get; set; }
        public string gotItId { get; set; }
        public bool examStatus { get; set; }
    }
}
