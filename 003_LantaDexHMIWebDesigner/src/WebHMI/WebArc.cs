/*
 * Converts an arc shape between the back-end HMIArc model and the web-side WebArc, which holds
 * stroke settings as plain strings and numbers next to the angle data inherited from
 * SVGAngleElement. CreateMapperInstance builds an AutoMapper configuration from HMIArc to WebArc
 * and maps the given object through it. ConvertToHMIElement goes the other way: it creates a new
 * HMIArc, fills it through base-class setters and CommonDataTransHelper calls, and returns it. The
 * two directions share no state, so neither call needs the other to have run first.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Media;
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using SCADA.HMI.Windows.HMIShapes;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// 圆弧
    /// </summary>
    public class WebArc : SVGAngleElement
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public WebArc()
        {
        }

        /// <summary>
        /// 笔划模式（位于线与间隔上交替绘制的虚线段的数目）
        /// </summary>
        [DefaultValue("")]
        public string StrokeDashArray { get; set; }

        /// <summary>
        /// 笔划末端的端头类型。它是一个枚举，具有以下可选值：
        /// <list type="number" >
        ///   <item>
        ///     <term>Flat</term>
        ///     <description>直线的直角端。这是会员的默认值，<see cref="T:System.Windows.Media.PenLineCap" /> 枚举。</description>
        ///   </item>
        ///   <item>
        ///     <term>Round </term>
        ///     <description>圆形端点。</description>
        ///   </item>
        ///   <item>
        ///     <term>Square</term>
        ///     <description>直线的方形边结尾。此 Formerly also known as .此属性也称为 Rectangle 和 Square 的形状，虽然本文档根据此属性是供一行使用的事实首选 Square 术语。</description>
        ///   </item>
        ///   <item>
        ///     <term>Triangle</term>
        ///     <description>直线的三角形端点。</description>
        ///   </item>
        /// </list>
        /// </summary>
        [DefaultValue("Flat")]
        public string StrokeLineCap { get; set; }

        /// <summary>
        /// 笔划起始点的标志位置。
        /// </summary>
        public double StrokeDashOffset { get; set; }

        /// <summary>
        /// 笔划开始和结束点的联接。它是一个枚举，具有以下可选值：
        /// <list type="number" >
        ///   <item>
        ///     <term>Miter</term>
        ///     <description>斜切，创建一个尖的角落。这是此属性的默认值。 <see cref="T:System.Windows.Media.PenLineJoin" /> 枚举。</description>
        ///   </item>
        ///   <item>
        ///     <term>Bevel</term>
        ///     <description>斜面，创建平面中的平坦一侧的角落。</description>
        ///   </item>
        ///   <item>
        ///     <term>Round</term>
        ///     <description>圆，创建一个圆弧上，也就是说形状的边的转角连接。</description>
        ///   </item>
        /// </list>
        /// </summary>
        [DefaultValue("Miter")]
        public string StrokeLineJoin { get; set; }

        /// <summary>
        /// 笔划描述字符串 格式为aarrggbb  如：#FF000000
        /// </summary>
        [DefaultValue("#FF000000")]
        public string Stroke { get; set; }

        /// <summary>
        /// 画笔宽度
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        [DefaultValue(1d)]
        public double StrokeThickness { get; set; }

        /// <summary>
        /// 从后台对象转成当前对象
        /// </summary>
        /// <param name="instance">需要转换的对象</param>
        /// <returns></returns>
        public static WebArc CreateMapperInstance(object instance)
        {
            // A new MapperConfiguration is built on every call, so each conversion compiles its
            // own map from HMIArc to WebArc; the passed object is mapped with that HMIArc map.
            var config = new MapperConfiguration(cfg =>
            {
                // Returning false for every field limits mapping to properties, so public fields
                // on the source are never copied.
                cfg.ShouldMapField = (FieldInfo field) => false;
                // Animations and events are produced by CommonDataTransHelper rather than copied
                // by name, and the events also receive the parent's name. The web side keeps a
                // single line cap, taken from the source's start cap.
                cfg.CreateMap<HMIArc, WebArc>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Animations,
                        opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                    .ForMember(d => d.Events,
                        opt =>
                            opt.MapFrom(
                                src =>
                                    CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                    .ForMember(d => d.StrokeLineCap, opt => { opt.MapFrom(s => s.StrokeStartLineCap); })
                    .AfterMap((src, dest) =>
                    {
                        // AfterMap runs after all members are mapped, so an empty animation or
                        // event collection is replaced with null here; for example, an arc with
                        // zero animations ends up with Animations == null.
                        dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                        dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                    });
                ;
            });
            // The mapper is created from the configuration built above and used once for this
            // instance.
            var mapper = config.CreateMapper();
            return mapper.Map<WebArc>(instance);
        }

        /// <summary>
        /// 把自己转成后台对象
        /// </summary>
        /// <returns></returns>
        public HMIArc ConvertToHMIElement()
        {
            // Shared element and transform attributes are set first by the base-class helpers,
            // then the arc-specific angles are copied.
            var res = new HMIArc();
            SetHMIElementAttrs(res);
            SetTransformElementAttrs(res);
            res.StartAngle = StartAngle;
            res.SweepAngle = SweepAngle;
            // The six stroke properties travel together in one StrokeModel, and
            // CtrlsElement.HMIArc tells the helper which element kind it is writing to.
            CommonDataTransHelper.HandelHMIStroke(res,
                new StrokeModel()
                {
                    Stroke = Stroke,
                    StrokeDashArray = StrokeDashArray,
                    StrokeDashOffset = StrokeDashOffset,
                    StrokeLineCap = StrokeLineCap,
                    StrokeLineJoin = StrokeLineJoin,
                    StrokeThickness = StrokeThickness
                }, CtrlsElement.HMIArc);
            // Animations and events are converted back last, after geometry and stroke are in
            // place on the new HMIArc.
            CommonDataTransHelper.HandelHMIAnimations(res, Animations);
            CommonDataTransHelper.HandelHMIActions(res, Events);
            return res;
        }
    }
}
