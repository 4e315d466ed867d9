using System;
using System.Collections;
using System.ComponentModel;

namespace LantaDex.ReportComponent
{
  /// <summary>
	/// Specifies the values used for specifying the behavior for handling focus.
	/// </summary>
	public enum AddNewRowBehaviour
  {
    /// <summary>
    /// cannot delete the first row if cannot delete the first row if 
    /// FirstRowHeader is True and we attempt to remove the row, the request is denied.
    /// </summary>
    Default = 0,

    /// <summary>
    ///one item If you attempt to remove a row and it is the only row in the control, 
    ///that row is blanked Out.
    /// </summary>
    AtleastOneItem = 1
  }

  /// <summary>
  /// Specifies the delegate that handle FilterDialogOkButtonClick
  /// </summary>
  /// <param name="sender">The event sender</param>
  /// <param name="args">The Event args</param>
  public delegate void AdvanceFilteringOkButtonClickEventHandler(object sender, AdvanceFilteringOkButtonClickEventArgs args);

  /// <summary>
  /// Specifies the constants that define the filtering is with or without wild chard characters.
  /// </summary>
  public enum AlphaNumericFilterType
  {
    /// <summary>
    /// Filter with wildchard characters.
    /// </summary>
    WithWildcard = 0,

    /// <summary>
    /// Filter without wildchard characters.
    /// </summary>
    WithoutWildcard = 1
  }

  /// <summary>
  /// Specifies how can DataGrid scroll.
  /// </summary>
  public enum AutoScrollOrientation
  {
    /// <summary>
    /// Specifies that the DataGrid should stop scrolling.
    /// </summary>
    None = 0,

    /// <summary>
    /// Specifies that the DataGrid should scroll horizontally.
    /// </summary>
    Horizontal = 1,

    /// <summary>
    /// Specifies that the DataGrid should scroll vertically.
    /// </summary>
    Vertical = 2,

    /// <summary>
    /// Specifies that the DataGrid should scroll both horizontally and vertically.
    /// </summary>
    Both = 3
  }


  /// <summary>
  /// Indicates what type of cell is being used at this time
  /// </summary>
  public enum CellTypes
  {
    /// <summary>
    /// ComboBox cell
    /// </summary>
    ComboBox,
    /// <summary>
    /// TextBox cell
    /// </summary>
    TextBox
  }

  /// <summary>
  /// Specifies the delegate that handle ChildModelLoaded
  /// </summary>
  /// <param name="sender">The event sender</param>
  /// <param name="args">The Event args</param>
  public delegate void ChildModelLoadedEventHandler(object sender, ChildModelLoadedEventArgs args);

  /// <summary>
  /// Specifies the delegate that handle ClearMenuItemClick
  /// </summary>
  /// <param name="sender">The event sender</param>
  /// <param name="args">The Event args</param>
  public delegate void ClearMenuItemClickEventHandler(object sender, DeltaRoutedEventArgs args);

  /// <summary>
  /// Only Zlib and LZW name compression schemes. ASCII85 is a binary-to-text encoding that turns
  /// every 4 bytes into up to 5 characters, so it enlarges data rather than shrinking it.
  /// </summary>
  internal enum CompressionType
  {
    /// <summary>
    /// As the first member, None is also the default value of an unassigned CompressionType.
    /// </summary>
    None,
    Zlib,
    LZW,
    ASCII85
  }

  /// <summary>
	/// Specifies the constants that define context menu options.
	/// </summary>
	public enum ContextMenuOptions
  {
    /// <summary>
    /// Marks, clears, copies, pastes and cuts
    /// </summary>
    Default = 0,

    /// <summary>
    /// Can add their own MenuItem Content and do their own executeAction
    /// </summary>
    Custom = 1,

    /// <summary>
    /// Can get both two.
    /// </summary>
    CustomWithDefault = 2
  }

  /// <summary>
  /// Specifies the data source type.
  /// </summary>
  public enum DataSourceTypeDefine
  {
    /// <summary>
    /// Sets the data source as System.Data.DataTable
    /// </summary>
    DataTable,
    /// <summary>
    /// Sets the data source as Image.
    /// </summary>
    Image,
    /// <summary>
    /// Sets the data source as Control.
    /// </summary>
    Control,
    /// <summary>
    /// Sets the data source as a Npoi Object.
    /// </summary>
    Npoi
  }

  /// <summary>
	/// Specifies the constants that define the data type of a field or property.
	/// </summary>
	public enum DataType
  {
    /// <summary>
    /// A signed 16-bit Int16 value
    /// </summary>
    Int16,

    /// <summary>
    /// A signed 32-bit Int32 value
    /// </summary>
    Int32,

    /// <summary>
    /// A signed 64-bit Int64 value
    /// </summary>
    Int64,

    /// <summary>
    /// A Double value
    /// </summary>
    Double,

    /// <summary>
    /// A Decimal value
    /// </summary>
    Decimal,

    /// <summary>
    /// A Float value
    /// </summary>
    Float,

    /// <summary>
    /// A Unicode object
    /// </summary>
    String,

    /// <summary>
    /// A Boolean object
    /// </summary>
    Boolean,

    /// <summary>
    /// A System.DateTime value
    /// </summary>
    DateTime,

    /// <summary>
    /// A nullable type of Int16
    /// </summary>
    NullableInt16,

    /// <summary>
    /// A nullable type of Int32
    /// </summary>
    NullableInt32,

    /// <summary>
    /// A nullable type of Int64
    /// </summary>
    NullableInt64,

    /// <summary>
    /// A nullable type of Double
    /// </summary>
    NullableDouble,

