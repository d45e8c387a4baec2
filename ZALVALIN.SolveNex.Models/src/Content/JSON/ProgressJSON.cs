/*
 * Worker progress: status, percantage, and the ids of the affected pages and parents, with worker
 * states 100 to 103.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ProgressJSON
    {
        /// <summary>
        /// Although this is internal, DataContractSerializer still writes it because it is marked
        /// DataMember.
        /// </summary>
        [DataMember]
        internal int status { get; set; }
        [DataMember]
        public int percantage { get; set; }
        [DataMember]
        public List<string> pageIds { get; set; }
        [DataMember]
        public List<string> parentIds { get; set; }

        public static readonly int WORKER_IDLE = 100;
        public static readonly int WORKER_DOWNLOADING = 101;
        public static readonly int WORKER_FINISHED = 102;
        public static readonly int WORKER_CANCELLED = 103;
    }
}
