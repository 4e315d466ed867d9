/*
 * Binds a DataTable to a spreadsheet grid like DataTableImportBehavior, and also supports template
 * cells that start with "#CALC". Those cells become per-row formulas instead of data lookups.
 * OnAttached hooks QueryCellInfo and CommittedCellInfo and sets the grid row count from the table
 * size and the height of the first template cell. It then maps template columns either to data
 * column names or to "#CALC" formula templates. QueryCellInfo fills the first grid row of each
 * table-row block, and CommittedCellInfo parses edits back into the DataTable by column type.
 * Neither handler has data to work with until OnAttached has filled indexString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent;
using LantaDex.IOC.BB.XlsIo.Import;
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.ReportComponent.SerializeTemplate;
using System.Data;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.ReportComponent
{
    class OeeDtImportBehavior : Behavior<DiaViewSpreadsheet>
    {
        DataTable _dt;
        SheetModel _model;
        List<CellInfo> firstCells;
        string _dateTimeFormat;

        int firstRow;

        int _counter;//防止重复添加

        /// <summary>
        /// Grid rows per data row; the initial 1 keeps the handlers' modulo and division valid
        /// before OnAttached reads the template span.
        /// </summary>
        int spanrow = 1;
        int dtRowCount;

        /// <summary>
        /// 字段名称匹配序列
        /// </summary>
        Dictionary<int, CellInfo> indexString = new Dictionary<int, CellInfo>();

        public OeeDtImportBehavior(DataTable dt, SheetModel model)
            : base()
        {
            this._dt = dt;
            this._dateTimeFormat = model.Control.DateTimeFormat;
            HistoryFunctionEngine.GetInstance().DtSource = _dt;
            this._model = model;
        }

        protected override void OnAttached()
        {
            GridModel viewerModel = this.AssociatedObject.Model;
            // This first count uses spanrow as it stands, 1 on a fresh instance, only to test for
            // an empty table. An empty table returns before any handler is hooked, and the count
            // is recomputed below once the real span is known.
            dtRowCount = _dt.Rows.Count * spanrow;
            if (dtRowCount <= 0)
                return;
            if (_counter == 0)
            {
                _counter++;
                viewerModel.QueryCellInfo += Model_QueryCellInfo;
                viewerModel.CommittedCellInfo += new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
            }
            firstRow = _model.ModelObject.FirstDataIndex;
            // Template cells are the non-empty cells on the first data row; the first one found
            // fixes the row and column span for the whole table.
            firstCells = _model.ModelObject.Cells.FindAll(wde => wde.RowIndex == _model.ModelObject.FirstDataIndex && !string.IsNullOrEmpty(wde.Value));
            if (firstCells.Count == 0)
            {
                return;
            }
            CellInfo topLeftCell = firstCells[0];
            spanrow =  topLeftCell.Bottom - topLeftCell.Top+1;
            // With 50 data rows and a template merged over three rows, dtRowCount is 150. Added to
            // the template's row index, it gives the new grid row count.
            dtRowCount = _dt.Rows.Count * spanrow;
            int spancols = topLeftCell.Right - topLeftCell.Left+1;
            int dtColCount = _dt.Columns.Count * spancols;


            int rowCount = dtRowCount + topLeftCell.RowIndex;

            int colCount = topLeftCell.ColumnIndex + dtColCount;
            int OldRowCount = _model.ModelObject.RowCount;

            // The row count is set to exactly the computed value, so it can be lower than the
            // sheet's previous count and has no upper clamp.
            base.AssociatedObject.Model.RowCount = rowCount ;
            if (rowCount > OldRowCount)
            {
                // Added rows take the height of the last row that existed before, so the grown
                // area matches the rows above.
                viewerModel.RowHeights.SetRange(OldRowCount - 1, viewerModel.RowCount - 1, viewerModel.RowHeights[OldRowCount - 1]);
            }

            indexString = new Dictionary<int, CellInfo>();
            //找出字段名所在列及计算列
            foreach (CellInfo cellNow in firstCells)
            {
                // Only the first template cell in each column is used; a second cell in the same
                // column is skipped.
                if (!indexString.ContainsKey(cellNow.ColumnIndex))
                {
                    CellInfo cellCopy = (CellInfo)cellNow.Clone();
                    // "#CALC" cells are stored without a field lookup, and their VariablePath is
                    // left as cloned; QueryCellInfo turns their text into a row-specific formula
                    // instead of reading data.
                    if (cellCopy.Value.StartsWith("#CALC"))
                    {
                        cellCopy.SpanHeight = cellCopy.Bottom - cellCopy.Top;
                        indexString.Add(cellCopy.ColumnIndex, cellCopy);
                    }
                    else
                    {
                        // The first character of the template value is dropped before the lookup;
                        // an empty field type leaves the column unmapped.
                        string vaildFieldType = HistoryFunctionEngine.GetInstance().GetFieldType(cellCopy.Value.Substring(1));
                        if (!String.IsNullOrEmpty(vaildFieldType))
                        {
                            if (vaildFieldType.ToLower() == ConstStatic.TimeColumn.ToLower() || vaildFieldType == ConstStatic.TimeType)
                            {
                                cellCopy.VariablePath = ConstStatic.TimeColumn;
                            }
                            else
                            {
                                string rs = HistoryFunctionEngine.GetInstance().GetField(cellCopy.Value.Substring(1));
                                if (!rs.Contains(":"))
                                {
                                    cellCopy.VariablePath = rs;
                                }
                                else
                                {
                                    // For a name like "a:b" the part after the first colon, "b",
                                    // becomes the data column name.
                                    cellCopy.VariablePath = rs.Split(':')[1];
                                }
                            }
                            // SpanHeight is the number of extra rows in the template merge, 0 when
                            // unmerged, and is later added to each data row's Top.
                            cellCopy.SpanHeight = cellCopy.Bottom - cellCopy.Top;
                            indexString.Add(cellCopy.ColumnIndex, cellCopy);
                        }
                    }
                }
            }

        }

        void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0)
                return;

            GridModel model = sender as GridModel;
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            //数据源对应行
            int rw = (rowIndex - firstRow) % spanrow;
            int dtIndex = (rowIndex - firstRow) / spanrow;
            string defValue;
            if (indexString != null && indexString.Count > 0)
                if (indexString.ContainsKey(e.Cell.ColumnIndex) && rw == 0 && dtIndex < _dt.Rows.Count && dtIndex > -1)
                {
                    DataRow row = _dt.Rows[dtIndex];
                    CellInfo cell = indexString[e.Cell.ColumnIndex];
                    if (cell == null)
                        return;
                    // "#CALC" columns skip the data column check because they take no value from
                    // the DataRow.
                    if (!cell.Value.StartsWith("#CALC"))
                    {
                        if (!_dt.Columns.Contains(cell.VariablePath))
                        {
                            return;
                        }
                    }
                    // This cloned CellInfo is shared by all rows of its column, so these fields
                    // are overwritten on every query and only hold the latest row.
                    cell.DtIndex = dtIndex;
                    cell.RowIndex = rowIndex;
                    if (cell.IsMerge)
                    {
                        cell.Top = cell.RowIndex;
                        cell.Bottom = cell.Top + cell.SpanHeight;
                    }
                    else
                    {
                        cell.Top = cell.RowIndex;
                        cell.Bottom = cell.Top;
                    }
                    defValue = cell.Value;
                    bool isCurve = false;
                    //设置公式
                    if (!String.IsNullOrEmpty(defValue))
                    {
                        if (defValue.StartsWith("=") || defValue.StartsWith("#"))
                        {
                            if (cell.Value.StartsWith("#CALC"))
                            {
                                // The marker becomes "=", and every "COLUMN" in the text becomes
                                // the current grid row number. A template
                                // "#CALCSUM(ACOLUMN:CCOLUMN)" on row 12 therefore yields
                                // "=SUM(A12:C12)".
                                defValue = defValue.Replace("#CALC", "=");
                                defValue = defValue.Replace("COLUMN", e.Cell.RowIndex.ToString());
                                isCurve = true;
                            }
                            else
                            {
                                DateTime t;
                                object data = row[cell.VariablePath];
                                if (data is DateTime)
                                {
                                    t = (DateTime)data;
                                    // DateTime data uses the template cell's format when set,
                                    // otherwise the DateTimeFormat read from the control at
                                    // construction.
                                    GridStyleInfo gsi = model[firstRow, (e.Cell).ColumnIndex];
                                    if (String.IsNullOrEmpty(gsi.Format))
                                    {
                                        defValue = t.ToString(this._dateTimeFormat);
                                    }
                                    else
                                    {
                                        defValue = CellDataFormatter.Format(t, (gsi.Format));
                                    }
                                }
                                else
                                {
                                    defValue = row[cell.VariablePath].ToString();
                                }
                            }
                        }
                    }
                    // A merged template's block is rebuilt on each data row: old covered ranges
                    // inside the block are removed, then one covering the full span is added.
                    if (cell.IsMerge && cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
                    {
                        GridRangeInfo mergeRange = GridRangeInfo.Cells(cell.Top, cell.Left, cell.Bottom, cell.Right);
                        RemoveCoveredRange(mergeRange, model.CoveredCells);
                        model.CoveredCells.Add(new CoveredCellInfo(cell.Top, cell.Left, cell.Bottom, cell.Right));
                    }
                    if (defValue != null)
                    {
                        // The template row's style is copied to the queried cell first, so
                        // formatting matches the template before the value is written.
                        GridStyleInfo style = model[firstRow, colIndex];
                        model[rowIndex, colIndex] = style;
                        if (isCurve) { 
                            // For "#CALC" cells the formula tag on the target cell is cleared
                            // before the formula text is assigned as the cell value.
                            model[rowIndex, colIndex].ResetFormulaTag();
                        }
                        model[rowIndex, colIndex].CellValue = defValue;
                        model.Data[rowIndex, colIndex] = e.Style.Store;
                    }
                }

        }

        /// <summary>
        /// Writes edited text back into the DataRow for the first grid row of each block, using the
        /// same row arithmetic as the query handler.
        /// </summary>
        void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <= 0)
                return;
            int rowIndex = e.Cell.RowIndex;
            int rw = (rowIndex - firstRow) % spanrow;
            int dtIndex = (rowIndex - firstRow) / spanrow;
            if (rw == 0 && dtIndex < _dt.Rows.Count && dtIndex > -1)
                if (indexString != null)
                {
                    if (indexString.Count == 0)
                        return;
                    if (indexString.ContainsKey(e.Cell.ColumnIndex))
                        {
                            CellInfo indexCell = indexString[e.Cell.ColumnIndex];
                            if (indexCell == null)
                                return;
                            if (!_dt.Columns.Contains(indexCell.VariablePath))
                            {
                                return;
                            }
                            // Values are parsed into float, double, DateTime or bool to match the
                            // column type, or stored as text otherwise; any exception leaves the
                            // DataRow unchanged.
                            try
                            {
                                if (_dt.Columns[indexCell.VariablePath].DataType == typeof(float))
                                {
                                    _dt.Rows[dtIndex][indexCell.VariablePath] = float.Parse(e.Style.FormattedText);
                                }
                                else if (_dt.Columns[indexCell.VariablePath].DataType == typeof(double))
                                {
                                    _dt.Rows[dtIndex][indexCell.VariablePath] = double.Parse(e.Style.FormattedText);
                                }
                                else if (_dt.Columns[indexCell.VariablePath].DataType == typeof(DateTime))
                                {
                                    _dt.Rows[dtIndex][indexCell.VariablePath] = DateTime.Parse(e.Style.FormattedText);
                                }
                                else if (_dt.Columns[indexCell.VariablePath].DataType == typeof(bool))
                                {
                                    _dt.Rows[dtIndex][indexCell.VariablePath] = bool.Parse(e.Style.FormattedText);
                                }
                                else
                                {
                                    _dt.Rows[dtIndex][indexCell.VariablePath] = e.Style.FormattedText;
                                }
                            }
                            catch
                            { 
                            }
                        }
                }
        }


         

        protected override void OnDetaching()
        {
            // The counter drops back so that a later OnAttached hooks the handlers again; the new
            // delegates still unsubscribe because they match by method and target.
            _counter--;
            base.AssociatedObject.Model.QueryCellInfo -= new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
            base.AssociatedObject.Model.CommittedCellInfo -= new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
        }

        /// <summary>
        /// Converts a zero-based column number to letters: 0 gives "A", 25 gives "Z", 26 gives "AA"
        /// (prefix 1 recurses on 0), and 701 gives "ZZ".
        /// </summary>
        static string GetColumnChar(int col)
        {
            int prefix = col / 26;
            int suffix = col % 26;
            if (prefix > 0)
                return GetColumnChar(prefix - 1) + ((char)(suffix + 'A')).ToString();
            else
                return ((char)(suffix + 'A')).ToString();
        }

        /// <summary>
        /// Visits every position in the range and removes the covered cell found there, clearing
        /// the way for a new covered range.
        /// </summary>
        private void RemoveCoveredRange(GridRangeInfo range, GridCoveredCellInfoCollection coversRange)
        {
            for (int i = range.Top; i <= range.Bottom; i++)
            {
                for (int j = range.Left; j <= range.Right; j++)
                {
                    CoveredCellInfo ccField = coversRange.GetCoveredCell(i, j);
                    coversRange.Remove(ccField);
                }
            }
        }
    }
}
