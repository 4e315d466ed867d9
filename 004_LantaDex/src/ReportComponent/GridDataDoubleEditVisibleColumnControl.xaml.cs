/*
 * Performs the same GridDataColumnStyle type check and number-format base call as the other
 * numeric column controls, but under the name GridDataDouleEditVisibleColumnControl.
 */
using LantaDex.ReportComponent.GridControl;
using System;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Marked Obsolete, so every reference to this class produces an obsolete-member warning.
    /// </summary>
    [Obsolete]
    public class GridDataDouleEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        public GridDataDouleEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
