/*
 * Writes a DataTable either to an .xlsx workbook with a scatter chart or to a PDF, choosing by the
 * file name's extension. ExportDirectDataTableForOthers copies the table into a DataSet and hands
 * it to ExportToXls or to ExportExcelCommon.ExportToPdf. ExportToXls builds a new workbook in the
 * Workbook and cellStyleInstance fields. ExportExcelSheetFromDataTable then uses those fields to
 * write and style header and data cells, and CreateChart anchors a chart whose series read their
 * numbers back from the cells just written. SetPdfParameter must be called before exporting for
 * its page settings to reach the PDF path.
 */
using DIAView.Common.Helpers;
using LantaDex.ReportComponent.Helper;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.XSSF.UserModel.Charts;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System;
using DIAView.Common;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.IOC.BB.Helper;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB.XlsIo.Export
{
    public class ChartExport
    {
        /// <summary>
        /// Both fields are replaced at the start of each ExportToXls call and read by
        /// ExportExcelSheetFromDataTable, so they always refer to the workbook currently being
        /// built.
        /// </summary>
        IWorkbook Workbook;
        CellStyleInstancecs cellStyleInstance;
        /// <summary>
        /// PDF layout defaults, used until SetPdfParameter overrides them; only the PDF branch
        /// reads these fields.
        /// </summary>
        int _pdfColumnCount = 5;
        float _pdfMargin = 50;
        string _pageSize = "A4";
        public void SetPdfParameter(int pdfColumnCount, float pdfMargin, string pageSize = "A4")
        {
            this._pdfColumnCount = pdfColumnCount;
            this._pdfMargin = pdfMargin;
            this._pageSize = pageSize;
        }

        /// <summary>
        /// Exports nothing unless image bytes are given, even for .xlsx, where the bytes are not
        /// used. The extension is lowercased before it is compared with ConstStatic.Xlsx and
        /// ConstStatic.Pdf, and an extension matching neither writes no file. Any exception is
        /// logged as a warning and not rethrown, so the caller gets no error signal.
        /// </summary>
        public void ExportDirectDataTableForOthers(DataTable dt, string fileName, byte[] imagePath, ChartExportInfo chartExportInfo, string dateTimeFormat = "yyyy-MM-dd HH:mm:ss")
        {
            try
            {
                if (imagePath == null || imagePath.Length == 0)
                {
                    return;
                }

                // A DataTable can belong to only one DataSet, so the copy is what goes into the
                // new DataSet and the caller's table stays where it was.
                DataTable dataTable = dt.Copy();

                // 将datatable 放入dataset里面，以便于后面的调用
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(dataTable);

                string extension = Path.GetExtension(fileName);
                if (extension.ToLower().Equals(ConstStatic.Xlsx))
                {
                    ExportToXls(fileName, dataSet, chartExportInfo, dateTimeFormat);
                }
                else if (extension.ToLower().Equals(ConstStatic.Pdf))
                {
                    ExportExcelCommon exportCommon = new ExportExcelCommon(ExcelVersion.Excel97to2003);
                    // The PDF is built from the image bytes and the page size, column count and
                    // margin set by SetPdfParameter; chartExportInfo takes no part in this branch.
                    exportCommon.ExportToPdf(dataSet, fileName, 0, this._pageSize, this._pdfColumnCount, this._pdfMargin, imagePath, dateTimeFormat);
                }
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Warn(ex.Message);
            }
        }


        /// <summary>
        /// Each table in the set becomes one sheet named after its TableName. An existing file at
        /// fileName is deleted and then recreated. AddMD5Code runs on the finished workbook just
        /// before it is written, after every sheet and chart has been added.
        /// </summary>
        private void ExportToXls(string fileName, DataSet ds, ChartExportInfo chartExportInfo, string dateTimeFormat = "yyyy-MM-dd HH:mm:ss")
        {
            try
            {
                if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                // A fresh workbook is created on each call, and the style helper is bound to it,
                // so the styles it creates belong to this workbook.
                Workbook = new XSSFWorkbook();
                cellStyleInstance = new CellStyleInstancecs(Workbook);
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }
                foreach (DataTable dt in ds.Tables)
                {
                    var sheet = Workbook.CreateSheet(dt.TableName);
                    ExportExcelSheetFromDataTable(dt, sheet, dateTimeFormat, chartExportInfo);
                }
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                var file = new FileStream(fileName, FileMode.Create);
                ImportExportExcelNew.AddMD5Code(Workbook);
                Workbook.Write(file);
                file.Close();
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Warn(ex.Message);
            }

        }

        /// <summary>
        /// Returns false for a table with no rows or no columns, leaving that sheet empty and
        /// without a chart; ExportToXls ignores the result. Otherwise it writes the header at row 0
        /// and the data from row 1, pads the sheet to at least 21 rows, adds the chart and finally
        /// auto-sizes the columns.
        /// </summary>
        private bool ExportExcelSheetFromDataTable(DataTable dt, ISheet sheet, string dateTimeFormat, ChartExportInfo info)
        {
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count == 0)
            {
                return false;
            }

            //标题行
            IRow headerRow = sheet.CreateRow(0);
            int columnIndex = 0;
            foreach (DataColumn column in dt.Columns)
            {
                var cell = headerRow.CreateCell(columnIndex);
                sheet.AutoSizeColumn(columnIndex);
                // Every header cell gets a centred, thin-bordered style with a solid blue-grey
                // fill and a bold font, and a new style and font are created for each column.
                CellStyleClone cs = new CellStyleClone()
                {
                    Alignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    BorderBottom = BorderStyle.Thin,
                    BorderLeft = BorderStyle.Thin,
                    BorderRight = BorderStyle.Thin,
                    BorderTop = BorderStyle.Thin,
                    FillForegroundColor = IndexedColors.BlueGrey.Index,
                    FillPattern = FillPattern.SolidForeground,
                    FillBackgroundColor = IndexedColors.BlueGrey.Index,
                };
                var style = cellStyleInstance.CreateCellStyle(cs);
                IFont headerFont = Workbook.CreateFont();
                headerFont.IsBold = true;
                style.SetFont(headerFont);
                cell.SetCellValue(column.ColumnName);
                cell.CellStyle = style;
                columnIndex++;
            }
            // Data starts at row 1 because row 0 holds the header, so table row i lands on sheet
            // row i + 1.
            int rowIndex = 1;
            //内容
            var cellStyleTime = Workbook.CreateCellStyle();
            cellStyleTime.Alignment = HorizontalAlignment.Left;
            cellStyleTime.VerticalAlignment = VerticalAlignment.Center;
            cellStyleTime.BorderBottom = BorderStyle.Thin;
            cellStyleTime.BorderLeft = BorderStyle.Thin;
            cellStyleTime.BorderRight = BorderStyle.Thin;
            cellStyleTime.BorderTop = BorderStyle.Thin;
            var dataFormat = Workbook.CreateDataFormat();
            cellStyleTime.DataFormat = dataFormat.GetFormat(dateTimeFormat);

            var cellStyleOther = Workbook.CreateCellStyle();
            cellStyleOther.BorderBottom = BorderStyle.Thin;
            cellStyleOther.BorderLeft = BorderStyle.Thin;
            cellStyleOther.BorderRight = BorderStyle.Thin;
            cellStyleOther.BorderTop = BorderStyle.Thin;
            foreach (DataRow dr in dt.Rows)
            {
                // At most 65535 data rows are written, to sheet rows 1 through 65535; any later
                // rows are dropped.
                if (rowIndex > 65535)
                {
                    break;
                }
                var dataRow = sheet.CreateRow(rowIndex);
                int colIndex = 0;
                foreach (DataColumn column in dt.Columns)
                {
                    var cell = dataRow.CreateCell(colIndex);
                    // The cell type follows the column type. Null or DBNull becomes a blank cell,
                    // double columns are reparsed from their text into numbers, DateTime columns
                    // become dates, and everything else is written as text.
                    if (dr[column] == null || dr[column] == DBNull.Value)
                    {
                        cell.SetBlank();
                        cell.CellStyle = cellStyleOther;
                    }
                    else if (column.DataType == typeof(double))
                    {
                        // Only columns typed exactly as double become numeric cells; int or
                        // decimal columns fall through to the text branch.
                        cell.SetCellValue(double.Parse(dr[column].ToString()));
                        cell.CellStyle = cellStyleOther;
                    }
                    else if (column.DataType == typeof(DateTime))
                    {
                        cell.CellStyle = cellStyleTime;
                        cell.SetCellValue(Convert.ToDateTime(dr[column]));
                    }
                    else
                    {
                        cell.SetCellValue(dr[column].ToString());
                        cell.CellStyle = cellStyleOther;
                    }
                    colIndex++;
                }
                rowIndex++;
            }

            // Creates empty rows until the last row index reaches 20. With 3 data rows (sheet rows
            // 0 to 3) it adds rows 4 to 20; with 20 or more rows it adds none.
            int count = dt.Rows.Count;
            while (count < 20)
            {
                count++;
                sheet.CreateRow(count);
            }
            IDrawing drawing = sheet.CreateDrawingPatriarch();
            // The anchor corners come straight from ChartExportInfo as zero-based cell indices,
            // and MoveAndResize makes the chart follow later changes to those rows and columns.
            IClientAnchor anchor = new XSSFClientAnchor()
            {
                Row1 = info.Row1,
                Row2 = info.Row2,
                Col1 = info.Col1,
                Col2 = info.Col2,
            };
            anchor.AnchorType = AnchorType.MoveAndResize;
            CreateChart(drawing, sheet, anchor, info);
            //自适应列宽度(放在最后)
            for (int i = 0; i < dt.Columns.Count + 3; i++)
            {
                sheet.AutoSizeColumn(i);
            }
            return true;
        }


        /// <summary>
        /// Builds a scatter chart with an optional title, two value axes and one series per
        /// SeriesInfo. The legend is placed at the bottom only when there is more than one series,
        /// and gaps in the data are spanned rather than left as breaks in the line.
        /// </summary>
        private void CreateChart(IDrawing drawing, ISheet sheet, IClientAnchor anchor, ChartExportInfo info)
        {
            if (info == null)
            {
                return;
            }
            XSSFChart chart = drawing.CreateChart(anchor) as XSSFChart;
            if (!string.IsNullOrEmpty(info.Name))
            {
                chart.SetTitle(info.Name, info.Font.FontColor, info.Font.FontSize, info.Font.IsItalic, info.Font.IsBold);
                // An overlay of 0 keeps the title outside the plot area instead of drawing it on
                // top of the plot.
                chart.GetCTChart().title.overlay = new CT_Boolean { val = 0 };
            }
            chart.SetCTDispBlanksAs(new CT_DispBlanksAs { val = ST_DispBlanksAs.span });
            if (info.SeriesInfoes.Count > 1)
            {
                chart.GetOrCreateLegend().Position = LegendPosition.Bottom;
            }

            // A scatter chart plots numbers on both axes, so the bottom axis is a value axis too,
            // not a category axis.
            var bottomAxis = (XSSFValueAxis)chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
            bottomAxis.Crosses = AxisCrosses.Max;
            bottomAxis.IsVisible = true;
            bottomAxis.MajorTickMark = AxisTickMark.None;
            bottomAxis.MinorTickMark = AxisTickMark.Out;
            bottomAxis.SetMajorCTGridLine();

            SetAxisMaxMinValue(bottomAxis, info.XAxis);

            // The axis title, axis line and label text all take the axis font's colour, and they
            // are only styled when the axis has a name.
            if (!string.IsNullOrEmpty(info.XAxis.Name))
            {
                var nameFont = info.XAxis.Font;
                bottomAxis.SetTitle(info.XAxis.Name, nameFont.FontColor, nameFont.FontSize, nameFont.IsItalic, nameFont.IsBold);
                bottomAxis.SetAxisLineColor(nameFont.FontColor);
                bottomAxis.SetAxisTextColor(nameFont.FontColor, nameFont.FontSize, nameFont.IsItalic, nameFont.IsBold);
                bottomAxis.SetTitleOverlay(false);
            }

            var leftAxis = (XSSFValueAxis)chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
            leftAxis.Crosses = AxisCrosses.Max;
            leftAxis.IsVisible = true;
            leftAxis.MajorTickMark = AxisTickMark.None;
            leftAxis.MinorTickMark = AxisTickMark.Out;
            leftAxis.SetMajorCTGridLine();

            SetAxisMaxMinValue(leftAxis, info.YAxis);

            if (!string.IsNullOrEmpty(info.YAxis.Name))
            {
                var nameFont = info.YAxis.Font;
                leftAxis.SetTitle(info.YAxis.Name, nameFont.FontColor, nameFont.FontSize, nameFont.IsItalic, nameFont.IsBold);
                leftAxis.SetAxisLineColor(nameFont.FontColor);
                leftAxis.SetAxisTextColor(nameFont.FontColor, nameFont.FontSize, nameFont.IsItalic, nameFont.IsBold);
                leftAxis.SetTitleOverlay(false);
            }
            //Create data to plot
            var data1 = chart.ChartDataFactory.CreateScatterChartData<double, double>();
            foreach (var seriesInfo in info.SeriesInfoes)
            {
                // DataRange numbers go directly into CellRangeAddress as zero-based sheet indices.
                // With the header in row 0, a series over the first 10 data rows of column 2 uses
                // TopRowNum 1, BottomRowNum 10 and ColumnNum 2.
                var xs1 = DataSources.FromNumericCellRange(sheet, new CellRangeAddress(seriesInfo.XValue.TopRowNum, seriesInfo.XValue.BottomRowNum, seriesInfo.XValue.ColumnNum, seriesInfo.XValue.ColumnNum));
                var ys1 = DataSources.FromNumericCellRange(sheet, new CellRangeAddress(seriesInfo.YValue.TopRowNum, seriesInfo.YValue.BottomRowNum, seriesInfo.YValue.ColumnNum, seriesInfo.YValue.ColumnNum));

                IScatterChartSeries<double, double> series1 = (IScatterChartSeries<double, double>)data1.AddSeries(xs1, ys1);
                SetSeriesInfo(series1, seriesInfo);
            }
            chart.Plot(data1, bottomAxis, leftAxis);
            chart.ApplyScatterSeriesStyles(data1);
        }

        /// <summary>
        /// Both bounds and the label format are always set from AxisInfo, so any of them the caller
        /// leaves unset is applied with its default value.
        /// </summary>
        private void SetAxisMaxMinValue(XSSFValueAxis axis, AxisInfo info)
        {
            axis.Minimum = info.MinVaule;
            axis.Maximum = info.MaxValue;
            axis.SetNumberFormat(info.NumberFormat);
        }

        /// <summary>
        /// Line and Spline both draw an unmarked line in SeriesColor and differ only in smoothing.
        /// Scatter draws circle markers filled with SeriesColor and calls SetnNoFillField. Any
        /// other SeriesType gets only its title.
        /// </summary>
        private void SetSeriesInfo(IScatterChartSeries<double, double> series, SeriesInfo seriesInfo)
        {
            series.SetTitle(seriesInfo.Name);
            switch (seriesInfo.SeriesType)
            {
                case ChartExportSeriesType.Line:
                    series.SetSmooth(false);
                    series.SetMarker(ST_MarkerStyle.none);
                    series.SetFillColor(seriesInfo.SeriesColor);
                    break;
                case ChartExportSeriesType.Spline:
                    series.SetSmooth(true);
                    series.SetMarker(ST_MarkerStyle.none);
                    series.SetFillColor(seriesInfo.SeriesColor);
                    break;
                case ChartExportSeriesType.Scatter:
                    series.SetMarkerFillColor(seriesInfo.SeriesColor);
                    series.SetMarker(ST_MarkerStyle.circle);
                    series.SetnNoFillField();
                    break;
            }
        }
    }

    /// <summary>
    /// Row1, Col1 to Row2, Col2 are the zero-based cells the chart is anchored between, and Font
    /// styles the chart title.
    /// </summary>
    public class ChartExportInfo
    {
        public List<SeriesInfo> SeriesInfoes { get; set; }
        public string Name { get; set; }
        public NameFont Font { get; set; }
        public AxisInfo XAxis { get; set; }
        public AxisInfo YAxis { get; set; }
        public int Row1 { get; set; }
        public int Row2 { get; set; }
        public int Col1 { get; set; }
        public int Col2 { get; set; }
    }

    /// <summary>
    /// XValue and YValue name the sheet cells that hold the series' X and Y numbers.
    /// </summary>
    public class SeriesInfo
    {
        public string Name { get; set; }
        public DataRange XValue { get; set; }
        public DataRange YValue { get; set; }
        public ChartExportSeriesType SeriesType { get; set; }

        public System.Drawing.Color SeriesColor { get; set; }
    }

    public class AxisInfo
    {
        public double MaxValue { get; set; }
        public double MinVaule { get; set; }
        public String Name { get; set; }

        public NameFont Font { get; set; }
        public string NumberFormat { get; set; }
    }

    /// <summary>
    /// A single column from TopRowNum to BottomRowNum inclusive, in zero-based sheet indices.
    /// </summary>
    public class DataRange
    {
        public int ColumnNum { get; set; }
        public int TopRowNum { get; set; }
        public int BottomRowNum { get; set; }
    }
    public class NameFont
    {
        public System.Drawing.Color FontColor { get; set; }
        public int FontSize { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
    }
}
