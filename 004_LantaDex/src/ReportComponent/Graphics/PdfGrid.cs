using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;

namespace LantaDex.ReportComponent.Graphics
{
    /// <summary>
    /// The four border pens of a grid cell.
    /// </summary>
    public class PdfBorders : ICloneable
    {
        public PdfBorders()
        {
            PdfPen pen = new PdfPen(new PdfColor(Color.Black), 0.5f);
            Top = pen;
            Left = pen;
            Bottom = pen;
            Right = pen;
            IsShow = true;
        }

        public PdfPen Top { get; set; }

        public PdfPen Left { get; set; }

        public PdfPen Bottom { get; set; }

        public PdfPen Right { get; set; }

        /// <summary>Sets the four pens.</summary>
        public PdfPen All
        {
            set
            {
                Top = value;
                Left = value;
                Bottom = value;
                Right = value;
            }
        }

        /// <summary>False draws no border.</summary>
        public bool IsShow { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// The look of a grid cell.
    /// </summary>
    public class PdfGridCellStyle : ICloneable
    {
        public PdfGridCellStyle()
        {
            Borders = new PdfBorders();
            StringFormat = new PdfStringFormat();
        }

        public PdfBrush BackgroundBrush { get; set; }

        public PdfImage BackgroundImage { get; set; }

        public PdfBorders Borders { get; set; }

        /// <summary>The font; null for the grid's default.</summary>
        public PdfFont Font { get; set; }

        /// <summary>The text colour; null for black.</summary>
        public PdfBrush TextBrush { get; set; }

        public PdfStringFormat StringFormat { get; set; }

        /// <summary>A copy whose borders and string format are copies too.</summary>
        public object Clone()
        {
            PdfGridCellStyle copy = (PdfGridCellStyle)MemberwiseClone();
            copy.Borders = (PdfBorders)Borders.Clone();
            copy.StringFormat = (PdfStringFormat)StringFormat.Clone();
            return copy;
        }
    }

    /// <summary>
    /// How a grid spreads over pages.
    /// </summary>
    public class PdfGridStyle
    {
        /// <summary>True lets columns wider than the page go on further pages.</summary>
        public bool AllowHorizontalOverflow { get; set; }

        /// <summary>Where the columns that do not fit go.</summary>
        public PdfHorizontalOverflowType HorizontalOverflowType { get; set; }

        /// <summary>Space between a cell's border and its text, in points.</summary>
        public float CellPadding { get; set; } = 2f;
    }

    /// <summary>
    /// How a grid is laid out over pages.
    /// </summary>
    public class PdfGridLayoutFormat
    {
        public PdfLayoutType Layout { get; set; }

        public PdfLayoutBreakType Break { get; set; }
    }

    /// <summary>
    /// A column of a grid.
    /// </summary>
    public class PdfGridColumn
    {
        /// <summary>Width in points; 0 shares the free width with the other such columns.</summary>
        public float Width { get; set; }
    }

    /// <summary>
    /// The columns of a grid.
    /// </summary>
    public class PdfGridColumnCollection : IEnumerable<PdfGridColumn>
    {
        private readonly PdfGrid grid;
        private readonly List<PdfGridColumn> columns = new List<PdfGridColumn>();

        internal PdfGridColumnCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public PdfGridColumn this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>Adds count columns; the rows get their cells.</summary>
        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Add();
            }
        }

        /// <summary>Adds a column; the rows get their cell.</summary>
        public PdfGridColumn Add()
        {
            PdfGridColumn column = new PdfGridColumn();
            columns.Add(column);
            foreach (PdfGridRow row in grid.Rows)
            {
                row.Cells.AddCell();
            }
            return column;
        }

        public IEnumerator<PdfGridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }

    /// <summary>
    /// A cell of a grid.
    /// </summary>
    public class PdfGridCell
    {
        private PdfStringFormat stringFormat;

        public PdfGridCell()
        {
            Style = new PdfGridCellStyle();
            RowSpan = 1;
            ColumnSpan = 1;
        }

        /// <summary>The content: text, or any value shown as text.</summary>
        public object Value { get; set; }

        /// <summary>Rows the cell covers.</summary>
        public int RowSpan { get; set; }

        /// <summary>Columns the cell covers.</summary>
        public int ColumnSpan { get; set; }

        public PdfGridCellStyle Style { get; set; }

