/*
 * Wraps one alarm definition, either an AnalogAlarm or a DigitalAlarm, as an editable view model
 * that also feeds spreadsheet columns and cross-reference search and replace. Init copies the
 * wrapped alarm into private fields. Property setters change those fields, mark the owning group
 * changed and raise notifications. Save writes the fields back into the wrapped alarm, while Clone
 * writes them into a new alarm whose type follows the flags. Configure is a comma-joined summary
 * of the texts of the flagged alarm kinds, rebuilt by DisplayConfigure on every read. Fixed-value
 * child alarms travel to and from one spreadsheet cell as a braced, bracketed string, and Search
 * and Replace expose the variable path, texts and expressions as CrossRefModel nodes keyed by
 * property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Serialization;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ResourceHelpers;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using Delta.Windows.ControlCommon;
using DIAView.ElectronicSignature;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    /// <summary>
    /// Holds analog and digital settings side by side, so both sets of texts live here whatever the
    /// wrapped alarm's type, and only the set matching that type is written back. The Order values
    /// on the ExcelCellFormat attributes run from 0 to 32 and fix the column order of the sheet,
    /// whose data starts at row 1, column 0.
    /// </summary>
    [Serializable]
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class AlarmViewModel : NotificationObject, ISearchReference, ISingleReplaceRef, IReplaceVariable
    {
        /// <summary>
        /// The alarm being edited. Besides the constructors and the AlarmVariable setter, both the
        /// AlarmVariable getter and the AlarmFlag setter can replace it with a new object of the
        /// other type.
        /// </summary>
        private AlarmBase _alarmVariable;
        private AlarmGroupViewModel _alarmGroupViewModel;
        private string _name;
        private string _variablePath;
        private int _level;
        private string _description;
        private string _alarmCircuit;
        /// <summary>
        /// Bit set of AlarmTypeFlags values. Each flag, tested with a bitwise and, selects one
        /// alarm kind for the Configure summary and for the type choice in Clone.
        /// </summary>
        private int _alarmFlag;
        private string _configure;

        /// <summary>
        /// Numeric limits of an analog alarm. DisplayDefaultValue seeds them and Init overwrites
        /// them from an AnalogAlarm; for a digital alarm they keep the defaults and are not written
        /// back.
        /// </summary>
        private double _deviationDeadBandValue;
        private double _deviationTargetValue;
        private double _highHighValue;
        private double _highValue;
        private double _limitDeadBandValue;
        private double _lowerDeviationValue;
        private double _rateOfChangeValue;
        private double _lowLowValue;
        private double _lowValue;
        private double _upperDeviationValue;

        /// <summary>
        /// Message texts for the analog alarm kinds. They feed the Configure summary and appear as
        /// LANGUAGE nodes in Search.
        /// </summary>
        private string _highContent;
        private string _highHighContent;
        private string _lowContent;
        private string _lowLowContent;
        private string _lowerDeviationContent;
        private string _upperDeviationContent;
        private string _rateOfChangeContent;
        private int _rateOfChangeUnit;
        private int _delayValue;

        /// <summary>
        /// Message texts for the digital alarm kinds, written back only to a DigitalAlarm.
        /// </summary>
        private string _offAlarmContent;
        private string _offToOnAlarmContent;
        private string _onAlarmContent;
        private string _onToOffAlarmContent;

        /// <summary>
        /// Expression settings of an analog alarm, held in fields separate from the digital pair
        /// below. CloneToAlarmVariable maps each pair to the CustomerExpression properties of its
        /// own alarm type.
        /// </summary>
        private string _customerExpressionContent;
        private string _customerExpressionValue;


        private string _customerExpressionContent_onoff;
        private string _customerExpressionValue_onoff;

        private SignConfirmType _signAlarmAck;
        /// <summary>
        /// Fixed-value child alarms of an analog alarm. The ConditionAlarmChildren getter creates
        /// this lazily, and Init relies on that before adding to the field directly.
        /// </summary>
        private BufferedObservableCollection<ConditionAlarmConfigViewModel> _conditionAlarmChildren;

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public VariableGroup NVariableGroup { get; set; }

        /// <summary>
        /// Owning group, null for a detached instance. Without it, IsChanged does nothing, SetName
        /// updates no name index, and IsValidName falls back to the plain identifier check.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        internal AlarmGroupViewModel AlarmGroupViewModel
        {
            get { return _alarmGroupViewModel; }
            set { _alarmGroupViewModel = value; }
        }

        /// <summary>
        /// Writes go through SetName, so an invalid, reserved or unchanged name is ignored, while a
        /// change notification is still raised.
        /// </summary>
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        [TemplateMarkerAttributes("Name")]
        public string Name
        {
            get { return _name; }
            set { SetName(value); }
        }

        /// <summary>
        /// Reading this property reconciles the alarm type with the bound variable and may replace
        /// the wrapped alarm. Each replacement is a new alarm named after Name. It clears
        /// Configure, which raises that notification, and resets every threshold and text to the
        /// defaults without notifications. Init is not called, so name, path, level and flags stay
        /// as they were.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        internal AlarmBase AlarmVariable
        {
            get
            {
                // With a path bound, the alarm is swapped only on a mismatch: a DigitalVariable
                // with an AnalogAlarm, or an AnalogVariable with a DigitalAlarm. A matching pair,
                // or a variable the lookup cannot find, leaves the alarm as it is.
                if (!string.IsNullOrWhiteSpace(_variablePath))
                {
                    if ((Variable is DigitalVariable) && (_alarmVariable is AnalogAlarm))
                    {
                        _alarmVariable = new DigitalAlarm(Name);
                        Configure = null;
                        DisplayDefaultValue();
                    }
                    if ((Variable is AnalogVariable) && (_alarmVariable is DigitalAlarm))
                    {
                        _alarmVariable = new AnalogAlarm(Name);
                        Configure = null;
                        DisplayDefaultValue();
                    }
                }
                else
                {
                    // Without a path, the flags decide. If any of Source, Off, OffToOn or
                    // Expression is set, an AnalogVariable yields a new AnalogAlarm, whatever the
                    // current alarm type. If none of them is set, a DigitalVariable yields a new
                    // DigitalAlarm.
                    if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Source)) ||
                        Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Off)) ||
                        Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn)) ||
                        Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Expression)))
                    {
                        if (Variable is AnalogVariable)
                        {
                            _alarmVariable = new AnalogAlarm(Name);
                            Configure = null;
                            DisplayDefaultValue();
                        }
                    }
                    else
                    {
                        if (Variable is DigitalVariable)
                        {
                            _alarmVariable = new DigitalAlarm(Name);
                            Configure = null;
                            DisplayDefaultValue();
                        }
                    }
                }
                return _alarmVariable;
            }
            // A null value is ignored. The defaults are applied before Init so that fields the new
            // alarm's type does not carry, such as the digital texts when an AnalogAlarm is
            // assigned, do not keep values from the previous alarm.
            set
            {
                if (value != null)
                {
                    _alarmVariable = value;
                    DisplayDefaultValue();
                    Init();
                    RaisePropertyChanged("AlarmVariable");
                }
            }
        }

        /// <summary>
        /// Looked up afresh on every read from the "Var" variable group by VariablePath, and null
        /// when no view model matches. The AlarmVariable getter can read it twice per call.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public VariableBase Variable
        {
            get
            {
                VariableViewModel variableViewModel = VariableGroupViewModel.FindVariableViewModel(VariablePath,
                    VariableGroupViewModel.GetInstance(ProjectConfigManager.GetInstance("Var") as VariableGroup, false));
                if (variableViewModel == null) 
                    return null;
                else
                    return variableViewModel.Variable;
            }
        }

        /// <summary>
        /// Returns "N/A" when no path is bound. Reading AlarmVariable here can swap the wrapped
        /// alarm first. Every other case, including a null alarm, reports "AnalogAlarm".
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string AlarmVariableType
        {
            get
            {
                if (string.IsNullOrEmpty(VariablePath)) 
                    return "N/A";
                else if (AlarmVariable is AnalogAlarm) 
                    return "AnalogAlarm";
                else if (AlarmVariable is DigitalAlarm)
                    return "DigitalAlarm";
                else 
                    return "AnalogAlarm";
            }
        }

        /// <summary>
        /// Localized counterpart of AlarmVariableType. Only a DigitalAlarm shows the digital label;
        /// every other bound case shows the analog one.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string AlarmVariableTypeDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(VariablePath)) return "N/A";
                if (AlarmVariable is DigitalAlarm) return Resource.DigitalAlarm;
                return Resource.AnalogAlarm;
            }
        }

        /// <summary>
        /// A new path is accepted only when ValidityCheck returns non-null and, with an owning
        /// group, CheckVairableIfConfig approves it against the applet's root group. A refused
        /// value leaves the path unchanged without any notification. SetVariablePath skips the
        /// group check.
        /// </summary>
        [ExcelCellFormat(HeadName = "VariablePath", Order = 1)]
        [XmlIgnore]
        [TemplateMarkerAttributes("VariablePath")]
        public string VariablePath
        {
            get { return _variablePath; }
            set
            {
                if (_variablePath != value && ValidityCheck.VariablePathValidityCheck(value) != null)
                {
                    if (_alarmGroupViewModel != null && !_alarmGroupViewModel.CheckVairableIfConfig(_alarmGroupViewModel.AlarmGroup.AlarmAppletContext.AlarmApplet.RootGroup, value, this))
                    {
                        return;
                    }
                    _variablePath = value;
                    IsChanged();
                    RaisePropertyChanged("VariablePath");
                }
            }
        }

        /// <summary>
        /// Clamps into 0..999, so -5 stores 0 and 1200 stores 999. The equality test compares the
        /// unclamped value, so setting 1200 while Level is already 999 still marks the group
        /// changed and raises a notification.
        /// </summary>
        [ExcelCellFormat(HeadName = "Level", Order = 2)]
        [TemplateMarkerAttributes("Level")]
        public int Level
        {
            get { return _level; }
            set
            {
                if (_level != value)
                {
                    if (value < 0)
                    {
                        _level = 0;
                    }
                    else if (value > 999)
                    {
                        _level = 999;
                    }
                    else
                    {
                        _level = value;
                    }
                    IsChanged();
                    RaisePropertyChanged("Level");
                }
            }
        }

        /// <summary>
        /// Maps the level onto the AlarmLevelDictionary keys by rounding down to a multiple of 200.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string DisplayLevel
        {
            get
            {
                // Integer division does the rounding. Level 450 gives 450 / 200 = 2, times 200 =
                // 400, and 999 gives 800. A key missing from the dictionary falls back to its
                // first entry's text.
                int tempKey = (Convert.ToInt32(Level) / 200) * 200;
                return AlarmLevel.AlarmLevelDictionary.ContainsKey(tempKey) ? AlarmLevel.AlarmLevelDictionary[tempKey] : AlarmLevel.AlarmLevelDictionary.First().Value;
            }
            set
            {
                // Sets Level to the first key whose display text equals the value. Text that
                // matches no entry makes First throw InvalidOperationException, and a null or
                // empty value is ignored.
                if (!string.IsNullOrEmpty(value))
                {
                    Level = AlarmLevel.AlarmLevelDictionary.Where(item => item.Value == value).Select(item => item.Key).First();
                }
            }
        }

        /// <summary>
        /// The getter rebuilds the summary from the current flags and texts on every read. The
        /// setter stores a value and raises the notification that makes bindings read the getter
        /// again.
        /// </summary>
        [TemplateMarkerAttributes(true)]
        public string Configure
        {
            get { return DisplayConfigure(); }
            set
            {
                _configure = value;
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "AlarmFlag", Order = 3)]
        [TemplateMarkerAttributes("AlarmFlag")]
        public int AlarmFlag
        {
            get { return _alarmFlag; }
            set
            {
                // Changing the flags raises both AlarmFlag and Configure, because the summary
                // depends on them. Setting Source, Off or OffToOn on an analog or missing alarm
                // switches the wrapped alarm to an unnamed DigitalAlarm. Unlike the getter's
                // switch, this one does not reset the texts.
                if (_alarmFlag != value)
                {
                    _alarmFlag = value;
                    IsChanged();
                    RaisePropertyChanged("AlarmFlag");
                    RaisePropertyChanged("Configure");

                    if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Source)) ||
                        Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Off)) ||
                        Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn)))
                    {
                        // Name stays in its own field and is written into this alarm by Save.
                        if (_alarmVariable is AnalogAlarm || _alarmVariable == null)
                            _alarmVariable = new DigitalAlarm();
                    }
                }
            }
        }

        /// <summary>
        /// Setters without an equality check, like this one, mark the group changed and notify on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        [ExcelCellFormat(HeadName = "Description", Order = 4)]
        [TemplateMarkerAttributes("Description")]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                IsChanged();
                RaisePropertyChanged("Description");
            }
        }

        public SignConfirmType SignAlarmAck
        {
            get { return _signAlarmAck; }
            set
            {
                _signAlarmAck = value;
                IsChanged();
                RaisePropertyChanged("SignAlarmAck");
            }
        }

        [TemplateMarkerAttributes("AlarmCircuit")]
        public string AlarmCircuit
        {
            get { return _alarmCircuit; }
            set
            {
                _alarmCircuit = value;
                IsChanged();
                RaisePropertyChanged("AlarmCircuit");
            }
        }

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string GroupPath { get; set; }

        /// <summary>
        /// Never reads as null. A missing collection, including one set to null, is replaced by a
        /// new empty one on the next read.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public BufferedObservableCollection<ConditionAlarmConfigViewModel> ConditionAlarmChildren
        {
            get { return _conditionAlarmChildren ?? (_conditionAlarmChildren = new BufferedObservableCollection<ConditionAlarmConfigViewModel>()); }
            set { _conditionAlarmChildren = value; }
        }

        /// <summary>
        /// Spreadsheet form of the fixed-value children. Writing parses the text and appends only
        /// new children while keeping the existing ones, so importing the same cell twice adds
        /// nothing the second time.
        /// </summary>
        [ExcelCellFormat(HeadName = "FixValueAlarm", Order = 5)]
        [TemplateMarkerAttributes("FixValueAlarm")]
        public string ConvertSetValueChildren
        {
            get
            {
                return ConvertSettingValueChildrenToString(ConditionAlarmChildren);
            }
            set
            {
                ConvertStringToSettingValueChildren(value);
            }
        }

        [ExcelCellFormat(HeadName = "LowLowContent", Order = 6)]
        [TemplateMarkerAttributes("LowLowContent")]
        public string LowLowContent
        {
            get { return _lowLowContent; }
            set
            {
                // Content setters with an Equals guard skip unchanged values. Besides their own
                // name, they raise Configure because the summary shows these texts.
                if (!Equals(_lowLowContent, value))
                {
                    _lowLowContent = value;
                    IsChanged();
                    RaisePropertyChanged("LowLowContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "LowLowValue", Order = 7)]
        [TemplateMarkerAttributes("LowLowValue")]
        public double LowLowValue
        {
            get { return _lowLowValue; }
            // Numeric setters have no guard and raise Configure too, even though the summary lists
            // only texts, so any threshold edit refreshes it.
            set
            {
                _lowLowValue = value;
                IsChanged();
                RaisePropertyChanged("LowLowValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "LowContent", Order = 8)]
        [TemplateMarkerAttributes("LowContent")]
        public string LowContent
        {
            get { return _lowContent; }
            set
            {
                if (!Equals(_lowContent, value))
                {
                    _lowContent = value;
                    IsChanged();
                    RaisePropertyChanged("LowContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "LowValue", Order = 9)]
        [TemplateMarkerAttributes("LowValue")]
        public double LowValue
        {
            get { return _lowValue; }
            set
            {
                _lowValue = value;
                IsChanged();
                RaisePropertyChanged("LowValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "HighContent", Order = 10)]
        [TemplateMarkerAttributes("HighContent")]
        public string HighContent
        {
            get { return _highContent; }
            set
            {
                _highContent = value;
                IsChanged();
                RaisePropertyChanged("HighContent");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "HighValue", Order = 11)]
        [TemplateMarkerAttributes("HighValue")]
        public double HighValue
        {
            get { return _highValue; }
            set
            {
                _highValue = value;
                IsChanged();
                RaisePropertyChanged("HighValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "HighHighContent", Order = 12)]
        [TemplateMarkerAttributes("HighHighContent")]
        public string HighHighContent
        {
            get { return _highHighContent; }
            set
            {
                if (!Equals(_highHighContent, value))
                {
                    _highHighContent = value;
                    IsChanged();
                    RaisePropertyChanged("HighHighContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "HighHighValue", Order = 13)]
        [TemplateMarkerAttributes("HighHighValue")]
        public double HighHighValue
        {
            get { return _highHighValue; }
            set
            {
                _highHighValue = value;
                IsChanged();
                RaisePropertyChanged("HighHighValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "LimitDeadBandValue", Order = 14)]
        [TemplateMarkerAttributes("LimitDeadBandValue")]
        public double LimitDeadBandValue
        {
            get { return _limitDeadBandValue; }
            set
            {
                _limitDeadBandValue = value;
                IsChanged();
                RaisePropertyChanged("LimitDeadBandValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "UpperDeviationContent", Order = 15)]
        [TemplateMarkerAttributes("UpperDeviationContent")]
        public string UpperDeviationContent
        {
            get { return _upperDeviationContent; }
            set
            {
                if (!Equals(_upperDeviationContent, value))
                {
                    _upperDeviationContent = value;
                    IsChanged();
                    RaisePropertyChanged("UpperDeviationContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "UpperDeviationValue", Order = 16)]
        [TemplateMarkerAttributes("UpperDeviationValue")]
        public double UpperDeviationValue
        {
            get { return _upperDeviationValue; }
            set
            {
                _upperDeviationValue = value;
                IsChanged();
                RaisePropertyChanged("UpperDeviationValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "LowerDeviationContent", Order = 17)]
        [TemplateMarkerAttributes("LowerDeviationContent")]
        public string LowerDeviationContent
        {
            get { return _lowerDeviationContent; }
            set
            {
                if (!Equals(_lowerDeviationContent, value))
                {
                    _lowerDeviationContent = value;
                    IsChanged();
                    RaisePropertyChanged("LowerDeviationContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "LowerDeviationValue", Order = 18)]
        [TemplateMarkerAttributes("LowerDeviationValue")]
        public double LowerDeviationValue
        {
            get { return _lowerDeviationValue; }
            set
            {
                _lowerDeviationValue = value;
                IsChanged();
                RaisePropertyChanged("LowerDeviationValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "DeviationTargetValue", Order = 19)]
        [TemplateMarkerAttributes("DeviationTargetValue")]
        public double DeviationTargetValue
        {
            get { return _deviationTargetValue; }
            set
            {
                _deviationTargetValue = value;
                IsChanged();
                RaisePropertyChanged("DeviationTargetValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "DeviationDeadBandValue", Order = 20)]
        [TemplateMarkerAttributes("DeviationDeadBandValue")]
        public double DeviationDeadBandValue
        {
            get { return _deviationDeadBandValue; }
            set
            {
                _deviationDeadBandValue = value;
                IsChanged();
                RaisePropertyChanged("DeviationDeadBandValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "DelayValue", Order = 21)]
        [TemplateMarkerAttributes("DelayValue")]
        public int DelayValue
        {
            get { return _delayValue; }
            set
            {
                _delayValue = value;
                IsChanged();
                RaisePropertyChanged("DelayValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "RateOfChangeContent", Order = 22)]
        [TemplateMarkerAttributes("RateOfChangeContent")]
        public string RateOfChangeContent
        {
            get { return _rateOfChangeContent; }
            set
            {
                if (!Equals(_rateOfChangeContent, value))
                {
                    _rateOfChangeContent = value;
                    IsChanged();
                    RaisePropertyChanged("RateOfChangeContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "RateOfChangeValue", Order = 23)]
        [TemplateMarkerAttributes("RateOfChangeValue")]
        public double RateOfChangeValue
        {
            get { return _rateOfChangeValue; }
            set
            {
                _rateOfChangeValue = value;
                IsChanged();
                RaisePropertyChanged("RateOfChangeValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "RateOfChangeUnit", Order = 24)]
        [TemplateMarkerAttributes("RateOfChangeUnit")]
        public int RateOfChangeUnit
        {
            get { return _rateOfChangeUnit; }
            set
            {
                _rateOfChangeUnit = value;
                IsChanged();
                RaisePropertyChanged("RateOfChangeUnit");
                RaisePropertyChanged("Configure");
            }
        }

        /// <summary>
        /// Analog expression. The digital alarm uses CustomerExpressionValueOnOff instead, and
        /// Search and SearchVariable list both as EXPRESSION nodes.
        /// </summary>
        [ExcelCellFormat(HeadName = "CustomerExpressionValue", Order = 25)]
        [TemplateMarkerAttributes("CustomerExpressionValue")]
        public string CustomerExpressionValue
        {
            get { return _customerExpressionValue; }
            set
            {
                _customerExpressionValue = value;
                IsChanged();
                RaisePropertyChanged("CustomerExpressionValue");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "CustomerExpressionContent", Order = 26)]
        [TemplateMarkerAttributes("CustomerExpressionContent")]
        public string CustomerExpressionContent
        {
            get { return _customerExpressionContent; }
            set
            {
                _customerExpressionContent = value;
                IsChanged();
                RaisePropertyChanged("CustomerExpressionContent");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "OffAlarmContent", Order = 27)]
        [TemplateMarkerAttributes("OffAlarmContent")]
        public string OffAlarmContent
        {
            get { return _offAlarmContent; }
            set
            {
                if (!Equals(_offAlarmContent, value))
                {
                    _offAlarmContent = value;
                    IsChanged();
                    RaisePropertyChanged("OffAlarmContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "OnAlarmContent", Order = 28)]
        [TemplateMarkerAttributes("OnAlarmContent")]
        public string OnAlarmContent
        {
            get { return _onAlarmContent; }
            set
            {
                if (!Equals(_onAlarmContent, value))
                {
                    _onAlarmContent = value;
                    IsChanged();
                    RaisePropertyChanged("OnAlarmContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "OffToOnAlarmContent", Order = 29)]
        [TemplateMarkerAttributes("OffToOnAlarmContent")]
        public string OffToOnAlarmContent
        {
            get { return _offToOnAlarmContent; }
            set
            {
                if (!Equals(_offToOnAlarmContent, value))
                {
                    _offToOnAlarmContent = value;
                    IsChanged();
                    RaisePropertyChanged("OffToOnAlarmContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        [ExcelCellFormat(HeadName = "OnToOffAlarmContent", Order = 30)]
        [TemplateMarkerAttributes("OnToOffAlarmContent")]
        public string OnToOffAlarmContent
        {
            get { return _onToOffAlarmContent; }
            set
            {
                if (!Equals(_onToOffAlarmContent, value))
                {
                    _onToOffAlarmContent = value;
                    IsChanged();
                    RaisePropertyChanged("OnToOffAlarmContent");
                    RaisePropertyChanged("Configure");
                }
            }
        }

        /// <summary>
        /// Digital counterpart of CustomerExpressionValue. CloneToAlarmVariable writes it to a
        /// DigitalAlarm's CustomerExpressionValue.
        /// </summary>
        [ExcelCellFormat(HeadName = "CustomerExpressionValueOnOff", Order = 31)]
        [TemplateMarkerAttributes("CustomerExpressionValueOnOff")]
        public string CustomerExpressionValueOnOff
        {
            get { return _customerExpressionValue_onoff; }
            set
            {
                _customerExpressionValue_onoff = value;
                IsChanged();
                RaisePropertyChanged("CustomerExpressionValueOnOff");
                RaisePropertyChanged("Configure");
            }
        }

        [ExcelCellFormat(HeadName = "CustomerExpressionContentOnOff", Order = 32)]
        [TemplateMarkerAttributes("CustomerExpressionContentOnOff")]
        public string CustomerExpressionContentOnOff
        {
            get { return _customerExpressionContent_onoff; }
            set
            {
                _customerExpressionContent_onoff = value;
                IsChanged(); 
                RaisePropertyChanged("CustomerExpressionContentOnOff");
                RaisePropertyChanged("Configure");
            }
        }

        /// <summary>
        /// Accepts a value only when it differs from the current name, passes IsValidName and is
        /// not a keyword. With an owning group and isPaste false, the group's AlarmViewModels entry
        /// moves from the old name to the new one. Name is raised even when the value is refused,
        /// which lets a binding read back the unchanged name.
        /// </summary>
        internal void SetName(string value, bool isPaste = false)
        {
            if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value))
            {
                string oldName = _name;
                _name = value;
                if (AlarmGroupViewModel != null && !isPaste)
                {
                    // The old name is null before the first successful naming, so there is no
                    // entry to remove then.
                    if (oldName != null)
                        AlarmGroupViewModel.AlarmViewModels.Remove(oldName);
                    AlarmGroupViewModel.AlarmViewModels.Add(_name, this);
                }
                IsChanged();
            }
            RaisePropertyChanged("Name");
        }

        /// <summary>
        /// Defaults come first, then Init, so fields the given alarm's type lacks keep their
        /// defaults. The group is stored before Init, so the setter calls inside Init mark that
        /// group changed.
        /// </summary>
        public AlarmViewModel(AlarmBase alarmVariable, AlarmGroupViewModel alarmGroupViewModel)
        {
            _alarmVariable = alarmVariable;
            _alarmGroupViewModel = alarmGroupViewModel;
            DisplayDefaultValue();
            Init();
        }

        /// <summary>
        /// Detached instance over a new AnalogAlarm. DisplayDefaultValue is not called here, so the
        /// digital texts start as null while the analog fields come from the new alarm.
        /// </summary>
        public AlarmViewModel()
        {
            _alarmVariable = new AnalogAlarm();
            Init();
        }

        /// <summary>
        /// Writes the backing fields directly, with no notifications and no IsChanged. The defaults
        /// order the limits LowLow 10 &lt; Low 30 &lt; High 70 &lt; HighHigh 90, with lower
        /// deviation 20 and upper deviation 80, and the texts come from localized resources. The
        /// two expression values are not reset.
        /// </summary>
        public void DisplayDefaultValue()
        {
            _deviationDeadBandValue = 0.0;
            _deviationTargetValue = 0.0;
            _highHighValue = 90;
            _highValue = 70;
            _limitDeadBandValue = 0.0;
            _lowerDeviationValue = 20;
            _rateOfChangeValue = 0.0;
            _lowLowValue = 10;
            _lowValue = 30;
            _upperDeviationValue = 80;

            _highContent = Resource.High;
            _highHighContent = Resource.HighHigh;
            _lowContent = Resource.Low;
            _lowLowContent = Resource.LowLow;
            _lowerDeviationContent = Resource.SmallDeviation;
            _upperDeviationContent = Resource.LargeDeviation;
            _rateOfChangeContent = Resource.Rate;
            _rateOfChangeUnit = 1;
            _delayValue = 0;
            _customerExpressionContent = Resource.Alarm_Expression;
            // The ON and OFF resource texts are trimmed, and a null resource stays null.
            _offAlarmContent = Resource.OFF == null ? null : Resource.OFF.Trim();
            _offToOnAlarmContent = Resource.FromOFFToOn;
            _onAlarmContent = Resource.ON == null ? null : Resource.ON.Trim();
            _onToOffAlarmContent = Resource.FromONToOFF;
            _customerExpressionContent_onoff = Resource.Alarm_Expression;
          }

        /// <summary>
        /// Builds the Configure summary. For an analog alarm, flags are checked in the order
        /// LowLow, Low, High, HighHigh, DeviationLower, DeviationUpper, Rate, Expression, followed
        /// by the enabled fixed-value children that have a text. Each text is resolved through
        /// GetResourceValue for the development culture. The first text found starts the string,
        /// and later ones are appended after a comma, so Low plus High gives the two resolved texts
        /// as "low,high". With no wrapped alarm, the result is an empty string.
        /// </summary>
        private string DisplayConfigure()
        {
            string configure = "";
            IResourceCommand resourceCommand = ProjectObjectManager.GetInstance<IResourceCommand>();
            var cul = resourceCommand.GetDevCulture();
            AnalogAlarm analogAlarm = _alarmVariable as AnalogAlarm;
            if (analogAlarm != null)
            {
                // While the string is still empty, a flagged text replaces it instead of being
                // appended. A first text that resolves to empty therefore leaves no leading comma
                // and is overwritten by the next one.
                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Low_Low)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, LowLowContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Low_Low)))
                {
                    configure += "," + resourceCommand.GetResourceValue(cul, LowLowContent);
                }

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Low)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, LowContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Low)))
                    configure += "," + resourceCommand.GetResourceValue(cul, LowContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.High)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, HighContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.High)))
                    configure += "," + resourceCommand.GetResourceValue(cul, HighContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.High_High)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, HighHighContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.High_High)))
                    configure += "," + resourceCommand.GetResourceValue(cul, HighHighContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.DeviationLower)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, LowerDeviationContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.DeviationLower)))
                    configure += "," + resourceCommand.GetResourceValue(cul, LowerDeviationContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.DeviationUpper)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, UpperDeviationContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.DeviationUpper)))
                    configure += "," + resourceCommand.GetResourceValue(cul, UpperDeviationContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Rate)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, RateOfChangeContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Rate)))
                    configure += "," + resourceCommand.GetResourceValue(cul, RateOfChangeContent);

                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Expression)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, CustomerExpressionContent);
                else if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Expression)))
                    configure += "," + resourceCommand.GetResourceValue(cul, CustomerExpressionContent);

                // ConditionAlarmChildren never reads as null, so this block runs for every analog
                // alarm. An empty collection adds nothing, and disabled children or children with
                // an empty text are skipped.
                if (ConditionAlarmChildren != null || ConditionAlarmChildren.Count > 0)
                {
                    foreach (var child in ConditionAlarmChildren.Where(child => child.IsEnable))
                    {
                        if (string.IsNullOrEmpty(configure) && !string.IsNullOrEmpty(child.SettingValueContent))
                        {
                            configure = resourceCommand.GetResourceValue(cul, child.SettingValueContent);

                        }
                        else if (!string.IsNullOrEmpty(configure) && !string.IsNullOrEmpty(child.SettingValueContent))
                        {

                            configure += "," + resourceCommand.GetResourceValue(cul, child.SettingValueContent);
                        }
                    }
                }
            }
            // For a digital alarm, only the first flag set in the order Source, Off, OffToOn,
            // Expression contributes, because each test needs the string to be empty. OffToOn
            // contributes two texts at once, the on-to-off text and then the off-to-on text,
            // joined by a comma.
            DigitalAlarm digitalAlarm = _alarmVariable as DigitalAlarm;
            if (digitalAlarm != null)
            {
                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Source)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, OnAlarmContent);
                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Off)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, OffAlarmContent);
                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, OnToOffAlarmContent) + "," + resourceCommand.GetResourceValue(cul, OffToOnAlarmContent);
                if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Expression)) && string.IsNullOrEmpty(configure))
                    configure = resourceCommand.GetResourceValue(cul, CustomerExpressionContentOnOff);
            };
            return configure;
        }

        /// <summary>
        /// Copies the wrapped alarm into the view model. Name, path, level and flags go straight to
        /// their fields. Description, AlarmCircuit and SignAlarmAck go through their setters, so
        /// every Init raises those notifications and marks an owning group changed. A null alarm
        /// yields an empty name, path, description and circuit, level 0 and unchanged flags.
        /// </summary>
        private void Init()
        {
            _name = _alarmVariable == null ? "" : _alarmVariable.Name;
            _variablePath = _alarmVariable == null ? "" : _alarmVariable.VariablePath;
            _level = _alarmVariable == null ? 0 : _alarmVariable.Level;
            if (_alarmVariable != null) _alarmFlag = _alarmVariable.AlarmType;
            Description = _alarmVariable == null || _alarmVariable.Description == null ? "" : _alarmVariable.Description;
            AlarmCircuit = _alarmVariable == null || _alarmVariable.AlarmCircuit == null ? "" : _alarmVariable.AlarmCircuit;
            SignAlarmAck = _alarmVariable == null ? 0 : _alarmVariable.SignAlarmAck;

            AnalogAlarm analogAlarm = _alarmVariable as AnalogAlarm;
            if (analogAlarm != null)
            {
                _deviationDeadBandValue = analogAlarm.DeviationDeadBandValue;
                _deviationTargetValue = analogAlarm.DeviationTargetValue;
                _highHighValue = analogAlarm.HighHighValue;
                _highValue = analogAlarm.HighValue;
                _limitDeadBandValue = analogAlarm.LimitDeadBandValue;
                _lowerDeviationValue = analogAlarm.LowerDeviationValue;
                _rateOfChangeValue = analogAlarm.RateOfChangeValue;
                _lowLowValue = analogAlarm.LowLowValue;
                _lowValue = analogAlarm.LowValue;
                _upperDeviationValue = analogAlarm.UpperDeviationValue;

                _highContent = analogAlarm.HighContent;
                _highHighContent = analogAlarm.HighHighContent;
                _lowContent = analogAlarm.LowContent;
                _lowLowContent = analogAlarm.LowLowContent;
                _lowerDeviationContent = analogAlarm.LowerDeviationContent;
                _upperDeviationContent = analogAlarm.UpperDeviationContent;
                _rateOfChangeContent = analogAlarm.RateOfChangeContent;
                _rateOfChangeUnit = analogAlarm.RateOfChangeUnit;
                _delayValue = analogAlarm.DelayValue;
                _customerExpressionContent = analogAlarm.CustomerExpressionContent;
                _customerExpressionValue = analogAlarm.CustomerExpressionValue;

                // Reading ConditionAlarmChildren here creates the collection if needed, which lets
                // the loop below add to the field directly.
                ConditionAlarmChildren.Clear();
                if (analogAlarm.ConditionAlarmChildren != null)
                {
                    foreach (var child in analogAlarm.ConditionAlarmChildren)
                    {
                        _conditionAlarmChildren.Add(new ConditionAlarmConfigViewModel(child));
                    }
                }
                // Has to follow the copies above, because DisplayConfigure reads the flags and
                // texts just loaded.
                _configure = DisplayConfigure();
                return;
            };
            DigitalAlarm digitalAlarm = _alarmVariable as DigitalAlarm;
            if (digitalAlarm != null)
            {
                _onAlarmContent = digitalAlarm.OnAlarmContent;
                _offAlarmContent = digitalAlarm.OffAlarmContent;
                _onToOffAlarmContent = digitalAlarm.OnToOffAlarmContent;
                _offToOnAlarmContent = digitalAlarm.OffToOnAlarmContent;
                _customerExpressionValue_onoff = digitalAlarm.CustomerExpressionValue;
                _customerExpressionContent_onoff = digitalAlarm.CustomerExpressionContent;
                _configure = DisplayConfigure();
            };
        }

        /// <summary>
        /// Writes the view-model state into the given alarm, which is the wrapped one under Save or
        /// a new one under Clone; null is ignored. The common fields are always written, then only
        /// the analog or only the digital fields, matching the target's type, so texts of the other
        /// kind stay only in this view model.
        /// </summary>
        private void CloneToAlarmVariable(AlarmBase alarmVariable)
        {
            if (alarmVariable == null) return;
            alarmVariable.Name = Name;
            alarmVariable.VariablePath = VariablePath;
            alarmVariable.Level = Level;
            alarmVariable.Description = _description;
            alarmVariable.AlarmCircuit = _alarmCircuit;
            alarmVariable.AlarmType = AlarmFlag;
            alarmVariable.SignAlarmAck = SignAlarmAck;

            AnalogAlarm analogAlarm = alarmVariable as AnalogAlarm;
            if (analogAlarm != null)
            {
                analogAlarm.DeviationDeadBandValue = DeviationDeadBandValue;
                analogAlarm.DeviationTargetValue = DeviationTargetValue;
                analogAlarm.HighContent = HighContent;
                analogAlarm.HighHighContent = HighHighContent;
                analogAlarm.HighHighValue = HighHighValue;
                analogAlarm.HighValue = HighValue;
                analogAlarm.LimitDeadBandValue = LimitDeadBandValue;
                analogAlarm.LowContent = LowContent;
                analogAlarm.LowerDeviationContent = LowerDeviationContent;
                analogAlarm.LowerDeviationValue = LowerDeviationValue;
                analogAlarm.LowLowContent = LowLowContent;
                analogAlarm.LowLowValue = LowLowValue;
                analogAlarm.LowValue = LowValue;
                analogAlarm.RateOfChangeContent = RateOfChangeContent;
                analogAlarm.RateOfChangeUnit = RateOfChangeUnit;
                analogAlarm.RateOfChangeValue = RateOfChangeValue;
                analogAlarm.UpperDeviationContent = UpperDeviationContent;
                analogAlarm.UpperDeviationValue = UpperDeviationValue;
                analogAlarm.DelayValue = DelayValue;
                analogAlarm.CustomerExpressionValue = CustomerExpressionValue;
                analogAlarm.CustomerExpressionContent = CustomerExpressionContent;
         
                // The target's child list is cleared first, so repeated saves do not duplicate
                // children. Each child's Save is called before its AnalogConditionAlarm is taken
                // into the list.
                analogAlarm.ConditionAlarmChildren.Clear();
                if (ConditionAlarmChildren != null)
                {
                    foreach (var child in ConditionAlarmChildren)
                    {
                        child.Save();
                        analogAlarm.ConditionAlarmChildren.Add(child.AnalogConditionAlarm);
                    }
                }
            };
            DigitalAlarm digitalAlarm = alarmVariable as DigitalAlarm;
            if (digitalAlarm != null)
            {
                digitalAlarm.OnAlarmContent = OnAlarmContent;
                digitalAlarm.OffAlarmContent = OffAlarmContent;
                digitalAlarm.OnToOffAlarmContent = OnToOffAlarmContent;
                digitalAlarm.OffToOnAlarmContent = OffToOnAlarmContent;
                digitalAlarm.CustomerExpressionContent = CustomerExpressionContentOnOff;
                digitalAlarm.CustomerExpressionValue = CustomerExpressionValueOnOff;
            };
        }

        /// <summary>
        /// Only flags the owning group as modified, and does nothing without a group.
        /// </summary>
        private void IsChanged()
        {
            if (_alarmGroupViewModel != null) _alarmGroupViewModel.IsChanged = true;
        }

        /// <summary>
        /// Null or empty names are refused. A name for which KeysVerify.VerifyAlarmName returns
        /// true is also refused, with a tips window shown only when attached to a group. Otherwise
        /// the group's own rules decide, or the plain identifier check decides for a detached
        /// instance.
        /// </summary>
        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            if (LantaDex.RTDB.Config.Common.KeysVerify.VerifyAlarmName(name))
            {
                if (_alarmGroupViewModel != null)
                {
                    LantaDex.RTDB.Config.Common.KeysVerify.ShowAlarmVerifyTipsWindow();
                }
                return false;
            }

            return _alarmGroupViewModel == null ? NameValidationHelper.IsValidIdentifierName(name) : _alarmGroupViewModel.IsValidName(name);
        }

        /// <summary>
        /// Clears the path field directly, with no notification and no IsChanged.
        /// </summary>
        internal void SetVariablePathNull()
        {
            _variablePath = null;
        }

        /// <summary>
        /// Writes into the wrapped alarm as it is. Unlike Clone, it never changes the alarm's type.
        /// </summary>
        public void Save()
        {
            CloneToAlarmVariable(_alarmVariable);
        }

        /// <summary>
        /// Returns a new alarm, leaving the wrapped one untouched. Any of the Source, Off or OffToOn
        /// flags, the Expression flag on an alarm that is not analog, or a digital wrapped alarm,
        /// selects DigitalAlarm; otherwise AnalogAlarm is used.
        /// </summary>
        public AlarmBase Clone()
        {
            AlarmBase alarmVariable;
            // For example, flags with only Expression set over a wrapped AnalogAlarm give an
            // AnalogAlarm, while the same flags over a null wrapped alarm give a DigitalAlarm. An
            // AnalogAlarm result receives only the analog fields from CloneToAlarmVariable.
            if (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Source)) ||
                Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Off)) ||
                Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.OffToOn)) ||
                (Convert.ToBoolean(AlarmFlag & Convert.ToInt32(AlarmTypeFlags.Expression)) && !(_alarmVariable is AnalogAlarm)) ||
                _alarmVariable is DigitalAlarm)
                alarmVariable = new DigitalAlarm(Name);
            else
            {
                alarmVariable = new AnalogAlarm(Name);
            }
            CloneToAlarmVariable(alarmVariable);
            return alarmVariable;
        }

        /// <summary>
        /// Serializes the fixed-value children for the FixValueAlarm spreadsheet column. Each child
        /// becomes four bracketed "label:value" fields inside braces, with children separated by
        /// commas. The labels are the localized Resource strings, and each child ends with a
        /// single "}". Example, shown with placeholder labels, for one enabled
        /// child 5 / "Hi" / "d": "{[En:True],[Val:5],[Text:Hi],[Desc:d]}". An empty list gives an
        /// empty string.
        /// </summary>
        private string ConvertSettingValueChildrenToString(IEnumerable<ConditionAlarmConfigViewModel> lists)
        {
            string tempStr = "";
            foreach (var prop in lists)
            {
                tempStr += string.IsNullOrEmpty(tempStr) ? "{" : ",{";
                // A bool concatenates as "True" or "False", which the parser compares in lower
                // case.
                tempStr += "[" + Resource.IsEnable + ":" + prop.IsEnable + "]";
                // Fields are written without escaping. When read back, the lazy patterns end a
                // field at the first "]" and a child at the first "}", so texts containing those
                // characters do not parse back intact.
                tempStr += ",[" + Resource.SettingValue + ":" + prop.SettingValue + "]";
                tempStr += ",[" + Resource.AlarmText + ":" + prop.SettingValueContent + "]";
                tempStr += ",[" + Resource.Description + ":" + prop.Description + "]}";
            }
            return tempStr;
        }

        /// <summary>
        /// Null or empty text changes nothing. Each lazy "{...}" match is one child and must
        /// contain exactly four "[...]" fields, or it is skipped. A parsed child is added only when
        /// no existing child has an equal SettingValue, so with two children both carrying value 5,
        /// the second is dropped.
        /// </summary>
        private void ConvertStringToSettingValueChildren(string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            string pattern = @"\{.*?\}";
            List<string> propertyListStr = AnalyzeSettingValueChildren(pattern, value);
            if (propertyListStr.Count <= 0)
            {

            }
            else
            {
                foreach (string propertyList in propertyListStr)
                {
                    ConditionAlarmConfigViewModel conditionAlarm;
                    string patternForProperty = @"\[.*?\]";
                    List<string> propertyLists = AnalyzeSettingValueChildren(patternForProperty, propertyList);
                    if (propertyLists.Count != 4)
                    {
                    }
                    else
                    {
                        conditionAlarm = ConvertStringListToSetValueAlarm(propertyLists);
                        bool flag = false;
                        if (conditionAlarm != null)
                        {
                            // The duplicate test uses exact double equality on SettingValue. It
                            // compares against children already present, including ones added
                            // earlier from the same text.
                            if (ConditionAlarmChildren.Where(child => child.SettingValue == conditionAlarm.SettingValue).Any())
                            {
                                flag = true;
                            }
                            if (!flag)
                            {
                                ConditionAlarmChildren.Add(conditionAlarm);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fields are read by position, not by label. The text before the first colon is ignored,
        /// so cells written with labels in another language still parse. Position 0 sets IsEnable,
        /// 1 SettingValue, 2 the alarm text and 3 the description.
        /// </summary>
        private ConditionAlarmConfigViewModel ConvertStringListToSetValueAlarm(List<string> propertyLists)
        {
            ConditionAlarmConfigViewModel conditionAlarmChildren = new ConditionAlarmConfigViewModel(new AnalogConditionAlarm());
            for (int i = 0; i < propertyLists.Count; i++)
            {
                // Brackets are stripped from both ends, then the text after the first colon is
                // kept and trimmed, so "[Val: 5 ]" gives "5". A field with no colon has IndexOf
                // -1, so Substring(0) keeps the whole text.
                string originalValue = propertyLists[i].Trim('[', ']');
                try
                {
                    int indexTempValue = originalValue.IndexOf(':');
                    if (originalValue.Length > indexTempValue)
                    {
                        originalValue = originalValue.Substring(originalValue.IndexOf(':') + 1).Trim();
                    }
                    else
                    {
                        originalValue = "";
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                switch (i)
                {
                    case 0:
                        // Any text other than "true" in any letter case, including an empty one,
                        // leaves the child disabled.
                        bool isEnbale = originalValue.ToLower() == "true";
                        conditionAlarmChildren.IsEnable = isEnbale;
                        break;
                    case 1:
                        try
                        {
                            double settingValue = Convert.ToDouble(originalValue);
                            // Parsing clears AlarmLevel.FixValueList here and again before
                            // returning, so whatever it held is gone after any parsed child.
                            AlarmLevel.FixValueList.Clear();
                            conditionAlarmChildren.SettingValue = settingValue;
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                        break;
                    case 2:
                        // An empty text or description keeps whatever the new
                        // ConditionAlarmConfigViewModel started with.
                        if (!string.IsNullOrEmpty(originalValue))
                        {
                            conditionAlarmChildren.SettingValueContent = originalValue;
                        }
                        break;
                    case 3:
                        if (!string.IsNullOrEmpty(originalValue))
                        {
                            conditionAlarmChildren.Description = originalValue;
                        }
                        break;
                }
            }
            AlarmLevel.FixValueList.Clear();
            return conditionAlarmChildren;
        }

        /// <summary>
        /// Returns the text of every match in order of appearance. By default "." does not match a
        /// newline, so a child or field split across lines is not found.
        /// </summary>
        private List<string> AnalyzeSettingValueChildren(string pattern, string value)
        {
            Regex rg = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection collections = rg.Matches(value);
            List<string> proList = collections.Cast<object>().Select(match => match.ToString()).ToList();
            return (proList);
        }

        /// <summary>
        /// Builds the full cross-reference tree: a root for the alarm with its group path, then a
        /// VARIABLE node, LANGUAGE nodes for each alarm text and the description, and EXPRESSION
        /// nodes for both expression values. An alarm without a bound path is left out by returning
        /// null. Each child's DisplayType is the property name that GetActualContent and
        /// SetActualContent switch on.
        /// </summary>
        public CrossRefModel Search()
        {
            if (string.IsNullOrWhiteSpace(VariablePath)) return null;

            CrossRefModel rootNode = new CrossRefModel
            {
                Name = Name,
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = _alarmGroupViewModel == null ? null : _alarmGroupViewModel.AlarmGroup.AbsolutePath,
                    TypeInfo = new TypeInfo
                    {
                        DisplayType = "AlarmVariable"
                    }
                }
            };

            // Must stay the first child, because both Replace overloads read the replacement path
            // from node.Children[0].
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "VarialbePath",
                ModelInfo = new ModelInfo()
                {
                    Text = VariablePath,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.VARIABLE,
                        DisplayType = "VariablePath",
                        DisplayName = Resource.VariablePath
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "LowContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _lowContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "LowContent",
                        DisplayName = Resource.LowContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "LowLowContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _lowLowContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "LowLowContent",
                        DisplayName = Resource.LowLowContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "HighContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _highContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "HighContent",
                        DisplayName = Resource.HighContent
                    }
                }

            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "HighHighContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _highHighContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "HighHighContent",
                        DisplayName = Resource.HighHighContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "UpperDeviationContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _upperDeviationContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "UpperDeviationContent",
                        DisplayName = Resource.UpperDeviationContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "LowerDeviationContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _lowerDeviationContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "LowerDeviationContent",
                        DisplayName = Resource.LowerDeviationContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "RateOfChangeContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _rateOfChangeContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "RateOfChangeContent",
                        DisplayName = Resource.RateOfChangeContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "CustomerExpressionContent",
                        DisplayName = Resource.CustomerExpressionContent
                    }
                }
            }); 

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "OffAlarmContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _offAlarmContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "OffAlarmContent",
                        DisplayName = Resource.OffAlarmContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "OnAlarmContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _onAlarmContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "OnAlarmContent",
                        DisplayName = Resource.OnAlarmContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "OnToOffAlarmContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _onToOffAlarmContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "OnToOffAlarmContent",
                        DisplayName = Resource.OnToOffAlarmContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "OffToOnAlarmContent",
                ModelInfo = new ModelInfo()
                {
                    Text = _offToOnAlarmContent,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "OffToOnAlarmContent",
                        DisplayName = Resource.OffToOnAlarmContent
                    }
                }
            });
            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionContentOnOff",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionContent_onoff,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "CustomerExpressionContentOnOff",
                        DisplayName = Resource.Alarm_ExpressionContent
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "Description",
                ModelInfo = new ModelInfo()
                {
                    Text = _description,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.LANGUAGE,
                        DisplayType = "Description",
                        DisplayName = Resource.Description
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionValue",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionValue,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.EXPRESSION,
                        DisplayType = "CustomerExpressionValue",
                        DisplayName = Resource.CustomerExpressionValue
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionValueOnOff",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionValue_onoff,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.EXPRESSION,
                        DisplayType = "CustomerExpressionValueOnOff",
                        DisplayName = Resource.CustomerExpressionValueOnOff
                    }
                }
            });

            return rootNode;
        }

        /// <summary>
        /// Applies an edited tree produced by Search. A VARIABLE child sets the path from the first
        /// child through the VariablePath setter. EXPRESSION children set the matching expression
        /// by DisplayType, and LANGUAGE children go to SetActualContent. Returns true for any
        /// non-null node, even when the path was refused.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            if (node == null) return false;

            foreach (var child in node.Children)
            {
                if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.VARIABLE)
                {
                    ReplaceVariable(node.Children[0].ModelInfo.Text);
                }
                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.EXPRESSION && child?.ModelInfo?.TypeInfo?.DisplayType == "CustomerExpressionValue")
                {
                    CustomerExpressionValue = child.ModelInfo.Text;
                }
                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.EXPRESSION && child?.ModelInfo?.TypeInfo?.DisplayType == "CustomerExpressionValueOnOff")
                {
                    CustomerExpressionValueOnOff = child.ModelInfo.Text;
                }
                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.LANGUAGE)
                {
                    // Only an exactly empty text triggers the fallback, where
                    // AnalyzeResourceHelper.GetDefaultContent is given the current text of that
                    // property. A null text is passed on unchanged.
                    string setvalue = object.Equals(child.ModelInfo.Text, string.Empty) ? AnalyzeResourceHelper.GetDefaultContent(GetActualContent(child.ModelInfo.TypeInfo.DisplayType)) : child.ModelInfo.Text;
                    SetActualContent(child.ModelInfo.TypeInfo.DisplayType, setvalue);
                }
            }

            return true;
        }

        /// <summary>
        /// Works like the other overload but counts a refused path. After ReplaceVariable, a
        /// VariablePath that differs from the requested text means the setter rejected it, and
        /// ReplacedErrorCount is incremented.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            if (node == null) return false;

            foreach (var child in node.Children)
            {
                if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.VARIABLE)
                {
                    ReplaceVariable(node.Children[0].ModelInfo.Text);
                    if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text))
                    {
                        replaceInfo.ReplacedErrorCount++;
                    }
                }
                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.EXPRESSION && child?.ModelInfo?.TypeInfo?.DisplayType == "CustomerExpressionValue")
                {
                    CustomerExpressionValue = child.ModelInfo.Text;
                }
                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.EXPRESSION && child?.ModelInfo?.TypeInfo?.DisplayType == "CustomerExpressionValueOnOff")
                {
                    CustomerExpressionValueOnOff = child.ModelInfo.Text;
                }

                else if (child.ModelInfo.TypeInfo.CrossRefType == CrossRefType.LANGUAGE)
                {
                    string setvalue = object.Equals(child.ModelInfo.Text, string.Empty) ? AnalyzeResourceHelper.GetDefaultContent(GetActualContent(child.ModelInfo.TypeInfo.DisplayType)) : child.ModelInfo.Text;
                    SetActualContent(child.ModelInfo.TypeInfo.DisplayType, setvalue);
                }
            }

            return true;
        }

        /// <summary>
        /// Reading AlarmVariable first lets a type mismatch swap the alarm before the summary is
        /// rebuilt, and the Configure setter then notifies bindings. A null alarm leaves Configure
        /// as it is.
        /// </summary>
        public void DisPlayConfigStr()
        {
            if (AlarmVariable == null)
            {
                return;
            }
            Configure = DisplayConfigure();
        }

        /// <summary>
        /// The names match the DisplayType values that Search gives LANGUAGE nodes. An unknown name
        /// sets nothing, yet Configure is still raised.
        /// </summary>
        internal void SetActualContent(string propertyName, string value)
        {
            switch (propertyName)
            {
                case "HighContent": HighContent = value; break;
                case "HighHighContent": HighHighContent = value; break;
                case "LowContent": LowContent = value; break;
                case "LowLowContent": LowLowContent = value; break;
                case "UpperDeviationContent": UpperDeviationContent = value; break;
                case "LowerDeviationContent": LowerDeviationContent = value; break;
                case "RateOfChangeContent": RateOfChangeContent = value; break;
                case "CustomerExpressionContent": CustomerExpressionContent = value; break;
                case "OnAlarmContent": OnAlarmContent = value; break;
                case "OffAlarmContent": OffAlarmContent = value; break;
                case "OnToOffAlarmContent": OnToOffAlarmContent = value; break;
                case "OffToOnAlarmContent": OffToOnAlarmContent = value; break;
                case "CustomerExpressionContentOnOff": CustomerExpressionContentOnOff = value; break;
            }
            RaisePropertyChanged("Configure");
        }

        /// <summary>
        /// Reads the backing fields without side effects, and an unknown name returns string.Empty.
        /// </summary>
        internal string GetActualContent(string propertyName)
        {
            switch (propertyName)
            {
                case "HighContent": return _highContent;
                case "HighHighContent": return _highHighContent;
                case "LowContent": return _lowContent;
                case "LowLowContent": return _lowLowContent;
                case "UpperDeviationContent": return _upperDeviationContent;
                case "LowerDeviationContent": return _lowerDeviationContent;
                case "RateOfChangeContent": return _rateOfChangeContent;
                case "CustomerExpressionContent": return _customerExpressionContent;
                case "OffAlarmContent": return _offAlarmContent;
                case "OnAlarmContent": return _onAlarmContent;
                case "OffToOnAlarmContent": return _offToOnAlarmContent;
                case "OnToOffAlarmContent": return _onToOffAlarmContent;
                case "CustomerExpressionContentOnOff": return CustomerExpressionContentOnOff;
            }
            return string.Empty;
        }

        /// <summary>
        /// A narrower tree than Search, holding only the variable path and both expression values,
        /// in the same shape so Replace can apply it. Returns null when no path is bound.
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            if (string.IsNullOrWhiteSpace(VariablePath)) return null;

            CrossRefModel rootNode = new CrossRefModel
            {
                Name = Name,
                ModelInfo = new ModelInfo
                {
                    IsObj = true,
                    ParentAbsolutePath = _alarmGroupViewModel == null ? null : _alarmGroupViewModel.AlarmGroup.AbsolutePath,
                    TypeInfo = new TypeInfo
                    {
                        DisplayType = "AlarmVariable"
                    }
                }
            };

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "VarialbePath",
                ModelInfo = new ModelInfo()
                {
                    Text = VariablePath,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.VARIABLE,
                        DisplayType = "VariablePath",
                        DisplayName = Resource.VariablePath
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionValue",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionValue,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.EXPRESSION,
                        DisplayType = "CustomerExpressionValue",
                        DisplayName = Resource.CustomerExpressionValue
                    }
                }
            });

            rootNode.Children.Add(new CrossRefModel()
            {
                Name = "CustomerExpressionValueOnOff",
                ModelInfo = new ModelInfo()
                {
                    Text = _customerExpressionValue_onoff,
                    TypeInfo = new TypeInfo()
                    {
                        CrossRefType = CrossRefType.EXPRESSION,
                        DisplayType = "CustomerExpressionValueOnOff",
                        DisplayName = Resource.CustomerExpressionValueOnOff
                    }
                }
            });
            return rootNode;
        }

        /// <summary>
        /// Follows the same rules as the VariablePath setter, except that the owning group's
        /// CheckVairableIfConfig is not consulted.
        /// </summary>
        public void SetVariablePath(string variablePath)
        {
            if (_variablePath != variablePath && ValidityCheck.VariablePathValidityCheck(variablePath) != null)
            {
                _variablePath = variablePath;
                IsChanged();
                RaisePropertyChanged("VariablePath");
            }
        }

        /// <summary>
        /// Goes through the VariablePath setter, so the group check applies. IsChanged runs even
        /// when the path is refused.
        /// </summary>
        public void ReplaceVariable(string newVariable)
        {
            VariablePath = newVariable;
            IsChanged();
        }

    }
}
