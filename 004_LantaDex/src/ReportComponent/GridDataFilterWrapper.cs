using System;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// What a filter action works on: the column filtered and the type of its values.
    /// </summary>
    public class GridDataFilterWrapper
    {
        /// <summary>The name the column is bound to.</summary>
        public string MappingName { get; set; }

        /// <summary>The type of the column's values.</summary>
        public Type ColumnType { get; set; }
    }
}
