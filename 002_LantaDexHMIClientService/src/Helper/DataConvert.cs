/*
 * Thin helpers over Json.NET: one object or each element of an array becomes a JSON string, and
 * JSON text is read back into a class type, a list of that type, or an anonymous type shaped by a
 * template.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using DIAView.Common.Log;

namespace LantaDex.HMI.ClientService.Helper
{
    public static class DataConvert
    {
        public static string SerializeObject(object o)
        {
            var str = Newtonsoft.Json.JsonConvert.SerializeObject(o);
            return str;
        }

        /// <summary>
        /// Output keeps the input order; a null array throws as soon as the loop starts.
        /// </summary>
        public static List<string> SerializeObject(object[] objs)
        {
            var results = new List<string>();
            foreach (var obj in objs)
            {
                var item = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
                results.Add(item);
            }
            return results;
        }

        /// <summary>
        /// Extension method on string; JSON that yields something other than T gives null through
        /// the as cast rather than an exception.
        /// </summary>
        public static T DeserializeJsonToObject<T>(this string json) where T : class
        {
            var serializer = new JsonSerializer();
            var sr = new StringReader(json);
            return serializer.Deserialize(new JsonTextReader(sr), typeof(T)) as T;
        }

        /// <summary>
        /// Results match the input strings one for one and in order; a "null" JSON text adds a null
        /// entry.
        /// </summary>
        public static List<T> DeserializeJsonToList<T>(List<string> jsons) where T : class
        {
            var results = new List<T>();

            foreach (var json in jsons)
            {
                var serializer = new JsonSerializer();
                var sr = new StringReader(json);
                var obj = serializer.Deserialize(new JsonTextReader(sr), typeof(T));
                results.Add(obj as T);
            }
            return results;
        }

        /// <summary>
        /// The template object only supplies the target type; its values are ignored.
        /// </summary>
        public static T DeserializeAnonymousType<T>(string json, T anonymousTypeObject)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(json, anonymousTypeObject);
        }
    }
}
