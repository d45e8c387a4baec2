/*
 * Describes one playable content item for event payloads: descriptive strings, a long size, and
 * transfer state. percentage is a string and progress an int, and nothing links them. sending,
 * downloading, downloaded and cancelled are independent bools, so any combination can be set at
 * once.
 */
namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_playable {
        public string type { get; set; }
        public string course { get; set; }
        public string description { get; set; }
        public string title { get; set; }
        public string thumbnailUrl { get; set; }
        public string eduType { get; set; }
        public string id { get; set; }
        public string itemNum { get; set; }
        public string keywords { get; set; }
        public string launchUrl { get; set; }
        public string percentage { get; set; }
        public string thumbnailType { get; set; }
        public string techType { get; set; }
        public long size { get; set; }
        public bool sending { get; set; }
        public int progress { get; set; }
        public bool downloading { get; set; }
        public bool downloaded { get; set; }
        public bool cancelled { get; set; }
        public int version { get; set; }
    }
}
