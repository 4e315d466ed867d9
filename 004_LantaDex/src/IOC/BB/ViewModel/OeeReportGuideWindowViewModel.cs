/*
 * Runs a three-page wizard dialog that gathers the inputs for an OEE report. Page one takes the
 * device, the total planned work time, and up to five planned and five unplanned time rows. Page
 * two takes the production cycle, the product counts and the names of the output variables.
 * PageNum is the single page index; its setter switches three visibility properties, and the
 * commands read those back to tell which page is showing. Generating and checking output names
 * both look up the history storage group named inside TotalPlanWorkTime, so that field must be
 * filled first.
 */
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Resources;
using DIAView.Common.Helpers;
using DIAView.Common.Mvvm;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using SCADA.RTDB.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using System.Windows;
using LantaDex.IOC.BB.ViewModel.SqlConfig.Validation;
using Delta.Windows.ControlCommon;
using System.Windows.Input;
using LantaDex.ReportComponent;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using LantaDex.ReportComponent.Views;
using SCADA.RTDB.Model.HistGroupsStorage;
using LantaDex.HMI.Core;

namespace LantaDex.IOC.BB.ViewModel
{
    /// <summary>
    /// Inherits validation from NotificationObjectWithErrorInfo. The properties call its
    /// ValidateProperty with the property name, a display label from Resource and the current
    /// value.
    /// </summary>
    public class OeeReportGuideWindowViewModel : NotificationObjectWithErrorInfo
    {

        /// <summary>
        /// Zero-based page index: 0, 1 and 2 are the three pages. Setting it to its current value
        /// does nothing, so the opening state comes from the field defaults below and not from the
        /// setter.
        /// </summary>
        private int _pageNum;

        public int PageNum
        {
            get { return _pageNum; }
            set
            {
                if (value != _pageNum)
                {
                    _pageNum = value;

                    // Only 0, 1 and 2 match a branch; any other value leaves the three
                    // visibilities as they were and only refreshes the title.
                    if (_pageNum == 0)
                    {
                        FirstPageVisibility = Visibility.Visible;
                        SecondPageVisibility = Visibility.Collapsed;
                        ThirdPageVisibility = Visibility.Collapsed;
                    }

                    if (_pageNum == 1)
                    {
                        FirstPageVisibility = Visibility.Collapsed;
                        SecondPageVisibility = Visibility.Visible;
                        ThirdPageVisibility = Visibility.Collapsed;
                    }

                    if (_pageNum == 2)
                    {
                        FirstPageVisibility = Visibility.Collapsed;
                        SecondPageVisibility = Visibility.Collapsed;
                        ThirdPageVisibility = Visibility.Visible;
                    }
                    // Title is computed from _pageNum and has no setter of its own, so its change
                    // has to be announced here.
                    this.RaisePropertyChanged("Title");
                }
            }
        }

        public String Title
        {
            get
            {
                // Shows the page one-based, so index 1 yields the guide title followed by "
                // (2/3)".
                return string.Format("{0}  ({1}/3)", Resource.Guide_OEE_Title, (_pageNum + 1).ToString());
            }
        }


        /// <summary>
        /// This field has no initializer, and Visible is the default Visibility value, so the first
        /// page starts shown while the other two start collapsed.
        /// </summary>
        private Visibility _firstPageVisibility;

        public Visibility FirstPageVisibility
        {
            get { return _firstPageVisibility; }
            set
            {
                _firstPageVisibility = value;
                this.RaisePropertyChanged("FirstPageVisibility");
            }
        }

        private Visibility _secondPageVisibility = Visibility.Collapsed;

        public Visibility SecondPageVisibility
        {
            get { return _secondPageVisibility; }
            set
            {
                _secondPageVisibility = value;
                this.RaisePropertyChanged("SecondPageVisibility");
            }
        }

        private Visibility _thirdPageVisibility = Visibility.Collapsed;

        public Visibility ThirdPageVisibility
        {
            get { return _thirdPageVisibility; }
            set
            {
                _thirdPageVisibility = value;
                this.RaisePropertyChanged("ThirdPageVisibility");
            }
        }

