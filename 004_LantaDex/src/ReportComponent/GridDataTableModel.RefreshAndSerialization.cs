/*
 * Keeps the grid display in step with changes to bound records, and saves or restores the grid's
 * table settings as XML. When a record's property changes, InvalidateRecord finds the screen rows
 * it affects, including group summary and caption rows, and picks the visible columns whose
 * mapping matches the property. It hands each matching cell to RefreshRow, which invalidates the
 * cell or the whole row and may start a background flash through AnimateBackground. The
 * serialization members write or read GridDataTableProperties with XmlSerializer, and all three
 * read paths go through Apply, which copies the loaded settings into the live properties with
 * events suspended and then rebuilds columns and display. The remaining members build fresh
 * context menu item lists for column headers, records and group headers, enabling each entry from
 * the current sort, group and data state.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using LantaDex.ReportComponent.GridControl;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Represents a model that is used to display a list of objects in a <see cref="GridDataControl"/>.
    /// </summary>
    public partial class GridDataTableModel : GridModel, ISupportInitialize
    {
        #region Implementation
        /// <summary>
        /// Refresh and Invalidate the Record's corresponding cells.
        /// </summary>
        /// <param name="propertyName">The property name to refresh.</param>
        /// <param name="record">The record to refresh.</param>
        private void InvalidateRecord(string propertyName, object record)
        {
            // Group-related repainting runs only for grouped tables and is skipped while the model
            // is suspended; the per-cell refresh further down runs in either case.
            if (this.Table.HasGroups && !this.IsInSuspend)
            {
                // when the tables record is changed, also the group's summary records have to be updated.
                // we walk bottom up here through the groups to invalidate the indices.
                TopLevelGroup topLevelGroup = View.TopLevelGroup;

                // Finds the group that directly holds the record; a null result skips all group
                // repainting below.
                Group recordParentGroup = GetRecordParent(topLevelGroup, record);
                // when the record is in group , we have to redraw the displayelements, since a caption group row can be shown and hidden.
                if (recordParentGroup != null)
                {
                    // get index for parent group
                    int parentIndex = topLevelGroup.DisplayElements.IndexOf(recordParentGroup);

                    // Summary rows of a collapsed group aren't on screen, so they are only
                    // repainted when the group is expanded.
                    if (recordParentGroup.IsExpanded)
                    {
                        GroupRecordEntry details = recordParentGroup.Details as GroupRecordEntry;
                        if (details.Summaries.Count > 0)
                        {
                            // identity before recordcount + expander + max count of summaries to invalidate.
                            int index = parentIndex + recordParentGroup.GetRecordCount() + 1;
                            // Summary rows follow the caption row and the group's records, so they
                            // start at the caption position plus the record count plus one: a
                            // caption at 4 with 3 records and 2 summaries repaints positions 8 and
                            // 9.
                            topLevelGroup.Invalidate(index, details.Summaries.Count);
                        }
                    }

                    // if the caption is in a summaryrow position afterwards, we need to refresh this.
                    if (this.TableProperties.CaptionSummaryRow != null)
                    {
                        // IndexOf returns -1 when the group isn't among the display elements, and
                        // such a caption is not repainted.
                        if (parentIndex > -1)
                        {
                            // repaint the parent group since summaryrows are inserted afterwards.
                            topLevelGroup.Invalidate(parentIndex, 1);
                        }

                        // loop up here to refresh the totals of the outer group records.
                        for (Group currentParent = recordParentGroup.Parent; currentParent != null; currentParent = currentParent.Parent)
                        {
                            // Each ancestor caption can show totals that include this record, so
                            // every ancestor up to the top is repainted, skipping those not in the
                            // display list.
                            parentIndex = topLevelGroup.DisplayElements.IndexOf(currentParent);
                            if (parentIndex > -1)
                            {
                                topLevelGroup.Invalidate(parentIndex, 1);
                            }
                        }
                    }
                }
            }

            // Position of the record in the view's flat record list, or -1 when the view doesn't
            // hold it; -1 skips all cell refreshing and leaves only the table summary invalidation
            // at the end.
            int recordIndex = this.View.Records.IndexOfRecord(record);

            // Turns the record position into a grid row index, using the group-aware helper when
            // the table is grouped.
            int rowindex = !this.Table.HasGroups ? GridDataTableModelHelper.ResolvePositionToIndex(this, recordIndex) :
                GridDataTableModelHelper.ResolveGroupRecordPositionToIndex(this, recordIndex);

            IEnumerable<GridDataVisibleColumn> columns;
            // With complex property notification a column matches when its mapping name equals or
            // contains the property name, so a change to "City" reaches a column mapped to
            // "Address.City"; a null property name matches nothing here, while in the plain branch
            // it matches only columns whose mapping name is null.
            if (this.TableProperties.NotifyComplexPropertyChanges)
            {
                // The query is deferred: it is evaluated again by the loop and by the Count call
                // below, against the visible columns at that moment.
                columns = from v in this.TableProperties.VisibleColumns
                          where (propertyName != null && v.MappingName == propertyName) || (propertyName != null && v.MappingName != null && v.MappingName.Contains(propertyName))
                          select v;
            }
            else
                columns = from v in this.TableProperties.VisibleColumns
                          where v.MappingName == propertyName
                          select v;

            if (recordIndex > -1)
            {
                // Brings the current cell back into view after a record change, but not while the
                // left mouse button is down, when the grid has filters, or when the current cell
                // is already visible.
                if (Mouse.LeftButton != MouseButtonState.Pressed && TableProperties.AutoFocusCurrentItem && Grid != null
                    && !Grid.IsCellVisible(Grid.CurrentCell.CellRowColumnIndex)
                    && !this.Table.HasFilters)
                {
                    // Inside a nested grid editor the scroll only happens while editing.
                    if (!(Grid is GridDataCellNestedGridEditor) || IsEditing)
                        Grid.CurrentCell.ScrollInView();
                }

                foreach (var c in columns)
                {
                    // The visible column index is translated by the helper into the grid column
                    // position used to address cells.
                    int columnIndex = this.TableProperties.VisibleColumns.IndexOf(c);
                    int columnOffset = GridDataTableModelHelper.ResolveVisibleColumnIndexToPosition(this, columnIndex);
                    if (Grid != null)
                    {
                        // When the record's row is scrolled out of view no cell is repainted: the
                        // table summary is invalidated, any volatile style cached for the cell is
                        // dropped, and the method returns without touching further columns.
                        if (!Grid.ScrollRows.AnyVisibleLines(rowindex, rowindex))
                        {
                            InvalidateTableSummaryRow();
                            VolatileCellStyles.Clear(new RowColumnIndex(rowindex, columnOffset));
                            return;
                        }
                        else
                        {
                            // A visible row with an off-screen column is skipped unless the column
                            // declares reference fields, because RefreshRow also repaints the
                            // cells of the columns named there.
                            if (!(Grid.ScrollColumns.AnyVisibleLines(columnOffset, columnOffset) || !string.IsNullOrEmpty(c.ReferenceFields)))
                                continue;
                        }
                    }

                    // RefreshRow returns -1 when it has repainted the whole row or took the
                    // conditional format, expression or filter path; in either case the loop stops
                    // here.
                    if (RefreshRow(rowindex, columnOffset, RefreshWholeRow) == -1)
                        break;
                }

                // Reached when no visible column matches the property, for example when the
                // changed property isn't shown as a column.
                if (columns.Count() <= 0)
                {
                    // A change to a relation column re-creates the record's entry from the record,
                    // carrying over its expanded state.
                    if (this.TableProperties.Relations != null && this.TableProperties.Relations.Where(rel => rel.RelationalColumn == propertyName).Any())
                    {
                        // Ungrouped view: the entry is removed from the flat record list with a
                        // Remove notification at its old index, then a new entry is inserted at
                        // that same index with an Add notification, so listeners see a remove and
                        // add pair.
                        if (!(this.View as CollectionViewAdv).IsGrouping)
                        {
                            List<object> removeRecord = new List<object>() { record };
                            int removeRecordIndex = this.View.Records.IndexOfRecord(record);

                            if(removeRecordIndex > -1 && removeRecordIndex < this.View.Records.Count)
                            {
                                bool isExpanded = this.View.Records[removeRecordIndex].IsExpanded;


                                this.View.Records.RemoveAt(removeRecordIndex);

                                this.View.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removeRecord, removeRecordIndex));

                                // A new entry is created only if the view no longer reports the
                                // record as contained; otherwise nothing is re-inserted.
                                RecordEntry entry = this.View.Contains(record) ? null : this.View.CreateRecordEntry(record);
                                if (entry != null)
                                {
                                    this.View.Records.Insert(removeRecordIndex, entry);

                                    this.View.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, entry.Data, removeRecordIndex));

                                    if (isExpanded)
                                        entry.IsExpanded = true;
                                }
                            }
                        }
                        else
                        {
                            List<object> removeRecord = new List<object>() { record };
                            int removeRecordIndex = this.View.Records.IndexOfRecord(record);
                            if (removeRecordIndex > -1 && removeRecordIndex < this.View.Records.Count)
                            {
                                bool isExpanded = this.View.Records[removeRecordIndex].IsExpanded;
                                CollectionViewAdv collectionViewAdv = this.View as CollectionViewAdv;

                                // Grouped view: removal and re-adding go through the grouping
                                // model with index -1 instead of a flat position, passing the
                                // changed property name along.
                                collectionViewAdv.UpdateGroupingModel(collectionViewAdv, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, 
                                    removeRecord, -1), propertyName);

                                RecordEntry entry = this.View.Contains(record) ? null : this.View.CreateRecordEntry(record);
                                if (entry != null)
                                {
                                    collectionViewAdv.UpdateGroupingModel(collectionViewAdv, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                                     removeRecord, -1), propertyName);

                                    // The expanded flag is restored on whatever entry now sits at
                                    // the old flat index, which is the re-added record only if it
                                    // returned to that position.
                                    if (isExpanded)
                                        this.View.Records[removeRecordIndex].IsExpanded = true;
                                }
                            }
                        }
                    }

                    // Whole-row repaint for the record, since no single column matched.
                    RefreshRow(rowindex, 0, true);
                }
            }

            // Reached on every path except the early return for an off-screen row, which
            // invalidates the summary itself.
            this.InvalidateTableSummaryRow();
        }


        /// <summary>
        /// Repaints the table summary rows: between the header rows and the last frozen row when
        /// the summary sits at the caption position, otherwise in the footer. With 1 header row and
        /// 3 frozen rows rows 1 to 2 are repainted; with 50 rows and 2 footer rows the range is 48
        /// to 50. Does nothing without table summaries.
        /// </summary>
        private void InvalidateTableSummaryRow()
        {
            if (this.Table.HasTableSummaries)
            {
                if (this.TableProperties.TableSummaryPosition == TableSummaryPosition.CaptionSummaryRow)
                    this.InvalidateCell(GridRangeInfo.Rows(this.HeaderRows, this.FrozenRows - 1));
                else
                    this.InvalidateCell(GridRangeInfo.Rows(this.RowCount - this.FooterRows, this.RowCount));
            }
        }

        /// <summary>
        /// Repaints one cell or the whole row and returns -1 to stop the caller's column loop or 1
        /// to let it continue; only a single-cell refresh outside the format, expression and filter
        /// path returns 1.
        /// </summary>
        private int RefreshRow(int rowIndex, int colIndex, bool _RefreshWholeRow)
        {
            int result = 1;

            // ReferenceFields is a semicolon-separated list of column names: for "Price;Total" the
            // cells of both columns in the same row are invalidated, and names that don't resolve
            // to a visible column are skipped.
            if (!_RefreshWholeRow)
            {
                var visibleColumn = this.TableProperties.VisibleColumns.ElementAt(GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, colIndex));
                if (!string.IsNullOrEmpty(visibleColumn.ReferenceFields))
                {
                    string[] refereneFieldNames = visibleColumn.ReferenceFields.Split(new char[] { ';' });

                    foreach (string fieldName in refereneFieldNames)
                    {
                        GridDataVisibleColumn v = this.TableProperties.VisibleColumns[fieldName];
                        if (v != null)
                        {
                            int columnIndex = this.TableProperties.VisibleColumns.IndexOf(v);
                            int columnOffset = GridDataTableModelHelper.ResolveVisibleColumnIndexToPosition(this, columnIndex);
                            InvalidateCell(new RowColumnIndex(rowIndex, columnOffset));
                        }
                    }
                }

            }

            var ri = GridRangeInfo.Cell(rowIndex, colIndex);

            // This path always returns -1, so InvalidateRecord refreshes at most one matching
            // column while the table has conditional formats, expression columns or filters.
            if (this.Table.HasConditionalFormats || this.Table.HasExpressionColumns || this.Table.HasFilters)
            {
                if (rowIndex > -1 & _RefreshWholeRow)
                    InvalidateCell(GridRangeInfo.Row(rowIndex));
                else
                {
                    // The current cell is left alone while it is being edited so its editor isn't
                    // redrawn during editing; any other cell is invalidated directly.
                    var currentCell = this.CurrencyManager.CurrentCell;
                    if (currentCell.HasCurrentCell && currentCell.RowIndex == ri.Top
                        && currentCell.ColumnIndex == ri.Left)
                    {
                        if (!currentCell.IsEditing)
                        {
                            InvalidateCell(ri);
                            InvalidateVisual();
                        }
                    }
                    else
                        InvalidateCell(ri);

                    // The flash runs for the single cell even when it was the current cell being
                    // edited and was not invalidated.
                    this.AnimateBackground(ri.Top, ri.Left);
                }

                return -1;
            }
            else
            {
                if (_RefreshWholeRow)
                {
                    // A negative row index means the record has no grid row, so nothing is
                    // invalidated but -1 is still returned.
                    if (rowIndex > -1)
                    {
                        this.InvalidateCell(GridRangeInfo.Row(rowIndex));
                        InvalidateVisual();
                    }
                    return -1;
                }
                else
                {
                    // An empty range invalidates nothing, but the background flash below still
                    // runs with its coordinates.
                    if (ri.RangeType != GridRangeInfoType.Empty)
                    {
                        var currentCell = this.CurrencyManager.CurrentCell;
                        if (currentCell.HasCurrentCell && currentCell.RowIndex == ri.Top && currentCell.ColumnIndex == ri.Left)
                        {
                            if (!currentCell.IsEditing)
                            {
                                InvalidateCell(ri);
                                InvalidateVisual();
                            }
                        }
                        else
                            InvalidateCell(ri);
                    }

                    if (!_RefreshWholeRow)
                        this.AnimateBackground(ri.Top, ri.Left);
                }
            }
            return result;
        }


        /// <summary>
        /// Flashes a cell's background when background animation is enabled in the table style: a
        /// new brush animates its colour between the style's two colours and, in parallel, its
        /// opacity from 0.5 to 0.
        /// </summary>
        private void AnimateBackground(int rowindex, int colindex)
        {
            if (TableStyle.IsBackGroundAnimationEnabled == true)
            {
                SolidColorBrush scb = new SolidColorBrush();
                var ca = new ColorAnimation();
                ca.From = TableStyle.BackgroundAnimationFromColor;
                ca.To = TableStyle.BackgroundAnimationToColor;
                ca.AutoReverse = TableStyle.IsAutoReverseEnabled;
                ca.Duration = TableStyle.AnimationDuration;
                // FillBehavior.Stop returns the brush colour to its base value once the colour
                // animation ends.
                ca.FillBehavior = FillBehavior.Stop;
                scb.BeginAnimation(SolidColorBrush.ColorProperty, ca);
                this.Table.Model[rowindex, colindex].Background = scb;

                // A new name scope replaces the grid's previous one on every call, so registering
                // "BackgroundBrush" again doesn't collide with the name registered by an earlier
                // flash.
                NameScope.SetNameScope(this.Grid, new NameScope());
                this.Table.Model[rowindex, colindex].Background = scb;
                this.Grid.RegisterName("BackgroundBrush", scb);
                var animation = new DoubleAnimation();

                animation.From = 0.5;
                animation.To = 0;
                animation.Duration = this.TableStyle.AnimationDuration;
                animation.AutoReverse = false;
                // HoldEnd keeps the opacity at 0 after the animation, so the brush stays
                // transparent instead of returning to full opacity.
                animation.FillBehavior = FillBehavior.HoldEnd;
                // The storyboard locates the brush by the name registered in the grid's name
                // scope, so registration has to happen before Begin.
                Storyboard.SetTargetName(animation, "BackgroundBrush");
                Storyboard.SetTargetProperty(animation, new PropertyPath(Brush.OpacityProperty));
                var storyboard = new Storyboard();
                storyboard.Children.Add(animation);
                storyboard.Begin(this.Grid);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serializes the <see cref="TableProperties"/> of current GridTableModel to a XML File.
        /// </summary>
        /// <param name="fileName">The filename where to save the the serialized XML.</param>
        public override void Serialize(string fileName)
        {
            try
            {
                XmlSerializer xs = null;
                // XmlSerializer only handles derived column types it is told about, so each
                // specialised visible column class is listed; a column of any other derived type
                // makes serialization fail.
                Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                using (XmlTextWriter w = new XmlTextWriter(fileName, Encoding.Default))
                {
                    // The serializer writes straight to the file stream beneath the XmlTextWriter,
                    // so the writer's own encoding setting is not applied to the XML text;
                    // disposing the writer closes the file.
                    xs.Serialize(w.BaseStream, TableProperties);
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as an unwritable path, reaches the caller as the same
                // exception object.
                throw ex;
            }
        }

        /// <summary>
        /// Writes the same XML to a caller-supplied TextWriter; disposing the XmlTextWriter also
        /// closes that TextWriter, so the caller can't write to it afterwards.
        /// </summary>
        public override void SerializeToStream(System.IO.TextWriter textWriter)
        {
            try
            {
                XmlSerializer xs = null;
                Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                using (XmlTextWriter w = new XmlTextWriter(textWriter))
                {
                    xs.Serialize(w, TableProperties);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the XML as a string built in a StringWriter; because a StringWriter reports
        /// UTF-16, the XML declaration names that encoding.
        /// </summary>
        public override string SerializeAsString()
        {
            string serializedData = string.Empty;
            try
            {
                XmlSerializer xs = null;
                using (StringWriter textWriter = new StringWriter())
                {
                    Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                    xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                    using (XmlTextWriter w = new XmlTextWriter(textWriter))
                    {
                        xs.Serialize(w, TableProperties);
                    }
                    // The text is read after the XmlTextWriter has closed the StringWriter; its
                    // buffer stays readable after closing.
                    serializedData = textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return serializedData;
        }

        /// <summary>
        /// Deserializes a <see cref="TableProperties"/> from a XML file and applies it to this model.
        /// </summary>
        /// <param name="fileName">The filename where to read the serialized XML from.</param>
        public override void Deserialize(string fileName)
        {
            try
            {
                XmlSerializer xs = null;

                Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                using (XmlTextReader r = new XmlTextReader(fileName))
                {
                    // DTD processing is prohibited, so a document containing a DOCTYPE is rejected
                    // with an exception instead of being processed.
                    r.DtdProcessing = DtdProcessing.Prohibit;
                    // The parent GridDataControl is looked up before deserializing and used after
                    // Apply to reset its currency and selection.
                    var control = Grid.FindParentElementOfType<GridDataControl>();

                    GridDataTableProperties _tableProperties = (GridDataTableProperties)xs.Deserialize(r);
                    this.Apply(this, _tableProperties);
                    // Only this file-based overload clears selected ranges, resets the currency
                    // manager and empties the control's selection after applying; the TextReader
                    // and string overloads leave them as they are.
                    this.TableProperties.Model.SelectedRanges.Clear();
                    control.Model.CurrencyManager.Reset();
                    control.SelectedItems.Clear();
                    control.SelectedItem = null;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clears only the model's selected ranges, without the currency manager or control
        /// selection that Deserialize also resets.
        /// </summary>
        private void SelectionChanged_serialization()
        {
            this.TableProperties.Model.SelectedRanges.Clear();
        }
        /// <summary>
        /// Deserializes a <see cref="TableProperties"/> from a TextReader and applies it to this model.
        /// </summary>
        /// <param name="textReader">The TextReader where to read the serialized XML from.</param>
        public override void DeserializeFromStream(TextReader textReader)
        {
            try
            {
                XmlSerializer xs = null;
                Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                using (XmlTextReader r = new XmlTextReader(textReader))
                {
                    r.DtdProcessing = DtdProcessing.Prohibit;
                    GridDataTableProperties _tableProperties = (GridDataTableProperties)xs.Deserialize(r);
                    this.Apply(this, _tableProperties);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other serialization members, this one has no try block, so failures from the
        /// serializer or Apply propagate directly.
        /// </summary>
        public override void DeserializeFromString(string content)
        {
            using (StringReader sr = new StringReader(content))
            {
                XmlSerializer xs = null;
                Type[] types = new Type[]{
                            typeof(GridDataDateTimeVisibleColumn), typeof(GridDataIntegerEditVisibleColumn),typeof(GridDataCheckBoxVisibleColumn),typeof(GridDataDoubleEditVisibleColumn),
                        typeof(GridDataUpDownEditVisibleColumn),typeof(GridDataCurrencyEditVisibleColumn),typeof(GridDataMaskEditVisibleColumn),typeof(GridDataPercentEditVisibleColumn),typeof(GridDataTimeSpanEditVisibleColumn)};
                xs = new System.Xml.Serialization.XmlSerializer(typeof(GridDataTableProperties), types);
                using (XmlTextReader r = new XmlTextReader(sr))
                {
                    r.DtdProcessing = DtdProcessing.Prohibit;
                    GridDataTableProperties _tableProperties = (GridDataTableProperties)xs.Deserialize(r);
                    this.Apply(this, _tableProperties);
                }
            }
        }

        /// <summary>
        /// Copies loaded table properties into the live model. Model and table-property events are
        /// suspended first so the property copy doesn't raise individual notifications, and model
        /// events resume only after the view, source wiring and columns have been rebuilt.
        /// </summary>
        private void Apply(GridDataTableModel model, GridDataTableProperties tableProperties)
        {
            this.SuspendEvents();
            this.TableProperties.SuspendEvents();
            GridDataControl gridDataControl = Grid.FindParentElementOfType<GridDataControl>();

            // Holds the control's summary row collection from before the copy, or a new empty
            // collection when it had none, so custom aggregates can be recovered afterwards.
            FreezableCollection<GridDataSummaryRow> SummaryRows = new FreezableCollection<GridDataSummaryRow>();

            if (gridDataControl.SummaryRows.Count > 0)
            {
                SummaryRows = gridDataControl.SummaryRows;
            }

            this.TableProperties.InitializeFrom(tableProperties, true);
            if (gridDataControl.SummaryRows.Count > 0)
            {
                // After InitializeFrom, each Custom summary column on the control takes its
                // CustomAggregate from the column at the same row i and column j of the earlier
                // collection, so that collection must have an entry at each such position or the
                // indexer throws.
                for (int i = 0; i < gridDataControl.SummaryRows.Count; ++i)
                {
                    GridDataSummaryRow summaryRow = gridDataControl.SummaryRows[i];

                    for (int j = 0; j < summaryRow.SummaryColumns.Count; ++j)
                    {
                        ISummaryColumn summaryColumn = summaryRow.SummaryColumns[j];
                        if (summaryColumn.SummaryType == SummaryType.Custom)
                        {
                            ISummaryColumn summaryRowColumn = SummaryRows[i].SummaryColumns[j];
                            summaryColumn.CustomAggregate = summaryRowColumn.CustomAggregate;
                        }
                    }
                }
            }

            this.TableProperties.ResumeEvents();

            // An empty BeginInit/EndInit pair makes the view go through its end-of-initialization
            // step with the new properties.
            if (this.View != null)
            {
                this.View.BeginInit();
                this.View.EndInit();
            }

            // Columns are generated from the source only when the loaded settings define no
            // visible columns and allow auto population; a file listing 5 columns keeps those 5
            // even with AutoPopulateColumns set.
            bool autopopulateColumns = tableProperties.VisibleColumns.Count == 0 && tableProperties.AutoPopulateColumns;
            this.WireSourceList(autopopulateColumns);
            RefreshColumns(true, true);

            this.ResumeEvents();

            // The group drop area, when present, is refreshed after model events have resumed.
            if (gridDataControl.GroupDropAreaGrid != null)
            {
                gridDataControl.GroupDropAreaGrid.Refresh();
            }

            this.InvalidateDisplay();
        }

        #endregion 

        #region Member Functions

        /// <summary>
        /// Each read builds a new list of new MenuItem objects, so enabled and checked states
        /// reflect the model at the moment the menu is requested.
        /// </summary>
        internal System.Collections.IEnumerable DefaultHeaderContextMenuItems
        {
            get
            {
                return GetDefaultContextMenuItems();
            }
        }

        /// <summary>
        /// Returns the Context Menu ItemsSource used for the Default Context Menu.
        /// </summary>
        private IEnumerable GetDefaultContextMenuItems()
        {
            //// Support for DefaultContextMenu .
            List<object> items = new List<object>();
            MenuItem ascending = new MenuItem();
            ascending.Header = "Sort Ascending";
            ascending.Command = ContextMenuCommands.SortAscending;
            ascending.CommandParameter = tableProperties;

            // The theme dictionary is loaded from the component's Generic.xaml on every call;
            // icons are looked up by key, and a key that is missing or not an Image leaves the
            // icon null.
            ResourceDictionary Resources = new System.Windows.ResourceDictionary();
            Resources.Source = new Uri("/LantaDex.ReportComponent;component/GridDataControl/Control/Themes/Generic.xaml", UriKind.RelativeOrAbsolute);
            Image upImage = Resources["SortAscending"] as Image;
            ascending.Icon = upImage;

            MenuItem descending = new MenuItem();
            descending.Header = "Sort Descending";
            descending.Command = ContextMenuCommands.SortDescending;
            descending.CommandParameter = tableProperties;
            Image downImage = Resources["SortDescending"] as Image;
            descending.Icon = downImage;

            MenuItem clearsort = new MenuItem();
            clearsort.Header = "Clear Sort";
            clearsort.Command = ContextMenuCommands.ClearSort;
            clearsort.CommandParameter = tableProperties;
            clearsort.IsEnabled = false;
            Image clearsortImage = Resources["ClearSort"] as Image;
            clearsort.Icon = clearsortImage;

            MenuItem clearfilter = new MenuItem();
            clearfilter.Header = "Clear Filter";
            clearfilter.Command = ContextMenuCommands.ClearFilter;
            clearfilter.CommandParameter = tableProperties;
            Image clearfilterImage = Resources["ClearFilter"] as Image;
            clearfilter.Icon = clearfilterImage;

            MenuItem hidecolumn = new MenuItem();
            hidecolumn.Header = "Hide Column";
            hidecolumn.Command = ContextMenuCommands.HideColumn;
            hidecolumn.CommandParameter = tableProperties;

            MenuItem groupby = new MenuItem();
            groupby.Header = "GroupBy Column";
            groupby.Command = ContextMenuCommands.GroupBy;
            groupby.CommandParameter = tableProperties;
            Image groupbyImage = Resources["GroupBy"] as Image;
            groupby.Icon = groupbyImage;
            groupby.IsEnabled = true;

            MenuItem showGroupDropDown = new MenuItem();
            showGroupDropDown.Header = "GroupDropArea";
            showGroupDropDown.Command = ContextMenuCommands.HideGroupDropArea;
            showGroupDropDown.CommandParameter = tableProperties;

            MenuItem bestFit = new MenuItem();
            bestFit.Header = "Best Fit";
            bestFit.Command = ContextMenuCommands.BestFit;
            bestFit.CommandParameter = tableProperties;
            Image autofitImage = Resources["BestFit"] as Image;
            bestFit.Icon = autofitImage;
            // The column comes from the cell identity of the style stored with the last context
            // menu event, so contextMenuEventArgs must be set before this runs.
            GridDataStyleInfo styleInfo = new GridDataStyleInfo(this.contextMenuEventArgs.Style.CellIdentity);

            GridDataVisibleColumn column = styleInfo.CellIdentity.Column;
            // For a column sorted descending, Sort Ascending and Clear Sort are enabled and Sort
            // Descending disabled, and the reverse for ascending; if other columns are sorted but
            // not this one, the items keep their initial state with Clear Sort disabled.
            if (this.TableProperties.SortColumns.Count != 0)
            {
                foreach (GridDataSortColumn sortColumn in this.TableProperties.SortColumns)
                {
                    if (sortColumn.ColumnName == column.MappingName)
                    {
                        if (column.AllowSort)
                        {
                            if (sortColumn.SortDirection == ListSortDirection.Descending)
                            {
                                ascending.IsEnabled = true;
                                descending.IsEnabled = false;
                                clearsort.IsEnabled = true;
                            }
                            else
                            {
                                ascending.IsEnabled = false;
                                descending.IsEnabled = true;
                                clearsort.IsEnabled = true;
                            }
                        }
                        else
                        {
                            ascending.IsEnabled = false;
                            descending.IsEnabled = false;
                            clearsort.IsEnabled = false;
                        }
                        break;
                    }
                }
            }
            else
            {
                ascending.IsEnabled = true;
                descending.IsEnabled = true;
                clearsort.IsEnabled = false;
            }

            // Group By is checked when the column is among the grouped columns.
            if (this.TableProperties.GroupedColumns.Count != 0)
            {
                foreach (GridDataGroupColumn groupColumn in this.TableProperties.GroupedColumns)
                {
                    if (groupColumn.ColumnName == column.MappingName)
                    {
                        groupby.IsChecked = true;
                        groupby.IsEnabled = true;
                    }
                }
            }

            // These later checks override the earlier ones: a column that disallows grouping or
            // sorting gets those items disabled whatever its current sort or group state.
            if (!column.AllowGroup)
            {
                groupby.IsEnabled = false;
            }

            if (!column.AllowSort)
            {
                ascending.IsEnabled = false;
                descending.IsEnabled = false;
                clearsort.IsEnabled = false;
            }

            if (this.TableProperties.ShowGroupDropArea)
            {
                showGroupDropDown.IsChecked = true;
            }
            else
            {
                showGroupDropDown.IsChecked = false;
            }


            // With neither an items source nor source records every item in the menu is disabled.
            if (this.TableProperties.ItemsSource == null && this.SourceListCount == 0)
            {
                ascending.IsEnabled = false;
                descending.IsEnabled = false;
                clearsort.IsEnabled = false;
                clearfilter.IsEnabled = false;
                hidecolumn.IsEnabled = false;
                groupby.IsEnabled = false;
                showGroupDropDown.IsEnabled = false;
                bestFit.IsEnabled = false;
            }

            // Items come in four blocks separated by separators: the two sort directions, clear
            // sort and clear filter, column and grouping entries, then Best Fit.
            items.Add(ascending);
            items.Add(descending);

            items.Add(new Separator());
            items.Add(clearsort);
            items.Add(clearfilter);

            items.Add(new Separator());
            items.Add(hidecolumn);
            items.Add(groupby);
            items.Add(showGroupDropDown);

            items.Add(new Separator());
            items.Add(bestFit);

            return items;
        }

        /// <summary>
        /// Like the header menu property, each read builds a new item list.
        /// </summary>
        internal System.Collections.IEnumerable DefaultRecordContextMenuItems
        {
            get
            {
                return GetDefaultRecordContextMenuItems();
            }
        }

        /// <summary>
        /// Returns the Context Menu ItemsSource used for the Default Context Menu.
        /// </summary>
        private IEnumerable GetDefaultRecordContextMenuItems()
        {
            List<object> items = new List<object>();

            MenuItem delete = new MenuItem();
            delete.Header = "Delete";
            delete.Command = ContextMenuCommands.Delete;
            delete.CommandParameter = tableProperties;
            ResourceDictionary Resources = new System.Windows.ResourceDictionary();
            Resources.Source = new Uri("/LantaDex.ReportComponent;component/GridDataControl/Control/Themes/Generic.xaml", UriKind.RelativeOrAbsolute);
            Image deleteImage = Resources["Delete"] as Image;
            delete.Icon = deleteImage;

            items.Add(delete);

            // The single Delete entry is enabled exactly when the table properties allow deletion.
            if (this.TableProperties.AllowDelete == false)
            {
                delete.IsEnabled = false;
                return items;
            }
            else
            {
                delete.IsEnabled = true;
                return items;
            }
        }

        internal System.Collections.IEnumerable DefaultGroupHeaderContextMenuItems
        {
            get
            {
                return GetDefaultGroupHeaderContextMenuItems();
            }
        }

        /// <summary>
        /// Returns the Context Menu ItemsSource used for the Default Context Menu.
        /// </summary>
        private IEnumerable GetDefaultGroupHeaderContextMenuItems()
        {
            List<object> items = new List<object>();

            MenuItem expand = new MenuItem();
            expand.Header = "Expand";
            expand.Command = ContextMenuCommands.ExpandGroup;
            expand.CommandParameter = tableProperties;

            MenuItem collapse = new MenuItem();
            collapse.Header = "Collapse";
            collapse.Command = ContextMenuCommands.CollapseGroup;
            collapse.CommandParameter = tableProperties;

            // The clicked row is mapped to a position in the group model's display elements, and
            // the element there is treated as a Group.
            int groupRowIndex = GridDataTableModelHelper.ResolveIndexToGroupPosition(this, this.contextMenuEventArgs.Cell.RowIndex);
            Group group = this.Table.GroupModel.DisplayElements[groupRowIndex] as Group;
            // Only the action that changes the group's current state is enabled: Expand for a
            // collapsed group, Collapse for an expanded one.
            if (!group.IsExpanded)
            {
                expand.IsEnabled = true;
                collapse.IsEnabled = false;
            }
            else
            {
                expand.IsEnabled = false;
                collapse.IsEnabled = true;
            }
            items.Add(expand);
            items.Add(collapse);

            return items;
        }

        #endregion


    }
}
