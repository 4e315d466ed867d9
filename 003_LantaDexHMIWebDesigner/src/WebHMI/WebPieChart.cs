/*
 * Converts a pie chart between the runtime HMIRtPieChart and a flat web model, in both directions.
 * CreateMapperInstance fills the web model with AutoMapper and rebuilds the slice list by hand in
 * AfterMap. ConvertToHMIElement builds a new runtime chart from the web model's properties. Slice
 * bindings gain a ".Value" suffix on the way out and lose it on the way back. When the web model
 * has no slice list, ConvertToHMIElement adds four fixed placeholder slices instead.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using LantaDex.ChartsComponent;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.Model;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.WebDesigner.Helpers;
using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.WebDesigner.WebHMI.Media;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;
using System.Text.RegularExpressions;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Web model of a pie chart. Caption, BackGroundColor, ContentLocation, Legend, ShowData and
    /// RefreshTime each pair with one runtime property, in the mapping and in its reverse.
    /// </summary>
    public class WebPieChart : WebHMIElement
    {
        public string Caption { get; set; }

        [System.ComponentModel.DefaultValue("#FFFFFFFF")]
        public string BackGroundColor { get; set; }

        [System.ComponentModel.DefaultValue("Inside")]
        public string ContentLocation { get; set; }

        [System.ComponentModel.DefaultValue(true)]
        public bool Legend { get; set; } = true;

        [System.ComponentModel.DefaultValue(true)]
        public bool ShowData { get; set; } = true;

        [System.ComponentModel.DefaultValue(1)]
        public int RefreshTime { get; set; } = 1;

        public List<PieElement> Elements { get; set; }

        /// <summary>
        /// One slice. Express is the binding path with ".Value" appended, while ExpressLook keeps
        /// the expression text without the suffix.
        /// </summary>
        public class PieElement
        {
            public string Name { get; set; }

            public string Express { get; set; }

            public string ExpressLook { get; set; }

            public string Color { get; set; }

            public int Index { get; set; }

            public double Value { get; set; }
        }

        /// <summary>
        /// A new MapperConfiguration is built on every call, so no mapper state is shared between
        /// calls. The runtime type of instance must be HMIRtPieChart, since that is the only map
        /// configured here.
        /// </summary>
        public static WebPieChart CreateMapperInstance(object instance)
        {
            var config = new MapperConfiguration(cfg =>
            {
                // Fields are never mapped, only properties. Events and Animations are ignored, so
                // they keep whatever value the new WebPieChart starts with.
                cfg.ShouldMapField = (fi) => false;
                cfg.CreateMap<HMIRtPieChart, WebPieChart>()
                   .ForMember(p => p.Events, opt => opt.Ignore())
                   .ForMember(p => p.Animations, opt => opt.Ignore())
                   .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.ChartHeader))
                   .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => src.Background))
                   .ForMember(d => d.ContentLocation, opt => opt.MapFrom(src => src.Series.LabelPosition))
                   .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                   .ForMember(d => d.ShowData, opt => opt.MapFrom(src => src.Series.IsAdornmnetShow))
                   .ForMember(d => d.RefreshTime, opt => opt.MapFrom(src => src.RefreshTime.TotalSeconds))
                   .AfterMap((src, dest) =>
                   {
                       // Slices are rebuilt here rather than mapped by AutoMapper because each
                       // binding needs the ".Value" suffix and a position index.
                       List<PieElement> elements = new List<PieElement>();
                       // Index follows source order from 0. For three source items, the indexes
                       // are 0, 1 and 2.
                       int index = 0;
                       foreach (var item in src.Items)
                       {
                           PieElement pieElement = new PieElement();
                           pieElement.Color = item.Color.ToString();
                           pieElement.Name = item.Category;
                           // If an item has no expression, Express and ExpressLook both stay null,
                           // and the reverse conversion then gives an empty ValuePath.
                           if (item.Expression != null)
                           {
                               pieElement.ExpressLook = item.Expression.toString();
                               // For an expression whose text is "Tag1", ExpressLook is "Tag1" and
                               // Express is "Tag1.Value".
                               pieElement.Express = pieElement.ExpressLook + ".Value";
                           }
                           pieElement.Index = index++;
                           pieElement.Value = item.Value;
                           elements.Add(pieElement);
                       }
                       dest.Elements = elements;
                   });
            });
            var mapper = config.CreateMapper();
            return mapper.Map<WebPieChart>(instance);
        }

        public HMIRtPieChart ConvertToHMIElement()
        {
            HMIRtPieChart ele = new HMIRtPieChart();
            SetHMIElementAttrs(ele);
            // The background is left unset for a null or empty color string, so the new chart
            // keeps its own default.
            if (!string.IsNullOrEmpty(BackGroundColor))
            {
                ele.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BackGroundColor));
            }
            ele.IsShowLegend = Legend;
            // When ShowData is false, neither label flag is set, so both keep the chart's initial
            // values.
            if (ShowData)
            {
                ele.Series.IsAdornmnetShow = true;
                ele.Series.AdornmnetLabel = true;
            }
            ele.Series.LabelPosition = CommonDataTransHelper.RetrieveLabelPositon(ContentLocation);
            ele.RefreshTime = CommonDataTransHelper.RetrieveTimeSpan(RefreshTime);
            ele.ChartHeader = Caption;
            // A non-null but empty list adds no slices at all. Only a null list falls through to
            // the placeholder slices.
            if (Elements != null)
            {
                foreach (var item in Elements)
                {
                    // Express is overwritten in place on the slice object, so this model's
                    // Elements are changed by the call. Contains only gates the step; the pattern
                    // is anchored to the end. "Tag1.Value" becomes "Tag1", while "A.Value.B"
                    // passes the check but stays as it is.
                    if (item.Express != null && item.Express.Contains(".Value"))
                    {
                        Regex rStart = new Regex(@".Value$");
                        item.Express = rStart.Replace(item.Express, "", 1);
                    }
                    ele.Items.Add(new HMIPieCategory()
                    {
                        Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(item.Color)),
                        Value = item.Value,
                        Category = item.Name,
                        ValuePath = item.Express == null ? "" : item.Express
                    });
                }
            }
            else
            {
                // Placeholder slices Element0 to Element3, with values 50, 80, 25 and 10 and fixed
                // colors. None of them has a ValuePath.
                ele.Items.Add(new HMIPieCategory()
                {
                    Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor("#8FBC8F")),
                    Value = 50,
                    Category = "Element0"
                });
                ele.Items.Add(new HMIPieCategory()
                {
                    Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor("#E9967A")),
                    Value = 80,
                    Category = "Element1"
                });
                ele.Items.Add(new HMIPieCategory()
                {
                    Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor("#A52A2A")),
                    Value = 25,
                    Category = "Element2"
                });
                ele.Items.Add(new HMIPieCategory()
                {
                    Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor("#2F4F4F")),
                    Value = 10,
                    Category = "Element3"
                });
            }

            return ele;
        }
    }
}
