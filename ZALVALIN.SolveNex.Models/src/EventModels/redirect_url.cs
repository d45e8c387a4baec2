/*
 * Payload pairing a redirectUrl with a list of event_user_info entries.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class redirect_url {
        public List<event_user_info> userList { get; set; }
        public string redirectUrl { get; set; }
    }
}
