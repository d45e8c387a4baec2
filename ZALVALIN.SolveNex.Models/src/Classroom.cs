/*
 * A classroom record with no table mapping, whose Name setter also overwrites ADGroupName, so the
 * two hold the same value unless ADGroupName is set afterwards.
 */
namespace ZALVALIN.SolveNex.Models
{
    public class Classroom
    {
        public string Id { get; set; }
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                ADGroupName = value;
            }
        }
        /// <summary>
        /// Rewritten by every Name assignment; for example, Name = "9-A" leaves this as "9-A" too.
        /// </summary>
        public string ADGroupName { get; set; }
        public string SchoolName { get; set; }

        public string ClassLevel { get; set; }
        public string ClassBranch { get; set; }
        public string OldClassroomId { get; set; }
    }
}
