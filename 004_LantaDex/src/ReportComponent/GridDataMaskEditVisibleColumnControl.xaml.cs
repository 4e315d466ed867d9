/*
 * Requires a GridDataColumnStyle, throwing InvalidCastException for any other GridStyleInfo. It
 * derives from GridDataVisibleColumnControl rather than the number-format control, so it applies
 * no NumberFormatInfo.
 */
using LantaDex.ReportComponent.GridControl;
using System.Windows;

namespace LantaDex.ReportComponent
{
    public class GridDataMaskEditVisibleColumnControl : GridDataVisibleColumnControl
    {
        public GridDataMaskEditVisibleColumnControl()
        {
        }

        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // Validation happens before any base initialization runs.
            if (!(gridStyle is GridDataColumnStyle))
            {
                throw new System.InvalidCastException("Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }

            base.InitializeGridStyle(gridStyle);
        }
    }
}
