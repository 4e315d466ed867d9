using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq.Expressions;
using LantaDex.ReportComponent.Linq;

namespace LantaDex.ReportComponent.Interfaces
{
    /// <summary>
    /// The view the data grid shows its source through: the records after filter and sort, their
    /// groups, the relations to child tables and the editing state of the current record.
    /// </summary>
    public interface ICollectionViewAdv : ICollectionView, IDisposable
    {
        /// <summary>The records, in the order shown.</summary>
        RecordsList Records { get; }

        /// <summary>The root of the groups (the records grouped by GroupDescriptions).</summary>
        TopLevelGroup TopLevelGroup { get; }

        /// <summary>The relations to child tables.</summary>
        List<GridDataRelation> Relations { get; }

        /// <summary>The column filters applied to the records.</summary>
        List<IFilterDefinition> FilterPredicates { get; set; }

        /// <summary>Comparers of the sorted columns, by column name.</summary>
        Dictionary<string, IComparer<object>> SortComparers { get; }

        /// <summary>The comparer of the group keys (null: the default).</summary>
        IComparer<object> GroupComparer { get; set; }

        /// <summary>The summary row shown in each group caption.</summary>
        GridDataSummaryRow CaptionSummaryRow { get; set; }

        bool EnablePaging { get; set; }

        bool IsViewLevelPaging { get; set; }

        /// <summary>The paged source the view was given, if any.</summary>
        PagedCollectionView PagedSource { get; set; }

        /// <summary>Keep the expanded state of groups when they are rebuilt.</summary>
        bool PersistGroupsExpandedState { get; set; }

        /// <summary>New groups start expanded.</summary>
        bool IsGroupsExpanded { get; set; }

        bool IsEditingItem { get; }

        bool IsAddingNew { get; }

        /// <summary>A property of a record changed.</summary>
        event PropertyChangedEventHandler RecordPropertyChanged;

        /// <summary>The properties of the records.</summary>
        PropertyDescriptorCollection GetItemProperties();

        /// <summary>Keeps another view's current item in step with this one.</summary>
        void AddListener(ICollectionView view);

        /// <summary>A function that gives the value of a record's column.</summary>
        void SetCustomExpressionFunc(Expression<Func<string, object, object>> expressionFunc);

        /// <summary>A record entry for a source item.</summary>
        RecordEntry CreateRecordEntry(object record);

        /// <summary>Raises CollectionChanged.</summary>
        void OnCollectionChanged(NotifyCollectionChangedEventArgs args);

        void BeginInit();

        void EndInit();

        void CommitEdit();

        void CancelEdit();

        void CommitNew();

        void CancelNew();
    }

    /// <summary>
    /// A view that reads unbound column values through expression functions.
    /// </summary>
    public interface IUnboundExpressionFunc
    {
    }
}
