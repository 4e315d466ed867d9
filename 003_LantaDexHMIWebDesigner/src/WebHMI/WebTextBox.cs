/*
 * Converts a text-box control between its HMI runtime form (HMITextBox) and a JSON-serializable
 * web element that keeps text, colors, font keywords, alignment and a multiline flag as plain
 * values. CreateMapperInstance goes from HMI to web. It builds an AutoMapper configuration on each
 * call that copies same-named properties and routes animations, actions, background and transform
 * origin through CommonDataTransHelper. ConvertToHMIElement reverses this: a new HMITextBox first
 * receives the base-class settings, then the text, brushes, alignment, fonts and multiline flag,
 * and finally the animations and actions.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using SCADA.HMI.Windows.HMIControls;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    ///  文本框
    /// </summary>
    public class WebTextBox : TransformElement
    {
        /// <summary>
        /// 获取或设置文本框中显示的文本。
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Text")]
        public string Text { get; set; }

        /// <summary>
        /// 获取或设置控件当前背景。
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<LantaDex.HMI.WebDesigner.WebHMI.Media.Brush>))]
        public LantaDex.HMI.WebDesigner.WebHMI.Media.Brush Background { get; set; }

        /// <summary>
        /// 边框颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_BorderColor")]
        [System.ComponentModel.DefaultValue("#FFB4B4B4")]
        public string BorderBrush { get; set; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [System.ComponentModel.DefaultValue("#FF000000")]
        public string Foreground { get; set; }

        /// <summary>
        /// 文本的字体大小
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [System.ComponentModel.DefaultValue(12)]
        public int FontSize { get; set; } = 12;

        /// <summary>
        /// 文本的字体粗细，可以是 normal、bold 或 lighter
        /// </summary>
        public string FontWeight { get; set; } = "normal";

        /// <summary>
        /// 文本的字体样式字体族
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// 文本的字体样式，可以是 normal 或 italic
        /// </summary>
        public string FontStyle { get; set; } = "normal";

        /// <summary>
        /// 控件是否是启用状态
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [System.ComponentModel.DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// 获取或设置一个值，该值指示文本框是否允许接受和显示多行文本。
        /// </summary>
        public bool MultilineMode { get; set; }

        /// <summary>
        /// 获取或设置控件中内容水平对齐方式。
        /// </summary>
        [DefaultValue("Left")]
        public string HorizontalContentAlignment { get; set; }

        /// <summary>
        /// 获取焦点
        /// </summary>
        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_Focus", "ScriptDes_WebHMIElement_Focus1" })]
        public void Focus()
        {
        }

        /// <summary>
        /// 获取或设置用于文本框中所有文本全选的值。
        /// </summary>
        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_SelectAll", "ScriptDes_WebHMIElement_SelectAll1" })]
        public void SelectAll()
        {
        }
        /// <summary>
        /// 将 HMITextBox 转换成 WebTextBox
        /// </summary>
        /// <param name="instance">要转换的HMITextBox</param>
        /// <returns></returns>
        public static WebTextBox CreateMapperInstance(object instance)
        {
            // Field mapping is turned off, so only public properties are matched. Same-named ones
            // are copied, and the rest come from the MapFrom rules below. Events are built from
            // the source's Actions together with its Parent's name, and the transform origin point
            // is split into its X and Y, so an origin of (0.5, 0.5) yields 0.5 and 0.5.
            var mapperConfiguration = new MapperConfiguration(cfg =>
            {
                //不匹配字段
                cfg.ShouldMapField = fieldInfo => false;

                //将HMITextBox映射到WebTextBox
                cfg.CreateMap<HMITextBox, WebTextBox>()
                   //ignore WebTextBox中Events属性
                   .ForMember(p => p.Events, opt => opt.Ignore())
                   .ForMember(p => p.Animations, opt => opt.Ignore())

                   //将HMITextBox中WebTextBox对象Animation中Animations属性
                   .ForMember(d => d.Animations, opt => opt.MapFrom(src =>
                       CommonDataTransHelper.GenerateWebAnimations(src.Animations)
                   ))
                  .ForMember(d => d.Events, opt => opt.MapFrom(src =>
                      CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)
                  ))
                 //BackGroundBrush转换
                 .ForMember(d => d.Background, opt => opt.MapFrom(src =>
                     CommonDataTransHelper.GenerateWebBrush(src.IsBackgroundImage, src.BackgroundImage,
                                src.FillLocation.ToString(), src.Background)
                 ))
                 .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src =>
                     src.TransformOrigin.X
                 ))
                 .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src =>
                     src.TransformOrigin.Y
                 )).AfterMap((src, dest) =>
                 {
                     // An empty animation or event collection is replaced by null, so a box
                     // without any carries null instead of an empty list. Count is read directly,
                     // so the helpers must return a collection here.
                     dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                     dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                 });
            });
            var mapper = mapperConfiguration.CreateMapper();
            // The map is chosen from the runtime type of instance, so only an HMITextBox converts
            // with this configuration; a new WebTextBox is returned.
            return mapper.Map<WebTextBox>(instance);
        }

        /// <summary>
        /// 将WebTextBox 转换成 HMITextBox
        /// </summary>
        /// <returns></returns>
        public HMITextBox ConvertToHMIElement()
        {
            HMITextBox hMITextBox = new HMITextBox();

            // Shared element settings and then transform settings are written onto the new control
            // by the base class before the text-box-specific values below.
            SetHMIElementAttrs(hMITextBox);
            SetTransformElementAttrs(hMITextBox);

            // The text is copied unchanged, including null.
            hMITextBox.Text = this.Text;
            // The CtrlsElement value tells the helper that the background belongs to a text box.
            CommonDataTransHelper.HandelHMIBackground(hMITextBox, this.Background, CtrlsElement.HMITextBox);

            // Foreground and border are only replaced when their strings are non-empty; otherwise
            // the control keeps its own brushes. A string such as "#FFB4B4B4" is parsed into a
            // solid color brush.
            if (!string.IsNullOrEmpty(this.Foreground))
                hMITextBox.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.Foreground));

            if (!string.IsNullOrEmpty(this.BorderBrush))
                hMITextBox.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.BorderBrush));

            // The helper turns the alignment keyword into the control's horizontal content
            // alignment.
            hMITextBox.HorizontalContentAlignment = CommonDataTransHelper.GetHorizontalContentAlignment(this.HorizontalContentAlignment);
            hMITextBox.FontSize = this.FontSize;
            // The comparison is exact and case-sensitive: "italic" gives italic, while "Italic" or
            // null-free other values give normal.
            hMITextBox.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            // MultilineMode is carried over as AcceptsReturn, so true lets the box accept Enter as
            // a new line.
            hMITextBox.AcceptsReturn = this.MultilineMode;

            // Keywords are matched case-sensitively: "bold" gives Bold and "lighter" gives Light.
            // Any other value, including "normal", "600" or "Bold", ends up as Normal.
            switch (this.FontWeight)
            {
                case "bold":
                    hMITextBox.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "normal":
                    hMITextBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
                case "lighter":
                    hMITextBox.FontWeight = System.Windows.FontWeights.Light;
                    break;
                default:
                    hMITextBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            //字体族
            if (this.FontFamily != null)
            {
                // Example: "'My Font', serif" is cut to "'My Font'" at the first comma.
                string fontFamily = this.FontFamily;
                //字符串处理
                if (this.FontFamily.Contains(","))
                    fontFamily = this.FontFamily.Substring(0, this.FontFamily.IndexOf(',')).Replace(',','\0');
                // Single quotes are removed in every case, so both "'My Font', serif" and "'My
                // Font'" end as "My Font".
                fontFamily = fontFamily.Replace("'", "");
                try
                {
                    // GDI+ resolves the name before WPF gets it. A font missing on this machine,
                    // or an empty name, leaves the default font.
                    var FontNmae = new System.Drawing.FontFamily(fontFamily);
                    // The WPF family is built from the name GDI+ resolved, not from the input
                    // string.
                    hMITextBox.FontFamily = new System.Windows.Media.FontFamily(FontNmae.Name);
                }
                catch (Exception e)
                {
                    // The exception is only logged to debug output; the conversion continues and
                    // the control keeps its current font.
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }

            // Animations and actions are attached last, after every property value is in place.
            CommonDataTransHelper.HandelHMIAnimations(hMITextBox, this.Animations);
            CommonDataTransHelper.HandelHMIActions(hMITextBox, this.Events);

            return hMITextBox;
        }
    }
}
