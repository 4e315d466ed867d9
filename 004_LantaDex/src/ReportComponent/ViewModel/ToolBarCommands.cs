/*
 * Toolbar view-model for the report control. It exposes print, template, export, query, paging and
 * SQL-config commands as settable ReportDelegateCommand slots, plus bindable flags, sizes, time
 * and selection state. The constructor fills the interval unit list with seconds, minutes, hours
 * and days, using GetResource to turn each resource key into display text. Setting
 * IsBaseTimePickerShow also sets IsCBTimeShow and IsSetTimeBtnShow to the opposite value.
 * IntervalRulerViewModel is the item type for both the unit list and the ruler list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;

using System.Windows;
using System.Xml.Serialization;
using LantaDex.ReportComponent.ViewModel;
using Xceed.Wpf.Toolkit;
using SCADA.RTDB.Model;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Resources;

namespace LantaDex.ReportComponent.ViewModel
{
#pragma warning disable SA1402 // File may only contain a single type
    /// <summary>
    /// ToolBar button命令管理对象
    /// </summary>
    public class ToolBarCommands : INotifyPropertyChanged
#pragma warning restore SA1402 // File may only contain a single type
    {

        /// <summary>
        /// Units are added in a fixed order, with Index 0 to 3 matching their position in
        /// IntervalUnitNames, and ResourceKey keeps the key alongside the resolved ShowText.
        /// GetResource runs here, so constructing this object needs Application.Current to exist.
        /// </summary>
        public ToolBarCommands()
        {
           _intervalUnitNames.Add(new IntervalRulerViewModel { ShowText = GetResource("IOC_BB_Seconds"), ResourceKey = "IOC_BB_Seconds", Index = 0 });
            _intervalUnitNames.Add(new IntervalRulerViewModel { ShowText = GetResource("IOC_BB_Minutes"), ResourceKey = "IOC_BB_Minutes", Index = 1 });
            _intervalUnitNames.Add(new IntervalRulerViewModel { ShowText = GetResource("IOC_BB_Hours"), ResourceKey = "IOC_BB_Hours", Index = 2 });
            _intervalUnitNames.Add(new IntervalRulerViewModel { ShowText = GetResource("IOC_BB_Days"), ResourceKey = "IOC_BB_Days", Index = 3 });
        }


        /// <summary>
        /// 打印
        /// </summary>
        public ReportDelegateCommand PrintCommand { get; set; }
        /// <summary>
        /// 保存模板
        /// </summary>
        public ReportDelegateCommand SaveTemplateCommand { get; set; }
        /// <summary>
        /// 打开模板
        /// </summary>
        public ReportDelegateCommand OpenTemplateCommand { get; set; }
        /// <summary>
        /// 导出
        /// </summary>
        public ReportDelegateCommand ExportCommand { get; set; }
        /// <summary>
        /// 查询
        /// </summary>
        public ReportDelegateCommand QueryCommand { get; set; }
        /// <summary>
        /// 第一页命令
        /// </summary>
        public ReportDelegateCommand FirstCommand { get; set; }
        /// <summary>
        /// 上一页命令
        /// </summary>
        public ReportDelegateCommand UpCommand { get; set; }
        /// <summary>
        /// 下一页命令
        /// </summary>
        public ReportDelegateCommand DownCommand { get; set; }
        /// <summary>
        /// 最后页命令
        /// </summary>
        public ReportDelegateCommand LastCommand { get; set; }
        /// <summary>
        /// SQL配置命令
        /// </summary>
        public ReportDelegateCommand SqlConfigCommand { get; set; }

        /// <summary>
        /// TimeSpan and Count are plain auto-properties, so changing them raises no PropertyChanged
        /// and bound controls are not told of updates.
        /// </summary>
        public TimeSpan TimeSpan { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// Unlike the item classes, these setters notify on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        private bool _isSetTimeBtnShow = true;
        /// <summary>
        /// 是否显示设置时间按钮
        /// </summary>
        public bool IsSetTimeBtnShow
        {
            get
            {
                return _isSetTimeBtnShow;
            }
            set
            {
                _isSetTimeBtnShow = value;
                this.OnPropertyChanged("IsSetTimeBtnShow");
            }
        }     

        private bool _isCBTimeShow = true;
        public bool IsCBTimeShow
        {
            get
            {
                return _isCBTimeShow;
            }
            set
            {
                _isCBTimeShow = value;
                this.OnPropertyChanged("IsCBTimeShow");
            }
        }  

        /// <summary>
        /// Starts false, while the other visibility flags start true.
        /// </summary>
        private bool _isShowIntervalUnits;
        public bool IsShowIntervalUnits
        {
            get
            {
                return _isShowIntervalUnits;
            }
            set
            {
                _isShowIntervalUnits = value;
                this.OnPropertyChanged("IsShowIntervalUnits");
            }
        }

        private int _selectedOrderIndex;
        public int SelectedOrderIndex
        {
            get { return _selectedOrderIndex; }
            set
            {
                _selectedOrderIndex = value;
                this.OnPropertyChanged("SelectedOrderIndex");
            }
        }

        private bool _orderComboxShow;
        /// <summary>
        /// 下钻combox显示
        /// </summary>
        public bool IsOrderComboxShow
        {
            get { return _orderComboxShow; }
            set
            {
                _orderComboxShow = value;
                this.OnPropertyChanged("IsOrderComboxShow");
            }
        }

        private bool _isBaseTimePickerShow;
        public bool IsBaseTimePickerShow
        {
            get { return _isBaseTimePickerShow; }
            set
            {
                _isBaseTimePickerShow = value;
                // IsCBTimeShow and IsSetTimeBtnShow become the inverse of this flag; for example,
                // true sets both to false. Each raises its own notification before this property's
                // notification.
                IsCBTimeShow = !_isBaseTimePickerShow;
                IsSetTimeBtnShow= !_isBaseTimePickerShow;
                this.OnPropertyChanged("IsBaseTimePickerShow");
            }
        }

        /// <summary>
        /// Readonly reference: callers can add or remove items through IntervalUnitNames, but the
        /// collection instance itself is fixed.
        /// </summary>
        private readonly ObservableCollection<IntervalRulerViewModel> _intervalUnitNames = new ObservableCollection<IntervalRulerViewModel>();

        /// <summary>
        /// Starts empty and is exposed without a setter, so items must be added to this instance.
        /// </summary>
        private readonly ObservableCollection<IntervalRulerViewModel> _rulerNames = new ObservableCollection<IntervalRulerViewModel>();
        public ObservableCollection<IntervalRulerViewModel> RulerNames
        {
            get { return _rulerNames; }
        }

        private bool _isShowRulers = true;
        public bool IsShowRulers
        {
            get
            {
                return _isShowRulers;
            }

            set
            {
                _isShowRulers = value;
                this.OnPropertyChanged("IsShowRulers");
            }
        }

        /// <summary>
        /// Defaults to the time the toolbar object is created.
        /// </summary>
        private DateTime _baseTime = DateTime.Now;
        public DateTime BaseTime
        {
            get
            {
                return _baseTime;
            }

            set
            {
                _baseTime = value;
                this.OnPropertyChanged("BaseTime");
            }
        }

        /// <summary>
        /// Starts at the Xceed LongDate format.
        /// </summary>
        private DateTimeFormat format = DateTimeFormat.LongDate;
        public DateTimeFormat Format
        {
            get
            {
                return format;
            }

            set
            {
                format = value;
                this.OnPropertyChanged("Format");
            }
        }
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _selectedRuleName = "";
        public string SelectedRuleName
        {
            get { return _selectedRuleName; }
            set
            {
                _selectedRuleName = value;
                this.OnPropertyChanged("SelectedRuleName");
            }
        }
        /// <summary>
        /// Icon height, toolbar height and font size default to 32, 32 and 12, and their setters
        /// accept any value.
        /// </summary>
        private int _icoHeight = 32;
        public int IcoHeight
        {
            get { return _icoHeight; }
            set
            {
                _icoHeight = value;
                this.OnPropertyChanged("IcoHeight");
            }
        }

        private int _toolbarHeight = 32;
        public int ToolbarHeight
        {
            get { return _toolbarHeight; }
            set
            {
                _toolbarHeight = value;
                this.OnPropertyChanged("ToolbarHeight");
            }
        }

        private int _textFontSize = 12;
        public int TextFontSize
        {
            get { return _textFontSize; }
            set
            {
                _textFontSize = value;
                this.OnPropertyChanged("TextFontSize");
            }
        }
        /// <summary>
        /// This XmlIgnore applies to IntervalUnitNames below, keeping the unit list out of XML
        /// serialization; the blank line does not detach it.
        /// </summary>
        [XmlIgnore]

        public ObservableCollection<IntervalRulerViewModel> IntervalUnitNames
        {
            get { return _intervalUnitNames; }
        }


        private int _selectedUnitIndex;

        public int SelectedUnitIndex
        {
            get { return _selectedUnitIndex; }
            set
            {
                _selectedUnitIndex = value;
                this.OnPropertyChanged("SelectedUnitIndex");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Looks first in the application's resource dictionary, whose entries take precedence, and
        /// falls back to the Resource class's ResourceManager. Application.Current must be
        /// non-null, and a key missing from both yields null from ResourceManager.GetString.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }
            else
            {
                return Resource.ResourceManager.GetString(keyName);
            }
        }
    }
    /// <summary>
    /// Item type for IntervalUnitNames and RulerNames: display text, its resource key, a visibility
    /// flag, a position and a millisecond total.
    /// </summary>
    public class IntervalRulerViewModel : INotifyPropertyChanged
    {
        private string _showText;

        public string ShowText
        {
            get { return _showText; }
            set { _showText = value;this.OnPropertyChanged("ShowText"); }
        }

        private string _resourceKey;
        public string ResourceKey
        {
            get { return _resourceKey; }
            set { _resourceKey = value; this.OnPropertyChanged("ResourceKey"); }
        }
        /// <summary>
        /// Items start visible.
        /// </summary>
        private bool _isVisiable = true;
        public bool IsVisiable
        {
            get { return _isVisiable; }
            set { _isVisiable = value; this.OnPropertyChanged("IsVisiable"); }
        }

        /// <summary>
        /// Index and TotalMillonSecond are auto-properties without notification; TotalMillonSecond
        /// stays 0 unless a caller sets it.
        /// </summary>
        public int Index { get; set; }
        public double TotalMillonSecond { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