    /// <summary>
    /// A nullable type of Decimal
    /// </summary>
    NullableDecimal,

    /// <summary>
    /// A nullable type of float
    /// </summary>
    NullableFloat,

    /// <summary>
    /// A nullable type of Boolean
    /// </summary>
    NullableBoolean,

    /// <summary>
    /// A nullable type of DateTime
    /// </summary>
    NullableDateTime,

    /// <summary>
    /// A nullable enum type.
    /// </summary>
    Enum,
  }

  /// <summary>
  /// Specifies the delegate that handle DefaultLineSizeChanged
  /// </summary>
  /// <param name="sender">The Event sender</param>
  /// <param name="e">The EventArgs</param>
  public delegate void DefaultLineSizeChangedEventHandler(object sender, DefaultLineSizeChangedEventArgs e);

  /// <summary>
  /// Specifies the delegate that handle DoubleClickWrap
  /// </summary>
  /// <param name="row">the row</param>
  /// <param name="height">the height</param>
  public delegate void DoubleClickWrap(int row, double height);

  /// <summary>
  /// Specifies the delegate that handle DrawPdfHeaderFooter
  /// </summary>
  /// <param name="sender">The event sender</param>
  /// <param name="e">The event args</param>
  public delegate void DrawPdfHeaderFooterEventHandler(object sender, PdfHeaderFooterEventArgs e);


  /// <summary>
  /// Specifies the optimizations provided while rendering the gird control
  /// </summary>
  public enum EnableRenderOptimization
  {
    /// <summary>
    /// No optimizations is done while rendering the grid control.
    /// </summary>
    None = 0,

    /// <summary>
    /// Uses the optimization provided by the GPU manager for better performance rendering the grid control.
    /// </summary>
    EnableOptimizations,

    /// <summary>
    /// Disables rendering the background frame that is drawn while resizing rows/columns.
    /// </summary>
    DisableBackgroundFrameRendering
  }

  /// <summary>
  /// Defines the delegate for exception handling
  /// </summary>
  /// <param name="sender">The event sender</param>
  /// <param name="e">The event arguments</param>
  public delegate void ExceptionCatchedEventHandler(object sender, ExceptionCatchedEventArgs e);

  /// <summary>
  /// None is the first member, so it is the value of an unassigned ExpressionError; every other
  /// member names a distinct failure.
  /// </summary>
  public enum ExpressionError
  {
    /// <summary>
    /// Also the default (0) value, so a result never set reads as no error.
    /// </summary>
    None,
    MissingRightQuote,
    MismatchedParentheses,
    CannotCompareDifferentTypes,
    UnknownOperator,
    NotAValidFormula,
    ExceptionRaised
  }

  /// <summary>
  /// Filter behavior
  /// </summary>
  public enum FilterBehavior
  {
    /// <summary>
    /// StronglyTyped filter behavior. Previous version implementation.
    /// </summary>
    StronglyTyped = 0,

    /// <summary>
    /// StringTyped filter behavior - Excel style.
    /// </summary>
    StringTyped
  }

  /// <summary>
  /// Used to specify which filter operator should be used
  /// </summary>
  public enum FilterOperatorType
  {
    /// <summary>
    /// Matches to all values that matches the given text
    /// </summary>
    Equals,
    /// <summary>
    /// Matches to all values starts with the given text
    /// </summary>
    StartsWith,
    /// <summary>
    /// Matches to all values that contains the given text
    /// </summary>
    Contains
  }

  /// <summary>
  /// Defines types of filter that can be applied on a column
  /// </summary>
  public enum FilterType
  {
    /// <summary>
    /// Matches items which values are less than the item given
    /// </summary>
    LessThan,
    /// <summary>
    /// Matches items which values are less than or matches to the items given
    /// </summary>
    LessThanOrEqual,
    /// <summary>
    /// Matches items which values are equal to the items given
    /// </summary>
    Equals,
    /// <summary>
    /// Matches items which values are not equal to the items given
    /// </summary>
    NotEquals,
    /// <summary>
    /// Matches items which values are greater than to the items given
    /// </summary>
    GreaterThanOrEqual,
    /// <summary>
    /// Matches items which values are greater than to the items given
    /// </summary>
    GreaterThan,
    /// <summary>
    /// Matches items which values start with the items given.
    /// </summary>
    StartsWith,
    /// <summary>
    /// Matches items which values end with the items given.
    /// </summary>
    EndsWith,
    /// <summary>
    /// Matches items which values contains with the items given.
    /// </summary>
    Contains,
    /// <summary>
    /// Matches items based on the expression given.
    /// </summary>
    Undefined,
    /// <summary>
    /// Matches items which values exist between given two values
    /// </summary>
    Between,
  }

  /// <summary>
  /// The fields follow the font offset table header: one 32-bit value followed by four 16-bit
  /// values, 12 bytes in all.
  /// </summary>
  internal struct FontHeader
  {
    public int scalarType;
    /// <summary>
    /// Number of table directory entries; the three fields after it are derived from this count.
    /// </summary>
    public short noOfTables;
    /// <summary>
    /// The largest power of two not above noOfTables, times 16. Example: 10 tables gives 8 * 16 =
    /// 128.
    /// </summary>
    public short searchRange;
    /// <summary>
    /// Base-2 log of that power of two. Example: 10 tables gives log2(8) = 3.
    /// </summary>
    public short entrySelector;
    /// <summary>
    /// noOfTables * 16 minus searchRange. Example: 10 tables gives 160 - 128 = 32.
    /// </summary>
    public short rangeShift;
  }

