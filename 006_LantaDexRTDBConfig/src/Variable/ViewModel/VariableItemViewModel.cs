using System;
using System.Globalization;
using Delta.Windows.ControlCommon;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// A row of the variable editor: one variable (or structure variable) of a group. Edits mark the group
    /// changed; the group's Save writes the rows back to its variables.
    /// </summary>
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class VariableViewModel : NotificationObject, IViewVariable
    {
        private const double DefaultMaxValue = 9.9999999E+07;
        private VariableBase _variable;
        private StructVariable _structVariable;
        private string _name;
        private string _variableType;
        private string _initValue;
        private double? _maxValue;
        private double? _minValue;
        private double? _deadBand;
        private bool? _isInitValueSaved;
        private bool? _isVariablePersistent;
        private int? _decimalPlaces;
        private string _engineeringUnit;
        private string _description;
        private string _extendedDomain;

        /// <summary>
        /// A new number variable, in no group.
        /// </summary>
        public VariableViewModel() : this(new AnalogVariable { MaxValue = DefaultMaxValue, MinValue = -DefaultMaxValue }, null)
        {
        }

        public VariableViewModel(VariableBase variable, VariableGroupViewModel variableGroupViewModel)
        {
            VariableGroupViewModel = variableGroupViewModel;
            _variable = variable;
            Init();
        }

        /// <summary>
        /// A row of a structure variable of the group.
        /// </summary>
        public VariableViewModel(StructVariable structVariable, VariableGroupViewModel variableGroupViewModel)
            : this(new AnalogVariable(structVariable.Name), variableGroupViewModel)
        {
            StructVariable = structVariable;
        }

        /// <summary>
        /// The group the row is in (null for a row being made).
        /// </summary>
        public VariableGroupViewModel VariableGroupViewModel { get; set; }

        /// <summary>
        /// The variable the row stands for (a structure variable has a stand-in).
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public VariableBase Variable
        {
            get { return _variable; }
            set
            {
                if (value != null)
                {
                    _variable = value;
                    Init();
                    RaiseAll();
                }
            }
        }

        /// <summary>
        /// The structure variable of the row; null for a basic variable.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public StructVariable StructVariable
        {
            get { return _structVariable; }
            set
            {
                if (value != null)
                {
                    _structVariable = value;
                    IsStruct = true;
                    _name = value.Name;
                    var type = value.StructType;
                    if (type != null)
                    {
                        _variableType = type.Name;
                    }
                }
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public bool IsStruct { get; private set; }

        /// <summary>
        /// The absolute path of the variable.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public string VariablePath
        {
            get
            {
                var group = VariableGroupViewModel?.VariablerGroup;
                return group == null ? Name : group.AbsolutePath + "." + Name;
            }
        }

        /// <summary>
        /// An identifier (not a script keyword) no other variable or group of the group uses; another value is
        /// refused.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("Name", false)]
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value) && !NameValidationHelper.CheckIsKeyword(value)
                    && (VariableGroupViewModel == null || VariableGroupViewModel.IsValidName(value)))
                {
                    string old = _name;
                    _name = value;
                    VariableGroupViewModel?.Rename(this, old);
                    Changed();
                }
                RaisePropertyChanged("Name");
                RaisePropertyChanged("VariablePath");
            }
        }

        /// <summary>
        /// "AnalogVariable", "DigitalVariable", "TextVariable" or the name of a structure type. A change of
        /// type makes the variable anew (keeping its name and shared settings).
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("VariableType", false)]
        [ExcelCellFormat(HeadName = "VariableType", Order = 1)]
        public string VariableType
        {
            get { return _variableType; }
            set
            {
                if (string.IsNullOrEmpty(value) || value == _variableType)
                {
                    return;
                }
                VariableBase variable = null;
                switch (value)
                {
                    case SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind:
                        variable = new AnalogVariable(Name) { MaxValue = DefaultMaxValue, MinValue = -DefaultMaxValue };
                        break;
                    case SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind:
                        variable = new DigitalVariable(Name);
                        break;
                    case SCADA.RTDB.Model.Variable.Variable.TextVariableKind:
                        variable = new TextVariable(Name);
                        break;
                }
                if (variable != null)
                {
                    variable.Description = Description;
                    variable.ExtendedDomain = ExtendedDomain;
                    variable.IsInitValueSaved = IsInitValueSaved == true;
                    variable.IsVariablePersistent = IsVariablePersistent == true;
                    variable.UniqueIdentifier = _variable.UniqueIdentifier;
                    _structVariable = null;
                    IsStruct = false;
                    _variable = variable;
                    Init();
                }
                else
                {
                    var applet = StructApplet();
                    var type = applet?.StructVariableTypes.StructVariableTypes.Find(t => t.Name == value);
                    if (type == null)
                    {
                        return;
                    }
                    _structVariable = new StructVariable { StrucId = type.Id, Name = Name, Description = Description };
                    IsStruct = true;
                    _variableType = type.Name;
                }
                Changed();
                RaiseAll();
            }
        }

        /// <summary>
        /// The type as shown to the user.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public string DisplayVariableType
        {
            get
            {
                string text;
                return VariableType != null && LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes.TryGetValue(VariableType, out text) ? text : VariableType;
            }
            set
            {
                foreach (var pair in LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes)
                {
                    if (pair.Value == value)
                    {
                        VariableType = pair.Key;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The start value as text: a number rounded to the decimal places, True/False, or a text.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("InitValue", false)]
        [ExcelCellFormat(HeadName = "InitValue", Order = 2)]
        public string InitValue
        {
            get { return _initValue; }
            set
            {
                if (_variable is AnalogVariable)
                {
                    double number;
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        || double.TryParse(value, out number))
                    {
                        _initValue = Math.Round(number, DecimalPlaces ?? 0).ToString(CultureInfo.InvariantCulture);
                        Changed();
                    }
                }
                else if (_variable is DigitalVariable)
                {
                    _initValue = string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) ? bool.TrueString : bool.FalseString;
                    Changed();
                }
                else
                {
                    _initValue = value ?? string.Empty;
                    Changed();
                }
                RaisePropertyChanged("InitValue");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("IsInitValueSaved", false)]
        [ExcelCellFormat(HeadName = "IsInitValueSaved", Order = 3)]
        public bool? IsInitValueSaved
        {
            get { return _isInitValueSaved; }
            set
            {
                _isInitValueSaved = value;
                Changed();
                RaisePropertyChanged("IsInitValueSaved");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("Persistent", false)]
        [ExcelCellFormat(HeadName = "Persistent", Order = 4)]
        public bool? IsVariablePersistent
        {
            get { return _isVariablePersistent; }
            set
            {
                _isVariablePersistent = value;
                Changed();
                RaisePropertyChanged("IsVariablePersistent");
            }
        }

        /// <summary>
        /// The minimum of a number variable (rounded; not above the maximum).
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("MinValue", false)]
        [ExcelCellFormat(HeadName = "MinValue", Order = 5)]
        public double? MinValue
        {
            get { return _minValue; }
            set
            {
                if (_variable is AnalogVariable && value.HasValue && (!_maxValue.HasValue || value <= _maxValue))
                {
                    _minValue = Math.Round(value.Value, DecimalPlaces ?? 0);
                    Changed();
                }
                RaisePropertyChanged("MinValue");
            }
        }

        /// <summary>
        /// The maximum of a number variable (rounded; not below the minimum).
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("MaxValue", false)]
        [ExcelCellFormat(HeadName = "MaxValue", Order = 6)]
        public double? MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (_variable is AnalogVariable && value.HasValue && (!_minValue.HasValue || value >= _minValue))
                {
                    _maxValue = Math.Round(value.Value, DecimalPlaces ?? 0);
                    Changed();
                }
                RaisePropertyChanged("MaxValue");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("DeadBand", false)]
        [ExcelCellFormat(HeadName = "DeadBand", Order = 7)]
        public double? DeadBand
        {
            get { return _deadBand; }
            set
            {
                if (_variable is AnalogVariable && value.HasValue && value.Value >= 0)
                {
                    _deadBand = Math.Round(value.Value, DecimalPlaces ?? 0);
                    Changed();
                }
                RaisePropertyChanged("DeadBand");
            }
        }

        /// <summary>
        /// The decimal places of a number variable, kept between 0 and 15; the start value is rounded to them.
        /// </summary>
        [DIAView.Common.Helpers.TemplateMarkerAttributes("DecimalPlaces", 1)]
        [ExcelCellFormat(HeadName = "DecimalPlaces", Order = 8, ReadOrder = 100)]
        public int? DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                if (_variable is AnalogVariable && value.HasValue)
                {
                    _decimalPlaces = Math.Max(0, Math.Min(15, value.Value));
                    double number;
                    if (double.TryParse(_initValue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        _initValue = Math.Round(number, _decimalPlaces.Value).ToString(CultureInfo.InvariantCulture);
                    }
                    Changed();
                    RaisePropertyChanged("InitValue");
                }
                RaisePropertyChanged("DecimalPlaces");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("EngineeringUnit", false)]
        [ExcelCellFormat(HeadName = "EngineeringUnit", Order = 9)]
        public string EngineeringUnit
        {
            get { return _engineeringUnit; }
            set
            {
                if (_variable is AnalogVariable)
                {
                    _engineeringUnit = value ?? string.Empty;
                    Changed();
                }
                RaisePropertyChanged("EngineeringUnit");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("ExtendedDomain", false)]
        [ExcelCellFormat(HeadName = "ExtendedDomain", Order = 10)]
        public string ExtendedDomain
        {
            get { return _extendedDomain; }
            set
            {
                _extendedDomain = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("ExtendedDomain");
            }
        }

        [DIAView.Common.Helpers.TemplateMarkerAttributes("Description", false)]
        [ExcelCellFormat(HeadName = "Description", Order = 11)]
        /// <summary>
        /// The path of the group the row is listed under in the browser.
        /// </summary>
        public string GroupPath { get; set; }

        /// <summary>
        /// The name the browser shows (a struct element as "Struct.Element").
        /// </summary>
        public string DisplayName { get; set; }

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
        /// Writes the row back to its variable (or structure variable).
        /// </summary>
        public void Save()
        {
            if (IsStruct && _structVariable != null)
            {
                _structVariable.Name = Name;
                _structVariable.Description = Description;
                return;
            }
            CloneToVariable(_variable);
        }

        /// <summary>
        /// Writes the row's settings into that variable.
        /// </summary>
        public void CloneToVariable(VariableBase variable)
        {
            if (variable == null)
            {
                return;
            }
            variable.Name = Name;
            variable.IsInitValueSaved = IsInitValueSaved == true;
            variable.IsVariablePersistent = IsVariablePersistent == true;
            variable.Description = Description;
            variable.ExtendedDomain = ExtendedDomain;
            var analog = variable as AnalogVariable;
            if (analog != null)
            {
                double number;
                if (double.TryParse(InitValue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    analog.InitValue = number;
                }
                analog.DecimalPlaces = DecimalPlaces ?? analog.DecimalPlaces;
                analog.MaxValue = MaxValue ?? analog.MaxValue;
                analog.MinValue = MinValue ?? analog.MinValue;
                analog.DeadBand = DeadBand ?? analog.DeadBand;
                analog.EngineeringUnit = EngineeringUnit ?? string.Empty;
            }
            var digital = variable as DigitalVariable;
            if (digital != null)
            {
                bool flag;
                digital.InitValue = bool.TryParse(InitValue, out flag) && flag;
            }
            var text = variable as TextVariable;
            if (text != null)
            {
                text.InitValue = InitValue ?? string.Empty;
            }
        }

        /// <summary>
        /// A new variable of the row's type and settings.
        /// </summary>
        public VariableBase Clone()
        {
            var variable = _variable.CreateNewObject(Name);
            CloneToVariable(variable);
            return variable;
        }

        public double GetMaxValue()
        {
            return _variable is AnalogVariable && MaxValue.HasValue && MaxValue != 0 ? MaxValue.Value : DefaultMaxValue;
        }

        public double GetMinValue()
        {
            return _variable is AnalogVariable && MinValue.HasValue ? MinValue.Value : -DefaultMaxValue;
        }

        public bool SetMaxValue(double value)
        {
            if (!(_variable is AnalogVariable))
            {
                return false;
            }
            MaxValue = value;
            return true;
        }

        public bool SetMinValue(double value)
        {
            if (!(_variable is AnalogVariable))
            {
                return false;
            }
            MinValue = value;
            return true;
        }

        public string GetVariableType()
        {
            return VariableType;
        }

        object IViewVariable.InitValue
        {
            get { return _variable.GetInitValue(); }
            set { InitValue = Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        private void Init()
        {
            _name = _variable.Name;
            _variableType = _variable.GetType().Name;
            _isInitValueSaved = _variable.IsInitValueSaved;
            _isVariablePersistent = _variable.IsVariablePersistent;
            _description = _variable.Description ?? string.Empty;
            _extendedDomain = _variable.ExtendedDomain ?? string.Empty;
            _maxValue = _minValue = _deadBand = null;
            _decimalPlaces = null;
            _engineeringUnit = null;
            var analog = _variable as AnalogVariable;
            if (analog != null)
            {
                _decimalPlaces = analog.DecimalPlaces;
                _initValue = analog.InitValue.ToString(CultureInfo.InvariantCulture);
                _maxValue = analog.MaxValue;
                _minValue = analog.MinValue;
                _deadBand = analog.DeadBand;
                _engineeringUnit = analog.EngineeringUnit ?? string.Empty;
            }
            else if (_variable is DigitalVariable)
            {
                _initValue = ((DigitalVariable)_variable).InitValue.ToString();
            }
            else
            {
                _initValue = (_variable as TextVariable)?.InitValue ?? string.Empty;
            }
        }

        private static StructVariableTypeApplet StructApplet()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return null;
            }
            if (!project.ServerApplets.ContainsKey("StructVariableType"))
            {
                project.AddApplet("StructVariableType", "", false, false, false);
            }
            return project.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
        }

        private void Changed()
        {
            if (VariableGroupViewModel != null)
            {
                VariableGroupViewModel.IsChanged = true;
            }
        }

        private void RaiseAll()
        {
            foreach (var name in new[] { "VariableType", "DisplayVariableType", "InitValue", "MinValue", "MaxValue", "DeadBand", "DecimalPlaces", "EngineeringUnit" })
            {
                RaisePropertyChanged(name);
            }
        }
    }
}
