/*
 * Link row pairing an event id with a subobjective id (SoId); the constructor stores both strings
 * as given, null included.
 */
namespace SolveNex.Models.Content
{
    public class EventSubobjective
    {
        public string EventId               { get; set; }
        public string SoId                  { get; set; }

        public EventSubobjective(string eventid, string soid)
        {
            EventId = eventid;
            SoId = soid;
        }
        public EventSubobjective()
        {

        }
    }
}
