/*
 * Converts a desktop real-time column chart (HMIRtColumnChart) to and from a flat web model made
 * of nested axis, series and item objects. CreateMapperInstance builds an AutoMapper configuration
 * on each call: member rules copy the simple chart settings, and AfterMap builds the axes and
 * series by hand. ConvertToHMIElement goes the other way. It starts from a fresh chart and
 * overwrites its defaults only where the web values are set. Colors travel as strings and pass
 * through CommonDataTransHelper's parseColor and stringifyToRGBA on the way.
 */
using AutoMapper;
using LantaDex.HMI.Charts;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using LantaDex.HMI.Charts.Model;
using LantaDex.HMI.WebDesigner.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebColumnChart : WebHMIElement
    {
        /// <summary>
        /// The DefaultValue attributes repeat each property initializer, so the declared default
        /// matches the actual starting value.
        /// </summary>
        [DefaultValue(true)]
        public bool Legend { get; set; } = true;
        [DefaultValue("rgba(255,255,255,0)")]
        public string BackGroundColor { get; set; } = "rgba(255,255,255,0)";
        [DefaultValue(1)]
        public int RefreshInterval { get; set; } = 1;

        [DefaultValue(false)]
        public bool ResLineMaxShow { get; set; } = false;
        [DefaultValue(90)]
        public double ResLineMaxValue { get; set; } = 90;
        [DefaultValue("#FF0000")]
        public string ResLineMaxColor { get; set; } = "#FF0000";

        [DefaultValue(false)]
        public bool ResLineMinShow { get; set; } = false;
        [DefaultValue(10)]
        public double ResLineMinValue { get; set; } = 10;
        [DefaultValue("#0000FF")]
        public string ResLineMinColor { get; set; } = "#0000FF";

        /// <summary>
        /// Corresponds to the chart's ChartHeader in both directions.
        /// </summary>
        public string Caption { get; set; }
        public XAxisObj XAxis { get; set; }
        public YAxisObj YAxis { get; set; }
        public List<ColumnSerial> Serials { get; set; }

        /// <summary>
        /// When mapped from a chart, Position is always set to "center". ConvertToHMIElement never
        /// reads Position.
        /// </summary>
        public class XAxisObj
        {
            public string Title { get; set; }
            public string Position { get; set; }
            public double AngleValue { get; set; }
            public bool LineShow { get; set; }
            public bool GridShow { get; set; }
        }
        public class YAxisObj
        {
            public string Title { get; set; }
            public string Position { get; set; }
            [DefaultValue(100)]
            public double MaxValue { get; set; } = 100;
            /// <summary>
            /// ConvertToHMIElement applies this only when it is above zero, so a minimum of 0 or
            /// below leaves the chart's own minimum.
            /// </summary>
            [DefaultValue(00)]
            public double MinValue { get; set; } = 0;
            public bool LineShow { get; set; }
            public bool GridShow { get; set; }
        }

        /// <summary>
        /// Each instance matches one ColumnItemSeriesModel on the chart. Its Items become
        /// HMIPieCategory entries.
        /// </summary>
        public class ColumnSerial
        {
            public string Name { get; set; }
            public string Color { get; set; }
            public List<ColumnItems> Items { get; set; }
        }
        public class ColumnItems
        {
            public string Name { get; set; }
            public string Color { get; set; }
            public int Index { get; set; }
            public double Value { get; set; }
            /// <summary>
            /// Holds the item's ValuePath in both directions.
            /// </summary>
            public string Express { get; set; }
        }

        #region 型別轉換

        /// <summary>
        /// The instance must be an HMIRtColumnChart, because that is the only map configured. A new
        /// configuration and mapper are built on every call.
        /// </summary>
        public static WebColumnChart CreateMapperInstance(object instance)
        {
            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // Only properties are mapped; public fields are skipped.
                cfg.ShouldMapField = fi => false;

                // XAxis, YAxis and Serials are ignored here because AfterMap builds them. Events
                // and Animations are left at their defaults.
                cfg.CreateMap<LantaDex.HMI.Charts.HMIRtColumnChart, WebColumnChart>()
                    .ForMember(p => p.XAxis, opt => opt.Ignore())
                    .ForMember(p => p.YAxis, opt => opt.Ignore())
                    .ForMember(p => p.Serials, opt => opt.Ignore())
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.ChartHeader))
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.Background.ToString()))))
                    .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                    .ForMember(d => d.RefreshInterval, opt => opt.MapFrom(src => src.RefreshTime.TotalSeconds))
                    .ForMember(d => d.ResLineMaxShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMinShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMaxColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.MaxMinLineColor.ToString()))))
                    .ForMember(d => d.ResLineMinColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.MinLineColor.ToString())))) 
                    .AfterMap((src, dest) =>
                    {
                        // LineShow is false only when the visibility text is exactly "Hidden", so
                        // Collapsed counts as shown.
                        dest.XAxis = new XAxisObj()
                        {
                            Title = src.XAxis.AxisModel.ExtendHeader,
                            Position = "center",
                            AngleValue = src.XAxis.AxisModel.LabelRotationAngle,
                            LineShow = src.XAxis.AxisModel.ExtendVisibility.ToString() != "Hidden",
                            GridShow = src.XAxis.AxisModel.IsShowChartGridLine,
                        };
                        // Requires the Y axis model to be a NumericalAxisModel whose ExtendMaximum
                        // and ExtendMinimum hold values. Otherwise reading .Value throws.
                        dest.YAxis = new YAxisObj()
                        {
                            Title = src.YAxis.AxisModel.ExtendHeader,
                            Position = "middle",
                            MaxValue = (src.YAxis.AxisModel as NumericalAxisModel).ExtendMaximum.Value,
                            MinValue = (src.YAxis.AxisModel as NumericalAxisModel).ExtendMinimum.Value,
                            LineShow = src.YAxis.AxisModel.ExtendVisibility.ToString() != "Hidden",
                            GridShow = src.YAxis.AxisModel.IsShowChartGridLine,
                        };
                        List<ColumnSerial> columnSerials = new List<ColumnSerial>();
                        foreach (var serial in src.SeriesModelCollection)
                        {
                            // An explicit cast, so any series that is not a ColumnItemSeriesModel
                            // throws InvalidCastException.
                            var columnSerial = (ColumnItemSeriesModel)serial;
                            var webSerial = new ColumnSerial();
                            webSerial.Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(columnSerial.Interior.ToString()));
                            webSerial.Name = columnSerial.Name;
                            List<ColumnItems> items = new List<ColumnItems>();
                            foreach (var item in columnSerial.Items)
                            {
                                ColumnItems columnItem = new ColumnItems();
                                columnItem.Name = item.Category;
                                columnItem.Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(item.Color.ToString()));
                                // Index is not filled here, so it keeps its default of 0.
                                columnItem.Value = item.Value;
                                columnItem.Express = item.ValuePath;


                                items.Add(columnItem);
                            }
                            webSerial.Items = items;
                            columnSerials.Add(webSerial);
                        }
                        dest.Serials = columnSerials;
                    });
            });
            IMapper mapper = config.CreateMapper();
            // The runtime type of instance selects the map.
            var dest = mapper.Map<WebColumnChart>(instance);
            return dest;
        }
        public HMIRtColumnChart ConvertToHMIElement()
        {
            var result = new HMIRtColumnChart();
            // Copies the shared element attributes first, so the chart-specific settings below are
            // applied on top of them.
            this.SetHMIElementAttrs(result);

            //HMIChartExt
            if (!string.IsNullOrEmpty(this.BackGroundColor))
            {
                // With an empty color the chart keeps its own default background.
                result.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BackGroundColor));
            }
            result.IsShowLegend = this.Legend;
            result.ChartHeader = this.Caption;
            result.RefreshTime = CommonDataTransHelper.RetrieveTimeSpan(RefreshInterval);

            //HMIRtColumnChart
            result.IsShowMaxMinLine = this.ResLineMaxShow && this.ResLineMinShow;
            // Unlike the background, both line colors are parsed unconditionally, so they must be
            // parseable color strings.
            result.MaxMinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ResLineMaxColor));
            result.MinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ResLineMinColor));

            //Axis
            if (XAxis != null)
            {
                // Each check below writes only a non-default web value. For example, LineShow true
                // does not force Visible, and an AngleValue of 0 or below keeps the chart's own
                // rotation.
                if (!string.IsNullOrEmpty(this.XAxis.Title))
                    result.XAxis.AxisModel.ExtendHeader = this.XAxis.Title;
                if (XAxis.AngleValue > 0)
                    result.XAxis.AxisModel.LabelRotationAngle = this.XAxis.AngleValue;
                if (XAxis.LineShow == false)
                    result.XAxis.AxisModel.ExtendVisibility = System.Windows.Visibility.Hidden;
                if (XAxis.GridShow == false)
                    result.XAxis.AxisModel.IsShowChartGridLine = false;
            }
            if (YAxis != null)
            {
                // A direct cast, so it throws if the new chart's Y axis model is not numerical.
                var axisModel = (NumericalAxisModel)result.YAxis.AxisModel;
                if (!string.IsNullOrEmpty(this.YAxis.Title))
                    axisModel.ExtendHeader = this.YAxis.Title;
                // Only positive bounds are applied. MinValue -20 leaves the chart's minimum
                // unchanged, and so does MaxValue 0.
                if (YAxis.MaxValue > 0)
                    axisModel.ExtendMaximum = YAxis.MaxValue;
                if (YAxis.MinValue > 0)
                    axisModel.ExtendMinimum = YAxis.MinValue;
                if (YAxis.LineShow == false)
                    axisModel.ExtendVisibility = System.Windows.Visibility.Hidden;
                if (YAxis.GridShow == false)
                    axisModel.IsShowChartGridLine = false;
                // Assigns back the same object that was edited above.
                result.YAxis.AxisModel = axisModel;
            }

            //series
            if (Serials != null)
            {
                // Replaces the series collection the fresh chart started with, even when Serials
                // is an empty list.
                var seriesModelCollection = new SeriesModelCollection();
                foreach (var serial in Serials)
                {
                    var seriesModel = new ColumnItemSeriesModel();
                    seriesModel.SeriesType = Charts.Series.HMISeriesType.Column;
                    seriesModel.Name = serial.Name;
                    seriesModel.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(serial.Color));

                    // A new list is created only when there are items. With zero items the loop
                    // does not run and the model keeps its initial Items. A null Items list throws
                    // here.
                    if (serial.Items.Count > 0)
                        seriesModel.Items = new System.Collections.ObjectModel.ObservableCollection<HMIPieCategory>();
                    foreach (var item in serial.Items)
                    {
                        // Each web item becomes an HMIPieCategory. Its Index is not carried over.
                        seriesModel.Items.Add(new HMIPieCategory()
                        {
                            Category = item.Name,
                            Value = item.Value,
                            ValuePath = item.Express,
                            Color = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(item.Color))
                        });
                    }
                    seriesModelCollection.Add(seriesModel);
                }
                // Left untouched when Serials is null, so the chart keeps its default series.
                result.SeriesModelCollection = seriesModelCollection;
            }
            return result;
        }
        #endregion
    }
}
