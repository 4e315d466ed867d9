/*
 * Converts an XY chart between the desktop element HMIRtXyChart and a flat web-designer form made
 * of scalar properties, two series lists and two axis objects. CreateMapperInstance builds a fresh
 * AutoMapper configuration on every call, renames and converts the scalar properties, then splits
 * the source series collection into RealSeries and HisSeries and copies the numeric axes in an
 * AfterMap step. ConvertToHMIElement goes the other way: it fills a new chart from these
 * properties, rebuilds its series and turns each ValueChange string back into an enum through
 * RetrieveChangedDataUpdateType. The two directions are not exact inverses; the max/min line
 * flags, colours and some series types collapse on the way back.
 */
using AutoMapper;
using LantaDex.HMI.Charts;
using LantaDex.HMI.WebDesigner.Helpers;
using System.Collections.Generic;
using System.ComponentModel;

namespace LantaDex.HMI.WebDesigner.WebHMI
{
    /// <summary>
    /// DefaultValue attributes only describe the default to tools that read them; the property
    /// initializers are what actually set these values on a new instance, so keep the two in step
    /// when changing a default.
    /// </summary>
    public class WebXYChart : WebHMIElement
    {

        [DefaultValue(true)]
        public bool Legend { get; set; } = true;

        [DefaultValue("rgba(255,255,255,0)")]
        public string BackGroundColor { get; set; } = "rgba(255,255,255,0)";

        public string Caption { get; set; }

        /// <summary>
        /// Number of data points the chart keeps; filled from DataSize on import and written back
        /// to DataSize on export.
        /// </summary>
        [DefaultValue(20)]
        public int RefreshNumber { get; set; } = 20;
        /// <summary>
        /// Refresh period in whole seconds, filled from RefreshTime.TotalSeconds and turned back
        /// into a TimeSpan by CommonDataTransHelper.RetrieveTimeSpan in ConvertToHMIElement.
        /// </summary>
        public int RefreshInterval { get; set; } = 5;

        [DefaultValue(true)]
        public bool IsRun { get; set; } = true;

        /// <summary>
        /// Both show flags are filled from the single source flag IsShowMaxMinLine, so on import
        /// they are always equal.
        /// </summary>
        [DefaultValue(false)]
        public bool ResLineMaxShow { get; set; } = false;

        [DefaultValue(false)]
        public bool ResLineMinShow { get; set; } = false;

        /// <summary>
        /// ConvertToHMIElement does not write these two values back to the chart.
        /// </summary>
        [DefaultValue(90)]
        public double ResLineMaxValue { get; set; } = 90;
        [DefaultValue(10)]
        public double ResLineMinValue { get; set; } = 10;

        /// <summary>
        /// Only the max colour is written back, as MaxMinLineColor; ResLineMinColor is not read by
        /// ConvertToHMIElement.
        /// </summary>
        [DefaultValue("#FF0000")]
        public string ResLineMaxColor { get; set; } = "#FF0000";

        [DefaultValue("#0000FF")]
        public string ResLineMinColor { get; set; } = "#0000FF";

        /// <summary>
        /// None of the toolbar and paging button flags below are set by the AfterMap step or read
        /// by ConvertToHMIElement.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowBtnExport { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowBtnXYClear { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowBtnXYRelConfig { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowBtnXYStop { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowPageBtnFirst { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowPageBtnBackward { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowPageBtnForward { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowPageBtnLast { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowHtBtnXYQuery { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowHtBtnXYConfig { get; set; } = true;

        [DefaultValue(true)]
        public bool IsShowBtnFixedYAxis { get; set; } = true;

        [DefaultValue(false)]
        public bool XAxisCheck { get; set; } = false;

        [DefaultValue(false)]
        public bool YAxisCheck { get; set; } = false;

        /// <summary>
        /// Rebuilt from scratch on every import; may be null on export, in which case no historical
        /// series are added.
        /// </summary>
        public List<HisSerie> HisSeries { get; set; }
        public List<RealSerie> RealSeries { get; set; }

        [DefaultValue(false)]
        public bool IsMaxValueChanged { get; set; } = false;

        /// <summary>
        /// Ignored by AutoMapper and set in AfterMap only when the source chart has a numeric X
        /// axis, otherwise it stays null.
        /// </summary>
        public XAxisObj XAxis { get; set; }

