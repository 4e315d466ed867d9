/*
 * Binds one DataTable, ExternalDataModel.DtStorage, into a rectangular block of a
 * DiaViewSpreadsheet grid. QueryCellInfo reads values into cells and CommittedCellInfo writes
 * parsed edits back. OnAttached must run first: its row and column count helpers set _top,
 * _bottom, _left and _right, which every later lookup uses. It also fixes the row whose style is
 * inherited and caches styles for ColumnArray columns. Those columns also get color rules: regex
 * patterns tested against the cell text pick background and font colors, and the cached column
 * style is the fallback. With a null DtStorage no bounds are set and both handlers return at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Interactivity;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.ReportComponent.GridControl;
using System.Text.RegularExpressions;
using System.Windows.Media;
namespace LantaDex.ReportComponent.Behavior
{
    /// <summary>
    /// 表示根据二维表格导入Excel的行为
    /// </summary>
    class ExternalDtImportBehavior : Behavior<DiaViewSpreadsheet>
    {
        /// <summary>
        /// Supplies ModelObject.RowCount, which caps the inherited-style row.
        /// </summary>
        private SheetModel _sheetModel;
        private ExternalDataModel _externalData;
        /// <summary>
        /// Grid bounds of the data area, excluding any header row. They are only set when DtStorage
        /// is not null and otherwise stay 0.
        /// </summary>
        private int _top;
        private int _bottom;
        private int _left;
        private int _right;
        private string _dateTimeFormat;
        /// <summary>
        /// Row whose style data cells copy. It is StartRow by default, or InheritedStyleRowIndex
        /// when that is positive, capped at ModelObject.RowCount - 1.
        /// </summary>
        private int _inheritedStyleRowIndex;
        /// <summary>
        /// Style of each ColumnArray column, read from the inherited-style row during OnAttached. A
        /// column listed twice in ColumnArray makes Add throw.
        /// </summary>
        private Dictionary<int, GridStyleInfo> _colStyleDic = new Dictionary<int, GridStyleInfo>();

        /// <summary>
        /// 根据表格模型构造导入行为
        /// </summary>
        /// <param name="sheetModel"></param>
        public ExternalDtImportBehavior(SheetModel sheetModel)
        {
            this._externalData = sheetModel.ExternalData;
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
            // Both helpers also set the block bounds. With no table the grid counts stay as they
            // are.
            gridModel.RowCount = this.GetMaxRowCount(this._externalData, rows);
            gridModel.ColumnCount = this.GetMaxColumnCount(this._externalData, cols);
            // Gives every row from the old last row to the new last row the old last row's height.
            gridModel.RowHeights.SetRange(rows - 1, gridModel.RowCount - 1, gridModel.RowHeights[rows - 1]);
            if (this._externalData.IsInheritedStyle)
            {
                // With the default of StartRow, the header row itself also counts as being at or
                // past the style row.
                this._inheritedStyleRowIndex = this._externalData.StartRow;
                if (this._externalData.InheritedStyleRowIndex > 0)
                {
                    this._inheritedStyleRowIndex = this._externalData.InheritedStyleRowIndex;
                    // For example, 30 with a RowCount of 25 becomes 24.
                    if (_inheritedStyleRowIndex >= _sheetModel.ModelObject.RowCount)
                    {
                        _inheritedStyleRowIndex = _sheetModel.ModelObject.RowCount - 1;
                    }
                }
                // The column cache is only filled when style inheritance is on, so color-rule
                // columns get no fallback style otherwise.
                if (this._externalData.ColumnArray != null)
                {
                    foreach (var c in this._externalData.ColumnArray)
                    {
                        GridStyleInfo styleInfo=gridModel[this._inheritedStyleRowIndex, c];
                        _colStyleDic.Add(c, styleInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 同步数据至DataTable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GridModel_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            //表头、行头不需要修改至内部DataTable
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0) { return; }
            if (this._externalData.DtStorage == null) { return; }
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            // Only data rows are written back; a shown header row at StartRow is outside
            // _top.._bottom.
            if (rowIndex >= this._top && rowIndex <= this._bottom && colIndex >= this._left && colIndex <= this._right)
            {
                DataTable dt = this._externalData.DtStorage;
                // Maps the grid column to a table column by offset from _left; the row uses the
                // same offset from _top below.
                var column = dt.Columns[colIndex - this._left];
                object value;
                // Only float, double, DateTime and bool columns are parsed, and text that does not
                // fit the type gives null, which is not stored. Other column types take the text
                // unchanged.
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
                    // Text that failed to parse was turned into null above and leaves the stored
                    // value unchanged.
                    dt.Rows[rowIndex - this._top][colIndex - this._left] = value;
                }
            }
        }

        /// <summary>
        /// 从内部DataTable获取数据，并且加载到Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GridModel_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            //出去第一行、第一列（表头、行头），防止跟模型冲突。
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0) { return; }
            if (this._externalData.DtStorage == null) { return; }//取DataTable也可能为空
            var gridModel = sender as GridModel;
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            string dateTimeFormat = this._dateTimeFormat;
            string contentText;
            // The value is a table value, a header column name, or null outside the block, in
            // which case the cell keeps its own content.
            object value = this.GetValueFromTable(rowIndex, colIndex);
            if (value != null)
            {
                //设置样式
                if (this._externalData.IsInheritedStyle && rowIndex >= this._inheritedStyleRowIndex)
                {
                    // Copies the whole style of the inheritance row in this column. Its Format, if
                    // set, replaces the default date format.
                    GridStyleInfo styleInfo = gridModel[this._inheritedStyleRowIndex, colIndex];
                    e.Style.CopyFrom(styleInfo);
                    if (!String.IsNullOrEmpty(styleInfo.Format))
                    {
                        dateTimeFormat = styleInfo.Format;
                    }
                }
                if (value is DateTime)
                {

                    DateTime dtm = (DateTime)value;
                    // DateTime values use the chosen format; other values use ToString, so DBNull
                    // shows as empty text.
                    contentText = CellDataFormatter.Format(dtm, dateTimeFormat);
                }
                else
                {
                    contentText = value.ToString();
                }
                // Color rules start at _top, so a shown header row keeps its style even in rule
                // columns.
                if (this._externalData.ColumnArray != null && rowIndex >= this._top)
                {
                    int index = Array.IndexOf(this._externalData.ColumnArray, colIndex);
                    if (index != -1)
                    {
                        // RegexStrs, BackgroundColors and FontColors line up with ColumnArray by
                        // index. Patterns are split on '#' and colors on '|', and the i-th pattern
                        // goes with the i-th colors. For example, patterns "^0$#^1$" with
                        // backgrounds "Red|Green" give text "1" a Green background.
                        string[] strArrRegex = this._externalData.RegexStrs[index].Split('#');
                        string[] strArrBdClr = this._externalData.BackgroundColors[index].Split('|');
                        string[] strArrFrClr = this._externalData.FontColors[index].Split('|');
                        bool flag = false;
                        for (int i = 0; i < strArrRegex.Count(); i++)
                        {
                            // The first pattern that matches wins. Colors are parsed by WPF's
                            // ColorConverter, so names and hex strings both work.
                            if (Regex.IsMatch(contentText, strArrRegex[i]))
                            {
                                e.Style.Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(strArrBdClr[i]));
                                e.Style.Foreground = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(strArrFrClr[i]));
                                flag = true;
                                break;
                            }
                        }
                        GridStyleInfo colStyle;
                        // When no pattern matches, the cached column style replaces the style,
                        // including anything inherited above.
                        if (!flag && this._colStyleDic.TryGetValue(colIndex, out colStyle))
                        {
                            e.Style.CopyFrom(colStyle);
                        }
                    }
                }

                // The formatted text, not the raw value, becomes the cell value that is stored in
                // the grid data.
                e.Style.CellValue = contentText;
                gridModel.Data[rowIndex, colIndex] = e.Style.Store;//动态TRUE/FAlSE列，取不到值会报错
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

        int GetMaxRowCount(ExternalDataModel externalData, int rowCount)
        {
            // Bounds are set only from here, so with no table they stay at their defaults.
            if (externalData.DtStorage == null) { return rowCount; }//没有动态数据
            this._top = externalData.StartRow + (externalData.IsShowHeader ? 1 : 0);
            this._bottom = this._top + externalData.DtStorage.Rows.Count - 1;
            // For example, StartRow 2, a header and 10 rows give _top 3, _bottom 12, and a
            // candidate of 13 rows, capped at 65536. A larger existing count is kept.
            int exrow = (this._bottom > 65535) ? 65536 : this._bottom + 1;
            if (rowCount <= exrow) { return exrow; }
            return rowCount;
        }

        int GetMaxColumnCount(ExternalDataModel externalData, int colCount)
        {
            if (externalData.DtStorage == null) { return colCount; }//没有动态数据
            this._left = externalData.StartColumn;
            this._right = this._left + externalData.DtStorage.Columns.Count - 1;
            // For example, StartColumn 2 and 4 table columns give _left 2, _right 5, and a
            // candidate of 6. _right above 255 caps the count at 256.
            int excol = this._right > 255 ? 256 : this._right + 1;
            if (colCount <= excol) { return excol; }
            return colCount;
        }

        /// <summary>
        /// 取值
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        object GetValueFromTable(int rowIndex, int colIndex)
        {
            // Data cells are checked first; the header branch only applies to StartRow inside the
            // block's columns when a header is shown.
            if (rowIndex >= _top && rowIndex <= _bottom && colIndex >= _left && colIndex <= _right)
            {
                int tableRow = rowIndex - this._top;
                int tableColumn = colIndex - this._left;
                return this._externalData.DtStorage.Rows[tableRow][tableColumn];
            }
            else if (this._externalData.IsShowHeader && rowIndex == this._externalData.StartRow && colIndex >= _left && colIndex <= _right)
            {
                int tableColumn = colIndex - this._left;
                return this._externalData.DtStorage.Columns[tableColumn].ColumnName;
            }
            return null;
        }
    }
}
