using LantaDex.HMI.Core.Core;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    /// <summary>
    /// Tells the kind of a database column from its data type name.
    /// </summary>
    public static class TableColumnItemExtensions
    {
        /// <summary>True for text columns (char, text, string types).</summary>
        public static bool IsString(this TableColumnItem column)
        {
            string type = (column.DataType ?? string.Empty).ToLowerInvariant();
            return type.Contains("char") || type.Contains("text") || type.Contains("string") || type.Contains("clob");
        }

        /// <summary>True for date and time columns.</summary>
        public static bool IsDateTime(this TableColumnItem column)
        {
            string type = (column.DataType ?? string.Empty).ToLowerInvariant();
            return type.Contains("date") || type.Contains("time");
        }
    }
}
