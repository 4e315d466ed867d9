/*
 * Represents a polyline in the web designer and converts it in both directions.
 * CreateMapperInstance uses an AutoMapper configuration to copy a desktop HMIPolyLine into this
 * class. ConvertToHMIElement rebuilds an HMIPolyLine from the stored values. On the way in,
 * CommonDataTransHelper.ExtractHMIPoints turns the vertices into strings. On the way out, each
 * string is parsed as "x,y" with the invariant culture. Stroke values are passed as one
 * StrokeModel, and animations and events go to the HMI element's own handlers.
 */
using System.Collections.Generic;
using AutoMapper;
using LantaDex.HMI.WebDesigner.Helpers;
using SCADA.HMI.Windows.BaseDataStruct;
using SCADA.HMI.Windows.HMIShapes;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media;
using System.Windows;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebPolyLine : TransformElement
    {
        #region stroke properties
        /// <summary>
        /// DefaultValue only describes a default and assigns nothing, so these stroke strings stay
        /// null until mapping or deserialization sets them.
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

        #endregion

        /// <summary>
        /// Holds one vertex per entry, which ConvertToHMIElement splits on a comma.
        /// </summary>
        public string[] Points { get; set; }

        /// <summary>
        /// Builds a new MapperConfiguration on every call and maps the instance as its runtime
        /// type. The Events mapping reads src.Parent.Name, so the source must have a parent.
        /// </summary>
        public static WebPolyLine CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                // Only properties are mapped; public fields of the source are not copied.
                cfg.ShouldMapField = fieldinfo => false;
                // StrokeLineCap is filled only from the source's StrokeStartLineCap.
                cfg.CreateMap<HMIPolyLine, WebPolyLine>()
                   .ForMember(p =>p.Events, opt =>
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
                    .ForMember(d => d.TransformOriginX, opt => opt.MapFrom(src => src.TransformOrigin.X))
                    .ForMember(d => d.TransformOriginY, opt => opt.MapFrom(src => src.TransformOrigin.Y))
                    .ForMember(d => d.Points, opt => opt.MapFrom(s => CommonDataTransHelper.ExtractHMIPoints(s.Points)))
                    .AfterMap((src, dest) =>
                    {
                        // Opacity is forced to 1 whatever the source held.
                        dest.Opacity = 1.0d;
                        // Empty animation and event lists are replaced with null, so an element
                        // that has neither carries no empty collections.
                        dest.Animations = dest.Animations.Count == 0 ? null : dest.Animations;
                        dest.Events = dest.Events.Count == 0 ? null : dest.Events;
                    });
            });

            return config.CreateMapper().Map<WebPolyLine>(instance);
        }

        /// <summary>
        /// Sets the shared base and transform attributes first, then the points, stroke, animations
        /// and events.
        /// </summary>
        public HMIPolyLine ConvertToHMIElement()
        {
            HMIPolyLine beReplacedElement = new HMIPolyLine();
            SetHMIElementAttrs(beReplacedElement);
            SetTransformElementAttrs(beReplacedElement);

            List<Point> list = new List<Point>();
            foreach (string point in Points)
            {
                // For example, "12.5,40" becomes Point(12.5, 40), while "12.5" or "1,2,3" is
                // skipped without error. A null Points array makes the foreach throw.
                string[] p = point.Split(',');
                if (p.Length == 2)
                {
                    list.Add(new Point(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture)));
                }
            }

            beReplacedElement.Points = new HMIPointCollection(new PointCollection(list));


            // Passes all stroke values together with the element kind, so the handler knows it is
            // working on a polyline.
            beReplacedElement.HandelHMIStroke(new StrokeModel()
            {
                Stroke = this.Stroke,
                StrokeDashArray = this.StrokeDashArray,
                StrokeDashOffset = this.StrokeDashOffset,
                StrokeLineCap = this.StrokeLineCap,
                StrokeLineJoin = this.StrokeLineJoin,
                StrokeThickness = this.StrokeThickness
            }, CtrlsElement.HMIPolyLine);
            beReplacedElement.HandelHMIAnimations(this.Animations);
            beReplacedElement.HandelHMIActions(this.Events);

            return beReplacedElement;
        }
    }
}