        public YAxisObj YAxis { get; set; }

        /// <summary>
        /// Map&lt;WebXYChart&gt;(object) resolves the map from the argument's runtime type, so
        /// instance has to be an HMIRtXyChart for the single map configured here to apply.
        /// </summary>
        public static WebXYChart CreateMapperInstance(object instance)
        {
            var configuration = new MapperConfiguration(cfg =>
            {
                // Turns off mapping of public fields so that only properties are copied.
                cfg.ShouldMapField = (p) => false;
                // Properties with explicit rules are renamed or converted: Header becomes Caption,
                // Background is parsed and re-emitted as an rgba string, TotalSeconds becomes
                // RefreshInterval, DataSize becomes RefreshNumber and IsShowMaxMinLine feeds both
                // show flags. Axes, events and animations are skipped and any other property is
                // left to AutoMapper's name matching.
                cfg.CreateMap<HMIRtXyChart, WebXYChart>()
                .ForMember(p => p.XAxis, opt => opt.Ignore())
                .ForMember(p => p.YAxis, opt => opt.Ignore())
                .ForMember(p => p.Events, opt => opt.Ignore())
                .ForMember(p => p.Animations, opt => opt.Ignore())
                .ForMember(d => d.Caption, opt => opt.MapFrom(src => src.Header))
                .ForMember(d => d.BackGroundColor, opt => opt.MapFrom(src => CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(src.Background.ToString()))))
                .ForMember(d => d.Legend, opt => opt.MapFrom(src => src.IsShowLegend))
                .ForMember(d => d.RefreshInterval, opt => opt.MapFrom(src => src.RefreshTime.TotalSeconds))
                .ForMember(d => d.ResLineMaxShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                .ForMember(d => d.ResLineMinShow, opt => opt.MapFrom(src => src.IsShowMaxMinLine))
                .ForMember(d => d.RefreshNumber, opt => opt.MapFrom(src => src.DataSize))
                .ForMember(d => d.IsMaxValueChanged, opt => opt.MapFrom(src => src.IsMaxValueChanged))
                .AfterMap((src, dest) =>
                {
                    // Both lists are replaced here, which discards anything name matching might
                    // have put into them.
                    dest.RealSeries = new List<RealSerie>();
                    dest.HisSeries = new List<HisSerie>();
                    // One counter is shared by both lists, so Index is the position among
                    // converted series in source order. For example, source [real line, historical
                    // spline, unknown type, real column] gives Real indices 0 and 2 and His index
                    // 1, because a skipped series uses up no index.
                    int i = 0;
                    foreach (var serie in src.SeriesCollection)
                    {
                        // Historical and real-time series are told apart only by the runtime type
                        // name starting with "HMIHt"; every other type goes down the real-time
                        // branch.
                        var type = serie.GetType().Name;
                        if (type.StartsWith("HMIHt"))
                        {
                            // Within each branch the series kind is chosen from the text of
                            // ChartSeriesType, not from the runtime type.
                            switch (serie.ChartSeriesType.ToString())
                            {
                                case "FastLine":
                                    // A historical FastLine whose exact type is
                                    // HMIHtXyFastLineSeries goes to HisSeries; any other FastLine
                                    // type in this branch goes to RealSeries instead.
                                    if (serie.GetType().Name == "HMIHtXyFastLineSeries")
                                    {
                                        var xySerie = (Charts.Series.HMIHtXyFastLineSeries)serie;
                                        // Historical series keep ExpressX/ExpressY equal to the
                                        // bare expression, like ExpressLookX/Y. Only
                                        // the Look values are read back in ConvertToHMIElement.
                                        dest.HisSeries.Add(new HisSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = xySerie.VarExp, ExpressLookY = xySerie.VarExpY, ExpressX = xySerie.VarExp, ExpressY = xySerie.VarExpY, Index = i++, Name = xySerie.Name, Show = xySerie.IsVisible, Type = "line", uid = System.Guid.NewGuid().ToString(), ValueChange = xySerie.ChangeDataUpdate.ToString() });
                                    }
                                    else
                                    {
                                        // The direct cast throws InvalidCastException if the
                                        // series is not an HMIXySeriesConfig; unlike the
                                        // historical case, ExpressX and ExpressY get the ".Value"
                                        // suffix.
                                        var configSerie = (Charts.Series.HMIXySeriesConfig)serie;
                                        dest.RealSeries.Add(new RealSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = configSerie.VarExp, ExpressLookY = configSerie.VarExpY, ExpressX = configSerie.VarExp + ".Value", ExpressY = configSerie.VarExpY + ".Value", Index = i++, Name = configSerie.Name, Show = configSerie.IsVisible, Type = "line", uid = System.Guid.NewGuid().ToString(), ValueChange = configSerie.ChangeDataUpdate.ToString() });
                                    }
                                    break;
                                case "Spline":
                                    // Assumes every historical series reporting Spline is an
                                    // HMIHtXySplineSeries; any other type makes this cast throw.
                                    var splineSerie = (Charts.Series.HMIHtXySplineSeries)serie;
                                    dest.HisSeries.Add(new HisSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = splineSerie.VarExp, ExpressLookY = splineSerie.VarExpY, ExpressX = splineSerie.VarExp, ExpressY = splineSerie.VarExpY, Index = i++, Name = splineSerie.Name, Show = splineSerie.IsVisible, Type = "spline", uid = System.Guid.NewGuid().ToString(), ValueChange = splineSerie.ChangeDataUpdate.ToString() });
                                    break;
                                case "Column":
                                    var columnSerie = (Charts.Series.HMIHtXyColumnSeries)serie;
                                    dest.HisSeries.Add(new HisSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = columnSerie.VarExp, ExpressLookY = columnSerie.VarExpY, ExpressX = columnSerie.VarExp, ExpressY = columnSerie.VarExpY, Index = i++, Name = columnSerie.Name, Show = columnSerie.IsVisible, Type = "column", uid = System.Guid.NewGuid().ToString(), ValueChange = columnSerie.ChangeDataUpdate.ToString() });
                                    break;
                                // Series of any other ChartSeriesType are dropped and do not
                                // advance the index.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Real-time series get ExpressX/ExpressY as the variable expression
                            // with ".Value" appended, while the Look values keep the bare
                            // expression.
                            switch (serie.ChartSeriesType.ToString())
                            {
                                case "FastLine":
                                    if (serie.GetType().Name == "HMIRtXyFastLineSeries")
                                    {
                                        var xySerie = (Charts.Series.HMIRtXyFastLineSeries)serie;
                                        // For example, VarExp "Tank1" gives ExpressLookX "Tank1"
                                        // and ExpressX "Tank1.Value"; a null VarExp gives ExpressX
                                        // ".Value".
                                        dest.RealSeries.Add(new RealSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = xySerie.VarExp, ExpressLookY = xySerie.VarExpY, ExpressX = xySerie.VarExp + ".Value", ExpressY = xySerie.VarExpY + ".Value", Index = i++, Name = xySerie.Name, Show = xySerie.IsVisible, Type = "line", uid = System.Guid.NewGuid().ToString(), ValueChange = xySerie.ChangeDataUpdate.ToString() });
                                    }
                                    else
                                    {
                                        var configSerie = (Charts.Series.HMIXySeriesConfig)serie;
                                        dest.RealSeries.Add(new RealSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = configSerie.VarExp, ExpressLookY = configSerie.VarExpY, ExpressX = configSerie.VarExp + ".Value", ExpressY = configSerie.VarExpY + ".Value", Index = i++, Name = configSerie.Name, Show = configSerie.IsVisible, Type = "line", uid = System.Guid.NewGuid().ToString(), ValueChange = configSerie.ChangeDataUpdate.ToString() });
                                    }
                                    break;
                                case "Spline":
                                    var xySplineSerie = (Charts.Series.HMIRtXySplineSeries)serie;
                                    dest.RealSeries.Add(new RealSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = xySplineSerie.VarExp, ExpressLookY = xySplineSerie.VarExpY, ExpressX = xySplineSerie.VarExp + ".Value", ExpressY = xySplineSerie.VarExpY + ".Value", Index = i++, Name = xySplineSerie.Name, Show = xySplineSerie.IsVisible, Type = "spline", uid = System.Guid.NewGuid().ToString(), ValueChange = xySplineSerie.ChangeDataUpdate.ToString() });
                                    break;
                                case "Column":
                                    var xyColumnSerie = (Charts.Series.HMIRtXyColumnSeries)serie;
                                    dest.RealSeries.Add(new RealSerie { Color = CommonDataTransHelper.stringifyToRGBA(CommonDataTransHelper.parseColor(serie.Interior.ToString())), ExpressLookX = xyColumnSerie.VarExp, ExpressLookY = xyColumnSerie.VarExpY, ExpressX = xyColumnSerie.VarExp + ".Value", ExpressY = xyColumnSerie.VarExpY + ".Value", Index = i++, Name = xyColumnSerie.Name, Show = xyColumnSerie.IsVisible, Type = "column", uid = System.Guid.NewGuid().ToString(), ValueChange = xyColumnSerie.ChangeDataUpdate.ToString() });
                                    break;
                                default:
                                    break;
                            }


                        }



                    }
                    // Position and Type are fixed labels, not taken from the source axis;
                    // ConvertToHMIElement never reads them back.
                    if (src.XyChartNumXAxis != null)
                        dest.XAxis = new XAxisObj()
                        {
                            Title = src.XyChartNumXAxis.Header,
                            Position = "center",
                            MinValue = src.XyChartNumXAxis.Minimum,
                            MaxValue = src.XyChartNumXAxis.Maximum,
                            GridShow = src.XyChartNumXAxis.IsShowGridLines,
                            LineShow = src.XyChartNumXAxis.IsVisible,
                            Type = "XAxis",
                        };
                    if (src.XyChartNumYAxis != null)
                        dest.YAxis = new YAxisObj()
                        {
                            Title = src.XyChartNumYAxis.Header,
                            Position = "middle",
                            MinValue = src.XyChartNumYAxis.Minimum,
                            MaxValue = src.XyChartNumYAxis.Maximum,
                            GridShow = src.XyChartNumYAxis.IsShowGridLines,
                            LineShow = src.XyChartNumYAxis.IsVisible,
                            Type = "YAxis",
                        };
                });
            });
            // The configuration and mapper are built again on every call to this method.
            return configuration.CreateMapper().Map<WebXYChart>(instance);
        }

        public HMIRtXyChart ConvertToHMIElement()
        {
            HMIRtXyChart retVal = new HMIRtXyChart();
            // The shared element attributes are applied first, so any assignment below to the same
            // property overrides what this helper set.
            this.SetHMIElementAttrs(retVal);

            // A null or empty colour leaves the new chart's own Background in place.
            if (!string.IsNullOrEmpty(BackGroundColor))
            {
                retVal.Background = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(BackGroundColor));
            }
            retVal.Header = Caption;
            retVal.IsShowLegend = Legend;
            retVal.RefreshTime = CommonDataTransHelper.RetrieveTimeSpan(RefreshInterval);
            // The chart has one flag for both lines, so it is on only when both web flags are
            // true; import sets both from that one flag, so an unchanged chart keeps its setting.
            retVal.IsShowMaxMinLine = ResLineMaxShow && ResLineMinShow;
            // The single line colour is taken from the max colour.
            retVal.MaxMinLineColor = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(ResLineMaxColor));
            retVal.DataSize = RefreshNumber;
            retVal.IsMaxValueChanged = IsMaxValueChanged;
            // Axis values are written into the axis object the new chart already holds; no axis is
            // created here.
            if (XAxis != null)
            {
                retVal.XyChartNumXAxis.Header = XAxis.Title;
                retVal.XyChartNumXAxis.Minimum = XAxis.MinValue;
                retVal.XyChartNumXAxis.Maximum = XAxis.MaxValue;
                retVal.XyChartNumXAxis.IsShowGridLines = XAxis.GridShow;
                retVal.XyChartNumXAxis.IsVisible = XAxis.LineShow;
            }
            if (YAxis != null)
            {
                retVal.XyChartNumYAxis.Header = YAxis.Title;
                retVal.XyChartNumYAxis.Minimum = YAxis.MinValue;
                retVal.XyChartNumYAxis.Maximum = YAxis.MaxValue;
                retVal.XyChartNumYAxis.IsShowGridLines = YAxis.GridShow;
                retVal.XyChartNumYAxis.IsVisible = YAxis.LineShow;
            }
            // The series are rebuilt into a new collection with all real-time entries first and
            // historical entries after them; Index is not read, so the original interleaving is
            // not restored.
            var coll = new Charts.Series.HMISeriesCollection();
            if (RealSeries != null)
            {
                foreach (var x in RealSeries)
                {
                    // The match is case-sensitive against "FastLine", "Spline" and "Column" and the
                    // mapped "line", "spline" and "column". Any other Type string adds no series.
                    switch (x.Type)
                    {
                        // Both the enum-style names and the lower-case names that the import
                        // produces are accepted.
                        case "FastLine":
                        case "line":
                            // Every real-time line comes back as HMIRtXyFastLineSeries, including
                            // ones imported from other series types through the HMIXySeriesConfig
                            // path.
                            Charts.Series.HMIRtXyFastLineSeries series = new Charts.Series.HMIRtXyFastLineSeries();
                            series.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            // The series are rebuilt from the Look expressions, so the ".Value"
                            // suffix added on import does not accumulate across round trips.
                            series.VarExp = x.ExpressLookX;
                            series.VarExpY = x.ExpressLookY;
                            series.Name = x.Name;
                            series.IsVisible = x.Show;
                            series.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series);
                            break;
                        case "Spline":
                        case "spline":
                            Charts.Series.HMIRtXySplineSeries series1 = new Charts.Series.HMIRtXySplineSeries();
                            series1.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            series1.VarExp = x.ExpressLookX;
                            series1.VarExpY = x.ExpressLookY;
                            series1.Name = x.Name;
                            series1.IsVisible = x.Show;
                            series1.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series1);
                            break;
                        case "Column":
                        case "column":
                            Charts.Series.HMIRtXyColumnSeries series2 = new Charts.Series.HMIRtXyColumnSeries();
                            series2.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            series2.VarExp = x.ExpressLookX;
                            series2.VarExpY = x.ExpressLookY;
                            series2.Name = x.Name;
                            series2.IsVisible = x.Show;
                            series2.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series2);
                            break;
                        default:
                            break;
                    }
                }
            }
            // Historical entries are rebuilt as the HMIHt series types, with the same Type
            // matching and field copying as the real-time loop above.
            if (HisSeries != null)
            {
                foreach (var x in HisSeries)
                {
                    switch (x.Type)
                    {
                        case "FastLine":
                        case "line":
                            Charts.Series.HMIHtXyFastLineSeries series = new Charts.Series.HMIHtXyFastLineSeries();
                            series.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            series.VarExp = x.ExpressLookX;
                            series.VarExpY = x.ExpressLookY;
                            series.Name = x.Name;
                            series.IsVisible = x.Show;
                            series.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series);
                            break;
                        case "Spline":
                        case "spline":
                            Charts.Series.HMIHtXySplineSeries series1 = new Charts.Series.HMIHtXySplineSeries();
                            series1.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            series1.VarExp = x.ExpressLookX;
                            series1.VarExpY = x.ExpressLookY;
                            series1.Name = x.Name;
                            series1.IsVisible = x.Show;
                            series1.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series1);
                            break;
                        case "Column":
                        case "column":
                            Charts.Series.HMIHtXyColumnSeries series2 = new Charts.Series.HMIHtXyColumnSeries();
                            series2.Interior = new System.Windows.Media.SolidColorBrush(CommonDataTransHelper.parseColor(x.Color));
                            series2.VarExp = x.ExpressLookX;
                            series2.VarExpY = x.ExpressLookY;
                            series2.Name = x.Name;
                            series2.IsVisible = x.Show;
                            series2.ChangeDataUpdate = RetrieveChangedDataUpdateType(x.ValueChange);
                            coll.Add(series2);
                            break;
                        default:
                            break;
                    }
                }
            }
            // The whole collection is replaced, so any series the new chart started with are
            // dropped.
            retVal.SeriesCollection = coll;
            return retVal;

        }
        /// <summary>
        /// Reverses the ChangeDataUpdate.ToString() done on import; the match is exact and
        /// case-sensitive.
        /// </summary>
        public Charts.Series.ChangedDataUpdateType RetrieveChangedDataUpdateType(string type)
        {
            switch (type)
            {
                case "None":
                    return Charts.Series.ChangedDataUpdateType.None;
                case "XValue":
                    return Charts.Series.ChangedDataUpdateType.XValue;
                case "YValue":
                    return Charts.Series.ChangedDataUpdateType.YValue;
                case "Auto":
                    return Charts.Series.ChangedDataUpdateType.Auto;
                // Null, empty or unknown text, such as "yvalue", falls back to None.
                default:
                    return Charts.Series.ChangedDataUpdateType.None;
            }
        }
    }
}
