/*
 * Exposes read-only border settings for nested grid header cells, including the top-left header
 * cell and the first and last header columns.
 */
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
  /// <exclude/>
  public partial interface IGridDataNestedVisualStyle
  {
    CellBordersInfo TopLeftCellHeaderCellBorder
    {
      get;
    }

    CellBordersInfo NestedHeaderCellBorder
    {
      get;
    }

    CellBordersInfo FirstHeaderColumnBorder
    {
      get;
    }

    CellBordersInfo LastHeaderColumnBorder
    {
      get;
    }
  }
}
