using System;
using System.Windows;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The arguments of a grid event.
    /// </summary>
    public class DeltaRoutedEventArgs : EventArgs
    {
        /// <summary>True marks the event as dealt with.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// The arguments of a grid event a handler may cancel.
    /// </summary>
    public class DeltaCancelRoutedEventArgs : DeltaRoutedEventArgs
    {
        /// <summary>True cancels the action.</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The default size of a grid's lines changed.
    /// </summary>
    public class DefaultLineSizeChangedEventArgs : EventArgs
    {
        public DefaultLineSizeChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; private set; }

        public double NewValue { get; private set; }
    }

    /// <summary>
    /// The arguments of the AdvanceFilteringOkButtonClick event of the data grid.
    /// </summary>
    public class AdvanceFilteringOkButtonClickEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the ChildModelLoaded event of the data grid.
    /// </summary>
    public class ChildModelLoadedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the ExceptionCatched event of the data grid.
    /// </summary>
    public class ExceptionCatchedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the ExportingToPdf event of the data grid.
    /// </summary>
    public class ExportingToPdfEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridCellComboValueChanged event of the data grid.
    /// </summary>
    public class GridCellComboValueChangedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridCellShowingDropDown event of the data grid.
    /// </summary>
    public class GridCellShowingDropDownEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataCurrentCellChanged event of the data grid.
    /// </summary>
    public class GridDataCurrentCellChanged : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataCurrentCellValidating event of the data grid.
    /// </summary>
    public class GridDataCurrentCellValidatingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataCurrentRecordSelectionChanged event of the data grid.
    /// </summary>
    public class GridDataCurrentRecordSelectionChangedEventArgs : DeltaRoutedEventArgs
    {
        /// <summary>The position of the new current record.</summary>
        public int NewIndex { get; set; }
    }

    /// <summary>
    /// The arguments of the GridDataCurrentRecordSelectionChanging event of the data grid.
    /// </summary>
    public class GridDataCurrentRecordSelectionChangingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataDetailsViewExpanded event of the data grid.
    /// </summary>
    public class GridDataDetailsViewExpandedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataDetailsViewExpanding event of the data grid.
    /// </summary>
    public class GridDataDetailsViewExpandingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataGroupedColumnsChanged event of the data grid.
    /// </summary>
    public class GridDataGroupedColumnsChangedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataInitializingNewItem event of the data grid.
    /// </summary>
    public class GridDataInitializingNewItemEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataNewRecordAdded event of the data grid.
    /// </summary>
    public class GridDataNewRecordAddedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataNewRecordAdding event of the data grid.
    /// </summary>
    public class GridDataNewRecordAddingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataOnDemandPageLoading event of the data grid.
    /// </summary>
    public class GridDataOnDemandPageLoadingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataQueryUnboundColumnCell event of the data grid.
    /// </summary>
    public class GridDataQueryUnboundColumnCellEventArgs : DeltaRoutedEventArgs
    {
        public RowColumnIndex Cell { get; set; }

        /// <summary>The style receiving the value.</summary>
        public GridDataStyleInfo Style { get; set; }

        public GridDataRecord RecordEntry { get; set; }

        public int RecordIndex { get; set; }

        public GridDataUnboundVisibleColumn UnboundColumn { get; set; }
    }

    /// <summary>
    /// The arguments of the GridDataRecordDeleted event of the data grid.
    /// </summary>
    public class GridDataRecordDeletedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRecordDeleting event of the data grid.
    /// </summary>
    public class GridDataRecordDeletingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRecordExpanding event of the data grid.
    /// </summary>
    public class GridDataRecordExpandingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRecordSelectionChanging event of the data grid.
    /// </summary>
    public class GridDataRecordSelectionChangingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRecordsSelectionChanged event of the data grid.
    /// </summary>
    public class GridDataRecordsSelectionChangedEventArgs : DeltaRoutedEventArgs
    {
        public GridDataRecordsSelectionChangedEventArgs(System.Collections.Generic.List<object> removedItems, System.Collections.Generic.List<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public System.Collections.Generic.List<object> RemovedItems { get; private set; }

        public System.Collections.Generic.List<object> AddedItems { get; private set; }
    }

    /// <summary>
    /// The arguments of the GridDataRowValidating event of the data grid.
    /// </summary>
    public class GridDataRowValidatingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRowValueCommitted event of the data grid.
    /// </summary>
    public class GridDataRowValueCommittedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRowValueCommittingCancelled event of the data grid.
    /// </summary>
    public class GridDataRowValueCommittingCancelledEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataRowValueCommitting event of the data grid.
    /// </summary>
    public class GridDataRowValueCommittingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GridDataSortColumnsChanged event of the data grid.
    /// </summary>
    public class GridDataSortColumnsChangedEventArgs : DeltaRoutedEventArgs
    {
        public System.Collections.Generic.List<GridDataSortColumn> AddedColumns { get; set; }

        public System.Collections.Generic.List<GridDataSortColumn> RemovedColumns { get; set; }

        public System.Collections.Specialized.NotifyCollectionChangedAction Action { get; set; }
    }

    /// <summary>
    /// The arguments of the GridDataSortColumnsChanging event of the data grid.
    /// </summary>
    public class GridDataSortColumnsChangingEventArgs : DeltaRoutedEventArgs
    {
        public System.Collections.Generic.List<GridDataSortColumn> AddedColumns { get; set; }

        public System.Collections.Generic.List<GridDataSortColumn> RemovedColumns { get; set; }

        public System.Collections.Specialized.NotifyCollectionChangedAction Action { get; set; }
    }

    /// <summary>
    /// The arguments of the GridFilter event of the data grid.
    /// </summary>
    public class GridFilterEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GroupCollapsed event of the data grid.
    /// </summary>
    public class GroupCollapsedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GroupCollapsing event of the data grid.
    /// </summary>
    public class GroupCollapsingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GroupExpanded event of the data grid.
    /// </summary>
    public class GroupExpandedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the GroupExpanding event of the data grid.
    /// </summary>
    public class GroupExpandingEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the HiddenRangeChanged event of the data grid.
    /// </summary>
    public class HiddenRangeChangedEventArgs : DeltaRoutedEventArgs
    {
    }

    /// <summary>
    /// The arguments of the PdfHeaderFooter event of the data grid.
    /// </summary>
    public class PdfHeaderFooterEventArgs : DeltaRoutedEventArgs
    {
    }


    /// <summary>The cell a data grid's context menu was opened on.</summary>
    public class GridDataContextMenuEventArgs : DeltaRoutedEventArgs
    {
        public RowColumnIndex Cell { get; set; }

        public GridDataStyleInfo Style { get; set; }
    }
}
