/*
 * Wraps one recipe element model for editing, keeping its name, type, variable path, description
 * and analog range in backing fields until Save copies them back to the model. Edits flow into the
 * parent recipe: a rename re-keys the parent's child map and each recipe item's value dictionary,
 * a type change converts or resets the stored values, and a range change clamps analog values
 * through SetRecipeItemValue. Most setters call IsChanged to mark the parent recipe modified and
 * raise notifications for the UI, including ValueChangedElementName. Search and Replace expose the
 * variable path to cross-reference search, and Replace goes through the same VariablePath setter
 * checks.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using LantaDex.RTDB.Config.Common;
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using System.Windows;
using SCADA.RTDB.Model.Recipe;
using SCADA.RTDB.Model.Variable;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.Recipe.ViewModel {
    /// <summary>
    ///     配方元素視覺模型
    /// </summary>
    [Serializable]
    public class RecipeElementViewModel : NotificationObject, ISearchReference,IReplaceVariable,ISingleReplaceRef {
        #region 內部成員        

        #region Fields

        private string _name;
        private string _description;
        private string _variablePath;
        private string _variableType;
        private VariableBase _variable;
        /// <summary>
        /// The range fields keep their values for every type; the public MinValue and MaxValue
        /// getters hide them unless VariableType is AnalogVariable.
        /// </summary>
        private double? _minValue;
        private double? _maxValue;

        #endregion

        #endregion

        #region 公開屬性

        /// <summary>
        /// Not serialized; filled in by the VariablePath setter from the result of the path
        /// validity check.
        /// </summary>
        [XmlIgnore, TemplateMarkerAttributes]
        public VariableBase Variable {
            get { return _variable; }
            set { _variable = value; }
        }

        public double? MinValue {
            // Returns null for digital and text elements, so Save and Clone store no range for
            // them.
            get { return (VariableType == "AnalogVariable" ? _minValue : null); }
            set {
                if (_minValue != value) {
                    // A new minimum is accepted only if it is null, no maximum is set, or it does
                    // not exceed the maximum. Example: with max 50, setting 60 leaves the old
                    // minimum in place, but notifications and IsChanged still run so the UI
                    // rereads the kept value.
                    if (!value.HasValue || !_maxValue.HasValue || value <= _maxValue) {
                        _minValue = value;
                        SetRecipeItemValue();
                    }

                    RaisePropertyChanged("MinValue");
                    RaisePropertyChanged("ValueChangedElementName");

                    IsChanged();
                }
            }
        }



        public double? MaxValue {
            get { return (VariableType == "AnalogVariable" ? _maxValue : null); }
            set {
                if (_maxValue != value) {
                    // Compares against the MinValue property, so for a non-analog type the minimum
                    // reads as null and any maximum is accepted. Example: with min 10, setting 5
                    // is refused and 20 is stored, after which the analog values are clamped.
                    if (!value.HasValue || (!MinValue.HasValue || value >= MinValue)) {
                        _maxValue = value;
                        SetRecipeItemValue();
                    }

                    RaisePropertyChanged("MaxValue");
                    RaisePropertyChanged("ValueChangedElementName");

                    IsChanged();
                }
            }
        }

        /// <summary>
        ///     變數名
        /// </summary>
        [TemplateMarkerAttributes("Name")]
        public string Name {
            get { return _name; }
            set {
                // The name must differ, pass IsValidName (the parent's rules when there is a
                // parent) and not be a keyword; otherwise nothing changes, yet "Name" is still
                // raised so the bound cell shows the kept name.
                if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value)) {
                    var preValue = _name;
                    _name = value;

                    if (Parent != null) {
                        // 在 child 的 dictionary 內 remove 掉舊 key，然後加上新 key
                        if (Parent.ChildItemViewModels.ContainsKey(preValue)) {
                            Parent.ChildItemViewModels.Remove(preValue);
                        }
                        // Added under the new key after the old key is removed, so this element
                        // stays reachable in the parent's child map by its current name.
                        Parent.ChildItemViewModels.Add(_name, this);

                        // 每一筆資料判斷舊的 key，如果存在舊 key 的情況那就做 修改 Key + Value ，否則做新增
                        foreach (var item in Parent.RecipeItems) {
                            if (item.RecipeValues.ContainsKey(preValue)) {
                                var tmp = item.RecipeValues[preValue];
                                // The value is stored under the new key before the old key is
                                // removed, so each item keeps the value it had under the old name.
                                item.RecipeValues.Add(_name, tmp);
                                item.RecipeValues.Remove(preValue);
                            }
                            else {
                                // Name 改變是連帶修改 RecipeValues Key 時做的動作， RecipeValues 還沒寫入值
                                item.RecipeValues.Add(_name, RecipeViewModel.GetDefaultRecipeValueByRecipeElement(this));
                            }
                        }
                    }

                    IsChanged();
                }

                RaisePropertyChanged("Name");
            }
        }


        /// <summary>
        /// 變數類型
        /// </summary>
        [TemplateMarkerAttributes("Type")]
        public string VariableType {
            get {
                // With neither a type nor a path, the getter stores and returns AnalogVariable, so
                // an element that was never set up behaves as analog.
                if (string.IsNullOrEmpty(_variableType) && string.IsNullOrEmpty(VariablePath)) {
                    _variableType = typeof(AnalogVariable).Name;
                }
                return _variableType;
            }
            set {
                if (_variableType != value) {
                    // Only a change away from an existing type marks the recipe modified; filling
                    // in a type on an element that had none does not.
                    if (!string.IsNullOrEmpty(_variableType))
                            IsChanged();
                    _variableType = value;
                    // The path is cleared because a variable bound under the old type may not
                    // match the new one.
                    _variablePath = string.Empty;

                    // Any name other than the three supported variable types falls back to
                    // AnalogVariable.
                    if (_variableType != typeof(AnalogVariable).Name &&
                       _variableType != typeof(DigitalVariable).Name &&
                       _variableType != typeof(TextVariable).Name) {
                        _variableType = typeof(AnalogVariable).Name;
                    }

                    switch (_variableType) {
                        case "AnalogVariable":
                            // Switching to analog resets the range to -99999999..99999999 and
                            // clamps every item's value into it.
                            _minValue = -99999999;
                            _maxValue = 99999999;
                            RaisePropertyChanged("MaxValue");
                            RaisePropertyChanged("MinValue");
                            SetRecipeItemValue();
                            break;
                        case "DigitalVariable":
                            foreach (var item in Parent.RecipeItems) {
                                bool tmp;
                                // Each stored value is converted to a bool; anything bool.TryParse
                                // rejects becomes false. Example: "True" gives true, while "1" or
                                // an empty value gives false.
                                bool.TryParse(item.RecipeValues[this.Name]?.ToString() ?? string.Empty, out tmp);
                                item.RecipeValues.SetValue(this.Name, tmp);
                            }
                            // Assigning null through the properties clears the range;
                            // SetRecipeItemValue changes nothing here because the type is no
                            // longer analog.
                            MinValue = null;
                            MaxValue = null;
                            break;
                        case "TextVariable":
                            foreach (var item in Parent.RecipeItems) {
                                // Text elements start with an empty string in every recipe item.
                                item.RecipeValues.SetValue(this.Name, string.Empty);
                            }
                            MinValue = null;
                            MaxValue = null;
                            break;
                        default:
                            break;
                    }

                    RaisePropertyChanged("VariablePath");
                    RaisePropertyChanged("VariableType");
                    RaisePropertyChanged("DisplayVariableType");
                    RaisePropertyChanged("ValueChangedElementName");
                }
            }
        }

        /// <summary>
        /// Sets the type with the same fallback to AnalogVariable as the VariableType setter, but
        /// without clearing the path, converting item values, raising notifications or marking the
        /// recipe changed.
        /// </summary>
        internal void SetVariableType(string value) {
            if (_variableType != value) {
                _variableType = value;

                if (_variableType != typeof(AnalogVariable).Name &&
                   _variableType != typeof(DigitalVariable).Name &&
                   _variableType != typeof(TextVariable).Name) {
                    _variableType = typeof(AnalogVariable).Name;
                }
            }
        }

        /// <summary>
        /// UI 用顯示 "類比" "數位" "文字" 的順序
        /// </summary>
        [XmlIgnore, TemplateMarkerAttributes]
        public string DisplayVariableType {
            get {
                // Maps the internal type name to its display text through the
                // VariableType.VariableTypes dictionary, using AnalogVariable when no type is set.
                var type = string.IsNullOrEmpty(this.VariableType) ? typeof (AnalogVariable).Name : this.VariableType;
                return LantaDex.RTDB.Config.Recipe.ViewModel.VariableType.VariableTypes[type];
            }
            set {
                if (!string.IsNullOrEmpty(this.VariableType)) {
                    // Looks up the key whose display text equals the chosen value and assigns it
                    // through VariableType, so all of that setter's conversions run.
                    this.VariableType = LantaDex.RTDB.Config.Recipe.ViewModel.VariableType.VariableTypes
                        .Where(item => item.Value == value).Select(item => item.Key).First();
                }
            }
        }

        /// <summary>
        /// 用來 Notify UI Save 或 Reset 變動的區塊
        /// </summary>
        [TemplateMarkerAttributes]
        public string ValueChangedElementName {
            // Reads as the element name; the setter ignores its value and only re-raises the
            // notification.
            get { return Name; }
            set { RaisePropertyChanged("ValueChangedElementName"); }
        }

        /// <summary>
        ///     變數描述
        /// </summary>
        [TemplateMarkerAttributes("Description")]
        public string Description {
            get { return _description; }
            set {
                if (_description != value) {
                    _description = value;
                    IsChanged();
                }
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        ///     變數路徑
        /// </summary>
        [TemplateMarkerAttributes("VariablePath")]
        public string VariablePath {
            get { return _variablePath; }
            set {
                var preVariablePath = _variablePath;
                // An empty path is always accepted and clears the binding without any lookup.
                if (string.IsNullOrEmpty(value)) {
                    _variablePath = value;
                    if (preVariablePath != value) IsChanged();
                }
                else {
                    if (Parent != null) {
                        // Another element in the same recipe already bound to this path blocks the
                        // change: a message is shown and the setter returns without a
                        // notification.
                        var IsRepeated = Parent.ChildItemViewModels.Values.FirstOrDefault(p => p is RecipeElementViewModel && p != this && (p as RecipeElementViewModel).VariablePath == value);
                        if (IsRepeated != null) {
                            MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.RecipeHasVar);
                            return;
                        }
                    }

                    var item = ValidityCheck.VariablePathValidityCheck(value);
                    // Nothing is stored when the path equals the current one or the validity check
                    // returns null.
                    if (_variablePath != value && item != null) {
                        var str = value;
                        if (item.Variable != null) {
                            this.Variable = item.Variable;
                            // When the found variable's kind does not match VariableType, a
                            // message is shown and str falls back to the old path, so
                            // _variablePath stays as it was. Variable is assigned before this
                            // check and holds the looked-up variable either way.
                            if (this.VariableType == "TextVariable" &&
                               !((this.Variable) is TextVariable)) {
                                str = _variablePath;
                                MessageBox.Show(Resource.Choose_Text);
                            }
                            if (this.VariableType == "DigitalVariable" &&
                               !((this.Variable) is DigitalVariable)) {
                                str = _variablePath;
                                MessageBox.Show(Resource.Choose_Digital);
                            }
                            if (this.VariableType == "AnalogVariable" &&
                               !((this.Variable) is AnalogVariable)) {
                                str = _variablePath;
                                MessageBox.Show(Resource.Choose_Analog);
                            }
                            _variablePath = str;

                        }
                        // Compares the requested value with the earlier path, so this runs
                        // whenever a different path was asked for.
                        if (preVariablePath != value) {
                            SetDefaultMinMaxValue(this.Variable);
                            IsChanged();
                        }
                    }
                    RaisePropertyChanged("VariablePath");
                }
            }
        }

        /// <summary>
        ///     配方元素模型
        /// </summary>
        [XmlIgnore, TemplateMarkerAttributes]
        public RecipeElement Model { get; set; }


        /// <summary>
        /// Recipe 物件
        /// </summary>
        [XmlIgnore, TemplateMarkerAttributes]
        public RecipeViewModel Parent { get; set; }

        #endregion

        #region 建構式
        /// <summary>
        /// Parent is set before Init, and Init writes the backing fields directly, so no setter
        /// side effects run during construction.
        /// </summary>
        public RecipeElementViewModel(RecipeElement recipeElement, RecipeViewModel parent) {
            Model = recipeElement;
            Parent = parent;
            Init();
        }

        public RecipeElementViewModel() {
            // Without a parent, edits never mark a recipe as changed, names are checked only by
            // NameValidationHelper, and no duplicate-path check runs.
            Model = new RecipeElement();
            Init();
        }

        /// <summary>
        /// Copies the model's values into the backing fields; a null description becomes an empty
        /// string.
        /// </summary>
        private void Init() {
            _name = Model == null ? "" : Model.Name;
            _variablePath = Model == null ? "" : Model.VariablePath;
            _variableType = Model.RecipeElementType;
            _maxValue = Model.MaxValue;
            _minValue = Model.MinValue;
            _description = Model != null && Model.Description != null ? Model.Description : "";
        }

        #endregion

        #region Methods

        #region 共用

        /// <summary>
        /// Reads through the public getters, so the model gets the defaulted type and a null range
        /// for non-analog elements.
        /// </summary>
        private void CloneToRecipeElement(RecipeElement recipeElement) {
            if (recipeElement == null) return;
            recipeElement.Name = Name;
            recipeElement.Description = Description;
            recipeElement.VariablePath = VariablePath;
            recipeElement.RecipeElementType = VariableType;
            recipeElement.MaxValue = MaxValue;
            recipeElement.MinValue = MinValue;            
        }

        /// <summary>
        /// Does nothing when there is no parent recipe.
        /// </summary>
        private void IsChanged() {
            if (Parent != null)
                Parent.IsChanged = true;
        }


        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// 複製資訊成新的物件
        /// </summary>
        public RecipeElement Clone() {
            RecipeElement recipeElement = new RecipeElement();
            CloneToRecipeElement(recipeElement);
            // The copy leaves VariablePath empty; the VariablePath setter rejects a path that a
            // sibling element already uses.
            recipeElement.VariablePath = string.Empty;
            return recipeElement;
        }

        /// <summary>
        /// Model 資料儲存
        /// </summary>
        public void Save() {
            // Until Save runs, edits live only in this view model's fields and the parent's recipe
            // item values.
            CloneToRecipeElement(Model);
        }


        private bool IsValidName(string name) {
            if (string.IsNullOrEmpty(name)) return false;
            if (Parent != null) {
                // With a parent the recipe decides validity; without one only the identifier rules
                // apply.
                return Parent.IsValidName(name);
            }
            return NameValidationHelper.IsValidIdentifierName(name);
        }

        #region IRef Members

        /// <summary>
        /// Builds a cross-reference node named after the element, with one child holding the
        /// variable path as a variable reference; Replace reads the path from that first child.
        /// </summary>
        public CrossRefModel Search() {
            var result = new CrossRefModel(this.Name) {
                ModelInfo = new ModelInfo {
                    IsObj = true,
                    ParentAbsolutePath = Parent == null ? null : "Recipe." + Parent.Model.Name,
                    TypeInfo = new TypeInfo("RecipeElement")
                }
            };

            var childModel = new CrossRefModel("VariablePath") {
                ModelInfo = new ModelInfo {
                    Text = this.VariablePath,
                    TypeInfo = new TypeInfo(Resources.Resource.VariablePath, "VariablePath", CrossRefType.Variable),
                }

            };
            result.Children.Add(childModel);

            return result;

        }

        /// <summary>
        /// Assigns the new path through VariablePath, so the duplicate, validity and type checks
        /// all apply; returns true only if the stored path now equals the requested text.
        /// </summary>
        public bool Replace(CrossRefModel node) {
            if (node != null) {
                this.ReplaceVariable(node.Children[0].ModelInfo.Text);

                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text)) {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Behaves like the single-argument Replace.
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo) {
            if (node != null) {
                this.ReplaceVariable(node.Children[0].ModelInfo.Text);

                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text)) {
                    return false;
                }
                return true;
            }
            return false;
        }

        #endregion

        #endregion

        /// <summary>
        /// Only analog variables supply a range; it comes from the variable's own minimum and
        /// maximum, bypasses the MinValue/MaxValue ordering checks, and then clamps every item's
        /// value.
        /// </summary>
        private void SetDefaultMinMaxValue(VariableBase variable) {
            if (variable is AnalogVariable) {
                _minValue = variable.GetMinValue();
                _maxValue = variable.GetMaxValue();
                SetRecipeItemValue();

                RaisePropertyChanged("MaxValue");
                RaisePropertyChanged("MinValue");
                RaisePropertyChanged("ValueChangedElementName");
            }
        }

        /// <summary>
        /// Only analog elements are touched: each item's value is parsed as a double (missing or
        /// unparseable becomes 0) and clamped into the range. Example: with range 10..100, "150"
        /// becomes 100 and "abc" becomes 0, then 10.
        /// </summary>
        private void SetRecipeItemValue() {
            switch (_variableType) {
                case "AnalogVariable":
                    foreach (var item in Parent.RecipeItems) {
                        var tmpValue = (item.RecipeValues.ContainsKey(this.Name) ? item.RecipeValues[this.Name]?.ToString() : string.Empty) ?? string.Empty;
                        double val;
                        double.TryParse(tmpValue, out val);

                        if (MinValue.HasValue && val < MinValue.Value) {
                            val = MinValue.Value;
                        }

                        if (MaxValue.HasValue && val > MaxValue.Value) {
                            val = MaxValue.Value;
                        }

                        // Items that have no entry for this element yet get the clamped value
                        // added.
                        if (!item.RecipeValues.ContainsKey(this.Name)) {
                            item.RecipeValues.Add(this.Name, val);
                        }
                        else {
                            item.RecipeValues.SetValue(this.Name, val);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        #region CrossRef

        public CrossRefModel SearchVariable() {
            return Search();
        }

        /// <summary>
        /// Runs every VariablePath setter check, so the assignment may be refused and the old path
        /// kept.
        /// </summary>
        public void ReplaceVariable(string newVariable) {
            this.VariablePath = newVariable;
        }
        #endregion
    }
}