        /// <summary>How the text lines up; the style's until set on the cell.</summary>
        public PdfStringFormat StringFormat
        {
            get { return stringFormat ?? (stringFormat = Style != null ? (PdfStringFormat)Style.StringFormat.Clone() : new PdfStringFormat()); }
            set { stringFormat = value; }
        }

        internal PdfStringFormat EffectiveStringFormat
        {
            get { return stringFormat ?? (Style != null ? Style.StringFormat : new PdfStringFormat()); }
        }
    }

    /// <summary>
    /// The cells of a row.
    /// </summary>
    public class PdfGridCellCollection : IEnumerable<PdfGridCell>
    {
        private readonly List<PdfGridCell> cells = new List<PdfGridCell>();

        public int Count
        {
            get { return cells.Count; }
        }

        public PdfGridCell this[int index]
        {
            get { return cells[index]; }
        }

        internal void AddCell()
        {
            cells.Add(new PdfGridCell());
        }

        public IEnumerator<PdfGridCell> GetEnumerator()
        {
            return cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return cells.GetEnumerator();
        }
    }

    /// <summary>
    /// A row of a grid.
    /// </summary>
    public class PdfGridRow
    {
        internal PdfGridRow(int rowIndex, int columnCount)
        {
            RowIndex = rowIndex;
            Cells = new PdfGridCellCollection();
            for (int i = 0; i < columnCount; i++)
            {
                Cells.AddCell();
            }
        }

        /// <summary>Position of the row in the grid.</summary>
        public int RowIndex { get; private set; }

        public PdfGridCellCollection Cells { get; private set; }

        /// <summary>Height in points; 0 fits the text.</summary>
        public float Height { get; set; }
    }

    /// <summary>
    /// The rows of a grid.
    /// </summary>
    public class PdfGridRowCollection : List<PdfGridRow>
    {
        private readonly PdfGrid grid;

        internal PdfGridRowCollection(PdfGrid grid)
        {
            this.grid = grid;
        }

        /// <summary>Adds a row with a cell for each column.</summary>
        public PdfGridRow Add()
        {
            PdfGridRow row = new PdfGridRow(Count, grid.Columns.Count);
            base.Add(row);
            return row;
        }
    }

    /// <summary>
    /// A table drawn onto pages with PDFsharp: rows flow down and on to new pages, columns too
    /// wide for the page go on later pages, cells may span rows and columns.
    /// </summary>
    public class PdfGrid
    {
        private readonly Dictionary<int, PdfGridCellStyle> styles = new Dictionary<int, PdfGridCellStyle>();

        public PdfGrid()
        {
            Columns = new PdfGridColumnCollection(this);
            Rows = new PdfGridRowCollection(this);
            Style = new PdfGridStyle();
        }

        public PdfGridColumnCollection Columns { get; private set; }

        public PdfGridRowCollection Rows { get; private set; }

        public PdfGridStyle Style { get; private set; }

        /// <summary>True draws the first row again at the top of each page.</summary>
        public bool RepeatHeader { get; set; }

        /// <summary>Keeps a style under a key.</summary>
        public void CreateStyle(int key, PdfGridCellStyle style)
        {
            styles[key] = style;
        }

        /// <summary>The style kept under the key, or null.</summary>
        public object GetStyleAt(int key)
        {
            PdfGridCellStyle style;
            return styles.TryGetValue(key, out style) ? style : null;
        }

        /// <summary>
        /// Draws the grid from the location (inside the page margins) on.
        /// </summary>
        public void Draw(PdfPage page, PointF location, PdfGridLayoutFormat format)
        {
            if (Columns.Count == 0 || Rows.Count == 0)
            {
                return;
            }
            PdfFontSetup.Ensure();
            SizeF client = page.ClientSize;
            float[] widths = ColumnWidths(client.Width);
            List<int[]> groups = ColumnGroups(widths, client.Width - location.X);
            PdfPage current = page;
            for (int g = 0; g < groups.Count; g++)
            {
                int[] group = groups[g];
                float y = g == 0 ? location.Y : 0;
                float x0 = g == 0 ? location.X : 0;
                if (g > 0)
                {
                    current = page.Document.Pages.Add();
                }
                float[] heights = new float[Rows.Count];
                for (int r = 0; r < Rows.Count; r++)
                {
                    heights[r] = RowHeight(current, Rows[r], widths);
                }
                for (int r = 0; r < Rows.Count; r++)
                {
                    if (y + heights[r] > client.Height && y > 0 && format != null && format.Layout == PdfLayoutType.Paginate)
                    {
                        current = page.Document.Pages.Add();
                        y = 0;
                        if (RepeatHeader && r > 0)
                        {
                            DrawRow(current, 0, group, widths, heights, x0, y, client.Height);
                            y += heights[0];
                        }
                    }
                    else if (y + heights[r] > client.Height && format != null && format.Layout == PdfLayoutType.OnePage)
                    {
                        break;
                    }
                    DrawRow(current, r, group, widths, heights, x0, y, client.Height);
                    y += heights[r];
                }
            }
        }

