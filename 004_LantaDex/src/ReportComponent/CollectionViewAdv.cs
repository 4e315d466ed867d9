using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.Linq;

namespace LantaDex.ReportComponent
{
    #region Entries

    /// <summary>
    /// A row the data grid shows: a record, a group or a group's summaries.
    /// </summary>
    public class NodeEntry
    {
        /// <summary>The group holding the entry (null at the top).</summary>
        public Group Parent { get; set; }

        /// <summary>The depth of the entry's group (the top level is 0).</summary>
        public int Level { get; set; }
    }

    /// <summary>
    /// A record of the view, holding its data.
    /// </summary>
    public class RecordEntry : NodeEntry
    {
        public RecordEntry(object data)
        {
            Data = data;
        }

        /// <summary>The record's data.</summary>
        public object Data { get; private set; }

        /// <summary>The record's child tables are shown.</summary>
        public bool IsExpanded { get; set; }
    }

    /// <summary>
    /// A summary row of a group.
    /// </summary>
    public class SummaryRecordEntry : RecordEntry
    {
        public SummaryRecordEntry(object data) : base(data)
        {
        }
    }

    /// <summary>
    /// The summaries shown below the records of a group.
    /// </summary>
    public class GroupRecordEntry : NodeEntry
    {
        public GroupRecordEntry()
        {
            Summaries = new List<SummaryRecordEntry>();
        }

        public List<SummaryRecordEntry> Summaries { get; private set; }
    }

    /// <summary>
    /// The records sharing one key of a group description, or the groups below it.
    /// </summary>
    public class Group : NodeEntry
    {
        public Group()
        {
            Records = new List<RecordEntry>();
            Groups = new List<Group>();
            Details = new GroupRecordEntry();
            IsExpanded = true;
        }

        /// <summary>The key the records share.</summary>
        public object Key { get; set; }

        public bool IsExpanded { get; set; }

        /// <summary>True when the group holds records rather than groups.</summary>
        public bool IsBottomLevel
        {
            get { return Groups.Count == 0; }
        }

        public List<RecordEntry> Records { get; private set; }

        public List<Group> Groups { get; private set; }

        /// <summary>The summaries of the group.</summary>
        public NodeEntry Details { get; set; }

        /// <summary>The number of records in the group and the groups below it.</summary>
        public int GetRecordCount()
        {
            return IsBottomLevel ? Records.Count : Groups.Sum(g => g.GetRecordCount());
        }
    }

    /// <summary>
    /// The root group: its elements laid out as the grid shows them.
    /// </summary>
    public class TopLevelGroup : Group
    {
        public TopLevelGroup()
        {
            DisplayElements = new List<NodeEntry>();
        }

        /// <summary>The groups, records and summaries in display order.</summary>
        public List<NodeEntry> DisplayElements { get; private set; }

        /// <summary>Raised when display elements must be drawn again.</summary>
        public event EventHandler<GroupInvalidatedEventArgs> Invalidated;

        /// <summary>The position of a record's data among the display elements (-1: none).</summary>
        public int IndexOf(object data)
        {
            return DisplayElements.FindIndex(e => e is RecordEntry && Equals(((RecordEntry)e).Data, data));
        }

        /// <summary>Marks count display elements from index to be drawn again.</summary>
        public void Invalidate(int index, int count)
        {
            Invalidated?.Invoke(this, new GroupInvalidatedEventArgs(index, count));
        }

        /// <summary>The number of group levels.</summary>
        public int GetMaxLevel()
        {
            int level = 0;
            for (Group g = this; !g.IsBottomLevel; g = g.Groups[0])
            {
                level++;
            }
            return level;
        }

        /// <summary>Lays the groups out again.</summary>
        internal void Layout()
        {
            DisplayElements.Clear();
            AddElements(this);
        }

