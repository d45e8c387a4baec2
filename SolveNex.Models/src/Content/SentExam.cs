/*
 * Stored record of a sent exam, keyed by SentPageId and linked to OriginalPageId. It holds the
 * assigned classrooms, events and users, a start and end date, a duration and option flags.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class SentExam
    {
        public string Title { get; set; }
        public string OriginalPageId { set; get; }
        [PrimaryKey]
        public string SentPageId { set; get; }
        /// <summary>
        /// Each of these three lists is kept as one string column rather than as separate rows.
        /// </summary>
        public string AssignedClassroomList { set; get; }
        public string AssignedEventList { set; get; }
        public string AssignedUserList { set; get; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Duration { set; get; }
        public Boolean Randomization { get; set; }
        public Boolean ResultVisible { get; set; }
        public string ExamType { get; set; }
        public Boolean EndedByTeacher { get; set; }
        public string SessionId { get; set; }

        public SentExam()
        {
            
        }
    }
    
}
