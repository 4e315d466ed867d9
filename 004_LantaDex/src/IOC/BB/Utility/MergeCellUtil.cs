/*
 * An extension method that reports whether an NPOI cell is the top-left cell of a merged region.
 * Through dimension it also gives that region's bounds and spans.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.SS.UserModel;

namespace LantaDex.IOC.BB.Utility
{
    public static class MergeCellUtil
    {
        public static bool IsMergeCell(this ICell cell, out Dimension dimension)
        {
            var sheet = cell.Sheet;
            var firstRow = cell.RowIndex;
            var firstColumn = cell.ColumnIndex;
            // The defaults describe a single unmerged 1x1 cell at its own position with no
            // DataCell, which is what callers get when false is returned.
            dimension = new Dimension()
            {
                DataCell = null,
                RowSpan = 1,
                ColumnSpan = 1,
                FirstRowIndex = firstRow,
                LastRowIndex = firstRow,
                FirstColumnIndex = firstColumn,
                LastColumnIndex = firstColumn,
            };

            for (int mergeCellIndex = 0; mergeCellIndex < sheet.NumMergedRegions; mergeCellIndex++)
            {
                var mergeCell = sheet.GetMergedRegion(mergeCellIndex);
                // Only a region that starts exactly at this cell matches; a cell inside a region
                // but not at its top-left corner returns false.
                if (mergeCell.FirstRow == firstRow && mergeCell.FirstColumn == firstColumn)
                {
                    dimension.DataCell = sheet.GetRow(mergeCell.FirstRow).GetCell(mergeCell.FirstColumn);
                    // Spans are inclusive, so a region from row 2 to row 4 gives RowSpan 3.
                    dimension.RowSpan = mergeCell.LastRow - mergeCell.FirstRow + 1;
                    dimension.ColumnSpan = mergeCell.LastColumn - mergeCell.FirstColumn + 1;
                    dimension.FirstRowIndex = mergeCell.FirstRow;
                    dimension.LastRowIndex = mergeCell.LastRow;
                    dimension.FirstColumnIndex = mergeCell.FirstColumn;
                    dimension.LastColumnIndex = mergeCell.LastColumn;
                    return true;
                }
            }
            return false;
        }
    }
}
