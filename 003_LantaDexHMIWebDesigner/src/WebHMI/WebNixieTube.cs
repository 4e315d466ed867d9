/*
 * Converts a digital number display between the desktop HMIDigital control and the WebNixieTube
 * web form. CreateMapperInstance builds an AutoMapper map that fills animations, events, transform
 * origin and a background brush through CommonDataTransHelper and copies color, number and digit
 * counts. ConvertToHMIElement creates an HMIDigital and writes shared element, transform,
 * background, foreground, font size, number and digit settings, then animations and actions.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIControls;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebNixieTube : TransformElement
    {
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background { get; set; }

        /// <summary>
        /// With no DefaultValue or initializer, IsEnabled starts false when not set, unlike the
        /// label.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_IsEnabled")]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 前景颜色
        /// </summary>
        public string Foreground { get; set; }

        public double FontSize { get; set; }


        /// <summary>
        /// 数字后面的位数
        /// 数码管的整数位数 = 全部位数 - 后面的位数
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Digit")]
        public int Bit { get; set; } = 3;

        /// <summary>
        /// With the default FullBit of 6 and Bit of 3, the rule above leaves 6 − 3 = 3 integer
        /// digits for Number.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_Number")]
        public double Number { get; set; } = 0;

        /// <summary>
        /// 全部位数
        /// </summary>
        public int FullBit { get; set; } = 6;

        /// <summary>
        /// 转换为Web端格式
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static WebNixieTube CreateMapperInstance(object instance)
        {
            MapperConfiguration configuration = new MapperConfiguration(cfg => {
                // Only properties are mapped, and a new configuration and mapper are built on
                // every call.
                cfg.ShouldMapField = (fi => false);
                cfg.CreateMap<HMIDigital, WebNixieTube>()
                .ForMember(p => p.Events, opt => opt.Ignore())
                .ForMember(p => p.Animations, opt => opt.Ignore())
                .ForMember(d => d.Animations, opt => opt.MapFrom(src=>CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions,src.Parent.Name)))
                .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                .ForMember(d => d.Background, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(false,string.Empty,src.FillLocation.ToString(),src.Background)))
                .ForMember(d => d.Foreground, opt=>opt.MapFrom(src => src.Color))
                .ForMember(d => d.Number, opt => opt.MapFrom(src => src.Number))
                .ForMember(d => d.FullBit, opt => opt.MapFrom(src => src.FullBit))
                .ForMember(d => d.Bit, opt => opt.MapFrom(src => src.Bit))
                .AfterMap((src, dest) =>
                {
                    // Empty animation and event lists become null.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            IMapper mapper = configuration.CreateMapper();
            // Only the HMIDigital map is configured, so the instance is expected to be an
            // HMIDigital.
            return mapper.Map<WebNixieTube>(instance);
        }

        /// <summary>
        /// 转换为HMI控件
        /// </summary>
        /// <returns></returns>
        public HMIDigital ConvertToHMIElement()
        {
            HMIDigital control = new HMIDigital();
            this.SetHMIElementAttrs(control);
            this.SetTransformElementAttrs(control);
            CommonDataTransHelper.HandelHMIBackground(control, this.Background, CtrlsElement.HMIDigital);

            // A null or empty Foreground leaves the control's default; otherwise one solid color
            // is parsed from it.
            if (!string.IsNullOrEmpty(this.Foreground))
            {
                control.Foreground = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.Foreground));
            }
            // FontSize is a double with no default here, so an unset value is copied as 0.
            control.FontSize = this.FontSize;
            control.Number = this.Number;
            // Bit and FullBit are copied as given; nothing here checks Bit against FullBit.
            control.Bit = this.Bit;
            control.FullBit = this.FullBit;
            // Animations and actions are applied last, as for the label.
            CommonDataTransHelper.HandelHMIAnimations(control, this.Animations);
            CommonDataTransHelper.HandelHMIActions(control, this.Events);
            return control;
        }
    }
}
