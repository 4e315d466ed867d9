/*
 * Converts a Bezier curve between the desktop HMI model (HMIBezierCurve) and a web model with
 * plain string and number properties, in both directions. CreateMapperInstance uses AutoMapper to
 * build the web object from an HMI object, and CommonDataTransHelper turns points, animations and
 * actions into their web forms. ConvertToHMIElement goes the other way: the base-class setters run
 * first, then the "x,y" point strings are parsed back, and stroke, animations and actions are
 * applied through the same helper class.
 */
using AutoMapper;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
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

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public  class WebBezierCurve : TransformElement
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
        /// Each entry holds one point as text. CommonDataTransHelper.ExtractHMIPoints fills it when
        /// mapping, and ConvertToHMIElement parses it back in the same order.
        /// </summary>
        public String[] Points { get; set; }

        /// <summary>
        /// A new MapperConfiguration is built on every call. Only the HMIBezierCurve to
        /// WebBezierCurve map is registered, so instance must be an HMIBezierCurve at run time for
        /// the mapping to succeed.
        /// </summary>
        public static WebBezierCurve CreateMapperInstance(object instance)
        {
            var cfg = new MapperConfiguration(p =>
            {
                // Fields are never mapped, so only properties are copied.
                p.ShouldMapField = (fi) => false;
                p.CreateMap<HMIBezierCurve, WebBezierCurve>().ForMember(p => p.Opacity, opt => opt.Ignore())
                  .ForMember(p => p.Events, opt => opt.Ignore()).ForMember(p => p.Animations, opt => opt.Ignore())
                  .ForMember(d => d.Animations, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebAnimations(src.Animations)))
                  .ForMember(d => d.Events, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebActions(src.Actions, src.Parent.Name)))
                   .ForMember(d => d.StrokeLineCap, opt => { opt.MapFrom(s => s.StrokeStartLineCap);  })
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
            return cfg.CreateMapper().Map<WebBezierCurve>(instance);
        }


        public HMIBezierCurve ConvertToHMIElement()
        {
            HMIBezierCurve result = new HMIBezierCurve();
            // The base-class attributes are copied before the curve's own points, stroke,
            // animations and actions are set.
            SetHMIElementAttrs(result);
            SetTransformElementAttrs(result);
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
            // The six stroke values are packed into one StrokeModel, so the helper can apply them
            // for the element kind passed alongside.
            var strokeModel = new StrokeModel
            {
                Stroke = Stroke,
                StrokeDashArray = StrokeDashArray,
                StrokeDashOffset = StrokeDashOffset,
                StrokeLineCap = StrokeLineCap,
                StrokeLineJoin = StrokeLineJoin,
                StrokeThickness = StrokeThickness
            };
            CommonDataTransHelper.HandelHMIStroke(result, strokeModel, CtrlsElement.HMIBezierCurve);
            CommonDataTransHelper.HandelHMIAnimations(result, Animations);
            CommonDataTransHelper.HandelHMIActions(result, Events);
            return result;
        }
    }
}
