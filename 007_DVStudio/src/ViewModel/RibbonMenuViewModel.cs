/*
 * Holds the main ribbon's commands and display state for WPF binding. The command properties are
 * auto-properties with no change notification; those left unassigned stay null. The constructor
 * calls InitAlighment, which gives all six alignment buttons one shared command that does nothing
 * and always reports that it cannot execute. The other properties cover enable flags, the
 * visibility of windows, panels and the report ribbon, and the permission display, and each raises
 * PropertyChanged on every set.
 */
using Delta.Windows.ControlCommon;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;


namespace DVStudio.ViewModel
{
    public class RibbonMenuViewModel : NotificationObject
    {
        /// <summary>
        /// Backs IsEnable and starts true.
        /// </summary>
        private bool isEnable = true;
        /// <summary>
        /// Field initializers run before the constructor body, so this command already exists when
        /// InitAlighment reads it. Because CanExecute always returns false, WPF buttons bound to it
        /// show as disabled, and its execute action is empty.
        /// </summary>
        private ICommand defaultCommand = new DelegateCommand<object>(DefaultExecuted, param => DefaultCanExecute(param));
        public RibbonMenuViewModel()
        {
            InitAlighment();
        }

        /// <summary>
        /// The command properties raise no PropertyChanged. Bindings read whatever is assigned when
        /// they bind, and a later assignment does not update existing bindings.
        /// </summary>
        public ICommand OpenProjectCommand { get; set; }
        public ICommand CloseProjectCommand { get; set; }
        public ICommand UpgradeDongleKeyCommand { get; set; }
        public ICommand SaveAllCommand { get; set; }
        public ICommand RunCommand { get; set; }
        public ICommand AutoSaveCommand { get; set; }
        public ICommand PermitCommand { get; set; }
        public ICommand AccessSupportPageCommand { get; set; }
        public ICommand AccessLearningPageCommand { get; set; }
        public ICommand SearchAndReplaceCommand { get; set; }
        public ICommand RevisionHistoryCommand { get; set; }
        static void DefaultExecuted(object obj)
        {
        }
        static bool DefaultCanExecute(object obj)
        {
            // Returning false for every parameter, including null, is what keeps the default-bound
            // alignment buttons disabled.
            return false;
        }

        /// <summary>
        /// This method is public, so it can run again; each call replaces all six buttons with new
        /// instances and raises PropertyChanged for each. Every button gets the same defaultCommand
        /// instance rather than a copy.
        /// </summary>
        public void InitAlighment()
        {
            LeftHAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };
            RightHAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };
            CenterHAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };

            TopVAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };
            CenterVAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };
            BottomVAlignment = new RibbonButtonViewModel
            {
                Command = defaultCommand,
            };
        }

        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }
        private RibbonButtonViewModel leftHAlignment;
        public RibbonButtonViewModel LeftHAlignment 
        {
            get { return leftHAlignment;}
            set 
            { 
                leftHAlignment = value;
                RaisePropertyChanged("LeftHAlignment");
            }
        }

        private RibbonButtonViewModel rightHAlignment;
        public RibbonButtonViewModel RightHAlignment
        {
            get { return rightHAlignment; }
            set
            {
                rightHAlignment = value;
                RaisePropertyChanged("RightHAlignment");
            }
        }

        private RibbonButtonViewModel centerHAlignment;
        public RibbonButtonViewModel CenterHAlignment
        {
            get { return centerHAlignment; }
            set
            {
                centerHAlignment = value;
                RaisePropertyChanged("CenterHAlignment");
            }
        }

        private RibbonButtonViewModel topVAlignment;
        public RibbonButtonViewModel TopVAlignment
        {
            get { return topVAlignment; }
            set
            {
                topVAlignment = value;
                RaisePropertyChanged("TopVAlignment");
            }
        }

        private RibbonButtonViewModel centerVAlignment;
        public RibbonButtonViewModel CenterVAlignment
        {
            get { return centerVAlignment; }
            set
            {
                centerVAlignment = value;
                RaisePropertyChanged("CenterVAlignment");
            }
        }
  
        private RibbonButtonViewModel bottomVAlignment;
        public RibbonButtonViewModel BottomVAlignment
        {
            get { return bottomVAlignment; }
            set
            {
                bottomVAlignment = value;
                RaisePropertyChanged("BottomVAlignment");
            }
        }

        private UserControl _activeView;

        public UserControl ActiveView
        {
            get { return _activeView; }
            set { _activeView = value; this.RaisePropertyChanged("ActiveView"); }
        }

        /// <summary>
        /// Has no initializer, so it starts at Visibility's default value, Visible. The web window,
        /// report and permission visibilities instead start Collapsed.
        /// </summary>
        private Visibility _isShowWindow;
        public Visibility IsShowWindow
        {
            get { return _isShowWindow; }
            set { _isShowWindow = value; this.RaisePropertyChanged("IsShowWindow"); }
        }

        private Visibility _isShowWebWindow = Visibility.Collapsed;
        public Visibility IsShowWebWindow
        {
            get { return _isShowWebWindow; }
            set { _isShowWebWindow = value; this.RaisePropertyChanged("IsShowWebWindow"); }
        }

        private Visibility _isShowReport = System.Windows.Visibility.Collapsed;
        public Visibility IsShowReport
        {
            get { return _isShowReport; }
            set { _isShowReport = value; this.RaisePropertyChanged("IsShowReport"); }
        }

        /// <summary>
        /// An auto-property with no notification; it stays null unless assigned, and assigning a
        /// new instance later raises nothing.
        /// </summary>
        public ReportRibbonViewModel ReportRibbonViewModel { get; set; }

        /// <summary>
        /// Starts true; the setter only stores the value and notifies, and nothing here links it to
        /// RunCommand.
        /// </summary>
        private bool _canRunProject = true;
        public bool CanRunProject
        {
            get { return _canRunProject; }
            set { _canRunProject = value; RaisePropertyChanged("CanRunProject"); }
        }

        private Visibility _isShowPermission = Visibility.Collapsed;
        public Visibility IsShowPermission
        {
            get { return _isShowPermission; }
            set { _isShowPermission = value; this.RaisePropertyChanged("IsShowPermission"); }
        }

        private string permissionName;
        public string PermissionName
        {
            get { return permissionName; }
            set { this.permissionName = value; RaisePropertyChanged("PermissionName"); }
        }

        private ImageSource permissionIcon;
        public ImageSource PermissionIcon
        {
            get { return permissionIcon; }
            set { this.permissionIcon = value; RaisePropertyChanged("PermissionIcon"); }
        }

        /// <summary>
        /// Starts at 0.0 and stores any double without a check.
        /// </summary>
        private double helpTabWidth;
        public double HelpTabWidth
        {
            get { return helpTabWidth; }
            set { this.helpTabWidth = value; RaisePropertyChanged("HelpTabWidth"); }
        }

        /// <summary>
        /// Starts at Visibility's default, Visible. The notification name is HomepageVisibility,
        /// matching the property rather than the field.
        /// </summary>
        private Visibility homePageVisibility;
        public Visibility HomepageVisibility
        {
            get { return homePageVisibility; }
            set { this.homePageVisibility = value; RaisePropertyChanged("HomepageVisibility");}
        }

    }
}
