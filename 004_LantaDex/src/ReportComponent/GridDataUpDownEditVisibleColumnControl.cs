using System;
using System.Windows.Controls;
using Delta.Windows.ControlCommon;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Up/down number column control
    /// </summary>
    public class GridDataUpDownEditVisibleColumnControl : GridDataNumberFormatStyleControl
    {
        /// <summary>
        /// init control
        /// </summary>
        public GridDataUpDownEditVisibleColumnControl()
        {
        }

        /// <summary>
        /// Initializes the grid style
        /// </summary>
        /// <param name="gridStyle">GridDataColumnStyle type</param>
        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // This check runs before the number-format setup in GridDataNumberFormatStyleControl.
            // Any other style type, and a null gridStyle as well, throws InvalidCastException
            // before the base is reached.
            if ((gridStyle is GridDataColumnStyle) == false)
            {
                throw new InvalidCastException(
                    "Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }
            base.InitializeGridStyle(gridStyle);
        }
    }
}
