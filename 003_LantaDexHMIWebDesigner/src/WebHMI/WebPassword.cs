/*
 * Converts a password-box control between its HMI runtime form (HMIPasswordBox) and a
 * JSON-serializable web element that stores colors as strings, font settings as keywords and the
 * background as a brush object. CreateMapperInstance goes from HMI to web. It uses an AutoMapper
 * map that is built on every call and sends animations, actions, background and transform origin
 * through CommonDataTransHelper. ConvertToHMIElement goes the other way. It builds a fresh
 * control, lets the base class write the shared and transform settings, then applies the password,
 * brushes and fonts, and attaches animations and actions last.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIControls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// 密码框对象
    /// </summary>
    public class WebPassword : TransformElement
    {
        /// <summary>
        /// 控件的密码
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Password")]
        [System.ComponentModel.DefaultValue("******")]
        public string Password { get; set; } = "******";

        /// <summary>
        /// 控件背景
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
        /// When converting back, only the part before the first comma is used, with single quotes
        /// removed. A font not installed leaves the default font.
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
        /// 内容的水平对齐方式，可以是 left、right、center 或 stretch
        /// </summary>
        public string HorizontalContentAlignment { get; set; }

        /// <summary>
        /// 将 HMIPasswordBox 转换成 WebPassword
        /// </summary>
        /// <param name="instance">要转换的HMIPasswordBox</param>
        /// <returns></returns>
        public static WebPassword CreateMapperInstance(object instance)
        {
            // With field mapping switched off, only properties take part. Same-named ones are
            // copied as they are, and members whose shape differs between the two types get the
            // explicit MapFrom rules below, including events built from the source's Actions plus
            // its Parent's name.
            var mapperConfiguration = new MapperConfiguration(cfg =>
            {
                //不匹配字段
                cfg.ShouldMapField = fieldInfo => false;

                //将HMIPasswordBox映射到WebPassword
                cfg.CreateMap<HMIPasswordBox, WebPassword>()
                   //ignore WebPassword中Events属性
                   .ForMember(p => p.Events, opt => opt.Ignore())
                   .ForMember(p => p.Animations, opt => opt.Ignore())

                   //将HMIPasswordBox中WebPassword对象Animation中Animations属性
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
                     // An empty animation or event collection becomes null, so an element without
                     // any carries null rather than an empty list. This needs the helpers to have
                     // returned a collection, since Count is read directly.
                     dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                     dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                 });
            });
            var mapper = mapperConfiguration.CreateMapper();
            // AutoMapper picks the map from the runtime type of instance, so it has to be an
            // HMIPasswordBox, the only source type configured here; the result is a new
            // WebPassword.
            return mapper.Map<WebPassword>(instance);
        }

        /// <summary>
        /// 将WebPassword 转换成 HMIPasswordBox
        /// </summary>
        /// <returns></returns>
        public HMIPasswordBox ConvertToHMIElement()
        {
            HMIPasswordBox hMIPasswordBox = new HMIPasswordBox();

            // The base-class setters write the shared element settings and then the transform
            // settings onto the new control before any password-box-specific value is assigned
            // below.
            SetHMIElementAttrs(hMIPasswordBox);
            SetTransformElementAttrs(hMIPasswordBox);

            hMIPasswordBox.Password = this.Password;
            // CtrlsElement.HMIPasswordBox tells the helper which control kind receives the
            // background brush.
            CommonDataTransHelper.HandelHMIBackground(hMIPasswordBox, this.Background, CtrlsElement.HMIPasswordBox);

            // A null or empty color string leaves the control's own brush untouched; a value such
            // as "#FF000000" is parsed and wrapped in a solid color brush, and the border color
            // below follows the same rule.
            if (!string.IsNullOrEmpty(this.Foreground))
                hMIPasswordBox.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.Foreground));

            if (!string.IsNullOrEmpty(this.BorderBrush))
                hMIPasswordBox.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.BorderBrush));

            hMIPasswordBox.FontSize = this.FontSize;
            // Only the exact lowercase "italic" gives italic; "Italic" or any other value gives
            // normal.
            hMIPasswordBox.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

            // Matching is case-sensitive: "bold" maps to Bold, "lighter" to Light, and anything
            // else, such as "600" or "Bold", falls through to Normal.
            switch (this.FontWeight)
            {
                case "bold":
                    hMIPasswordBox.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "normal":
                    hMIPasswordBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
                case "lighter":
                    hMIPasswordBox.FontWeight = System.Windows.FontWeights.Light;
                    break;
                default:
                    hMIPasswordBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            //字体族
            if (this.FontFamily != null)
            {
                // Example: "'My Font', serif" is cut at the first comma to "'My Font'".
                string fontFamily = this.FontFamily;
                //字符串处理
                if (this.FontFamily.Contains(","))
                    fontFamily = this.FontFamily.Substring(0, this.FontFamily.IndexOf(',')).Replace(',', '\0');
                // Quote removal runs whether or not a comma was found, so "'My Font'" on its own
                // also becomes "My Font".
                fontFamily = fontFamily.Replace("'", "");
                try
                {
                    // The name is resolved through GDI+ first. A font not installed on this
                    // machine, or an empty name, leaves the default font.
                    var FontNmae = new System.Drawing.FontFamily(fontFamily);
                    // WPF receives the family name that GDI+ reports, not the raw string that was
                    // passed in.
                    hMIPasswordBox.FontFamily = new System.Windows.Media.FontFamily(FontNmae.Name);
                }
                catch (Exception e)
                {
                    // The failure is only written to debug output; conversion carries on with the
                    // control's current font.
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }

            // Animations and actions are attached only after every property value has been set on
            // the control.
            CommonDataTransHelper.HandelHMIAnimations(hMIPasswordBox, this.Animations);
            CommonDataTransHelper.HandelHMIActions(hMIPasswordBox, this.Events);

            return hMIPasswordBox;
        }
    }
}
