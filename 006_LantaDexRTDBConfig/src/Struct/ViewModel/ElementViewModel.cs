using System.Globalization;
using Delta.Windows.ControlCommon;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Struct.ViewModel
{
    /// <summary>
    /// A row of the structure-type editor: one member of the type. Edits mark the type changed; the type's
    /// Save rebuilds its members from the rows.
    /// </summary>
    public class ElementViewModel : NotificationObject
    {
        private StructTypeViewModel _parent;
        private string _name;

        /// <summary>
        /// The structure type the element belongs to.
        /// </summary>
        public StructTypeViewModel StructTypeViewModel
        {
            get { return _parent; }
            set { _parent = value; }
        }
        private string _variableType;
        private string _initValue;
        private double? _maxValue;
        private double? _minValue;
        private double? _deadBand;
        private int? _decimalPlaces;
        private string _engineeringUnit;
        private string _description;
        private bool _isInitValueSaved;
        private bool _isVariablePersistent;

        public ElementViewModel(StructVariableElement element, StructTypeViewModel parent)
        {
            Element = element;
            _parent = parent;
            _name = element.Name;
            OldName = element.Name;
            _variableType = TypeName(element.VariableType);
            _initValue = element.InitValue ?? string.Empty;
            _description = element.Description ?? string.Empty;
            _isInitValueSaved = element.IsInitValueSaved;
            _isVariablePersistent = element.IsVariablePersistent;
            if (element.VariableType == VarType.Analog)
            {
                _maxValue = element.MaxValue;
                _minValue = element.MinValue;
                _deadBand = element.DeadBand;
                _decimalPlaces = element.DecimalPlaces;
                _engineeringUnit = element.EngineeringUnit ?? string.Empty;
            }
        }

        /// <summary>
        /// The member the row was made from.
        /// </summary>
        internal StructVariableElement Element { get; }

        /// <summary>
        /// The name the member had at the last save (the type's variables follow a rename through it).
        /// </summary>
        public string OldName { get; set; }

        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name
        {
            get { return _name; }
            set
            {
                SetName(value);
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Takes the name when it is an identifier no other member uses; else keeps the current one.
        /// </summary>
        public void SetName(string value)
        {
            if (value == _name || string.IsNullOrEmpty(value) || NameValidationHelper.CheckIsKeyword(value))
            {
                return;
            }
            if (_parent != null)
            {
                if (!_parent.IsValidName(value) && !string.Equals(value, _name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                if (_name != null && _parent.ElementViewModels.ContainsKey(_name) && _parent.ElementViewModels[_name] == this)
                {
                    _parent.ElementViewModels.Remove(_name);
                    _parent.ElementViewModels[value] = this;
                }
                _parent.IsChanged = true;
            }
            else if (!NameValidationHelper.IsValidIdentifierName(value))
            {
                return;
            }
            _name = value;
        }

        /// <summary>
        /// "AnalogVariable", "DigitalVariable" or "TextVariable".
        /// </summary>
        [ExcelCellFormat(HeadName = "ElementType", Order = 1)]
        public string VariableType
        {
            get { return _variableType; }
            set
            {
                if (_variableType == value || value == null || !Variable.ViewModel.VariableType.ElementVariableTypes.ContainsKey(value))
                {
                    return;
                }
                _variableType = value;
                if (value == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind)
                {
                    _maxValue = _maxValue ?? 99999999d;
                    _minValue = _minValue ?? -99999999d;
                    _deadBand = _deadBand ?? 0d;
                    _decimalPlaces = _decimalPlaces ?? 2;
                    _engineeringUnit = _engineeringUnit ?? string.Empty;
                    _initValue = "0";
                }
                else
                {
                    _maxValue = _minValue = _deadBand = null;
                    _decimalPlaces = null;
                    _engineeringUnit = null;
                    _initValue = value == SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind ? bool.FalseString : string.Empty;
                }
                Changed();
                RaisePropertyChanged("VariableType");
                RaisePropertyChanged("DisplayVariableType");
                RaisePropertyChanged("InitValue");
                RaisePropertyChanged("MaxValue");
                RaisePropertyChanged("MinValue");
                RaisePropertyChanged("DeadBand");
                RaisePropertyChanged("DecimalPlaces");
                RaisePropertyChanged("EngineeringUnit");
            }
        }

        /// <summary>
        /// The type as shown to the user.
        /// </summary>
        public string DisplayVariableType
        {
            get { return Variable.ViewModel.VariableType.ElementVariableTypes[VariableType]; }
            set
            {
                foreach (var pair in Variable.ViewModel.VariableType.ElementVariableTypes)
                {
                    if (pair.Value == value)
                    {
                        VariableType = pair.Key;
                        break;
                    }
                }
            }
        }

        [ExcelCellFormat(HeadName = "InitValue", Order = 2)]
        public string InitValue
        {
            get { return _initValue; }
            set
            {
                if (VariableType == SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind)
                {
                    double number;
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        || (_minValue.HasValue && number < _minValue) || (_maxValue.HasValue && number > _maxValue))
                    {
                        RaisePropertyChanged("InitValue");
                        return;
                    }
                }
                else if (VariableType == SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind)
                {
                    bool flag;
                    if (!bool.TryParse(value, out flag))
                    {
                        RaisePropertyChanged("InitValue");
                        return;
                    }
                }
                _initValue = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("InitValue");
            }
        }

        [ExcelCellFormat(HeadName = "MaxValue", Order = 6)]
        public double? MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue.HasValue && value.HasValue && (!_minValue.HasValue || value >= _minValue))
                {
                    _maxValue = value;
                    Changed();
                }
                RaisePropertyChanged("MaxValue");
            }
        }

        [ExcelCellFormat(HeadName = "MinValue", Order = 5)]
        public double? MinValue
        {
            get { return _minValue; }
            set
            {
                if (_minValue.HasValue && value.HasValue && (!_maxValue.HasValue || value <= _maxValue))
                {
                    _minValue = value;
                    Changed();
                }
                RaisePropertyChanged("MinValue");
            }
        }

        [ExcelCellFormat(HeadName = "DeadBand", Order = 7)]
        public double? DeadBand
        {
            get { return _deadBand; }
            set
            {
                if (_deadBand.HasValue && value.HasValue && value >= 0)
                {
                    _deadBand = value;
                    Changed();
                }
                RaisePropertyChanged("DeadBand");
            }
        }

        /// <summary>
        /// Kept between 0 and 15.
        /// </summary>
        [ExcelCellFormat(HeadName = "DecimalPlaces", Order = 8)]
        public int? DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                if (_decimalPlaces.HasValue && value.HasValue)
                {
                    _decimalPlaces = value < 0 ? 0 : value > 15 ? 15 : value;
                    Changed();
                }
                RaisePropertyChanged("DecimalPlaces");
            }
        }

        [ExcelCellFormat(HeadName = "EngineeringUnit", Order = 9)]
        public string EngineeringUnit
        {
            get { return _engineeringUnit; }
            set
            {
                if (_engineeringUnit != null)
                {
                    _engineeringUnit = value ?? string.Empty;
                    Changed();
                }
                RaisePropertyChanged("EngineeringUnit");
            }
        }

        [ExcelCellFormat(HeadName = "Description", Order = 10)]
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

        [ExcelCellFormat(HeadName = "IsInitValueSaved", Order = 3)]
        public bool IsInitValueSaved
        {
            get { return _isInitValueSaved; }
            set
            {
                _isInitValueSaved = value;
                Changed();
                RaisePropertyChanged("IsInitValueSaved");
            }
        }

        [ExcelCellFormat(HeadName = "Persistent", Order = 4)]
        public bool IsVariablePersistent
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
        /// A new member with the row's settings (a new Id).
        /// </summary>
        public StructVariableElement Clone()
        {
            var element = new StructVariableElement
            {
                Name = Name,
                Description = Description,
                InitValue = InitValue,
                IsInitValueSaved = IsInitValueSaved,
                IsVariablePersistent = IsVariablePersistent
            };
            switch (VariableType)
            {
                case "DigitalVariable":
                    element.VariableType = VarType.Digital;
                    break;
                case "TextVariable":
                    element.VariableType = VarType.Text;
                    break;
                default:
                    element.VariableType = VarType.Analog;
                    element.MaxValue = MaxValue ?? 0d;
                    element.MinValue = MinValue ?? 0d;
                    element.DeadBand = DeadBand ?? 0d;
                    element.DecimalPlaces = DecimalPlaces ?? 0;
                    element.EngineeringUnit = EngineeringUnit ?? string.Empty;
                    break;
            }
            return element;
        }

        private void Changed()
        {
            if (_parent != null)
            {
                _parent.IsChanged = true;
            }
        }

        private static string TypeName(VarType type)
        {
            switch (type)
            {
                case VarType.Digital:
                    return SCADA.RTDB.Model.Variable.Variable.DigitalVariableKind;
                case VarType.Text:
                    return SCADA.RTDB.Model.Variable.Variable.TextVariableKind;
                default:
                    return SCADA.RTDB.Model.Variable.Variable.AnalogVariableKind;
            }
        }
    }
}
