using System;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Graphics;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Writes the cells of a grid model to a PDF file: the PDF range (or every row and column),
    /// with the grid's sizes, merges, texts, fonts, fills, alignment and borders, on pages of the
    /// model's PDF size and margin.
    /// </summary>
    public class TableToPdfExport
    {
        private readonly PdfUnitConvertor convertor = new PdfUnitConvertor();

        /// <summary>
        /// Writes the model to the file.
        /// </summary>
        public void ExportToPdf(string fileName, GridModel model)
        {
            GridRangeInfo range = model.PdfRange != null && !model.PdfRange.IsEmpty
                ? model.PdfRange.ExpandRange(model.RowCount - 1, model.ColumnCount - 1)
                : GridRangeInfo.Cells(1, 1, model.RowCount - 1, model.ColumnCount - 1);
            using (PdfDocument document = new PdfDocument())
            {
                document.PageSettings = new PdfPageSettings(model.PdfSize, model.PdfMargin);
                PdfPage page = document.Pages.Add();
                PdfGrid grid = new PdfGrid();
                grid.Style.AllowHorizontalOverflow = true;
                grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
                grid.Columns.Add(range.Width);
                for (int c = range.Left; c <= range.Right; c++)
                {
                    grid.Columns[c - range.Left].Width = convertor.ConvertFromPixels((float)model.ColumnWidths.GetVisibleSize(c), PdfGraphicsUnit.Point);
                }
                for (int r = range.Top; r <= range.Bottom; r++)
                {
                    PdfGridRow row = grid.Rows.Add();
                    row.Height = convertor.ConvertFromPixels((float)model.RowHeights.GetVisibleSize(r), PdfGraphicsUnit.Point);
                    for (int c = range.Left; c <= range.Right; c++)
                    {
                        FillCell(row.Cells[c - range.Left], model, model[r, c], range);
                    }
                }
                grid.Draw(page, new System.Drawing.PointF(0, 0), new PdfGridLayoutFormat { Layout = PdfLayoutType.Paginate, Break = PdfLayoutBreakType.FitElement });
                document.Save(fileName);
            }
        }

        private void FillCell(PdfGridCell cell, GridModel model, GridStyleInfo style, GridRangeInfo range)
        {
            cell.Value = style.FormattedText;
            CoveredCellInfo covered = model.CoveredCells.GetCoveredCell(style.RowIndex, style.ColumnIndex);
            if (covered != null && covered.Top == style.RowIndex && covered.Left == style.ColumnIndex)
            {
                cell.RowSpan = Math.Min(covered.Bottom, range.Bottom) - covered.Top + 1;
                cell.ColumnSpan = Math.Min(covered.Right, range.Right) - covered.Left + 1;
            }
            PdfGridCellStyle pdfStyle = cell.Style;
            pdfStyle.BackgroundBrush = GridPdfConverterControl.ConvertToPdfBrush(style.Background);
            pdfStyle.TextBrush = GridPdfConverterControl.ConvertToPdfBrush(style.Foreground);
            GridFontInfo font = style.Font;
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (font.FontWeight.ToOpenTypeWeight() >= System.Windows.FontWeights.Bold.ToOpenTypeWeight())
            {
                fontStyle |= System.Drawing.FontStyle.Bold;
            }
            if (font.FontStyle == System.Windows.FontStyles.Italic)
            {
                fontStyle |= System.Drawing.FontStyle.Italic;
            }
            if (font.TextDecorations != null && font.TextDecorations.Count > 0)
            {
                fontStyle |= System.Drawing.FontStyle.Underline;
            }
            string family = font.FontFamily != null ? font.FontFamily.Source : "Arial";
            float size = convertor.ConvertFromPixels((float)font.FontSize, PdfGraphicsUnit.Point);
            pdfStyle.Font = new PdfTrueTypeFont(new System.Drawing.Font(family, size > 0 ? size : 9f, fontStyle), true);
            switch (style.HorizontalAlignment)
            {
                case System.Windows.HorizontalAlignment.Center:
                    pdfStyle.StringFormat.Alignment = PdfTextAlignment.Center;
                    break;
                case System.Windows.HorizontalAlignment.Right:
                    pdfStyle.StringFormat.Alignment = PdfTextAlignment.Right;
                    break;
                default:
                    pdfStyle.StringFormat.Alignment = PdfTextAlignment.Left;
                    break;
            }
            switch (style.VerticalAlignment)
            {
                case System.Windows.VerticalAlignment.Top:
                    pdfStyle.StringFormat.LineAlignment = PdfVerticalAlignment.Top;
                    break;
                case System.Windows.VerticalAlignment.Bottom:
                    pdfStyle.StringFormat.LineAlignment = PdfVerticalAlignment.Bottom;
                    break;
                default:
                    pdfStyle.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
                    break;
            }
            pdfStyle.StringFormat.WordWrap = style.TextWrapping == System.Windows.TextWrapping.Wrap;
            CellBordersInfo borders = style.Borders;
            pdfStyle.Borders.IsShow = model.IshowPdfBorder || borders.Top != null || borders.Bottom != null || borders.Left != null || borders.Right != null;
            pdfStyle.Borders.Top = BorderOf(borders.Top, model.IshowPdfBorder);
            pdfStyle.Borders.Bottom = BorderOf(borders.Bottom, model.IshowPdfBorder);
            pdfStyle.Borders.Left = BorderOf(borders.Left, model.IshowPdfBorder);
            pdfStyle.Borders.Right = BorderOf(borders.Right, model.IshowPdfBorder);
        }

        private static PdfPen BorderOf(Pen pen, bool showGrid)
        {
            if (pen != null)
            {
                return GridPdfConverterControl.ConvertToPdfBorder(pen);
            }
            return showGrid ? new PdfPen(new PdfColor(System.Drawing.Color.Black), 0.5f) : null;
        }
    }
}
