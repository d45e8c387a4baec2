/*
 * Data holders for one classroom session and the classroom it belongs to; Classroom copies every
 * name it is given into ADGroupName.
 */
using System;
using System.ComponentModel;

namespace SolveNex.Models
{
    public class ClassroomSession
    {  
        public string SessionId {get;set;}
        /// <summary>
        /// Marked SQLite.Ignore, so a table built from this class gets no column for it, and a row
        /// read back leaves it null until it is attached again.
        /// </summary>
        [SQLite.Ignore]
        public Classroom Classroom { get; set; }
        public String ClassCode { get; set; }
        public String SessionToken {get;set;}
        public String Description {get;set;}
        public String Name {get;set;}
        public String SchoolName{get;set;}
        public DateTime StartTime {get;set;}
        public DateTime EndTime { get; set; }
        public String TeacherIpAddress {get;set;}
        public bool InternetLocked { get; set; }
        public string RestrictedApps { get; set; }
        public string AllowedApps { get; set; }
        public String TeacherName { get; set; }
        public String TeacherDisplayName { get; set; }
        public String TeacherBranch { get; set; }
        public int PollCount { get; set; }
        public int MessageCount { get; set; }
        public string SessionType { get; set; }
    }

    public class Classroom 
    {
        string name;

        public string Id { get; set;}

        public string Name { 
            get
            {
                return name;
            }
            set
            {
                
                // Every set of Name also overwrites ADGroupName: setting Name to "7A" makes both
                // read "7A". To keep a different group name, set ADGroupName after Name.
                name=value;
                this.ADGroupName = value;
            }
        }
        public string ADGroupName { get; set;}
        public String SchoolName { get; set; }
    }
}
