/*
 * Converts fluid-pipe shapes between the back-end HMIPipe model and the web-facing WebPipe.
 * CreateMapperInstance maps an HMIPipe into a new WebPipe using a fresh AutoMapper configuration,
 * turning the polyline points into strings and translating animations and actions.
 * ConvertToHMIElement rebuilds an HMIPipe by parsing those point strings back into coordinates. It
 * then copies the flow direction, widths and colors and attaches animations and events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using AutoMapper;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using DIAView.Common.Script;
using Newtonsoft.Json;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIShapes;
using SCADA.RTDB.Framework;
using LantaDex.HMI.WebDesigner.Helpers;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// web流体管道
    /// </summary>
    public class WebPipe : TransformElement
    {
        #region 流体管道线属性
        /// <summary>
        /// Flow direction is passed through unchanged, and a new WebPipe starts with forward flow.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_ForwardFlow")]
        public bool ForwardFlow { get; set; } = true;
        [ScriptVisible("ScriptDes_WebHMIElement_PipeWidth")]
        [DefaultValue(10)]
        public int PipeWidth { get; set; } = 15;
        [ScriptVisible("ScriptDes_WebHMIElement_LiquidWidth")]
        [DefaultValue(5)]
        public int LiquidWidth { get; set; } = 5;
        /// <summary>
        /// The two colors are kept as color strings on the web side and parsed back into colors by
        /// ConvertToHMIElement.
        /// </summary>
        [DefaultValue("#FF008000")]
        public string LiquidColor { get; set; } = "#FF008000";
        [DefaultValue("#FF000000")]
        public string PipeColor { get; set; } = "#FF000000";
        #endregion 流体管道
        /// <summary>
        /// 点集
        /// </summary>
        /// <value>
        /// The points.
        /// </value>
        public string[] Points { get; set; }
        /// <summary>
        /// Accepts any object, but only the HMIPipe to WebPipe map is configured.
        /// </summary>
        public static WebPipe CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                // Fields are excluded, so only properties are mapped.
                cfg.ShouldMapField = (field) => false;
                // Events are built from the source's actions and its parent's name, so the source
                // must have a Parent.
                cfg.CreateMap<HMIPipe, WebPipe>().ForMember(
                    p => p.Events, opt => opt.Ignore()).ForMember(
                    p => p.Animations, opt => opt.Ignore()).ForMember(
                    d => d.Animations,
                    opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations))
                ).ForMember(
                    d => d.Events,
                    opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name))
                ).ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                .ForMember(d=>d.Points,opt=>opt.MapFrom(s=>CommonDataTransHelper.ExtractHMIPoints(s.Points)))
                .AfterMap((src, dest) =>
                {
                    // Empty animation and event lists become null. The lists must already be
                    // non-null, since Count is read directly.
                    dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                    dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                });
            });
            // Perform mapping
            var mapper = config.CreateMapper();
            return mapper.Map<WebPipe>(instance);
        }

        /// <summary>
        /// 转换为HMIElement
        /// </summary>
        /// <returns>HMIPipe.</returns>
        public HMIPipe ConvertToHMIElement()
        {
            HMIPipe ele = new HMIPipe();
            // Pipes use the points-element base setup rather than the plain element one.
            SetPointsElementAttrs(ele);
            SetTransformElementAttrs(ele);
            List<Point> p = new List<Point>();
            // Points must not be null. Each entry is split on commas, and only entries with
            // exactly two parts become a point. For example, "12.5,40" gives (12.5, 40), while
            // "12,5,40" is skipped.
            foreach (var item in this.Points)
            {
                var strArr = item.Split(',');
                // Parsing uses the invariant culture, so the decimal separator is always a dot and
                // never clashes with the comma split. A non-numeric part throws.
                if (strArr.Length == 2)
                    p.Add(new Point(double.Parse(strArr[0], CultureInfo.InvariantCulture), double.Parse(strArr[1], CultureInfo.InvariantCulture)));
            }
            // The parsed list is wrapped in a WPF PointCollection and then in the back-end
            // HMIPointCollection.
            ele.Points = new HMIPointCollection(new PointCollection(p));
            //控件特殊值设置
            ele.ForwardFlow = ForwardFlow;
            ele.PipeWidth = PipeWidth;
            ele.LiquidWidth = LiquidWidth;
            // Colors are parsed from their string form before being assigned.
            ele.PipeColor = CommonDataTransHelper.parseColor(PipeColor);
            ele.LiquidColor = CommonDataTransHelper.parseColor(LiquidColor);
            //设置动画
            CommonDataTransHelper.HandelHMIAnimations(ele, Animations);
            //设置事件载体
            CommonDataTransHelper.HandelHMIActions(ele, Events);
            return ele;
        }

    }
}
