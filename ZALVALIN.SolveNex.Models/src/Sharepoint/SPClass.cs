/*
 * Groups one Classroom with teacher and student User lists, which stay null until assigned.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Sharepoint
{
    public class SPClass
    {
        public Classroom Classroom { get; set; }
        public List<User> Teachers { get; set; }
        public List<User> Students { get; set; }
    }
}
