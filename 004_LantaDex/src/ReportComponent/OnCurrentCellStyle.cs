using LantaDex.ReportComponent.GridControl;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Handles a click on a data cell, given the cell's style.
    /// </summary>
    public delegate void OnCurrentCellStyle(GridStyleInfo style);
}
