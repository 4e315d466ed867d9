using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.UserModel.Charts;
using Color = System.Drawing.Color;
using CT_ShapeProperties = NPOI.OpenXmlFormats.Dml.Chart.CT_ShapeProperties;
using CT_TextBody = NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody;

namespace LantaDex.IOC.BB.XlsIo.Export
{
    /// <summary>
    /// The chart setters ChartExport calls that NPOI 2.4.1 lacks: they write the chart XML NPOI
    /// keeps (reached by reflection where NPOI hides it). Series settings are made before the chart
    /// is plotted, so they are kept per series and written by <see cref="ApplyScatterSeriesStyles"/>.
    /// </summary>
    internal static class ChartExportExtensions
    {
        /// <summary>
        /// What SetSeriesInfo asked of one series.
        /// </summary>
        private class ScatterSeriesStyle
        {
            public bool? Smooth;
            public ST_MarkerStyle? Marker;
            public Color? LineColor;
            public Color? MarkerFillColor;
            public bool NoLine;
        }

        private static readonly ConditionalWeakTable<object, ScatterSeriesStyle> SeriesStyles = new ConditionalWeakTable<object, ScatterSeriesStyle>();

        #region Cells

        /// <summary>
        /// Empties the cell, keeping its style.
        /// </summary>
        public static void SetBlank(this ICell cell)
        {
            cell.SetCellType(CellType.Blank);
        }

        #endregion Cells

        #region Chart

