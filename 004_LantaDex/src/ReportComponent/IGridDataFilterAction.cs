using System;

namespace LantaDex.ReportComponent
{
  /// <summary>
  /// An interface that represents the filter action.
  /// </summary>
  public interface IGridDataFilterAction : IDisposable
  {
    /// <summary>
    /// Invokes the filter action.
    /// </summary>
    void Invoke();
    
    /// <summary>
    /// Sets the data context
    /// </summary>
    /// <param name="wrapperInstance">
    /// The filter wrapper instance that defines the the current column and its type.
    /// </param>
    void SetDataContext(GridDataFilterWrapper wrapperInstance);
  }
}
