using System;

namespace SolveNex.Models
{
    /// <summary>
    /// Smart board as the teacher's tablet sees it; the board sends it on join and with every heartbeat.
    /// </summary>
    public class SmartBoard
    {
        public string IPAddress { get; set; }
        public bool IsActive { get; set; }
        public DateTime ReqTime { get; set; }
    }
}
