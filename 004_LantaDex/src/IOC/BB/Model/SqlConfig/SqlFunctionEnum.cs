namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// Sql functions
  /// </summary>
  public enum SqlFunctionEnum
  {
    /// <summary>
    /// Avg
    /// </summary>
    Avg,

    /// <summary>
    /// Count
    /// </summary>
    Count,

    /// <summary>
    /// Max
    /// </summary>
    Max,

    /// <summary>
    /// Min
    /// </summary>
    Min,

    /// <summary>
    /// Sum
    /// </summary>
    Sum
  }
}