        /// <summary>
        /// The chart element NPOI keeps internal.
        /// </summary>
        public static CT_Chart GetCTChart(this XSSFChart chart)
        {
            return (CT_Chart)typeof(XSSFChart).GetMethod("GetCTChart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, null);
        }

        /// <summary>
        /// Sets the chart title in the given colour, size (points) and weight.
        /// </summary>
        public static void SetTitle(this XSSFChart chart, string title, Color color, int fontSize, bool isItalic, bool isBold)
        {
            CT_Chart ctChart = chart.GetCTChart();
            ctChart.title = NewTitle(title, color, fontSize, isItalic, isBold);
            ctChart.autoTitleDeleted = new CT_Boolean { val = 0 };
        }

        #endregion Chart

        #region Axis

        private static CT_ValAx GetCTValAx(XSSFValueAxis axis)
        {
            return (CT_ValAx)typeof(XSSFValueAxis).GetField("ctValAx", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(axis);
        }

        /// <summary>
        /// Draws the major grid lines of the axis.
        /// </summary>
        public static void SetMajorCTGridLine(this XSSFValueAxis axis)
        {
            GetCTValAx(axis).majorGridlines = new CT_ChartLines();
        }

        /// <summary>
        /// Sets the axis title in the given colour, size (points) and weight.
        /// </summary>
        public static void SetTitle(this XSSFValueAxis axis, string title, Color color, int fontSize, bool isItalic, bool isBold)
        {
            GetCTValAx(axis).title = NewTitle(title, color, fontSize, isItalic, isBold);
        }

        /// <summary>
        /// Whether the axis title may overlap the plot.
        /// </summary>
        public static void SetTitleOverlay(this XSSFValueAxis axis, bool overlay)
        {
            CT_ValAx ctAxis = GetCTValAx(axis);
            if (ctAxis.title != null)
            {
                ctAxis.title.overlay = new CT_Boolean { val = overlay ? 1 : 0 };
            }
        }

        /// <summary>
        /// Draws the axis line in the colour.
        /// </summary>
        public static void SetAxisLineColor(this XSSFValueAxis axis, Color color)
        {
            GetCTValAx(axis).spPr = new CT_ShapeProperties { ln = new CT_LineProperties { solidFill = NewFill(color) } };
        }

        /// <summary>
        /// Writes the axis labels in the given colour, size (points) and weight.
        /// </summary>
        public static void SetAxisTextColor(this XSSFValueAxis axis, Color color, int fontSize, bool isItalic, bool isBold)
        {
            CT_TextParagraph paragraph = new CT_TextParagraph();
            paragraph.pPr = new CT_TextParagraphProperties { defRPr = NewRunProperties(color, fontSize, isItalic, isBold) };
            GetCTValAx(axis).txPr = NewTextBody(paragraph);
        }

        /// <summary>
        /// The number format of the axis labels (none given: left as it is).
        /// </summary>
        public static void SetNumberFormat(this XSSFValueAxis axis, string format)
        {
            if (!string.IsNullOrEmpty(format))
            {
                axis.NumberFormat = format;
            }
        }

        #endregion Axis

        #region Scatter series

        /// <summary>
        /// Draws the series line smoothed or straight.
        /// </summary>
        public static void SetSmooth(this IScatterChartSeries<double, double> series, bool smooth)
        {
            SeriesStyles.GetOrCreateValue(series).Smooth = smooth;
        }

        /// <summary>
        /// The mark drawn at each point.
        /// </summary>
        public static void SetMarker(this IScatterChartSeries<double, double> series, ST_MarkerStyle marker)
        {
            SeriesStyles.GetOrCreateValue(series).Marker = marker;
        }

        /// <summary>
        /// The colour of the series line.
        /// </summary>
        public static void SetFillColor(this IScatterChartSeries<double, double> series, Color color)
        {
            SeriesStyles.GetOrCreateValue(series).LineColor = color;
        }

        /// <summary>
        /// The colour the point marks are filled with.
        /// </summary>
        public static void SetMarkerFillColor(this IScatterChartSeries<double, double> series, Color color)
        {
            SeriesStyles.GetOrCreateValue(series).MarkerFillColor = color;
        }

        /// <summary>
        /// Draws no line between the points (marks only).
        /// </summary>
        public static void SetnNoFillField(this IScatterChartSeries<double, double> series)
        {
            SeriesStyles.GetOrCreateValue(series).NoLine = true;
        }

        /// <summary>
        /// Writes the kept series settings into the scatter chart that plotting the data just added.
        /// </summary>
        public static void ApplyScatterSeriesStyles(this XSSFChart chart, IScatterChartData<double, double> data)
        {
            List<CT_ScatterChart> scatterCharts = chart.GetCTChart().plotArea.scatterChart;
            List<CT_ScatterSer> ctSeries = scatterCharts[scatterCharts.Count - 1].ser;
            List<IScatterChartSeries<double, double>> series = data.GetSeries();
            for (int i = 0; i < series.Count && i < ctSeries.Count; i++)
            {
                ScatterSeriesStyle style;
                if (!SeriesStyles.TryGetValue(series[i], out style))
                {
                    continue;
                }
                CT_ScatterSer ser = ctSeries[i];
                if (style.Smooth.HasValue)
                {
                    ser.smooth = new CT_Boolean { val = style.Smooth.Value ? 1 : 0 };
                }
                if (style.Marker.HasValue || style.MarkerFillColor.HasValue)
                {
                    ser.marker = new CT_Marker { symbol = new CT_MarkerStyle { val = style.Marker ?? ST_MarkerStyle.circle } };
                    if (style.MarkerFillColor.HasValue)
                    {
                        ser.marker.spPr = new CT_ShapeProperties { solidFill = NewFill(style.MarkerFillColor.Value) };
                    }
                }
                if (style.NoLine)
                {
                    ser.spPr = new CT_ShapeProperties { ln = new CT_LineProperties { noFill = new CT_NoFillProperties() } };
                }
                else if (style.LineColor.HasValue)
                {
                    ser.spPr = new CT_ShapeProperties { ln = new CT_LineProperties { solidFill = NewFill(style.LineColor.Value) } };
                }
            }
        }

        #endregion Scatter series

        #region Text

        private static CT_SolidColorFillProperties NewFill(Color color)
        {
            return new CT_SolidColorFillProperties { srgbClr = new CT_SRgbColor { val = new[] { color.R, color.G, color.B } } };
        }

        private static CT_TextCharacterProperties NewRunProperties(Color color, int fontSize, bool isItalic, bool isBold)
        {
            return new CT_TextCharacterProperties { sz = fontSize * 100, b = isBold, i = isItalic, solidFill = NewFill(color) };
        }

        private static CT_TextBody NewTextBody(CT_TextParagraph paragraph)
        {
            CT_TextBody body = new CT_TextBody { bodyPr = new CT_TextBodyProperties(), lstStyle = new CT_TextListStyle() };
            body.p = new List<CT_TextParagraph> { paragraph };
            return body;
        }

        private static CT_Title NewTitle(string text, Color color, int fontSize, bool isItalic, bool isBold)
        {
            CT_TextCharacterProperties runProperties = NewRunProperties(color, fontSize, isItalic, isBold);
            CT_TextParagraph paragraph = new CT_TextParagraph();
            paragraph.pPr = new CT_TextParagraphProperties { defRPr = NewRunProperties(color, fontSize, isItalic, isBold) };
            CT_RegularTextRun run = paragraph.AddNewR();
            run.rPr = runProperties;
            run.t = text;
            return new CT_Title { tx = new CT_Tx { rich = NewTextBody(paragraph) }, overlay = new CT_Boolean { val = 0 } };
        }

        #endregion Text
    }
}
