/*
 * Fills a spreadsheet grid from a DataTable on demand and writes user edits back into that table.
 * The cells on the sheet's first data row serve as a template. When attached, the behavior hooks
 * the grid model's QueryCellInfo and CommittedCellInfo events and grows the row count to fit the
 * table. It also maps each template column to a data column name, resolved through the
 * HistoryFunctionEngine singleton. Each table row takes spanrow grid rows starting at firstRow:
 * QueryCellInfo draws the first grid row of each block from the matching DataRow, and
 * CommittedCellInfo parses edited text back into that row.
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
    public class DataTableImportBehavior : Behavior<DiaViewSpreadsheet>
    {
        DataTable _dt;
        SheetModel _model;
        List<CellInfo> firstCells;
        int firstRow;
        string _dateTimeFormat;
        int dtRowCount;

        int _counter;//防止重复添加

        /// <summary>
        /// Grid rows used by one data row, read from the height of the first template cell in
        /// OnAttached; it starts at 1 so the modulo and division in the handlers have a non-zero
        /// divisor before then.
        /// </summary>
        int spanrow = 1;
        /// <summary>
        /// 字段名称匹配序列
        /// </summary>
        Dictionary<int, CellInfo> indexString = new Dictionary<int, CellInfo>();

        public DataTableImportBehavior(DataTable dt, SheetModel model)
            : base()
        {
            this._dt = dt;
            this._dateTimeFormat = model.Control.DateTimeFormat;
            // DtSource lives on a shared singleton, so building this behavior replaces whatever
            // table the engine pointed at before.
            HistoryFunctionEngine.GetInstance().DtSource = _dt;
            this._model = model;
        }

        protected override void OnAttached()
        {
            GridModel viewerModel = this.AssociatedObject.Model;
            // The handlers are hooked before the template check below, so they stay attached even
            // when no template cells are found; in that case they find indexString empty and do
            // nothing.
            if (_counter==0)
            {
                _counter++;
                viewerModel.QueryCellInfo += Model_QueryCellInfo;
                viewerModel.CommittedCellInfo += new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
            }

            firstRow = _model.ModelObject.FirstDataIndex;
            // Template cells are the non-empty cells on the first data row; firstCells[0] is then
            // taken as the pattern for row and column spans.
            firstCells = _model.ModelObject.Cells.FindAll(wde => wde.RowIndex == _model.ModelObject.FirstDataIndex&&!string.IsNullOrEmpty(wde.Value) );
            if(firstCells.Count==0)
            {
                return;
            }
            CellInfo topLeftCell = firstCells[0];
            // A template cell merged over rows 5 to 6 gives spanrow 2, so a table of 100 rows
            // needs 200 grid rows.
            spanrow = topLeftCell.Bottom - topLeftCell.Top + 1;
            int spancols = topLeftCell.Right - topLeftCell.Left + 1;
            dtRowCount = _dt.Rows.Count * spanrow;
            int dtColCount = _dt.Columns.Count * spancols;

            int rowCount = dtRowCount + topLeftCell.RowIndex;
            int colCount = topLeftCell.ColumnIndex + dtColCount;
            int OldRowCount = _model.ModelObject.RowCount;
            // With 100 data rows, spanrow 2 and a template at row 5, rowCount is 205. Counts above
            // 65535 are clamped to 65536, and the grid never shrinks below the sheet's existing
            // row count.
            viewerModel.RowCount = rowCount > 65535 ? 65536 : (rowCount < OldRowCount ? OldRowCount : rowCount);

            ISheetImport.RowCountImport(this._model.Sheet, viewerModel);
            if (rowCount > OldRowCount)
            {
                // New rows copy the height of the last existing row, so the added block looks like
                // the rows above it.
                viewerModel.RowHeights.SetRange(OldRowCount-1, viewerModel.RowCount-1, viewerModel.RowHeights[OldRowCount-1]);
            }
            indexString = new Dictionary<int, CellInfo>();
            //找出字段名所在列
            foreach (CellInfo cellNow in firstCells)
            {
                // Only the first template cell found in a column is mapped; later cells in the
                // same column are skipped.
                if (!indexString.ContainsKey(cellNow.ColumnIndex))
                {
                    // A clone is stored because QueryCellInfo rewrites Top, Bottom, RowIndex and
                    // DtIndex on this object for every row it draws, which must not alter the
                    // template cell itself.
                    CellInfo cellCopy = (CellInfo)cellNow.Clone();
                    // The first character of the template value is dropped before lookup; if the
                    // engine returns no field type, the column is left unmapped and keeps showing
                    // template content.
                    string vaildFieldType = HistoryFunctionEngine.GetInstance().GetFieldType(cellCopy.Value.Substring(1));
                    if (!String.IsNullOrEmpty(vaildFieldType))
                    {
                        // Time fields, recognised by either name form, always bind to the fixed
                        // time column instead of a looked-up field name.
                        if (vaildFieldType.ToLower() == ConstStatic.TimeColumn.ToLower()||vaildFieldType==ConstStatic.TimeType)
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
                                // When the field name contains a colon, only the part after the
                                // first colon is used, so "a:b" binds to column "b".
                                cellCopy.VariablePath = rs.Split(':')[1];
                            }
                        }
                        // SpanHeight holds extra rows beyond the first, 0 for an unmerged cell;
                        // QueryCellInfo adds it to each row's Top to rebuild the merge.
                        cellCopy.SpanHeight = cellCopy.Bottom - cellCopy.Top;
                        indexString.Add(cellCopy.ColumnIndex, cellCopy); 
                    }
                }
            }
        }



        /// <summary>
        /// Writes an edited cell's formatted text into the DataTable, using the same row arithmetic
        /// as Model_QueryCellInfo so an edit reaches the DataRow that was shown there.
        /// </summary>
        void Model_CommittedCellInfo(object sender, GridCommitCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <=0 || e.Cell.ColumnIndex <= 0)
                return;
            int rowIndex = e.Cell.RowIndex;
            // With firstRow 5 and spanrow 2, grid row 9 gives rw 0 and dtIndex 2, while row 10
            // gives rw 1 and is ignored. Row 4 gives rw -1, because C# remainders keep the
            // dividend's sign.
            int rw = (rowIndex - firstRow) % spanrow;
            int dtIndex = (rowIndex - firstRow) / spanrow;
            // Only the first grid row of each block maps to data. Rows above firstRow fail either
            // the rw test or the dtIndex > -1 test, and rows past the table fail the upper bound.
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
                            // Text is parsed to the column's type for float, double, DateTime and
                            // bool, and stored as a string otherwise. Any exception from parsing
                            // or assignment is swallowed, so the DataRow keeps its previous value.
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

        /// <summary>
        /// Supplies content for a queried cell in a mapped column: it finds the DataRow for the
        /// grid row, formats its value and applies the template row's style.
        /// </summary>
        void Model_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
        {
            if (e.Cell.RowIndex <= 0 || e.Cell.ColumnIndex <=0 )
                return;
            
            GridModel model = sender as GridModel;
            int rowIndex = e.Cell.RowIndex;
            int colIndex = e.Cell.ColumnIndex;
            //数据源对应行
            int rw = (rowIndex - firstRow) % spanrow;
            int dtIndex = (rowIndex - firstRow) / spanrow;
            string defValue;
            if (indexString != null)
            {
                if (indexString.Count > 0)
                    if (indexString.ContainsKey(e.Cell.ColumnIndex) && rw == 0 && dtIndex < _dt.Rows.Count && dtIndex > -1)
                    {
                        DataRow row = _dt.Rows[dtIndex];
                        CellInfo cell = indexString[e.Cell.ColumnIndex];
                        if (cell == null)
                            return;
                        if (!_dt.Columns.Contains(cell.VariablePath))
                        {
                            return;
                        }
                        // The same cloned CellInfo serves every row of its column, so these fields
                        // only describe the row most recently queried.
                        cell.DtIndex = dtIndex;
                        cell.RowIndex = rowIndex;
                        if (cell.IsMerge)
                        {
                            cell.Top = cell.RowIndex ;
                            cell.Bottom = cell.Top + cell.SpanHeight;
                        }
                        else
                        {
                            cell.Top = cell.RowIndex ;
                            cell.Bottom = cell.Top;
                        }
                        defValue = cell.Value;
                        if (!String.IsNullOrEmpty(defValue))
                        {
                                // Only template values starting with "=" or "#" are replaced with
                                // data; any other template text is shown unchanged on every row.
                                if (defValue.StartsWith("=") || defValue.StartsWith("#"))
                                {
                                    DateTime t;
                                    object data = row[cell.VariablePath];
                                    if (data is DateTime)
                                    {
                                        t = (DateTime)data;
                                        // DateTime values use the format of the template cell on
                                        // the first data row if it has one; otherwise they use the
                                        // control's DateTimeFormat captured in the constructor.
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
                        // For merged templates, any covered ranges overlapping this row's block
                        // are removed before the block is covered again. The data row then shows
                        // the same merge as the template.
                        if (cell.IsMerge && cell.Top == cell.RowIndex && cell.Left == cell.ColumnIndex)
                        {
                            GridRangeInfo mergeRange = GridRangeInfo.Cells(cell.Top, cell.Left, cell.Bottom, cell.Right);
                            RemoveCoveredRange(mergeRange, model.CoveredCells);
                            model.CoveredCells.Add(new CoveredCellInfo(cell.Top, cell.Left, cell.Bottom, cell.Right));
                        }
                        if (defValue != null)
                        {
                            // The template row's style is copied onto the queried cell before its
                            // value is set, so every data row inherits the template's formatting.
                            GridStyleInfo style = model[firstRow, colIndex];
                            model[rowIndex, colIndex] = style;
                            model[rowIndex, colIndex].CellValue = defValue;
                            model.Data[rowIndex, colIndex] = e.Style.Store;
                        }
                    }
            }
        }

       

        /// <summary>
        /// Passing a new delegate for the same method and instance still unsubscribes the handler,
        /// because delegates compare by target and method.
        /// </summary>
        protected override void OnDetaching()
        {
            _counter--;
            base.AssociatedObject.Model.QueryCellInfo -= new GridQueryCellInfoEventHandler(Model_QueryCellInfo);
            base.AssociatedObject.Model.CommittedCellInfo -= new GridCommitCellInfoEventHandler(Model_CommittedCellInfo);
        }

        /// <summary>
        /// Looks up the covered cell at every position in the range and removes it from the
        /// collection, so a new covered range can be added without overlap.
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
