/*
 * Connects the grid model to its item source and keeps columns, sorting and grouping in step with
 * the collection view built over that source. SetSourceList unwraps the supplied object through
 * GetSourceList, creates or adopts an ICollectionViewAdv, seeds it with group, filter and sort
 * settings from TableProperties inside one deferred refresh, then wires view events. The sort and
 * group description handlers copy changes made directly on the view back into
 * TableProperties.SortColumns and GroupedColumns, skipping work while either side is mid-update.
 * RefreshColumns and ValidateColumns derive the column count from the visible columns plus the row
 * header, indicator columns and group indent columns. ResetItemsSource tears down the view, the
 * static view cache and currency state before a new source is wired or the source is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using LantaDex.ReportComponent.Interfaces;
using System.Linq.Expressions;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Linq;

namespace LantaDex.ReportComponent
{
    public partial class GridDataTableModel : GridModel, ISupportInitialize
    {
        #region Query Unbound Cell

        /// <summary>
        /// Raised for each unbound column cell query; a handler can supply the value itself and set
        /// Handled to stop the default lookup.
        /// </summary>
        public event GridDataQueryUnboundColumnCellEventHandler QueryUnboundColumnValue;

        /// <summary>
        /// Maps recordIndex to a record, raises QueryUnboundColumnValue, and only if no handler
        /// marked it handled writes the default unbound value into style. A negative or
        /// out-of-range index leaves the record null, so handlers still run but no default value is
        /// written.
        /// </summary>
        internal void RaiseQueryUnboundValue(RowColumnIndex cell,
        GridDataStyleInfo style, int recordIndex, GridDataUnboundVisibleColumn unboundColumn, bool setValue)
        {
            GridDataRecord record = null;

            if (recordIndex >= 0)
            {
                // Without groups the index points into the flat View.Records list; with groups it
                // points into the top-level group's display elements instead.
                if (!Table.HasGroups)
                    record = recordIndex < View.Records.Count
                        ? (GridDataRecord)View.Records[recordIndex]
                        : null;
                else
                {
                    record = recordIndex<View.TopLevelGroup.DisplayElements.Count
                        ? (GridDataRecord)View.TopLevelGroup.DisplayElements[recordIndex]
                        : null;
                }
            }

            var args = new GridDataQueryUnboundColumnCellEventArgs
            {
                Cell = cell,
                Style = style,
                RecordEntry = record,
                RecordIndex = recordIndex,
                UnboundColumn = unboundColumn
            };

            // The handler is copied to a local first so the null check and the call use the same
            // delegate even if a subscriber detaches in between.
            var handler = QueryUnboundColumnValue;

            if (handler != null)
                handler(this, args);

            if (!args.Handled)
            {
                // The default value needs a record to read from, a column to evaluate, and a
                // caller that asked for the value to be set.
                if (record != null && unboundColumn != null && setValue)
                    style.CellValue =
                        Table.GetUnboundValueForEvent(record.Data, unboundColumn);
            }
        }

        #endregion Query Unbound Cell

        /// <summary>
        /// Recomputes the column count that RefreshColumns would produce and compares it to
        /// ColumnCount. Example: 5 visible columns, row header shown, nested tables, no details
        /// view, no groups gives 5 + 1 = 6, plus 1 nested = 7, plus 1 trailing column = 8.
        /// </summary>
        internal Boolean ValidateColumns()
        {
            Int32 columnCount = TableProperties.ShowRowHeader ? TableProperties.VisibleColumns.Count + 1
                                : TableProperties.VisibleColumns.Count;

            columnCount = Table.HasNestedTables ? columnCount + 1 : columnCount;
            columnCount = Table.HasDetailsView ? columnCount + 1 : columnCount;

            // One extra trailing column is added whenever nested tables or a details view exist;
            // RefreshColumns gives it zero width.
            if(Table.HasNestedTables || Table.HasDetailsView)
            {
                columnCount++;
            }

            if (Table.HasGroups)
            {
                Int32 number = 0;

                // Group indent columns count only when plus/minus buttons are shown, one per group
                // level reported by GetMaxLevel.
                if (TableProperties.ShowGroupCaptionPlusMinus)
                {
                    number = Table.GroupModel.GetMaxLevel();

                    columnCount += number;
                }
            }

            return ColumnCount == columnCount;
        }

        #region AutoSizer

        public GridDataControlColumnSizer ColumnAutoSizer
        {
            // Returns null when the sizer is not a GridDataControlColumnSizer, so callers check
            // for null before using it.
            get { return Sizer as GridDataControlColumnSizer; }
        }

        /// <summary>
        /// Ensures the base model's Sizer is the data-control sizer, which ColumnAutoSizer then
        /// casts back.
        /// </summary>
        protected override GridColumnAutoSizer CreateAutoSizer()
        {
            return new GridDataControlColumnSizer(this);
        }

        protected override void OnUpdateAutoSizer(bool applySizes, bool columnSizerChanged)
        {
            // Only when the sizing mode itself changed to a unit other than None or
            // AutoWithLastColumnFill is every visible column reset to one unit of that type, e.g.
            // a change to Star gives each column a width of 1 star.
            if (columnSizerChanged && Options.ColumnSizer != GridControlLengthUnitType.None && Options.ColumnSizer != GridControlLengthUnitType.AutoWithLastColumnFill)
                TableProperties.VisibleColumns.ForEach(d => d.Width = new GridDataControlLength(1, Options.ColumnSizer));

            // The base call always receives false for both flags, whatever this method was passed.
            base.OnUpdateAutoSizer(false, false);
        }

        #endregion AutoSizer

        /// <summary>
        /// True while RefreshColumns is recalculating counts and widths; it is cleared before star
        /// widths are applied and ColumnsReset is raised.
        /// </summary>
        public Boolean IsInColumnRefresh { get; private set; }

        #region Properties

        /// <summary>
        /// Rebuilds ColumnCount, HeaderColumns and ColumnWidths from TableProperties.
        /// setColumnCount decides whether ColumnCount is actually assigned; shouldReset clears
        /// cached cell data first.
        /// </summary>
        internal void RefreshColumns(Boolean setColumnCount, Boolean shouldReset)
        {
            IsInColumnRefresh = true;

            // With no visible columns, the grid is cleared and keeps only the row header column,
            // or none if the header is hidden.
            if (TableProperties.VisibleColumns.Count == 0)
            {
                this.Reset();
                ColumnCount = TableProperties.ShowRowHeader ? 1 : 0;
                return;
            }

            if (shouldReset)
                Reset();

            Int32 columns = TableProperties.ShowRowHeader ? TableProperties.VisibleColumns.Count + 1
                                    : TableProperties.VisibleColumns.Count;

            columns += Table.HasNestedTables ? 1 :0;
            columns += Table.HasDetailsView ? 1 : 0;

            // The row header occupies column 0, so it receives RowHeaderWidth and counts as one
            // more header column.
            if (TableProperties.ShowRowHeader)
            {
                ColumnWidths[0] = TableProperties.RowHeaderWidth;

                HeaderColumns = TableProperties.HeaderColumns + 1;
            }
            else
                HeaderColumns = TableProperties.HeaderColumns;

            if(Table.HasNestedTables || Table.HasDetailsView)
            {
                columns++;
            }

            if (!Table.HasGroups)
            {
                if (setColumnCount)
                {
                    // When the count shrinks, a current cell sitting exactly on the first removed
                    // index is moved one column left so it stays inside the grid.
                    if (ColumnCount > columns)
                        if (CurrencyManager.CurrentCell.ColumnIndex == columns)
                            CurrencyManager.CurrentCell.MoveTo(CurrencyManager.CurrentCell.RowIndex, columns - 1);

                    ColumnCount = columns;
                }

                for (Int32 i = 0; i < TableProperties.VisibleColumns.Count; i++)
                {
                    GridDataVisibleColumn column = TableProperties.VisibleColumns[i];

                    if (!column.IsHidden)
                    {
                        // Data column i is placed after the leading columns using the offset from
                        // GridDataTableModelHelper; the width is written only when it differs.
                        Int32 valueColumn = i + GridDataTableModelHelper.ResolveDefaultColumnOffset(this);
                        if (ColumnWidths[valueColumn] != column.ActualWidth)
                            ColumnWidths[valueColumn] = column.ActualWidth;
                    }
                }
                // The nested-table column sits right after the row header at a fixed width of 24.
                // The details view column follows it, e.g. with row header and nested tables it
                // lands at index 2.
                if (Table.HasNestedTables)
                {
                    Int32 column = TableProperties.ShowRowHeader ? 1 : 0;
                    ColumnWidths[column] = 24;
                }
                if (Table.HasDetailsView)
                {
                    Int32 column = TableProperties.ShowRowHeader ? 1 : 0;
                    column += Table.HasNestedTables ? 1 : 0;
                    ColumnWidths[column] = 24;
                }
            }
            else
            {
                // In grouped mode one indent column is added per group level, but only when
                // plus/minus buttons are shown.
                Int32 groupLevel = TableProperties.ShowGroupCaptionPlusMinus
                    ? Table.GroupModel.GetMaxLevel()
                    : 0;

                columns += groupLevel;

                if (setColumnCount)
                    ColumnCount = columns;

                // Indent, nested and details columns all get width 24, starting after the row
                // header and running through index groupLevel inclusive. Example: row header
                // shown, max level 2, nested tables gives groupLevel 3, so columns 1 to 3 are set.
                if (TableProperties.ShowGroupCaptionPlusMinus)
                {
                    groupLevel += this.Table.HasNestedTables ? 1 : 0;
                    groupLevel += this.Table.HasDetailsView ? 1 : 0;
                    for (Int32 i = TableProperties.ShowRowHeader ? 1 : 0; i <= groupLevel; i++)
                        ColumnWidths[i] = 24;
                }

                for (Int32 i = 0; i < TableProperties.VisibleColumns.Count; i++)
                {
                    GridDataVisibleColumn column = TableProperties.VisibleColumns[i];

                    if (!column.IsHidden)
                    {
                        Int32 valueColumn = i + GridDataTableModelHelper.ResolveDefaultColumnOffset(this);
                        ColumnWidths[valueColumn] = column.ActualWidth;
                    }
                }
            }

            // The trailing extra column is kept at zero width; ColumnCount here is the new value
            // only if setColumnCount was true.
            if (Table.HasNestedTables || Table.HasDetailsView)
                this.ColumnWidths[ColumnCount - 1] = 0;

            // Hidden columns are re-applied after widths are set, so the widths written above do
            // not override the hidden state.
            Table.RefreshHiddenColumns();

            IsInColumnRefresh = false;

            ColumnAutoSizer.SetStarWidth();

            // Listeners are notified last, once widths and star sizing are final.
            if (ColumnsReset != null)
                ColumnsReset(this, EventArgs.Empty);
        }

        public event EventHandler ColumnsReset;

        /// <summary>
        /// Clears per-cell caches (volatile styles, cell data, covered ranges and span backgrounds)
        /// so nothing stale survives a column rebuild.
        /// </summary>
        internal void Reset()
        {
            if (this.VolatileCellStyles != null)
                this.VolatileCellStyles.Clear();

            if (this.Data != null)
                this.Data.Clear();

            if (this.CoveredCells != null)
                this.CoveredCells.Clear();

            this.CellSpanBackgrounds.Clear();
        }

        #endregion Properties

        /// <summary>
        /// A plain flag rather than a counter: several SuspendEvents calls are all undone by a
        /// single ResumeEvents. While it is set, the sort and group description handlers ignore
        /// view changes.
        /// </summary>
        public void SuspendEvents()
        {
            if (!IsInSuspend)
                this.IsInSuspend = true;
        }

        public Boolean IsInSuspend { get; private set; }

        public void ResumeEvents()
        {
            if (this.IsInSuspend)
                this.IsInSuspend = false;
        }

        #region RefreshDisplay

        internal void RefreshDisplay(Boolean needsRefreshTable)
        {
            RefreshDisplayMethod(needsRefreshTable);
        }

        /// <summary>
        /// The source count is always refreshed; the table rebuild and full repaint happen only
        /// when requested and a Table exists.
        /// </summary>
        protected void RefreshDisplayMethod(Boolean needsRefreshTable)
        {
            RefreshSourceListCount();

            if (needsRefreshTable && this.Table != null)
            {
                this.Table.Refresh();
                this.InvalidateVisual(true);
            }
        }

        #endregion RefreshDisplay

        #region DirtyEvents

        internal void SetDirty()
        {
            // Before initialization completes, marking dirty is skipped entirely; no cells are
            // invalidated.
            if (!IsInitialized)
                return;

            SetTableDirty();

            if (this.Grid != null)
                this.Grid.InvalidateCells();
        }

        #endregion

        #region WireItemsSource

        /// <summary>
        /// Resolves itemsSource into a SourceList and a View, applies the table settings to the
        /// view and wires events. A null itemsSource clears any existing source. If the source
        /// resolves to null or changeOriginalSource is false, RowCount becomes 0. A caller-supplied
        /// collectionView is used as-is instead of building a new one.
        /// </summary>
        internal void SetSourceList(Object itemsSource,
        Boolean changeOriginalSource, Boolean needsWholeGridRefresh, ICollectionViewAdv collectionView)
        {
            // An existing source is torn down before a new one is wired, unless relations are
            // populated only once.
            if (itemsSource != null && SourceList != null && !TableProperties.OneTimePopulateRelations)
                ResetItemsSource();

            if (itemsSource != null)
            {
                IEnumerable pSourceList = GetSourceList(itemsSource);

                if (changeOriginalSource && pSourceList != null)
                {
                    SourceList = pSourceList;
                    if (collectionView == null)
                    {
                        // A view this model builds itself gets the grid's dispatcher, or null when
                        // no grid is attached, plus the table's sorting options.
                        View = CreateCollectionViewAdv(pSourceList);

                        if (View is CollectionViewAdv)
                        {
                            (View as CollectionViewAdv).DispatchOwner = this.Grid != null ? this.Grid.Dispatcher : null;

                            (View as CollectionViewAdv).SortingOptions = TableProperties.SortingOptions;
                        }
                    }
                    else
                    {
                        View = collectionView;
                    }

                    View.EnablePaging = TableProperties.EnablePaging;
                    View.IsViewLevelPaging = TableProperties.IsViewLevelPaging;

                    // PagedSource is null unless the caller passed a PagedCollectionView directly.
                    View.PagedSource = itemsSource as PagedCollectionView;

                    if (TableProperties.IsSynchronizedWithCurrentItem)
                    {
                        // Attaches the platform's default view of the same source as a listener
                        // and moves its current item to match, so the two views start out on the
                        // same record.
                        var collectionView1 = CollectionViewSource.GetDefaultView(View.SourceCollection);
                        View.AddListener(collectionView1);
                        (View as CollectionViewAdv).ExternalCollectionView.MoveCurrentTo(View.CurrentItem);
                    }

                    View.PersistGroupsExpandedState = TableProperties.PersistGroupsExpandState;
                    View.IsGroupsExpanded = TableProperties.IsGroupsExpanded;
                    View.GroupComparer = TableProperties.CustomGroupComparer;

                    // All group, filter and sort descriptions are added inside one deferred
                    // refresh, so the view recomputes once when the using block ends instead of
                    // after each addition.
                    using (View.DeferRefresh())
                    {
                        if(TableProperties.ExpressionFunc != null)
                        {
                            View.SetCustomExpressionFunc(TableProperties.ExpressionFunc);
                        }

                        #region Group

                        // Group descriptions are added in GroupedColumns order, which sets the
                        // nesting order of the groups.
                        TableProperties.GroupedColumns.ForEach(g =>
                        {
                            View.GroupDescriptions.Add(new PropertyGroupDescription
                            {
                                PropertyName = g.ColumnName,
                                Converter = g.Converter
                            });

                            #region Hide columns when grouped
                            if (TableProperties.HideColumnsWhenGrouped)
                            {
                                GridDataVisibleColumn column = TableProperties.VisibleColumns.FirstOrDefault(v => v.MappingName == g.ColumnName);

                                if (column != null)
                                {
                                    // The column's IsInSuspend flag is set only for the duration
                                    // of the IsHidden change and cleared immediately after.
                                    column.IsInSuspend = true;
                                    column.IsHidden = true;
                                    column.IsInSuspend = false;
                                }
                            }
                            #endregion Hide columns when grouped

                            #region Sort when grouped

                            if (TableProperties.SortWhenGrouped)
                            {
                                // Each grouped column is sorted before any other sort columns. If
                                // it has no sort column yet, it is sorted ascending and a matching
                                // entry is added to SortColumns so the model and view agree.
                                var sortColumn = TableProperties.GetSortColumnForGroup(g);
                                if (sortColumn == null)
                                {
                                    View.SortDescriptions.Add(new SortDescription
                                    {
                                        PropertyName = g.ColumnName,
                                        Direction = ListSortDirection.Ascending
                                    });

                                    TableProperties.SortColumns.Add(new GridDataSortColumn
                                    {
                                        ColumnName = g.ColumnName,
                                        SortDirection = ListSortDirection.Ascending
                                    });
                                }
                                else
                                {
                                    View.SortDescriptions.Add(new SortDescription
                                    {
                                        PropertyName = sortColumn.ColumnName,
                                        Direction = sortColumn.SortDirection
                                    });
                                }
                            }

                            #endregion
                        });

                        #endregion Group

                        #region Filter

                        var parent = this.Grid != null ? this.Grid.FindParentElementOfType<GridDataControl>() : null;

                        // Filter predicates from the columns are applied only when a parent
                        // GridDataControl reports a filter and paging is off.
                        if (parent != null && !TableProperties.EnablePaging && parent.hasFilter)
                        {
                            var data = Extensions.OfType<IFilterDefinition, GridDataVisibleColumn>(TableProperties.VisibleColumns);

                            if (data.Count > 0)
                                View.FilterPredicates = data;
                        }

                        #endregion Filter


                        #region Sort

                        foreach (var item in TableProperties.SortColumns)
                        {
                            // Sort columns already added for groups are skipped. Since
                            // SortDescription is a struct, FirstOrDefault yields
                            // default(SortDescription) when none matches.
                            var columnSort = View.SortDescriptions.FirstOrDefault(d => d.PropertyName == item.ColumnName);

                            if (columnSort == default(SortDescription))
                            {
                                View.SortDescriptions.Add(new SortDescription
                                {
                                    PropertyName = item.ColumnName,
                                    Direction = item.SortDirection
                                });

                                // A custom comparer is registered only for sort descriptions added
                                // here, keyed by column name.
                                if (item.CustomComparer != null)
                                {
                                    View.SortComparers.Add(item.ColumnName, item.CustomComparer);
                                }
                            }
                        }

                        #endregion Sort
                    }

                    // Removing before adding keeps a single subscription when SetSourceList runs
                    // more than once.
                    this.CurrencyManager.CurrentRecordSelectionChanged -= OnCurrentRecordSelectionChanged;

                    #region Wire events
                    WireView(View);

                    this.CurrencyManager.CurrentRecordSelectionChanged += OnCurrentRecordSelectionChanged;
                    WireSourceList(needsWholeGridRefresh);

                    var columnWithFilterPane = TableProperties.VisibleColumns.FirstOrDefault(column=>column.AllowFilter);
                    var columnWithAdvanceFilter = TableProperties.VisibleColumns.FirstOrDefault(column=>column.FilterPane!=null);

                    // Excel-like filtering is enabled only when some column allows filtering, no
                    // column has a filter pane, the first filterable column is not in advanced
                    // mode, and the filter bar is hidden.
                    if(columnWithFilterPane!=null && columnWithAdvanceFilter==null
                    && !columnWithFilterPane.IsAdvancedFilteringMode && !TableProperties.ShowFilterBar)
                    {
                        (View as IExcelLikeFilterExt).IsExcelLikeFilter = true;
                    }
                    else
                    {
                        (View as IExcelLikeFilterExt).IsExcelLikeFilter = false;
                    }
                    #endregion Wire events

                    #region AutoSizer

                    if(ColumnAutoSizer!=null)
                    {
                        // Auto-sizing on load is switched off once a source is wired, then all
                        // column sizes are recomputed from the new data.
                        if(changeOriginalSource) ColumnAutoSizer.IsAutoOnLoad = false;
                    }

                    #endregion AutoSizer

                    if (ColumnAutoSizer != null)
                        ColumnAutoSizer.RefreshAll();
                }
                else
                    RowCount = 0;
            }
            else
            {
                if (SourceList != null)
                {
                    // Auto-populated columns belong to the old source, so they are disposed and
                    // the grid is reduced to a single row and, when columns auto-populate, a
                    // single column.
                    if (TableProperties.AutoPopulateColumns)
                        TableProperties.VisibleColumns.Dispose(); // dispose before set sourcelist to null

                    ResetItemsSource();

                    this.FrozenRows = this.FrozenColumns = this.FooterRows = this.FooterColumns = 0;

                    this.RowCount = 1;

                    if (TableProperties.AutoPopulateColumns)
                        this.ColumnCount = 1;
                }
            }
        }

        /// <summary>
        /// The teardown order matters: caches and counts are cleared and columns rebuilt first,
        /// then the view is unwired and disposed, and the currency manager is reset last so it does
        /// not refer to the disposed view.
        /// </summary>
        void ResetItemsSource()
        {
            if (this.Table.HasNestedTables)
                (this.RowHeights as LineSizeCollection).ResetNestedLines();

            SourceList = null;
            this.SourceListCount = 0;

            // sourceListsKey is read by the static GetDefaultView, so it is static too; clearing
            // it here drops cached views for every model instance.
            if (sourceListsKey != null)
                sourceListsKey.Clear();

            sourceListsKey = null;

            Table.Refresh();

            RefreshColumns(true, true);

            if(TableProperties.ConditionalFormats != null)
            {
                // Compiled delegates of conditional formats are discarded so they are rebuilt
                // against the next source.
                foreach(GridDataConditionalFormat format in TableProperties.ConditionalFormats)
                {
                    format.ResetCompiledDelegate();
                }
            }

            // IsSourceReset is true only while the view is being unwired and disposed and the
            // child models are cleared.
            this.IsSourceReset = true;

            if (View != null)
            {
                UnwireView(View);
                View.Dispose();
                View = null;
            }

            if (ChildTableModelCollection != null)
            {
                ChildTableModelCollection.Clear();
            }

            this.IsSourceReset = false;

            CurrencyManager.ResetCache();
            CurrencyManager.Reset();
        }

        /// <summary>
        /// Subscribes to collection, current-item, property, sort and group changes on the view;
        /// UnwireView must detach the same set.
        /// </summary>
        void WireView(ICollectionViewAdv view)
        {
            view.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);

            view.CurrentChanged += OnViewCurrentChanged;

            var propertyNotifyChanged =  view as INotifyPropertyChanged;

            // Record property notifications are wired only if
            // TableProperties.NotifyPropertyChanges is on.
            SetNotifyPropertyChanged(TableProperties.NotifyPropertyChanges);

            if (propertyNotifyChanged != null)
            {
                propertyNotifyChanged.PropertyChanged += viewPropertyNotifyChanged_PropertyChanged;
            }

            ((INotifyCollectionChanged)(view.SortDescriptions)).CollectionChanged += ViewSortDescriptionsChanged;

            view.GroupDescriptions.CollectionChanged += ViewGroupDescriptionsCollectionChanged;
        }

        /// <summary>
        /// Copies sort descriptions added to or removed from the view into
        /// TableProperties.SortColumns. It returns early while the model is sorting, is suspended,
        /// or is itself changing SortColumns, so the two collections do not update each other in a
        /// loop.
        /// </summary>
        void ViewSortDescriptionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsInSort || IsInSuspend || TableProperties.inSortColumnsChanged) return;

            TableProperties.SuspendEvents();

            var view = this.View;

            #region Update

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (SortDescription sortItem in e.NewItems)
                        {
                            var columnSort = TableProperties.SortColumns.FirstOrDefault(s => s.ColumnName == sortItem.PropertyName);

                            if (columnSort == null)
                            {
                                // A new sort column is inserted at the same index the description
                                // has in the view, keeping precedence aligned; names already
                                // present are skipped.
                                TableProperties.SortColumns.Insert(view.SortDescriptions.IndexOf(sortItem), new GridDataSortColumn
                                {
                                    ColumnName = sortItem.PropertyName,
                                    SortDirection = sortItem.Direction
                                });
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (SortDescription sortItem in e.OldItems)
                        {
                            var column = TableProperties.SortColumns.FirstOrDefault(s => s.ColumnName == sortItem.PropertyName);

                            if (column != null)
                            {
                                TableProperties.SortColumns.Remove(column);
                            }
                        }

                        break;
                    }
                // A reset of the view's sort descriptions clears all sort columns; Move and
                // Replace actions are not mirrored.
                case NotifyCollectionChangedAction.Reset:
                    {
                        TableProperties.SortColumns.Clear();
                        break;
                    }
            }

            #endregion

            // Repaints the row whose index equals the stacked header row count, e.g. row 2 when
            // there are two stacked header rows.
            this.InvalidateCell(GridRangeInfo.Row(TableProperties.StackedHeaderRows.Count));

            TableProperties.ResumeEvents();
        }

        /// <summary>
        /// Works like the sort handler for group descriptions, then recomputes frozen columns and
        /// rebuilds columns, since indent columns depend on the number of group levels.
        /// </summary>
        void ViewGroupDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsInGroup || IsInSuspend || TableProperties.inGroupColumnsChanged) return;

            TableProperties.SuspendEvents();

            var view = this.View;

            #region Update

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (PropertyGroupDescription groupItem in e.NewItems)
                        {
                            var columnSort = TableProperties.GroupedColumns.FirstOrDefault(s => s.ColumnName == groupItem.PropertyName);

                            if (columnSort == null)
                            {
                                // The new group column takes the description's position in the
                                // view, so group nesting order matches.
                                TableProperties.GroupedColumns.Insert(view.GroupDescriptions.IndexOf(groupItem), new GridDataGroupColumn
                                {
                                    ColumnName = groupItem.PropertyName
                                });
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (PropertyGroupDescription sortItem in e.OldItems)
                        {
                            var column = TableProperties.GroupedColumns.FirstOrDefault(s => s.ColumnName == sortItem.PropertyName);

                            if (column != null)
                            {
                                TableProperties.GroupedColumns.Remove(column);
                            }
                        }

                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        TableProperties.GroupedColumns.Clear();
                        break;
                    }
            }

            #endregion
            
            Table.SetFrozenColumns();

            RefreshColumns(true, true);

            this.InvalidateCell(GridRangeInfo.Row(TableProperties.StackedHeaderRows.Count));

            TableProperties.ResumeEvents();
        }

        void UnwireView(ICollectionViewAdv view)
        {
            view.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnCollectionChanged);

            view.CurrentChanged -= OnViewCurrentChanged;

            var propertyNotifyChanged = view as INotifyPropertyChanged;

            SetNotifyPropertyChanged(false);

            if (propertyNotifyChanged != null)
            {
                propertyNotifyChanged.PropertyChanged -= viewPropertyNotifyChanged_PropertyChanged;
            }

            ((INotifyCollectionChanged)(view.SortDescriptions)).CollectionChanged -= ViewSortDescriptionsChanged;

            view.GroupDescriptions.CollectionChanged -= ViewGroupDescriptionsCollectionChanged;
        }

        /// <summary>
        /// Does nothing without a view. Wiring is skipped if already wired, which prevents double
        /// subscription. Unwiring always removes the handler; a new delegate for the same method
        /// and target matches the existing subscription.
        /// </summary>
        internal void SetNotifyPropertyChanged(Boolean wire)
        {
            if (this.View == null)
                return;

            if (wire)
            {
                if(!isNotifyPropertyChangedWired)
                    View.RecordPropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
            }
            else
            {
                View.RecordPropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
            }

            isNotifyPropertyChangedWired = wire;
        }

        /// <summary>
        /// When the view reports changed item properties and columns are auto-populated, the source
        /// list is wired again with a whole-grid refresh.
        /// </summary>
        void viewPropertyNotifyChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (TableProperties.AutoPopulateColumns)
            {
                if (e.PropertyName == "ItemProperties")
                {
                    WireSourceList(true);
                }
            }
        }

        #endregion WireItemsSource

        #region GetSourceList

        /// <summary>
        /// Unwraps the source into the enumerable the view is built over. A DataTable yields its
        /// DefaultView. Collection views are unwrapped recursively to their source collection. A
        /// PagedCollectionView is checked before the general ICollectionView branch and also gets a
        /// change subscription. Anything else goes through ToTypedSource.
        /// </summary>
        public virtual IEnumerable GetSourceList(object source)
        {
            IEnumerable result = null;

            if (source != null)
            {
                if (source is DataTable)
                {
                    result = ((DataTable)source).DefaultView;
                }
                else if (source is System.Data.DataView)
                {
                    result = (source as DataView);
                }
                else if (source is CollectionViewSource)
                {
                    var collectionView = source as CollectionViewSource;
                    
                    // A CollectionViewSource without a view yields null, which leads SetSourceList
                    // to set RowCount to 0.
                    if (collectionView.View != null)
                    {
                        result = GetSourceList(collectionView.View.SourceCollection);
                        
                    }
                }
                else if(source is PagedCollectionView)
                {
                    if (source is INotifyCollectionChanged)
                    {
                        (source as INotifyCollectionChanged).CollectionChanged += notifyPagedCollection_CollectionChanged;
                    }

                    result = (source as PagedCollectionView).SourceCollection;
                }
                else if (source is ICollectionView)
                {
                    IEnumerable sourceCollection = (source as ICollectionView).SourceCollection;
                    result = GetSourceList(sourceCollection);
                }
                else
                {
                    result = CollectionViewHelper.ToTypedSource((IEnumerable)source,TableProperties.SourceType);

                    // If no typed source can be produced yet, the method returns null but listens
                    // for changes, so the first added item triggers SetSourceList again.
                    if (result == null)
                    {
                        if (source is IBindingList)
                        {
                            (source as IBindingList).ListChanged += bindingList_ListChanged;
                        }
                        else if (source is INotifyCollectionChanged)
                        {
                            (source as INotifyCollectionChanged).CollectionChanged += notifyCollection_CollectionChanged;
                        }
                    }
                }
            }

            return result;
        }

        void notifyPagedCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            INotifyCollectionChanged notify = sender as INotifyCollectionChanged;

            #region WireItemsSource
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // The handler detaches before rewiring because GetSourceList subscribes again for
                // a PagedCollectionView; without this, each Add would stack another handler.
                notify.CollectionChanged -= notifyPagedCollection_CollectionChanged;
                SetSourceList(sender, true, true, null); // wire the new sourcelist
            }
            #endregion WireItemsSource

            #region OnSourceChanged

            // On a reset outside grouping, the existing view keeps running with its source swapped
            // under one deferred refresh, instead of being rebuilt.
            if (e.Action == NotifyCollectionChangedAction.Reset && !IsInGroup)
            {
                notify.CollectionChanged -= notifyPagedCollection_CollectionChanged;

                using (View.DeferRefresh())
                {
                    SourceList = GetSourceList(sender);
                    (View as GridDataQueryableCollectionViewWrapper).SetViewSource(SourceList);
                }

            }

            #endregion OnSourceChanged

            // The display is invalidated unless the change came from filtering.
            if (!RefreshFromFilter)
				InvalidateDisplay();
        }

        void notifyCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            INotifyCollectionChanged notify = sender as INotifyCollectionChanged;

            #region WireItemsSource
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Detaches before rewiring, since SetSourceList may subscribe again if the source
                // still cannot be typed.
                notify.CollectionChanged -= notifyCollection_CollectionChanged;
                SetSourceList(sender, true, true, null); // wire the new sourcelist
            }
            #endregion WireItemsSource
        }

        void bindingList_ListChanged(object sender, ListChangedEventArgs e)
        {
            IBindingList iBindingList = sender as IBindingList;

            #region WireItemsSource

            // Only an added item triggers rewiring; other list changes are ignored while the
            // source is still unresolved.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                iBindingList.ListChanged -= bindingList_ListChanged;
                SetSourceList(sender, true, true, null); // wire the new sourcelist
            }

            #endregion WireItemsSource
        }

        #endregion GetSourceList

        #region DefaultView

        /// <summary>
        /// Returns one cached view per source, creating it through emptyModel on the first request;
        /// later calls with the same source return the same view instance.
        /// </summary>
        public static ICollectionViewAdv GetDefaultView(IEnumerable source)
        {
            if (!sourceListsKey.ContainsKey(source))
            {
                ICollectionViewAdv viewAdv = emptyModel.CreateCollectionViewAdv(source);

                sourceListsKey.Add(source, viewAdv);
            }

            return sourceListsKey[source];
        }

        #endregion DefaultView

        /// <summary>
        /// Child models are cleared in ResetItemsSource whenever the source is torn down.
        /// </summary>
        internal ObservableCollection<GridDataChildTableModel> ChildTableModelCollection { get; set; }
        internal List<RecordEntry> RemovedFilterPredicateBeforeLoaded{get;set;}
        internal List<RecordEntry> FilterPredicateBeforeLoaded{get;set;}
    }
}
