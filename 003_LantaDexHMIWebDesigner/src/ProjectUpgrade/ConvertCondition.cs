/*
 * Builds reusable predicates over a JObject that the converters call to decide which nodes or
 * items to edit. One matches everything, one tests whether a key is present, and one compares a
 * key's value.
 */
using Newtonsoft.Json.Linq;
using System;

namespace LantaDex.HMI.WebDesigner.ProjectUpgrade
{
    public class ConvertCondition
    {
        public static Func<JObject, bool> True()
        {
            return new Func<JObject, bool>(node =>
            {
                return true;
            });
        }
         
        public static Func<JObject, bool> FindHasSpecifiedProperty(string propName)
        {
            return new Func<JObject, bool>(node =>
            {
                return node.ContainsKey(propName);
            });
        }

        public static Func<JObject, bool> FindSpecifiedPropertyValue(string propName, object propValue)
        {
            return new Func<JObject, bool>(node =>
            {
                try
                {
                    bool result = false;
                    JToken jToken;
                    if (node.TryGetValue(propName, out jToken))
                    {
                        JValue jValue = jToken.Value<JValue>();
                        if (propValue == null)
                        {
                            result = jValue.Value == null;
                        }
                        else
                        {
                            // Json.NET keeps JSON integers as Int64, so converting to the type of
                            // propValue lets an int 5 match a stored 5; without the conversion
                            // Equals((long)5, 5) would be false.
                            object chgValue = Convert.ChangeType(jValue.Value, propValue.GetType());
                            result = Object.Equals(chgValue, propValue);
                        }
                    }
                    return result;
                }
                catch (Exception)
                {
                    // Any failure counts as no match, such as a token that is not a plain value or
                    // a string that cannot be converted to the wanted type.
                    return false;
                }
            });
        }
    }
}
