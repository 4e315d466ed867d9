/*
 * Supports dragging a grid column header, either along the grid's own header row or into and out
 * of a separate group drop area. MouseDown picks whether the gesture ungroups a column from the
 * drop area or moves a column, and keeps that choice in action. StartDragHeaderPopup floats a
 * picture of the header, UpdateDragIndicators places two animated arrow popups and the picture on
 * each move, and CloseDragIndicators stops and hides the arrows. GetArrowIndicatorLocation finds
 * the target cell, asks the grid through an event whether the drop is allowed, and returns a
 * screen point for the arrows. The target indexes, the in-drop-area flag, the grab offset and the
 * arrows-running flag are shared between these steps.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.MouseControler;
using Image = System.Windows.Controls.Image;
using Pen = System.Windows.Media.Pen;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace LantaDex.ReportComponent
{
    // Base class for GridDataGroupDrop controllers

    internal class GridDataGroupAreaBaseController : IMouseController, IDisposable

    {
        /// <summary>
        /// Found lazily through the parent GridDataControl and cached once found; see
        /// GroupDropAreaGrid.
        /// </summary>
        GridDataGroupDropAreaGridImpl groupDropAreaGrid;
        GridDataColumnChooserWindow columnChooserGrid;
        /// <summary>
        /// Created on the first StartDragHeaderPopup call and reused for later drags until Dispose.
        /// </summary>
        PopupDragWindow dragWindow;
        /// <summary>
        /// Both indicator popups are created once in the constructor and only moved, shown and
        /// hidden afterwards.
        /// </summary>
        PopupPositionWindow upIndicatorWindow;
        PopupPositionWindow downIndicatorWindow;
        /// <summary>
        /// Fallback cursor that the Cursor getter returns whenever the grid reports the plain
        /// arrow.
        /// </summary>
        private Cursor _cursor;

        public GridDataGroupAreaBaseController(GridControlBase grid)
        {
            Grid = grid;
            DragHeaderVisible = true;

            // Each arrow popup is 20 wide and 25 high; UpdateDragIndicators offsets positions so
            // the up arrow sits below the header and the down arrow above it.
            upIndicatorWindow = new PopupPositionWindow
            {
                Child = new AnimatedGrid
                {
                    Direction = Direction.Up,
                },
                Width = 20,
                Height = 25,
                AllowsTransparency = true,
            };

            downIndicatorWindow = new PopupPositionWindow
            {
                Child = new AnimatedGrid
                {
                    Direction = Direction.Down,
                },
                Width = 20,
                Height = 25,
                AllowsTransparency = true,
            };

            // WasDragged still has its default false in a new instance, so the grid's cell cursor
            // is stored here.
            if (WasDragged)
            {
                if (DragHeaderVisible)
                {
                    _cursor = Grid.RaiseGridCellCursor();
                }
                else
                    _cursor = System.Windows.Input.Cursors.No;
            }
            else
                _cursor = Grid.RaiseGridCellCursor();
        }

        private void grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab moves focus away mid-drag, so the arrows are stopped and hidden rather than left
            // floating.
            if (e.Key == Key.Tab)
            {
                CloseDragIndicators();
            }
        }


        #region Properties

        public GridControlBase Grid { get; private set; }

        public GridDataGroupDropAreaGridImpl GroupDropAreaGrid
        {
            get
            {
                // If no parent GridDataControl is found the field stays null and the lookup is
                // retried on the next read.
                if (groupDropAreaGrid == null)
                {
                    if (Grid != null)
                    {
                        GridDataControl gridDataControl = Grid.FindParentElementOfType<GridDataControl>();
                        if (gridDataControl != null)
                        {
                            groupDropAreaGrid = gridDataControl.GroupDropAreaGrid;
                        }
                    }
                }
                return groupDropAreaGrid;
            }
        }
        public GridDataColumnChooserWindow ColumnChooserGrid
        {
            get
            {
                if (columnChooserGrid == null)
                {
                    if (Grid != null)
                    {
                        GridDataControl gridDataControl = Grid.FindParentElementOfType<GridDataControl>();
                        if (gridDataControl != null)
                        {
                            columnChooserGrid = gridDataControl.ColumnChooserGrid;
                        }
                    }
                }
                return columnChooserGrid;
            }
        }

        /// <summary>
        /// Null when the grid's model is not a GridDataTableModel; Table and TableProperties then
        /// return null too.
        /// </summary>
        public GridDataTableModel TableModel
        {
            get
            {
                return Grid.Model as GridDataTableModel;
            }
        }

        public GridDataTable Table
        {
            get
            {
                if (TableModel == null)
                    return null;
                return TableModel.Table;
            }
        }

        public GridDataTableProperties TableProperties
        {
            get
            {
                if (TableModel == null)
                    return null;
                return TableModel.TableProperties;
            }
        }

        /// <summary>
        /// Starts true; UpdateDragIndicators clears it when the drop is refused or would leave the
        /// column in place, and Cursor then shows the No cursor.
        /// </summary>
        public bool DragHeaderVisible { get; private set; }

        public AnimatedGrid UpIndicator
        {
            get { return upIndicatorWindow.Child as AnimatedGrid; }
        }

        public AnimatedGrid DownIndicator
        {
            get { return downIndicatorWindow.Child as AnimatedGrid; }
        }

        /// <summary>
        /// Only the Cursor getter reads this; when false, DragHeaderVisible has no effect on the
        /// cursor.
        /// </summary>
        protected bool WasDragged { get; set; }

        /// <summary>
        /// Chooses which grid HitTest(int) reads scroll columns from, and which visibility rule
        /// UpdateDragIndicators applies.
        /// </summary>
        protected GridDataGroupingControllerMode Mode { get; set; }

        protected PopupDragWindow DragWindow
        {
            get { return dragWindow; }
            set { dragWindow = value; }
        }
        #endregion Properties
        #region IMouseController Members

        public virtual string Name
        {
            get { return string.Empty; }
        }
        #region Cursor
        /// <summary>
        /// Set by MouseDown and passed to the allow-drag query; ColumnUnGrouping also makes
        /// GetArrowIndicatorLocation map the dragged index from the drop area back to a grid
        /// position.
        /// </summary>
        public GridQueryDragColumnHeaderAction action;
        /// <summary>
        /// Passed by reference into GetArrowIndicatorLocation, which sets it when the grid's query
        /// event refuses the drop.
        /// </summary>
        private bool isEventHandled = false;
        /// <summary>
        /// Tracks whether the arrow animations are running so UpdateDragIndicators starts them only
        /// once per showing.
        /// </summary>
        private bool indicatorsShown = false;
        /// <summary>
        /// Where inside the header cell the drag began, in cell coordinates; GetDragWindowLocation
        /// subtracts it so the picture keeps the same grab point under the mouse.
        /// </summary>
        private Point offSetPoint;

        public virtual Cursor Cursor
        {
            get
            {
                // The grid's current cell cursor takes priority unless it is the plain arrow.
                // Example: a drag with DragHeaderVisible false gives No regardless of c; otherwise
                // an Arrow result is replaced by the stored _cursor.
                Cursor c = Grid.RaiseGridCellCursor();

                if (WasDragged)
                {
                    if (DragHeaderVisible)
                    {
                        if (c == Cursors.Arrow)
                            return _cursor;
                        else
                            return c;

                    }
                    else
                        return Cursors.No;
                }
                else
                {
                    if (c == Cursors.Arrow)
                        return _cursor;
                    else
                        return c;
                }
            }

            set
            {
                _cursor = value;
            }
        }

        #endregion
        public void MouseHoverEnter(MouseEventArgs e)
        {

        }

        public void MouseHover(MouseControllerEventArgs e)
        {
        }

        public void MouseHoverLeave(MouseEventArgs e)
        {
        }

        public virtual void MouseDown(MouseControllerEventArgs e)
        {
            mouseDownPoint = e.Location;

            // Pressing inside the drop area means a grouped column is being pulled out, so the
            // pressed drop-area cell is mapped to its grouped-column field index for later use.
            if (IsMouseOverGroupDropArea())
            {
                action = GridQueryDragColumnHeaderAction.ColumnUnGrouping;
                Point mouseLocation = Mouse.GetPosition(GroupDropAreaGrid);
                RowColumnIndex rColumnIndex = GroupDropAreaGrid.PointToCellRowColumnIndex(mouseLocation);
                GroupedColumnIndex = GroupDropAreaGrid.Model.ColIndexToField(rColumnIndex.ColumnIndex);
            }
            else
            {

                action = GridQueryDragColumnHeaderAction.ColumnMoving;
            }
        }

        public virtual void MouseMove(MouseControllerEventArgs e)
        {
            mouseDownPoint = e.Location;
        }

        public virtual void MouseUp(MouseControllerEventArgs e)
        {
        }

        public virtual void CancelMode()
        {
        }

        public virtual void RestoreMode()
        {
        }

        /// <summary>
        /// Looks up the visible line for a column index in the main grid while dragging headers,
        /// and in the drop area grid otherwise.
        /// </summary>
        protected VisibleLineInfo HitTest(int colIndex)
        {
            if (Mode == GridDataGroupingControllerMode.DragHeaders)
                return Grid.ScrollColumns.GetVisibleLineAtLineIndex(colIndex);
            else
                return GroupDropAreaGrid.ScrollColumns.GetVisibleLineAtLineIndex(colIndex);
        }


        #region HitTest

        private Point mouseDownPoint;

        #endregion
        public virtual int HitTest(MouseControllerEventArgs mouseEventArgs, IMouseController controller)
        {
            return 0;
        }

        public virtual bool SupportsCancelMouseCapture
        {
            get { return false; }
        }

        public virtual bool SupportsMouseTracking
        {
            get { return false; }
        }

        #endregion


        /// <summary>
        /// Returns false when the grid, model or table is missing, when the drop area is switched
        /// off in the table properties, or when no drop area grid can be found.
        /// </summary>
        public bool IsMouseOverGroupDropArea()
        {
            if ((Grid == null) || (TableModel == null) || (Table == null))
                return false;
            if (!TableProperties.ShowGroupDropArea)
                return false;
            if (GroupDropAreaGrid == null)
                return false;

            // check if mouse is over group drop area
            Point mouseLocation = Mouse.GetPosition((GroupDropAreaGrid));
            // Only the body region counts, so the pointer over any other part of the drop area
            // grid is treated as outside.
            Rect rect = GroupDropAreaGrid.GetClipRect(ScrollAxisRegion.Body, ScrollAxisRegion.Body);
            if (rect.Contains(mouseLocation))
                return true;
            return false;
        }

        public bool IsMouseOverColumnChooserArea()
        {
            bool chooserVisibility = false;

            if ((Grid == null) || (TableModel == null) || (Table == null))
                return false;

            if (ColumnChooserGrid == null)
                return false;

            Point mouseLocation = Mouse.GetPosition((ColumnChooserGrid.Grid));
            // The test rectangle covers the chooser's inner grid from its origin to its actual
            // size, in that grid's own coordinates.
            Rect rect = new Rect(0, 0, columnChooserGrid.Grid.ActualWidth, columnChooserGrid.Grid.ActualHeight);
            if (rect.Contains(mouseLocation))
                return true;
            // Reaching here means the pointer is outside the chooser, and false is returned.
            return chooserVisibility;
        }




        #region Indicators

        /// <summary>
        /// Passes raiseEvent false, so no allow-drag query is raised here and the returned point is
        /// ignored; only a non-empty clip rectangle starts the animations.
        /// </summary>
        protected void OpenDragIndicators(Point location, IGridDataDragHeaderHitTestInfo hitTestInfo)
        {
            indicatorsShown = true;

            Rect rect = Rect.Empty;
            GetArrowIndicatorLocation(ref rect, false, location, hitTestInfo, ref isEventHandled);
            if (rect != Rect.Empty)
            {
                this.UpIndicator.Begin();
                this.DownIndicator.Begin();
            }
        }

        protected bool IsEventHandled
        {
            get { return isEventHandled; }
            set { isEventHandled = value; }
        }

        /// <summary>
        /// Called on each drag move; it raises the allow-drag query, decides whether the dragged
        /// header stays visible, and then places both arrows and the drag picture.
        /// </summary>
        protected void UpdateDragIndicators(Point location, IGridDataDragHeaderHitTestInfo hitTestInfo)
        {
            Rect clip = Rect.Empty;

            // Cleared first so a refusal from an earlier move does not carry over; only this
            // call's query can set it again.
            this.IsEventHandled = false;


            Point newLocation = GetArrowIndicatorLocation(ref clip, true, location, hitTestInfo, ref isEventHandled);

            // A refused drop keeps the picture following the mouse but hides the arrows, and the
            // cleared DragHeaderVisible turns the cursor to No.
            if (isEventHandled)
            {
                DragHeaderVisible = false;
                MoveWindowButCloseIndicators();
                return;
            }

            if (DragWindow == null)
                return;

            if (Mode == GridDataGroupingControllerMode.DragHeaders)
            {

                // Over the grid headers, a target column equal to the dragged column means the
                // drop would not move anything, so the arrows are hidden.
                if (!IsMouseInGroupDropArea)
                {
                    DragHeaderVisible = TargetDragColumnIndex != hitTestInfo.RowColumnIndex.ColumnIndex;
                    if (!DragHeaderVisible)
                    {
                        MoveWindowButCloseIndicators();
                        return;
                    }
                }
                else
                {
                    DragHeaderVisible = true;
                }
            }
            else if (Mode == GridDataGroupingControllerMode.GroupDrop)
            {
                if (IsMouseInGroupDropArea)
                {
                    // Inside the drop area the header is hidden while its hit point lies within
                    // the target cell returned as clip.
                    DragHeaderVisible = !clip.Contains(hitTestInfo.Point);
                    if (!DragHeaderVisible)
                    {
                        MoveWindowButCloseIndicators();
                        return;
                    }
                }
                else
                    DragHeaderVisible = true;
            }

            // GetArrowIndicatorLocation returns (0,0) when there is no target cell or the drop was
            // refused, so any point with a coordinate of zero or below closes the arrows.
            if (newLocation.X > 0 && newLocation.Y > 0)
            {
                // check if arrow indicators are visible
                if (!this.indicatorsShown)
                {
                    this.UpIndicator.Begin();
                    this.DownIndicator.Begin();
                    this.indicatorsShown = true;
                }

                // With MenuDropAlignment false the returned X is the column boundary minus 20, and
                // adding 10 centres the 20-wide arrow on the boundary.
                if (SystemParameters.MenuDropAlignment)
                    newLocation.X += 30;
                else
                    newLocation.X += 10;

                double rowHeight = 0;
                if (GroupDropAreaGrid != null && GroupDropAreaGrid.Model != null)
                {
                    // Height of row 1 of the drop area grid; it is used only when the pointer is
                    // in the drop area.
                    rowHeight = GroupDropAreaGrid.Model.RowHeights[1];
                }
                if (!IsMouseInGroupDropArea)
                {
                    // Outside the drop area the up arrow is pushed down by the height of the last
                    // header row. Example: location (500,200), caption height 24,
                    // MenuDropAlignment false puts it at (510,224).
                    double captionRowHeight = Grid.Model.RowHeights[Grid.Model.HeaderRows - 1];
                    newLocation.Y += captionRowHeight;

                }
                else
                {
                    newLocation.Y += rowHeight;
                    newLocation.X -= 25;
                }

                this.upIndicatorWindow.Move(newLocation);

                if (!IsMouseInGroupDropArea)
                {
                    double captionRowHeight = Grid.Model.RowHeights[Grid.Model.HeaderRows - 1];
                    // Continuing that example, the down arrow goes to Y = 224 − (24 + 20) = 180,
                    // so its 25-high window ends just above the header top.
                    newLocation.Y -= captionRowHeight + 20;
                }
                else
                {
                    // Example in the drop area with location (300,100), row 1 height 20, row 0
                    // height 6: the up arrow is at (285,120) and the down arrow at Y = 120 − (20 +
                    // 6 − 2) = 96.
                    newLocation.Y -= rowHeight + GroupDropAreaGrid.Model.RowHeights[0] - 2;
                }

                this.downIndicatorWindow.Move(newLocation);

                // The drag picture follows the mouse on every successful update, separately from
                // the arrow position.
                Point p = GetDragWindowLocation();
                dragWindow.MoveTo(p);
            }
            else
                CloseDragIndicators();

        }

        /// <summary>
        /// Keeps the drag picture under the mouse through dragWindow while the arrows are hidden.
        /// </summary>
        private void MoveWindowButCloseIndicators()
        {

            Point p = GetDragWindowLocation();
            dragWindow.MoveTo(p);
            CloseDragIndicators();
        }

        /// <summary>
        /// Set on every GetArrowIndicatorLocation call and read afterwards by UpdateDragIndicators
        /// for the same move.
        /// </summary>
        protected bool IsMouseInGroupDropArea { get; private set; }

        /// <summary>
        /// Drop-area field index of the cell pressed in MouseDown when that press started an
        /// ungrouping drag.
        /// </summary>
        protected int GroupedColumnIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Grid column the header would be dropped at, adjusted by GetArrowIndicatorLocation for
        /// which half of the target cell the pointer is in.
        /// </summary>
        protected int TargetDragColumnIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Drop-area field index under the pointer while it is inside the group drop area.
        /// </summary>
        protected int TargetDragGroupColumnIndex
        {
            get;
            private set;
        }


        /// <summary>
        /// Returns the screen point for the arrows, or (0,0) when no target cell is found or the
        /// query refuses the drop. clip receives the target cell rectangle, and raiseEvent controls
        /// whether the allow-drag query is raised.
        /// </summary>
        protected Point GetArrowIndicatorLocation(ref Rect clip, bool raiseEvent, Point location, IGridDataDragHeaderHitTestInfo hitTestInfo, ref bool isEventHandled)
        {

            IsMouseInGroupDropArea = this.IsMouseOverGroupDropArea();
            if (!IsMouseInGroupDropArea)
            {
                // convert location to point			

                RowColumnIndex rDragColumnIndex = Grid.PointToCellRowColumnIndex(location);
                // The cell of the header being dragged; during an ungrouping drag its column index
                // belongs to the drop area grid.
                RowColumnIndex rCurrentDragColumnIndex = hitTestInfo.RowColumnIndex;
                int cIndex = (GroupDropAreaGrid != null && GroupDropAreaGrid.Model != null) ? GroupDropAreaGrid.Model.ColIndexToField
                            (rCurrentDragColumnIndex.ColumnIndex) : -1;


                // For an ungrouping drag the drop-area field index is mapped to a grouped column,
                // then to the visible column with the same mapping name, and then to a grid
                // position; a missing match gives null and an index of −1.
                GridDataGroupColumn groupColumn = cIndex >= 0 && cIndex < TableProperties.GroupedColumns.Count ? TableProperties.GroupedColumns[cIndex] : null;

                GridDataVisibleColumn visibleColumn = groupColumn != null ? TableProperties.VisibleColumns.FirstOrDefault(v => v.MappingName.Equals(groupColumn.ColumnName)) : null;
                int visibleColIndex1 = TableProperties.VisibleColumns.IndexOf(visibleColumn);

                int currentDropColIndex = this.action == GridQueryDragColumnHeaderAction.ColumnUnGrouping &&
                                          groupColumn != null
                    ? GridDataTableModelHelper.ResolveVisibleColumnIndexToPosition(TableModel, visibleColIndex1)
                    : rCurrentDragColumnIndex.ColumnIndex;

                // An empty result means the location is over no grid cell, and the method falls
                // through to return (0,0).
                if (rDragColumnIndex != RowColumnIndex.Empty)
                {
                    // initialize outside where to display the indicators
                    TargetDragColumnIndex = rDragColumnIndex.ColumnIndex;
                    int targetdropcolumnindex = TargetDragColumnIndex;
                    // Indicators are aligned to the last header row, the caption row that holds
                    // the column titles.
                    int headerIndex = Grid.Model.HeaderRows - 1;

                    Rect rect = Grid.RangeToRect(ScrollAxisRegion.Header, ScrollAxisRegion.Body,
                                                         GridRangeInfo.Cell(headerIndex, TargetDragColumnIndex), false,
                                                         true);
                    clip = rect;

                    // The pointer in the right half of the cell targets the gap after the column.
                    // Example: left 100, width 80, X 150 gives (150 − 100) × 2 = 100 ≥ 80, so the
                    // target becomes column + 1.
                    if ((location.X - rect.Left) * 2 >= rect.Width)
                    {
                        targetdropcolumnindex = targetdropcolumnindex + 1;
                    }


                    // do the event
                    if (raiseEvent && !Grid.RaiseGridDataQueryAllowDragColumn(currentDropColIndex,
                                                      targetdropcolumnindex


                                                  ,
                                                  GridQueryDragColumnHeaderReason.MouseMove, action
                        ))
                    {
                        // A refused drop clears clip and returns (0,0), which UpdateDragIndicators
                        // treats as no location.
                        clip = Rect.Empty;
                        isEventHandled = true;
                        return new Point(0, 0);
                    }


                    Point absPt;
                    if ((location.X - rect.Left) * 2 >= rect.Width)
                    {
                        absPt = new Point(rect.Right - 20, rect.Top);

                        // Dropping right of the dragged column itself is not a move, so the target
                        // is left equal to it, which makes UpdateDragIndicators hide the header.
                        if (rCurrentDragColumnIndex.ColumnIndex != TargetDragColumnIndex)
                            TargetDragColumnIndex = TargetDragColumnIndex + 1;

                    }
                    else
                    {
                        absPt = new Point(rect.Left - 20, rect.Top);

                        // Dropping left of the column just after the dragged one is also not a
                        // move, so the target is pulled back to the dragged column's index.
                        if (rCurrentDragColumnIndex.ColumnIndex == TargetDragColumnIndex - 1)
                            TargetDragColumnIndex = TargetDragColumnIndex - 1;
                    }
                    // The point is in grid coordinates until here; the popups are positioned in
                    // screen coordinates.
                    absPt = Grid.PointToScreen(absPt);

                    return absPt;
                }

            }
            else //dragging column header only
            {
                // get the index in the group drop area where to drag                        
                Point mouseLocation = Mouse.GetPosition(GroupDropAreaGrid);
                RowColumnIndex rColumnIndex = GroupDropAreaGrid.PointToCellRowColumnIndex(mouseLocation);

                if (rColumnIndex != RowColumnIndex.Empty)
                {
                    // Non-header cells of the drop area are remapped from their field index with
                    // (field + 2) × 2; for example field 1 gives column 6, whose row 0 rectangle
                    // then anchors the arrows.
                    TargetDragGroupColumnIndex = GroupDropAreaGrid.Model.ColIndexToField(rColumnIndex.ColumnIndex);
                    int groupColumnIndex = TargetDragGroupColumnIndex;
                    if (!GroupDropAreaGrid.Model.IsHeaderColIndex(rColumnIndex.ColumnIndex))
                    {
                        rColumnIndex.ColumnIndex = (groupColumnIndex + 2) * 2;
                    }
                    // initialize outside and inside of the cell
                    Rect rect = GroupDropAreaGrid.RangeToRect(ScrollAxisRegion.Body, ScrollAxisRegion.Body, GridRangeInfo.Cell(0, rColumnIndex.ColumnIndex), false, true);

                    clip = rect;

                    // The arrows anchor to the cell's leading edge, which is the right edge under
                    // right-to-left flow.
                    Point absPt = GroupDropAreaGrid.FlowDirection == System.Windows.FlowDirection.RightToLeft ? new Point(rect.Right, rect.Top) : new Point(rect.Left, rect.Top);
                    absPt = GroupDropAreaGrid.PointToScreen(absPt);

                    return absPt;
                }
            }

            return new Point(0, 0);
        }
        #endregion
        #region Create Visual Helpers
        /// <summary>
        /// Does nothing visible when no cloned header can be built, but the drag window is still
        /// created for later moves.
        /// </summary>
        protected void StartDragHeaderPopup(IGridDataDragHeaderHitTestInfo hitTestInfo)
        {
            if (dragWindow == null)
                dragWindow = new PopupDragWindow();

            FrameworkElement e = CreateClonedHeader(hitTestInfo);
            if (e != null)
            {
                dragWindow.ProvideElement(e);
                dragWindow.AllowsTransparency = true;
                dragWindow.StartDrag();
            }
        }

        /// <summary>
        /// Resets the running flag so the next successful UpdateDragIndicators call starts the
        /// animations again.
        /// </summary>
        protected void CloseDragIndicators()
        {
            indicatorsShown = false;
            this.UpIndicator.Stop();
            this.DownIndicator.Stop();

            upIndicatorWindow.Hide();
            downIndicatorWindow.Hide();
        }

        private void dragWindow_LostFocus(object sender, RoutedEventArgs e)
        {
            CloseDragIndicators();
        }
        #endregion Create UI Elements

        /// <summary>
        /// Converts the mouse to screen coordinates and subtracts the grab offset. Example: grabbed
        /// at (15,8), mouse at (400,300) gives (385,292); with MenuDropAlignment true X becomes
        /// 415.
        /// </summary>
        private Point GetDragWindowLocation()
        {
            Point mouseLocation = Mouse.GetPosition(this.Grid);

            mouseLocation = Grid.PointToScreen(mouseLocation);

            if (SystemParameters.MenuDropAlignment)
            {
                // right to left orientation
                mouseLocation.Offset(offSetPoint.X, -offSetPoint.Y);
            }

            else
            {
                mouseLocation.Offset(-offSetPoint.X, -offSetPoint.Y);
            }
            return mouseLocation;
        }

        /// <summary>
        /// Point is a value type, so the caller's point is untouched and the shifted copy is
        /// returned.
        /// </summary>
        private Point OffsetPoint(Point pt, double offsetX, double offsetY)
        {
            pt.X += offsetX;
            pt.Y += offsetY;

            return pt;
        }

        /// <summary>
        /// Renders the header cell into a 96 DPI bitmap: background first, then each cell UI
        /// element through a VisualBrush, then the cell renderer's own drawing.
        /// </summary>
        protected Image CreateHeaderImage(IGridDataDragHeaderHitTestInfo hitTestInfo)
        {
            if (hitTestInfo == null)
                return null;

            GridControlBase grid = hitTestInfo.Grid;

            int rowIndex = hitTestInfo.RowColumnIndex.RowIndex;
            int colIndex = hitTestInfo.RowColumnIndex.ColumnIndex;
            GridStyleInfo style = grid.Model[rowIndex, colIndex];

            IGridCellRenderer cRenderer = grid.CellRenderers[style.CellType];

            VisibleLineInfo visibleRow = hitTestInfo.VisibleRow;
            VisibleLineInfo visibleColumn = hitTestInfo.VisibleColumn;

            Rect viewInfoRect = new Rect(0,
                    0,
                    visibleColumn.Size,  // If the row/col is overlapped by a CoveredRange, then Size returns 0.
                    visibleRow.Size);


            GridRenderStyleInfo renderStyle = grid.GetRenderStyleInfo(hitTestInfo.RowColumnIndex);

            RenderCellArgs e = new RenderCellArgs(grid, visibleRow, hitTestInfo.VisibleColumn, viewInfoRect, renderStyle);


            offSetPoint = hitTestInfo.Point;
            // Stores the grab point relative to the cell's top-left corner for
            // GetDragWindowLocation.
            offSetPoint.Offset(-hitTestInfo.VisibleColumn.Origin, -hitTestInfo.VisibleRow.Origin);



            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext dc = drawingVisual.RenderOpen();

            dc.DrawRectangle(renderStyle.Background, null, viewInfoRect);

            if (e.CellUIElements != null)
            {
                foreach (UIElement childElement in e.CellUIElements.UIElements)
                {
                    VisualBrush vb = new VisualBrush(childElement);
                    Rect rect = GridVirtualizingCellRendererBase<TextBox>.GetBounds(childElement);
                    // Element bounds come in grid coordinates and are shifted by the cell origin
                    // into the bitmap's cell-local space.
                    rect = new Rect(rect.X - visibleColumn.Origin, rect.Y - visibleRow.Origin, rect.Width, rect.Height);
                    dc.DrawRectangle(vb, null, rect);
                }
            }

            cRenderer.Render(dc, e);
            dc.Close();

            var bitBmp = new RenderTargetBitmap((int)e.CellRect.Width,
                    (int)e.CellRect.Height, 96, 96, PixelFormats.Pbgra32);
            bitBmp.Render(drawingVisual);

            // Under right-to-left flow the bitmap is mirrored horizontally with a scale of −1 on
            // X.
            if (renderStyle.FlowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                return new Image
                {
                    Source = bitBmp
                    ,
                    Width = e.CellRect.Width,
                    Height = e.CellRect.Height
                    ,
                    LayoutTransform = new ScaleTransform(-1, 1)
                };
            }
            return new Image
            {
                Source = bitBmp
                ,
                Width = e.CellRect.Width,
                Height = e.CellRect.Height

            };
        }

        /// <summary>
        /// Builds a live copy of the header instead of a bitmap: a background rectangle with the
        /// first cloned cell element, if any, stacked on top in a WPF Grid.
        /// </summary>
        protected FrameworkElement CreateClonedHeader(IGridDataDragHeaderHitTestInfo hitTestInfo)
        {
            if (hitTestInfo == null)
                return null;

            GridControlBase grid = hitTestInfo.Grid;
            // capture the point that was inside the cell
            offSetPoint = hitTestInfo.Point;
            // Same grab offset as in CreateHeaderImage, relative to the cell's top-left corner.
            offSetPoint = OffsetPoint(offSetPoint, -hitTestInfo.VisibleColumn.Origin, -hitTestInfo.VisibleRow.Origin);

            int rowIndex = hitTestInfo.RowColumnIndex.RowIndex;
            int colIndex = hitTestInfo.RowColumnIndex.ColumnIndex;

            VisibleLineInfo visibleRow = hitTestInfo.VisibleRow;
            VisibleLineInfo visibleColumn = hitTestInfo.VisibleColumn;

            Rect viewInfoRect = new Rect(0,
                    0,
                    visibleColumn.Size,  // If the row/col is overlapped by a CoveredRange, then Size returns 0.
                    visibleRow.Size);



            GridRenderStyleInfo renderStyle = grid.GetRenderStyleInfo(hitTestInfo.RowColumnIndex);
            // in this case the clone UIElement has to be created
            // so that the UIElement for cell editing is not touched
            // (e.g. to retrieve its desired size)
            ArrangeCellArgs e = new ArrangeCellArgs(grid, visibleRow, visibleColumn, viewInfoRect, renderStyle, true /*needToCloneUIElements*/);

            // The renderer is taken from the render style carried by the arrange arguments.
            IGridCellRenderer cellrenderer = ((GridRenderStyleInfo)e.CellInfo).CellRenderer;

            e.CloneUIElement = true;


            cellrenderer.PrepareUIElements(e, e.CellUIElements.UIElements, null);
            cellrenderer.Arrange(e);

            Grid g = new Grid();

            // Add a rectangle that draws the cell background
            Rectangle r = new Rectangle();
            r.FlowDirection = renderStyle.FlowDirection;
            r.Fill = renderStyle.Background;
            r.Height = viewInfoRect.Height;
            r.Width = viewInfoRect.Width;

            g.Children.Add(r);

            // Add the UIElement that displays the cell content
            FrameworkElement ui = e.CellUIElements.UIElements.Count > 0 ? e.CellUIElements.UIElements[0] as FrameworkElement : null;

            if (ui != null)
            {
                ui.FlowDirection = renderStyle.FlowDirection;
                Console.WriteLine(renderStyle.FlowDirection);
                g.Children.Add(ui);
            }
            return g;
        }

        /// <summary>
        /// Returns a new empty Border; hitTestInfo is not read.
        /// </summary>
        protected Border GetBorder(IGridDataDragHeaderHitTestInfo hitTestInfo)
        {

            Border HeaderBorder = new Border();
            return HeaderBorder;
        }

        void RenderBorder(DrawingContext dc, Rect cellRect, Rect clipRect, CellBorderSide borderSide, Pen pen)
        {
            // A zero-width cell draws no edge at all.
            if (cellRect.Width == 0)
                return;

            // Draws a single edge line of cellRect for the given side; other side values draw
            // nothing.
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
        /// <summary>
        /// Each window is disposed and its field cleared, so a second call does nothing. The
        /// indicator properties and CloseDragIndicators need these windows, so they are used before
        /// Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            if (dragWindow != null)
            {
                dragWindow.Dispose();
                dragWindow = null;
            }
            if (upIndicatorWindow != null)
            {
                upIndicatorWindow.Dispose();
                upIndicatorWindow = null;
            }

            if (downIndicatorWindow != null)
            {
                downIndicatorWindow.Dispose();
                downIndicatorWindow = null;
            }

        }


    }
}
