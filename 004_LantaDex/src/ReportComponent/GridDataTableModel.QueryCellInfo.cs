/*
 * Supplies the grid model's per-cell styling, merged-cell ranges and column bookkeeping, plus the
 * delegates that read bound and unbound column values and their types. When a cell is drawn,
 * OnQueryBaseStyles adds row brushes, the empty trailing column style and border tweaks based on
 * the cell's position; OnQueryCellInfo then adds error tool tips, runs the user command, applies
 * conditional formats and swaps in stored error values. OnQueryCoveredRange merges cells for
 * expanded nested tables and details views, group captions, summary rows and stacked headers. The
 * column insert and remove overrides keep VisibleColumns in step with the model during source list
 * changes, handing a moved column from removal to insertion through the move state.
 */
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using System.ComponentModel;

using System.Linq;
using System.Data;

using System.Globalization;

using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Provides a high performance model for the data exchange to the GridControl.
    /// </summary>
    public partial class GridDataTableModel : GridModel, ISupportInitialize
    {
        #region Protected Members

        /// <summary>
        /// Adds base styles beneath a cell's own style: alternating row brushes for plain record
        /// cells, a style for the trailing empty column, and border or indent styles for cells that
        /// do not map to a visible column. Nothing is added when the base call or a handler has
        /// already set e.Handled.
        /// </summary>
        protected override void OnQueryBaseStyles(GridQueryBaseStylesEventArgs e)
        {
            base.OnQueryBaseStyles(e);

            if (e.Handled)
            {
                return;
            }

            // Counts the columns in front of the first data column: one for the row header, one
            // for the nested-table expander, the header columns, and one for the details view. For
            // example, a row header, nested tables, two header columns and no details view give 1
            // + 1 + 2 = 4, so columns 0 to 3 get no row brush.
            int defaultColumnOffset = TableProperties.ShowRowHeader ? 1 : 0;
            defaultColumnOffset = Table.HasNestedTables ? defaultColumnOffset + 1 : defaultColumnOffset;
            defaultColumnOffset = defaultColumnOffset + TableProperties.HeaderColumns;
            defaultColumnOffset = Table.HasDetailsView ? defaultColumnOffset + 1 : defaultColumnOffset;

            // Row brushes are considered only when at least one of the four row or alternating
            // brushes is set.
            if (TableProperties.RowBackground != null || TableProperties.AlternatingRowBackground != null || TableProperties.RowForeground != null || TableProperties.AlternatingRowForeground != null)
            {
                if (e.Cell.ColumnIndex >= defaultColumnOffset)
                {
                    // Rows above the first data row position get no row brush.
                    if (e.Cell.RowIndex >= GridDataTableModelHelper.ResolveStartIndexBasedOnPosition(this))
                    {
                        int index = -1;
                        bool provideStyle = false;

                        // With grouping, the grid row is mapped to a display element, and only
                        // plain record entries qualify; summary records are excluded.
                        if (Table.HasGroups)
                        {
                            if (Table.HasDetailsView)
                            {
                                // For a details view row the method returns here, so the empty
                                // column, border and indent styles further down are not added for
                                // that row either.
                                if (DetailsViewRows.ContainsKey(e.Cell.RowIndex))
                                {
                                    return;
                                }
                            }

                            index = GridDataTableModelHelper.ResolveIndexToGroupPosition(this, e.Cell.RowIndex);
                            NodeEntry nodeEntry = index > -1 && index < Table.GroupModel.DisplayElements.Count ? Table.GroupModel.DisplayElements[index] : null;

                            if (nodeEntry != null)
                            {
                                provideStyle = (nodeEntry is RecordEntry) && !(nodeEntry is SummaryRecordEntry);
                            }
                        }
                        else
                        {
                            // Without grouping, the grid row is mapped to a record position, and
                            // it qualifies only when that position lies inside View.Records. If
                            // View or Records is null, provideStyle stays false.
                            index = GridDataTableModelHelper.ResolveIndexToRecordPosition(this, e.Cell.RowIndex);

                            if (this.View != null && this.View.Records != null)
                            {
                                provideStyle = index > -1 && index < View.Records.Count ? true : false;
                            }
                        }

                        // A second check uses the helper's column offset and also requires the
                        // column to map inside VisibleColumns. A cell left of that offset never
                        // gets a row brush.
                        if (e.Cell.ColumnIndex >= GridDataTableModelHelper.ResolveDefaultColumnOffset(this))
                        {
                            provideStyle = provideStyle && GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, e.Cell.ColumnIndex) < TableProperties.VisibleColumns.Count;
                        }
                        else
                        {
                            provideStyle = false;
                        }

                        GridStyleInfo style = new GridStyleInfo();
                        GridStyleInfo colStyle = new GridStyleInfo();

                        if (provideStyle == true)
                        {
                            // The add-new row is left without row brushes.
                            if (e.Cell.RowIndex != GridDataTableModelHelper.ResolveAddNewPositionInGrid(this))
                            {
                                // After these lookups, style and colStyle hold any per-row and
                                // per-column style entries. The null checks below treat a missing
                                // entry as null, and a row entry takes precedence over a column
                                // entry.
                                RowStyles.TryGetValue(e.Cell.RowIndex, out style);
                                ColStyles.TryGetValue(e.Cell.ColumnIndex, out colStyle);
                                // Because && binds tighter than ||, this reads as (Grid set and
                                // both backgrounds set) or (both foregrounds set). The foreground
                                // pair qualifies even when Grid is null.
                                if (this.Grid != null && TableProperties.RowBackground != null && TableProperties.AlternatingRowBackground != null || TableProperties.RowForeground != null && TableProperties.AlternatingRowForeground != null)
                                {
                                    // The index is the record or display-element position, not the
                                    // grid row. With AlternatingRowCount 2, positions 0, 2 and 4
                                    // take the primary brush and 1 and 3 take the alternating one;
                                    // with 3, only 0, 3 and 6 take the primary brush. The count is
                                    // the divisor here, so it must not be zero.
                                    if (index % TableProperties.AlternatingRowCount == 0)
                                    {
                                        // Table-level brushes are used only when neither a row
                                        // style nor a column style is found. Otherwise the brush
                                        // is taken from the row style, or from the column style
                                        // when no row style exists.
                                        if (style == null && colStyle == null)
                                        {
                                            if (TableProperties.RowBackground != null && TableProperties.AlternatingRowBackground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Background = TableProperties.RowBackground });
                                            }
                                            if (TableProperties.RowForeground != null && TableProperties.AlternatingRowForeground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Foreground = TableProperties.RowForeground });
                                            }
                                        }
                                        else
                                        {
                                            // A row or column style entry overrides the
                                            // table-level pair even on primary positions.
                                            if (TableProperties.RowBackground != null && TableProperties.AlternatingRowBackground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Background = style == null ? colStyle.Background : style.Background });
                                            }
                                            if (TableProperties.RowForeground != null && TableProperties.AlternatingRowForeground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Foreground = style == null ? colStyle.Foreground : style.Foreground });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On alternating positions, the same rule applies with
                                        // AlternatingRowBackground and AlternatingRowForeground as
                                        // the fallbacks.
                                        if (style == null && colStyle == null)
                                        {
                                            if (TableProperties.RowBackground != null && TableProperties.AlternatingRowBackground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Background = TableProperties.AlternatingRowBackground });
                                            }
                                            if (TableProperties.RowForeground != null && TableProperties.AlternatingRowForeground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Foreground = TableProperties.AlternatingRowForeground });
                                            }
                                        }
                                        else
                                        {
                                            if (TableProperties.RowBackground != null && TableProperties.AlternatingRowBackground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Background = style == null ? colStyle.Background : style.Background });
                                            }
                                            if (TableProperties.RowForeground != null && TableProperties.AlternatingRowForeground != null)
                                            {
                                                e.BaseStyles.Add(new GridStyleInfo() { Foreground = style == null ? colStyle.Foreground : style.Foreground });
                                            }
                                        }
                                    }
                                }
                                else if (this.Grid != null && TableProperties.RowBackground != null && tableProperties.AlternatingRowBackground == null || TableProperties.RowForeground != null && tableProperties.AlternatingRowForeground == null)
                                {
                                    if (TableProperties.RowBackground != null && tableProperties.AlternatingRowBackground == null)
                                    {
                                        e.BaseStyles.Add(new GridStyleInfo() { Background = TableProperties.RowBackground });
                                    }
                                    if (TableProperties.RowForeground != null && tableProperties.AlternatingRowForeground == null)
                                    {
                                        e.BaseStyles.Add(new GridStyleInfo() { Foreground = TableProperties.RowForeground });
                                    }
                                }
                                else if (this.Grid != null && tableProperties.AlternatingRowBackground != null && TableProperties.RowBackground == null || tableProperties.AlternatingRowForeground != null && TableProperties.RowForeground == null)
                                {
                                    if (index % TableProperties.AlternatingRowCount != 0)
                                    {
                                        if (TableProperties.AlternatingRowBackground != null && TableProperties.RowBackground == null)
                                        {
                                            e.BaseStyles.Add(new GridStyleInfo() { Background = TableProperties.AlternatingRowBackground });
                                        }
                                        if (TableProperties.AlternatingRowForeground != null && TableProperties.RowForeground == null)
                                        {
                                            e.BaseStyles.Add(new GridStyleInfo() { Foreground = TableProperties.AlternatingRowForeground });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // When nested tables or a details view exist, the last column gets EmptyColumnStyle.
            // The ColumnIndex > 0 test keeps column 0 out even in a one-column grid.
            if (e.Cell.ColumnIndex > 0 && e.Cell.ColumnIndex == this.ColumnCount - 1 && (Table.HasNestedTables || Table.HasDetailsView))
            {
                e.BaseStyles.Add(EmptyColumnStyle);
            }

            // Column 0 counts as the indent column only when the row header is shown.
            bool isIndentColumn = false;
            if (TableProperties.ShowRowHeader)
            {
                isIndentColumn = e.Cell.ColumnIndex == 0 ? true : false;
            }

            // The resolved index is negative for column positions that have no visible column,
            // such as the leading offset columns.
            int index2 = GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, e.Cell.ColumnIndex);
            if (!isIndentColumn)
            {
                // HeaderRows - 1 is the last header row, and rows after it hold data.
                int lastArrayIndex = HeaderRows - 1;
                if (index2 >= 0 || e.Cell.RowIndex >= lastArrayIndex)
                {
                    // Header End Column
                    if (index2 == -1 && e.Cell.RowIndex > lastArrayIndex)
                    {
                        e.BaseStyles.Add(new GridStyleInfo() { Borders = new CellBordersInfo() { Right = GetValueCellBorders().Right, Top = new Pen(), Bottom = new Pen() } });
                    }
                    else if (index2 < 0 && e.Cell.RowIndex > lastArrayIndex)
                    {
                        e.BaseStyles.Add(new GridStyleInfo() { Borders = new CellBordersInfo() { Top = new Pen(), Bottom = new Pen() } });
                    }
                }
            }
            else
            {
                // In the row header column, data rows get IndentColumnStyle only when column 0 has
                // no visible column behind it.
                if (e.Cell.RowIndex > HeaderRows - 1)
                {
                    if (e.Cell.ColumnIndex == 0 && index2 < 0)
                    {
                        e.BaseStyles.Add(IndentColumnStyle);
                    }
                }
            }
        }


        /// <summary>
        /// Completes a cell's style in a fixed order: the IDataErrorInfo tool tip, then the base
        /// handler, then the user command, conditional formats and stored error values. The tool
        /// tip is set before the base call, so it is present even when the base handling marks the
        /// event handled and the method returns early.
        /// </summary>
        protected override void OnQueryCellInfo(GridQueryCellInfoEventArgs e)
        {
            // The style must be a GridDataStyleInfo, because the next line reads CellIdentity from
            // the cast result without a null check.
            var gridDataStyle = e.Style as GridDataStyleInfo;
            var cellIdentity = gridDataStyle.CellIdentity;

            if (Table.HasIDataErrorInfo && cellIdentity.TableCellType == GridDataTableCellType.RecordCell && cellIdentity.Record != null)
            {
                // HasIDataErrorInfo is the precondition that lets the record be cast to
                // IDataErrorInfo. The record is indexed by the column's mapping name to get that
                // column's error text.
                string cellValue = (cellIdentity.Record as IDataErrorInfo)[cellIdentity.Column.MappingName];

                if (IsLegacyDataTable)
                {
                    // For a legacy DataTable, the underlying DataRow's error text replaces the row
                    // view's text whenever the row implements IDataErrorInfo.
                    if ((cellIdentity.Record as DataRowView).Row is IDataErrorInfo dataRow)
                    {
                        cellValue = dataRow[cellIdentity.Column.MappingName];
                    }
                }

                // An empty error message is treated the same as no error. A message is shown as
                // the cell's tool tip.
                string errorValue = cellValue == null ? null : cellValue != string.Empty ? cellValue : null;
                if (errorValue != null)
                {
                    gridDataStyle.ToolTip = errorValue;
                }
            }

            base.OnQueryCellInfo(e);

            if (e.Handled)
            {
                return;
            }

            // The command gets the same event args and runs only when CanExecute accepts them.
            if (TableProperties.QueryCellInfoCommand != null && TableProperties.QueryCellInfoCommand.CanExecute(e))
            {
                TableProperties.QueryCellInfoCommand.Execute(e);
            }


            // Only record cells and unbound column cells get conditional formats and stored error
            // values.
            if (cellIdentity.TableCellType == GridDataTableCellType.RecordCell || cellIdentity.TableCellType == GridDataTableCellType.UnboundColumnCell)
            {
                if (Table.HasConditionalFormats)
                {
                    object record = cellIdentity.Record;

                    // Each format is evaluated against the current record. Every matching format
                    // is applied in list order with Override, so where two matching formats set
                    // the same property, the later one wins.
                    foreach (GridDataConditionalFormat cf in TableProperties.ConditionalFormats)
                    {
                        bool conditionIsMet = false;
                        try
                        {
                            if (IsLegacyDataTable)
                            {
                                // For a legacy DataTable, the compiled delegate receives the
                                // DataRow behind the record entry's DataRowView rather than the
                                // record object.
                                DataRow dataRow = ((DataRowView)cellIdentity.RecordEntry.Data).Row;
                                conditionIsMet = (bool)cf.GetCompiledDelegateForDataRow().DynamicInvoke(new object[] { dataRow });
                            }
                            else
                            {
                                // For non-legacy sources, an exception while evaluating the
                                // delegate only makes the condition false for this cell, and the
                                // loop moves on to the next format.
                                try
                                {

                                    var destinationColumn = cf.ApplyStyleToColumn;
                                    if (!string.IsNullOrEmpty(destinationColumn) && destinationColumn.Contains('.'))
                                    {
                                        conditionIsMet = (bool)cf.GetCompiledDelegate().DynamicInvoke(new object[] { record });
                                    }
                                    else
                                    {
                                        conditionIsMet = (bool)cf.GetCompiledDelegate().DynamicInvoke(new object[] { record });
                                    }
                                }
                                catch (Exception)
                                {
                                    conditionIsMet = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            conditionIsMet = false;
                            throw new InvalidOperationException(ex.Message);
                        }

                        if (conditionIsMet)
                        {
                            // An empty ApplyStyleToColumn styles every cell of the matching
                            // record. Otherwise only the cell whose column mapping name equals it
                            // is styled. For example, a format aimed at Price that matches a
                            // record restyles only that record's Price cell.
                            string destinationColumn = cf.ApplyStyleToColumn;

                            if (destinationColumn == string.Empty)
                            {
                                gridDataStyle.ModifyStyle(cf.Style, StyleModifyType.Override);
                            }
                            else if (cellIdentity.Column.MappingName == destinationColumn)
                            {
                                gridDataStyle.ModifyStyle(cf.Style, StyleModifyType.Override);
                            }
                        }
                    }

                    // When the table has conditional formats, the event is marked handled after
                    // the loop, whether or not any format matched.
                    e.Handled = true;
                }

                // If the record entry holds an error for this column, the displayed value is
                // replaced with the value stored in that error entry. This runs whether or not
                // conditional formats exist.
                GridDataRecord record2 = cellIdentity.RecordEntry;
                if (record2 != null)
                {
                    if (record2.HasErrors)
                    {
                        if (record2.ErrorList.ContainsKey(cellIdentity.Column.MappingName))
                        {
                            GridDataErrorInfo errorInfo = record2.ErrorList[cellIdentity.Column.MappingName];
                            gridDataStyle.CellValue = errorInfo.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides which cells merge into one covered range. Each matching branch sets e.Range and
        /// e.Handled, and the base handler is called at the end in every case except when the event
        /// was already handled on entry.
        /// </summary>
        protected override void OnQueryCoveredRange(GridQueryCoveredRangeEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            if (e.CellRowColumnIndex.RowIndex > -1 && e.CellRowColumnIndex.ColumnIndex > -1)
            {
                GridDataStyleInfo renderStyle = null;
                // The style is read from the grid's render style when a grid other than a nested
                // grid editor is attached; otherwise it comes from the model indexer.
                if (this.Grid != null && !(this.Grid is GridDataCellNestedGridEditor))
                {
                    renderStyle = this.Grid.GetRenderStyleInfo(e.CellRowColumnIndex).ModelStyle as GridDataStyleInfo;
                }
                else
                {
                    renderStyle = this[e.CellRowColumnIndex.RowIndex, e.CellRowColumnIndex.ColumnIndex] as GridDataStyleInfo;
                }

                // Unless nested grid resizing is enabled, the spans below stop one column earlier
                // than the last column.
                int paddingColumns = TableProperties.EnableNestedGridResizing ? 0 : 1;

                GridDataTableStyleInfoIdentity topCellStyleIdentity = renderStyle.CellIdentity;

                if (topCellStyleIdentity.TableCellType == GridDataTableCellType.NestedTableCell || topCellStyleIdentity.TableCellType == GridDataTableCellType.DetailsViewCell)
                {
                    // Without groups, the span starts after the row header, the record plus-minus
                    // column, and a details view column when there are nested tables or no record
                    // plus-minus. For example, a row header, plus-minus shown, a details view and
                    // no nested tables give 1 + 1 + 0 = 2. With groups, the helper's column offset
                    // is used instead.
                    int startColumn = 0;

                    if (!Table.HasGroups)
                    {
                        startColumn = TableProperties.ShowRowHeader ? 1 : 0;
                        startColumn = TableProperties.ShowRecordPlusMinus ? startColumn + 1 : startColumn;
                        startColumn = startColumn + (Table.HasDetailsView && (Table.HasNestedTables || !TableProperties.ShowRecordPlusMinus) ? 1 : 0);
                    }
                    else
                    {
                        startColumn = GridDataTableModelHelper.ResolveDefaultColumnOffset(this);
                    }

                    GridDataRecord record = renderStyle.CellIdentity.RecordEntry;

                    // Only an expanded nested table row or an expanded details view row is
                    // covered, from startColumn to ColumnCount - 1 - paddingColumns. With 10
                    // columns and a padding of 1, the span ends at column 8.
                    if ((record != null && topCellStyleIdentity.TableCellType == GridDataTableCellType.NestedTableCell && record.IsExpanded) || (topCellStyleIdentity.TableCellType == GridDataTableCellType.DetailsViewCell && record.IsDetailsViewExpanded))
                    {
                        int detailsAndNestedTableoffset = Table.HasNestedTables ? 1 : 1;

                        e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, startColumn, e.CellRowColumnIndex.RowIndex, (ColumnCount - detailsAndNestedTableoffset - paddingColumns))
                        {
                            SpanWholeRow = true
                        };

                        e.Handled = true;
                    }
                }
                else if (topCellStyleIdentity.TableCellType == GridDataTableCellType.GroupCaptionCell)
                {
                    // A group caption starts at the group's level when the row header is shown, or
                    // one column before it when it is not, plus one when the caption plus-minus is
                    // shown. Level 2 with both shown gives column 3. With 12 columns, nested
                    // tables, a details view and a padding of 1, the span ends at 12 - 2 - 1 = 9.
                    int summaryCellOffset = TableProperties.ShowRowHeader ? topCellStyleIdentity.Group.Level : topCellStyleIdentity.Group.Level - 1;
                    summaryCellOffset = TableProperties.ShowGroupCaptionPlusMinus ? summaryCellOffset + 1 : summaryCellOffset;
                    int detailsAndNestedTableOffset = Table.HasNestedTables ? 1 : 0;
                    detailsAndNestedTableOffset += Table.HasDetailsView ? 1 : 0;

                    // Cells left of the caption's start column are not covered.
                    if (summaryCellOffset <= e.CellRowColumnIndex.ColumnIndex)
                    {
                        e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, summaryCellOffset, e.CellRowColumnIndex.RowIndex, (ColumnCount - detailsAndNestedTableOffset - paddingColumns))
                        {
                            SpanWholeRow = true
                        };


                        e.Handled = true;
                    }
                }
                else if (topCellStyleIdentity.SummaryRow != null && (topCellStyleIdentity.TableCellType == GridDataTableCellType.SummaryCoveredCell || topCellStyleIdentity.TableCellType == GridDataTableCellType.GroupCaptionSummaryCoveredCell))
                {
                    // A summary covered cell spans from the queried column to ColumnCount minus
                    // the offset and padding. The offset is 2 with nested tables or 1 without,
                    // plus 1 for a details view. With 10 columns, no nested tables, a details view
                    // and a padding of 1, the span ends at 10 - 2 - 1 = 7.
                    int detailsAndNestedTableOffset = Table.HasNestedTables ? 2 : 1;
                    detailsAndNestedTableOffset += Table.HasDetailsView ? 1 : 0;

                    e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, e.CellRowColumnIndex.ColumnIndex, e.CellRowColumnIndex.RowIndex, (ColumnCount - detailsAndNestedTableOffset - paddingColumns))
                    {
                        SpanWholeRow = true
                    };

                    if (topCellStyleIdentity.SummaryRow.TitleColumnCount > 1)
                    {
                        // When the summary title spans several columns, columns are frozen and the
                        // cell lies within the title columns, the range is rebuilt. It starts
                        // after the row header and one column per grouped column, and ends at
                        // ColumnCount - paddingColumns. With a row header and two grouped columns,
                        // it starts at column 3. This path reads this.Grid without a null check.
                        if (e.CellRowColumnIndex.ColumnIndex <= topCellStyleIdentity.SummaryRow.TitleColumnCount && this.FrozenColumns > 0)
                        {
                            int i = 0;

                            if (TableProperties.ShowRowHeader)
                            {
                                i++;
                            }

                            GridDataControl grid = this.Grid.FindParentElementOfType<GridDataControl>();

                            if (grid != null)
                            {
                                i += grid.GroupedColumns.Count;
                            }

                            e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, i, e.CellRowColumnIndex.RowIndex, ColumnCount - paddingColumns);

                           System.Console.WriteLine(e.Range.ToString());
                        }
                    }

                    e.Handled = true;
                }
                else if (topCellStyleIdentity.TableCellType == GridDataTableCellType.SummaryTitleCell || topCellStyleIdentity.TableCellType == GridDataTableCellType.GroupCaptionSummaryTitleCell)
                {
                    // A summary title covers titleColumnCount columns starting at the queried
                    // column, less the padding. Column 2 with a count of 3 ends at column 4 when
                    // the padding is 1, which covers columns 2 to 4, or at column 5 when the
                    // padding is 0.
                    int titleColumnCount = topCellStyleIdentity.SummaryRow.TitleColumnCount;

                    e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, e.CellRowColumnIndex.ColumnIndex, e.CellRowColumnIndex.RowIndex, e.CellRowColumnIndex.ColumnIndex - paddingColumns + titleColumnCount);
                    e.Handled = true;
                }
                else if (topCellStyleIdentity.TableCellType == GridDataTableCellType.StackedColumnHeaderCell)
                {
                    var stackedHeader = topCellStyleIdentity.StackHeaderColumn;
                    var stackedRow = topCellStyleIdentity.StackHeaderRow;

                    // The helper gives the stacked header's start and end. A row header shifts
                    // only the start; without a row header, only the end moves back by one. Nested
                    // tables, a details view and, with grouping and caption plus-minus, the
                    // maximum group level then shift both ends. For example, helper values 0 and 3
                    // with a row header and nothing else give the range 1 to 3.
                    int startIndex = GridDataTableModelHelper.ResolveStartIndexOfStackedHeaderColumn(this, stackedRow, stackedHeader, e.CellRowColumnIndex.ColumnIndex);
                    startIndex = TableProperties.ShowRowHeader ? startIndex + 1 : startIndex;
                    int endIndex = GridDataTableModelHelper.ResolveEndIndexOfStackedHeaderColumn(this, stackedRow, stackedHeader);
                    endIndex = TableProperties.ShowRowHeader ? endIndex : endIndex - 1;


                    startIndex = Table.HasNestedTables ? startIndex + 1 : startIndex;
                    endIndex = Table.HasNestedTables ? endIndex + 1 : endIndex;

                    startIndex = Table.HasDetailsView ? startIndex + 1 : startIndex;
                    endIndex = Table.HasDetailsView ? endIndex + 1 : endIndex;

                    if (Table.HasGroups)
                    {
                        if (this.TableProperties.ShowGroupCaptionPlusMinus)
                        {
                            int maxLevel = Table.GroupModel.GetMaxLevel();
                            startIndex = startIndex + maxLevel;
                            endIndex = endIndex + maxLevel;
                        }
                    }

                    // ClipColumns is set only on stacked header ranges.
                    e.Range = new CoveredCellInfo(e.CellRowColumnIndex.RowIndex, startIndex, e.CellRowColumnIndex.RowIndex, endIndex)
                    {
                        ClipColumns = true
                    };
                    e.Handled = true;
                }
            }
            base.OnQueryCoveredRange(e);
        }


        /// <summary>
        /// Remove columns at the specified index.
        /// </summary>
        /// <param name="removeAtColumnIndex">The remove at column index.</param>
        /// <param name="count">The count.</param>
        /// <param name="moveCellsState">State of the move cells.</param>
        protected override void RemoveColumnsCore(int removeAtColumnIndex, int count, GridMoveCellsState moveCellsState)
        {
            // After the base removal, and only while the source list is changing, the matching
            // entry is removed from VisibleColumns with TableProperties events suspended. For a
            // GridDataMoveCellsState, the removed column is stored in the move state, where
            // InsertColumnsCore reads it back to reinsert the same column object.
            base.RemoveColumnsCore(removeAtColumnIndex, count, moveCellsState);

            if (IsInSourceListChanged)
            {
                TableProperties.SuspendEvents();

                int visibleColumnIndex = GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, removeAtColumnIndex);
                // Positions that do not map inside VisibleColumns, such as row header or indent
                // columns, leave VisibleColumns unchanged.
                if (visibleColumnIndex > -1 && visibleColumnIndex < TableProperties.VisibleColumns.Count)
                {
                    if (moveCellsState is GridDataMoveCellsState)
                    {
                        ((GridDataMoveCellsState)moveCellsState).CurrentRecordMoveState.Column = TableProperties.VisibleColumns[visibleColumnIndex];
                    }

                    TableProperties.VisibleColumns.RemoveAt(visibleColumnIndex);
                    InvalidateCell(GridRangeInfo.Col(removeAtColumnIndex));
                }

                TableProperties.ResumeEvents();
            }
        }


        /// <summary>
        /// Insert columns at the specified index.
        /// </summary>
        /// <param name="insertAtColumnIndex">The insert at column index.</param>
        /// <param name="count">The count.</param>
        /// <param name="moveCellsState">State of the move cells.</param>
        protected override void InsertColumnsCore(int insertAtColumnIndex, int count, GridMoveCellsState moveCellsState)
        {
            // After the base insertion, and only while the source list is changing, the column
            // held in the move state is inserted at the resolved visible index and the column is
            // invalidated. VisibleColumns changes only when the move state is a
            // GridDataMoveCellsState.
            base.InsertColumnsCore(insertAtColumnIndex, count, moveCellsState);

            if (IsInSourceListChanged)
            {
                TableProperties.SuspendEvents();

                GridDataCurrentRecordMoveState moveState = null;

                if (moveCellsState is GridDataMoveCellsState)
                {
                    moveState = ((GridDataMoveCellsState)moveCellsState).CurrentRecordMoveState;

                    int visibleColumnIndex = GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, insertAtColumnIndex);
                    if (visibleColumnIndex > -1)
                    {
                        TableProperties.VisibleColumns.Insert(visibleColumnIndex, moveState.Column);
                        InvalidateCell(GridRangeInfo.Col(insertAtColumnIndex));

                        // Inserting a column can change stacked header spans, so rows 0 through
                        // StackedHeaderRows.Count are repainted as well.
                        if (Table.HasStackedHeaders)
                        {
                            GridRangeInfo column = GridRangeInfo.Rows(0, TableProperties.StackedHeaderRows.Count);
                            InvalidateCell(column);
                        }
                    }
                }
                TableProperties.ResumeEvents();
            }
        }

        #endregion

        #region Internal Members

        /// <summary>
        /// Raises QueryUnboundCellInfo only when it has subscribers.
        /// </summary>
        internal void RaiseQueryUnboundCellInfo(GridQueryCellInfoEventArgs args)
        {
            if (QueryUnboundCellInfo != null)
            {
                this.QueryUnboundCellInfo(this, args);
            }
        }

        /// <summary>
        /// Finds a column's type by running the type delegate on the first item of the source
        /// collection. It returns null for an empty collection or when View does not implement
        /// IUnboundExpressionFunc. The expression is compiled again on every call.
        /// </summary>
        internal Type GetUnboundType(string propertyName)
        {
            System.Collections.IEnumerator enumerator = View.SourceCollection.GetEnumerator();
            if (!enumerator.MoveNext())
            {
                return null;
            }
            else
            {
                if (!(View is LantaDex.ReportComponent.Interfaces.IUnboundExpressionFunc))
                {
                    return null;
                }
                else
                {
                    return (Type)GetUnboundTypeExpressionFunc(propertyName).Compile().DynamicInvoke(new object[] { propertyName, enumerator.Current });
                }
            }
        }

        /// <summary>
        /// Returns null when no visible column has this mapping name or the column has no
        /// ValueConverter. Otherwise it builds the delegate once and caches it on the column. The
        /// delegate ignores its column name argument and passes the record as the value, with a
        /// null target type, ValueConverterParameter or the mapping name as the parameter, and the
        /// current culture. Because it captures the column, converter changes are seen on later
        /// calls.
        /// </summary>
        internal Func<string, object, object> GetConverterFunc(string propertyName)
        {
            GridDataVisibleColumn column = TableProperties.VisibleColumns.FirstOrDefault(v => v.MappingName == propertyName);

            if (column == null || column.ValueConverter == null)
            {
                return null;
            }
            else
            {
                if (column.ValueConverterFunc == null)
                {
                    column.ValueConverterFunc = (columnName, record) =>
                    {
                        return column.ValueConverter.Convert(record, null, column.ValueConverterParameter ?? column.MappingName, CultureInfo.CurrentCulture);
                    };
                }

                return column.ValueConverterFunc;
            }
        }

        /// <summary>
        /// Wraps the existing delegate in an anonymous object constant and invokes it through that
        /// property. The compiled lambda therefore calls the same delegate instance instead of
        /// rebuilding its logic. It returns null when there is no delegate. The four expression
        /// builders below follow the same pattern.
        /// </summary>
        internal Expression<Func<string, object, object>> GetConverterExpressionFunc(string propertyName)
        {

            var recordFunc = GetConverterFunc(propertyName);

            if (recordFunc != null)
            {
                var columnName = Expression.Parameter(typeof(string), "columnName");
                var record = Expression.Parameter(typeof(object), "record");
                var clousure = Expression.Constant(new { recordFunc });
                var recordExpr = Expression.Property(clousure, clousure.Type.GetProperty("recordFunc"));
                var body = Expression.Invoke(recordExpr, columnName, record);

                return Expression.Lambda<Func<string, object, object>>(body, columnName, record);
            }

            return null;
        }

        /// <summary>
        /// Only unbound visible columns match. The cached delegate is created only when the table
        /// has unbound columns; otherwise the column's existing UnboundFunc is returned, which may
        /// be null. A null value becomes an empty string.
        /// </summary>
        internal Func<string, object, object> GetUnboundFunc(string propertyName)
        {
            GridDataUnboundVisibleColumn column = TableProperties.VisibleColumns.OfType<GridDataUnboundVisibleColumn>().FirstOrDefault(v => v.MappingName == propertyName);

            if (column == null)
            {
                return null;
            }
            else
            {
                if (Table.HasUnboundColumns)
                {
                    if (column.UnboundFunc == null)
                    {
                        column.UnboundFunc = (columnName, record) =>
                        {
                            return Table.GetUnboundValue(record, columnName) ?? string.Empty;
                        };
                    }
                }
                return column.UnboundFunc;
            }
        }

        /// <summary>
        /// View must be a CollectionViewAdv for this cast. UnboundTypeFunc is a single model-level
        /// delegate shared by every column and created once. On each call it looks up the unbound
        /// delegate by the columnName it receives, not by propertyName, and returns the runtime
        /// type of the value, which is string when the value was null.
        /// </summary>
        internal Func<string, object, object> GetUnboundTypeFunc(string propertyName)
        {
            GridDataVisibleColumn column = TableProperties.VisibleColumns.OfType<GridDataVisibleColumn>().FirstOrDefault(v => v.MappingName == propertyName);

            if (column == null)
            {
                return null;
            }
            else
            {
                PropertyDescriptorCollection propertyDescriptors = ((CollectionViewAdv)View).GetItemProperties();

                if (Table.HasUnboundColumns)
                {
                    if (UnboundTypeFunc == null)
                    {
                        UnboundTypeFunc = (columnName, record) =>
                        {
                            if (propertyDescriptors != null)
                            {
                                return GetUnboundFunc(columnName)(columnName, record).GetType();
                            }

                            return null;
                        };
                    }
                }
                return UnboundTypeFunc;
            }
        }

        internal Expression<Func<string, object, object>> GetUnboundExpressionFunc(string propertyName)
        {
            // Forwards to the virtual builder so subclasses can replace how unbound value
            // expressions are built.
            return GetUnboundExpressionFuncMethod(propertyName);
        }

        protected virtual Expression<Func<string, object, object>> GetUnboundExpressionFuncMethod(string propertyName)
        {
            var recordFunc = GetUnboundFunc(propertyName);

            if (recordFunc != null)
            {
                var columnName = Expression.Parameter(typeof(string), "columnName");
                var record = Expression.Parameter(typeof(object), "record");
                var clousure = Expression.Constant(new { recordFunc });
                var recordExpr = Expression.Property(clousure, clousure.Type.GetProperty("recordFunc"));
                var body = Expression.Invoke(recordExpr, columnName, record);

                return Expression.Lambda<Func<string, object, object>>(body, columnName, record);
            }

            return null;
        }

        /// <summary>
        /// Builds the expression around the shared unbound type delegate, so the compiled result
        /// returns a Type boxed as object. GetUnboundType casts it back to Type.
        /// </summary>
        internal virtual Expression<Func<string, object, object>> GetUnboundTypeExpressionFunc(string propertyName)
        {
            var recordFunc = GetUnboundTypeFunc(propertyName);

            if (recordFunc != null)
            {
                var columnName = Expression.Parameter(typeof(string), "columnName");
                var record = Expression.Parameter(typeof(object), "record");
                var clousure = Expression.Constant(new { recordFunc });
                var recordExpr = Expression.Property(clousure, clousure.Type.GetProperty("recordFunc"));
                var body = Expression.Invoke(recordExpr, columnName, record);

                return Expression.Lambda<Func<string, object, object>>(body, columnName, record);
            }

            return null;
        }

        internal Expression<Func<string, object, object>> GetboundExpressionFunc(string propertyName)
        {
            // Forwards to the virtual builder so subclasses can replace how bound value
            // expressions are built.
            return GetboundExpressionFuncMethod(propertyName);
        }

        protected virtual Expression<Func<string, object, object>> GetboundExpressionFuncMethod(string propertyName)
        {
            var recordFunc = GetboundFunc(propertyName);

            if (recordFunc != null)
            {
                var columnName = Expression.Parameter(typeof(string), "columnName");
                var record = Expression.Parameter(typeof(object), "record");
                var clousure = Expression.Constant(new { recordFunc });
                var recordExpr = Expression.Property(clousure, clousure.Type.GetProperty("recordFunc"));
                var body = Expression.Invoke(recordExpr, columnName, record);

                return Expression.Lambda<Func<string, object, object>>(body, columnName, record);
            }

            return null;
        }

        internal virtual Expression<Func<string, object, object>> GetboundTypeExpressionFunc(string propertyName)
        {
            var recordFunc = GetboundTypeFunc(propertyName);

            if (recordFunc != null)
            {
                var columnName = Expression.Parameter(typeof(string), "columnName");
                var record = Expression.Parameter(typeof(object), "record");
                var clousure = Expression.Constant(new { recordFunc });
                var recordExpr = Expression.Property(clousure, clousure.Type.GetProperty("recordFunc"));
                var body = Expression.Invoke(recordExpr, columnName, record);

                return Expression.Lambda<Func<string, object, object>>(body, columnName, record);
            }

            return null;
        }

        /// <summary>
        /// The column lookup only gates the result. boundFunc is one model-level delegate shared by
        /// all columns, and it reads any property by the columnName it receives through the view's
        /// property access provider. View must be a CollectionViewAdv, and null values become an
        /// empty string.
        /// </summary>
        internal Func<string, object, object> GetboundFunc(string propertyName)
        {
            GridDataVisibleColumn column = TableProperties.VisibleColumns.OfType<GridDataVisibleColumn>().FirstOrDefault(v => v.MappingName == propertyName);

            if (column == null)
            {
                return null;
            }

            if (boundFunc == null)
            {
                boundFunc = (columnName, record) =>
                {
                    return ((CollectionViewAdv)View).GetPropertyAccessProvider().GetValue(record, columnName) ?? string.Empty;
                };
            }
            return boundFunc;
        }

        /// <summary>
        /// Shares one model-level delegate across columns, capturing the descriptors read when it
        /// is first built. It returns the value's runtime type, falls back to the matching property
        /// descriptor's type when the value is null, and returns null when there are no
        /// descriptors.
        /// </summary>
        internal Func<string, object, object> GetboundTypeFunc(string propertyName)
        {
            GridDataVisibleColumn column = TableProperties.VisibleColumns.OfType<GridDataVisibleColumn>().FirstOrDefault(v => v.MappingName == propertyName);

            if (column == null)
            {
                return null;
            }

            PropertyDescriptorCollection propertyDescriptors = ((CollectionViewAdv)View).GetItemProperties();

            if (boundTypeFunc == null)
            {
                boundTypeFunc = (columnName, record) =>
                {
                    if (propertyDescriptors != null)
                    {
                        object value = GetboundFunc(columnName)(columnName, record);

                        if (value != null)
                        {
                            return value.GetType();
                        }
                        else
                        {
                            PropertyDescriptor descriptor = propertyDescriptors.GetPropertyDescriptor(columnName);

                            if (descriptor != null)
                            {
                                return descriptor.PropertyType;
                            }
                        }
                    }

                    return null;
                };
            }
            return boundTypeFunc;
        }

        #endregion
    }
}
