namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// DbProvider
  /// </summary>
  public enum DbProvider
  {
    /// <summary>
    /// None
    /// </summary>
    None,

    /// <summary>
    /// SqlServer
    /// </summary>
    SqlServer,

    /// <summary>
    /// Mysql
    /// </summary>
    Mysql,

    /// <summary>
    /// Oracle
    /// </summary>
    Oracle,

    /// <summary>
    /// SqlCompact
    /// </summary>
    SqlCompact
  }
}
