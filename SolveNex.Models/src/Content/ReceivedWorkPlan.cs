/*
 * Record of a work plan received for a page and session. It holds the assigning teacher, school,
 * user, content and assignment ids, a title and a date; AssignedClassroomList packs the classrooms
 * into one string.
 */
using System;
using SolveNex.Models.Content.JSON;

namespace SolveNex.Models.Content
{
    public class ReceivedWorkPlan
    {
        public string PageId { get; set; }
        public string SessionId { get; set; }
        public string AssignedClassroomList { get; set; }
        public string TeacherUsername { get; set; }
        public string SchoolName { get; set; }
        public string UserId { get; set; }
        public string ContentId { get; set; }
        public string AssignmentId { get; set; }
        public string Title { get; set; }
        public DateTime AssignmentDate { get; set; }
        public ReceivedWorkPlan()
        {
           
        }
    }
}
