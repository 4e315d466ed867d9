/*
 * Shows SQL result tables from a DataSet inside a spreadsheet grid at the positions set by the
 * sheet's SQL configs, and writes cell edits back into those tables. OnAttached builds one
 * rectangle record per config whose table exists, grows the grid to fit, and hooks two grid
 * events. QueryCellInfo fills cells from the tables, or with column names on a config's starting
 * row. CommittedCellInfo parses committed text and stores it in the matching DataTable cell. Both
 * handlers search the shared rectangle list in order, so the first match wins.
 */
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.ViewModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
namespace LantaDex.ReportComponent.Behavior
{
    internal class SQLDtImportBehavior : Behavior<DiaViewSpreadsheet>
    {
        private DataSet _dataset;
        private SheetModel _sheetModel;
        /// <summary>
        /// Filled only in OnAttached and read by both event handlers; entries keep the order of the
        /// sheet's SQL configs.
        /// </summary>
        private List<SQLDataModel> sQLDataModels = new List<SQLDataModel>();
        /// <summary>
        /// Used for DateTime values when the cell on the config's starting row in the same column
        /// has no format of its own.
        /// </summary>
        private string _dateTimeFormat;
        public SQLDtImportBehavior(DataSet dataSet, SheetModel model)
        {
            _dataset = dataSet;
            _sheetModel = model;
            _dateTimeFormat = model.Control.DateTimeFormat;
        }
        protected override void OnAttached()
        {
            GridModel model = AssociatedObject.Model;
            // The handlers are subscribed before the null check, so they stay attached even when
            // the sheet has no SQL configs; they then match no cell.
            model.QueryCellInfo += Model_QueryCellInfo;
            model.CommittedCellInfo += Model_CommittedCellInfo;
            if (_sheetModel.SqlConfigs == null)
                return;

            foreach (var sqlConfig in _sheetModel.SqlConfigs)
            {
                // Configs whose name has no table in the data set are skipped and get no
                // rectangle.
                if (_dataset.Tables.Contains(sqlConfig.SqlConfig.Name))
                {
                    DataTable sqlTable = _dataset.Tables[sqlConfig.SqlConfig.Name];
                    // With IsShowColumnName, data starts one row below the config row, which holds
                    // the column names. For example, RowIndex 3, ColumnIndex 2 and a 10 x 4 table
                    // give Top 4, Bottom 13, Left 2 and Right 5.
                    int top = sqlConfig.RowIndex + (sqlConfig.IsShowColumnName?1:0);
                    int left = sqlConfig.ColumnIndex;
                    // An empty table gives Bottom = Top - 1, so no data cell matches, but the
                    // column-name row can still match.
                    int bottom = top + sqlTable.Rows.Count - 1;
                    int right = left + sqlTable.Columns.Count - 1;
                    sQLDataModels.Add(new SQLDataModel
                    {
                        Name = sqlConfig.SqlConfig.Name,
                        Top = top,
                        Left = left,
                        Bottom = bottom,
                        Right = right,
                        RowIndex = sqlConfig.RowIndex,
                        IsShowColumnName=sqlConfig.IsShowColumnName,
                        SQLTable = sqlTable
                    });
                }
            }
            var rowCount = _sheetModel.Model.RowCount;
            var colCount = _sheetModel.Model.ColumnCount;
            // Both counts only grow, because the current count is one of the candidates for the
            // maximum.
            model.RowCount = GetMaxRowCount(sQLDataModels, rowCount);
            model.ColumnCount = GetMaxColumnCount(sQLDataModels, colCount);
            // The added rows take the height of the last row that existed before the grid grew.
            model.RowHeights.SetRange(rowCount-1, model.RowCount-1, model.RowHeights[rowCount-1]);
        }

        private void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            // Row 0 and column 0 are headers and are never mapped to table data.
            if (e.Cell.RowIndex <=0 || e.Cell.ColumnIndex <= 0)
                return;
            int row = e.Cell.RowIndex;
            int col = e.Cell.ColumnIndex;

            // Only the data rectangle is searched, so edits on a column-name row are not written
            // back.
            var dataModel = GetSQLDataModel(row, col);
            if (dataModel != null)
            {
                // col - Left is the zero-based table column. With Left 2, grid column 3 is table
                // column 1.
                var dataColumn = dataModel.SQLTable.Columns[col - dataModel.Left];
                object res = null;
                // The text is parsed by the DataTable column's type, using the current culture.
                // Text that does not parse gives null, and the table is left unchanged. Columns of
                // any other type receive the text as is.
                if (dataColumn.DataType == typeof(float))
                {
                    res = float.TryParse(e.Style.FormattedText, out float number) ? (object)number : null;
                }
                else if (dataColumn.DataType == typeof(double))
                {
                    res = double.TryParse(e.Style.FormattedText, out double number) ? (object)number : null;
                }
                else if (dataColumn.DataType == typeof(System.DateTime))
                {
                    res = System.DateTime.TryParse(e.Style.FormattedText, out System.DateTime date) ? (object)date : null;
                }
                else if (dataColumn.DataType == typeof(bool))
                {
                    res = bool.TryParse(e.Style.FormattedText, out bool flag) ? (object)flag : null;
                }
                else
                {
                    res = e.Style.FormattedText;
                }
                // res is null when the text does not parse, or when the fallback gets null text;
                // such a commit is dropped.
                if(res!= null)
                {
                    // With Top 4 and Left 2, grid cell (6, 3) maps to table row 2, column 1.
                    int rowIndex = row - dataModel.Top;
                    int colIndex = col - dataModel.Left;
                    dataModel.SQLTable.Rows[rowIndex][colIndex] = res;
                }
            }
        }