        private float[] ColumnWidths(float available)
        {
            float[] widths = new float[Columns.Count];
            float set = 0;
            int unset = 0;
            for (int i = 0; i < widths.Length; i++)
            {
                widths[i] = Columns[i].Width;
                if (widths[i] > 0)
                {
                    set += widths[i];
                }
                else
                {
                    unset++;
                }
            }
            if (unset > 0)
            {
                float share = Math.Max(20f, (available - set) / unset);
                for (int i = 0; i < widths.Length; i++)
                {
                    if (widths[i] <= 0)
                    {
                        widths[i] = share;
                    }
                }
            }
            return widths;
        }

        private List<int[]> ColumnGroups(float[] widths, float available)
        {
            List<int[]> groups = new List<int[]>();
            List<int> group = new List<int>();
            float used = 0;
            for (int i = 0; i < widths.Length; i++)
            {
                if (Style.AllowHorizontalOverflow && group.Count > 0 && used + widths[i] > available)
                {
                    groups.Add(group.ToArray());
                    group = new List<int>();
                    used = 0;
                }
                group.Add(i);
                used += widths[i];
            }
            groups.Add(group.ToArray());
            return groups;
        }

        private float RowHeight(PdfPage page, PdfGridRow row, float[] widths)
        {
            if (row.Height > 0)
            {
                return row.Height;
            }
            float height = 0;
            for (int c = 0; c < row.Cells.Count && c < widths.Length; c++)
            {
                PdfGridCell cell = row.Cells[c];
                if (cell.RowSpan > 1)
                {
                    continue;
                }
                float width = 0;
                for (int k = c; k < c + Math.Max(1, cell.ColumnSpan) && k < widths.Length; k++)
                {
                    width += widths[k];
                }
                XFont font = FontOf(cell);
                string text = cell.Value != null ? cell.Value.ToString() : string.Empty;
                int lines = WrapText(page.Graphics, text, font, width - 2 * Style.CellPadding, cell.EffectiveStringFormat.WordWrap).Count;
                height = Math.Max(height, (float)(lines * font.GetHeight()) + 2 * Style.CellPadding);
            }
            return Math.Max(height, 12f);
        }

        private void DrawRow(PdfPage page, int r, int[] group, float[] widths, float[] heights, float x0, float y, float pageHeight)
        {
            XGraphics gfx = page.Graphics;
            PdfGridRow row = Rows[r];
            float x = x0;
            foreach (int c in group)
            {
                PdfGridCell cell = row.Cells[c];
                if (IsCovered(r, c))
                {
                    x += widths[c];
                    continue;
                }
                float width = 0;
                for (int k = c; k < c + Math.Max(1, cell.ColumnSpan) && k < widths.Length; k++)
                {
                    if (Array.IndexOf(group, k) >= 0)
                    {
                        width += widths[k];
                    }
                }
                float height = 0;
                for (int k = r; k < r + Math.Max(1, cell.RowSpan) && k < heights.Length; k++)
                {
                    height += heights[k];
                }
                height = Math.Min(height, Math.Max(heights[r], pageHeight - y));
                XRect rect = new XRect(page.Margins + x, page.Margins + y, width, height);
                DrawCell(gfx, cell, rect);
                x += widths[c];
            }
        }

