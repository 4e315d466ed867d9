// --------------------------------------------------------------------------------------------------------------
//  文件名： WebRoundRectangle.cs
//  功能描述：HMI圆角矩形框元素
// --------------------------------------------------------------------------------------------------------------
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIShapes;
using SCADA.RTDB.Model;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI 
{
    /// <summary>
    /// Carries a rounded rectangle between the desktop HMI model and its serializable web form in
    /// both directions, and adds the two corner radii to the settings a plain web rectangle has.
    /// CreateMapperInstance sets up AutoMapper from HMIRoundRectangle: properties whose names match
    /// are copied, while animations, actions, the fill brush, the stroke cap and the transform
    /// origin go through CommonDataTransHelper or custom selectors, and empty lists are set to null
    /// at the end. ConvertToHMIElement builds a new HMIRoundRectangle from the shared base setters,
    /// then copies the scale, fill directions and radii, and hands fill, stroke, animations and
    /// events back to the helper. RadiusX and RadiusY are integers that start at 45.
    /// </summary>
    public class WebRoundRectangle : TransformElement
    {

        /// <summary>
        /// X轴方向的椭圆弧半径长度
        /// </summary>
        [DefaultValue(45)]
        [ScriptVisible("ScriptDes_WebHMIElement_RadiusX")]
        public int RadiusX { get; set; } = 45;

        /// <summary>
        /// Y轴方向的椭圆弧半径长度
        /// </summary>
        [DefaultValue(45)]
        [ScriptVisible("ScriptDes_WebHMIElement_RadiusY")]
        public int RadiusY { get; set; } = 45;

        /// <summary>
        /// 画笔的破折号图案
        /// </summary>
        [DefaultValue("")]
        public string StrokeDashArray { get; set; }

        /// <summary>
        /// 在笔画的起始位置使用的 System.Windows.Media.PenLineCap 值
        /// 默认值为 Flat
        /// </summary>
        [DefaultValue("Flat")]
        public string StrokeLineCap { get; set; }
       
        /// <summary>
        /// 一维破折号图案起始处的距离
        /// </summary>
        public double StrokeDashOffset { get; set; }

        /// <summary>
        /// 描边笔画顶点的 System.Windows.Media.PenLineJoin 值
        /// 默认值为 System.Windows.Media.PenLineJoin.Miter
        /// </summary>
        [DefaultValue("Miter")]
        public string StrokeLineJoin { get; set; }

        /// <summary>
        /// 描边颜色
        /// </summary>
        [DefaultValue("#FF000000")]
        public string Stroke { get; set; }

        /// <summary>
        /// 画笔宽度
        /// </summary>
        [DefaultValue(1.0d)]
        [ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public double StrokeThickness { get; set; }


        /// <summary>
        /// 控制水平方向上可见部分的走向。
        /// </summary>
        [DefaultValue("LeftToRight")]
        public string HorizontalPartialFillDirection { get; set; }

        /// <summary>
        /// 控制发布时垂直方向上可见部分的方向。
        /// </summary>
        [DefaultValue("BottomToTop")]
        public string VerticalPartialFillDirection { get; set; }


        /// <summary>
        /// 背景颜色
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background { get; set; }

        /// <summary>
        /// X方向缩放
        /// </summary>
        [DefaultValue(1d)]
        public double ProportionX { get; set; } = 1.0;

        /// <summary>
        /// Y方向缩放
        /// </summary>
        [DefaultValue(1d)]
        public double ProportionY { get; set; } = 1.0;

        #region 生成实图层圆角矩形
        /// <summary>
        /// The mapper is configured anew on every call and knows only the HMIRoundRectangle map, so
        /// the object passed in has to be an HMIRoundRectangle at runtime; the result is a new
        /// WebRoundRectangle.
        /// </summary>
        public static WebRoundRectangle CreateMapperInstance(object instance)
        {
            // 创建映射配置  
            var config = new MapperConfiguration(cfg =>
            {
                // Field matching is switched off, so AutoMapper considers properties only.
                cfg.ShouldMapField = field => false;

                cfg.CreateMap<HMIRoundRectangle, WebRoundRectangle>()              
                .ForMember(p => p.Events, opt => opt.Ignore())
                .ForMember(p => p.Animations, opt => opt.Ignore())
                 .ForMember(d => d.Animations, opt =>
                 {
                     // The helper converts the source animations into their web form instead of
                     // leaving them to name matching.
                     opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations));
                 }).ForMember(d => d.Events, opt =>
                 {
                     // Events are taken from Actions, a member with another name, and the name of
                     // the parent element is passed along to the helper.
                     opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name));
                 }).ForMember(d => d.StrokeLineCap, opt =>
                 {
                     // Of the source's line caps only StrokeStartLineCap is read, and it fills the
                     // single StrokeLineCap kept here.
                     opt.MapFrom(s => s.StrokeStartLineCap);
                 })

                .ForMember(d => d.Background, opt =>
                {
                    // One web Background is made from four inputs: whether the fill is an image,
                    // the image, its placement converted to a string, and the plain Fill brush.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsImage,src.FillImage , src.FillLocation.ToString(), src.Fill));
                })
                .ForMember(d => d.TransformOriginX, opt =>
                {
                    // The single TransformOrigin point is flattened into TransformOriginX and
                    // TransformOriginY.
                    opt.MapFrom(src => src.TransformOrigin.X);
                })
                .ForMember(d => d.TransformOriginY, opt =>
                {
                    opt.MapFrom(src => src.TransformOrigin.Y);
                })
                .AfterMap((src, dest) =>
                {
                    // Runs after all members are mapped and turns empty Animations and Events
                    // lists into null, so a shape with neither carries null; it reads Count and so
                    // relies on both lists having been produced.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            // 创建映射器实例  
            var mapper = config.CreateMapper();

            // 执行映射 
            var shape = mapper.Map<WebRoundRectangle>(instance);

            return shape;
        }
        #endregion

        #region WebRoundRectangle-》HMIRoundRectangle

        /// <summary>
        /// The order follows the other web shapes: base element attributes first, then transform,
        /// shape-specific values, fill, stroke, animations and actions.
        /// </summary>
        public HMIRoundRectangle ConvertToHMIElement()
        {

            // Members not assigned below keep the defaults of a fresh HMIRoundRectangle.
            HMIRoundRectangle hMIRoundRectangle = new HMIRoundRectangle();

            this.SetHMIElementAttrs(hMIRoundRectangle);
         
            this.SetTransformElementAttrs(hMIRoundRectangle);

            hMIRoundRectangle.ProportionX = ProportionX;

            hMIRoundRectangle.ProportionY = ProportionY;

            // Both fill directions are held as text, for example "LeftToRight" and "BottomToTop"
            // by default, and the helper converts each back to the desktop setting.
            hMIRoundRectangle.HorizontalPartialFillDirection = CommonDataTransHelper.GetHorizontalFillDirection(HorizontalPartialFillDirection);

            hMIRoundRectangle.VerticalPartialFillDirection = CommonDataTransHelper.GetVerticalFillDirection(VerticalPartialFillDirection);


            // The radii are copied as they stand, with no check against the shape's size, so the
            // default 45 reaches the desktop shape as 45.
            hMIRoundRectangle.RadiusX = RadiusX;
            hMIRoundRectangle.RadiusY = RadiusY;

            //形状

            CommonDataTransHelper.HandelHMIBackground(hMIRoundRectangle, Background, CtrlsElement.HMIRoundRectangle);


            // The six stroke properties are bundled into one StrokeModel, and
            // CtrlsElement.HMIRoundRectangle tells the helper the shape kind.
            CommonDataTransHelper.HandelHMIStroke(hMIRoundRectangle, new StrokeModel()
            {
                Stroke = Stroke,
                StrokeDashArray = StrokeDashArray,
                StrokeDashOffset = StrokeDashOffset,
                StrokeLineCap = StrokeLineCap,
                StrokeLineJoin = StrokeLineJoin,
                StrokeThickness = StrokeThickness
            }, CtrlsElement.HMIRoundRectangle);

            // Animations and Events are handed over even when null, which is what the mapper
            // leaves after an empty conversion.
            CommonDataTransHelper.HandelHMIAnimations(hMIRoundRectangle, Animations);

            CommonDataTransHelper.HandelHMIActions(hMIRoundRectangle, Events);

            return hMIRoundRectangle;

        }
        #endregion
    }
}
