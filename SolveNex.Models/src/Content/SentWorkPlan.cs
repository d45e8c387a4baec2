/*
 * Record of a sent work plan that links OriginalPageId to SentPageId, with classrooms, content,
 * user, session, title and date. Unlike SentExam, it marks no primary key.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class SentWorkPlan
    {
        public string OriginalPageId { set; get; }
        public string SentPageId { set; get; }
        public string AssignedClassroomList { set; get; }
        public string ContentID { set; get; }
        public string UserId { set; get; }
        public string SessionId { get; set; }
        public string Title { get; set; }
        public DateTime AssignmentDate { get; set; }
       

        public SentWorkPlan()
        {
            
        }
    }
    
}
