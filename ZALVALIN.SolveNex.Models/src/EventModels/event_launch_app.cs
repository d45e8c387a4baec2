/*
 * Payload naming an app by id and display name, together with a list of users.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class event_launch_app {
        public List<event_user_info> userList { get; set; }
        public string appId { get; set; }
        public string appdisplayname { get; set; }
    }
}
