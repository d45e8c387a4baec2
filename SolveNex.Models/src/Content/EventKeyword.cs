/*
 * Link row pairing an event id with a keyword id; the constructor stores both strings as given,
 * with no check that either exists.
 */
namespace SolveNex.Models.Content
{
    public class EventKeyword
    {
        public string EventId               { get; set; }
        public string KeywordId             { get; set; }

        public EventKeyword(string eventid, string keywordid)
        {
            EventId = eventid;
            KeywordId = keywordid;
        }
        public EventKeyword()
        {

        }
    }
}
