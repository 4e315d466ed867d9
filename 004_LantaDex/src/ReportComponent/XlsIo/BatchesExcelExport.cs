/*
 * Builds an Excel workbook from a serialized report template and fills it with history data in
 * batches. A constructor picks .xls or .xlsx, loads the template's sheet models and creates one
 * sheet per model in order, so a sheet index passed to BatchesExport is that model's position in
 * Modes. BatchesExport can write the header rows first, then repeats the template's data block for
 * each data group below the rows already in the sheet. SetRowStyle places the values and
 * SetStyleCell builds merges and styles through a shared CellStyleInstancecs. SaveWorkBook writes
 * the result to the path given to the file-name constructor.
 */
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using NPOI.SS;
using System.Windows.Media;

namespace LantaDex.ReportComponent.XlsIo
{
    public class BatchesExcelExport
    {
        #region enum for necessary properties
        /// <summary>
        /// Style and font cache used by SetStyleCell. BatchesExport replaces it on each call, so it
        /// must run before any row is styled, and styles are shared only within one call.
        /// </summary>
        private CellStyleInstancecs cellStyleInstance;
        /// <summary>
        /// Sheet models read from the template, in the same order as the sheets created from them.
        /// </summary>
        private List<ModelObject> modes;
        private IWorkbook workbook;

        /// <summary>
        /// Output file path. Only the file-name constructor sets it, and SaveWorkBook reads it.
        /// </summary>
        private string _excelPath;

