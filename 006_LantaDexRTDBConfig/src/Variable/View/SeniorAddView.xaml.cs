/*
 * A WPF dialog that adds one variable, or modifies an existing one, together with its optional
 * I/O, alarm, history and operation-variable relations, all held by the SeniorAddViewModel handed
 * to the constructor. The constructor points each section's DataContext at the matching
 * sub-view-model, and Init sets which panels and tabs show for the variable type. Alarm check
 * boxes and radio buttons are not read back from bindings: ConfimAnalogAlarm and
 * ConfimDigitalAlarm fold them into AlarmType bit flags and a comma-joined Configure string before
 * an alarm relation is switched or the dialog is confirmed. OK runs ConfirmSetting, which adds
 * through SeniorAdd (a batch add runs on a worker thread behind a progress dialog) or modifies
 * through SeniorModify, and always closes the window. _confirmed decides whether closing calls
 * Cancel.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Alarm;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel;
using Xceed.Wpf.Toolkit;
using SCADA.RTDB.Model.Alarm;
using UserControl = System.Windows.Controls.UserControl;

namespace LantaDex.RTDB.Config.Variable.View
{
  /// <summary>
  /// Interaction logic for SeniorAddView.xaml
  /// </summary>
  public partial class SeniorAddView : Window
  {
    #region 命令绑定

    /// <summary>
    /// Static routed commands, so one instance serves every window of this type; the
    /// Excute/CanExcute handler pairs further down have the matching executed and can-execute
    /// signatures.
    /// </summary>
    public static RoutedUICommand AddConditionAlarmCommand = new RoutedUICommand();
    public static RoutedUICommand DeleteConditionAlarmCommand = new RoutedUICommand();
    /// <summary>
    /// The handler with this name focuses the OK button on the first execution and confirms on the
    /// next one, using _isFocusOkButton.
    /// </summary>
    public static RoutedUICommand SetOkButtonFoucsCommand = new RoutedUICommand();
    #endregion

    #region 私有变量

    /// <summary>
    /// Progress dialog for a batch add. SeniorAdd creates it, ReportProgress updates it through the
    /// Dispatcher, and CloseBusyIndicator closes it and sets the field back to null.
    /// </summary>
    private AsyncLoadData _asyncLoadData;
    private string _lastException;
    /// <summary>
    /// Supplied by the caller. Every section of the window binds to this object or to one of its
    /// sub-view-models, and every handler reads or writes through it.
    /// </summary>
    private readonly SeniorAddViewModel _seniorAddViewModel;
    /// <summary>
    /// Kept current by the OK button's GotFocus and LostFocus handlers. ExcuteSetOkButtonFoucs
    /// reads it to choose between moving focus and confirming.
    /// </summary>
    private bool _isFocusOkButton;
    /// <summary>
    /// Set just before ConfirmSetting runs. ConfirmSetting always calls Close, so
    /// SeniorAddView_OnClosed needs this flag to tell a confirmed close from a cancelled one.
    /// </summary>
    private bool _confirmed;

    #endregion
    #region 构造函数
    /// <summary>
    /// Every DataContext is assigned before Init runs, so the refresh and alarm-init steps work
    /// against controls that are already bound to the current sub-view-models.
    /// </summary>
    public SeniorAddView(SeniorAddViewModel seniorAddViewModel)
    {
      // Creates the named controls that every later line of the constructor uses.
      InitializeComponent();
      _seniorAddViewModel = seniorAddViewModel;
      DataContext = _seniorAddViewModel;
      // The variable sections bind to VariableViewModel rather than to the window's DataContext,
      // so their bindings resolve against the variable itself.
      VariableContentsGroupBox.DataContext = _seniorAddViewModel.VariableViewModel;
      VariableBaseGrid.DataContext = _seniorAddViewModel.VariableViewModel;
      SetAlarmBinding();
      HistoryVariableRecordItemComboBox.DataContext = _seniorAddViewModel.HistoryVariableViewModel;
      HistoryVariableIntervalTextBox.DataContext = _seniorAddViewModel.HistoryVariableViewModel;
      HistoryVariableDeadBandTextBox.DataContext = _seniorAddViewModel.HistoryVariableViewModel;
      HistoryVariableDescriptionTextBox.DataContext = _seniorAddViewModel.HistoryVariableViewModel;
      // These two hold a reference to the current I/O info object. When the user picks another I/O
      // relation, SetDataContext has to assign them again.
      IoGrid.DataContext = _seniorAddViewModel.CurrentIoInfo;
      DataConvertGroupBox.DataContext = _seniorAddViewModel.CurrentIoInfo;
      IoRelationComboBox.DataContext = _seniorAddViewModel;
      Init();
    }
    #endregion
    #region 初始化
    /// <summary>
    /// The view is refreshed first, then history, alarms and I/O defaults. In modify mode the title
    /// changes, the status group is hidden and the name box is disabled. The name is the key used
    /// in VariableViewModels and the last segment of the variable path built in SeniorAdd.
    /// </summary>
    private void Init()
    {
      RefreshView();
      RefreshHistoryVariableView();
      AlarmInit();
      IoInit();
      if (_seniorAddViewModel.IsModify)
      {
        Title = Resource.SeniorModify;
        StatusGroupBox.Visibility = Visibility.Collapsed;
        VariableNameTextBox.IsEnabled = false;
        // In modify mode the current relation counts decide at once whether batch add can be
        // enabled.
        CheckIsBatchAdd();
      }
      // Requests initial focus for OK. If the focus takes effect, OkButton_OnGotFocus sets
      // _isFocusOkButton, and the set-focus command then confirms straight away.
      OkButton.Focus();
    }

    /// <summary>
    /// Sets collection defaults. With an I/O device command, only a MaxCollectionValue of 0 is
    /// replaced by 1000. Without one, MaxCollectionValue and DisplayTime are both forced to 1000,
    /// even if they were already set.
    /// </summary>
    private void IoInit()
    {
      if (_seniorAddViewModel.IoDevCommand != null)
      {
        if (_seniorAddViewModel.CurrentIoInfo.MaxCollectionValue == 0)
        {
          _seniorAddViewModel.CurrentIoInfo.MaxCollectionValue = 1000;
        }
      }
      else
      {
        _seniorAddViewModel.CurrentIoInfo.MaxCollectionValue = 1000;
        _seniorAddViewModel.CurrentIoInfo.DisplayTime = 1000;
      }
    }
    /// <summary>
    /// InitCheckBox loads the flags into the check boxes, and then Checkdead and CheckDeadE may
    /// disable and uncheck the dead-band boxes. The up-down controls are enabled last, so their
    /// state follows the dead-band boxes after those two checks have run.
    /// </summary>
    private void AlarmInit()
    {
      InitCheckBox();
      Checkdead();
      CheckDeadE();
      if (DeadCheckBox.IsChecked == true)
        DeadUpDown.IsEnabled = true;
      else
      {
        DeadUpDown.IsEnabled = false;
      }
      if (DeadECheckBox.IsChecked == true)
        DeadEUpDown.IsEnabled = true;
      else
      {
        DeadEUpDown.IsEnabled = false;
      }
    }

    /// <summary>
    /// Must run again whenever CurrentAlarmInfoViewModel is replaced. The tabs hold the old object
    /// reference, not a path to the property, so they would otherwise keep showing the previous
    /// alarm relation.
    /// </summary>
    private void SetAlarmBinding()
    {
      AlarmGroupTabItem.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel;
      CommonAlarmTabItem.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel;
      FixValueAlarmTabItem.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel;
      DigitalAlarmTabItem.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel;
      DeadUpDown.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel;
      DeadEUpDown.DataContext = _seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel;
    }
    #endregion

    #region 报警添加
    /// <summary>
    /// A new tree item that is not a SeniorAddNode is passed on as null.
    /// </summary>
    private void AlarmGroupTreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      var node = e.NewValue as SeniorAddNode;
      _seniorAddViewModel.RefreshAlarmGroupSelecetd(node);
    }
    /// <summary>
    /// An empty combo selects the first level. Otherwise it selects the position of the
    /// AlarmLevelDictionary entry whose value equals AlarmDisplayLevel. For example, a match on the
    /// third entry gives index 2, and no match gives 0. This only lines up if the combo's items
    /// follow the dictionary's enumeration order.
    /// </summary>
    private void AlarmLevelComboBox_OnLoaded(object sender, RoutedEventArgs e)
    {
      var cbb = sender as ComboBox;
      if (cbb != null)
      {
        if (string.IsNullOrEmpty(cbb.Text))
          cbb.SelectedIndex = 0;
        else
        {
          // The lambda runs at once and counts entries until it finds the matching value.
          cbb.SelectedIndex = new Func<int>(() =>
          {
            var i = 0;
            foreach (var keyValuePair in AlarmLevel.AlarmLevelDictionary)
            {
              if (keyValuePair.Value == _seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmDisplayLevel)
                return i;
              i++;
            }
            return 0;
          }).Invoke();
        }
      }
    }

    /// <summary>
    /// Rebuilds the analog alarm from the check boxes. Each checked box ORs in its flag; for
    /// example, Low and High checked gives AlarmType = Low | High. Configure is then rebuilt as the
    /// content strings of the checked boxes in this order: LowLow, Low, High, HighHigh,
    /// UpperDeviation, LowerDeviation, RateOfChange. The V, Deviation and VE boxes add flags only.
    /// Callers push the result on with CloneToAlarmViewModel.
    /// </summary>
    private void ConfimAnalogAlarm()
    {
      // Starting from 0 means the flags come only from the current check boxes, so a flag left
      // over from an earlier call cannot survive.
      _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = 0;
      if (DidiCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.LowLow;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~(int)AlarmTypeFlags.LowLow);

      if (DiCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.Low;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.Low);

      if (GaoCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.High;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.High);

      if (GaogaoCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.HighHigh;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.HighHigh);

      if (XiaopianchaCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.LowerDeviation;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.LowerDeviation);

      if (DapianchaCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.UpperDeviation;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.UpperDeviation);

      // DeadCheckBox maps to the V flag, YuexiaohuopianchaCheckBox to Deviation, and DeadECheckBox
      // to VE.
      if (DeadCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.V;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.V);

      if (YuexiaohuopianchaCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.Deviation;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.Deviation);

      if (DeadECheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.VE;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.VE);

      if (BianhualvCheckBox.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.RateOfChange;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & (~ (int)AlarmTypeFlags.RateOfChange);
      // Cleared so the string is rebuilt on every call rather than appended to the previous
      // result.
      _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = null;
      // The first checked item starts the string and later ones append ",content". For example,
      // Low and High checked gives LowContent + "," + HighContent. If an earlier content string is
      // empty, the next checked item replaces it rather than appending.
      if (DidiCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      { 
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowLowContent;
      }
      else if (DidiCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowLowContent;
      }
      
      if (DiCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowContent;
      }
      else if (DiCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowContent;
      }

      if (GaoCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.HighContent;
      }
      else if (GaoCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.HighContent;
      }

      if (GaogaoCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.HighHighContent;
      }
      else if (GaogaoCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.HighHighContent;
      }

      // Upper deviation comes before lower deviation here, unlike the order in which the flags are
      // set above.
      if (DapianchaCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.UpperDeviationContent;
      }
      else if (DapianchaCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.UpperDeviationContent;
      }

      if (XiaopianchaCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowerDeviationContent;
      }
      else if (XiaopianchaCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.LowerDeviationContent;
      }

      if (BianhualvCheckBox.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure))
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.RateOfChangeContent;
      }
      else if (BianhualvCheckBox.IsChecked == true)
      {
        _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.RateOfChangeContent;
      }
    }

    /// <summary>
    /// The digital counterpart of ConfimAnalogAlarm: radio buttons give OffToOn, OnToOff and Change
    /// flags and the Configure string. Unlike the analog path, it pushes the result to the alarm
    /// view model itself at the end.
    /// </summary>
    private void ConfimDigitalAlarm()
    {
      _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = 0;
      if (KaiRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.OffToOn;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType & (~(int)AlarmTypeFlags.OffToOn);

      if (GuanRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.OnToOff;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType & (~(int)AlarmTypeFlags.OnToOff);

      if (BianWeiRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType | (int)AlarmTypeFlags.Change;
      else
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.AlarmType & (~(int)AlarmTypeFlags.Change);
      _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = null;

      if (KaiRadioButton.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure))
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OnAlarmContent;
      else if (KaiRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OnAlarmContent;

      if (GuanRadioButton.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure))
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OffAlarmContent;
      else if (GuanRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OffAlarmContent;

      // Change contributes two entries, OnToOff content followed by OffToOn content. For example,
      // with only BianWei checked, Configure is "OnToOffContent,OffToOnContent".
      if (BianWeiRadioButton.IsChecked == true && string.IsNullOrEmpty(_seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure))
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OnToOffAlarmContent + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OffToOnAlarmContent;
      else if (BianWeiRadioButton.IsChecked == true)
        _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure = _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.Configure + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OnToOffAlarmContent + "," + _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.OffToOnAlarmContent;
      // Callers of ConfimDigitalAlarm therefore do not clone again, whereas the analog callers
      // call CloneToAlarmViewModel themselves.
      _seniorAddViewModel.CurrentAlarmInfoViewModel.DigitalVariableAlarmConfigureViewModel.CloneToAlarmViewModel();
    }

    /// <summary>
    /// Opens the group dialog as a modal window owned by the application's main window, not by this
    /// dialog. After it closes, a selected alarm group node, if there is one, is pushed back
    /// through RefreshAlarmGroupSelecetd.
    /// </summary>
    private void CreateNewAlarmGroupButton_OnClick(object sender, RoutedEventArgs e)
    {
      var addGroups = new AddGroups(_seniorAddViewModel.RootAlarmCollection, _seniorAddViewModel.AlarmGroup, new AddGroupsViewModel(),_seniorAddViewModel) { Owner = Application.Current.MainWindow };
      addGroups.ShowDialog();
      if (_seniorAddViewModel.SelectedAlarmGroupNode != null)
      {
        _seniorAddViewModel.RefreshAlarmGroupSelecetd(_seniorAddViewModel.SelectedAlarmGroupNode);
      }

    }
    /// <summary>
    /// Adding a relation can bring the count above 1, which turns batch add off in CheckIsBatchAdd.
    /// </summary>
    private void CreateAlarmRelationButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.AddAlarmRelation();
      CheckIsBatchAdd();
    }
    
    /// <summary>
    /// Deleting a relation can bring the count back to 1 or fewer, so batch add may be enabled
    /// again.
    /// </summary>
    private void DeleteAlarmRelationButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.DeleteAlarmRelation();
      CheckIsBatchAdd();
    }
    /// <summary>
    /// Switching alarm relations. The check boxes hold state that is not bound, so it is first
    /// committed into the outgoing CurrentAlarmInfoViewModel. The new relation is then looked up by
    /// the selected item's ToString, bound, and loaded into the controls. For text variables
    /// neither case matches, and nothing is committed.
    /// </summary>
    private void AlarmRelationComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0 && _seniorAddViewModel.AlarmInfoViewModels.ContainsKey(e.AddedItems[0].ToString()))
      {
        switch (_seniorAddViewModel.VariableViewModel.VariableType)
        {
          case "AnalogVariable":
            ConfimAnalogAlarm();
            _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.CloneToAlarmViewModel();
            break;
          case "DigitalVariable":
            ConfimDigitalAlarm();
            break;
        }
        // The swap has to come after the commit above; otherwise the old relation's checkbox state
        // would be written into the new one.
        _seniorAddViewModel.CurrentAlarmInfoViewModel = _seniorAddViewModel.AlarmInfoViewModels[e.AddedItems[0].ToString()];
        SetAlarmBinding();
        AlarmInit();
        // Digital radio buttons are reloaded from AlarmViewModel.AlarmFlag, whereas InitCheckBox
        // reads the analog boxes from AnalogVariableAlarmConfigureViewModel.AlarmType.
        if (_seniorAddViewModel.VariableViewModel.VariableType == "DigitalVariable")
        {
          KaiRadioButton.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn));
          GuanRadioButton.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OnToOff));
          BianWeiRadioButton.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Change));
        }
      }

    }

    /// <summary>
    /// Each box is checked when its bit is set, because Convert.ToBoolean treats any nonzero int as
    /// true. For example, AlarmType = Low | High checks Di and Gao and clears all the others.
    /// </summary>
    private void InitCheckBox()
    {
      DidiCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.LowLow));
      DiCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.Low));
      GaoCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.High));
      GaogaoCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.HighHigh));
      XiaopianchaCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.LowerDeviation));
      DapianchaCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.UpperDeviation));
      BianhualvCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.RateOfChange));
      DeadCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.V));
      YuexiaohuopianchaCheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.Deviation));
      DeadECheckBox.IsChecked = Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.VE));
    }
    /// <summary>
    /// While an input method editor is on, it is switched off, and for that key press only digit
    /// keys (top row or numpad) get through. The E key is always swallowed.
    /// </summary>
    private void UpDown_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if ((InputMethod.Current != null) && (InputMethod.Current.ImeState == InputMethodState.On))
      {
        InputMethod.Current.ImeState = InputMethodState.Off;
        if ((e.Key <= Key.D9 && e.Key >= Key.D0)
            || (e.Key <= Key.NumPad9 && e.Key >= Key.NumPad0))
        {
          e.Handled = false;
        }
        else
        {
          e.Handled = true;
        }
      }
      // Stops the letter E from reaching the control whatever the input method state, so an
      // exponent such as 1E5 cannot be typed.
      if (e.Key == Key.E) e.Handled = true;
    }

    /// <summary>
    /// Each of the four limit check boxes routes its clicks to Checkdead.
    /// </summary>
    private void DidiCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
       Checkdead();
    }

    private void DiCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      Checkdead();
    }

    /// <summary>
    /// The V dead-band box is available only while LowLow, Low, High or HighHigh is checked.
    /// Otherwise it is disabled and unchecked, and its up-down is disabled. The Deviation box
    /// follows whether either dead-band box is enabled, and loses its check when both are disabled.
    /// </summary>
    private void Checkdead()
    {
      if (DidiCheckBox.IsChecked == true || DiCheckBox.IsChecked == true || GaoCheckBox.IsChecked == true ||
          GaogaoCheckBox.IsChecked == true)
        DeadCheckBox.IsEnabled = true;
      else
      {
        DeadCheckBox.IsEnabled = false;
        DeadUpDown.IsEnabled = false;
        DeadCheckBox.IsChecked = false;
      }
      // Tests IsEnabled, not IsChecked, so Deviation stays usable even when neither dead-band box
      // is ticked. CheckDeadE repeats this tail, so the result is the same whichever check ran
      // last.
      if (DeadCheckBox.IsEnabled || DeadECheckBox.IsEnabled)
      {
        YuexiaohuopianchaCheckBox.IsEnabled = true;
      }
      else
      {
        YuexiaohuopianchaCheckBox.IsChecked = false;
        YuexiaohuopianchaCheckBox.IsEnabled = false;
      }
    }
    private void GaoCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      Checkdead();
    }

    private void GaogaoCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      Checkdead();
    }
    /// <summary>
    /// The deviation counterpart of Checkdead: the VE dead-band box depends on UpperDeviation or
    /// LowerDeviation being checked.
    /// </summary>
    private void CheckDeadE()
    {
      if (DapianchaCheckBox.IsChecked == true || XiaopianchaCheckBox.IsChecked == true)
        DeadECheckBox.IsEnabled = true;
      else
      {
        DeadECheckBox.IsEnabled = false;
        DeadEUpDown.IsEnabled = false;
        DeadECheckBox.IsChecked = false;
      }
      if (DeadCheckBox.IsEnabled || DeadECheckBox.IsEnabled)
      {
        YuexiaohuopianchaCheckBox.IsEnabled = true;
      }
      else
      {
        YuexiaohuopianchaCheckBox.IsChecked = false;
        YuexiaohuopianchaCheckBox.IsEnabled = false;
      }
    }
    private void DapianchaCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      CheckDeadE();
    }

    private void XiaopianchaCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      CheckDeadE();
    }

    /// <summary>
    /// The up-down is enabled exactly while its check box is ticked; an indeterminate state counts
    /// as not ticked.
    /// </summary>
    private void DeadCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      DeadUpDown.IsEnabled = DeadCheckBox.IsChecked == true;
    }
    /// <summary>
    /// Same rule for the VE dead-band up-down.
    /// </summary>
    private void DeadECheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      DeadEUpDown.IsEnabled = DeadECheckBox.IsChecked == true;
    }
    /// <summary>
    /// Row headers number rows from 1, so the row at index 0 shows 1.
    /// </summary>
    private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
    {
      e.Row.Header = e.Row.GetIndex() + 1;
    }

    /// <summary>
    /// Sorting is handed to the shared DataGridCustomStyles routine for the condition-alarm grid.
    /// </summary>
    private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
    {
      DataGridCustomStyles.Sorting(ConditionAlarmDataGrid, e);
    }
    /// <summary>
    /// CommitEdit first pushes any pending cell edit into its item before AddAlarm changes the
    /// collection. The new row is then selected and focused.
    /// </summary>
    private void ExcuteAddAlarmCondition(object sender, ExecutedRoutedEventArgs e)
    {
      ConditionAlarmDataGrid.CommitEdit();
      var conditionAlarmViewModel = _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.AddAlarm();
      ConditionAlarmDataGrid.SelectedItem = conditionAlarmViewModel;
      ConditionAlarmDataGrid.Focus();
    }

    private void CanExcuteAddAlarmCondition(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    /// <summary>
    /// Ignored while the left mouse button is held. The row to select afterwards is the index of
    /// the last selected item minus the count plus 1. For example, rows 2, 3 and 4 with row 4
    /// selected last give 4 - 3 + 1 = 2, the row that slides into the gap. This arithmetic matches
    /// a contiguous block whose last-selected item is the bottom row.
    /// </summary>
    private void ExcuteDeleteAlarmCondition(object sender, ExecutedRoutedEventArgs e)
    {
      if (Mouse.LeftButton == MouseButtonState.Pressed)
        return;
      var list = ConditionAlarmDataGrid.SelectedItems;
      if (list.Count <= 0)
        return;
      ConditionAlarmDataGrid.CommitEdit();
      var index = ConditionAlarmDataGrid.Items.IndexOf(list[list.Count - 1]);
      index = index - list.Count + 1;
      _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.DeleteConditionAlarm(list);
      // Clamped to the last row. An empty grid gives -1, which clears the selection below.
      index = index >= ConditionAlarmDataGrid.Items.Count ? ConditionAlarmDataGrid.Items.Count - 1 : index;
      ConditionAlarmDataGrid.SelectedItem = index >= 0 ? ConditionAlarmDataGrid.Items[index] : null;
      ConditionAlarmDataGrid.Focus();
    }

    /// <summary>
    /// Deleting requires a selection. If the grid does not exist yet, the command is reported as
    /// executable.
    /// </summary>
    private void CanExcuteDeleteAlarmCondition(object sender, CanExecuteRoutedEventArgs e)
    {
      var canDelete = true;
      if (ConditionAlarmDataGrid != null &&
          ConditionAlarmDataGrid.SelectedItems.Count <= 0)
      {
        canDelete = false;
      }
      e.CanExecute = canDelete;
    }
    #endregion

    #region IO添加
    /// <summary>
    /// Rebinds the I/O panels after CurrentIoInfo has been replaced, because they hold the old
    /// object reference.
    /// </summary>
    private void SetDataContext()
    {
      IoGrid.DataContext = _seniorAddViewModel.CurrentIoInfo;
      DataConvertGroupBox.DataContext = _seniorAddViewModel.CurrentIoInfo;
    }
    /// <summary>
    /// The address, device and relation buttons delegate to the view model. Only adding or removing
    /// a relation also rechecks batch add.
    /// </summary>
    private void ModifyAddressButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.ModifyAddress();
    }

    private void CreateDeviceButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.CreateDevice();
    }

    private void SetDeviceButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.SetDevice();
    }

    /// <summary>
    /// A second I/O relation disables batch add.
    /// </summary>
    private void CreateAddressButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.AddIoRelation();
      CheckIsBatchAdd();
    }
    private void DeleteAddressButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.RemoveIoRelation();
      CheckIsBatchAdd();
    }

    /// <summary>
    /// Switches to the I/O relation keyed by the selected item's ToString. The panels are rebound
    /// even when the key is not found.
    /// </summary>
    private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0 && _seniorAddViewModel.IoInfoViewModels.ContainsKey(e.AddedItems[0].ToString()))
      {
        _seniorAddViewModel.CurrentIoInfo = _seniorAddViewModel.IoInfoViewModels[e.AddedItems[0].ToString()];
      }
      SetDataContext();
    }
    #endregion

    #region 历史记录
    /// <summary>
    /// When the history view model has no record mode yet, the first item is selected and the
    /// visibility refreshed.
    /// </summary>
    private void Combobox_OnLoaded(object sender, RoutedEventArgs e)
    {
      var cbb = sender as ComboBox;
      if (cbb != null && _seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem == null)
      {
        cbb.SelectedIndex = 0;
        RefreshHistoryVariableView();
      }
    }

    /// <summary>
    /// The refresh runs when the drop-down closes, not on every change of selection.
    /// </summary>
    private void HistoryVariableRecordItemComboBox_OnDropDownClosed(object sender, EventArgs e)
    {
      RefreshHistoryVariableView();
    }

    /// <summary>
    /// Shows and defaults the history fields by variable type and record mode. Analog: Changed
    /// shows the dead band (default 0), Periodicity shows the interval (default 1), and any other
    /// mode hides both. Digital never shows the dead band. Text shows neither field. Hidden fields
    /// are set to null, except the text Periodicity interval. Other types change nothing.
    /// </summary>
    private void RefreshHistoryVariableView()
    {
      switch (_seniorAddViewModel.VariableViewModel.VariableType)
      {
        case "AnalogVariable":
          // Analog is the only type that leaves the switch; it falls through to the shared logic
          // below.
          break;
        case "DigitalVariable":
          if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
              VariableRecordItemStorageMode.VariableRecordItemStorageModes["Changed"])
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
          }
          else if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
              VariableRecordItemStorageMode.VariableRecordItemStorageModes["Periodicity"])
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            HistoryVariableIntervalTextBox.Visibility = Visibility.Visible;
            if (_seniorAddViewModel.HistoryVariableViewModel.IntervalTime == null)
            {
              _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = 1;
            }
          }
          else
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
          }
          return;
        case "TextVariable":
          if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
              VariableRecordItemStorageMode.VariableRecordItemStorageModes["Changed"])
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
          }
          else if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
              VariableRecordItemStorageMode.VariableRecordItemStorageModes["Periodicity"])
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            // For text variables the interval box stays hidden, yet IntervalTime is still
            // defaulted to 1 and kept.
            HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
            if (_seniorAddViewModel.HistoryVariableViewModel.IntervalTime == null)
            {
              _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = 1;
            }
          }
          else
          {
            HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
            HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
            _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
          }
          return;
        default:
          return;
      }
     

      // Reached only for analog variables, the only type here whose dead band can be shown.
      if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
          VariableRecordItemStorageMode.VariableRecordItemStorageModes["Changed"])
      {
        HistoryVariableDeadBandTextBox.Visibility = Visibility.Visible;
        if (_seniorAddViewModel.HistoryVariableViewModel.DeadBand == null)
        {
          _seniorAddViewModel.HistoryVariableViewModel.DeadBand = 0;
        }
        HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
        _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
      }
      else if (_seniorAddViewModel.HistoryVariableViewModel.DisplayRecordItem ==
          VariableRecordItemStorageMode.VariableRecordItemStorageModes["Periodicity"])
      {
        HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
        _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
        HistoryVariableIntervalTextBox.Visibility = Visibility.Visible;
        if (_seniorAddViewModel.HistoryVariableViewModel.IntervalTime == null)
        {
          _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = 1;
        }
      }
      else
      {
        HistoryVariableDeadBandTextBox.Visibility = Visibility.Collapsed;
        _seniorAddViewModel.HistoryVariableViewModel.DeadBand = null;
        HistoryVariableIntervalTextBox.Visibility = Visibility.Collapsed;
        _seniorAddViewModel.HistoryVariableViewModel.IntervalTime = null;
      }
    }
    #endregion

    #region 操作量
    /// <summary>
    /// Same flow as the alarm group tree: a non-SeniorAddNode item is passed on as null.
    /// </summary>
    private void OperationVariableGroupTreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      var node = e.NewValue as SeniorAddNode;
      _seniorAddViewModel.RefreshOperationVariableGroupSelecetd(node);
    }

    /// <summary>
    /// Same pattern as CreateNewAlarmGroupButton_OnClick, applied to operation-variable groups.
    /// </summary>
    private void CreateOperationGroupButton_OnClick(object sender, RoutedEventArgs e)
    {
      var addGroups = new AddGroups(_seniorAddViewModel.RootOperateVariableGroupCollection,_seniorAddViewModel.OperationGroup, new AddGroupsViewModel(), _seniorAddViewModel) { Owner = Application.Current.MainWindow };
      addGroups.ShowDialog();
      if (_seniorAddViewModel.SelectedOperationGroupNode != null)
      {
        _seniorAddViewModel.RefreshOperationVariableGroupSelecetd(_seniorAddViewModel.SelectedOperationGroupNode);
      }
    }
    #endregion
    /// <summary>
    /// Shows the panels and alarm tabs for the variable type. Digital also loads the initial-value
    /// and alarm radio buttons. If the alarm tab is selected, its group sub-tab is selected. For
    /// text variables the alarm tab is hidden, and if it was selected, the I/O tab is selected
    /// instead. An unknown type changes nothing.
    /// </summary>
    private void RefreshView()
    {
      switch (_seniorAddViewModel.VariableViewModel.VariableType)
      {
        case "AnalogVariable":
          AnalogGrid.Visibility = Visibility.Visible;
          DigitalGrid.Visibility = Visibility.Collapsed;
          StringGrid.Visibility = Visibility.Collapsed;
          CommonAlarmTabItem.Visibility = Visibility.Visible;
          FixValueAlarmTabItem.Visibility = Visibility.Visible;
          DigitalAlarmTabItem.Visibility = Visibility.Collapsed;
          AlarmTabItem.Visibility = Visibility.Visible;
          DataConvertGroupBox.IsEnabled = true;
          if (AlarmTabItem.IsSelected)
          {
            AlarmGroupTabItem.IsSelected = true;
          }
          break;
        case "DigitalVariable":
          AnalogGrid.Visibility = Visibility.Collapsed;
          DigitalGrid.Visibility = Visibility.Visible;
          StringGrid.Visibility = Visibility.Collapsed;
          CommonAlarmTabItem.Visibility = Visibility.Collapsed;
          FixValueAlarmTabItem.Visibility = Visibility.Collapsed;
          DigitalAlarmTabItem.Visibility = Visibility.Visible;
          AlarmTabItem.Visibility = Visibility.Visible;
          DataConvertGroupBox.IsEnabled = false;
          // Only "false", in any letter case, selects False; every other value, including "0",
          // selects True.
          if (_seniorAddViewModel.VariableViewModel.InitValue.ToLower() == "false")
            DigitalFalseRadioButton.IsChecked = true;
          else
          {
            DigitalTrueRadioButton.IsChecked = true;
          }

          // These lines only set radio buttons on, never off, so a flag that is clear leaves its
          // button as it was.
          if (Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn)))
            KaiRadioButton.IsChecked = true;
          if (Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OnToOff)))
            GuanRadioButton.IsChecked = true;
          if (Convert.ToBoolean(_seniorAddViewModel.CurrentAlarmInfoViewModel.AlarmViewModel.AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Change)))
            BianWeiRadioButton.IsChecked = true;
          if (AlarmTabItem.IsSelected)
          {
            AlarmGroupTabItem.IsSelected = true;
          }
          break;
        case "TextVariable":
          AnalogGrid.Visibility = Visibility.Collapsed;
          DigitalGrid.Visibility = Visibility.Collapsed;
          StringGrid.Visibility = Visibility.Visible;
          AlarmTabItem.Visibility = Visibility.Collapsed;
          DataConvertGroupBox.IsEnabled = false;
          // The alarm tab has just been hidden; moving the selection keeps a hidden tab from
          // staying selected.
          if (AlarmTabItem.IsSelected)
          {
            IoTabItem.IsSelected = true;
          }
          break;
      }
    }

    /// <summary>
    /// A combo box that loads with no text gets its first item, and the view is refreshed for it.
    /// </summary>
    private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
    {
      if ((sender is ComboBox) && string.IsNullOrEmpty((sender as ComboBox).Text))
      {
        (sender as ComboBox).SelectedIndex = 0;
        RefreshView();
      }
    }

    /// <summary>
    /// Checked events are ignored unless the variable is digital. The initial value is stored as
    /// the string "True" or "False".
    /// </summary>
    private void DigitalTrueToggleButton_OnChecked(object sender, RoutedEventArgs e)
    {
      if (_seniorAddViewModel.VariableViewModel.VariableType == "DigitalVariable")
      {
        _seniorAddViewModel.VariableViewModel.InitValue = "True";
      } 
    }

    private void DigitalFalseToggleButton_OnChecked(object sender, RoutedEventArgs e)
    {
      if (_seniorAddViewModel.VariableViewModel.VariableType == "DigitalVariable")
      {
        _seniorAddViewModel.VariableViewModel.InitValue = "False";
      }
    }
    /// <summary>
    /// RefreshView runs before RefreshHistoryVariableView, both using the newly chosen type.
    /// </summary>
    private void VariableTypeComboBox_OnDropDownClosed(object sender, EventArgs e)
    {
      RefreshView();
      RefreshHistoryVariableView();
    }
    #region 确定,取消,创建
    /// <summary>
    /// _confirmed is set first because ConfirmSetting always closes the window. Moving focus to OK
    /// makes the box that had focus raise LostFocus, so its normalising handler and WPF's default
    /// lost-focus text binding run before the data is read.
    /// </summary>
    private void OkButton_OnClick(object sender, RoutedEventArgs e)
    {
      _confirmed = true;
      OkButton.Focus();
      ConfirmSetting();
    }

    /// <summary>
    /// A new variable goes through SeniorAdd. In modify mode the unbound alarm controls are
    /// committed into the current alarm info before SeniorModify and Flush. An exception is logged
    /// by message only, and the window still closes.
    /// </summary>
    private void ConfirmSetting()
    {

      try
      {
        if (!_seniorAddViewModel.IsModify)
        {
          SeniorAdd();
        }
        else
        {
          switch (_seniorAddViewModel.VariableViewModel.VariableType)
          {
            case "AnalogVariable":
              ConfimAnalogAlarm();
              _seniorAddViewModel.CurrentAlarmInfoViewModel.AnalogVariableAlarmConfigureViewModel.CloneToAlarmViewModel();
              break;
            case "DigitalVariable":
              ConfimDigitalAlarm();
              break;
          }
          _seniorAddViewModel.SeniorModify();
          Flush();
        }
      }
      catch (Exception exception)
      {
        Logger.Error(exception.Message);
      }
      finally
      {
        // Runs even after an error. _confirmed is already true, so the close does not also trigger
        // Cancel.
        Close();
      }
    }

    /// <summary>
    /// Adds the variable to the group's Children, and to VariableViewModels under its name unless
    /// that key already exists. It then marks the group changed and builds the path: AbsolutePath
    /// "A.B" and name "T" give "A.B.T". Each enabled relation is created for that path. A batch add
    /// runs on a worker behind a progress dialog; otherwise the result is flushed and saved here.
    /// </summary>
    private void SeniorAdd()
    {
      _seniorAddViewModel.VariableGroupViewModel.Children.Add(_seniorAddViewModel.VariableViewModel);
      if (!_seniorAddViewModel.VariableGroupViewModel.VariableViewModels.ContainsKey(_seniorAddViewModel.VariableViewModel.Name))
      {
        _seniorAddViewModel.VariableGroupViewModel.VariableViewModels.Add(_seniorAddViewModel.VariableViewModel.Name, _seniorAddViewModel.VariableViewModel);
      }
      _seniorAddViewModel.VariableGroupViewModel.IsChanged = true;
      var variablePath = _seniorAddViewModel.VariableViewModel.VariableGroupViewModel.VariablerGroup.AbsolutePath + '.' + _seniorAddViewModel.VariableViewModel.Name;
      if (_seniorAddViewModel.IsRelationIO)
      {
        _seniorAddViewModel.AddIoAddress(variablePath);
      }
      if (_seniorAddViewModel.IsRelationAlarm)
      {
        AddAlarmVariable(variablePath);
      }
      if (_seniorAddViewModel.IsRelationHistoryRecord)
      {
        _seniorAddViewModel.AddHistoryVariableViewModel(variablePath);
      }
      if (_seniorAddViewModel.IsRelationOperateVariable)
      {
        _seniorAddViewModel.AddOperateVariable(variablePath);
      }
      // A ContinuousNumber of 1 or less takes the single-variable path even with batch add ticked.
      if (_seniorAddViewModel.IsBatchAdd && _seniorAddViewModel.ContinuousNumber > 1)
      {
        Hide();
        try
        {
          // Called with true before the worker touches the collections and with false in the
          // finally block, so the two always come as a pair.
          _seniorAddViewModel.FireOnCloseItemsSourceHandler(true);
          // Closes any progress dialog left over before a new one is created.
          if (_asyncLoadData != null)
          {
            _asyncLoadData.Close();
            _asyncLoadData = null;
          }
          Action asyncMethod = BatchAddVariables;
          // The worker starts before the dialog exists. That order holds because each of the
          // worker's Dispatcher.Invoke calls waits until the UI thread pumps messages, which
          // happens only inside ShowDialog, after _asyncLoadData has been assigned.
          asyncMethod.BeginInvoke(EndCallBack, null);
          _asyncLoadData = new AsyncLoadData(6)
          { Owner = Application.Current.MainWindow };
          // Blocks until CloseBusyIndicator closes the dialog, which happens after the worker
          // completes.
          _asyncLoadData.ShowDialog();
        }
        catch (Exception e)
        {
          Logger.Error(e.Message);
        }
        finally
        {
          _seniorAddViewModel.FireOnCloseItemsSourceHandler(false);
          Flush();
        }
      }
      else
      {
        Flush();
        _seniorAddViewModel.Save();
      }
    }

    /// <summary>
    /// Flushes the child collections of the variable, history and operation groups and of every
    /// alarm relation's group.
    /// </summary>
    private void Flush()
    {
      _seniorAddViewModel.VariableGroupViewModel.Children.Flush();
      _seniorAddViewModel.HistoryVariableGroupViewModel.Children.Flush();
      _seniorAddViewModel.OperationVariableGroupViewModel.Children.Flush();
      foreach (var item in _seniorAddViewModel.AlarmInfoChildren)
      {
        item.AlarmGroupViewModel.Children.Flush();
      }
    }

    /// <summary>
    /// Runs on a worker thread; it touches the UI only through Dispatcher.Invoke. number is
    /// ContinuousNumber - 1 because SeniorAdd has already added the first variable, so 5 gives 4
    /// more. count advances after every stage, run or not, so the bar sits at 0 for variables, 1
    /// for operation, 2 for history, 3 for I/O, 4 for alarms and 5 for saving.
    /// </summary>
    private void BatchAddVariables()
    {
      try
      {
        var count = 0;
        var number = _seniorAddViewModel.ContinuousNumber - 1;
        if (number != 0)
        {
          Dispatcher.Invoke(
            new Action(() => ReportProgress(count, Resource.AddingVariables)));
          System.Threading.Thread.Sleep(50);
          // The cast needs Children to be a Collection<VariableViewModel>. Its last element is the
          // variable SeniorAdd has just appended, and it serves as the template for the batch.
          var variables = (Collection<VariableViewModel>)_seniorAddViewModel.VariableGroupViewModel.Children;
          var variablePathList = _seniorAddViewModel.BatchAddVariablesList(
            variables[variables.Count - 1],
            _seniorAddViewModel.VariableGroupViewModel, number);
          count++;
          if (_seniorAddViewModel.IsRelationOperateVariable)
          {
            Dispatcher.Invoke(
              new Action(() => ReportProgress(count, Resource.AddingOperationVariables)));
            System.Threading.Thread.Sleep(50);
            _seniorAddViewModel.BatchAddOperationVariables(variablePathList);
          }
          count++;
          if (_seniorAddViewModel.IsRelationHistoryRecord)
          {
            Dispatcher.Invoke(
              new Action(() => ReportProgress(count, Resource.AddingHistoryVariables)));
            System.Threading.Thread.Sleep(50);
            _seniorAddViewModel.BatchAddHistoryVariables(variablePathList);
          }
          count++;
          if (_seniorAddViewModel.IsRelationIO)
          {
            Dispatcher.Invoke(
              new Action(() => ReportProgress(count, Resource.AddingIO)));
            System.Threading.Thread.Sleep(50);
            // The batch I/O step itself runs on the UI thread, and the worker waits for it to
            // finish.
            IoTabItem.Dispatcher.Invoke(new Action(() => _seniorAddViewModel.BatchAddIoAddresses(variablePathList)));
          }
          count++;
          if (_seniorAddViewModel.IsRelationAlarm)
          {
            Dispatcher.Invoke(
              new Action(() => ReportProgress(count, Resource.AddingAlarms)));
            System.Threading.Thread.Sleep(50);
            _seniorAddViewModel.BatchAddAlarmVariables(variablePathList);
          }
          // The pre-increment moves the bar to 5 for the saving stage.
          Dispatcher.Invoke(
            new Action(() => ReportProgress(++count, LantaDex.RTDB.Config.Resources.Resource.Saving)));
          System.Threading.Thread.Sleep(50);
          // The variable group is saved with true before the view model's own Save.
          _seniorAddViewModel.VariableGroupViewModel.Save(true);
          _seniorAddViewModel.Save();
        }
      }
      catch (Exception e)
      {
        // Rethrown on the worker. EndCallBack is still called when the method ends, whether or not
        // it threw.
        throw e;
      }
    }

    /// <summary>
    /// Must run on the UI thread. It is only ever called through Dispatcher.Invoke while the
    /// progress dialog is open.
    /// </summary>
    private void ReportProgress(int i, string content)
    {
      _asyncLoadData.Bar.Value = i;
      _asyncLoadData.ProgressLabel.Content = content;
    }

    /// <summary>
    /// For each alarm relation: save it, add an alarm named after it to its group, and copy the
    /// description, circuit and level. The unbound alarm controls are committed into
    /// CurrentAlarmInfoViewModel, and this item's configure view model is cloned into the new
    /// alarm, which is then given the variable path. Text variables return before any alarm is
    /// added.
    /// </summary>
    private void AddAlarmVariable(string variablePath)
    {
      foreach (var item in _seniorAddViewModel.AlarmInfoChildren)
      {
        // Checked inside the loop, so for a text variable the method returns during the first
        // pass.
        if (_seniorAddViewModel.VariableViewModel.DisplayVariableType == VariableType.VariableTypes["TextVariable"])
        {
          return;
        }
        item.Save();
        var alarmViewModel = item.AlarmGroupViewModel.AddAlarm(item.AlarmVariableName);
        alarmViewModel.Description = item.AlarmDescription;
        alarmViewModel.AlarmCircuit = item.AlarmCircuitDisplay;
        alarmViewModel.DisplayLevel = item.AlarmDisplayLevel;
        if (_seniorAddViewModel.VariableViewModel.DisplayVariableType == VariableType.VariableTypes["AnalogVariable"])
        {
          // Called on the UI thread here, so Dispatcher.Invoke runs the commit at once, before the
          // clone below.
          AlarmTabItem.Dispatcher.Invoke(new Action(ConfimAnalogAlarm));
          item.AnalogVariableAlarmConfigureViewModel.CloneToAlarmViewModel(alarmViewModel);
        }
        else if (_seniorAddViewModel.VariableViewModel.DisplayVariableType == VariableType.VariableTypes["DigitalVariable"])
        {
          AlarmTabItem.Dispatcher.Invoke(new Action(ConfimDigitalAlarm));
          item.DigitalVariableAlarmConfigureViewModel.CloneToAlarmViewModel(alarmViewModel);
        }
        alarmViewModel.VariablePath = variablePath;
      }
    }

    /// <summary>
    /// Runs on the worker thread when BatchAddVariables ends, and marshals the dialog close back to
    /// the UI thread.
    /// </summary>
    private void EndCallBack(IAsyncResult ar)
    {
      Dispatcher.Invoke(new Action(CloseBusyIndicator));
    }
    /// <summary>
    /// Closing the dialog returns control to ShowDialog in SeniorAdd, which then runs its finally
    /// block. The field is reset so a later add can create a new dialog.
    /// </summary>
    private void CloseBusyIndicator()
    {
      _asyncLoadData.Close();
      _asyncLoadData = null;
    }

    /// <summary>
    /// Expands the alarm and operation-variable group trees when the window loads.
    /// </summary>
    private void SeniorAddView_OnLoaded(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.AlarmRootNode.IsExpand = true;
      _seniorAddViewModel.OperateVariableGroupChildren.IsExpand = true;

    }
    #endregion
    #region 文本框重新检查
    /// <summary>
    /// Shared by the variable and history dead-band boxes. Text is parsed and rewritten with the
    /// current culture; for example, under en-US "1,000" becomes "1000". When parsing
    /// fails, both boxes restore VariableViewModel.DeadBand.
    /// </summary>
    private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
    {
      if (sender is TextBox)
      {
        var str = (sender as TextBox).Text;
        double result;
        if ((str != null) &&
             Double.TryParse(str, out result))
        {
          (sender as TextBox).Text = result.ToString(CultureInfo.CurrentCulture);
        }
        else
        {
          (sender as TextBox).Text = _seniorAddViewModel.VariableViewModel.DeadBand.ToString();
        }
      }
    }

    /// <summary>
    /// Same pattern as the dead-band handler: valid text is rewritten with the current culture.
    /// Invalid text, for example "abc", is replaced by MaxValue's default ToString.
    /// </summary>
    private void VariableMaxValueTextBox_OnLostFocus(object sender, RoutedEventArgs e)
    {
      if (sender is TextBox)
      {
        var str = (sender as TextBox).Text;
        double result;
        if ((str != null) &&
             Double.TryParse(str, out result))
        {
          (sender as TextBox).Text = result.ToString(CultureInfo.CurrentCulture);
        }
        else
        {
          (sender as TextBox).Text = _seniorAddViewModel.VariableViewModel.MaxValue.ToString();
        }
      }
    }

    /// <summary>
    /// Same pattern; invalid text is replaced by MinValue.
    /// </summary>
    private void VariableMinValueTextBox_OnLostFocus(object sender, RoutedEventArgs e)
    {
      if (sender is TextBox)
      {
        var str = (sender as TextBox).Text;
        double result;
        if ((str != null) &&
             Double.TryParse(str, out result))
        {
          (sender as TextBox).Text = result.ToString(CultureInfo.CurrentCulture);
        }
        else
        {
          (sender as TextBox).Text = _seniorAddViewModel.VariableViewModel.MinValue.ToString();
        }
      }
    }

    /// <summary>
    /// Parses an integer and writes it back with the invariant culture, so "03" becomes "3". Text
    /// such as "2.5" fails to parse and is replaced by the current DecimalPlaces.
    /// </summary>
    private void DecimalPlaces_OnLostFocus(object sender, RoutedEventArgs e)
    {
      if (sender is TextBox)
      {
        var str = (sender as TextBox).Text;
        int result;
        if ((str != null) &&
             int.TryParse(str, out result))
        {
          (sender as TextBox).Text = result.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
          (sender as TextBox).Text = _seniorAddViewModel.VariableViewModel.DecimalPlaces.ToString();
        }
      }
    }

    #endregion

    #region 取消
    /// <summary>
    /// Together with OkButton_OnLostFocus, this keeps _isFocusOkButton true exactly while OK has
    /// focus.
    /// </summary>
    private void OkButton_OnGotFocus(object sender, RoutedEventArgs e)
    {
      _isFocusOkButton = true;
    }

    private void OkButton_OnLostFocus(object sender, RoutedEventArgs e)
    {
      _isFocusOkButton = false;
    }

    /// <summary>
    /// The first execution moves focus to OK, which lets lost-focus updates run in the box that had
    /// focus. The next execution, with OK focused, confirms.
    /// </summary>
    private void ExcuteSetOkButtonFoucs(object sender, ExecutedRoutedEventArgs e)
    {
      if (!_isFocusOkButton)
      {
        OkButton.Focus();
      }
      else
      {
        // Set before ConfirmSetting, as in OkButton_OnClick, because that method closes the
        // window.
        _confirmed = true;
        ConfirmSetting();
      }
    }
    private void CanExcuteSetOkButtonFoucs(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }
    /// <summary>
    /// This handler does not close the window itself. If the window later closes without
    /// confirmation, SeniorAddView_OnClosed calls Cancel again.
    /// </summary>
    private void CancelButton_OnClick(object sender, RoutedEventArgs e)
    {
      _seniorAddViewModel.Cancel();
    }

    /// <summary>
    /// Any close that was not confirmed also calls Cancel.
    /// </summary>
    private void SeniorAddView_OnClosed(object sender, EventArgs e)
    {
      // _confirmed stays true even when ConfirmSetting hit an exception, so such a close does not
      // cancel.
      if (!_confirmed)
      {
        _seniorAddViewModel.Cancel();
      }
    }
    #endregion

    #region 分组批量添加
    /// <summary>
    /// Ticking or clearing batch add reruns the same check that relation changes trigger.
    /// </summary>
    private void IsBatchAddCheckBox_OnClick(object sender, RoutedEventArgs e)
    {
      CheckIsBatchAdd();
    }

    /// <summary>
    /// More than one I/O or alarm relation forces batch add off and disables its check box. For
    /// example, two I/O relations give IsBatchAdd = false. Otherwise the check box is enabled, and
    /// while batch add is on, the relation group boxes are disabled so no further relation can be
    /// added.
    /// </summary>
    private void CheckIsBatchAdd()
    {
      if (_seniorAddViewModel.IoRelationChildren.Count > 1 || _seniorAddViewModel.AlarmRelationChildren.Count > 1)
      {
        _seniorAddViewModel.IsBatchAdd = false;
        IsBatchAddCheckBox.IsEnabled = false;
      }
      else
      {
        // In this branch both counts are at most 1, so the test passes and the check box is always
        // enabled.
        if (!(_seniorAddViewModel.IoRelationChildren.Count > 1 &&
              _seniorAddViewModel.AlarmRelationChildren.Count > 1))
        {
          IsBatchAddCheckBox.IsEnabled = true;
        }
        if (_seniorAddViewModel.IsBatchAdd)
        {
          RelationIoGroupBox.IsEnabled = false;
          RelationAlarmGroupBox.IsEnabled = false;
        }
        else if (!_seniorAddViewModel.IsBatchAdd)
        {
          RelationIoGroupBox.IsEnabled = true;
          RelationAlarmGroupBox.IsEnabled = true;
        }
      }
    }
    #endregion
  }
}
