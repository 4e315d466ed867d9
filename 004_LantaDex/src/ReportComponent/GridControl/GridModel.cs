using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.GridFormulas;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// The data of a grid: row and column counts and sizes, the cells' values and styles, the
    /// covered (merged) ranges, the pictures, and the undo stack. Row 0 and column 0 are the
    /// headers. A style got through the indexer reads a copy of the cell, filled in by
    /// QueryCellInfo; setting a value on it writes the value to the cell and raises
    /// CommittedCellInfo.
    /// </summary>
    public class GridModel
    {
        private readonly HashSet<long> querying = new HashSet<long>();
        private GridStyleInfo tableStyle;
        private GridCellModelCollection cellModels;
        private GridFormulaEngine formulaEngine;

        public GridModel()
        {
            RowHeights = new GridLineSizeCollection(20, 50);
            ColumnWidths = new GridLineSizeCollection(65, 20);
            Data = new GridModelData();
            CoveredCells = new GridCoveredCellInfoCollection();
            CommandStack = new GridModelCommandManager(this);
            Options = new GridModelOptions();
            GraphicModel = new GridGraphicModel();
            SelectedRanges = new GridRangeInfoList();
            tableStyle = new GridStyleInfo(new GridTableStyleIdentity(this), new GridStyleInfoStore());
            EnableFormulaCalculations = true;
            PdfColumnCount = -1;
            PdfSize = new SizeF(595f, 842f);
            PdfMargin = 20f;
            isLoaded = true;
        }

        #region Events

        /// <summary>Raised when a cell's style is read, to let handlers fill it.</summary>
        public event GridQueryCellInfoEventHandler QueryCellInfo;

        /// <summary>Raised after a value was written to a cell.</summary>
        public event GridCommitCellInfoEventHandler CommittedCellInfo;

        /// <summary>Raised after rows were inserted.</summary>
        public event GridRangeInsertedEventHandler RowsInserted;

        /// <summary>Raised after rows were removed.</summary>
        public event GridRangeRemovedEventHandler RowsRemoved;

        /// <summary>Raised after columns were inserted.</summary>
        public event GridRangeInsertedEventHandler ColumnsInserted;

        /// <summary>Raised after columns were removed.</summary>
        public event GridRangeRemovedEventHandler ColumnsRemoved;

        /// <summary>Raised when cells must be drawn again.</summary>
        public event GridRangeEventHandler CellsInvalidated;

        #endregion

        #region Structure

        /// <summary>The row sizes; line 0 is the column header.</summary>
        public GridLineSizeCollection RowHeights { get; private set; }

        /// <summary>The column sizes; line 0 is the row header.</summary>
        public GridLineSizeCollection ColumnWidths { get; private set; }

        /// <summary>Number of rows, the header row included.</summary>
        public int RowCount
        {
            get { return RowHeights.LineCount; }
            set { RowHeights.LineCount = value; }
        }

        /// <summary>Number of columns, the header column included.</summary>
        public int ColumnCount
        {
            get { return ColumnWidths.LineCount; }
            set { ColumnWidths.LineCount = value; }
        }

        /// <summary>Rows kept in view while scrolling, the header excluded.</summary>
        public int FrozenRows { get; set; }

        /// <summary>Columns kept in view while scrolling, the header excluded.</summary>
        public int FrozenColumns { get; set; }

        /// <summary>Merged ranges.</summary>
        public GridCoveredCellInfoCollection CoveredCells { get; private set; }

        /// <summary>The selected ranges.</summary>
        public GridRangeInfoList SelectedRanges { get; private set; }

        /// <summary>Pictures placed on cells.</summary>
        public GridGraphicModel GraphicModel { get; private set; }

        #endregion

        #region Cells

        /// <summary>The stored cells.</summary>
        public GridModelData Data { get; private set; }

        /// <summary>The base style every cell takes unset values from.</summary>
        public GridStyleInfo TableStyle
        {
            get { return tableStyle; }
        }

        /// <summary>The kinds of cell, by CellType name.</summary>
        public GridCellModelCollection CellModels
        {
            get
            {
                if (cellModels == null)
                {
                    cellModels = new GridCellModelCollection(this);
                }
                return cellModels;
            }
        }

        /// <summary>Evaluates the formulas of the cells.</summary>
        public GridFormulaEngine FormulaEngine
        {
            get
            {
                if (formulaEngine == null)
                {
                    formulaEngine = new GridFormulaEngine(this);
                }
                return formulaEngine;
            }
        }

        /// <summary>The style of a cell (see the class remarks).</summary>
        public GridStyleInfo this[int rowIndex, int columnIndex]
        {
            get
            {
                GridStyleInfoStore data = Data[rowIndex, columnIndex];
                GridStyleInfoStore store = data != null ? (GridStyleInfoStore)data.Clone() : new GridStyleInfoStore();
                GridStyleInfoIdentity identity = new GridStyleInfoIdentity(this, rowIndex, columnIndex);
                GridStyleInfo style = new GridStyleInfo(identity, store);
                long key = ((long)rowIndex << 32) | (uint)columnIndex;
                GridQueryCellInfoEventHandler handler = QueryCellInfo;
                if (handler != null && querying.Add(key))
                {
                    identity.IsQuerying = true;
                    try
                    {
                        handler(this, new GridQueryCellInfoEventArgs(rowIndex, columnIndex, style));
                    }
                    finally
                    {
                        identity.IsQuerying = false;
                        querying.Remove(key);
                    }
                }
                return style;
            }
        }

        /// <summary>
        /// Writes a changed property (null: every property) of a cell style into the cell.
        /// </summary>
        internal void CommitCellInfo(int rowIndex, int columnIndex, GridStyleInfo style, StyleInfoProperty sip)
        {
            GridStyleInfoStore data = Data[rowIndex, columnIndex];
            if (data == null)
            {
                data = new GridStyleInfoStore();
                Data[rowIndex, columnIndex] = data;
            }
            if (sip == null)
            {
                data.Clear();
                style.Store.CopyTo(data);
            }
            else if (style.Store.IsValueSet(sip))
            {
                object value = style.Store.GetValue(sip);
                StyleInfoStore sub = value as StyleInfoStore;
                data.SetValue(sip, sub != null ? sub.Clone() : value);
            }
            else
            {
                data.ResetValue(sip);
            }
            GridCommitCellInfoEventHandler handler = CommittedCellInfo;
            if (handler != null)
            {
                handler(this, new GridCommitCellInfoEventArgs(rowIndex, columnIndex, style, sip));
            }
        }

        /// <summary>
        /// Records the cell as it is before a change, when undo is on.
        /// </summary>
        internal void RecordCellUndo(int rowIndex, int columnIndex)
        {
            if (!CommandStack.ShouldGenerateUndoInfo)
            {
                return;
            }
            GridRangeInfo cell = GridRangeInfo.Cell(rowIndex, columnIndex);
            CommandStack.Push(new GridChangeCellsCommand(this, cell, GetCellsInfo(cell), StyleModifyType.Copy));
        }

        /// <summary>
        /// Copies of the stored styles of the cells of a range, row by row.
        /// </summary>
        public GridStyleInfo[] GetCellsInfo(GridRangeInfo range)
        {
            GridRangeInfo cells = range.ExpandRange(RowCount - 1, ColumnCount - 1);
            GridStyleInfo[] result = new GridStyleInfo[cells.Height * cells.Width];
            int i = 0;
            for (int r = cells.Top; r <= cells.Bottom; r++)
            {
                for (int c = cells.Left; c <= cells.Right; c++)
                {
                    GridStyleInfoStore data = Data[r, c];
                    result[i++] = new GridStyleInfo(data != null ? (GridStyleInfoStore)data.Clone() : new GridStyleInfoStore());
                }
            }
            return result;
        }

        /// <summary>
        /// Applies styles, given row by row, to the cells of a range.
        /// </summary>
        public void SetCellsInfo(GridRangeInfo range, GridStyleInfo[] cellsInfo, StyleModifyType modifyType)
        {
            GridRangeInfo cells = range.ExpandRange(RowCount - 1, ColumnCount - 1);
            int i = 0;
            for (int r = cells.Top; r <= cells.Bottom; r++)
            {
                for (int c = cells.Left; c <= cells.Right; c++)
                {
                    if (cellsInfo == null || i >= cellsInfo.Length)
                    {
                        return;
                    }
                    GridStyleInfo source = cellsInfo[i++];
                    if (source == null)
                    {
                        continue;
                    }
                    GridStyleInfo target = this[r, c];
                    target.ModifyStyle(source, modifyType);
                }
            }
        }

        /// <summary>
        /// Clears the values and styles of the cells of a range.
        /// </summary>
        public void ClearCells(GridRangeInfo range)
        {
            GridRangeInfo cells = range.ExpandRange(RowCount - 1, ColumnCount - 1);
            for (int r = cells.Top; r <= cells.Bottom; r++)
            {
                for (int c = cells.Left; c <= cells.Right; c++)
                {
                    RecordCellUndo(r, c);
                    Data[r, c] = null;
                }
            }
            InvalidateCell(range);
        }

        /// <summary>True ignores the read-only flag of cells when editing.</summary>
        public bool IgnoreReadOnly { get; set; }

        /// <summary>True shows formula texts as they are, neither parsed nor computed.</summary>
        public bool SuspendFormulaParsingAndCalculation { get; set; }

        /// <summary>False shows formulas without computing them.</summary>
        public bool EnableFormulaCalculations { get; set; }

        /// <summary>True once the model is built.</summary>
        public bool isLoaded;

        #endregion

        #region Rows and columns

        /// <summary>
        /// Inserts count empty rows at index; the rows from index move down.
        /// </summary>
        public void InsertRows(int index, int count)
        {
            Data.ShiftLines(false, index, count);
            RowHeights.InsertLines(index, count);
            CoveredCells.ShiftLines(false, index, count);
            GraphicModel.ShiftLines(false, index, count);
            GridRangeInsertedEventHandler handler = RowsInserted;
            if (handler != null)
            {
                handler(this, new GridRangeInsertedEventArgs(index, count));
            }
            InvalidateCell(GridRangeInfo.Table());
        }

        /// <summary>
        /// Removes count rows at index; the rows below move up.
        /// </summary>
        public void RemoveRows(int index, int count)
        {
            Data.ShiftLines(false, index, -count);
            RowHeights.RemoveLines(index, count);
            CoveredCells.ShiftLines(false, index, -count);
            GraphicModel.ShiftLines(false, index, -count);
            GridRangeRemovedEventHandler handler = RowsRemoved;
            if (handler != null)
            {
                handler(this, new GridRangeRemovedEventArgs(index, count));
            }
            InvalidateCell(GridRangeInfo.Table());
        }

        /// <summary>
        /// Inserts count empty columns at index; the columns from index move right.
        /// </summary>
        public void InsertColumns(int index, int count)
        {
            Data.ShiftLines(true, index, count);
            ColumnWidths.InsertLines(index, count);
            CoveredCells.ShiftLines(true, index, count);
            GraphicModel.ShiftLines(true, index, count);
            GridRangeInsertedEventHandler handler = ColumnsInserted;
            if (handler != null)
            {
                handler(this, new GridRangeInsertedEventArgs(index, count));
            }
            InvalidateCell(GridRangeInfo.Table());
        }

        /// <summary>
        /// Removes count columns at index; the columns right of them move left.
        /// </summary>
        public void RemoveColumns(int index, int count)
        {
            Data.ShiftLines(true, index, -count);
            ColumnWidths.RemoveLines(index, count);
            CoveredCells.ShiftLines(true, index, -count);
            GraphicModel.ShiftLines(true, index, -count);
            GridRangeRemovedEventHandler handler = ColumnsRemoved;
            if (handler != null)
            {
                handler(this, new GridRangeRemovedEventArgs(index, count));
            }
            InvalidateCell(GridRangeInfo.Table());
        }

        #endregion

        #region Report settings

        /// <summary>The name of the sheet the grid shows.</summary>
        public string SheetName { get; set; }

        /// <summary>PDF page size in points.</summary>
        public SizeF PdfSize { get; set; }

        /// <summary>PDF page margin in points.</summary>
        public float PdfMargin { get; set; }

        /// <summary>Columns printed to PDF; -1 for none chosen.</summary>
        public int PdfColumnCount { get; set; }

        /// <summary>The range printed to PDF; null for the whole sheet.</summary>
        public GridRangeInfo PdfRange { get; set; }

        /// <summary>True draws cell borders in PDF.</summary>
        public bool IshowPdfBorder { get; set; }

        /// <summary>The range printed; null for the whole sheet.</summary>
        public GridRangeInfo PrintRange { get; set; }

        /// <summary>True when the grid changed since it was saved.</summary>
        public bool IsChangeStatus { get; set; }

        #endregion

        #region Undo, options, drawing

        /// <summary>The undo and redo stacks.</summary>
        public GridModelCommandManager CommandStack { get; private set; }

        /// <summary>Behaviour options.</summary>
        public GridModelOptions Options { get; private set; }

        /// <summary>
        /// Asks the views to draw the cells of the range again.
        /// </summary>
        public void InvalidateCell(GridRangeInfo range)
        {
            GridRangeEventHandler handler = CellsInvalidated;
            if (handler != null)
            {
                handler(this, new GridRangeEventArgs(range));
            }
        }

        /// <summary>
        /// Asks the views to draw every cell again.
        /// </summary>
        public void InvalidateVisual()
        {
            InvalidateCell(GridRangeInfo.Table());
        }

        #endregion

        #region Text form

        /// <summary>
        /// The sizes and cell values of the grid as XML text.
        /// </summary>
        public string ToXml()
        {
            XElement root = new XElement("GridModel",
                new XAttribute("RowCount", RowCount),
                new XAttribute("ColumnCount", ColumnCount));
            foreach (KeyValuePair<int, int> cell in Data.Keys)
            {
                GridStyleInfoStore store = Data[cell.Key, cell.Value];
                object value = store.GetValue(GridStyleInfoStore.CellValueProperty);
                if (value != null)
                {
                    root.Add(new XElement("Cell",
                        new XAttribute("Row", cell.Key),
                        new XAttribute("Column", cell.Value),
                        new XAttribute("Value", Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))));
                }
            }
            return root.ToString();
        }

        /// <summary>
        /// A grid read from the text ToXml writes; an empty grid when the text holds none.
        /// </summary>
        public static GridModel FromXml(string text)
        {
            GridModel model = new GridModel();
            if (string.IsNullOrEmpty(text))
            {
                return model;
            }
            XElement root = XElement.Parse(text);
            model.RowCount = (int?)root.Attribute("RowCount") ?? model.RowCount;
            model.ColumnCount = (int?)root.Attribute("ColumnCount") ?? model.ColumnCount;
            foreach (XElement cell in root.Elements("Cell"))
            {
                GridStyleInfoStore store = new GridStyleInfoStore();
                store.SetValue(GridStyleInfoStore.CellValueProperty, (string)cell.Attribute("Value"));
                model.Data[(int)cell.Attribute("Row"), (int)cell.Attribute("Column")] = store;
            }
            return model;
        }

        #endregion
    }

    /// <summary>
    /// The identity of a cell style got from a model: its base style is the table style, and its
    /// changes are written to the cell.
    /// </summary>
    public class GridStyleInfoIdentity : StyleInfoIdentityBase
    {
        public GridStyleInfoIdentity(GridModel model, int rowIndex, int columnIndex)
        {
            Model = model;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        /// <summary>The model of the cell.</summary>
        public GridModel Model { get; private set; }

        /// <summary>Row of the cell.</summary>
        public int RowIndex { get; private set; }

        /// <summary>Column of the cell.</summary>
        public int ColumnIndex { get; private set; }

        /// <summary>True while QueryCellInfo fills the style: its changes are not written.</summary>
        public bool IsQuerying { get; set; }

        public override IStyleInfo[] GetBaseStyles(IStyleInfo thisStyleInfo)
        {
            return new IStyleInfo[] { Model.TableStyle };
        }

        public override void OnStyleChanging(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (!IsQuerying)
            {
                Model.RecordCellUndo(RowIndex, ColumnIndex);
            }
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            if (!IsQuerying)
            {
                Model.CommitCellInfo(RowIndex, ColumnIndex, (GridStyleInfo)style, sip);
            }
        }
    }

    /// <summary>
    /// The identity of a model's table style: its changes redraw the grid.
    /// </summary>
    public class GridTableStyleIdentity : StyleInfoIdentityBase
    {
        private readonly GridModel model;

        public GridTableStyleIdentity(GridModel model)
        {
            this.model = model;
        }

        public override void OnStyleChanged(StyleInfoBase style, StyleInfoProperty sip)
        {
            model.InvalidateVisual();
        }
    }
}