  /// <summary>
  /// Receives the caller's ArrayList together with one int key and its value, matching the
  /// int-keyed entries counted by FrugalMapStoreState.
  /// </summary>
  internal delegate void FrugalMapIterationCallback(ArrayList list, int key, object value);

  /// <summary>
  /// Defines the state of FrugalMap indexer set operation
  /// </summary>
  internal enum FrugalMapStoreState
  {
    /// <summary>
    /// The state of FrugalMap that indicates the success operation.
    /// </summary>
    Success,

    /// <summary>
    /// The state of FrugalMap that contains 3 keys and values
    /// </summary>
    ThreeObjectMap,

    /// <summary>
    /// The state of FrugalMap that contains 6 keys and values
    /// </summary>
    SixObjectMap,

    /// <summary>
    /// The state of FrugalMap that contains more than 6 keys and values in the form of ArrayList
    /// </summary>
    Array,

    /// <summary>
    /// The state of FrugalMap that contains more than 6 keys and values in the form of SortedList
    /// </summary>
    SortedArray,

    /// <summary>
    /// The state of FrugalMap that contains more than 6 keys and values in the form of Hashtable
    /// </summary>
    Hashtable,
  }

  /// <summary>
  /// Specifies the delegate that handle a grid event
  /// </summary>
  /// <param name="sender">The sender of the event</param>
  /// <param name="args">arguments</param>
  public delegate void GridCancelRoutedEventHandler(object sender, DeltaCancelRoutedEventArgs args);

  /// <summary>
  /// Specifies actions of gridcells in gridcontrolbase.
  /// </summary>
  public enum GridCellActivateAction
  {
    /// <summary>
    /// Specifies activation action does not cause the grid cell to receive focus.
    /// </summary>
    None = 0,

    /// <summary>
    /// Specifies activation action causes the grid cell to receive focus when left mouse button clicked.
    /// </summary>
    ClickOnCell = 1,

    /// <summary>
    /// Specifies activation action causes the grid cell to receive focus when grid control invokes <see cref="P:LantaDex.ReportComponent.GridControl.GridControlBase.CurrentCell"/> property.
    /// </summary>
    SetCurrent = 2,

    /// <summary>
    /// Specifies activation action causes the grid cell to receive focus when left mouse button double clicked.
    /// </summary>
    DblClickOnCell = 4,

    /// <summary>
    /// Specifies activation action causes the grid cell to receive focus when Ctrl+A is pressed.
    /// </summary>
    SelectAll = 10,

    /// <summary>
    /// Specifies activation action causes the grid cell to receive focus, also causes caret being placed if cell is <see cref="P:LantaDex.ReportComponent.GridControl.GridBaseStyle.CellType"/> is TextBox.
    /// </summary>
    PositionCaret = 17,
  }

  /// <summary>
  /// Represents a delegate that handles the overriding when the automatic update of parent data is performed.
  /// </summary>
  /// <param name="sender">The grid com where the log off action is attempted</param>
  /// <param name="args">The parameter that provides parameters for the overriden event</param>
  public delegate void GridCellComboValueChangedEventHandler(object sender, GridCellComboValueChangedEventArgs args);

  /// <summary>
  /// Represents the delegate for the events raised by Grid Cell during exportation to Pdf.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="e">The parameter that provides the format and range for exporting to pdf.</param>
  public delegate void GridCellExportToPdfHandler(object sender, ExportingToPdfEventArgs e);

  /// <summary>
  /// Specify delegate for FilterDialogShowingDropDown event.
  /// </summary>
  /// <param name="sender">Objecting triggering the event.</param>
  /// <param name="e">Arguments describing about event.</param>
  public delegate void GridCellShowingDropDownEventHandler(object sender, GridCellShowingDropDownEventArgs e);

  /// <summary>
  /// Used to define mode of GridCommandsStack.
  /// </summary>
  public enum GridCommandMode
  {
    /// <summary>
    /// Default mode, recording commands.
    /// </summary>
    Recording,
    /// <summary>
    /// Undo invoked.
    /// </summary>
    Undo,
    /// <summary>
    /// Redo invoked.
    /// </summary>
    Redo,
    /// <summary>
    /// clear.
    /// </summary>
    Rollback
  }

  /// <summary>
  /// Specifies the allowed data cell types used in the grid.
  /// </summary>
  public enum GridDataCellType
  {
    /// <summary>
    /// The cell as header.
    /// </summary>
    Header = 1,
    /// <summary>
    /// The cell as static type
    /// </summary>
    Static = 2,

    /// <summary>
    /// The data cell as textbox type.
    /// </summary>
    TextBox = 3,

    /// <summary>
    /// The data cell as textblock type.
    /// </summary>
    TextBlock = 4,

    /// <summary>
    /// The data cell as checkbox type.
    /// </summary>
    CheckBox = 5,

    /// <summary>
    /// The data cell as datatemplate type.
    /// </summary>
    DataTemplate = 6,

    /// <summary>
    /// The data cell as a databound template type.
    /// </summary>
    DataBoundTemplate = 7,

    /// <summary>
    /// The data cell as a button type.
    /// </summary>
    Button = 8,

    /// <summary>
    /// The data cell with a formula
    /// </summary>
    FormulaCell = 9,

    /// <summary>
    /// The data cell as MaskedEdit type
    /// </summary>
    MaskEdit = 10,

    /// <summary>
    /// The data cell as PercentEdit type
    /// </summary>
    PercentEdit = 11,

    /// <summary>
    /// The data cell as DoubleEdit type
    /// </summary>
    DoubleEdit = 12,

