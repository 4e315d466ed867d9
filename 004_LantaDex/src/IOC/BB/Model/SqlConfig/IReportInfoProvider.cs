using System.Collections.Generic;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// IReportInfoProvider
  /// </summary>
  public interface IReportInfoProvider
  {
    /// <summary>
    /// Get ReportName and ReportFile
    /// </summary>
    List<ReportInfo> GetReportInfos();

    /// <summary>
    /// Get ReportName
    /// </summary>
    ReportInfo GetReportInfo(string file);
  }
}
