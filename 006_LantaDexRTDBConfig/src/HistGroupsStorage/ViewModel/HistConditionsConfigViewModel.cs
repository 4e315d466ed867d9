/*
 * Edits the storage trigger condition of one historical storage group. The constructor reads the
 * group's stored condition items into bindable properties, the view edits them, and
 * HistoryConditionsConfig writes one new condition back and saves. Two fixed label lists stand for
 * the time triggers and the expression triggers. TimerConfigSelete picks which list is shown, and
 * the position of SeleteItem in that list stands for the trigger mode. Intervals are kept here in
 * seconds and in the model in milliseconds, and weekday and month-day choices are kept as bit
 * masks (WeekFlag, Flag) that become day lists only when saving.
 */
using Delta.Windows.ControlCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VariableBrowser.View;
using ExpressionEditor = LantaDex.RTDB.Config.VariableBrowser.View.ExpressionEditor;
using HistCondition = SCADA.RTDB.Model.HistGroupsStorage.HistCondition.HistCondition;
using HistTimeCondition = SCADA.RTDB.Model.HistGroupsStorage.HistCondition.HistTimeCondition;
using HistGeneralCondition = SCADA.RTDB.Model.HistGroupsStorage.HistCondition.HistGeneralCondition;
using HistStorageGroup = SCADA.RTDB.Model.HistGroupsStorage.HistStorageGroup;
using HistStorageConditions = SCADA.RTDB.Model.HistGroupsStorage.HistCondition.HistStorageConditions;
using TriggerMode = SCADA.RTDB.Model.UserScript.TriggerMode;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    /// <summary>
    /// View model for the condition configuration view; each bound property raises its change
    /// notification through NotificationObject's RaisePropertyChanged.
    /// </summary>
    public class HistConditionsConfigViewModel : NotificationObject
    {
        /// <summary>
        /// Group being edited; its parent chain leads to the applet used for saving and to the
        /// program interface the expression editor needs.
        /// </summary>
        readonly HistStorageGroup _histStorageGroup;
        /// <summary>
        /// Condition container of the group, taken once in the constructor; HistoryConditionsConfig
        /// clears and refills its ConditionItems.
        /// </summary>
        readonly HistStorageConditions _histStorageConditions;

        /// <summary>
        /// Time trigger labels, filled once by AddObservableCollection; a label's index is the
        /// trigger mode it stands for, so that order must match the index checks in Init,
        /// HistoryConditionsConfig and the select-all methods.
        /// </summary>
        public readonly ObservableCollection<string> TimerCollection = new ObservableCollection<string>();
        /// <summary>
        /// Expression trigger labels, indexed the same way as TimerCollection.
        /// </summary>
        public readonly ObservableCollection<string> ExpressCollection = new ObservableCollection<string>();

        /// <summary>
        /// Holds either TimerCollection or ExpressCollection, whichever list the combo box shows.
        /// </summary>
        ObservableCollection<string> _currentComboboxCollection;

        bool _generalConfigSelete;
        /// <summary>
        /// Starts true, so with no stored condition the time trigger list is shown first.
        /// </summary>
        bool _timerConfigSelete = true;

        bool _isSeleteAll;
        string _expression;
        string _seleteItem;
        bool _isEndTime;
        DateTime _endTime;
        DateTime _startTime;
        DateTime _startDate;
        int _interval;
        List<int> _weekDays;
        List<int> _monthDays;

        /// <summary>
        /// "Everything selected" masks, set in Init: 0x7f covers the 7 weekday bits and 0x7FFFFFFF
        /// the 31 month-day bits.
        /// </summary>
        int _checkWeekIsSeleteAll;
        int _checkMonthIsSeleteAll;
        /// <summary>
        /// Month-day mask: bit n-1 is day n, so days 1 and 15 give 1 | 16384 = 16385.
        /// </summary>
        int _flag;
        /// <summary>
        /// Weekday mask: bit d is weekday value d, so weekdays 0 and 2 give 1 | 4 = 5.
        /// </summary>
        int _weekFlag;

        /// <summary>
        /// Item remembered by ChooseObservableCollection, used to restore a selection after the
        /// list is switched.
        /// </summary>
        string _lastSeleteItem;

        /// <summary>
        /// Setting the mask also recomputes IsSeleteAll, which becomes true only when all 31 day
        /// bits are set; the value is assigned and notified even when it is unchanged.
        /// </summary>
        public int Flag 
        { 
            get { return _flag; }
            set
            {
                _flag = value;
                IsSeleteAll = value == _checkMonthIsSeleteAll ? true : false;
                RaisePropertyChanged("Flag");
            } 
        }

        /// <summary>
        /// Works like Flag, but compares against the 7-bit weekday mask.
        /// </summary>
        public int WeekFlag
        { 
            get { return _weekFlag; }
            set
            {
                _weekFlag = value;
                IsSeleteAll = value == _checkWeekIsSeleteAll ? true : false;
                RaisePropertyChanged("WeekFlag");
            } 
        }

        #region Action
        /// <summary>
        /// Notifies only when a different list instance is assigned.
        /// </summary>
        public ObservableCollection<string> CurrentComboboxCollection 
        {
            get { return _currentComboboxCollection; }
            set
            {
                if (_currentComboboxCollection != value)
                {
                    _currentComboboxCollection = value;
                    RaisePropertyChanged("CurrentComboboxCollection");
                }
            } 
        }
        #endregion

        #region Property
        /// <summary>
        /// Bound to the select-all check box; SeleteAllWeeklyOrMonthly reads it to set or clear the
        /// current mask.
        /// </summary>
        public bool IsSeleteAll
        {
            get { return _isSeleteAll; }
            set
            {
                if (_isSeleteAll != value)
                {
                    _isSeleteAll = value;
                    RaisePropertyChanged("IsSeleteAll");
                }
            }
        }

        /// <summary>
        /// ChooseObservableCollection and HistoryConditionsConfig go by this flag alone to choose
        /// the list and the condition type.
        /// </summary>
        public bool TimerConfigSelete 
        { 
            get { return _timerConfigSelete; }
            set
            {
                if (_timerConfigSelete != value)
                {
                    _timerConfigSelete = value;
                    RaisePropertyChanged("TimerConfigSelete");
                }
            } 
        }

        public bool GeneralConfigSelete 
        { 
            get { return _generalConfigSelete; }
            set
            {
                if (_generalConfigSelete != value)
                {
                    _generalConfigSelete = value;
                    RaisePropertyChanged("GeneralConfigSelete");
                }
            } 
        }

        /// <summary>
        /// Label picked in the current list; it is compared by string value against the list
        /// entries to find the trigger mode.
        /// </summary>
        public string SeleteItem
        {
            get { return _seleteItem; }
            set
            {
                if (_seleteItem != value)
                {
                    _seleteItem = value;
                    RaisePropertyChanged("SeleteItem");
                }
            }
        }

        /// <summary>
        /// Expression text for expression conditions; it is set from the editor dialog or cleared
        /// by ClearExpression.
        /// </summary>
        public string Expression 
        {
            get { return _expression; }
            set
            {
                if (_expression != value)
                {
                    _expression = value;
                    RaisePropertyChanged("Expression");
                }
            }
        }

        /// <summary>
        /// Set true when a weekly or monthly condition is loaded; the save path enables the end
        /// time for those modes whatever this holds.
        /// </summary>
        public bool IsEndTime
        {
            get { return _isEndTime; }
            set
            {
                if (_isEndTime != value)
                {
                    _isEndTime = value;
                    RaisePropertyChanged("IsEndTime");
                }
            }
        }

        public DateTime EndTime 
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    RaisePropertyChanged("EndTime");
                }
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    RaisePropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// Date part of a one-shot start; only its date is used when saving.
        /// </summary>
        public DateTime StartDate 
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    RaisePropertyChanged("StartDate");
                }
            }
        }

        /// <summary>
        /// Interval in seconds. Values of zero or less are ignored and the old value is kept, so a
        /// stored IntervalTime under 1000 ms, which divides to 0, leaves the default of 60.
        /// </summary>
        public int Interval 
        {
            get { return _interval; }
            set
            {
                if (_interval != value && value > 0)
                {
                    _interval = value;
                    RaisePropertyChanged("Interval");
                }
            }
        }

        /// <summary>
        /// Created on first read, so CloneMonthDays can clear it without a null check; the setter
        /// raises no notification.
        /// </summary>
        public List<int> MonthDays
        {
            get { return _monthDays ?? (_monthDays = new List<int>()); }
            set
            {
                _monthDays = value;
            }
        }

        /// <summary>
        /// Created on first read for CloneWeeklyDays, in the same way as MonthDays.
        /// </summary>
        public List<int> WeekDays
        {
            get { return _weekDays ?? (_weekDays = new List<int>()); }
            set
            {
                _weekDays = value;
            }
        }
        #endregion 

        /// <summary>
        /// Needs a non-null group; HistConditions must be read before Init, because Init loads from
        /// it.
        /// </summary>
        public HistConditionsConfigViewModel(HistStorageGroup histStorageGroup)
        {
            _histStorageGroup = histStorageGroup;
            _histStorageConditions = histStorageGroup.HistConditions;
            Init();
        }

        /// <summary>
        /// Sets defaults, fills the label lists, then loads the stored items; each item overwrites
        /// the selection, so with several items the last one wins. A null ConditionItems falls back
        /// to ChooseObservableCollection, which picks the first time trigger; an empty list leaves
        /// no list and no item selected.
        /// </summary>
        void Init()
        {
            _checkWeekIsSeleteAll = 0x7f;
            _checkMonthIsSeleteAll = 0x7FFFFFFF;
            // Init runs from the constructor, so _interval is still 0 here and the default becomes
            // 60 seconds.
            if (_interval == 0)
            {
                _interval = 60;
            }

            // Today at midnight; it is the one-shot date unless a stored one-shot condition
            // replaces it.
            _startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // Must run before the loop below, which indexes into both lists.
            AddObservableCollection();

            if (_histStorageConditions.ConditionItems != null)
            {
                foreach (var hist in _histStorageConditions.ConditionItems)
                {
                    if (hist is HistTimeCondition)
                    {
                        var histTimeCondition = hist as HistTimeCondition;
                       
                        TimerConfigSelete = true;
                        GeneralConfigSelete = false;
                        CurrentComboboxCollection = TimerCollection;
                        // The cases follow the TimerCollection order: indexes 0 to 5 are start,
                        // stop, one-shot, periodic, weekly and monthly.
                        switch (histTimeCondition.TriggerMode)
                        {
                            case TriggerMode.HistOnStart:
                                SeleteItem = _currentComboboxCollection[0]; 
                                break;
                            case TriggerMode.HistOnStop:
                                SeleteItem = _currentComboboxCollection[1]; 
                                break;
                            case TriggerMode.HistOneShot:
                                SeleteItem = _currentComboboxCollection[2]; 
                                StartDate =histTimeCondition.StartTime.Date; 
                                StartTime = histTimeCondition.StartTime;
                                break;
                            case TriggerMode.HistPeriodic:
                                SeleteItem = _currentComboboxCollection[3]; 
                                StartTime = histTimeCondition.StartTime;
                                // The model keeps milliseconds, so an IntervalTime of 60000
                                // becomes 60.
                                Interval = histTimeCondition.IntervalTime / 1000;
                                break;
                            case TriggerMode.HistWeekly:
                                SeleteItem = _currentComboboxCollection[4];
                                StartTime = histTimeCondition.StartTime; 
                                // Each stored weekday d sets bit d, so weekdays 1 and 3 give 2 | 8
                                // = 10; each step goes through WeekFlag, which recomputes
                                // IsSeleteAll.
                                foreach (var weekDay in histTimeCondition.WeekDays)
                                {
                                    WeekFlag = WeekFlag | (1 << weekDay);
                                }
                                IsEndTime = true; 
                                EndTime = histTimeCondition.EndTime; 
                                Interval = histTimeCondition.IntervalTime / 1000;
                                break;
                            // Monthly and any other time trigger mode end up here.
                            default:
                                SeleteItem = _currentComboboxCollection[5]; 
                                StartTime = histTimeCondition.StartTime; 
                                foreach (var monthDay in histTimeCondition.MonthDays)
                                {
                                   // Subtraction binds tighter than the shift, so day n sets bit
                                   // n-1: day 1 sets bit 0 and day 31 sets bit 30.
                                   Flag = Flag | (1 << monthDay-1);
                                }
                                IsEndTime = true; 
                                EndTime = histTimeCondition.EndTime; 
                                Interval = histTimeCondition.IntervalTime / 1000;
                                break;
                        }

                    }
                    else if (hist is HistGeneralCondition)
                    {
                        var histGeneralCondition = hist as HistGeneralCondition;
                        // The backing fields are set directly, so unlike the time branch no
                        // TimerConfigSelete or GeneralConfigSelete notification is raised here.
                        _generalConfigSelete = true;
                        _timerConfigSelete = false;
                        CurrentComboboxCollection = ExpressCollection;
                        // The cases follow the ExpressCollection order; the default covers the
                        // keep-false mode and any other.
                        switch (histGeneralCondition.TriggerMode)
                        {
                            case TriggerMode.HistConditionChange:
                                SeleteItem = _currentComboboxCollection[0];
                                Expression = histGeneralCondition.Expression; 
                                break;
                            case TriggerMode.HistConditionChangeToTrue:
                                SeleteItem = _currentComboboxCollection[1];
                                Expression = histGeneralCondition.Expression; 
                                break;
                            case TriggerMode.HistConditionChangeToFalse:
                                SeleteItem = _currentComboboxCollection[2];
                                Expression = histGeneralCondition.Expression; 
                                break;
                            case TriggerMode.HistConditionKeepTheTrue:
                                SeleteItem = _currentComboboxCollection[3]; 
                                Expression = histGeneralCondition.Expression;
                                Interval = histGeneralCondition.IntervalTime / 1000;
                                break;
                            default:
                                SeleteItem = _currentComboboxCollection[4]; 
                                Expression = histGeneralCondition.Expression;
                                Interval = histGeneralCondition.IntervalTime / 1000;
                                break;
                        }
                    }
                }
            }
            else
            {
                ChooseObservableCollection();
            }
        }

        /// <summary>
        /// The order of the Add calls fixes each label's index, which every index-based check in
        /// this class depends on.
        /// </summary>
        void AddObservableCollection()
        {
            TimerCollection.Add(Resource.Start);
            TimerCollection.Add(Resource.Stop);
            TimerCollection.Add(Resource.OneShot);
            TimerCollection.Add(Resource.Periodic);
            TimerCollection.Add(Resource.EveryWeekly);
            TimerCollection.Add(Resource.EveryMonthly);

            ExpressCollection.Add(Resource.Change);
            ExpressCollection.Add(Resource.ChangeToTrue);
            ExpressCollection.Add(Resource.ChangeToFalse);
            ExpressCollection.Add(Resource.KeepTheTrue);
            ExpressCollection.Add(Resource.KeepTheFalse);
        }

        /// <summary>
        /// Shows the list that matches TimerConfigSelete. If no item is selected, it selects the
        /// first item, or the remembered item once one is stored; an item that is already selected
        /// is left as it is.
        /// </summary>
        public void ChooseObservableCollection()
        {
            var temp = SeleteItem;
            CurrentComboboxCollection = _timerConfigSelete ? TimerCollection : ExpressCollection;

            if (SeleteItem == null && _lastSeleteItem == null)
            {
                SeleteItem = _currentComboboxCollection[0];
                // Remembers the item held before the switch, for the next switch.
                _lastSeleteItem = temp;
            }
            else if (SeleteItem == null && _lastSeleteItem != null)
            {
                // Finds the remembered label's position in the list now shown.
                var index = _currentComboboxCollection.IndexOf(_lastSeleteItem);
                SeleteItem = _currentComboboxCollection[index];
                _lastSeleteItem = temp;
            }
        }

        /// <summary>
        /// Opens the expression editor as a modal dialog, starting from the current Expression and
        /// owned by the given window or, when that is null, by the application's main window. Only
        /// an OK result (ShowDialog returns true) replaces Expression; cancelling keeps it. The
        /// string argument is passed to the editor as it stands.
        /// </summary>
        public void OpenExpressionEditView(Window window)
        {
            var expressionEditWindow = new ExpressionEditor(_histStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.ProjectContext.ProgramInterface, Expression, "Sys,Var,Alarm,IO")
            {
                Owner = window ?? Application.Current.MainWindow,
            };
            if (expressionEditWindow.ShowDialog() == true)
            {
                Expression = expressionEditWindow.ResultExpression;
            }
        }

        /// <summary>
        /// Applies the select-all box to the current mode's mask: index 4 of the current list means
        /// the weekday mask, and any other item means the month-day mask. Checked sets every bit
        /// (0x7f or 0x7FFFFFFF), unchecked sets 0, and the mask setters then recompute IsSeleteAll.
        /// </summary>
        public void SeleteAllWeeklyOrMonthly()
        {
            if (_isSeleteAll)
            {
                if (SeleteItem == CurrentComboboxCollection[4])
                {
                    WeekFlag = _checkWeekIsSeleteAll;
                }
                else
                {
                    Flag = _checkMonthIsSeleteAll;
                }
            }
            else
            {
                if (SeleteItem == CurrentComboboxCollection[4])
                {
                    WeekFlag = 0;
                }
                else
                {
                    Flag = 0;
                }
            }
        }

        /// <summary>
        /// Brings the select-all box back in line with the mask after a single day is toggled; for
        /// items other than the weekly and monthly ones it does nothing.
        /// </summary>
        public void CheckIsSeleteAll()
        {
            if (SeleteItem == CurrentComboboxCollection[4])
            {
                IsSeleteAll = WeekFlag == _checkWeekIsSeleteAll ? true : false;
            }
            else if (SeleteItem == CurrentComboboxCollection[5])
            {
                IsSeleteAll = Flag == _checkMonthIsSeleteAll ? true : false;
            }
        }

        public void ClearExpression()
        {
            Expression = null;
        }

        /// <summary>
        /// Builds one enabled condition from the current choices, replaces all stored condition
        /// items with it, and saves through the applet. Seconds go back as milliseconds, so an
        /// Interval of 60 is stored as 60000. If SeleteItem matches no label, the condition gets
        /// only what this method sets on it: its name and IsEnabled.
        /// </summary>
        public void HistoryConditionsConfig()
        {
            if (_timerConfigSelete)
            {
                var histTimeCondition = new HistTimeCondition("HistTimeConfig") { IsEnabled = true };
                if (SeleteItem == TimerCollection[0])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistOnStart;
                }
                else if (SeleteItem == TimerCollection[1])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistOnStop;
                }
                else if (SeleteItem == TimerCollection[2])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistOneShot;
                    // Takes the date from StartDate and the time of day from StartTime, so a
                    // picked date with a 14:30 time is stored as that date at 14:30.
                    histTimeCondition.StartTime = StartDate.Date.Add(_startTime.TimeOfDay);// update time
                }
                else if (SeleteItem == TimerCollection[3])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistPeriodic;
                    histTimeCondition.StartTime = _startTime;
                    histTimeCondition.IntervalTime = _interval * 1000;
                }
                else if (SeleteItem == TimerCollection[4])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistWeekly;
                    // Turns the mask into a day list first; the WeekDays getter creates the list,
                    // so _weekDays is not null when it is assigned below.
                    CloneWeeklyDays();
                    histTimeCondition.WeekDays = _weekDays;
                    histTimeCondition.StartTime = _startTime;
                    histTimeCondition.IsEnabledEndTime = true;
                    histTimeCondition.EndTime = _endTime;
                    histTimeCondition.IntervalTime = _interval * 1000;
                }
                else if (SeleteItem == TimerCollection[5])
                {
                    histTimeCondition.TriggerMode = TriggerMode.HistMonthly;
                    CloneMonthDays();
                    histTimeCondition.MonthDays = _monthDays;
                    histTimeCondition.StartTime = _startTime;
                    histTimeCondition.IsEnabledEndTime = true;
                    histTimeCondition.EndTime = _endTime;
                    histTimeCondition.IntervalTime = _interval * 1000;
                }
                // Clear followed by Add leaves exactly one condition item.
                _histStorageConditions.ConditionItems.Clear();
                _histStorageConditions.ConditionItems.Add(histTimeCondition);
                _histStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();     //Auto save
            }
            if (!_timerConfigSelete)
            {
                // Built only when the time list is not selected, so each call stores one condition
                // type.
                var histGeneralCondition = new HistGeneralCondition("hisGeneralCondition") { IsEnabled = true , Name = "hisGeneralCondition" };
                if (SeleteItem == ExpressCollection[0])
                {
                    histGeneralCondition.TriggerMode = TriggerMode.HistConditionChange;
                    histGeneralCondition.Expression = _expression;
                }
                else if (SeleteItem == ExpressCollection[1])
                {
                    histGeneralCondition.TriggerMode = TriggerMode.HistConditionChangeToTrue;
                    histGeneralCondition.Expression = _expression;
                }
                else if (SeleteItem == ExpressCollection[2])
                {
                    histGeneralCondition.TriggerMode = TriggerMode.HistConditionChangeToFalse;
                    histGeneralCondition.Expression = _expression;
                }
                else if (SeleteItem == ExpressCollection[3])
                {
                    histGeneralCondition.TriggerMode = TriggerMode.HistConditionKeepTheTrue;
                    histGeneralCondition.Expression = _expression;
                    histGeneralCondition.IntervalTime = _interval * 1000;
                }
                else if (SeleteItem == ExpressCollection[4])
                {
                    histGeneralCondition.TriggerMode = TriggerMode.HistConditionKeepTheFalse;
                    histGeneralCondition.Expression = _expression;
                    histGeneralCondition.IntervalTime = _interval * 1000;
                }

                _histStorageConditions.ConditionItems.Clear();
                _histStorageConditions.ConditionItems.Add(histGeneralCondition);
                _histStorageGroup.ParentGroup.HistGroupsStorageAppletContext.HistGroupsStorageApplet.OnSave();     //Auto save
            }
        }

        /// <summary>
        /// Turns WeekFlag into weekday values 0 to 6 in ascending order, so mask 5 gives [0, 2];
        /// this reverses the weekday loop in Init.
        /// </summary>
        void CloneWeeklyDays()
        {
            WeekDays.Clear();
            for (int i=1;i<8; i++)
            {
                var flag = 1 << (i - 1);
                if ((WeekFlag & flag) != 0)
                {
                    WeekDays.Add(i - 1);
                }
            }
        }

        /// <summary>
        /// Turns Flag into month days 1 to 31 in ascending order, so mask 16385 gives [1, 15]; this
        /// reverses the month-day loop in Init.
        /// </summary>
        void CloneMonthDays()
        {
            MonthDays.Clear();
            for (int i = 1; i < 32; i++)
            {
                var flag = 1 << (i - 1);
                if ((Flag & flag) != 0)
                {
                    MonthDays.Add(i);
                }
            }
        }
    }
}
