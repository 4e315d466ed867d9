using System;
using NPOI.SS.UserModel;

namespace LantaDex.IOC.BB.Utility
{
  /// <summary>
  /// CellPosInfo
  /// </summary>
  public struct Dimension
  {
    /// <summary>
    /// Data Cell
    /// </summary>
    public ICell DataCell;
    /// <summary>
    /// Row Span
    /// </summary>
    public int RowSpan;
    /// <summary>
    /// ColumnSpan
    /// </summary>
    public int ColumnSpan;
    /// <summary>
    /// FirstRowIndex
    /// </summary>
    public int FirstRowIndex;
    /// <summary>
    /// LastRowIndex
    /// </summary>
    public int LastRowIndex;
    /// <summary>
    /// FirstColumnIndex
    /// </summary>
    public int FirstColumnIndex;
    /// <summary>
    /// LastColumnIndex
    /// </summary>
    public int LastColumnIndex;
  }
}
