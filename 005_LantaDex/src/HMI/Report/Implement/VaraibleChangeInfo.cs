using System.Collections.Generic;

namespace LantaDex.HMI.Report.Implement
{
    /// <summary>
    /// A variable the report follows: its path and the id of its cache subscription.
    /// </summary>
    public class VaraibleChangeInfo
    {
        /// <summary>Id given by IAppletService.AddCacheSubscribe.</summary>
        public int CachesId { get; set; }

        public string VaraiblePath { get; set; }
    }

    /// <summary>
    /// A followed variable and the cells of the active sheet its value is written to.
    /// </summary>
    public class VaraibleRegisterChangeInfo
    {
        public VaraibleChangeInfo VariableInfo { get; set; }

        public List<RowColumnInfo> RC { get; set; }
    }

    /// <summary>
    /// A cell position (row and column index).
    /// </summary>
    public class RowColumnInfo
    {
        public RowColumnInfo(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; private set; }

        public int ColumnIndex { get; private set; }
    }
}
