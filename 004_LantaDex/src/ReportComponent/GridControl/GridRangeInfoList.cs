using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A list of ranges, e.g. the selection of a grid.
    /// </summary>
    [Serializable]
    public class GridRangeInfoList : List<GridRangeInfo>
    {
        /// <summary>
        /// True when one of the ranges shares a cell with the given one (whole rows and columns
        /// count as reaching every column and row).
        /// </summary>
        public bool AnyRangeIntersects(GridRangeInfo range)
        {
            foreach (GridRangeInfo item in this)
            {
                if (Intersects(item, range))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool Intersects(GridRangeInfo a, GridRangeInfo b)
        {
            if (a == null || b == null || a.IsEmpty || b.IsEmpty)
            {
                return false;
            }
            bool rows = a.IsCols || b.IsCols || a.IsTable || b.IsTable || (a.Top <= b.Bottom && b.Top <= a.Bottom);
            bool columns = a.IsRows || b.IsRows || a.IsTable || b.IsTable || (a.Left <= b.Right && b.Left <= a.Right);
            return rows && columns;
        }
    }
}
