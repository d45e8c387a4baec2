/*
 * Payload that wraps only a list of event_user_info entries.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_user_info_list {
        public List<event_user_info> userList { get; set; }
    }
}