        /// <summary>
        /// Gets the sheet models of the template.
        /// </summary>
        /// <value>
        /// The sheet models.
        /// </value>
        public List<ModelObject> Modes
        {
            get { return modes; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchesExcelExport"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public BatchesExcelExport(string fileName,string path)
        {
            // Any existing file at the output path is removed at construction, before anything is
            // written.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            _excelPath = fileName;
            // GetWorkBook also sets version from the file name's extension.
            workbook = GetWorkBook(fileName);
            var config = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            modes = config.SheetModelObjects;
            // With no sheet models the workbook gets no sheets at all.
            if (modes != null && modes.Count > 0)
            {
                foreach (var mode in modes)
                {
                    workbook.CreateSheet(mode.SheetName);
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BatchesExcelExport"/> class.
        /// </summary>
        /// <param name="path">Path of the report template.</param>
        public BatchesExcelExport(string path)
        {
            // This constructor always builds an .xlsx workbook and keeps no output path.
            workbook = new XSSFWorkbook();
            version = ExcelVersion.Excel2007;
            var config = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            modes = config.SheetModelObjects;
            if (modes != null && modes.Count > 0)
            {
                foreach (var mode in modes)
                {
                    workbook.CreateSheet(mode.SheetName);
                }
            }
        }

        /// <summary>
        /// Saves the work book.
        /// </summary>
        public void SaveWorkBook()
        {
            // FileMode.Create replaces any existing file at the path.
            FileStream globalFile = new FileStream(_excelPath, FileMode.Create);
            // The workbook goes to AddMD5Code before Write, so whatever that call adds is part of
            // the saved file.
            DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(workbook);
            workbook.Write(globalFile);
            globalFile.Close();
        }

        public void PrintWorkBook()
        {
            var mainFunc = new ShreadSheetMainFuncs();
            mainFunc.DirectPrintReport(workbook, 0);
        }



        /// <summary>
        /// Writes one template row. The template's 1-based RowIndex maps to sheet row RowIndex - 1,
        /// which is fetched or created and given its height. Each column between the first and last
        /// template cell then gets its value, width and style. With dtRow, values come from dtRow
        /// in column order; without it, the template text is written.
        /// </summary>
        private void SetRowStyle(List<CellInfo> rowCellInfo, ModelObject mode, ISheet sheet, List<string> dtRow = null)
        {
            if (rowCellInfo == null || rowCellInfo.Count == 0)
            {
                return;
            }
            // Sorting lets firstCell and endCell come from the two ends of the list; all cells are
            // read as lying in the first cell's row.
            var cells = rowCellInfo.OrderBy(w => w.ColumnIndex).ToList();
            int firstCell = cells[0].ColumnIndex;
            int endCell = cells[cells.Count - 1].ColumnIndex;
            int rowIndex = cells[0].RowIndex;

            IRow row = sheet.GetRow(rowIndex - 1);
            if (row == null)
            {
                row = sheet.CreateRow(rowIndex - 1);
            }
            // Height is looked up by the cells' RowIndex; a row with no entry keeps the sheet's
            // default height.
            RowHeightInfo rowHeightInfo = mode.RowHeight.Find(w => w.RowIndex == rowIndex);
            if (rowHeightInfo != null)
            {
                row.HeightInPoints = (float)rowHeightInfo.Height;
            }
            // colValue maps a cell's Left column to the value it took, so a later column of the
            // same cell can reuse that value.
            Dictionary<int, string> colValue = new Dictionary<int, string>();
            // kpiIndex counts the values taken from dtRow. It restarts at 0 on each call, so every
            // template row of a data block reads from the start of the same list.
            int kpiIndex = 0;
            // Columns with no template cell are skipped and left untouched.
            for (int s = firstCell; s <= endCell; s++)
            {
                string val = string.Empty;
                CellInfo temp = cells.Find(w => w.ColumnIndex == s);
                if (temp != null)
                {
                    // Example: cells at columns 2, 3 and 4, each with Left equal to its column,
                    // and dtRow ["a","b"] give column 2 "a" and column 3 "b". Column 4 takes
                    // nothing because kpiIndex has reached the count, so it is written empty.
                    if (dtRow != null && dtRow.Count > 0 && dtRow.Count > kpiIndex && temp.Left == s)
                    {
                        colValue.Add(temp.Left, dtRow[kpiIndex].ToString());
                        val = colValue[temp.Left];
                        kpiIndex++;
                    }

                    // A cell whose Right is at or before s, and whose Left already holds a value,
                    // reuses that value.
                    if (dtRow != null && dtRow.Count > 0 && temp.Right <= s && colValue.ContainsKey(temp.Left))
                    {
                        val = colValue[temp.Left];
                    }

                    // The condition reduces to ColumnIndex == s.
                    ColumnWidthInfo colInfo = mode.ColumnWidth.Find(w => w.ColumnIndex - 1 == s - 1);
                    double colWidth = 0;
                    if (colInfo != null)
                    {
                        // Width becomes (Width - 5) / 7, rounded to two decimals and capped at
                        // 255. Example: Width 75 gives 70 / 7 * 100 + 0.5 = 1000.5, which
                        // truncates to 1000, so 10.00.
                        colWidth = Math.Truncate(((colInfo.Width - 5) / 7.0 * 100 + 0.5)) / 100;
                        if (colWidth > 255.0)
                        {
                            colWidth = 255.0;
                        }
                        // The cast comes before the multiply, so any fraction is dropped: 10.57
                        // becomes 10 * 256 = 2560, in NPOI's units of 1/256 of a character.
                        sheet.SetColumnWidth(s - 1, (int)colWidth * 256);
                    }
                    // Without dtRow the template's own text is written. With dtRow, val is
                    // written, and it stays empty when no data reached this column.
                    SetStyleCell(sheet, row, s - 1, temp, dtRow != null ? val : temp.Value);
                }
            }
        }

        /// <summary>
        /// Gives the target cell the source cell's style and writes cellValue into it. A missing
        /// target row is created with the source row's height. Indexes are 0-based, and nothing
        /// happens when the source row or cell does not exist.
        /// </summary>
        private void CopyRange(ISheet sheet, int fromRowIndex, int fromColIndex, int toRowIndex, int toColIndex, string cellValue)
        {
            IRow fromRow = sheet.GetRow(fromRowIndex);
            ICell fromCell = fromRow != null ? fromRow.GetCell(fromColIndex) : null;
            if (fromRow != null && fromCell != null)
            {
                IRow toRow = null;
                ICell toCell = null;
                toRow = sheet.GetRow(toRowIndex);
                if (toRow == null)
                {
                    toRow = sheet.CreateRow(toRowIndex);
                    toRow.HeightInPoints = fromRow.HeightInPoints;
                }
                toCell = toRow.GetCell(toColIndex);
                if (toCell == null)
                {
                    toCell = toRow.CreateCell(toColIndex);
                }
                toCell.CellStyle = fromCell.CellStyle;
                toCell.SetCellValue(cellValue);
            }
        }

        /// <summary>
        /// Writes the value and style of one cell at 0-based column s. For a merged cell, only the
        /// top-left cell registers the region and gets a value and a full style. Every other cell
        /// of the merge just copies the style of the origin cell, which must already have been
        /// written; if that cell is missing, the other cell gets no style.
        /// </summary>
        private void SetStyleCell(ISheet sheet, IRow row, int s, CellInfo temp, string value = "")
        {
            ICell cell = row.GetCell(s);
            if (cell == null)
            {
                cell = row.CreateCell(s);
            }
            CellStyleClone cellStyle = new CellStyleClone();

            if (temp.IsMerge && temp.Top == temp.RowIndex && temp.Left == temp.ColumnIndex)
            {
                // CellRangeAddress takes the 0-based first row, last row, first column and last
                // column, so each 1-based template bound is lowered by one.
                sheet.AddMergedRegion(new CellRangeAddress(temp.Top - 1, temp.Bottom - 1, temp.Left - 1, temp.Right - 1));
            }

            if (temp.IsMerge)
            {
                if (temp.Top != temp.RowIndex || temp.Left != temp.ColumnIndex)
                {
                    ICell orgCell = sheet.GetRow(temp.Top - 1).GetCell(temp.Left - 1);
                    if (orgCell != null)
                    {
                        cell.CellStyle = orgCell.CellStyle;
                    }
                    return;
                }
            }
            var excelClass = new GridModelExport();
            // Alignment is set only together with the font; a cell without a font keeps the
            // clone's default alignment.
            if (temp.Cell.Font != null)
            {
                // GetXLColour turns the template's RGB into a workbook colour index.
                SolidColorBrush color = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, temp.Cell.Font.FontColorR, temp.Cell.Font.FontColorG, temp.Cell.Font.FontColorB));
                var index = excelClass.GetXLColour(color.Color, sheet);
                FontClone fontStyle = new FontClone()
                {
                    IsBold = temp.Cell.Font.Boldweight == System.Windows.FontWeights.Bold.ToOpenTypeWeight(),
                    IsItalic = temp.Cell.Font.IsItalic,
                    Underline = (NPOI.SS.UserModel.FontUnderlineType)temp.Cell.Font.Underline,
                    FontHeightInPoints = temp.Cell.Font.FontHeight,
                    Color = index,
                    FontName = temp.Cell.Font.FontName
                };
                var font = cellStyleInstance.CreateFont(fontStyle);
                if (temp.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
                {
                    cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                }
                else if (temp.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                {
                    cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                }
                else
                {
                    // Any other horizontal alignment, such as Stretch, becomes Right.
                    cellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
                }
                if (temp.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Center)
                {
                    cellStyle.VerticalAlignment = VerticalAlignment.Center;
                }
                else if (temp.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Top)
                {
                    cellStyle.VerticalAlignment = VerticalAlignment.Top;
                }
                else
                {
                    // Any other vertical alignment, such as Stretch or Bottom, becomes Bottom.
                    cellStyle.VerticalAlignment = VerticalAlignment.Bottom;
                }
                cellStyle.Font = font;
            }
            if (temp.Cell.IsFill)
            {
                // The same colour index is used for foreground and background, with a solid fill
                // pattern.
                SolidColorBrush color = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, (byte)temp.Cell.ForegroundColorR, (byte)temp.Cell.ForegroundColorG, (byte)temp.Cell.ForegroundColorB));
                cellStyle.FillForegroundColor = excelClass.GetXLColour(color.Color, sheet);
                cellStyle.FillPattern = FillPattern.SolidForeground;
                cellStyle.FillBackgroundColor = excelClass.GetXLColour(color.Color, sheet);
            }
            // Only THIN and THICK map to an NPOI border; any other type leaves that side at the
            // clone's default.
            if (temp.Cell.BottomBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.BottomBorder == SCellBorderType.THIN)
                {
                    cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                }
                else if (temp.Cell.BottomBorder == SCellBorderType.THICK)
                {
                    cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thick;
                }
            }
            if (temp.Cell.LeftBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.LeftBorder == SCellBorderType.THICK)
                {
                    cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thick;
                }
                else if (temp.Cell.LeftBorder == SCellBorderType.THIN)
                {
                    cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                }
            }
            if (temp.Cell.RightBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.RightBorder == SCellBorderType.THICK)
                {
                    cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thick;
                }
                else if (temp.Cell.RightBorder == SCellBorderType.THIN)
                {
                    cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                }
            }
            if (temp.Cell.TopBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.TopBorder == SCellBorderType.THICK)
                {
                    cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thick;
                }
                else if (temp.Cell.TopBorder == SCellBorderType.THIN)
                {
                    cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                }
            }
            // Settings equal to those of a style already cached in this call return that same
            // style instead of a new one.
            var styleInternal = cellStyleInstance.CreateCellStyle(cellStyle);
            // For a function cell the first character of value is dropped to form the formula
            // text; an empty value is written as plain text.
            if (temp.IsCommonFunc && !string.IsNullOrEmpty(value))
            {
                cell.CellFormula = value.Substring(1);
                cell.SetCellValue(value);
            }
            else
            {
                cell.SetCellValue(value);
            }
            cell.CellStyle = styleInternal;
        }
        #endregion

