/*
 * Holds the web designer's serialisable description of a trend chart and converts it to and from
 * the desktop chart elements. CreateMapperInstance builds an AutoMapper configuration on each call
 * that copies a realtime or history line chart into a WebTrendChart. An after-map step then fills
 * XAxis, YAxis and Serials by hand and stamps ChartMode as "Realtime" or "History".
 * ConvertToHMIElement goes the other way, reading ChartMode to either build a history chart itself
 * or delegate to ConvertToRealTimeChart. Realtime series expressions carry a ".Value" suffix on
 * the web side, which both reverse conversions strip in place on the Serials items. The nested
 * XAxisObj, YAxisObj and SerialObj classes are plain property bags used in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DIAView.Common.Script;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LantaDex.HMI.Charts;
using AutoMapper;
using LantaDex.HMI.WebDesigner.Helpers;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// Element whose properties are the web-side chart settings; their names differ from the
    /// desktop chart's, so each direction of conversion pairs them explicitly, e.g. Caption with
    /// Header and Legend with IsShowLegend.
    /// </summary>
    public class WebTrendChart:WebHMIElement
    {

        /// <summary>
        /// Selects the conversion target: ConvertToHMIElement treats only the exact string
        /// "History" as a history chart, so any other value, including null or different casing,
        /// yields a realtime chart.
        /// </summary>
        [DefaultValue("Realtime")]
        public string ChartMode { get; set; } = "Realtime";
        /// <summary>
        /// Paired with the desktop chart's Header in both directions.
        /// </summary>
        public string Caption { get; set; }
        public double Opacity { get; set; }

        /// <summary>
        /// Whole seconds between realtime refreshes; filled from the realtime chart's
        /// RefreshTime.TotalSeconds and passed back through CommonDataTransHelper.RetrieveTimeSpan.
        /// The history mapping does not set it.
        /// </summary>
        public int  RefreshInterval { get; set; } = 1;

        /// <summary>
        /// Paired with the realtime chart's ChangeDataUpdate in both directions; the history
        /// conversion ignores it.
        /// </summary>
        public bool IsValChange { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnConfig")]
        [DefaultValue(true)]
        public bool IsShowBtnConfig { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowBtnCrossLine { get; set; } = true;

        /// <summary>
        /// DefaultValueAttribute is metadata only and assigns nothing, so unlike the flags with
        /// initializers this starts null, and the conversions then leave the chart's own background
        /// untouched.
        /// </summary>
        [DefaultValue("#FFFFFFFF")]
        public string BackGroundColor { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnExport")]
        [DefaultValue(true)]
        public bool IsShowBtnExport { get; set; } = true;

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnLeftMost")]
        public bool IsShowBtnLeftMost { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnLeftShift")]
        public bool IsShowBtnLeftShift { get; set; }

        public bool IsShowBtnReSet { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnSave")]
        [DefaultValue(true)]
        public bool IsShowBtnSave { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowCbTime { get; set; } = true;


        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnSearch")]
        public bool IsShowBtnSearch { get; set; }


        public bool IsShowStatusBar { get; set; }

       [DefaultValue(true)]
        public bool IsShowToolBar { get; set; } = true;

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnRightMost")]
        public bool IsShowBtnRightMost { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnRightShift")]
        public bool IsShowBtnRightShift { get; set; }
        /// <summary>
        /// Paired with IsShowLegend in both directions.
        /// </summary>
        [DefaultValue(true)]
        public bool Legend { get; set; } = true;
        /// <summary>
        /// The desktop chart has a single IsShowMaxMinLine flag; mapping copies it into both
        /// ResLineMaxShow and ResLineMinShow, and converting back sets it only when both are true,
        /// so max true with min false gives false.
        /// </summary>
        [DefaultValue(false)]
        public bool ResLineMaxShow { get; set; }
        public string ResLineMaxValue { get; set; }
        /// <summary>
        /// Paired with the desktop chart's MaxLineColor in both directions.
        /// </summary>
        [DefaultValue("#FFFF0000")]
        public string ResLineMaxColor { get; set; }

        [DefaultValue(false)]
        public bool ResLineMinShow { get; set; }
        public string ResLineMinValue { get; set; }
        /// <summary>
        /// Paired with the desktop chart's MaxMinLineColor in both directions.
        /// </summary>
        [DefaultValue("#FF008000")]
        public string ResLineMinColor { get; set; }

        [DefaultValue(10d)]
        public double NumberInterval { get; set; }

        [DefaultValue(100d)]
        public double NumberAxisMaximum { get; set; }
        public double NumberAxisMinimum { get; set; }

        [DefaultValue(100d)]
        public double NumericalAxisMaximum { get; set; }
        public double NumericalAxisMinimum { get; set; }

        /// <summary>
        /// Built fresh by the after-map step; the reverse conversions read it without a null check,
        /// so it must be set before calling them.
        /// </summary>
        public XAxisObj XAxis { get; set; }

        /// <summary>
        /// Same rule as XAxis: set by the after-map step and read unguarded by both reverse
        /// conversions.
        /// </summary>
        public YAxisObj YAxis { get; set; }

        /// <summary>
        /// One entry per desktop series, in collection order; null is allowed and produces a chart
        /// with no series.
        /// </summary>
        public List<SerialObj> Serials { get; set; }

        [ScriptVisible("ScriptDes_WebHMIElement_IsShowBtnStop")]
        public bool IsShowBtnStop { get; set; }
        public string ToolTip { get; set; }

        [DefaultValue(true)]
        public bool IsShowSetTime { get; set; } = true;

        public int ZIndex { get; set; }

        /// <summary>
        /// Builds a WebTrendChart from a desktop chart. Only type equal to "HMIRtLineChart" selects
        /// the realtime map; every other string falls to the history map, so instance must be of
        /// the class that branch maps from.
        /// </summary>
        public static WebTrendChart CreateMapperInstance(Object instance, String type)
        {
            if (type == "HMIRtLineChart")
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // Only properties take part; public fields of either type are never matched by
                    // name.
                    cfg.ShouldMapField = fi => false;
                    // Events and Animations are inherited from the base element and skipped; other
                    // same-named properties map by convention, and the ForMember lines pair those
                    // whose names differ.
                    cfg.CreateMap<Charts.HMIRtLineChart, WebTrendChart>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.Header))
                    .ForMember(d => d.RefreshInterval, opt => opt.MapFrom(src => src.RefreshTime.TotalSeconds))
                    .ForMember(d => d.IsValChange, opt => opt.MapFrom(src => src.ChangeDataUpdate))
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => src.Background))
                    .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                    .ForMember(d => d.ResLineMaxShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMinShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMaxValue, opt => opt.MapFrom(src => src.MaxLineVarExp))
                    .ForMember(d => d.ResLineMinValue, opt => opt.MapFrom(src => src.MinLineVarExp))
                    .ForMember(d => d.ResLineMaxColor, opt => opt.MapFrom(src => src.MaxLineColor))
                    .ForMember(d => d.ResLineMinColor, opt => opt.MapFrom(src => src.MaxMinLineColor))
                    .AfterMap((src, dest) =>
                    {
                        // The after-map step runs once member mapping is done, so what it writes,
                        // such as XAxis, YAxis and Serials, is the final value.
                        dest.ChartMode = "Realtime";
                        XAxisObj xAxis = new XAxisObj();
                        xAxis.Type = "XAxis";
                        xAxis.Title = src.DatetimeAxis.Header;
                        xAxis.Position = "Center";
                        // DateFormat is stored as its string form; the reverse conversions hand
                        // that string to CommonDataTransHelper.RetrieveDateTimeFormat.
                        xAxis.TimeFormat = src.DatetimeAxis.DateFormat.ToString();
                        xAxis.AngleValue = src.DatetimeAxis.LabelRotationAngle;
                        xAxis.GridShow = src.DatetimeAxis.IsShowGridLines;
                        xAxis.LineShow = src.DatetimeAxis.IsVisible;
                        dest.XAxis = xAxis;
                        YAxisObj yAxis = new YAxisObj();
                        yAxis.Type = "YAxis";
                        yAxis.Title = src.NumericalAxis.Header;
                        yAxis.Position = "middle";
                        yAxis.GridShow = src.NumericalAxis.IsShowGridLines;
                        yAxis.LineShow = src.NumericalAxis.IsVisible;
                        // Minimum, Maximum and Interval copy straight across and are written back
                        // unchanged by the reverse conversions.
                        yAxis.MinValue = src.NumericalAxis.Minimum;
                        yAxis.MaxValue = src.NumericalAxis.Maximum;
                        yAxis.UnitValue = src.NumericalAxis.Interval;
                        dest.YAxis = yAxis;
                        List<SerialObj> serials = new List<SerialObj>();
                        // i numbers the series in SeriesCollection order, so three series get
                        // Index 0, 1 and 2.
                        int i = 0;
                        foreach (Charts.Series.HMISeries item in src.SeriesCollection)
                        {
                            SerialObj sea = new SerialObj();
                            sea.Show = item.IsVisible;
                            sea.Name = item.Name;
                            // Realtime expressions get ".Value" appended for the web side, e.g.
                            // "Tank1" becomes "Tank1.Value"; a null or empty VarExp leaves Express
                            // null. ExpressLook keeps the bare expression.
                            if (item.VarExp != null && item.VarExp != "")
                                sea.Express = item.VarExp + ".Value";

                            // Every mapped series is typed "line" whatever its desktop class, so
                            // the "area" branch on the way back is reached only if the web side
                            // changes Type.
                            sea.Type = "line";
                            // The colour is the brush's string form; the reverse conversions pass
                            // SerialObj.Color to CommonDataTransHelper.parseColor.
                            sea.Color = item.Interior.ToString();
                            sea.Index = i++;
                            // A new Guid per series on each mapping, so mapping the same chart
                            // twice gives different uid values.
                            sea.uid = Guid.NewGuid().ToString();
                            sea.ExpressLook = item.VarExp;
                            serials.Add(sea);
                        }
                        dest.Serials = serials;
                        // These three flags are forced on for realtime charts, overriding whatever
                        // the member map set.
                        dest.IsShowBtnConfig = true;
                        dest.IsShowBtnSave = true;
                        dest.IsShowBtnExport = true;
                    });
                });
                var autoMapper = config.CreateMapper();
                return autoMapper.Map<WebTrendChart>(instance);
            }
            else
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.ShouldMapField = fi => false;
                    cfg.CreateMap<Charts.HtLineChart.HMIHtLineChart, WebTrendChart>()
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.Header))
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => src.Background))
                    .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                    .ForMember(d => d.ResLineMaxShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMinShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMaxValue, opt => opt.MapFrom(src => src.MaxLineVarExp))
                    .ForMember(d => d.ResLineMinValue, opt => opt.MapFrom(src => src.MinLineVarExp))
                    .ForMember(d => d.ResLineMaxColor, opt => opt.MapFrom(src => src.MaxLineColor))
                    .ForMember(d => d.ResLineMinColor, opt => opt.MapFrom(src => src.MaxMinLineColor))
                    .AfterMap((src, dest) =>
                    {
                        // Mirrors the realtime after-map step but has no RefreshInterval or
                        // IsValChange pairs, leaves the toolbar flags as mapped, and keeps VarExp
                        // without a suffix.
                        dest.ChartMode = "History";
                        XAxisObj xAxis = new XAxisObj();
                        xAxis.Type = "XAxis";
                        xAxis.Title = src.DatetimeAxis.Header;
                        xAxis.Position = "Center";
                        xAxis.TimeFormat = src.DatetimeAxis.DateFormat.ToString();
                        xAxis.AngleValue = src.DatetimeAxis.LabelRotationAngle;
                        xAxis.GridShow = src.DatetimeAxis.IsShowGridLines;
                        xAxis.LineShow = src.DatetimeAxis.IsVisible;
                        dest.XAxis = xAxis;
                        YAxisObj yAxis = new YAxisObj();
                        yAxis.Type = "YAxis";
                        yAxis.Title = src.NumericalAxis.Header;
                        yAxis.Position = "middle";
                        yAxis.GridShow = src.NumericalAxis.IsShowGridLines;
                        yAxis.LineShow = src.NumericalAxis.IsVisible;
                        yAxis.MinValue = src.NumericalAxis.Minimum;
                        yAxis.MaxValue = src.NumericalAxis.Maximum;
                        yAxis.UnitValue = src.NumericalAxis.Interval;
                        dest.YAxis = yAxis;
                        List<SerialObj> serials = new List<SerialObj>();
                        int i = 0;
                        foreach (Charts.Series.HMISeries item in src.SeriesCollection)
                        {
                            SerialObj sea = new SerialObj();
                            sea.Show = item.IsVisible;
                            sea.Name = item.Name;
                            // No ".Value" is added here, so history Express and ExpressLook start
                            // equal.
                            sea.Express = item.VarExp;
                            sea.Type = "line";
                            sea.Color = item.Interior.ToString();
                            sea.Index = i++;
                            sea.uid = Guid.NewGuid().ToString();
                            sea.ExpressLook = item.VarExp;
                            serials.Add(sea);
                        }
                        dest.Serials = serials;
                    });
                });
                var autoMapper = config.CreateMapper();
                return autoMapper.Map<WebTrendChart>(instance);
            }

        }

        #region Functions
        /// <summary>
        /// None of the methods in this region read or write the chart's properties; their bodies
        /// are empty.
        /// </summary>
        public void DeletevalueAll()
        {

        }
        public void ExportRealData(string seriesName)
        {

        }

        public void HiddenSeries(string seriesName)
        {
            
        }

        [ScriptVisible("ScriptDes_WebHMIElement_RemoveAllLimitLine", "ScriptDes_WebHMIElement_RemoveAllLimitLine1")]
        public void RemoveAllLimitLine()
        {}

        [ScriptVisible("ScriptDes_WebHMIElement_Save", "ScriptDes_WebHMIElement_Save1")]
        public void Save()
        {}
        public void SetSeriesVariablePath(string pathList)
        {

        }

        public void SetTimeRangeWithRefresh(int rangeH, int rangeM, int rangeS, int refreshH, int refreshM, int refreshS)
        {

        }

        public void StartTimer()
        {

        }

        public void StopTimer()
        {

        }

        public void VisiableSeries(string seriesName)
        {

        }

        [ScriptVisible("ScriptDes_WebHMIElement_Export", "ScriptDes_WebHMIElement_Export1")]
        public void Export()
        {

        }

        public void Export(string seriesName)
        {

        }

        public void FindAnimation(string name)
        {

        }

        public void FirstAction()
        {

        }

        public void GetDataTable(string seriesName)
        {

        }

        public void LastAction()
        {

        }

        public void NextAction()
        {

        }

        public void PreAction()
        {

        }

        public void QueryEndTime(DateTime dt)
        {

        }

        public void QueryHistoryDate()
        {

        }
        public void QueryHistoryDate(DateTime startTime, DateTime endTime, int inveralTime, int index)
        {

        }

        public void QueryInveral(int inveral)
        {

        }

        public void QueryStartTime(DateTime dt)
        {

        }

        public void QueryUnit(int index)
        {

        }
        #endregion

        /// <summary>
        /// Web form of the time axis; Type and Position are fixed strings set by the mapping, and
        /// TimeFormat holds the desktop date format as text.
        /// </summary>
        public class XAxisObj
        {
            public string Type { get; set; }
            public string Title { get; set; }
            public string Position { get; set; }
            public string TimeFormat { get; set; }
            public double AngleValue { get; set; }
            public Boolean LineShow { get; set; }
            public Boolean GridShow { get; set; }
        }

        /// <summary>
        /// Web form of the value axis; MinValue, MaxValue and UnitValue map to the desktop axis
        /// Minimum, Maximum and Interval.
        /// </summary>
        public class YAxisObj
        {
            public string Type { get; set; }
            public string Title { get; set; }
            public string Position { get; set; }
            public Boolean LineShow { get; set; }
            public Boolean GridShow { get; set; }
            public double MaxValue { get; set; }
            [DefaultValue(true)]
            public double MinValue { get; set; }
            public double UnitValue { get; set; }
        }

        /// <summary>
        /// Web form of one series. Express is the binding expression the reverse conversions use
        /// after trimming a trailing ".Value"; ExpressLook holds the bare expression from the
        /// mapping and is not read on the way back. Index is the position in the desktop collection
        /// and uid a fresh Guid string.
        /// </summary>
        public class SerialObj
        {
            public Boolean Show { get; set; }
            public string Name { get; set; }
            public string Express { get; set; }
            public string Type { get; set; }
            public string Color { get; set; }
            public int Index { get; set; }
            public string uid { get; set; }
            public string ExpressLook { get; set; }
        }

        /// <summary>
        /// Builds the desktop chart for this element. A history chart is created and given the base
        /// attributes first; if ChartMode is not "History", that object is dropped and
        /// ConvertToRealTimeChart's result is returned instead.
        /// </summary>
        public HMI.Core.HMI.Core.HMIElement ConvertToHMIElement()
        {
            Charts.HtLineChart.HMIHtLineChart chart = new Charts.HtLineChart.HMIHtLineChart();
            SetHMIElementAttrs(chart);
            //只适用于实时趋势图的转换
            if(this.ChartMode != "History")
                return this.ConvertToRealTimeChart();
            chart.Header = this.Caption;
            if (this.Legend == true)
                chart.IsShowLegend = true;
            else
                chart.IsShowLegend = false;

            // Chart-level colours are assigned only when the string is non-empty, so the desktop
            // chart keeps its own default otherwise; series colours below are parsed without that
            // check.
            if (string.IsNullOrEmpty(this.BackGroundColor) == false)
            {
                chart.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.BackGroundColor));
            }


            if (this.ResLineMaxShow == true && this.ResLineMinShow == true)
            {
                chart.IsShowMaxMinLine = true;
            }
            else
            {
                chart.IsShowMaxMinLine = false;
            }
            if (!string.IsNullOrEmpty(this.ResLineMaxColor))
            {
                chart.MaxLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMaxColor));
            }
            if (!string.IsNullOrEmpty(this.ResLineMinColor))
            {
                // ResLineMinColor goes to MaxMinLineColor, the same pairing the mapping used.
                chart.MaxMinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMinColor));
            }
            chart.MaxLineVarExp = this.ResLineMaxValue;
            chart.MinLineVarExp = this.ResLineMinValue;

            

            if (Serials != null)
            {
                foreach (var ser in Serials)
                {
                    //由于传下来的值会自带".value"，而历史趋势图不需要
                    if (ser.Express != null && ser.Express.Contains(".Value"))
                    {
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(".Value$");
                        ser.Express = r.Replace(ser.Express, "", 1);
                    }

                    // Only "area" gets a spline series; "line", "column" and any other value, null
                    // included, get the history line series type.
                    switch (ser.Type)
                    {
                        case "line":
                            Charts.HtLineChart.HMIHtLineChartSeries series = new Charts.HtLineChart.HMIHtLineChartSeries();
                            series.IsVisible = ser.Show;
                            series.Name = ser.Name;
                            series.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            series.VarExp = ser.Express;
                            chart.SeriesCollection.Add(series);
                            break;
                        case "area":
                            Charts.Series.HMISplineSeries splineSeries = new Charts.Series.HMISplineSeries();
                            splineSeries.IsVisible = ser.Show;
                            splineSeries.Name = ser.Name;
                            splineSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            splineSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(splineSeries);
                            break;
                        case "column":
                            Charts.HtLineChart.HMIHtLineChartSeries columnSeries = new Charts.HtLineChart.HMIHtLineChartSeries();
                            columnSeries.IsVisible = ser.Show;
                            columnSeries.Name = ser.Name;
                            columnSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            columnSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(columnSeries);
                            break;
                        default:
                            Charts.HtLineChart.HMIHtLineChartSeries defaultSeries = new Charts.HtLineChart.HMIHtLineChartSeries();
                            defaultSeries.IsVisible = ser.Show;
                            defaultSeries.Name = ser.Name;
                            defaultSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            defaultSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(defaultSeries);
                            break;
                    }

                }
            }
            

            // XAxis and YAxis are dereferenced here without a guard; the date format text is
            // turned back into the axis format by RetrieveDateTimeFormat.
            chart.DatetimeAxis.IsVisible = this.XAxis.LineShow;
            chart.DatetimeAxis.IsShowGridLines = this.XAxis.GridShow;
            chart.DatetimeAxis.DateFormat = CommonDataTransHelper.RetrieveDateTimeFormat(this.XAxis.TimeFormat);
            chart.DatetimeAxis.Header = this.XAxis.Title;
            chart.DatetimeAxis.LabelRotationAngle = this.XAxis.AngleValue;

            chart.NumericalAxis.IsVisible = this.YAxis.LineShow;
            chart.NumericalAxis.IsShowGridLines = this.YAxis.GridShow;
            chart.NumericalAxis.Minimum = this.YAxis.MinValue;
            chart.NumericalAxis.Maximum = this.YAxis.MaxValue;
            chart.NumericalAxis.Interval = this.YAxis.UnitValue;
            chart.NumericalAxis.Header = this.YAxis.Title;

            return chart;
        }


        /// <summary>
        /// Builds the realtime desktop chart; it is public and is also reached from
        /// ConvertToHMIElement for any non-history mode. Unlike the history path it also carries
        /// RefreshInterval and IsValChange across.
        /// </summary>
        public HMI.Core.HMI.Core.HMIElement ConvertToRealTimeChart()
        {
            var chart = new Charts.HMIRtLineChart();
            SetHMIElementAttrs(chart);
            chart.Header = this.Caption;
            // The int seconds value goes through CommonDataTransHelper.RetrieveTimeSpan to become
            // RefreshTime.
            chart.RefreshTime = CommonDataTransHelper.RetrieveTimeSpan(this.RefreshInterval);
            if (this.Legend == true)
                chart.IsShowLegend = true;
            else
                chart.IsShowLegend = false;
            chart.ChangeDataUpdate = this.IsValChange;

            if (string.IsNullOrEmpty(this.BackGroundColor) == false)
            {
                chart.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.BackGroundColor));
            }

            if (this.ResLineMaxShow == true && this.ResLineMinShow == true)
            {
                chart.IsShowMaxMinLine = true;
            }
            else
            {
                chart.IsShowMaxMinLine = false;
            }
            if (!string.IsNullOrEmpty(this.ResLineMaxColor))
            {
                chart.MaxLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMaxColor));
            }
            if (!string.IsNullOrEmpty(this.ResLineMinColor))
            {
                chart.MaxMinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMinColor));
            }
            chart.MaxLineVarExp = this.ResLineMaxValue;
            chart.MinLineVarExp = this.ResLineMinValue;

            if (Serials != null)
            {
                foreach (var ser in Serials)
                {
                    //由于传下来的值会自带".value"，而historyLine不需要
                    if (ser.Express != null && ser.Express.Contains(".Value"))
                    {
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(".Value$");
                        ser.Express = r.Replace(ser.Express, "", 1);
                    }
                    // "area" becomes a spline series; every other Type, null included, becomes a
                    // fast-line expression series.
                    switch (ser.Type)
                    {
                        case "line":
                            Charts.Series.HMIFastLineExpressionSeries series = new Charts.Series.HMIFastLineExpressionSeries();
                            series.IsVisible = ser.Show;
                            series.Name = ser.Name;
                            series.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            series.VarExp = ser.Express;
                            chart.SeriesCollection.Add(series);
                            break;
                        case "area":
                            Charts.Series.HMISplineSeries splineSeries = new Charts.Series.HMISplineSeries();
                            splineSeries.IsVisible = ser.Show;
                            splineSeries.Name = ser.Name;
                            splineSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            splineSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(splineSeries);
                            break;
                        case "column":
                            Charts.Series.HMIFastLineExpressionSeries columnSeries = new Charts.Series.HMIFastLineExpressionSeries();
                            columnSeries.IsVisible = ser.Show;
                            columnSeries.Name = ser.Name;
                            columnSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            columnSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(columnSeries);
                            break;
                        default:
                            Charts.Series.HMIFastLineExpressionSeries defaultSeries = new Charts.Series.HMIFastLineExpressionSeries();
                            defaultSeries.IsVisible = ser.Show;
                            defaultSeries.Name = ser.Name;
                            defaultSeries.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ser.Color));
                            defaultSeries.VarExp = ser.Express;
                            chart.SeriesCollection.Add(defaultSeries);
                            break;
                    }
                }
                
            }
            

            // Axis settings are copied the same way as in the history conversion.
            chart.DatetimeAxis.IsVisible = this.XAxis.LineShow;
            chart.DatetimeAxis.IsShowGridLines = this.XAxis.GridShow;
            chart.DatetimeAxis.DateFormat = CommonDataTransHelper.RetrieveDateTimeFormat(this.XAxis.TimeFormat);
            chart.DatetimeAxis.Header = this.XAxis.Title;
            chart.DatetimeAxis.LabelRotationAngle = this.XAxis.AngleValue;

            chart.NumericalAxis.IsVisible = this.YAxis.LineShow;
            chart.NumericalAxis.IsShowGridLines = this.YAxis.GridShow;
            chart.NumericalAxis.Minimum = this.YAxis.MinValue;
            chart.NumericalAxis.Maximum = this.YAxis.MaxValue;
            chart.NumericalAxis.Interval = this.YAxis.UnitValue;
            chart.NumericalAxis.Header = this.YAxis.Title;

            return chart;
        }




    }


}
