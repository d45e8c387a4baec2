/*
 * Progress report of a download worker: a status, a percentage, and lists of page ids and parent
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ProgressJSON
    {
        /// <summary>
        /// Internal but marked DataMember, so DataContractSerializer still reads and writes it
        /// while code outside the assembly cannot.
        /// </summary>
        [DataMember]
        internal int status { get; set; }
        [DataMember]
        public int percantage { get; set; }
        [DataMember]
        public List<String> pageIds { get; set; }
        [DataMember]
        public List<String> parentIds { get; set; }

        /// <summary>
        /// The values 100 to 103 equal the first four InitJSON codes in number, but they form a
        /// separate set.
        /// </summary>
        public readonly static int  WORKER_IDLE = 100;
        public readonly static int  WORKER_DOWNLOADING = 101;
        public readonly static int  WORKER_FINISHED = 102;
        public readonly static int  WORKER_CANCELLED = 103;

    }
}
