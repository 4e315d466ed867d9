/*
 * Converts a date-time picker between the desktop HMI control model and a web designer model, in
 * both directions. CreateMapperInstance copies an HMIDateTimePicker into this class with
 * AutoMapper, turning brushes, animations, actions and the selected date into web-friendly strings
 * and lists. ConvertToHMIElement rebuilds a new HMIDateTimePicker from those strings, parsing
 * colors, the date and CSS-style font values. The two methods share formats: the date is split
 * into "yyyy-MM-dd" and "HH:mm" parts and joined again with a space, and DateFormat carries
 * TimeFormatString both ways.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using DIAView.Common.Script;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIControls;
using System;
using System.ComponentModel;
using System.Linq;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Holds the web-side state of a date-time picker; the ScriptVisible attributes mark members
    /// offered to scripts, and Background is written to JSON through a custom brush converter.
    /// </summary>
    public class WebDateTimePicker : TransformElement
    {
        /// <summary>
        /// 背景色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background { get; set; }
        /// <summary>
        /// 边框颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_BorderColor")]
        public string BorderBrush { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Value")]
        public string Value { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ValueTime")]
        public string ValueTime { get; set; }
        /// <summary>
        /// 前景色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Foreground")]
        [DefaultValue("#FF000000")]
        public string Foreground { get; set; }
        /// <summary>
        /// 字体类型
        /// </summary>
        public string FontFamily { get; set; }
        /// <summary>
        /// 字体大小
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FontSize")]
        [DefaultValue(12)]
        public int FontSize { get; set; } = 12;
        /// <summary>
        /// 字体粗度
        /// </summary>
        public string FontWeight { get; set; } = "normal";
        /// <summary>
        /// 字体样式
        /// </summary>
        public string FontStyle { get; set; } = "normal";
        /// <summary>
        /// 是否可用
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        [DefaultValue(true)]
        public bool IsEnabled { get; set; } = true;
        /// <summary>
        /// 最大值
        /// </summary>
        public string MaxValue { get; set; } = "9999-12-31 23:59:59";
        /// <summary>
        /// 最小值
        /// </summary>
        public string MinValue { get; set; } = "1900-01-01 00:00:00";
        /// <summary>
        /// 日期
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// 日期样式
        /// </summary>
        [DefaultValue("Short")]
        public string DateFormat { get; set; }
        /// <summary>
        /// 与当前时间比较
        /// </summary>
        /// <param name="datetime">要比较的时间</param>
        [ScriptVisible("ScriptDes_WebHMIElement_Compare", "ScriptDes_WebHMIElement_Compare1")]
        public void Compare(DateTime datetime)
        { }
        /// <summary>
        /// 与当前日期比较
        /// </summary>
        /// <param name="datetime">要比较的日期</param>
        [ScriptVisible("ScriptDes_WebHMIElement_CompareDate", "ScriptDes_WebHMIElement_CompareDate1")]
        public void CompareDate(DateTime datetime)
        { }
        /// <summary>
        /// 与当前时间比较
        /// </summary>
        /// <param name="datetime">要比较的时间</param>
        [ScriptVisible("ScriptDes_WebHMIElement_CompareTime", "ScriptDes_WebHMIElement_CompareTime1")]
        public void CompareTime(DateTime datetime)
        { }
        /// <summary>
        /// 获取时间值
        /// </summary>
        /// <param name="name">组件名称</param>
        [ScriptVisible("ScriptDes_WebHMIElement_GetTimeValue", "ScriptDes_WebHMIElement_GetTimeValue1")]
        public void GetTimeValue(string name)
        { }
        /// <summary>
        /// 从原有的HMI实例创建对应的Web实例
        /// </summary>
        /// <param name="instance">原始的HMI实例</param>
        /// <returns>对应的Web实例</returns>
        public static WebDateTimePicker CreateMapperInstance(object instance)
        {
            // A new configuration is built on every call. Because ShouldMapField returns false,
            // public fields are left out and only properties are copied; properties not configured
            // below are matched by name.
            var config = new AutoMapper.MapperConfiguration(cfg =>
            {
                // 添加自动忽略的匹配规则
                cfg.ShouldMapField = field => false;

                // Date and Time stay null when the source has no selected date. Events also reads
                // src.Parent.Name, so the source must have a parent.
                cfg.CreateMap<HMIDateTimePicker, WebDateTimePicker>()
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
                    .ForMember(d => d.MinValue, opt => opt.MapFrom(src => src.MinValue))
                    .ForMember(d => d.MaxValue, opt => opt.MapFrom(src => src.MaxValue))
                    .ForMember(d => d.DateFormat, opt => opt.MapFrom(src => src.TimeFormatString))
                    .ForMember(d => d.Date, opt => opt.MapFrom(src => src.SelectedDate.HasValue ? src.SelectedDate.Value.ToString("yyyy-MM-dd") : null))
                    .ForMember(d => d.Time, opt => opt.MapFrom(src => src.SelectedDate.HasValue ? src.SelectedDate.Value.ToString("HH:mm") : null))
                    .AfterMap((src, dest) =>
                    {
                        // Empty animation and event lists are replaced by null, so a picker
                        // without any carries no list at all; this reads Count, so both members
                        // must be non-null once mapping is done.
                        dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                        dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                    });
            });

            // Map picks the type map from the runtime type of instance, so the object passed in
            // must be an HMIDateTimePicker or AutoMapper reports a missing map.
            return config.CreateMapper().Map<WebDateTimePicker>(instance);
        }

        /// <summary>
        /// 转为HMI的DateTimePicker实例
        /// </summary>
        /// <returns>创建的日期时间控件实例</returns>
        public HMIDateTimePicker ConvertToHMIElement()
        {
            // A fresh HMI control is built on each call; shared element attributes and transform
            // attributes are applied first, then the picker's own values.
            HMIDateTimePicker hmiElement = new HMIDateTimePicker();
            this.SetHMIElementAttrs(hmiElement);
            base.SetTransformElementAttrs(hmiElement);

            hmiElement.Text = Value;
            CommonDataTransHelper.HandelHMIBackground(hmiElement, Background, CtrlsElement.HMIDateTimePicker);
            // Foreground and BorderBrush are set only when non-empty, otherwise the control keeps
            // its own default; Foreground has no initializer, so despite its DefaultValue
            // attribute it is null unless assigned.
            if (!string.IsNullOrEmpty(Foreground))
                hmiElement.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(Foreground));
            if (!string.IsNullOrEmpty(BorderBrush))
                hmiElement.BorderBrush = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BorderBrush));
            hmiElement.MaxValue = MaxValue;
            hmiElement.MinValue = MinValue;
            // SelectedDate is set only when both parts exist; they are joined as "yyyy-MM-dd
            // HH:mm", so a Time of "14:07" yields 14:07:00, since seconds were dropped when Time
            // was made. DateTime.Parse throws on text it cannot read.
            if (!string.IsNullOrEmpty(Date) && !string.IsNullOrEmpty(Time))
                hmiElement.SelectedDate = DateTime.Parse(Date + " " + Time);

            // This value was filled from TimeFormatString in CreateMapperInstance, and it is
            // written back to TimeFormatString.
            hmiElement.TimeFormatString = DateFormat;
            hmiElement.FontSize = FontSize;
            // The comparison is exact and case-sensitive: only "italic" gives Italic, while
            // "Italic" or "oblique" fall back to Normal; a null FontStyle would throw here.
            hmiElement.FontStyle = FontStyle.Equals("italic") ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

            // Only the lower-case keywords "bold" and "lighter" are recognized, with "lighter"
            // becoming Light; anything else, such as "bolder" or "700", becomes Normal.
            switch (FontWeight)
            {
                case "bold":
                    hmiElement.FontWeight = System.Windows.FontWeights.Bold;
                    break;
                case "lighter":
                    hmiElement.FontWeight = System.Windows.FontWeights.Light;
                    break;
                default:
                    hmiElement.FontWeight = System.Windows.FontWeights.Normal;
                    break;
            }

            if (FontFamily != null)
            {
                // From a CSS font list only the first entry is kept, with quotes removed, so "'Foo
                // Sans', serif" becomes "Foo Sans"; surrounding spaces are not trimmed.
                string familyName = FontFamily;
                if (FontFamily.Contains(","))
                    familyName = FontFamily.Substring(0, FontFamily.IndexOf(',')).Replace(',', '\0');
                familyName = familyName.Replace("'", "");
                try
                {
                    // Constructing a System.Drawing.FontFamily fails for a font not installed on
                    // the machine; the catch then only writes to the debug output, and the control
                    // keeps its default font.
                    System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(familyName);
                    hmiElement.FontFamily = new System.Windows.Media.FontFamily(fontFamily.Name);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("机器上未安装该字体，使用默认的字体: " + e.Message);
                }
            }
            // Null Animations or Events, as CreateMapperInstance produces for empty lists, are
            // passed to the helpers unchanged.
            CommonDataTransHelper.HandelHMIAnimations(hmiElement, Animations);
            CommonDataTransHelper.HandelHMIActions(hmiElement, Events);
            return hmiElement;
        }
    }
}
