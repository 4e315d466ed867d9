/*
 * Holds the web-side settings of a date picker and converts them in both directions with the
 * desktop HMIDatePicker control. CreateMapperInstance maps an HMIDatePicker by property name with
 * AutoMapper. Members that differ in shape are filled through CommonDataTransHelper or by
 * formatting dates as text. ConvertToHMIElement builds a new HMIDatePicker from these values,
 * parsing the date range back into DateTime and applying colors, fonts, animations and events.
 * Dates travel as strings, so both directions depend on the text formats chosen here.
 */
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using SCADA.HMI.Windows.HMIControls;
using DIAView.Common.Script;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Like the combo box element, it builds on TransformElement for shared element attributes,
    /// transform attributes, animations and events.
    /// </summary>
    public class WebDatePicker : TransformElement
    {
        /// <summary>
        /// 背景色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background
        {
            get;
            set;
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_BorderColor")]
        public string BorderBrush
        {
            get;
            set;
        }

        /// <summary>
        /// 控件文本
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ValueTime")]
        public string ValueTime
        {
            // Filled during mapping from the control's DisplayDate, written as yyyy-MM-dd text.
            get;
            set;
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [DefaultValue("#FF000000")]
        public string Foreground
        {
            get;
            set;
        }

        /// <summary>
        /// 字体
        /// </summary>
        public string FontFamily
        {
            get;
            set;
        }

        /// <summary>
        /// 是否允许编辑
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled
        {
            get;
            set;
        } = true;

        public string BeginDate
        {
            // Lower bound of the displayed date range, held as text. ConvertToHMIElement parses it
            // with DateTime.Parse only when it is non-empty.
            get;
            set;
        }

        public string EndDate
        {
            // Upper bound of the displayed date range, handled the same way as BeginDate.
            get;
            set;
        }

        public string Date
        {
            // ConvertToHMIElement copies this into the control's Text.
            get;
            set;
        }
        /// <summary>
        /// 显示的日期格式
        /// </summary>
        [DefaultValue("tt:mm:ss")]
        public string DateFormat
        {
            get;
            set;
        }

        /// <summary>
        /// 日期是否正确
        /// </summary>
        [ScriptVisible(new string[] { "ScriptDes_WebHMIElement_CompareDate", "ScriptDes_WebHMIElement_CompareDate1" })]
        public void CompareDate(DateTime datetime)
        {
            ;
        }

        /// <summary>
        /// 字号
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [DefaultValue(12)]
        public int FontSize
        {
            get;
            set;
        } = 12;

        /// <summary>
        /// 字体样式
        /// </summary>
        public string FontWeight
        {
            get;
            set;
        } = "normal";

        /// <summary>
        /// 字形
        /// </summary>
        public string FontStyle
        {
            get;
            set;
        } = "normal";

        public static WebDatePicker CreateMapperInstance(object instance)
        {
            // Rebuilt on every call. Its only map runs from HMIDatePicker to WebDatePicker, so the
            // instance passed in must be an HMIDatePicker.
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                // Public fields are excluded from mapping, so only properties are matched by name.
                cfg.ShouldMapField = field => false;
                cfg.CreateMap<HMIDatePicker, WebDatePicker>()
                .ForMember(p => p.Events, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(p => p.Animations, opt =>
                {
                    opt.Ignore();
                })
                .ForMember(d=>d.Animations, opt =>
                {
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations));
                })
                .ForMember(d => d.Events, opt =>
                {
                    // Web events are built from the control's Actions, together with the name of
                    // the control's parent element.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name));
                })
                .ForMember(d => d.Background, opt =>
                {
                    // The image flag, the image, its fill location as text and the brush are
                    // combined by GenerateWebBrush into one web brush.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsBackgroundImage, src.BackgroundImage, src.FillLocation.ToString(), src.Background));
                })
                .ForMember(d => d.TransformOriginX, opt =>
                {
                    opt.MapFrom(src => src.TransformOrigin.X);
                })
                .ForMember(d => d.TransformOriginY, opt =>
                {
                    opt.MapFrom(src => src.TransformOrigin.Y);
                })
                .ForMember(d=>d.ValueTime, opt =>
                {
                    // The format keeps only year, month and day, so any time of day in DisplayDate
                    // is dropped.
                    opt.MapFrom(src => src.DisplayDate.ToString("yyyy-MM-dd"));
                })
                .ForMember(d => d.DateFormat, opt =>
                {
                    // The source member has a different name, so DateFormat needs this explicit
                    // mapping from SelectedDateFormate.
                    opt.MapFrom(src => src.SelectedDateFormate);
                })
                .ForMember(d=>d.BeginDate, opt =>
                {
                    // Reads the Value of the nullable start date and formats it as yyyy-MM-dd, a
                    // form that DateTime.Parse reads back in ConvertToHMIElement.
                    opt.MapFrom(src => src.DiaplayDateStart.Value.ToString("yyyy-MM-dd"));
                })
                .ForMember(d => d.EndDate, opt =>
                {
                    opt.MapFrom(src => src.DiaplayDateEnd.Value.ToString("yyyy-MM-dd"));
                })
                .AfterMap((src, dest) =>{ dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations; dest.Events = dest.Events.Count == 0 ? null : dest.Events; });
            });
            return config.CreateMapper().Map<WebDatePicker>(instance);
        }

        /// <summary>
        /// Builds a new HMIDatePicker in the same order as the combo box conversion: base and
        /// transform attributes, then content and styling, then animations and events.
        /// </summary>
        public HMIDatePicker ConvertToHMIElement()
        {
            HMIDatePicker hmiDatePicker = new HMIDatePicker();
            SetHMIElementAttrs(hmiDatePicker);
            SetTransformElementAttrs(hmiDatePicker);

            // The control's text comes from Date, not from ValueTime.
            hmiDatePicker.Text = Date;
            CommonDataTransHelper.HandelHMIBackground(hmiDatePicker, Background, CtrlsElement.HMIDatePicker);

            if (!string.IsNullOrEmpty(Foreground))
            {
                hmiDatePicker.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(Foreground));
            }

            if (!string.IsNullOrEmpty(BorderBrush))
            {
                hmiDatePicker.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BorderBrush));
            }

            // A null or empty bound leaves the control's own value for that side. A non-empty
            // string that DateTime.Parse cannot read throws FormatException and ends the
            // conversion.
            if (!string.IsNullOrEmpty(BeginDate)) hmiDatePicker.DiaplayDateStart = DateTime.Parse(BeginDate);
            if (!string.IsNullOrEmpty(EndDate)) hmiDatePicker.DiaplayDateEnd = DateTime.Parse(EndDate);

            hmiDatePicker.FontSize = FontSize;
            // Only the exact lowercase text italic gives an italic font. Everything else is
            // normal.
            hmiDatePicker.FontStyle = this.FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            // Maps bold to Bold and lighter to Light. Any other text, including normal, gives
            // Normal.
            switch (this.FontWeight)
            {
                case "bold":
                    hmiDatePicker.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    hmiDatePicker.FontWeight = System.Windows.FontWeights.Light;
                    break;
                case "normal":
                default:
                    hmiDatePicker.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }
            if (FontFamily != null)
            {
                // Example: the value 'Segoe UI', Arial is cut to 'Segoe UI' and then stripped of
                // quotes to give Segoe UI.
                string fontFamilyName = this.FontFamily;
                //系统中FontFamiliy属性可能存在多个，截取第一个
                if (FontFamily.Contains(","))
                    fontFamilyName =
                      fontFamilyName = this.FontFamily.Substring(0, FontFamily.IndexOf(','))
                      .Replace(',', '\0');
                //系统中FontFamiliy属性可能存在单引号
                fontFamilyName = fontFamilyName.Replace("'", "");
                try
                {
                    // The constructor throws when the font is not installed, so a missing font
                    // lands in the catch block and the control keeps its default font.
                    var virtualFontFamily = new System.Drawing.FontFamily(fontFamilyName);
                    hmiDatePicker.FontFamily = new System.Windows.Media.FontFamily(virtualFontFamily.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }

            #region 赋值动画和事件
            // Animations and events are applied last, after all other properties are in place.
            CommonDataTransHelper.HandelHMIAnimations(hmiDatePicker, Animations);
            CommonDataTransHelper.HandelHMIActions(hmiDatePicker, Events);
            #endregion


            return hmiDatePicker;
        }
    }
}
