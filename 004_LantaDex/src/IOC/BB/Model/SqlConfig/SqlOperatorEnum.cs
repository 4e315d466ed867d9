using System.ComponentModel;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// sql operator
  /// </summary>
  public enum  SqlOperatorEnum
  {
    /// <summary>
    /// Equal
    /// </summary>
    [Description("=")]
    Equal,

    /// <summary>
    /// NotEqual
    /// </summary>
    [Description("!=")]
    NotEqual,

    /// <summary>
    /// Greater
    /// </summary>
    [Description(">")]
    Greater,

    /// <summary>
    /// GreaterEqual
    /// </summary>
    [Description(">=")]
    GreaterEqual,

    /// <summary>
    /// Less
    /// </summary>
    [Description("<")]
    Less,

    /// <summary>
    /// LessEqual
    /// </summary>
    [Description("<=")]
    LessEqual,

    /// <summary>
    /// IsNull
    /// </summary>
    [Description("Is Null")]
    IsNull,

    /// <summary>
    /// IsNotNull
    /// </summary>
    [Description("Is Not Null")]
    IsNotNull
  }
}
