using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Why columns are dragged.
    /// </summary>
    public enum GridQueryDragColumnHeaderReason
    {
        HitTest,
        MouseMove,
        MouseUp
    }

    /// <summary>
    /// Rows resized.
    /// </summary>
    public class GridResizingRowsEventArgs : EventArgs
    {
        public GridResizingRowsEventArgs(GridRangeInfo rows, double height, GridResizeCellsReason reason)
        {
            Rows = rows;
            Height = height;
            Reason = reason;
        }

        public GridRangeInfo Rows { get; private set; }

        public double Height { get; private set; }

        public GridResizeCellsReason Reason { get; private set; }
    }

    public delegate void GridResizingRowsEventHandler(object sender, GridResizingRowsEventArgs args);

    /// <summary>
    /// Columns resized.
    /// </summary>
    public class GridResizingColumnsEventArgs : EventArgs
    {
        public GridResizingColumnsEventArgs(GridRangeInfo columns, double width, GridResizeCellsReason reason)
        {
            Columns = columns;
            Width = width;
            Reason = reason;
        }

        public GridRangeInfo Columns { get; private set; }

        public double Width { get; private set; }

        public GridResizeCellsReason Reason { get; private set; }
    }

    public delegate void GridResizingColumnsEventHandler(object sender, GridResizingColumnsEventArgs args);

    /// <summary>
    /// A click on a cell.
    /// </summary>
    public class GridCellClickEventArgs : EventArgs
    {
        public GridCellClickEventArgs(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }
    }

    public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);

    /// <summary>
    /// The spreadsheet side of the grid control: the formatting commands of the report ribbon,
    /// merging, the print settings, scrolling and hit testing.
    /// </summary>
    public partial class GridControlBase
    {
        private PixelScrollAxis scrollRows;
        private PixelScrollAxis scrollColumns;
        private GridAutoScroller autoScroller;
        private double zoomScale = 1.0;

        #region Events

        /// <summary>Raised when rows were resized.</summary>
        public event GridResizingRowsEventHandler ResizingRows;

        /// <summary>Raised when columns were resized.</summary>
        public event GridResizingColumnsEventHandler ResizingColumns;

        /// <summary>Raised when a cell became current.</summary>
        public event GridRoutedEventHandler CurrentCellActivated;

        /// <summary>Raised when the current cell moved.</summary>
        public event GridRoutedEventHandler CurrentCellChanged;

        /// <summary>Raised before the current cell starts editing; a handler may cancel.</summary>
        public event GridCancelRoutedEventHandler CurrentCellStartEditing;

        /// <summary>Raised on a click on a cell.</summary>
        public event GridCellClickEventHandler CellClick;

        /// <summary>Raised when a column is about to be dragged; Cancel forbids it.</summary>
        public event EventHandler<DeltaCancelRoutedEventArgs> QueryAllowDragColumn;

        internal void RaiseCurrentCellActivated()
        {
            GridRoutedEventHandler handler = CurrentCellActivated;
            if (handler != null)
            {
                handler(this, new DeltaRoutedEventArgs());
            }
        }

        internal void RaiseCurrentCellChanged()
        {
            GridRoutedEventHandler handler = CurrentCellChanged;
            if (handler != null)
            {
                handler(this, new DeltaRoutedEventArgs());
            }
        }

        internal bool RaiseCurrentCellStartEditing()
        {
            DeltaCancelRoutedEventArgs args = new DeltaCancelRoutedEventArgs();
            GridCancelRoutedEventHandler handler = CurrentCellStartEditing;
            if (handler != null)
            {
                handler(this, args);
            }
            return !args.Cancel;
        }

        /// <summary>
        /// Raises CellClick for the cell.
        /// </summary>
        public void RaiseGridCellClick(int rowIndex, int columnIndex)
        {
            GridCellClickEventHandler handler = CellClick;
            if (handler != null)
            {
                handler(this, new GridCellClickEventArgs(rowIndex, columnIndex));
            }
        }

        /// <summary>
        /// The cursor the cell under the mouse asks for: the arrow.
        /// </summary>
        public Cursor RaiseGridCellCursor()
        {
            return Cursors.Arrow;
        }

        /// <summary>True when column headers may be dragged to move columns.</summary>
        public bool AllowDragColumns { get; set; } = true;

        /// <summary>
        /// True when dragging is on and the handlers of QueryAllowDragColumn allow dragging the column.
        /// </summary>
        public bool RaiseQueryAllowDragColumn(int column, int insertBeforeColumn, GridQueryDragColumnHeaderReason reason)
        {
            if (!AllowDragColumns)
            {
                return false;
            }
            DeltaCancelRoutedEventArgs args = new DeltaCancelRoutedEventArgs();
            EventHandler<DeltaCancelRoutedEventArgs> handler = QueryAllowDragColumn;
            if (handler != null)
            {
                handler(this, args);
            }
            return !args.Cancel && column >= Model.HeaderColumns;
        }

        /// <summary>
        /// Sets the height of rows from..to and raises ResizingRows.
        /// </summary>
        public void ResizeRows(int from, int to, double height)
        {
            Model.RowHeights.SetRange(from, to, height);
            GridResizingRowsEventHandler handler = ResizingRows;
            if (handler != null)
            {
                handler(this, new GridResizingRowsEventArgs(GridRangeInfo.Rows(from, to), height, GridResizeCellsReason.MouseMove));
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Sets the width of columns from..to and raises ResizingColumns.
        /// </summary>
        public void ResizeColumns(int from, int to, double width)
        {
            Model.ColumnWidths.SetRange(from, to, width);
            GridResizingColumnsEventHandler handler = ResizingColumns;
            if (handler != null)
            {
                handler(this, new GridResizingColumnsEventArgs(GridRangeInfo.Cols(from, to), width, GridResizeCellsReason.MouseMove));
            }
            InvalidateVisual();
        }

        #endregion

        #region Values and formatting

        /// <summary>
        /// Writes a value into a cell.
        /// </summary>
        public void CellValue(int rowIndex, int columnIndex, object value)
        {
            Model[rowIndex, columnIndex].CellValue = value;
        }

        /// <summary>
        /// Writes a value into a cell and, when it is the current cell, into its editor.
        /// </summary>
        public void CellAndControlValue(int rowIndex, int columnIndex, object value)
        {
            CellValue(rowIndex, columnIndex, value);
            if (CurrentCell.HasCurrentCellAt(rowIndex, columnIndex) && CurrentCell.Renderer != null)
            {
                CurrentCell.Renderer.SetControlText(Convert.ToString(value));
            }
        }

        /// <summary>
        /// Applies a change to every cell of the selection as one undo step, and to the saved
        /// look of the template's marked cells there.
        /// </summary>
        private void ChangeSelection(string description, Action<GridStyleInfo> change, ModelObject modelObject, Action<SCell> changeSaved)
        {
            GridRangeInfo range = Model.SelectedCells.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return;
            }
            Model.CommandStack.BeginTrans(description);
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    change(Model[r, c]);
                    if (modelObject != null && changeSaved != null)
                    {
                        CellInfo info = modelObject.Cells.Find(w => w.RowIndex == r && w.ColumnIndex == c);
                        if (info != null && info.Cell != null)
                        {
                            changeSaved(info.Cell);
                        }
                    }
                }
            }
            Model.CommandStack.CommitTrans();
            Model.IsChangeStatus = true;
            InvalidateCell(range);
        }

        private static SFont SavedFont(SCell cell)
        {
            if (cell.Font == null)
            {
                cell.Font = new SFont();
            }
            return cell.Font;
        }

        /// <summary>Fills the selection with the brush.</summary>
        public void ChangeFillColor(ModelObject modelObject, Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            ChangeSelection("Fill", s => s.Background = brush, modelObject, saved =>
            {
                saved.IsFill = solid != null;
                if (solid != null)
                {
                    saved.ForegroundColorR = solid.Color.R;
                    saved.ForegroundColorG = solid.Color.G;
                    saved.ForegroundColorB = solid.Color.B;
                }
            });
        }

        /// <summary>
        /// Fills the whole columns (or rows) of the selection with the brush, over every cell of the
        /// sheet; the selection is kept.
        /// </summary>
        public void ChangeRowColumnFillColor(ModelObject modelObject, Brush brush, bool isColumn)
        {
            GridRangeInfo selection = Model.SelectedCells.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            if (selection.IsEmpty)
            {
                return;
            }
            GridRangeInfo whole = isColumn
                ? GridRangeInfo.Cells(1, selection.Left, Model.RowCount - 1, selection.Right)
                : GridRangeInfo.Cells(selection.Top, 1, selection.Bottom, Model.ColumnCount - 1);
            List<GridRangeInfo> selected = new List<GridRangeInfo>(Model.SelectedRanges);
            Model.SelectedRanges.Clear();
            Model.SelectedRanges.Add(whole);
            ChangeFillColor(modelObject, brush);
            Model.SelectedRanges.Clear();
            selected.ForEach(Model.SelectedRanges.Add);
        }

        /// <summary>
        /// The selection as { top row, left column, bottom row, right column } (grid indexes);
        /// zeros when nothing is selected.
        /// </summary>
        public int[] GetSelectedCellsRange()
        {
            GridRangeInfo range = Model.SelectedCells.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            return range.IsEmpty ? new int[4] : new[] { range.Top, range.Left, range.Bottom, range.Right };
        }

        /// <summary>Colours the text of the selection.</summary>
        public void ChangeFontColor(ModelObject modelObject, Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            ChangeSelection("Font color", s => s.Foreground = brush, modelObject, saved =>
            {
                SFont font = SavedFont(saved);
                font.IsFontColor = solid != null;
                if (solid != null)
                {
                    font.FontColorR = solid.Color.R;
                    font.FontColorG = solid.Color.G;
                    font.FontColorB = solid.Color.B;
                }
            });
        }

        /// <summary>Sets the font size of the selection.</summary>
        public void ChangeFontSize(ModelObject modelObject, double size)
        {
            ChangeSelection("Font size", s => s.Font.FontSize = size, modelObject, saved => SavedFont(saved).FontHeight = (short)size);
        }

        /// <summary>Sets the font size of one cell.</summary>
        public void ChangeFontSize(int rowIndex, int columnIndex, double size)
        {
            Model[rowIndex, columnIndex].Font.FontSize = size;
            InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
        }

        /// <summary>Makes the font of the selection one point bigger (true) or smaller.</summary>
        public void ChangeFontSizeIns(bool increase)
        {
            ChangeSelection("Font size", s => s.Font.FontSize = Math.Max(1, s.Font.FontSize + (increase ? 1 : -1)), null, null);
        }

        /// <summary>Sets the font family of the selection.</summary>
        public void FontFamily(ModelObject modelObject, FontFamily family)
        {
            ChangeSelection("Font", s => s.Font.FontFamily = family, modelObject, saved => SavedFont(saved).FontName = family.Source);
        }

        /// <summary>Sets the font of the selection italic or upright.</summary>
        public void Italic(ModelObject modelObject, bool italic)
        {
            ChangeSelection("Italic", s => s.Font.FontStyle = italic ? FontStyles.Italic : FontStyles.Normal, modelObject, saved => SavedFont(saved).IsItalic = italic);
        }

        /// <summary>Sets the font of the selection bold or normal.</summary>
        public void Bold(ModelObject modelObject, bool bold)
        {
            ChangeSelection("Bold", s => s.Font.FontWeight = bold ? FontWeights.Bold : FontWeights.Normal, modelObject,
                saved => SavedFont(saved).Boldweight = (short)(bold ? FontWeights.Bold : FontWeights.Normal).ToOpenTypeWeight());
        }

        /// <summary>Underlines the text of the selection, or not.</summary>
        public void Underline(ModelObject modelObject, bool underline)
        {
            ChangeSelection("Underline", s => s.Font.TextDecorations = underline ? TextDecorations.Underline : null, modelObject,
                saved => SavedFont(saved).Underline = (byte)(underline ? 1 : 0));
        }

        /// <summary>Wraps the text of the selection, or not.</summary>
        public void WrapText(bool wrap)
        {
            ChangeSelection("Wrap", s =>
            {
                s.TextWrapping = wrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
                s.TextTrimming = TextTrimming.None;
            }, null, null);
        }

        /// <summary>
        /// Aligns the text of the selection: the name holds Left, Center or Right.
        /// </summary>
        public void SetHorizontalAlignment(ModelObject modelObject, string alignment)
        {
            HorizontalAlignment value = ParseHorizontal(alignment);
            ChangeSelection("Align", s => s.HorizontalAlignment = value, modelObject, saved => SavedFont(saved).HorizontalAlignment = value);
        }

        /// <summary>
        /// Aligns the text of the selection vertically: the name holds Top, Middle/Center or Bottom.
        /// </summary>
        public void SetVerticalAlignment(ModelObject modelObject, string alignment)
        {
            VerticalAlignment value = ParseVertical(alignment);
            ChangeSelection("Align", s => s.VerticalAlignment = value, modelObject, saved => SavedFont(saved).VerticalAlignment = value);
        }

        private static HorizontalAlignment ParseHorizontal(string name)
        {
            string text = (name ?? string.Empty).ToLowerInvariant();
            if (text.Contains("center"))
            {
                return System.Windows.HorizontalAlignment.Center;
            }
            if (text.Contains("right"))
            {
                return System.Windows.HorizontalAlignment.Right;
            }
            return System.Windows.HorizontalAlignment.Left;
        }

        private static VerticalAlignment ParseVertical(string name)
        {
            string text = (name ?? string.Empty).ToLowerInvariant();
            if (text.Contains("top"))
            {
                return System.Windows.VerticalAlignment.Top;
            }
            if (text.Contains("bottom"))
            {
                return System.Windows.VerticalAlignment.Bottom;
            }
            return System.Windows.VerticalAlignment.Center;
        }

        /// <summary>
        /// Sets the borders of the selection as the ribbon item names: NoBorder, AllBorders,
        /// OutsideBorders, ThickBoxBorder, TopBorder, BottomBorder, LeftBorder, RightBorder,
        /// ThickBottomBorder, TopAndBottomBorder, TopAndThickBottomBorder.
        /// </summary>
        public void SetBorders(string name)
        {
            GridRangeInfo range = Model.SelectedCells.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return;
            }
            Pen thin = new Pen(Brushes.Black, 1);
            Pen thick = new Pen(Brushes.Black, 2);
            Model.CommandStack.BeginTrans("Borders");
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    CellBordersInfo borders = Model[r, c].Borders;
                    bool top = r == range.Top, bottom = r == range.Bottom, left = c == range.Left, right = c == range.Right;
                    switch (name)
                    {
                        case "NoBorder":
                            borders.All = null;
                            break;
                        case "AllBorders":
                            borders.All = thin;
                            break;
                        case "OutsideBorders":
                        case "ThickBoxBorder":
                            Pen pen = name == "ThickBoxBorder" ? thick : thin;
                            if (top) borders.Top = pen;
                            if (bottom) borders.Bottom = pen;
                            if (left) borders.Left = pen;
                            if (right) borders.Right = pen;
                            break;
                        case "TopBorder":
                            if (top) borders.Top = thin;
                            break;
                        case "BottomBorder":
                            if (bottom) borders.Bottom = thin;
                            break;
                        case "LeftBorder":
                            if (left) borders.Left = thin;
                            break;
                        case "RightBorder":
                            if (right) borders.Right = thin;
                            break;
                        case "ThickBottomBorder":
                            if (bottom) borders.Bottom = thick;
                            break;
                        case "TopAndBottomBorder":
                            if (top) borders.Top = thin;
                            if (bottom) borders.Bottom = thin;
                            break;
                        case "TopAndThickBottomBorder":
                            if (top) borders.Top = thin;
                            if (bottom) borders.Bottom = thick;
                            break;
                    }
                }
            }
            Model.CommandStack.CommitTrans();
            InvalidateCell(range);
        }

        #endregion

        #region Merging

        /// <summary>
        /// Merges the selection and centres its text (true), or splits the merged ranges in it.
        /// </summary>
        public void MergeCells(bool merge)
        {
            GridRangeInfo range = Model.SelectedCells.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            if (range.IsEmpty)
            {
                return;
            }
            MergeCellsForRange(range, merge);
            if (merge)
            {
                GridStyleInfo style = Model[range.Top, range.Left];
                style.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                style.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Merges the cells of the range (the merged ranges it touches are split first), or, with
        /// merge false, splits the merged ranges it touches.
        /// </summary>
        public void MergeCellsForRange(GridRangeInfo range, bool merge = true)
        {
            Model.UnMergeCells(range);
            if (merge && (range.Height > 1 || range.Width > 1))
            {
                Model.CoveredCells.Add(new CoveredCellInfo(range.Top, range.Left, range.Bottom, range.Right));
            }
            Model.IsChangeStatus = true;
            InvalidateCell(range);
        }

        #endregion

        #region Print settings

        /// <summary>The range printed; null for the used cells.</summary>
        public GridRangeInfo PrintRange { get; set; }

        /// <summary>The print area set on the sheet; null for none.</summary>
        public GridRangeInfo PrintRangeSetting { get; set; }

        /// <summary>The range marked as the print area on screen; null for none.</summary>
        public GridRangeInfo SpecifiedBorderRange { get; private set; }

        /// <summary>The range marked as the PDF area on screen; null for none.</summary>
        public GridRangeInfo PdfBorderRange { get; private set; }

        /// <summary>Marks the print area on screen; null removes the mark.</summary>
        public void RenderSpecifiedBorder(GridRangeInfo range)
        {
            SpecifiedBorderRange = range;
            InvalidateVisual();
        }

        /// <summary>Marks the PDF area on screen; null removes the mark.</summary>
        public void RenderPdfBorder(GridRangeInfo range)
        {
            PdfBorderRange = range;
            InvalidateVisual();
        }

        /// <summary>Removes the marks that lie on the range.</summary>
        public void RemoveRangeBorder(GridRangeInfo range)
        {
            if (SpecifiedBorderRange != null && range != null && range.IntersectsWith(SpecifiedBorderRange))
            {
                SpecifiedBorderRange = null;
            }
            if (PdfBorderRange != null && range != null && range.IntersectsWith(PdfBorderRange))
            {
                PdfBorderRange = null;
            }
            InvalidateVisual();
        }

        /// <summary>Page header texts.</summary>
        public HeaderWrapper Header { get; set; }

        /// <summary>Page footer texts.</summary>
        public FooterWrapper Footer { get; set; }

        /// <summary>Header texts of the first page.</summary>
        public HeaderWrapper FirstHeader { get; set; }

        /// <summary>Footer texts of the first page.</summary>
        public FooterWrapper FirstFooter { get; set; }

        /// <summary>True gives the first page its own header and footer.</summary>
        public bool FirstPageIsDifferent { get; set; }

        /// <summary>Height of the page header.</summary>
        public double PrintHeaderHeight { get; set; }

        /// <summary>Height of the page footer.</summary>
        public double PrintFooterHeight { get; set; }

        /// <summary>How the page header is drawn.</summary>
        public DataTemplate PrintHeaderTemplate { get; set; }

        /// <summary>How the page footer is drawn.</summary>
        public DataTemplate PrintFooterTemplate { get; set; }

        /// <summary>The user printing, shown in headers and footers.</summary>
        public string UserName { get; set; }

        /// <summary>True draws the grid lines.</summary>
        public bool ShowGridLines { get; set; } = true;

        /// <summary>The page margins in pixels; the header and footer print in the top and bottom ones.</summary>
        public Thickness PrintPageMargin { get; set; }

        /// <summary>True prints the grid lines.</summary>
        public bool IsShowBorder { get; set; }

        /// <summary>The print scale in percent, used when no fit is set.</summary>
        public float ScaleFactor { get; set; } = 100;

        /// <summary>Pages across the print is fitted to; 0 for no fit.</summary>
        public int FitWidth { get; set; }

        /// <summary>Pages down the print is fitted to; 0 for no fit.</summary>
        public int FitHeight { get; set; }

        /// <summary>True centres the cells across the page.</summary>
        public bool IsHorizontalCenter { get; set; }

        /// <summary>True centres the cells down the page.</summary>
        public bool IsVerticalCenter { get; set; }

        #endregion

        #region Scrolling and hit testing

        /// <summary>The rows as scrolled.</summary>
        public PixelScrollAxis ScrollRows
        {
            get { return scrollRows ?? (scrollRows = new PixelScrollAxis(() => Model.RowHeights, Model.HeaderRows)); }
        }

        /// <summary>The columns as scrolled.</summary>
        public PixelScrollAxis ScrollColumns
        {
            get { return scrollColumns ?? (scrollColumns = new PixelScrollAxis(() => Model.ColumnWidths, Model.HeaderColumns)); }
        }

        /// <summary>Scrolls while dragging near the edges.</summary>
        public GridAutoScroller AutoScroller
        {
            get { return autoScroller ?? (autoScroller = new GridAutoScroller()); }
        }

        /// <summary>The zoom factor, 1 for 100%.</summary>
        public double ZoomScale
        {
            get { return zoomScale; }
            set
            {
                zoomScale = value <= 0 ? 1 : value;
                LayoutTransform = new ScaleTransform(zoomScale, zoomScale);
            }
        }

        /// <summary>Header rows shown.</summary>
        public int InternalGetHeaderRows()
        {
            return Model.HeaderRows;
        }

        /// <summary>The editors of the kinds of cell, by CellType name.</summary>
        public GridCellRendererCollection CellRenderers
        {
            get { return new GridCellRendererCollection(Model); }
        }

        /// <summary>
        /// The area of the regions given for rows and columns.
        /// </summary>
        public Rect GetClipRect(ScrollAxisRegion rowRegion, ScrollAxisRegion columnRegion)
        {
            double top, bottom, left, right;
            ScrollRows.GetRegionBounds(rowRegion, ActualHeight, out top, out bottom);
            ScrollColumns.GetRegionBounds(columnRegion, ActualWidth, out left, out right);
            return new Rect(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
        }

        /// <summary>
        /// The area the cells of the range take on screen.
        /// </summary>
        public Rect RangeToRect(ScrollAxisRegion rowRegion, ScrollAxisRegion columnRegion, GridRangeInfo range, bool allowHiddenLines, bool allowClipping)
        {
            GridRangeInfo cells = range.ExpandRange(Model.RowCount - 1, Model.ColumnCount - 1);
            VisibleLineInfo top = ScrollRows.GetVisibleLineAtLineIndex(cells.Top);
            VisibleLineInfo left = ScrollColumns.GetVisibleLineAtLineIndex(cells.Left);
            if (top == null || left == null)
            {
                return Rect.Empty;
            }
            double height = Model.RowHeights.GetTotal(cells.Top, cells.Bottom);
            double width = Model.ColumnWidths.GetTotal(cells.Left, cells.Right);
            return new Rect(left.Origin, top.Origin, width, height);
        }

        /// <summary>
        /// The cell at a point of the control; RowColumnIndex.Empty when there is none.
        /// </summary>
        public RowColumnIndex PointToCellRowColumnIndex(Point point)
        {
            VisibleLineInfo row = ScrollRows.GetVisibleLineAtPoint(point.Y);
            VisibleLineInfo column = ScrollColumns.GetVisibleLineAtPoint(point.X);
            if (row == null || column == null)
            {
                return RowColumnIndex.Empty;
            }
            return new RowColumnIndex(row.LineIndex, column.LineIndex);
        }

        /// <summary>
        /// The cell at a point of the control; the flag allows header cells (always allowed).
        /// </summary>
        public RowColumnIndex PointToCellRowColumnIndex(Point point, bool allowHeaders)
        {
            return PointToCellRowColumnIndex(point);
        }

        /// <summary>Asks every cell to be drawn again.</summary>
        public void InvalidateCells()
        {
            InvalidateVisual();
        }

        /// <summary>Lets go of the model's event handlers.</summary>
        public void Dispose()
        {
            if (Model != null)
            {
                Model.QueryCellInfo -= Model_QueryCellInfo;
                Model.CellsInvalidated -= Model_CellsInvalidated;
            }
        }

        #endregion
    }

    /// <summary>
    /// The editors of the kinds of cell of a model, by CellType name.
    /// </summary>
    public class GridCellRendererCollection
    {
        private readonly GridModel model;

        public GridCellRendererCollection(GridModel model)
        {
            this.model = model;
        }

        /// <summary>A new editor of the kind; null for an unknown name.</summary>
        public IGridCellRenderer this[string cellType]
        {
            get
            {
                GridCellModelBase cellModel = model.CellModels[cellType];
                return cellModel != null ? cellModel.CreateRenderer() : null;
            }
        }
    }
}
