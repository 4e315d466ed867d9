/*
 * Hosts a multi-sheet spreadsheet editor. A single DiaViewSpreadsheet grid displays whichever
 * sheet's GridModel is selected, while an NPOI workbook holds the matching Excel sheets for
 * import, save and cell writes. A paged list box picks the sheet: ListBoxChange and Navigate fill
 * ListBoxItemsSource one page at a time, and ListBox_SelectionChanged turns page plus row into a
 * sheet index and applies that model to the shared grid. Cell events drive the formula bar, the
 * function-name popup, the ribbon toggle states and the IsChange flag, which ignores writes while
 * IsSelectCellChanged is true so that setup and sheet switches do not count as edits. Dispose
 * tears this down in dependency order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Behavior;
using LantaDex.ReportComponent.GridControl;
using System.Windows.Documents;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using System.ComponentModel;
using LantaDex.ReportComponent.Views;
using NPOI.SS.UserModel;
using LantaDex.ReportComponent.XlsIo;
using DIAView.Common.Log;
using System.Windows.Controls.Primitives;
using NPOI.SS.UserModel;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.HMI.ClientService;
using LantaDex.HMI.ClientService.SystemVariable;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.IOC.BB.Commands.MenuConfig;
using System.Windows.Input;
using LantaDex.IOC.BB;
using LantaDex.IOC.BB.Helper;
using System.Windows.Interop;
using System.Threading.Tasks;
using LantaDex.IOC.BB.Model;
using System.Data;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// DiaViewMainControl.xaml 的交互逻辑
    /// </summary>
    public partial class DiaViewMainControl : UserControl, IDisposable
    {
        /// <summary>
        /// Formula engine taken from the grid's FormulaCell cell model in ClickCellPopup; it stays
        /// null when the control is built in design mode, because that step is skipped there.
        /// </summary>
        public LantaDex.ReportComponent.GridFormulas.GridFormulaEngine Engine
        {
            get { return engine; }
        }
        /// <summary>
        /// Raised by ListBox_SelectionChanged after a sheet becomes active, with a
        /// SheetIndexEventArgs carrying the sheet's absolute index.
        /// </summary>
        public event EventHandler OnUpdateSheetIndexEvent;
        /// <summary>
        /// Raised with null arguments at the end of ListBox_SelectionChanged, after the new sheet
        /// has been applied and repainted.
        /// </summary>
        public event EventHandler OnUpdateToolBarContentEvent;
        //菜单管理VM
        public ReportRibbonViewModel ReportRibbonViewModel { get; set; }

        public MainControlViewModel ViewModel
        {
            get { return viewModel; }
        }
        /// <summary>
        /// Query time range used by the sheet toolbar; the same instance is returned on every read.
        /// </summary>
        public WorkbookQueryTime ToolBarWorkTime//制作报表工具栏工作时间
        {
            get { return workBookTime; }
        }

        //模板主体
        public SerializeTemplate.ReportTemplate Config { get; set; }

        //信息操作
        public GridTextBoxInfoBinder binder1 = new GridTextBoxInfoBinder();
        /// <summary>
        /// ExchangeListBoxSelection wires this binder between the active grid and the Formulacell
        /// text box, and binder1 between the grid and InfoAbtCurrentCell; Dispose unwires both.
        /// </summary>
        public GridTextBoxBinder binder = new GridTextBoxBinder();

        public object LockObject = new object();

        #region 数据

        //工作时间
        
        private WorkbookQueryTime workBookTime = new WorkbookQueryTime();
        //所有的excel definitions
        public IWorkbook Workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();

        public string CurrentExcelTemplatePath = string.Empty;
        //数据集
        public System.Data.DataSet DataSet = new System.Data.DataSet();
        //sheet页(xlsx)的附加对象model
        public List<SerializeTemplate.ModelObject> ModelObject = new List<SerializeTemplate.ModelObject>();
        
        //工具栏model
        public ToolBarCommands ToolBarViewModel = new ToolBarCommands();
        #endregion

        #region 定义
        //主控件VM
        private MainControlViewModel viewModel;
        //单位转换
        public PdfUnitConvertor univconv;
        //所有sheet
        private ObservableCollection<SheetModel> tabItems;
        //公式单元格model
        public GridCellFormulaModel GridFormulaModel;
        //分页
        private IPageControlContract PageContract;
        /// <summary>
        /// Page count last computed by Navigate as the ceiling of sheet count over newPageSize; it
        /// is set to 1 when there are no sheets.
        /// </summary>
        private uint TotalPages;
        /// <summary>
        /// Zero-based page of the sheet list box currently shown; the absolute sheet index of a
        /// list row is newPageSize * Page + row.
        /// </summary>
        public uint Page;
        public IDataScrollQuery ExternData;
        /// <summary>
        /// Set when the fx button starts a formula so ActiveGrid_CurrentCellChanged stops opening
        /// the completion popup; the next cell activation clears it.
        /// </summary>
        private bool IsClickFxButton;
        private IPassingActiveControl _ribbon;
        /// <summary>
        /// Guards mainControl_Loaded so its one-time setup runs only once.
        /// </summary>
        private bool _initedFlag;
        //当前滚动区域
        public ScrollViewer ActiveScrollViewer;

        private List<RowColumnIndex> _timeCells = new List<RowColumnIndex>();
        //可以变更的sheetlist
        private ObservableCollection<SheetModel> listBoxItemsSource = new ObservableCollection<SheetModel>();
        //修改的每页数
        public uint newPageSize = 4;
        //所有表格model
        public List<GridModel> GridModelList = new List<GridModel>();
        //滚动数据源列表
        public Dictionary<int, IDataScrollQuery> SheetDataScroll = new Dictionary<int, IDataScrollQuery>();

        //代码修改列表框内容时换页的计算方式
        //我 这里使用的计算方式是 newPageSize * page + lbox.SelectedIndex

        private Dictionary<int, DTShowInfo> datas = new Dictionary<int, DTShowInfo>();
        //时间格式
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        #endregion

        #region 初始化

        //初始化
        public DiaViewMainControl()
        {
            // InitializeComponent must come first, because the steps below read named elements and
            // the scroll1 resource it creates.
            InitializeComponent();
            GridMainBehavior = new QueryDataBehavior();
            univconv = new PdfUnitConvertor();
            //增加一个sheet
            SerializeTemplate.ModelObject ml = new SerializeTemplate.ModelObject();
            // Reading TabItems here creates the first SheetModel lazily; the ModelObject entry
            // mirrors that sheet's name and grid size, so ModelObject index 0 describes TabItems
            // index 0.
            ml.SheetName = MultiLanguageUtil.GetResource("IOC_BB_Sheet") + "0";
            ml.RowCount = TabItems[0].Model.RowCount;
            ml.ColumCount = TabItems[0].Model.ColumnCount;
            ModelObject.Add(ml);
            
            // One scroll viewer from the resources, with one spreadsheet as its content, serves
            // every sheet; switching sheets applies another GridModel to this same grid.
            ActiveScrollViewer = this.Resources["scroll1"] as ScrollViewer;
            activeGrid = ActiveScrollViewer.Content as DiaViewSpreadsheet;
            ListBoxItemsSource.Add(tabItems[0]);

            //设置当前sheet
            GridModelList.Add(tabItems[0].Model);
            // Creates the NPOI sheet for the first grid model under the same name, keeping
            // workbook sheet order aligned with TabItems and GridModelList.
            InitSheet(tabItems[0].SheetName,tabItems[0].Model);
            ActiveModel = tabItems[0];

            // The paging contract must exist before mainControl_Loaded calls Navigate, which
            // returns early while it is null.
            PageContract = new Views.SheetListBoxPaging(this);
            viewModel = new MainControlViewModel(this);
            viewModel.PropertyChanged += viewModel_PropertyChanged;
            DataContext = viewModel;
            // The scroll viewer lives in Resources, not in the visual tree, so it does not inherit
            // the control's DataContext and is given it here.
            ActiveScrollViewer.DataContext = viewModel;//必须要自己来指定

            TasksManagement = new GridTasksManagement();
            // With IsSelectCellChanged true the IsChange setter drops writes during setup;
            // mainControl_Loaded resets it to false at the end.
            IsSelectCellChanged = true;

            // InitCommands creates the command objects and then adds key bindings that reference
            // them, so the bindings are built with real command instances.
            InitCommands();
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // The completion popup needs the runtime formula cell model, so it is built only
                // outside the designer.
                ClickCellPopup();
            }
            InitializeContextMenu();
            // Called directly instead of from a Loaded event, so the first page and the first
            // sheet are set up as soon as the constructor ends.
            mainControl_Loaded();//手工加载
        }

        /// <summary>
        /// Mirrors view-model changes onto the toolbar: showing it builds a new SheetToolBar around
        /// ToolBarViewModel, hiding it drops the content, and height and font size changes are
        /// copied into ToolBarViewModel.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ToolBarVisibility")
            {
                if(viewModel.ToolBarVisibility == true)
                {
                    SheetToolBar sheetToolbar = new SheetToolBar(ToolBarViewModel);
                    sheetToolbar.MainControl = this;
                    toolBar.Content = sheetToolbar;
                }
                else
                {
                    toolBar.Content = null;
                }
            }
            else if(e.PropertyName == "ToolbarHeight")
            {
                ToolBarViewModel.IcoHeight = viewModel.IcoHeight;
                ToolBarViewModel.ToolbarHeight = viewModel.ToolbarHeight;
            }
            else if (e.PropertyName == "TextFontSize")
            {
                ToolBarViewModel.TextFontSize = viewModel.TextFontSize;
            }
        }


        /// <summary>
        /// 更新时间便签
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="reportItem"></param>
        public void UpdateTimeCell(DateTime datetime, ReportItem reportItem)
        {
            // A null item leaves the grid and IsChange untouched.
            if (null == reportItem)
            {
                return;
            }
            // Fills one grid column with time labels starting at reportItem.RowIndex, one row per
            // period; RowIndex and ColumnIndex are used directly as grid indices, where index 0 is
            // the header.
            reportItem.StartTime = datetime;
            // Row step comes from the report type; for example a Day report with TimeCount 24
            // writes start, start + 1h, up to start + 23h.
            TimeSpan ts = GetCurrentTimeSpan(reportItem.ReportType);
            if (reportItem.ReportType == ReportTypeEnum.Month)
            {
                // For a month report TimeCount is recomputed as the days from the start date to
                // the same day one month later; a start on the 1st simply gives the month's
                // length.
                if (datetime.Day == 1)
                {
                    reportItem.TimeCount = DateTime.DaysInMonth(datetime.Year, datetime.Month);//当月天数
                    Logger.Trace(string.Format("1 TimeCount:{0}", reportItem.TimeCount));
                }
                else
                {
                    // A start on the 15th of a 30-day month gives 30, because AddMonths lands on
                    // the 15th of the following month.
                    reportItem.TimeCount = (datetime.AddMonths(1) - datetime).Days;//下个月的相应日期---当月天数
                    Logger.Trace(string.Format("other TimeCount:{0}", reportItem.TimeCount));
                }
                // All 31 possible rows are blanked first so that a shorter month does not keep
                // values from a longer one.
                for (int i = 0; i < 31; i++)
                {
                    ActiveGrid.Model[(reportItem.RowIndex + i), reportItem.ColumnIndex].CellValue = string.Empty;
                }
            }
            for (int i = 0; i < reportItem.TimeCount; i++)
            {
                DateTime tdt = datetime;
                // Adding the step i times gives start + i * step, the value row i receives.
                for (int j = 0; j < i; j++)
                {
                    tdt += ts;
                }
                ActiveGrid.Model[(reportItem.RowIndex + i), reportItem.ColumnIndex].CellValue = tdt;
            }
            // Marks the document edited, unless IsSelectCellChanged is set.
            IsChange = true;
        }

        /// <summary>
        /// Maps report types to the row step used by UpdateTimeCell: Class and Day step one hour,
        /// Month and Week one day, Year, Quarter and HalfYear thirty days; any other type keeps
        /// TimeSpan.MaxValue.
        /// </summary>
        private TimeSpan GetCurrentTimeSpan(ReportTypeEnum reportType)
        {
            TimeSpan ts = TimeSpan.MaxValue;
            switch (reportType)
            {
                case ReportTypeEnum.Class:
                case ReportTypeEnum.Day:
                    ts = new TimeSpan(1, 0, 0);
                    break;
                case ReportTypeEnum.Month:
                case ReportTypeEnum.Week:
                    ts = new TimeSpan(24, 0, 0);
                    break;
                case ReportTypeEnum.Year:
                case ReportTypeEnum.Quarter:
                case ReportTypeEnum.HalfYear:
                    ts = new TimeSpan(30, 0, 0, 0);
                    break;
            }
            return ts;
        }
        /// <summary>
        /// 设置cell图片
        /// </summary>
        /// <param name="imageBuffer"></param>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void SetCellImage(byte[] imageBuffer, int column, int row, double width, double height)
        {
            // An entry equal to the new span info is removed before adding, so setting an image on
            // the same span again replaces the previous one instead of stacking it.
            GraphicCellSpanInfo info = new GraphicCellSpanInfo(column, row, width, height);
            if (ActiveGrid.Model.GraphicModel.GraphicCells.Contains(info))
            {
                ActiveGrid.Model.GraphicModel.GraphicCells.Remove(info);
            }
            ActiveGrid.Model.GraphicModel.GraphicCells.Add(info);
            // The index assigned when the span was added selects the style slot that describes
            // this graphic cell.
            int index = info.CellSpanIndex;
            GraphicStyleInfo gsi = ActiveGrid.Model.GraphicModel[index];
            gsi.CellType = "ImageCell";
            gsi.CellName = info.Name;
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = new System.IO.MemoryStream(imageBuffer);
            // EndInit decodes the buffer; bytes that are not a supported image format make it
            // throw.
            bitmap.EndInit();
            gsi.CellValue = bitmap;
            gsi.BorderThickness = new Thickness(0);
            // Repaints the whole grid model and marks the document changed.
            ActiveGrid.Model.InvalidateVisual(true);
            IsChange = true;
        }
        /// <summary>
        /// Reads a sheet's report definition string and parses it into a ReportItem. The text comes
        /// from the sheet's BasicGuideModel.Config, or, when that is empty, from the workbook cell
        /// at the model's result position, which is cell 0,0 when there is no model.
        /// </summary>
        public ReportItem GetReportItem(int sheetIndex)
        {
            int rowIndex = 0, columnIndex = 0;
            string content = string.Empty;
            BasicGuideModel m = ModelObject[sheetIndex].ReportWizardModel as BasicGuideModel;
            if (null != m)
            {
                // Result indices are stored 1-based and turned into 0-based NPOI indices;
                // ResultRowIndex 3 reads sheet row 2.
                rowIndex = m.ResultRowIndex - 1;
                columnIndex = m.ResultColumnIndex - 1;
                content = m.Config;
            }
            if (string.IsNullOrEmpty(content))
            {
                // Only a string cell counts; a missing row, a missing cell or a non-string cell
                // yields null.
                ICell ic = Workbook.GetSheetAt(sheetIndex).GetRow(rowIndex)?.GetCell(columnIndex);
                if (null == ic || ic.CellType != NPOI.SS.UserModel.CellType.String)
                {
                    return null;
                }
                content = ic.StringCellValue;
                // Without a wizard model, one is created pointing at result cell 1,1, and the text
                // just read is cached in Config so later calls skip the workbook.
                if (null == m)
                {
                    m = new BasicGuideModel();
                    ModelObject[sheetIndex].ReportWizardModel = m;
                    m.ResultColumnIndex = 1;
                    m.ResultRowIndex = 1;
                }
                m.Config = content;
            }
            if (!string.IsNullOrEmpty(content))
            {
                // Expected form is Type(f0,...,f11): the text before the first '(' must name a
                // ReportTypeEnum value, and a '(' at position 0 or no '(' at all returns null.
                int start = content.IndexOf('(');
                if (start < 1)
                {
                    return null;
                }
                ReportTypeEnum reportType = ReportTypeEnum.No;
                try
                {
                    // A prefix that is not a ReportTypeEnum name throws here and the method
                    // returns null; the value No is rejected as well.
                    reportType = (ReportTypeEnum)Enum.Parse(typeof(ReportTypeEnum), content.Substring(0, start));
                }
                catch 
                {
                    return null;
                }
                if (ReportTypeEnum.No == reportType)
                {
                    return null;
                }
                // Drops the opening parenthesis and the last character, taken as the closing one,
                // then splits on commas; with fewer than 12 fields the result is null.
                string sub = content.Substring(start + 1);
                sub = sub.Substring(0, sub.Length - 1);
                string[] subs = sub.Split(',');
                if (subs.Length >= 12)
                {
                    ReportItem ri = new ReportItem();
                    ri.ReportType = reportType;
                    // Fields map in order to value type, chart type, row, column, width, height,
                    // time count, start time, time unit, header, X label and Y label; conversion
                    // errors in these fields are not caught and reach the caller.
                    ri.ValueType = (ValueTypeEnum)Enum.Parse(typeof(ValueTypeEnum),subs[0]);
                    ri.ChartType = (SeriesTypeEnum)Enum.Parse(typeof(SeriesTypeEnum), subs[1]);
                    ri.RowIndex = Convert.ToInt32(subs[2]);
                    ri.ColumnIndex = Convert.ToInt32(subs[3]);
                    double width = Convert.ToDouble(subs[4]);
                    double height = Convert.ToDouble(subs[5]);
                    ri.Size = new Size { Width = width, Height = height };
                    ri.TimeCount = Convert.ToInt32(subs[6]);
                    ri.StartTime = DateTime.Parse(subs[7]);
                    ri.TimeUnit = (TimeUnitEnum)Enum.Parse(typeof(TimeUnitEnum), subs[8]);
                    ri.Header = subs[9];
                    ri.XLabel = subs[10];
                    ri.YLabel = subs[11];
                    return ri;
                }
            }
            return null;
        }

        /// <summary>
        /// 初始化sheet
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="rowCount"></param>
        public void InitSheetRC(string sheetName, int rowCount)
        {
            // Ensures the named sheet exists and has row objects up to index rowCount - 1; for
            // example LastRowNum 4 and rowCount 10 creates whichever of rows 4 through 9 are
            // missing, keeping existing rows.
            ISheet sheet = Workbook.GetSheet(sheetName);
            if (null == sheet)
            {
                sheet = Workbook.CreateSheet(sheetName);
            }
            if (sheet.LastRowNum + 1 < rowCount)
            {
                for (int i = sheet.LastRowNum; i < rowCount; i++)
                {
                    if (null == sheet.GetRow(i))
                    {
                        sheet.CreateRow(i);
                    }
                }
            }
        }
        /// <summary>
        /// Creates an NPOI sheet sized like the grid model. Grid row and column 0 are headers, so
        /// grid row r+1 maps to sheet row r, and a model with RowCount 51 gives 50 sheet rows.
        /// </summary>
        public ISheet InitSheet(string sheetName, GridModel model)
        {
            NPOI.SS.UserModel.ISheet sheet2 = Workbook.CreateSheet(sheetName);
            int row = model.RowCount - 1;
            int column = model.ColumnCount - 1;
            for (int rowNum = 0; rowNum < row; rowNum++)
            {
                // Row heights are converted from pixels to points, the unit HeightInPoints
                // expects.
                sheet2.CreateRow(rowNum).HeightInPoints = univconv.ConvertFromPixels((float)model.RowHeights[rowNum + 1], PdfGraphicsUnit.Point);
            }
            for (int colNum = 0; colNum < column; colNum++)
            {
                // Column widths are converted from pixels to Excel width units; SetColumnWidth
                // takes an integer, so the fraction is dropped.
                double w = MSExcelUtil.pixel2WidthUnits(model.ColumnWidths[colNum + 1]);
                sheet2.SetColumnWidth(colNum, (int)w);
            }
            for (int rowNum = 0; rowNum < row; rowNum++)
            {
                IRow isheetRow = sheet2.GetRow(rowNum);
                for (int colNum = 0; colNum < column; colNum++)
                {
                    // Every sheet cell is created up front and given left horizontal and centred
                    // vertical alignment through its CellStyle.
                    ICell c1 = isheetRow.CreateCell(colNum);
                    c1.CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
                    c1.CellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                }
            }

            // All four page margins are set from 20 pixels converted to inches.
            float webPageMargin = univconv.ConvertFromPixels(20, PdfGraphicsUnit.Inch);
            sheet2.SetMargin(MarginType.TopMargin, webPageMargin);
            sheet2.SetMargin(MarginType.BottomMargin, webPageMargin);
            sheet2.SetMargin(MarginType.LeftMargin, webPageMargin);
            sheet2.SetMargin(MarginType.RightMargin, webPageMargin);
            Logger.Debug("Count:" + (sheet2.LastRowNum+1).ToString());
            // Row 0 must exist for this log line, so the model needs a RowCount of at least 2.
            Logger.Debug("Count:" + sheet2.GetRow(0).LastCellNum.ToString());
            return sheet2;
        }
        /// <summary>
        /// Created on first read with one SheetModel owned by this control and named from the
        /// localized sheet resource plus "0"; the constructor relies on this to find sheet 0.
        /// </summary>
        public ObservableCollection<SheetModel> TabItems
        {
            get
            {
                if(tabItems == null)
                {
                    tabItems = new ObservableCollection<SheetModel>();
                    tabItems.Add(new SheetModel { Control = this, SheetName = MultiLanguageUtil.GetResource("IOC_BB_Sheet") + "0" });
                }
                return tabItems;
            }
        }

        public ObservableCollection<SheetModel> ListBoxItemsSource
        {
            get { return listBoxItemsSource; }
            set { listBoxItemsSource = value; }
        }

        /// <summary>
        /// sheet页发生改变
        /// </summary>
        public void ListBoxChange(int sheetIndex)
        {
            //新计算公式
            uint selectCount = ((uint)sheetIndex % newPageSize);
            // Splits an absolute sheet index into page and row: with newPageSize 4, index 9 gives
            // Page 2 and row 1. The page is loaded first so that setting SelectedIndex picks the
            // right item, and ListBox_SelectionChanged turns 4 * 2 + 1 back into 9.
            Page = ((uint)sheetIndex / newPageSize);
            NavigatorPage(Page);                                            //换页
            lbox.SelectedIndex = (int)selectCount;                          //设置选中项
        }

        /// <summary>
        /// Shows the sheet of the index, as choosing it in the sheet list does.
        /// </summary>
        public void SetActiveSheetIndex(int sheetIndex)
        {
            ListBoxChange(sheetIndex);
        }
        /// <summary>
        /// 刷新视见区域
        /// </summary>
        public void InvalidateCell(int top, int left, int bottom, int right, int sheetIndex)
        {
            // Ignores a sheet index with no grid model and ranges whose bottom or right is below
            // 1, since row and column 0 are headers.
            if (GridModelList.Count <= sheetIndex)
            {
                return;
            }
            if (1 > right || 1 > bottom)
            {
                return;
            }
            GridModelList[sheetIndex].InvalidateCell(GridRangeInfo.Cells(top, left, bottom, right));
        }

        /// <summary>
        /// 重画视见区域
        /// </summary>
        public void InvalidateVisual(bool setArrangeDirty)
        {
            // Uses the tab control's selected index, which ListBox_SelectionChanged keeps equal to
            // the active sheet index.
            GridModelList[tabControl1.SelectedIndex].InvalidateVisual(setArrangeDirty);
        }
        /// <summary>
        /// 重画背景
        /// </summary>
        public void RefreshVisual(int sheetIndex)
        {
            // Repaints only when the given sheet is the selected one; reselecting it through
            // ListBoxChange re-applies its model, and clearing VolatileCellStyles makes the styles
            // be rebuilt before the repaint.
            if (sheetIndex != tabControl1.SelectedIndex)
            {
                return;
            }
            ListBoxChange(sheetIndex);
            GridModelList[sheetIndex].VolatileCellStyles.Clear();
            GridModelList[sheetIndex].InvalidateVisual(true);
        }

        public void RefreshRangeCell(GridRangeInfo gridRangeInfo)
        {
            GridModelList[tabControl1.SelectedIndex].InvalidateCell(gridRangeInfo);
        }

        
        public void RefreshVisual()
        {
            // Same as the indexed overload, applied to the selected sheet.
            ListBoxChange(tabControl1.SelectedIndex);
            GridModelList[tabControl1.SelectedIndex].VolatileCellStyles.Clear();
            GridModelList[tabControl1.SelectedIndex].InvalidateVisual(true);
        }

        /// <summary>
        /// 换页
        /// </summary>
        /// <param name="page"></param>
        public void NavigatorPage(uint page)
        {
            // Replaces the list items with one page's slice of sheets: page 2 with size 4 requests
            // records from 8 onward. Page itself is not changed here.
            uint currentRecordNum = page * newPageSize;
            ListBoxItemsSource.Clear();
            foreach (SheetModel item in PageContract.GetRecordsBy(currentRecordNum, newPageSize, null))
            {
                ListBoxItemsSource.Add(item);
            }
        }

        public void ListBoxChange()
        {
            // Goes back to the first page and selects its first row, which activates sheet 0
            // through ListBox_SelectionChanged.
            Page = 0;
            Navigate(PageChanges.First);
            lbox.SelectedIndex = 0;
        }

        private void ClickCellPopup()
        {
            // Builds the function-name completion popup: a scrollable list shown at the mouse
            // pointer, at most 150 units high.
            popup = new Popup();
            popup.MaxHeight = 150;
            // The engine comes from the grid's FormulaCell model and is kept for
            // ActiveGrid_CurrentCellChanged, which filters its function names.
            GridFormulaModel = ActiveGrid.Model.CellModels["FormulaCell"] as LantaDex.ReportComponent.GridFormulas.GridCellFormulaModel;
            engine = GridFormulaModel.Engine;

            popup.Placement = PlacementMode.MousePoint;
            popup.HorizontalOffset = 0;
            popup.VerticalOffset = 0;

            lb = new System.Windows.Controls.ListBox();
            lb.MouseDoubleClick += lb_MouseDoubleClick;
            lb.ItemTemplate = ResourceManagerType.GetValueTemplate();

            var scrollViewer = new System.Windows.Controls.ScrollViewer();
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            scrollViewer.Content = lb;

            // strSource holds every library function name; the cell-changed handler later swaps
            // lb.ItemsSource for filtered copies.
            strSource = new ObservableCollection<string>(engine.LibraryFunctions.Keys.OfType<string>());
            lb.ItemsSource = strSource;
            popup.Child = scrollViewer;
        }
        //换页
        private void Navigate(PageChanges change)
        {
            // Moves the sheet list to another page and reloads its items; PageChanges.First has no
            // case below, so it leaves newPage at 0.
            if (PageContract == null)
            {
                return;
            }
            uint totalRecordNum = PageContract.GetTotalCount();
            if (totalRecordNum == 0)
            {
                ListBoxItemsSource.Clear();
                TotalPages = 1;
                Page = 0;
            }
            else
            {
                // Ceiling division: 9 sheets with page size 4 give 2 + 1 = 3 pages.
                TotalPages = totalRecordNum / newPageSize + (uint)(totalRecordNum % newPageSize == 0 ? 0 : 1);
            }
            uint newPage = 0;
            switch (change)
            {
                case PageChanges.Previous:
                    // Page is unsigned, so on page 0 the subtraction wraps to a very large value,
                    // which exceeds TotalPages - 1 and lands on the last page.
                    newPage = Page - 1 > TotalPages - 1 ? TotalPages - 1 : (Page - 1 < 0 ? 0 : Page - 1);
                    break;
                case PageChanges.Current:
                    // Clamps Page into 0 to TotalPages - 1, for example after the sheet count
                    // shrank.
                    newPage = Page > TotalPages - 1 ? TotalPages - 1 : (Page < 1 ? 0 : Page);
                    break;
                case PageChanges.Next:
                    // Next wraps to page 0 after the last page: on page 2 of 3, 3 > 2 gives 0.
                    newPage = Page + 1 > TotalPages - 1 ? 0 : Page + 1;
                    break;
                case PageChanges.Last:
                    newPage = TotalPages - 1; //此处要相应的-1；
                    break;
            }

            // Page is stored before loading so later index arithmetic uses the new page.
            uint currentRecordNum = newPage * newPageSize;
            Page = newPage;
            ListBoxItemsSource.Clear();
            foreach (SheetModel item in PageContract.GetRecordsBy(currentRecordNum, newPageSize, null))
            {
                ListBoxItemsSource.Add(item);
            }
        }

        /// <summary>
        /// 换页数据调整
        /// </summary>
        public void ChangeListBoxSource()
        {
            // Loads the previous page's items without changing Page; on page 0 it does nothing.
            if (Page <= 0)
            {
                return;
            }
            uint newPage = Page - 1;
            uint currentRecordNum = newPage * newPageSize;
            ListBoxItemsSource.Clear();
            foreach (SheetModel item in PageContract.GetRecordsBy(currentRecordNum, newPageSize, null))
            {
                ListBoxItemsSource.Add(item);
            }
        }

        void lb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Writes the picked function as "=NAME(" into the current cell editor, places the
            // caret after the parenthesis and closes the popup.
            if (lb.SelectedItem != null)
            {
                string expression = "=" + lb.SelectedItem.ToString() + "(";
                ActiveGrid.CurrentCell.Renderer.SetControlText(expression);
                ActiveGrid.CurrentCell.Renderer.SetCursorPosition(expression.Length);
                popup.IsOpen = false;
            }
        }

        #region Event

        /// <summary>
        /// 单元点击后响应
        /// </summary>
        public event OnCurrentCellStyle OnCurrentCellClick;

        /// <summary>
        /// 点击单元格的时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void grid_CurrentCellActivated(object sender, DeltaRoutedEventArgs args)
        {
            // Runs when a cell becomes current: syncs ribbon toggles with the cell style, raises
            // OnCurrentCellClick for data cells and resets the formula bar; any exception is only
            // logged as a warning.
            try
            {
                var style = ActiveGrid.Model[ActiveGrid.CurrentCell.CellRowColumnIndex.RowIndex
                     , ActiveGrid.CurrentCell.CellRowColumnIndex.ColumnIndex];
                // Set properties initially
                if (IsLocalMenu && _ribbon!=null)//设置菜单状态
                {
                    // Ribbon state is synced only while the local ribbon is shown.
                    var ribbon = _ribbon as RibbonUserControl;
                    ribbon.Bold.IsChecked = style.Font.FontWeight == FontWeights.Bold;
                    ribbon.Italic.IsChecked = style.Font.FontStyle == FontStyles.Italic;
                    // The font list index is the position of the cell's font family among the
                    // known families; an unknown family gives -1.
                    this.ReportRibbonViewModel.FontSelectedIndex = FontFamilyModel.allFamilys.Values.ToList().IndexOf(style.Font.FontFamily);
                    this.ReportRibbonViewModel.FontSelectedSize = style.Font.FontSize;
                    ribbon.AlignTextLeft.IsChecked = style.HorizontalAlignment == System.Windows.HorizontalAlignment.Left;
                    ribbon.AlignTextCenter.IsChecked = style.HorizontalAlignment == System.Windows.HorizontalAlignment.Center;
                    ribbon.AlignTextRight.IsChecked = style.HorizontalAlignment == System.Windows.HorizontalAlignment.Right;
                    this.ReportRibbonViewModel.IsTopAlign = (style.VerticalAlignment == System.Windows.VerticalAlignment.Top);
                    this.ReportRibbonViewModel.IsMiddleAlign = (style.VerticalAlignment == System.Windows.VerticalAlignment.Center);
                    this.ReportRibbonViewModel.IsBottomAlign = (style.VerticalAlignment == System.Windows.VerticalAlignment.Bottom);
                    ribbon.Underline.IsChecked = style.Font.TextDecorations == TextDecorations.Underline;
                    // Wrap counts as on only when the text wraps without trimming.
                    ribbon.WrapText.IsChecked = style.TextWrapping == System.Windows.TextWrapping.Wrap
                        && style.TextTrimming == System.Windows.TextTrimming.None;
                    

                    // A covered-cell entry at this position means the cell belongs to a merge,
                    // which checks the merge button.
                    CoveredCellInfo info = ActiveGrid.Model.CoveredCells.GetCoveredCell(style.RowIndex, style.ColumnIndex);
                    ribbon.MergeCellButton.IsChecked = info != null;
                }
                #region 初始化名称
                // Header cells in row or column 0 raise no click event.
                if (style.RowIndex!=0 && style.ColumnIndex != 0)
                {
                    if (OnCurrentCellClick != null)
                    {
                        // IsSelectCellChanged is held true around the callback so that property
                        // writes made by listeners do not set IsChange.
                        IsSelectCellChanged = true;
                        OnCurrentCellClick(style);
                        IsSelectCellChanged = false;
                    }
                }
                #endregion
                // Leaving a cell ends formula entry: the bar buttons are blanked and disabled, the
                // popup closes and fx mode is cleared.
                this.CancelButton.Content = "";
                this.SubmitButton.Content = "";
                popup.IsOpen = false;
                IsClickFxButton = false;
                CancelButton.IsEnabled = false;
                SubmitButton.IsEnabled = false;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }

        }
        #endregion

        #endregion

        #region 菜单管理

        public int TextFontSize
        {
            get
            {
                return viewModel.TextFontSize;
            }
            set
            {
                viewModel.TextFontSize = value;
            }
        }

        public bool IsToolBarVisibility
        {
            set
            {
                viewModel.ToolBarVisibility = value;
            }
        }
        public int ToolbarHeight
        {
            get
            {
                return viewModel.ToolbarHeight;
            }
            set
            {
                // The value sets the icon height and the toolbar is 8 units taller, so 24 gives a
                // toolbar of 32.
                viewModel.IcoHeight = value;
                viewModel.ToolbarHeight = value + 8;
            }
        }
        public bool IsShowFunctionBar
        {
            set
            {
                viewModel.FuctionVisibility = value;
            }
        }

        public bool IsShowNavigation
        {
            set
            {
                viewModel.NavigationVisibility = value;
            }
        }
        /// <summary>
        /// Dependency property with default false; each change runs ShowRibbonMenu through
        /// OnIsLocalMenuChanged.
        /// </summary>
        public bool IsLocalMenu
        {
            get { return (bool)GetValue(IsLocalMenuProperty); }
            set { SetValue(IsLocalMenuProperty, value); }
        }
        public static readonly DependencyProperty IsLocalMenuProperty =
            DependencyProperty.Register(
            "IsLocalMenu",
            typeof(bool),
            typeof(DiaViewMainControl), new FrameworkPropertyMetadata(false, OnIsLocalMenuChanged));
        private static void OnIsLocalMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DiaViewMainControl reportControl = d as DiaViewMainControl;
            reportControl.ShowRibbonMenu(e);
        }
        private void ShowRibbonMenu(DependencyPropertyChangedEventArgs e)
        {
            // Turning it on builds a new view model and ribbon each time and adds it to
            // ribbonGrid; turning it off removes the ribbon from the grid but keeps the _ribbon
            // reference.
            if ((bool)e.NewValue)
            {
                this.ReportRibbonViewModel = new ReportRibbonViewModel();
                _ribbon = new RibbonUserControl(this.ReportRibbonViewModel);
                _ribbon.Control = this;
                this.ribbonGrid.Children.Add((UIElement)_ribbon as RibbonUserControl);
            }
            else
            {
                if (_ribbon != null)
                {
                    this.ribbonGrid.Children.Remove((UIElement)_ribbon as RibbonUserControl);
                }
            }
            // Forces a layout pass so the space taken or freed by the ribbon applies at once.
            this.UpdateLayout();
        }
        #region 命令

        /// <summary>
        /// 删除页命令
        /// </summary>
        public DeleteSheetCommand DeleteSheetCommand
        {
            get { return (DeleteSheetCommand)GetValue(DeleteSheetCommandProperty); }
            set { SetValue(DeleteSheetCommandProperty, value); }
        }
        public static readonly DependencyProperty DeleteSheetCommandProperty = DependencyProperty.Register("DeleteSheetCommand", typeof(DeleteSheetCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
        /// 插入页命令
        /// </summary>
        public InsertSheetCommand InsertSheetCommand
        {
            get { return (InsertSheetCommand)GetValue(InsertSheetCommandProperty); }
            set { SetValue(InsertSheetCommandProperty, value); }
        }
        public static readonly DependencyProperty InsertSheetCommandProperty = DependencyProperty.Register("InsertSheetCommand", typeof(InsertSheetCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
		/// 另存为EXCEL命令
        /// </summary>
        public SaveAsExcelCommand SaveAsExcelCommand
        {
            get { return (SaveAsExcelCommand)GetValue(SaveAsExcelCommandProperty); }
            set { SetValue(SaveAsExcelCommandProperty, value); }
        }
        public static readonly DependencyProperty SaveAsExcelCommandProperty = DependencyProperty.Register("SaveAsExcelCommand", typeof(SaveAsExcelCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
        /// 打印命令
        /// </summary>
        public PrintCommand PrintCommand
        {
            get { return (PrintCommand)GetValue(PrintCommandProperty); }
            set { SetValue(PrintCommandProperty, value); }
        }
        public static readonly DependencyProperty PrintCommandProperty = DependencyProperty.Register("PrintCommand", typeof(PrintCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
        /// 打印 Without Preview命令
        /// </summary>
        public PrintWithoutPreviewCommand PrintWithoutPreviewCommand
        {
            get { return (PrintWithoutPreviewCommand)GetValue(PrintWithoutPreviewCommandProperty); }
            set { SetValue(PrintWithoutPreviewCommandProperty, value); }
        }
        public static readonly DependencyProperty PrintWithoutPreviewCommandProperty = DependencyProperty.Register("PrintWithoutPreviewCommand", typeof(PrintWithoutPreviewCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
        /// 从EXCEL导入命令
        /// </summary>
        public ImportToExcelCommand ImportFromExcelCommand
        {
            get { return (ImportToExcelCommand)GetValue(ImportFromExcelCommandProperty); }
            set { SetValue(ImportFromExcelCommandProperty, value); }
        }
        public static readonly DependencyProperty ImportFromExcelCommandProperty = DependencyProperty.Register("ImportFromExcelCommand", typeof(ImportToExcelCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        /// <summary>
        /// 导出新表格
        /// </summary>
        public ExportToExcelCommand ExportToExcelCommand
        {
            get
            {
                return (ExportToExcelCommand)GetValue(ExportToExcelCommandProperty);
            }
            set
            {
                SetValue(ExportToExcelCommandProperty, value);
            }
        }
        public static readonly DependencyProperty ExportToExcelCommandProperty = DependencyProperty.Register("ExportToExcelCommand", typeof(ExportToExcelCommand), typeof(DiaViewMainControl), new PropertyMetadata(null));

        
        #endregion
        /// <summary>
        /// Each command receives this control as its target; the binding step runs last because its
        /// key bindings reference the import, save-as and print commands.
        /// </summary>
        private void InitCommands()
        {
            ImportFromExcelCommand = new ImportToExcelCommand(this);
            PrintCommand = new PrintCommand(this);
            PrintWithoutPreviewCommand = new PrintWithoutPreviewCommand(this);
            SaveAsExcelCommand = new SaveAsExcelCommand(this);
            DeleteSheetCommand = new DeleteSheetCommand(this);
            InsertSheetCommand = new InsertSheetCommand(this);
            ExportToExcelCommand = new ExportToExcelCommand(this);
            InitCommandsBinding();
        }
        #endregion

        /// <summary>
        /// 当前活动grid
        /// </summary>
        public DiaViewSpreadsheet ActiveGrid
        {
            get { return activeGrid; }
        }

        /// <summary>
        /// Returns the active grid whatever index is given, since one grid displays every sheet.
        /// </summary>
        public DiaViewSpreadsheet this[int sheetIndex]
        {
            get
            {
                return activeGrid;
            }
        }
        //获取当前用户
        public string CurrentUser
        {
            get
            {
                // Looks up the applet registered under "sys" in the current project and reads its
                // current user name, so a running project with that applet is required.
                var systemVable = LantaDex.HMI.ClientService.Service.Project.GetInstance().ServerApplets["sys"] as LantaDex.HMI.ClientService.SystemVariable.SystemVariableApplet;
                return systemVable.SystemVariable.CurrentUserName;
            }
        }
        public TabControl TabControl
        {
            get { return tabControl1; }
        }

        #region 控件加载初始化
        /// <summary>
        /// Re-subscribes the active grid's handlers; each is removed before being added, so
        /// repeated calls, including the direct call with null arguments from
        /// ExchangeListBoxSelection, leave exactly one subscription each.
        /// </summary>
        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != ActiveGrid)
            {
                ActiveGrid.CurrentCellActivated -= new GridRoutedEventHandler(grid_CurrentCellActivated);
                ActiveGrid.CurrentCellActivated += new GridRoutedEventHandler(grid_CurrentCellActivated);
                ActiveGrid.CurrentCellStartEditing -= new GridCancelRoutedEventHandler(ActiveGrid_CurrentCellStartEditing);
                ActiveGrid.CurrentCellStartEditing += new GridCancelRoutedEventHandler(ActiveGrid_CurrentCellStartEditing);
                ActiveGrid.CurrentCellChanged -= new GridRoutedEventHandler(ActiveGrid_CurrentCellChanged);
                ActiveGrid.CurrentCellChanged += new GridRoutedEventHandler(ActiveGrid_CurrentCellChanged);
                ActiveGrid.MouseWheel -= ActiveGrid_MouseWheel;
                ActiveGrid.MouseWheel += ActiveGrid_MouseWheel;
            }
        }
        #endregion
        /// <summary>
        /// Backs every getter in the DataVariables region; without a source they return null, or -1
        /// for GetHistorySelectedVariables.
        /// </summary>
        private IExternDataSource Source;
        public void SetExternDataSource(IExternDataSource data)
        {
            this.Source = data;
        }
        public IExternDataSource GetExternDataSource()
        {
            return this.Source;
        }
        /// <summary>
        /// Routes the standard Save, Cut, Copy, Paste, Undo, Redo and Delete commands to the
        /// handlers below, which act on the active grid, and adds Ctrl+S, Ctrl+O, F12 and Ctrl+P
        /// shortcuts.
        /// </summary>
        public void InitCommandsBinding()
        {
            //保存编辑
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, Save_Executed, Save_Enabled));
            //剪切
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, Cut_Executed, Cut_Enabled));
            //复制
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, Copy_Executed, Copy_Enabled));
            //粘贴
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, Paste_Executed, Paste_Enabled));
            //撤销
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, OnExecuteUndo, OnCanExecuteUndo));
            //重做
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, OnExecuteRedo, OnCanExecuteRedo));
            //删除
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, OnExecuteDelete, OnCanExecuteDelete));
            //快捷键
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.Save, new KeyGesture(Key.S, ModifierKeys.Control)));    //保存
            this.InputBindings.Add(new KeyBinding(ImportFromExcelCommand, new KeyGesture(Key.O, ModifierKeys.Control)));      //从excel导入
            this.InputBindings.Add(new KeyBinding(SaveAsExcelCommand, new KeyGesture(Key.F12)));                               //另存为excel
            this.InputBindings.Add(new KeyBinding(PrintCommand, new KeyGesture(Key.P, ModifierKeys.Control)));                 //打印
        }

        #region 菜单命令
        /// <summary>
        /// Undo is offered only on a writable sheet with undo recording on, no cell in edit mode
        /// and something on the undo stack; otherwise CanExecute keeps its default false.
        /// </summary>
        private void OnCanExecuteUndo(object sender, CanExecuteRoutedEventArgs args)
        {
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                args.CanExecute = false;
            }
            else if (ActiveGrid.Model.ShouldRecordUndo && !ActiveGrid.CurrentCell.IsEditing
                   && ActiveGrid.Model.CommandStack.UndoStack.Count > 0)
            {
                args.CanExecute = true;
            }
            args.Handled = true;
        }
        private void OnExecuteUndo(object sender, ExecutedRoutedEventArgs args)
        {
            ActiveGrid.Model.CommandStack.Undo();
            args.Handled = true;
        }

        /// <summary>
        /// Same rule as undo, checked against the redo stack.
        /// </summary>
        private void OnCanExecuteRedo(object sender, CanExecuteRoutedEventArgs args)
        {
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                args.CanExecute = false;
            }
            else if (ActiveGrid.Model.ShouldRecordUndo && !ActiveGrid.CurrentCell.IsEditing
                && ActiveGrid.Model.CommandStack.RedoStack.Count > 0)
            {
                args.CanExecute = true;
            }
            args.Handled = true;
        }

        private void OnExecuteRedo(object sender, ExecutedRoutedEventArgs args)
        {
            ActiveGrid.Model.CommandStack.Redo();
            args.Handled = true;
        }

        /// <summary>
        /// Delete is allowed on a writable sheet whenever no cell is in edit mode.
        /// </summary>
        private void OnCanExecuteDelete(object sender, CanExecuteRoutedEventArgs args)
        {
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                args.CanExecute = false;
            }
            else if (!ActiveGrid.CurrentCell.IsEditing)
            {
                args.CanExecute = true;
            }
            args.Handled = true;
        }

        /// <summary>
        /// Clears every selected range. Whole-column, whole-row and whole-table selections are
        /// widened to rows 1 to RowCount - 1 and columns 1 to ColumnCount - 1, and header row and
        /// column 0 are always skipped.
        /// </summary>
        private void OnExecuteDelete(object sender, ExecutedRoutedEventArgs args)
        {
            if (null != ActiveGrid.Model.SelectedRanges && ActiveGrid.Model.SelectedRanges.Count > 0)
            {
                foreach (GridRangeInfo info in ActiveGrid.Model.SelectedRanges)
                {
                    int top = info.Top;
                    int bottom = info.Bottom;
                    int left = info.Left;
                    int right = info.Right;
                    if (info.IsCols)
                    {
                        top = 1;
                        bottom = ActiveGrid.Model.RowCount - 1;
                    }
                    else if (info.IsRows)
                    {
                        left = 1;
                        right = ActiveGrid.Model.ColumnCount - 1;
                    }
                    else if (info.IsTable)
                    {
                        top = 1;
                        bottom = ActiveGrid.Model.RowCount - 1;
                        left = 1;
                        right = ActiveGrid.Model.ColumnCount - 1;
                    }
                    for (int i = top; i <= bottom; i++)
                    {
                        for (int j = left; j <= right; j++)
                        {
                            if (i != 0 && j != 0)
                            {
                                if (!"".Equals(ActiveGrid.Model[i, j]) && !ActiveGrid.Model[i, j].ReadOnly)
                                {
                                    IsChange = true;
                                }
                                // Read-only cells keep their value but are still repainted.
                                if (!ActiveGrid.Model[i, j].ReadOnly)
                                {
                                    ActiveGrid.Model[i, j].CellValue = "";
                                }
                                ActiveGrid.Model.InvalidateCell(GridRangeInfo.Cell(i, j));
                            }
                        }
                    }
                }
            }
            args.Handled = true;
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // SaveTemplate does nothing when no file name is set.
            SaveTemplate();
            e.Handled = true;
        }

        /// <summary>
        /// For each sheet whose Type has the OeeReport flag bit set, generates the OEE variables
        /// from its wizard model, which must be an OeeReportModel for the cast to succeed.
        /// </summary>
        private void SaveOeeVariable()
        {
            for (int i = 0; i < this.ModelObject.Count; i++)
            {
                if ((this.ModelObject[i].Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
                {
                    OeeHistRecordHelper oeeHist = new OeeHistRecordHelper((OeeReportModel)this.ModelObject[i].ReportWizardModel);
                    oeeHist.GenerateVar();

                }
            }
        }
        private void Save_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            // && binds tighter than ||, so saving is blocked while a cell is being edited or the
            // sheet is read-only; otherwise it is enabled when either this control's flag or the
            // grid model reports changes.
            if (ActiveGrid.CurrentCell != null && ActiveGrid.CurrentCell.IsEditing || ActiveGrid.Model.TableStyle.ReadOnly)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = IsChange || ActiveGrid.Model.IsChangeStatus;
            }
            e.Handled = true;
        }

        private void Paste_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            // Clipboard commands are disabled on read-only sheets and otherwise follow the grid's
            // CutPaste checks.
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = ActiveGrid.Model.CutPaste.CanPaste();
            }
            e.Handled = true;
        }

        private void Paste_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ActiveGrid.Model.CutPaste.Paste();
            e.Handled = true;
            // Paste marks the document changed; the copy and cut handlers below do not set
            // IsChange themselves.
            IsChange = true;
        }

        private void Copy_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = ActiveGrid.Model.CutPaste.CanCopy();
            }
            e.Handled = true;
        }

        private void Copy_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ActiveGrid.Model.CutPaste.Copy();
            e.Handled = true;
        }

        private void Cut_Enabled(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ActiveGrid.Model.TableStyle.ReadOnly)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = ActiveGrid.Model.CutPaste.CanCut();
            }
            e.Handled = true;
        }

        private void Cut_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ActiveGrid.Model.CutPaste.Cut();
            e.Handled = true;
        }
        #endregion

        #region 放缩相关
        /// <summary>
        /// Ctrl plus wheel zooms: a 120-unit notch changes the scale by 120 / 12 = 10 percent,
        /// clamped to 0.1 through 4. The value goes to the slider, whose handler applies it to the
        /// grid.
        /// </summary>
        private void ActiveGrid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                double change = e.Delta / 12d;
                double currentZoom = ActiveGrid.ZoomScale + change / 100;
                if (currentZoom < 0.1)
                {
                    currentZoom = 0.1;
                }
                if (currentZoom > 4)
                {
                    currentZoom = 4;
                }
                // Floor keeps the slider on whole percents, so a scale of 1.1 becomes 110.
                slider0.Value = Math.Floor(currentZoom * 100);
            }
        }
        #endregion

        #region

        /// <summary>
        /// grid变化时的时间处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void ActiveGrid_CurrentCellChanged(object sender, DeltaRoutedEventArgs args)
        {
            // Drives function-name completion while a formula is typed, and marks the document
            // changed on every current-cell change.
            if (ActiveGrid.CurrentCell == null || ActiveGrid.CurrentCell.Renderer == null)
            {
                return;
            }
            string text = ActiveGrid.CurrentCell.Renderer.ControlText;
            // Completion stays off after the fx button was used.
            if (!IsClickFxButton)
            {
                // At least two characters are needed, so a lone "=" opens no popup.
                if (!string.IsNullOrEmpty(text) && text.Length > 1)
                {
                    if (text[0] == '=')//小于1之前已经置空或者判断了这种情况故可以不要字符串了
                    {
                        string part = text.Substring(1);
                        List<string> list = engine.LibraryFunctions.Keys.OfType<string>().ToList();
                        list.Sort();
                        // Names are sorted, then filtered by the typed text in upper case: "=su"
                        // lists the library names starting with "SU".
                        lb.ItemsSource = new ObservableCollection<string>(list.FindAll(w => w.StartsWith(part.ToUpper())));
                        popup.IsOpen = true;
                    }
                }
            }
            IsChange = true;
        }

        void ActiveGrid_CurrentCellStartEditing(object sender, DeltaCancelRoutedEventArgs args)
        {
            InitFormuleContent();
        }

        private void InitFormuleContent()
        {
            // Enables the formula bar's cancel and submit buttons and gives them their x and √
            // captions while a cell is edited.
            this.CancelButton.Content = "x";
            this.SubmitButton.Content = "√";
            CancelButton.IsEnabled = true;
            SubmitButton.IsEnabled = true;
        }
    
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Shows the formula text box.
            Formulacell.Visibility = System.Windows.Visibility.Visible;
        }

        private void fxName_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens the function dialog; on OK the current cell enters edit mode with "=NAME("
            // typed in, and IsClickFxButton keeps the typing-driven popup from also appearing.
            if (ActiveGrid.CurrentCell == null || ActiveGrid.CurrentCell.Renderer == null)
            {
                return;
            }
            InitFormuleContent();
            Formulacell.Text = "=";
            popup.IsOpen = false;
            IsClickFxButton = true;
            LantaDexCommonFunction aa = new LantaDexCommonFunction(this);
            if (true == aa.ShowDialog())
            {
                ActiveGrid.CurrentCell.BeginEdit();
                ActiveGrid.CurrentCell.Renderer.SetControlText("=" + aa.FunctionName + "(");
            }

            
        }
        #endregion

        #region fx相关内容

        Popup popup;
        System.Windows.Controls.ListBox lb;
        LantaDex.ReportComponent.GridFormulas.GridFormulaEngine engine;
        ObservableCollection<string> strSource;
        [Obsolete("ComplexReportQuery() �ű���������")]
        public LantaDex.ReportComponent.Behavior.GridTasksManagement TasksManagement;
        DiaViewSpreadsheet activeGrid;

        public LantaDex.ReportComponent.Interfaces.IPassingActiveControl Ribbon
        {
            get { return _ribbon; }
            set { _ribbon = value; }
        }

        //加载初始化
        private void mainControl_Loaded()
        {
            if (_initedFlag)
            {
                return;
            }
            _initedFlag = true;
            // Loads the first page of sheet names.
            Navigate(PageChanges.First);
            if (!System.ComponentModel.DesignerProperties.GetIsInDesignMode(this) && ActiveGrid.CurrentCell != null)
            {
                // The grid model is told which view shows it before the current cell moves to the
                // first data cell, 1,1.
                ActiveGrid.Model.ActiveGridView = ActiveGrid;
                ActiveGrid.CurrentCell.MoveTo(1, 1);
            }
            ExchangeListBoxSelection();
            // Ends the setup phase started in the constructor; IsChange writes take effect from
            // here on.
            IsSelectCellChanged = false;
        }

        //取消
        private void OnCancelButton(object sender, RoutedEventArgs e)
        {
            // Cancel clears the formula box, closes the popup and ends editing of the current
            // cell.
            Formulacell.Text = "";
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            ActiveGrid.CurrentCell.EndEdit();
        }

         #region DataVariables
        /// <summary>
        /// 获取实时数据
        /// </summary>
        /// <returns></returns>
        public ExternVariableInfo GetRealTimeVariableSource()
        {
            if (Source != null)
            {
                return Source.GetExternRealTimeVariables();
            }
            return null;
        }
        /// <summary>
        /// 获取外部历史数据
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<HistoryVariableEntity> GetHistoryDataVars()
        {
            if (Source != null)
            {
                return Source.GetExternHistoryDataVars();
            }
            return null;
        }
        /// <summary>
        /// 获取外部新历史数据
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<HistoryVariableEntity> GetNewHistoryDataVars()
        {
            if (Source != null)
            {
                return Source.GetExternNewHistoryDataVars();
            }
            return null;
        }

        public ObservableCollection<HistoryVariableEntity> GetNewHistoryDataVars(string type)
        {
            if (Source != null)
            {
                return Source.GetHistoryVariables(type);
            }
            return null;
        }

        public ObservableCollection<string> GetDataAccessNames()
        {
            if (Source != null)
            {
                return Source.GetDatabaseAccessObject();
            }
            return null;
        }

        public List<HistoryVariableGroupEntity> GetHistoryVariableGroups()
        {
            if (Source != null)
            {
                return Source.GetHistoryVariableGroups();
            }
            return null;
        }

        public List<HistoryVariableGroupEntity> GetHistoryVariableGroups(string type)
        {
            if (Source != null)
            {
                return Source.GetHistoryVariableGroups(type);
            }
            return null;
        }

        public int GetHistorySelectedVariables(string varrecordname)
        {
            if (Source != null)
            {
                return Source.GetHasSelectedHistoryVariables(varrecordname);
            }
            return -1;
        }
        /// <summary>
        /// 获取表的列
        /// </summary>
        /// <param name="dataAccess"></param>
        /// <returns></returns>
        public ObservableCollection<string> GetColumnNamesForTable(string dataAccess)
        {
            if (Source != null)
            {
                return Source.GetTableForColumnNames(dataAccess);
            }
            return null;
        }

        //获取当前工程已有的报表模板名称
        public string[] GetReportTemplateNames()
        {
            if (Source != null)
            {
                // The template currently open, matched by file name without extension, is left out
                // of the list.
                string templateName = System.IO.Path.GetFileNameWithoutExtension(this.OpenFileName);
                return Source.GetReportTemplateNames().Where(x => x != templateName).ToArray();
            }
            return null;
        }
        #endregion

        #endregion

        #region  Command
        //确定
        private void OnSubmitButton(object sender, RoutedEventArgs e)
        {
            // Submit closes the popup and balances an open parenthesis before ending the edit:
            // "=SUM(A1" becomes "=SUM(A1)", while text with no '(' or already ending in ')' is
            // left as is.
            if (popup.IsOpen)
            {
                popup.IsOpen = false;
            }
            if (!Formulacell.Text.EndsWith(")") && Formulacell.Text.Contains("("))
            {
                Formulacell.Text += ")";
            }
            ActiveGrid.CurrentCell.EndEdit();
        }
        #endregion

        #region 释放资源

        /// <summary>
        /// Disposes every grid model, detaches each SheetModel from this control, empties the sheet
        /// collections and clears the toolbar cache.
        /// </summary>
        public void DisposeModel()
        {
            //清空model列表
            GridModelList.ForEach(w => w.Dispose());
            GridModelList.Clear();

            //清空主控件中tabItems列表
            foreach (var item in TabItems)
            {
                item.Control = null;
            }
            TabItems.Clear();

            //清空listbox的源列表
            ListBoxItemsSource.Clear();
            ClearSheetToolBarCache();
        }

        public void ChangeDateTimePickerLanguage()
        {
            //菜单修改
            RibbonUserControl _ribbon1 = _ribbon as RibbonUserControl;
            // Reapplies language text to the ribbon and to the sheet toolbar's time pickers,
            // skipping whichever is absent.
            if (null != _ribbon1)
            {
                _ribbon1.InitBindingLanguage();
            }

            //工具栏修改
            var fe = toolBar.Content as SheetToolBar;
            if (null != fe)
                fe.ChangeTimerPickerLanguage();
        }
        public void Dispose()
        {
            // Order matters: models and toolbar cache go first while the toolbar still exists,
            // then the toolbar, view model, worker thread, binders, grid handlers and grid,
            // command bindings, ribbon and workbook. Afterwards GridModelList, Workbook and
            // ModelObject are null, so members that use them can no longer be called.
            DisposeModel();
            ToolBarViewModel = null;
            var soleTool = toolBar.Content as SheetToolBar;
            if (null != soleTool)
            {
                soleTool.Dispose();
            }
            toolBar.Content = null;

            // The handler is removed before disposing, so the view model no longer holds this
            // control through it.
            viewModel.PropertyChanged -= viewModel_PropertyChanged;
            viewModel.Dispose();
            this.DataContext = null;

            #region 数据重置

            // Stops the task manager's worker thread.
            TasksManagement.ExitWorkerThread();
            if (null != strSource && strSource.Count > 0)
            {
                strSource.Clear();
            }

            //释放绑定
            binder.Unwire();
            binder1.Unwire();
            // Handlers attached in tabControl1_SelectionChanged are removed before the grid is
            // disposed.
            ActiveGrid.CurrentCellActivated -= new GridRoutedEventHandler(grid_CurrentCellActivated);
            ActiveGrid.CurrentCellStartEditing -= new GridCancelRoutedEventHandler(ActiveGrid_CurrentCellStartEditing);
            ActiveGrid.CurrentCellChanged -= new GridRoutedEventHandler(ActiveGrid_CurrentCellChanged);
            ActiveGrid.MouseWheel -= ActiveGrid_MouseWheel;
            ActiveGrid.Dispose();
            //清空绑定
            this.CommandBindings.Clear();

            //dispose of 模型
            GridModelList = null;

            //关闭ribbon
            if (null != _ribbon)
            {
                if (_ribbon is RibbonUserControl)
                {
                    (_ribbon as RibbonUserControl).Dispose();
                }
            }

            ModelObject.Clear();
            Workbook.Close();
            Workbook = null;
            ModelObject = null;
            #endregion

            #region 调用垃圾收集释放资源
            // Forces a collection once the workbook and grid objects have been released.
            GC.Collect();
            #endregion
        }

        #endregion

        #region 滚动条

        private void ScrollBar_Scroll_1(object sender, ScrollEventArgs e)
        {
            // Drives the scroll viewer from the separate horizontal bar: arrow steps move one line
            // and copy the grid's column scroll value back so the bar shows where the step landed;
            // other scroll types jump straight to the new offset.
            if (null != ActiveScrollViewer)
            {
                if (e.ScrollEventType == ScrollEventType.SmallIncrement)
                {
                    ActiveScrollViewer.LineRight();
                    horizontalBar.Value = ActiveGrid.ScrollColumns.ScrollBar.Value;
                }
                else if (e.ScrollEventType == ScrollEventType.SmallDecrement)
                {
                    ActiveScrollViewer.LineLeft();
                    horizontalBar.Value = ActiveGrid.ScrollColumns.ScrollBar.Value;
                }
                else
                {
                    ActiveScrollViewer.ScrollToHorizontalOffset(e.NewValue);
                }
            }
        }

        public void SetHorizontalScrollValue(double value)
        {
            horizontalBar.Value = value;
        }

        #endregion

        #region 当前选中sheet操作

        public ListBox ListBoxTab
        {
            get { return lbox; }
        }

        public async void ClearContent(int sheetIndex, bool flag = true)
        {
            // Blanks one sheet: the NPOI cells are emptied on a worker thread, then on the calling
            // thread the grid data and style cache are cleared, the grid repaints and the sheet is
            // reselected. Being async void, failures are caught and logged here.
            if (sheetIndex > GridModelList.Count - 1)
            {
                return;
            }
            var gm = GridModelList[sheetIndex];
            // Grid models and tab items are separate lists, so the tab item is matched by sheet
            // name.
            var sm = TabItems.ToList().Find(w => w.SheetName == gm.SheetName);
            if (null == sm)
            {
                return;
            }

            try
            {
                await Task.Run(() =>
                {
                    var sheet = Workbook.GetSheet(sm.SheetName);
                    foreach (NPOI.SS.UserModel.IRow row in sheet) // Loop through every row
                    {
                        // Visits the first row.Cells.Count column positions of each row, setting
                        // each existing cell to blank type and empty text.
                        int celllength = row.Cells.Count;
                        for (int j = 0; j < celllength; j++)
                        {
                            ICell c = row.GetCell(j); // Get cell
                            if (null != c)
                            {
                                c.SetCellType(NPOI.SS.UserModel.CellType.Blank);
                                c.SetCellValue("");
                            }
                        }
                    }
                });
                // After the await, execution is back on the UI thread's context, which touching
                // the grid model requires.
                gm.Data.Clear();
                gm.VolatileCellStyles.Clear();
                gm.InvalidateVisual(true);
                ListBoxChange(tabControl1.SelectedIndex);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public async void ClearContent()
        {
            try
            {
                // Sheet references are collected on the UI thread before Task.Run, so the
                // background work does not read the observable collection.
                var sheets = TabItems.Select(x => x.Sheet).ToList();
                await Task.Run(() =>
                {

                    foreach (ISheet sheet in sheets)
                    {
                        foreach (NPOI.SS.UserModel.IRow row in sheet) // Loop through every row
                        {
                            int celllength = row.Cells.Count;
                            for (int j = 0; j < celllength; j++)
                            {
                                ICell c = row.GetCell(j); // Get cell
                                if (null != c)
                                {
                                    c.SetCellType(NPOI.SS.UserModel.CellType.Blank);
                                    c.SetCellValue("");
                                }
                            }
                        }
                    }

                });
                // Then each grid model is cleared and repainted, and the current sheet is
                // reselected.
                foreach (var item in TabItems)
                {
                    item.Model.Data.Clear();
                    item.Model.VolatileCellStyles.Clear();
                    item.Model.InvalidateVisual(true);
                }
                ListBoxChange(tabControl1.SelectedIndex);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
        }

        public void ExchangeListBoxSelection()
        {
            // Selects the first list row, re-subscribes grid handlers, points the horizontal bar
            // at the scroll viewer, wires the formula and info binders to the grid and refreshes
            // view-model state.
            lbox.SelectedIndex = 0;
            if (null == ActiveGrid)
            {
                return;
            }
            tabControl1_SelectionChanged(null, null);
            horizontalBar.DataContext = ActiveScrollViewer;
            ActiveGrid.Model.ActiveGridView = ActiveGrid;

            binder.Wire(ActiveGrid, Formulacell);                                       //formulacell , 和gridctrlbase
            binder1.Wire(ActiveGrid, InfoAbtCurrentCell);

            ChangeMainControlViewModel();
        }


        public void ChangeMainControlViewModel()
        {
            // Sets the ribbon's ProtectSheet button text from the active sheet: a read-only sheet
            // shows the unprotect label, otherwise the protect label.
            if (null != _ribbon)
            {
                if (ActiveGrid.Model.TableStyle.ReadOnly)
                {
                    _ribbon.SetControlHeader("ProtectSheet", MultiLanguageUtil.GetResource("IOC_BB_UnProtectSheet"));
                }
                else
                {
                    _ribbon.SetControlHeader("ProtectSheet", MultiLanguageUtil.GetResource("IOC_BB_Protect_Sheet"));
                }
            }

            //Grid的外框、列表头、fx;比较复杂的修改转移到SheetModel中
            var viewModel = this.DataContext as MainControlViewModel;
            if (null != viewModel)
            {
                // IsStartSettting stays true while header visibility is pushed into the view
                // model, set to the inverse of the sheet's IsShowRCHeader; IsChange is reset
                // because this is loading state, not an edit.
                viewModel.IsStartSettting = true;
                if (null != this.ActiveModel.ModelObject)
                {
                    viewModel.IsRowColumnHeadersVisible = !ActiveModel.ModelObject.IsShowRCHeader;
                    IsChange = false;
                }
                viewModel.IsStartSettting = false;
            }
        }
        #endregion

        public Behavior.IGridHavior GridMainBehavior { get; set; }

        public SheetModel ActiveModel { get; set; }
        #region Patch
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Switches the visible sheet. No selection (-1) is passed to the tab control and
            // nothing else runs; otherwise the current cell is deactivated so a pending edit ends
            // before the model changes.
            if (lbox.SelectedIndex==-1)
            {
                tabControl1.SelectedIndex = lbox.SelectedIndex;
                return;
            }
            if (null != ActiveGrid)                                           //变更先保存起来，不然再拉上去
            {
                if (ActiveGrid.CurrentCell != null)
                {
                    ActiveGrid.CurrentCell.Deactivate();
                }
            }
            // Absolute sheet index from page and row, for example 4 * 2 + 1 = 9.
            int index = (int)(this.newPageSize * this.Page) + lbox.SelectedIndex;
            ActiveModel = TabItems[index];
            // Apply copies the chosen sheet's model into the single displayed grid; the tab
            // control index follows so that InvalidateVisual and related members index the right
            // model.
            activeGrid.Model.Apply(this.ActiveModel.Model);
            tabControl1.SelectedIndex = index;
            slider0.DataContext = ActiveModel;
            
            if (this.OnUpdateSheetIndexEvent != null)
            {
                OnUpdateSheetIndexEvent(this, new SheetIndexEventArgs(index));
            }

            //绑定边缘区域
            ImportExcelToGrid.CopyPrintArea(this, this.ActiveModel.Model, this.ActiveModel.Sheet);
            // The print area is copied from the NPOI sheet into the model before the PDF page
            // border is drawn from the model's PdfRange.
            activeGrid.RenderPdfBorder(this.ActiveModel.Model.PdfRange);

            // Behaviors are attached with undo suspended and IsSelectCellChanged set, so this
            // setup neither enters the undo stack nor marks the document changed.
            this.IsSelectCellChanged = true;
            activeGrid.Model.CommandStack.SuspendUndo = true;
            GridMainBehavior.AddBehavior(activeGrid, this.ActiveModel);
            activeGrid.Model.CommandStack.SuspendUndo = false;
            this.IsSelectCellChanged = false;

            int tempRow = this.ActiveModel.Model.RowCount;
            int tempColumn = this.ActiveModel.Model.ColumnCount;

            // Repaints every data cell, rows and columns 1 to count - 1, then the whole view.
            this.InvalidateCell(1, 1, tempRow - 1, tempColumn - 1, this.ActiveModel.SheetIndex);
            this.InvalidateVisual(true);

            if (OnUpdateToolBarContentEvent != null)
            {
                OnUpdateToolBarContentEvent(this, null);
            }
        }
        //翻页组件
        private void OnMoveChange(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter names the move; any other value leaves the page unchanged. The
            // first row of the shown page is then selected, which activates that sheet.
            string methodName = e.Parameter as string;
            switch (methodName)
            {
                case "MoveToFirst":
                    Navigate(PageChanges.First);
                    break;
                case "MoveToPrevious":
                    Navigate(PageChanges.Previous);
                    break;
                case "MoveToNext":
                    Navigate(PageChanges.Next);
                    break;
                case "MoveToLast":
                    Navigate(PageChanges.Last);
                    break;
            }
            lbox.SelectedIndex = 0;
        }
        private void CanMoveChange(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paging buttons are always enabled, because Navigate wraps or clamps instead.
            e.CanExecute = true;
            e.Handled = true;
        }
        //滑块设置放大缩小
        private void OnSliderValueChange(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (null == ActiveGrid)
            {
                return;
            }
            // Values snap up to the next multiple of 10, so 73 becomes 10 + 70 = 80 while 80
            // stays. Setting Value raises this handler again with the snapped value, which then
            // sets ZoomScale 0.8 and the label "80%".
            if (slider0.Value%10 != 0)
            {
                slider0.Value = 10 + Math.Floor(slider0.Value /10)*10;
            }
            ActiveGrid.ZoomScale = slider0.Value / 100;
            zoomButton.Content = slider0.Value.ToString() + "%";
        }

        #endregion

        #region DataTable panel 数据内容换页


        /// <summary>
        /// 数据匹配变更
        /// </summary>
        public void MatchDataTableChange(int sheetIndex, int mainKey)
        {
            // Syncs a registered DataTable with the grid. Rows from FirstRow to the last grid row,
            // and columns from FirstColumn across the table's column count, are read into a clone
            // through the indexer, that is from the active grid; rows whose cells all show empty
            // text are skipped.
            DataTable dt = null;
            if (datas.ContainsKey(sheetIndex))
            {
                dt = datas[sheetIndex].Data;
                DataTable dtClone = dt.Clone();
                bool readComplete = true;
                int rowCount = this[sheetIndex].Model.RowCount;
                try
                {
                    for (int i = datas[sheetIndex].FirstRow; i < rowCount; i++)
                    {
                        DataRow dr = dtClone.NewRow();
                        int nullcount = 0;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            Type type = dtClone.Columns[j].DataType;
                            int columnIndex = j + datas[sheetIndex].FirstColumn;
                            string str = this[sheetIndex].Model[i, columnIndex].GetFormattedText(this[sheetIndex].Model[i, columnIndex].CellValue);
                            if (null != this[sheetIndex].Model[i, columnIndex].CellValue && !string.IsNullOrEmpty(str))
                            {
                                // A cell with text is converted to the column's type, and an empty
                                // cell leaves the field DBNull; a failure stops reading, shows the
                                // message and marks the read incomplete.
                                dr[j] = Convert.ChangeType(this[sheetIndex].Model[i, columnIndex].CellValue, type);
                            }
                            if (string.IsNullOrEmpty(str))
                            {
                                nullcount++;
                            }
                        }
                        if (nullcount < dt.Columns.Count)
                        {
                            dtClone.Rows.Add(dr);
                        }
                    }
                }
                catch (Exception ex)
                {
                    readComplete = false;
                    MessageBox.Show(ex.Message);
                }
                // Grid rows with no equal table row are new or edited. Each is matched by the
                // mainKey column compared as trimmed lower-case text, so " AB" matches "ab"; no
                // match adds a copy, a match gets its differing fields overwritten.
                var aa = dtClone.AsEnumerable().Except(dt.AsEnumerable(), new DataRowEqualityComparer(dt.Columns.Count)).ToList();
                foreach (var a in aa)
                {
                    var u = dt.AsEnumerable().ToList().Find(w => w[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower() == a[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower());
                    if (null == u)
                    {
                        DataRow dr = dt.NewRow();
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            dr[i] = a[i];
                        }
                        dt.Rows.Add(dr);
                    }
                    else
                    {
                        CompareDataRow(u, a, dt.Columns.Count);
                    }
                }
                // Registered rows that no longer appear in the grid are removed when their key is
                // absent from the grid rows, provided the grid was read to the end.
                var bb = dt.AsEnumerable().Except(dtClone.AsEnumerable(), new DataRowEqualityComparer(dt.Columns.Count)).ToList();
                foreach (var a in bb)
                {
                    var c = dtClone.AsEnumerable().ToList().Find(w => w[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower() == a[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower());
                    if (null == c && readComplete)                       //主键找不到啦~~~~~
                    {
                        // The row to remove is looked up again by key, so the first table row with
                        // that key is the one deleted.
                        DataRow r = dt.AsEnumerable().ToList().Find(w => w[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower() == a[dt.Columns[mainKey].ColumnName].ToString().Trim().ToLower());
                        dt.Rows.Remove(r);
                    }
                }
            }
        }

        private void CompareDataRow(DataRow rowA, DataRow rowB, int columnCount)
        {
            // Assigns into rowA only the fields among the first columnCount that differ from rowB.
            for (int i = 0; i < columnCount; i++)
            {
                if (!rowA[i].Equals(rowB[i]))
                {
                    rowA[i] = rowB[i];
                }
            }
        }

        /// <summary>
        /// 当前操作行发生变更
        /// </summary>
        public void DeleteRowChange(int row)
        {

        }

        public void RegisterDataSource(int sheetIndex, int _offsetRow, int _offsetColumn, DataTable dt)
        {
            // Registers or replaces the table shown on a sheet, with the grid row and column where
            // its first field sits; MatchDataTableChange reads from there.
            if (datas.ContainsKey(sheetIndex))
            {
                datas.Remove(sheetIndex);
            }
            datas.Add(sheetIndex, new DTShowInfo() { Data = dt, FirstRow = _offsetRow, FirstColumn = _offsetColumn });
        }
        #endregion

        #region 设置cell值
        public void SetCellValueInISheet(int sheetIndex, object value, int startRow, int startColumn)
        {
            // Writes into the NPOI sheet at a 1-based row and column, creating row and cell when
            // absent, so 1,1 writes A1. Integers, doubles and booleans keep their type, a DateTime
            // is stored as text in DateTimeFormat, and other values as their ToString text.
            var sheet = Workbook.GetSheetAt(sheetIndex);
            IRow row = sheet.GetRow(startRow - 1);
            if (null == row)
            {
                row = sheet.CreateRow(startRow - 1);
            }
            ICell cell = row.GetCell(startColumn - 1);
            if (null == cell)
            {
                cell = row.CreateCell(startColumn - 1);
            }
            if (value is int)
            {
                cell.SetCellValue((int)value);
            }
            else if (value is double)
            {
                cell.SetCellValue((double)value);
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                DateTime dtt = (DateTime)value;
                cell.SetCellValue(dtt.ToString(this.DateTimeFormat));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// 是否修改过
        /// </summary>
        public bool IsChanged
        {
            get 
            {
                // Counts as changed when this control's flag or the active grid model's own status
                // says so.
                return IsChange || ActiveGrid.Model.IsChangeStatus;
            }
        }
        bool _isChange = false;
        public bool IsChange
        {
            get { return this._isChange; }
            // Every write, including a reset to false, is dropped while IsSelectCellChanged is
            // true; this is how selection, sheet switching and setup avoid marking the document
            // changed.
            set
            {
                if (IsSelectCellChanged)
                {
                    return;
                }
                else
                {
                    this._isChange = value;
                }
            }
        }
        bool _isCellChanged = false;
        public bool IsSelectCellChanged
        {
            get { return this._isCellChanged; }
            set
            {
                this._isCellChanged = value;
            }
        }
        public string OpenFileName { get; set; }
        public void SaveTemplate()
        {
            // Saves the template to OpenFileName after generating OEE variables, then clears both
            // change flags; without a file name nothing happens.
            if (string.IsNullOrEmpty(this.OpenFileName))
            {
                return;   
            }
            SaveOeeVariable();
            LantaDex.ReportComponent.Commands.CommandHelper.SaveFileDataTemplate(this, this.OpenFileName);
            IsChange = false;
            ActiveGrid.Model.IsChangeStatus = false;
        }

        public void SaveTemplateNoGen()
        {
            // Same save, without generating OEE variables.
            if (string.IsNullOrEmpty(this.OpenFileName))
            {
                return;
            }
            LantaDex.ReportComponent.Commands.CommandHelper.SaveFileDataTemplate(this, this.OpenFileName);
            IsChange = false;
            ActiveGrid.Model.IsChangeStatus = false;
        }

        #endregion

        #region ContextMenu
        private void InitializeContextMenu()
        {
            // The cell-format, insert and delete items are added only when not at run time, and
            // each command receives this control as its parameter.
            if (!LantaDex.HMI.Core.Common.CommonHelper.IsRunTime)
            {
                activeGrid.ContextMenu = new ContextMenu();
                activeGrid.ContextMenu.Items.Add(new MenuItem()
                {
                    Header = MultiLanguageUtil.GetResource("CellFormat_Set"),
                    Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/LantaDex.ReportComponent;Component/Images/CellFormat.png")) },
                    Command = MenuContextCommand.SetCellFormatCommand,
                    CommandParameter = this
                });
                activeGrid.ContextMenu.Items.Add(new MenuItem()
                {
                    Header = MultiLanguageUtil.GetResource("IOC_BB_Insert"),
                    Command = MenuContextCommand.InsertCommand,
                    CommandParameter = this
                });
                activeGrid.ContextMenu.Items.Add(new MenuItem()
                {
                    Header = MultiLanguageUtil.GetResource("IOC_BB_Delete"),
                    Command = MenuContextCommand.DeleteCommand,
                    CommandParameter = this
                });
            }
        }

        #endregion

        #region Styles

        public void InitializeStyle()
        {
            ActiveScrollViewer.Style = DIAView.Common.Themes.GlobalStylesManager.GlobalScrollViewerControlStyle;
            horizontalBar.Style = DIAView.Common.Themes.GlobalStylesManager.GlobalScrollBarStyle;
        }

        #endregion

        private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops WPF from moving the window when a touch scroll
            // reaches the end of the content.
            e.Handled = true;
        }

        #region 定位功能
        public void SelectDataGridToline(string sheetname,string itemname)
        {
            // The text is split on '(', ',' and ')' and the second part is placed before the first
            // to form a reference: "(5,C)" gives "C5".
            string[] strs = itemname.Split(new char[] { '(', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
            string cell = "";
            cell = strs[1] + strs[0];
            var modelobj = ModelObject.Find(o => o.SheetName == sheetname);
            ISheet shtc = Workbook.GetSheet(modelobj.SheetName);
            // The workbook index of the named sheet is used as the sheet index for selection,
            // relying on workbook and sheet list order matching.
            int sIndex = Workbook.GetSheetIndex(shtc);
            ListBoxChange(sIndex);
            int Row = -1;
            int Column = -1;
            NPOI.SS.Util.CellReference c = new NPOI.SS.Util.CellReference(cell);
            // NPOI row and column are 0-based; adding 1 skips the grid's header row and column.
            Column = c.Col + 1;
            Row =c.Row + 1;
            if (Row < 1 || Column < 1)
            {
                return;
            }
            // The current cell moves first, then the viewer is scrolled vertically and
            // horizontally toward it.
            activeGrid.CurrentCell.MoveTo(new RowColumnIndex(Row, Column));
            MoveActiveScrollVViewer(Row, Column);
            MoveActiveScrollHViewer(Row, Column);
        }

        private void MoveActiveScrollVViewer(int row, int column)
        {
            RowColumnIndex endCell = new RowColumnIndex(row, column);
            // Acts only while the row scrollbar is at its minimum. When the row's pixel distance
            // lies past the current value, adding the row size and subtracting LargeChange gives
            // the position that puts the row at the bottom of the view.
            double vPosition = (activeGrid.ScrollRows as PixelScrollAxis).Distances.GetCumulatedDistanceAt(endCell.RowIndex);
            double lineScroll = activeGrid.ScrollRows.GetLineSize(endCell.RowIndex);
            if (activeGrid.ScrollRows.ScrollBar.Value == activeGrid.ScrollRows.ScrollBar.Minimum)
            {
                if (vPosition > activeGrid.ScrollRows.ScrollBar.Value)
                {
                    vPosition += lineScroll - activeGrid.ScrollRows.ScrollBar.LargeChange;
                }
                double delta = vPosition - activeGrid.ScrollRows.ScrollBar.Value;
                double vPositionScroll = activeGrid.ScrollRows.ScrollBar.Value + delta;
                // A position below the scrollbar minimum scrolls the viewer to it plus LargeChange
                // minus the viewer height; otherwise the viewer goes to the current scrollbar
                // value plus LargeChange minus its height.
                if (vPositionScroll < activeGrid.ScrollRows.ScrollBar.Minimum)
                {
                    ActiveScrollViewer.ScrollToVerticalOffset(vPositionScroll + activeGrid.ScrollRows.ScrollBar.LargeChange - ActiveScrollViewer.ActualHeight);
                }
                else
                {
                    ActiveScrollViewer.ScrollToVerticalOffset(activeGrid.ScrollRows.ScrollBar.Value + activeGrid.ScrollRows.ScrollBar.LargeChange - ActiveScrollViewer.ActualHeight);
                }
            }
        }

        private void MoveActiveScrollHViewer(int row, int column)
        {
            // Horizontal counterpart of MoveActiveScrollVViewer, using column distances and the
            // viewer's width.
            RowColumnIndex endCell = new RowColumnIndex(row, column);
            double vPosition = (activeGrid.ScrollColumns as PixelScrollAxis).Distances.GetCumulatedDistanceAt(endCell.ColumnIndex);
            double lineScroll = activeGrid.ScrollColumns.GetLineSize(endCell.ColumnIndex);
            if (activeGrid.ScrollColumns.ScrollBar.Value == activeGrid.ScrollColumns.ScrollBar.Minimum)
            {
                if (vPosition > activeGrid.ScrollColumns.ScrollBar.Value)
                {
                    vPosition += lineScroll - activeGrid.ScrollColumns.ScrollBar.LargeChange;
                }
                double delta = vPosition - activeGrid.ScrollColumns.ScrollBar.Value;
                double vPositionScroll = activeGrid.ScrollColumns.ScrollBar.Value + delta;
                if (vPositionScroll < activeGrid.ScrollColumns.ScrollBar.Minimum)
                {
                    ActiveScrollViewer.ScrollToHorizontalOffset(vPositionScroll + activeGrid.ScrollColumns.ScrollBar.LargeChange - ActiveScrollViewer.ActualWidth);
                }
                else
                {
                    ActiveScrollViewer.ScrollToHorizontalOffset(activeGrid.ScrollColumns.ScrollBar.Value + activeGrid.ScrollColumns.ScrollBar.LargeChange - ActiveScrollViewer.ActualWidth);
                }
            }
        }

        #endregion

        #region 清除缓存

        void ClearSheetToolBarCache()
        {
            // Clears the sheet toolbar's cache when a toolbar is shown; DisposeModel calls this.
            var fe = toolBar.Content as SheetToolBar;
            if (null != fe)
                fe.ClearCache();
        }

        #endregion
    }
}
