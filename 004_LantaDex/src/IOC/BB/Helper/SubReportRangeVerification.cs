using System.Collections.Generic;
using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.IOC.BB.Helper
{
    /// <summary>
    /// Checks grid cells against the ranges that the sub-reports of a sheet occupy.
    /// </summary>
    public static class SubReportRangeVerification
    {
        /// <summary>
        /// True when the cell lies outside every sub-report; a sub-report covers RowCount-1 rows and
        /// ColumCount-1 columns from its origin.
        /// </summary>
        public static bool CheckOriginConfict(int row, int column, List<ModelObject> subReports)
        {
            if (subReports == null)
            {
                return true;
            }
            foreach (ModelObject sub in subReports)
            {
                if (row >= sub.OriginCellRow && row <= sub.OriginCellRow + sub.RowCount - 2
                    && column >= sub.OriginCellColumn && column <= sub.OriginCellColumn + sub.ColumCount - 2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The sub-report whose origin is the given cell, or null.
        /// </summary>
        public static ModelObject GetSubReportNameByOrigin(int row, int column, List<ModelObject> subReports)
        {
            if (subReports == null)
            {
                return null;
            }
            return subReports.Find(s => s.OriginCellRow == row && s.OriginCellColumn == column);
        }
    }
}
