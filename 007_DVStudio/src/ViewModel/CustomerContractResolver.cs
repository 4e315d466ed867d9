/*
 * Customizes Json.NET serialization of web HMI objects. It sorts each type's properties by
 * descending Order and then adjusts single properties according to the type name: it hides IsShow
 * and Opacity on some types and decides when Background is written. Order is nullable, and
 * OrderByDescending places properties without an Order after those with one, keeping their
 * relative order.
 */
using System.Collections.Generic;
using System.Linq;
using LantaDex.HMI.WebDesigner.WebHMI;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json.Serialization;

namespace DVStudio.ViewModel
{
    class CustomerContractResolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(global::System.Type type, Newtonsoft.Json.MemberSerialization memberSerialization)
        {
            //添加根据JsonAttribute的Order属性的排序
            List<JsonProperty> list = base.CreateProperties(type, memberSerialization).ToList().OrderByDescending(p => p.Order).ToList();

            // Matching uses only the short type name, so any class with one of these names gets
            // the same treatment whatever its namespace.
            var type_name = type.Name;
            switch (type_name)
            {
                case "WebHMIWindow":

                    foreach (JsonProperty prop in list)
                    {
                        if (prop.PropertyName == "IsShow")
                        {
                            prop.Ignored = true;
                        }

                        if (prop.PropertyName == "Background")
                        {
                            // Background is skipped only when it is a brush whose runtime class is
                            // named SolidColorBrush, with Color #FFFFFFFF and Type
                            // SolidColorBrush. A null background, or any other background, is
                            // written.
                            prop.ShouldSerialize = instance =>
                            {
                                var webWindow = (WebHMIWindow)instance;
                                if (webWindow.Background != null)
                                {
                                    var backgroundType = webWindow.Background.GetType().Name;
                                    if (backgroundType == "SolidColorBrush")
                                    {
                                        var brush = (DIASolidColorBrush)webWindow.Background;
                                        return !(brush.Color == "#FFFFFFFF" &&
                                            brush.Type == "SolidColorBrush");
                                    }
                                }

                                return true;
                            };
                        }
                    }
                    break;
                case "WebBezierCurve":
                case "WebArc":
                case "WebPipe":
                case "WebPieChart":
                case "WebIframe":
                case "WebReport":
                case "WebTrendChart":
                case "WebCircleGauge":
                case "WebAlarmWindow":
                    // For these controls Opacity is marked ignored and is never written.
                    var prop1 = list.Where(p => p.PropertyName == "Opacity").FirstOrDefault();
                    prop1.Ignored = true;
                    break;

                case "WebComboBox":
                case "WebTextBox":
                case "WebPassWord":
                case "WebDatePicker":
                case "WebDateTimePicker":
                    foreach (JsonProperty prop in list)
                    {
                        if (prop.PropertyName == "Background")
                        {
                            // Background always passes this predicate, which replaces any
                            // ShouldSerialize condition set on it before.
                            prop.ShouldSerialize = instance =>
                            {
                                return true;
                            };
                        }
                    }
                    break;
                default:
                    break;
            }

            // The sorted list is returned for every type, so the Order sort also applies to types
            // the switch does not name.
            return list;
        }
    }
}
