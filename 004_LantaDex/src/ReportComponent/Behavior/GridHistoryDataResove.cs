/*
 * Builds an Excel workbook from a serialized report template and a DataSet, with one sheet per
 * template sheet model, and writes it to a file. ExportToXls deserializes the template, creates
 * each sheet and passes it to ResoveTemplate together with the DataSet table at the same position.
 * ResoveTemplate writes the header rows and the first data group through SetRowStyle, which places
 * styled cells via SetStyleCell. It then fills every later group by copying the styled data row
 * with CopyRange and re-adding its merges. CopyRange reads the sheet index that ResoveTemplate
 * stores, so it only works during a ResoveTemplate call.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.ResolveTag;

namespace LantaDex.ReportComponent.Behavior
{
    /// <summary>
    /// One instance owns one workbook, whose format is chosen at construction, and the style helper
    /// is bound to that workbook.
    /// </summary>
    public class GridHistoryDataResove
    {
        IWorkbook workbook;
        /// <summary>
        /// Creates fonts and cell styles on the workbook from FontClone and CellStyleClone
        /// descriptions.
        /// </summary>
        CellStyleInstancecs cellStyleInstance;
        ExcelVersion _version;
        /// <summary>
        /// 0-based index of the sheet ResoveTemplate is filling. CopyRange looks the sheet up by
        /// this index instead of taking it as a parameter.
        /// </summary>
        int currentSheetIndex;
        public IWorkbook Workbook
        {
            get { return workbook; }
        }

        /// <summary>
        /// Excel2003 gives the binary .xls workbook (HSSF), and every other version gives the .xlsx
        /// workbook (XSSF). The style helper is created after the workbook because it is built on
        /// it.
        /// </summary>
        public GridHistoryDataResove(ExcelVersion version)
        {
            if (version == ExcelVersion.Excel2003)
            {
                workbook = new HSSFWorkbook();
            }
            else
            {
                workbook = new XSSFWorkbook();
            }
            _version = version;
            cellStyleInstance = new CellStyleInstancecs(Workbook);
        }

        /// <summary>
        /// path is the template config file and fileName is the output file. The i-th sheet model
        /// takes ds.Tables[i], so the DataSet needs at least as many tables as the template has
        /// sheet models. Returns without writing anything if the template has no sheet models.
        /// </summary>
        public  void ExportToXls(String path, string fileName, DataSet ds)
        {
            if (Workbook == null || cellStyleInstance == null)
            {
                return;
            }

            var mode = ReportTemplateSerializer.DeserializeReportTemplateConfig(path);
            List<ModelObject> modelObjects = mode.SheetModelObjects;
            if (modelObjects == null || modelObjects.Count == 0)
            {
                return;
            }

            int sheetIndex = 0;
            foreach (ModelObject item in modelObjects)
            {
                 // Sheets are created in model order, so a model's position is also its workbook
                 // sheet index, which SetRowStyle and CopyRange rely on when they call GetSheetAt.
                 ISheet sheet = Workbook.CreateSheet(item.SheetName);
                 ResoveTemplate(item, sheet, new DataTableDataSource(ds.Tables[sheetIndex]),sheetIndex);
                 sheetIndex++;
            }

            // An existing output file is deleted, then recreated by FileMode.Create.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            FileStream fs = new FileStream(fileName, System.IO.FileMode.Create);
            // The helper runs on the finished workbook before Write, so whatever it adds is
            // included in the written file.
            DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(workbook);
            Workbook.Write(fs);
            fs.Close();
        }

        /// <summary>
        /// Creates the cell at 0-based column s of row and styles it from the template cell temp,
        /// whose coordinates are 1-based. In a merged area only the top-left cell registers the
        /// merge and gets its own style and value; the other cells copy the top-left cell's style
        /// and stay empty.
        /// </summary>
        private void SetStyleCell(ISheet sheet, IRow row, int s, CellInfo temp, string value="")
        {
            ICell iCell = row.CreateCell(s);
            CellStyleClone cellStyleClone = new CellStyleClone();

            if (temp.IsMerge)
            {

                // The top-left cell is the one whose own position equals the merge's Top and Left.
                // Its 1-based bounds become 0-based, e.g. Top 2, Bottom 3, Left 1, Right 4 gives
                // rows 1 to 2 and columns 0 to 3.
                if (temp.Top == temp.RowIndex && temp.Left == temp.ColumnIndex)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(temp.Top - 1, temp.Bottom - 1, temp.Left - 1, temp.Right - 1));
                }
                else
                {
                    // Relies on the row that holds the merge's top-left cell already existing on
                    // the sheet.
                    ICell globalCell = sheet.GetRow(temp.Top - 1).GetCell(temp.Left - 1);
                    if (globalCell != null)
                    {
                        iCell.CellStyle = globalCell.CellStyle;
                    }
                    return;
                }
            }

            // Alignment is only set when the template cell has a font; without one the style keeps
            // the default font and alignment.
            if (temp.Cell.Font != null)
            {
                // The template colour is rebuilt as an opaque RGB colour and turned into a colour
                // index for the sheet by GetXLColour.
                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(255, temp.Cell.Font.FontColorR, temp.Cell.Font.FontColorG, temp.Cell.Font.FontColorB));
                GridModelExport gridExport = new GridModelExport();
                short xlbcolor = gridExport.GetXLColour(brush.Color, sheet);

                // The font is bold only when the stored weight equals the OpenType weight of WPF's
                // Bold; any other weight gives a non-bold font. The stored underline value is cast
                // directly to NPOI's FontUnderlineType.
                FontClone fontClone = new FontClone()
                {
                    IsBold = temp.Cell.Font.Boldweight == System.Windows.FontWeights.Bold.ToOpenTypeWeight(),
                    IsItalic = temp.Cell.Font.IsItalic,
                    Underline = (FontUnderlineType)temp.Cell.Font.Underline,
                    FontHeightInPoints = temp.Cell.Font.FontHeight,
                    Color = xlbcolor,
                    FontName = temp.Cell.Font.FontName,
                };
                IFont iFont = cellStyleInstance.CreateFont(fontClone);
                // Center and Left map across, and every other horizontal value, including Stretch,
                // becomes Right.
                if (temp.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
                {
                    cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                }
                else if (temp.Cell.Font.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                {
                    cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                }
                else
                {
                    cellStyleClone.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
                }

                // Likewise Center and Top map across, and any other vertical value, including
                // Stretch, becomes Bottom.
                if (temp.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Center)
                {
                    cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                }
                else if (temp.Cell.Font.VerticalAlignment == System.Windows.VerticalAlignment.Top)
                {
                    cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top;
                }
                else
                {
                    cellStyleClone.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom;
                }
                cellStyleClone.Font = iFont;
            }

            // Filled cells get a solid pattern whose foreground and background are both set to the
            // same converted colour.
            if (temp.Cell.IsFill)
            {
                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(255, temp.Cell.ForegroundColorR, temp.Cell.ForegroundColorG, temp.Cell.ForegroundColorB));
                GridModelExport gridExport = new GridModelExport();
                cellStyleClone.FillForegroundColor = gridExport.GetXLColour(brush.Color, sheet);
                cellStyleClone.FillPattern = FillPattern.SolidForeground;
                cellStyleClone.FillBackgroundColor = gridExport.GetXLColour(brush.Color, sheet);
            }

            // Only THIN and THICK are mapped for each side; NONE or any other border type leaves
            // that side at the style's default.
            if (temp.Cell.BottomBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.BottomBorder == SCellBorderType.THIN)
                {
                    cellStyleClone.BorderBottom = BorderStyle.Thin;
                }
                else if (temp.Cell.BottomBorder == SCellBorderType.THICK)
                {
                    cellStyleClone.BorderBottom = BorderStyle.Thick;
                }
            }
            if (temp.Cell.LeftBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.LeftBorder == SCellBorderType.THICK)
                {
                    cellStyleClone.BorderLeft = BorderStyle.Thick;
                }
                else if (temp.Cell.LeftBorder == SCellBorderType.THIN)
                {
                    cellStyleClone.BorderLeft = BorderStyle.Thin;
                }
            }
            if (temp.Cell.RightBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.RightBorder == SCellBorderType.THICK)
                {
                    cellStyleClone.BorderRight = BorderStyle.Thick;
                }
                else if (temp.Cell.RightBorder == SCellBorderType.THIN)
                {
                    cellStyleClone.BorderRight = BorderStyle.Thin;
                }
            }

            if (temp.Cell.TopBorder != SCellBorderType.NONE)
            {
                if (temp.Cell.TopBorder == SCellBorderType.THICK)
                {
                    cellStyleClone.BorderTop = BorderStyle.Thick;
                }
                else if (temp.Cell.TopBorder == SCellBorderType.THIN)
                {
                    cellStyleClone.BorderTop = BorderStyle.Thin;
                }
            }

            // The style is built only after font, alignment, fill and borders have all been set on
            // the clone.
            ICellStyle cellStyle = cellStyleInstance.CreateCellStyle(cellStyleClone);

            // Defined-function cells are stored as numbers when the text parses as a double in the
            // current culture, e.g. "12.5" becomes 12.5, and as text otherwise.
            if (temp.IsDefineFunc)
            {
                try
                {
                    double digit = double.Parse(value);
                    iCell.SetCellValue(digit);
                }
                catch
                {
                    iCell.SetCellValue(value);
                }
            }
            else if (temp.IsCommonFunc)
            {
                // The first character of the value is dropped to form the formula, e.g.
                // "=SUM(A1:A3)" sets SUM(A1:A3). An empty value throws here.
                iCell.CellFormula = value.Substring(1);
                iCell.SetCellValue(value);

            }
            else
            {
                iCell.SetCellValue(value);
            }

            iCell.CellStyle = cellStyle;
        }

        /// <summary>
        /// Writes one template row. All cells in rowCellInfo must share one RowIndex and cover
        /// every column from the lowest to the highest ColumnIndex, because pos advances once per
        /// column. With dtRow the values come from that data row, otherwise from the template.
        /// Returns the row's 1-based index, its column span and one DTRowCol per column.
        /// </summary>
        private RowInfoSet SetRowStyle(List<CellInfo> rowCellInfo,
            ModelObject mode, int sheetIndex, ISheet sheet, List<string> dtRow = null)
        {
            RowInfoSet rowInfoSet = new RowInfoSet();
            rowInfoSet.DT = new List<DTRowCol>();
            List<CellInfo> dt = rowCellInfo.OrderBy(w => w.ColumnIndex).ToList();
            int startCol = dt[0].ColumnIndex;
            int endCol = dt[dt.Count - 1].ColumnIndex;
            int tRow = dt[0].RowIndex;
            // The row is created on the sheet at sheetIndex, which must be the same sheet passed
            // as sheet, since widths and merges go to sheet. tRow is 1-based, so template row 3
            // becomes sheet row 2.
            IRow row = Workbook.GetSheetAt(sheetIndex).CreateRow(tRow - 1);
            RowHeightInfo rh = mode.RowHeight.Find(w => w.RowIndex == tRow);
            if (rh != null)
            {
                row.HeightInPoints = (float)rh.Height;
            }
            // Counts data columns. It advances once per unmerged cell and once per merge at its
            // top-left cell, so all cells of a merge share one data column. E.g. columns A, B, C
            // with B:C merged give data columns 0, 1, 1.
            int dataTableColumnIndex = -1;



            // j is the 0-based sheet column and pos the index into the sorted cells, and the two
            // advance together.
            for (int j = startCol - 1, pos = 0; j < endCol; j++)
            {
                if (dt[pos].IsMerge
                    && dt[pos].Top == dt[pos].RowIndex && dt[pos].Left == dt[pos].ColumnIndex)
                {
                    dataTableColumnIndex++;
                }


                if (!dt[pos].IsMerge)
                {
                    dataTableColumnIndex++;
                    // An unmerged cell gets a one-cell range at its own position. A merged cell
                    // keeps the merge's bounds, so isIncludeRange can find the merge from any
                    // column inside it.
                    rowInfoSet.DT.Add(new DTRowCol()
                    {
                        RowIndex = tRow,
                        ColumnIndex = dt[pos].ColumnIndex,
                        dtColumnIndex = dataTableColumnIndex,
                        IsMerge = dt[pos].IsMerge,
                        Top = tRow, Bottom = tRow, Left = dt[pos].ColumnIndex, Right = dt[pos].ColumnIndex
                    });
                }
                else
                {
                    rowInfoSet.DT.Add(new DTRowCol()
                    {
                        RowIndex = tRow,
                        ColumnIndex = dt[pos].ColumnIndex,
                        dtColumnIndex = dataTableColumnIndex,
                        IsMerge = dt[pos].IsMerge,
                        Top = dt[pos].Top, Bottom = dt[pos].Bottom, Left = dt[pos].Left, Right = dt[pos].Right
                    });
                }

                ColumnWidthInfo cw = mode.ColumnWidth.Find(w => (w.ColumnIndex - 1) == j);
                double newWidth = 0;
                if (cw != null)
                {
                    // The template width is converted to character units, rounded to two decimals
                    // and capped at 255. The cast before multiplying by 256 drops the fraction.
                    // E.g. width 75 gives 10 and 2560, and width 1800 is capped to 255, giving
                    // 65280. Columns without a width entry keep the sheet default.
                    newWidth = (Math.Truncate(((cw.Width - 5) / 7) * 100 + 0.5)) / 100;
                    if (newWidth > 255)
                    {
                        newWidth = 255;
                    }
                    sheet.SetColumnWidth(j, (int)newWidth * 256);
                }
                // dtRow is indexed by data column, so it needs an entry for every data column
                // counted so far.
                SetStyleCell(sheet, row, j, dt[pos],dtRow!=null? dtRow[dataTableColumnIndex].ToString() : dt[pos].Value);

                pos++;
            }


            rowInfoSet.RowIndex = tRow;
            rowInfoSet.StartCol = startCol;
            rowInfoSet.EndCol = endCol;

            return rowInfoSet;
        }

        /// <summary>
        /// Fills sheet from the template mode and the data source. Header rows above FirstDataIndex
        /// come from the template, data group 0 is written into the template's data row, and each
        /// further group is copied below it. Returns early, leaving the sheet empty or header-only,
        /// when there are no groups, no header cells or no data-row cells.
        /// </summary>
        public void ResoveTemplate(ModelObject mode, ISheet sheet, IHistoryDataSource dataSource,int sheetIndex)
        {
            // Stored for CopyRange, which finds the sheet by this index.
            currentSheetIndex = sheetIndex;
            if (dataSource==null || dataSource.GroupCount == 0)
            {
                return;
            }

            List<CellInfo> cellHeader = mode.Cells.FindAll(w => w.RowIndex < mode.FirstDataIndex);

            if (cellHeader == null || cellHeader.Count == 0)
            {
                return;
            }

            // Each header row is written separately, in the order its row first appears in the
            // template cells.
            var cellsGroup = from w in cellHeader group w by w.RowIndex into g select g;
            // Lowest 1-based header row index. The rows above it are filled with empty cells next.
            int firstDataRowIndex = cellHeader.Min(w => w.RowIndex);
            foreach (var item in cellsGroup)
            {
                List<CellInfo> cells = item.ToList();
                SetRowStyle(cells, mode,sheetIndex,sheet);
            }

            // E.g. with the first header row at 3, sheet rows 0 and 1 are created, each with empty
            // cells in columns 0 to ColumCount - 2.
            for (int i = 0; i < firstDataRowIndex - 1; i++)
            {
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < mode.ColumCount - 1; j++)
                {
                    row.CreateCell(j);
                }
            }


            // Only cells on the FirstDataIndex row form the data row template; this method writes
            // no template rows after it.
            List<CellInfo> rowCellInfo = mode.Cells.FindAll(wde => wde.RowIndex == mode.FirstDataIndex);
            if (rowCellInfo == null || rowCellInfo.Count == 0)
            {
                return;
            }

            // Group 0 is written into the template row itself with full styling. That row is also
            // the style source CopyRange reads for every later group.
            RowInfoSet rowInfo = SetRowStyle(rowCellInfo, mode,sheetIndex,sheet,dataSource.GetRowData(0));
            if (rowInfo == null)
            {
                return;
            }
            // Each group takes h rows, the height of the data row's tallest merge (1 without one),
            // so group g goes to 0-based row RowIndex - 1 + g*h, directly below the group before.
            // E.g. with RowIndex 3 and h = 1, group 1 lands on 0-based row 3 (Excel row 4). The
            // last group handled is GroupCount - 1.
            int h = rowInfo.DT.Max(w => w.Bottom - w.Top) + 1;
            for (int i = rowInfo.RowIndex - 1 + h, groupIndex = 1; groupIndex < dataSource.GroupCount; i += h, groupIndex++)
            {
                for (int j = rowInfo.StartCol - 1; j < rowInfo.EndCol; j++)
                {
                    // Finds the DTRowCol that covers this 1-based column on the template row. For
                    // a merge this is its left-most cell, so every column of the merge gets the
                    // same data column.
                    DTRowCol row = isIncludeRange(rowInfo, rowInfo.RowIndex, j+1);
                    if (row != null)
                    {
                        // Later groups get the template cell's style and the data as text; no
                        // numeric parse or formula is applied, unlike group 0.
                        CopyRange(rowInfo.RowIndex - 1, j, i, j, dataSource.GetCellData(groupIndex, row.dtColumnIndex));
                        // Only the merge's left-most column registers it, so each merge is added
                        // once per group.
                        if (row != null && row.IsMerge && j + 1 == row.Left)
                        {
                            // The merge starts at the group's row i and keeps its template height,
                            // within the group's h rows. A one-row merge is just row i.
                            int ri = i;
                            int ri2 = i + (row.Bottom - row.Top);
                            sheet.AddMergedRegion(new CellRangeAddress(ri, ri2, row.Left - 1, row.Right - 1));


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry in column order whose 1-based range contains (row, column), or
        /// null when set is null or no entry covers it.
        /// </summary>
        private DTRowCol isIncludeRange(RowInfoSet set, int row, int column)
        {
            if (set == null)
            {
                return null;
            }

            foreach (DTRowCol item in set.DT)
            {
                if (row >= item.Top && row <= item.Bottom
                    && column >= item.Left && column <= item.Right)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies one cell's style onto another and writes cellValue as text, both on the
        /// sheet being built. Nothing is written if the source row or cell is missing. A
        /// newly created target row takes the source row's height.
        /// </summary>
        private void CopyRange(int fromRowIndex, int fromColIndex, int toRowIndex, int toColIndex, string cellValue)
        {
            IRow fromRow = Workbook.GetSheetAt(currentSheetIndex).GetRow(fromRowIndex);
            ICell fromCell = fromRow != null ? fromRow.GetCell(fromColIndex) : null;
            if (fromRow != null && fromCell != null)
            {
                IRow toRow = null;
                ICell toCell = null;
                // The target row is created only once, and later columns of the same group reuse
                // it. An existing row keeps its own height.
                toRow = Workbook.GetSheetAt(currentSheetIndex).GetRow(toRowIndex);
                if (toRow == null)
                {
                    toRow = Workbook.GetSheetAt(currentSheetIndex).CreateRow(toRowIndex);
                    toRow.HeightInPoints = fromRow.HeightInPoints;
                }

                toCell = toRow.GetCell(toColIndex);
                if (toCell == null)
                {
                    toCell = toRow.CreateCell(toColIndex);
                }

                // The target is given the same workbook style object as the source cell.
                toCell.CellStyle = fromCell.CellStyle;

                toCell.SetCellValue(cellValue);
            }
        }
    }

    /// <summary>
    /// Result of SetRowStyle: the template row's 1-based index, its 1-based first and last column,
    /// and one DTRowCol per column.
    /// </summary>
    class RowInfoSet
    {
        public int RowIndex { get; set; }

        public int StartCol { get; set; }

        public int EndCol { get; set; }

        public List<DTRowCol> DT { get; set; }
    }
    /// <summary>
    /// Maps one template column to its data column (dtColumnIndex) and carries the 1-based bounds
    /// of its range: a single cell when unmerged, the whole merge when merged.
    /// </summary>
    class DTRowCol
    {
        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public int dtColumnIndex { get; set; }

        public bool IsMerge { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }

        public int Left { get; set; }

        public int Right { get; set; }
    }
}
