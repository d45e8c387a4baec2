/*
 * Maps the EventParameters table, keyed by EventId, pairing an operation name with its parameters
 * string.
 */
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Event
{
    [Table("EventParameters")]
    public class EventParameters
    {
        [ExplicitKey]
        public string EventId { get; set; }
        public string Operation { get; set; }
        public string ParametersData { get; set; }
    }
}
