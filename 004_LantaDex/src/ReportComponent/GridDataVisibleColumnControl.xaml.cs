/*
 * Forwards InitializeGridStyle unchanged to GridDataRowControl and serves as the base for both the
 * mask and number-format column controls.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class GridDataVisibleColumnControl : GridDataRowControl
    {
        public GridDataVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            base.InitializeGridStyle(gridStyle);
        }
    }
}
