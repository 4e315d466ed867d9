/*
 * Reads a JSON brush description token by token and rebuilds it as relaxed JSON text, with
 * unquoted names and mostly single-quoted values. It then deserializes that text into the brush
 * class chosen by the "Type" property. Two helper readers consume the nested GradientStops array
 * and Pattern object. CX, CY, R, FX and FY percentages become fractions. Writing passes the value
 * straight to the serializer.
 */
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.Helpers
{

    /// <summary>
    /// Brush is a generic type parameter, used only by the fallback deserialization; inside this
    /// class it hides the WPF Brush type.
    /// </summary>
    public class CustomBGConverter<Brush>:JsonConverter
    {

        /// <summary>
        /// Returns true for any type, so which members use this converter depends only on where it
        /// is registered.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var tmp = "";
            var convertedString = "{";
            // Json.NET enters ReadJson on the object's StartObject, so each pass reads the next
            // property name or the closing EndObject.
            while (reader.Read())
            {
                var tokenType = reader.TokenType;
                if (tokenType == JsonToken.PropertyName)
                {
                    var propertyName = reader.Value as string ?? string.Empty;
                    if (propertyName == "Type")
                    {
                        // The Type value is kept in tmp and picks the target class after the loop.
                        // A missing Type leaves tmp empty and goes to the default branch.
                        tmp = reader.ReadAsString();
                        convertedString += "Type:'" +tmp+ "',";                    
                    }
                    else if (propertyName == "GradientStops")
                    {
                        convertedString += propertyName+":" +RetrieveGradientStops(reader)+",";
                    }
                    else if (propertyName=="CX"||propertyName=="CY"||propertyName=="R"||propertyName=="FX"|| propertyName == "FY")
                    {
                        // Example: "50%" loses its percent sign, becomes 50, then 0.5, and is
                        // written with the invariant culture as CX:0.5.
                        convertedString += propertyName + ":" + ( Convert.ToDouble(reader.ReadAsString().Replace("%",""), CultureInfo.InvariantCulture)/100).ToString(CultureInfo.InvariantCulture) + ",";
                    }
                    else if(propertyName == "Pattern")
                    {
                        convertedString += propertyName + ":" + RetrievePattern(reader) + ",";
                    }
                    else
                    {
                        // Any other property is read as a string and written as a single-quoted,
                        // escaped JSON string.
                        convertedString += propertyName + ":" + JsonConvert.ToString(reader.ReadAsString(), '\'') + ",";
                    }
                }
                else if (tokenType == JsonToken.EndObject)
                {
                    convertedString=convertedString.TrimEnd(',');
                    convertedString += "}";
                    break;
                }
                else
                {
                    // Any token that is neither a property name nor the end of the object ends the
                    // read with a null result.
                    return null;
                }
            }
            // Example: Type 'SolidColorBrush' with Color '#FF0000' builds
            // {Type:'SolidColorBrush',Color:'#FF0000'}, which is deserialized as
            // DIASolidColorBrush.
            switch (tmp)
            {
                case "SolidColorBrush":
                    return JsonConvert.DeserializeObject<DIASolidColorBrush>(convertedString);
                case "ImageBrush":
                    return JsonConvert.DeserializeObject<DIAImageBrush>(convertedString);
                case "DrawingBrush":
                    return JsonConvert.DeserializeObject<DIADrawingBrush>(convertedString);
                case "LinearGradientBrush":
                    var linearGradientBrush= JsonConvert.DeserializeObject<DIALinearGradientBrush>(convertedString);
                    return linearGradientBrush;
                case "RadialGradientBrush":
                    return JsonConvert.DeserializeObject<DIARadialGradientBrush>(convertedString);
                default:
                    // Any other Type value, or none at all, is deserialized as Brush by the
                    // serializer, starting from the reader's current position.
                    return serializer.Deserialize<Brush>(reader);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }

        /// <summary>
        /// Consumes the array after the GradientStops name. Each stop object becomes
        /// {Name:'value',...} followed by a comma, and the last comma is trimmed before ']'.
        /// Example: two stops give [{Color:'..',Offset:'0'},{Color:'..',Offset:'1'}]. Returns an
        /// empty string if input ends before EndArray.
        /// </summary>
        string RetrieveGradientStops(JsonReader reader)
        {
            var str = "";
            while (reader.Read())
            {
                var tokenType = reader.TokenType;
                if (tokenType == JsonToken.StartArray)
                {
                    str += "[";
                }
                else if (reader.TokenType == JsonToken.StartObject)
                {
                    str += "{";
                }
                else if (reader.TokenType == JsonToken.PropertyName)
                {
                    var propertyName = reader.Value as string ?? string.Empty;
                    // ReadAsString consumes the value token here, so the loop next sees the
                    // following name or EndObject; stop values must be primitives.
                    str += propertyName + ":'" + reader.ReadAsString() + "',";
                }
                else if (reader.TokenType == JsonToken.EndObject)
                {
                    str = str.TrimEnd(',');
                    str += "},";
                }
                else if (tokenType == JsonToken.EndArray)
                {
                    str = str.TrimEnd(',');
                    str += "]";
                    return str;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Consumes the single object after the Pattern name and rebuilds it with single-quoted
        /// string values. Any token other than start, name or end returns null. If input runs out,
        /// the partial text is returned.
        /// </summary>
        string RetrievePattern(JsonReader reader)
        {
            var str = "";
            while (reader.Read())
            {
                    var tokenType = reader.TokenType;
                    if (tokenType == JsonToken.StartObject)
                {
                    str += "{";
                }
                else if (tokenType == JsonToken.PropertyName)
                {
                    var propertyName = reader.Value as string ?? string.Empty;
                    str += propertyName + ":'" + reader.ReadAsString() + "',";
                }
                else if (tokenType==JsonToken.EndObject)
                {
                    str = str.TrimEnd(',');
                    str += "}";
                    return str;
                }
                else
                {
                    return null;
                }
            }

            return str;
        }
    }
}
