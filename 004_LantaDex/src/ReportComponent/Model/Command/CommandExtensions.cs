using System.Drawing;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.ReportComponent.Model.Command
{
    /// <summary>
    /// The spreadsheet commands that act on the selection, the print area and the PDF area.
    /// </summary>
    public static class CommandExtensions
    {
        /// <summary>Underlines the selection, or not.</summary>
        public static void Underline(DiaViewSpreadsheet grid, ModelObject modelObject, bool underline)
        {
            grid.Underline(modelObject, underline);
        }

        /// <summary>Aligns the selection vertically (the name holds Top, Middle or Bottom).</summary>
        public static void VerticalAlignment(DiaViewSpreadsheet grid, ModelObject modelObject, string alignment)
        {
            grid.SetVerticalAlignment(modelObject, alignment);
        }

        /// <summary>Wraps the text of the selection, or not.</summary>
        public static void WrapText(DiaViewSpreadsheet grid, bool wrap)
        {
            grid.WrapText(wrap);
        }

        /// <summary>
        /// Makes the selection the print area of the sheet: in the workbook and on screen.
        /// </summary>
        public static void SetPrintRange(DiaViewMainControl control, int sheetIndex)
        {
            DiaViewSpreadsheet grid = control.ActiveGrid;
            GridRangeInfo range = grid.Model.SelectedCells.ExpandRange(grid.Model.RowCount - 1, grid.Model.ColumnCount - 1);
            if (range.IsEmpty || sheetIndex < 0)
            {
                return;
            }
            control.Workbook.SetPrintArea(sheetIndex, range.Left - 1, range.Right - 1, range.Top - 1, range.Bottom - 1);
            grid.PrintRangeSetting = range;
            grid.PrintRange = range;
            grid.RenderSpecifiedBorder(range);
        }

        /// <summary>
        /// Clears the print area of the sheet: in the workbook and on screen.
        /// </summary>
        public static void UnPrintRange(DiaViewMainControl control, int sheetIndex)
        {
            if (sheetIndex >= 0 && !string.IsNullOrEmpty(control.Workbook.GetPrintArea(sheetIndex)))
            {
                control.Workbook.RemovePrintArea(sheetIndex);
            }
            DiaViewSpreadsheet grid = control.ActiveGrid;
            grid.PrintRangeSetting = null;
            grid.PrintRange = null;
            grid.RenderSpecifiedBorder(null);
        }

        /// <summary>
        /// Clears the PDF area of the grid.
        /// </summary>
        public static void UnPdfRange(DiaViewSpreadsheet grid)
        {
            grid.Model.PdfRange = null;
            grid.Model.PdfColumnCount = -1;
            grid.RenderPdfBorder(null);
        }

        /// <summary>
        /// Writes the sheet of the index to a PDF file: its first columnCount columns, on pages of
        /// the size (points) with the margin, with cell borders when the sheet asks for them.
        /// </summary>
        public static void ExportExcelToPdf(DiaViewMainControl control, int sheetIndex, int columnCount, string filePath, SizeF size, float margin)
        {
            ModelObject modelObject = control.TabItems[sheetIndex].ModelObject;
            control.Workbook.ExportExcelToPdf(control.Workbook.GetSheetAt(sheetIndex), size.Width, size.Height, margin, columnCount, filePath, modelObject.IsShowPdfBorder);
        }

        /// <summary>
        /// Writes the sheet shown to a PDF file, as <see cref="ExportExcelToPdf"/> does.
        /// </summary>
        public static void ExportToPdf(DiaViewMainControl control, int columnCount, string filePath, SizeF size, float margin)
        {
            ExportExcelToPdf(control, control.ActiveModel.SheetIndex, columnCount, filePath, size, margin);
        }
    }
}
