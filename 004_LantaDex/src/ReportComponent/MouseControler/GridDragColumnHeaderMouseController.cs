/*
 * Handles dragging a grid header cell to move its column. HitTest claims a single left-button
 * press on a header-row cell that is not near a column boundary, if the grid's query allows it. It
 * stores a GridDragHeaderHitTestInfo that MouseDown, MouseMove, MouseUp and CancelMode read, and
 * that MouseUp and CancelMode clear. MouseDown renders the header cell into a bitmap shown in a
 * popup drag window and starts arrow indicator popups. MouseMove tracks the column under the
 * pointer, repositions the popups and turns on horizontal autoscroll. MouseUp raises a cell click
 * when no drag was seen, and otherwise moves the column if the grid's query allows it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.MouseControler
{
    class GridDragColumnHeaderMouseController : IMouseController, IDisposable
    {
        public GridDragColumnHeaderMouseController(GridControlBase grid)
        {
            Grid = grid;
            this.DragHeaderVisible = true;
            // Both indicator popups are 20x25 windows built once here and reused for every drag;
            // later code only moves, starts, stops and hides them.
            this.upIndicatorWindow = new PopupPositionWindow() { Child = new AnimatedGrid() { Direction = Direction.Up }, Width = 20, Height = 25, AllowsTransparency = true };
            this.downIndicatorWindow = new PopupPositionWindow() { Child = new AnimatedGrid() { Direction = Direction.Down }, Width = 20, Height = 25, AllowsTransparency = true };
        }

        private PopupDragWindow dragWindow;
        /// <summary>
        /// Column under the pointer at the latest GetArrowIndicatorLocation call, and the
        /// destination MouseUp uses. It keeps its last value when the pointer is over no cell, and
        /// is -1 until first set.
        /// </summary>
        private int targetColIndex = -1;
        private PopupPositionWindow upIndicatorWindow;
        private PopupPositionWindow downIndicatorWindow;

        public GridControlBase Grid { get; private set; }

        public AnimatedGrid UpIndicator
        {
            get
            {
                return upIndicatorWindow.Child as AnimatedGrid;
            }
        }

        public AnimatedGrid DownIndicator
        {
            get
            {
                return (downIndicatorWindow.Child as AnimatedGrid);
            }
        }
        /// <summary>
        /// False while the target column's rectangle contains the press point, meaning the pointer
        /// has not left the starting column; the indicators are then hidden.
        /// </summary>
        public bool DragHeaderVisible { get; private set; }

        /// <summary>
        /// Reset on MouseDown; MouseUp uses it to choose between a click and a column move.
        /// </summary>
        protected bool WasDragged { get; set; }

        public const string GridDragColumnHeaderMouseControllerName = "GridDragColumnHeaderMouseController";
        public string Name
        {
            get { return GridDragColumnHeaderMouseControllerName; }
        }

        private Cursor _cursor;
        /// <summary>
        /// The grid's cell cursor wins unless it is Arrow; in that case the value last stored
        /// through the setter is returned, which may be null.
        /// </summary>
        public Cursor Cursor
        {
            get
            {
                Cursor cursor = Grid.RaiseGridCellCursor();
                return cursor == Cursors.Arrow ? _cursor : cursor;
            }
            set
            {
                _cursor = value;
            }
        }

        private Point mouseDownPoint;
        

        /// <summary>
        /// Recomputed on each move: a pointer at or left of the press X counts as RightToLeft.
        /// </summary>
        protected FlowDirection MouseFlowDirection { get; private set; }

        public void MouseHoverEnter(MouseEventArgs e)
        {
        }

        public void MouseHover(MouseControllerEventArgs e)
        {
        }

        public void MouseHoverLeave(MouseEventArgs e)
        {
        }

        public void MouseDown(MouseControllerEventArgs e)
        {
            // Only a press that HitTest has already claimed and recorded is handled.
            if (hitTestInfo == null)
                return;

            mouseDownPoint = e.Location;
            WasDragged = false;

            StartDragHeaderPopup();
            OpenDragIndicators(e.Location);

            // change Autoscroll state - mouse over grid should start autoscrolling
            Grid.AutoScroller.AutoScrollBounds = Grid.GetClipRect(ScrollAxisRegion.Header, ScrollAxisRegion.Footer);
            if (Grid.AutoScroller.InsideScrollBounds.Left <= e.Location.X ||
                Grid.AutoScroller.InsideScrollBounds.Right >= e.Location.X)
                Grid.AutoScroller.AutoScrolling = AutoScrollOrientation.Horizontal;
        }

        /// <summary>
        /// Starts both arrow animations when the press is over a cell. It skips the allow-drag
        /// query and does not position the windows; UpdateDragIndicators does that on the next
        /// move.
        /// </summary>
        private void OpenDragIndicators(Point location)
        {
            indicatorsShown = true;
            Rect clipIndicatorArrow = Rect.Empty;
            GetArrowIndicatorLocation(ref clipIndicatorArrow, false, location);

            // The rectangle stays Empty when the location maps to no cell.
            if (clipIndicatorArrow != Rect.Empty)
            {
                UpIndicator.Begin();
                DownIndicator.Begin();
            }
        }

        private void MoveWindowButCloseIndicators()
        {
            Point xy = GetDragWindowLocation();

            dragWindow.MoveTo(xy);
            CloseDragIndicators();
        }

        private void UpdateDragIndicators(Point location)
        {
            Rect clipIndicatorArrow = Rect.Empty;
            Point xy = GetArrowIndicatorLocation(ref clipIndicatorArrow, true, location);
            // Once the pointer is over the starting column, the drag window still follows the
            // pointer but the arrows are closed.
            this.DragHeaderVisible = !clipIndicatorArrow.Contains(this.hitTestInfo.point);
            if (!DragHeaderVisible)
            {
                MoveWindowButCloseIndicators();
                return;
            }
            // GetArrowIndicatorLocation returns (0,0) when the pointer is over no cell or the
            // query refuses the target, so the arrows are left where they were.
            if (xy.X > 0 && xy.Y > 0)
            {
                // The flag lets the animations restart after CloseDragIndicators stopped them.
                if (!indicatorsShown)
                {
                    UpIndicator.Begin();
                    DownIndicator.Begin();
                    indicatorsShown = true;
                }
                // For a target column edge at screen point (300,100), the up arrow goes to
                // (290,120) and the down arrow to (290,80). The 10 is half the 20-pixel width,
                // which centres both arrows on the edge.
                xy.X -= 10;
                xy.Y += 20;

                upIndicatorWindow.Move(xy);

                xy.Y -= 40;
                downIndicatorWindow.Move(xy);
            }
            Point xy1 = GetDragWindowLocation();

            dragWindow.MoveTo(xy1);
        }

        public void MouseMove(MouseControllerEventArgs e)
        {
            // Detect the flow direction from the mouse
            if (e.Location.X <= mouseDownPoint.X)
                MouseFlowDirection = FlowDirection.RightToLeft;
            else
                MouseFlowDirection = FlowDirection.LeftToRight;

            if (dragWindow.IsDragging)
            {
                UpdateDragIndicators(e.Location);
                // The |= keeps WasDragged true once any move reaches another column, even if the
                // pointer later returns to the start.
                WasDragged |= DragHeaderVisible;

                // While dragging, the autoscroll bounds switch from the header-to-footer area set
                // in MouseDown to the body region.
                Grid.AutoScroller.AutoScrollBounds = Grid.GetClipRect(ScrollAxisRegion.Body, ScrollAxisRegion.Body);
                if (Grid.AutoScroller.InsideScrollBounds.Left <= e.Location.X ||
                    Grid.AutoScroller.InsideScrollBounds.Right >= e.Location.X)
                    Grid.AutoScroller.AutoScrolling = AutoScrollOrientation.Horizontal;
            }
        }

        public void MouseUp(MouseControllerEventArgs e)
        {
            if (this.hitTestInfo == null)
                return;

            // Without a drag, the release is reported as a click on the cell where the press
            // happened.
            if (!WasDragged)
            {
                if (dragWindow.IsDragging)
                {
                    dragWindow.StopDrag();
                    CloseDragIndicators();
                }

                Grid.RaiseGridCellClick(hitTestInfo.rowColIndex.RowIndex, hitTestInfo.rowColIndex.ColumnIndex);
            }
            else
            {
                if (dragWindow.IsDragging)
                {
                    dragWindow.StopDrag();
                    CloseDragIndicators();
                }
                // The target is the last column seen during a move, or -1 if no move ever landed
                // on a cell.
                if (Grid.RaiseQueryAllowDragColumn(hitTestInfo.rowColIndex.ColumnIndex, targetColIndex, GridQueryDragColumnHeaderReason.MouseUp))
                {
                    if (hitTestInfo.rowColIndex.ColumnIndex != targetColIndex)
                        Grid.Model.MoveColumns(hitTestInfo.rowColIndex.ColumnIndex, 1, targetColIndex);
                    // Header columns are redrawn when either end lies among them. For example,
                    // with one header column, moving column 3 to column 0 invalidates columns 0
                    // and 1.
                    if (targetColIndex < Grid.Model.HeaderColumns || hitTestInfo.rowColIndex.ColumnIndex < Grid.Model.HeaderColumns)
                    {
                        Grid.InvalidateCell(GridRangeInfo.Col(targetColIndex));
                        if (hitTestInfo.rowColIndex.ColumnIndex < Grid.Model.HeaderColumns)
                            Grid.InvalidateCell(GridRangeInfo.Col(hitTestInfo.rowColIndex.ColumnIndex));
                        if (targetColIndex < Grid.Model.HeaderColumns)
                            Grid.InvalidateCell(GridRangeInfo.Col(targetColIndex + 1));
                    }
                }
            }

            // Clearing both ends the gesture; the next MouseDown needs a fresh HitTest claim.
            this.dragWindow = null;
            this.hitTestInfo = null;

            Grid.AutoScroller.AutoScrolling = AutoScrollOrientation.None;
        }


        /// <summary>
        /// State is cleared only while the popup is dragging; otherwise the stored hit info is
        /// kept.
        /// </summary>
        public void CancelMode()
        {
            if (hitTestInfo == null)
                return;

            if (dragWindow.IsDragging)
            {
                dragWindow.StopDrag();
                CloseDragIndicators();
                dragWindow = null;
                hitTestInfo = null;
            }
        }

        public void RestoreMode()
        {
        }

        /// <summary>
        /// Returns null when the column is not currently visible.
        /// </summary>
        private VisibleLineInfo HitTest(int colIndex)
        {
            return Grid.ScrollColumns.GetVisibleLineAtLineIndex(colIndex);
        }


        /// <summary>
        /// Returns 1 to claim the mouse gesture and 0 otherwise. When the button and click-count
        /// test fails, hitTestInfo is left unchanged, so an uncleared earlier claim still returns
        /// 1.
        /// </summary>
        public int HitTest(MouseControllerEventArgs mouseEventArgs, IMouseController controller)
        {
            if (mouseEventArgs.SourceEventArgs.LeftButton == MouseButtonState.Pressed
              && mouseEventArgs.ClickCount == 1 && !mouseEventArgs.IsMouseOverChildElement)
            {
                Point pos = mouseEventArgs.Location;
                this.hitTestInfo = null;

                RowColumnIndex rowColIndex = Grid.PointToCellRowColumnIndex(pos);
                // Rows at or beyond the header row count are body rows and are never claimed.
                if (rowColIndex.RowIndex >= Grid.Model.HeaderRows)
                    return 0;

                // Test if we're near the boundaries of a column

                VisibleLineInfo visibleCol = null;
                // A press within 4 units of a column line is not claimed, because visibleCol then
                // stays null.
                VisibleLineInfo lineNearCorner = Grid.ScrollColumns.GetLineNearCorner(pos.X, 4);
                if (lineNearCorner == null)
                    visibleCol = HitTest(rowColIndex.ColumnIndex);

                if (visibleCol != null)
                {
                    // Check the cell to find out whether this row is moveable
                    this.hitTestInfo = new GridDragHeaderHitTestInfo(Grid, pos);
                    // A non-header cell or a refused query drops the claim.
                    if (!hitTestInfo.isHeader)
                        hitTestInfo = null;

                    // Test if dragging is allowed (event-overridable)
                    else if (!Grid.RaiseQueryAllowDragColumn(hitTestInfo.rowColIndex.ColumnIndex, -1, GridQueryDragColumnHeaderReason.HitTest))
                        hitTestInfo = null;
                }
            }

            return hitTestInfo != null ? 1 : 0;
        }

        /// <summary>
        /// Snapshot of the press: the cell, its visible row and column lines and the press point.
        /// isHeader and point are set only when the row is a visible header row and the grid
        /// reports header rows.
        /// </summary>
        internal sealed class GridDragHeaderHitTestInfo
        {
            internal bool isHeader = false;
            internal Point point;
            internal RowColumnIndex rowColIndex;
            internal VisibleLineInfo visibleColumn;
            internal VisibleLineInfo visibleRow;

            internal GridDragHeaderHitTestInfo(GridControlBase grid, Point point)
            {
                if (grid.PointToCellRowColumnIndex(point, true) != RowColumnIndex.Empty)
                {
                    this.rowColIndex = grid.PointToCellRowColumnIndex(point, true);
                    this.visibleColumn = grid.ScrollColumns.GetVisibleLineAtLineIndex(rowColIndex.ColumnIndex);
                    this.visibleRow = grid.ScrollRows.GetVisibleLineAtLineIndex(rowColIndex.RowIndex);

                    if (visibleRow != null && visibleRow.IsHeader && grid.InternalGetHeaderRows() > 0)
                    {
                        this.isHeader = true;
                        this.point = point;
                    }
                }
            }
        }

        public bool SupportsCancelMouseCapture
        {
            get { return false; }
        }

        public bool SupportsMouseTracking
        {
            get { return false; }
        }

        private bool indicatorsShown;

        /// <summary>
        /// Has a side effect: it stores the column under the location in targetColIndex before any
        /// query. It returns the target column's top corner in screen coordinates, on the right
        /// edge for right-to-left grids and on the left otherwise. It returns (0,0) when the
        /// location is off-cell or refused.
        /// </summary>
        private Point GetArrowIndicatorLocation(ref Rect clip, bool raiseEvent, Point location)
        {
            RowColumnIndex rowColIndex = Grid.PointToCellRowColumnIndex(location);
            if (rowColIndex != RowColumnIndex.Empty)
            {
                targetColIndex = rowColIndex.ColumnIndex;
                if (raiseEvent && !Grid.RaiseQueryAllowDragColumn(hitTestInfo.rowColIndex.ColumnIndex, targetColIndex, GridQueryDragColumnHeaderReason.MouseMove))
                {
                    clip = Rect.Empty;
                    return new Point(0, 0);
                }
                // The rectangle comes from the row-0 cell of the target column, across the header
                // and body regions; UpdateDragIndicators tests the press point against it.
                Rect rang = Grid.RangeToRect(ScrollAxisRegion.Header, ScrollAxisRegion.Body, GridRangeInfo.Cell(0, targetColIndex), false, true);
                clip = rang;
                Point retPoint = (Grid.FlowDirection == FlowDirection.RightToLeft) ? new Point(rang.Right, rang.Top) : new Point(rang.Left, rang.Top);
                retPoint = Grid.PointToScreen(retPoint);
                return retPoint;
            }
            return new Point(0, 0);
        }

        /// <summary>
        /// The popup window is reused across drags, but a new header image is rendered for each
        /// one.
        /// </summary>
        private void StartDragHeaderPopup()
        {
            if (this.dragWindow == null)
                this.dragWindow = new PopupDragWindow();

            Image image = CreateHeaderImage();
            dragWindow.ProvideImage(image);
            dragWindow.StartDrag();
        }


        /// <summary>
        /// Resetting indicatorsShown makes the next qualifying move restart the animations.
        /// </summary>
        private void CloseDragIndicators()
        {
            indicatorsShown = false;
            UpIndicator.Stop();
            DownIndicator.Stop();
            upIndicatorWindow.Hide();
            downIndicatorWindow.Hide();
        }

        #region Header Image

        private GridDragHeaderHitTestInfo hitTestInfo;

        /// <summary>
        /// Draws the background, four borders, brush copies of the cell's child elements and then
        /// the renderer's own content into one visual, and rasterizes it at 96 dpi to the cell
        /// size. It also sets offSetPoint, which GetDragWindowLocation relies on.
        /// </summary>
        private Image CreateHeaderImage()
        {
            if (hitTestInfo == null)
                return null;

            int gridRow = hitTestInfo.rowColIndex.RowIndex;
            int gridCol = hitTestInfo.rowColIndex.ColumnIndex;

            GridStyleInfo style = Grid.Model[gridRow, gridCol];
            IGridCellRenderer renderer = Grid.CellRenderers[style.CellType];

            VisibleLineInfo tRow = hitTestInfo.visibleRow;
            VisibleLineInfo tCol = hitTestInfo.visibleColumn;

            // Without a visible column an empty Image is returned and offSetPoint keeps its
            // previous value.
            if (tCol == null)
                return new Image();

            Rect cellRangeRect = new Rect(0, 0, tCol.Size, tRow.Size);

            GridRenderStyleInfo rs = Grid.GetRenderStyleInfo(hitTestInfo.rowColIndex);

            RenderCellArgs cda2 = new RenderCellArgs(Grid, tRow, hitTestInfo.visibleColumn, cellRangeRect, rs);

            offSetPoint = hitTestInfo.point;
            // Press point relative to the cell: a press at (130,12) in a column starting at 100
            // and a row starting at 0 gives (30,12). This keeps the grabbed spot under the
            // pointer.
            offSetPoint.Offset(-hitTestInfo.visibleColumn.Origin, -hitTestInfo.visibleRow.Origin);

            DrawingVisual cellHeaderVisual = new DrawingVisual();
            DrawingContext dc = cellHeaderVisual.RenderOpen();
            dc.DrawRectangle(rs.Background, null, cellRangeRect);

            RenderBorder(dc, cellRangeRect, cellRangeRect, CellBorderSide.Top, rs.Borders.Top);
            RenderBorder(dc, cellRangeRect, cellRangeRect, CellBorderSide.Left, rs.Borders.Left);
            RenderBorder(dc, cellRangeRect, cellRangeRect, CellBorderSide.Right, rs.Borders.Right);
            RenderBorder(dc, cellRangeRect, cellRangeRect, CellBorderSide.Bottom, rs.Borders.Bottom);

            if (cda2.CellUIElements != null)
            {
                foreach (UIElement child in cda2.CellUIElements.UIElements)
                {
                    VisualBrush brush = new VisualBrush(child);

                    Rect cr = GridVirtualizingCellRendererBase<TextBox>.GetBounds(child);
                    // Child bounds are shifted from grid coordinates into the cell's local
                    // coordinates.
                    cr = new Rect(cr.X - tCol.Origin, cr.Y - tRow.Origin, cr.Width, cr.Height);

                    dc.DrawRectangle(brush, null, cr);
                }
            }

            renderer.Render(dc, cda2);

            dc.Close();

            // Render the header visual into a bitmap
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)cda2.CellRect.Width, (int)cda2.CellRect.Height, 96, 96, PixelFormats.Default);
            rtb.Render(cellHeaderVisual);

            return new Image { Source = rtb, Width = cda2.CellRect.Width, Height = cda2.CellRect.Height };
        }

        void RenderBorder(DrawingContext dc, Rect cellRect, Rect clipRect, CellBorderSide borderSide, Pen pen)
        {
            // A zero-width cell gets no borders; each side otherwise draws one line along the
            // matching edge.
            if (cellRect.Width == 0)
                return;

            switch (borderSide)
            {
                case CellBorderSide.Top:
                    dc.DrawLine(pen, cellRect.TopLeft, cellRect.TopRight);
                    break;
                case CellBorderSide.Bottom:
                    dc.DrawLine(pen, cellRect.BottomLeft, cellRect.BottomRight);
                    break;
                case CellBorderSide.Left:
                    dc.DrawLine(pen, cellRect.TopLeft, cellRect.BottomLeft);
                    break;
                case CellBorderSide.Right:
                    dc.DrawLine(pen, cellRect.TopRight, cellRect.BottomRight);
                    break;
            }
        }

        Point offSetPoint;
        /// <summary>
        /// Places the drag window so that the pointer sits at the grab offset recorded when the
        /// header image was built.
        /// </summary>
        private Point GetDragWindowLocation()
        {
            Point xy = Mouse.GetPosition(Grid);
            xy = Grid.PointToScreen(xy);
            xy.Offset(-offSetPoint.X, -offSetPoint.Y);
            return xy;
        }

        #endregion

        /// <summary>
        /// Releases only the drag window, if one exists.
        /// </summary>
        public void Dispose()
        {
            if (this.dragWindow != null)
            {
                this.dragWindow.Dispose();
                this.dragWindow = null;
            }
        }
    }
}
