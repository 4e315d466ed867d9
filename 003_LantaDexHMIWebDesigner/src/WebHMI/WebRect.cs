// --------------------------------------------------------------------------------------------------------------
//  文件名： WebRect.cs
//  功能描述：HMI矩形框元素
// --------------------------------------------------------------------------------------------------------------
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIShapes;
using System.ComponentModel;


namespace LantaDex.HMI.WebDesigner.WebHMI 
{
    /// <summary>
    /// Carries a rectangle between the desktop HMI model and the web designer's serializable form,
    /// in both directions. CreateMapperInstance copies the properties of an HMIRectangle with
    /// matching names through AutoMapper, and sends animations, actions, the fill brush, the line
    /// cap and the transform origin through CommonDataTransHelper or custom selectors.
    /// ConvertToHMIElement goes the other way: it fills a new HMIRectangle through the shared base
    /// setters and then through the same helper.
    /// </summary>
    public class WebRect:TransformElement
    {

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



        #region 生成实图层矩形框
        /// <summary>
        /// The configuration is rebuilt on every call and registers only the
        /// HMIRectangle-to-WebRect map, so the runtime type of instance must be HMIRectangle for
        /// the map to be found.
        /// </summary>
        public static WebRect CreateMapperInstance(object instance)
        {
            // 创建映射配置  
            var config = new MapperConfiguration(cfg =>
            {
                // Returning false for every field leaves only properties to be matched by name.
                cfg.ShouldMapField = field => false;

                cfg.CreateMap<HMIRectangle, WebRect>()           
                .ForMember(p => p.Events , opt => opt.Ignore())
                .ForMember(p => p.Animations , opt => opt.Ignore())
                 .ForMember(d => d.Animations, opt =>{
                     // Animations are rebuilt by the helper from the source collection, not copied
                     // member by member.
                     opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations));
                }).ForMember(d => d.Events, opt =>
                {
                    // Web events come from the source's Actions member, which has a different
                    // name, and the helper also receives the name of the source's Parent.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions,src.Parent.Name));
                }).ForMember(d => d.StrokeLineCap, opt =>
                {
                    // The web element keeps a single StrokeLineCap, and it is filled from the
                    // source's start cap only.
                    opt.MapFrom(s => s.StrokeStartLineCap);
                })

                .ForMember(d => d.Background, opt =>
                {
                    // The brush is built from the image flag, the image, the image placement as
                    // text and the plain Fill, so one Background property can describe either an
                    // image fill or a plain fill.
                    opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsImage,src.FillImage,src.FillLocation.ToString(), src.Fill));
                })
                .ForMember(d => d.TransformOriginX, opt =>
                {
                    // The TransformOrigin point is split into the two flat coordinates kept on the
                    // web element.
                    opt.MapFrom(src => src.TransformOrigin.X);
                })
                .ForMember(d => d.TransformOriginY, opt =>
                {
                    opt.MapFrom(src => src.TransformOrigin.Y);
                })
                .AfterMap((src, dest) =>
                {
                    // Empty results become null, so a rectangle with no animations or events
                    // carries null instead of an empty list; reading Count requires the helper to
                    // have returned a collection.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            // 创建映射器实例  
            var mapper = config.CreateMapper();

            // 执行映射 
            var shape = mapper.Map<WebRect>(instance);

            return shape;
        }
        #endregion


        #region WebRect-》HMIRectangle


        // 定义一个转换方法，可以调用外部转换类  
        public HMIRectangle ConvertToHMIElement()
        {         

            // Starts from a fresh HMIRectangle, so any member not set below keeps that type's own
            // default.
            HMIRectangle hMIRectangle = new HMIRectangle();

            this.SetHMIElementAttrs(hMIRectangle);

            //坐标点

            this.SetTransformElementAttrs(hMIRectangle);

            hMIRectangle.ProportionX = ProportionX;

            hMIRectangle.ProportionY = ProportionY;

            // The fill directions are stored as text on the web side, for example the default
            // "LeftToRight", and the helper turns them back into the desktop values.
            hMIRectangle.HorizontalPartialFillDirection = CommonDataTransHelper.GetHorizontalFillDirection(HorizontalPartialFillDirection);

            hMIRectangle.VerticalPartialFillDirection = CommonDataTransHelper.GetVerticalFillDirection(VerticalPartialFillDirection);

            //形状
            CommonDataTransHelper.HandelHMIBackground(hMIRectangle, Background, CtrlsElement.HMIRectangle);                            

            // The six stroke settings travel together in one StrokeModel, and the CtrlsElement
            // value tells the helper which shape kind it is filling.
            CommonDataTransHelper.HandelHMIStroke(hMIRectangle,new StrokeModel()
            {
                Stroke = Stroke,
                StrokeDashArray = StrokeDashArray ,
                StrokeDashOffset = StrokeDashOffset ,
                StrokeLineCap = StrokeLineCap ,
                StrokeLineJoin = StrokeLineJoin ,
                StrokeThickness = StrokeThickness
            }, CtrlsElement.HMIRectangle);

            // Animations and Events may be null here, as CreateMapperInstance produces for empty
            // lists, and they are passed on as they are.
            CommonDataTransHelper.HandelHMIAnimations(hMIRectangle,Animations);

            CommonDataTransHelper.HandelHMIActions(hMIRectangle, Events);            

            return hMIRectangle;

        }
        #endregion
    }
}
