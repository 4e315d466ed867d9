/*
 * Converts a desktop chart element (HMIExtensionChart) to a flat web-side description with colour
 * strings, axis objects and series records, and converts that description back.
 * CreateMapperInstance uses AutoMapper member rules for the plain properties. An AfterMap step
 * then rebuilds both axis objects and the series list from the source's axis configs and
 * SeriesList, and it runs after those rules, so it can switch on the already mapped axis type
 * string. ConvertToHMIElement goes the other way: it builds a new chart and creates typed axis
 * models chosen by that string. TimeFormat, the vertical range and unit, and series Index and uid
 * are written only by the mapping and are not read back.
 */
using System;
using System.Collections.Generic;

using LantaDex.HMI.WebDesigner.WebHMI.Base;
using LantaDex.HMI.Charts;
using LantaDex.ChartsComponent;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using System.Windows.Media;
using LantaDex.HMI.WebDesigner.Helpers;
using System.ComponentModel;
using System.Data;

using AutoMapper;
using System.Reflection;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebCustomChart : WebHMIElement
    {
        [DefaultValue(true)]
        public bool Legend { get; set; } = true;

        /// <summary>
        /// The default is a CSS rgba colour with alpha 0, so the background is fully transparent.
        /// The mapping overwrites it with the stringifyToRGBA form of the source brush colour.
        /// </summary>
        [DefaultValue("rgba(255,255,255,0)")]
        public string BackGroundColor { get; set; } = "rgba(255,255,255,0)";
        public string Caption { get; set; }
        /// <summary>
        /// Only "String", "DateTime" and "Double" match the axis switches. Any other value leaves
        /// the horizontal axis object empty when mapping, and ConvertToHMIElement then assigns no
        /// horizontal AxisConfig.
        /// </summary>
        [DefaultValue("DateTime")]
        public string HorizontalAxisType { get; set; } = "DateTime";
        public string VerticalAxisType { get; set; } = "Double";

        /// <summary>
        /// When mapping, both show flags come from the single IsShowMaxMinLine flag, while the two
        /// line colours come from separate brushes.
        /// </summary>
        [DefaultValue(false)]
        public bool ResLineMaxShow { get; set; } = false;
        [DefaultValue(90)]
        public Double ResLineMaxValue { get; set; } = 90.00;
        /// <summary>
        /// Colour strings here and in ResLineMinColor are passed to parseColor on conversion. After
        /// mapping they hold stringifyToRGBA output instead of these hex defaults.
        /// </summary>
        [DefaultValue("#FF0000")]
        public String ResLineMaxColor { get; set; } = "#FF0000";
        [DefaultValue(false)]
        public bool ResLineMinShow { get; set; } = false;
        [DefaultValue(10)]
        public Double ResLineMinValue { get; set; } = 10.00;
        [DefaultValue("#0000FF")]
        public String ResLineMinColor { get; set; } = "#0000FF";



        /// <summary>
        /// This stays unassigned by the mapping when the source chart has no series.
        /// ConvertToHMIElement treats null and empty alike and adds no series.
        /// </summary>
        public List<CustomSerial> Serieses { get; set; }
        public XAxisObj HorizontalAxis { get; set; }
        public YAxisObj VerticalAxis { get; set; }
        /// <summary>
        /// For every supported type, the mapping sets Position to "center". It fills TimeFormat
        /// only for DateTime axes.
        /// </summary>
        public class XAxisObj
        {
            public string TimeFormat { get; set; }
            public string type { get; set; }
            public string Title { get; set; }
            public string Position { get; set; }
            public bool LineShow { get; set; }
            public bool GridShow { get; set; }
        }

        /// <summary>
        /// The mapping fills this only for a Double vertical axis. ConvertToHMIElement reads back
        /// just Title, LineShow and GridShow.
        /// </summary>
        public class YAxisObj
        {
            public string type { get; set; }
            public string Title { get; set; }
            public string Position { get; set; }
            public bool LineShow { get; set; }
            public bool GridShow { get; set; }
            public double MaxValue { get; set; }
            [DefaultValue(0)]
            public double MinValue { get; set; } = 0;
            public double UnitValue { get; set; }
        }
        /// <summary>
        /// A new MapperConfiguration is built on every call. At run time the instance must be an
        /// HMIExtensionChart, the only source type configured here.
        /// </summary>
        public static WebCustomChart CreateMapperInstance(object instance)
        {
            var _config = new MapperConfiguration(cfg =>
            {
                // Fields are excluded, so only properties take part in member mapping.
                cfg.ShouldMapField = (FieldInfo field) => false;
                // HorizontalAxis is skipped because AfterMap builds both axis objects itself.
                // Events and Animations are left unmapped by this method.
                cfg.CreateMap<HMIExtensionChart, WebCustomChart>()
                .ForMember(p => p.HorizontalAxis, opt => opt.Ignore())
                    .ForMember(p => p.HorizontalAxis, opt => opt.Ignore())
                    .ForMember(p => p.Events, opt => opt.Ignore())
                    .ForMember(p => p.Animations, opt => opt.Ignore())
                    .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.ChartHeader))
                    .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.Background.ToString()))))
                    .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                    .ForMember(d => d.HorizontalAxisType, opt => opt.MapFrom(src => src.XAxisType.Axis))
                    .ForMember(d => d.VerticalAxisType, opt => opt.MapFrom(src => src.YAxisType.Axis))
                    .ForMember(d => d.ResLineMaxShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMinShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                    .ForMember(d => d.ResLineMaxColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.MaxMinLineColor.ToString()))))
                    .ForMember(d => d.ResLineMinColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.MinLineColor.ToString()))))
                    .AfterMap((src, dest) =>
                    {
                        // Both axes start as empty objects, so they are not null after mapping
                        // even when the axis type matches no case below.
                        dest.HorizontalAxis = new XAxisObj();
                        dest.VerticalAxis = new YAxisObj();
                        switch (dest.HorizontalAxisType)
                        {
                            case "String":
                                // The explicit cast throws InvalidCastException if AxisConfig is
                                // not the model matching the axis type. The same holds in the
                                // DateTime and Double cases.
                                var tmpxAxisCategoryModel = (CategoryAxisModel)src.XAxisType.AxisConfig;
                                // LineShow is false only when the text of ExtendVisibility is
                                // exactly "Hidden"; any other visibility value counts as shown.
                                dest.HorizontalAxis = new XAxisObj
                                {
                                    type = dest.HorizontalAxisType,
                                    Title = tmpxAxisCategoryModel.ExtendHeader,
                                    Position = "center",
                                    LineShow = tmpxAxisCategoryModel.ExtendVisibility.ToString() == "Hidden" ? false : true,
                                    GridShow = tmpxAxisCategoryModel.IsShowChartGridLine,
                                };
                                break;
                            case "DateTime":
                                var tmpxAxisTimeModel = (DateTimeAxisModel)src.XAxisType.AxisConfig;
                                dest.HorizontalAxis = new XAxisObj
                                {
                                    type = dest.HorizontalAxisType,
                                    Title = tmpxAxisTimeModel.ExtendHeader,
                                    Position = "center",
                                    LineShow = tmpxAxisTimeModel.ExtendVisibility.ToString() == "Hidden" ? false : true,
                                    GridShow = tmpxAxisTimeModel.IsShowChartGridLine,
                                };
                                // Only the exact label format "yyyy/MM/dd HH:mm:ss" becomes
                                // "FullDateTime". A null format or any other one, for example
                                // "HH:mm:ss", falls back to "DateTime".
                                if (tmpxAxisTimeModel.ExtendLabelFormat != null && tmpxAxisTimeModel.ExtendLabelFormat == "yyyy/MM/dd HH:mm:ss")
                                {
                                    dest.HorizontalAxis.TimeFormat = "FullDateTime";
                                }
                                else
                                {
                                    dest.HorizontalAxis.TimeFormat = "DateTime";
                                }
                                break;
                            case "Double":
                                var tmpxAxisNumberModel = (NumericalAxisModel)src.XAxisType.AxisConfig;
                                dest.HorizontalAxis = new XAxisObj
                                {
                                    type = dest.HorizontalAxisType,
                                    Title = tmpxAxisNumberModel.ExtendHeader,
                                    Position = "center",
                                    LineShow = tmpxAxisNumberModel.ExtendVisibility.ToString() == "Hidden" ? false : true,
                                    GridShow = tmpxAxisNumberModel.IsShowChartGridLine,
                                };
                                break;
                        }

                        // The Y axis is filled only when its type is Double. Otherwise
                        // VerticalAxis stays an empty YAxisObj with MaxValue 0 and MinValue 0.
                        if (src.YAxisType != null)
                        {
                            dest.VerticalAxis = new YAxisObj();
                            if (src.YAxisType.Axis == ChartValueType.Double)
                            {
                                var tmpyAxisModel = ((NumericalAxisModel)src.YAxisType.AxisConfig);
                                dest.VerticalAxis.type = dest.VerticalAxisType;
                                dest.VerticalAxis.GridShow = tmpyAxisModel.IsShowChartGridLine;
                                dest.VerticalAxis.LineShow = tmpyAxisModel.ExtendVisibility.ToString() == "Hidden" ? false : true;
                                // The range and step are fixed at 100, 0 and 10 rather than read
                                // from tmpyAxisModel.
                                dest.VerticalAxis.MaxValue = 100;
                                dest.VerticalAxis.MinValue = 0;
                                dest.VerticalAxis.Title = tmpyAxisModel.ExtendHeader;
                                dest.VerticalAxis.UnitValue = 10;
                            }
                        }

                        // When the source has no series, Serieses is not assigned here.
                        if (src.SeriesList.Count > 0)
                        {
                            List<CustomSerial> seriesList = new List<CustomSerial>();
                            int sIndex = 0;
                            foreach (var item in src.SeriesList)
                            {
                                CustomSerial temp = new CustomSerial();
                                temp.Name = item.Name;
                                // The series colour follows the same path as the chart colours:
                                // the text of the Interior brush goes through parseColor to an
                                // rgba string.
                                temp.Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(item.Interior.ToString()));
                                temp.Type = item.SeriesType.ToString();
                                temp.Show = item.IsVisible;
                                // Index follows source order from 0; for example, three series get
                                // 0, 1 and 2.
                                temp.Index = sIndex++;
                                // A fresh lowercase GUID is made on each mapping, so the same
                                // series gets a different uid every time the chart is mapped.
                                temp.uid = Guid.NewGuid().ToString().ToLower();
                                seriesList.Add(temp);
                            }
                            dest.Serieses = seriesList;
                        }
                    })
                    ;
            });
            IMapper imapper = _config.CreateMapper();
            return imapper.Map<WebCustomChart>(instance);
        }
        /// <summary>
        /// Both axis objects are read without null checks. HorizontalAxis must be set whenever
        /// HorizontalAxisType is one of the three supported values, and VerticalAxis must always be
        /// set.
        /// </summary>
        public HMIExtensionChart ConvertToHMIElement()
        {

            HMIExtensionChart chart = new HMIExtensionChart();
            //加载公用属性
            this.SetHMIElementAttrs(chart);
            // A null or empty colour leaves the new chart's background as the constructor created
            // it.
            if (!(string.IsNullOrEmpty(this.BackGroundColor)))
                chart.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.BackGroundColor));
            chart.IsShowLegend = this.Legend;
            chart.ChartHeader = this.Caption;
            // The line is shown only when both flags are true. For example, Max true and Min false
            // gives a chart with the lines hidden, even though the mapping had set both flags from
            // one value.
            chart.IsShowMaxMinLine = this.ResLineMaxShow && this.ResLineMinShow;
            chart.MaxMinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMaxColor));
            chart.MinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(this.ResLineMinColor));
            // parseAxisType turns the strings back into the chart's axis type, but the switch
            // below still compares the raw string.
            chart.XAxisType.Axis = CommonDataTransHelper.parseAxisType(this.HorizontalAxisType);
            chart.YAxisType.Axis = CommonDataTransHelper.parseAxisType(this.VerticalAxisType);

            // LineShow true gives Visible and false gives Hidden, the inverse of the "Hidden"
            // check in the mapping.
            switch (this.HorizontalAxisType)
            {
                case "String":
                    CategoryAxisModel xAxisCategoryModel = new CategoryAxisModel();
                    xAxisCategoryModel.ExtendHeader = this.HorizontalAxis.Title;
                    xAxisCategoryModel.ExtendVisibility = this.HorizontalAxis.LineShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                    xAxisCategoryModel.IsShowChartGridLine = this.HorizontalAxis.GridShow;
                    chart.XAxisType.AxisConfig = xAxisCategoryModel;
                    break;
                case "DateTime":
                    DateTimeAxisModel xAxisTimeModel = new DateTimeAxisModel();
                    xAxisTimeModel.ExtendHeader = this.HorizontalAxis.Title;
                    xAxisTimeModel.ExtendVisibility = this.HorizontalAxis.LineShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                    xAxisTimeModel.IsShowChartGridLine = this.HorizontalAxis.GridShow;
                    chart.XAxisType.AxisConfig = xAxisTimeModel;
                    break;
                case "Double":
                    NumericalAxisModel xAxisNumberModel = new NumericalAxisModel();
                    xAxisNumberModel.ExtendHeader = this.HorizontalAxis.Title;
                    xAxisNumberModel.ExtendVisibility = this.HorizontalAxis.LineShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                    xAxisNumberModel.IsShowChartGridLine = this.HorizontalAxis.GridShow;
                    chart.XAxisType.AxisConfig = xAxisNumberModel;
                    break;
            }

            // The vertical axis is always written as a NumericalAxisModel, whatever
            // VerticalAxisType holds.
            NumericalAxisModel yAxisModel = new NumericalAxisModel();
            yAxisModel.ExtendHeader = this.VerticalAxis.Title;
            yAxisModel.ExtendVisibility = this.VerticalAxis.LineShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            yAxisModel.IsShowChartGridLine = this.VerticalAxis.GridShow;
            chart.YAxisType.AxisConfig = yAxisModel;

            // Series keep their list order, and Index and uid are dropped. RetrieveSeriesType
            // turns the Type string, which the mapping took from SeriesType.ToString(), back into
            // a series type.
            if (this.Serieses != null && this.Serieses.Count > 0)
            {
                List<SeriesModel> hmiSeries = new List<SeriesModel>();
                foreach (var item in this.Serieses)
                {
                    SeriesModel temp = new SeriesModel();
                    temp.Name = item.Name;
                    temp.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(item.Color));
                    temp.SeriesType = CommonDataTransHelper.RetrieveSeriesType(item.Type);
                    temp.IsVisible = item.Show;
                    hmiSeries.Add(temp);
                }
                // The series are appended after anything the new chart's SeriesList already holds.
                chart.SeriesList.AddRange(hmiSeries);
            }
            return chart;
        }


        /// <summary>
        /// 自定义X轴项目名称
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_CustomAxisLabel")]
        public void CustomAxisLabel(int index, string cnames)
        {

        }
        /// <summary>
        /// 历史值（通道复合）
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_HistorySeries")]
        public void HistorySeries(int seriesno, DateTime startTime, DateTime endTime, long intervalTime, string intervalUnit, string variablePath)
        {

        }
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_HistorySortXYSeries")]
        public void HistorySortXYSeries(int seriesno, DateTime startTime, DateTime endTime, long intervalTime, string intervalUnit, string variableXPaths, string variableYPaths)
        {

        }
        /// <summary>
        /// 历史值(XY历史趋势图)
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_HistoryXYSeries")]
        public void HistoryXYSeries(int seriesno, DateTime startTime, DateTime endTime, long intervalTime, string intervalUnit, string variableXPaths, string variableYPaths)
        {

        }
        /// <summary>
        /// 相对时间趋势(通道复合)
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_RelTimeSeries")]
        public void RelTimeSeries(int seriesno, string variablePaths)
        {

        }
        /// <summary>
        /// 相对时间趋势XY图
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_RelTimeXySeries")]
        public void RelTimeXYSeries(int seriesno, string variableXPaths, string variableYPaths)
        {

        }
        /// <summary>
        /// 设置实时趋势中的刷新周期
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_SetPeroidRefreshTime")]
        public void SetPeroidRefreshTime(int ms)
        {

        }
        /// <summary>
        /// 设置实时趋势的时间范围
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_SetPeroidTimeRange")]
        public void SetPeroidTimeRange(long ms)
        {

        }
        /// <summary>
        /// 设置变量记录组名
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_SetVarRecordRulerName1")]
        public void SetVarRecordRulerName(string ruleName)
        {

        }

        [DIAView.Common.Script.ScriptVisibleAttribute("StartLoadSeries")]
        public void StartSeries()
        {

        }

        [DIAView.Common.Script.ScriptVisibleAttribute("StopLoadSeries")]
        public void StopSeries()
        {

        }

        /// <summary>
        /// 直接设置数据表
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMISsC_DataTableDataLoad")]
        public void DataTableDataLoad(DataTable table, int seriesIndex, int xbindingIndex, int ybindingIndex)
        {

        }
        /// <summary>
        /// 删除全部的数据
        /// </summary>
        [DIAView.Common.Script.ScriptVisibleAttribute("Script_HMIRtLineChart_DeletevalueAll")]
        public void DeletevalueAll()
        {

        }
    }
    /// <summary>
    /// Each instance is one chart series, filled by CreateMapperInstance and read back by
    /// ConvertToHMIElement. Show mirrors IsVisible, and Color holds an rgba string.
    /// </summary>
    public class CustomSerial
    {
        public bool Show { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public int Index { get; set; }
        public string uid { get; set; }
        public string Color { get; set; }
    }

}
