/*
 * Wraps a StructVariableElement as an editable row whose properties carry Excel column headers and
 * column orders. Constructing the object or assigning Element calls Init, which copies the
 * element's name, type, flags, description and type-specific fields into private backing fields.
 * The setters then change only those fields, except VariableType, which writes the element's type
 * at once. Save or CloneToElement copies the fields back, choosing which ones to write by the
 * target element's type. Min, max and dead band are rounded to DecimalPlaces when they are set, so
 * DecimalPlaces has to be set before them to get that precision.
 */
using System;
using System.Globalization;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using System.Xml.Serialization;

namespace LantaDex.RTDB.Config.Struct.ViewModel
{
    public class PreElementViewModel
    {
        /// <summary>
        /// Wrapped element. The constructor creates one and the Element setter ignores null, so it
        /// stays non-null from construction on.
        /// </summary>
        private StructVariableElement _element;
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        internal StructVariableElement Element
        {
            get { return _element; }
            set
            {
                // A null assignment is ignored, keeping the current element and the fields loaded
                // from it.
                if (value != null)
                {
                    _element = value;
                    Init();
                }
            }
        }

        #region propeties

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

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string VariableTypeDisplay
        {
            get {
                // Any type other than Analog or Digital falls through to the Text label.
                if (_element.VariableType == VarType.Analog)
                    return Resource.Analog;
                else if (_element.VariableType == VarType.Digital)
                    return Resource.Digital;
                else
                    return Resource.Text;
            }
            
        }

        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        [ExcelCellFormat(HeadName = "ElementType", Order = 1)]
        public string VariableType
        {
            get { return _variableType; }
            set
            {
                // Without an element the new type name is not stored either.
                if (_element == null) return;
                switch (value)
                {
                    // Switching to analog also resets the element's own MaxValue and MinValue to
                    // plus and minus 99999999 at once. The view model's _maxValue and _minValue
                    // keep their earlier values, and Save overwrites the element's limits only
                    // where those are non-null.
                    case "AnalogVariable":
                        Element.VariableType = VarType.Analog;
                        Element.MaxValue = 99999999d;
                        Element.MinValue = -99999999d;
                        break;
                    case "DigitalVariable":
                        Element.VariableType = VarType.Digital;
                        break;
                    case "TextVariable":
                        Element.VariableType = VarType.Text;
                        break;                        
                    // An unrecognised name leaves the element's type unchanged but is still stored
                    // below.
                    default:
                        break;
                }
                _variableType = value;
            }
        }

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string DisplayVariableType
        {
            get
            {
                // Maps the stored type name, such as AnalogVariable, to its display text through
                // the shared ElementVariableTypes table.
                return global::LantaDex.RTDB.Config.Variable.ViewModel.VariableType.ElementVariableTypes[VariableType];
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Reverse lookup: the first entry whose display text equals the value supplies
                    // the type name, and no match changes nothing.
                    foreach (var pair in global::LantaDex.RTDB.Config.Variable.ViewModel.VariableType.ElementVariableTypes)
                    {
                        if (value == pair.Value)
                        {
                            VariableType = pair.Key;
                            break;
                        }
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
                if (_initValue != value)
                {
                    _initValue = value;
                }
            }
        }

        [ExcelCellFormat(HeadName = "IsInitValueSaved", Order = 3)]
        public bool? IsInitValueSaved
        {
            get { return _isInitValueSaved; }
            set
            {
                if (_isInitValueSaved != value)
                {
                    _isInitValueSaved = value;
                }
            }
        }

        [ExcelCellFormat(HeadName = "Persistent", Order = 4)]
        public bool? IsVariablePersistent
        {
            get { return _isVariablePersistent; }
            set
            {
                if (_isVariablePersistent != value)
                {
                    _isVariablePersistent = value;
                }
            }
        }

        [ExcelCellFormat(HeadName = "MinValue", Order = 5)]
        public double? MinValue
        {
            get { return _minValue; }
            set
            {

                try
                {
                    // Only analog elements accept a minimum. Null is ignored, so a minimum cannot
                    // be cleared here. The comparison runs before rounding, so 3.141 against a
                    // stored 3.14 passes and is rounded back to 3.14.
                    if (_element.VariableType == VarType.Analog && value != null && value != _minValue)
                    {
                        // Rounds to the current DecimalPlaces, or to a whole number when none is
                        // set: with 2 places, 3.14159 becomes 3.14. Any exception leaves the old
                        // value in place.
                        value = Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);
                        _minValue = value.Value;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        [ExcelCellFormat(HeadName = "MaxValue", Order = 6)]
        public double? MaxValue
        {
            get { return _maxValue; }
            set
            {
                try
                {
                    // Same rules as MinValue: analog only, null ignored, and the value rounded to
                    // DecimalPlaces.
                    if (_element.VariableType == VarType.Analog && value != null && value != _maxValue)
                    {
                        value = Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);
                        _maxValue = value.Value;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        [ExcelCellFormat(HeadName = "DeadBand", Order = 7)]
        public double? DeadBand
        {
            get { return _deadBand; }
            set
            {
                // Negative dead bands are ignored as well as null ones. Math.Round rounds
                // midpoints to even, so with DecimalPlaces 1 a dead band of 0.25 is stored as 0.2.
                if (_element.VariableType == VarType.Analog && value != null && value != _deadBand && value >= 0 )
                {
                    try
                    {
                        value = Math.Round(Convert.ToDouble(value), DecimalPlaces == null ? 0 : DecimalPlaces.Value);

                        _deadBand = value;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Also applies only to analog elements, and null is ignored.
        /// </summary>
        [ExcelCellFormat(HeadName = "DecimalPlaces", Order = 8, ReadOrder = 100)]
        public int? DecimalPlaces
        {
            get { return _decimalPlaces; }
            set
            {
                if (_element.VariableType == VarType.Analog && value != null && value != _decimalPlaces)
                {
                    // Clamped to 0 through 15, the digit range Math.Round accepts, so 20 becomes
                    // 15 and -3 becomes 0.
                    if (value.Value > 15)
                    {
                        value = 15;
                    }
                    if (value.Value < 0)
                    {
                        value = 0;
                    }
                    _decimalPlaces = value;
                    // Re-rounds the initial value to the new precision, reading and writing it
                    // with the invariant culture: "2.718" with 2 places becomes "2.72". A null
                    // InitValue converts to 0 and becomes "0". Min, max and dead band values
                    // already stored are not re-rounded.
                    double num = Convert.ToDouble(InitValue, CultureInfo.InvariantCulture);
                    _initValue = Math.Round(num, DecimalPlaces.HasValue ? DecimalPlaces.Value : 0).ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        [ExcelCellFormat(HeadName = "EngineeringUnit", Order = 9)]
        public string EngineeringUnit
        {
            get { return _engineeringUnit; }
            set
            {
                // Ignored for non-analog elements. Null is stored as an empty string.
                if (_element.VariableType == VarType.Analog)
                {
                    if (_engineeringUnit != value)
                    {
                        _engineeringUnit = value ?? string.Empty;
                    }
                }
            }
        }

        [ExcelCellFormat(HeadName = "Description", Order = 10)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                }
            }
        }

        #endregion propeties


        #region ctor

        public PreElementViewModel()
        {
            // A fresh element is created so that Init and the setters, which read _element's type,
            // always have one to consult.
            _element = new StructVariableElement();
            Init();
        }

        private void Init()
        {
            _name = _element == null ? "" : _element.Name;

            if (_element == null)
            {
                _variableType = typeof(AnalogVariable).Name;
            }
            else
            {
                switch (_element.VariableType)
                {
                    case VarType.Analog:
                        _variableType = typeof(AnalogVariable).Name;
                        break;
                    case VarType.Digital:
                        _variableType = typeof(DigitalVariable).Name;
                        break;
                    case VarType.Text:
                        _variableType = typeof(TextVariable).Name;
                        break;
                    default:
                        break;
                }
            }

            _isInitValueSaved = _element != null && _element.IsInitValueSaved;
            _isVariablePersistent = _element != null && _element.IsVariablePersistent;
            _description = _element != null && _element.Description != null ? _element.Description : "";

            // Analog-only fields are cleared first. For a digital or text element they stay null,
            // and CloneToElement never writes them.
            _maxValue = null;
            _minValue = null;
            _deadBand = null;
            _decimalPlaces = null;
            _engineeringUnit = null;

            if (_element.VariableType == VarType.Digital)
            {
                _initValue = _element.InitValue;
            }
            else if (_element.VariableType == VarType.Analog)
            {
                _decimalPlaces = _element.DecimalPlaces;                
                // The analog initial value becomes text in the invariant culture, so the
                // DecimalPlaces setter can parse it back the same way.
                _initValue = _element.InitValue.ToString(CultureInfo.InvariantCulture);
                _maxValue = _element.MaxValue;
                _minValue = _element.MinValue;
                _deadBand = _element.DeadBand;
                _engineeringUnit = _element.EngineeringUnit ?? string.Empty;
            }
            else if (_element.VariableType == VarType.Text)
            {
                _initValue = _element.InitValue;
            }
            else
            {
                // An unknown type gets an empty initial value.
                _initValue = string.Empty;
            }
        }


        public void Save()
        {
            // Writes the edits back into the wrapped element itself.
            CloneToElement(_element);
        }


        public void CloneToElement(StructVariableElement element)
        {
            // The guard tests the wrapped element, not the argument, so the element passed in must
            // be non-null.
            if (_element == null)
                return;
            element.Name = Name;
            // Init fills both flags from plain bools, so .Value holds unless a caller has since
            // set them to null.
            element.IsInitValueSaved = IsInitValueSaved.Value;
            element.IsVariablePersistent = IsVariablePersistent.Value;
            element.Description = Description;

            // Branches on the target's type. For Save that is the wrapped element, whose type the
            // VariableType setter has already changed.
            if (element.VariableType == VarType.Digital)
            {
                element.InitValue = InitValue;
            }
            else if (element.VariableType == VarType.Analog)
            {
                // Null analog fields leave the target's existing values in place.
                if (DecimalPlaces != null)
                {
                    element.DecimalPlaces = DecimalPlaces.Value;
                }
                element.InitValue = InitValue;
                if (MaxValue != null)
                    element.MaxValue = MaxValue.Value;
                if (MinValue != null)
                    element.MinValue = MinValue.Value;
                if(DeadBand != null)
                    element.DeadBand = DeadBand.Value;
                // Copied even when null, unlike the numeric fields above.
                element.EngineeringUnit = EngineeringUnit;
            }
            else if (element.VariableType == VarType.Text)
            {
                element.InitValue = InitValue;
            }
        }

        #endregion ctor
    }
}