        private string _deviceName;

        [Required]
        public string DeviceName
        {
            // The value is validated on every read as well as on write, so an empty device name is
            // re-checked each time a binding reads it.
            get
            {
                ValidateProperty("DeviceName", Resource.Guide_DeviceName, _deviceName);
                return _deviceName;
            }
            set
            {
                _deviceName = value;
                ValidateProperty("DeviceName", Resource.Guide_DeviceName, _deviceName);
                this.RaisePropertyChanged("DeviceName");
            }
        }

        /// <summary>
        /// Holds a history expression. GenName and CheckName take the second dot-separated segment
        /// of its resolved field as the history group name, so it has to be filled before any
        /// output name is generated or checked.
        /// </summary>
        private string _totalPlanWorkTime;

        [Required]
        public string TotalPlanWorkTime
        {
            get
            {
                ValidateProperty("TotalPlanWorkTime", Resource.Guide_Plan_TotalTime, _totalPlanWorkTime);
                return _totalPlanWorkTime;
            }
            set
            {
                // Unlike the other text fields, assigning the same value again is ignored, with no
                // revalidation and no change notice.
                if (value != _totalPlanWorkTime)
                {
                    _totalPlanWorkTime = value;
                    ValidateProperty("TotalPlanWorkTime", Resource.Guide_Plan_TotalTime, _totalPlanWorkTime);
                    this.RaisePropertyChanged("TotalPlanWorkTime");
                }
            }
        }

        /// <summary>
        /// Both lists start with five rows each. LoadModel replaces both collections, and these
        /// auto-properties raise no change notice, so only bindings made after LoadModel see the
        /// loaded rows.
        /// </summary>
        public ObservableCollection<PlanItemViewModel> PlanList { get; set; }
        public ObservableCollection<PlanItemViewModel> UnPlanList { get; set; }


        private string _productionCycle;

        [Required]
        public string ProuctionCycle
        {
            get
            {
                ValidateProperty("ProuctionCycle", Resource.Guide_Production_Cycle, _productionCycle);
                return _productionCycle;
            }
            set
            {
                _productionCycle = value;
                ValidateProperty("ProuctionCycle", Resource.Guide_Production_Cycle, _productionCycle);
                this.RaisePropertyChanged("ProuctionCycle");
            }
        }

        private string _quantityOfQualifiedProduct;

        [Required]
        public string QuantityOfQualifiedProduct
        {
            get
            {
                ValidateProperty("QuantityOfQualifiedProduct", Resource.Guide_Quantity_Of_Qualified_Product, _quantityOfQualifiedProduct);
                return _quantityOfQualifiedProduct;
            }
            set
            {
                _quantityOfQualifiedProduct = value;
                ValidateProperty("QuantityOfQualifiedProduct", Resource.Guide_Quantity_Of_Qualified_Product, _quantityOfQualifiedProduct);
                this.RaisePropertyChanged("QuantityOfQualifiedProduct");
            }
        }

        private string _quantityOfNonconformingProducts;

        [Required]
        public string QuantityOfNonconformingProducts
        {
            get
            {
                ValidateProperty("QuantityOfNonconformingProducts", Resource.Guide_Quantity_Of_Nonconforming_Products, _quantityOfNonconformingProducts);
                return _quantityOfNonconformingProducts;
            }
            set
            {
                _quantityOfNonconformingProducts = value;
                ValidateProperty("QuantityOfNonconformingProducts", Resource.Guide_Quantity_Of_Nonconforming_Products, _quantityOfNonconformingProducts);
                this.RaisePropertyChanged("QuantityOfNonconformingProducts");
            }
        }

        private bool _displayTimeVibrationRate = true;

        /// <summary>
        /// Each Display flag chooses whether its rate is output. Its setter re-validates and
        /// re-announces the matching name so the name's error state follows the checkbox.
        /// NextCmd_CanExute requires the name only while the flag is true.
        /// </summary>
        public bool DisplayTimeVibrationRate
        {
            get { return _displayTimeVibrationRate; }
            set
            {
                _displayTimeVibrationRate = value;
                ValidateProperty("TimeVibrationRateName", Resource.Guide_Time_Vibration_Rate, _timeVibrationRateName);
                this.RaisePropertyChanged("TimeVibrationRateName");
                this.RaisePropertyChanged("DisplayTimeVibrationRate");
            }
        }

