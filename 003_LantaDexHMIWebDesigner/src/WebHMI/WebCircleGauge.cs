/*
 * Converts a circular gauge both ways between the HMICircleGauge model and a flat web form that
 * holds colors as strings and settings as plain numbers. CreateMapperInstance uses AutoMapper for
 * the top-level properties. It then builds the nested PointerObj and DashboardObj by hand in an
 * AfterMap step. ConvertToHMIElement walks the same properties back and turns each color string
 * into a SolidColorBrush. The two directions mirror each other, for example in the 180-degree
 * start-angle shift and the choice of expression text, so a change on one side needs the matching
 * change on the other.
 */
using AutoMapper;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Gauges;
using LantaDex.HMI.Gauges.Pointer;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using System;
using System.ComponentModel;
using System.Windows;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Web-side form of a circular gauge; its nested objects hold the pointer and dial settings
    /// that CreateMapperInstance fills and ConvertToHMIElement reads back.
    /// </summary>
    public class WebCircleGauge : WebHMIElement
    {
        /// <summary>
        /// 标题
        /// </summary>
        public String Caption { get; set; }
        /// <summary>
        /// 获取或设置表头背景色。#FFFFFFFF格式
        /// </summary>
        [DefaultValue("#FFFFFFFF")]
        public String BackGroundColor { get; set; }
        /// <summary>
        /// 仪表表达式属性
        /// </summary>
        [DefaultValue(70.0)]
        public double PointerValue { get; set; } = 40.0;
        /// <summary>
        /// 单位
        /// </summary>
        public String ValueUnit { get; set; } = "℃";
        /// <summary>
        /// 表达式
        /// </summary>
        public String Express { get; set; }
        /// <summary>
        /// 表达式值
        /// </summary>
        public String ExpressLook { get; set; }
        /// <summary>
        /// 指针对象属性
        /// </summary>
        public PointerObj Pointer { get; set; }
        /// <summary>
        /// 表盘对象属性
        /// </summary>
        public DashboardObj Dashboard { get; set; }

        /// <summary>
        /// Pointer settings copied from and back to the model's HMICircularGaugePointer, with
        /// colors kept as text.
        /// </summary>
        public class PointerObj
        {
            /// <summary>
            /// #FFFFFFFF格式
            /// </summary>
            public String Color { get; set; }
            /// <summary>
            ///  #FFFFFFFF格式
            /// </summary>
            public String CapColor { get; set; }
            /// <summary>
            /// Taken from PointerLength and written back unchanged; the fallback pointer in
            /// ConvertToHMIElement uses 0.6 instead.
            /// </summary>
            public double Length { get; set; }
            /// <summary>
            /// Taken from PointerCircleSize; the fallback pointer uses 6.
            /// </summary>
            public double CapSize { get; set; }
        }
        /// <summary>
        /// Dial settings mapped one-to-one onto HMICircularGaugeScale properties, except
        /// StartAngle, which is shifted.
        /// </summary>
        public class DashboardObj
        {
            /// <summary>
            /// #FFFFFFFF格式
            /// </summary>
            public String BoarderBackgroundColor { get; set; }
            /// <summary>
            /// #FFFFFFFF格式
            /// </summary>
            public String MajorTicksColor { get; set; }
            /// <summary>
            /// #FFFFFFFF格式
            /// </summary>
            public String MinorTicksColor { get; set; }
            /// <summary>
            /// Lower-cased name of the scale's PointPointerPosition value;
            /// CommonDataTransHelper.RetrievePointPointerPosition converts it back on the return
            /// path.
            /// </summary>
            public String LabelsPosition { get; set; }
            /// <summary>
            /// #FFFFFFFF格式
            /// </summary>
            public String FontColor { get; set; }
            public double BoarderWidth { get; set; }
            /// <summary>
            /// Spacing between major ticks, taken from ScaleInterval.
            /// </summary>
            public double MajorUnit { get; set; }
            /// <summary>
            /// Stored 180 degrees below the scale's StartAngle: a scale start of 135 becomes -45
            /// here, and ConvertToHMIElement adds the 180 back.
            /// </summary>
            public double StartAngle { get; set; }
            public double SwapAngel { get; set; }
            /// <summary>
            /// Holds ScaleMinorTicksPerInterval, which is a count of minor ticks per major interval
            /// and not a value step.
            /// </summary>
            public double MinorUnit { get; set; }
            /// <summary>
            /// Scale end value; MinValue below holds the scale start value.
            /// </summary>
            public double MaxValue { get; set; }
            public double MinValue { get; set; }

        }

        /// <summary>
        /// Builds the web form from a model gauge. Only a map from HMICircleGauge is configured, so
        /// instance is expected to be one. Its Pointer and Scale are dereferenced in AfterMap and
        /// must not be null.
        /// </summary>
        public static WebCircleGauge CreateMapperInstance(Object instance)
        {
            // A new configuration and mapper are created on every call.
            var config = new MapperConfiguration(cfg =>
            {
                //默认不进行字段的映射
                cfg.ShouldMapField = field => false;
                // Pointer, Dashboard, Events and Animations are excluded from automatic mapping,
                // and AfterMap builds the first two by hand. Express receives the variable
                // expression with ".Value" appended, while ExpressLook keeps the bare expression,
                // which is the one ConvertToHMIElement reads back.
                cfg.CreateMap<HMICircleGauge, WebCircleGauge>()
                    .ForMember(p => p.Dashboard, opt => opt.Ignore())
                    .ForMember(p => p.Pointer, opt => opt.Ignore())
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.Text))
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => src.Background))
                    .ForMember(d => d.PointerValue, opt => opt.MapFrom(src => src.PointerValue))
                    .ForMember(d => d.ValueUnit, opt => opt.MapFrom(src => src.UnitText))
                    .ForMember(d => d.Express, opt => opt.MapFrom(src => src.VarValueExpression.Expression + ".Value"))
                    .ForMember(d => d.ExpressLook, opt => opt.MapFrom(src => src.VarValueExpression.Expression))
                    .AfterMap((src, dest) => {
                        PointerObj pointer = new PointerObj();
                        // Brush ToString supplies the color text stored in these string fields;
                        // for a SolidColorBrush that is the #AARRGGBB form.
                        pointer.Color = src.Pointer.PointerColor.ToString();
                        pointer.CapColor = src.Pointer.PointerCircleColor.ToString();
                        pointer.CapSize = src.Pointer.PointerCircleSize;
                        pointer.Length = src.Pointer.PointerLength;
                        dest.Pointer = pointer;

                        DashboardObj dashBord = new DashboardObj();
                        dashBord.BoarderBackgroundColor = src.Scale.RimStroke.ToString();
                        dashBord.MajorTicksColor = src.Scale.TickStroke.ToString();
                        dashBord.MinorTicksColor = src.Scale.SmallTickStroke.ToString();
                        dashBord.LabelsPosition = src.Scale.PointPointerPosition.ToString().ToLower();
                        dashBord.FontColor = src.Scale.Labelstroke.ToString();
                        dashBord.BoarderWidth = src.Scale.RimStrokeWidth;
                        dashBord.MajorUnit = src.Scale.ScaleInterval;
                        // This subtraction must remain the inverse of the +180 in
                        // ConvertToHMIElement, or a saved gauge would rotate by 180 degrees on
                        // each round trip.
                        dashBord.StartAngle = src.Scale.StartAngle - 180;
                        dashBord.SwapAngel = src.Scale.SweepAngle;
                        dashBord.MinorUnit = src.Scale.ScaleMinorTicksPerInterval;
                        dashBord.MaxValue = src.Scale.ScaleEndValue;
                        dashBord.MinValue = src.Scale.ScaleStartValue;
                        dest.Dashboard = dashBord;
                    })
                    ;
            });
            // Map picks the map from the runtime type of instance and runs AfterMap after the
            // configured members are set.
            return config.CreateMapper().Map<WebCircleGauge>(instance);
        }

        /// <summary>
        /// Builds a new model gauge from this web form, reversing CreateMapperInstance.
        /// </summary>
        public HMICircleGauge ConvertToHMIElement()
        {
            HMICircleGauge instance = new HMICircleGauge();
            // Base-class attributes are applied before the gauge-specific properties below.
            SetHMIElementAttrs(instance);
            instance.Text = Caption;
            // A null or empty color leaves the new gauge's own Background unchanged.
            if (!string.IsNullOrEmpty(BackGroundColor))
                instance.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BackGroundColor));

            instance.PointerValue = PointerValue;
            instance.UnitText = ValueUnit;
            // The toolbar is always turned off for gauges built from the web form.
            instance.IsShowToolBar = false;
            // Built from ExpressLook, the bare expression; Express, with its ".Value" suffix, is
            // not read back.
            instance.VarValueExpression = new HMIVarExpression(ExpressLook);

            // Without a Dashboard, Scale is not assigned and stays as the new HMICircleGauge left
            // it.
            if (Dashboard != null)
            {
                // StartAngle adds back the 180 removed in CreateMapperInstance, so -45 here gives
                // 135.
                instance.Scale = new HMICircularGaugeScale()
                {
                    RimStroke = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                      .parseColor(Dashboard.BoarderBackgroundColor)),
                    TickStroke = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                      .parseColor(Dashboard.MajorTicksColor)),
                    SmallTickStroke = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                      .parseColor(Dashboard.MinorTicksColor)),
                    Labelstroke = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                      .parseColor(Dashboard.FontColor)),
                    ScaleStartValue = Dashboard.MinValue,
                    ScaleEndValue = Dashboard.MaxValue,
                    PointPointerPosition = CommonDataTransHelper.RetrievePointPointerPosition(Dashboard.LabelsPosition),
                    ScaleInterval = Dashboard.MajorUnit,
                    ScaleMinorTicksPerInterval = Dashboard.MinorUnit,
                    StartAngle = Dashboard.StartAngle + 180,
                    SweepAngle = Dashboard.SwapAngel,
                    RimStrokeWidth = Dashboard.BoarderWidth
                };
            }

            // PointerValues takes this form's PointerValue, so the pointer and the gauge start at
            // the same reading.
            if (Pointer != null)
            {
                instance.Pointer = new HMICircularGaugePointer()
                {
                    PointerColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                          .parseColor(Pointer.Color)),
                    PointerCircleColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                          .parseColor(Pointer.CapColor)),
                    PointerLength = Pointer.Length,
                    PointerCircleSize = Pointer.CapSize,
                    PointerValues = PointerValue
                };
            }
            else
            {
                // Fallback when the form has no pointer: black pointer and cap, length 0.6, cap
                // size 6, and PointerValues fixed at 40 rather than taken from PointerValue.
                instance.Pointer = new HMICircularGaugePointer()
                {
                    PointerColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                          .parseColor("#000")),
                    PointerCircleColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper
                          .parseColor("#000")),
                    PointerLength = 0.6,
                    PointerCircleSize = 6,
                    PointerValues = 40
                };
            }

            return instance;
        }
    }
}
