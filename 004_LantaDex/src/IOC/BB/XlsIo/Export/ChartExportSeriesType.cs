namespace LantaDex.IOC.BB.XlsIo.Export
{
  /// <summary>
  /// Series types used when exporting charts
  /// </summary>
  public enum ChartExportSeriesType
  {
    /// <summary>
    /// Line
    /// </summary>
    Line,
    /// <summary>
    /// Spline
    /// </summary>
    Spline,
    /// <summary>
    /// Scatter
    /// </summary>
    Scatter
  }
}
