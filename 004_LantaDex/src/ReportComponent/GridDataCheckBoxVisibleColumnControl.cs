/*
 * Column control for check-box columns that adds no settings of its own; it only checks that the
 * style passed in is a GridDataColumnStyle and then uses the base initialization.
 */
using System;
using System.Windows.Controls;
using LantaDex.ReportComponent.GridControl;
namespace LantaDex.ReportComponent
{
    /// <summary>
    /// CheckBox control
    /// </summary>
    public class GridDataCheckBoxVisibleColumnControl : GridDataVisibleColumnControl
    {

        /// <summary>
        /// init control
        /// </summary>
        public GridDataCheckBoxVisibleColumnControl()
        {

        }

        /// <summary>
        /// Initializes the grid style
        /// </summary>
        /// <param name="gridStyle">GridDataColumnStyle type</param>
        public override void InitializeGridStyle(GridStyleInfo gridStyle)
        {
            // A null gridStyle also fails this test, so null and every other GridStyleInfo type
            // throw here before the base sees them.
            if ((gridStyle is GridDataColumnStyle) == false)
            {
                throw new InvalidCastException(
                    "Cannot type cast to GridDataColumnStyle. GridStyleInfo should be of type GridDataColumnStyle");
            }
            base.InitializeGridStyle(gridStyle);
        }
    }
}
