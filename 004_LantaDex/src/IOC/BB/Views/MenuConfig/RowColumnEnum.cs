namespace LantaDex.IOC.BB.Views.MenuConfig
{
  /// <summary>
  /// RowColumnEnum
  /// </summary>

  public enum  RowColumnEnum
  {
    /// <summary>
    /// EntireRow
    /// </summary>
    EntireRow,

    /// <summary>
    /// EntireColumn
    /// </summary>
    EntireColumn
  }
}
