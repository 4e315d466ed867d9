using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// How a column width is given.
    /// </summary>
    public enum GridControlLengthUnitType
    {
        /// <summary>As set.</summary>
        None,
        /// <summary>In pixels.</summary>
        Pixel,
        /// <summary>A share of the width left over.</summary>
        Star,
        /// <summary>Fitted to the content.</summary>
        Auto,
        /// <summary>Fitted to the content, the last column filling the rest.</summary>
        AutoWithLastColumnFill
    }

    /// <summary>
    /// What a column drag does.
    /// </summary>
    public enum GridQueryDragColumnHeaderAction
    {
        ColumnMoving,
        ColumnUnGrouping
    }

    /// <summary>
    /// The patterns a date-time cell shows its value in.
    /// </summary>
    public enum DateTimePattern
    {
        ShortDate,
        LongDate,
        ShortTime,
        LongTime,
        FullDateTime,
        CustomPattern
    }

    /// <summary>
    /// What a column move carries from the removed columns to the inserted ones.
    /// </summary>
    public class GridMoveCellsState
    {
    }

    /// <summary>
    /// The styles a cell inherits, asked of the model before the table style.
    /// </summary>
    public class GridQueryBaseStylesEventArgs : EventArgs
    {
        public GridQueryBaseStylesEventArgs(RowColumnIndex cell)
        {
            Cell = cell;
            BaseStyles = new List<IStyleInfo>();
        }

        public RowColumnIndex Cell { get; private set; }

        /// <summary>The inherited styles, the first winning.</summary>
        public List<IStyleInfo> BaseStyles { get; private set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// The covered range of a cell, asked of the model.
    /// </summary>
    public class GridQueryCoveredRangeEventArgs : EventArgs
    {
        public GridQueryCoveredRangeEventArgs(RowColumnIndex cell)
        {
            CellRowColumnIndex = cell;
        }

        public RowColumnIndex CellRowColumnIndex { get; private set; }

        /// <summary>The range covering the cell (null: none).</summary>
        public CoveredCellInfo Range { get; set; }

        public bool Handled { get; set; }
    }

    /// <summary>
    /// Fits the columns of a model to their text when its Options.ColumnSizer asks for it.
    /// </summary>
    public class GridColumnAutoSizer
    {
        public GridColumnAutoSizer(GridModel model)
        {
            Model = model;
        }

        public GridModel Model { get; private set; }

        /// <summary>Sizes every column again.</summary>
        public virtual void RefreshAll()
        {
            GridControlLengthUnitType sizer = Model.Options.ColumnSizer;
            if (sizer != GridControlLengthUnitType.Auto && sizer != GridControlLengthUnitType.AutoWithLastColumnFill)
            {
                return;
            }
            for (int c = Model.HeaderColumns; c < Model.ColumnCount; c++)
            {
                double width = 0;
                for (int r = 0; r < Model.RowCount; r++)
                {
                    width = Math.Max(width, MeasureWidth(Model[r, c]));
                }
                if (width > 0)
                {
                    Model.ColumnWidths[c] = width;
                }
            }
        }

        /// <summary>The width the text of a cell takes, with a margin.</summary>
        protected static double MeasureWidth(GridStyleInfo style)
        {
            string text = style.FormattedText;
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            GridFontInfo font = style.Font;
            Typeface typeface = new Typeface(font.FontFamily ?? new FontFamily("Segoe UI"), font.FontStyle, font.FontWeight, font.FontStretch);
            FormattedText formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, font.FontSize > 0 ? font.FontSize : 12, Brushes.Black);
            return Math.Ceiling(formatted.WidthIncludingTrailingWhitespace) + 6;
        }
    }

    /// <summary>
    /// A cell kind whose renderer is T.
    /// </summary>
    public class GridCellModel<T> : GridCellModelBase where T : GridCellRendererBase, new()
    {
        public override IGridCellRenderer CreateRenderer()
        {
            T renderer = new T();
            renderer.RaiseCreated(this);
            return renderer;
        }
    }

    /// <summary>
    /// The arguments of laying out a cell's UI elements.
    /// </summary>
    public class ArrangeCellArgs : RenderCellArgs
    {
        public ArrangeCellArgs(GridControlBase grid, VisibleLineInfo row, VisibleLineInfo column, Rect cellRect, GridRenderStyleInfo style, bool needToCloneUIElements)
            : base(grid, row, column, cellRect, style)
        {
            CloneUIElement = needToCloneUIElements;
            CellUIElements = new GridCellUIElements();
        }

        /// <summary>The cell's style.</summary>
        public GridStyleInfo CellInfo
        {
            get { return Style; }
        }

        /// <summary>The elements are made anew rather than taken from the grid.</summary>
        public bool CloneUIElement { get; set; }
    }

    /// <summary>
    /// How a date-time cell edits its value.
    /// </summary>
    public class GridDateTimeEditStyleInfo
    {
        public GridDateTimeEditStyleInfo()
        {
            AutoCorrectedHighlightDuration = 1.0;
            CorrectForeground = Brushes.Blue;
            IncorrectForeground = Brushes.Red;
            UncertainForeground = Brushes.Gray;
            DateTimePattern = DateTimePattern.ShortDate;
            IsCalendarEnabled = true;
            IsPopupEnabled = true;
            IsButtonPopUpEnabled = true;
            IsEditable = true;
            IsVisibleRepeatButton = true;
            IsEnabledRepeatButton = true;
            MinDateTime = DateTime.MinValue;
            MaxDateTime = DateTime.MaxValue;
            NoneDateText = string.Empty;
        }

        /// <summary>The settings a new date-time cell starts with.</summary>
        public static GridDateTimeEditStyleInfo Default { get; } = new GridDateTimeEditStyleInfo();

        public double AutoCorrectedHighlightDuration { get; set; }
        public Brush CorrectForeground { get; set; }
        public Brush IncorrectForeground { get; set; }
        public Brush UncertainForeground { get; set; }
        public Brush RepeatButtonBackground { get; set; }
        public Brush RepeatButtonBorderBrush { get; set; }
        public Cursor Cursor { get; set; }
        public string CustomPattern { get; set; }
        public DateTimePattern DateTimePattern { get; set; }
        public bool IsAnimation { get; set; }
        public bool IsAutoCorrect { get; set; }
        public bool IsButtonPopUpEnabled { get; set; }
        public bool IsCalendarEnabled { get; set; }
        public bool IsEditable { get; set; }
        public bool IsEmptyDateEnabled { get; set; }
        public bool IsEnabledRepeatButton { get; set; }
        public bool IsHoldMaxWidth { get; set; }
        public bool IsPopupEnabled { get; set; }
        public bool IsScrollingOnCircle { get; set; }
        public bool IsVisibleRepeatButton { get; set; }
        public bool IsWatchEnabled { get; set; }
        public DateTime MaxDateTime { get; set; }
        public DateTime MinDateTime { get; set; }
        public string NoneDateText { get; set; }
    }

    /// <summary>
    /// Line sizes whose change notices can be held back while many lines change.
    /// </summary>
    public abstract class LineSizeCollection
    {
        private int suspendCount;

        /// <summary>True while changes are held back.</summary>
        public bool IsSuspended
        {
            get { return suspendCount > 0; }
        }

        public void SuspendUpdates()
        {
            suspendCount++;
        }

        /// <summary>Ends a SuspendUpdates; the last one tells the changes.</summary>
        public void ResumeUpdates()
        {
            if (suspendCount > 0 && --suspendCount == 0)
            {
                OnUpdatesResumed();
            }
        }

        /// <summary>Forgets the sizes kept for nested grids (none here).</summary>
        public virtual void ResetNestedLines()
        {
        }

        protected virtual void OnUpdatesResumed()
        {
        }
    }
}
