/*
 * Holds an editable copy of a timer script's schedule for a configuration dialog. The
 * constructor's Init copies start and end times, interval, the end-time flag and the day lists
 * from the TimerUserScriptViewModel. For Monthly or Weekly modes it turns the comma-separated day
 * list into the bit mask Flag. UI edits change only this object until
 * CloneToTimerUserScriptViewModel writes the values back. That method also rebuilds the timer's
 * day lists, its Configure summary and its tooltip for the OneShot, Periodic, Monthly and Weekly
 * modes.
 */
#region using directives

using System;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.UserScript;

#endregion using directives

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    public class TimerUserScriptConfigureViewModel : NotificationObject
    {
        private DateTime _endTime;
        private bool _isEndTime;
        private string _monthDays;
        private DateTime _startTime;
        private DateTime _startDate;
        private string _weekDays;
        private string _configure;
        private string _triggerMode;
        private int _interval;
        private bool _isSeleteAll;
        private TimerUserScriptViewModel _timerUserScriptViewModel;
        private UserScript _userScript;
        /// <summary>
        /// Day selection bit mask. For Monthly, bit d-1 stands for day d (1–31); for Weekly, bit w
        /// stands for weekday value w taken from WeekDays (0–6).
        /// </summary>
        private int _flag;

        public int Flag
        {
            get { return _flag; }
            set
            {
                // Also notifies IsSeletedAll, which is derived from Flag.
                _flag = value;
                RaisePropertyChanged("Flag");
                RaisePropertyChanged("IsSeletedAll");
            }
        }
        /// <summary>
        /// Number of selectable days: 31 for Monthly, 7 for Weekly and 0 by default for other
        /// modes. It is set only in Init.
        /// </summary>
        private int FlagCount { get; set; }
        public TimerUserScriptViewModel TimerUserScriptViewModel
        {
            get { return _timerUserScriptViewModel; }
            set
            {
                // Null is ignored, and the schedule fields copied by Init are not refreshed from
                // the new value.
                if (value != null)
                {
                    _timerUserScriptViewModel = value;
                    RaisePropertyChanged("TimerUserScriptViewModel");
                }
            }
        }

        public bool IsSeletedAll
        {
            get
            {
                // True when the low FlagCount bits are all set: Weekly needs Flag 127 and Monthly
                // 2147483647. With FlagCount 0 it is true only for Flag 0.
                return Flag == (1 << FlagCount) - 1;
            }
            set
            {
                // Selecting all sets the full mask and clearing sets 0. The Flag setter has
                // already raised both notifications.
                Flag = value == false ? 0 : (1 << FlagCount) - 1;                  
                RaisePropertyChanged("IsSeletedAll");
                RaisePropertyChanged("Flag");
            }
        }

        public UserScript UserScript
        {
            get { return _userScript; }
            set
            {
                if (value != null)
                {
                    _userScript = value;
                    RaisePropertyChanged("UserScript");
                }
            }
        }

        public string TriggerMode
        {
            get { return _triggerMode; }
            set
            {
                if (_triggerMode != value)
                {
                    _triggerMode = value;
                    RaisePropertyChanged("TriggerMode");
                }
            }
        }

        public string Configure
        {
            get { return _configure; }
            set
            {
                if (_configure != value)
                {
                    _configure = value;
                    RaisePropertyChanged("Configure");
                }
            }
        }

        public string MonthDays
        {
            get { return _monthDays; }
            set
            {
                if (_monthDays != value)
                {
                    _monthDays = value;
                    RaisePropertyChanged("MonthDays");
                }
            }
        }

        public string WeekDays
        {
            get { return _weekDays; }
            set
            {
                if (_weekDays != value)
                {
                    _weekDays = value;
                    RaisePropertyChanged("WeekDays");
                }
            }
        }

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


        public int Interval
        {
            // Never reports less than 50, so the initial 0 reads as 50.
            get { return _interval < 50 ? 50 : _interval; }
            set
            {
                if (_interval != value)
                {
                    // Values below 50 are ignored without notification.
                    if (value < 50)
                        return;
                    _interval = value;
                    RaisePropertyChanged("Interval");
                }
            }
        }


        /// <summary>
        /// The argument must not be null, since Init reads its times before any null check.
        /// </summary>
        public TimerUserScriptConfigureViewModel(TimerUserScriptViewModel timerUserScriptViewModel)
        {
            _timerUserScriptViewModel = timerUserScriptViewModel;
            Init();
        }

        private void Init()
        {            
            _startTime = _timerUserScriptViewModel.StartTime;
            _endTime = _timerUserScriptViewModel.EndTime;
            // The start date is seeded from StartTime, and CloneToTimerUserScriptViewModel later
            // joins StartDate's date with StartTime's clock time.
            _startDate= _timerUserScriptViewModel.StartTime;
            if (_timerUserScriptViewModel != null && _timerUserScriptViewModel.TriggerMode == "Monthly")
            {
                FlagCount = 31;
            }
            if (_timerUserScriptViewModel != null && _timerUserScriptViewModel.TriggerMode == "Weekly")
            {
                FlagCount = 7;
            }
            _monthDays = _timerUserScriptViewModel == null ? "" : _timerUserScriptViewModel.MonthDays;
            _weekDays = _timerUserScriptViewModel == null ? "" : _timerUserScriptViewModel.WeekDays;
            if (_timerUserScriptViewModel != null && _timerUserScriptViewModel.Interval != null) _interval = _timerUserScriptViewModel.Interval.Value;
            if (_timerUserScriptViewModel != null) _isEndTime = _timerUserScriptViewModel.IsEndTime;
            // Each listed day sets bit day-1, so "1,15" gives Flag 1 | 16384 = 16385.
            // Convert.ToInt32 throws on a non-numeric entry.
            if (_timerUserScriptViewModel != null && _timerUserScriptViewModel.TriggerMode == "Monthly" && !string.IsNullOrEmpty(_timerUserScriptViewModel.MonthDays))
            {
                var monthDays = _timerUserScriptViewModel.MonthDays.Split(',');
                foreach (var monthDay in monthDays)
                {
                    var intValue = Convert.ToInt32(monthDay);
                    Flag |= 1 << (intValue-1);
                }
            }
            // Each weekday value sets its own bit number, so "0,6" gives 1 | 64 = 65.
            if (_timerUserScriptViewModel != null && _timerUserScriptViewModel.TriggerMode == "Weekly" && !string.IsNullOrEmpty(_timerUserScriptViewModel.WeekDays))
            {
                var weekDays = _timerUserScriptViewModel.WeekDays.Split(',');
                foreach (var weekDay in weekDays)
                {
                    var intValue = Convert.ToInt32(weekDay);
                    Flag |= 1 << intValue;
                }
            }
        }

        /// <summary>
        /// Copies the edits back to the timer view model and regenerates its summary strings. The
        /// timer's TriggerMode picks which block runs, and other modes get only the common fields.
        /// </summary>
        public void CloneToTimerUserScriptViewModel()
        {
            _timerUserScriptViewModel.IsEndTime = IsEndTime;
            // Interval is read through the getter, so at least 50 is written.
            _timerUserScriptViewModel.Interval = Interval;
            _timerUserScriptViewModel.EndTime = EndTime;
            _timerUserScriptViewModel.StartTime = StartTime;
            // OneShot joins StartDate's date with StartTime's hours, minutes and seconds, dropping
            // sub-second parts. Configure uses the current culture's default DateTime text.
            if (_timerUserScriptViewModel.TriggerMode == "OneShot")
            {
                _timerUserScriptViewModel.StartTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, StartTime.Hour, StartTime.Minute, StartTime.Second);
                _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToString();
                _timerUserScriptViewModel.ToolTipConfigure = Resource.Date1 + _timerUserScriptViewModel.StartTime.ToLongDateString() + System.Environment.NewLine + Resource.Time2 + _timerUserScriptViewModel.StartTime.ToLongTimeString();
            }
            if (_timerUserScriptViewModel.TriggerMode == "Periodic")
            {
                // Periodic summary is the start time of day and the interval. Times use the
                // current culture's long time format and numbers the invariant culture.
                _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToLongTimeString() + " " + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _timerUserScriptViewModel.ToolTipConfigure = Resource.Date1 + _timerUserScriptViewModel.StartTime.ToLongTimeString() + System.Environment.NewLine + Resource.Internal3 + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (_timerUserScriptViewModel.TriggerMode == "Monthly")
            {
                // Rebuilds MonthDays from Flag in ascending order, so 16385 gives "1,15". An empty
                // mask leaves it empty.
                _timerUserScriptViewModel.MonthDays = "";
                for (int i = 1; i < 32; i++)
                {
                    var monthIntValue= (1 << (i - 1));
                    if ((Flag & monthIntValue) != 0)
                    {
                        if (string.IsNullOrEmpty(_timerUserScriptViewModel.MonthDays)) _timerUserScriptViewModel.MonthDays = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        else _timerUserScriptViewModel.MonthDays += "," + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                // With an end time the summary lists start, end, interval and days; without one it
                // lists only the start time and days.
                if (IsEndTime)
                {
                    _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToLongTimeString() + " " + _timerUserScriptViewModel.EndTime.ToLongTimeString() + " " + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + _timerUserScriptViewModel.MonthDays;
                    _timerUserScriptViewModel.ToolTipConfigure = Resource.StartTime1 + _timerUserScriptViewModel.StartTime.ToLongTimeString() + System.Environment.NewLine + Resource.EndTime1 + _timerUserScriptViewModel.EndTime.ToLongTimeString() + System.Environment.NewLine + Resource.Internal3 + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Environment.NewLine + Resource.EveryMonthly1 + _timerUserScriptViewModel.MonthDays;
                }
                else
                {
                    _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToLongTimeString() + " " + _timerUserScriptViewModel.MonthDays;
                    _timerUserScriptViewModel.ToolTipConfigure = Resource.StartTime1 + _timerUserScriptViewModel.StartTime.ToLongTimeString() + System.Environment.NewLine + Resource.EveryMonthly1 + _timerUserScriptViewModel.MonthDays;
                }
            }
            if (_timerUserScriptViewModel.TriggerMode == "Weekly")
            {
                // Bit i-1 is written as weekday value i-1, the inverse of Init, so 65 gives "0,6".
                _timerUserScriptViewModel.WeekDays = "";
                for (int i = 1; i < 8; i++)
                {
                    var weekDayIntValue = (1 << (i-1));
                    if ((Flag & weekDayIntValue) != 0)
                    {
                        if (string.IsNullOrEmpty(_timerUserScriptViewModel.WeekDays)) _timerUserScriptViewModel.WeekDays = (i - 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        else _timerUserScriptViewModel.WeekDays += "," + (i - 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                // Same summary layout as Monthly, with the weekday list in place of month days.
                if (IsEndTime)
                {
                    _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToLongTimeString() + " " + _timerUserScriptViewModel.EndTime.ToLongTimeString() + " " + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + _timerUserScriptViewModel.WeekDays;
                    _timerUserScriptViewModel.ToolTipConfigure = Resource.StartTime1 + _timerUserScriptViewModel.StartTime.ToLongTimeString() + System.Environment.NewLine + Resource.EndTime1 + _timerUserScriptViewModel.EndTime.ToLongTimeString() + System.Environment.NewLine + Resource.Internal3 + Interval.ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Environment.NewLine + Resource.EveryWeekly1 + _timerUserScriptViewModel.WeekDays;
                }
                else
                {
                    _timerUserScriptViewModel.Configure = _timerUserScriptViewModel.StartTime.ToLongTimeString() + " " + _timerUserScriptViewModel.WeekDays;
                    _timerUserScriptViewModel.ToolTipConfigure = Resource.StartTime1 + _timerUserScriptViewModel.StartTime.ToLongTimeString() + System.Environment.NewLine + Resource.EveryWeekly1 + _timerUserScriptViewModel.WeekDays;
                }
            }
        }
    }
}
