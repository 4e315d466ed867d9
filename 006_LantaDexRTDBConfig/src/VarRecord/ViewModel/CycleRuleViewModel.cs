/*
 * Edits one cycle rule (name, time base, time factor, absolute-time flag and time, description)
 * for binding, keeping its own copies of the values and writing them to the wrapped CycleRule only
 * when Flush is called. Init copies the rule into the properties when the view model is built, and
 * each accepted edit raises change notifications and, through Changed, sets IsChanged on the
 * owning CycleRuleGroupViewModel. Changing the time base clamps the time factor through
 * ModifyTimeFactor. When a parent is present, it both validates new names and keeps a name-keyed
 * dictionary that the Name setter re-keys on rename.
 */
using DIAView.Common.Helpers;
using LantaDex.RTDB.HDA.Model;
using LantaDex.RTDB.HDA.Timer;
using LantaDex.RTDB.Config.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class CycleRuleViewModel : NotificationObject
    {
        #region 属性

        private string _name;
        private int _timeFactor;
        private bool _isEnableAbsoluteTime;
        private string _description;

        private readonly CycleRule _cycleRule;

        internal string OriginName { get; set; }

        [TemplateMarkerAttributes(true)]
        public CycleRuleGroupViewModel Parent { get; internal set; }

        [TemplateMarkerAttributes(true)]
        public CycleRule CycleRule { get { return _cycleRule; } }

        [TemplateMarkerAttributes("Name", false)]
        public string Name
        {
            get { return _name; }
            set
            {
                // An invalid name is dropped without notice, so the bound control shows the old
                // value again. With a parent, the parent's own IsValidDbName decides; without one,
                // the static helper is used with its argument 12.
                if (_name != value)
                {
                    if (Parent != null)
                    {
                        if (!Parent.IsValidDbName(value))
                            return;
                    }
                    else
                    {
                        if (!NameValidationHelper.IsValidDbName(value, 12))
                            return;
                    }

                    var temp = _name;
                    _name = value;

                    RaisePropertyChanged("Name");
                    Changed();

                    // The parent's dictionary is keyed by name, so a rename removes the old key
                    // and stores this instance under the new one; the indexer assignment replaces
                    // any entry already under that key.
                    if (Parent != null)
                    {
                        Parent.CycleRuleViewModels.Remove(temp);
                        Parent.CycleRuleViewModels[_name] = this;
                    }
                }
            }
        }

        private string _timeBaseKey;

        [TemplateMarkerAttributes(true)]
        public string TimeBaseDisplay
        {
            get { return ComboboxDic.TimeBaseMode[TimeBaseKey]; }
            set { TimeBaseKey = ComboboxDic.GetKey(ComboboxDic.TimeBaseMode, value); }
        }

        [TemplateMarkerAttributes("TimeBase", false)]
        public string TimeBaseKey
        {
            get { return _timeBaseKey; }
            set
            {
                // Null, blank or unknown keys are ignored, so TimeBaseKey only ever holds a key of
                // ComboboxDic.TimeBaseMode or its initial null.
                if (_timeBaseKey != value && !string.IsNullOrWhiteSpace(value) && ComboboxDic.TimeBaseMode.ContainsKey(value))
                {
                    _timeBaseKey = value;
                    // The clamp runs before the notifications so that a reduced TimeFactor is
                    // already in place when listeners see the new base.
                    ModifyTimeFactor();

                    RaisePropertyChanged("TimeBaseDisplay");
                    RaisePropertyChanged("TimeBaseKey");
                    RaisePropertyChanged("AbsoluteTimeDisplay");
                    Changed();
                }
            }
        }

        [TemplateMarkerAttributes("TimeFactor", false)]
        public int TimeFactor
        {
            get { return _timeFactor; }
            set
            {
                // Zero and negative factors are rejected. If TimeBaseKey does not parse as a
                // TimeBase, as while it is still null, the interval limit below is skipped and any
                // positive value is accepted.
                if (_timeFactor != value && value > 0)
                {
                    TimeBase timeBase;

                    if (Enum.TryParse(TimeBaseKey, out timeBase))
                    {
                        var intervalTime = new CycleRule().GetIntervalTime(value, timeBase);

                        // A factor whose interval under the current base exceeds this limit is
                        // refused and the old factor stays.
                        if (intervalTime > 316224000000L)
                        {
                            return;
                        }
                    }

                    _timeFactor = value;
                    RaisePropertyChanged("TimeFactor");
                    Changed();
                }
            }
        }

        [TemplateMarkerAttributes("TimeIntegerCorrection", false)]
        public bool IsEnableAbsoluteTime
        {
            get { return _isEnableAbsoluteTime; }
            set
            {
                if (_isEnableAbsoluteTime != value)
                {
                    _isEnableAbsoluteTime = value;
                    RaisePropertyChanged("AbsoluteTimeDisplay");
                    Changed();
                }
            }
        }

        public string AbsoluteTimeDisplay
        {
            get
            {
                // When absolute time is off, the display shows a fixed resource text; otherwise
                // AbsoluteTime is formatted for the current base.
                if (!IsEnableAbsoluteTime)
                {
                    return Resource.SystemStartTime;
                }
                else
                    return ComboboxDic.GetFormaTime(AbsoluteTime, TimeBaseKey).ToString(ComboboxDic.GetTimeFormat(TimeBaseKey));
            }
        }

        private DateTime _absoluteTime;

        public DateTime AbsoluteTime
        {
            get { return _absoluteTime; }
            set
            {
                if (_absoluteTime != value)
                {
                    _absoluteTime = value;
                    RaisePropertyChanged("AbsoluteTimeDisplay");
                }
            }
        }

        private bool _isSelected;

        [TemplateMarkerAttributes(true)]
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }
        [TemplateMarkerAttributes("Description", false)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                    Changed();
                }
            }
        }

        #endregion

        /// <summary>
        /// Parent is assigned after Init, so the property setters Init calls find no parent and
        /// loading a rule does not mark the group changed.
        /// </summary>
        public CycleRuleViewModel(CycleRule cycleRule, CycleRuleGroupViewModel parent)
        {
            _cycleRule = cycleRule;
            Init();
            Parent = parent;
        }

        public CycleRuleViewModel()
        {
            _cycleRule = new CycleRule();
            Init();
        }

        /// <summary>
        /// Caps TimeFactor at a maximum chosen by the current time base; any base not listed,
        /// including a null key, caps it at 1. For example, with the Hour base and a TimeFactor of
        /// 100000, 100000 &gt; 87840, so TimeFactor becomes 87840 through its setter.
        /// </summary>
        public void ModifyTimeFactor()
        {
            long temp;

            if (TimeBaseKey == Convert.ToString(TimeBase.Millisecond))
            {
                temp = 632448000L;
            }
            else if (TimeBaseKey == Convert.ToString(TimeBase.Second))
            {
                temp = 316224000L;
            }
            else if (TimeBaseKey == Convert.ToString(TimeBase.Min))
            {
                temp = 5270400L;
            }
            else if (TimeBaseKey == Convert.ToString(TimeBase.Hour))
            {
                temp = 87840L;
            }
            else if (TimeBaseKey == Convert.ToString(TimeBase.Day))
            {
                temp = 3660L;
            }
            else
            {
                temp = 1L;
            }

            if (TimeFactor > temp)
            {
                TimeFactor = (int)temp;
            }
        }

        /// <summary>
        /// Only raises the flag on the parent; nothing here clears it.
        /// </summary>
        private void Changed()
        {
            if (Parent != null)
            {
                Parent.IsChanged = true;
            }
        }

        /// <summary>
        /// Does nothing when the rule is null, which leaves every property at its default.
        /// </summary>
        private void Init()
        {
            if (_cycleRule == null)
                return;

            // The name is written to the field directly, bypassing the setter's validation and
            // dictionary re-keying.
            _name = _cycleRule.Name;
            // A time base outside the combo box keys falls back to the first key. The key is set
            // before TimeFactor so that the factor is checked against the loaded base's interval
            // limit.
            TimeBaseKey = ComboboxDic.TimeBaseMode.ContainsKey(Convert.ToString(_cycleRule.TimeBase))
                ? Convert.ToString(_cycleRule.TimeBase)
                : ComboboxDic.TimeBaseMode.Keys.First();
            TimeFactor = _cycleRule.TimeFactor;
            IsEnableAbsoluteTime = _cycleRule.IsEnableAbsoluteTime;
            AbsoluteTime = _cycleRule.AbsoluteTime;
            Description = _cycleRule.Description;
        }

        /// <summary>
        /// Copies the edited values back into the wrapped rule in place. Enum.Parse throws if
        /// TimeBaseKey is null or not a TimeBase name.
        /// </summary>
        public void Flush()
        {
            if (_cycleRule == null)
                return;

            _cycleRule.Name = Name;
            _cycleRule.TimeBase = (TimeBase)Enum.Parse(typeof(TimeBase), TimeBaseKey);
            _cycleRule.TimeFactor = TimeFactor;
            _cycleRule.IsEnableAbsoluteTime = IsEnableAbsoluteTime;
            _cycleRule.Description = Description;
            _cycleRule.AbsoluteTime = AbsoluteTime;
        }

        /// <summary>
        /// Writes the current values into the given rule, or into a new one when none is passed,
        /// and returns it; the wrapped rule is left unchanged. The factor written is TimeFactor +
        /// 1, so a factor of 5 is stored as 6.
        /// </summary>
        public CycleRule CloneTo(CycleRule cycleRule = null)
        {
            if (cycleRule == null)
            {
                cycleRule = new CycleRule();
            }

            cycleRule.Name = Name;
            cycleRule.TimeBase = (TimeBase)Enum.Parse(typeof(TimeBase), TimeBaseKey);
            cycleRule.TimeFactor = TimeFactor + 1;
            cycleRule.IsEnableAbsoluteTime = IsEnableAbsoluteTime;
            cycleRule.Description = Description;
            cycleRule.AbsoluteTime = AbsoluteTime;

            return cycleRule;
        }

        /// <summary>
        /// A name passes only if it is a valid identifier, is not a keyword, passes the
        /// database-name check with argument 12, and is not already a key in the parent's
        /// dictionary.
        /// </summary>
        private bool IsValidName(string name)
        {
            if (!NameValidationHelper.IsValidIdentifierName(name) || NameValidationHelper.CheckIsKeyword(name))
                return false;

            if (!NameValidationHelper.IsValidDbName(name, 12))
            {
                return false;
            }

            if (Parent != null && Parent.CycleRuleViewModels.ContainsKey(name))
            {
                return false;
            }

            return true;
        }
    }
}
