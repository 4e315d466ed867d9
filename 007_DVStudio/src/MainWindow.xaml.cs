/*
 * Main window of the designer. The constructor sets the process culture from the DefaultLanguage
 * app setting before InitializeComponent builds the UI, then starts HMIStartUp. The main view
 * model is created only in the Loaded handler, which also opens a project path passed on the
 * command line. Until then _mainViewModel is null, so handlers that can fire earlier check it
 * first. Docking-manager and document-container events are forwarded to the view model. OnClosing
 * asks the view model to close the project and can cancel the close, and OnClosed then closes the
 * system log and clears temporary configuration files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MappedConfiguration = SCADA.RTDB.Framework.Configuration.MappedConfiguration;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.RTDB.Config.StartPage.Model;
using DVStudio.Utils;
using DVStudio.View;
using DVStudio.ViewModel;
using Delta.Windows.Tools.Controls;
using LantaDex.HMI.WebDesigner.View;
using LantaDex.HMI.WebDesigner.ViewModel;
using DiaView.MainFrame.Interface;
using System.Globalization;
using LantaDex.ReportComponent.ViewModel;
using DIAView.Common.Helpers;

namespace DVStudio
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        ///     A primary type of command
        /// </summary>
        public static RoutedCommand FullScreenModeCommand = new RoutedCommand();

        /// <summary>
        /// Created in MainWindow_OnLoaded with DockingManagerObj, and null before that, which is
        /// why several handlers test it before use.
        /// </summary>
        private DVStudio.ViewModel.MainViewModel _mainViewModel;

        /// <summary>
        /// Built in the constructor from the window instance produced by InitializeComponent and
        /// started at once.
        /// </summary>
        private readonly HMIStartUp _hmiStartUp;

        /// <summary>
        /// Time of the most recent RightCtrl key-down; it stays at DateTime.MinValue until that key
        /// is first pressed, so early Ctrl+C/X/V presses are never within the 50 ms window.
        /// </summary>
        private DateTime _preDateTime;

        /// <summary>
        /// Set only after entering or leaving full screen completes; FullScreenModeExecuted reads
        /// it to choose the direction of the toggle.
        /// </summary>
        private bool _isFullScreenMode;

        /// <summary>
        /// WindowState captured by EnterFullScreenMode before maximizing, restored by
        /// ExitFullScreenMode.
        /// </summary>
        private WindowState _lastWindowState;

        /// <summary>
        /// Margin of the title bar's PART_Border ancestor, saved before full screen zeroes it; if
        /// no such border was found it keeps its default of zero.
        /// </summary>
        private Thickness _PART_Border_Margin;

        /// <summary>
        /// Non-null only while full screen is active; CloseFullScreenModeBar closes it and resets
        /// it to null.
        /// </summary>
        private FullScreenModeBar _fullScreenModeBar;

        /// <summary>
        ///     导入帮助控件复用方法
        /// </summary>
        [DllImport("hhctrl.ocx", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "HtmlHelpW")]
        public static extern IntPtr HtmlHelpW(IntPtr hwnd, string helpFile, int command, int topicId);

        /// <summary>
        /// ANSI entry point of the same HTML Help function, used by ShowHelp when the platform is
        /// not Win32NT.
        /// </summary>
        [DllImport("hhctrl.ocx", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "HtmlHelpA")]
        public static extern IntPtr HtmlHelpA(IntPtr hwnd, string helpFile, int command, int topicId);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto, EntryPoint = "GetDesktopWindow")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// P/Invoke declaration of user32 ShowWindow taking a window handle and a show command.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        /// <summary>
        /// HTML Help command codes; ShowHelp passes HH_DISPLAY_TOPIC with topic id 0, which opens
        /// the file at its default topic.
        /// </summary>
        public const int HH_DISPLAY_TOC = 1;
        public const int HH_DISPLAY_INDEX = 2;
        public const int HH_DISPLAY_SEARCH = 3;
        public const int HH_DISPLAY_TOPIC = 0;

        /// <summary>
        /// The initial value is replaced in the constructor by the DefaultLanguage setting, which
        /// also names the help subfolder in HelpExecuted.
        /// </summary>
        readonly string _defaultLanguage = "zh-CN";
        /// <summary>
        /// Matched against each quote-separated piece of the command line; because ".+" is followed
        /// by an unescaped dot and "project" at the end, a piece needs at least two characters
        /// before "project", as in "a.project".
        /// </summary>
        private string _projectReg = @"(^//.|^/|^\\.|^\|^[a-zA-Z])?:?.+(.project$)";
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
        {
            // The configured value replaces the field's initializer even when the setting is
            // absent.
            _defaultLanguage =ConfigurationManager.AppSettings["DefaultLanguage"];
            // Only these three tags switch the current thread's cultures; any other value leaves
            // them unchanged here but is still used below.
            if (_defaultLanguage== "zh-CN"
                || _defaultLanguage == "zh-CHT"
                || _defaultLanguage == "en")
            {
                Thread.CurrentThread.CurrentCulture=new CultureInfo(_defaultLanguage);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(_defaultLanguage);
            }
            // Makes every FrameworkElement default to the current culture's language tag, so WPF
            // formatting follows it; WPF accepts only one such override per type, so this
            // constructor can run only once per process.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    System.Windows.Markup.XmlLanguage.GetLanguage(
                        System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
            MessageBoxManager.InitLanguage();
            //Init TTF
            FontFamilyModel.LoadFontFamilyFromSystem(_defaultLanguage);
            // Also replaces the process-wide default cultures, which threads created later pick
            // up.
            SetDefaultCulture(new CultureInfo(_defaultLanguage));
            
            // Must come before HMIStartUp because mainWindow is the named element that
            // InitializeComponent creates.
            InitializeComponent();

            _hmiStartUp = new HMIStartUp((Window)mainWindow);
            _hmiStartUp.StartRun();
        }

        /// <summary>
        /// Writes the non-public static fields s_userDefaultCulture and s_userDefaultUICulture of
        /// CultureInfo by reflection, passing the culture both as target and as value (the target
        /// is ignored for static fields).
        /// </summary>
        private static void SetDefaultCulture(CultureInfo culture)
        {
            Type type = typeof(CultureInfo);
            try
            {
                type.InvokeMember("s_userDefaultCulture",
                                    BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
                                    null,
                                    culture,
                                    new object[] { culture });
                type.InvokeMember("s_userDefaultUICulture",
                                    BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField,
                                    null,
                                    culture,
                                    new object[] { culture });
            }
            catch (Exception ex)
            {
                // A runtime whose CultureInfo lacks these fields throws here; the error is only
                // logged, and startup continues with the thread cultures set earlier.
                CoreLogger.Error(@"DVStudio_SetDefaultCulture" + ex.Message + ex.StackTrace);
            }

        }



        /// <summary>
        /// 关闭其他页面
        /// </summary>
        private void DockingManagerObj_CloseOtherTabs(object sender, CloseTabEventArgs e)
        {
            // The tab whose context menu was used is passed on; the view model decides which other
            // tabs to close.
            _mainViewModel.CloseTabsCommand(e.TargetTabItem);
        }

        /// <summary>
        /// 全部关闭
        /// </summary>
        private void DockingManagerObj_CloseAllTabs(object sender, CloseTabEventArgs e)
        {
            // MessageBoxResult.None is passed through to the view model's close-all logic as the
            // initial answer.
            _mainViewModel.CloseAllDocument(MessageBoxResult.None);
        }
        /// <summary>
        /// 加载停靠布局文件
        /// </summary>
        private void DockingManagerObj_OnLoadedXmlFile(object sender, RoutedEventArgs e)
        {
            // The layout file can load before MainWindow_OnLoaded creates the view model; in that
            // case loading is skipped.
            if (_mainViewModel == null)
            {
                return;
            }
            _mainViewModel.LoadXmlConfig();
        }

        /// <summary>
        /// 文档容器切换
        /// </summary>
        private void DocContainerOnActiveDocumentChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // The view model is notified of both the old and the new document before the new one
            // is inspected, even when the new value is null.
            _mainViewModel.SelectDocWindowChanged(e.OldValue as ContentControl,e.NewValue as ContentControl);
            ContentControl currentDoc = e.NewValue as ContentControl;
            if (currentDoc == null)
            {
                return;
            }
            if (currentDoc.Content is FrameworkElement)
            {
                FrameworkElement ctrl = currentDoc.Content as FrameworkElement;
                // Documents whose content carries an ICommandBinding in its Tag set up their own
                // commands and ribbon state, and receive their DataContext.
                if (ctrl.Tag != null && ctrl.Tag is ICommandBinding)
                {
                    ICommandBinding binding = ctrl.Tag as ICommandBinding;
                    binding.InitCommand(ctrl);
                    binding.RaiseTabChange(ctrl.DataContext);
                }
                else
                {
                    //更新Ribbon Tab 项
                    _mainViewModel.RibbonMenuModel.IsShowWindow = Visibility.Visible;
                    // Other documents fall back to the window ribbon tab: report and web tabs are
                    // hidden and the property grid is cleared.
                    _mainViewModel.RibbonMenuModel.IsShowReport= Visibility.Collapsed;
                    _mainViewModel.RibbonMenuModel.IsShowWebWindow = Visibility.Collapsed;
                    _mainViewModel.PropertyGridBoxObject.PropertyGrid.SelectedObject = null;
                }
            }
        }

        /// <summary>
        /// 显示帮助页面
        /// </summary>
        public static void ShowHelp(string helpFile)
        {
            // CHM files open through HTML Help with the desktop as owner window; every other
            // extension goes to Process.Start, which opens it with the associated program.
            if (Path.GetExtension(helpFile).ToLower() == ".chm")
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    HtmlHelpW(GetDesktopWindow(), helpFile, HH_DISPLAY_TOPIC, 0);
                }
                else
                {
                    HtmlHelpA(GetDesktopWindow(), helpFile, HH_DISPLAY_TOPIC, 0);
                }
            }
            else
            {
                Process.Start(helpFile);
               
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Candidates are tried in order: the language-specific PDF manual, the
            // language-specific CHM, then a CHM in the base directory. With DefaultLanguage "en",
            // the first is the base directory plus "en\DIAView User Manual.pdf".
            List<string> helpList = new List<string>() { AppDomain.CurrentDomain.BaseDirectory + _defaultLanguage + "\\DIAView User Manual.pdf", AppDomain.CurrentDomain.BaseDirectory + _defaultLanguage + "\\Documentation.chm", AppDomain.CurrentDomain.BaseDirectory + "Documentation.chm" };
            foreach (string helpfile in helpList)
            {
                if (File.Exists(helpfile))
                {
                    ShowHelp(helpfile);
                    return;
                }
            }
            // When none exists, the message shows only the first candidate path.
            MessageBox.Show(DVStudio.Resources.Resource.MainWindowMessage1 + "\r\n" + helpList[0]
               );
        }

        private void New_DockingManagerChange(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// 打开帮助页面
        /// </summary>
        private void HelpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 关闭文档按钮
        /// </summary>
        private void DockingManagerObj_OnCloseButtonClick(object sender, CloseButtonEventArgs e)
        {
            ContentControl contentControl = e.TargetItem as ContentControl;
            // The start page tab is left alone: no save check, removal or garbage collection runs
            // for it.
            if (DockingManager.GetHeader(contentControl).ToString() == DVStudio.Resources.Resource.StartPageHeader)
            {
                return;
            }
            MessageBoxResult messageBoxResult;
            // A true result means the view model prompted about the tab; Cancel or None keeps it
            // open, and any other answer removes it.
            if (_mainViewModel.BeforeTabCloseCheckChanged(contentControl, out messageBoxResult))
            {
                if (messageBoxResult == MessageBoxResult.Cancel || messageBoxResult == MessageBoxResult.None)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Tabs with no pending check have their Content cleared first, so the removed
                    // tab no longer references its page.
                    DockingManagerObj.Children.Remove(contentControl);
                }
            }
            else if(contentControl!=null)
            {
                //释放相关页签的内存
                contentControl.Content = null;
                DockingManagerObj.Children.Remove(contentControl);  
            }
            // A full collection runs after every close request that gets past the start page
            // check, whether or not a tab was removed.
            GC.Collect();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            CoreLogger.Trace("### Close DVStudio Start");
            // When CloseProjectProcess returns false the window stays open, and the base handler
            // and browser shutdown are skipped.
            if (_mainViewModel != null && !_mainViewModel.CloseProjectProcess(MessageBoxResult.None))
            {
                e.Cancel = true;
            }
            if(!e.Cancel)
            {
                base.OnClosing(e);
                if (_mainViewModel.isWebVersion)
                {
                    // For the web version, ShutdownBrowser.Shutdown is queued on the window's
                    // dispatcher and the call blocks until that operation finishes, before closing
                    // continues.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ShutdownBrowser.Shutdown();
                    })).Wait();
                }
                CoreLogger.Trace("### Close DVStudio End");
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            // Runs only after a close that was not cancelled: the system log is closed and
            // temporary mapped-configuration files are removed.
            SCADA.RTDB.Framework.ScadaServer.CloseSystemLog();
            MappedConfiguration.ClearTempFile();
            base.OnClosed(e);
        }

        /// <summary>
        /// 屏蔽页签，ctrl+x c v
        /// </summary>
        private void MainWindow_OnPreviewKeyDown(object sender, KeyEventArgs args)
        {
            // Keyboard.Modifiers reports either Ctrl key, but only RightCtrl refreshes the
            // timestamp below.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (args.Key == Key.C || args.Key == Key.X || args.Key == Key.V)
                {
                    // For example, RightCtrl at time t followed by C at t+30 ms is swallowed,
                    // while C at t+80 ms passes through.
                    if ((DateTime.Now - _preDateTime).TotalMilliseconds < 50d)
                    {
                        args.Handled = true;
                    }
                }
            }

            // Recorded after the check above, so a RightCtrl press only affects later key events.
            if (args.Key == Key.RightCtrl)
            {
                _preDateTime = DateTime.Now;
            }

        }

        /// <summary>
        /// 主窗口加载
        /// </summary>
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            CoreLogger.Trace("### Load DVStudio Start");
            // Created here rather than in the constructor, because it needs the DockingManagerObj
            // instance built from the XAML.
            _mainViewModel = new DVStudio.ViewModel.MainViewModel(DockingManagerObj);

            _mainViewModel.PropertyChanged += _mainViewModel_PropertyChanged;

            _mainViewModel.StartPageObj.ProjectRecordList.OperateProjectEvent += ProjectRecordList_OperateProjectEvent;

            //手动初始化菜单子项控件。 全局关联菜单项视图模型
            _mainViewModel.RibbonMenuObj.Dispatcher.BeginInvoke(new Action(() =>
            {
                _mainViewModel.RibbonMenuObj.InitializeMenuItems(_mainViewModel.RibbonMenuModel);
            }));

            // DataContext and the command-line project are set up only when DocContainer is a
            // DocumentContainer.
            var doccontainer = DockingManagerObj.DocContainer as DocumentContainer;
            if (doccontainer != null)
            {
                doccontainer.AddTabDocumentAtLast = true;
                doccontainer.ActiveDocumentChanged += DocContainerOnActiveDocumentChanged;
                this.DataContext = _mainViewModel;
                string commandline = Environment.CommandLine;
                // Splitting on quotes turns '"app.exe" demo.project' into "", "app.exe" and "
                // demo.project"; the third piece matches _projectReg and Trim removes its leading
                // space.
                string[] para = commandline.Split('"');
                DIAView.Common.BusyWindow.BusyIndicator.BusyIndicatorWindow(
                    () =>
                    {
                        for (int i = 0; i < para.Length; i++)
                        {
                            if (System.Text.RegularExpressions.Regex.IsMatch(para[i], _projectReg))
                            {
                                // Only the first matching piece is opened, inside a busy indicator
                                // that shows the project-loading text.
                                _mainViewModel.CloseOldAndOpenNew(para[i].Trim(), false, string.Empty, 0);
                                break;
                            }
                        }
                    },DIAView.Common.Resources.Resource.ProjectLoading);
          
            }
            CoreLogger.Trace("### Load DVStudio End");
        }

        /// <summary>
        /// 视图模型属性改变事件
        /// </summary>
        private void _mainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of DesignControl to a non-null control attaches the selection handler.
            if (e.PropertyName == "DesignControl")
            {
                if (_mainViewModel.DesignControl != null)
                {
                    //先移除再添加，避免重复订阅导致内存泄漏
                    _mainViewModel.DesignControl.SelectedObjectChangedEvent -= DesignControl_SelectedObjectChangedEvent;
                    _mainViewModel.DesignControl.SelectedObjectChangedEvent += DesignControl_SelectedObjectChangedEvent;
                }
            }
        }
        /// <summary>
        /// 选中元素改变事件
        /// </summary>
        void DesignControl_SelectedObjectChangedEvent(object selectedObject)
        {
           

        }


        /// <summary>
        /// 打开项目事件
        /// </summary>
        private void ProjectRecordList_OperateProjectEvent(object sender, OperateProjectEventArgs e)
        {
            // When the solution window is docked on the right, its tab is brought to the front of
            // its tabbed host after a start-page project operation.
            if (DockingManager.GetSide(SolutionWindow, DockState.Docked) == DockSide.Right)
            {
                DockedElementTabbedHost host = DockingManager.GetTabbedHost(SolutionWindow, DockState.Docked);
                if (host != null)
                {
                    host.SelectTab(SolutionWindow);
                }
            }
        }

        /// <summary>
        /// 对 子对象进行插入dock
        /// </summary>
        private bool ChangeChildrenState(string name)
        {
            // Selects children whose docked target name matches; the Cast expects every child of
            // DockingManagerObj to be a ContentControl.
            IEnumerable<ContentControl> namesel = DockingManagerObj.Children.Cast<ContentControl>().Where(w => DockingManager.GetTargetNameInDockedMode(w).ToString() == name);
            if (namesel != null)
            {
                foreach (ContentControl contentControl in namesel)
                {
                    // Matching windows on any side except the right are switched to auto-hide; the
                    // method then returns false in every case.
                    if (DockingManager.GetSide(contentControl, DockState.Docked) != DockSide.Right)
                    {
                        DockingManagerObj.ExecuteAutoHide(contentControl);
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// 文档容器关闭按钮事件
        /// </summary>
        private void DocContainerOnCloseButtonClick(object sender, CloseButtonEventArgs e)
        {
            ContentControl contentControl = e.TargetItem as ContentControl;
            // Same start-page and save-prompt checks as DockingManagerObj_OnCloseButtonClick, but
            // this handler only cancels on Cancel or None; it does not remove the tab, clear its
            // content or collect garbage.
            if (DockingManager.GetHeader(contentControl).ToString() == DVStudio.Resources.Resource.StartPageHeader)
            {
                return;
            }
            MessageBoxResult messageBoxResult;
            if (_mainViewModel.BeforeTabCloseCheckChanged(contentControl, out messageBoxResult))
            {
                if (messageBoxResult == MessageBoxResult.Cancel || messageBoxResult == MessageBoxResult.None)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// 文档停靠块切换
        /// </summary>
        private void DockingManagerObj_OnActiveWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // True when the window losing focus hosted an HMIElementDesigner.
            bool isDoc = false;
            ContentControl currentContentControl = e.OldValue as ContentControl;
            if (currentContentControl != null && currentContentControl.Content is HMIElementDesigner)
            {
                isDoc = true;
            }
            // The property grid is refreshed only when the property window becomes active and
            // focus did not come from a designer document.
            if (e.NewValue != null)
            {
                var tabname = DockingManager.GetHeader(e.NewValue as ContentControl);
                if (!isDoc)
                {
                    if (tabname.ToString() == DVStudio.Resources.Resource.PropertyWindowHeader)
                    {
                        _mainViewModel.PropertyGridBoxObject.PropertyGrid.RefreshPropertygrid();
                    }
                }
            }
         
        }

        /// <summary>
        /// 文档停靠块状态切换
        /// </summary>
        private void DockingManagerObj_OnDockStateChanged(FrameworkElement sender, DockStateEventArgs e)
        {
            // Any dock-state change of the property window also refreshes its grid.
            if (DockingManager.GetHeader(sender).ToString() == DVStudio.Resources.Resource.PropertyWindowHeader)
            {
                _mainViewModel.PropertyGridBoxObject.PropertyGrid.RefreshPropertygrid();
            }
        }

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            if (_mainViewModel != null)
            {
                // Picks every open page except the start page whose content is a
                // WEBHMIDesignControl; each is told that the main window moved.
                var localWebCtrls = from contentControl in _mainViewModel.GetAllOpenPagesExceptStartPage()
                                    select contentControl.Content into content
                                    where content is WEBHMIDesignControl
                                    select content;
                foreach (var localWebCtrl in localWebCtrls)
                {
                    ((WEBHMIDesignControl)localWebCtrl).ViewModel.NotifyMoveOrResizeBrowser();
                }
            }
        }

        /// <summary>
        /// 主窗体大小变化
        /// </summary>
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_mainViewModel != null)
            {
                // Same selection as MainWindow_LocationChanged, so each web designer is also told
                // when the main window is resized.
                var localWebCtrls = from contentControl in _mainViewModel.GetAllOpenPagesExceptStartPage()
                                    select contentControl.Content into content
                                    where content is WEBHMIDesignControl
                                    select content;
                foreach (var localWebCtrl in localWebCtrls)
                {
                    ((WEBHMIDesignControl)localWebCtrl).ViewModel.NotifyMoveOrResizeBrowser();
                }
            }
        }

        /// <summary>
        /// 全屏执行
        /// </summary>
        private void FullScreenModeExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag is flipped only after the enter or exit steps have completed.
            if (!_isFullScreenMode)
            {
                OnEnterFullScreenMode();
            }
            else
            {
                OnExitFullScreenMode();
            }
        }

        /// <summary>
        /// 进入
        /// </summary>
        public void OnEnterFullScreenMode()
        {
            // The window is put into full-screen form before the floating bar is created, and
            // focus returns to the main window afterwards.
            EnterFullScreenMode();
            ShowFullScreenModeBar();
            this.Focus();
            this._isFullScreenMode = true;
        }

        /// <summary>
        /// 进入全屏模式
        /// </summary>
        public void EnterFullScreenMode()
        {
            base.StatusBar.Visibility = Visibility.Collapsed;
            this.ToolBar.Visibility = Visibility.Collapsed;
            this.TitleBar.Visibility = Visibility.Collapsed;

            // The title bar's ancestor border named PART_Border keeps a margin around the content;
            // it is saved and set to zero, then restored on exit.
            Border border = UiHelpers.GetVisualParent<Border>(this.TitleBar, "PART_Border");

            if (border != null)
            {
                this._PART_Border_Margin = border.Margin;
                border.Margin = new Thickness(0);
            }

            // Eleven tool windows are auto-hidden so the documents fill the screen.
            DockingManager.SetState(this.ToolboxWindow,DockState.AutoHide);
            DockingManager.SetState(this.GraphicWindow, DockState.AutoHide);
            DockingManager.SetState(this.SolutionWindow, DockState.AutoHide);
            DockingManager.SetState(this.HmiBrowserWindow, DockState.AutoHide);
            DockingManager.SetState(this.PropertyWindow, DockState.AutoHide);
            DockingManager.SetState(this.ExtendPropertyWindow, DockState.AutoHide);
            DockingManager.SetState(this.EventWindow, DockState.AutoHide);
            DockingManager.SetState(this.AnimationWindow, DockState.AutoHide);
            DockingManager.SetState(this.Output, DockState.AutoHide);
            DockingManager.SetState(this.Search,DockState.AutoHide);
            DockingManager.SetState(this.FindResults,DockState.AutoHide);

            // Saved before maximizing, so exit returns to Normal or Maximized as it was before.
            this._lastWindowState = this.WindowState;
            this.WindowState = System.Windows.WindowState.Maximized;
            // The window is hidden while Topmost, WindowStyle and ResizeMode change and shown
            // again after they are set.
            this.Visibility = Visibility.Collapsed;
            this.Topmost = true;
            this.WindowStyle = System.Windows.WindowStyle.None;
            this.ResizeMode = System.Windows.ResizeMode.NoResize;
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void OnExitFullScreenMode() 
        {
            // The bar is closed before the window is restored, and the flag is cleared last.
            CloseFullScreenModeBar();
            ExitFullScreenMode();
            this._isFullScreenMode = false;

        }

        /// <summary>
        /// 退出全屏模式
        /// </summary>
        public void ExitFullScreenMode()
        {
            // The saved WindowState is restored, but Topmost, WindowStyle and ResizeMode are set
            // to fixed values rather than to values saved on entry.
            this.WindowState = this._lastWindowState;
            this.Topmost = false;
            this.WindowStyle = System.Windows.WindowStyle.SingleBorderWindow;
            this.ResizeMode = System.Windows.ResizeMode.CanResize;

            base.StatusBar.Visibility = Visibility.Visible;
            this.ToolBar.Visibility = Visibility.Visible;
            this.TitleBar.Visibility = Visibility.Visible;

            Border border = UiHelpers.GetVisualParent<Border>(this.TitleBar, "PART_Border");

            if (border != null)
            {
                border.Margin = this._PART_Border_Margin;
            }

            // Docking is re-enabled first, which undoes SetCanDock(false) from
            // ActivateAndFloatWindow.
            DockingManager.SetCanDock(this.ToolboxWindow, true);
            DockingManager.SetCanDock(this.GraphicWindow, true);
            DockingManager.SetCanDock(this.HmiBrowserWindow, true);
            DockingManager.SetCanDock(this.SolutionWindow, true);
            DockingManager.SetCanDock(this.ExtendPropertyWindow, true);
            DockingManager.SetCanDock(this.EventWindow, true);
            DockingManager.SetCanDock(this.AnimationWindow, true);
            DockingManager.SetCanDock(this.PropertyWindow, true);

            // Only eight of the eleven windows auto-hidden on entry are docked again; Output,
            // Search and FindResults keep their AutoHide state.
            DockingManager.SetState(this.GraphicWindow, DockState.Docked);
            DockingManager.SetState(this.ToolboxWindow, DockState.Docked);
            DockingManager.SetState(this.HmiBrowserWindow, DockState.Docked);
            DockingManager.SetState(this.SolutionWindow, DockState.Docked);
            DockingManager.SetState(this.ExtendPropertyWindow, DockState.Docked);
            DockingManager.SetState(this.EventWindow, DockState.Docked);
            DockingManager.SetState(this.AnimationWindow, DockState.Docked);
            DockingManager.SetState(this.PropertyWindow, DockState.Docked);
        }

        /// <summary>
        /// 显示全屏模式条
        /// </summary>
        private void ShowFullScreenModeBar() 
        {
            // A new bar is created on each entry; being owned by this window, it stays above it
            // and closes with it.
            _fullScreenModeBar = new FullScreenModeBar();
            _fullScreenModeBar.Owner = this;
            _fullScreenModeBar.Show();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseFullScreenModeBar() 
        {
            // Calling this with no bar open does nothing.
            if (_fullScreenModeBar != null) 
            {
                _fullScreenModeBar.Close();
                _fullScreenModeBar = null;
            }
        }

        /// <summary>
        /// 设置停靠窗体状态
        /// </summary>
        public void ActivateAndFloatWindow(string name)
        {
            // Names other than those listed below are only activated and keep their dock state.
            DockingManagerObj.ActivateWindow(name);
            if (name == "ToolboxWindow")
            {
                // Each listed window floats with docking disabled until ExitFullScreenMode
                // re-enables it; Rect takes x, y, width and height.
                DockingManager.SetState(ToolboxWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(ToolboxWindow, false);
                DockingManager.SetFloatingWindowRect(ToolboxWindow, new Rect(0, 20, 250, 450));
            }
            else if (name == "GraphicWindow")
            {
                DockingManager.SetState(GraphicWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(GraphicWindow, false);
                DockingManager.SetFloatingWindowRect(GraphicWindow, new Rect(0, 50, 250, 450));
            }
            else if (name == "SolutionWindow")
            {
                DockingManager.SetState(SolutionWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(SolutionWindow, false);
                // Right-hand windows are placed against the primary screen's right edge, so on a
                // 1920-pixel screen x is 1920 - 250 = 1670.
                DockingManager.SetFloatingWindowRect(SolutionWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 20, 250, 350));
            }
            else if (name == "HmiBrowserWindow")
            {
                DockingManager.SetState(HmiBrowserWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(HmiBrowserWindow, false);
                DockingManager.SetFloatingWindowRect(HmiBrowserWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 50, 250, 350));
            }
            else if (name == "PropertyWindow")
            {
                DockingManager.SetState(PropertyWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(PropertyWindow, false);
                DockingManager.SetFloatingWindowRect(PropertyWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 220, 250, 350));
            }
            else if (name == "ExtendPropertyWindow")
            {
                DockingManager.SetState(ExtendPropertyWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(ExtendPropertyWindow, false);
                DockingManager.SetFloatingWindowRect(ExtendPropertyWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 300, 250, 350));
            }
            else if (name == "EventWindow")
            {
                DockingManager.SetState(EventWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(EventWindow, false);
                DockingManager.SetFloatingWindowRect(EventWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 280, 250, 350));
            }
            else if (name == "AnimationWindow")
            {
                DockingManager.SetState(AnimationWindow, DockState.CascadeFloating);
                DockingManager.SetCanDock(AnimationWindow, false);
                DockingManager.SetFloatingWindowRect(AnimationWindow, new Rect(SystemParameters.PrimaryScreenWidth - 250, 250, 250, 350));
            }
        }
    }
}
