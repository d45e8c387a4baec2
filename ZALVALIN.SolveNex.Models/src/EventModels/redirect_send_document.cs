/*
 * Request to send a file, given by name and path, to users listed as strings; fileLength is a
 * string, not a number.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.EventModels {
    public class redirect_send_document {
        public string fileName { get; set; }
        public List<string> userList { get; set; }
        public string shareType { get; set; }
        public string fileLength { get; set; }
        public string filePath { get; set; }
    }
}
