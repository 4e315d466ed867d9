/*
 * Converts ellipse elements in both directions between the desktop HMIEllipse shape and the web
 * designer's WebEllipse. CreateMapperInstance builds an AutoMapper map that copies matching
 * properties and sends animations, actions, fill and transform origin through
 * CommonDataTransHelper. ConvertToHMIElement rebuilds an HMIEllipse by applying the shared
 * base-class attributes first. It then hands fill, stroke, animations and events to the same
 * helper, so both directions depend on it for the format changes.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    using AutoMapper;
    using SCADA.HMI.Windows.HMIShapes;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// WebHMI椭圆控件
    /// </summary>
    public class WebEllipse : TransformElement
    {
        /// <summary>
        /// 笔刷虚线样式
        /// </summary>
        [DefaultValue("")]
        public String StrokeDashArray { set; get; }

        /// <summary>
        /// 笔刷线段的起始点或终止点的形状
        /// </summary>
        [DefaultValue("Flat")]
        public String StrokeLineCap { set; get; }

        /// <summary>
        /// 笔刷虚线开始位置
        /// </summary>
        public Double StrokeDashOffset { set; get; }

        /// <summary>
        /// 笔刷拐角处的形状
        /// </summary>
        [DefaultValue("Miter")]
        public String StrokeLineJoin { set; get; }

        /// <summary>
        /// 笔刷前景色
        /// </summary>
        [DefaultValue("#FF000000")]
        public String Stroke { set; get; }

        /// <summary>
        /// 笔刷粗细
        /// </summary>
        [DefaultValue(1d)]
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public Double StrokeThickness { set; get; }

        /// <summary>
        /// 控件缩放X
        /// </summary>
        [DefaultValue(1d)]
        public Double ProportionX { set; get; } = 1;

        /// <summary>
        /// 控件缩放Y
        /// </summary>
        [DefaultValue(1d)]
        public Double ProportionY { set; get; } = 1;

        /// <summary>
        /// 水平方向填充方式
        /// </summary>
        [DefaultValue("LeftToRight")]
        public string HorizontalPartialFillDirection { set; get; }

        /// <summary>
        /// 垂直方向填充方式
        /// </summary>
        [DefaultValue("BottomToTop")]
        public string VerticalPartialFillDirection { set; get; }

        /// <summary>
        /// 填充方式
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [Newtonsoft.Json.JsonConverter(typeof(Helpers.CustomBGConverter<WebHMI.Media.Brush>))]
        public Media.Brush Background { set; get; }

        #region 扩展方法

        /// <summary>
        /// 转换工具精灵元素
        /// </summary>
        /// <param name="instance">工具精灵</param>
        /// <returns>Web椭圆控件</returns>
        public static WebEllipse CreateMapperInstance(object instance)
        {
            // A fresh configuration and mapper are built on every call, so nothing is cached
            // between conversions.
            var config = new MapperConfiguration(cfg =>
            {
                // Fields are never mapped, so only properties take part.
                cfg.ShouldMapField = f => false;

                // The map is declared only for HMIEllipse as source, so the object passed in must
                // be an HMIEllipse at run time. Events are built from the source's Actions
                // together with its Parent's Name, so the source needs a non-null Parent.
                cfg.CreateMap<HMIEllipse, WebEllipse>()
                   .ForMember(p => p.Events, opt => opt.Ignore())
                   .ForMember(p => p.Animations, opt => opt.Ignore())
                   .ForMember(d => d.Animations, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                   .ForMember(d => d.Events, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                   .ForMember(d => d.StrokeLineCap, opt =>
                   {
                       // Only the start cap is read, because the web element keeps a single cap
                       // value; a different end cap is not carried over.
                       opt.MapFrom(s => s.StrokeStartLineCap);
                   })
                   .ForMember(d => d.Background, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebBrush(src.IsImage, src.FillImage, src.FillLocation.ToString(), src.Fill)))
                   .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                   .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                   .AfterMap((src, dest) =>
                    {
                        // Empty animation and event lists are replaced by null, so a shape with no
                        // animations ends with Animations == null rather than an empty collection.
                        dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                        dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                    });
            });

            var mapper = config.CreateMapper();
            // AutoMapper chooses the map from the runtime type of instance.
            return mapper.Map<WebEllipse>(instance);
        }

        /// <summary>
        /// 转换为工具精灵元素
        /// </summary>
        /// <returns>工具精灵中的椭圆类</returns>
        public HMIEllipse ConvertToHMIElement()
        {
            HMIEllipse ellipse = new HMIEllipse();
            // The base-class setters run first, and the shape-specific values below are written
            // after them.
            this.SetHMIElementAttrs(ellipse);
            this.SetTransformElementAttrs(ellipse);
            
            ellipse.ProportionX = this.ProportionX;
            ellipse.ProportionY = this.ProportionY;
            // Fill directions are held as strings such as LeftToRight or BottomToTop, and the
            // helper turns them back into the HMI's own values.
            ellipse.HorizontalPartialFillDirection = Helpers.CommonDataTransHelper.GetHorizontalFillDirection(this.HorizontalPartialFillDirection);
            ellipse.VerticalPartialFillDirection = Helpers.CommonDataTransHelper.GetVerticalFillDirection(this.VerticalPartialFillDirection);

            // The element kind HMIEllipse is passed to the helpers along with the values.
            Helpers.CommonDataTransHelper.HandelHMIBackground(ellipse, this.Background, Helpers.CtrlsElement.HMIEllipse);
            // The flat stroke properties are gathered into one StrokeModel, and the single
            // StrokeLineCap is the only cap value sent back.
            Helpers.CommonDataTransHelper.HandelHMIStroke(ellipse, new WebHMI.Base.StrokeModel()
            {
                Stroke = this.Stroke,
                StrokeDashArray = this.StrokeDashArray,
                StrokeDashOffset = this.StrokeDashOffset,
                StrokeLineCap = this.StrokeLineCap,
                StrokeLineJoin = this.StrokeLineJoin,
                StrokeThickness = this.StrokeThickness
            }, Helpers.CtrlsElement.HMIEllipse);
            // Web events are handed back as the HMI element's actions, the reverse of
            // GenerateWebActions in the forward map.
            Helpers.CommonDataTransHelper.HandelHMIAnimations(ellipse, this.Animations);
            Helpers.CommonDataTransHelper.HandelHMIActions(ellipse, this.Events);
            return ellipse;
        }

        #endregion
    }
}
