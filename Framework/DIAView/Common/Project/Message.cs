using System;
using System.Collections.Generic;
using DIAView.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DIAView.Common.Project
{
    /// <summary>
    /// A change of one property of a project object, as it travels between the server and its clients
    /// (a JSON text, see <see cref="ToString"/>).
    /// </summary>
    [Serializable]
    public class Message
    {
        public Message()
        {
            TimeStamp = DateTime.Now;
        }

        public Message(string objectPath, string propertyName, object value)
            : this()
        {
            ObjectPath = objectPath;
            PropertyName = propertyName;
            Value = value;
        }

        /// <summary>
        /// Path of the object that changed, e.g. "Var.Tank1.Level".
        /// </summary>
        public string ObjectPath { get; set; }

        public string PropertyName { get; set; }

        /// <summary>
        /// What happened to the object (e.g. "Add", "Replace", "Remove"); empty for a value change.
        /// </summary>
        public string EventName { get; set; }

        public object Value { get; set; }

        public object OldValue { get; set; }

        /// <summary>
        /// The client that caused the change.
        /// </summary>
        public string ClientId { get; set; }

        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Reads a message, its Value (and with <paramref name="parseOldValue"/> its OldValue) as a <typeparamref name="T"/>;
        /// an interface or abstract T is read as a <see cref="TransferObject{T}"/> of object. Null for an empty text.
        /// </summary>
        public static Message ParsingMessage<T>(string json, bool parseOldValue = false)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }

            var jobject = JObject.Parse(json);
            var valueType = typeof(T).IsInterface || typeof(T).IsAbstract ? typeof(TransferObject<object>) : typeof(T);
            var message = new Message
            {
                ObjectPath = (string)jobject["ObjectPath"],
                PropertyName = (string)jobject["PropertyName"],
                EventName = (string)jobject["EventName"],
                ClientId = (string)jobject["ClientId"],
                Value = ReadToken(jobject["Value"], valueType),
                OldValue = ReadToken(jobject["OldValue"], parseOldValue ? valueType : typeof(object))
            };
            var timeStamp = jobject["TimeStamp"];
            if (timeStamp != null && timeStamp.Type != JTokenType.Null)
            {
                message.TimeStamp = timeStamp.ToObject<DateTime>();
            }

            return message;
        }

        /// <summary>
        /// Reads the top-level fields of a message into <paramref name="dictionary"/>: strings as they are,
        /// objects as their JSON text.
        /// </summary>
        public static void ParsingMessageToDic(string json, ref Dictionary<string, string> dictionary)
        {
            if (dictionary == null)
            {
                dictionary = new Dictionary<string, string>();
            }

            if (string.IsNullOrEmpty(json))
            {
                return;
            }

            foreach (var property in JObject.Parse(json).Properties())
            {
                var token = property.Value;
                dictionary[property.Name] = token.Type == JTokenType.Null
                    ? null
                    : token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
            }
        }

        private static object ReadToken(JToken token, Type type)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }

            return type == typeof(object) ? token.ToObject<object>() : token.ToObject(type);
        }

        /// <summary>
        /// The message as JSON text.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