        private string _timeVibrationRateName;

        [CheckReuqired]
        public string TimeVibrationRateName
        {
            get { return _timeVibrationRateName; }
            set
            {
                // An empty name is accepted so the field can be cleared. A non-empty name that
                // CheckName rejects is dropped silently: the old value stays and no change is
                // raised.
                if (!CheckName(value))
                    return;
                _timeVibrationRateName = value;
                ValidateProperty("TimeVibrationRateName", Resource.Guide_Time_Vibration_Rate, _timeVibrationRateName);
                this.RaisePropertyChanged("TimeVibrationRateName");
            }
        }

        private bool _displayYieldRate = true;

        public bool DisplayYieldRate
        {
            get { return _displayYieldRate; }
            set
            {
                _displayYieldRate = value;
                ValidateProperty("YieldRateName", Resource.Guide_Yield_Rate, _yieldRateName);
                this.RaisePropertyChanged("YieldRateName");
                this.RaisePropertyChanged("DisplayYieldRate");
            }
        }

        private string _yieldRateName;
        [CheckReuqired]
        public string YieldRateName
        {
            get { return _yieldRateName; }
            set
            {
                if (!CheckName(value))
                    return;
                _yieldRateName = value;
                ValidateProperty("YieldRateName", Resource.Guide_Yield_Rate, _yieldRateName);
                this.RaisePropertyChanged("YieldRateName");
            }
        }

        private bool _displayPerformanceVibrationRate = true;

        public bool DisplayPerformanceVibrationRate
        {
            get { return _displayPerformanceVibrationRate; }
            set
            {
                _displayPerformanceVibrationRate = value;
                ValidateProperty("PerformanceVibrationRateName", Resource.Guide_Performance_Vibration_Rate, _performanceVibrationRateName);
                this.RaisePropertyChanged("PerformanceVibrationRateName");
                this.RaisePropertyChanged("DisplayPerformanceVibrationRate");
            }
        }

        private string _performanceVibrationRateName;
        [CheckReuqired]
        public string PerformanceVibrationRateName
        {
            get { return _performanceVibrationRateName; }
            set
            {
                if (!CheckName(value))
                    return;
                _performanceVibrationRateName = value;
                ValidateProperty("PerformanceVibrationRateName", Resource.Guide_Performance_Vibration_Rate, _performanceVibrationRateName);
                this.RaisePropertyChanged("PerformanceVibrationRateName");
            }
        }

        private bool _displayAvargeOEE = true;

        /// <summary>
        /// No name rule is tied to this flag; OeeName is required on page two whatever its value.
        /// </summary>
        public bool DisplayAvargeOEE
        {
            get { return _displayAvargeOEE; }
            set
            {
                _displayAvargeOEE = value; ;
                this.RaisePropertyChanged("DisplayAvargeOEE");
            }
        }

        private string _oeeName;

        [Required]
        public string OeeName
        {
            get
            {
                return _oeeName;
            }
            set
            {
                // Uses the same CheckName gate as the rate names. Validation uses the literal
                // label "OEE" instead of a resource string.
                if (!CheckName(value))
                    return;
                _oeeName = value;
                ValidateProperty("OeeName", "OEE", _oeeName);
                this.RaisePropertyChanged("OeeName");
            }
        }


