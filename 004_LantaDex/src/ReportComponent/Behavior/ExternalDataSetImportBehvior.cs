/*
 * A grid behavior that lays several DataTables, one per ExternalDataModelExt, over a
 * DiaViewSpreadsheet and keeps them in sync with it. On attach it works out each table's
 * Top/Bottom/Left/Right block and grows the grid to fit all the blocks. It clamps inherited-style
 * rows and hooks two events. QueryCellInfo fills each cell from whichever block covers it, or from
 * a header name, and formats the value. CommittedCellInfo parses edited text back into that
 * block's DataTable. Blocks are searched in list order, so where blocks overlap the first one
 * wins. OnDetaching unhooks both handlers.
 */
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Interactivity;

namespace LantaDex.ReportComponent.Behavior
{
    class ExternalDataSetImportBehvior : Behavior<DiaViewSpreadsheet>
    {
        /// <summary>
        /// Supplies ModelObject.RowCount, which caps each block's inherited-style row.
        /// </summary>
        private SheetModel _sheetModel;
        /// <summary>
        /// The sheet model's own list. OnAttached writes Top, Bottom, Left, Right and possibly
        /// InheritedStyleRowIndex onto these same objects, and every lookup later depends on those
        /// values.
        /// </summary>
        private List<ExternalDataModelExt> _externalDataExtList;
        /// <summary>
        /// Default date format. For a single cell it can be replaced by the Format of the inherited
        /// style row.
        /// </summary>
        private string _dateTimeFormat;

        /// <summary>
        /// 根据表格模型构造导入行为
        /// </summary>
        /// <param name="sheetModel"></param>
        public ExternalDataSetImportBehvior(SheetModel sheetModel)
        {
            this._externalDataExtList = sheetModel.ExternalDataSet;
            this._sheetModel = sheetModel;
            this._dateTimeFormat = sheetModel.Control.DateTimeFormat;
        }

        /// <summary>
        /// 行为应用
        /// </summary>
        protected override void OnAttached()
        {
            var gridModel = this.AssociatedObject.Model;
            gridModel.QueryCellInfo += this.GridModel_QueryCellInfo;
            gridModel.CommittedCellInfo += this.GridModel_CommittedCellInfo;

            int rows = gridModel.RowCount;
            int cols = gridModel.ColumnCount;
            // The current counts are part of each maximum, so attaching never shrinks the grid.
            gridModel.RowCount = this.GetMaxRowCount(this._externalDataExtList, rows);
            gridModel.ColumnCount = this.GetMaxColumnCount(this._externalDataExtList, cols);
            // Gives every row from the old last row (rows - 1) to the new last row the old last
            // row's height. For example, growing from 20 to 50 rows gives rows 19 to 49 the height
            // of row 19.
            gridModel.RowHeights.SetRange(rows - 1, gridModel.RowCount - 1, gridModel.RowHeights[rows - 1]);

            foreach (var item in this._externalDataExtList)
            {
                // An index of 0 or less is left as it is. An index at or past the model's RowCount
                // becomes RowCount - 1; for example, 30 with RowCount 25 becomes 24.
                if (item.IsInheritedStyle && item.InheritedStyleRowIndex > 0)
                {
                    if (item.InheritedStyleRowIndex >= this._sheetModel.ModelObject.RowCount)
                    {
                        item.InheritedStyleRowIndex = this._sheetModel.ModelObject.RowCount - 1;
                    }
                }
            }
        }

