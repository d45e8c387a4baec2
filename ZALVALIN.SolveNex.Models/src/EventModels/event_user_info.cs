/*
 * Loosely typed counterpart of User for event payloads. BatteryLevel and ReqTime are strings,
 * UserType is an int rather than the UserType enum, and IsActive is an int rather than a bool.
 * Copying between this type and User therefore needs explicit conversions.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_user_info {
        public string AccessToken { get; set; }
        /// <summary>
        /// An int, where User uses the UserType enum, so a cast is needed in each direction.
        /// </summary>
        public int UserType { get; set; }
        public string BatteryLevel { get; set; }
        public string TeacherBranch { get; set; }
        public string Classroom { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        public string IPAddress { get; set; }
        public string StudentNumber { get; set; }
        public string lastAttendanceTime { get; set; }
        public string Surname { get; set; }
        public int StarCount { get; set; }
        public string MebId { get; set; }
        public string semester { get; set; }
        public string PrincipalName { get; set; }
        public string ReqTime { get; set; }
        public string schoolCode { get; set; }
        public string SchoolName { get; set; }

        public bool selected { get; set; }
        public bool ModifiedByTeacher { get; set; }
        public bool locked { get; set; }
        public bool IsGuest { get; set; }
        /// <summary>
        /// An int here but a bool on User, so any value other than 0 or 1 has no exact bool
        /// counterpart.
        /// </summary>
        public int IsActive { get; set; }

    }
}
