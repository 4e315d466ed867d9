using System;
using System.Linq;
using System.Reflection;
using LantaDex.HMI.Core.HMI.Core;
using Newtonsoft.Json.Linq;
using SCADA.HMI.Windows.HMIGroups;

namespace LantaDex.HMI.ShapeLib.Converter
{
    /// <summary>
    /// Turns a web element's JSON (as the web designer sends a group to the gallery) into the desktop
    /// element of the same kind: "KEY" names the kind ("DIAView.WebHMI.Rectangle" gives HMIRectangle),
    /// the JSON properties set the element's properties of the same name, and "Children" become the
    /// elements of a group.
    /// </summary>
    public static class ShapeLibTransformHelper
    {
        /// <summary>
        /// The desktop element; null when the kind has no desktop element (a kind with children
        /// becomes a group).
        /// </summary>
        public static HMIElement TransformJsonToHMIElement(JObject json)
        {
            if (json == null)
            {
                return null;
            }
            JToken children = json["Children"];
            // The web designer keeps a children array as JSON text.
            if (children != null && children.Type == JTokenType.String)
            {
                children = JToken.Parse((string)children);
            }
            Type type = FindElementType((string)json["KEY"]);
            if (type == null)
            {
                if (children == null)
                {
                    return null;
                }
                type = typeof(HMIGroup);
            }
            var element = (HMIElement)Activator.CreateInstance(type);
            foreach (JProperty property in json.Properties())
            {
                SetProperty(element, property);
            }
            var group = element as HMIGroup;
            if (group != null && children is JArray)
            {
                foreach (JObject child in children.OfType<JObject>())
                {
                    HMIElement childElement = TransformJsonToHMIElement(child);
                    if (childElement != null)
                    {
                        group.Children.Add(childElement);
                    }
                }
            }
            return element;
        }

        // The element class "HMI" + the last part of the key, among the elements the suite holds.
        private static Type FindElementType(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            string name = "HMI" + key.Split('.').Last();
            return typeof(HMIElement).Assembly.GetTypes().FirstOrDefault(t =>
                typeof(HMIElement).IsAssignableFrom(t) && !t.IsAbstract && t.Name == name &&
                t.GetConstructor(Type.EmptyTypes) != null);
        }

        // Sets a writable property of a plain kind (text, number, flag, enumeration) of that name.
        private static void SetProperty(HMIElement element, JProperty property)
        {
            PropertyInfo info = element.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
            if (info == null || !info.CanWrite || !(property.Value is JValue) || property.Name == "Children")
            {
                return;
            }
            Type type = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType;
            if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)))
            {
                return;
            }
            try
            {
                info.SetValue(element, property.Value.ToObject(info.PropertyType));
            }
            catch (Exception)
            {
                // A value of another form keeps the element's default.
            }
        }
    }
}