        public OeeReportGuideWindowViewModel()
        {
            PlanList = new ObservableCollection<PlanItemViewModel>();
            UnPlanList = new ObservableCollection<PlanItemViewModel>();

            // Adds five unchecked rows to each list, labelled with the resource text plus 1 to 5.
            // For example, the third planned row is Guide_Plan + "3".
            for (int i = 0; i < 5; i++)
            {
                PlanList.Add(new PlanItemViewModel { HasPlan = false, PlanName = Resource.Guide_Plan + (i + 1).ToString() });
                UnPlanList.Add(new PlanItemViewModel { HasPlan = false, PlanName = Resource.Guide_Unplaned + (i + 1).ToString() });
            }

            // Back is enabled on every page except the first. The check reads the visibility, not
            // PageNum.
            PrevisCmd = new RelayCommand(o =>
            {
                PageNum -= 1;
            }, p =>
            {
                return FirstPageVisibility != Visibility.Visible;
            });
            NextCmd = new RelayCommand(NextCmd_Execute, NextCmd_CanExute);
            CloseCmd = new RelayCommand(CloseCmd_Execute);
            // Finishing is possible only on the third page, the one page where NextCmd_CanExute
            // returns false.
            OKCmd = new RelayCommand(OKCmd_Execute, p => ThirdPageVisibility == Visibility.Visible);
            ChoseVarCmd = new RelayCommand(ChoseVarCmd_Execute);
        }

        /// <summary>
        /// Chooses the illustration from the DefaultLanguage app setting. Any other value, or a
        /// missing setting, returns an empty path.
        /// </summary>
        public string ImagePath
        {
            get
            {
                string imagePath = string.Empty;
                switch (ConfigurationManager.AppSettings["DefaultLanguage"])
                {
                    case "en":
                        imagePath = "/LantaDex.ReportComponent;component/Images/oee-en.png";
                        break;
                    case "zh-CN":
                        imagePath = "/LantaDex.ReportComponent;component/Images/oee-cn.png";
                        break;
                    case "zh-CHT":
                        imagePath = "/LantaDex.ReportComponent;component/Images/oee-cht.png";
                        break;
                }

                return imagePath;
            }
        }
        /// <summary>
        /// Set from outside and handed to the history data window that ChoseVarCmd opens.
        /// </summary>
        public DiaViewMainControl control;

        #region 外部方法



        /// <summary>
        /// Copies a saved report into the wizard. Each plan row is wrapped in a new
        /// PlanItemViewModel rather than shared with the model.
        /// </summary>
        public void LoadModel(OeeReportModel oeeReportModel)
        {
            DeviceName = oeeReportModel.DeviceName;
            TotalPlanWorkTime = oeeReportModel.TotalPlanWorkTime;
            PlanList = new ObservableCollection<PlanItemViewModel>(oeeReportModel.PlanList.Select(x => new PlanItemViewModel(x)).ToList());
            UnPlanList = new ObservableCollection<PlanItemViewModel>(oeeReportModel.UnPlanList.Select(x => new PlanItemViewModel(x)).ToList()); ;
            ProuctionCycle = oeeReportModel.ProuctionCycle;
            QuantityOfNonconformingProducts = oeeReportModel.QuantityOfNonconformingProducts;
            QuantityOfQualifiedProduct = oeeReportModel.QuantityOfQualifiedProduct;
            DisplayTimeVibrationRate = oeeReportModel.DisplayTimeVibrationRate;
            DisplayYieldRate = oeeReportModel.DisplayYieldRate;
            DisplayPerformanceVibrationRate = oeeReportModel.DisplayPerformanceVibrationRate;
            DisplayAvargeOEE = oeeReportModel.DisplayAvargeOEE;

            // The four output names are written straight to their backing fields. This skips
            // CheckName, which would refuse a name that already exists as an item in the history
            // group. Each field is then validated explicitly, and no change notice is raised for
            // it.
            _timeVibrationRateName = oeeReportModel.TimeVibrationRateName;
            ValidateProperty("TimeVibrationRateName", Resource.Guide_Time_Vibration_Rate, _timeVibrationRateName);
            _performanceVibrationRateName = oeeReportModel.PerformanceVibrationRateName;
            ValidateProperty("PerformanceVibrationRateName", Resource.Guide_Performance_Vibration_Rate, _performanceVibrationRateName);
            _yieldRateName = oeeReportModel.YieldRateName;
            ValidateProperty("YieldRateName", Resource.Guide_Yield_Rate, _yieldRateName);
            _oeeName = oeeReportModel.OeeName;
            ValidateProperty("OeeName", "OEE", _oeeName);
        }