        private void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <=0 || e.Cell.ColumnIndex <= 0)
                return;
            GridModel gridModel = sender as GridModel;
            int row = e.Cell.RowIndex;
            int col = e.Cell.ColumnIndex;

            int firstRow;
            string importValue;
            string dateTimeFormat = _dateTimeFormat;
            // firstRow is set to the matching config's RowIndex, or to -1 when no table covers the
            // cell.
            object curData = GetValueFromTable(row, col, sQLDataModels,out firstRow);
            if (curData != null)
            {
                // Each mapped cell copies the whole style of the cell on the config's starting row
                // in its column. A non-empty format there replaces the default date-time format.
                var firstRowStyle = gridModel[firstRow, col];
                e.Style.CopyFrom(firstRowStyle);
                if(!string.IsNullOrEmpty(firstRowStyle.Format))
                {
                    dateTimeFormat = firstRowStyle.Format;
                }

                if (curData is System.DateTime)
                {
                    var datetimeData = (System.DateTime)curData;
                    importValue = CellDataFormatter.Format(datetimeData,dateTimeFormat);
                }
                else
                {
                    // Non-date values, including column names, are shown through ToString.
                    importValue = curData.ToString();
                }
                e.Style.CellValue= importValue;
                // The computed style is stored in the grid's data, so the value stays in the model
                // as well as being returned through the event.
                gridModel.Data[row, col] = e.Style.Store;
            }
        }
        protected override void OnDetaching()
        {
            // Only the event subscriptions are removed; the row and column counts set in
            // OnAttached stay as they are.
            AssociatedObject.Model.QueryCellInfo -= this.Model_QueryCellInfo;
            AssociatedObject.Model.CommittedCellInfo -= this.Model_CommittedCellInfo;
        }

        /// <summary>
        /// Returns the current count or one past the lowest table row, whichever is larger. Bottom
        /// 13 needs 14 rows, and any Bottom above 65535 is capped at 65536 rows.
        /// </summary>
        private int GetMaxRowCount(List<SQLDataModel> sQLDataModels, int rowCount)
        {
            List<int> rowCounts = new List<int> { rowCount };
            foreach (var m in sQLDataModels)
            {
                rowCounts.Add(m.Bottom>65535?65536:(m.Bottom + 1));
            }
            return rowCounts.Max();
        }
        /// <summary>
        /// Works the same way as the row count, with a cap of 256 columns once Right exceeds 255.
        /// </summary>
        private int GetMaxColumnCount(List<SQLDataModel> sQLDataModels, int colCount)
        {
            List<int> rowCounts = new List<int> { colCount };
            foreach (var m in sQLDataModels)
            {
                rowCounts.Add(m.Right > 255 ? 256 : (m.Right + 1));
            }
            return rowCounts.Max();
        }

        /// <summary>
        /// Returns the first data rectangle that contains the cell, with inclusive bounds, or null
        /// if none does.
        /// </summary>
        private SQLDataModel GetSQLDataModel(int rowIndex, int colIndex)
        {
            foreach (var dataModel in sQLDataModels)
            {
                if (rowIndex >= dataModel.Top && rowIndex <= dataModel.Bottom
                     && colIndex >= dataModel.Left && colIndex <= dataModel.Right)
                {
                    return dataModel;                   
                }                
            }
            return null;
        }

        /// <summary>
        /// For each model in order, a hit in its data rectangle returns the table value, and
        /// otherwise a hit on its column-name row returns the column name. An earlier model's
        /// column-name row therefore wins over a later model's data rectangle at the same cell.
        /// </summary>
        private object GetValueFromTable(int rowIndex, int colIndex, List<SQLDataModel> sQLDataModels, out int firstRow)
        {
            foreach (var dataModel in sQLDataModels)
            {
                if (rowIndex >= dataModel.Top && rowIndex <= dataModel.Bottom
                     && colIndex >= dataModel.Left && colIndex <= dataModel.Right)
                {
                    int i = rowIndex - dataModel.Top;
                    int j = colIndex - dataModel.Left;
                    var cell = dataModel.SQLTable.Rows[i][j];
                    firstRow = dataModel.RowIndex;
                    return cell;
                }
                else if (dataModel.IsShowColumnName && rowIndex== dataModel.RowIndex && colIndex >= dataModel.Left && colIndex <= dataModel.Right)
                {
                    int j = colIndex - dataModel.Left;
                    firstRow = dataModel.RowIndex;
                    return dataModel.SQLTable.Columns[j].ColumnName;
                }
            }
            firstRow = -1;
            return null;
        }
    }
    /// <summary>
    /// Top, Bottom, Left and Right are the inclusive grid bounds of the data cells. RowIndex is the
    /// config's starting row, which holds the column names when IsShowColumnName is set.
    /// </summary>
    internal class SQLDataModel
    {
        public string Name { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Bottom { get; set; }
        public int Right { get; set; }
        public int RowIndex { get; set; }
        public bool IsShowColumnName { get; set; }
        public DataTable SQLTable { get; set; }
    }
}
