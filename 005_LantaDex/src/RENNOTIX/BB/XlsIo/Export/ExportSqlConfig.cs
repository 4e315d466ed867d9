// ReSharper disable once CheckNamespace
namespace LantaDex.RENNOTIX.BB.XlsIo.Export
{
    /// <summary>
    /// Holds where an SQL config's output goes (row and column) and whether its column names are
    /// shown; the config is referred to only by name.
    /// </summary>
    internal class ExportSqlConfig
    {
        public bool IsShowColumnName { get; set; }
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public string SqlConfigName { get; set; }
    }
}
