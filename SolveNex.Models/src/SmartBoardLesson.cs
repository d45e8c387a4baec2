namespace SolveNex.Models
{
    /// <summary>
    /// Body of the smart board's join and heartbeat requests to the teacher's tablet.
    /// </summary>
    public class SmartBoardLesson
    {
        public SmartBoard SmartBoard { get; set; }
        public string SessionCode { get; set; }
    }
}
