namespace SolveNex.Models.Config
{
    /// <summary>
    /// Settings the smart-board app reads from its config.json; it names the type and reads no member.
    /// </summary>
    public class ConfigModel
    {
    }
}
