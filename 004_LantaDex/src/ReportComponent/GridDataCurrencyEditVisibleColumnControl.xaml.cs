/*
 * Rejects any GridStyleInfo that is not a GridDataColumnStyle by throwing InvalidCastException,
 * then lets the number-format base class apply its NumberFormatInfo to the style.
 */
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    public class GridDataCurrencyEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        public GridDataCurrencyEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // The check runs before the base call, so a style of the wrong type is never modified.
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