        /// <summary>
        /// Set by GetWorkBook, or by the template-only constructor, which always uses Excel2007.
        /// </summary>
        private ExcelVersion version;
        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public ExcelVersion Version
        {
            get { return version; }
        }

        /// <summary>
        /// Gets the work book.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private IWorkbook GetWorkBook(string fileName)
        {
            IWorkbook book;
            // The lower-cased name is tested against ConstStatic.Xlsx; every other name gets an
            // HSSF (.xls) workbook.
            if (fileName.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                book = new XSSFWorkbook();
                version = ExcelVersion.Excel2007;
            }
            else
            {
                book = new HSSFWorkbook();
                version = ExcelVersion.Excel97to2003;
            }
            return book;
        }

        /// <summary>
        /// Exports a batch of data into a sheet.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="mode">The sheet model.</param>
        /// <param name="sheetIndex">Index of the sheet.</param>
        /// <param name="IsFirst">Whether the header rows are written.</param>
        public void BatchesExport(IHistoryDataSource data, ModelObject mode,int sheetIndex, bool IsFirst)
        {
            // A null source, or one with no groups, writes nothing, not even the headers.
            if (data == null || data.GroupCount == 0)
            {
                return;
            }
            //get the sheet instance
            ISheet sheet = workbook.GetSheetAt(sheetIndex);
            // A new cache is made on each call, so styles made in an earlier call are not found
            // again, and equal settings create new workbook styles.
            cellStyleInstance = new CellStyleInstancecs(workbook);
            int startIndex = 0;
            // curRow counts data groups. The header loops below also advance it, but it is set to
            // 1 once the first block is written.
            int curRow = 0;
            
            // The first template cell on the FirstDataIndex row defines the data block: its
            // Top..Bottom rows are copied for every group. Without such a cell the method stops
            // here.
            var FirstCellInfo = mode.Cells.FindAll(wde => wde.RowIndex == mode.FirstDataIndex);
            if (FirstCellInfo == null || FirstCellInfo.Count == 0) return;

            if (IsFirst)
            {
                var boreoumod = mode.Cells.FindAll(w => !string.IsNullOrEmpty(w.Value) || w.IsImage).Max(w => w.ColumnIndex);
                // Header cells are those above FirstDataIndex; each such template row is written
                // with its own template text.
                var cells = mode.Cells.FindAll(w => w.RowIndex < mode.FirstDataIndex);
                if (cells != null && cells.Count > 0)
                {
                    var cellRows = cells.GroupBy(w => w.RowIndex);
                    var min = cells.Min(w => w.RowIndex);
                    foreach (var item in cellRows)
                    {
                        var temp = item.ToList();
                        SetRowStyle(temp, mode, sheet);
                        curRow++;
                    }
                    // Rows above the first header row get empty cells, created only where missing.
                    // Example: min 3 and ColumCount 5 fill 0-based rows 0 and 1 in columns 0 to 3.
                    for (int i = 0; i < min - 1; i++)
                    {
                        IRow row = sheet.GetRow(i);
                        if (row == null)
                        {
                            row = sheet.CreateRow(i);
                        }
                        for (int j = 0; j < mode.ColumCount - 1; j++)
                        {
                            if (row.GetCell(j) == null)
                            {
                                row.CreateCell(j);
                            }
                        }
                        curRow++;
                    }
                }

                // Group 0 fills the template's own data block rows, so the first block sits
                // exactly where the template put it.
                for (int g = FirstCellInfo[0].Top; g <= FirstCellInfo[0].Bottom; g++)
                {
                    var rowCells = mode.Cells.FindAll(w => w.RowIndex == g);
                    SetRowStyle(rowCells, mode, sheet, data.GetRowData(0));
                }
                curRow = 1;
            }

            var firstCellInfo = FirstCellInfo[0];
            // startIndex holds the 1-based row written last; each block row goes one row below
            // it, so a later call appends after the rows already in the sheet.
            startIndex = Math.Max(firstCellInfo.Bottom, sheet.LastRowNum + 1);
            // Each group copies every template row of the block, and the clones take consecutive
            // sheet rows below startIndex.
            for (; curRow < data.GroupCount; curRow++)
            {
                for (int g = firstCellInfo.Top; g <= firstCellInfo.Bottom; g++)
                {
                    var cells = mode.Cells.FindAll(w => w.RowIndex == g);
                    var newClones = new List<CellInfo> ();
                    // Example: a block on rows 5 to 6, with the sheet's last 0-based row at 5,
                    // gives startIndex 6. For a group, row 5's clones then go to row 7 and row 6's
                    // to row 8, and startIndex ends at 8.
                    var rowpos = startIndex + 1;
                    cells.ForEach(w =>
                    {
                        // Cells are cloned so the template's own CellInfo objects keep their
                        // positions for later groups and calls.
                        var newClone = w.Clone() as CellInfo;
                        newClone.RowIndex = startIndex + 1;
                        // Top and Bottom move by the same rows as the clone, so merges keep
                        // the template's height.
                        newClone.Top = w.Top + newClone.RowIndex - w.RowIndex;
                        newClone.Bottom = w.Bottom + newClone.RowIndex - w.RowIndex;
                        newClones.Add(newClone);
                        // rowpos starts at startIndex + 1 even when the row has no cells, so an
                        // empty template row still takes a sheet row.
                        rowpos = newClone.RowIndex;
                    });

                    startIndex = rowpos;
                    // Every template row of the block receives the same group's values.
                    SetRowStyle(newClones, mode, sheet, data.GetRowData(curRow));
                }
            }

            // Images go at their template positions, not with the data blocks, and are added again
            // on every call that reaches here.
            var pics = mode.Cells.FindAll(w => w.IsImage);
            if (pics != null && pics.Count > 0)
            {
                foreach (var pic in pics)
                {
                    if (pic.ImageBinary != null)
                    {
                        if (sheet is HSSFSheet)
                        {
                            HSSFPatriarch patr = (HSSFPatriarch)sheet.CreateDrawingPatriarch();
                            // The anchor spans from the image cell to its Bottom and Right corner,
                            // converted to 0-based.
                            HSSFClientAnchor anchor = new HSSFClientAnchor()
                            {
                                Row1 = pic.RowIndex - 1,
                                Col1 = pic.ColumnIndex - 1,
                                Row2 = pic.Bottom - 1,
                                Col2 = pic.Right - 1
                            };
                            anchor.AnchorType = AnchorType.DontMoveAndResize;
                            // In .xls workbooks the image bytes are added as JPEG; in .xlsx
                            // workbooks, below, as PNG.
                            int c = workbook.AddPicture(pic.ImageBinary, PictureType.JPEG);
                            HSSFPicture pict = (HSSFPicture)patr.CreatePicture(anchor, c);
                            pict.LineStyle = LineStyle.DashDotGel;
                        }
                        else
                        {
                            IDrawing patr = sheet.CreateDrawingPatriarch();
                            XSSFClientAnchor anchor = new XSSFClientAnchor()
                            {
                                Row1 = pic.RowIndex - 1,
                                Col1 = pic.ColumnIndex - 1,
                                Row2 = pic.Bottom - 1,
                                Col2 = pic.Right - 1
                            };
                            anchor.AnchorType = AnchorType.DontMoveAndResize;
                            int c = workbook.AddPicture(pic.ImageBinary, PictureType.PNG);
                            XSSFPicture pict = (XSSFPicture)patr.CreatePicture(anchor, c);
                            pict.LineStyle = LineStyle.DashDotGel;
                        }
                    }
                }
            }
        }
    }
}
