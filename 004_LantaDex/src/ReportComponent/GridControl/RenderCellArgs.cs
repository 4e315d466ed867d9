using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// What a renderer needs to draw one cell: the grid, the cell's row and column lines, its
    /// rectangle and its style.
    /// </summary>
    public class RenderCellArgs
    {
        public RenderCellArgs(GridControlBase grid, VisibleLineInfo row, VisibleLineInfo column, Rect cellRect, GridRenderStyleInfo style)
        {
            Grid = grid;
            Row = row;
            Column = column;
            CellRect = cellRect;
            Style = style;
        }

        /// <summary>The grid.</summary>
        public GridControlBase Grid { get; private set; }

        /// <summary>The row line.</summary>
        public VisibleLineInfo Row { get; private set; }

        /// <summary>The column line.</summary>
        public VisibleLineInfo Column { get; private set; }

        /// <summary>The rectangle the cell is drawn in.</summary>
        public Rect CellRect { get; private set; }

        /// <summary>The style the cell is drawn with.</summary>
        public GridRenderStyleInfo Style { get; private set; }

        /// <summary>Elements shown in the cell (null: none; cells here are drawn, not hosted).</summary>
        public GridCellUIElements CellUIElements { get; set; }
    }

    /// <summary>
    /// The elements hosted in a cell.
    /// </summary>
    public class GridCellUIElements
    {
        public GridCellUIElements()
        {
            UIElements = new List<UIElement>();
        }

        /// <summary>The elements.</summary>
        public List<UIElement> UIElements { get; private set; }
    }

    /// <summary>
    /// Renderers that host an element of type T in a cell.
    /// </summary>
    public abstract class GridVirtualizingCellRendererBase<T> : GridCellRendererBase where T : UIElement
    {
        /// <summary>
        /// The rectangle an element was arranged in, relative to its parent.
        /// </summary>
        public static Rect GetBounds(UIElement element)
        {
            Vector offset = VisualTreeHelper.GetOffset(element);
            return new Rect(new Point(offset.X, offset.Y), element.RenderSize);
        }
    }

    /// <summary>
    /// Draws a cell's background, borders and text.
    /// </summary>
    public static class GridCellPainter
    {
        /// <summary>
        /// Draws the cell: background, the four borders, then the text.
        /// </summary>
        public static void DrawCell(DrawingContext dc, Rect rect, GridStyleInfo style, string text)
        {
            if (style.Background != null)
            {
                dc.DrawRectangle(style.Background, null, rect);
            }
            CellBordersInfo borders = style.Borders;
            if (borders != null)
            {
                if (borders.Top != null) dc.DrawLine(borders.Top, rect.TopLeft, rect.TopRight);
                if (borders.Bottom != null) dc.DrawLine(borders.Bottom, rect.BottomLeft, rect.BottomRight);
                if (borders.Left != null) dc.DrawLine(borders.Left, rect.TopLeft, rect.BottomLeft);
                if (borders.Right != null) dc.DrawLine(borders.Right, rect.TopRight, rect.BottomRight);
            }
            DrawText(dc, rect, style, text);
        }

        /// <summary>
        /// Draws text in the rectangle with the style's font, colour and alignment, clipped to it.
        /// </summary>
        public static void DrawText(DrawingContext dc, Rect rect, GridStyleInfo style, string text)
        {
            if (string.IsNullOrEmpty(text) || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            GridFontInfo font = style.Font;
            Typeface typeface = new Typeface(font.FontFamily ?? new FontFamily("Arial"), font.FontStyle, font.FontWeight, font.FontStretch);
            FormattedText ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                font.FontSize > 0 ? font.FontSize : 12, style.Foreground ?? Brushes.Black);
            if (style.TextWrapping != TextWrapping.NoWrap)
            {
                ft.MaxTextWidth = rect.Width;
            }
            if (font.TextDecorations != null)
            {
                ft.SetTextDecorations(font.TextDecorations);
            }
            double x = rect.X + 2;
            if (style.HorizontalAlignment == HorizontalAlignment.Center)
            {
                x = rect.X + (rect.Width - ft.Width) / 2;
            }
            else if (style.HorizontalAlignment == HorizontalAlignment.Right)
            {
                x = rect.Right - ft.Width - 2;
            }
            double y = rect.Bottom - ft.Height;
            if (style.VerticalAlignment == VerticalAlignment.Center)
            {
                y = rect.Y + (rect.Height - ft.Height) / 2;
            }
            else if (style.VerticalAlignment == VerticalAlignment.Top)
            {
                y = rect.Y;
            }
            dc.PushClip(new RectangleGeometry(rect));
            dc.DrawText(ft, new Point(x, y));
            dc.Pop();
        }
    }
}