    /// <summary>
    /// The data cell as IntegerEdit type
    /// </summary>
    IntegerEdit = 13,

    /// <summary>
    /// The data cell as CurrencyEdit type
    /// </summary>
    CurrencyEdit = 14,

    /// <summary>
    /// The data cell as DateTimeEdit type
    /// </summary>
    DateTimeEdit = 15,

    /// <summary>
    /// The data cell as UpDownEdit type
    /// </summary>
    UpDownEdit = 16,

    /// <summary>
    /// The data cell as ComboBox type
    /// </summary>
    ComboBox = 17,

    /// <summary>
    /// The data cell as DropDownList type
    /// </summary>
    DropDownList = 18,

    /// <summary>
    /// The data cell renders as ImageCell type
    /// </summary>
    ImageCell = 19,

    /// <summary>
    /// The data cell as a <see cref="T:System.Windows.Controls.ContentControl"/> type.
    /// </summary>
    ImageContent = 20,

    /// <summary>
    /// The data cell as TimeSpanEdit type
    /// </summary>
    TimeSpanEdit = 21,
  }

  /// <summary>
  /// Specifies the mode for <see cref="T:LantaDex.UI.Controls.GridDataColumnChooserController"/>
  /// </summary>
  internal enum GridDataColumnChooserControllerMode
  {
    /// <summary>
    /// Specifies the column dragging mode for Grid.
    /// </summary>
    ColumnDrag,
    /// <summary>
    /// Specifies the column dropping mode for Grid.
    /// </summary>
    ColumnDrop
  }

  /// <summary>
  /// Defines the condition types of expressions
  /// </summary>
  public enum GridDataConditionType
  {
    /// <summary>
    /// Defines the condition of expression filter is equality, works with '==' operator
    /// </summary>
    Equals,
    /// <summary>
    /// Defines the condition of expression filter is not equality, works with '!=' operator
    /// </summary>
    NotEquals,
    /// <summary>
    /// Defines the condition of expression filter is less than, works with '&lt;' operator
    /// </summary>
    LessThan,
    /// <summary>
    /// Defines the condition of expression filter is less than or equality, works with '&lt;=' operator
    /// </summary>
    LessThanOrEqual,
    /// <summary>
    /// Defines the condition of expression filter is greater than, works with '>' operator
    /// </summary>
    GreaterThan,
    /// <summary>
    /// Defines the condition of expression filter is greater than or equality, works with '>=' operator
    /// </summary>
    GreaterThanOrEqual
  }

  /// <summary>
  /// Represents the delegate for the events raised by GridData CurrentCell.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Used to handle events that occurs when the GridDataCurrentCell changes.</param>
  public delegate void GridDataCurentCellChangedEventHandler(object sender, GridDataCurrentCellChanged args);

