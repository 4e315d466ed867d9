/*
 * Converts a closed, fillable curve between the desktop HMI model (HMIClosedCurve) and a web
 * model, in both directions. CreateMapperInstance uses AutoMapper and CommonDataTransHelper to
 * build the web object from an HMI object. It also turns the fill into a web Brush, which is
 * written to JSON through CustomBGConverter. ConvertToHMIElement rebuilds the HMI object in a
 * fixed order: base attributes, fill proportions and directions, background, the parsed "x,y"
 * points, then stroke, animations and actions.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.HMI.Windows;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIShapes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Brush = LantaDex.HMI.WebDesigner.WebHMI.Media.Brush;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebClosedCurve : TransformElement
    {
        [DefaultValue("")]
        public string StrokeDashArray { get; set; }

        [DefaultValue("Flat")]
        public string StrokeLineCap { get; set; }

        public double StrokeDashOffset { get; set; }

        [DefaultValue("Miter")]
        public string StrokeLineJoin { get; set; }

        [DefaultValue("#FF000000")]
        public string Stroke { get; set; }

        [DefaultValue(1d)]
        [ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public double StrokeThickness { get; set; }

        /// <summary>
        /// The fill direction strings are turned into HMI values by
        /// CommonDataTransHelper.GetHorizontalFillDirection and GetVerticalFillDirection when
        /// converting back.
        /// </summary>
        [DefaultValue("LeftToRight")]
        public string HorizontalPartialFillDirection { get; set; }

        [DefaultValue("BottomToTop")]
        public string VerticalPartialFillDirection { get; set; }

        /// <summary>
        /// The brush is built from either a fill image or a fill colour, and is serialized through
        /// CustomBGConverter.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Brush>))]
        public Brush Background { get; set; }

        /// <summary>
        /// Each entry holds one point as text, filled by ExtractHMIPoints and parsed back by
        /// ConvertToHMIElement.
        /// </summary>
        public String[] Points { get; set; }

        [DefaultValue(1d)]
        public double ProportionX { get; set; } = 1d;

        [DefaultValue(1d)]
        public double ProportionY { get; set; } = 1d;

        /// <summary>
        /// A new mapper configuration is built on every call. Only a map from HMIClosedCurve is
        /// registered, so instance must be of that type at run time.
        /// </summary>
        public static WebClosedCurve CreateMapperInstance(object instance) {
            var cfg = new MapperConfiguration(p =>
            {
                // Fields are never mapped, so only properties are copied.
                p.ShouldMapField = (fi) => false;
                p.CreateMap<HMIClosedCurve, WebClosedCurve>().ForMember(p => p.Animations, opt => opt.Ignore())
                  .ForMember(p => p.Events, opt => opt.Ignore()).ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                  .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                  .ForMember(d => d.StrokeLineCap, opt => { opt.MapFrom(s => s.StrokeStartLineCap); })
                  .ForMember(d => d.Background, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsImage, src.FillImage, src.FillLocation.ToString(), src.Fill)))
                  .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                  .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                   .ForMember(d => d.Points, opt => opt.MapFrom(s => CommonDataTransHelper.ExtractHMIPoints(s.Points)))
                   .AfterMap((src, dest) =>
                   {
                       // Empty collections are replaced by null. Count is read here, so both
                       // helpers must return a non-null collection.
                       dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                       dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                   });
            });
            return cfg.CreateMapper().Map<WebClosedCurve>(instance);
        }

        public HMIClosedCurve ConvertToHMIElement() {
            HMIClosedCurve result = new HMIClosedCurve();
            // The base-class attributes are copied first, and the steps after this set only
            // closed-curve properties.
            SetHMIElementAttrs(result);
            SetTransformElementAttrs(result);
            result.ProportionX = ProportionX;
            result.ProportionY = ProportionY;
            // Both direction strings are converted by the helper into the HMI's own direction
            // values.
            result.HorizontalPartialFillDirection = CommonDataTransHelper.GetHorizontalFillDirection(this.HorizontalPartialFillDirection);
            result.VerticalPartialFillDirection = CommonDataTransHelper.GetVerticalFillDirection(this.VerticalPartialFillDirection);
            // The element kind is passed with the brush so the helper can apply the background for
            // a closed curve.
            CommonDataTransHelper.HandelHMIBackground(result,Background, CtrlsElement.HMIClosedCurve);
            List<Point> points = new List<Point>();
            // Points must not be null. Each entry is "x,y", so "12.5,40" gives Point(12.5, 40).
            // Entries that do not split into exactly two parts, such as "1,2,3", are dropped.
            // double.Parse uses the invariant culture.
            foreach (var item in Points)
            {
                string[] pointArr = item.Split(',');
                if (pointArr.Length == 2)
                {
                    points.Add(new Point(double.Parse(pointArr[0], CultureInfo.InvariantCulture), double.Parse(pointArr[1], CultureInfo.InvariantCulture)));
                }
            }
            // An empty Points array gives an empty point collection rather than an error.
            result.Points = new HMIPointCollection(new PointCollection(points));
            var strokeModel = new StrokeModel
            {
                Stroke = Stroke,
                StrokeDashArray = StrokeDashArray,
                StrokeDashOffset = StrokeDashOffset,
                StrokeLineCap = StrokeLineCap,
                StrokeLineJoin = StrokeLineJoin,
                StrokeThickness = StrokeThickness
            };
            // The stroke values go through one StrokeModel, tagged with the closed-curve element
            // kind, like the background above.
            CommonDataTransHelper.HandelHMIStroke(result, strokeModel, CtrlsElement.HMIClosedCurve);
            CommonDataTransHelper.HandelHMIAnimations(result, Animations);
            CommonDataTransHelper.HandelHMIActions(result, Events);
            return result;
        }
    }


}
