using Newtonsoft.Json;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// JSON text to and from objects (Json.NET).
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The object as JSON text, indented when <paramref name="indented"/>.
        /// </summary>
        public static string JsonSerialize(object obj, bool indented = false)
        {
            return JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// The object the JSON text holds; default(T) for an empty text.
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
