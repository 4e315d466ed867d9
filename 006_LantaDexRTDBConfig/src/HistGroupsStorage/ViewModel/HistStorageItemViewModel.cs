/*
 * Wraps a HistStorageItem as an editable row for a historical storage group, with Excel column
 * attributes on the exported properties. Init copies the model into private fields, setters check
 * values, flag the owning group view model as changed or editing and raise notifications, and Save
 * writes the fields back to the model. A rename goes through a cross-reference lookup that may
 * show a replace dialog before the new name is applied. Search and Replace expose the Expression
 * to cross-reference search and single replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.CrossReferenceView;
using System.Windows;
using LantaDex.RTDB.Config.CrossReferenceView.View;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    [Serializable]
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class HistStorageItemViewModel : NotificationObject, ISearchReference, ISingleReplaceRef
    {
        /// <summary>
        /// Owning group; null for instances made by the parameterless constructor, in which case
        /// change flags, sibling name checks and dictionary rekeying are all skipped.
        /// </summary>
        HistStorageGroupViewModel _histGroupStorageViewModel;
        string _name;
        string _realName;
        string _expression;
        string _valueType;
        string _displayValueType;
        string _description;
        readonly HistStorageItem _histStorageItem;
        StoredMode _storedMode;
        string _displayStoredMode;

        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        public string Name
        {
            get { return _name; }
            set { SetName(value); }
        }

        /// <summary>
        /// Rejected names (unchanged, invalid or keyword) are dropped silently, but PropertyChanged
        /// is still raised so a bound editor shows the stored name again. isAdd skips the
        /// cross-reference step and dictionary rekeying.
        /// </summary>
        internal void SetName(string value, bool isAdd = false)
        {
            if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value))
            {
                if (_histGroupStorageViewModel != null && !isAdd)
                {
                    // Remove must use the old key before _name is reassigned; Add then files this
                    // item under the new key, keeping ItemViewModels keyed by current name.
                    Action action = () =>
                    {
                        _histGroupStorageViewModel.ItemViewModels.Remove(_name);
                        _name = value;
                        _histGroupStorageViewModel.ItemViewModels.Add(_name, this);
                    };
                    ReplaceVariableRef(action, _name, value);
                }
                else
                {
                    _name = value;
                }
                // These flags are set as soon as a valid name is given, whichever rename path was
                // taken.
                RefEditing();
                IsChanged();
            }
            RaisePropertyChanged("Name");
        }

        /// <summary>
        /// Looks up references by navigation path, e.g. group "G1" renaming item "Temp" to "T2"
        /// checks "HistRecord.G1.Temp" and offers "HistRecord.G1.T2" as the replacement.
        /// </summary>
        private void ReplaceVariableRef(Action renameAction, string oldName, string newName)
        {
            var crossRef = new CrossRefHistStorgeVariableList(_histGroupStorageViewModel.HistStorageGroup);
            var terminalDic = crossRef.GetTerminalDic();

            string naviPath = string.Format("HistRecord.{0}.{1}", _histGroupStorageViewModel.HistStorageGroup.Name, oldName);
            string newNaviPath = string.Format("HistRecord.{0}.{1}", _histGroupStorageViewModel.HistStorageGroup.Name, newName);
            // Nothing refers to the old path, so the rename runs at once.
            if (!terminalDic.ContainsKey(naviPath))
            {
                renameAction.Invoke();
            }
            else
            {
                // The rename is handed to the dialog as BeforeExecute, so whether and when it runs
                // is left to the dialog.
                RefReplaceWindow window = new RefReplaceWindow(terminalDic[naviPath], naviPath, newNaviPath, string.Format(Config.Resources.Resource.ReplaceAIntoB, naviPath, newNaviPath)) { Owner = Application.Current.MainWindow };
                window.BeforeExecute = renameAction;
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Holds a CLR full type name such as "System.Double"; Init defaults it to double when the
        /// model has none.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string ValueType
        {
            get { return _valueType; }
            set
            {
                if (_valueType != value)
                {
                    _valueType = value;
                    IsChanged();
                    RaisePropertyChanged("ValueType");
                }
            }
        }

        /// <summary>
        /// Values failing either the column-name rule or the group's IsValidColName check are
        /// ignored without a notification.
        /// </summary>
        [ExcelCellFormat(HeadName = "RealName", Order = 1)]
        public string RealName
        {
            get { return _realName; }
            set
            {
                if (!NameValidationHelper.IsValidDatabaseColumnName(value))
                    return;

                if (_realName != value)
                {
                    if (_histGroupStorageViewModel == null || (_histGroupStorageViewModel != null && _histGroupStorageViewModel.IsValidColName(value)))
                    {
                        _realName = value;
                        IsChanged();
                        RefEditing();
                        RaisePropertyChanged("RealName");
                    }
                }
            }
        }

        [ExcelCellFormat(HeadName = "Expression", Order = 2)]
        public string Expression
        {
            get { return _expression; }
            set
            {
                if (_expression != value)
                {
                    _expression = value;
                    IsChanged();
                    RefEditing();
                    RaisePropertyChanged("Expression");
                }
            }
        }

        /// <summary>
        /// Getter maps "System.Boolean" to Digital, "System.String" to Text and anything else,
        /// including null, to Analog; setter maps any unknown label to double.
        /// </summary>
        [ExcelCellFormat(HeadName = "DisplayValueType", Order = 3)]
        public string DisplayValueType
        {
            get
            {
                if (_valueType == typeof(bool).FullName)
                {
                    _displayValueType = Resources.Resource.Digital;
                }
                else if (_valueType == typeof(string).FullName)
                {
                    _displayValueType = Resources.Resource.Text;
                }
                else
                {
                    _displayValueType = Resources.Resource.Analog;
                }
                return _displayValueType;
            }
            set
            {
                if (value == Resources.Resource.Text)
                {
                    ValueType = typeof(string).FullName;
                }
                else if(value == Resources.Resource.Digital)
                {
                    ValueType = typeof(bool).FullName;
                }
                else
                {
                    ValueType = typeof(double).FullName;
                }
            }
        }

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public StoredMode StoredMode
        {
            get { return _storedMode; }
            set
            {
                if (_storedMode != value)
                {
                    _storedMode = value;
                    IsChanged();
                    RaisePropertyChanged("StoredMode");
                }
            }
        }

        /// <summary>
        /// Only SubtractStore is told apart; every other label or mode maps to GeneralStore.
        /// </summary>
        [ExcelCellFormat(HeadName = "DisplayStoredMode", Order = 4)]
        public string DisplayStoredMode
        {
            get
            {
                _displayStoredMode = _storedMode == StoredMode.SubtractStore ?
                    Resources.Resource.SubtractStore : Resources.Resource.GeneralStore;
                return _displayStoredMode;
            }
            set
            {
                StoredMode = value == Resources.Resource.SubtractStore ?
                    StoredMode.SubtractStore : StoredMode.GeneralStore;
            }
        }

        [ExcelCellFormat(HeadName = "Description", Order = 5)]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    IsChanged();
                    RaisePropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Plain assignment: no notification and no change flag.
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public HistStorageGroupViewModel HistGroupStorageViewModel
        {
            get { return _histGroupStorageViewModel; }
            set { _histGroupStorageViewModel = value; }
        }

        public HistStorageItem HistStorageItem
        {
            get { return _histStorageItem; }
        }

        /// <summary>
        /// Init runs after the group is assigned, so the ValueType setter it calls can already flag
        /// that group.
        /// </summary>
        public HistStorageItemViewModel(HistStorageItem histStorageItem, HistStorageGroupViewModel histGroupStorageViewModel)
        {
            _histStorageItem = histStorageItem;
            _histGroupStorageViewModel = histGroupStorageViewModel;
            Init();
        }

        /// <summary>
        /// Parameterless constructor as required by XmlSerializer; Init is not called, so every
        /// backing field starts null or default.
        /// </summary>
        public HistStorageItemViewModel()
        {
            _histStorageItem = new HistStorageItem();
        }

        void Init()
        {
            if (_histStorageItem == null) return;

            _name = _histStorageItem.Name;

            // Goes through the property setter rather than the field, unlike the other assignments
            // here.
            ValueType = _histStorageItem.StoredValueTypeStr;
            if (string.IsNullOrWhiteSpace(ValueType))
            {
                ValueType = typeof(double).FullName;
            }
            if (_histStorageItem.RealColName != null)
            {
                // Drops the first five characters of the helper's result for editing; Save passes
                // RealName and ValueType back through the same helper.
                _realName = HistDbRegularHelper.GetRealName(_histStorageItem.RealColName, ValueType).Substring(5);
            }

            _storedMode = _histStorageItem.StoredValueMode;

            _expression = _histStorageItem.Expression;
            _description = _histStorageItem.Description;
        }

        public void Save()
        {
            if (_histStorageItem == null) return;

            _histStorageItem.Name = Name;

            // The column name is regenerated only when it or the value type differs from the
            // model's; otherwise the stored value is kept.
            if (_histStorageItem.RealColName != RealName || _histStorageItem.StoredValueTypeStr != ValueType)
            {
                _histStorageItem.RealColName = HistDbRegularHelper.GetRealName(RealName, ValueType);
            }
            _histStorageItem.StoredValueTypeStr = ValueType;


            _histStorageItem.StoredValueMode = StoredMode;
            _histStorageItem.Expression = Expression;
            _histStorageItem.Description = Description;
        }

        /// <summary>
        /// Marks the owning group dirty; a no-op without a group.
        /// </summary>
        public void IsChanged()
        {
            if (_histGroupStorageViewModel == null) return;
            _histGroupStorageViewModel.IsChanged = true;
        }

        /// <summary>
        /// Sets the group's IsEditing flag; called by setters of Name, RealName and Expression.
        /// </summary>
        public void RefEditing()
        {
            if (_histGroupStorageViewModel == null) return;
            _histGroupStorageViewModel.IsEditing = true;
        }

        /// <summary>
        /// Builds a new model from the current view values; RealColName is not copied, so the copy
        /// carries none.
        /// </summary>
        public HistStorageItem Clone()
        {
            HistStorageItem storageItem = new HistStorageItem()
            {
                Name = this.Name,
                StoredValueTypeStr = this.ValueType,
                StoredValueMode = this.StoredMode,
                Expression = this.Expression,
                Description = this.Description
            };
            return storageItem;
        }

        /// <summary>
        /// Empty names and non-identifiers fail first; with a group, a name already used by any
        /// child or by a condition item of the group's HistConditions is also rejected.
        /// </summary>
        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;

            bool result = NameValidationHelper.IsValidIdentifierName(name);
            if (_histGroupStorageViewModel == null || !result) { return result; }

            result = _histGroupStorageViewModel.Children.Any(m => m.Name == name)
                || _histGroupStorageViewModel.HistStorageGroup.HistConditions.ConditionItems[name] != null;
            return !result;
        }

        /// <summary>
        /// Returns null when there is no expression; otherwise a node for this item under
        /// "HistRecord" with one write-only "Expression" child holding the text.
        /// </summary>
        public CrossRefModel Search()
        {
            if (string.IsNullOrEmpty(Expression))
                return null;

            var model = new CrossRefModel() { Name = Name ,
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    ParentAbsolutePath = "HistRecord",
                    TypeInfo = new TypeInfo("HistRecordItem")
                }
            };
            model.Children.Add(new CrossRefModel()
            {
                Name = "Expression",
                ModelInfo = new ModelInfo()
                {
                    Text = Expression,
                    TypeInfo = new TypeInfo(Resources.Resource.Expression1, "Expression", CrossRefType.WriteOnly)
                }
            });
            return model;
        }

        /// <summary>
        /// Reads the replacement from the first child, as built by Search; comparing after
        /// assignment confirms the setter kept the value. A null node returns false.
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            if (node != null)
            {
                Expression = node.Children[0].ModelInfo.Text;
                if (!string.Equals(Expression, node.Children[0].ModelInfo.Text))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same node as Search.
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            return Search();
        }
    }
}
