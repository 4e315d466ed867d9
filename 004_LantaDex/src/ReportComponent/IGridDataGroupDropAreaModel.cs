namespace LantaDex.ReportComponent
{
  /// <summary>
  /// Represents a 'IGridDataGroupDropAreaModel' type item.
  /// </summary>
  public interface IGridDataGroupDropAreaModel
  {
    /// <summary>
    /// Gets the GridDataTableModel TableModel.
    /// </summary>
    GridDataTableModel TableModel
    {
      // Get-only: callers read the table model but cannot replace it.
      get;
    }
  }
}
