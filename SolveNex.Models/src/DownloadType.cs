/*
 * Values run 1–5; default(DownloadType), zero, matches no named member.
 */
namespace SolveNex.Models
{
    public enum DownloadType
    {
        AO = 1,
        MobileApp =2,
        Document = 3,
        File = 4,
        OnlineExam = 5
    } //.class
}
