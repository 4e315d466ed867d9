using System.ComponentModel;

namespace LantaDex.IOC.BB.Model.MenuConfig
{
  /// <summary>
  /// CellFormatEnum
  /// </summary>
  public enum CellFormatEnum
  {
    /// <summary>
    /// general
    /// </summary>
    [Description("CellFormat_General")]
    GeneralType=0,

    /// <summary>
    /// datetime
    /// </summary>
    [Description("CellFormat_DateTime")]
    DateTimeType=1
  }
}
