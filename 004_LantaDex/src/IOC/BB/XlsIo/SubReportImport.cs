using System.IO;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace LantaDex.IOC.BB.XlsIo
{
    /// <summary>
    /// Places another template of the project into the active grid as a sub-report.
    /// </summary>
    public class SubReportImport
    {
        /// <summary>
        /// Copies the first sheet of the template named reportName (beside the open template) to the
        /// current cell and records it as a sub-report of sheet index. False when it can't be read.
        /// </summary>
        public static bool InsertSubReport(DiaViewMainControl view, string reportName, string subReportName, int index)
        {
            if (string.IsNullOrEmpty(reportName) || string.IsNullOrEmpty(view.OpenFileName))
            {
                return false;
            }
            string dir = Path.GetDirectoryName(view.OpenFileName);
            string path = Path.Combine(dir, reportName + Path.GetExtension(view.OpenFileName));
            string excelFile = Path.Combine(dir, reportName + ConstStatic.Xls);
            if (!File.Exists(path) || !File.Exists(excelFile))
            {
                return false;
            }
            ReportTemplate template = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            if (template == null || template.SheetModelObjects == null || template.SheetModelObjects.Count == 0)
            {
                return false;
            }
            ModelObject sub = template.SheetModelObjects[0];
            IWorkbook book;
            using (FileStream stream = new FileStream(excelFile, FileMode.Open, FileAccess.Read))
            {
                book = WorkbookFactory.Create(stream);
            }
            ISheet sheet = book.GetSheet(sub.SheetName) ?? book.GetSheetAt(0);
            var cell = view.ActiveGrid.CurrentCell;
            sub.SubReportName = subReportName;
            sub.OriginCellRow = cell.RowIndex;
            sub.OriginCellColumn = cell.ColumnIndex;
            ImportFromExcelToVirtualGrid(view.ActiveGrid.Model, sheet, book, cell.RowIndex, cell.ColumnIndex, importFormula: true);
            view.ModelObject[index].SubReportTemplates.Add(sub);
            view.ActiveGrid.Model.InvalidateVisual(true);
            return true;
        }

        /// <summary>
        /// Copies the cells and merges of sheet into grid with sheet cell A1 at (row, column),
        /// growing the grid as needed; without importFormula a formula cell keeps its value.
        /// </summary>
        public static void ImportFromExcelToVirtualGrid(GridModel grid, ISheet sheet, IWorkbook book, int row, int column, bool importFormula)
        {
            if (grid == null || sheet == null)
            {
                return;
            }
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow sheetRow = sheet.GetRow(r);
                if (sheetRow == null)
                {
                    continue;
                }
                if (row + r >= grid.RowCount)
                {
                    grid.RowCount = row + r + 1;
                }
                for (int c = 0; c < sheetRow.LastCellNum; c++)
                {
                    ICell cell = sheetRow.GetCell(c);
                    if (cell == null)
                    {
                        continue;
                    }
                    if (column + c >= grid.ColumnCount)
                    {
                        grid.ColumnCount = column + c + 1;
                    }
                    ImportExcelToGrid.ImportFromExcelToVirtualGrid(book, grid, cell, row + r, column + c);
                    if (!importFormula && cell.CellType == CellType.Formula)
                    {
                        grid[row + r, column + c].Text = cell.CachedFormulaResultType == CellType.Numeric
                            ? cell.NumericCellValue.ToString() : cell.StringCellValue;
                    }
                }
            }
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress merged = sheet.GetMergedRegion(i);
                grid.CoveredCells.Add(new CoveredCellInfo(merged.FirstRow + row, merged.FirstColumn + column, merged.LastRow + row, merged.LastColumn + column));
            }
        }
    }
}
