namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// A column of a database table.
    /// </summary>
    public class TableColumnItem
    {
        public string ColumnName { get; set; }

        public string DataType { get; set; }
    }
}
