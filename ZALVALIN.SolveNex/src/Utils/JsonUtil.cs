using Newtonsoft.Json;

namespace ZALVALIN.SolveNex.Utils
{
    /// <summary>
    /// JSON reading and writing shared by the service, the utilities and the smart-board app.
    /// </summary>
    public static class JsonUtil
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject(object value, bool indented = false)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }
}
