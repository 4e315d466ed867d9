namespace LantaDex.ReportComponent
{
  /// <summary>
  /// An interface that represents the edit item state.
  /// </summary>
  public interface IEditItemState
  {
    /// <summary>
    /// Gets the value of the property.
    /// </summary>
    /// <param name="property">The property to be retrieved.</param>
    /// <returns>The value of the edited member.</returns>
    object this[string property] { get; }
  }
}
