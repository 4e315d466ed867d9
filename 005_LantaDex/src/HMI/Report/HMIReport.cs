/*
 * Hosts a spreadsheet-style report view as an HMI control. It loads a report template into the
 * view, runs history, alarm, event and script-supplied queries against per-sheet time windows,
 * writes the results into sheet models and redraws the grid, and exports, prints or clears the
 * workbook. Per-sheet query times live in _workBookTime, keyed by sheet index: toolbar queries
 * rebuild it from the toolbar's time panel, and script setters also record their entries in
 * _setTimeDic, which script queries copy back in. Start creates the real-time actions and either
 * opens the template or calls InitializeManager, which builds the query manager in runtime mode;
 * Stop tears these down. The volatile flags _queringFlag and _exportingFlag keep queries and
 * exports from overlapping, and a background worker polls subscribed variables and posts their
 * newest values into bound cells.
 */
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Resources;
using DIAView.Common.Script;
using LantaDex.HMI.AdvancedAlarmWindow;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.DataSources.Applet;
using LantaDex.HMI.DataSources.DataProvider;
using LantaDex.HMI.Report.Implement;
using LantaDex.HMI.Report.Interface;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Utility;
using LantaDex.IOC.BB.XlsIo.Export;
using LantaDex.RENNOTIX.BB;
using LantaDex.RENNOTIX.BB.Actions;
using LantaDex.RENNOTIX.BB.Implement;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.Manager;
using LantaDex.RENNOTIX.BB.Model;
using LantaDex.RENNOTIX.BB.XlsIo.Import;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.Model.Command;
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Views;
using Microsoft.Win32;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.HMI.Report
{
    /// <summary>
    /// 报表控件.
    /// </summary>
    public class HMIReport : HMIAdvancedControl, IWorkBookOperate
    {
        #region Variable Declaration

        /// <summary>
        /// The _ibusiness logic.
        /// </summary>
        private IDataLogic _idataLogic;

        /// <summary>
        /// 报表数据.
        /// </summary>
        private IReportDataService _reportDataService;

        /// <summary>
        /// The template model list.
        /// </summary>
        private List<ModelObject> _reportBindModel;

        /// <summary>
        /// The _registerWorker.
        /// </summary>
        private BackgroundWorker _registerWorker = new BackgroundWorker();

        /// <summary>
        /// 当前活动的工作表序号..
        /// </summary>
        private int _activeWorksheet;

        /// <summary>
        /// The _query time.
        /// </summary>
        private Dictionary<int, QueryTime> _workBookTime = new Dictionary<int, QueryTime>();

        /// <summary>
        /// The ds
        /// </summary>
        private List<DataTable> ds = new List<DataTable>();

        /// <summary>
        /// The _date time format.
        /// </summary>
        private string _dateTimeFormat = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// The _is script query.
        /// </summary>
        private bool _IsScriptQuery = true;

        /// <summary>
        /// The _view.
        /// </summary>
        private DiaViewMainControl _view;

        /// <summary>
        /// The _template stl path.
        /// </summary>
        private string _templateStlPath;

        /// <summary>
        /// Set by Stop for the length of the teardown. A RefreshData call that arrives while it is
        /// set clears it and returns before touching the view; Stop also clears it at the end.
        /// </summary>
        private volatile bool _isStopping;

        /// <summary>
        /// True while a query runs, or while an export is copying its template. QueryInit refuses a
        /// new query while it is set, and the export entry points refuse to start. PrintTemplate's
        /// worker spins on it from a pool thread, which is one reason the field is volatile.
        /// </summary>
        private volatile bool _queringFlag;

        /// <summary>
        /// True from the moment an export is accepted until the outer finally of ExportReportAsync.
        /// Together with _queringFlag it blocks a second export.
        /// </summary>
        private volatile bool _exportingFlag;

        /// <summary>
        /// Worksheet wrapper that ReOpenTemplate rebuilds from the view each time a template is
        /// loaded; Stop disposes it.
        /// </summary>
        private ReportExcelWorksheet _excelsheet;

        /// <summary>
        /// Guarded by IndicatorLock. OpenBusyIndicator returns at once while it is true, so at most
        /// one busy window is opened per control, and CloseBusyIndicator clears it only when a
        /// window exists.
        /// </summary>
        private volatile bool _busyIndicatorIsBusy;

        /// <summary>
        /// Handshake between the design-level query wrappers and their async bodies. The async body
        /// sets it only after its checks pass and just before its first await; the wrapper runs
        /// again at that point, opens the busy window only if the flag is set, and resets it. A
        /// query rejected by validation therefore shows no window.
        /// </summary>
        private volatile bool _isOpenBusyIndicator;

        /// <summary>
        /// Set while ShowDataTableForReportAsync is writing, so a second call returns at once;
        /// cleared in that method's finally and also in QueryHistoryDataOverlayAsync's finally.
        /// </summary>
        private volatile bool _queryIsWorking;

        /// <summary>
        /// Copy of _idataLogic.Data without the columns last passed to HiddenReportColumns;
        /// VisiableReportColumns adds its columns back into the visible set.
        /// </summary>
        private DataTable _hiddeTable;

        /// <summary>
        /// Column that GetSelectId reads on the current row; set through SetTableIndensity and 0
        /// until then.
        /// </summary>
        private int _idColumn;

        private bool _isStartNavigation = true;

        private bool _isShowToolBar = true;

        /// <summary>
        /// Default toolbar icon size; the IcoImageSizeType setter turns it into a toolbar height
        /// and font size.
        /// </summary>
        private HMIAdvancedAlarmWindow.AlarmIcoSizeType _icoImageSizeType = HMIAdvancedAlarmWindow.AlarmIcoSizeType.Small;

        private string _headerTemplate = "";

        private string _footerTemplate = "";

        /// <summary>
        /// Template name as set by the designer or a script. The TemplatePath setter resolves it
        /// into _templateStlPath and _templateXlsPath, each only if that file exists.
        /// </summary>
        private string _templatePath = "";

        /// <summary>
        /// Copied into every external-data model the script queries build, so written rows can take
        /// their style from an existing row.
        /// </summary>
        private bool _isInheritedStyle = true;

        /// <summary>
        /// Row whose style is inherited; -1 is the default and is passed on unchanged.
        /// </summary>
        private int _inheritedStyleRowIndex = -1;

        /// <summary>
        /// Guards _registerCaches, which the register methods change on the UI thread while the
        /// background worker iterates it.
        /// </summary>
        private object _variableLock = new object();

        /// <summary>
        /// One entry per subscribed variable path, holding its cache subscription id and every
        /// row/column it feeds. Registering a path that is already present adds a cell to that
        /// entry instead of subscribing again.
        /// </summary>
        private List<VaraibleRegisterChangeInfo> _registerCaches = new List<VaraibleRegisterChangeInfo>();

        /// <summary>
        /// Unit code for interval values. SetQueryTime maps the toolbar's unit index to ss, mi, hh,
        /// dd or mm, and GetIntervalTime resets any code it does not know back to ms.
        /// </summary>
        private string intervalUnit = "ms";

        /// <summary>
        /// 脚本设置的各Sheet查询时间.
        /// </summary>
        private Dictionary<int, QueryTime> _setTimeDic = new Dictionary<int, QueryTime>();

        /// <summary>
        /// One-slot semaphore that serialises QuerySubReportHisData calls; Stop disposes it.
        /// </summary>
        private SemaphoreSlim _sem = new SemaphoreSlim(1);

        /// <summary>
        /// Guards the copy of result tables into sheet models in UpdateQueryDataSet.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// 1-based row where the overlay writers put their table; set by SetQueryDataStartPosition
        /// and ShowDataTableForReportAsync.
        /// </summary>
        private int _startOverlayRow = 1;

        /// <summary>
        /// 1-based column paired with _startOverlayRow.
        /// </summary>
        private int _startOverlayCol = 1;

        /// <summary>
        /// When true, overlay writes put a header row at _startOverlayRow and the data one row
        /// lower.
        /// </summary>
        private bool _isShowColumnHeader = true;

        /// <summary>
        /// Shared writer the overlay paths use to paint DataTables into the view's grid.
        /// </summary>
        private readonly ReportExcelWorksheet _otherSheet = new ReportExcelWorksheet();

        /// <summary>
        /// Static, so every report instance shares this lock even though the flag it guards belongs
        /// to each instance.
        /// </summary>
        private static object IndicatorLock = new object();

        #endregion

        #region Instance Variables

        /// <summary>
        /// 对数据源的操作方法.
        /// </summary>
        private RealDataRefreshAction _realDataRefreshAction;

        /// <summary>
        /// The _busy indicator.
        /// </summary>
        private BusyWindows _busyIndicator;

        /// <summary>
        /// The _sql manager.
        /// </summary>
        private HMIClientSqlManager _sqlManager;

        /// <summary>
        /// The _sub report real-time.
        /// </summary>
        private SubReportRealTimeAction _subReportRealtimeAction;

        /// <summary>
        /// 文件保存
        /// The _export manager.
        /// </summary>
        private ExportDataManager _exportManager;

        /// <summary>
        /// The _query data manager.
        /// </summary>
        private QueryDataManager _queryDataManager;

        /// <summary>
        /// The _template xls path.
        /// </summary>
        private string _templateXlsPath;

        /// <summary>
        /// 是否启动工具栏.
        /// </summary>
        private bool _isStartFunctionBar;

        /// <summary>
        /// 是否启动菜单栏.
        /// </summary>
        private bool _isStartupMenu;

        /// <summary>
        /// The _rule name.
        /// </summary>
        private string _ruleName;

        /// <summary>
        /// The _regex parameters.
        /// </summary>
        private RegexParameters _regexParameters;

        #endregion

        #region Instance Properties

        /// <summary>
        /// Gets Models.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ModelObject> Models => _reportBindModel;

        /// <summary>
        /// Gets or sets 时间显示格式
        /// 报表时间默认在Excel显示格式为yyyy/mm/dd hh:mm:ss.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DateTimeFormat => _dateTimeFormat;

        /// <summary>
        /// Index of the tab last reported by the view's sheet-change event; it is not checked
        /// against the number of tabs.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ActiveSheet => _activeWorksheet;

        /// <summary>
        /// Worksheet wrapper built by ReOpenTemplate; Stop disposes it when set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReportExcelWorksheet Excelsheet
        {
            get
            {
                return _excelsheet;
            }

            set
            {
                _excelsheet = value;
            }
        }

        /// <summary>
        /// Resolved .stl template path. It stays empty until TemplatePath finds the file, a toolbar
        /// save falls back to the temporary default, or SetCurrentReportTemplate assigns it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TemplateFullPath => _templateStlPath;

        /// <summary>
        /// Returns the live dictionary itself, so callers see and change the same QueryTime objects
        /// the queries read.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<int, QueryTime> WorkBookTime => _workBookTime;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HMIImageBrush BackgroundView { get; set; }

        /// <summary>
        /// Both overrides return the same DiaViewMainControl, so the base control and the WPF host
        /// work with one view.
        /// </summary>
        protected override Control AdvancedControl => _view;

        public override FrameworkElement InternalElement => _view;

        #endregion

        /// <summary>
        /// Builds the view and wires it before any template is loaded; templates, managers and
        /// real-time actions come later through BeginInit, Start and the TemplatePath setters.
        /// </summary>
        public HMIReport()
        {
            _view = new DiaViewMainControl();

            // Gives the view a data source built from the HMI manager's conversion helper.
            ExternData externData = new ExternData(HmiManager.GetInstance().CommonConversion);
            _view.SetExternDataSource(externData);
            // Centre origin, so any render transform applied to the view pivots around its middle.
            _view.RenderTransformOrigin = new Point(0.5, 0.5);
            // Binds the toolbar buttons to methods of this class; Stop later nulls all of these
            // commands except the SQL config one.
            InitToolBarCommand();
            _view.OnUpdateSheetIndexEvent += this.view_OnUpdateSheetIndexEvent;
            _view.OnUpdateToolBarContentEvent += this.view_OnUpdateToolBarContentEvent;
            // The worker runs the variable polling loop; Start launches it and Stop requests
            // cancellation.
            _registerWorker.DoWork += _registerWorker_DoWork;
            _registerWorker.WorkerSupportsCancellation = true;

            // Data logic for this control; it also supplies the data service used by the real-time
            // actions and the variable subscriptions.
            _idataLogic = new DataLogic(this);
            _reportDataService = new ReportDataService();

            // 生成导出类，编辑状态下会执行初始化
            _exportManager = new ExportDataManager(this.Dispatcher);
            _view.InitializeStyle();
        }

        #region Instance Methods

        /// <summary>
        /// The view raises this when the toolbar should reflect a different sheet, for example
        /// after a tab change.
        /// </summary>
        private void view_OnUpdateToolBarContentEvent(object sender, EventArgs e)
        {
            UpdateToolBarContent();
        }

        /// <summary>
        /// Keeps _activeWorksheet in step with the tab the user picks; every active-sheet method
        /// relies on it. The event args must be SheetIndexEventArgs.
        /// </summary>
        private void view_OnUpdateSheetIndexEvent(object sender, EventArgs e)
        {
            _activeWorksheet = (e as SheetIndexEventArgs).SheetIndex;
        }

        /// <summary>
        /// Redraws one sheet after its data changed. Only the active sheet is redrawn, because the
        /// grid behaviour and the invalidation below target the active grid; calls for any other
        /// sheet are ignored.
        /// </summary>
        private void RefreshData(int sheetIndex)
        {
            if (sheetIndex != _activeWorksheet)
            {
                return;
            }

            // A redraw arriving during Stop is dropped and the flag is consumed, so the disposed
            // view is not touched.
            if (_isStopping)
            {
                _isStopping = false;
                return;
            }

            // Pushes the current date format before the redraw so date cells are formatted with
            // it.
            _view.DateTimeFormat = _dateTimeFormat;
            SheetModel sheetModel = _view.TabItems[sheetIndex];
            int rowCount = sheetModel.Model.RowCount;
            int columnCount = sheetModel.Model.ColumnCount;
            // Re-attaches the sheet model's behaviour to the active grid before repainting.
            _view.GridMainBehavior.AddBehavior(_view.ActiveGrid, sheetModel);
            // Invalidates from row 1, column 1 to the last row and column, leaving the header row
            // and column 0 alone; a 10 by 5 model invalidates rows 1 to 9 and columns 1 to 4.
            _view.InvalidateCell(1, 1, rowCount - 1, columnCount - 1, sheetModel.SheetIndex);
            _view.InvalidateVisual(true);
        }

        /// <summary>
        /// Start procedure.
        /// </summary>
        public override void Start()
        {
            // BackgroundWorker throws when RunWorkerAsync is called while it is busy, so a
            // repeated Start leaves the running poll loop alone.
            if (!_registerWorker.IsBusy)
            {
                _registerWorker.RunWorkerAsync();
            }

            // A new refresh action per Start, bound to the data service; its UI event redraws the
            // active sheet.
            _realDataRefreshAction = new RealDataRefreshAction(_idataLogic.Service);
            _realDataRefreshAction.OnRefreshUIEvent += this._realDataRefreshAction_OnRefreshUIEvent;
            // With a template name, opening the template also runs InitializeManager once the .stl
            // file is found; without one, the managers are built on the empty workbook.
            if (!string.IsNullOrEmpty(_templatePath))
            {
                OpenDataTemplate();
            }
            else
            {
                InitializeManager();
            }

            // Created after the template step so it gets the workbook that step loaded.
            _subReportRealtimeAction = new SubReportRealTimeAction(_idataLogic.Service, this, _view.Workbook);

            base.Start();

            Logger.Debug("Start");
        }

        /// <summary>
        /// Same redraw as RefreshData but without the active-sheet or stopping checks, marshalled
        /// to the UI thread with Dispatcher.Invoke because the refresh action raises it from its
        /// own timer.
        /// </summary>
        private void _realDataRefreshAction_OnRefreshUIEvent(object sender, EventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                SheetModel sheetModel = _view.TabItems[_activeWorksheet];
                int rowCount = sheetModel.Model.RowCount;
                int columnCount = sheetModel.Model.ColumnCount;
                _view.GridMainBehavior.AddBehavior(_view.ActiveGrid, sheetModel);
                _view.InvalidateCell(1, 1, rowCount - 1, columnCount - 1, sheetModel.SheetIndex);
                _view.InvalidateVisual(true);
            }));
        }

        /// <summary>
        /// Tears down in order: raise the stopping flag, stop background work, drop toolbar
        /// commands, end subscriptions and timers, then dispose the helpers and the view and
        /// release data.
        /// </summary>
        public override void Stop()
        {
            _isStopping = true;
            _sem.Dispose();
            if (_registerWorker.IsBusy)
            {
                // CancelAsync only requests the stop; the loop sees it after its current 500 ms
                // sleep and pass.
                _registerWorker.CancelAsync();
            }

            if (_view != null && _view.ToolBarViewModel != null)
            {
                // Clears the command bindings so the toolbar no longer calls into this control.
                _view.ToolBarViewModel.PrintCommand = null;
                _view.ToolBarViewModel.SaveTemplateCommand = null;
                _view.ToolBarViewModel.OpenTemplateCommand = null;
                _view.ToolBarViewModel.ExportCommand = null;
                _view.ToolBarViewModel.QueryCommand = null;
                _view.ToolBarViewModel.UpCommand = null;
                _view.ToolBarViewModel.DownCommand = null;
                _view.ToolBarViewModel.FirstCommand = null;
                _view.ToolBarViewModel.LastCommand = null;
            }

            // Drops the overlay result tables held in ds.
            ds.Clear();
            // Releases every variable cache subscription before the data logic that owns the
            // service is disposed.
            StopRegisterVaraibleChange();
            StopRealTimeVariableChange();
            if (_realDataRefreshAction != null)
            {
                _realDataRefreshAction.Dispose();
            }

            if (_subReportRealtimeAction != null)
            {
                _subReportRealtimeAction.Dispose();
            }

            if (_idataLogic != null)
            {
                _idataLogic.Dispose();
            }

            if (_view != null)
            {
                _view.Dispose();
            }

            if (Excelsheet != null)
            {
                Excelsheet.Dispose();
            }

            if (_reportBindModel != null)
            {
                _reportBindModel.Clear();
            }

            // Forces a collection after the workbook and data tables have been released.
            GC.Collect();
            // Clears the flag so the next RefreshData after a restart is not skipped.
            _isStopping = false;
        }

        /// <summary>
        /// Detaches the redraw handler and pauses both real-time actions. LogicRecover reverses
        /// each step, so the two must alternate or the handler ends up attached twice.
        /// </summary>
        public override void LogicPause()
        {
            _realDataRefreshAction.OnRefreshUIEvent -= this._realDataRefreshAction_OnRefreshUIEvent;
            _realDataRefreshAction?.LogicPause();
            _subReportRealtimeAction?.LogicPause();
        }

        /// <summary>
        /// Re-attaches the redraw handler and restarts both real-time actions paused by LogicPause.
        /// </summary>
        public override void LogicRecover()
        {
            _realDataRefreshAction.OnRefreshUIEvent += this._realDataRefreshAction_OnRefreshUIEvent;
            _realDataRefreshAction?.LogicStart();
            _subReportRealtimeAction?.LogicStart();
        }

        /// <summary>
        /// Reloads language-dependent toolbar text and, for an untemplated workbook, the default
        /// sheet name.
        /// </summary>
        public override void LanguageChanged()
        {
            // The selected index is saved before the list is cleared and restored afterwards, so
            // the chosen unit survives the switch.
            int selectedUnitIndex = _view.ToolBarViewModel.SelectedUnitIndex;
            _view.ToolBarViewModel.IntervalUnitNames.Clear();
            // Rebuilt in a fixed order, so the indexes 0 to 3 stay seconds, minutes, hours and
            // days.
            _view.ToolBarViewModel.IntervalUnitNames.Add(new IntervalRulerViewModel { ShowText = MultiLanguageUtil.GetResource("IOC_BB_Seconds"), ResourceKey = "IOC_BB_Seconds", Index = 0 });
            _view.ToolBarViewModel.IntervalUnitNames.Add(new IntervalRulerViewModel { ShowText = MultiLanguageUtil.GetResource("IOC_BB_Minutes"), ResourceKey = "IOC_BB_Minutes", Index = 1 });
            _view.ToolBarViewModel.IntervalUnitNames.Add(new IntervalRulerViewModel { ShowText = MultiLanguageUtil.GetResource("IOC_BB_Hours"), ResourceKey = "IOC_BB_Hours", Index = 2 });
            _view.ToolBarViewModel.IntervalUnitNames.Add(new IntervalRulerViewModel { ShowText = MultiLanguageUtil.GetResource("IOC_BB_Days"), ResourceKey = "IOC_BB_Days", Index = 3 });
            _view.ToolBarViewModel.SelectedUnitIndex = selectedUnitIndex;
            _view.ChangeDateTimePickerLanguage();

            // Runs only with no template loaded: the first tab is renamed to the translated sheet
            // name followed by 0, unless some tab already has that name, compared
            // case-insensitively.
            if (string.IsNullOrEmpty(_templateStlPath))
            {
                bool exists = false;
                string sheetName = MultiLanguageUtil.GetResource("IOC_BB_Sheet") + "0";
                for (int i = 0; i < _view.TabItems.Count; i++)
                {
                    if (_view.TabItems[i].SheetName.ToLower() == sheetName.ToLower())
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    _view.TabItems[0].SheetName = sheetName;
                    // Keeps the model object's name equal to the tab's name.
                    _view.ModelObject[0].SheetName = sheetName;
                }
            }
        }

        /// <summary>
        /// Opens the configured template during initialisation, so a template chosen in the
        /// designer is shown while editing.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            ReportForDevelopmentTemp();
        }

        /// <summary>
        /// Every toolbar button becomes a ReportDelegateCommand bound to a method of this class.
        /// </summary>
        private void InitToolBarCommand()
        {
            _view.ToolBarViewModel.PrintCommand = new ReportDelegateCommand(ToolBar_OnPrint);
            _view.ToolBarViewModel.SaveTemplateCommand = new ReportDelegateCommand(ToolBar_OnSaveTemplate);
            _view.ToolBarViewModel.OpenTemplateCommand = new ReportDelegateCommand(ToolBar_OnOpenTemplate);
            _view.ToolBarViewModel.ExportCommand = new ReportDelegateCommand(OnExportReport);
            _view.ToolBarViewModel.QueryCommand = new ReportDelegateCommand(OnQueryData);
            _view.ToolBarViewModel.UpCommand = new ReportDelegateCommand(UpPage);
            _view.ToolBarViewModel.DownCommand = new ReportDelegateCommand(DownPage);
            _view.ToolBarViewModel.FirstCommand = new ReportDelegateCommand(FirstPage);
            _view.ToolBarViewModel.LastCommand = new ReportDelegateCommand(LastPage);
            _view.ToolBarViewModel.SqlConfigCommand = new ReportDelegateCommand(SqlConfig);
            // Default toolbar height; the IcoImageSizeType setter replaces it with 48, 32 or 16.
            _view.ToolBarViewModel.ToolbarHeight = 40;
            _view.IsToolBarVisibility = true;
        }

        private void ToolBar_OnPrint()
        {
            // Prints straight away, without a preview window.
            _view.PrintWithoutPreviewCommand.Execute(null);
        }

        /// <summary>
        /// Toolbar query. It runs only with a loaded template, and clears the script flag so
        /// QueryInit uses the toolbar times without script overrides.
        /// </summary>
        private void OnQueryData()
        {
            if (_reportBindModel == null || _reportBindModel.Count == 0)
            {
                return;
            }

            _IsScriptQuery = false;
            if (QueryInit())
            {
                // QueryDataAsync runs up to its first await and then returns here, so the busy
                // window opens while the tasks run.
                QueryDataAsync();
                // Window.ShowDialog does not return until the window closes, so this call comes
                // back only after QueryDataAsync's finally has closed the window.
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            // Restores the flag's default once the query has finished.
            _IsScriptQuery = true;
        }

        #endregion

        #region IWorkBookOperate

        /// <summary>
        /// 执行报表查询语句
        /// </summary>
        private async void QueryDataAsync()
        {
            // Runs the active sheet's tasks first and redraws it as soon as they end, then runs
            // the other sheets' tasks; GetQueryTasks returns the active sheet's tasks and adds the
            // rest to the ref list.
            var currentReportId = _reportBindModel[_activeWorksheet].SheetId;
            List<Task> tasks = new List<Task>();

            // Hands the manager the per-sheet times and the toolbar's sort order before any task
            // is built.
            _queryDataManager.SetQueryTime(_workBookTime, OrderIndex);

            var currentTasks = _queryDataManager.GetQueryTasks(currentReportId, ref tasks);

            try
            {
                if (currentTasks.Count > 0)
                {
                    // 当前运行Sheet
                    for (int i = 0; i < currentTasks.Count; i++)
                    {
                        // Tasks come back unstarted and must be started here; awaiting each one
                        // before starting the next makes them run strictly one after another.
                        currentTasks[i].Start();
                        await currentTasks[i];
                    }

                    // The active sheet is drawn before the remaining sheets' tasks run, so the
                    // visible result appears early.
                    RefreshData(_activeWorksheet);
                }

                if (tasks.Count > 0)
                {
                    for (int i = 0; i < tasks.Count; i++)
                    {
                        tasks[i].Start();
                        await tasks[i];
                    }
                }

                // Also makes sure the method yields at least once even when there are no tasks, so
                // the caller can open the busy window before the finally closes it.
                await Task.Delay(50);
            }
            catch (Exception e)
            {
                // A failing task ends the remaining loop; the error is only logged and the finally
                // still releases the flag.
                CoreLogger.Warn(e.Message);
            }
            finally
            {
                // Closes the busy window and releases the query flag whether the tasks succeeded
                // or failed.
                CloseBusyIndicator();
                _queringFlag = false;
                // 提示数据超出范围
                if (_queryDataManager.IsExceed())
                {
                    // Shown after the flag is released, when the manager reports that the data
                    // exceeded its limit.
                    MessageBox.Show(MultiLanguageUtil.GetResource("RENNOTIX_BB_Tip_Exceed"));
                }
            }
        }

        /// <summary>
        /// The query init.
        /// </summary>
        /// <param name="sheetIndex">
        /// The sheet index.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool QueryInit(int sheetIndex = -1)
        {
            // sheetIndex -1 means all sheets and always passes the tab-count check. Returns false
            // with no view, with a query already running, or with an index at or past the tab
            // count.
            if (_view == null || _queringFlag || _view.TabItems.Count <= sheetIndex)
            {
                return false;
            }

            // The flag is set before validation so a second caller is refused; it is cleared again
            // on validation failure, and on success the caller's async method clears it.
            _queringFlag = true;
            // Stops sub-report real-time updates before the new times are applied.
            StopSubReportRT();
            // Applies the toolbar times, and script overrides when this is a script query, before
            // validation reads them.
            SetQueryTime(_view.ToolBarWorkTime, _IsScriptQuery);

            if (!QueryConditionValidate(sheetIndex))
            {
                CoreLogger.Warn("Query Condition Error");
                _queringFlag = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The set query time.
        /// </summary>
        /// <param name="queryTime">
        /// The query time.
        /// </param>
        /// <param name="scriptFlag">
        /// The script flag.
        /// </param>
        private void SetQueryTime(WorkbookQueryTime queryTime, bool scriptFlag)
        {
            // 第一次时:默认查询历史数据时打开时间面板，设置查询时间
            // 第二次开始:查询时按照时间串和查询时间设置
            if (queryTime.QueryTimes.Count > 0)
            {
                // The dictionary is replaced only when the toolbar supplies times; an empty
                // toolbar set keeps the previous entries, including ones scripts added.
                _workBookTime.Clear();
            }

            foreach (var workBookTime in queryTime.QueryTimes)
            {
                // IntervalUnit is shared by all sheets, so the last entry's unit index wins;
                // entries with indexes 1 and then 3 leave the unit at dd.
                switch (workBookTime.Value.Index)
                {
                    case 0:
                        IntervalUnit = "ss";
                        break;
                    case 1:
                        IntervalUnit = "mi";
                        break;
                    case 2:
                        IntervalUnit = "hh";
                        break;
                    case 3:
                        IntervalUnit = "dd";
                        break;
                    case 4:
                        IntervalUnit = "mm";
                        break;
                }

                // The toolbar's chart item is stored as the query's report item.
                _workBookTime.Add(
                    workBookTime.Key,
                    new QueryTime
                    {
                        StartTime = workBookTime.Value.StartTime,
                        EndTime = workBookTime.Value.EndTime,
                        InternelTime = workBookTime.Value.InternelTime,
                        RuleName = workBookTime.Value.RuleName,
                        ReportItem = workBookTime.Value.ChartItem
                    });
            }

            // 脚本查询需要设置Sheet索引对应的时间数据
            // 设置查询时间
            if (scriptFlag)
            {
                // Script-set times replace the toolbar's only for sheets the toolbar also
                // supplied; script entries for other sheets are not added here. The assigned
                // objects are the ones _setTimeDic holds, so both dictionaries share them
                // afterwards.
                foreach (KeyValuePair<int, QueryTime> queryTimeSet in _setTimeDic)
                {
                    if (_workBookTime.ContainsKey(queryTimeSet.Key))
                    {
                        _workBookTime[queryTimeSet.Key] = queryTimeSet.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Toolbar and script export through a save dialog; refused while a query or an export is
        /// running.
        /// </summary>
        private void OnExportReport()
        {
            if (_view == null || _queringFlag || _exportingFlag)
            {
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = Resource.ExportDlg_Title;
            dialog.FilterIndex = 1;
            // When any sheet needs xlsx, only xlsx and pdf are offered; otherwise xls comes first.
            // FilterIndex 1 preselects the first entry.
            if (_exportManager.IsUsingXlsx(_view.TabItems.ToList()))
            {
                dialog.Filter = "Excel Files(*.xlsx)|*.xlsx|Adobe File(*.pdf)|*.pdf";
            }
            else
            {
                dialog.Filter = "Excel 97 - 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx|Adobe File(*.pdf)|*.pdf";
            }

            // Wraps the dialog so its buttons follow the application language.
            MessageBoxManager.BeginForSaveLanguage();
            bool? result = dialog.ShowDialog();
            MessageBoxManager.EndForSaveLanguage();
            if (result == true)
            {
                // Both flags are raised before the async export starts so no query or second
                // export can begin meanwhile.
                _queringFlag = true;
                _exportingFlag = true;
                ExportReportAsync(dialog.FileName);
            }
        }

        /// <summary>
        /// Copies the workbook template off the UI thread, then runs the export. _queringFlag drops
        /// as soon as the copy ends, while _exportingFlag is held until the export has finished or
        /// failed.
        /// </summary>
        private async void ExportReportAsync(string fileName)
        {
            try
            {
                List<SheetModel> modelList = _view.TabItems.ToList();
                IWorkbook workbook = _view.Workbook;
                // Returns with _queringFlag cleared; the outer finally clears _exportingFlag.
                if (workbook == null)
                {
                    _queringFlag = false;
                    return;
                }

                try
                {
                    // The sheet models are handed to the manager on the UI thread before the copy
                    // runs on a pool thread.
                    _exportManager.SetFillDataInstances(modelList);
                    await Task.Run(() =>
                    {
                        _exportManager.SetExcelTemplateCopy(workbook, fileName);
                    });
                }
                finally
                {
                    // _queringFlag is released once the template copy is done or has failed.
                    // _exportingFlag stays set until the export itself has finished, and is
                    // cleared in the outer finally.
                    _queringFlag = false;
                }

                Logger.Debug(Name + "ExportReportAsync");
                // Exports with the current date format and the active sheet index; failures are
                // logged by the outer catch.
                await _exportManager.ExportReport(_dateTimeFormat, fileName, _activeWorksheet);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                _exportingFlag = false;
            }
        }

        /// <summary>
        /// Scrolls the active sheet to its first row.
        /// </summary>
        public void FirstPage()
        {
            _view.ActiveScrollViewer.ScrollToTop();
        }

        /// <summary>
        /// Scrolls the active sheet to its last row.
        /// </summary>
        public void LastPage()
        {
            _view.ActiveScrollViewer.ScrollToBottom();
        }

        /// <summary>
        /// Scrolls the active sheet up one page.
        /// </summary>
        public void UpPage()
        {
            _view.ActiveScrollViewer.PageUp();
        }

        /// <summary>
        /// Scrolls the active sheet down one page.
        /// </summary>
        public void DownPage()
        {
            _view.ActiveScrollViewer.PageDown();
        }

        /// <summary>
        /// Reloads the current template from its .stl file; does nothing until that path is known.
        /// </summary>
        private void ToolBar_OnOpenTemplate()
        {
            if (string.IsNullOrEmpty(_templateStlPath))
            {
                return;
            }

            OpenDataTemplate();
        }

        /// <summary>
        /// Saves the view as the current template. With no template yet, both paths point at a
        /// template named TemporaryDefault first, so the save always has a target.
        /// </summary>
        private void ToolBar_OnSaveTemplate()
        {
            if (string.IsNullOrEmpty(_templateStlPath))
            {
                _templateStlPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath("TemporaryDefault", ConstStatic.Stl);
                _templateXlsPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath("TemporaryDefault", ConstStatic.Xls);
                if (_view != null)
                {
                    // The view is told about the new xls template path as well.
                    _view.CurrentExcelTemplatePath = _templateXlsPath;
                }
            }

            SaveReportAndOpenToCurrentTemplate();
        }

        /// <summary>
        /// Script query over all sheets. Same path as OnQueryData, but with the script flag set so
        /// _setTimeDic overrides are applied; the flag is left false afterwards.
        /// </summary>
        public void QueryDataScript()
        {
            if (_reportBindModel == null || _reportBindModel.Count == 0)
            {
                return;
            }

            _IsScriptQuery = true;
            if (QueryInit())
            {
                QueryDataAsync();
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// Script entry for the toolbar's open-template action.
        /// </summary>
        public void OpenTemplateScript()
        {
            ToolBar_OnOpenTemplate();
        }

        /// <summary>
        /// Script entry for the toolbar's save-template action.
        /// </summary>
        public void SaveTemplateScript()
        {
            ToolBar_OnSaveTemplate();
        }

        /// <summary>
        /// Script entry for the toolbar's export dialog.
        /// </summary>
        public void ExportDataScript()
        {
            OnExportReport();
        }

        /// <summary>
        /// 数据从实时数据库查询.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QueryHistoryData", "Script_HMISsC_QueryHistoryData1")]
        public void QueryHistoryData()
        {
            // Same as QueryDataScript.
            QueryDataScript();
        }

        /// <summary>
        /// 查询制定Sheet报表数据.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QueryHistoryDataForSheet", "Script_HMISsC_QuerySheetHistoryData1")]
        public void QuerySheetHistoryData()
        {
            // Queries only the active sheet. QueryInit with a real index also requires a time
            // entry for it, so the dictionary lookup below cannot miss; the method does not check
            // for a loaded template.
            _IsScriptQuery = true;
            if (QueryInit(_activeWorksheet))
            {
                SheetModel sheetModel = _view.TabItems[_activeWorksheet];

                // Builds an unstarted task for this sheet's history query using its time window
                // and the toolbar sort order.
                var task = _queryDataManager.GetHistoryDataQuery(sheetModel, _workBookTime[_activeWorksheet], this.OrderIndex);

                QueryHsitoryDataAsync(_activeWorksheet, task);
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// Starts the unstarted task and, once it completes, redraws the sheet if it is still the
        /// active one.
        /// </summary>
        private async void QueryHsitoryDataAsync(int sheetIndex, Task task)
        {
            try
            {
                task.Start();
                await task;
                RefreshData(sheetIndex);
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex.Message);
            }
            finally
            {
                // Closes the busy window and releases the query flag on success and on failure.
                CloseBusyIndicator();
                _queringFlag = false;
            }
        }

        /// <summary>
        /// Script-settable copy source for the style-inheritance option of the external-data
        /// models.
        /// </summary>
        [Browsable(false)]
        [ScriptVisible(ScriptVisibleLevel.Design)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInheritedStyle
        {
            get
            {
                return _isInheritedStyle;
            }

            set
            {
                _isInheritedStyle = value;
            }
        }

        /// <summary>
        /// Script-settable row index for style inheritance; -1 by default.
        /// </summary>
        [Browsable(false)]
        [ScriptVisible(ScriptVisibleLevel.Design)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int InheritedStyleRowIndex
        {
            get
            {
                return _inheritedStyleRowIndex;
            }

            set
            {
                _inheritedStyleRowIndex = value;
            }
        }

        /// <summary>
        /// Validates and stores colouring rules for the next ShowDataTableForReport call. Columns
        /// are comma-separated integers; each column has one regex group with patterns split by #,
        /// and one background and one font group with hex colours split by |. Example: "2,3",
        /// "^A#^B,^C", "FF0000|00FF00,0000FF", "000000|000000,FFFFFF" passes, giving two patterns
        /// for column 2 and one for column 3.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public bool SetRegexParameters(string columnStrs, string regexStrs, string backgroundColorStrs, string fontColorStrs)
        {
            // Every part is required; any empty string rejects the whole set.
            if (string.IsNullOrEmpty(columnStrs) || string.IsNullOrEmpty(regexStrs) || string.IsNullOrEmpty(backgroundColorStrs) || string.IsNullOrEmpty(fontColorStrs))
            {
                return false;
            }

            string[] columns = columnStrs.Split(',');
            string[] regexes = regexStrs.Split(',');
            string[] backgroundColors = backgroundColorStrs.Split(',');
            string[] fontColors = fontColorStrs.Split(',');

            // One regex group per column.
            if (columns.Length != regexes.Length)
            {
                return false;
            }

            // The column count must equal the number of background groups and the number of font
            // groups, as the colouring reads both for every column.
            if (columns.Length != backgroundColors.Length || columns.Length != fontColors.Length)
            {
                return false;
            }

            for (int i = 0; i < regexes.Length; i++)
            {
                string[] regexParts = regexes[i].Split('#');
                string[] fontParts = fontColors[i].Split('|');
                string[] backgroundParts = backgroundColors[i].Split('|');
                // Rejects a group when its font and background counts differ, or when its pattern
                // count differs from them; together the two parts require all three counts to be
                // equal.
                if ((regexParts.Length != fontParts.Length && regexParts.Length != backgroundParts.Length) || fontParts.Length != backgroundParts.Length)
                {
                    return false;
                }
            }

            // Each pattern is compiled once only to test it; any exception rejects the set and is
            // logged with the pattern.
            foreach (string regexGroup in regexes)
            {
                foreach (string pattern in regexGroup.Split('#'))
                {
                    try
                    {
                        new Regex(pattern);
                    }
                    catch (Exception ex)
                    {
                        CoreLogger.Error("Regex:" + pattern + " " + ex.Message);
                        return false;
                    }
                }
            }

            foreach (string fontGroup in fontColors)
            {
                foreach (string color in fontGroup.Split('|'))
                {
                    // A colour is accepted only as hexadecimal digits, e.g. FF0000.
                    if (ColorUtil.IsIllegalHexadecimal(color))
                    {
                        CoreLogger.Error("Font Color:" + color + " error");
                        return false;
                    }
                }
            }

            // Same hex check for background colours.
            foreach (string backgroundGroup in backgroundColors)
            {
                foreach (string color in backgroundGroup.Split('|'))
                {
                    if (ColorUtil.IsIllegalHexadecimal(color))
                    {
                        CoreLogger.Error("Background Color:" + color + " error");
                        return false;
                    }
                }
            }

            // int.Parse throws on a column that is not an integer; that is caught and reported as
            // false, and any earlier stored rules are left as they were.
            try
            {
                _regexParameters = new RegexParameters
                {
                    ColumnArray = columns.Select(int.Parse).ToArray(),
                    RegexStrs = regexes,
                    FontColors = fontColors,
                    BackgroundColors = backgroundColors
                };
            }
            catch (Exception)
            {
                CoreLogger.Error("Parameter error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Script name for SetRegexParameters; the stored rules are applied and then discarded by
        /// the next ShowDataTableForReport.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetCellsColorByRegex", "Script_HMISsC_SetCellsColorByRegex1")]
        public bool SetCellsColorByRegex(string columnStrs, string regexStrs, string backgroundColorStrs, string fontColorStrs)
        {
            return SetRegexParameters(columnStrs, regexStrs, backgroundColorStrs, fontColorStrs);
        }

        /// <summary>
        /// 执行报表Common类查询(扩展工具栏查询和脚本查询)
        /// </summary>
        /// <param name="sheetIndex">
        /// The sheet index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="isShowHeader">
        /// The is show header.
        /// </param>
        /// <param name="conditons">
        /// The conditons.
        /// </param>
        /// <param name="types">
        /// The types.
        /// </param>
        [ScriptVisible("Script_HMISsC_QueryHistoryDataByCommon", "Script_HMISsC_QueryHistoryDataByCommon2")]
        public void QueryHistoryDataByCommon(int sheetIndex, int rowIndex, int columnIndex, bool isShowHeader, string conditons, string types)
        {
            // Start cells are 1-based; a row or column below 1 is refused before any flag is
            // touched.
            if (rowIndex < 1 || columnIndex < 1)
            {
                return;
            }

            _IsScriptQuery = true;
            if (QueryInit(sheetIndex))
            {
                SheetModel model = _view.TabItems[sheetIndex];

                // OEE sheets are left unchanged; the query flag taken by QueryInit is released
                // before returning.
                if (IsIndependentType(model))
                {
                    _queringFlag = false;
                    _IsScriptQuery = true;
                    return;
                }

                // The external-data model carries the write position, the raw condition and type
                // strings and the interval unit; the task built below reads them from it.
                model.ExternalData = new ExternalVariablesExternalDataModel
                {
                    StartRow = rowIndex,
                    StartColumn = columnIndex,
                    IsShowHeader = isShowHeader,
                    DateTimeFormat = _dateTimeFormat,
                    Variables = conditons,
                    Types = types,
                    IntervalUnit = intervalUnit,
                    IsInheritedStyle = _isInheritedStyle,
                    InheritedStyleRowIndex = _inheritedStyleRowIndex
                };

                // QueryInit with this index already required a time entry for the sheet, so the
                // lookup cannot miss.
                var task = _queryDataManager.GetQueryExternalVariablesTask(model, _workBookTime[sheetIndex], OrderIndex);

                QueryDataAsync(sheetIndex, task, model);
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// Writes a caller-supplied table into the active sheet at a 1-based position. No query
        /// runs, so no flag or busy window is involved.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ShowDataTableForReport", "Script_HMISsC_ShowDataTableForReport2")]
        public void ShowDataTableForReport(int rowIndex, int columnIndex, bool isShowHeader, DataTable dt)
        {
            if (rowIndex < 1 || columnIndex < 1 || dt == null)
            {
                return;
            }

            // Commits any cell still being edited before the sheet's content is replaced.
            EndCurrentCellEdit();

            SheetModel model = _view.ActiveModel;

            if (IsIndependentType(model))
            {
                return;
            }

            _view.DateTimeFormat = _dateTimeFormat;
            model.ExternalData = new ExternalDataModel
            {
                StartRow = rowIndex,
                StartColumn = columnIndex,
                IsShowHeader = isShowHeader,
                IsInheritedStyle = _isInheritedStyle,
                InheritedStyleRowIndex = _inheritedStyleRowIndex,
                DtStorage = dt
            };

            // Colouring rules from SetRegexParameters travel with this table only.
            if (_regexParameters != null)
            {
                model.ExternalData.ColumnArray = _regexParameters.ColumnArray;
                model.ExternalData.RegexStrs = _regexParameters.RegexStrs;
                model.ExternalData.FontColors = _regexParameters.FontColors;
                model.ExternalData.BackgroundColors = _regexParameters.BackgroundColors;
            }

            // ORs in the external-data bit and keeps the sheet's other type bits.
            model.ModelObject.Type = model.ModelObject.Type | (int)ReportTemplateType.EXTERNALDATA;
            RefreshData(_activeWorksheet);

            // The rules are used once; a later call without a new SetRegexParameters paints no
            // colours.
            if (_regexParameters != null)
            {
                _regexParameters = null;
            }
        }

        /// <summary>
        /// Design-level writer that keeps several tables per sheet, keyed by start cell. A call at
        /// a cell that already has an entry replaces that entry's table and options; a new cell
        /// adds an entry.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ShowDataTableForReportExt(
          int sheetIndex,
          int rowIndex,
          int columnIndex,
          bool isShowHeader,
          bool isInheritedStyle,
          int inheritedStyleRowIndex,
          DataTable dt)
        {
            // Besides the position and table checks, the sheet index must be below the tab count.
            if (rowIndex < 1 || columnIndex < 1 || dt == null || _view.TabItems.Count <= sheetIndex)
            {
                return;
            }

            EndCurrentCellEdit();

            SheetModel model = _view.TabItems[sheetIndex];

            if (IsIndependentType(model))
            {
                return;
            }

            _view.DateTimeFormat = _dateTimeFormat;

            if (model.ExternalDataSet.Exists(w => w.StartRow == rowIndex && w.StartColumn == columnIndex))
            {
                var externalDataModel = model.ExternalDataSet.Find(w => w.StartRow == rowIndex && w.StartColumn == columnIndex);

                externalDataModel.IsShowHeader = isShowHeader;
                externalDataModel.IsInheritedStyle = isInheritedStyle;
                externalDataModel.InheritedStyleRowIndex = inheritedStyleRowIndex;
                externalDataModel.DtStorage = dt;
            }
            else
            {
                var externalDataModel = new ExternalDataModelExt
                {
                    StartRow = rowIndex,
                    StartColumn = columnIndex,
                    IsShowHeader = isShowHeader,
                    IsInheritedStyle = isInheritedStyle,
                    InheritedStyleRowIndex = inheritedStyleRowIndex,
                    DtStorage = dt
                };

                model.ExternalDataSet.Add(externalDataModel);
            }

            // Marks the sheet as carrying external chart data, keeping its other type bits.
            model.ModelObject.Type = model.ModelObject.Type | (int)ReportTemplateType.ExternalChart;
            // Redraws the active sheet, whatever sheetIndex was.
            RefreshData(_activeWorksheet);
        }

        /// <summary>
        /// Script alarm query written into a sheet at a 1-based start cell; the sheet's time window
        /// comes from _workBookTime.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QueryAlarmData", "Script_HMISsC_QueryAlarmData2")]
        public void QueryAlarmData(int sheetIndex, int rowIndex, int columnIndex, bool isShowHeader)
        {
            if (rowIndex < 1 || columnIndex < 1)
            {
                return;
            }

            _IsScriptQuery = true;
            if (QueryInit(sheetIndex))
            {
                SheetModel model = _view.TabItems[sheetIndex];
                // OEE sheets are skipped and the flags taken by this call are released.
                if (IsIndependentType(model))
                {
                    _IsScriptQuery = false;
                    _queringFlag = false;
                    return;
                }

                model.ExternalData = new ExternalDataModel
                {
                    StartRow = rowIndex,
                    StartColumn = columnIndex,
                    IsShowHeader = isShowHeader,
                    DateTimeFormat = _dateTimeFormat,
                    IsInheritedStyle = _isInheritedStyle,
                    InheritedStyleRowIndex = _inheritedStyleRowIndex
                };

                // Unstarted alarm task reading the external-data model and the sheet's time
                // window.
                var task = _queryDataManager.GetQueryAlarmTask(model, _workBookTime[sheetIndex]);

                QueryDataAsync(sheetIndex, task, model);
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// Script query of operations on the variable paths in opVariablePaths, written at a
        /// 1-based start cell.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QueryVariableOperations", "Script_HMISsC_QueryVariableOperations2")]
        public void QueryVariableOperations(int sheetIndex, int rowIndex, int columnIndex, bool isShowHeader, string opVariablePaths)
        {
            if (rowIndex < 1 || columnIndex < 1)
            {
                return;
            }

            _IsScriptQuery = true;
            if (QueryInit(sheetIndex))
            {
                SheetModel model = _view.TabItems[sheetIndex];
                if (IsIndependentType(model))
                {
                    _IsScriptQuery = false;
                    _queringFlag = false;
                    return;
                }

                model.ExternalData = new VariableOperationsExternalDataModel
                {
                    StartRow = rowIndex,
                    StartColumn = columnIndex,
                    IsShowHeader = isShowHeader,
                    DateTimeFormat = _dateTimeFormat,
                    OperateVarPaths = opVariablePaths,
                    IsInheritedStyle = _isInheritedStyle,
                    InheritedStyleRowIndex = _inheritedStyleRowIndex
                };

                // Unstarted operations task reading the paths from the external-data model.
                var task = _queryDataManager.GetQueryVarOperationsTask(model, _workBookTime[sheetIndex]);

                QueryDataAsync(sheetIndex, task, model);
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// Script system-event query written at a 1-based start cell.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QuerySystemEventData", "Script_HMISsC_QuerySystemEventData2")]
        public void QuerySystemEventData(int sheetIndex, int rowIndex, int columnIndex, bool isShowHeader)
        {
            if (rowIndex < 1 || columnIndex < 1)
            {
                return;
            }

            _IsScriptQuery = true;
            if (QueryInit(sheetIndex))
            {
                SheetModel model = _view.TabItems[sheetIndex];
                if (IsIndependentType(model))
                {
                    _IsScriptQuery = false;
                    _queringFlag = false;
                    return;
                }

                model.ExternalData = new ExternalDataModel
                {
                    StartRow = rowIndex,
                    StartColumn = columnIndex,
                    IsShowHeader = isShowHeader,
                    DateTimeFormat = _dateTimeFormat,
                    IsInheritedStyle = _isInheritedStyle,
                    InheritedStyleRowIndex = _inheritedStyleRowIndex
                };

                // Unstarted system-event task for the sheet's time window.
                var task = _queryDataManager.GetQuerySystemEventTask(model, _workBookTime[sheetIndex]);

                QueryDataAsync(sheetIndex, task, model);
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }

            _IsScriptQuery = false;
        }

        /// <summary>
        /// 部分查询操作异步
        /// </summary>
        /// <param name="sheetIndex">
        /// The sheet index.
        /// </param>
        /// <param name="task">
        /// The task.
        /// </param>
        /// <param name="sheetModel">
        /// The sheet model.
        /// </param>
        private async void QueryDataAsync(int sheetIndex, Task task, SheetModel sheetModel)
        {
            try
            {
                task.Start();
                await task;
                // The external-data bit is set only after the task succeeded; on failure the
                // sheet's type is unchanged.
                sheetModel.ModelObject.Type = sheetModel.ModelObject.Type | (int)ReportTemplateType.EXTERNALDATA;
                RefreshData(sheetIndex);
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
                _queringFlag = false;
            }
        }

        /// <summary>
        /// The is independent type.
        /// </summary>
        /// <param name="sheetModel">
        /// The sheet model.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool IsIndependentType(SheetModel sheetModel)
        {
            // Bit test: any type value that contains the OEE bit, whatever else is set, counts as
            // independent and is skipped by the external-data writers.
            if ((sheetModel.ModelObject.Type & (int)ReportTemplateType.OEE) == (int)ReportTemplateType.OEE)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces a sheet's main table with a script-supplied one. The sheet is redrawn now only
        /// if it is the active one.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QueryDataFromExtern", "Script_HMISsC_QueryDataFromExtern1")]
        public void QueryDataFromExtern(int sheetIndex, DataTable dt)
        {
            if (dt == null || _view.TabItems.Count <= sheetIndex)
            {
                return;
            }

            _view.TabItems[sheetIndex].DtStorage = dt;
            RefreshData(sheetIndex);
        }

        /// <summary>
        /// Checks the query times. -1 checks every entry; a real index also needs a grid for it and
        /// a time entry. A start after the end, or a start later than now, fails: start 10:00 with
        /// end 09:00 returns false.
        /// </summary>
        private bool QueryConditionValidate(int sheetIndex)
        {
            bool isAllSheets = false;
            if (sheetIndex == -1)
            {
                isAllSheets = true;
            }

            // Every validation also commits the active cell edit.
            EndCurrentCellEdit();
            bool isStartAfterEnd = false;
            bool isStartInFuture = false;
            if (isAllSheets)
            {
                // Null entries are skipped, and an empty dictionary passes when all sheets are
                // checked.
                foreach (KeyValuePair<int, QueryTime> pair in _workBookTime)
                {
                    if (pair.Value != null && pair.Value.StartTime > pair.Value.EndTime)
                    {
                        isStartAfterEnd = true;
                    }

                    if (pair.Value != null && pair.Value.StartTime > DateTime.Now)
                    {
                        isStartInFuture = true;
                    }
                }
            }
            else
            {
                // Fails when there are no times or grids, the index is past the last grid, or the
                // sheet has no time entry.
                if (_workBookTime.Count == 0 || _view.GridModelList == null || _view.GridModelList.Count == 0 || sheetIndex > _view.GridModelList.Count - 1 || !_workBookTime.ContainsKey(sheetIndex))
                {
                    return false;
                }

                QueryTime queryTime = _workBookTime[sheetIndex];
                if (queryTime.StartTime > queryTime.EndTime)
                {
                    isStartAfterEnd = true;
                }

                if (queryTime.StartTime > DateTime.Now)
                {
                    isStartInFuture = true;
                }
            }

            if (isStartAfterEnd)
            {
                return false;
            }

            if (isStartInFuture)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mode 0 returns the sheet's main table, mode 1 its external-data table; any other mode
        /// logs and returns null.
        /// </summary>
        [ScriptVisible("Script_HMISsC_GetQueryDataByMode", "Script_HMISsC_GetQueryDataByMode1")]
        public DataTable GetQueryData(int sheetIndex, int mode)
        {
            if (_view.TabItems.Count <= sheetIndex)
            {
                Logger.Error("SheetIndex is error");
                return null;
            }

            SheetModel sheetModel = _view.TabItems[sheetIndex];
            switch (mode)
            {
                case 0:
                    return sheetModel.DtStorage;
                case 1:
                    return sheetModel.ExternalData.DtStorage;
                default:
                    Logger.Error("mode is error");
                    return null;
            }
        }

        /// <summary>
        /// Looks the name up in the main dataset first and then in the sub-report dataset; the
        /// first match wins, and no match returns null.
        /// </summary>
        [ScriptVisible("Script_HMISsC_GetQueryDataFromDs", "Script_HMISsC_GetQueryDataFromDs1")]
        public DataTable GetQueryData(int sheetIndex, string name)
        {
            if (_view.TabItems.Count <= sheetIndex)
            {
                Logger.Error("SheetIndex is error");
                return null;
            }

            SheetModel sheetModel = _view.TabItems[sheetIndex];
            if (sheetModel.DsStorage.Tables.Contains(name))
            {
                return sheetModel.DsStorage.Tables[name];
            }

            if (sheetModel.SubDsStorage.Tables.Contains(name))
            {
                return sheetModel.SubDsStorage.Tables[name];
            }

            Logger.Error("can't find name");
            return null;
        }

        /// <summary>
        /// Synchronous history read for one sheet. Spaces are removed and the lists must have the
        /// same length: "a, b" with "1, 2" becomes "a,b" and "1,2". Empty items are kept here, so
        /// "a,,b" counts as three.
        /// </summary>
        [ScriptVisible("Script_HMISsC_GetQueryHistoryData", "Script_HMISsC_GetQueryHistoryData1")]
        public DataTable GetQueryHistoryData(int sheetIndex, string conditons, string types)
        {
            if (!QueryConditionValidate(sheetIndex))
            {
                return null;
            }

            if (string.IsNullOrEmpty(conditons) || string.IsNullOrEmpty(types))
            {
                return null;
            }

            conditons = conditons.Replace(" ", "");
            types = types.Replace(" ", "");
            string[] conditionArray = conditons.Split(',');
            string[] typeArray = types.Split(',');
            if (conditionArray.Length == 0 || typeArray.Length == 0 || conditionArray.Length != typeArray.Length)
            {
                return null;
            }

            // Uses the sheet's time window and rule name with the control-wide IntervalUnit.
            return _idataLogic.GetTable(
                _workBookTime[sheetIndex].StartTime,
                _workBookTime[sheetIndex].EndTime,
                _workBookTime[sheetIndex].InternelTime,
                string.Join(",", conditionArray),
                string.Join(",", typeArray),
                _workBookTime[sheetIndex].RuleName,
                IntervalUnit);
        }

        /// <summary>
        /// Synchronous group read. columnNames and tableName fill the fourth and fifth GetTable
        /// parameters, the ones GetQueryHistoryData fills with conditions and types, and the rule
        /// name is empty.
        /// </summary>
        [ScriptVisible("Script_HMISsC_GetQueryHistoryGroupData", "Script_HMISsC_GetQueryHistoryGroupData1")]
        public DataTable GetQueryHistoryGroupData(int sheetIndex, string tableName, string columnNames, int rowCount)
        {
            if (!QueryConditionValidate(sheetIndex))
            {
                return null;
            }

            return _idataLogic.GetTable(_workBookTime[sheetIndex].StartTime, _workBookTime[sheetIndex].EndTime, _workBookTime[sheetIndex].InternelTime, columnNames, tableName, "", IntervalUnit);
        }

        /// <summary>
        /// Delegates the column statistic to the data logic.
        /// </summary>
        [ScriptVisible("Script_HMISsC_GetDataColumnStaticsValue", "Script_HMISsC_GetDataColumnStaticsValue1")]
        public string GetDataColumnStaticsValue(DataTable dt, string columName, string functionName)
        {
            return _idataLogic.GetDataColumnStaticsValue(dt, columName, functionName);
        }

        /// <summary>
        /// Writes a table straight to a file; an empty table writes nothing. Version 0 selects the
        /// 97-2003 format, any other value the 2007 format.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ExportToXlsForDataTable", "Script_HMISsC_ExportToXlsForDataTable1")]
        public void ExportToXlsForDataTable(DataTable dt, string excelPath, int excelVersion)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }

            new ShreadSheetMainFuncs().ExportDirectDataTableForOthers(
                dt,
                excelPath,
                excelVersion == 0 ? LantaDex.ReportComponent.XlsIo.ExcelVersion.Excel97to2003 : LantaDex.ReportComponent.XlsIo.ExcelVersion.Excel2007,
                false);
        }

        /// <summary>
        /// Script export without a dialog. Refused while a query or an export runs; when any sheet
        /// needs xlsx, a path ending in the xls extension is switched to xlsx.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ExcelExportData", "Script_HMISsC_ExcelExportData1")]
        public void ExportToXls(string filePath)
        {
            if (_view == null || _queringFlag || _exportingFlag)
            {
                return;
            }

            // Both flags are raised before the async export so nothing else starts meanwhile.
            _queringFlag = true;
            _exportingFlag = true;
            if (_exportManager.IsUsingXlsx(_view.TabItems.ToList()) && filePath.ToLower().EndsWith(ConstStatic.Xls))
            {
                filePath = Path.ChangeExtension(filePath, ConstStatic.Xlsx);
            }

            ExportReportAsync(filePath);
        }

        /// <summary>
        /// Script name for the export dialog.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ExportToXlsPagesDlg", "Script_HMISsC_ExportToXlsPagesDlg1")]
        public void ExportToXlsPagesDlg()
        {
            OnExportReport();
        }

        /// <summary>
        /// Export dialog pre-filled with a suggested file name; otherwise the same as
        /// OnExportReport.
        /// </summary>
        public void ExportToXlsPagesDlg(string fileName)
        {
            if (_view == null || _queringFlag || _exportingFlag)
            {
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            if (_exportManager.IsUsingXlsx(_view.TabItems.ToList()))
            {
                dialog.Filter = "Excel Files(*.xlsx)|*.xlsx|Adobe File(*.pdf)|*.pdf";
            }
            else
            {
                dialog.Filter = "Excel 97 - 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx|Adobe File(*.pdf)|*.pdf";
            }

            dialog.Title = Resource.ExportDlg_Title;
            dialog.FileName = fileName;
            dialog.FilterIndex = 1;
            MessageBoxManager.BeginForSaveLanguage();
            bool? result = dialog.ShowDialog();
            MessageBoxManager.EndForSaveLanguage();
            if (result == true)
            {
                _queringFlag = true;
                _exportingFlag = true;
                ExportReportAsync(dialog.FileName);
            }
        }

        [ScriptVisible("Script_HMISsC_ImportDataToControlByDialog", "Script_HMISsC_ImportDataToControlByDialog1")]
        public void ImportDataToControlByDialog()
        {
            // Opens the view's import dialog.
            new ImportToExcelCommand(_view).Execute(null);
        }

        [ScriptVisible("Script_HMISsC_ImportDataToControl", "Script_HMISsC_ImportDataToControl1")]
        public void ImportDataToControl(string filePath)
        {
            // The report is cleared before any import, even when the extension matches nothing
            // below.
            ClearCellContent();
            // Extensions are compared case-insensitively; xls and xlsx use the same reader.
            if (filePath.ToLower().EndsWith(ConstStatic.Xls) || filePath.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                CommandHelper.OpenFileXls(_view, filePath);
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.Stl))
            {
                CommandHelper.OpenFileForDataTemplate(_view, filePath);
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.CSV))
            {
                CommandHelper.ReadCsv(_view, filePath);
            }
        }

        #endregion

        #region 数据报表实时数据,外部程序更新报表数据

        /// <summary>
        /// Passes a start time for slot no to the history function engine.
        /// </summary>
        public void SetComplexReportStartTime(int no, DateTime time)
        {
            HistoryFunctionEngine.GetInstance().SetStartTime(no, time);
        }

        /// <summary>
        /// 触发时间排序
        /// </summary>
        /// <param name="order">0为升序 1为降序</param>
        [ScriptVisible("Script_HMISsC_TriggerTimeOrder")]
        public void TriggerTimeOrder(int order)
        {
            //设置工具栏查询顺序 0升序 1降序
            if (_view.ToolBarViewModel != null)
            {
                // OrderIndex reads this back when the next query is built.
                _view.ToolBarViewModel.SelectedOrderIndex = order;
            }
        }

        /// <summary>
        /// Turns the Interval* components into one interval for a sheet. Unlike
        /// SetWorkSheetTotalIntervalTime it does not call UpdateSetTimeList, so an entry created
        /// here is lost when the next query rebuilds _workBookTime from toolbar times.
        /// </summary>
        public void SetWorkSheetTotalInternelTime(int worksheetIndex)
        {
            QueryTime queryTime;
            long intervalTime = GetIntervalTime();
            if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
            {
                _workBookTime[worksheetIndex].InternelTime = intervalTime;
            }
            else
            {
                _workBookTime.Add(worksheetIndex, new QueryTime { InternelTime = intervalTime });
            }

            // Components are zeroed so the next total starts from nothing.
            IntervalYear = 0;
            IntervalQuarter = 0;
            IntervalMonth = 0;
            IntervalDay = 0;
            IntervalHour = 0;
            IntervalMinute = 0;
            IntervalSecond = 0;
            IntervalMillisecond = 0;
        }

        /// <summary>
        /// Starts timer-driven real-time updates in the given mode; mode 1 is ignored here and is
        /// set up by SetRealTimeVariableChange.
        /// </summary>
        [ScriptVisible("Script_HMISsC_StartUpdateDataFromRT", "Script_HMISsC_StartUpdateDataFromRT1")]
        public void StartUpdateDataFromRT(int mode)
        {
            if (_reportBindModel == null || _reportBindModel.Count == 0)
            {
                return;
            }

            if (mode != 1)
            {
                _realDataRefreshAction.Initialize(_reportBindModel, this._view.Workbook, _dateTimeFormat, mode);
                _realDataRefreshAction.StartTimer();
            }
        }

        /// <summary>
        /// Passes the clear-old-data flag to the real-time action.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetRealTimeClearOld", "Script_HMISsC_SetRealTimeClearOld1")]
        public void SetRealTimeClearOld(int isClearOld)
        {
            _realDataRefreshAction.SetClearOldDataFlag(isClearOld);
        }

        /// <summary>
        /// Null-safe, so Stop can call it even when Start never ran.
        /// </summary>
        [ScriptVisible("Script_HMISsC_StopRealTimeVariableChange", "Script_HMISsC_StopRealTimeVariableChange1")]
        public void StopRealTimeVariableChange()
        {
            _realDataRefreshAction?.StopTimer();
        }

        /// <summary>
        /// A whole number starts a periodic refresh with that period, and any other text is taken
        /// as the main variable path that drives the refresh.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetRealTimeVariableChange", "Script_HMISsC_SetRealTimeVariableChange1")]
        public void SetRealTimeVariableChange(string varPathOrPeriod, int totalRowCount)
        {
            if (string.IsNullOrEmpty(varPathOrPeriod))
            {
                return;
            }

            if (_reportBindModel == null || _reportBindModel.Count == 0)
            {
                return;
            }

            // Row count is capped at 1000.
            if (totalRowCount > 1000)
            {
                totalRowCount = 1000;
            }

            // Mode 1 marks the variable-driven real-time setup.
            _realDataRefreshAction.Initialize(_reportBindModel, this._view.Workbook, _dateTimeFormat, 1);

            int period;
            if (int.TryParse(varPathOrPeriod, out period))
            {
                // Periods below 1000 are raised to 1000; "500" gives 1000 and "5000" stays 5000.
                if (period < 1 * 1000)
                {
                    period = 1 * 1000;
                }

                // The timer starts only if the action accepts the row count.
                if (_realDataRefreshAction.SetTotalRowCount(totalRowCount))
                {
                    _realDataRefreshAction.StartTimer(period);
                }
            }
            else
            {
                // The timer starts only if the action accepts the variable and row count.
                if (_realDataRefreshAction.SetMainVariable(varPathOrPeriod, totalRowCount))
                {
                    _realDataRefreshAction.StartTimer();
                }
            }
        }

        #endregion

        #region 外部程序更新报表数据

        /// <summary>
        /// 报表页数据替换.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ReplaceCellVariableToControl", "Script_HMISsC_ReplaceCellVariableToControl1")]
        public void ReplaceCellVariableToControl()
        {
            // Writes the data logic's replacement cells into the view through the shared writer.
            _otherSheet.SaveToWorkSheet(_idataLogic.ReplaceCellVariableToControl(), this._view);

            // 直接更新Sheet00
            _view.RefreshVisual(_activeWorksheet);
        }

        /// <summary>
        /// Empties every sheet's tables in place; the table objects and their columns stay, the
        /// external tables are cleared and the external set is emptied. Only the active sheet is
        /// redrawn.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ClearData", "Script_HMISsC_ClearData1")]
        public void ClearData()
        {
            var modelList = _view.TabItems.ToList();
            foreach (SheetModel sheetModel in modelList)
            {
                sheetModel.DtStorage.Clear();
                sheetModel.ExternalData.DtStorage.Clear();
                sheetModel.ExternalDataSet.Clear();
                // Sub-report tables are cleared but not removed from their datasets.
                foreach (var subReport in sheetModel.DsStorage.Tables)
                {
                    ((DataTable)subReport).Clear();
                }

                foreach (var tbSubReport in sheetModel.SubDsStorage.Tables)
                {
                    ((DataTable)tbSubReport).Clear();
                }
            }

            RefreshData(_activeWorksheet);
        }

        /// <summary>
        /// Same clearing for one sheet; it is redrawn now only if it is the active one.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ClearSheetData", "Script_HMISsC_ClearSheetData1")]
        public void ClearSheetData(int sheetIndex)
        {
            if (_view.TabItems.Count <= sheetIndex)
            {
                return;
            }

            SheetModel sheetModel = _view.TabItems[sheetIndex];
            sheetModel.DtStorage.Clear();
            sheetModel.ExternalData.DtStorage.Clear();
            sheetModel.ExternalDataSet.Clear();
            foreach (var subReport in sheetModel.DsStorage.Tables)
            {
                ((DataTable)subReport).Clear();
            }

            foreach (var tbSubReport in sheetModel.SubDsStorage.Tables)
            {
                ((DataTable)tbSubReport).Clear();
            }

            RefreshData(sheetIndex);
        }

        /// <summary>
        /// Prints the active view through its print command.
        /// </summary>
        [ScriptVisible("Script_HMISsC_Print")]
        public void Print()
        {
            _view.PrintCommand.Execute(null);
        }

        /// <summary>
        /// Fills a copy of the xls template with current data and prints it. The copy runs on the
        /// UI thread; a pool task waits for any running query, fills the workbook, and the
        /// continuation prints.
        /// </summary>
        [ScriptVisible("Script_HMISsC_PrintTemplate")]
        public void PrintTemplate()
        {
            IWorkbook workbook = this._view.Workbook;
            if (workbook == null)
            {
                return;
            }

            List<SheetModel> modelList = _view.TabItems.ToList();
            _exportManager.SetFillDataInstances(modelList);
            _exportManager.SetExcelTemplateCopy(workbook, _templateXlsPath);

            Task.Factory.StartNew(() =>
            {
                // Polls every 10 ms until the running query releases the flag.
                while (_queringFlag)
                {
                    Thread.Sleep(10);
                }

                _exportManager.SetDateFormat(_dateTimeFormat);
                _exportManager.FillDataToWorkbook();
            }).ContinueWith(TaskPrintEnded);

            // ShowDialog blocks here until TaskPrintEnded closes the window.
            OpenBusyIndicator(true, string.Empty, AnimationTypes.A8);
        }

        /// <summary>
        /// Runs on a pool thread, so printing and closing the window are sent to the UI thread.
        /// </summary>
        private void TaskPrintEnded(Task task)
        {
            Dispatcher.Invoke(() => _exportManager.Print(_activeWorksheet));
            Dispatcher.Invoke(CloseBusyIndicator);
        }

        /// <summary>
        /// Commits the active sheet's in-progress edit so later reads and writes see the typed
        /// value.
        /// </summary>
        private void EndCurrentCellEdit()
        {
            if (_view[_activeWorksheet].CurrentCell != null && _view[_activeWorksheet].CurrentCell.IsEditing)
            {
                _view[_activeWorksheet].CurrentCell.EndEdit();
            }
        }

        #endregion

        #region 脚本相关

        /// <summary>
        /// 通过Base64字符串动态设置\替换指定单元格显示的图片.
        /// </summary>
        /// <param name="imageIndexes">
        /// The image indexes.
        /// </param>
        /// <param name="base64Strings">
        /// The base 64 strings.
        /// </param>
        public void SetCellBase64Images(string imageIndexes, string base64Strings)
        {
            // Puts base64 images into cells, both lists split on |. Each cell that gets an image
            // has its value blanked, because the image replaces the cell's bound data, and the
            // image is also written into the workbook's sheet.
            if (string.IsNullOrEmpty(base64Strings) || string.IsNullOrEmpty(imageIndexes))
            {
                return;
            }

            string[] base64Images = base64Strings.Split('|');
            string[] cellIndexes = imageIndexes.Split('|');
            GridModel grid = _view.GridModelList[_activeWorksheet];
            ModelObject currentModelObject = _view.ActiveModel.ModelObject;
            SetCellImage cellImage = new SetCellImage();
            List<CellInfo> elementList = cellImage.SetCellBase64Images(cellIndexes, base64Images, grid, currentModelObject);

            // 清除实例对应的单元格数据(设置图片将会替代单元格绑定的数据)
            if (elementList.Count > 0)
            {
                foreach (CellInfo elment in elementList)
                {
                    grid[elment.RowIndex, elment.ColumnIndex].CellValue = string.Empty;
                }

                grid.InvalidateVisual(true);
                ImageExport.SetImageToISheet(elementList, _view.ActiveModel.Sheet, _view.Workbook);
            }
        }

        /// <summary>
        /// Switches the visible tab; an out-of-range index or the already-active index does
        /// nothing.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetActiveWorkSheet", "Script_HMISsC_SetActiveWorkSheet1")]
        public void SetActiveWorkSheet(int sheetIndex)
        {
            if (_view.GridModelList.Count == 0 || sheetIndex > _view.GridModelList.Count - 1 || sheetIndex < 0)
            {
                return;
            }

            if (_activeWorksheet != sheetIndex)
            {
                _view.SetActiveSheetIndex(sheetIndex);
            }
        }

        /// <summary>
        /// Picks the display format for dates and tells the data service a matching format code.
        /// Negative values and values above 8 change nothing.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetDateFormat", "Script_HMISsC_SetDateFormat1")]
        public void SetDateFormat(int format)
        {
            if (format < 0)
            {
                return;
            }

            switch (format)
            {
                // 20130806160000:
                case 0:
                    _dateTimeFormat = "yyyy/MM/dd HH:mm:ss";
                    _idataLogic.Service.SetDateTimeFormat(1);
                    break;

                // 2013-08-06 16:00:00
                case 1:
                    _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
                    _idataLogic.Service.SetDateTimeFormat(1);
                    break;

                // 2014/04/28
                case 2:
                    _dateTimeFormat = "yyyy/MM/dd";
                    _idataLogic.Service.SetDateTimeFormat(4);
                    break;

                // 16:00:00
                case 3:
                    _dateTimeFormat = "HH:mm:ss";
                    _idataLogic.Service.SetDateTimeFormat(1);
                    break;

                case 4:
                    _dateTimeFormat = "yyyy";
                    _idataLogic.Service.SetDateTimeFormat(5);
                    break;

                // Empty format; the service's format code is left as it was.
                case 5:
                    _dateTimeFormat = string.Empty;
                    break;

                // Millisecond format, service code 0.
                case 6:
                    _dateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                    _idataLogic.Service.SetDateTimeFormat(0);
                    break;

                // Seconds forced to 00, service code 2.
                case 7:
                    _dateTimeFormat = "yyyy-MM-dd HH:mm:00";
                    _idataLogic.Service.SetDateTimeFormat(2);
                    break;

                // Minutes and seconds forced to 00, service code 3.
                case 8:
                    _dateTimeFormat = "yyyy-MM-dd HH:00:00";
                    _idataLogic.Service.SetDateTimeFormat(3);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 设置报表生成PDF的参数.
        /// </summary>
        /// <param name="pdfColumnCount">
        /// The pdf column count.
        /// </param>
        /// <param name="pdfMargin">
        /// The pdf margin.
        /// </param>
        /// <param name="pageSize">
        /// The page size.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetPdfSetting", "Script_HMISsC_SetPdfSetting1")]
        public void SetPdfSetting(int pdfColumnCount, float pdfMargin, string pageSize)
        {
            // pageSize must name a static field of PdfPageSize; an unknown name leaves GetField
            // with null and the call throws. The settings go into the active sheet's model object.
            System.Drawing.SizeF pdfSize = (System.Drawing.SizeF)typeof(PdfPageSize).GetField(pageSize).GetValue(null);

            _view.ModelObject[ActiveSheet].PdfSizeHeight = pdfSize.Height;
            _view.ModelObject[ActiveSheet].PdfSizeWidth = pdfSize.Width;
            _view.ModelObject[ActiveSheet].PdfSizeMargin = pdfMargin;
            // Stored for ExportDataToXls, where -1 means use the model's column count.
            _view.ModelObject[ActiveSheet].PdfColumnCount = pdfColumnCount;
        }

        /// <summary>
        /// 用于设置报表中指定位置的列名称.
        /// </summary>
        /// <param name="startRow">
        /// The start row.
        /// </param>
        /// <param name="startColumn">
        /// The start column.
        /// </param>
        /// <param name="columnNames">
        /// The column names.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetColumnNames", "Script_HMISsC_SetColumnNames1")]
        public void SetColumnNames(int startRow, int startColumn, string columnNames)
        {
            // Writes comma-separated names into consecutive columns of one row in the active
            // sheet: "A,B,C" at row 2, column 3 fills columns 3, 4 and 5 of row 2.
            if (string.IsNullOrEmpty(columnNames))
            {
                return;
            }

            if (startRow < 1 || startColumn < 1)
            {
                return;
            }

            string[] columns = columnNames.Split(',');
            if (columns == null || columns.Length == 0)
            {
                return;
            }

            // Commits any open edit before writing.
            EndCurrentCellEdit();

            var column = startColumn;
            foreach (string col in columns)
            {
                // Each cell is written to the workbook's sheet and then invalidated in the grid.
                _view.SetCellValueInISheet(_activeWorksheet, col, startRow, column);
                _view.GridModelList[_activeWorksheet].InvalidateCell(GridRangeInfo.Cell(startRow, column));
                column++;
            }
        }

        /// <summary>
        /// The set whole row value to cells.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="startRow">
        /// The start row.
        /// </param>
        /// <param name="startColumn">
        /// The start column.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetWholeRowValueToCells", "Script_HMISsC_SetWholeRowValueToCells1")]
        public void SetWholeRowValueToCells(string obj, int startRow, int startColumn)
        {
            // Same writing rule as SetColumnNames: the comma-separated values go into one row from
            // startColumn onward.
            if (startRow < 1 || startColumn < 1 || string.IsNullOrEmpty(obj))
            {
                return;
            }

            string[] columns = obj.Split(',');
            if (columns == null || columns.Length == 0)
            {
                return;
            }

            EndCurrentCellEdit();

            var column = startColumn;
            foreach (string col in columns)
            {
                _view.SetCellValueInISheet(_activeWorksheet, col, startRow, column);
                _view.GridModelList[_activeWorksheet].InvalidateCell(GridRangeInfo.Cell(startRow, column));
                column++;
            }
        }

        /// <summary>
        /// 获取报表中单元格的值.
        /// </summary>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_GetCellValue", "Script_HMISsC_GetCellValue1")]
        public string GetCellValue(int rowIndex, int columnIndex)
        {
            // Returns the cell's text as the grid would format it; indexes start at 1 and the
            // upper bound is not checked.
            if (rowIndex < 1 || columnIndex < 1)
            {
                return string.Empty;
            }

            GridStyleInfo cell = _view.GridModelList[_activeWorksheet][rowIndex, columnIndex];

            if (cell.CellValue == null)
            {
                return string.Empty;
            }

            return cell.GetFormattedText(cell.CellValue);
        }

        /// <summary>
        /// 获取鼠标选中单元格该行的列数值.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_GetColumnValue", "Script_HMISsC_GetColumnValue1")]
        public string GetCurrentRowValue(int columnIndex)
        {
            // Reads a column of the current row; with no current cell it returns empty.
            if (_view[_activeWorksheet].CurrentCell == null)
            {
                return string.Empty;
            }

            // 获取当前单元格的值,先保存刚刚修改的值
            EndCurrentCellEdit();
            var rowIndex = _view[_activeWorksheet].CurrentCell.RowIndex;
            return _view.GridModelList[_activeWorksheet][rowIndex, columnIndex].CellValue?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// 设置活动的工作表的行数.
        /// </summary>
        /// <param name="rowCount">
        /// The row count.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetActiveGridRowCount", "Script_HMISsC_SetActiveGridRowCount1")]
        public void SetActiveGridRowCount(int rowCount)
        {
            // Changes the active grid's row count and repaints it.
            if (_activeWorksheet < _view.GridModelList.Count)
            {
                _view.GridModelList[_activeWorksheet].RowCount = rowCount;
                _view.GridModelList[_activeWorksheet].InvalidateVisual(true);
            }
        }

        /// <summary>
        /// 设置活动的工作表的列数.
        /// </summary>
        /// <param name="columnCount">
        /// The column count.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetActiveGridColumnCount", "Script_HMISsC_SetActiveGridColumnCount1")]
        public void SetActiveGridColumnCount(int columnCount)
        {
            // Changes the active grid's column count and repaints it.
            if (_activeWorksheet < _view.GridModelList.Count)
            {
                _view.GridModelList[_activeWorksheet].ColumnCount = columnCount;
                _view.GridModelList[_activeWorksheet].InvalidateVisual(true);
            }
        }

        /// <summary>
        /// 给报表中单元格赋值.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        [ScriptVisible("Script_HMISsC_FillCellValue", "Script_HMISsC_FillCellValue1")]
        public void SetCellValue(object value, int rowIndex, int columnIndex)
        {
            // Writes a value into the active sheet's grid. Old and new are compared by their
            // string forms, so writing 5 over "5" changes nothing and the cell keeps its old value
            // type.
            if (value == null)
            {
                return;
            }

            EndCurrentCellEdit();
            var model = _view.GridModelList[_activeWorksheet];
            var cell = model[rowIndex, columnIndex];

            if (cell.CellValue?.ToString() != value.ToString())
            {
                cell.CellValue = value;
                model.InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
            }
        }

        /// <summary>
        /// 隐藏指定的列.
        /// </summary>
        /// <param name="startColumnIndex">
        /// The start column index.
        /// </param>
        /// <param name="endColumnIndex">
        /// The end column index.
        /// </param>
        /// <param name="hide">
        /// The hide.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetColumnHidden", "Script_HMISsC_SetColumnHidden1")]
        public void SetColumnHidden(int startColumnIndex, int endColumnIndex, bool hide)
        {
            //隐藏列  
            if (_activeWorksheet >= _view.GridModelList.Count)
            {
                return;
            }

            if (startColumnIndex < 0 || endColumnIndex < startColumnIndex)
            {
                return;
            }

            var model = _view.GridModelList[_activeWorksheet];
            if (endColumnIndex >= model.ColumnCount)
            {
                return;
            }

            model.ColumnWidths.SetHidden(startColumnIndex, endColumnIndex, hide);
            _view.InvalidateVisual(true);
        }

        /// <summary>
        /// 隐藏指定的行..
        /// </summary>
        /// <param name="startRowIndex">
        /// The start row index.
        /// </param>
        /// <param name="endRowIndex">
        /// The end row index.
        /// </param>
        /// <param name="hide">
        /// The hide.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetRowHidden", "Script_HMISsC_SetRowHidden1")]
        public void SetRowHidden(int startRowIndex, int endRowIndex, bool hide)
        {
            // 隐藏Sheet索引对应表的指定的行
            if (_activeWorksheet >= _view.GridModelList.Count)
            {
                return;
            }

            // Same inclusive range rule for rows; the end row must be below the row count.
            if (startRowIndex < 0 || endRowIndex < startRowIndex)
            {
                return;
            }

            var model = _view.GridModelList[_activeWorksheet];
            if (endRowIndex >= model.RowCount)
            {
                return;
            }

            model.RowHeights.SetHidden(startRowIndex, endRowIndex, hide);
            _view.InvalidateVisual(true);
        }

        /// <summary>
        /// 设置报表中指定单元格的文字颜色.
        /// </summary>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="foreColor">
        /// The fore color.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetCellFontColor", "Script_HMISsC_SetCellFontColor1")]
        public void SetCellFontColor(int rowIndex, int columnIndex, Brush foreColor)
        {
            // Rows and columns start at 1. Brushes are compared by their string forms, so an equal
            // colour skips the invalidation.
            if (_activeWorksheet >= _view.GridModelList.Count || rowIndex <= 0 || columnIndex <= 0)
            {
                return;
            }

            EndCurrentCellEdit();
            var model = _view.GridModelList[_activeWorksheet];

            if (model[rowIndex, columnIndex].Foreground.ToString() != foreColor.ToString())
            {
                model[rowIndex, columnIndex].Foreground = foreColor;
                model.InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
            }
        }

        /// <summary>
        /// 设置报表对应单元格的背景颜色.
        /// </summary>
        /// <param name="rowIndex">
        /// 对应的行索引.
        /// </param>
        /// <param name="columnIndex">
        /// 对应的列索引.
        /// </param>
        /// <param name="backgroundColor">
        /// 对应的背景颜色.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetCellBackgroundColor", "Script_HMISsC_SetCellBackgroundColor1")]
        public void SetCellBackgroundColor(int rowIndex, int columnIndex, Brush backgroundColor)
        {
            // Same rules as SetCellFontColor, for the background brush.
            if (_activeWorksheet >= _view.GridModelList.Count || rowIndex <= 0 || columnIndex <= 0)
            {
                return;
            }

            EndCurrentCellEdit();
            var model = _view.GridModelList[_activeWorksheet];
            GridRangeInfo cellRange = GridRangeInfo.Cell(rowIndex, columnIndex);

            if (model[rowIndex, columnIndex].Background.ToString() != backgroundColor.ToString())
            {
                model[rowIndex, columnIndex].Background = backgroundColor;
                model.InvalidateCell(cellRange);
            }
        }

        /// <summary>
        /// 填充选中单元格区域的行或列(与Excel插件区分).
        /// </summary>
        /// <param name="rowOrColumn">
        /// 0为列  1为行.
        /// </param>
        /// <param name="fillColor">
        /// 填充的颜色.
        /// </param>
        [ScriptVisible("Script_HMISsC_FillSelectedCellsRowColumnColor", "Script_HMISsC_FillSelectedCellsRowColumnColor1")]
        public void FillSelectedCellsRowColumnColor(int rowOrColumn, Brush fillColor)
        {
            // 0 fills the selection's columns; any other value fills its rows.
            if (_activeWorksheet >= _view.GridModelList.Count)
            {
                return;
            }

            var grid = _view.ActiveGrid;
            var currentModelObject = _view.ActiveModel.ModelObject;
            grid.ChangeRowColumnFillColor(currentModelObject, fillColor, rowOrColumn == 0 ? true : false);
        }

        /// <summary>
        /// 获取选中单元格的范围.
        /// </summary>
        /// <returns>
        /// The <see cref="int[]"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_GetSelectedCellsRange", "Script_HMISsC_GetSelectedCellsRange1")]
        public int[] GetSelectedCellsRange()
        {
            // Falls back to four zeros when the active index is past the grid list.
            if (_activeWorksheet < _view.GridModelList.Count)
            {
                return _view.ActiveGrid.GetSelectedCellsRange();
            }

            return new int[4];
        }

        /// <summary>
        /// 获取报表中Sheet的数量.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_GetSheetNumber", "Script_HMISsC_GetSheetNumber1")]
        public int GetSheetNumber()
        {
            // Counts grid models, one per sheet.
            return _view.GridModelList.Count;
        }

        /// <summary>
        /// 打开报表模板.
        /// </summary>
        /// <returns>
        /// The <see cref="List{ModelObject}"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_OpenDataTemplate", "Script_HMISsC_OpenDataTemplate1")]
        public List<ModelObject> OpenDataTemplate()
        {
            // Reloads the current template and updates the toolbar; returns null when no .stl file
            // is known or it does not exist.
            var list = ReOpenTemplate();
            UpdateToolBarContent();

            return list;
        }

        /// <summary>
        /// 打开报表模板.
        /// </summary>
        /// <param name="sheetIndex">
        /// sheet索引.
        /// </param>
        /// <param name="templatePath">
        /// 相对路径名称.
        /// </param>
        /// <returns>
        /// The <see cref="List{ModelObject}"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_OpenDataTemplatetemplatePath")]
        public List<ModelObject> OpenDataTemplate(int sheetIndex, string templatePath)
        {
            // Loads a template by relative name into one sheet. The resolved path is not stored,
            // so _templateStlPath and later reopens are unchanged.
            string templateFullPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(templatePath, ConstStatic.Stl);

            _reportBindModel = CommandHelper.OpenFileForDataTemplateToModels(this._view, sheetIndex, templateFullPath);
            // Managers are rebuilt for the new models.
            InitializeManager();
            UpdateToolBarContent();

            return _reportBindModel;
        }

        /// <summary>
        /// Reloads the current .stl file into the view and rebuilds the worksheet wrapper and
        /// managers; returns null without a file.
        /// </summary>
        private List<ModelObject> ReOpenTemplate()
        {
            if (string.IsNullOrEmpty(_templateStlPath))
            {
                return null;
            }

            if (!new FileInfo(_templateStlPath).Exists)
            {
                return null;
            }

            _reportBindModel = CommandHelper.OpenFileForDataTemplateToModels(_view, _templateStlPath);
            Excelsheet = new ReportExcelWorksheet(_view);
            InitializeManager();
            return _reportBindModel;
        }

        /// <summary>
        /// In runtime mode, parses the bound models, builds the SQL manager from their sheet ids
        /// and names, classifies each tab's template type and creates the query manager for all
        /// tabs. In design mode it only refreshes the view's list.
        /// </summary>
        private void InitializeManager()
        {
            if (CommonHelper.IsRunTime)
            {
                List<SheetModel> modelList = _view.TabItems.ToList();
                // With no bound models, _sqlManager keeps whatever value it had and no tab is
                // classified.
                if (_reportBindModel != null)
                {
                    _idataLogic.ParseReportContent(_reportBindModel);
                    IEnumerable<HmiClientSheetInfo> sheetInfos = _reportBindModel.Select(it => new HmiClientSheetInfo(it.SheetId, it.SheetName));
                    _sqlManager = new HMIClientSqlManager(_view.Config.Id, _templateStlPath, sheetInfos);
                    foreach (SheetModel sheetModel in modelList)
                    {
                        ParseTemplateType.InitReportTemplateType(sheetModel, _sqlManager);
                    }
                }

                // The MD5 flag is copied now, so a later change to IsAddMD5 reaches this manager
                // only after the next InitializeManager.
                _exportManager.IsAddMD5 = IsAddMD5;
                _queryDataManager = new QueryDataManager(_reportDataService, _sqlManager, Dispatcher);
                _queryDataManager.SetQueryInstances(modelList);
                _view.ListBoxChange();
            }
            else
            {
                _view.ListBoxChange();
            }

            DisableMenu();
        }

        /// <summary>
        /// Hides the cell menu on every tab and the insert button, in runtime mode only.
        /// </summary>
        private void DisableMenu()
        {
            if (CommonHelper.IsRunTime)
            {
                foreach (SheetModel sheetModel in _view.TabItems.ToList())
                {
                    sheetModel.IsShowMenu = false;
                }

                _view.ViewModel.BtnInsertVisibility = false;
            }
        }

        /// <summary>
        /// Fits the toolbar to the active sheet's template. ReportSetup sheets get a base-time
        /// picker and a fixed time step; other sheets get rule choices. Nothing changes while the
        /// toolbar is hidden, with no template, or in design mode.
        /// </summary>
        private void UpdateToolBarContent()
        {
            if (!ToolBarVisibility)
            {
                return;
            }

            if (_reportBindModel == null || _reportBindModel.Count == 0 || !CommonHelper.IsRunTime)
            {
                return;
            }

            int sheetIndex = _activeWorksheet;
            ModelObject modelObject = _reportBindModel[sheetIndex];
            ToolBarCommands toolBar = _view.ToolBarViewModel;

            // ReportSetup sheets use a base time and a step count instead of interval units and
            // rules.
            if ((modelObject.Type & (int)ReportTemplateType.ReportSetup) == (int)ReportTemplateType.ReportSetup)
            {
                ReportItem reportItem = _view.GetReportItem(sheetIndex);
                if (reportItem == null)
                {
                    return;
                }

                toolBar.IsShowIntervalUnits = false;
                toolBar.IsOrderComboxShow = false;
                toolBar.IsShowRulers = false;
                toolBar.IsBaseTimePickerShow = true;
                toolBar.BaseTime = reportItem.StartTime;
                // Month reports show a long date; all others show full date and time.
                if (reportItem.ReportType == ReportTypeEnum.Month)
                {
                    toolBar.Format = Xceed.Wpf.Toolkit.DateTimeFormat.LongDate;
                }
                else
                {
                    toolBar.Format = Xceed.Wpf.Toolkit.DateTimeFormat.FullDateTime;
                }

                // The step comes from the report item's time unit; an hour gives one hour, and a
                // month is taken as 30 days.
                long ticks = 0;
                if (reportItem.TimeUnit == TimeUnitEnum.Second)
                {
                    ticks = TimeSpan.TicksPerSecond;
                }
                else if (reportItem.TimeUnit == TimeUnitEnum.Minute)
                {
                    ticks = TimeSpan.TicksPerMinute;
                }
                else if (reportItem.TimeUnit == TimeUnitEnum.Hour)
                {
                    ticks = TimeSpan.TicksPerHour;
                }
                else if (reportItem.TimeUnit == TimeUnitEnum.Day)
                {
                    ticks = TimeSpan.TicksPerDay;
                }
                else if (reportItem.TimeUnit == TimeUnitEnum.Month)
                {
                    ticks = TimeSpan.TicksPerDay * 30;
                }

                toolBar.TimeSpan = new TimeSpan(ticks);
                toolBar.Count = reportItem.TimeCount;
                // ReportSetup sheets always query in order index 1.
                toolBar.SelectedOrderIndex = 1;
                return;
            }

            toolBar.IsBaseTimePickerShow = false;
            string selectedRuleName = toolBar.SelectedRuleName;
            // Keeps the last chosen rule when the toolbar currently has none selected.
            _ruleName = string.IsNullOrEmpty(selectedRuleName) ? _ruleName : selectedRuleName;
            toolBar.RulerNames.Clear();
            toolBar.IsShowIntervalUnits = modelObject.IsShowFlag;
            // Rules are shown only when interval units are hidden and the sheet has rules.
            if (toolBar.IsShowIntervalUnits || modelObject.Rulers == null || modelObject.Rulers.Count == 0)
            {
                toolBar.IsShowRulers = false;
            }
            else
            {
                toolBar.IsShowRulers = true;
            }

            if (modelObject.Rulers != null && modelObject.Rulers.Count > 0)
            {
                foreach (string ruler in modelObject.Rulers)
                {
                    // Each rule also carries its length in milliseconds from the data service.
                    toolBar.RulerNames.Add(new IntervalRulerViewModel
                    {
                        IsVisiable = true,
                        ShowText = ruler,
                        TotalMillonSecond = _idataLogic.Service.GetTotalMillonSeconds(ruler)
                    });
                }

                // The remembered rule is reselected only if this sheet still offers it.
                if (modelObject.Rulers.Contains(_ruleName))
                {
                    toolBar.SelectedRuleName = _ruleName;
                }
            }
        }

        #region Busyindicator

        /// <summary>
        /// The open busy indicator.
        /// </summary>
        /// <param name="isBusy">
        /// The is busy.
        /// </param>
        /// <param name="header">
        /// The header.
        /// </param>
        /// <param name="animationTypes">
        /// The animation types.
        /// </param>
        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationTypes)
        {
            // Takes the busy slot under the lock; a second call while a window is open returns at
            // once.
            lock (IndicatorLock)
            {
                if (_busyIndicatorIsBusy)
                {
                    return;
                }

                _busyIndicatorIsBusy = true;
            }

            // Runs on the UI thread; the window is modal and owned by the main window.
            Dispatcher.Invoke(() =>
            {
                _busyIndicator = new BusyWindows(isBusy, header, animationTypes);

                _busyIndicator.Owner = Application.Current.MainWindow;
                // Checks once more that the slot is still taken before showing the window.
                lock (IndicatorLock)
                {
                    if (!_busyIndicatorIsBusy)
                    {
                        return;
                    }
                }

                // ShowDialog blocks the calling code until CloseBusyIndicator closes the window.
                _busyIndicator.ShowDialog();
            });
        }

        /// <summary>
        /// The close busy indicator.
        /// </summary>
        private void CloseBusyIndicator()
        {
            // Closes and forgets the window, then frees the slot. It has to run on the UI thread;
            // pool-thread callers go through Dispatcher.Invoke.
            if (_busyIndicator != null)
            {
                _busyIndicator.Close();
                _busyIndicator = null;

                lock (IndicatorLock)
                {
                    _busyIndicatorIsBusy = false;
                }
            }
        }

        #endregion

        #region 单元格绑定变量

        /// <summary>
        /// Binds one cell of a sheet to a variable path through the grid's binding helper, creating
        /// the sheet's binding object on first use.
        /// </summary>
        [ScriptVisible("Script_HMISsC_CellBindingToVariable", "Script_HMISsC_CellBindingToVariable1")]
        public void CellBindingToVariable(int sheetIndex, int rowIndex, int columnIndex, string variablePath)
        {
            if (_view.GridModelList.Count == 0 || sheetIndex > _view.GridModelList.Count - 1 || sheetIndex < 0)
            {
                return;
            }

            if (this._view.GridModelList[sheetIndex] != null && _view.GridModelList[sheetIndex].BindingCell != null)
            {
                if (_view.GridModelList[sheetIndex].BindingCell.VariableBinding == null)
                {
                    _view.GridModelList[sheetIndex].BindingCell.VariableBinding =
                        new VariableCellBinding(_idataLogic.Service);
                }

                _view.GridModelList[sheetIndex]
                    .BindingCell.RegisterCellToVariable(rowIndex, columnIndex, variablePath);
            }
        }

        /// <summary>
        /// 取消对指定Sheet后续的操作.
        /// </summary>
        /// <param name="sheetIndex">
        /// sheetIndex索引.
        /// </param>
        [ScriptVisible("Script_HMISsC_TriggerTextChange", "Script_HMISsC_TriggerTextChange1")]
        public void UnBindingEventChange(int sheetIndex)
        {
            // Clears every cell binding on the given sheet; out-of-range indexes are ignored.
            if (_view.GridModelList.Count == 0 || sheetIndex > _view.GridModelList.Count - 1 || sheetIndex < 0)
            {
                return;
            }

            if (_view.GridModelList[sheetIndex] != null && _view.GridModelList[sheetIndex].BindingCell != null)
            {
                _view.GridModelList[sheetIndex].BindingCell.Clear();
            }
        }

        /// <summary>
        /// The un register variable to cell.
        /// </summary>
        /// <param name="variablePath">
        /// The variable path.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        [ScriptVisible("Script_HMISsC_UnRegisterVariableToCell", "Script_HMISsC_UnRegisterVariableToCell1")]
        public void UnRegisterVariableToCell(string variablePath, int rowIndex, int columnIndex)
        {
            // Removes one cell from a variable's cell list. The cache subscription is kept even
            // when its last cell is removed; StopRegisterVaraibleChange releases subscriptions.
            lock (_variableLock)
            {
                if (_registerCaches != null && _registerCaches.Count > 0)
                {
                    var cache = _registerCaches.Find(w => w.VariableInfo.VaraiblePath == variablePath);
                    if (cache != null && cache.RC != null)
                    {
                        var find = cache.RC.Find(w => w.RowIndex == rowIndex && w.ColumnIndex == columnIndex);
                        if (find != null)
                        {
                            cache.RC.Remove(find);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置单元格绑定变量路径
        /// </summary>
        /// <param name="variablePath">
        /// 变量路径.
        /// </param>
        /// <param name="rowIndex">
        /// 行索引.
        /// </param>
        /// <param name="columnIndex">
        /// 列索引.
        /// </param>
        [ScriptVisible("Script_HMISsC_RegisterVariableToCell", "Script_HMISsC_RegisterVariableToCell1")]
        public void RegisterVariableToCell(string variablePath, int rowIndex, int columnIndex)
        {
            // Commits the open edit first so it cannot overwrite the value written below.
            EndCurrentCellEdit();
            lock (_variableLock)
            {
                // Subscribes once per path; later registrations of the same path only add cells.
                var find = _registerCaches.Find(w => w.VariableInfo.VaraiblePath == variablePath);
                if (find == null)
                {
                    var cachesId = _idataLogic.Service.AddCacheSubscribe(variablePath);

                    _registerCaches.Add(new VaraibleRegisterChangeInfo
                    {
                        VariableInfo = new VaraibleChangeInfo { CachesId = cachesId, VaraiblePath = variablePath },
                        RC = new List<RowColumnInfo> { new RowColumnInfo(rowIndex, columnIndex) }
                    });
                }
                else
                {
                    find.RC.Add(new RowColumnInfo(rowIndex, columnIndex));
                }
            }

            // Writes the variable's current value at once, or empty when there is none; the poll
            // loop updates it afterwards. It always writes to the active sheet.
            _view.SetCellValueInISheet(
                _activeWorksheet,
                _idataLogic.Service.GetCurrentData(variablePath) == null ? string.Empty : _idataLogic.Service.GetCurrentData(variablePath),
                rowIndex,
                columnIndex);
            _view.GridModelList[_activeWorksheet].InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
        }

        [ScriptVisible("Script_HMISsC_StopRegisterVaraibleChange", "Script_HMISsC_StopRegisterVaraibleChange1")]
        public void StopRegisterVaraibleChange()
        {
            // Releases every cache subscription and forgets all bound cells; nothing happens when
            // the list is empty or the service is gone.
            lock (_variableLock)
            {
                if (_registerCaches.Count <= 0 || _idataLogic.Service == null)
                {
                    return;
                }

                foreach (var cache in _registerCaches)
                {
                    _idataLogic.Service.RemoveCacheSubscribe(cache.VariableInfo.CachesId);
                }

                _registerCaches.Clear();
            }
        }

        #region 注册变量数据刷新

        /// <summary>
        /// The register worker.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _registerWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Polling loop on the worker thread. Every 500 ms, while holding _variableLock, it
            // reads each subscription's realtime table, sorts it by TriggerTime descending and
            // posts the newest Value to each of its cells on the UI thread.
            BackgroundWorker worker = (BackgroundWorker)sender;

            while (!worker.CancellationPending)
            {
                Thread.Sleep(500);
                lock (_variableLock)
                {
                    if (_registerCaches == null)
                    {
                        // Skips the pass but keeps looping until cancellation is requested.
                        continue;
                    }

                    foreach (VaraibleRegisterChangeInfo variableCache in _registerCaches)
                    {
                        DataTable dt = _idataLogic.Service.GetVarRealtimeDt(variableCache.VariableInfo.CachesId);
                        if (dt == null || dt.Rows.Count == 0)
                        {
                            continue;
                        }

                        // The table needs TriggerTime and Value columns.
                        dt.DefaultView.Sort = "TriggerTime desc";
                        DataTable realTimeTable = dt.DefaultView.ToTable();
                        if (realTimeTable != null && realTimeTable.Rows.Count > 0)
                        {
                            foreach (RowColumnInfo rc in variableCache.RC)
                            {
                                // A 10 ms pause per cell while the lock is held; a variable with
                                // 20 cells keeps the lock for at least 200 ms per pass.
                                Thread.Sleep(10);

                                // BeginInvoke does not wait, so the worker moves on while the UI
                                // thread writes the cell.
                                this.Dispatcher.BeginInvoke(
                                    new Action<int, int, object>(
                                        (row, column, value) =>
                                    {
                                        if (_view != null)
                                        {
                                            // Writes into whichever sheet is active when the
                                            // posted action runs.
                                            _view.SetCellValueInISheet(_activeWorksheet, value, row, column);
                                            _view.GridModelList[_activeWorksheet]
                                                .InvalidateCell(GridRangeInfo.Cell(row, column));
                                        }
                                    }),
                                    rc.RowIndex,
                                    rc.ColumnIndex,
                                    realTimeTable.Rows[0]["Value"]);
                            }

                            Thread.Sleep(10);
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region 脚本接口

        #region 基础功能接口

        /// <summary>
        /// 向下滚动行
        /// </summary>
        /// <param name="rowNum"></param>
        [ScriptVisible("Script_HMISsC_ScrollDown", "Script_HMISsC_ScrollDown1")]
        public void ScrollDown(int rowNum)
        {
            // Scrolls the active grid down rowNum lines; zero or negative does nothing.
            for (int i = 0; i < rowNum; i++)
            {
                _view.ActiveGrid.ScrollRows.ScrollToNextLine();
            }
        }

        /// <summary>
        /// 向上滚动行
        /// </summary>
        /// <param name="rowNum"></param>
        [ScriptVisible("Script_HMISsC_ScrollUp", "Script_HMISsC_ScrollUp1")]
        public void ScrollUp(int rowNum)
        {
            // Scrolls the active grid up rowNum lines.
            for (int i = 0; i < rowNum; i++)
            {
                _view.ActiveGrid.ScrollRows.ScrollToPreviousLine();
            }
        }

        /// <summary>
        /// 向左滚动列
        /// </summary>
        /// <param name="colNum"></param>
        [ScriptVisible("Script_HMISsC_ScrollLeft", "Script_HMISsC_ScrollLeft1")]
        public void ScrollLeft(int colNum)
        {
            // Scrolls left colNum columns, then passes the new scroll value to the view's
            // horizontal scroll.
            for (int i = 0; i < colNum; i++)
            {
                _view.ActiveGrid.ScrollColumns.ScrollToPreviousLine();
            }

            _view.SetHorizontalScrollValue(_view.ActiveGrid.ScrollColumns.ScrollBar.Value);
        }

        /// <summary>
        /// 向右滚动列
        /// </summary>
        /// <param name="colNum"></param>
        [ScriptVisible("Script_HMISsC_ScrollRight", "Script_HMISsC_ScrollRight1")]
        public void ScrollRight(int colNum)
        {
            // Scrolls right colNum columns and passes the new scroll value on in the same way.
            for (int i = 0; i < colNum; i++)
            {
                _view.ActiveGrid.ScrollColumns.ScrollToNextLine();
            }

            _view.SetHorizontalScrollValue(_view.ActiveGrid.ScrollColumns.ScrollBar.Value);
        }

        /// <summary>
        /// Script entry for the SQL configuration window.
        /// </summary>
        [ScriptVisible("Script_HMISsC_OpenSqlConfig", "Script_HMISsC_OpenSqlConfig1")]
        public void OpenSqlConfig()
        {
            SqlConfig();
        }

        /// <summary>
        /// Opens the SQL configuration window; without a SQL manager it does nothing. A null result
        /// leaves the sheets' configurations untouched; otherwise each sheet gets the entries with
        /// its SheetId.
        /// </summary>
        private void SqlConfig()
        {
            if (_sqlManager == null)
            {
                return;
            }

            List<HmiClientReportSqlConfig> sqlConfigs = _sqlManager.OpenSqlConfigWindow();
            if (sqlConfigs != null)
            {
                foreach (SheetModel sheet in _view.TabItems.ToList())
                {
                    sheet.SqlConfigs = sqlConfigs.FindAll(x => x.SheetId == sheet.ModelObject.SheetId);
                }
            }
        }

        #endregion

        /// <summary>
        /// 是否启动功能栏.
        /// </summary>
        [Browsable(true)]
        [Category("PropertyCa_HMISsC_DesignColumn")]
        [DisplayName("PropertyCa_HMISsC_IsStartFunctionBar")]
        [Description("PropertyDes_HMISsC_IsStartFunctionBar")]
        public bool IsStartFunctionBar
        {
            get
            {
                return _isStartFunctionBar;
            }

            // Stored and passed to the view, so the setting works before and after the view
            // exists.
            set
            {
                _isStartFunctionBar = value;
                if (_view != null)
                {
                    _view.IsShowFunctionBar = _isStartFunctionBar;
                }
            }
        }

        [Browsable(true)]
        [Category("PropertyCa_HMISsC_DesignColumn")]
        [DisplayName("PropertyCa_HMISsC_IsStartNavigation")]
        [Description("PropertyDes_HMISsC_IsStartNavigation")]
        public bool IsStartNavigation
        {
            get
            {
                return _isStartNavigation;
            }

            // Stored and passed to the view as the navigation flag.
            set
            {
                _isStartNavigation = value;
                if (_view != null)
                {
                    _view.IsShowNavigation = _isStartNavigation;
                }
            }
        }

        /// <summary>
        /// 是否启动菜单栏.
        /// </summary>
        [Browsable(true)]
        [Category("PropertyCa_HMISsC_DesignColumn")]
        [DisplayName("PropertyCa_HMISsC_IsStartupMenu")]
        [Description("PropertyDes_HMISsC_IsStartupMenu")]
        public bool IsStartupMenu
        {
            get
            {
                return _isStartupMenu;
            }

            // Takes effect only while no template path is set; otherwise the value is ignored. The
            // change is announced through OnPropertyChanged.
            set
            {
                // 用于动态扩展时调用Setter方法
                if (string.IsNullOrEmpty(TemplatePath))
                {
                    _isStartupMenu = value;
                    if (_view != null)
                    {
                        _view.IsLocalMenu = _isStartupMenu;
                    }

                    this.OnPropertyChanged("IsStartupMenu");
                }
            }
        }

        /// <summary>
        /// 是否显示工具条
        /// </summary>
        [Browsable(true)]
        [Category("Bs_Dis_IsShowToolBar")]
        [DisplayName("PropertyCa_HMISsC_ToolBarVisibility")]
        [Description("PropertyDes_HMISsC_ToolBarVisibility")]
        [DefaultValue(true)]
        public bool ToolBarVisibility
        {
            get
            {
                return _isShowToolBar;
            }

            // Stored and passed to the view; UpdateToolBarContent does nothing while it is false.
            set
            {
                _isShowToolBar = value;
                if (_view != null)
                {
                    _view.IsToolBarVisibility = _isShowToolBar;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ico image size type.
        /// </summary>
        /// <value>The type of the ico image size.</value>
        [Browsable(true)]
        [Category("Bs_Dis_IsShowToolBar")]
        [DisplayName("PropertyDis_ToolBarIcoImage")]
        [Description("PropertyDes_ToolBarIcoImage")]
        [DefaultValue(HMIAdvancedAlarmWindow.AlarmIcoSizeType.Small)]
        public HMIAdvancedAlarmWindow.AlarmIcoSizeType IcoImageSizeType
        {
            get
            {
                return _icoImageSizeType;
            }

            // Large gives height 48 and font 15, Small 32 and 12, Minimum 16 and 9; any other
            // value keeps a height of 30 and the font unchanged.
            set
            {
                _icoImageSizeType = value;
                int height = 30;
                switch (_icoImageSizeType)
                {
                    case HMIAdvancedAlarmWindow.AlarmIcoSizeType.Large:
                        height = 48;
                        _view.TextFontSize = 15;
                        break;
                    case HMIAdvancedAlarmWindow.AlarmIcoSizeType.Small:
                        height = 32;
                        _view.TextFontSize = 12;
                        break;
                    case HMIAdvancedAlarmWindow.AlarmIcoSizeType.Minimum:
                        height = 16;
                        _view.TextFontSize = 9;
                        break;
                }

                if (_view != null)
                {
                    _view.ToolbarHeight = height;
                }
            }
        }

        /// <summary>
        /// Gets or sets the template model budget(each tab has one ModelObject).
        /// </summary>
        [Browsable(true)]
        [Category("PropertyCa_Report_Template")]
        [DisplayName("PropertyCa_HMISsC_DataTemplate")]
        [Description("PropertyDes_HMIReport_DataTemplate")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReportUrl TemplatePathValue
        {
            get
            {
                return new ReportUrl(TemplatePath, TemplateName);
            }

            // A non-empty URL turns the menu off; IsStartupMenu still reads the old path at this
            // point, so this takes effect only when no template was set before. An empty URL
            // starts a new blank template. The template is then reloaded.
            set
            {
                if (!string.IsNullOrEmpty(value.Url))
                {
                    IsStartupMenu = false;
                }
                else
                {
                    OpenNewDataTemplate();
                }

                TemplatePath = value.Url;
                TemplateName = value.Name;

                ReportForDevelopmentTemp();
            }
        }

        /// <summary>
        /// Adds an MD5 mark to exports; read by ExportDataToXls and copied into the export manager
        /// by InitializeManager.
        /// </summary>
        [Browsable(true)]
        [Category("PropertyCa_Report_GMP")]
        [DisplayName("PropertyDis_MD5")]
        [Description("PropertyDes_MD5")]
        public bool IsAddMD5 { get; set; } = false;

        /// <summary>
        /// Gets OrderIndex.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int OrderIndex => _view.ToolBarViewModel.SelectedOrderIndex;

        /// <summary>
        /// Gets or sets the template name.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or sets HeaderTemplateName.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public string HeaderTemplateName
        {
            // Plain backing-field accessors for the header template name.
            get
            {
                return _headerTemplate;
            }

            set
            {
                _headerTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets FooterTemplateName.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public string FooterTemplateName
        {
            // Plain backing-field accessors for the footer template name.
            get
            {
                return _footerTemplate;
            }

            set
            {
                _footerTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets TemplatePath.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public string TemplatePath
        {
            get
            {
                return _templatePath;
            }

            // Resolves the name into .stl and .xls paths and keeps each only if that file exists;
            // otherwise the previous resolved path stays. An empty value leaves both resolved
            // paths unchanged.
            set
            {
                _templatePath = value;
                if (string.IsNullOrEmpty(_templatePath))
                {
                    return;
                }

                // Stl模板
                string templateStlPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(_templatePath, ConstStatic.Stl);
                if (System.IO.File.Exists(templateStlPath))
                {
                    _templateStlPath = templateStlPath;
                }

                // Xls模板
                string templateXlsPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(_templatePath, ConstStatic.Xls);
                if (System.IO.File.Exists(templateXlsPath))
                {
                    _templateXlsPath = templateXlsPath;
                }

                if (_view != null)
                {
                    // The view is told the xls template path whether or not it changed.
                    _view.CurrentExcelTemplatePath = _templateXlsPath;
                }
            }
        }

        /// <summary>
        /// 组态过程中会打开报表模板
        /// </summary>
        private void ReportForDevelopmentTemp()
        {
            // Opens the template when a name is set; called from BeginInit and the designer's
            // template property.
            if (!string.IsNullOrEmpty(_templatePath))
            {
                OpenDataTemplate();
            }
        }

        /// <summary>
        /// The open new data template.
        /// </summary>
        public void OpenNewDataTemplate()
        {
            // Starts an empty template in the view.
            CommandHelper.OpenNewDataTemplate(this._view);
        }

        /// <summary>
        /// 获得项目路径.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_ProjectDirectory", "Script_HMISsC_ProjectDirectory1")]
        public string ProjectDirectory()
        {
            // Project path from the HMI manager's conversion helper.
            return HmiManager.GetInstance().CommonConversion.GetProjectPath();
        }

        /// <summary>
        /// The set current report template.
        /// </summary>
        /// <param name="templateName">
        /// The template name.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetCurrentReportTemplate", "Script_HMISsC_SetCurrentReportTemplate1")]
        public void SetCurrentReportTemplate(string templateName)
        {
            // Sets the .stl path only, without an existence check; it is used by the next
            // OpenDataTemplate or save.
            _templateStlPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(templateName, ConstStatic.Stl);
        }

        /// <summary>
        /// 获取指定项目的模板名称(以半角分号分隔).
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        [ScriptVisible("Script_HMISsC_GetProjectReportTemplates", "Script_HMISsC_GetProjectReportTemplates1")]
        public string GetProjectReportTemplates()
        {
            // Names are returned as one semicolon-separated string from the data logic.
            return _idataLogic.GetProjectReportTemplates();
        }

        /// <summary>
        /// 实时生成报表修改单元格绑定的变量
        /// </summary>
        /// <param name="rowIndex">
        /// 单元格行.
        /// </param>
        /// <param name="columnIndex">
        /// 单元格列.
        /// </param>
        /// <param name="variablePath">
        /// 变量路径.
        /// </param>
        [ScriptVisible("Script_HMISsC_SetVariablePath")]
        public void ChangeVariablePath(int rowIndex, int columnIndex, string variablePath)
        {
            // Changes the variable bound to a cell in the bound models, then repaints the whole
            // view on the UI thread.
            _idataLogic.ChangeVariablePath(_reportBindModel, rowIndex, columnIndex, variablePath);
            RefreshUI();
        }

        /// <summary>
        /// 保存报表数据文件,用于打印.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SaveReportAndOpenToCurrentTemplate", "Script_HMISsC_SaveReportAndOpenToCurrentTemplate1")]
        public void SaveReportAndOpenToCurrentTemplate()
        {
            // Writes the view to the current .stl path and loads it again; any failure is
            // swallowed, so a failed save leaves no trace.
            try
            {
                EndCurrentCellEdit();
                ExportDataToXls(_templateStlPath);

                // 重新加载模板文件
                OpenDataTemplate();
            }
            catch
            {
            }
        }

        #endregion

        #endregion

        #region 查询时间设置

        /// <summary>
        /// The Interval* components are summed by GetIntervalTime and zeroed after each total.
        /// </summary>
        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalYear")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalYear { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalQuarter")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalQuarter { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalMonth")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalMonth { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalDay")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalDay { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalHour")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalHour { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalMinute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalMinute { get; set; }

        /// <summary>
        /// Unit code for the interval components and for queries; see GetIntervalTime for the codes
        /// it knows.
        /// </summary>
        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalUnit")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string IntervalUnit
        {
            get
            {
                return intervalUnit;
            }

            set
            {
                intervalUnit = value;
            }
        }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalSecond")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalSecond { get; set; }

        [Browsable(false)]
        [ScriptVisible("Script_HMISsC_SetIntervalMillisecond")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalMillisecond { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long IntervalTime { get; set; }

        /// <summary>
        /// Records the sheet's QueryTime object itself in _setTimeDic, so later edits to that entry
        /// show up in both dictionaries.
        /// </summary>
        private void UpdateSetTimeList(int index, QueryTime queryTime)
        {
            if (!_setTimeDic.ContainsKey(index))
            {
                _setTimeDic.Add(index, queryTime);
                return;
            }

            _setTimeDic[index] = queryTime;
        }

        [ScriptVisible("Script_HMISsC_SetVarRecordRulerName")]
        public void SetVarRecordRulerName(int worksheetIndex, string ruleName)
        {
            // Sets a sheet's rule name, creating its time entry if needed, and records it as a
            // script override.
            QueryTime queryTime;
            if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
            {
                _workBookTime[worksheetIndex].RuleName = ruleName;
            }
            else
            {
                _workBookTime.Add(worksheetIndex, new QueryTime { RuleName = ruleName });
            }

            UpdateSetTimeList(worksheetIndex, _workBookTime[worksheetIndex]);
        }

        [ScriptVisible("Script_HMISsC_SetWorkSheetTotalInternelTime", "Script_HMISsC_SetWorkSheetTotalInternelTime1")]
        public void SetWorkSheetTotalIntervalTime(int worksheetIndex)
        {
            // Totals the Interval* components in IntervalUnit, stores the result as the sheet's
            // interval, records it as a script override and zeroes the components. With unit ss,
            // IntervalMinute 2 and IntervalSecond 30, the stored interval is 150.
            QueryTime queryTime;
            long intervalTime = GetIntervalTime();
            if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
            {
                _workBookTime[worksheetIndex].InternelTime = intervalTime;
            }
            else
            {
                _workBookTime.Add(worksheetIndex, new QueryTime { InternelTime = intervalTime });
            }

            UpdateSetTimeList(worksheetIndex, _workBookTime[worksheetIndex]);

            IntervalYear = 0;
            IntervalQuarter = 0;
            IntervalMonth = 0;
            IntervalDay = 0;
            IntervalHour = 0;
            IntervalMinute = 0;
            IntervalSecond = 0;
            IntervalMillisecond = 0;
        }

        [ScriptVisible("Script_HMISsC_SetInternelTime", "Script_HMISsC_SetInternelTime1")]
        public void SetWorkSheetIntervalTime(int worksheetIndex, long intervalTime)
        {
            // Stores a given interval for a sheet and records it as a script override.
            QueryTime queryTime;
            if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
            {
                _workBookTime[worksheetIndex].InternelTime = intervalTime;
            }
            else
            {
                _workBookTime.Add(worksheetIndex, new QueryTime { InternelTime = intervalTime });
            }

            UpdateSetTimeList(worksheetIndex, _workBookTime[worksheetIndex]);
        }

        [ScriptVisible("Script_HMISsC_SetStartTime", "Script_HMISsC_SetStartTime1")]
        public void SetWorkSheetStartTime(int worksheetIndex, object startTime)
        {
            // DateTime.Parse uses the current culture on the value's string form; a failed parse
            // is swallowed and nothing is stored.
            try
            {
                QueryTime queryTime;
                if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
                {
                    _workBookTime[worksheetIndex].StartTime = DateTime.Parse(startTime.ToString());
                }
                else
                {
                    _workBookTime.Add(worksheetIndex, new QueryTime { StartTime = DateTime.Parse(startTime.ToString()) });
                }

                UpdateSetTimeList(worksheetIndex, _workBookTime[worksheetIndex]);
            }
            catch
            {
            }
        }

        [ScriptVisible("Script_HMISsC_SetEndTime", "Script_HMISsC_SetEndTime1")]
        public void SetWorkSheetEndTime(int worksheetIndex, object endTime)
        {
            // Same parsing and recording rules for the end time.
            try
            {
                QueryTime queryTime;
                if (_workBookTime.TryGetValue(worksheetIndex, out queryTime))
                {
                    _workBookTime[worksheetIndex].EndTime = DateTime.Parse(endTime.ToString());
                }
                else
                {
                    _workBookTime.Add(worksheetIndex, new QueryTime { EndTime = DateTime.Parse(endTime.ToString()) });
                }

                UpdateSetTimeList(worksheetIndex, _workBookTime[worksheetIndex]);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sums the components into one value in IntervalUnit. ms, ss, mi and hh fold in every
        /// larger unit up to days; unit mi with IntervalHour 1 and IntervalMinute 5 gives 65. dd,
        /// mm, qq and yy read only their own field.
        /// </summary>
        private long GetIntervalTime()
        {
            long intervalTime = 0;
            switch (IntervalUnit.ToLower())
            {
                case "ms":
                    intervalTime = IntervalMillisecond + IntervalSecond * 1000 + IntervalMinute * 60 * 1000 + IntervalHour * 3600 * 1000 + IntervalDay * 24 * 3600 * 1000;
                    break;
                case "ss":
                    intervalTime = IntervalSecond + IntervalMinute * 60 + IntervalHour * 3600 + IntervalDay * 24 * 3600;
                    break;
                case "mi":
                    intervalTime = IntervalMinute + IntervalHour * 60 + IntervalDay * 24 * 60;
                    break;
                case "hh":
                    intervalTime = IntervalHour + IntervalDay * 24;
                    break;
                case "dd":
                    intervalTime = IntervalDay;
                    break;
                case "mm":
                    intervalTime = IntervalMonth;
                    break;
                case "qq":
                    intervalTime = IntervalQuarter;
                    break;
                case "yy":
                    intervalTime = IntervalYear;
                    break;
                // Any other unit is switched to ms and totalled as ms; one day gives 86,400,000.
                default:
                    IntervalUnit = "ms";
                    intervalTime = IntervalMillisecond + IntervalSecond * 1000 + IntervalMinute * 60 * 1000 + IntervalHour * 3600 * 1000 + IntervalDay * 24 * 3600 * 1000;
                    break;
            }

            return intervalTime;
        }

        #endregion

        #region 子报表

        [ScriptVisible("Script_HMISsC_StartSubReportRT", "Script_HMISsC_StartSubReportRT1")]
        public void StartSubReportRT()
        {
            // Restarts sub-report real-time updates on the active sheet after committing any open
            // edit.
            if (_view[_activeWorksheet] == null)
            {
                return;
            }

            EndCurrentCellEdit();
            if (_subReportRealtimeAction != null)
            {
                _subReportRealtimeAction.StartData();
            }
        }

        /// <summary>
        /// Stops sub-report real-time updates; QueryInit and the sub-report query call it before
        /// querying.
        /// </summary>
        [ScriptVisible("Script_HMISsC_StopSubReportRT", "Script_HMISsC_StopSubReportRT1")]
        public void StopSubReportRT()
        {
            if (_subReportRealtimeAction != null)
            {
                _subReportRealtimeAction.StopData();
            }
        }

        /// <summary>
        /// Adds a sub-report to the real-time set in the given mode.
        /// </summary>
        [ScriptVisible("Script_HMISsC_AddRealTimeSubReport", "Script_HMISsC_AddRealTimeSubReport1")]
        public void AddRealTimeSubReport(string subReportName, int mode)
        {
            if (_subReportRealtimeAction != null)
            {
                _subReportRealtimeAction.AddRealTimeSubReport(subReportName, mode);
            }
        }

        /// <summary>
        /// Removes a sub-report from the real-time set.
        /// </summary>
        [ScriptVisible("Script_HMISsC_RemoveRealTimeSubReport", "Script_HMISsC_RemoveRealTimeSubReport1")]
        public void RemoveRealTimeSubReport(string subReportName)
        {
            if (_subReportRealtimeAction != null)
            {
                _subReportRealtimeAction.RemoveRealTimeSubReport(subReportName);
            }
        }

        /// <summary>
        /// Sets the variable that drives a sub-report's real-time rows, then repaints the active
        /// sheet.
        /// </summary>
        [ScriptVisible("Script_HMISsC_SetSubReportMainVariable", "Script_HMISsC_SetSubReportMainVariable1")]
        public void SetSubReportMainVariable(string subReportName, string variablePath, int totalRowCount)
        {
            if (string.IsNullOrEmpty(variablePath) || _subReportRealtimeAction == null)
            {
                return;
            }

            _subReportRealtimeAction.SetSubReportMainVariable(subReportName, variablePath, totalRowCount);
            _view.RefreshVisual(_activeWorksheet);
        }

        /// <summary>
        /// Re-queries one sub-report of the active sheet. Real-time updates stop, calls are
        /// serialised by the semaphore, the old table is removed, and a new table named after the
        /// sub-report is added and drawn.
        /// </summary>
        [ScriptVisible("Script_HMISsC_QuerySubReportHisData", "Script_HMISsC_QuerySubReportHisData1")]
        public async Task QuerySubReportHisData(string subReportName)
        {
            if (_reportBindModel == null || _reportBindModel.Count == 0)
            {
                return;
            }

            StopSubReportRT();
            StopRealTimeVariableChange();
            try
            {
                await _sem.WaitAsync();
                // A missing time entry throws here; the catch logs it and the finally frees the
                // semaphore.
                QueryTime queryTime = _workBookTime[_activeWorksheet];
                ModelObject modelObject = _reportBindModel[_activeWorksheet];
                SheetModel sheetModel = _view.TabItems[_activeWorksheet];
                DataSet subDataSet = sheetModel.SubDsStorage;
                if (modelObject == null)
                {
                    return;
                }

                ModelObject subModel = modelObject.SubReportTemplates.Find(w => w.SubReportName == subReportName);
                if (subModel == null)
                {
                    return;
                }

                // The old table is removed first so a name clash cannot occur when the new one is
                // added.
                if (subDataSet.Tables.Contains(subReportName))
                {
                    subDataSet.Tables.Remove(subReportName);
                }

                await Task.Run(() =>
                {
                    // Parsing and the query run on a pool thread; only the redraw below runs on
                    // the UI thread.
                    _idataLogic.ParseReportContent(subModel);
                    DataTable table = _idataLogic.GetTable(subModel, queryTime.StartTime, queryTime.EndTime, queryTime.InternelTime, queryTime.RuleName);
                    if (table != null)
                    {
                        // The row count is stored on the sub-report model for the layout.
                        subModel.DataRows = table.Rows.Count;
                        table.TableName = subReportName;
                        subDataSet.Tables.Add(table);
                    }
                });
                RefreshData(_activeWorksheet);
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex.Message);
            }
            finally
            {
                // Early returns inside the try also free the slot here; the count check keeps the
                // count from rising above one.
                if (_sem.CurrentCount < 1)
                {
                    _sem.Release();
                }
            }
        }

        /// <summary>
        /// Same as ExportToXls; the whole workbook is exported.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ExportSubReport", "Script_HMISsC_ExportSubReport1")]
        public void ExportSubReport(string filePath)
        {
            ExportToXls(filePath);
        }

        /// <summary>
        /// Removes one sub-report table from the active sheet when present and removable, then
        /// repaints the whole view.
        /// </summary>
        [ScriptVisible("Script_HMISsC_ClearSubReportHisData", "Script_HMISsC_ClearSubReportHisData1")]
        public void ClearSubReportHisData(string subReportName)
        {
            DataTableCollection tables = _view.TabItems[_activeWorksheet].SubDsStorage.Tables;
            if (tables.Contains(subReportName) && tables.CanRemove(tables[subReportName]))
            {
                tables.Remove(subReportName);
            }

            _view.RefreshVisual();
        }

        #endregion

        #region 查询覆盖

        /// <summary>
        /// Design-level wrapper: starts the async query, then opens the busy window only if the
        /// async body got past its checks.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void QueryHistoryDataForSheet()
        {
            QueryHistoryDataForSheetAsync();
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// Validates the active sheet, loads its bound model's table on a pool thread, stores it as
        /// the sheet's main table and repaints.
        /// </summary>
        private async void QueryHistoryDataForSheetAsync()
        {
            try
            {
                StopSubReportRT();
                if (!QueryConditionValidate(_activeWorksheet))
                {
                    return;
                }

                if (_reportBindModel == null || _reportBindModel.Count == 0)
                {
                    return;
                }

                // The bound models are handed back to the view before the query.
                _view.ModelObject = _reportBindModel;
                SheetModel sheetModel = _view.TabItems[_activeWorksheet];
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    DataTable table = _idataLogic.GetTable(
                        _reportBindModel[_activeWorksheet],
                        _workBookTime[_activeWorksheet].StartTime,
                        _workBookTime[_activeWorksheet].EndTime,
                        _workBookTime[_activeWorksheet].InternelTime,
                        _workBookTime[_activeWorksheet].RuleName);
                    if (table != null)
                    {
                        // A null result keeps the previous table.
                        sheetModel.DtStorage = table;
                    }
                });
                // Times the repaint for trace logging.
                DateTime startTime = DateTime.Now;
                CoreLogger.Trace("### report render dataset start");
                _view.DateTimeFormat = _dateTimeFormat;
                _view.RefreshVisual(_activeWorksheet);
                CoreLogger.Trace("### report render dataset end " + (DateTime.Now - startTime).TotalMilliseconds + "ms");
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
            }
        }

        /// <summary>
        /// Design-level name for QueryHistoryDataOverlay.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void QueryHistoryDataByCommon(int sheetIndex, string conditons, string types)
        {
            QueryHistoryDataOverlay(sheetIndex, conditons, types);
        }

        /// <summary>
        /// Wrapper with the same busy-window handshake as QueryHistoryDataForSheet.
        /// </summary>
        public void QueryHistoryDataOverlay(int sheetIndex, string conditons, string types)
        {
            QueryHistoryDataOverlayAsync(sheetIndex, conditons, types);
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// History query written at the overlay position. Empty items are dropped here, so "a,,b"
        /// gives two conditions.
        /// </summary>
        private async void QueryHistoryDataOverlayAsync(int sheetIndex, string conditons, string types)
        {
            try
            {
                if (!QueryConditionValidate(sheetIndex))
                {
                    return;
                }

                if (string.IsNullOrEmpty(conditons) || string.IsNullOrEmpty(types))
                {
                    return;
                }

                conditons = conditons.Replace(" ", "");
                types = types.Replace(" ", "");
                string[] conditionArray = conditons.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                string[] typeArray = types.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (conditionArray.Length == 0 || typeArray.Length == 0 || conditionArray.Length != typeArray.Length)
                {
                    return;
                }

                // Makes sheetIndex the active index without switching the visible tab, so later
                // active-sheet writes go to it.
                _activeWorksheet = sheetIndex;
                // ds receives this query's table; EndCallBack copies it into the sheet whose name
                // equals the table name.
                ds.Clear();
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    DataTable table = _idataLogic.GetTable(
                        _workBookTime[sheetIndex].StartTime,
                        _workBookTime[sheetIndex].EndTime,
                        _workBookTime[sheetIndex].InternelTime,
                        string.Join(",", conditionArray),
                        string.Join(",", typeArray),
                        _workBookTime[_activeWorksheet].RuleName,
                        IntervalUnit);
                    if (table != null)
                    {
                        ds.Add(table);
                    }

                    // Writes the table at the overlay position along with the variable lists; a
                    // null table writes nothing.
                    DataTableToXls(table, conditionArray.ToList(), typeArray.ToList());
                });
                EndCallBack();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
                _queryIsWorking = false;
            }
        }

        /// <summary>
        /// Wrapper with the same busy-window handshake as the other overlay queries.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ShowDataTableForReport(int fromRowIndex, int fromColumnIndex, DataTable dt)
        {
            ShowDataTableForReportAsync(fromRowIndex, fromColumnIndex, dt);
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// Writes a caller's table at a 1-based overlay position. With headers shown, the data
        /// source is registered one row lower: from row 3 the data starts at row 4.
        /// </summary>
        private async void ShowDataTableForReportAsync(int fromRowIndex, int fromColumnIndex, DataTable dt)
        {
            try
            {
                if (fromRowIndex < 1 || fromColumnIndex < 1 || dt == null || _queryIsWorking)
                {
                    return;
                }

                _queryIsWorking = true;
                EndCurrentCellEdit();
                // The table is also kept as the data logic's current data, which the column
                // hide/show methods and GetDataTableExcludeHistoryData read.
                _idataLogic.Data = dt;
                _view.DateTimeFormat = _dateTimeFormat;
                _view.RegisterDataSource(_activeWorksheet, _isShowColumnHeader ? fromRowIndex + 1 : fromRowIndex, fromColumnIndex, dt);
                _startOverlayCol = fromColumnIndex;
                _startOverlayRow = fromRowIndex;
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    // Waits 200 ms on the pool thread before writing.
                    Thread.Sleep(200);
                    if (dt == null)
                    {
                        return;
                    }

                    _otherSheet.DateFormat = _dateTimeFormat;
                    // Writes into sheet index 0, not into the active sheet.
                    _otherSheet.DataTableToXls(_view, 0, dt, _isShowColumnHeader, _startOverlayRow, _startOverlayCol, false);
                });
                EndCallBack();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
                _queryIsWorking = false;
            }
        }

        /// <summary>
        /// Asks the view to match the active sheet's table for the key, then returns the data
        /// logic's current data.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public DataTable GetReportDataTable(int mainKey)
        {
            _view.MatchDataTableChange(_activeWorksheet, mainKey);
            return _idataLogic.Data;
        }

        /// <summary>
        /// Returns the active sheet's main table, or null when it has no rows.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public DataTable GetDataTableFromReport(int model)
        {
            SheetModel sheetModel = _view.TabItems[ActiveSheet];
            if (sheetModel.DtStorage.Rows.Count > 0)
            {
                return sheetModel.DtStorage;
            }

            return null;
        }

        [ScriptVisible(ScriptVisibleLevel.Design)]
        public DataTable GetDataTableExcludeHistoryData()
        {
            // Current data from the data logic, as set by ShowDataTableForReportAsync.
            return _idataLogic.Data;
        }

        /// <summary>
        /// Wrapper with the same busy-window handshake as the other overlay queries.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void QueryAlarmData(int sheetIndex)
        {
            QueryAlarmDataAsync(sheetIndex);
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// Alarm query for a sheet. The sheet becomes the active index and is cleared first; the
        /// data logic runs the query on a pool thread, then EndCallBack repaints.
        /// </summary>
        private async void QueryAlarmDataAsync(int sheetIndex)
        {
            try
            {
                if (!QueryConditionValidate(sheetIndex))
                {
                    return;
                }

                _activeWorksheet = sheetIndex;
                // With an xls template, clearing means reopening the whole template.
                ClearContent(_activeWorksheet, false);
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    _idataLogic.QueryAlarmData(_workBookTime[sheetIndex].StartTime, _workBookTime[sheetIndex].EndTime);
                });
                EndCallBack();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
            }
        }

        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void QueryVariableOperations(int sheetIndex, string opVariablePaths)
        {
            QueryVariableOperationsAsync(sheetIndex, opVariablePaths);
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// Same flow as the alarm query, for operations on the given variable paths.
        /// </summary>
        private async void QueryVariableOperationsAsync(int sheetIndex, string opVariablePaths)
        {
            try
            {
                if (!QueryConditionValidate(sheetIndex))
                {
                    return;
                }

                _activeWorksheet = sheetIndex;
                ClearContent(_activeWorksheet, false);
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    _idataLogic.QueryHistoryOperation(_workBookTime[sheetIndex].StartTime, _workBookTime[sheetIndex].EndTime, opVariablePaths);
                });
                EndCallBack();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
            }
        }

        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void QuerySystemEventData(int sheetIndex)
        {
            QuerySystemEventDataAsync(sheetIndex);
            if (_isOpenBusyIndicator)
            {
                _isOpenBusyIndicator = false;
                OpenBusyIndicator(true, MultiLanguageUtil.GetResource("IOC_BB_Query"), AnimationTypes.A8);
            }
        }

        /// <summary>
        /// Same flow as the alarm query, for system events.
        /// </summary>
        private async void QuerySystemEventDataAsync(int sheetIndex)
        {
            try
            {
                if (!QueryConditionValidate(sheetIndex))
                {
                    return;
                }

                _activeWorksheet = sheetIndex;
                ClearContent(_activeWorksheet, false);
                _isOpenBusyIndicator = true;
                await Task.Run(() =>
                {
                    _idataLogic.QuerySystemEvent(_workBookTime[sheetIndex].StartTime, _workBookTime[sheetIndex].EndTime);
                });
                EndCallBack();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
            finally
            {
                CloseBusyIndicator();
            }
        }

        /// <summary>
        /// Writes a table at the overlay position of sheet 0; the last flag tells the writer an xls
        /// template is in use.
        /// </summary>
        public void DataTableToXls(DataTable dt)
        {
            if (dt == null)
            {
                return;
            }

            _otherSheet.DateFormat = _dateTimeFormat;
            _otherSheet.DataTableToXls(_view, 0, dt, _isShowColumnHeader, _startOverlayRow, _startOverlayCol, !string.IsNullOrEmpty(_templateXlsPath));
        }

        /// <summary>
        /// Copies the overlay results into their sheets, then repaints the active sheet and logs
        /// how long the repaint took.
        /// </summary>
        private void EndCallBack()
        {
            UpdateQueryDataSet(ds);
            DateTime startTime = DateTime.Now;
            CoreLogger.Trace("### report render excel model start");
            _view.RefreshVisual(_activeWorksheet);
            CoreLogger.Trace("### report render excel model end " + (DateTime.Now - startTime).TotalMilliseconds + "ms");
        }

        /// <summary>
        /// A table is stored only in the sheet whose name equals its TableName; unmatched tables
        /// are dropped.
        /// </summary>
        private void UpdateQueryDataSet(List<DataTable> ds)
        {
            lock (_lock)
            {
                List<SheetModel> modelList = _view.TabItems.ToList();
                foreach (DataTable table in ds)
                {
                    if (modelList.Exists(x => x.SheetName == table.TableName))
                    {
                        modelList.First(x => x.SheetName == table.TableName).DtStorage = table;
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the active sheet without the listed columns of the current data, separated by
        /// ASCII or full-width commas. Data with columns A, B, C and "B" leaves A and C; nothing
        /// changes when no column would remain.
        /// </summary>
        [ScriptVisible("Script_HMISsC_HiddenReportColumns", "Script_HMISsC_HiddenReportColumns1")]
        public void HiddenReportColumns(string columns)
        {
            if (string.IsNullOrEmpty(columns))
            {
                return;
            }

            _hiddeTable = InternalHiddenColumn(columns);
            if (_hiddeTable == null)
            {
                return;
            }

            ClearContent(_activeWorksheet, false);
            CommandHelper.ImportFromDataTable(_view, _activeWorksheet, _hiddeTable, _isShowColumnHeader, _startOverlayRow, _startOverlayCol, true);
            _view.RefreshVisual(_activeWorksheet);
        }

        /// <summary>
        /// Shows the listed columns again together with the ones still visible. With A, B, C and B
        /// hidden, "B" gives the column order B, A, C; names the current data does not have are
        /// ignored.
        /// </summary>
        [ScriptVisible("Script_HMISsC_VisiableReportColumns", "Script_HMISsC_VisiableReportColumns1")]
        public void VisiableReportColumns(string columns)
        {
            if (string.IsNullOrEmpty(columns) || _idataLogic.Data == null || _idataLogic.Data.Columns.Count <= 0)
            {
                return;
            }

            List<string> columnNames = columns.Split(',', '，').ToList();
            List<string> visibleColumns = new List<string>();
            foreach (string columnName in columnNames)
            {
                if (_idataLogic.Data.Columns.Contains(columnName))
                {
                    visibleColumns.Add(columnName);
                }
            }

            if (_hiddeTable != null && _hiddeTable.Columns.Count > 0)
            {
                foreach (DataColumn column in _hiddeTable.Columns)
                {
                    if (_idataLogic.Data.Columns.Contains(column.ColumnName))
                    {
                        visibleColumns.Add(column.ColumnName);
                    }
                }
            }

            // ToTable with true also removes duplicate rows.
            DataTable table = _idataLogic.Data.DefaultView.ToTable(true, visibleColumns.ToArray());
            ClearContent(_activeWorksheet, false);
            CommandHelper.ImportFromDataTable(_view, _activeWorksheet, table, _isShowColumnHeader, _startOverlayRow, _startOverlayCol, true);
            _view.RefreshVisual(_activeWorksheet);
        }

        /// <summary>
        /// Current data without the listed columns; null when there is no data or no column would
        /// remain.
        /// </summary>
        public DataTable InternalHiddenColumn(string dataColumns)
        {
            if (!string.IsNullOrEmpty(dataColumns) && _idataLogic.Data != null && _idataLogic.Data.Columns.Count > 0)
            {
                List<string> hiddenColumns = dataColumns.Split(',', '，').ToList();
                List<string> remainingColumns = new List<string>();
                foreach (DataColumn column in _idataLogic.Data.Columns)
                {
                    if (!hiddenColumns.Contains(column.ColumnName))
                    {
                        remainingColumns.Add(column.ColumnName);
                    }
                }

                if (remainingColumns.Count > 0)
                {
                    return _idataLogic.Data.DefaultView.ToTable(true, remainingColumns.ToArray());
                }
            }

            return null;
        }

        /// <summary>
        /// Saves the view by extension, compared case-insensitively: xls and xlsx as Excel, stl as
        /// a template, csv as text, pdf as the active sheet. Any other extension writes nothing.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ExportDataToXls(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.Xls))
            {
                CommandHelper.SaveFileXls(_view, filePath, LantaDex.ReportComponent.XlsIo.ExcelVersion.Excel97to2003, IsAddMD5);
            }

            if (filePath.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                CoreLogger.Info("Export XLSX Start");
                CommandHelper.SaveFileXls(_view, filePath, LantaDex.ReportComponent.XlsIo.ExcelVersion.Excel2007, IsAddMD5);
                CoreLogger.Info("Export XLSX End");
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.Stl))
            {
                CommandHelper.SaveFileDataTemplate(_view, filePath);
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.CSV))
            {
                CommandHelper.SaveCsv(_view, filePath);
                return;
            }

            if (filePath.ToLower().EndsWith(ConstStatic.Pdf))
            {
                CoreLogger.Info("Export PDF Start");
                ModelObject modelObject = _view.TabItems.ToList()[_activeWorksheet].ModelObject;
                System.Drawing.SizeF size = new System.Drawing.SizeF(modelObject.PdfSizeWidth, modelObject.PdfSizeHeight);
                // PDF column count is the model's column count unless PdfColumnCount was set; -1
                // means not set.
                int pdfColumnCount = modelObject.ColumCount;
                if (modelObject.PdfColumnCount != -1)
                {
                    pdfColumnCount = modelObject.PdfColumnCount;
                }

                try
                {
                    // The PDF export runs asynchronously, so this method returns before the file
                    // is written, and errors inside are only logged.
                    new Action(() =>
                    {
                        try
                        {
                            CommandExtensions.ExportExcelToPdf(_view, ActiveSheet, pdfColumnCount, filePath, size, modelObject.PdfSizeMargin);
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex.Message);
                        }
                    }).BeginInvoke(null, null);
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                }
            }
        }

        /// <summary>
        /// Opens the view's export dialog, passing the MD5 setting.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ExportDataToXlsByDialog()
        {
            new ExportToExcelCommand(_view).Execute(new ExportToExcelCommandarg { IsAddMD5 = IsAddMD5 });
        }

        /// <summary>
        /// Same export dialog with a suggested file name.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ExportDataToXlsByDialog(string fileName)
        {
            new ExportToExcelCommand(_view).Execute(new ExportToExcelCommandarg { FileName = fileName, IsAddMD5 = IsAddMD5 });
        }

        /// <summary>
        /// Resets a sheet before a query writes into it. With an xls template the whole template is
        /// reopened and the toolbar updated; otherwise only that sheet's content is cleared. Errors
        /// are swallowed.
        /// </summary>
        private void ClearContent(int sheetIndex, bool isClear)
        {
            try
            {
                EndCurrentCellEdit();
                if (!string.IsNullOrEmpty(_templateXlsPath))
                {
                    OpenDataTemplate();
                }
                else
                {
                    _view.ClearContent(sheetIndex, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same reset without the toolbar update: with an xls template, the template is reloaded.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ClearCellContentForSheet(int sheetIndex)
        {
            try
            {
                EndCurrentCellEdit();
                if (!string.IsNullOrEmpty(_templateXlsPath))
                {
                    ReOpenTemplate();
                }
                else
                {
                    _view.ClearContent(sheetIndex, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets every sheet, or reloads the template when an xls template exists; it does not
        /// commit an open edit first, and errors are swallowed.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void ClearCellContent()
        {
            try
            {
                if (!string.IsNullOrEmpty(_templateXlsPath))
                {
                    ReOpenTemplate();
                }
                else
                {
                    _view.ClearContent();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Non-positive positions keep the previous ones; any value above 0 turns the header row
        /// on.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Design)]
        public void SetQueryDataStartPosition(int startRow, int startColumn, int isShowColumnHeader)
        {
            if (startRow > 0)
            {
                _startOverlayRow = startRow;
            }

            if (startColumn > 0)
            {
                _startOverlayCol = startColumn;
            }

            _isShowColumnHeader = isShowColumnHeader > 0;
        }

        #endregion

        #region 界面刷新

        /// <summary>
        /// Repaints the whole view on the UI thread; safe to call from any thread.
        /// </summary>
        public void RefreshUI()
        {
            Dispatcher.Invoke(() =>
            {
                if (_view != null)
                {
                    _view.RefreshVisual();
                }
            });
        }

        /// <summary>
        /// Unlike the one-argument overload, this writes into the active sheet and passes the
        /// variable paths and types to the writer.
        /// </summary>
        public void DataTableToXls(DataTable dt, List<string> variablePaths, List<string> variableTypes)
        {
            if (dt == null)
            {
                return;
            }

            _otherSheet.DateFormat = _dateTimeFormat;
            _otherSheet.DataTableToXls(_view, _activeWorksheet, dt, _isShowColumnHeader, _startOverlayRow, _startOverlayCol, variablePaths, variableTypes, !string.IsNullOrEmpty(_templateXlsPath));
        }

        /// <summary>
        /// Only ever grows the active grid. Undo recording is suspended so the growth cannot be
        /// undone.
        /// </summary>
        public void SetRowCount(int rowCount)
        {
            if (_view.GridModelList[_activeWorksheet].RowCount < rowCount)
            {
                _view.GridModelList[_activeWorksheet].CommandStack.SuspendUndo = true;
                _view.GridModelList[_activeWorksheet].RowCount = rowCount;
                _view.GridModelList[_activeWorksheet].CommandStack.SuspendUndo = false;
            }
        }

        public void RefreshVisiableRow(int rowIndex, bool isUpatePause)
        {
            Dispatcher.Invoke(() =>
            {
                try
                {
                    if (_view == null || _view.ActiveGrid == null || _view.ActiveGrid.ScrollRows == null)
                    {
                        return;
                    }

                    VisibleLinesCollection visibleLines = _view.ActiveGrid.ScrollRows.GetVisibleLines();
                    if (visibleLines != null && visibleLines.Exists(line => line.LineIndex == rowIndex - 1) && !isUpatePause)
                    {
                        SheetModel sheetModel = _view.TabItems[_activeWorksheet];
                        _view.GridMainBehavior.AddBehavior(_view.ActiveGrid, sheetModel);
                        _view.RefreshRangeCell(GridRangeInfo.Row(rowIndex));
                        _view.InvalidateVisual(true);
                    }
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// Invalidates one cell of the active sheet on the UI thread.
        /// </summary>
        public void RefreshVisualCell(int rowIndex, int columnIndex)
        {
            Dispatcher.Invoke(() =>
            {
                _view.GridModelList[_activeWorksheet].InvalidateCell(GridRangeInfo.Cell(rowIndex, columnIndex));
            });
        }

        /// <summary>
        /// Reads the id column set by SetTableIndensity on the current row; empty when no cell is
        /// current or the value is null.
        /// </summary>
        public string GetSelectId()
        {
            if (_view[_activeWorksheet].CurrentCell == null)
            {
                return string.Empty;
            }

            int rowIndex = _view[_activeWorksheet].CurrentCell.RowIndex;
            return _view.GridModelList[_activeWorksheet][rowIndex, _idColumn].CellValue?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Stores the column GetSelectId reads.
        /// </summary>
        public void SetTableIndensity(int columnIndex)
        {
            _idColumn = columnIndex;
        }

        /// <summary>
        /// Reopens the .stl template and writes the data straight into it in 97-2003 format; does
        /// nothing without a template path.
        /// </summary>
        public void ComplexReportQuery()
        {
            if (string.IsNullOrEmpty(_templateStlPath))
            {
                return;
            }

            CommandHelper.OpenTemplateForDirectReplaceData(_view, _templateStlPath, LantaDex.ReportComponent.XlsIo.ExcelVersion.Excel97to2003);
        }

        /// <summary>
        /// Exports the active sheet to PDF. Unlike ExportDataToXls, the default column count comes
        /// from the grid model, and the call runs synchronously.
        /// </summary>
        public void ExportDataPdf(string pdfPathName)
        {
            SheetModel sheetModel = _view.TabItems.ToList()[_activeWorksheet];
            ModelObject modelObject = sheetModel.ModelObject;
            System.Drawing.SizeF size = new System.Drawing.SizeF(modelObject.PdfSizeWidth, modelObject.PdfSizeHeight);
            int columnCount = sheetModel.Model.ColumnCount;
            if (modelObject.PdfColumnCount != -1)
            {
                columnCount = modelObject.PdfColumnCount;
            }

            CommandExtensions.ExportToPdf(_view, columnCount, pdfPathName, size, modelObject.PdfSizeMargin);
        }

        /// <summary>
        /// Opens the view's save-as dialog.
        /// </summary>
        public void ExportDataToXlsBySaveAsDialog()
        {
            new SaveAsExcelCommand(_view).Execute(null);
        }

        /// <summary>
        /// Lets the user pick an xls or xlsx file, then exports the named template in the
        /// background.
        /// </summary>
        public void ExportToXlsBackground(string stringTemplateName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = MultiLanguageUtil.GetResource("System_Common_Export");
            dialog.Filter = "Excel 97 - 2003 Files(*.xls)|*.xls|Excel Files(*.xlsx)|*.xlsx";
            dialog.FilterIndex = 1;
            MessageBoxManager.BeginForSaveLanguage();
            bool? result = dialog.ShowDialog();
            MessageBoxManager.EndForSaveLanguage();
            if (result == true)
            {
                ExportBackground(dialog.FileName, stringTemplateName);
            }
        }

        /// <summary>
        /// Resolves the template's .stl and .xls paths from its name without extension and runs a
        /// batch export with the current times and interval unit on a pool thread. A missing .stl
        /// makes it return quietly; the continuation still closes the busy window.
        /// </summary>
        private void ExportBackground(string fileName, string templateName)
        {
            Task.Factory.StartNew(() =>
            {
                string name = Path.GetFileNameWithoutExtension(templateName);
                string stlPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Stl);
                string xlsPath = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Xls);
                if (!File.Exists(stlPath))
                {
                    return;
                }

                ExcelExportData excelExportData = new ExcelExportData(_workBookTime);
                excelExportData.SplitBatchExcelExport(xlsPath, fileName, stlPath, intervalUnit, ServiceFactory.GetServiceFactory().GetAppletService(), new ClientGetData());
            }).ContinueWith(TaskEnded);

            OpenBusyIndicator(true, string.Empty, AnimationTypes.A8);
        }

        /// <summary>
        /// Continuation on a pool thread, so the window is closed through the dispatcher.
        /// </summary>
        private void TaskEnded(Task task)
        {
            Dispatcher.Invoke(CloseBusyIndicator);
        }

        #endregion
    }
}
