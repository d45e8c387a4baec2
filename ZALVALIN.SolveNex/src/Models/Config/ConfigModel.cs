namespace ZALVALIN.SolveNex.Models.Config
{
    /// <summary>
    /// The service's settings, read from config.json (ServiceConstants.CONFIG_PATH).
    /// </summary>
    public class ConfigModel
    {
        public UpdatePlatform UpdatePlatform { get; set; }
        /// <summary>
        /// Base address of the update server, without a trailing slash: paths such as
        /// "/Update/GetCurrentApps/" are appended to it.
        /// </summary>
        public string UpdateHttpConn { get; set; }
        /// <summary>
        /// Address probed to decide whether the update server is reachable.
        /// </summary>
        public string UpdateHttpConnTest { get; set; }
        public string UpdateGroup { get; set; }
    }
}
