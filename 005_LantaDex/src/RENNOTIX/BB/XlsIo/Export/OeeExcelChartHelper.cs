using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Views;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.SS.UserModel;

namespace LantaDex.RENNOTIX.BB.XlsIo.Export
{
    /// <summary>
    /// The chart of an exported OEE report: the OEE of each filled row (and their average when the
    /// wizard asked for it) drawn by <see cref="OeeChartWindow"/>, put below the table.
    /// </summary>
    internal static class OeeExcelChartHelper
    {
        /// <summary>
        /// Draws the OEE column (the column headed "OEE" above the first data row) of the maxRow
        /// rows from the sheet's first data row, against the first column (the time).
        /// </summary>
        public static void GenerateOeeChart(ISheet sheet, ModelObject model, int maxRow)
        {
            int firstRow = model.FirstDataIndex - 1;
            int oeeColumn = FindOeeColumn(sheet, firstRow);
            if (oeeColumn < 0 || maxRow <= 0)
            {
                return;
            }

            IFormulaEvaluator evaluator = sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
            var oees = new List<float>();
            var times = new List<string>();
            for (int r = firstRow; r < firstRow + maxRow; r++)
            {
                IRow row = sheet.GetRow(r);
                ICell cell = row?.GetCell(oeeColumn);
                double value;
                if (cell == null || !TryGetNumber(cell, evaluator, out value))
                {
                    continue;
                }
                ICell time = row.GetCell(0);
                oees.Add((float)value);
                times.Add(time == null ? string.Empty : time.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(time) ? time.DateCellValue.ToString("yyyy-MM-dd HH:mm") : time.ToString());
            }
            if (oees.Count == 0)
            {
                return;
            }

            var oeeModel = model.ReportWizardModel as OeeReportModel;
            bool average = oeeModel == null || oeeModel.DisplayAvargeOEE;
            byte[] picture = null;
            Action draw = () =>
            {
                var window = new OeeChartWindow(oees, times, average);
                window.ShowDialog();
                picture = ((MemoryStream)window.ChartStream)?.ToArray();
            };
            // The chart is a window: it is drawn on the application's thread.
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                dispatcher.Invoke(draw);
            }
            else
            {
                draw();
            }
            if (picture == null)
            {
                return;
            }

            int pictureIndex = sheet.Workbook.AddPicture(picture, PictureType.PNG);
            IDrawing drawing = sheet.CreateDrawingPatriarch();
            int top = firstRow + maxRow + 1;
            IClientAnchor anchor = drawing.CreateAnchor(0, 0, 0, 0, 0, top, Math.Max(oeeColumn + 1, 8), top + 20);
            drawing.CreatePicture(anchor, pictureIndex);
        }

        private static int FindOeeColumn(ISheet sheet, int firstRow)
        {
            for (int r = 0; r < firstRow; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                foreach (ICell cell in row.Cells)
                {
                    if (cell.CellType == CellType.String && cell.StringCellValue.Trim() == "OEE")
                    {
                        return cell.ColumnIndex;
                    }
                }
            }
            return -1;
        }

        private static bool TryGetNumber(ICell cell, IFormulaEvaluator evaluator, out double value)
        {
            value = 0;
            try
            {
                if (cell.CellType == CellType.Formula)
                {
                    CellValue result = evaluator.Evaluate(cell);
                    value = result.NumberValue;
                    return result.CellType == CellType.Numeric;
                }
                if (cell.CellType == CellType.Numeric)
                {
                    value = cell.NumericCellValue;
                    return true;
                }
                return double.TryParse(cell.ToString(), out value);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
