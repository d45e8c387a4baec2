/*
 * Link row pairing a subobjective id (SoId) with a keyword id (KwId); the constructor stores both
 * strings unchanged.
 */
namespace SolveNex.Models.Content
{
    public class SubobjectiveKeyword
    {
        public string SoId                  { get; set; }
        public string KwId                  { get; set; }

        public SubobjectiveKeyword(string soid, string kwid)
        {
            SoId = soid;
            KwId = kwid;
        }
        public SubobjectiveKeyword()
        {

        }
    }
}
