using System;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A cell's style being read: handlers may fill it.
    /// </summary>
    public class GridQueryCellInfoEventArgs : EventArgs
    {
        public GridQueryCellInfoEventArgs(int rowIndex, int columnIndex, GridStyleInfo style)
        {
            Cell = new RowColumnIndex(rowIndex, columnIndex);
            Style = style;
        }

        /// <summary>The cell.</summary>
        public RowColumnIndex Cell { get; private set; }

        /// <summary>The style read.</summary>
        public GridStyleInfo Style { get; private set; }

        /// <summary>True stops the other handlers from filling the style.</summary>
        public bool Handled { get; set; }
    }

    public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);

    /// <summary>
    /// A value written to a cell.
    /// </summary>
    public class GridCommitCellInfoEventArgs : EventArgs
    {
        public GridCommitCellInfoEventArgs(int rowIndex, int columnIndex, GridStyleInfo style, StyleInfoProperty sip)
        {
            Cell = new RowColumnIndex(rowIndex, columnIndex);
            Style = style;
            Sip = sip;
        }

        /// <summary>The cell.</summary>
        public RowColumnIndex Cell { get; private set; }

        /// <summary>The style written.</summary>
        public GridStyleInfo Style { get; private set; }

        /// <summary>The property written; null when several were.</summary>
        public StyleInfoProperty Sip { get; private set; }

        /// <summary>True marks the commit as dealt with.</summary>
        public bool Handled { get; set; }
    }

    public delegate void GridCommitCellInfoEventHandler(object sender, GridCommitCellInfoEventArgs e);

    /// <summary>
    /// Rows or columns inserted.
    /// </summary>
    public class GridRangeInsertedEventArgs : EventArgs
    {
        public GridRangeInsertedEventArgs(int insertAt, int count)
        {
            InsertAt = insertAt;
            Count = count;
        }

        public int InsertAt { get; private set; }

        public int Count { get; private set; }
    }

    public delegate void GridRangeInsertedEventHandler(object sender, GridRangeInsertedEventArgs e);

    /// <summary>
    /// Rows or columns removed.
    /// </summary>
    public class GridRangeRemovedEventArgs : EventArgs
    {
        public GridRangeRemovedEventArgs(int removeAt, int count)
        {
            RemoveAt = removeAt;
            Count = count;
        }

        public int RemoveAt { get; private set; }

        public int Count { get; private set; }
    }

    public delegate void GridRangeRemovedEventHandler(object sender, GridRangeRemovedEventArgs e);

    /// <summary>
    /// A range of cells.
    /// </summary>
    public class GridRangeEventArgs : EventArgs
    {
        public GridRangeEventArgs(GridRangeInfo range)
        {
            Range = range;
        }

        public GridRangeInfo Range { get; private set; }
    }

    public delegate void GridRangeEventHandler(object sender, GridRangeEventArgs e);

    public delegate void GridRangeNotifyHandler(GridRangeInfo range);

    /// <summary>
    /// Text about to be written to a cell.
    /// </summary>
    public class GridCellTextEventArgs : EventArgs
    {
        public GridCellTextEventArgs(GridStyleInfo style, string text)
        {
            Style = style;
            Text = text;
        }

        /// <summary>The cell's style.</summary>
        public GridStyleInfo Style { get; private set; }

        /// <summary>The text typed.</summary>
        public string Text { get; set; }

        /// <summary>True when a handler wrote the value itself.</summary>
        public bool Handled { get; set; }
    }

    public delegate void GridCellTextEventHandler(object sender, GridCellTextEventArgs e);
}