        private bool IsCovered(int r, int c)
        {
            for (int i = 0; i <= r; i++)
            {
                PdfGridRow row = Rows[i];
                for (int j = 0; j <= c && j < row.Cells.Count; j++)
                {
                    if (i == r && j == c)
                    {
                        continue;
                    }
                    PdfGridCell cell = row.Cells[j];
                    if ((cell.RowSpan > 1 || cell.ColumnSpan > 1) && i + cell.RowSpan > r && j + cell.ColumnSpan > c)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private XFont FontOf(PdfGridCell cell)
        {
            PdfFont font = cell.Style != null ? cell.Style.Font : null;
            return font != null ? font.ToXFont() : new XFont("Arial", 9);
        }

        private void DrawCell(XGraphics gfx, PdfGridCell cell, XRect rect)
        {
            PdfGridCellStyle style = cell.Style ?? new PdfGridCellStyle();
            if (style.BackgroundBrush != null && !style.BackgroundBrush.IsTransparent)
            {
                gfx.DrawRectangle(style.BackgroundBrush.ToXBrush(), rect);
            }
            if (style.BackgroundImage != null)
            {
                using (XImage image = style.BackgroundImage.ToXImage())
                {
                    gfx.DrawImage(image, rect);
                }
            }
            string text = cell.Value != null ? cell.Value.ToString() : string.Empty;
            if (text.Length > 0)
            {
                DrawText(gfx, cell, style, text, rect);
            }
            PdfBorders borders = style.Borders;
            if (borders != null && borders.IsShow)
            {
                DrawLine(gfx, borders.Top, rect.Left, rect.Top, rect.Right, rect.Top);
                DrawLine(gfx, borders.Bottom, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                DrawLine(gfx, borders.Left, rect.Left, rect.Top, rect.Left, rect.Bottom);
                DrawLine(gfx, borders.Right, rect.Right, rect.Top, rect.Right, rect.Bottom);
            }
        }

        private static void DrawLine(XGraphics gfx, PdfPen pen, double x1, double y1, double x2, double y2)
        {
            if (pen != null && pen.IsVisible)
            {
                gfx.DrawLine(pen.ToXPen(), x1, y1, x2, y2);
            }
        }

        private void DrawText(XGraphics gfx, PdfGridCell cell, PdfGridCellStyle style, string text, XRect rect)
        {
            XFont font = FontOf(cell);
            PdfStringFormat format = cell.EffectiveStringFormat;
            double padding = Style.CellPadding;
            List<string> lines = WrapText(gfx, text, font, rect.Width - 2 * padding, format.WordWrap);
            double lineHeight = font.GetHeight();
            double total = lines.Count * lineHeight;
            double y;
            switch (format.LineAlignment)
            {
                case PdfVerticalAlignment.Top:
                    y = rect.Top + padding;
                    break;
                case PdfVerticalAlignment.Bottom:
                    y = rect.Bottom - padding - total;
                    break;
                default:
                    y = rect.Top + (rect.Height - total) / 2;
                    break;
            }
            XBrush brush = style.TextBrush != null ? style.TextBrush.ToXBrush() : XBrushes.Black;
            gfx.Save();
            gfx.IntersectClip(rect);
            foreach (string line in lines)
            {
                double width = gfx.MeasureString(line, font).Width;
                double x;
                switch (format.Alignment)
                {
                    case PdfTextAlignment.Center:
                        x = rect.Left + (rect.Width - width) / 2;
                        break;
                    case PdfTextAlignment.Right:
                        x = rect.Right - padding - width;
                        break;
                    default:
                        x = rect.Left + padding;
                        break;
                }
                gfx.DrawString(line, font, brush, new XPoint(x, y + font.GetHeight() * 0.8), XStringFormats.Default);
                y += lineHeight;
            }
            gfx.Restore();
        }

        /// <summary>
        /// The text broken into lines: at line breaks and, with wrapping, between words (or
        /// characters) so that each line fits the width.
        /// </summary>
        private static List<string> WrapText(XGraphics gfx, string text, XFont font, double width, bool wrap)
        {
            List<string> result = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (!wrap || width <= 0 || gfx.MeasureString(paragraph, font).Width <= width)
                {
                    result.Add(paragraph);
                    continue;
                }
                string line = string.Empty;
                foreach (char ch in paragraph)
                {
                    string next = line + ch;
                    if (line.Length > 0 && gfx.MeasureString(next, font).Width > width)
                    {
                        int space = line.LastIndexOf(' ');
                        if (space > 0 && ch != ' ')
                        {
                            result.Add(line.Substring(0, space));
                            line = line.Substring(space + 1) + ch;
                        }
                        else
                        {
                            result.Add(line);
                            line = ch == ' ' ? string.Empty : ch.ToString();
                        }
                    }
                    else
                    {
                        line = next;
                    }
                }
                result.Add(line);
            }
            return result;
        }
    }
}
