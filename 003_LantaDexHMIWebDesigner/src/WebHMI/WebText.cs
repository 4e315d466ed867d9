/*
 * Converts a text element in both directions between the web designer model and the desktop
 * HMIText shape. CreateMapperInstance uses AutoMapper to copy matching properties from an HMIText,
 * rename ForeColor to Foreground, split TransformOrigin into two numbers, and turn animations and
 * actions into web lists. ConvertToHMIElement goes the other way: it fills a new HMIText through
 * the shared base and transform setters, maps color, size, style, weight and font-family strings
 * onto WPF values, then attaches animations and actions.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIControls;
using System;
using System.Linq;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebText : TransformElement
    {
        /// <summary>
        /// Defaults give plain black text of size 14 with normal weight and style; a null
        /// FontFamily leaves the desktop font unchanged.
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        public int FontSize { get; set; } = 14;
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Text")]
        public string Text { get; set; }
        public string FontFamily { get; set; }
        public string Foreground { get; set; } = "#000000";
        public string FontWeight { get; set; } = "normal";
        public string FontStyle { get; set; } = "normal";
        /// <summary>
        /// Stored inverted on the desktop side: true turns IsStretch off.
        /// </summary>
        public bool AutoScale { get; set; }

        /// <summary>
        /// A new configuration and mapper are built on every call, and only properties are mapped
        /// because every field is excluded.
        /// </summary>
        public static WebText CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.ShouldMapField = f => false;
                cfg.CreateMap<SCADA.HMI.Windows.HMIShapes.HMIText, WebText>()
                .ForMember(p => p.Events, opt => opt.Ignore())
               .ForMember(p => p.Animations, opt => opt.Ignore())
               .ForMember(d => d.Animations, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
               .ForMember(d => d.Events, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
               .ForMember(d => d.Foreground, opt => opt.MapFrom(src => src.ForeColor))
               .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
               .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
               .AfterMap((src, dest) =>
                {
                    // Empty lists are replaced by null, so an element with no animations or events
                    // keeps those members null.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            var modelMapper = config.CreateMapper();
            return modelMapper.Map<WebText>(instance);
        }

        public SCADA.HMI.Windows.HMIShapes.HMIText ConvertToHMIElement()
        {
            SCADA.HMI.Windows.HMIShapes.HMIText ele = new SCADA.HMI.Windows.HMIShapes.HMIText();
            SetHMIElementAttrs(ele);
            SetTransformElementAttrs(ele);
            ele.IsStretch = !AutoScale;
            ele.Text = Text;
            ele.ForeColor = new System.Windows.Media.SolidColorBrush(Helpers.CommonDataTransHelper.parseColor(Foreground));
            ele.FontSize = FontSize;
            // Only the exact lowercase "italic" gives italic; FontStyle must not be null here,
            // since Equals is called on it.
            ele.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

            // "bold" maps to Bold, "lighter" to Light, and anything else, including "normal" and
            // null, to Normal.
            switch (FontWeight)
            {
                case "bold":
                    ele.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    ele.FontWeight = System.Windows.FontWeights.Light;
                    break;
                case "normal":
                default:
                    ele.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }

            if (this.FontFamily != null)
            {
                string fontFamily = this.FontFamily;
                // Example: "'Arial', sans-serif" keeps the text before the first comma, "'Arial'",
                // and the next step strips the quotes to leave Arial.
                if (this.FontFamily.Contains(","))
                { fontFamily = this.FontFamily.Substring(0, this.FontFamily.IndexOf(',')).Replace(',', '\0'); }//fontFamily可能是axure赋值的多个逗号隔开的字体列表，需要处理成一个
                fontFamily = fontFamily.Replace("'", "");
                // If System.Drawing cannot find the family it throws; the error is only logged and
                // the shape keeps its default font.
                try
                {
                    System.Drawing.FontFamily myFontFamily = new System.Drawing.FontFamily(fontFamily);
                    ele.FontFamily = new System.Windows.Media.FontFamily(myFontFamily.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }

            // Animations and events are attached last, after every visual property is set.
            Helpers.CommonDataTransHelper.HandelHMIAnimations(ele, this.Animations);
            Helpers.CommonDataTransHelper.HandelHMIActions(ele, this.Events);

            return ele;
        }
    }
}
