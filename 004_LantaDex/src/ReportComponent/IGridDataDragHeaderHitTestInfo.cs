/*
 * Exposes read-only hit-test data used while dragging grid headers: the grid, the point and its
 * cell index, the visible lines under it, and whether it is a header.
 */
using System.Windows;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
  /// <exclude/>
  internal interface IGridDataDragHeaderHitTestInfo
  {
    GridControlBase Grid
    {
      get;
    }

    /// <exclude/>
    bool IsHeader
    {
      get;
    }

    Point Point
    {
      get;
    }

    RowColumnIndex RowColumnIndex
    {
      get;
    }

    VisibleLineInfo VisibleColumn
    {
      get;
    }

    VisibleLineInfo VisibleRow
    {
      get;
    }
  }
}
