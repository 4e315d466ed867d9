using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The state of the data grid model the other parts of the class share: its settings, table,
    /// view and source, and the helpers they call.
    /// </summary>
    public partial class GridDataTableModel
    {
        #region Fields

        /// <summary>The views made for sources, by source (see GetDefaultView).</summary>
        private static Dictionary<IEnumerable, ICollectionViewAdv> sourceListsKey;

        /// <summary>The model GetDefaultView makes its views with.</summary>
        private static readonly GridDataTableModel emptyModel = new GridDataTableModel();

        private GridDataTableProperties tableProperties;
        private readonly GridDataTable gridDataTable;
        private IGridDataVisualStyle visualStyle;
        private string visualStyleName;
        private bool isInitSuspended;
        private int _sortColumnVisibleIndexPosition = -1;
        private bool hasDisplayAttribute;
        private bool hasBindableAttribute;
        private bool isNotifyPropertyChangedWired;
        private bool refreshWholeRow;
        private bool isSortingApplied;
        private Func<string, object, object> boundFunc;
        private Func<string, object, object> boundTypeFunc;
        private Func<string, object, object> UnboundTypeFunc;

        /// <summary>The cell a context menu was opened on.</summary>
        private GridDataContextMenuEventArgs contextMenuEventArgs;

        #endregion Fields

        public GridDataTableModel()
        {
            gridDataTable = new GridDataTable(this);
            TableProperties = new GridDataTableProperties();
            CurrencyManager = new GridDataCurrencyManager(this);
            RowStyles = new Dictionary<int, GridStyleInfo>();
            ColStyles = new Dictionary<int, GridStyleInfo>();
            DetailsViewRows = new Dictionary<int, GridDataRecord>();
            CellSpanBackgrounds = new Dictionary<CoveredCellInfo, Brush>();
            EmptyColumnStyle = new GridStyleInfo { Enabled = false };
            IndentColumnStyle = new GridStyleInfo { Enabled = false };
        }

        #region Properties

        public GridDataTableProperties TableProperties
        {
            get { return tableProperties; }
            set
            {
                tableProperties = value;
                if (value != null)
                {
                    value.Model = this;
                }
            }
        }

        public GridDataTable Table
        {
            get { return gridDataTable; }
        }

        /// <summary>The view of the source.</summary>
        public ICollectionViewAdv View { get; set; }

        /// <summary>The source the view reads.</summary>
        public IEnumerable SourceList { get; set; }

        /// <summary>The number of records shown.</summary>
        public int SourceListCount { get; set; }

        /// <summary>The grid control showing the model.</summary>
        public GridControlBase Grid
        {
            get { return ActiveGridView; }
        }

        private GridControlBase grid
        {
            get { return ActiveGridView; }
        }

        /// <summary>The visual style TableProperties.VisualStyle names (GridData&lt;name&gt;VisualStyle).</summary>
        public IGridDataVisualStyle GridVisualStyle
        {
            get
            {
                string name = TableProperties.VisualStyle ?? string.Empty;
                if (visualStyle == null || visualStyleName != name)
                {
                    Type type = typeof(GridDataTableModel).Assembly.GetType("LantaDex.ReportComponent.GridData" + name + "VisualStyle");
                    visualStyle = type != null && typeof(IGridDataVisualStyle).IsAssignableFrom(type)
                        ? (IGridDataVisualStyle)Activator.CreateInstance(type) : new GridDataDefaultGridVisualStyle();
                    visualStyleName = name;
                }
                return visualStyle;
            }
        }

        public GridDataCurrencyManager CurrencyManager { get; private set; }

        /// <summary>False until the table is laid out from the view (see EnsureInitialized).</summary>
        public bool IsInitialized { get; set; }

        /// <summary>True while the source is let go.</summary>
        public bool IsSourceReset { get; set; }

        /// <summary>True while columns change because the source changed.</summary>
        public bool IsInSourceListChanged { get; set; }

        /// <summary>True while a filter refreshes the view (the display is then left alone).</summary>
        public bool RefreshFromFilter { get; set; }

        /// <summary>True while the current cell is edited.</summary>
        public bool IsEditing
        {
            get { return Grid != null && Grid.CurrentCell.IsEditing; }
        }

        public int FooterRows { get; set; }

        public int FooterColumns { get; set; }

        /// <summary>Styles set on rows, by row.</summary>
        public Dictionary<int, GridStyleInfo> RowStyles { get; private set; }

        /// <summary>Styles set on columns, by column.</summary>
        public Dictionary<int, GridStyleInfo> ColStyles { get; private set; }

        /// <summary>The records whose details view a row shows, by row.</summary>
        public Dictionary<int, GridDataRecord> DetailsViewRows { get; private set; }

        /// <summary>Backgrounds of covered ranges.</summary>
        public Dictionary<CoveredCellInfo, Brush> CellSpanBackgrounds { get; private set; }

        /// <summary>The style of the column after the last one.</summary>
        public GridStyleInfo EmptyColumnStyle { get; private set; }

        /// <summary>The style of the indent column.</summary>
        public GridStyleInfo IndentColumnStyle { get; private set; }

        /// <summary>Raised for the cells of unbound columns.</summary>
        public event GridQueryCellInfoEventHandler QueryUnboundCellInfo;

        #endregion Properties

        #region Helpers

        /// <summary>Counts the records shown again.</summary>
        internal void RefreshSourceListCount()
        {
            SourceListCount = View != null ? View.Records.Count : SourceList != null ? SourceList.Cast<object>().Count() : 0;
        }

        /// <summary>Lays the table out from its view when it is not.</summary>
        internal void EnsureInitialized()
        {
            if (IsInitialized || View == null)
            {
                return;
            }
            InitializeTable();
            RefreshColumns(true, true);
            Table.Refresh();
            IsInitialized = true;
        }

        /// <summary>Draws the whole table again.</summary>
        internal void InvalidateDisplay()
        {
            InvalidateCell(GridRangeInfo.Table());
            InvalidateVisual();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshSourceListCount();
            Table.Refresh();
        }

        /// <summary>A click on a column header sorts by the column.</summary>
        private void InternalGrid_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.RowIndex != TableProperties.StackedHeaderRows.Count)
            {
                return;
            }
            int index = GridDataTableModelHelper.ResolvePositionToVisibleColumnIndex(this, e.ColumnIndex);
            if (index >= 0 && index < TableProperties.VisibleColumns.Count)
            {
                SortColumn(TableProperties.VisibleColumns[index]);
            }
        }

        /// <summary>The borders of the record cells of the visual style.</summary>
        private CellBordersInfo GetValueCellBorders()
        {
            return GridVisualStyle.ValueCellBorders;
        }

        /// <summary>The width a new column gets, as Options.ColumnSizer asks (the last column fills with AutoWithLastColumnFill).</summary>
        private GridDataControlLength ResolveColumnSizer(int columnNumber, int columnCount)
        {
            switch (Options.ColumnSizer)
            {
                case GridControlLengthUnitType.Star:
                    return new GridDataControlLength(1, GridControlLengthUnitType.Star);
                case GridControlLengthUnitType.Auto:
                    return new GridDataControlLength(TableProperties.DefaultColumnWidth, GridControlLengthUnitType.Auto);
                case GridControlLengthUnitType.AutoWithLastColumnFill:
                    return columnNumber == columnCount ? new GridDataControlLength(1, GridControlLengthUnitType.Star)
                        : new GridDataControlLength(TableProperties.DefaultColumnWidth, GridControlLengthUnitType.Auto);
                default:
                    return new GridDataControlLength(TableProperties.DefaultColumnWidth);
            }
        }

        /// <summary>Reads the DisplayAttribute of a property; a property it keeps from generation is not shown.</summary>
        private void GetDisplayAttribute(PropertyDescriptor pd, ref bool isValidProperty, ref bool hasAttribute, out DisplayAttribute attribute)
        {
            attribute = pd.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                hasAttribute = true;
                if (attribute.GetAutoGenerateField() == false)
                {
                    isValidProperty = false;
                }
            }
        }

        /// <summary>Reads the BindableAttribute of a property; only bindable properties are shown.</summary>
        private void GetBindableAttribute(PropertyDescriptor pd, ref bool isValidProperty, ref bool hasAttribute, out BindableAttribute attribute)
        {
            attribute = pd.Attributes.OfType<BindableAttribute>().FirstOrDefault();
            if (attribute != null)
            {
                hasAttribute = true;
                isValidProperty = isValidProperty && attribute.Bindable;
            }
        }

        /// <summary>Takes the column's header from its DisplayAttribute.</summary>
        private void ProcessDisplayAttribute(DisplayAttribute attribute, GridDataVisibleColumn column)
        {
            if (attribute == null)
            {
                return;
            }
            string header = attribute.GetShortName() ?? attribute.GetName();
            if (!string.IsNullOrEmpty(header))
            {
                column.HeaderText = header;
            }
        }

        /// <summary>Shows the records of a collection property as a nested table.</summary>
        private void ExtractRelationalColumn(PropertyDescriptor pd)
        {
            GridDataRelation relation = new GridDataRelation { RelationType = RelationType.MasterDetails, RelationalColumn = pd.Name };
            TableProperties.Relations.Add(relation);
            View.Relations.Add(relation);
        }

        #endregion Helpers
    }
}
