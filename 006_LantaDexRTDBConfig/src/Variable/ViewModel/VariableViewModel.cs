/*
 * Edits one real-time database variable as flat, nullable fields that Excel import/export and XML
 * serialization can read and write. It also builds the settings for adding a numbered series of
 * variables or structure members. PreVariableViewModel wraps an analog, digital or text variable,
 * or a structure variable. Init copies the wrapped variable into the fields, the setters round or
 * normalise input according to the wrapped type, and Save, Clone and CloneToVariable copy the
 * fields back out. Changing VariableType swaps in a new wrapped variable and reloads the fields,
 * so it must be set before the type-specific values. BatchAddViewModel takes a name prefix and the
 * next free index from existing names, and checks the first generated name through a delegate from
 * a variable group or structure type.
 */
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.DatabaseAccess;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// Each property keeps its own copy of the value, so edits reach the wrapped variable only
    /// through Save, Clone or the clone methods. The setters apply the wrapped type's rules at the
    /// moment they are called.
    /// </summary>
    [Serializable]
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class PreVariableViewModel : IViewVariable
    {
        /// <summary>
        /// Starts from a fresh analog variable, so a view model made by a deserializer or importer
        /// applies analog rules until VariableType says otherwise.
        /// </summary>
        public PreVariableViewModel() 
        {
            _variable = new AnalogVariable();
            Init();
        }
        /// <summary>
        /// The wrapped variable; never null after construction, because the constructor creates one
        /// and the Variable setter ignores null.
        /// </summary>
        VariableBase _variable;

        /// <summary>
        /// True once a structure type is chosen or a StructVariable is assigned; while it is set,
        /// VariableType rebuilds even for the type name already wrapped.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public bool IsStruct { get; set; }

        /// <summary>
        /// Cached copies of the wrapped variable's values, filled by Init; the nullable ones stay
        /// null for types they don't apply to, such as the limits of a digital variable.
        /// </summary>
        string _name;
        string _variableType;
        string _initValue;
        double? _maxValue;
        double? _minValue;
        double? _deadBand;
        bool? _isInitValueSaved;
        bool? _isVariablePersistent;
        int? _decimalPlaces;
        string _engineeringUnit;
        string _description; 
        string _extendedDomain;
        private StructVariable _structVariable;

        /// <summary>
        /// Filled by GetStructApplet each time a structure type is chosen in VariableType.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public SCADA.RTDB.Model.StructVariable.StructVariableTypeApplet _structVariableTypeApplet;

        [System.Xml.Serialization.XmlIgnore]
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        internal VariableBase Variable
        {
            get
            {
                return _variable;
            }
            // Null is ignored; any other value replaces the wrapped variable, and Init overwrites
            // every cached field from it, discarding edits not yet saved.
            set
            {
                if (value != null)
                {
                    _variable = value;
                    Init();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public StructVariable StructVariable
        {
            get
            {
                return _structVariable;
            }
            // Null is ignored. Assigning marks the view model as a structure and takes its name,
            // but the wrapped variable and the other fields stay as they were.
            set
            {
                if (value != null)
                {
                    _structVariable = value;
                    InitStruct();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public string VariableTypeDisplay
        {
            get
            {
                // Anything that is neither analog nor digital is shown as text.
                if (_variable is AnalogVariable)
                    return Resources.Resource.Analog;
                else if (_variable is DigitalVariable)
                    return Resources.Resource.Digital;
                else
                    return Resources.Resource.Text;
            }
        }


        [System.Xml.Serialization.XmlElement(Order = 2)]
        [TemplateMarkerAttributes("Name", false)]
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [ExcelCellFormat(HeadName = "VariableType", Order = 1)]
        [System.Xml.Serialization.XmlElement(Order = 3)]
        [TemplateMarkerAttributes("VariableType", false)]
        public string VariableType
        {
            get
            {
                return _variableType;
            }
            set
            {
                // Choosing the type the wrapped variable already has does nothing unless a struct
                // type is chosen. Otherwise a fresh variable of the new type replaces it, carrying
                // over description, both flags and extended domain. Init then reloads the start
                // value, limits, unit and precision from the new variable. IsInitValueSaved and
                // IsVariablePersistent must be non-null here, or the casts throw.
                if (_variable == null || (!IsStruct && _variable.GetType().Name == value))
                    return;
                string name = _variable == null ? _variable.Name : Name;
                IsStruct = false;
                switch (value)
                {
                    case "AnalogVariable":
                        // New analog variables get the ±9.9999999E+07 limits that Clone,
                        // GetMaxValue and GetMinValue also use as defaults; Init then copies them
                        // into MaxValue and MinValue.
                        var analogVariable = new AnalogVariable(name)
                        {
                            MaxValue = 9.9999999E+07,
                            MinValue = -9.9999999E+07
                        };
                        analogVariable.Description = Description;
                        analogVariable.IsInitValueSaved = (bool)IsInitValueSaved;
                        analogVariable.IsVariablePersistent = (bool)IsVariablePersistent;
                        analogVariable.ExtendedDomain = ExtendedDomain;
                        Variable = analogVariable;
                        break;
                    case "DigitalVariable":
                        var digitalVariable = new DigitalVariable(name);
                        digitalVariable.Description = Description;
                        digitalVariable.IsInitValueSaved = (bool)IsInitValueSaved;
                        digitalVariable.IsVariablePersistent = (bool)IsVariablePersistent;
                        digitalVariable.ExtendedDomain = ExtendedDomain;
                        Variable = digitalVariable;
                        break;
                    case "TextVariable":
                        var textVariable = new TextVariable(name);
                        textVariable.Description = Description;
                        textVariable.IsInitValueSaved = (bool)IsInitValueSaved;
                        textVariable.IsVariablePersistent = (bool)IsVariablePersistent;
                        textVariable.ExtendedDomain = ExtendedDomain;
                        Variable = textVariable;
                        break;
                    // Any other name is looked up among the project's structure types. If none
                    // matches, IsStruct stays true but no StructVariable is created, and the
                    // wrapped variable is left unchanged.
                    default:
                        IsStruct = true;
                        GetStructApplet();
                        var variableStructType = _structVariableTypeApplet.StructVariableTypes.StructVariableTypes.Find(typeName => typeName.Name.Equals(value));
                        if (variableStructType != null)
                        {
                            // The structure variable gets the type's Id, the current name and the
                            // description; the other edited fields are not carried over.
                            StructVariable = new StructVariable()
                            {
                                StrucId = variableStructType.Id,
                                
                                Name = name,
                                Description = Description,
                            };
                        }
                        break;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        [DIAView.Common.Helpers.TemplateMarkerAttributes(true)]
        public string DisplayVariableType
        {
            get
            {
                // Maps the stored type name to its display text through the VariableTypes table.
                return LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes[VariableType];
            }
            set
            {
                // Reverse lookup: the first entry whose display text equals the value supplies the
                // type name; empty or unknown text changes nothing.
                if (!string.IsNullOrEmpty(value))
                {
                    foreach (var d in LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes)
                    {
                        if (value == d.Value)
                        {
                            VariableType = d.Key;
                            break;
                        }
                    }
                }
            }
        }


        [System.Xml.Serialization.XmlElement(Order = 4)]
        [TemplateMarkerAttributes("InitValue", false)]
        [ExcelCellFormat(HeadName = "InitValue", Order = 2)]
        public string InitValue
        {
            get
            {
                return _initValue;
            }
            set
            {
                if (_initValue == value)
                    return;
                if (_variable is AnalogVariable)
                {
                    try
                    {
                        double temp = Convert.ToDouble(value);
                        // Math.Round rounds halves to even here, so with 0 places 2.5 becomes "2"
                        // and 3.5 becomes "4".
                        temp = System.Math.Round(temp, DecimalPlaces == null ?0: DecimalPlaces.Value);
                        _initValue = temp.ToString(CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (_variable is DigitalVariable)
                {
                    // Only "true" in any letter case gives "True"; null, empty, "1" or "yes" all
                    // give "False".
                    _initValue = (string.IsNullOrEmpty(value) || (value.ToLower() != "true")) ? "False" : "True";
                }
                else
                {
                    _initValue = value;
                }
            }
        }

        /// <summary>
        /// Init always stores true or false here; a null set from outside reaches the bool casts in
        /// CloneToVariable and the VariableType setter.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 5)]
        [TemplateMarkerAttributes("IsInitValueSaved", false)]
        [ExcelCellFormat(HeadName = "IsInitValueSaved", Order = 3)]
        public bool? IsInitValueSaved
        {
            get
            {
                return _isInitValueSaved;
            }
            set
            {
                if (_isInitValueSaved != value)
                {
                    _isInitValueSaved = value;
                }
            }
        }

        /// <summary>
        /// Same rule as IsInitValueSaved: both clone paths and the VariableType setter cast it to
        /// bool.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 12)]
        [TemplateMarkerAttributes("Persistent", false)]
        [ExcelCellFormat(HeadName = "Persistent", Order = 4)]
        public bool? IsVariablePersistent
        {
            get
            {
                return _isVariablePersistent;
            }
            set
            {
                if (_isVariablePersistent != value)
                {
                    _isVariablePersistent = value;
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 6)]
        [TemplateMarkerAttributes("MinValue", false)]
        [ExcelCellFormat(HeadName = "MinValue", Order = 5)]
        public double? MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                try
                {
                    // Applies only to analog variables, and null never clears a stored limit. The
                    // value is rounded to DecimalPlaces, so with DecimalPlaces unset, 12.7 is
                    // stored as 13.
                    if (_variable is AnalogVariable && value != null && value != _minValue)
                    {
                        value = System.Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);
                        _minValue = value.Value;
                    }
                }
                catch (Exception) { }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 7)]
        [TemplateMarkerAttributes("MaxValue", false)]
        [ExcelCellFormat(HeadName = "MaxValue", Order = 6)]
        public double? MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                try
                {
                    // Same rules as MinValue: analog only, null ignored, rounded to the current
                    // precision.
                    if (_variable is AnalogVariable && value != null && value != _maxValue)
                    {
                        value = System.Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);
                        _maxValue = value.Value;
                    }
                }
                catch (Exception) { }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 8)]
        [TemplateMarkerAttributes("DeadBand", false)]
        [ExcelCellFormat(HeadName = "DeadBand", Order = 7)]
        public double? DeadBand
        {
            get
            {
                return _deadBand;
            }
            set
            {
                // Also refuses negative values without notice, so a dead band of -1 leaves the
                // previous value; 0 is accepted.
                if (_variable is AnalogVariable && value != null && value != _deadBand && value.Value >= 0)
                {
                    try
                    {
                        value = System.Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);
                        _deadBand = value;
                    }
                    catch(Exception) { }
                }
            }
        }


        /// <summary>
        /// XML element order 1 makes this the first element written, so reading such a file back
        /// sets the precision before InitValue and the limits, and they are rounded with it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        [TemplateMarkerAttributes("DecimalPlaces", 1)]
        [ExcelCellFormat(HeadName = "DecimalPlaces", Order = 8, ReadOrder = 100)]
        public int? DecimalPlaces
        {
            get
            {
                return _decimalPlaces;
            }
            set
            {
                // Analog only; null is ignored. The value is clamped to 0..15, the range
                // Math.Round accepts for digits, so 20 becomes 15 and -3 becomes 0.
                if (_variable is AnalogVariable && value != null && value != _decimalPlaces)
                {
                    if (value.Value > 15)
                    {
                        value = 15;
                    }
                    if (value.Value < 0)
                    {
                        value = 0;
                    }
                    _decimalPlaces = value;
                    // The stored start value is re-rounded to the new precision, so "3.14159" with
                    // 2 places becomes "3.14". It is parsed with the invariant culture because the
                    // analog paths always store it that way. The limits and dead band are not
                    // re-rounded.
                    double val = Convert.ToDouble(InitValue, CultureInfo.InvariantCulture);
                    _initValue = System.Math.Round(val, DecimalPlaces.HasValue?DecimalPlaces.Value:0).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 9)]
        [TemplateMarkerAttributes("EngineeringUnit", false)]
        [ExcelCellFormat(HeadName = "EngineeringUnit", Order = 9)]
        public string EngineeringUnit
        {
            get
            {
                return _engineeringUnit;
            }
            set
            {
                // Analog only; null is stored as empty text.
                if (_variable is AnalogVariable && _engineeringUnit != value)
                {
                    _engineeringUnit = value ?? string.Empty;
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 10)]
        [TemplateMarkerAttributes("ExtendedDomain", false)]
        [ExcelCellFormat(HeadName = "ExtendedDomain", Order = 10)]
        public string ExtendedDomain
        {
            get
            {
                return _extendedDomain;
            }
            set
            {
                if (_extendedDomain != value)
                {
                    _extendedDomain = value;
                }
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 11)]
        [TemplateMarkerAttributes("Description", false)]
        [ExcelCellFormat(HeadName = "Description", Order = 11)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                }
            }
        }

        
        

        /// <summary>
        /// Rebuilds every cached field from the wrapped variable, so anything edited and not yet
        /// saved is lost. A missing description or extended domain becomes empty text.
        /// </summary>
        private void Init()
        {
            _name = _variable == null ? "" : _variable.Name;
            // With no variable the type name falls back to AnalogVariable, matching the
            // constructor's default.
            _variableType = _variable == null ? (typeof(AnalogVariable)).Name : _variable.GetType().Name;
            _isInitValueSaved = _variable != null && _variable.IsInitValueSaved;
            _isVariablePersistent = _variable != null && _variable.IsVariablePersistent;
            _description = _variable != null && _variable.Description != null ? _variable.Description : "";
            _extendedDomain = _variable != null && _variable.ExtendedDomain != null ? _variable.ExtendedDomain : "";
            // Analog-only fields are cleared first and refilled only in the analog branch. Digital
            // and text variables leave them null, and their setters keep them null.
            _maxValue = null;
            _minValue = null;
            _deadBand = null;
            _decimalPlaces = null;
            _engineeringUnit = null;
            if (_variable is DigitalVariable)
            {
                // Digital start values come out as "True" or "False", the spelling the InitValue
                // setter also produces.
                _initValue = (_variable as DigitalVariable).InitValue.ToString();
            }
            else if (_variable is AnalogVariable)
            {
                _decimalPlaces = (_variable as AnalogVariable).DecimalPlaces;
                // Written in invariant form so CloneToVariable and the DecimalPlaces setter can
                // parse it back with the invariant culture.
                _initValue = (_variable as AnalogVariable).InitValue.ToString(CultureInfo.InvariantCulture);
                _maxValue = (_variable as AnalogVariable).MaxValue;
                _minValue = (_variable as AnalogVariable).MinValue;
                _deadBand = (_variable as AnalogVariable).DeadBand;
                _engineeringUnit = (_variable as AnalogVariable).EngineeringUnit ?? string.Empty;
            }
            else if (_variable is TextVariable)
            {
                _initValue = (_variable as TextVariable).InitValue;
            }
            else
            {
                // A wrapped type other than the three known ones gets an empty start value.
                _initValue = string.Empty;
            }
        }

        /// <summary>
        /// Copies the edited fields onto the given variable, choosing the branch by the target's
        /// own type, not by VariableType. A null target is ignored. Values that fail to parse, and
        /// a null precision, limit or dead band, leave the target's current values in place.
        /// </summary>
        public void CloneToVariable(VariableBase variable)
        {
            if (variable == null)
                return;
            variable.Name = Name;
            variable.IsInitValueSaved = (bool)IsInitValueSaved;
            variable.IsVariablePersistent = (bool)IsVariablePersistent;
            variable.Description = Description;
            variable.ExtendedDomain = ExtendedDomain;
            if (variable is DigitalVariable)
            {
                bool b;
                if (Boolean.TryParse(InitValue, out b))
                {
                    (variable as DigitalVariable).InitValue = b;
                }
            }
            else if (variable is AnalogVariable)
            {
                if (DecimalPlaces != null) (variable as AnalogVariable).DecimalPlaces = (int)DecimalPlaces;
                double d;
                // Invariant parse with Float and AllowThousands, so "1,234.5" gives 1234.5; text
                // that does not parse leaves the target's start value as it is.
                if (Double.TryParse(InitValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                {
                    (variable as AnalogVariable).InitValue = d;
                }
                // Null limits are skipped, so a target built by Clone keeps its ±9.9999999E+07
                // defaults.
                if (MaxValue != null) (variable as AnalogVariable).MaxValue = (double)MaxValue;

                if (MinValue != null) (variable as AnalogVariable).MinValue = (double)MinValue;

                if (DeadBand != null) (variable as AnalogVariable).DeadBand = (double)DeadBand;

                (variable as AnalogVariable).EngineeringUnit = EngineeringUnit;
            }
            else if (variable is TextVariable)
            {
                (variable as TextVariable).InitValue = InitValue;
            }
        }

        /// <summary>
        /// Only the name is taken from the structure variable; the other cached fields keep their
        /// previous values.
        /// </summary>
        private void InitStruct()
        {
            IsStruct = true;
            _name = _structVariable == null ? "": _structVariable.Name;
        }

        /// <summary>
        /// Makes sure the current project has a StructVariableType server applet, creating it when
        /// missing, and caches it. The field is null if the stored applet is not a
        /// StructVariableTypeApplet.
        /// </summary>
        private void GetStructApplet()
        {
            var projectManager = ProjectManager.CreateInstance();
            if (!projectManager.CurrentProject.ServerApplets.ContainsKey("StructVariableType"))
                projectManager.CurrentProject.AddApplet("StructVariableType", "", false, false, false);
            _structVariableTypeApplet =
                projectManager.CurrentProject.ServerApplets["StructVariableType"] as StructVariableTypeApplet;
        }

        /// <summary>
        /// Repeats CloneToVariable step for step: writes the fields onto the given variable, with
        /// the branch chosen by the target's type.
        /// </summary>
        public void CloneToVariableViewModel(VariableBase variable)
        {
            if (variable == null)
                return;
            variable.Name = Name;
            variable.IsInitValueSaved = (bool)IsInitValueSaved;
            variable.IsVariablePersistent = (bool)IsVariablePersistent;
            variable.Description = Description;
            variable.ExtendedDomain = ExtendedDomain;
            if (variable is DigitalVariable)
            {
                bool b;
                if (Boolean.TryParse(InitValue, out b))
                {
                    (variable as DigitalVariable).InitValue = b;
                }
            }
            else if (variable is AnalogVariable)
            {
                if (DecimalPlaces != null) (variable as AnalogVariable).DecimalPlaces = (int)DecimalPlaces;
                double d;
                if (Double.TryParse(InitValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
                {
                    (variable as AnalogVariable).InitValue = d;
                }
                if (MaxValue != null) (variable as AnalogVariable).MaxValue = (double)MaxValue;

                if (MinValue != null) (variable as AnalogVariable).MinValue = (double)MinValue;

                if (DeadBand != null) (variable as AnalogVariable).DeadBand = (double)DeadBand;

                (variable as AnalogVariable).EngineeringUnit = EngineeringUnit;
            }
            else if (variable is TextVariable)
            {
                (variable as TextVariable).InitValue = InitValue;
            }
        }

        /// <summary>
        /// 保存更变
        /// </summary>
        public void Save()
        {
            // Writes the edits onto the wrapped variable in place; a structure variable set
            // through StructVariable is not written here.
            CloneToVariable(_variable);
        }

        /// <summary>
        /// 变量的副本
        /// </summary>
        /// <returns></returns>
        public VariableBase Clone()
        {
            // Builds a new variable of the stored type name and fills it through CloneToVariable.
            // Any name other than digital or text, a structure type name included, yields an
            // analog variable with the default ±9.9999999E+07 limits, which are overwritten when
            // MaxValue and MinValue are set.
            VariableBase variable;
            switch (VariableType)
            {
                case "DigitalVariable":
                    variable = new DigitalVariable(Name);
                    break;
                case "TextVariable":
                    variable = new TextVariable(Name);
                    break;
                default:
                    variable = new AnalogVariable(Name)
                    {
                        MaxValue = 9.9999999E+07,
                        MinValue = -9.9999999E+07
                    };
                    break;
            }
            CloneToVariable(variable);
            return variable;
        }

        /// <summary>
        /// 如果变量类型是AnalogVariable且最大值非空非零则返回变量的最大值，否则返回默认最大值
        /// </summary>
        /// <returns></returns>
        public double GetMaxValue()
        {
            if (string.Equals(VariableType, "AnalogVariable"))
            {
                // Zero counts as unset, so a stored maximum of 0 returns 9.9999999E+07.
                if (MaxValue != null && MaxValue != 0)
                    return (double)MaxValue;
            }
            return 9.9999999E+07;
        }

        /// <summary>
        /// 如果变量类型是AnalogVariable且最小值非空则返回变量的最小值，否则返回默认最小值
        /// </summary>
        /// <returns></returns>
        public double GetMinValue()
        {
            if (string.Equals(this.VariableType, "AnalogVariable"))
            {
                // Unlike the maximum, a minimum of 0 is returned as is.
                if (MinValue != null)
                    return (double)MinValue;
            }
            return -9.9999999E+07;
        }

        /// <summary>
        /// 如果变量类型是AnalogVulilabel则设置变量的最大值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetMaxValue(double value)
        {
            // Returns true for any analog variable even when the MaxValue setter drops or rounds
            // the value; with DecimalPlaces unset, 99.6 is stored as 100.
            if (string.Equals(VariableType, "AnalogVariable"))
            {
                this.MaxValue = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 如果变量类型是AnalogVulilabel则设置变量的最小值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetMinValue(double value)
        {
            // Same as SetMaxValue, for the minimum.
            if (string.Equals(VariableType, "AnalogVariable"))
            {
                this.MinValue = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same value as the VariableType getter.
        /// </summary>
        public string GetVariableType()
        {
            return _variableType;
        }

        object IViewVariable.InitValue
        {
            get
            {
                // Gives the start value typed by kind: a double for analog (0.0 when it does not
                // parse), a bool for digital (false when it does not parse), and the raw text
                // otherwise.
                if (string.Equals(VariableType, "AnalogVariable"))
                {
                    double analogValue;
                    return double.TryParse(InitValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out analogValue) ? analogValue : 0.0;
                }
                else if (string.Equals(VariableType, "DigitalVariable"))
                {
                    bool digitalValue;
                    var result = bool.TryParse(InitValue, out digitalValue);
                    return result ? digitalValue : false;
                }
                else
                {
                    return InitValue;
                }
            }
            set
            {
                // Goes through the InitValue setter, so that kind's rules apply. A double is
                // formatted with the current culture, which the analog branch parses with the same
                // culture; a bool formats as "True" or "False".
                InitValue = value.ToString();
            }
        }

        /// <summary>
        /// Calls made through IViewVariable write nothing back; the public Save is the one that
        /// copies the edits onto the wrapped variable.
        /// </summary>
        void IViewVariable.Save()
        {
        }
    }

    #region Batch Add
    /// <summary>
    /// Holds the settings for adding a numbered series: name prefix, first index, count, type and
    /// description, each raising a change notification.
    /// </summary>
    public class BatchAddViewModel : NotificationObject
    {
        /// <summary>
        /// The variable the series is based on; set only by the variable-group constructor and read
        /// when IsSelectedItem turns on.
        /// </summary>
        public VariableViewModel VariableViewModelProperty { get; set; }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Accepts only values that pass NameValidationHelper.IsValidIdentifierName and
                // differ from the current name, and strips trailing digits, so "Tank12" becomes
                // "Tank". The notification is raised even when the value is refused, so a bound
                // view reads back the kept name.
                if (NameValidationHelper.IsValidIdentifierName(value) && _name != value)
                {
                    _name = JudgeName(value);
                }
                RaisePropertyChanged("Name");
            }
        }

        public string VariableType
        {
            get
            {
                return _variableType;
            }
            set
            {
                _variableType = value;
                RaisePropertyChanged("VariableType");
            }
        }

        public uint StartIndex
        {
            get
            {
                return _startIndex;
            }
            set
            {
                _startIndex = value;
                RaisePropertyChanged("StartIndex");
            }
        }

        public uint Count
        {
            get
            {
                return _count;
            }
            set
            {
                _count = value;
                RaisePropertyChanged("Count");
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        public bool IsSelectedItem
        {
            get
            {
                return _isSelectedItem;
            }
            set
            {
                if (_isSelectedItem != value)
                {
                    // Turning selection on copies type and description from
                    // VariableViewModelProperty; turning it off keeps whatever was copied.
                    if (value)
                    {
                        VariableType = VariableViewModelProperty.VariableType;
                        Description = VariableViewModelProperty.Description;
                    }
                    _isSelectedItem = value;
                    RaisePropertyChanged("IsSelectedItem");
                    // IsNotSelectedItem is derived from the same field, so it needs its own
                    // notification.
                    RaisePropertyChanged("IsNotSelectedItem");
                }
            }
        }

        public bool IsNotSelectedItem
        {
            get
            {
                return !_isSelectedItem;
            }
        }
        private string _name;
        private string _variableType;
        private uint _startIndex;
        private uint _count;
        private string _description;
        private bool _isSelectedItem;
        /// <summary>
        /// Name check from the owning group or structure type; null when no group was given, which
        /// makes IsValidName false.
        /// </summary>
        private readonly System.Func<string, bool> _isValidName;

        /// <summary>
        /// Matches the run of digits at the end of a name.
        /// </summary>
        private const string RegexStr = "[0-9]+$";

        /// <summary>
        /// Checks only the first name of the series. "Tank" with StartIndex 5 checks "Tank5".
        /// Without a group or structure type the result is always false.
        /// </summary>
        public bool IsValidName()
        {
            if (_isValidName != null && _isValidName((Name + StartIndex.ToString())))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the existing names and the name check from the group. With no group both are null,
        /// so no index scan runs and IsValidName is false. A null variable gives the default name
        /// from the resources.
        /// </summary>
        public BatchAddViewModel(VariableViewModel variableViewModel, VariableGroupViewModel variableGroupViewModel)
            : this(variableViewModel?.Name, variableGroupViewModel?.VariableViewModels.Keys, variableGroupViewModel == null ? null : new System.Func<string, bool>(variableGroupViewModel.IsValidName))
        {
            VariableViewModelProperty = variableViewModel;
        }

        /// <summary>
        /// A series of members of a structure type, named after the selected member.
        /// </summary>
        public BatchAddViewModel(LantaDex.RTDB.Config.Struct.ViewModel.ElementViewModel element, LantaDex.RTDB.Config.Struct.ViewModel.StructTypeViewModel structTypeViewModel)
            : this(element?.Name, structTypeViewModel.ElementViewModels.Keys, structTypeViewModel.IsValidName)
        {
        }

        /// <summary>
        /// Setting Name goes through its setter, so trailing digits are stripped and invalid names
        /// are refused. The start index ends up one past the highest number already used after that
        /// prefix.
        /// </summary>
        private BatchAddViewModel(string sourceName, System.Collections.Generic.IEnumerable<string> names, System.Func<string, bool> isValidName)
        {
            _isValidName = isValidName;

            Name = sourceName == null ? Resource.Variable : ConverHelper.SpiltName(sourceName, "");
            // The first entry of the VariableTypes table is the default type.
            VariableType = LantaDex.RTDB.Config.Variable.ViewModel.VariableType.VariableTypes.Keys.ToArray()[0];
            if (names != null)
            {
                // Names that begin with the prefix and are longer yield the rest of the name as a
                // suffix; uint.TryParse skips suffixes that are not plain numbers, are negative or
                // are too big. With prefix "Tank" and names Tank1, Tank7 and Tanker, the highest
                // is 7.
                foreach (
                    var key in
                        names.Where(
                            m => m.StartsWith(Name) && m.Length > Name.Length)
                            .Select(key => key.Substring(Name.Length, key.Length - Name.Length)))
                {
                    uint result;
                    if (uint.TryParse(key, out result) && result > StartIndex)
                    {
                        StartIndex = result;
                    }
                }
            }
            // So that example starts at 8; with no numbered names the series starts at 1.
            StartIndex++;
            // Default series length.
            Count = 100;
            IsSelectedItem = false;
        }

        /// <summary>
        /// Strips the trailing digits found by RegexStr. "Tank12" gives "Tank", and "A12B12" gives
        /// "A12B" because LastIndexOf finds the final run. A name without trailing digits is
        /// returned whole, and null or empty gives empty.
        /// </summary>
        private String JudgeName(string name)
        {
            if (String.IsNullOrEmpty(name))
                return "";
            string value = Regex.Match(name, RegexStr).Value;
            if (String.IsNullOrEmpty(value))
                return name;
            int pos = name.LastIndexOf(value, StringComparison.Ordinal);
            return name.Substring(0, pos);

        }
    }
    #endregion

   
}
