/*
 * Payload pairing one event_playable with a user list and its own thumbnailUrl, which is separate
 * from playable.thumbnailUrl.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_send_singleobject {
        public event_playable playable { get; set; }
        public List<event_user_info> userList { get; set; }
        public string thumbnailUrl { get; set; }
    }
}
