/*
 * Supplies GridDataFilterBarCellRenderer as GridCellModel's type argument and adds no members of
 * its own.
 */
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
    public class GridDataFilterBarCellModel : GridCellModel<GridDataFilterBarCellRenderer>
    {
        public GridDataFilterBarCellModel()
        {
        }
    }

}
