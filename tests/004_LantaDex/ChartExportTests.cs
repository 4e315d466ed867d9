using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using LantaDex.IOC.BB.XlsIo.Export;
using LantaDex.ReportComponent;
using Xunit;

namespace LantaDex.Tests.ReportComponent
{
    /// <summary>
    /// A DataTable exported to .xlsx with its scatter chart (ChartExport).
    /// </summary>
    public class ChartExportTests
    {
        private static readonly XNamespace C = "http://schemas.openxmlformats.org/drawingml/2006/chart";
        private static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";

        [Fact]
        public void ChartCarriesTitlesAndEachSeriesItsSmoothingMarksAndLine()
        {
            DataTable table = new DataTable("Trend");
            table.Columns.Add("X", typeof(double));
            table.Columns.Add("Y", typeof(double));
            table.Columns.Add("Z", typeof(double));
            for (int i = 0; i < 5; i++)
            {
                table.Rows.Add((double)i, i * 2d, i * 3d);
            }
            NameFont font = new NameFont { FontColor = Color.Red, FontSize = 12, IsBold = true };
            Func<int, DataRange> column = c => new DataRange { ColumnNum = c, TopRowNum = 1, BottomRowNum = 5 };
            ChartExportInfo info = new ChartExportInfo
            {
                Name = "Flow",
                Font = font,
                XAxis = new AxisInfo { Name = "Time", Font = font, MinVaule = 0, MaxValue = 5, NumberFormat = "0.0" },
                YAxis = new AxisInfo { Name = "Rate", Font = font, MinVaule = 0, MaxValue = 20 },
                SeriesInfoes = new List<SeriesInfo>
                {
                    new SeriesInfo { Name = "Y", XValue = column(0), YValue = column(1), SeriesType = ChartExportSeriesType.Spline, SeriesColor = Color.Blue },
                    new SeriesInfo { Name = "Z", XValue = column(0), YValue = column(2), SeriesType = ChartExportSeriesType.Scatter, SeriesColor = Color.Green },
                },
                Row1 = 1, Row2 = 15, Col1 = 4, Col2 = 12,
            };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                new ChartExport().ExportDirectDataTableForOthers(table, path, new byte[] { 1 }, info);

                XDocument chart;
                using (ZipArchive zip = ZipFile.OpenRead(path))
                using (Stream stream = zip.Entries.First(e => e.FullName.StartsWith("xl/charts/chart")).Open())
                {
                    chart = XDocument.Load(stream);
                }
                Assert.Equal("Flow", chart.Root.Element(C + "chart").Element(C + "title").Descendants(A + "t").Single().Value);
                Assert.Equal(new[] { "Time", "Rate" }, chart.Descendants(C + "valAx").Select(a => a.Element(C + "title").Descendants(A + "t").Single().Value));
                List<XElement> series = chart.Descendants(C + "ser").ToList();
                Assert.Equal(2, series.Count);
                Assert.Equal("1", series[0].Element(C + "smooth").Attribute("val").Value);
                Assert.Equal("none", series[0].Element(C + "marker").Element(C + "symbol").Attribute("val").Value);
                Assert.Equal("0000FF", series[0].Element(C + "spPr").Descendants(A + "srgbClr").Single().Attribute("val").Value);
                Assert.Equal("circle", series[1].Element(C + "marker").Element(C + "symbol").Attribute("val").Value);
                Assert.NotNull(series[1].Element(C + "spPr").Element(A + "ln").Element(A + "noFill"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
