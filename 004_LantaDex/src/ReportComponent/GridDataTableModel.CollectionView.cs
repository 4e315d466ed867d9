/*
 * Wraps a source collection in a grid collection view and keeps that view in step with the grid's
 * sorting, selection and current cell. DataTable and DataView sources get
 * GridDataTableCollectionViewWrapper, and every other enumerable gets
 * GridDataQueryableCollectionViewWrapper. Both wrappers build each record through a factory that
 * also creates child table models and views for the configured relations, and that work runs on
 * the grid's dispatcher thread. Header-click sorting edits TableProperties.SortColumns between
 * View.BeginInit and View.EndInit, then UpdateSelectedRanges maps the control's selected items
 * back to grid ranges. The flags InCurrencyManager and InCollectionViewCurrency stop the
 * grid-to-view and view-to-grid currency handlers from triggering each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.ReportComponent.DataBinding;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.Linq;
using LantaDex.ReportComponent.Linq.Base;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Defines a model for the GridDataControl.
    /// </summary>
    public partial class GridDataTableModel : LantaDex.ReportComponent.GridControl.GridModel, ISupportInitialize
    {
        #region public
        #region NonOverridenMethods
        /// <summary>
        /// Creates a <see cref="LantaDex.ReportComponent.Interfaces.ICollectionViewAdv" /> based on the source and is added as a resource to the grid.
        /// </summary>
        /// <param name="source">The source collection.</param>
        /// <returns>Returns the view created from the given collection.</returns>
        public virtual LantaDex.ReportComponent.Interfaces.ICollectionViewAdv CreateCollectionViewAdv(System.Collections.IEnumerable source)
        {
            // This stays null only when source is null, because both branches below assign a new
            // wrapper; the method then falls back to GetDefaultView.
            ICollectionViewAdv collectionViewAdv = null;
            // The source-to-view map is created on first use and reused by every later call on
            // this model.
            if (sourceListsKey == null)
            {
                sourceListsKey = new Dictionary<System.Collections.IEnumerable, ICollectionViewAdv>();
            }

            if (source != null)
            {
                // The choice of wrapper depends on the argument itself, not on the model's
                // SourceList, so child sources passed in from the nested-collection methods are
                // classified on their own.
                if (!CheckIsLegacyDataTable(source))
                {
                    // The lambda is the record factory that the wrapper calls with a raw item and
                    // its parent view. It wraps the item in a GridDataRecord for gridDataTable and
                    // fills that record's child views.
                    collectionViewAdv = new GridDataQueryableCollectionViewWrapper(source, this,
                        (rec, parentView) =>
                        {
                            var record = new GridDataRecord(rec, gridDataTable);
                            // Off the grid's thread, Dispatcher.Invoke blocks until the nested
                            // collections are built, so the record this returns already has its
                            // child views.
                            if (grid != null
                                && grid.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                            {
                                grid.Dispatcher.Invoke(new  System.Action(() =>{
                                    CreateNestedCollection(record, parentView);
                                }));

                                return record;
                            }
                            // A child table model checks the parent table's grid dispatcher as
                            // well, so nested views are still built on that UI thread.
                            if (this is GridDataChildTableModel)
                            {
                                GridDataChildTableModel childModel = this as GridDataChildTableModel;
                                if (childModel.ParentRecord != null && childModel.ParentRecord.Table != null && childModel.ParentRecord.Table.Model.grid != null
                                    && childModel.ParentTable.Model.Grid.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                                {
                                    childModel.ParentTable.Model.Grid.Dispatcher.Invoke(new System.Action(() =>
                                    {
                                        CreateNestedCollection(record, parentView);
                                    }));
                                    return record;
                                }
                            }
                            
                            // On the UI thread, or when there is no grid, the nested collections
                            // are built inline before the record is handed back.
                            CreateNestedCollection(record, parentView);

                            return record;
                        }
                        );
                    (collectionViewAdv as GridDataQueryableCollectionViewWrapper).UsePLINQ = TableProperties.UsePLINQ;
                    (collectionViewAdv as GridDataQueryableCollectionViewWrapper).InternalSetSourceType(TableProperties.SourceType);
                    (collectionViewAdv as GridDataQueryableCollectionViewWrapper).NotifyComplexPropertyChanges = TableProperties.NotifyComplexPropertyChanges;
                }
                else
                {
                    collectionViewAdv = new GridDataTableCollectionViewWrapper(source, this,
                        (rec, parentView) =>
                        {
                            // This factory works like the one in the queryable branch, but it
                            // builds child views through CreateDataTableNestedCollection, which
                            // also assigns a DispatchOwner.
                            var record = new GridDataRecord(rec, gridDataTable);
                            if (grid != null
                                && grid.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                            {
                                grid.Dispatcher.Invoke(new System.Action(() => {

                                    CreateDataTableNestedCollection(record, parentView);
                                }));
                                return record;
                            }
                            if (this is GridDataChildTableModel)
                            {
                                GridDataChildTableModel childModel = this as GridDataChildTableModel;
                                if (childModel.ParentRecord != null && childModel.ParentRecord.Table != null && childModel.ParentRecord.Table.Model.grid != null
                                    && childModel.ParentTable.Model.Grid.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                                {
                                    // Invoke runs the work on the parent grid's dispatcher and
                                    // waits, so this record is returned after its child views
                                    // are filled, as in the grid branch above.
                                    childModel.ParentTable.Model.Grid.Dispatcher.Invoke(new System.Action(() => {

                                        CreateDataTableNestedCollection(record, parentView);
                                    }));
                                    return record;
                                }
                            }
                            CreateDataTableNestedCollection(record, parentView);

                            return record;
                        }
                        );
                    (collectionViewAdv as GridDataTableCollectionViewWrapper).InternalSetSourceType(TableProperties.SourceType);
                    (collectionViewAdv as GridDataTableCollectionViewWrapper).NotifyComplexPropertyChanges = TableProperties.NotifyComplexPropertyChanges;
                }

                // Before the caption summary row is handed to the view, table-level summary
                // columns are merged into it. The Contains check keeps repeated calls from adding
                // the same column twice.
                if (TableProperties.CaptionSummaryRow != null)
                {
                    if (TableProperties.SummaryColumns != null && TableProperties.SummaryColumns.Count > 0)
                    {
                        foreach (var item in TableProperties.SummaryColumns)
                        {
                            if (!TableProperties.CaptionSummaryRow.SummaryColumns.Contains(item))
                                TableProperties.CaptionSummaryRow.SummaryColumns.Add(item);
                        }
                    }
                    collectionViewAdv.CaptionSummaryRow = TableProperties.CaptionSummaryRow;
                }
            }

            // Only the first view created for a given source is recorded. A later call with the
            // same source still returns a new view, but the stored entry is left as it was.
            if (sourceListsKey != null && !sourceListsKey.ContainsKey(source))
                sourceListsKey.Add(source, collectionViewAdv);

            // This is reached only when source was null.
            if (collectionViewAdv == null)
                return GetDefaultView(source);

            return collectionViewAdv;
        }

        /// <summary>
        /// Runs only when OneTimePopulateRelations is set and at least one relation exists. For
        /// each relation in order, it builds a child model from the relation's TableProperties and
        /// fetches the record's child source through the relational column. It then wraps that
        /// source with the child model's CreateCollectionViewAdv, which repeats this process for
        /// grandchildren, and registers the view and model on the record.
        /// </summary>
        private void CreateNestedCollection(object record, LantaDex.ReportComponent.Interfaces.ICollectionViewAdv parentView)
        {
            if (TableProperties.OneTimePopulateRelations && TableProperties.Relations.Count > 0)
            {
                // i numbers relations from 1: PopulateChildView receives i, and ChildModels is
                // keyed by i - 1. For relations A and B, A gets i = 1 and key 0, and B gets i = 2
                // and key 1.
                int i = 0;
                foreach (var item in TableProperties.Relations)
                {
                    i++;
                    GridDataRecord dataRecord = record as GridDataRecord;
                    // ChildViews is replaced on the first relation only, so any child views the
                    // record held before are discarded and the rest of the loop adds to the new
                    // dictionary.
                    if (i == 1)
                        dataRecord.ChildViews = new Dictionary<string, NestedRecordEntry>();
                    GridDataChildTableModel model = new GridDataChildTableModel(item);
                    model.ParentRecord = dataRecord;
                    model.TableProperties = new GridDataTableProperties();
                    // InitializeFrom runs with events suspended, so copying the relation's
                    // settings raises no change notifications on the new properties object.
                    model.TableProperties.SuspendEvents();
                    model.TableProperties.InitializeFrom(item.TableProperties);
                    model.TableProperties.ResumeEvents();

                    // The child table takes the parent's flow direction, so nested tables lay out
                    // in the same direction as their parent.
                    model.TableStyle.FlowDirection = this.TableStyle.FlowDirection;

                    var list = dataRecord.GetChildSource(item.RelationalColumn, this.IsLegacyDataTable,parentView);
                    // A relation with no child source gets no view or model, and its key is
                    // skipped. If the first relation's source is null and the second's is not,
                    // ChildModels holds only key 1.
                    if (list != null)
                    {

                        // The child model's own CreateCollectionViewAdv is used, so the child view
                        // gets the child's TableProperties (PLINQ, source type, caption summary)
                        // and its own source-to-view map.
                        var collection = model.CreateCollectionViewAdv(list);
                        dataRecord.PopulateChildView(collection, i, item.RelationalColumn);
                        model.View = collection;
                        model.TableProperties.VisualStyle = this.TableProperties.VisualStyle;
                        dataRecord.ChildModels.Add(i - 1, model);
                    }
                }
            }
        }
        /// <summary>
        /// Does the same per-relation work as CreateNestedCollection for DataTable and DataView
        /// sources. It also gives each child view this grid's dispatcher as its DispatchOwner.
        /// </summary>
        private void CreateDataTableNestedCollection(object record, LantaDex.ReportComponent.Interfaces.ICollectionViewAdv parentView)
        {
            if (TableProperties.OneTimePopulateRelations && TableProperties.Relations.Count > 0)
            {
                int i = 0;
                foreach (var item in TableProperties.Relations)
                {
                    i++;
                    GridDataRecord dataRecord = record as GridDataRecord;
                    if (i == 1)
                        dataRecord.ChildViews = new Dictionary<string, NestedRecordEntry>();
                    GridDataChildTableModel model = new GridDataChildTableModel(item);
                    model.ParentRecord = dataRecord;
                    model.TableProperties = new GridDataTableProperties();
                    model.TableProperties.SuspendEvents();
                    model.TableProperties.InitializeFrom(item.TableProperties);
                    model.TableProperties.ResumeEvents();

                    // IsLegacyDataTable tells GetChildSource whether this model's own SourceList
                    // is a DataTable or DataView; the parent view is passed along with it.
                    var list = dataRecord.GetChildSource(item.RelationalColumn, this.IsLegacyDataTable, parentView);
                    // A relation with no child source gets no child view or model, as above.
                    if (list == null)
                        continue;
                    var collection = model.CreateCollectionViewAdv(list);

                    // When this model's view is a CollectionViewAdv, the child view's
                    // DispatchOwner is set to this grid's dispatcher, or to null if there is no
                    // grid.
                    if (this.View is CollectionViewAdv)
                    {
                        (collection as CollectionViewAdv).DispatchOwner = this.Grid != null ? this.Grid.Dispatcher : null;
                    }
                    
                    dataRecord.PopulateChildView(collection, i, item.RelationalColumn);
                    model.View = collection;
                    model.TableProperties.VisualStyle = this.TableProperties.VisualStyle;
                    dataRecord.ChildModels.Add(i - 1, model);
                }
            }
        }

        /// <summary>
        /// Returns true only for System.Data.DataTable or DataView instances. Every other
        /// enumerable, including a null reference, returns false.
        /// </summary>
        internal bool CheckIsLegacyDataTable(System.Collections.IEnumerable source)
        {
            return source is System.Data.DataTable || source is System.Data.DataView;
        }

        /// <summary>
        /// Unlike CheckIsLegacyDataTable, this tests the model's current SourceList rather than an
        /// argument.
        /// </summary>
        internal bool IsLegacyDataTable
        {
            get
            {
                if (SourceList is System.Data.DataView || SourceList is System.Data.DataTable)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Marks the table as dirty.
        /// </summary>
        public void SetTableDirty()
        {
            // WireSourceList calls this just before EnsureInitialized when a whole-grid refresh is
            // requested.
            IsInitialized = false;
        }

        /// <summary>
        /// SortColumnMethod sets this to the sorted column's index in VisibleColumns, which is -1
        /// if the column is not there.
        /// </summary>
        internal int SortColumnVisibleIndexPosition
        {
            get { return _sortColumnVisibleIndexPosition; }
            set { _sortColumnVisibleIndexPosition = value; }
        }

        /// <summary>
        /// Sorts the specified column.
        /// </summary>
        /// <param name="column">The column in TableView to sort.</param>
        protected virtual void SortColumnMethod(GridDataVisibleColumn column)
        {
            // A pending item edit is cancelled, not committed, before any sort work starts.
            if (View.IsEditingItem)
                View.CancelEdit();

            // Nothing happens for an empty source, a null column, or a column with AllowSort
            // false; the pending edit has already been cancelled by then.
            if (SourceListCount > 0
                && column != null && column.AllowSort)
            {
                this.Grid.Focus();

                SortColumnVisibleIndexPosition = TableProperties.VisibleColumns.IndexOf(column);

                // Row-height updates stay suspended and UI rows stay hidden for the whole sort.
                // IsInSort stays true until after UpdateSelectedRanges, and
                // OnCurrentRecordSelectionChanged ignores grid currency changes while it is set.
                LineSizeCollection lc = this.RowHeights as LineSizeCollection;
                lc.SuspendUpdates();
                IsInSort = true;
                Table.HideAllUIRows();

                // Pairs with View.EndInit after the sort columns are updated, so every SortColumns
                // change below happens inside one BeginInit/EndInit bracket.
                View.BeginInit();
                
                // SortMemberPath wins over MappingName when set, and this name is what gets
                // matched against each existing sort column's ColumnName.
                string sortColumName = column.SortMemberPath ?? column.MappingName;
                // Modifiers must equal exactly Control or exactly Shift, so pressing Ctrl and
                // Shift together counts as a plain click.
                bool isKeyModifierPressed = Keyboard.Modifiers.Equals(ModifierKeys.Control) |
                    Keyboard.Modifiers.Equals(ModifierKeys.Shift);

                // Multi-column mode applies only when a sort already exists and a modifier is
                // held; the click then changes only this column's entry and keeps the others.
                if (TableProperties.SortColumns.Count >= 1 && isKeyModifierPressed)
                {
                    GridDataSortColumn sortedColumn = TableProperties.SortColumns.Where((s) => s.ColumnName == sortColumName).FirstOrDefault();

                    // An unsorted column is appended as ascending. As with every change in this
                    // method, the list is edited only if RaiseSortColumnsChanging returns true,
                    // and RaiseSortColumnsChanged is raised after the edit.
                    if (sortedColumn == null)
                    {
                        GridDataSortColumn newSortColumn = new GridDataSortColumn
                        {
                            ColumnName = sortColumName,
                            SortDirection = ListSortDirection.Ascending
                        };

                        if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn> { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add))
                        {
                            TableProperties.SortColumns.Add(newSortColumn);
                            Table.RaiseSortColumnsChanged(new List<GridDataSortColumn> { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add);
                        }
                    }
                    else if (sortedColumn.SortDirection == ListSortDirection.Descending
                        && TableProperties.EnableTriStateSorting)
                    {
                        // With tri-state sorting on, a click on a descending column removes it
                        // from the sort. Without tri-state sorting, the next branch flips it back
                        // to ascending.
                        var removeCol = TableProperties.SortColumns.Where((s) => s.ColumnName == sortedColumn.ColumnName).FirstOrDefault();
                        if (removeCol != null)
                        {
                            if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>(), new List<GridDataSortColumn> { removeCol }, NotifyCollectionChangedAction.Remove))
                            {
                                TableProperties.SortColumns.Remove(removeCol);
                                Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>(), new List<GridDataSortColumn> { removeCol }, NotifyCollectionChangedAction.Remove);
                            }
                        }
                    }
                    else
                    {
                        // The direction is flipped on the object before the Changing event runs.
                        // Remove then Add moves the column to the end of the list: [A asc, B asc]
                        // with Ctrl-click on A becomes [B asc, A desc].
                        sortedColumn.SortDirection = sortedColumn.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                        if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>() { sortedColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Replace))
                        {
                            TableProperties.SortColumns.Remove(sortedColumn);
                            TableProperties.SortColumns.Add(sortedColumn);
                            Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>() { sortedColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Replace);
                        }
                    }
                    
                }
                else
                {
                    // A plain click, or the first sort, switches to single-column mode, where
                    // other columns' sorts may be dropped.
                    var currentSortColumn = TableProperties.SortColumns.Where(s => s.ColumnName == sortColumName).FirstOrDefault();

                    if (TableProperties.SortColumns.Count > 0
                        && currentSortColumn != null
                        && currentSortColumn.ColumnName == sortColumName)
                    {
                        // Tri-state on a descending column: without grouping, every sort column is
                        // cleared. With grouping, only this column is removed, so the other sort
                        // columns stay.
                        if (currentSortColumn.SortDirection == ListSortDirection.Descending
                            && TableProperties.EnableTriStateSorting)
                        {
                            if (!Table.HasGroups)
                            {
                                var removeColumns = TableProperties.SortColumns.ToList();
                                if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>(), removeColumns, NotifyCollectionChangedAction.Remove))
                                {
                                    TableProperties.SortColumns.Clear();
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>(), removeColumns, NotifyCollectionChangedAction.Remove);
                                }
                            }
                            else
                            {
                                var removeCol = TableProperties.SortColumns.Where((s) => s.ColumnName == currentSortColumn.ColumnName).FirstOrDefault();
                                if (removeCol != null)
                                {
                                    if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>(), new List<GridDataSortColumn> { removeCol }, NotifyCollectionChangedAction.Remove))
                                    {
                                        TableProperties.SortColumns.Remove(removeCol);
                                        Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>(), new List<GridDataSortColumn> { removeCol }, NotifyCollectionChangedAction.Remove);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Toggles the direction. Without grouping this column becomes the only
                            // sort: [A asc, B desc] with a click on B gives removeColumns = [A]
                            // and SortColumns = [B asc].
                            currentSortColumn.SortDirection = currentSortColumn.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;

                            if (!Table.HasGroups)
                            {
                                var removeColumns = TableProperties.SortColumns.ToList();
                                if (removeColumns.Contains(currentSortColumn))
                                {
                                    removeColumns.Remove(currentSortColumn);
                                }
                                if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn> { currentSortColumn }, removeColumns, NotifyCollectionChangedAction.Replace))
                                {
                                    TableProperties.SortColumns.Clear();
                                    TableProperties.SortColumns.Add(currentSortColumn);
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn> { currentSortColumn }, removeColumns, NotifyCollectionChangedAction.Replace);
                                }

                            }
                            else
                            {
                                // With grouping, only this column's entry is moved to the end with
                                // its new direction, and the remaining sort columns are kept.
                                var removeCol = TableProperties.SortColumns.Where((s) => s.ColumnName == currentSortColumn.ColumnName).FirstOrDefault();

                                if (removeCol != null)
                                {
                                    if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn> { currentSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Replace))
                                    {
                                        TableProperties.SortColumns.Remove(removeCol);
                                        TableProperties.SortColumns.Add(currentSortColumn);
                                        Table.RaiseSortColumnsChanged(new List<GridDataSortColumn> { currentSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Replace);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A column not yet sorted always starts ascending in single-column mode.
                        GridDataSortColumn newSortColumn = new GridDataSortColumn
                        {
                            ColumnName = sortColumName,
                            SortDirection = ListSortDirection.Ascending
                        };

                        // Without grouping, the new column replaces every existing sort, or is
                        // simply added when there is none.
                        if (!Table.HasGroups)
                        {
                            if (TableProperties.SortColumns.Count > 0)
                            {
                                var removeColumns = TableProperties.SortColumns.ToList();
                                if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>() { newSortColumn }, removeColumns, NotifyCollectionChangedAction.Add))
                                {
                                    TableProperties.SortColumns.Clear();
                                    TableProperties.SortColumns.Add(newSortColumn);
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>() { newSortColumn }, removeColumns, NotifyCollectionChangedAction.Add);
                                }
                            }
                            else
                            {
                                if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>() { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add))
                                {
                                    TableProperties.SortColumns.Add(newSortColumn);
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>() { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add);
                                }
                            }
                        }
                        else
                        {
                            // With grouping, only sort columns that match no grouped column are
                            // removed before the new one is appended. With a group on Region,
                            // [Region asc, Name asc] plus a click on Price becomes [Region asc,
                            // Price asc].
                            var sortColumnClone = new List<GridDataSortColumn>();
                            GetSortColumnsNotInGroup().ForEach(g => sortColumnClone.Add(g));

                            if(sortColumnClone != null)
                            {
                                if(Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>() { newSortColumn }, sortColumnClone, NotifyCollectionChangedAction.Add))
                                {
                                    foreach (var item in sortColumnClone)
                                        TableProperties.SortColumns.Remove(item);
                                    TableProperties.SortColumns.Add(newSortColumn);
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>() { newSortColumn }, sortColumnClone, NotifyCollectionChangedAction.Add);
                                }
                            }
                            else
                            {
                                if (Table.RaiseSortColumnsChanging(new List<GridDataSortColumn>() { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add))
                                {
                                    TableProperties.SortColumns.Add(newSortColumn);
                                    Table.RaiseSortColumnsChanged(new List<GridDataSortColumn>() { newSortColumn }, new List<GridDataSortColumn>(), NotifyCollectionChangedAction.Add);
                                }
                            }
                        }
                    }
                }               
                    
                // After the sort columns change, a pending add-new is cancelled before EndInit,
                // and selection is remapped before IsInSort is cleared.
                isSortingApplied = true;
                if (View.IsAddingNew)
                    View.CancelNew();
                View.EndInit();
                UpdateSelectedRanges();
                IsInSort = false;

                // When more columns are frozen than header columns, the whole header row is
                // invalidated. Otherwise row 0 is converted to a cell span for this model and
                // invalidated with the flag set.
                if (FrozenColumns - HeaderColumns > 0)
                {
                    grid.InvalidateCell(LantaDex.ReportComponent.GridControl.GridRangeInfo.Row(0));
                }
                else
                {
                    this.Grid.InvalidateCell(LantaDex.ReportComponent.GridControl.GridRangeInfo.Row(0).ToCellSpan(this), true);
                }
                // Matches the SuspendUpdates call made before the sort began.
                lc.ResumeUpdates();
            }
        }

        /// <summary>
        /// Updates the current selected items after sorting or filter is applied.
        /// </summary>
        public virtual void UpdateSelectedRanges()
        {
            // The owning GridDataControl's SelectedItems are the source this method reads, and it
            // also removes items from them.
            GridDataControl dataControl = this.Grid.FindParentElementOfType<GridDataControl>();
            // During a sort with list-box selection off and column or any selection allowed, the
            // existing ranges are left as they are.
            if (IsInSort &&
                Options.ListBoxSelectionMode == GridSelectionMode.None
                && (Options.AllowSelection == GridSelectionFlags.Column
                || Options.AllowSelection == GridSelectionFlags.Any))
            {
                return;
            }

            // Ranges are rebuilt from scratch. selectedItems is never filled, so the raised event
            // reports only items that were dropped.
            SelectedRanges.Clear();
            var unselectedItems = new List<object>();
            var selectedItems = new List<object>();

            // With nested tables and nothing selected, the record under the current cell (row 0
            // excluded) is added, so the current row is reselected below.
            if (dataControl.Model.Table.HasNestedTables)
            {
                if (dataControl.SelectedItems.Count == 0 && dataControl.Model != null && dataControl.Model.Grid != null
                    && dataControl.Model.Grid.CurrentCell != null && dataControl.Model.Grid.CurrentCell.HasCurrentCell
                    && dataControl.Model.Grid.CurrentCell.RowIndex != 0)
                {
                    int recIndex = GridDataTableModelHelper.ResolveIndexToRecordPosition(this, dataControl.Model.Grid.CurrentCell.RowIndex);
                    if (recIndex != -1)
                    {
                        var record = View.Records[recIndex];
                        dataControl.SelectedItems.Add(record.Data);
                    }
                }
            }

            // Each selected item's position (in Records, or in the top-level group when grouped)
            // is converted to a grid row index. Items missing from the view or with no row are
            // collected and removed after the loop, because SelectedItems is being enumerated
            // here.
            foreach (var item in dataControl.SelectedItems)
            {
                if (View.Contains(item))
                {
                    int index = -1;
                    int position = -1;
                    if (!Table.HasGroups)
                    {
                        position = View.Records.IndexOfRecord(item);
                        index = GridDataTableModelHelper.ResolvePositionToIndex(this, position);
                    }
                    else
                    {
                        position = View.TopLevelGroup.IndexOf(item);
                        index = GridDataTableModelHelper.ResolvePositionToIndex(this, position);
                    }

                    if (index > -1)
                    {
                        GridRangeInfo info = null;
                        // Cell selection gives a range covering just the current column's cell in
                        // that row. Any other mode selects the whole row.
                        if (Options.ListBoxSelectionMode == GridSelectionMode.None
                            && (Options.AllowSelection == GridSelectionFlags.Cell
                            || Options.AllowSelection == GridSelectionFlags.Any))
                            info = LantaDex.ReportComponent.GridControl.GridRangeInfo.Cell(index, grid.CurrentCell.ColumnIndex);
                        else
                            info = LantaDex.ReportComponent.GridControl.GridRangeInfo.Row(index);

                        SelectedRanges.Add(info);
                        this.Grid.InvalidateCell(info);
                    }
                    else
                    {
                        unselectedItems.Add(item);
                    }
                }
                else
                {
                    unselectedItems.Add(item);
                }
            }
            foreach (var item in unselectedItems)
            {
                dataControl.SelectedItems.Remove(item);
            }

            // SelectedItem is cleared once it no longer appears among SelectedItems.
            if (!dataControl.SelectedItems.Contains(dataControl.SelectedItem) && dataControl.SelectedItem != null)
                dataControl.SelectedItem = null;

            Table.RaiseRecordsSelectionChanged(new GridDataRecordsSelectionChangedEventArgs(unselectedItems, selectedItems));
            // If grouping left nothing selected, the current cell is moved to the first record row
            // through BeginInvoke, which runs after the current dispatcher work.
            if (SelectedRanges.Count == 0 && IsInGroup)
            {
                this.Grid.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    CurrencyManager.CurrentCell.MoveTo(GridDataTableModelHelper.ResolveStartIndexBasedOnPosition(this), 0);
                }));
            }
            // When the current cell is on the add-new or filter-bar row and no range survived,
            // that row is selected again (cell or row mode), or the current cell is moved onto it
            // first.
            if (CurrencyManager.IsInAddNewRow || CurrencyManager.IsInFilterBarRow)
            {
                if (SelectedRanges.Count == 0)
                {
                    int r = CurrencyManager.CurrentRowIndex;
                    if (CurrencyManager.CurrentCell.HasCurrentCellAt(r, CurrencyManager.CurrentCell.ColumnIndex))
                    {
                        if (Options.ListBoxSelectionMode == GridSelectionMode.None
                            && (Options.AllowSelection == GridSelectionFlags.Cell
                            || Options.AllowSelection == GridSelectionFlags.Any))
                            SelectedRanges.Add(LantaDex.ReportComponent.GridControl.GridRangeInfo.Cell(r, grid.CurrentCell.ColumnIndex));
                        else
                            SelectedRanges.Add(LantaDex.ReportComponent.GridControl.GridRangeInfo.Row(r));
                    }
                    else
                        CurrencyManager.CurrentCell.MoveTo(r, CurrencyManager.CurrentCell.ColumnIndex);
                }
            }
        }

        /// <summary>
        /// Routes internal callers through the virtual SortColumnMethod, so subclass overrides take
        /// effect.
        /// </summary>
        internal void SortColumn(GridDataVisibleColumn column)
        {
            SortColumnMethod(column);
        }

        /// <summary>
        /// Returns the sort columns whose ColumnName matches no grouped column, keeping their order
        /// in SortColumns; the result is empty when every sort column is grouped.
        /// </summary>
        internal List<GridDataSortColumn> GetSortColumnsNotInGroup()
        {
            List<GridDataSortColumn> result = new List<GridDataSortColumn>();
            foreach (GridDataSortColumn sortColumn in TableProperties.SortColumns)
            {
               GridDataGroupColumn dataColumn = TableProperties.GroupedColumns.Where((g) => g.ColumnName == sortColumn.ColumnName).FirstOrDefault();
                if(dataColumn == null)
                    result.Add(sortColumn);
            }
            return result;
        }

        /// <summary>
        /// Gets a value indicating whether the TableView is in sort.
        /// </summary>
        public bool IsInSort { get; internal set; }
        /// <summary>
        /// Gets or sets a value indicating whether the TableView is in filter.
        /// </summary>
        public bool IsInFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the TableView is performing DetetelRecord operation.
        /// </summary>
        internal bool IsInDeteteRecord { get; set; }

        /// <summary>
        /// Indicates whether the IsInFilter is overrided by subclasses.
        /// </summary>
        protected bool IsInFilterOverride
        {
            // Forwards to IsInFilter without any extra logic, so both names read and write the
            // same state.
            get { return IsInFilter; }
            set { IsInFilter = value; }
        }
        /// <summary>
        /// Gets a value indicating whether the TableView is in group.
        /// </summary>
        public bool IsInGroup { get; internal set; }

        /// <summary>
        /// Removing a newly created delegate still detaches the handler, because delegate equality
        /// compares target and method. Each WireGrid call without a matching UnwireGrid adds one
        /// more subscription.
        /// </summary>
        private void UnwireGrid()
        {
            if (this.Grid != null)
            {
                this.Grid.CellClick -= new LantaDex.ReportComponent.GridControl.GridCellClickEventHandler(InternalGrid_CellClick);
            }
        }

        private void WireGrid()
        {
            if (this.Grid != null)
            {
                this.Grid.CellClick += new LantaDex.ReportComponent.GridControl.GridCellClickEventHandler(InternalGrid_CellClick);
            }
            if (TableProperties != null)
            {
                // WireGrid copies AllowDragColumns from TableProperties to the grid whenever
                // TableProperties is set.
                this.Grid.AllowDragColumns = TableProperties.AllowDragColumns;
            }
        }

        /// <summary>
        /// Indicates whether the SetCurrent method is being called from within the Setting the CurrencyManager property.
        /// </summary>
        protected bool InCurrencyManager { get; set; }
        /// <summary>
        /// Indicates whether the SetCurrent method is being called from within an ICollectionView.CurrentChanged event.
        /// </summary>
        protected bool InCollectionViewCurrency { get; set; }

        private void OnCurrentRecordSelectionChanged(object sender, GridDataCurrentRecordSelectionChangedEventArgs args)
        {
            // Grid-to-view currency is ignored when the change came from the view, during a sort
            // or filter, when AutoFocusCurrentItem is off, or while suspended.
            if (InCollectionViewCurrency || IsInSort || IsInFilter || !TableProperties.AutoFocusCurrentItem || IsInSuspend)
                return;

            var editableView = View;
            if (editableView != null)
            {
                // A current-cell edit is ended before moving, unless the view is adding a new
                // item.
                if (!editableView.IsAddingNew && CurrencyManager.CurrentCell.IsEditing)
                    CurrencyManager.CurrentCell.EndEdit();
            }
            // InCurrencyManager makes OnViewCurrentChanged return early, so the move below does
            // not echo back into the grid.
            InCurrencyManager = true;
            // When there is no view or records, recordCount is -1, so the range check rejects
            // every index and nothing moves.
            int recordCount = View != null && View.Records != null ? View.Records.Count : -1;
            if (args.NewIndex > -1 && args.NewIndex < recordCount)
            {
                View.MoveCurrentToPosition(args.NewIndex);
            }
            InCurrencyManager = false;
        }

        private bool IsAddNewRowSelected
        {
            get
            {
                // True only when exactly one range is selected and it starts on the add-new row's
                // grid position.
                if (SelectedRanges != null && SelectedRanges.Count == 1 &&
                    SelectedRanges[0].Top == GridDataTableModelHelper.ResolveAddNewPositionInGrid(this))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Carries view currency changes to the grid's current cell. The early-return checks apply
        /// only when a grid is attached.
        /// </summary>
        private void OnViewCurrentChanged(object sender, EventArgs e)
        {
            if (this.Grid != null)
            {
                if (InCurrencyManager || IsAddNewRowSelected || CurrencyManager.IsInAddNewRow
                    || IsInFilter || (View.CurrentPosition == -1 && CurrencyManager.CurrentCell.RowIndex == -1)
                    || CurrencyManager.IsInDelete || CurrencyManager.IsInDeactivate
                    || !TableProperties.AutoFocusCurrentItem || IsInSuspend || this.Grid.CurrentCell.IsInDeactivated)
                {
                    return;
                }
            }

            // A pending item edit or add-new is committed here, whereas sorting cancels it.
            var editableView = View;
            if (editableView != null)
            {
                if (editableView.IsEditingItem)
                {
                    editableView.CommitEdit();
                }
                else if (editableView.IsAddingNew)
                {
                    editableView.CommitNew();
                }
            }
            // InCollectionViewCurrency makes OnCurrentRecordSelectionChanged ignore the grid move
            // this causes.
            InCollectionViewCurrency = true;
            if (this.Grid != null && !this.Grid.CurrentCell.IsInDropDownFilterCell)
            {
                // A valid position moves the current cell to that record. Position -1 with the
                // current row at 0 only scrolls the current cell into view when it is hidden. Both
                // are skipped while the current cell is a drop-down filter cell.
                if (View.CurrentPosition >= 0)
                    CurrencyManager.MoveTo(View.CurrentPosition);
                else if (View.CurrentPosition == -1 && CurrencyManager.CurrentCell.RowIndex == 0 && !this.Grid.IsCellVisible(new RowColumnIndex(this.Grid.CurrentCell.RowIndex, grid.CurrentCell.ColumnIndex)))
                {
                    this.Grid.ScrollCellInView(CurrencyManager.CurrentCell.RowIndex, CurrencyManager.CurrentCell.ColumnIndex, GridScrollCurrentCellReason.Click);
                }
            }
            InCollectionViewCurrency = false;
        }

        /// <summary>
        /// Refreshes the underlying ICollectionView.
        /// </summary>
        /// <param name="needsWholeGridRefresh">If set to <c>true</c>, the entire grid will be fully redrawn.</param>
        public void WireSourceList(bool needsWholeGridRefresh)
        {
            // The count is refreshed first. The full path marks the model uninitialized and
            // re-runs initialization, while the light path only marks the table dirty and
            // refreshes it.
            RefreshSourceListCount();
            if (needsWholeGridRefresh)
            {
                SetTableDirty();
                EnsureInitialized();
            }
            else
            {
                Table.SetDirty();
                Table.Refresh();
            }

        }
        /// <summary>
        /// This suspends the raising of change notifications from the control.
        /// Use this when loading collections into the data source.
        /// </summary>
        public void BeginInit()
        {
            // isInitSuspended makes the call idempotent: BeginInit, BeginInit, EndInit suspends
            // once and resumes once, so calls do not nest.
            if (!isInitSuspended)
            {
                TableProperties.SuspendEvents();
                if (View != null)
                    View.BeginInit();
                isInitSuspended = true;
            }
        }

        /// <summary>
        /// This re-enables the raising of change notifications from the control.
        /// </summary>
        public void EndInit()
        {
            if (isInitSuspended)
            {
                TableProperties.ResumeEvents();
                if (View != null)
                    View.EndInit();
                isInitSuspended = false;
            }
        }

        /// <summary>
        /// Searches depth-first. Bottom-level groups compare each record's Data to data by
        /// reference, and other groups recurse into their subgroups. Returns the first matching
        /// group, or null if none matches.
        /// </summary>
        private Group GetRecordParent(Group group, object data)
        {
            Group recordGroup = null;
            if (group.IsBottomLevel)
            {
                foreach (RecordEntry rec in group.Records)
                {
                    if (rec.Data == data)
                    {
                        recordGroup = group;
                        break;
                    }
                }
            }
            else
            {
                foreach (Group subgroup in group.Groups)
                {
                    recordGroup = GetRecordParent(subgroup, data);
                    if (recordGroup != null)
                        break;
                }
            }
            return recordGroup;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A notification from another thread is re-raised synchronously on the grid's
            // dispatcher with the same sender and arguments, and this call then returns.
            if (this.Grid != null && !this.Grid.CheckAccess())
            {
                this.Grid.Dispatcher.Invoke(new PropertyChangedEventHandler(OnPropertyChanged), new object[] { sender, e });
                return;
            }

            if (IsInSuspend)
                return;

            var currentData = sender;
            // The record for the changed property is invalidated. While an end-edit is in
            // progress, Data is also cleared.
            InvalidateRecord(e.PropertyName, currentData);
            if (CurrencyManager.IsInEndEdit)
            {
                Data.Clear();
            }
        }

        /// <summary>
        /// Gets or sets a bool indicating whether enite row refresh is need or individual cell invaldiate.
        /// </summary>
        public bool RefreshWholeRow
        {
            // Plain backing-field accessors; setting the value raises no notification.
            get { return refreshWholeRow; }
            set { refreshWholeRow = value; }
        }

        #endregion
        #endregion
    }
}