        #endregion
        #region 命令

        public ICommand PrevisCmd { get; set; }

        public ICommand NextCmd { get; set; }

        public ICommand CloseCmd { get; set; }

        public ICommand OKCmd { get; set; }

        public ICommand ChoseVarCmd { get; set; }

        private void NextCmd_Execute(object obj)
        {
            // The page advances first, and the check below sees the new page. So default names are
            // filled in only at the moment the second page appears, and only for names still
            // blank.
            PageNum += 1;

            if (SecondPageVisibility == Visibility.Visible)
            {
                //自动生成变量名
                if (string.IsNullOrWhiteSpace(TimeVibrationRateName))
                {
                    // Assigning through the setter means each generated name still has to pass
                    // CheckName before it is stored.
                    TimeVibrationRateName = GenName("TimeUtilization");
                }
                if (string.IsNullOrWhiteSpace(PerformanceVibrationRateName))
                {
                    PerformanceVibrationRateName = GenName("PerformanceUtilization");
                }
                if (string.IsNullOrWhiteSpace(YieldRateName))
                {
                    YieldRateName = GenName("PassedYield");
                }
                if (string.IsNullOrWhiteSpace(OeeName))
                {
                    OeeName = GenName("OEE");
                }
            }
        }

        /// <summary>
        /// Checks only the page that is showing. On page one, the device name and total time are
        /// required, and a plan or unplanned row needs a title and time only when its HasPlan box
        /// is ticked. On page two, the cycle, both counts and the OEE name are required, and each
        /// rate name is required only while its Display flag is on.
        /// </summary>
        private bool NextCmd_CanExute(object obj)
        {
            if (FirstPageVisibility == Visibility.Visible)
            {
                if (string.IsNullOrWhiteSpace(DeviceName))
                    return false;
                if (string.IsNullOrWhiteSpace(TotalPlanWorkTime))
                    return false;
                foreach (var item in PlanList)
                {
                    if (item.HasPlan)
                    {
                        if (string.IsNullOrWhiteSpace(item.PlanTitle))
                            return false;
                        if (string.IsNullOrWhiteSpace(item.PlanTime))
                            return false;
                    }
                }
                foreach (var item in UnPlanList)
                {
                    if (item.HasPlan)
                    {
                        if (string.IsNullOrWhiteSpace(item.PlanTitle))
                            return false;
                        if (string.IsNullOrWhiteSpace(item.PlanTime))
                            return false;
                    }
                }
            }

            if (SecondPageVisibility == Visibility.Visible)
            {
                if (string.IsNullOrWhiteSpace(ProuctionCycle))
                    return false;
                if (string.IsNullOrWhiteSpace(QuantityOfNonconformingProducts))
                    return false;
                if (string.IsNullOrWhiteSpace(QuantityOfQualifiedProduct))
                    return false;
                if (DisplayTimeVibrationRate && string.IsNullOrWhiteSpace(TimeVibrationRateName))
                    return false;
                if (DisplayYieldRate && string.IsNullOrWhiteSpace(YieldRateName))
                    return false;
                if (DisplayPerformanceVibrationRate && string.IsNullOrWhiteSpace(PerformanceVibrationRateName))
                    return false;
                if (string.IsNullOrWhiteSpace(OeeName))
                    return false;
            }

            if (ThirdPageVisibility == Visibility.Visible)
                return false;

            return true;
        }

        /// <summary>
        /// The command parameter must be the dialog window. DialogResult false tells the ShowDialog
        /// caller the wizard was cancelled.
        /// </summary>
        private void CloseCmd_Execute(object window)
        {
            (window as Window).DialogResult = false;
            (window as Window).Close();
        }

        /// <summary>
        /// DialogResult true tells the ShowDialog caller that the wizard's values were accepted.
        /// </summary>
        private void OKCmd_Execute(object window)
        {
            (window as Window).DialogResult = true;
            (window as Window).Close();
        }

