using System;
using System.Linq;
using Delta.Windows.ControlCommon;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.UserScript;

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    /// <summary>
    /// A row of the timer-script editor: one script run on a schedule. Edits mark the group changed; its Save
    /// writes the rows back.
    /// </summary>
    public class TimerUserScriptViewModel : NotificationObject, ISearchReference, ISingleReplaceRef
    {
        private readonly TimerUserScriptGroupViewModel _parent;
        private string _name;
        private string _triggerMode;
        private string _scriptContent;
        private string _description;
        private bool _isEnable;
        private int? _interval;
        private DateTime _startTime;
        private DateTime _endTime;
        private bool _isEndTime;
        private string _monthDays;
        private string _weekDays;
        private string _configure;
        private string _toolTipConfigure;

        public TimerUserScriptViewModel(UserScript userScript, TimerUserScriptGroupViewModel parent)
        {
            UserScript = userScript;
            _parent = parent;
            var timer = userScript as TimerScript ?? new TimerScript();
            _name = userScript.Name;
            _triggerMode = Enum.IsDefined(typeof(TimerTriggerMode), userScript.IntTriggerMode)
                ? ((TimerTriggerMode)userScript.IntTriggerMode).ToString() : TimerTriggerMode.Start.ToString();
            _scriptContent = userScript.ScriptContent ?? string.Empty;
            _description = userScript.Description ?? string.Empty;
            _isEnable = userScript.IsEnable;
            _interval = userScript.Interval;
            _startTime = timer.StartTime;
            _endTime = timer.EndTime;
            _isEndTime = timer.IsEndTime;
            _monthDays = timer.MonthDays ?? string.Empty;
            _weekDays = timer.WeekDays ?? string.Empty;
            _configure = _triggerMode == "OneShot" ? _startTime.ToString() : string.Empty;
        }

        /// <summary>
        /// The script the row was made from.
        /// </summary>
        internal UserScript UserScript { get; }

        /// <summary>
        /// An identifier no other script of the group uses; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value) && !NameValidationHelper.CheckIsKeyword(value)
                    && (_parent == null || !_parent.TimerUserScriptViewModels.ContainsKey(value)))
                {
                    if (_parent != null && _name != null)
                    {
                        _parent.TimerUserScriptViewModels.Remove(_name);
                        _parent.TimerUserScriptViewModels[value] = this;
                    }
                    _name = value;
                    Changed();
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Start, Stop, OneShot, Periodic, Weekly or Monthly.
        /// </summary>
        public string TriggerMode
        {
            get { return _triggerMode; }
            set
            {
                if (_triggerMode != value && TriggerModeForTimerScript.TriggerModeType.ContainsKey(value ?? string.Empty))
                {
                    _triggerMode = value;
                    Configure = string.Empty;
                    ToolTipConfigure = string.Empty;
                    Changed();
                    RaisePropertyChanged("TriggerMode");
                    RaisePropertyChanged("DisplayTriggerMode");
                }
            }
        }

        public string DisplayTriggerMode
        {
            get { return TriggerModeForTimerScript.TriggerModeType[TriggerMode]; }
            set
            {
                var pair = TriggerModeForTimerScript.TriggerModeType.FirstOrDefault(p => p.Value == value);
                if (pair.Key != null)
                {
                    TriggerMode = pair.Key;
                }
            }
        }

        /// <summary>
        /// The schedule as shown in the grid.
        /// </summary>
        public string Configure
        {
            get { return _configure; }
            set
            {
                _configure = value;
                RaisePropertyChanged("Configure");
            }
        }

        public string ToolTipConfigure
        {
            get { return _toolTipConfigure; }
            set
            {
                _toolTipConfigure = value;
                RaisePropertyChanged("ToolTipConfigure");
            }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                Changed();
                RaisePropertyChanged("StartTime");
            }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                Changed();
                RaisePropertyChanged("EndTime");
            }
        }

        public bool IsEndTime
        {
            get { return _isEndTime; }
            set
            {
                _isEndTime = value;
                Changed();
                RaisePropertyChanged("IsEndTime");
            }
        }

        /// <summary>
        /// Milliseconds between two runs (50 and up; smaller values are refused).
        /// </summary>
        public int? Interval
        {
            get { return _interval; }
            set
            {
                if (value != _interval && !(value < 50))
                {
                    _interval = value;
                    Changed();
                    RaisePropertyChanged("Interval");
                }
            }
        }

        public string MonthDays
        {
            get { return _monthDays; }
            set
            {
                _monthDays = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("MonthDays");
            }
        }

        public string WeekDays
        {
            get { return _weekDays; }
            set
            {
                _weekDays = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("WeekDays");
            }
        }

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                Changed();
                RaisePropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// The first line of the script, as shown in the grid.
        /// </summary>
        public string ScriptContent
        {
            get { return string.IsNullOrEmpty(_scriptContent) ? _scriptContent : _scriptContent.Split('\n').FirstOrDefault(); }
            set
            {
                if (_scriptContent != value)
                {
                    _scriptContent = value ?? string.Empty;
                    Changed();
                    RaisePropertyChanged("ScriptContent");
                }
            }
        }

        /// <summary>
        /// The whole script.
        /// </summary>
        public string ScriptContentTotled
        {
            get { return _scriptContent; }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Encrypts the script (exactly one layer: it is decrypted first).
        /// </summary>
        public void Encrypt()
        {
            Decrypt();
            ScriptContent = new Encrypt().EncryptString(ScriptContentTotled, UserScript.EncryptKey, UserScript.EncryptCIV);
        }

        /// <summary>
        /// Decrypts every layer of encryption of the script.
        /// </summary>
        public void Decrypt()
        {
            try
            {
                while (true)
                {
                    ScriptContent = new Encrypt().DecryptString(ScriptContentTotled, UserScript.EncryptKey, UserScript.EncryptCIV);
                }
            }
            catch (Exception)
            {
                // The text is no cipher text: every layer is off.
            }
        }

        /// <summary>
        /// Writes the row back to its script.
        /// </summary>
        public void Save()
        {
            CloneTo(UserScript);
        }

        /// <summary>
        /// A new timer script with the row's settings.
        /// </summary>
        public UserScript Clone()
        {
            var script = new TimerScript(Name);
            CloneTo(script);
            return script;
        }

        private void CloneTo(UserScript script)
        {
            script.Name = Name;
            script.Description = Description;
            script.ScriptContent = _scriptContent;
            script.IsEnable = IsEnable;
            script.Interval = Interval ?? 1000;
            TimerTriggerMode mode;
            script.IntTriggerMode = Enum.TryParse(TriggerMode, out mode) ? (int)mode : 0;
            var timer = script as TimerScript;
            if (timer != null)
            {
                timer.StartTime = StartTime;
                timer.EndTime = EndTime;
                timer.IsEndTime = IsEndTime;
                timer.MonthDays = MonthDays;
                timer.WeekDays = WeekDays;
            }
        }

        public CrossRefModel Search()
        {
            var top = new CrossRefModel(Name)
            {
                ModelInfo = new ModelInfo { TypeInfo = new TypeInfo("TimerScriptItem"), IsObj = true, ParentAbsolutePath = _parent?.UserScriptGroup.AbsolutePath }
            };
            top.Children.Add(new CrossRefModel("Script")
            {
                ModelInfo = new ModelInfo { Text = ScriptContentTotled, TypeInfo = new TypeInfo(Resource.ScriptContent, "Script", CrossRefType.EnbededScript) }
            });
            return top;
        }

        public bool Replace(CrossRefModel node)
        {
            var script = node?.Children.FirstOrDefault(c => c.Name == "Script");
            if (script == null)
            {
                return false;
            }
            ScriptContent = script.ModelInfo.Text;
            return true;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            return Replace(node);
        }

        public CrossRefModel SearchVariable()
        {
            return Search();
        }

        private void Changed()
        {
            if (_parent != null)
            {
                _parent.IsChanged = true;
            }
        }
    }
}
