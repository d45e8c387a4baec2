/*
 * Same shape as redirect_send_document plus myZALVALINFileId; userList holds plain strings, not
 * event_user_info objects.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class redirect_send_my_zalvalin_files {
        public string fileName { get; set; }
        public string myZALVALINFileId { get; set; }
        public List<string> userList { get; set; }
        public string shareType { get; set; }
        public string fileLength { get; set; }
        public string filePath { get; set; }
    }
}