        /// <summary>
        /// 网格提交数据更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GridModel_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            // Row 0 and column 0 are the grid's headers and are never written to a table.
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0) { return; }
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            // Finds only data blocks (Top to Bottom), so edits on a shown header row are not
            // written back.
            ExternalDataModelExt extModel = GetExternalDataModelExt(rowIndex, colIndex);
            if (extModel != null && rowIndex >= extModel.Top && rowIndex <= extModel.Bottom && colIndex >= extModel.Left && colIndex <= extModel.Right)
            {
                DataTable dt = extModel.DtStorage;
                // Maps the grid column to a table column by offset; for example, Left 3 and grid
                // column 5 give table column 2.
                var column = dt.Columns[colIndex - extModel.Left];
                object value;
                // Only float, double, DateTime and bool columns are parsed from the edited text,
                // and text that does not fit the type gives null, which is not stored. Any other
                // column type stores the text as is.
                if (column.DataType == typeof(float))
                {
                    value = float.TryParse(e.Style.FormattedText, out float number) ? (object)number : null;
                }
                else if (column.DataType == typeof(double))
                {
                    value = double.TryParse(e.Style.FormattedText, out double number) ? (object)number : null;
                }
                else if (column.DataType == typeof(DateTime))
                {
                    value = DateTime.TryParse(e.Style.FormattedText, out DateTime date) ? (object)date : null;
                }
                else if (column.DataType == typeof(bool))
                {
                    value = bool.TryParse(e.Style.FormattedText, out bool flag) ? (object)flag : null;
                }
                else
                {
                    value = e.Style.FormattedText;
                }
                if (value != null)
                {
                    // Grid row Top maps to table row 0. Edits that failed to parse were turned
                    // into null above and leave the stored value unchanged.
                    dt.Rows[rowIndex - extModel.Top][colIndex - extModel.Left] = value;
                }
            }
        }

        /// <summary>
        /// 网格设置样式时，格式设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GridModel_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            // Header row and header column keep the grid's own content.
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0) { return; }
            var gridModel = sender as GridModel;
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            string dateTimeFormat = this._dateTimeFormat;
            ExternalDataModelExt extModel = this.GetExternalDataModelExt(rowIndex, colIndex);
            // The value is a table value for data rows or a column name for a shown header row. It
            // is null outside every block, and then the cell is left alone.
            object value = this.GetValueFromTable(rowIndex, colIndex);
            if (value != null)
            {
                // Header cells find no block here (extModel is null), so only data rows at or past
                // InheritedStyleRowIndex copy that row's style in the same column. A Format on the
                // copied style replaces the default date format.
                if (extModel != null && extModel.IsInheritedStyle && rowIndex >= extModel.InheritedStyleRowIndex)
                {
                    GridStyleInfo styleInfo = gridModel[extModel.InheritedStyleRowIndex, colIndex];
                    e.Style.CopyFrom(styleInfo);
                    if (!String.IsNullOrEmpty(styleInfo.Format))
                    {
                        dateTimeFormat = styleInfo.Format;
                    }
                }
                string contentText;
                if (value is DateTime)
                {

                    DateTime dtm = (DateTime)value;
                    // DateTime values use the chosen format. Everything else uses ToString, so a
                    // DBNull value shows as empty text.
                    contentText = CellDataFormatter.Format(dtm, dateTimeFormat);
                }
                else
                {
                    contentText = value.ToString();
                }
                e.Style.CellValue = contentText;
                // Writes the resulting style into the grid's data store, so the shown text stays
                // there after the query.
                gridModel.Data[rowIndex, colIndex] = e.Style.Store;
            }
        }

        /// <summary>
        ///移除绑定事件
        /// </summary>
        protected override void OnDetaching()
        {
            this.AssociatedObject.Model.QueryCellInfo -= this.GridModel_QueryCellInfo;
            this.AssociatedObject.Model.CommittedCellInfo -= this.GridModel_CommittedCellInfo;
        }

        int GetMaxRowCount(List<ExternalDataModelExt> externalDataList, int rowCount)
        {
            List<int> rcs = new List<int>() { rowCount };
            foreach (var externalData in externalDataList)
            {
                // Top is StartRow, or the row below it when a header is shown. For example,
                // StartRow 2, a header and 10 rows give Top 3, Bottom 12, and a candidate of 13
                // rows.
                externalData.Top = (externalData.StartRow + (externalData.IsShowHeader ? 1 : 0));
                externalData.Bottom = externalData.Top + externalData.DtStorage.Rows.Count - 1;
                // The row count candidate is capped at 65536.
                int rc = externalData.Bottom > 65535 ? 65536 : externalData.Bottom + 1;
                rcs.Add(rc);
            }
            return rcs.Max();
        }

        int GetMaxColumnCount(List<ExternalDataModelExt> externalDataList, int colCount)
        {
            List<int> ccs = new List<int>() { colCount };
            foreach (var externalData in externalDataList)
            {
                // For example, StartColumn 1 and 5 table columns give Left 1, Right 5, and a
                // candidate of 6 columns.
                externalData.Left = externalData.StartColumn;
                externalData.Right = externalData.Left + externalData.DtStorage.Columns.Count - 1;
                int cc = externalData.Right > 256 ? 256 : externalData.Right + 1;
                ccs.Add(cc);
            }
            return ccs.Max();
        }

        /// <summary>
        /// Returns the first block in list order whose data area holds the cell, or null if none
        /// does.
        /// </summary>
        ExternalDataModelExt GetExternalDataModelExt(int rowIndex, int colIndex)
        {
            foreach (var externalData in this._externalDataExtList)
            {
                if (rowIndex >= externalData.Top && rowIndex <= externalData.Bottom && colIndex >= externalData.Left && colIndex <= externalData.Right)
                {
                    return externalData;
                }
            }
            return null;
        }

        object GetValueFromTable(int rowIndex, int colIndex)
        {
            foreach (var externalData in this._externalDataExtList)
            {
                // Each block is checked for a data cell first and then for its header cell, before
                // moving to the next block.
                if (rowIndex >= externalData.Top && rowIndex <= externalData.Bottom && colIndex >= externalData.Left && colIndex <= externalData.Right)
                {
                    int tableRow = rowIndex - externalData.Top;
                    int tableColumn = colIndex - externalData.Left;
                    return externalData.DtStorage.Rows[tableRow][tableColumn];
                }
                else if (externalData.IsShowHeader && rowIndex == externalData.StartRow && colIndex >= externalData.Left && colIndex <= externalData.Right)
                {
                    int tableColumn = colIndex - externalData.Left;
                    return externalData.DtStorage.Columns[tableColumn].ColumnName;
                }
            }
            return null;
        }

    }
}
