/*
 * Converts pie shapes between the back-end HMIPie model and the web-facing WebPie, which keeps
 * stroke, fill-direction and scale settings as plain strings and numbers. CreateMapperInstance
 * goes from back end to web: it builds an AutoMapper configuration and maps an HMIPie into a new
 * WebPie. Animations, actions, the background brush and the transform origin are translated
 * through CommonDataTransHelper on the way. ConvertToHMIElement goes the other way and assembles a
 * fresh HMIPie from base attributes, angles, fill directions, background, stroke, animations and
 * events. The two directions share no state, and each call returns a new object.
 */
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using DIAView.Common.Script;
using Newtonsoft.Json;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIShapes;
using SCADA.RTDB.Framework;
using System.ComponentModel;
using System.Windows.Media;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Media;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// webhmi饼
    /// </summary>
    public class WebPie : SVGAngleElement
    {
        #region 线条-描边样式笔触属性

        /// <summary>
        /// The dash style
        /// </summary>
        [DefaultValue("")]
        public string StrokeDashArray { get; set; }

        /// <summary>
        /// The start line cap
        /// </summary>
        [DefaultValue("Flat")]
        public string StrokeLineCap { get; set; }

        /// <summary>
        /// The dash offset
        /// </summary>
        public double StrokeDashOffset { get; set; }

        /// <summary>
        /// The line join
        /// </summary>
        [DefaultValue("Miter")]
        public string StrokeLineJoin { get; set; }

        /// <summary>
        /// 笔边线颜色
        /// </summary>
        [DefaultValue("#FF000000")]
        public string Stroke { get; set; }

        /// <summary>
        /// 线条宽度
        /// </summary>
        [DefaultValue(1.0)]
        [ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public double StrokeThickness { get; set; }

        /// <summary>
        /// 水平方向
        /// </summary>
        [DefaultValue("LeftToRight")]
        public string HorizontalPartialFillDirection { get; set; }


        /// <summary>
        /// The vertical partial fill direction
        /// </summary>
        [DefaultValue("BottomToTop")]
        public string VerticalPartialFillDirection { get; set; }
        #endregion Shape线条属性

        /// <summary>
        /// Filled in by CreateMapperInstance from the pie's image flag, fill image, fill location
        /// and fill. It is serialized through CustomBGConverter rather than the default JSON
        /// handling.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background { get; set; }
        #region HMIPie-->WebPie

        /// <summary>
        /// 伸缩比例
        /// </summary>
        [DefaultValue(1.0d)]
        public double ProportionX { get; set; } = 1;
        /// <summary>
        /// ProportionX and ProportionY are copied one-to-one in both directions and start at 1,
        /// meaning no stretching.
        /// </summary>
        [DefaultValue(1.0d)]
        public double ProportionY { get; set; } = 1;

        /// <summary>
        /// Creates the mapper instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns>WebPie.</returns>
        public static WebPie CreateMapperInstance(object instance)
        {
            // The configuration is rebuilt on every call, so each mapping pays the setup cost but
            // shares nothing with other calls.
            var config = new MapperConfiguration(cfg =>
            {
                // Public fields are never mapped; only properties take part.
                cfg.ShouldMapField = (field) => false;
                // Source and destination names differ for several members. StrokeLineCap is taken
                // from the source's start line cap, and the TransformOrigin point is split into
                // separate X and Y values. Events are built from the source's actions and its
                // parent's name, so the source must have a Parent.
                cfg.CreateMap<HMIPie, WebPie>().ForMember(
                            p => p.Events, opt => opt.Ignore()).ForMember(
                            p => p.Animations, opt => opt.Ignore()).ForMember(
                            d => d.Animations,
                            opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations))
                        ).ForMember(
                            d => d.Events,
                            opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name))
                        ).ForMember(
                            d => d.StrokeLineCap,
                            opt => opt.MapFrom(s => s.StrokeStartLineCap)
                        ).ForMember(
                            d => d.Background,
                            opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsImage, src.FillImage, src.FillLocation.ToString(), src.Fill))
                        ).ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                        .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                        .AfterMap((src, dest) =>
                        {
                            // An empty animation list becomes null, and so does an empty event
                            // list. Count is read without a null check, so both generated
                            // collections must be non-null here.
                            dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                            dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                        });
            });
            // Perform mapping
            var mapper = config.CreateMapper();
            // The instance is passed as object and mapped by its runtime type. Because only HMIPie
            // to WebPie is configured, any other source type has no mapping.
            return mapper.Map<WebPie>(instance);
        }

        /// <summary>
        /// 转化为后台pie
        /// </summary>
        /// <returns>HMIPie.</returns>
        public HMIPie ConvertToHMIElement()
        {
            HMIPie ele = new HMIPie();
            // Common element attributes and transform attributes are copied first, then the
            // pie-specific values below.
            SetHMIElementAttrs(ele);
            SetTransformElementAttrs(ele);
            ele.ProportionX = ProportionX;
            ele.ProportionY = ProportionY;
            // The web side stores fill directions as strings such as "LeftToRight" and
            // "BottomToTop". The helpers turn them back into the back-end direction values.
            ele.HorizontalPartialFillDirection = CommonDataTransHelper.GetHorizontalFillDirection(HorizontalPartialFillDirection);
            ele.VerticalPartialFillDirection = CommonDataTransHelper.GetVerticalFillDirection(VerticalPartialFillDirection);

            // StartAngle and SweepAngle come from SVGAngleElement and are copied without change.
            ele.StartAngle = StartAngle;
            ele.SweepAngle = SweepAngle;
            // The CtrlsElement.HMIPie tag tells the shared background and stroke helpers which
            // control kind they are configuring.
            CommonDataTransHelper.HandelHMIBackground(ele, Background, CtrlsElement.HMIPie);
            // The separate stroke properties are bundled into a StrokeModel so one helper applies
            // them all.
            CommonDataTransHelper.HandelHMIStroke(ele,
                new StrokeModel()
                {
                    Stroke = Stroke,
                    StrokeDashArray = StrokeDashArray,
                    StrokeDashOffset = StrokeDashOffset,
                    StrokeLineCap = StrokeLineCap,
                    StrokeLineJoin = StrokeLineJoin,
                    StrokeThickness = StrokeThickness
                }, CtrlsElement.HMIPie);
            // Animations and events are attached last, after every visual property has been set on
            // the element.
            CommonDataTransHelper.HandelHMIAnimations(ele, Animations);
            CommonDataTransHelper.HandelHMIActions(ele, Events);
            return ele;
        }
        #endregion
    }
}
