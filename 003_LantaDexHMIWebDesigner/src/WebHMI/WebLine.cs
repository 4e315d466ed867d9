/*
 * Converts straight lines between the desktop HMILine shape and the web designer's WebLine, using
 * the same two-way pattern as the ellipse conversion. Unlike the ellipse, it has no background or
 * transform-origin mapping. The geometry is the two endpoints X1,Y1 and X2,Y2, stored as whole
 * numbers, and stroke thickness is also an Int32 here. CreateMapperInstance relies on matching
 * property names for the endpoints, while ConvertToHMIElement copies them one by one.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    using AutoMapper;
    using SCADA.HMI.Windows.HMIShapes;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// WebHMI直线控件
    /// </summary>
    public class WebLine : TransformElement
    {
        #region WebHMI控件扩展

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
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        [DefaultValue(1d)]
        public Int32 StrokeThickness { set; get; }

        #endregion WebHMI控件扩展

        /// <summary>
        /// 线参数
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_X1")]
        public Int32 X1 { set; get; }

        /// <summary>
        /// 起始Y坐标
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Y1")]
        public Int32 Y1 { set; get; }

        /// <summary>
        /// 结束X坐标
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_X2")]
        public Int32 X2 { set; get; }

        /// <summary>
        /// 结束Y坐标
        /// </summary>
        [DIAView.Common.Script.ScriptVisible("ScriptDes_WebHMIElement_Y2")]
        public Int32 Y2 { set; get; }

        #region 扩展方法

        /// <summary>
        /// 转换工具精灵元素
        /// </summary>
        /// <param name="instance">工具精灵</param>
        /// <returns>Web直线控件</returns>
        public static WebLine CreateMapperInstance(object instance)
        {
            // A new mapper is configured on each call.
            var config = new MapperConfiguration(cfg =>
            {
                // Fields are excluded, so only properties are mapped.
                cfg.ShouldMapField = f => false;

                // Only HMILine is mapped as a source type. X1 to Y2 and the stroke members are
                // filled by name, and Events need the source's Parent for its Name.
                cfg.CreateMap<HMILine, WebLine>()
                   .ForMember(p => p.Events, opt => opt.Ignore())
                   .ForMember(p => p.Animations, opt => opt.Ignore())
                   .ForMember(d => d.Animations, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                   .ForMember(d => d.Events, opt => opt.MapFrom(src => Helpers.CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                   .ForMember(d => d.StrokeLineCap, opt => opt.MapFrom(s => s.StrokeStartLineCap))
                   .AfterMap((src, dest) =>
                   {
                       // Opacity is forced to 1 after mapping, whatever the source had, so an
                       // imported line always starts fully opaque.
                       dest.Opacity = 1;
                       // Empty animation and event lists become null instead of staying empty.
                       dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                       dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                   });
            });

            var mapper = config.CreateMapper();
            return mapper.Map<WebLine>(instance);
        }

        /// <summary>
        /// 转换为工具精灵元素
        /// </summary>
        /// <returns>工具精灵中的直线类</returns>
        public HMILine ConvertToHMIElement()
        {
            // The base-class helpers set the common and transform attributes before the endpoints
            // are copied.
            HMILine line = new HMILine();
            this.SetHMIElementAttrs(line);
            this.SetTransformElementAttrs(line);

            line.X1 = this.X1;
            line.Y1 = this.Y1;
            line.X2 = this.X2;
            line.Y2 = this.Y2;

            // Only stroke is applied here; unlike the ellipse, no background step runs. The
            // integer StrokeThickness goes into the same StrokeModel used for the ellipse.
            Helpers.CommonDataTransHelper.HandelHMIStroke(line, new WebHMI.Base.StrokeModel()
            {
                Stroke = this.Stroke,
                StrokeDashArray = this.StrokeDashArray,
                StrokeDashOffset = this.StrokeDashOffset,
                StrokeLineCap = this.StrokeLineCap,
                StrokeLineJoin = this.StrokeLineJoin,
                StrokeThickness = this.StrokeThickness
            }, Helpers.CtrlsElement.HMILine);
            // Animations and events are converted back last, after geometry and stroke are in
            // place.
            Helpers.CommonDataTransHelper.HandelHMIAnimations(line, this.Animations);
            Helpers.CommonDataTransHelper.HandelHMIActions(line, this.Events);
            return line;
        }

        #endregion
    }
}
