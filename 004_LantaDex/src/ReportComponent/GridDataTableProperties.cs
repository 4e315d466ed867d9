using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Linq;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Where the table summaries are shown.
    /// </summary>
    public enum TableSummaryPosition
    {
        /// <summary>Below the records.</summary>
        Bottom,
        /// <summary>In the caption rows above the records.</summary>
        CaptionSummaryRow
    }

    /// <summary>
    /// How a summary column aggregates its values.
    /// </summary>
    public enum SummaryType
    {
        Count,
        Sum,
        Average,
        Min,
        Max,
        /// <summary>Through the column's CustomAggregate.</summary>
        Custom
    }

    /// <summary>
    /// How a drop-down cell takes its text.
    /// </summary>
    public enum GridDropDownStyle
    {
        /// <summary>Any text may be typed.</summary>
        Editable,
        /// <summary>Only an item of the list.</summary>
        Exclusive
    }

    /// <summary>
    /// A column of a summary row.
    /// </summary>
    public interface ISummaryColumn
    {
        SummaryType SummaryType { get; }

        /// <summary>Aggregates the values of a Custom summary.</summary>
        Func<IEnumerable, object> CustomAggregate { get; set; }
    }

    /// <summary>
    /// A row of summaries.
    /// </summary>
    public class GridDataSummaryRow : DependencyObject
    {
        public GridDataSummaryRow()
        {
            SummaryColumns = new List<ISummaryColumn>();
        }

        public List<ISummaryColumn> SummaryColumns { get; private set; }

        /// <summary>The number of columns the row's title spans.</summary>
        public int TitleColumnCount { get; set; }
    }

    /// <summary>
    /// The width of a data grid column: pixels, a share of the space left (Star) or fitted.
    /// </summary>
    public struct GridDataControlLength
    {
        public GridDataControlLength(double value)
            : this(value, GridControlLengthUnitType.Pixel)
        {
        }

        public GridDataControlLength(double value, GridControlLengthUnitType unitType)
            : this()
        {
            Value = value;
            UnitType = unitType;
        }

        public double Value { get; set; }

        public GridControlLengthUnitType UnitType { get; set; }
    }

    /// <summary>
    /// How a column's cells are shown and edited.
    /// </summary>
    public class GridDataColumnStyle : GridStyleInfo
    {
        public GridDataColumnStyle()
        {
            DateTimeEdit = new GridDateTimeEditStyleInfo();
        }

        /// <summary>The items of a drop-down cell.</summary>
        public IEnumerable ItemsSource { get; set; }

        public GridDropDownStyle DropDownStyle { get; set; }

        /// <summary>A check box cell also shows the undecided state.</summary>
        public bool IsThreeState { get; set; }

        /// <summary>How a date-time cell edits its value.</summary>
        public GridDateTimeEditStyleInfo DateTimeEdit { get; set; }
    }

    /// <summary>
    /// A column of a data grid: the record property it shows and how.
    /// </summary>
    public class GridDataVisibleColumn : IFilterDefinition
    {
        private double actualWidth = 100;

        public GridDataVisibleColumn()
        {
            Width = new GridDataControlLength(100);
            AllowSort = AllowDrag = AllowResize = AllowGroup = true;
            FilterValues = new List<object>();
        }

        /// <summary>A column whose cells are of the given kind.</summary>
        protected GridDataVisibleColumn(string cellType)
            : this()
        {
            ColumnStyle = new GridDataColumnStyle { CellType = cellType };
        }

        /// <summary>The record property the column shows.</summary>
        public string MappingName { get; set; }

        public string HeaderText { get; set; }

        /// <summary>The property sorted by (null: MappingName).</summary>
        public string SortMemberPath { get; set; }

        /// <summary>Columns, separated by ';', drawn again when this one changes.</summary>
        public string ReferenceFields { get; set; }

        public GridDataControlLength Width { get; set; }

        /// <summary>The width shown: a pixel width as given, else as the sizer made it.</summary>
        public double ActualWidth
        {
            get { return Width.UnitType == GridControlLengthUnitType.Pixel ? Width.Value : actualWidth; }
            set { actualWidth = value; }
        }

        public bool IsReadOnly { get; set; }

        public bool IsHidden { get; set; }

        /// <summary>True while a change of the column must not be told.</summary>
        [XmlIgnore]
        public bool IsInSuspend { get; set; }

        public bool AllowDrag { get; set; }

        public bool AllowFilter { get; set; }

        public bool AllowResize { get; set; }

        public bool AllowGroup { get; set; }

        public bool AllowSort { get; set; }

        public bool ShowColumnOptions { get; set; }

        /// <summary>The filter popup of the column (null: the plain one).</summary>
        [XmlIgnore]
        public object FilterPane { get; set; }

        public bool IsAdvancedFilteringMode { get; set; }

        /// <summary>The values a record's cell must hold to be shown (none: all).</summary>
        [XmlIgnore]
        public IList<object> FilterValues { get; private set; }

        public UpdateSourceTrigger UpdateMode { get; set; }

        [XmlIgnore]
        public DataTemplate HeaderCellTemplate { get; set; }

        [XmlIgnore]
        public GridDataColumnStyle ColumnStyle { get; set; }

        /// <summary>Converts the record to the value shown.</summary>
        [XmlIgnore]
        public IValueConverter ValueConverter { get; set; }

        [XmlIgnore]
        public object ValueConverterParameter { get; set; }

        [XmlIgnore]
        public Func<string, object, object> ValueConverterFunc { get; set; }
    }

    /// <summary>A column whose value does not come from the record (see QueryUnboundColumnValue).</summary>
    public class GridDataUnboundVisibleColumn : GridDataVisibleColumn
    {
        [XmlIgnore]
        public Func<string, object, object> UnboundFunc { get; set; }
    }

    public class GridDataDateTimeVisibleColumn : GridDataVisibleColumn
    {
        public GridDataDateTimeVisibleColumn() : base("DateTimeEdit") { }
    }

    public class GridDataIntegerEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataIntegerEditVisibleColumn() : base("IntegerEdit") { }
    }

    public class GridDataCheckBoxVisibleColumn : GridDataVisibleColumn
    {
        public GridDataCheckBoxVisibleColumn() : base("CheckBox") { }
    }

    public class GridDataDoubleEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataDoubleEditVisibleColumn() : base("DoubleEdit") { }
    }

    public class GridDataUpDownEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataUpDownEditVisibleColumn() : base("UpDownEdit") { }
    }

    public class GridDataCurrencyEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataCurrencyEditVisibleColumn() : base("CurrencyEdit") { }
    }

    public class GridDataMaskEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataMaskEditVisibleColumn() : base("MaskEdit") { }
    }

    public class GridDataPercentEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataPercentEditVisibleColumn() : base("PercentEdit") { }
    }

    public class GridDataTimeSpanEditVisibleColumn : GridDataVisibleColumn
    {
        public GridDataTimeSpanEditVisibleColumn() : base("TimeSpanEdit") { }
    }

    /// <summary>
    /// The columns of a data grid, in display order.
    /// </summary>
    public class GridDataVisibleColumns : List<GridDataVisibleColumn>, IDisposable
    {
        /// <summary>The column showing a property (null: none).</summary>
        public GridDataVisibleColumn this[string mappingName]
        {
            get { return this.FirstOrDefault(c => c.MappingName == mappingName); }
        }

        /// <summary>Lets go of the columns.</summary>
        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>A column the records are sorted by.</summary>
    public class GridDataSortColumn
    {
        public string ColumnName { get; set; }

        public ListSortDirection SortDirection { get; set; }

        [XmlIgnore]
        public IComparer<object> CustomComparer { get; set; }
    }

    /// <summary>A column the records are grouped by.</summary>
    public class GridDataGroupColumn
    {
        public string ColumnName { get; set; }

        /// <summary>Converts a value to its group key.</summary>
        [XmlIgnore]
        public IValueConverter Converter { get; set; }
    }

    /// <summary>A row of headers spanning several columns.</summary>
    public class GridDataStackedHeaderRow
    {
        public GridDataStackedHeaderRow()
        {
            StackedHeaderColumns = new List<GridDataStackedHeaderColumn>();
        }

        public List<GridDataStackedHeaderColumn> StackedHeaderColumns { get; set; }
    }

    /// <summary>A header over the columns it names.</summary>
    public class GridDataStackedHeaderColumn
    {
        public string HeaderText { get; set; }

        /// <summary>The mapping names of the columns below, separated by ','.</summary>
        public string ChildColumns { get; set; }
    }

    /// <summary>
    /// One test of a conditional format: a column's value against a value.
    /// </summary>
    public class GridDataCondition
    {
        public string ColumnName { get; set; }

        public GridDataConditionType ConditionType { get; set; }

        public object Value { get; set; }

        internal bool IsMet(object value)
        {
            int compare;
            try
            {
                object other = value != null && Value != null && value.GetType() != Value.GetType() && Value is IConvertible
                    ? Convert.ChangeType(Value, value.GetType(), CultureInfo.InvariantCulture) : Value;
                compare = Comparer.Default.Compare(value, other);
            }
            catch (Exception)
            {
                return false;
            }
            switch (ConditionType)
            {
                case GridDataConditionType.Equals: return compare == 0;
                case GridDataConditionType.NotEquals: return compare != 0;
                case GridDataConditionType.LessThan: return compare < 0;
                case GridDataConditionType.LessThanOrEqual: return compare <= 0;
                case GridDataConditionType.GreaterThan: return compare > 0;
                default: return compare >= 0;
            }
        }
    }

    /// <summary>
    /// A style applied to the cells of the records meeting every condition.
    /// </summary>
    public class GridDataConditionalFormat
    {
        private Func<object, bool> compiled;
        private Func<DataRow, bool> compiledForDataRow;

        public GridDataConditionalFormat()
        {
            Conditions = new List<GridDataCondition>();
            ApplyStyleToColumn = string.Empty;
        }

        public List<GridDataCondition> Conditions { get; private set; }

        /// <summary>The column styled (empty: the whole record).</summary>
        public string ApplyStyleToColumn { get; set; }

        [XmlIgnore]
        public GridStyleInfo Style { get; set; }

        /// <summary>The test of a record object (a Func&lt;object, bool&gt;).</summary>
        public Delegate GetCompiledDelegate()
        {
            if (compiled == null)
            {
                compiled = record => Conditions.All(c => c.IsMet(TypeDescriptor.GetProperties(record)[c.ColumnName]?.GetValue(record)));
            }
            return compiled;
        }

        /// <summary>The test of a DataRow (a Func&lt;DataRow, bool&gt;).</summary>
        public Delegate GetCompiledDelegateForDataRow()
        {
            if (compiledForDataRow == null)
            {
                compiledForDataRow = row => Conditions.All(c => c.IsMet(row[c.ColumnName] == DBNull.Value ? null : row[c.ColumnName]));
            }
            return compiledForDataRow;
        }

        /// <summary>Forgets the tests, to be made again for a new source.</summary>
        public void ResetCompiledDelegate()
        {
            compiled = null;
            compiledForDataRow = null;
        }
    }

    #region Appearences

    /// <summary>The look of the column headers.</summary>
    public class HeaderAppearence : Appearence
    {
        public Brush HeaderBackgroundBrush { get; set; }
        public Brush HeaderForegroundBrush { get; set; }
        public Brush HeaderHoverBackgroundBrush { get; set; }
        public Brush HeaderHoverForegroundBrush { get; set; }
        public Brush HeaderInnerBorder { get; set; }
        public Thickness HeaderInnerBorderThickness { get; set; }
        public Brush HeaderOptionsBorderBrush { get; set; }
        public Brush HeaderOptionsCheckedBackground { get; set; }
        public Brush HeaderOptionsHoverBackground { get; set; }
        public Brush FilterButtonInnerBrush { get; set; }
        public Brush FilterButtonOuterBrush { get; set; }
        public Brush FilterButtonHoverInnerBrush { get; set; }
        public Brush SortWidgetBrush { get; set; }
        public CellBordersInfo HeaderCellBorders { get; set; }
        public CellMarginsInfo HeaderTextMargins { get; set; }
        public GridFontInfo HeaderFont { get; set; }
    }

    /// <summary>The look of the rows, their headers and summaries.</summary>
    public class RowAppearence : Appearence
    {
        public Brush RowBackground { get; set; }
        public Brush RowHeaderBackground { get; set; }
        public Brush RowHeaderForeground { get; set; }
        public Brush RowHeaderSelectionBackground { get; set; }
        public Brush HighlightSelectionBackground { get; set; }
        public Brush HighlightSelectionForeground { get; set; }
        public Brush SummaryCaptionBackground { get; set; }
        public Brush SummaryCaptionForeground { get; set; }
        public GridFontInfo SummaryCaptionFont { get; set; }
        public Brush SummaryRowBackground { get; set; }
        public Brush SummaryRowForeground { get; set; }
        public GridFontInfo SummaryRowFont { get; set; }
    }

    /// <summary>The look of the group drop area.</summary>
    public class GroupAreaAppearence : Appearence
    {
        public Brush GroupAreaBackgroundBrush { get; set; }
        public Brush GroupAreaForegroundBrush { get; set; }
        public Brush DragDropIndicatorBrush { get; set; }
        public GridFontInfo GroupHeaderFont { get; set; }
        public CellBordersInfo GroupCellBorders { get; set; }
        public CellMarginsInfo GroupCellBorderMargins { get; set; }
    }

    /// <summary>
    /// Looks set on a table that win over its visual style (a null value takes the style's).
    /// </summary>
    public class GridDataStyleManager
    {
        public HeaderAppearence HeaderAppearence { get; set; }

        public RowAppearence RowAppearence { get; set; }

        public GroupAreaAppearence GroupAreaAppearence { get; set; }

        public ExpanderAppearence ExpanderAppearence { get; set; }
    }

    #endregion Appearences

    /// <summary>
    /// The settings of a data grid table: columns, sorting, grouping, relations, looks and how the
    /// source is read. Saved and loaded as XML (the members that can't be written are skipped).
    /// </summary>
    public class GridDataTableProperties
    {
        private int suspendCount;
        private bool eventsWired = true;
        internal bool inSortColumnsChanged;
        internal bool inGroupColumnsChanged;

        public GridDataTableProperties()
        {
            VisibleColumns = new GridDataVisibleColumns();
            SortColumns = new List<GridDataSortColumn>();
            GroupedColumns = new List<GridDataGroupColumn>();
            Relations = new List<GridDataRelation>();
            ConditionalFormats = new List<GridDataConditionalFormat>();
            StackedHeaderRows = new List<GridDataStackedHeaderRow>();
            SummaryColumns = new List<ISummaryColumn>();
            StyleManager = new GridDataStyleManager();
            AutoPopulateColumns = AutoPopulateRelations = true;
            AllowSort = AllowGroup = AllowDragColumns = AllowResizeColumns = AllowDelete = true;
            ShowRowHeader = ShowGroupCaptionPlusMinus = ShowRecordPlusMinus = true;
            AutoFocusCurrentItem = NotifyPropertyChanges = IsGroupsExpanded = SortWhenGrouped = true;
            AlternatingRowCount = 2;
            DefaultColumnWidth = 100;
            RowHeaderWidth = 18;
        }

        /// <summary>Raised when settings changed, once events are resumed.</summary>
        public event EventHandler Changed;

        #region Columns

        public GridDataVisibleColumns VisibleColumns { get; set; }

        public List<GridDataSortColumn> SortColumns { get; set; }

        public List<GridDataGroupColumn> GroupedColumns { get; set; }

        public List<GridDataRelation> Relations { get; set; }

        public List<GridDataConditionalFormat> ConditionalFormats { get; set; }

        public List<GridDataStackedHeaderRow> StackedHeaderRows { get; set; }

        [XmlIgnore]
        public List<ISummaryColumn> SummaryColumns { get; set; }

        [XmlIgnore]
        public GridDataSummaryRow CaptionSummaryRow { get; set; }

        public TableSummaryPosition TableSummaryPosition { get; set; }

        public bool AutoPopulateColumns { get; set; }

        public bool AutoPopulateRelations { get; set; }

        /// <summary>The child tables of every record are made once, when the source is read.</summary>
        public bool OneTimePopulateRelations { get; set; }

        public bool AutoGenerateColumnsInfo { get; set; }

        public double DefaultColumnWidth { get; set; }

        public int HeaderColumns { get; set; }

        public bool HideColumnsWhenGrouped { get; set; }

        public bool SortWhenGrouped { get; set; }

        public bool EnableTriStateSorting { get; set; }

        /// <summary>The sort column of a grouped column (null: none).</summary>
        public GridDataSortColumn GetSortColumnForGroup(GridDataGroupColumn group)
        {
            return SortColumns.FirstOrDefault(s => s.ColumnName == group.ColumnName);
        }

        #endregion Columns

        #region Behaviour

        public bool AllowDragColumns { get; set; }
        public bool AllowResizeColumns { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowDelete { get; set; }
        public bool ShowFilters { get; set; }
        public bool ShowFilterBar { get; set; }
        public bool ShowColumnOptions { get; set; }
        public bool ShowRowHeader { get; set; }
        public bool ShowRecordPlusMinus { get; set; }
        public bool ShowGroupCaptionPlusMinus { get; set; }
        public bool ShowGroupDropArea { get; set; }
        public bool EnableNestedGridResizing { get; set; }
        public bool EnablePaging { get; set; }
        public bool IsViewLevelPaging { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public bool PersistGroupsExpandState { get; set; }
        public bool IsGroupsExpanded { get; set; }
        public bool AutoFocusCurrentItem { get; set; }
        public bool NotifyPropertyChanges { get; set; }
        public bool NotifyComplexPropertyChanges { get; set; }
        public bool UsePLINQ { get; set; }
        public bool IsDynamicItemsSource { get; set; }
        public UpdateSourceTrigger UpdateMode { get; set; }
        public CompareOptions SortingOptions { get; set; }

        #endregion Behaviour

        #region Looks

        /// <summary>The name of the visual style (GridData&lt;name&gt;VisualStyle; empty: the default).</summary>
        public string VisualStyle { get; set; }

        public double RowHeaderWidth { get; set; }

        public int AlternatingRowCount { get; set; }

        [XmlIgnore]
        public Brush RowBackground { get; set; }

        [XmlIgnore]
        public Brush AlternatingRowBackground { get; set; }

        [XmlIgnore]
        public Brush RowForeground { get; set; }

        [XmlIgnore]
        public Brush AlternatingRowForeground { get; set; }

        [XmlIgnore]
        public GridDataStyleManager StyleManager { get; set; }

        [XmlIgnore]
        public DataTemplate HeaderCellTemplate { get; set; }

        #endregion Looks

        #region Source

        [XmlIgnore]
        public object ItemsSource { get; set; }

        /// <summary>The type of the records (null: taken from them).</summary>
        [XmlIgnore]
        public Type SourceType { get; set; }

        [XmlIgnore]
        public IComparer<object> CustomGroupComparer { get; set; }

        /// <summary>Gives the value of a record's column in place of its property.</summary>
        [XmlIgnore]
        public Expression<Func<string, object, object>> ExpressionFunc { get; set; }

        [XmlIgnore]
        public ICommand QueryCellInfoCommand { get; set; }

        /// <summary>The model the settings belong to.</summary>
        [XmlIgnore]
        public GridDataTableModel Model { get; set; }

        #endregion Source

        #region Events

        /// <summary>Holds back Changed until ResumeEvents.</summary>
        public void SuspendEvents()
        {
            suspendCount++;
        }

        public void ResumeEvents()
        {
            if (suspendCount > 0 && --suspendCount == 0 && eventsWired)
            {
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void WireEvents()
        {
            eventsWired = true;
        }

        public void UnwireEvents()
        {
            eventsWired = false;
        }

        #endregion Events

        /// <summary>
        /// Takes the settings of another table (with its columns, sorts and groups when
        /// withColumns).
        /// </summary>
        public void InitializeFrom(GridDataTableProperties source, bool withColumns = false)
        {
            string[] columnLists = { "VisibleColumns", "SortColumns", "GroupedColumns" };
            foreach (PropertyInfo property in typeof(GridDataTableProperties).GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.Name != "Model" && (withColumns || !columnLists.Contains(property.Name)))
                {
                    property.SetValue(this, property.GetValue(source, null), null);
                }
            }
        }
    }
}
