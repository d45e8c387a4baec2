/*
 * User maps the User table through Dapper.Contrib, keyed by PrincipalName rather than Id. It
 * carries one person's identity, school and class placement, device state, attendance and
 * selection flags. UserLesson pairs a User with a session code, a lock status and a console
 * version.
 */
using Dapper.Contrib.Extensions;
using System;

namespace ZALVALIN.SolveNex.Models
{
    [Table("User")]
    public class User
    {
        [ExplicitKey]
        public string PrincipalName { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string StudentNumber { get; set; }
        public string MebId { get; set; }
        public string IPAddress { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// A float here but a string in event_user_info, just as IsActive is a bool here but an int
        /// there, so mapping between the two types must convert these values.
        /// </summary>
        public float BatteryLevel { get; set; }
        public DateTime ReqTime { get; set; }
        public string Classroom { get; set; }
        public string SchoolName { get; set; }
        public string TeacherBranch { get; set; }

        public int StarCount { get; set; }
        /// <summary>
        /// Stored through the UserType enum, where event_user_info holds an int.
        /// </summary>
        public UserType UserType { get; set; }
        public bool ModifiedByTeacher { get; set; }
        public string AccessToken { get; set; }

        public string BirthDate { get; set; }
        public string CityName { get; set; }
        public string CityCode { get; set; }
        public string County { get; set; }
        public string CountyCode { get; set; }
        public string SchoolCode { get; set; }
        public string ClassCode { get; set; }
        public string ClassLevel { get; set; }
        public string ClassBranch { get; set; }
        public string Email { get; set; }

        public bool IsGuest { get; set; }

        public bool IsPresent { get; set; }
        public string lastAttendanceTime { get; set; }
        public string semester { get; set; }

        /// <summary>
        /// selected and locked have no Write(false) attribute, so Dapper.Contrib treats them as
        /// columns like the rest.
        /// </summary>
        public bool selected { get; set; }
        public bool locked { get; set; }
    }

    public class UserLesson
    {
        public User User { get; set; }
        public string SessionCode { get; set; }
        /// <summary>
        /// A string, as lockStatus is in HttpClientRequestModel.
        /// </summary>
        public string LockStatus { get; set; }
        public string ConsoleVersion { get; set; }
    }
}
