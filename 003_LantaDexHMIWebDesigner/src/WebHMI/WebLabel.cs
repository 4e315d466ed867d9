/*
 * Converts a label between the desktop HMILabel control and the WebLabel form used on the web
 * side, in both directions. CreateMapperInstance builds an AutoMapper map that copies matching
 * properties and fills animations, events, background brush and transform origin through
 * CommonDataTransHelper. ConvertToHMIElement goes the other way: it creates an HMILabel and sets
 * shared element, transform, brush, text, alignment and font settings on it, then animations and
 * actions last.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows;
using System.Linq;
using SCADA.HMI.Windows.HMIControls;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Label element in web form; font settings are held as plain words such as "bold" or "italic",
    /// which ConvertToHMIElement turns back into WPF values.
    /// </summary>
    public class WebLabel : TransformElement
    {
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_Text")]
        public string Text { get; set; }

        /// <summary>
        /// 字体前景
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [DefaultValue("#FF000000")]
        public string Foreground { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [DefaultValue(12)]
        public int FontSize { get; set; } = 12;

        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// 字体粗体
        /// </summary>
        public string FontWeight { get; set; } = "normal";

        /// <summary>
        /// 斜体
        /// </summary>
        public string FontStyle { get; set; } = "normal";

        /// <summary>
        /// 文本横向布局
        /// </summary>
        public string HorizontalContentAlignment { get; set; }

        /// <summary>
        /// 文本纵向布局
        /// </summary>
        public string VerticalContentAlignment { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// 转换为Web端格式
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static WebLabel CreateMapperInstance(object instance)
        {
            // A new configuration and mapper are built on every call; ShouldMapField returning
            // false limits mapping to properties, so public fields on the source are never copied.
            MapperConfiguration configuration = new MapperConfiguration(cfg => {
                cfg.ShouldMapField = (fi => false);
                cfg.CreateMap<HMILabel, WebLabel>()
                .ForMember(p => p.Events, opt => opt.Ignore())
                .ForMember(p => p.Animations, opt => opt.Ignore())
                .ForMember(d => d.Animations, opt => opt.MapFrom(src=>CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions,src.Parent.Name)))
                .ForMember(d => d.Background, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsBackgroundImage, src.BackgroundImage, src.FillLocation.ToString(), src.Background)))
                .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                .AfterMap((src, dest) =>
                {
                    // Empty lists are replaced with null, so a label without animations or events
                    // carries null rather than an empty list.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            IMapper mapper = configuration.CreateMapper();
            // Map<WebLabel> on an object uses its runtime type, and only the HMILabel map is
            // configured, so any other source type has no map.
            return mapper.Map<WebLabel>(instance);
        }

        /// <summary>
        /// 转换为HMI控件
        /// </summary>
        /// <returns></returns>
        public HMILabel ConvertToHMIElement()
        {
            HMILabel control = new HMILabel();
            // Shared element settings go on first, then transform settings, before the label's own
            // properties.
            this.SetHMIElementAttrs(control);
            this.SetTransformElementAttrs(control);

            // The helper turns the web brush back into the control's background and is told which
            // kind of control it is handling.
            CommonDataTransHelper.HandelHMIBackground(control, this.Background, CtrlsElement.HMILabel);


            // A null or empty Foreground keeps the control's default; otherwise the string is
            // parsed into one solid color.
            if (!String.IsNullOrEmpty(this.Foreground))
            {
                control.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.Foreground));
            }
            control.Text = this.Text;
            control.HorizontalContentAlignment = CommonDataTransHelper.GetHorizontalContentAlignment(this.HorizontalContentAlignment);
            control.VerticalContentAlignment = CommonDataTransHelper.GetVerticalContentAlignment(this.VerticalContentAlignment);
            control.FontSize = this.FontSize;
            // Only the exact lowercase "italic" gives italic; any other value, such as "oblique"
            // or "Italic", gives normal.
            control.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            // "bold" maps to Bold and "lighter" to Light; "normal" and any unknown word map to
            // Normal.
            switch (this.FontWeight)
            {
                case "bold":
                    control.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    control.FontWeight = System.Windows.FontWeights.Light;
                    break;
                case "normal":
                    control.FontWeight = System.Windows.FontWeights.Normal;
                    break;
                default:
                    control.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            if (this.FontFamily != null)
            {
                string fontFamily = this.FontFamily;
                // A comma-separated list keeps only its first entry, then quotes are removed:
                // "'Arial', sans-serif" becomes "'Arial'" and then "Arial".
                if (FontFamily.Contains(","))
                {
                    int index = FontFamily.IndexOf(',');
                    fontFamily = FontFamily.Substring(0, index).Replace(',', '\0');
                }
                fontFamily = fontFamily.Replace("'", "");
                try
                {
                    // System.Drawing.FontFamily throws when the font is not installed. Any such
                    // failure leaves the default font.
                    System.Drawing.FontFamily font = new System.Drawing.FontFamily(fontFamily);
                    // The WPF font is built from the name the drawing font resolved to, not from
                    // the raw string.
                    control.FontFamily = new System.Windows.Media.FontFamily(font.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }           
            // Animations and actions are attached last, after all appearance properties are set.
            CommonDataTransHelper.HandelHMIAnimations(control, this.Animations);
            CommonDataTransHelper.HandelHMIActions(control, this.Events);
            return control;
        }
    }
}
