/*
 * Request body pairing a User with a code and a lockStatus string.
 */
namespace ZALVALIN.SolveNex.Models.Request
{
    public class HttpClientRequestModel
    {
        public User User { get; set; }
        public string code { get; set; }
        public string lockStatus { get; set; }
    }
}
