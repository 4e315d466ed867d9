/*
 * Rejects any GridStyleInfo that is not a GridDataColumnStyle with an InvalidCastException.
 * Otherwise it defers to the number-format base class, which sets the style's NumberFormat.
 */
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    public class GridDataIntegerEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        public GridDataIntegerEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // Throwing before the base call leaves a rejected style unchanged.
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
