/*
 * Status message of an initialisation step, made of a status number and a text message.
 */
using System.Runtime.Serialization;
namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class InitJSON
    {
        /// <summary>
        /// The codes are static readonly rather than const, so status can be compared with them,
        /// but they cannot serve as switch case labels.
        /// </summary>
        public readonly static int INIT_IDLE = 100;
        public readonly static int INIT_WORKING = 101;
        public readonly static int INIT_FINISHED = 102;
        public readonly static int INIT_CANCELLED = 103;
        public readonly static int INIT_CONNECTION_ERROR = 104;
        public readonly static int INIT_LICENSE_ERROR = 105;

        [DataMember]
        public int status { get; set; }
        [DataMember]
        public string message { get; set; }
        
    }
}
