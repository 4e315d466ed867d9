/*
 * Converts check boxes between the desktop HMICheckBox control and the serializable WebCheckBox
 * model. CreateMapperInstance maps desktop to web with AutoMapper, converting animations and
 * actions through CommonDataTransHelper and splitting the transform origin into X and Y. The
 * background is only ignored there, so a mapped WebCheckBox has no Background. ConvertToHMIElement
 * builds a new HMICheckBox and copies shared and transform attributes, then content, foreground,
 * checked state and font settings, ending with animations and actions. Unlike the button, a null
 * Content passes through unchanged, and no border color is handled.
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

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebCheckBox : TransformElement
    {
        [ScriptVisible("ScriptDes_WebHMIElement_IsChecked")]
        public bool IsChecked { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_Content")]
        public string Content { get; set; }

        /// <summary>
        /// DefaultValue does not assign the property, so it starts null, and conversion then keeps
        /// the control's own foreground.
        /// </summary>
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

        /// <summary>
        /// CreateMapperInstance never fills it. When JSON supplies a value, it is read through
        /// CustomBGConverter and later applied by HandelHMIBackground.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background { get; set; }

        public static WebCheckBox CreateMapperInstance(object instance)
        {
            // Built afresh on every call. Field mapping is off, so only properties are copied.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.ShouldMapField = field => false;
                // Background is ignored with no replacement source; events take the source's
                // Actions together with its parent's name.
                cfg.CreateMap<HMICheckBox, WebCheckBox>()
                         .ForMember(p => p.Background, opt => opt.Ignore())
                         .ForMember(p => p.Events, opt => opt.Ignore())
                         .ForMember(p => p.Animations, opt => opt.Ignore())
                         .ForMember(d => d.Animations, opt => opt.MapFrom(src =>
                                    CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                         .ForMember(d => d.Events, opt => opt.MapFrom(src =>
                                    CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                         .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                         .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                         .AfterMap((src, dest) =>
                         {
                             // Empty lists are replaced by null, so an element without animations
                             // or events stores null.
                             dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                             dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                         });
            });
            // The only registered map is from HMICheckBox, so instance should be one at run time.
            var destination = config.CreateMapper().Map<WebCheckBox>(instance);
            return destination;
        }

        public HMICheckBox ConvertToHMIElement()
        {
            HMICheckBox hmiCheckBox = new HMICheckBox();
            //set base attributes
            SetHMIElementAttrs(hmiCheckBox);
            SetTransformElementAttrs(hmiCheckBox);
            // Content is copied as is; a null label is not replaced with a default here.
            hmiCheckBox.Content = Content;
            CommonDataTransHelper.HandelHMIBackground(hmiCheckBox, Background, CtrlsElement.HMICheckBox);
            // A null or empty color string keeps the control's default foreground brush.
            if (!string.IsNullOrEmpty(Foreground))
                hmiCheckBox.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(Foreground));
            hmiCheckBox.IsChecked = IsChecked;
            hmiCheckBox.FontSize = FontSize;
            // Only the exact string "italic" gives italic; any other text, including "Italic",
            // becomes normal.
            hmiCheckBox.FontStyle = FontStyle.Equals("italic") ?
                        System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            // "bold" becomes Bold and "lighter" becomes Light; "normal" and any other text map to
            // Normal, compared case-sensitively.
            switch (FontWeight)
            {
                case "bold":
                    hmiCheckBox.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    hmiCheckBox.FontWeight = System.Windows.FontWeights.Light;
                    break;
                default:
                    hmiCheckBox.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            if (FontFamily != null)
            {
                string fontstr = FontFamily;
                // Keeps the first family of a CSS list, and the next line removes single quotes;
                // for example "'Body Font', serif" gives "Body Font".
                if (FontFamily.Contains(","))
                    fontstr = FontFamily.Substring(0, FontFamily.IndexOf(',')).Replace(',', '\0');
                fontstr = fontstr.Replace("'", "");
                // A family System.Drawing cannot resolve leaves the default font.
                try
                {
                    System.Drawing.FontFamily ff = new System.Drawing.FontFamily(fontstr);
                    // Uses the name System.Drawing resolved rather than the trimmed input string.
                    hmiCheckBox.FontFamily = new System.Windows.Media.FontFamily(ff.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }
            // Animations and actions go last, once all visual properties are set.
            CommonDataTransHelper.HandelHMIAnimations(hmiCheckBox, Animations);
            CommonDataTransHelper.HandelHMIActions(hmiCheckBox, Events);
            return hmiCheckBox;
        }
    }
}
