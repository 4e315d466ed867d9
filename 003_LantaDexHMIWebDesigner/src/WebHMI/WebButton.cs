/*
 * Converts push buttons between the desktop HMIButton control and WebButton, a serializable
 * web-designer model. CreateMapperInstance goes from desktop to web with AutoMapper: animations,
 * actions and the background pass through CommonDataTransHelper, and the transform origin is split
 * into two numbers. ConvertToHMIElement goes the other way. It builds a fresh HMIButton, copies
 * base and transform attributes, then content, colors and font settings, and applies animations
 * and actions last. Empty animation and event lists become null on the web side.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Linq;
using DIAView.Common.Script;
using SCADA.HMI.Windows.HMIControls;
using System.Windows;
using SCADA.RTDB.Model;
using System.ComponentModel;
using System.Threading;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebButton : TransformElement
    {

        /// <summary>
        /// Serialized to JSON through CustomBGConverter. GenerateWebBrush fills it during mapping,
        /// and HandelHMIBackground applies it during conversion.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_Content")]
        public string Content { get; set; }

        /// <summary>
        /// DefaultValue does not assign the property, so it starts null; ConvertToHMIElement then
        /// leaves the control's own border color in place.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_BorderColor")]
        [DefaultValue("#FFB4B4B4")]
        public string BorderBrush { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [DefaultValue("#FF000000")]
        public string Foreground { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [DefaultValue(12)]
        public int FontSize { get; set; } = 12;

        public string FontFamily { get; set; }

        public string FontWeight { get; set; } = "normal";

        public string FontStyle { get; set; } = "normal";

        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;

        public static WebButton CreateMapperInstance(object instance)
        {
            // A new configuration is built on every call. Turning off field mapping limits
            // AutoMapper to properties.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.ShouldMapField = field => false;
                // Events come from the source's Actions together with its parent's name, and
                // TransformOrigin is split into the X and Y properties.
                cfg.CreateMap<HMIButton, WebButton>()
                         .ForMember(p => p.Events, opt => opt.Ignore())
                         .ForMember(p => p.Animations, opt => opt.Ignore())
                         .ForMember(d => d.Animations, opt => opt.MapFrom(src =>
                                    CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                         .ForMember(d => d.Events, opt => opt.MapFrom(src =>
                                    CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                         .ForMember(d => d.Background, opt => opt.MapFrom(src =>
                                    CommonDataTransHelper.GenerateWebBrush(src.IsBackgroundImage, src.BackgroundImage, src.FillLocation.ToString(), src.Background)))
                         .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                         .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                         .AfterMap((src, dest) =>
                         {
                             // An element with no animations or events ends up holding null rather
                             // than an empty list.
                             dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                             dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                         });
            });
            // Only an HMIButton map is registered, so instance is expected to be an HMIButton at
            // run time.
            var destination = config.CreateMapper().Map<WebButton>(instance);
            return destination;
        }

        public HMIButton ConvertToHMIElement()
        {
            HMIButton hmiButton = new HMIButton();
            //set base attributes
            SetHMIElementAttrs(hmiButton);
            SetTransformElementAttrs(hmiButton);
            string culture = Thread.CurrentThread.CurrentUICulture.Name;
            // A null label is replaced by a default chosen from the UI culture: one text for
            // zh-CN, one for en-US and a third for every other culture. The choice is also written
            // back to this object's Content.
            if (Content == null)
                Content = culture == "zh-CN" ? "按钮" : culture == "en-US" ? "button" : "按鈕";
            hmiButton.Content = Content;
            CommonDataTransHelper.HandelHMIBackground(hmiButton, Background, CtrlsElement.HMIButton);
            // Null or empty color strings skip the assignment and keep the control's default
            // brush; the same holds for the border below.
            if (!string.IsNullOrEmpty(Foreground))
                hmiButton.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(Foreground));
            if (!string.IsNullOrEmpty(BorderBrush))
                hmiButton.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BorderBrush));
            hmiButton.FontSize = FontSize;
            // Only the exact string "italic" gives italic; "Italic", "oblique" or any other text
            // becomes normal.
            hmiButton.FontStyle = FontStyle.Equals("italic") ?
                        System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            // Maps CSS-style weights case-sensitively: "bold" becomes Bold and "lighter" becomes
            // Light. "normal", "bolder", numbers and any other text fall to Normal.
            switch (FontWeight)
            {
                case "bold":
                    hmiButton.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    hmiButton.FontWeight = System.Windows.FontWeights.Light;
                    break;
                default:
                    hmiButton.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            if (FontFamily != null)
            {
                string fontstr = FontFamily;
                // Only the first entry of a CSS font list is kept, and single quotes are then
                // stripped; for example "'My Font', serif" becomes "My Font".
                if (FontFamily.Contains(","))
                    fontstr = FontFamily.Substring(0, FontFamily.IndexOf(',')).Replace(',', '\0');
                fontstr = fontstr.Replace("'", "");
                // An empty or uninstalled family makes System.Drawing throw, and the button keeps
                // its default font.
                try
                {
                    System.Drawing.FontFamily ff = new System.Drawing.FontFamily(fontstr);
                    // The WPF family is built from the name System.Drawing resolved, not from the
                    // raw string.
                    hmiButton.FontFamily = new System.Windows.Media.FontFamily(ff.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }
            // Animations and actions are applied after every visual property has been set.
            CommonDataTransHelper.HandelHMIAnimations(hmiButton, Animations);
            CommonDataTransHelper.HandelHMIActions(hmiButton, Events);
            return hmiButton;
        }
    }
}
