using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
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
    public partial class GridModel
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
            VolatileCellStyles = new GridVolatileCellStyles();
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

        /// <summary>Raised when a merged range was split.</summary>
        public event GridRangeNotifyHandler OnNotifyUnMergeCell;

        /// <summary>Raised when a row was fitted to its wrapped text (row, new height).</summary>
        public event DoubleClickWrap OnDoubleClickWrap;

        /// <summary>Raised when typed text is about to be written to a cell; a handler that
        /// writes the value itself sets Handled.</summary>
        public event GridCellTextEventHandler ParseCommonFormats;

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

        /// <summary>Rows kept in view while scrolling, the header row included (1: none frozen).</summary>
        public int FrozenRows { get; set; } = 1;

        /// <summary>Columns kept in view while scrolling, the header column included (1: none frozen).</summary>
        public int FrozenColumns { get; set; } = 1;

        /// <summary>Merged ranges.</summary>
        public GridCoveredCellInfoCollection CoveredCells { get; private set; }

        /// <summary>The selected ranges.</summary>
        public GridRangeInfoList SelectedRanges { get; private set; }

        /// <summary>Pictures placed on cells.</summary>
        public GridGraphicModel GraphicModel { get; private set; }

        /// <summary>
        /// The cells bound to variables (edits written back), created on first use; a model showing
        /// a sheet (<see cref="Apply"/>) shares the sheet's.
        /// </summary>
        public GridBindingCell BindingCell
        {
            get { return bindingCell ?? (bindingCell = new GridBindingCell()); }
        }

        private GridBindingCell bindingCell;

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
                if (querying.Add(key))
                {
                    identity.IsQuerying = true;
                    try
                    {
                        OnQueryCellInfo(new GridQueryCellInfoEventArgs(rowIndex, columnIndex, style));
                    }
                    finally
                    {
                        identity.IsQuerying = false;
                        querying.Remove(key);
                    }
                }
                return style;
            }
            set
            {
                RecordCellUndo(rowIndex, columnIndex);
                CommitCellInfo(rowIndex, columnIndex, value ?? new GridStyleInfo(), null);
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
            bindingCell?.CellCommitted(rowIndex, columnIndex, style);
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

        /// <summary>Header rows (row 0).</summary>
        public int HeaderRows
        {
            get { return 1; }
        }

        /// <summary>Header columns (column 0).</summary>
        public int HeaderColumns { get; set; } = 1;

        /// <summary>Styles read for drawing; cleared when the drawing must read them again.</summary>
        public GridVolatileCellStyles VolatileCellStyles { get; private set; }

        /// <summary>
        /// Writes typed text into a cell: the ParseCommonFormats handlers may write it as they
        /// read it, else the text becomes the value.
        /// </summary>
        public void ApplyCellText(GridStyleInfo style, string text)
        {
            GridCellTextEventArgs e = new GridCellTextEventArgs(style, text);
            GridCellTextEventHandler handler = ParseCommonFormats;
            if (handler != null)
            {
                handler(this, e);
            }
            if (!e.Handled)
            {
                style.Text = text;
            }
        }

        /// <summary>
        /// Turns wrapping of the cells of the range on or off.
        /// </summary>
        public void SetWrapText(GridRangeInfo range, bool wrap)
        {
            GridRangeInfo cells = range.ExpandRange(RowCount - 1, ColumnCount - 1);
            for (int r = cells.Top; r <= cells.Bottom; r++)
            {
                for (int c = cells.Left; c <= cells.Right; c++)
                {
                    GridStyleInfo style = this[r, c];
                    style.TextWrapping = wrap ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap;
                    if (wrap)
                    {
                        style.TextTrimming = System.Windows.TextTrimming.None;
                    }
                }
            }
            InvalidateCell(range);
        }

        /// <summary>
        /// Sets the heights of the rows of the range to fit their text: the lines of the tallest
        /// cell times its line height. NoShrinkSize lets rows only grow.
        /// </summary>
        public void ResizeRowsToFit(GridRangeInfo range, GridResizeToFitOptions options)
        {
            GridRangeInfo cells = range.ExpandRange(RowCount - 1, ColumnCount - 1);
            for (int r = Math.Max(cells.Top, (options & GridResizeToFitOptions.IncludeHeaders) != 0 ? 0 : 1); r <= cells.Bottom && r < RowCount; r++)
            {
                double height = 0;
                for (int c = 1; c < ColumnCount; c++)
                {
                    if (Data[r, c] == null)
                    {
                        continue;
                    }
                    GridStyleInfo style = this[r, c];
                    if ((options & GridResizeToFitOptions.ResizeCoveredCells) == 0 && CoveredCells.GetCoveredCell(r, c) != null
                        && CoveredCells.GetCoveredCell(r, c).Range.Height > 1)
                    {
                        continue;
                    }
                    height = Math.Max(height, MeasureTextHeight(style, ColumnWidths[c]));
                }
                if (height <= 0)
                {
                    continue;
                }
                if ((options & GridResizeToFitOptions.NoShrinkSize) != 0 && height <= RowHeights[r])
                {
                    continue;
                }
                RowHeights[r] = height;
                DoubleClickWrap handler = OnDoubleClickWrap;
                if (handler != null)
                {
                    handler(r, height);
                }
            }
            InvalidateCell(range);
        }

        /// <summary>
        /// The height the text of a cell needs at the given width: line height 1.4 times the
        /// font size, wrapped lines counted by an average character width of half the font size.
        /// </summary>
        private static double MeasureTextHeight(GridStyleInfo style, double width)
        {
            string text = style.FormattedText;
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            double fontSize = style.Font.FontSize;
            double charWidth = fontSize / 2;
            int charsPerLine = Math.Max(1, (int)((width - 4) / charWidth));
            int lines = 0;
            foreach (string line in text.Split('\n'))
            {
                lines += style.TextWrapping == System.Windows.TextWrapping.Wrap ? Math.Max(1, (line.Length + charsPerLine - 1) / charsPerLine) : 1;
            }
            return Math.Ceiling(lines * fontSize * 1.4 + 4);
        }

        /// <summary>
        /// Splits the merged ranges of the range and tells OnNotifyUnMergeCell of each.
        /// </summary>
        public void UnMergeCells(GridRangeInfo range)
        {
            foreach (CoveredCellInfo info in CoveredCells.ToArray())
            {
                if (range.IntersectsWith(info.Range))
                {
                    CoveredCells.Remove(info);
                    GridRangeNotifyHandler handler = OnNotifyUnMergeCell;
                    if (handler != null)
                    {
                        handler(info.Range);
                    }
                }
            }
            InvalidateCell(range);
        }

        /// <summary>
        /// Moves count columns at from so that they start at target; the columns between move
        /// over.
        /// </summary>
        public void MoveColumns(int from, int count, int target)
        {
            if (count <= 0 || from == target)
            {
                return;
            }
            List<int> order = new List<int>();
            for (int c = 0; c < ColumnCount; c++)
            {
                order.Add(c);
            }
            List<int> moved = order.GetRange(from, count);
            order.RemoveRange(from, count);
            int insertAt = target > from ? Math.Min(target - count, order.Count) : target;
            order.InsertRange(Math.Max(0, insertAt), moved);
            GridModelData data = new GridModelData();
            Dictionary<int, double> widths = new Dictionary<int, double>();
            foreach (KeyValuePair<int, int> key in Data.Keys)
            {
                data[key.Key, order.IndexOf(key.Value)] = Data[key.Key, key.Value];
            }
            for (int c = 0; c < order.Count; c++)
            {
                widths[c] = ColumnWidths[order[c]];
            }
            Data = data;
            foreach (KeyValuePair<int, double> width in widths)
            {
                ColumnWidths[width.Key] = width.Value;
            }
            InvalidateCell(GridRangeInfo.Table());
        }

        /// <summary>The grid control showing the model.</summary>
        public GridControlBase ActiveGridView { get; set; }

        /// <summary>
        /// Makes this model show the content of another: the cells, sizes, merges, pictures,
        /// undo stack and settings are taken over (shared, not copied).
        /// </summary>
        public void Apply(GridModel other)
        {
            if (other == null || other == this)
            {
                return;
            }
            Data = other.Data;
            RowHeights = other.RowHeights;
            ColumnWidths = other.ColumnWidths;
            CoveredCells = other.CoveredCells;
            GraphicModel = other.GraphicModel;
            bindingCell = other.BindingCell;
            SelectedRanges = other.SelectedRanges;
            CommandStack = other.CommandStack;
            tableStyle.Store.Clear();
            other.TableStyle.Store.CopyTo(tableStyle.Store);
            FrozenRows = other.FrozenRows;
            FrozenColumns = other.FrozenColumns;
            SheetName = other.SheetName;
            PdfSize = other.PdfSize;
            PdfMargin = other.PdfMargin;
            PdfColumnCount = other.PdfColumnCount;
            PdfRange = other.PdfRange;
            IshowPdfBorder = other.IshowPdfBorder;
            PrintRange = other.PrintRange;
            InvalidateVisual();
        }

        /// <summary>
        /// The selection as one range: the ranges selected, else the current cell, else Empty.
        /// </summary>
        public GridRangeInfo SelectedCells
        {
            get
            {
                GridRangeInfo result = GridRangeInfo.Empty;
                foreach (GridRangeInfo range in SelectedRanges)
                {
                    if (range.IsTable || range.IsRows || range.IsCols)
                    {
                        return range;
                    }
                    result = result.UnionRange(range);
                }
                if (result.IsEmpty && ActiveGridView != null && ActiveGridView.CurrentCell.HasCurrentCell)
                {
                    result = GridRangeInfo.Cell(ActiveGridView.CurrentCell.RowIndex, ActiveGridView.CurrentCell.ColumnIndex);
                }
                return result;
            }
        }

        /// <summary>Copies, cuts and pastes the selection.</summary>
        public GridModelCutPaste CutPaste
        {
            get
            {
                if (cutPaste == null)
                {
                    cutPaste = new GridModelCutPaste(this);
                }
                return cutPaste;
            }
        }

        private GridModelCutPaste cutPaste;

        /// <summary>True when changes are recorded for undo.</summary>
        public bool ShouldRecordUndo
        {
            get { return CommandStack.ShouldGenerateUndoInfo; }
        }

        /// <summary>
        /// Asks the views to draw the range again.
        /// </summary>
        public void InvalidateNotify(GridRangeInfo range)
        {
            InvalidateCell(range);
        }

        /// <summary>
        /// Lets go of the event handlers.
        /// </summary>
        public void Dispose()
        {
            QueryCellInfo = null;
            CommittedCellInfo = null;
            RowsInserted = null;
            RowsRemoved = null;
            ColumnsInserted = null;
            ColumnsRemoved = null;
            CellsInvalidated = null;
            OnNotifyUnMergeCell = null;
            OnDoubleClickWrap = null;
            ParseCommonFormats = null;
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

        #region Hooks of derived models

        /// <summary>Fills a queried cell style: raises QueryCellInfo.</summary>
        protected virtual void OnQueryCellInfo(GridQueryCellInfoEventArgs e)
        {
            GridQueryCellInfoEventHandler handler = QueryCellInfo;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Adds the styles a cell inherits before the table style.</summary>
        protected virtual void OnQueryBaseStyles(GridQueryBaseStylesEventArgs e)
        {
        }

        /// <summary>Gives the covered range of a cell: the one stored for it.</summary>
        protected virtual void OnQueryCoveredRange(GridQueryCoveredRangeEventArgs e)
        {
            if (!e.Handled)
            {
                e.Range = CoveredCells.GetCoveredCell(e.CellRowColumnIndex.RowIndex, e.CellRowColumnIndex.ColumnIndex);
            }
        }

        /// <summary>The styles a cell inherits: those the model adds, then the table style.</summary>
        internal IStyleInfo[] GetCellBaseStyles(int rowIndex, int columnIndex)
        {
            if (!AddsBaseStyles)
            {
                return new IStyleInfo[] { TableStyle };
            }
            GridQueryBaseStylesEventArgs e = new GridQueryBaseStylesEventArgs(new RowColumnIndex(rowIndex, columnIndex));
            OnQueryBaseStyles(e);
            e.BaseStyles.Add(TableStyle);
            return e.BaseStyles.ToArray();
        }

        /// <summary>True when a derived model adds base styles (the query is skipped otherwise).</summary>
        private bool AddsBaseStyles
        {
            get
            {
                if (!addsBaseStyles.HasValue)
                {
                    addsBaseStyles = GetType().GetMethod("OnQueryBaseStyles", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(GridModel);
                }
                return addsBaseStyles.Value;
            }
        }

        private bool? addsBaseStyles;

        /// <summary>Sizes the columns to their content (see Options.ColumnSizer).</summary>
        public GridColumnAutoSizer Sizer
        {
            get
            {
                if (sizer == null)
                {
                    sizer = CreateAutoSizer();
                }
                return sizer;
            }
        }

        private GridColumnAutoSizer sizer;

        protected virtual GridColumnAutoSizer CreateAutoSizer()
        {
            return new GridColumnAutoSizer(this);
        }

        /// <summary>Makes the sizer again when the sizing changed, and sizes the columns when asked.</summary>
        protected virtual void OnUpdateAutoSizer(bool applySizes, bool columnSizerChanged)
        {
            if (columnSizerChanged)
            {
                sizer = null;
            }
            if (applySizes)
            {
                Sizer.RefreshAll();
            }
        }

        /// <summary>Writes the model's XML to a file.</summary>
        public virtual void Serialize(string fileName)
        {
            File.WriteAllText(fileName, ToXml());
        }

        public virtual void SerializeToStream(TextWriter textWriter)
        {
            textWriter.Write(ToXml());
        }

        public virtual string SerializeAsString()
        {
            return ToXml();
        }

        /// <summary>Takes the cells, sizes and settings of the model saved in a file.</summary>
        public virtual void Deserialize(string fileName)
        {
            DeserializeFromString(File.ReadAllText(fileName));
        }

        public virtual void DeserializeFromStream(TextReader textReader)
        {
            DeserializeFromString(textReader.ReadToEnd());
        }

        public virtual void DeserializeFromString(string content)
        {
            Apply(FromXml(content));
        }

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
            InsertColumnsCore(index, count, null);
        }

        /// <summary>
        /// Inserts the columns; a derived model adds what it keeps per column (moveCellsState:
        /// what a move carries over, null for a plain insert).
        /// </summary>
        protected virtual void InsertColumnsCore(int index, int count, GridMoveCellsState moveCellsState)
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
            RemoveColumnsCore(index, count, null);
        }

        /// <summary>
        /// Removes the columns; a derived model drops what it keeps per column (moveCellsState:
        /// what a move carries over, null for a plain removal).
        /// </summary>
        protected virtual void RemoveColumnsCore(int index, int count, GridMoveCellsState moveCellsState)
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

        /// <summary>Asks the views to draw a cell again.</summary>
        public void InvalidateCell(RowColumnIndex cell)
        {
            InvalidateCell(GridRangeInfo.Cell(cell.RowIndex, cell.ColumnIndex));
        }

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

        /// <summary>
        /// Asks the views to draw every cell again; the flag (redraw at once) changes nothing here.
        /// </summary>
        public void InvalidateVisual(bool immediate)
        {
            InvalidateVisual();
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
            return Model.GetCellBaseStyles(RowIndex, ColumnIndex);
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
    /// Styles kept for cells until they are drawn again.
    /// </summary>
    public class GridVolatileCellStyles : Dictionary<RowColumnIndex, GridStyleInfo>
    {
        /// <summary>Forgets the style kept for a cell.</summary>
        public void Clear(RowColumnIndex cell)
        {
            Remove(cell);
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
