/*
 * Lists the states an update can report across download, install and scheduling.
 */
namespace ZALVALIN.SolveNex.Models.Update
{
    public enum UpdateStatus
    {
        /// <summary>
        /// As the first member this is zero, so default(UpdateStatus) yields it.
        /// </summary>
        NotStarted,
        Downloading,
        Downloaded,
        Failed,
        Installing,
        Installed,
        Succeeded,
        UpdateFailed,
        UpdateScheduled,
    }
}
