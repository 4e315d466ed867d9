/*
 * Represents a filled polygon in the web designer and converts it in both directions.
 * CreateMapperInstance copies a desktop HMIPolygon into this class through AutoMapper. It turns
 * the fill into a web Brush, the transform origin into two numbers, and the vertices into strings.
 * ConvertToHMIElement reverses this: it sets shared attributes, proportions and partial-fill
 * directions, then parses the points. It then hands background, stroke, animations and events to
 * the HMI element's handlers. Unlike the polyline mapping, this one does not reset Opacity.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using AutoMapper;
using Newtonsoft.Json;
using DIAView.Common.Script;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using SCADA.HMI.Windows.HMIShapes;
using System.Collections.Generic;
using System.Windows.Media;
using SCADA.HMI.Windows.BaseDataStruct;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using System.Windows;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebPolygon : TransformElement
    {
        /// <summary>
        /// These two are initialized to 1 as well as marked with DefaultValue. So an object
        /// deserialized from JSON that omits them still converts with a factor of 1.
        /// </summary>
        [DefaultValue(1.0d)]
        public double ProportionX { get; set; } = 1.0d;

        [DefaultValue(1.0d)]
        public double ProportionY { get; set; } = 1.0d;

        /// <summary>
        /// The DefaultValue on this and the following strings assigns nothing, so each stays null
        /// until mapping or deserialization sets it.
        /// </summary>
        [DefaultValue("")]
        public string StrokeDashArray { get; set; }

        [DefaultValue("Flat")]
        public string StrokeLineCap { get; set; }

        public double StrokeDashOffset { get; set; }

        [DefaultValue("Miter")]
        public string StrokeLineJoin { get; set; }

        [DefaultValue("#FF000000")]
        public string Stroke { get; set; }

        [DefaultValue(1.0d)]
        [ScriptVisible("ScriptDes_WebHMIElement_StrokeWidth")]
        public double StrokeThickness { get; set; }

        [DefaultValue("LeftToRight")]
        public string HorizontalPartialFillDirection { get; set; }

        [DefaultValue("BottomToTop")]
        public string VerticalPartialFillDirection { get; set; }

        /// <summary>
        /// Serialized and read back through CustomBGConverter rather than default handling. When
        /// mapped, it comes from GenerateWebBrush, which receives the image flag, the fill image,
        /// the fill location as text and the fill brush.
        /// </summary>
        [ScriptVisible("ScriptDes_WebHMIElement_FillBrush")]
        [JsonConverter(typeof(CustomBGConverter<Media.Brush>))]
        public Media.Brush Background { get; set; }

        /// <summary>
        /// Holds one vertex per entry, which ConvertToHMIElement splits on a comma.
        /// </summary>
        public string[] Points { get; set; }

        /// <summary>
        /// Builds a new MapperConfiguration on every call. Because the Events mapping reads
        /// src.Parent.Name, the source must have a parent.
        /// </summary>
        public static WebPolygon CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                // Only properties are mapped; public fields of the source are ignored.
                cfg.ShouldMapField = fieldinfo => false;

                // StrokeLineCap is filled only from the source's StrokeStartLineCap.
                cfg.CreateMap<HMIPolygon, WebPolygon>()
                   .ForMember(p => p.Events, opt =>
                   {
                       opt.Ignore();
                   })
                   .ForMember(p => p.Animations, opt =>
                   {
                       opt.Ignore();
                   })
                    .ForMember(d => d.Animations, opt => opt.MapFrom(src => src.Animations.GenerateWebAnimations()))
                    .ForMember(d => d.Events, opt => opt.MapFrom(src => src.Actions.GenerateWebActions(src.Parent.Name)))
                    .ForMember(d => d.StrokeLineCap, opt => opt.MapFrom(s => s.StrokeStartLineCap))
                    .ForMember(d => d.Background, opt => opt.MapFrom(src => CommonDataTransHelper.GenerateWebBrush(src.IsImage, src.FillImage, src.FillLocation.ToString(), src.Fill)))
                    .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                    .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                    .ForMember(d => d.Points, opt => opt.MapFrom(s => CommonDataTransHelper.ExtractHMIPoints(s.Points)))
                    .AfterMap((src, dest) =>
                    {
                        // Empty animation and event lists become null instead of being kept as
                        // empty collections.
                        dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                        dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                    });
            });

            return config.CreateMapper().Map<WebPolygon>(instance);
        }


        /// <summary>
        /// Sets the base and transform attributes first, then the polygon-specific values, the
        /// points, and finally the background, stroke, animations and events.
        /// </summary>
        public HMIPolygon ConvertToHMIElement()
        {
            HMIPolygon beReplacedElement = new HMIPolygon();
            SetHMIElementAttrs(beReplacedElement);
            SetTransformElementAttrs(beReplacedElement);

            beReplacedElement.ProportionX = this.ProportionX;
            beReplacedElement.ProportionY = this.ProportionY;

            // The stored direction strings are converted by CommonDataTransHelper into the HMI
            // element's direction values.
            beReplacedElement.HorizontalPartialFillDirection = CommonDataTransHelper.GetHorizontalFillDirection(HorizontalPartialFillDirection);
            beReplacedElement.VerticalPartialFillDirection = CommonDataTransHelper.GetVerticalFillDirection(VerticalPartialFillDirection);

            List<Point> list = new List<Point>();
            // For example, "3,7" becomes Point(3, 7), while "3" or "1,2,3" is skipped silently. A
            // null Points array makes the foreach throw.
            foreach (string point in Points)
            {
                string[] p = point.Split(',');
                if (p.Length == 2)
                {
                    // double.Parse uses the invariant culture, and a part that is not a number
                    // throws.
                    list.Add(new Point(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture)));
                }
            }

            beReplacedElement.Points = new HMIPointCollection(new PointCollection(list));

            // Background and stroke are applied with the element kind HMIPolygon, so the handlers
            // know which element they are working on.
            beReplacedElement.HandelHMIBackground(this.Background, CtrlsElement.HMIPolygon);
            beReplacedElement.HandelHMIStroke(new StrokeModel()
            {
                Stroke = this.Stroke,
                StrokeDashArray = this.StrokeDashArray,
                StrokeDashOffset = this.StrokeDashOffset,
                StrokeLineCap = this.StrokeLineCap,
                StrokeLineJoin = this.StrokeLineJoin,
                StrokeThickness = this.StrokeThickness,
            }, CtrlsElement.HMIPolygon);
            beReplacedElement.HandelHMIAnimations(this.Animations);
            beReplacedElement.HandelHMIActions(this.Events);
            return beReplacedElement;
        }
    }
}
