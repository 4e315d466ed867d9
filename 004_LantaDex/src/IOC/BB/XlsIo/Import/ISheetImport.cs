/*
 * Copies sheet layout from an NPOI sheet into a GridModel: row and column counts, merged regions,
 * row heights and column widths. The grid keeps index 0 for headers, so sheet index i maps to grid
 * index i + 1 throughout. The copy methods throw ArgumentNullException for a null grid or sheet.
 * They only fill rows and columns the grid already has, so the counts bound what gets copied.
 */
using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.IOC.BB.Helper;
using NPOI.SS.UserModel;
using System;

using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.XlsIo;

namespace LantaDex.IOC.BB.XlsIo.Import
{
    public class ISheetImport
    {
        private static PdfUnitConvertor univconv = new PdfUnitConvertor();

        /// <summary>
        /// 从Excel导入行数
        /// </summary>
        public static void RowCountImport(ISheet sheet, GridModel grid)
        {
            // LastRowNum is zero-based, so LastRowNum 49 means 50 sheet rows, and the grid then
            // needs RowCount 51 to hold them after its header row. This method only ever grows the
            // grid and never shrinks it.
            int actualRowCount = sheet.LastRowNum + 1;
            int currRowCount = grid.RowCount - 1;
            //导入的行数大于当前行数时进行更新
            if (actualRowCount > currRowCount)
            {
                grid.RowCount = actualRowCount + 1;
            }
        }

        /// <summary>
        /// 更新行列数
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="grid"></param>
        public static void RowCountAndColCountUpdate(ISheet sheet, GridModel grid)
        {
            // Unlike RowCountImport, this sets both line counts unconditionally, so it can also
            // shrink the grid.
            int actualRowCount = sheet.LastRowNum + 1;
            int actualColumk = InsertDeleteCellsHelper.GetColumnNumber(sheet);
            grid.RowHeights.LineCount = actualRowCount + 1;
            grid.ColumnWidths.LineCount = actualColumk + 1;
        }

        public static void CopyMergesToGrid(ISheet sheet, GridModel grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }

            var coveredRanges = grid.CoveredCells;
            // Existing covered cells are cleared first, so the grid ends up holding only the
            // sheet's merges. Any exception stops the loop without notice and keeps the regions
            // added so far.
            coveredRanges.Clear();
            var regionsCount = sheet.NumMergedRegions;
            try
            {
                for (int i = 0; i < regionsCount; i++)
                {
                    var region = sheet.GetMergedRegion(i);
                    var mergedRange = GridRangeInfo.Cells(region.FirstRow + 1, region.FirstColumn + 1, region.LastRow + 1, region.LastColumn + 1);
                    coveredRanges.Add(new CoveredCellInfo(mergedRange.Top, mergedRange.Left, mergedRange.Bottom, mergedRange.Right)); ;
                }
            }
            catch { }
        }

        public static void CopyRowHeightToGrid(ISheet sheet, GridModel grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            for (int r = 1; r < grid.RowCount; r++)
            {
                // Missing sheet rows and zero heights leave the grid's current height unchanged;
                // other heights are converted from points to pixels.
                if (sheet.GetRow(r - 1) != null)
                {
                    var rowHeight = sheet.GetRow(r - 1).HeightInPoints;
                    if (rowHeight != 0)
                    {
                        grid.RowHeights[r] = univconv.ConvertToPixels(rowHeight, PdfGraphicsUnit.Point);
                    }
                }
            }
        }

        public static void CopyColumnWidthToGrid(ISheet sheet, GridModel grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            for (int c = 1; c < grid.ColumnCount; c++)
            {
                // Widths are read in NPOI width units and converted to pixels, and a zero width
                // keeps the grid's current width.
                var colWidth = sheet.GetColumnWidth(c - 1);
                if (colWidth != 0)
                {
                    grid.ColumnWidths[c] = MSExcelUtil.widthUnits2Pixel((short)colWidth);
                }
            }
        }

        /// <summary>
        /// Removes the covered cell found at each position of the inclusive range.
        /// </summary>
        private static void RemoveCoveredRange(GridRangeInfo range, GridCoveredCellInfoCollection coversRange)
        {
            for (int i = range.Top; i <= range.Bottom; i++)
            {
                for (int j = range.Left; j <= range.Right; j++)
                {
                    var coveredCell = coversRange.GetCoveredCell(i, j);
                    coversRange.Remove(coveredCell);
                }
            }
        }
    }
}
