/*
 * Status and message for an initialization step, with status codes 100 to 105 defined as static
 * fields.
 */
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class InitJSON
    {
        [DataMember]
        public int status { get; set; }
        [DataMember]
        public string message { get; set; }

        /// <summary>
        /// These are static readonly rather than const, so they cannot be used as case labels in a
        /// switch.
        /// </summary>
        public static readonly int INIT_IDLE = 100;
        public static readonly int INIT_WORKING = 101;
        public static readonly int INIT_FINISHED = 102;
        public static readonly int INIT_CANCELLED = 103;
        public static readonly int INIT_CONNECTION_ERROR = 104;
        public static readonly int INIT_LICENSE_ERROR = 105;
    }
}
