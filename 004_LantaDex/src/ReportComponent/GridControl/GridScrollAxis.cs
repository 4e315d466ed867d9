using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The parts of a scroll axis: the frozen header lines, the scrolled body, the footer.
    /// </summary>
    public enum ScrollAxisRegion
    {
        Header,
        Body,
        Footer
    }

    /// <summary>
    /// A line of an axis as it is shown: where it starts and how big it is.
    /// </summary>
    public class VisibleLineInfo
    {
        public VisibleLineInfo(int lineIndex, double origin, double size, bool isHeader)
        {
            LineIndex = lineIndex;
            Origin = origin;
            Size = size;
            IsHeader = isHeader;
        }

        /// <summary>
        /// A line at its place on a page or view: its position among the shown lines, the line, its
        /// size, where it starts, the scroll offset, and whether it is a header or footer line.
        /// </summary>
        public VisibleLineInfo(int visibleIndex, int lineIndex, double size, double clippedOrigin, double scrollOffset, bool isHeader, bool isFooter)
            : this(lineIndex, clippedOrigin, size, isHeader)
        {
            VisibleIndex = visibleIndex;
            ScrollOffset = scrollOffset;
            IsFooter = isFooter;
        }

        /// <summary>The position among the shown lines.</summary>
        public int VisibleIndex { get; private set; }

        /// <summary>How far the line is scrolled.</summary>
        public double ScrollOffset { get; private set; }

        /// <summary>True for a footer line.</summary>
        public bool IsFooter { get; private set; }

        /// <summary>The line.</summary>
        public int LineIndex { get; private set; }

        /// <summary>Where the line starts, in pixels from the axis start.</summary>
        public double Origin { get; private set; }

        /// <summary>The size of the line.</summary>
        public double Size { get; private set; }

        /// <summary>Where the line ends.</summary>
        public double Corner
        {
            get { return Origin + Size; }
        }

        /// <summary>True for a header line.</summary>
        public bool IsHeader { get; private set; }
    }

    /// <summary>
    /// The lines of an axis in view.
    /// </summary>
    public class VisibleLinesCollection : System.Collections.Generic.List<VisibleLineInfo>
    {
    }

    /// <summary>
    /// The distances of the lines of an axis from its start.
    /// </summary>
    public class LineDistances
    {
        private readonly GridLineSizeCollection lines;

        public LineDistances(GridLineSizeCollection lines)
        {
            this.lines = lines;
        }

        /// <summary>The distance of the start of the line from the axis start.</summary>
        public double GetCumulatedDistanceAt(int index)
        {
            return lines.GetTotal(0, index - 1);
        }
    }

    /// <summary>
    /// The lines of one axis of a grid control (rows or columns) and its scroll position: the
    /// header lines stay, the body lines move by the scroll bar's value.
    /// </summary>
    public class PixelScrollAxis
    {
        private readonly Func<GridLineSizeCollection> lines;
        private readonly int headerLineCount;

        public PixelScrollAxis(Func<GridLineSizeCollection> lines, int headerLineCount)
        {
            this.lines = lines;
            this.headerLineCount = headerLineCount;
            ScrollBar = new ScrollBar { Minimum = 0, SmallChange = 20, LargeChange = 200 };
        }

        /// <summary>The scroll bar giving the body's offset.</summary>
        public ScrollBar ScrollBar { get; private set; }

        /// <summary>The distances of the lines.</summary>
        public LineDistances Distances
        {
            get { return new LineDistances(lines()); }
        }

        /// <summary>True when a line from "from" to "to" is shown.</summary>
        public bool AnyVisibleLines(int from, int to)
        {
            for (int i = from; i <= to; i++)
            {
                if (GetVisibleLineAtLineIndex(i) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The size of a line; 0 when hidden.</summary>
        public double GetLineSize(int index)
        {
            return lines().GetVisibleSize(index);
        }

        /// <summary>
        /// Where a line is shown, or null when it is hidden or scrolled out of the start.
        /// </summary>
        public VisibleLineInfo GetVisibleLineAtLineIndex(int index)
        {
            GridLineSizeCollection sizes = lines();
            if (index < 0 || index >= sizes.LineCount || sizes.IsHidden(index))
            {
                return null;
            }
            bool isHeader = index < headerLineCount;
            double origin = sizes.GetTotal(0, index - 1) - (isHeader ? 0 : ScrollBar.Value);
            if (!isHeader && origin < sizes.GetTotal(0, headerLineCount - 1))
            {
                return null;
            }
            return new VisibleLineInfo(index, origin, sizes.GetVisibleSize(index), isHeader);
        }

        /// <summary>
        /// The line shown at a point, or null.
        /// </summary>
        public VisibleLineInfo GetVisibleLineAtPoint(double point)
        {
            GridLineSizeCollection sizes = lines();
            for (int i = 0; i < sizes.LineCount; i++)
            {
                VisibleLineInfo line = GetVisibleLineAtLineIndex(i);
                if (line != null && point >= line.Origin && point < line.Corner)
                {
                    return line;
                }
            }
            return null;
        }

        /// <summary>
        /// The line whose end lies within hitTestPrecision of the point, or null.
        /// </summary>
        public VisibleLineInfo GetLineNearCorner(double point, double hitTestPrecision)
        {
            GridLineSizeCollection sizes = lines();
            for (int i = 0; i < sizes.LineCount; i++)
            {
                VisibleLineInfo line = GetVisibleLineAtLineIndex(i);
                if (line != null && Math.Abs(line.Corner - point) <= hitTestPrecision)
                {
                    return line;
                }
            }
            return null;
        }

        /// <summary>
        /// Scrolls the body by one line: the first line shown below the header goes out of view.
        /// </summary>
        public void ScrollToNextLine()
        {
            GridLineSizeCollection sizes = lines();
            double header = sizes.GetTotal(0, headerLineCount - 1);
            VisibleLineInfo top = GetVisibleLineAtPoint(header);
            if (top != null && !top.IsHeader)
            {
                ScrollBar.Maximum = Math.Max(0, sizes.TotalExtent - header);
                ScrollBar.Value = Math.Min(ScrollBar.Maximum, sizes.GetTotal(0, top.LineIndex) - header);
            }
        }

        /// <summary>
        /// Scrolls the body back by one line, down to the first body line.
        /// </summary>
        public void ScrollToPreviousLine()
        {
            GridLineSizeCollection sizes = lines();
            double header = sizes.GetTotal(0, headerLineCount - 1);
            VisibleLineInfo top = GetVisibleLineAtPoint(header);
            int index = top == null || top.IsHeader ? headerLineCount : top.LineIndex;
            // A partly scrolled top line is shown whole first; otherwise the line above it.
            double target = top != null && top.Origin < header ? sizes.GetTotal(0, index - 1) : sizes.GetTotal(0, index - 2);
            ScrollBar.Value = Math.Max(0, target - header);
        }

        /// <summary>
        /// The lines from the header to the end of the scrolled body, in order (the header lines
        /// first); hidden lines and lines scrolled out above are left out.
        /// </summary>
        public VisibleLinesCollection GetVisibleLines()
        {
            VisibleLinesCollection visible = new VisibleLinesCollection();
            GridLineSizeCollection sizes = lines();
            for (int i = 0; i < sizes.LineCount; i++)
            {
                VisibleLineInfo line = GetVisibleLineAtLineIndex(i);
                if (line != null)
                {
                    visible.Add(line);
                }
            }
            return visible;
        }

        internal void GetRegionBounds(ScrollAxisRegion region, double extent, out double start, out double end)
        {
            double header = lines().GetTotal(0, headerLineCount - 1);
            if (region == ScrollAxisRegion.Header)
            {
                start = 0;
                end = header;
            }
            else if (region == ScrollAxisRegion.Footer)
            {
                start = extent;
                end = extent;
            }
            else
            {
                start = header;
                end = Math.Max(header, extent);
            }
        }
    }

    /// <summary>
    /// Scrolls a grid control while the mouse drags near its edge.
    /// </summary>
    public class GridAutoScroller
    {
        private Rect autoScrollBounds;

        /// <summary>The area auto scrolling watches.</summary>
        public Rect AutoScrollBounds
        {
            get { return autoScrollBounds; }
            set
            {
                autoScrollBounds = value;
                Rect inside = value;
                if (inside.Width > 2 * InsideScrollMargin && inside.Height > 2 * InsideScrollMargin)
                {
                    inside.Inflate(-InsideScrollMargin, -InsideScrollMargin);
                }
                InsideScrollBounds = inside;
            }
        }

        /// <summary>The part of the bounds away from the edges; outside it the grid scrolls.</summary>
        public Rect InsideScrollBounds { get; private set; }

        /// <summary>The width of the edge band.</summary>
        public double InsideScrollMargin { get; set; } = 10;

        /// <summary>Which way the grid scrolls while dragging.</summary>
        public AutoScrollOrientation AutoScrolling { get; set; }
    }
}
