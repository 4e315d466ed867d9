/*
 * Accepts only a GridDataColumnStyle and throws InvalidCastException for any other GridStyleInfo.
 * A valid style is passed to the number-format base class, which applies its NumberFormatInfo.
 */
using LantaDex.ReportComponent.GridControl;
using System;

namespace LantaDex.ReportComponent
{
    public class GridDataDoubleEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        public GridDataDoubleEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // The type test comes first, so the base never sees a mismatched style.
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
