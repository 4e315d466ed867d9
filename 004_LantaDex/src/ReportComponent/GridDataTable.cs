using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.Linq;
using LantaDex.ReportComponent.Linq.Base;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The table a data grid model shows: what its source and settings hold (groups, nested tables,
    /// filters...), and the layout of its rows and columns kept in step with the view.
    /// </summary>
    public class GridDataTable
    {
        public GridDataTable(GridDataTableModel model)
        {
            Model = model;
        }

        public GridDataTableModel Model { get; private set; }

        private GridDataTableProperties Properties
        {
            get { return Model.TableProperties; }
        }

        #region What the table holds

        public bool HasNestedTables
        {
            get { return Properties.Relations.Any(r => r.RelationType == RelationType.MasterDetails); }
        }

        public bool HasDetailsView
        {
            get { return Properties.Relations.Any(r => r.RelationType == RelationType.DetailsView); }
        }

        public bool HasGroups
        {
            get { return Model.View != null && Model.View.GroupDescriptions.Count > 0; }
        }

        public bool HasIDataErrorInfo
        {
            get { return Model.View != null && Model.View.Records.Count > 0 && Model.View.Records[0].Data is IDataErrorInfo; }
        }

        public bool HasConditionalFormats
        {
            get { return Properties.ConditionalFormats.Count > 0; }
        }

        public bool HasUnboundColumns
        {
            get { return Properties.VisibleColumns.OfType<GridDataUnboundVisibleColumn>().Any(); }
        }

        public bool HasStackedHeaders
        {
            get { return Properties.StackedHeaderRows.Count > 0; }
        }

        public bool HasTableSummaries
        {
            get { return Properties.SummaryColumns.Count > 0; }
        }

        public bool HasExpressionColumns
        {
            get { return Properties.ExpressionFunc != null; }
        }

        public bool HasFilters
        {
            get { return Model.View != null && Model.View.FilterPredicates.Any(f => f.FilterValues != null && f.FilterValues.Count > 0); }
        }

        /// <summary>The groups of the view.</summary>
        public TopLevelGroup GroupModel
        {
            get { return Model.View != null ? Model.View.TopLevelGroup : null; }
        }

        #endregion What the table holds

        #region Unbound values

        /// <summary>The value handlers of QueryUnboundColumnValue give a record's unbound column.</summary>
        public object GetUnboundValue(object record, string columnName)
        {
            GridDataUnboundVisibleColumn column = Properties.VisibleColumns.OfType<GridDataUnboundVisibleColumn>().FirstOrDefault(c => c.MappingName == columnName);
            if (column == null || Model.View == null)
            {
                return null;
            }
            GridDataStyleInfo style = new GridDataStyleInfo();
            Model.RaiseQueryUnboundValue(RowColumnIndex.Empty, style, Model.View.Records.IndexOfRecord(record), column, false);
            return style.HasCellValue ? style.CellValue : null;
        }

        /// <summary>
        /// The value of an unbound column when no handler gave one: none, as the column holds no
        /// value of its own.
        /// </summary>
        public object GetUnboundValueForEvent(object data, GridDataUnboundVisibleColumn column)
        {
            return null;
        }

        #endregion Unbound values

        #region Layout

        /// <summary>Lays the rows out again from the view.</summary>
        public void Refresh()
        {
            int rows = Model.View == null ? 0 : HasGroups ? GroupModel.DisplayElements.Count : Model.View.Records.Count;
            Model.RowCount = GridDataTableModelHelper.ResolveStartIndexBasedOnPosition(Model) + rows + Model.FooterRows;
            Model.InvalidateCell(GridRangeInfo.Table());
        }

        /// <summary>The layout must be made again before the table is drawn.</summary>
        public void SetDirty()
        {
            Model.SetTableDirty();
        }

        /// <summary>Hides the columns of the hidden visible columns.</summary>
        public void RefreshHiddenColumns()
        {
            for (int i = 0; i < Properties.VisibleColumns.Count; i++)
            {
                int position = GridDataTableModelHelper.ResolveVisibleColumnIndexToPosition(Model, i);
                if (position < Model.ColumnCount)
                {
                    Model.ColumnWidths.SetHidden(position, position, Properties.VisibleColumns[i].IsHidden);
                }
            }
        }

        /// <summary>Freezes the columns before the first visible column.</summary>
        public void SetFrozenColumns()
        {
            Model.FrozenColumns = GridDataTableModelHelper.ResolveDefaultColumnOffset(Model);
        }

        /// <summary>The grid keeps no row elements of its own to hide: rows are drawn.</summary>
        public void HideAllUIRows()
        {
        }

        #endregion Layout

        #region Events

        public event EventHandler<GridDataSortColumnsChangingEventArgs> SortColumnsChanging;

        public event EventHandler<GridDataSortColumnsChangedEventArgs> SortColumnsChanged;

        public event EventHandler<GridDataRecordsSelectionChangedEventArgs> RecordsSelectionChanged;

        /// <summary>Asks the handlers; false when one cancels the change.</summary>
        public bool RaiseSortColumnsChanging(List<GridDataSortColumn> added, List<GridDataSortColumn> removed, NotifyCollectionChangedAction action)
        {
            GridDataSortColumnsChangingEventArgs args = new GridDataSortColumnsChangingEventArgs { AddedColumns = added, RemovedColumns = removed, Action = action };
            SortColumnsChanging?.Invoke(this, args);
            return !args.Handled;
        }

        public void RaiseSortColumnsChanged(List<GridDataSortColumn> added, List<GridDataSortColumn> removed, NotifyCollectionChangedAction action)
        {
            SortColumnsChanged?.Invoke(this, new GridDataSortColumnsChangedEventArgs { AddedColumns = added, RemovedColumns = removed, Action = action });
        }

        public void RaiseRecordsSelectionChanged(GridDataRecordsSelectionChangedEventArgs args)
        {
            RecordsSelectionChanged?.Invoke(this, args);
        }

        #endregion Events
    }

    /// <summary>
    /// Where the rows and columns of a data grid's parts lie: stacked headers and the caption row
    /// on top, then the records (or the group elements); the row header, nested-table, details
    /// and group indent columns on the left, then the visible columns.
    /// </summary>
    public static class GridDataTableModelHelper
    {
        /// <summary>The row of the first record.</summary>
        public static int ResolveStartIndexBasedOnPosition(GridDataTableModel model)
        {
            return model.TableProperties.StackedHeaderRows.Count + 1 + (model.TableProperties.ShowFilterBar ? 1 : 0);
        }

        /// <summary>The row of the add-new row: none, the table shows no add-new row.</summary>
        public static int ResolveAddNewPositionInGrid(GridDataTableModel model)
        {
            return -1;
        }

        /// <summary>The column of the first visible column.</summary>
        public static int ResolveDefaultColumnOffset(GridDataTableModel model)
        {
            GridDataTableProperties properties = model.TableProperties;
            int offset = properties.ShowRowHeader ? 1 : 0;
            offset += model.Table.HasNestedTables ? 1 : 0;
            offset += model.Table.HasDetailsView ? 1 : 0;
            if (model.Table.HasGroups && properties.ShowGroupCaptionPlusMinus)
            {
                offset += model.Table.GroupModel.GetMaxLevel();
            }
            return offset;
        }

        /// <summary>The visible column shown in a grid column (-1: none).</summary>
        public static int ResolvePositionToVisibleColumnIndex(GridDataTableModel model, int columnIndex)
        {
            int index = columnIndex - ResolveDefaultColumnOffset(model);
            return index >= 0 ? index : -1;
        }

        public static int ResolveVisibleColumnIndexToPosition(GridDataTableModel model, int visibleColumnIndex)
        {
            return visibleColumnIndex + ResolveDefaultColumnOffset(model);
        }

        /// <summary>The record shown in a grid row (-1: none).</summary>
        public static int ResolveIndexToRecordPosition(GridDataTableModel model, int rowIndex)
        {
            int position = rowIndex - ResolveStartIndexBasedOnPosition(model);
            return model.View != null && position >= 0 && position < model.View.Records.Count ? position : -1;
        }

        /// <summary>The grid row of a record (-1: none).</summary>
        public static int ResolvePositionToIndex(GridDataTableModel model, int position)
        {
            return position < 0 ? -1 : position + ResolveStartIndexBasedOnPosition(model);
        }

        /// <summary>The group element shown in a grid row (-1: none).</summary>
        public static int ResolveIndexToGroupPosition(GridDataTableModel model, int rowIndex)
        {
            int position = rowIndex - ResolveStartIndexBasedOnPosition(model);
            return model.Table.GroupModel != null && position >= 0 && position < model.Table.GroupModel.DisplayElements.Count ? position : -1;
        }

        /// <summary>The grid row of a record of the view when the records are grouped (-1: none).</summary>
        public static int ResolveGroupRecordPositionToIndex(GridDataTableModel model, int recordIndex)
        {
            if (model.View == null || recordIndex < 0 || recordIndex >= model.View.Records.Count)
            {
                return -1;
            }
            return ResolvePositionToIndex(model, model.Table.GroupModel.DisplayElements.IndexOf(model.View.Records[recordIndex]));
        }

        /// <summary>The visible index of the first column under a stacked header.</summary>
        public static int ResolveStartIndexOfStackedHeaderColumn(GridDataTableModel model, GridDataStackedHeaderRow row, GridDataStackedHeaderColumn header, int columnIndex)
        {
            List<int> indexes = ChildIndexes(model, header);
            return indexes.Count > 0 ? indexes.Min() : ResolvePositionToVisibleColumnIndex(model, columnIndex);
        }

        /// <summary>The visible index after the last column under a stacked header.</summary>
        public static int ResolveEndIndexOfStackedHeaderColumn(GridDataTableModel model, GridDataStackedHeaderRow row, GridDataStackedHeaderColumn header)
        {
            List<int> indexes = ChildIndexes(model, header);
            return indexes.Count > 0 ? indexes.Max() + 1 : 0;
        }

        private static List<int> ChildIndexes(GridDataTableModel model, GridDataStackedHeaderColumn header)
        {
            return header.ChildColumns.Split(',').Select(n => model.TableProperties.VisibleColumns.IndexOf(model.TableProperties.VisibleColumns[n.Trim()])).Where(i => i >= 0).ToList();
        }
    }

    /// <summary>
    /// A record of a data grid: its data, errors, and the child tables of its relations.
    /// </summary>
    public class GridDataRecord : RecordEntry
    {
        public GridDataRecord(object data, GridDataTable table)
            : base(data)
        {
            Table = table;
            ErrorList = new Dictionary<string, GridDataErrorInfo>();
            ChildModels = new Dictionary<int, GridDataChildTableModel>();
        }

        public GridDataTable Table { get; private set; }

        /// <summary>The errors of the record's columns, by column name.</summary>
        public Dictionary<string, GridDataErrorInfo> ErrorList { get; private set; }

        public bool HasErrors
        {
            get { return ErrorList.Count > 0; }
        }

        public bool IsDetailsViewExpanded { get; set; }

        /// <summary>The child tables, by relation.</summary>
        public Dictionary<string, NestedRecordEntry> ChildViews { get; set; }

        /// <summary>The models of the child tables, by relation number.</summary>
        public Dictionary<int, GridDataChildTableModel> ChildModels { get; private set; }

        /// <summary>The child records through a relation (a DataRelation name or a property).</summary>
        public IEnumerable GetChildSource(string relationalColumn, bool isLegacyDataTable, ICollectionViewAdv parentView)
        {
            if (isLegacyDataTable)
            {
                DataRowView row = Data as DataRowView;
                return row != null ? row.CreateChildView(relationalColumn) : null;
            }
            CollectionViewAdv view = parentView as CollectionViewAdv;
            object value = view != null ? view.GetValue(Data, relationalColumn) : TypeDescriptor.GetProperties(Data)[relationalColumn]?.GetValue(Data);
            return value as IEnumerable;
        }

        /// <summary>Keeps the view of the child records of a relation.</summary>
        public void PopulateChildView(ICollectionViewAdv view, int relationNumber, string relationalColumn)
        {
            if (ChildViews == null)
            {
                ChildViews = new Dictionary<string, NestedRecordEntry>();
            }
            ChildViews[relationalColumn] = new NestedRecordEntry(view, relationalColumn) { Level = relationNumber };
        }
    }

    /// <summary>
    /// The error of a record's column and the value shown for it.
    /// </summary>
    public class GridDataErrorInfo
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// The model of a child table shown under a record.
    /// </summary>
    public class GridDataChildTableModel : GridDataTableModel
    {
        public GridDataChildTableModel(GridDataRelation relation)
        {
            Relation = relation;
        }

        public GridDataRelation Relation { get; private set; }

        public GridDataRecord ParentRecord { get; set; }

        public GridDataTable ParentTable
        {
            get { return ParentRecord != null ? ParentRecord.Table : null; }
        }
    }

    /// <summary>
    /// The kinds of relation a data grid shows.
    /// </summary>
    public enum RelationType
    {
        /// <summary>The child records as a nested table.</summary>
        MasterDetails,
        /// <summary>The child records in a details view.</summary>
        DetailsView
    }

    /// <summary>
    /// A relation to child records: the property or DataRelation they come through and the settings
    /// of their table.
    /// </summary>
    public class GridDataRelation
    {
        public GridDataRelation()
        {
            TableProperties = new GridDataTableProperties();
        }

        public RelationType RelationType { get; set; }

        public string RelationalColumn { get; set; }

        public GridDataTableProperties TableProperties { get; set; }
    }

    /// <summary>
    /// What moves with columns moved in a data grid: the record and column at the current cell.
    /// </summary>
    public class GridDataMoveCellsState : GridMoveCellsState
    {
        public GridDataMoveCellsState()
        {
            CurrentRecordMoveState = new GridDataCurrentRecordMoveState();
        }

        public GridDataCurrentRecordMoveState CurrentRecordMoveState { get; private set; }
    }

    /// <summary>
    /// The visible column carried by a column move.
    /// </summary>
    public class GridDataCurrentRecordMoveState
    {
        public GridDataVisibleColumn Column { get; set; }
    }

    /// <summary>
    /// Keeps the data grid's current cell on the current record of its view.
    /// </summary>
    public class GridDataCurrencyManager
    {
        private readonly GridDataTableModel model;

        public GridDataCurrencyManager(GridDataTableModel model)
        {
            this.model = model;
        }

        /// <summary>The current cell of the grid showing the model.</summary>
        public GridCurrentCell CurrentCell
        {
            get { return model.Grid != null ? model.Grid.CurrentCell : null; }
        }

        /// <summary>The row of the current cell.</summary>
        public int CurrentRowIndex
        {
            get { return CurrentCell != null ? CurrentCell.RowIndex : -1; }
        }

        public bool IsInAddNewRow
        {
            get { return CurrentRowIndex >= 0 && CurrentRowIndex == GridDataTableModelHelper.ResolveAddNewPositionInGrid(model); }
        }

        public bool IsInFilterBarRow
        {
            get { return model.TableProperties.ShowFilterBar && CurrentRowIndex == GridDataTableModelHelper.ResolveStartIndexBasedOnPosition(model) - 1; }
        }

        /// <summary>True while a record is deleted.</summary>
        public bool IsInDelete { get; set; }

        /// <summary>True while the current cell is left.</summary>
        public bool IsInDeactivate { get; set; }

        /// <summary>True while an edit is ended.</summary>
        public bool IsInEndEdit { get; set; }

        /// <summary>The current record changed.</summary>
        public event EventHandler<GridDataCurrentRecordSelectionChangedEventArgs> CurrentRecordSelectionChanged;

        /// <summary>Moves the current cell to the row of a record.</summary>
        public void MoveTo(int position)
        {
            int row = model.Table.HasGroups ? GridDataTableModelHelper.ResolveGroupRecordPositionToIndex(model, position) : GridDataTableModelHelper.ResolvePositionToIndex(model, position);
            if (row >= 0 && CurrentCell != null)
            {
                CurrentCell.MoveTo(row, Math.Max(CurrentCell.ColumnIndex, GridDataTableModelHelper.ResolveDefaultColumnOffset(model)));
            }
            CurrentRecordSelectionChanged?.Invoke(this, new GridDataCurrentRecordSelectionChangedEventArgs { NewIndex = position });
        }

        /// <summary>Leaves the current cell.</summary>
        public void Reset()
        {
            if (CurrentCell != null && CurrentCell.HasCurrentCell)
            {
                CurrentCell.MoveTo(-1, -1);
            }
        }

        /// <summary>Forgets the states of a record change in progress.</summary>
        public void ResetCache()
        {
            IsInDelete = false;
            IsInDeactivate = false;
            IsInEndEdit = false;
        }
    }

    /// <summary>
    /// The commands of the data grid's context menus.
    /// </summary>
    public static class ContextMenuCommands
    {
        public static readonly System.Windows.Input.RoutedUICommand SortAscending = new System.Windows.Input.RoutedUICommand("Sort Ascending", "SortAscending", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand SortDescending = new System.Windows.Input.RoutedUICommand("Sort Descending", "SortDescending", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand ClearSort = new System.Windows.Input.RoutedUICommand("Clear Sort", "ClearSort", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand ClearFilter = new System.Windows.Input.RoutedUICommand("Clear Filter", "ClearFilter", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand HideColumn = new System.Windows.Input.RoutedUICommand("Hide Column", "HideColumn", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand GroupBy = new System.Windows.Input.RoutedUICommand("GroupBy Column", "GroupBy", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand HideGroupDropArea = new System.Windows.Input.RoutedUICommand("GroupDropArea", "HideGroupDropArea", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand BestFit = new System.Windows.Input.RoutedUICommand("Best Fit", "BestFit", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand Delete = new System.Windows.Input.RoutedUICommand("Delete", "Delete", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand ExpandGroup = new System.Windows.Input.RoutedUICommand("Expand", "ExpandGroup", typeof(ContextMenuCommands));
        public static readonly System.Windows.Input.RoutedUICommand CollapseGroup = new System.Windows.Input.RoutedUICommand("Collapse", "CollapseGroup", typeof(ContextMenuCommands));
    }
}