        private void ChoseVarCmd_Execute(object textBox)
        {
            // The command parameter must be the TextBox to fill. The list gathers the total time
            // and each filled planned or unplanned time as the variables offered to the history
            // data window.
            var targetVarList = new List<String>();

            if (!string.IsNullOrEmpty(TotalPlanWorkTime))
            {
                var varName = HistoryFunctionEngine.GetInstance().GetField(TotalPlanWorkTime.Substring(1));
                targetVarList.Add(varName);
            }

            foreach (var item in PlanList)
            {
                if (!string.IsNullOrEmpty(item.PlanTime))
                {
                    var varName = HistoryFunctionEngine.GetInstance().GetField(item.PlanTime.Substring(1));
                    targetVarList.Add(item.PlanTime);
                }
            }

            foreach (var item in UnPlanList)
            {
                if (!string.IsNullOrEmpty(item.PlanTime))
                {
                    var varName = HistoryFunctionEngine.GetInstance().GetField(item.PlanTime.Substring(1));
                    targetVarList.Add(item.PlanTime);
                }
            }

            var historyDataSearch = new LantaDexHistoryDataWindow(control, targetVarList, true);

            // The text box is overwritten only when the history dialog returns true; cancelling
            // leaves it unchanged.
            if (historyDataSearch.ShowDialog() == true)
            {
                ((TextBox)textBox).Text = historyDataSearch.Expression;
            }
        }
        #endregion
        #region 私有方法

        private string GenName(string name)
        {
            // Builds a default output expression for the given base name inside the history group
            // named by the total planned time. The group root comes from the project's
            // HistGroupsStorage server applet.
            var project = ProjectManager.CreateInstance();
            SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroups hisGroups = null;
            if (project.CurrentProject.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                var applet = project.CurrentProject.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                if (applet != null)
                {
                    hisGroups = applet.RootGroup;
                }
            }

            // Substring(1) drops the expression's first character before the field is resolved. If
            // the field resolves to A.B.C, the group name is B.
            var targetName = HistoryFunctionEngine.GetInstance().GetField(TotalPlanWorkTime.Substring(1)).Split('.')[1];
            var targetModel = HistStorageGroupViewModel.GetInstance(hisGroups[targetName]);

            int i = 0;
            // Each retry appends the counter to the already-extended name. So if OEE and OEE1 both
            // exist, the next candidate is OEE12, then OEE123, until one is not an item of the
            // group.
            while (targetModel.ItemViewModels.ContainsKey(name))
            {
                i++;
                name = name + i.ToString();
            }

            // The result has the form #GetHisData("HistRecord.<group>.<name>,Value"), which is
            // also the form CheckName strips and parses.
            return string.Format("#GetHisData(\"HistRecord.{0}.{1},Value\")", targetName, name);
        }

        /// <summary>
        /// Accepts an empty name, so the field can be cleared. Any other name is accepted only if
        /// its record part is not already an item in the total planned
        /// time's history group and is a valid identifier. The name is expected in the expression
        /// form that GenName returns, with one leading character that is stripped.
        /// </summary>
        private bool CheckName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return true;
            // Drops the first character (the '#' in GenName's form), resolves the field, and keeps
            // only the last dot segment. That segment is the item name compared against the group.
            var nInfos = HistoryFunctionEngine.GetInstance().GetField(name.Substring(1)).Split('.');
            name = nInfos[nInfos.Length - 1];
            var project = ProjectManager.CreateInstance();
            SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroups hisGroups = null;
            if (project.CurrentProject.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                var applet = project.CurrentProject.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
                if (applet != null)
                {
                    hisGroups = applet.RootGroup;
                }
            }

            // Uses the same group lookup as GenName, from the total planned time, so both methods
            // test names against the same group.
            var targetName = HistoryFunctionEngine.GetInstance().GetField(TotalPlanWorkTime.Substring(1)).Split('.')[1];
            var targetModel = HistStorageGroupViewModel.GetInstance(hisGroups[targetName]);

            if (targetModel.ItemViewModels.ContainsKey(name))
            {
                return false;
            }

            return NameValidationHelper.IsValidIdentifierName(name);
        }
        #endregion
    }
}
