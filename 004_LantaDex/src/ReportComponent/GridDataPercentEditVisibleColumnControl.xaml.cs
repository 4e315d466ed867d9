using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    public class GridDataPercentEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        public GridDataPercentEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // Any style other than GridDataColumnStyle throws before the base class can apply its
            // settings.
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