        private void AddElements(Group group)
        {
            foreach (Group child in group.Groups)
            {
                DisplayElements.Add(child);
                if (child.IsExpanded)
                {
                    if (child.IsBottomLevel)
                    {
                        DisplayElements.AddRange(child.Records);
                    }
                    else
                    {
                        AddElements(child);
                    }
                    GroupRecordEntry details = child.Details as GroupRecordEntry;
                    if (details != null)
                    {
                        DisplayElements.AddRange(details.Summaries);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Display elements of a group to draw again.
    /// </summary>
    public class GroupInvalidatedEventArgs : EventArgs
    {
        public GroupInvalidatedEventArgs(int index, int count)
        {
            Index = index;
            Count = count;
        }

        public int Index { get; private set; }

        public int Count { get; private set; }
    }

    /// <summary>
    /// The records of a view.
    /// </summary>
    public class RecordsList : List<RecordEntry>
    {
        /// <summary>The position of the record holding the data (-1: none).</summary>
        public int IndexOfRecord(object data)
        {
            return FindIndex(r => Equals(r.Data, data));
        }
    }

    #endregion Entries

    /// <summary>
    /// The view of a data grid over its source: the records filtered by Filter and the column
    /// filters, sorted by SortDescriptions, grouped by GroupDescriptions, with a current record.
    /// </summary>
    public class CollectionViewAdv : ICollectionViewAdv, IExcelLikeFilterExt, IPropertyAccessProvider
    {
        #region Fields

        private readonly Func<object, ICollectionViewAdv, RecordEntry> recordFactory;
        private readonly ObservableCollection<GroupDescription> groupDescriptions = new ObservableCollection<GroupDescription>();
        private readonly SortDescriptionCollection sortDescriptions = new SortDescriptionCollection();
        private readonly List<ICollectionView> listeners = new List<ICollectionView>();
        private Predicate<object> filter;
        private Func<string, object, object> customValueFunc;
        private PropertyDescriptorCollection itemProperties;
        private int deferLevel;

        #endregion Fields

        public CollectionViewAdv(IEnumerable source)
            : this(source, null)
        {
        }

        public CollectionViewAdv(IEnumerable source, Func<object, ICollectionViewAdv, RecordEntry> recordFactory)
        {
            this.recordFactory = recordFactory;
            Records = new RecordsList();
            TopLevelGroup = new TopLevelGroup();
            Relations = new List<GridDataRelation>();
            SortComparers = new Dictionary<string, IComparer<object>>();
            FilterPredicates = new List<IFilterDefinition>();
            IsGroupsExpanded = true;
            CurrentPosition = -1;
            Culture = CultureInfo.CurrentCulture;
            groupDescriptions.CollectionChanged += (s, e) => RefreshIfNotDeferred();
            ((INotifyCollectionChanged)sortDescriptions).CollectionChanged += (s, e) => RefreshIfNotDeferred();
            SetSource(source);
        }

        #region Properties

        public IEnumerable SourceCollection { get; private set; }

        public RecordsList Records { get; private set; }

        public TopLevelGroup TopLevelGroup { get; private set; }

        public List<GridDataRelation> Relations { get; private set; }

        public List<IFilterDefinition> FilterPredicates { get; set; }

        public Dictionary<string, IComparer<object>> SortComparers { get; private set; }

        public IComparer<object> GroupComparer { get; set; }

        public GridDataSummaryRow CaptionSummaryRow { get; set; }

        public bool EnablePaging { get; set; }

        public bool IsViewLevelPaging { get; set; }

        public PagedCollectionView PagedSource { get; set; }

        public bool PersistGroupsExpandedState { get; set; }

        public bool IsGroupsExpanded { get; set; }

        /// <summary>The dispatcher of the grid showing the view.</summary>
        public Dispatcher DispatchOwner { get; set; }

        /// <summary>How text values compare when sorted.</summary>
        public CompareOptions SortingOptions { get; set; }

        /// <summary>The view kept in step with this one's current item (see AddListener).</summary>
        public ICollectionView ExternalCollectionView
        {
            get { return listeners.LastOrDefault(); }
        }

        /// <summary>True when GroupDescriptions group the records.</summary>
        public bool IsGrouping
        {
            get { return groupDescriptions.Count > 0; }
        }

        /// <summary>The view offers no editing of its own: nothing is ever being edited or added.</summary>
        public bool IsEditingItem
        {
            get { return false; }
        }

        public bool IsAddingNew
        {
            get { return false; }
        }

        public bool IsExcelLikeFilter { get; set; }

        public bool? IsSelectAllFiltered { get; set; }

        #endregion Properties

        #region ICollectionView

        public CultureInfo Culture { get; set; }

        public Predicate<object> Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                RefreshIfNotDeferred();
            }
        }

        public bool CanFilter
        {
            get { return true; }
        }

        public SortDescriptionCollection SortDescriptions
        {
            get { return sortDescriptions; }
        }

        public bool CanSort
        {
            get { return true; }
        }

        public bool CanGroup
        {
            get { return true; }
        }

        public ObservableCollection<GroupDescription> GroupDescriptions
        {
            get { return groupDescriptions; }
        }

        public ReadOnlyObservableCollection<object> Groups
        {
            get { return IsGrouping ? new ReadOnlyObservableCollection<object>(new ObservableCollection<object>(TopLevelGroup.Groups)) : null; }
        }

        public bool IsEmpty
        {
            get { return Records.Count == 0; }
        }

        public object CurrentItem
        {
            get { return CurrentPosition >= 0 && CurrentPosition < Records.Count ? Records[CurrentPosition].Data : null; }
        }

        public int CurrentPosition { get; private set; }

        public bool IsCurrentAfterLast
        {
            get { return CurrentPosition >= Records.Count; }
        }

        public bool IsCurrentBeforeFirst
        {
            get { return CurrentPosition < 0; }
        }

        public event CurrentChangingEventHandler CurrentChanging;

        public event EventHandler CurrentChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler RecordPropertyChanged;

        public bool Contains(object item)
        {
            return Records.IndexOfRecord(item) >= 0;
        }

        public IDisposable DeferRefresh()
        {
            BeginInit();
            return new DeferHelper(this);
        }

        public void Refresh()
        {
            object current = CurrentItem;
            UnwireRecords();
            IEnumerable<object> items = SourceCollection == null ? Enumerable.Empty<object>() : SourceCollection.Cast<object>();
            if (filter != null)
            {
                items = items.Where(i => filter(i));
            }
            foreach (IFilterDefinition definition in FilterPredicates.Where(d => d.FilterValues != null && d.FilterValues.Count > 0))
            {
                items = items.Where(i => definition.FilterValues.Contains(GetValue(i, definition.MappingName)));
            }
            List<RecordEntry> records = items.Select(CreateRecordEntry).ToList();
            if (sortDescriptions.Count > 0)
            {
                records.Sort(new QueryableSortFieldComparer(sortDescriptions, GetItemProperties(), this, SortComparers, Culture, customValueFunc));
            }
            Records.Clear();
            Records.AddRange(records);
            BuildGroups();
            WireRecords();
            CurrentPosition = current == null ? -1 : Records.IndexOfRecord(current);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool MoveCurrentTo(object item)
        {
            return MoveCurrentToPosition(Records.IndexOfRecord(item));
        }

        public bool MoveCurrentToFirst()
        {
            return MoveCurrentToPosition(0);
        }

        public bool MoveCurrentToLast()
        {
            return MoveCurrentToPosition(Records.Count - 1);
        }

        public bool MoveCurrentToNext()
        {
            return MoveCurrentToPosition(CurrentPosition + 1);
        }

        public bool MoveCurrentToPrevious()
        {
            return MoveCurrentToPosition(CurrentPosition - 1);
        }

        public bool MoveCurrentToPosition(int position)
        {
            if (position < -1 || position > Records.Count || position == CurrentPosition)
            {
                return position == CurrentPosition && CurrentItem != null;
            }
            CurrentChangingEventArgs changing = new CurrentChangingEventArgs();
            CurrentChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return false;
            }
            CurrentPosition = position;
            CurrentChanged?.Invoke(this, EventArgs.Empty);
            foreach (ICollectionView listener in listeners)
            {
                listener.MoveCurrentTo(CurrentItem);
            }
            return CurrentItem != null;
        }

        public IEnumerator GetEnumerator()
        {
            return Records.Select(r => r.Data).GetEnumerator();
        }

        #endregion ICollectionView

        #region ICollectionViewAdv

        public PropertyDescriptorCollection GetItemProperties()
        {
            if (itemProperties == null)
            {
                ITypedList typed = SourceCollection as ITypedList;
                object first = SourceCollection == null ? null : SourceCollection.Cast<object>().FirstOrDefault();
                itemProperties = typed != null ? typed.GetItemProperties(null)
                    : first != null ? TypeDescriptor.GetProperties(first)
                    : SourceType != null ? TypeDescriptor.GetProperties(SourceType) : null;
            }
            return itemProperties;
        }

        /// <summary>Reads the columns of the records (through the custom function when one is set).</summary>
        public IPropertyAccessProvider GetPropertyAccessProvider()
        {
            return this;
        }

        public object GetValue(object record, string propertyName)
        {
            if (customValueFunc != null)
            {
                return customValueFunc(propertyName, record);
            }
            PropertyDescriptorCollection properties = record is ICustomTypeDescriptor || SourceCollection is ITypedList ? TypeDescriptor.GetProperties(record) : GetItemProperties();
            PropertyDescriptor descriptor = properties == null ? null : properties.GetPropertyDescriptor(propertyName);
            return descriptor == null ? null : descriptor.GetValue(record);
        }

        public void AddListener(ICollectionView view)
        {
            if (view != null && !listeners.Contains(view))
            {
                listeners.Add(view);
            }
        }

        public void SetCustomExpressionFunc(Expression<Func<string, object, object>> expressionFunc)
        {
            customValueFunc = expressionFunc == null ? null : expressionFunc.Compile();
        }

        public RecordEntry CreateRecordEntry(object record)
        {
            return recordFactory != null ? recordFactory(record, this) : new RecordEntry(record);
        }

        public void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
        }

        public void BeginInit()
        {
            deferLevel++;
        }

        public void EndInit()
        {
            if (deferLevel > 0 && --deferLevel == 0)
            {
                Refresh();
            }
        }

        public void CommitEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void CommitNew()
        {
        }

        public void CancelNew()
        {
        }

        public void Dispose()
        {
            UnwireRecords();
            Records.Clear();
            TopLevelGroup.Groups.Clear();
            TopLevelGroup.DisplayElements.Clear();
            listeners.Clear();
        }

        #endregion ICollectionViewAdv

        #region Grouping

        /// <summary>Builds the groups again after a record was added or removed.</summary>
        public void UpdateGroupingModel(CollectionViewAdv view, NotifyCollectionChangedEventArgs args, string propertyName)
        {
            view.Refresh();
        }

        private void BuildGroups()
        {
            Dictionary<object, bool> expanded = PersistGroupsExpandedState ? TopLevelGroup.Groups.ToDictionary(g => g.Key ?? DBNull.Value, g => g.IsExpanded) : null;
            TopLevelGroup.Groups.Clear();
            TopLevelGroup.Records.Clear();
            TopLevelGroup.Records.AddRange(Records);
            if (IsGrouping)
            {
                Split(TopLevelGroup, 0);
                if (expanded != null)
                {
                    foreach (Group g in TopLevelGroup.Groups)
                    {
                        bool isExpanded;
                        if (expanded.TryGetValue(g.Key ?? DBNull.Value, out isExpanded))
                        {
                            g.IsExpanded = isExpanded;
                        }
                    }
                }
            }
            TopLevelGroup.Layout();
        }

        private void Split(Group group, int level)
        {
            if (level >= groupDescriptions.Count)
            {
                return;
            }
            GroupDescription description = groupDescriptions[level];
            IEnumerable<IGrouping<object, RecordEntry>> keys = group.Records.GroupBy(r => description.GroupNameFromItem(r.Data, level, Culture));
            if (GroupComparer != null)
            {
                keys = keys.OrderBy(k => k.Key, GroupComparer);
            }
            foreach (IGrouping<object, RecordEntry> key in keys)
            {
                Group child = new Group { Key = key.Key, Parent = group, Level = level + 1, IsExpanded = IsGroupsExpanded };
                child.Records.AddRange(key);
                foreach (RecordEntry record in key)
                {
                    record.Parent = child;
                    record.Level = level + 1;
                }
                group.Groups.Add(child);
                Split(child, level + 1);
            }
            if (level > 0 || group.Groups.Count > 0)
            {
                group.Records.Clear();
            }
        }

        #endregion Grouping

        #region IExcelLikeFilterExt

        public void ExcelFilterPredicates(IQueryable source, out Expression predicate, out ParameterExpression paramExpression, string columnName)
        {
            paramExpression = Expression.Parameter(source.ElementType, "record");
            predicate = null;
            foreach (GridDataVisibleColumn column in FilterPredicates.OfType<GridDataVisibleColumn>().Where(c => c.MappingName != columnName))
            {
                Expression columnPredicate;
                ParameterExpression ignored;
                GetColumnPredicateExpression(source, out columnPredicate, out ignored, column);
                if (columnPredicate != null)
                {
                    columnPredicate = Expression.Invoke(Expression.Lambda(columnPredicate, ignored), paramExpression);
                    predicate = predicate == null ? columnPredicate : Expression.AndAlso(predicate, columnPredicate);
                }
            }
        }

        public void GetColumnPredicateExpression(IQueryable source, out Expression predicate, out ParameterExpression paramExpression, GridDataVisibleColumn column)
        {
            paramExpression = Expression.Parameter(source.ElementType, "record");
            predicate = null;
            if (column.FilterValues != null && column.FilterValues.Count > 0)
            {
                Expression value = Expression.Convert(Expression.PropertyOrField(paramExpression, column.MappingName), typeof(object));
                predicate = Expression.Call(Expression.Constant(column.FilterValues), typeof(ICollection<object>).GetMethod("Contains"), value);
            }
        }

        #endregion IExcelLikeFilterExt

        #region Helpers

        /// <summary>The type of the records (null: taken from them).</summary>
        protected Type SourceType { get; set; }

        /// <summary>Shows another source.</summary>
        protected void SetSource(IEnumerable source)
        {
            SourceCollection = source;
            itemProperties = null;
            if (deferLevel == 0)
            {
                Refresh();
            }
        }

        private void RefreshIfNotDeferred()
        {
            if (deferLevel == 0)
            {
                Refresh();
            }
        }

        private void WireRecords()
        {
            foreach (INotifyPropertyChanged item in Records.Select(r => r.Data).OfType<INotifyPropertyChanged>())
            {
                item.PropertyChanged += OnRecordPropertyChanged;
            }
        }

        private void UnwireRecords()
        {
            foreach (INotifyPropertyChanged item in Records.Select(r => r.Data).OfType<INotifyPropertyChanged>())
            {
                item.PropertyChanged -= OnRecordPropertyChanged;
            }
        }

        private void OnRecordPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RecordPropertyChanged?.Invoke(sender, e);
        }

        private class DeferHelper : IDisposable
        {
            private CollectionViewAdv view;

            public DeferHelper(CollectionViewAdv view)
            {
                this.view = view;
            }

            public void Dispose()
            {
                if (view != null)
                {
                    view.EndInit();
                    view = null;
                }
            }
        }

        #endregion Helpers
    }
}
