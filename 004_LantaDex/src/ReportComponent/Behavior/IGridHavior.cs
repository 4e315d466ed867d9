using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent.Behavior
{
    /// <summary>
    /// Attaches to a spreadsheet the behaviours its sheet needs.
    /// </summary>
    public interface IGridHavior
    {
        /// <summary>
        /// Replaces the behaviours of the grid with those of the sheet.
        /// </summary>
        void AddBehavior(DiaViewSpreadsheet grid, SheetModel model);
    }
}
