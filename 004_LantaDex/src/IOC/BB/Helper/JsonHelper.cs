using Newtonsoft.Json;

namespace LantaDex.IOC.BB.Helper
{
    /// <summary>
    /// JSON text of the report configurations.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The object as indented JSON.
        /// </summary>
        public static string JsonSerialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.Indented);
        }

        /// <summary>
        /// The object read from JSON; default for empty text.
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