  /// <summary>
  ///  Represents the method that handles <see cref="E:LantaDex.UI.GridData.Cancel"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.CurrentCellValidating"/> method events.</param>
  public delegate void GridDataCurrentCellValidatingEventHandler(object sender, GridDataCurrentCellValidatingEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.CurrentRecordSelectionChanged"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridDataCurrentRecordSelectionChangedEventArgs"/> event.</param>
  public delegate void GridDataCurrentRecordSelectionChangedEventHandler(object sender, GridDataCurrentRecordSelectionChangedEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.CurrentRecordSelectionChanging"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridDataCurrentRecordSelectionChangingEventArgs"/> method event.</param>
  public delegate void GridDataCurrentRecordSelectionChangingEventHandler(object sender, GridDataCurrentRecordSelectionChangingEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.DetailsViewExpanded"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.DetailsViewExpanded"/> method event.</param>
  public delegate void GridDataDetailsViewExpandedEventHandler(object sender, GridDataDetailsViewExpandedEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.DetailsViewExpanding"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.DetailsViewExpanding"/> method events.</param>
  public delegate void GridDataDetailsViewExpandingEventHandler(object sender, GridDataDetailsViewExpandingEventArgs args);

  /// <summary>
  /// Specifies the behavior of filtering process.
  /// </summary>
  public enum GridDataFilterBarMode
  {
    /// <summary>
    /// Filtering gets applied as soon as user changes the filter text.
    /// </summary>
    Immediate,
    /// <summary>
    /// Filtering gets applied when user hits Enter or Tab key
    /// </summary>
    OnEnter
  }

  /// <summary>
  /// Specifies the kind of filter bar used for a column.
  /// </summary>
  public enum GridDataFilterBarType
  {
    /// <summary>
    /// Filter bar for alphanumeric values.
    /// </summary>
    AlphaNumeric,
    /// <summary>
    /// Filter bar for numeric values.
    /// </summary>
    Numeric,
    /// <summary>
    /// Filter bar for boolean values.
    /// </summary>
    Boolean,
    /// <summary>
    /// Filter bar for date and time values.
    /// </summary>
    DateTime,
    /// <summary>
    /// No filter bar is used.
    /// </summary>
    NotUsed
  }

  /// <summary>
  /// Represents a delegate for grouped column changed event.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridDataGroupedColumnsChanged"/> method events.</param>
  public delegate void GridDataGroupedColumnsChangedEventHandler(object sender, GridDataGroupedColumnsChangedEventArgs args);

  /// <summary>
  /// Specifies the mode for dragging and dropping for <see cref="T:LantaDex.UI.Controls.GridDataGroupingController"/>
  /// </summary>
  internal enum GridDataGroupingControllerMode
  {
    /// <summary>
    /// Sets <see cref="T:LantaDex.UI.Controls.GridDataGroupDropAreaModel"/> setting for dragin the column.
    /// </summary>
    GroupDrag,
    /// <summary>
    /// Sets <see cref="T:LantaDex.UI.Controls.GridDataGroupDropAreaModel"/> setting for dropping the column.
    /// </summary>
    GroupDrop,
    /// <summary>
    /// Dragging a column header of the grid.
    /// </summary>
    DragHeaders
  }

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.InitializingNewItem"/> method events.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.InitializingNewItemEventArgs"/> event.</param>
  public delegate void GridDataInitializingNewItemEventHandler(object sender, GridDataInitializingNewItemEventArgs args);

  /// <summary>
  ///  Represents the method that handles <see cref="E:LantaDex.UI.GridData. RecordAdded"/> event.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.NewRecordAdded"/> method events.</param>
  public delegate void GridDataNewRecordAddedEventHandler(object sender, GridDataNewRecordAddedEventArgs args);

  /// <summary>
  ///  Represents the method that handles <see cref="E:LantaDex.UI.GridDataGridData.NewRecordAdding"/> method events.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.NewRecordAdding"/> event
  /// </param>
  public delegate void GridDataNewRecordAddingEventHandler(object sender, GridDataNewRecordAddingEventArgs args);

  /// <summary>
  /// Represents the delegate for the Grid events on OnDemandPageLoading.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="e">The parameter that provides paging information for Load On Demand.</param>
  public delegate void GridDataOnDemandPageLoadingEventHandler(object sender, GridDataOnDemandPageLoadingEventArgs e);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.QueryUnboundCellInfo"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridData.QueryUnboundCellInfo"/> event.</param>
  public delegate void GridDataQueryUnboundCellInfoEventHandler(object sender, GridControl.GridQueryCellInfoEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.QueryUnboundColumnCell"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridData.QueryUnboundColumnCell"/> event.</param>
  public delegate void GridDataQueryUnboundColumnCellEventHandler(object sender, GridDataQueryUnboundColumnCellEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RecordDeleted"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RecordDeleted"/> method events.</param>
  public delegate void GridDataRecordDeletedEventHandler(object sender, GridDataRecordDeletedEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RecordDeleting"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RecordDeleting"/> method event.</param>
  public delegate void GridDataRecordDeletingEventHandler(object sender, GridDataRecordDeletingEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RecordExpanding"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RecordExpanding"/> method event.</param>
  public delegate void GridDataRecordExpandingEventHandler(object sender, GridDataRecordExpandingEventArgs args);

  /// <summary>
  /// Specifies the method that represents the Record Selection Changing Event.
  /// </summary>
  /// <param name="sender">The object where the event originated.</param>
  /// <param name="e">The parameter that provides the draggning event.</param>
  public delegate void GridDataRecordSelectionChangingEventHandler(object sender, GridDataRecordSelectionChangingEventArgs e);

  /// <summary>
  ///  Represents the method that handles <see cref="E:LantaDex.UI.GridData.RecordSelectionChanged"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="e">Provides data for <see cref="T:LantaDex.UI.GridData.RecordSelectionChangedEventArgs"/> event.</param>
  public delegate void GridDataRecordsSelectionChangedEventHandler(object sender, GridDataRecordsSelectionChangedEventArgs e);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RowValidating"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RowValidating"/> method event.</param>
  public delegate void GridDataRowValidatingEventHandler(object sender, GridDataRowValidatingEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RowValueCommitted"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridDataRowValueCommittedEventArgs"/> method event.</param>
  public delegate void GridDataRowValueCommittedEventHandler(object sender, GridDataRowValueCommittedEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RowValueCommittingCancelled"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RowValueCommittingCancelled"/> method event.</param>
  public delegate void GridDataRowValueCommittingCancelledEventHandler(object sender, GridDataRowValueCommittingCancelledEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.RowValueCommitting"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.RowValueCommitting"/> method event.</param>
  public delegate void GridDataRowValueCommittingEventHandler(object sender, GridDataRowValueCommittingEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.SortColumnsChanged"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="T:LantaDex.UI.GridDataSortColumnsChangedEventArgs"/> method event.</param>
  public delegate void GridDataSortColumnsChangedEventHandler(object sender, GridDataSortColumnsChangedEventArgs args);

  /// <summary>
  /// Represents the method that handles <see cref="E:LantaDex.UI.GridData.SortColumnsChanging"/> method.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">Provides data for <see cref="E:LantaDex.UI.GridData.SortColumnsChanging"/> method event.</param>
  public delegate void GridDataSortColumnsChangingEventHandler(object sender, GridDataSortColumnsChangingEventArgs args);

  /// <summary>
  /// Specifies the various directions.
  /// </summary>
  public enum GridDirectionType
  {
    /// <summary>
    /// Specifies all possible direction.
    /// </summary>
    None = 0,

    /// <summary>
    /// Specifies the up direction.
    /// </summary>
    Up = 1,

    /// <summary>
    /// Specifies the left direction.
    /// </summary>
    Left = 2,

    /// <summary>
    /// Specifies the down direction.
    /// </summary>
    Down = 3,

    /// <summary>
    /// Specifies the right direction.
    /// </summary>
    Right = 4,

    /// <summary>
    /// Specifies the down direction by a page.
    /// </summary>
    PageDown = 5,

    /// <summary>
    /// Specifies the up direction by a page.
    /// </summary>
    PageUp = 6,

    /// <summary>
    /// Specifies the top of the Grid.
    /// </summary>
    Top = 7,

    /// <summary>
    /// Specifies the bottom of the Grid.
    /// </summary>
    Bottom = 8,

    /// <summary>
    /// Specifies the most left position in the Grid.
    /// </summary>
    MostLeft = 9,

    /// <summary>
    /// Specifies the most right position in the Grid.
    /// </summary>
    MostRight = 10,

    /// <summary>
    /// Specifies the top left direction.
    /// </summary>
    TopLeft = 11,

    /// <summary>
    /// Specifies the bottom right direction.
    /// </summary>
    BottomRight = 12,

    /// <summary>
    /// Specifies the Right direction by a page.
    /// </summary>
    PageRight = 13,

    /// <summary>
    ///  Specifies the Left direction by a page.
    /// </summary>
    PageLeft = 14
  }

  /// <summary>
  /// Specifies the method that represents the Gird Filter Event
  /// </summary>
  /// <param name="sender">The object where the event originated.</param>
  /// <param name="e">The parameter that provides the filter event.</param>
  public delegate void GridFilterEventHandler(object sender, GridFilterEventArgs e);

  /// <summary>
  /// Specifies the values used for specifying the nested axis layout.
  /// </summary>
  public enum GridNestedAxisLayout
  {
    /// <summary>
    /// Normal layout, The nested cells are not associated with parent cell and no spanning will be appiled.
    /// </summary>
    Normal,
    /// <summary>
    /// The nested cell will be associated with outer parent cell and occupy the entire space of parent span cell.
    /// </summary>
    Shared,
    /// <summary>
    /// The nested cells will be placed in parent axis header cell, cell span will be applied for the overall header
    /// cell in the axis.
    /// </summary>
    Nested
  }

  /// <summary>
  /// Specifies the values used for specifying the directions into which the DataGrid will Scroll.
  /// </summary>
  public enum GridOrientation
  {
    /// <summary>
    /// The DataGrid will stop scrolling.
    /// </summary>
    None = 0,

    /// <summary>
    /// The DataGrid will Scroll Horizontally.
    /// </summary>
    Horizontal = 1,

    /// <summary>
    /// The DataGrid will Scroll vertically.
    /// </summary>
    Vertical = 2,

    /// <summary>
    /// The DataGrid will Scroll both Horizontally and Vertically.
    /// </summary>
    Both = 3
  }

  /// <summary>
  /// Specified the various cell and range types used in grid.
  /// </summary>
  [Flags]
  public enum GridRangeInfoType
  {
    /// <summary>
    /// Specifies a Empty range.
    /// </summary>
    Empty = 0x0,
    /// <summary>
    /// Specifies a cell range type.
    /// </summary>
    Cells = 0x1,

    /// <summary>
    /// Specifies a row range type.
    /// </summary>
    Rows = 0x2,

    /// <summary>
    /// Specifies a column range type.
    /// </summary>
    Cols = 0x4,

    /// <summary>
    /// Specifies a Table range.
    /// </summary>
    [Browsable(false)]
    Table = Rows | Cols,
  }

  /// <summary>
  /// Specifies type of activity in resize.
  /// </summary>
  public enum GridResizeCellsReason
  {
    /// <summary>
    /// Specifies resize cells was caused by <see cref="E:System.Windows.UIElement.MouseDown"/> event.
    /// </summary>
    MouseDown,
    /// <summary>
    /// Specifies resize cells was caused by <see cref="E:System.Windows.UIElement.MouseMove"/> event.
    /// </summary>
    MouseMove,
    /// <summary>
    /// Specifies resize cells was caused by <see cref="E:System.Windows.UIElement.MouseUp"/> event.
    /// </summary>
    MouseUp,
    /// <summary>
    /// Specifies resize cells was caused by <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.OnCancelMode(System.Object,LantaDex.ReportComponent.GridControl.DeltaCancelRoutedEventArgs)"/>.
    /// </summary>
    CancelMode,

    /// <summary>
    /// Specifies resize cells was caused by <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.HittestResizeCell(LantaDex.ReportComponent.GridControl.RowColumnIndex)"/>.
    /// </summary>
    HitTest,

    /// <summary>
    /// Specifies resize cells was caused by <see cref="E:LantaDex.ReportComponent.GridControl.GridControlBase.DoubleClick"/> event.
    /// </summary>
    DoubleClick,

    /// <summary>
    /// Specifies resize cells was caused by reseting hidden state of cells.
    /// </summary>
    ResetHide,

    /// <summary>
    /// Specifies resize cells was caused by reseting default state of cells.
    /// </summary>
    ResetDefault
  }

  /// <summary>
  /// Defines the behavior of the <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.ResizeColumnsToFit(LantaDex.ReportComponent.GridControl.GridRangeInfo)"/> operation.
  /// </summary>
  [Flags]
  public enum GridResizeToFitOptions
  {
    /// <summary>
    /// Specifies reset default behavoir to cells in the range.
    /// </summary>
    None = 0,

    /// <summary>
    /// Specifies to resize cells covered in the range. If <b>T</b> is set, covered cells will be included in range. 
    /// Otherwise, they will excluded.
    /// </summary>
    ResizeCoveredCells = 0x1,

    /// <summary>
    /// Specifies <i>NoShrinkSize</i> behavior. If <b>T</b> is set, the function not allow cell is shrunken to  
    /// smaller than its original size. 
    /// Otherwise shrunking cells is allowed.
    /// </summary>
    NoShrinkSize = 0x2,

    /// <summary>
    /// Specifies to resize headers in rows and columns. If <b>T</b> is set, headers will be included to the resize range.
    /// </summary>
    IncludeHeaders = 0x4,

    /// <summary>
    /// Specifies if items in the range should be include to resize columns to fit.
    /// </summary>
    IncludeCellsWithinCoveredRange = 0x8,

    /// <summary>
    /// Specifies if hidden cells should be include to resize columns to fit.
    /// </summary>
    IncludeHiddenCells = 0x10
  }

  /// <summary>
  /// Provides the method to handle GridControlBase routed events.
  /// </summary>
  /// <param name="sender">The object where the event orignated.</param>
  /// <param name="args">The event data of the Routed Event.</param>
  public delegate void GridRoutedEventHandler(object sender, DeltaRoutedEventArgs args);

  ///<summary>
  ///	Indicates whether a GridControl will scroll the current cell to the top, to the bottom or will not scroll at all.
  ///</summary>
  public enum GridScrollCurrentCellReason
  {
    /// <summary>
    /// No scrolling
    /// </summary>
    None = 0x0,

    /// <summary>
    /// The <i>GridFocus</i> operation.
    /// </summary>
    GridFocus = 0x1,

    /// <summary>
    /// The <i>BeginEdit</i> operation.
    /// </summary>
    BeginEdit = 0x2,

    /// <summary>
    /// The <i>KeyPress</i> operation.
    /// </summary>
    KeyPress = 0x4,

    /// <summary>
    /// The <i>Modified</i> operation.
    /// </summary>
    Modified = 0x8,

    /// <summary>
    /// The <i>Activate</i> operation.
    /// </summary>
    Activate = 0x10,

    /// <summary>
    /// The <i>Click</i> operation.
    /// </summary>
    Click = 0x20,

    /// <summary>
    /// The <i>MoveTo</i> operation.
    /// </summary>
    MoveTo = 0x40,

    /// <summary>
    /// An error occurred while scrolling to the <i>Error</i> specified cell.
    /// </summary>
    Error = 0x80,

    /// <summary>
    /// The <i>Command</i> operation.
    /// </summary>
    Command = 0x100,

    /// <summary>
    /// The <i>ResizedCells</i> operation.
    /// </summary>
    ResizedCells = 0x200,

    /// <summary>
    /// The <i>FindText</i> operation.
    /// </summary>
    FindText = 0x400,

    /// <summary>
    /// The <i>SynchronizeRecord</i> operation.
    /// </summary>
    SynchronizeRecord = 0x400,

    /// <summary>
    /// All operations.
    /// </summary>
    Any = 0xfff
  }

  /// <summary>
  /// Specifies flags describing a selection.
  /// </summary>
  [Flags]
  public enum GridSelectionFlags
  {
    /// <summary>
    /// No flags set.
    /// </summary>
    None = 0x0,

    /// <summary>
    /// The range is a <see cref="F:LantaDex.ReportComponent.GridRangeInfoType.Rows"/> range.
    /// </summary>
    Row = 0x1,

    /// <summary>
    /// The range is a <see cref="F:LantaDex.ReportComponent.GridRangeInfoType.Cols"/> range.
    /// </summary>
    Column = 0x2,

    /// <summary>
    /// The range is a <see cref="F:LantaDex.ReportComponent.GridRangeInfoType.Table"/> range.
    /// </summary>
    Table = 0x4,

    /// <summary>
    /// Ttt is a Cell type range.
    /// </summary>
    Cell = 0x8,

    /// <summary>
    /// The Grid has <see cref="P:LantaDex.ReportComponent.GridControl.GridControlBase.SelectionMode"/> set to MultiSimple or MultiExtended.
    /// </summary>
    Multiple = 0x10,

    /// <summary>
    /// The Shift key is pressed.
    /// </summary>
    Shift = 0x20,

    /// <summary>
    /// The selection was initiated by using the keyboard.
    /// </summary>
    Keyboard = 0x40,

    /// <summary>
    /// The selection is a mixed range. It can contain Cells, Rows, Cols and Tables.
    /// </summary>
    MixRangeType = 0x100,

    /// <summary>
    /// All flags set.
    /// </summary>
    [Browsable(false)]
    Any = 0xff,
  }

  /// <summary>
  /// Defines multiple selection modes.
  /// </summary>
  public enum GridSelectionMode
  {
    /// <summary>
    /// No selection is possible.
    /// </summary>
    None,

    /// <summary>
    /// Only one cell can be selected at a time.
    /// </summary>
    One,

    /// <summary>
    /// More over, pressing the Shift key will add the current range to the existing rangelist.
    /// </summary>
    MultiSimple,

    /// <summary>
    /// Extended range selection allows selecting additional ranges 
    /// by holding down the Control key while using the arrow keys, 
    /// clicking on rows and columns or dragging the mouse.
    /// </summary>
    MultiExtended
  }

  /// <summary>
  /// Indicates the reason value stored in ranges.
  /// </summary>
  public enum GridSelectionReason
  {
    /// <summary>
    /// Specifies a Range selected when the current cell moved on by itself.
    /// </summary>
    IncreaseCurrentCell,

    /// <summary>
    /// Specifies a Range selected by <see cref="M:LantaDex.ReportComponent.GridControl.GridSelectionList.AddRange(LantaDex.ReportComponent.GridControl.GridRangeInfo,LantaDex.ReportComponent.GridControl.GridSelectionFlags)"/>.
    /// </summary>
    SelectRange,

    /// <summary>
    /// Specifies a Range selected by current cell selected by method <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.SetCurrentCell(System.Nullable{System.Int32},System.Nullable{System.Int32},LantaDex.ReportComponent.GridControl.GridSetCurrentCellOptions)"/>.
    /// </summary>
    SetCurrentCell,

    /// <summary>
    /// Specifies a Range selected using the arrow keys.
    /// </summary>
    ArrowKey,

    /// <summary>
    /// Specifies a Range selected using <see cref="E:System.Windows.UIElement.MouseDown"/> event.
    /// </summary>
    MouseDown,

    /// <summary>
    /// Specifies a Range selected using <see cref="E:System.Windows.UIElement.MouseMove"/> event.
    /// </summary>
    MouseMove,

    /// <summary>
    /// Specifies a Range selected using <see cref="E:System.Windows.UIElement.MouseUp"/> event.
    /// </summary>
    MouseUp,

    /// <summary>
    /// Specifies a Range selected using <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.OnCancelMode(System.Object,LantaDex.ReportComponent.GridControl.DeltaCancelRoutedEventArgs)"/>.
    /// </summary>
    CancelMode,

    /// <summary>
    /// Specifies a Range selected by <see cref="M:LantaDex.ReportComponent.GridControl.GridSelectionList.Clear"/>.
    /// </summary>
    Clear,

    /// <summary>
    /// Specifies a Range selected using <see cref="M:LantaDex.ReportComponent.GridControl.GridControlBase.OnGridOperation(System.Object,LantaDex.ReportComponent.GridControl.DeltaRoutedEventArgs)"/>.
    /// </summary>
    DeleteRow
  }

  /// <summary>
  /// Specifies reasons for set current cell.
  /// </summary>
  [Flags]
  public enum GridSetCurrentCellOptions
  {
    /// <summary>
    /// Specifies set current cell without any customization options.
    /// </summary>
    None = 0x0,

    /// <summary>
    /// For some reason like copying a cell to the clipboard current cell should 
    /// not be changed at all. 
    /// </summary>
    /// <remarks>
    /// The "NoSelectRange " option serves this purpose. It will set the current 
    /// cell without changing the SelectRange. 
    /// </remarks>  
    NoSelectRange = 0x1,

    /// <summary>
    /// If the cell is not in view when the current cell is set the grid control 
    /// scrolls the cell into view.
    /// </summary>
    ScrollInView = 0x2,

    /// <summary>
    /// For some reason current cell and current record can not follow if current cell is set programmatically
    /// </summary>
    /// <remarks>
    /// The "NoSyncCurrentCell" option serves this purpose. It will not sync the current cell of 
    /// grid control with grid data.
    /// </remarks>  
    NoSyncCurrentCell = 0x10,

    /// <summary>
    /// The ForceRefresh option will draw all select range cells, used when 
    /// for example the <see cref="P:LantaDex.ReportComponent.GridControl.GridControlBase.SelectionBackColor"/> property is changed.
    /// </summary>
    ForceRefresh = 0x20,

    /// <summary>
    /// The NoActivateTextBoxOnly option supresses the calls to <see cref="M:LantaDex.ReportComponent.GridControl.ActiveEditControlContainer.IsWellFormed"/>
    /// whenever a ActiveEditControlContainer of a TextBoxCell in a cell the grid is moved to.
    /// </summary>
    NoActivate = 0x80,
  }

  /// <summary>
  /// Specifies reasons for actions while set current cell.
  /// </summary>
  [Flags]
  public enum GridWrapCellBehavior
  {
    /// <summary>
    /// Specifies the wraping behavior with out any activity.
    /// </summary>
    None = 0x0,

    /// <summary>
    /// Specifies to move current cell to next row when hit last cell in row.
    /// </summary>
    WrapRow = 0x1,

    /// <summary>
    /// Specifies to move current cell to top row when hit last cell in Grid.
    /// </summary>
    WrapGrid = 0x2,

    /// <summary>
    /// Specifies to focus current cell to next control in the form when hit last cell in Grid.
    /// </summary>
    NextControlInForm = 0x4,
  }

  /// <summary>
  /// Represents the delegate for the GroupCollapsed event.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">The parameter that provides data for the GroupCollapsed event.</param>
  public delegate void GroupCollapsedEventHandler(object sender, GroupCollapsedEventArgs args);

  /// <summary>
  /// Represents the method that handles the method GroupCollapsing events.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">The parameter provides data for <see cref="E:LantaDex.UI.GridData.GroupCollapsing"/> method event.</param>
  public delegate void GroupCollapsingEventHandler(object sender, GroupCollapsingEventArgs args);

  /// <summary>
  /// Represents the method that handles method GroupExpanded event.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">The parameter that provides data for the GroupCollapsed event.</param>
  public delegate void GroupExpandedEventHandler(object sender, GroupExpandedEventArgs args);

  /// <summary>
  /// Represents the method that handles GroupExpanding events.
  /// </summary>
  /// <param name="sender">The object where the event orginated.</param>
  /// <param name="args">The parameter provides data for <see cref="E:LantaDex.UI.GridData.GroupExpanding"/> method event.</param>
  public delegate void GroupExpandingEventHandler(object sender, GroupExpandingEventArgs args);

  /// <summary>
  /// Specifies the methods representing Grid Hidden Range Changed Event handler
  /// </summary>
  /// <param name="sender">The control which raises the event</param>
  /// <param name="e">Arguments associated with this event</param>
  public delegate void HiddenRangeChangedEventHandler(object sender, HiddenRangeChangedEventArgs e);

  /// <summary>
  /// Represents the read type.
  /// </summary>
  public enum HttpReadType
  {
    /// <summary>
    /// Gets the Information of the Control's Excel Version.
    /// </summary>
    Open,

    /// <summary>
    /// Updates the Control's Excel Version.
    /// </summary>
    Save
  }
}
