/*
 * Builds and wires the studio's main window: the constructor creates the ribbon, property grid,
 * animation, event and extended-property editors, error list, shape library, toolbox, browser and
 * start page, then subscribes this instance's handlers to their events and to static editor and
 * tree-node events. Ribbon buttons run delegate commands whose closures call this class's private
 * methods. Property grid, animation and action edits are forwarded to the current DesignControl,
 * whose view model is cast to HMIDesignerViewModel and marked as changed. Open design pages, found
 * through GetAllOpenPagesExceptStartPage, are used to map saved XAML paths to windows and to save
 * a given window.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LantaDex.HMI.AnimationEditor.Events;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Designer.ViewModel;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event;
using LantaDex.HMI.WebDesigner.ViewModel;
using DiaView.HMIBrowseControl;
using DiaView.PropertyGrid;
using DiaView.PropertyGrid.Events;
using LantaDex.RTDB.Config.Alarm;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Operation.ViewModel;
using LantaDex.RTDB.Config.RTDBCrossRef;
using LantaDex.RTDB.Config.StartPage.Model;
using LantaDex.RTDB.Config.StartPage.View;
using DVStudio.View;
using DVStudio.WindowSearchAndReplace.Variable;
using DVStudio.WindowSearchAndReplace.WindowControl.View;
using DVStudio.WindowSearchAndReplace.WindowControl.ViewModel;
using DVStudio;
using LantaDex.HMI.AnimationEditor.ViewModel.ShortcutProgram;
using LantaDex.HMI.Designer.View;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.HMI.WebDesigner.View;
using System.ComponentModel;
using DIAView.Common;
using LantaDex.HMI.ExtendPropertyEditor.View;
using LantaDex.HMI.AnimationEditor.View;
using LantaDex.HMI.ShapeLib.Helper;
using static Delta.Windows.Tools.Controls.DockingManager;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Variable;
using LantaDex.HMI.ShapeLib.Model;
using LantaDex.HMI.Core.HMI.Core;
using System.Diagnostics.Contracts;
using Delta.Windows.Tools.Controls;
using DIAView.Common.CrossReferenceModel;
using static LantaDex.HMI.AnimationEditor.Events.GlobalVariables;
using LantaDex.HMI.AnimationEditor.ViewModel.ShortcutProgram;
using LantaDex.HMI.ShapeLib.ViewModel;
using DIAView.Common.Interface;
using SCADA.RTDB.Storage.XML;
using LantaDex.HMI.WebDesigner.Helpers;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.HistGroupsStorage;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using SCADA.RTDB.Model;
using DiaView.PropertyGrid.Extend;

using DIAView.Common.CrossReferenceModel;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        private TimeSpan tsPrevious;
        /// <summary>
        /// Built in the constructor from the DefaultLanguage setting; it supplies the permission
        /// entry's display name and so must exist before the ribbon view model is created.
        /// </summary>
        private DIAView.Extensions.Security.FunctionPermission.FunctionPermissionHelper functionPermissionHelper;
        public bool isWebVersion;
        private string autoSaveProjectDir;
        private DispatcherTimer autoSaveTimer;
        private DVStudio.View.RibbonMenu _ribbonMenu;
        private readonly RibbonMenuViewModel _ribbonMenuViewModel;
        private DVStudio.View.ToolboxControl _toolboxControl;
        private DVStudio.View.SolutionExplorerView _solutionExplorerView;
        private DiaView.PropertyGrid.Extend.PropertyGridBox _propertyGridBox;
        private AnimationEditor _animationEditor;
        private EventEditor _eventEditor;
        private ExtendPropertyEditor _extendPropertyEditor;
        private ErrorListView _errorListView;
        private ContextMenu _propertyContextMenu;
        private HMIElementDesigner _designControl;
        private WEBHMIDesignControl _webHMIDesignControl;
        /// <summary>
        /// Supplied once by the constructor and never replaced, so every tab lookup works on the
        /// same docking host.
        /// </summary>
        private readonly DockingManager _dockingManager;
        private DiaView.Compiler.Vbs2JsCompiler _compiler;
        private ContentControl _currentcontentControl;
        /// <summary>
        /// Holds the single search-and-replace window while it is open; it is null otherwise,
        /// because the Closed handler clears it.
        /// </summary>
        private SearchAndReplaceWindow SearchReplaceWindow;
        /// <summary>
        /// Created lazily by AllGuidsCollection, so callers should go through the property rather
        /// than this field.
        /// </summary>
        private Dictionary<string, List<string>> _allGuidsCollection;
        private Dictionary<string, List<string>> _allNoOpenedWindowsGuid;
        private CrossRefVariableList crossRefListView;
        private CrossRefHistStorgeVariableList crossRefHistListView;
        private StorageFormat m_storageFormat;
        private string m_strStoragePath;
        private bool isIn;
        private object _currentSelectObj;

        #region property(View)
        public DVStudio.View.RibbonMenu RibbonMenuObj
        {
            get { return _ribbonMenu; }
            set
            {
                _ribbonMenu = value;
                RaisePropertyChanged("RibbonMenuObj");
            }
        }
        /// <summary>
        /// Exposes the same view model instance that is passed to the RibbonMenu view, so changes
        /// made through this property show up in the ribbon.
        /// </summary>
        public RibbonMenuViewModel RibbonMenuModel { get { return _ribbonMenuViewModel; } }

        public DVStudio.View.ToolboxControl ToolBoxControlObj
        {
            get { return _toolboxControl; }
            set
            {
                _toolboxControl = value;
                RaisePropertyChanged("ToolBoxControlObj");
            }
        }
        public DVStudio.View.SolutionExplorerView SolutionExplorerViewObject
        {
            get { return _solutionExplorerView; }
            set
            {
                _solutionExplorerView = value;
                RaisePropertyChanged("SolutionExplorerViewObject");
            }
        }
        public BrowseControl HmiBrowserObject { get; set; }

        public DiaView.PropertyGrid.Extend.PropertyGridBox PropertyGridBoxObject
        {
            get { return _propertyGridBox; }
            set
            {
                _propertyGridBox = value;
                RaisePropertyChanged("PropertyGridBoxObject");
            }
        }

        public AnimationEditor AnimationEditorObject
        {
            get { return _animationEditor; }
            set
            {
                _animationEditor = value;
                RaisePropertyChanged("AnimationEditorObject");
            }
        }

        public EventEditor EventEditorObject
        {
            get { return _eventEditor; }
            set
            {
                _eventEditor = value;
                RaisePropertyChanged("EventEditorObject");
            }
        }

        public ExtendPropertyEditor ExtendPropertyEditorObject
        {
            get { return _extendPropertyEditor; }
            set
            {
                _extendPropertyEditor = value;
                RaisePropertyChanged("ExtendPropertyEditorObject");
            }
        }
        public ErrorListView ErrorListViewObject
        {
            get { return _errorListView; }
            set
            {
                _errorListView = value;
                RaisePropertyChanged("ErrorListViewObject");
            }
        }
        public ShapeLibControl ShapeLibObject { get; set; }

        public StartPage StartPageObj { get; set; }
        public ContextMenu PropertyContextMenu
        {
            get { return _propertyContextMenu; }
            set
            {
                _propertyContextMenu = value;
                RaisePropertyChanged("PropertyContextMenu");
            }
        }

        public HMIElementDesigner DesignControl
        {
            get { return _designControl; }
            set
            {
                _designControl = value;
                RaisePropertyChanged("DesignControl");
            }
        }

        public WEBHMIDesignControl WebHMIDesignControl
        {
            get { return _webHMIDesignControl; }
            set
            {
                _webHMIDesignControl = value;
                RaisePropertyChanged("WebHMIDesignControl");
            }
        }
        public ICommand RunCommand { get; set; }
        public ICommand SearchAndReplaceCommand { get; set; }


        public DockingManager DockingManager
        {
            get { return _dockingManager; }
        }

        /// <summary>
        /// Unlike the view properties above, setting this raises no PropertyChanged, so bindings do
        /// not see a replaced compiler.
        /// </summary>
        public DiaView.Compiler.Vbs2JsCompiler Compiler
        {
            get { return _compiler; }
            set { _compiler = value; }
        }

        //視窗設計切換控制
        public ContentControl CurrentContentControl
        {
            get { return _currentcontentControl; }
        }

        #endregion
        /// <summary>
        /// Initialized before the constructor body runs, so it already exists when the error list
        /// view's DataContext is set.
        /// </summary>
        private ErrorListViewModel _errorListViewModel = new ErrorListViewModel();

        /// <summary>
        /// Creation order matters: the ribbon view model needs the permission helper, the ribbon
        /// view needs that view model, and the start page must exist before ribbon buttons are
        /// pointed at it.
        /// </summary>
        public MainViewModel(DockingManager manager)
        {
            _dockingManager = manager;
            // The same setting picks the pages opened by AccessLearningPage and AccessSupportPage;
            // here it sets the permission helper's culture.
            string culture = ConfigurationManager.AppSettings["DefaultLanguage"];
            functionPermissionHelper = new DIAView.Extensions.Security.FunctionPermission.FunctionPermissionHelper(culture);
            // Run is enabled only while OnRunCanExecute returns true, and search-and-replace only
            // while the project manager reports a current project.
            _ribbonMenuViewModel =
                new RibbonMenuViewModel()
                {
                    PermissionName = functionPermissionHelper.GetFunctionName("F0000001"),
                    IsShowPermission = PermitCanExecute() ? Visibility.Visible : Visibility.Collapsed,
                    OpenProjectCommand = new ButtonDelegateCommand(o => OpenProject()),
                    CloseProjectCommand = new ButtonDelegateCommand(o => CloseProject()),
                    UpgradeDongleKeyCommand = new ButtonDelegateCommand(o => UpgradeDongleKey()),
                    RevisionHistoryCommand = new ButtonDelegateCommand(o => ShowHistoryRevision()),
                    PermitCommand = new ButtonDelegateCommand(s => Permit()),
                    SaveAllCommand =new ButtonDelegateCommand(o => SaveAll()),
                    RunCommand=new ButtonDelegateCommand(o=>Run(),(o=>OnRunCanExecute())),
                    AutoSaveCommand = new ButtonDelegateCommand(o=>AutoSave()),
                    AccessSupportPageCommand=new ButtonDelegateCommand(o=>AccessSupportPage()),
                    AccessLearningPageCommand=new ButtonDelegateCommand(o=>AccessLearningPage()),
                    SearchAndReplaceCommand=new DelegateCommand(SearchAndReplace,obj => SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject != null)
                };

            // Shares the ribbon's Run command instance, so its can-execute state is the same
            // wherever it is bound.
            RunCommand = _ribbonMenuViewModel.RunCommand;
            RibbonMenuObj = new DVStudio.View.RibbonMenu(_ribbonMenuViewModel);
            RibbonMenuObj.WindowSelectChanged +=RibbonMenuObjOnWindowSelectChanged;
            // A separate command instance with the same execute and can-execute logic as the
            // ribbon's search-and-replace command.
            SearchAndReplaceCommand = new DelegateCommand(SearchAndReplace, obj => SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject != null);
            // Removing before adding keeps this instance's handler from being attached twice to
            // the static event.
            DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.ValueChanged -= GlobalStyleCalendarAndTimeParameters_ValueChanged;
            DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.ValueChanged += GlobalStyleCalendarAndTimeParameters_ValueChanged;
            PropertyGridBoxObject = new PropertyGridBox();
            // Single-selection edits arrive through PropertyChanged and multi-selection edits
            // through MultiPropertyChanged; both are wired before any object is shown in the grid.
            PropertyGridBoxObject.PropertyChanged += PropertyGridOnValueChanged;
            PropertyGridBoxObject.MultiPropertyChanged += PropertyGridBoxObject_MultiPropertyChanged;

            AnimationEditorObject = new AnimationEditor();

            // These are static events, so the subscriptions keep this view model reachable for as
            // long as the event holders exist.
            AnimationEvents.AddAnimation += AnimationOnAddAnimation;
            AnimationEvents.AnimationValueChanged += AnimationOnAnimationValueChanged;
            AnimationEvents.DeleteAnimation += AnimationViewModelOnDeleteAnimation;
            AnimationEvents.CreateAnimationByAction += OnCreateAnimationByAction;

            EventEditorObject = new EventEditor();
            ActionEvents.ActionValueChanged += ActionOnActionValueChanged;
            ActionEvents.AddAction += ActionOnAddAction;
            ActionEvents.DeleteAction += EventEditorViewModelOnDeleteAction;
            ActionEvents.WindowScriptChanged += EventEditorViewModelOnWindowScriptChanged;
            ActionEvents.WindowShortcutScriptChanged += EventEditorViewModelOnWindowShortcutScriptChanged;
            ActionEvents.WindowFunctionChanged += EventEditorViewModelOnWindowFunctionChanged;

            ExtendPropertyEditorObject = new ExtendPropertyEditor();
            // Any change in the extended property editor refreshes the animation view, passing
            // along the sender.
            ExtendPropertyEditorObject.PropertyChanged += (o, e) => { RefreshAnimationView(o); };
            ExtendPropertyEditorViewModel.ExtendPropertyAdd += ExtendPropertyEditorViewModelOnExtendPropertyAdd;
            ExtendPropertyEditorViewModel.ExtendPropertyDelete += ExtendPropertyEditorViewModelOnExtendPropertyDelete;
            ExtendPropertyEditorViewModel.ExtendPropertyValueChanged += ExtendPropertyEditorViewModelOnExtendPropertyChanged;

            ErrorListViewObject = new ErrorListView() {DataContext = _errorListViewModel};

            ShapeLibObject = new ShapeLibControl();

            ToolBoxControlObj = new DVStudio.View.ToolboxControl();
            ToolBoxControlObj.GroupItemClicked += ToolBoxControlObjOnSelectedChanged;
            // Called after GroupItemClicked is wired, so the toolbox starts on the pointer tool.
            ToolBoxControlObj.ResetPointer();

            HmiBrowserObject = new BrowseControl();
            StartPageObj = new StartPage();
            StartPageObj.ProjectRecordList.OperateProjectEvent += ProjectRecordeListOnOperateProjectEvent;
            StartPageObj.ProjectRecordList.NotifyChangeProName += ProjectRecordList_NotifyChangeProName;

            // Routed commands from these three ribbon buttons target the start page, so the start
            // page handles them even when it does not have focus.
            RibbonMenuObj.BackCommandBtn.CommandTarget = StartPageObj;
            RibbonMenuObj.CreateBtn.CommandTarget = StartPageObj;
            RibbonMenuObj.OpenProjectBtn.CommandTarget = StartPageObj;


            // Static tree-node notifications, which keep docking tabs and the project caption in
            // step with the solution tree.
            NodeBase.NodePasted += NodeBaseOnNodePasted;
            NodeBase.NodePathChanged += NodeBaseOnNodePathChanged;
            NodeBase.NodeIsDeleting += NodeBaseOnNodeDeleting;
            NodeBase.NodeAdded += NodeBaseOnNodeAdded;
            NodeBase.BeforeProjectCaptionChanged += NodeBaseOnBeforeCaptionChanged;
            NodeBase.TreeNodeCleared += NodeBaseTreeNodeCleared;
            ProjectNode.CloseItemClicked += CloseProject;
            // Points the HMI manager's shared conversion service at the framework singleton before
            // any designer is opened.
            HmiManager.GetInstance().CommonConversion = DVCommonFramework.GetInstance();
            RegisterCrossReference();

            // Read once at construction; it is not refreshed later even if installation state
            // changes.
            isWebVersion = WebHMIHelper.WebHmiInstalled;
            SCADA.HMI.Windows.HMIFaceplate.HMIFaceplateManager.Instance.UpdateTemplate += OnFaceplateTemplateUpdated;
        }

        /// <summary>
        /// 创建动画事件
        /// </summary>
        /// <param name="sender"></param>
        private void OnCreateAnimationByAction(object sender)
        {
            // The designer is captured first; when no design page is active there is nothing to
            // update.
            var currentDesigner = DesignControl;
            if (currentDesigner == null)
            { 
                return; 
            }

            // BeginInvoke queues the work on the designer's dispatcher, so it runs after the
            // current event handler returns. Reassigning SelectedObject reloads the animation
            // editor for the selection, and IsChanged flags the window as modified.
            currentDesigner.Dispatcher.BeginInvoke(new Action(() =>
            {
                AnimationEditorObject.SelectedObject = currentDesigner.SelectedObject;
                ((HMIDesignerViewModel)DesignControl.ViewModel).IsChanged = true;
            }));
        }

        /// <summary>
        /// After a faceplate template updates, this reselects the faceplate so the designer and
        /// editors show its refreshed state.
        /// </summary>
        private void OnFaceplateTemplateUpdated(object sender, SCADA.HMI.Windows.HMIFaceplate.UpdateTemplateEventArgs e)
        {
            var designControl = DesignControl as LantaDex.HMI.Designer.View.HMIElementDesigner;
            // The as-cast yields null when the active designer is not an HMIDesignControl, and
            // then nothing is done.
            var hmiDesignControl = designControl as HMIDesignControl;
            if (hmiDesignControl == null || hmiDesignControl.ViewModel == null)
            { 
                return; 
            }

            hmiDesignControl.Dispatcher.BeginInvoke(new Action(() =>
            {
                var faceplate = designControl.SelectedObject as SCADA.HMI.Windows.HMIFaceplate.HMIFaceplateControl;
                if (faceplate != null)
                {
                    // A faceplate with no parent is selected through the window view model's name;
                    // a nested faceplate is selected through its NamePath.
                    if (faceplate.Parent == null)
                    {
                        designControl.SelectElementName(hmiDesignControl.ViewModel.Name);
                    }
                    else
                    {
                        designControl.SelectElementNamePath(faceplate.NamePath);
                    }
                }
            }));
        }

        /// <summary>
        /// Maps each shape library category item to a CategoryData, with Path as CategoryName and
        /// Name as CategoryLabel; it returns null instead of an empty list when no shape library
        /// exists.
        /// </summary>
        private List<CategoryData> GetCategoryItems()
        {
            if (ShapeLibObject != null)
            {
                var categories = ShapeLibObject.VM.Model.Categories;
                CategoryItemCollection categoryItems = ShapeLibObject.VM.Model.CategoryItems;
                var categoryMappingsTemp = new List<CategoryData>();
                foreach (var item in categoryItems)
                {
                    categoryMappingsTemp.Add(new CategoryData {CategoryName = item.Path, CategoryLabel = item.Name});
                }

                return categoryMappingsTemp;
            }
            return null;
        }

        /// <summary>
        /// 開啟線上學習頁面
        /// </summary>
        private void AccessLearningPage()
        {
            // Chooses the localized online learning page from the DefaultLanguage setting. "en",
            // "zh-CN" and "zh-CHT" each have their own page, and any other value, including a
            // missing setting, falls back to the English page.
            Uri pageUri;
            string consolelan = ConfigurationManager.AppSettings["DefaultLanguage"];

            switch (consolelan)
            {
                    case "en":
                        pageUri = new Uri("http://help.example/DIAView/en-US/OnlineLearning/");
                        break;
                    case "zh-CN":
                        pageUri = new Uri("http://help.example/DIAView/zh-CN/OnlineLearning/");
                        break;
                    case "zh-CHT":
                        pageUri = new Uri("http://help.example/DIAView/zh-TW/OnlineLearning/");
                        break;
                    default:
                        pageUri = new Uri("http://help.example/DIAView/en-US/OnlineLearning/");
                        break;
                }
            // Starting a process with a web address hands it to the system's default handler,
            // normally the browser.
            ProcessStartInfo sInfo = new ProcessStartInfo(pageUri.AbsoluteUri);
            Process.Start(sInfo);
        }

        private void AccessSupportPage()
        {
            // Uses the same language-to-page mapping as AccessLearningPage, with English as the
            // fallback, but opens the support page.
            Uri supportUri;
            string consolelan = ConfigurationManager.AppSettings["DefaultLanguage"];

            switch (consolelan)
            {
                case "en":
                    supportUri = new Uri("http://help.example/DIAView/en-US/Support/");
                    break;
                case "zh-CN":
                    supportUri = new Uri("http://help.example/DIAView/zh-CN/Support/");
                    break;
                case "zh-CHT":
                    supportUri = new Uri("http://help.example/DIAView/zh-TW/Support/");
                    break;
                default:
                    supportUri = new Uri("http://help.example/DIAView/en-US/Support/");
                    break;
            }
            ProcessStartInfo sInfo = new ProcessStartInfo(supportUri.AbsoluteUri);
            Process.Start(sInfo);
        }
         private void SearchAndReplace(object obj)
         {
             // At most one search window exists at a time; a new one is created only after the
             // previous one has closed and cleared the field.
             if (SearchReplaceWindow == null)
             {
                 SearchReplaceWindow=new SearchAndReplaceWindow();
                 // Owning it by the main window keeps it above the main window and closes it along
                 // with the main window.
                 SearchReplaceWindow.Owner = Application.Current.MainWindow;
                 SearchReplaceWindow.Closed += SearchReplaceWindow_Closed;
             }
             // A minimized window is restored first, because Show alone would leave it minimized.
             if (SearchReplaceWindow.WindowState == System.Windows.WindowState.Minimized)
                 SearchReplaceWindow.WindowState = System.Windows.WindowState.Normal;
             // Show is modeless, so the studio stays usable while the window is open.
             SearchReplaceWindow.Show();
         }
        private void SearchReplaceWindow_Closed(object sender, EventArgs e)
        {
            // Clearing the reference makes the next SearchAndReplace call build a new window
            // instead of reusing a closed one.
            SearchReplaceWindow = null;
        }
        /// <summary>
        /// 刪除project node
        /// </summary>
        /// <param name="treeNodeName"></param>
        private void NodeBaseTreeNodeCleared(List<string> treeNodeName)
        {
            // Each name in the list is the name of a removed node; the docking tab tied to it is
            // closed so no tab shows deleted content.
            foreach (var item in treeNodeName)
            {
                RemoveDockingManagerTab(item);//關閉和Node(刪除的)相關的Tab
            }
        }
        /// <summary>
        /// 專案改名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProjectRecordList_NotifyChangeProName(object sender,OperateProjectEventArgs e)
        {
            if (SolutionExplorerViewObject != null)
            {
                // The first root model of the solution explorer is taken as the project node that
                // gets renamed.
                var solutionExplorerViewModel = SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    var node = solutionExplorerViewModel.Models[0] as ProjectNode;
                    // BeforeRename and RenameBeginning are set before Caption is assigned, so the
                    // caption setter treats the change as a rename.
                    node.BeforeRename();
                    node.RenameBeginning = true;
                    node.Caption = e.NewName;
                    // If the caption setter rejects the name, Caption keeps its old value. For
                    // example, when "B" is rejected while the caption is "A", Caption stays "A"
                    // and HasError is set so the start page can report the failure.
                    if (node.Caption != e.NewName)
                        e.HasError = true;
                }
            }
        }
        private void SearchViewModel_OnTreeSelectedEvent(object sender, EventArgs e)
        {

        }     
        /// <summary>
        ///  註冊交叉索引
        /// </summary>
        private void RegisterCrossReference()
        {
            // A single try block covers every registration, so an exception from one of them skips
            // the ones after it and is only logged.
            try
            {
                // Each key names a tree node type, and the object registered under it resolves
                // variable references for that node type.
                CrossRefMap.RegisterNodeMap("Alarm", new AlarmRef());
                CrossRefMap.RegisterNodeMap("HistoryVariable", new HistoryVariableRef());
                CrossRefMap.RegisterNodeMap("Op", new OperationRef());
                CrossRefMap.RegisterNodeMap("RecipeNode", new RecipeRef());
                CrossRefMap.RegisterNodeMap("UserScript", new UserScriptRef());
                CrossRefMap.RegisterNodeMap("MainWindow", new WindowSearchAndReplace.WindowVariable());
                CrossRefMap.RegisterNodeMap("IO", new IoRef());
                CrossRefMap.RegisterNodeMap("Report", new ReportVariable());     
                CrossRefMap.RegisterNodeMap("WebWindowRoot", new WebWindowVariable());
                CrossRefMap.RegisterNodeMap("GlobalScript", new GlobalScriptRef());
                CrossRefMap.RegisterNodeMap("GlobalShortcutScript", GetGlobalShortcutScriptRef());

          
            }
            catch (Exception e)
            {
                CoreLogger.Error(e);
            }

        }
        private GlobalShortcutScriptRef GetGlobalShortcutScriptRef()
        {
            // The global shortcut script provider is the only one built with a repository, in this
            // case an XML repository.
            return new GlobalShortcutScriptRef(new XmlRepository());
        }

        #region facePlate sources

        /// <summary>
        /// 换肤源集合
        /// </summary>
        public Dictionary<string, List<string>> AllGuidsCollection
        {
            get
            {
                // Created on first read. After null is assigned through the setter, the next read
                // creates a new, empty dictionary.
                return _allGuidsCollection ??
                       (_allGuidsCollection = new Dictionary<string, List<string>>());
            }
            set { _allGuidsCollection = value; }
        }

        /// <summary>
        /// 没有打开的window的guid
        /// </summary>
        public Dictionary<string, List<string>> AllNoOpenedWindowsGuid
        {
            get
            {
                // Lazy in the same way as AllGuidsCollection.
                return _allNoOpenedWindowsGuid ??
                       (_allNoOpenedWindowsGuid = new Dictionary<string, List<string>>());
            }
            set { _allNoOpenedWindowsGuid = value; }
        }

        #endregion
        void PropertyGridBoxObject_MultiPropertyChanged(object sender, DiaView.PropertyGrid.Events.ValueChangedEventArgs args)
        {
            // Nothing is done when there are no event arguments or when BeforeRedoProcessResult
            // returns false.
            if (args == null || !BeforeRedoProcessResult()) return;

            // Skipped while the property view is still initializing, so values loaded into the
            // grid are not recorded as user edits.
            if (PropertyGridBoxObject.PropertyGrid.PART_PropertyView._isInit) return;
            // For a multi-selection, old and new values each come as a list with one entry per
            // selected object.
            var newValue = args.NewValue as List<object>;
            var oldValue = args.OldValue as List<object>;
            var propertType = args.Property.PropertyInformation.PropertyType;
            var propertyName = args.Property.Name;
            // The designer's selection is passed on as a list, so the view model can pair each
            // selected element with its old and new value.
            var selecteObj = DesignControl.SelectedObject;
            ((HMIDesignerViewModel) DesignControl.ViewModel).HMIElementListPropertyChanged(selecteObj as List<object>, oldValue, newValue,
                propertyName, propertType);
        }

        private void Changed()
        {
            // Toggles the grid's description panel. Hidden still reserves layout space, so the
            // height is also set to 0 to collapse it; making it visible again restores a height of
            // 63.
            if (PropertyGridBoxObject.PropertyGrid.DescriptionPanelVisibility.Equals(Visibility.Visible))
            {
                PropertyGridBoxObject.PropertyGrid.DescriptionPanelVisibility = Visibility.Hidden;
                PropertyGridBoxObject.PropertyGrid.DescriptionPanelHeight = new GridLength(0);
            }
            else
            {
                PropertyGridBoxObject.PropertyGrid.DescriptionPanelVisibility = Visibility.Visible;
                PropertyGridBoxObject.PropertyGrid.DescriptionPanelHeight = new GridLength(63);
            }
        }
        // To facePlate
        internal Dictionary<string,SCADA.HMI.Windows.HMIWindows.HMIWindow> GetOpenedWindow()
        {
            // Keyed by each design page's save path. When two open pages share a path, the first
            // one found is kept and later ones are skipped, so Add never sees a duplicate key.
            Dictionary<string, SCADA.HMI.Windows.HMIWindows.HMIWindow> windowXamlpath = new Dictionary<string, SCADA.HMI.Windows.HMIWindows.HMIWindow>();
            var currentDesignList = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<HMIDesignControl>();
            foreach (var designControl in currentDesignList)
            {
                if (!windowXamlpath.ContainsKey(designControl.SaveXamlPath))
                    windowXamlpath.Add(designControl.SaveXamlPath,designControl.Window);
            }

            return windowXamlpath;
        }

        public void SaveHMIDesignControl(SCADA.HMI.Windows.HMIWindows.HMIWindow control)
        {
            // Matches the open page whose Window is the given window object; when several match,
            // only the first is saved, and when none match nothing is saved.
            var currentDesignList = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<HMIDesignControl>().Where(p=>p.Window == control).ToList();
            if (currentDesignList.Count() > 0)
            { 
                currentDesignList[0].SaveXaml();
            }
        }
    }
}
