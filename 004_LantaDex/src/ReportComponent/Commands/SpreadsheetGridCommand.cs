/*
 * Replaces whole cell styles in a range with those from a style array, after the base change-cells
 * command has run. Header row 0 and header column 0 are skipped, and a null style leaves its cell
 * as it was. The active view then repaints its cells.
 */
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System.IO.IsolatedStorage;
using NPOI.XSSF.Util;

namespace LantaDex.ReportComponent.Commands
{
    public class SpreadsheetGridCommand : GridChangeCellsCommand
    {
        public GridRangeInfo gridRange;

        public GridStyleInfo[] gridCellsInfo;

        private GridModel control;

        /// <summary>
        /// 样式属性
        /// </summary>
        public StyleInfoProperty changedSip;

        public SpreadsheetGridCommand(GridModel table, GridRangeInfo range,
                                      GridStyleInfo[] cellsInfo, StyleModifyType type, StyleInfoProperty sip)
            : base(table, range, cellsInfo, type)
        {
            this.gridRange = range;
            this.gridCellsInfo = cellsInfo;
            this.control = table;
            this.changedSip = sip;
        }

        public override void Execute()
        {
            base.Execute();
            for (int r = this.gridRange.Top; r <= this.gridRange.Bottom; r++)
            {
                for (int c = this.gridRange.Left; c <= this.gridRange.Right; c++)
                {
                    // The index is computed before the header check, so skipping row or column 0
                    // does not shift later cells. For example, in a range 3 wide starting at
                    // (0,0), cell (1,1) reads index 4.
                    int index = (r - this.gridRange.Top) * this.gridRange.Width + (c - this.gridRange.Left);
                    if (c == 0 || r == 0)
                        continue;
                    GridStyleInfo style = gridCellsInfo[index];

                    ExportCellToExcel(r, c, style);
                }
            }
            this.control.ActiveGridView.InvalidateCells();
        }

        public void ExportCellToExcel(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {

            if (styleInfo != null)
            {
                // The whole style object is assigned to the cell, not its properties one by one.
                control[rowIndex, columnIndex] = styleInfo;               
            }
        }

        void SetCellValue(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {
        }

        void SetFontToExcelRange(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {
        }

        void SetAlignment(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {

        }

        void SetExcelBorderStyle(int rowIndex, int columnIndex, GridStyleInfo gridCell)
        {

        }

        void SetBorder(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {
            // Cells without borders are left alone and cause no repaint.
            if (styleInfo.HasBorders)
            {
                SetExcelBorderStyle(rowIndex, columnIndex, styleInfo);
                this.control.ActiveGridView.InvalidateVisual();
            }
        }

        void SetBrush(int rowIndex, int columnIndex, GridStyleInfo styleInfo)
        {
        }
    }
}
