/*
 * View model for one history record item, exposed as editable, Excel-mapped properties over a
 * VariableRecordItem. Each setter validates or clamps its input, and accepted edits set IsChanged
 * (and for name and path, IsEditing) on the owning HistoryVariableGroupViewModel. The group's
 * HistoryVariableViewModels dictionary is shared state keyed by Name, so renames re-key the entry
 * there. Edits stay in the view model's own fields until Save copies them back into the wrapped
 * item; Clone produces a copy with a blank path instead. The storage mode and the resolved
 * variable type decide whether IntervalTime or DeadBand apply. The search and replace members
 * expose the variable path as a cross-reference node.
 */
#region

using System;
using System.Linq;
using System.Xml.Serialization;
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.RTDB.Config.Common;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using DIAView.Common.Project;
using LantaDex.RTDB.Config.Variable.ViewModel;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.HistoryVariable;
using SCADA.RTDB.Model.Variable;
using VariableRecordItemStorageModeDefine = SCADA.RTDB.Model.HistoryVariable.VariableRecordItemStorageMode;

#endregion

namespace LantaDex.RTDB.Config.HistoryVariable.ViewModel
{
    /// <summary>
    ///     历史变量视图模型
    /// </summary>
    [Serializable]
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class HistoryVariableViewModel:NotificationObject,ISearchReference,ISingleReplaceRef
    {
        #region Field

        /// <summary>
        /// The wrapped record; Save writes the edited fields back into this instance.
        /// </summary>
        private VariableRecordItem _variableRecorditem;

        /// <summary>
        ///     所属的历史变量组的视图模型
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        internal HistoryVariableGroupViewModel HistoryVariableGroupViewModel
        {
            get { return _historyVariableGroupViewModel; }
            set { _historyVariableGroupViewModel = value; }
        }

        /// <summary>
        ///     历史变量
        /// </summary>
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public VariableRecordItem VariableRecordItem
        {
            get { return _variableRecorditem; }
            set
            {
                // Only a different instance reloads the fields. PropertyChanged is raised even
                // when the same instance is assigned again.
                if (_variableRecorditem != value)
                {
                    _variableRecorditem = value;
                    Init();
                    IsChanged();
                }
                RaisePropertyChanged("VariableRecordItem");
            }
        }

        private HistoryVariableGroupViewModel _historyVariableGroupViewModel;
        private string _name;

        /// <summary>
        ///     名称
        /// </summary>
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        [TemplateMarkerAttributes("Name", false)]
        public string Name
        {
            get { return _name; }
            set
            {
                // A rejected name (empty, not a valid identifier, already a key in the group, or a
                // keyword) leaves _name unchanged. PropertyChanged is still raised so a binding
                // shows the kept name again.
                if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value))
                {
                    // The entry is removed under the old name before the assignment and added
                    // under the new one after it, which keeps the group dictionary keyed by the
                    // current Name.
                    if (HistoryVariableGroupViewModel != null)
                        HistoryVariableGroupViewModel.HistoryVariableViewModels.Remove(_name);
                    _name = value;
                    if (HistoryVariableGroupViewModel != null)
                        HistoryVariableGroupViewModel.HistoryVariableViewModels.Add(_name, this);
                    IsChanged();
                    RefEditing();
                }
                RaisePropertyChanged("Name");
            }
        }

        private string _variablePath;

        /// <summary>
        ///     变量路径
        /// </summary>
        [ExcelCellFormat(HeadName = "VariablePath", Order = 1)]
        [TemplateMarkerAttributes("VariablePath", false)]
        public string VariablePath
        {
            get { return _variablePath; }
            set
            {
                // Unlike Name, a rejected path raises no PropertyChanged.
                if (_variablePath != value && ValidityCheck.VariablePathValidityCheck(value) != null)
                {
                    // A path that the group reports as already configured for another item is
                    // dropped silently.
                    if (_historyVariableGroupViewModel != null &&
                        _historyVariableGroupViewModel.CheckVariablePathWhetherBeenConfig(value, this))
                    {
                        return;
                    }
                    _variablePath = value;
                    // A new path can change the variable type, which decides whether a dead band
                    // applies.
                    ModifyIntervalTimeDeadBandDisplay();
                    IsChanged();
                    RefEditing();
                    RaisePropertyChanged("VariablePath");
                }
            }
        }

        private int? _intervalTime;

        /// <summary>
        ///     记录周期
        /// </summary>
        [ExcelCellFormat(HeadName = "IntervalTime", Order = 2)]
        [TemplateMarkerAttributes("IntervalTime", false)]
        public int? IntervalTime
        {
            get { return _intervalTime; }
            set
            {
                if (_intervalTime != value)
                {
                    // Null is kept (it means not applicable); negatives become 1. For example,
                    // setting -5 stores 1.
                    if (value.HasValue && value.Value < 0)
                    {
                        _intervalTime = 1;
                    }
                    else
                    {
                        _intervalTime = value;
                    }
                    IsChanged();
                    RaisePropertyChanged("IntervalTime");
                }
            }
        }

        private double? _deadBand;

        /// <summary>
        ///     死区
        /// </summary>
        [ExcelCellFormat(HeadName = "DeadBand", Order = 3)]
        [TemplateMarkerAttributes("DeadBand", false)]
        public double? DeadBand
        {
            get { return _deadBand; }
            set
            {
                if (_deadBand != value)
                {
                    // Negative dead bands are clamped to 0, and null is kept.
                    if (value.HasValue && value.Value < 0)
                    {
                        _deadBand = 0;
                    }
                    else
                    {
                        _deadBand = value;
                    }
                    IsChanged();
                    RaisePropertyChanged("DeadBand");
                }
            }
        }

        private string _variableRecordItemStorageMode;

        /// <summary>
        ///     记录存储方式
        /// </summary>
        [ExcelCellFormat(HeadName = "VariableRecordItemStorageMode", Order = 4)]
        [TemplateMarkerAttributes("VariableRecordItemStorageMode", false)]
        public string VariableRecordItemStorageMode
        {
            get { return _variableRecordItemStorageMode; }
            set
            {
                if (_variableRecordItemStorageMode != value)
                {
                    // Any empty or unknown key is replaced by "Changed", so after construction the
                    // field always holds a key that DisplayRecordItem can look up.
                    if (string.IsNullOrEmpty(value) || !ViewModel.VariableRecordItemStorageMode.VariableRecordItemStorageModes.ContainsKey(value))
                        value = VariableRecordItemStorageModeDefine.Changed.ToString();
                    _variableRecordItemStorageMode = value;
                    ModifyIntervalTimeDeadBandDisplay();
                    IsChanged();
                    RaisePropertyChanged("VariableRecordItemStorageMode");
                }
            }
        }

        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public string DisplayRecordItem
        {
            // The getter maps the stored key to its display text. The setter does the reverse
            // lookup, and First throws if no entry has that text.
            get{ return ViewModel.VariableRecordItemStorageMode.VariableRecordItemStorageModes[VariableRecordItemStorageMode];}
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    VariableRecordItemStorageMode = ViewModel.VariableRecordItemStorageMode.VariableRecordItemStorageModes.Where(item => item.Value == value).Select(item => item.Key).First();
                }
            }
        }
        private string _description;
        /// <summary>
        ///     描述
        /// </summary>
        [ExcelCellFormat(HeadName = "Description", Order = 5)]
        [TemplateMarkerAttributes("Description", false)]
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
        #endregion

        #region Ctor

        public HistoryVariableViewModel(VariableRecordItem variableRecorditem,
                                        HistoryVariableGroupViewModel historyVariableGroupViewModel)
        {
            // The fields are set directly so construction does not go through the setters' checks;
            // Init then loads the values.
            _variableRecorditem = variableRecorditem;
            _historyVariableGroupViewModel = historyVariableGroupViewModel;
            Init();
        }

        public HistoryVariableViewModel()
        {
            _variableRecorditem=new VariableRecordItem();            
            Init();
        }

        #endregion

        #region Method

        private void Init()
        {
            // Name and path are read straight into the fields, skipping validation and dictionary
            // re-keying. They are set before the storage mode because the storage-mode setter
            // calls ModifyIntervalTimeDeadBandDisplay, which reads VariablePath.
            _name = _variableRecorditem == null ? "" : _variableRecorditem.Name;
            _variablePath = _variableRecorditem == null ? "" : _variableRecorditem.VariablePath;
            // With no record, the defaults are an interval of 1, a dead band of 0, and an empty
            // mode, which the setter turns into "Changed".
            IntervalTime = _variableRecorditem == null ? 1 : _variableRecorditem.IntervalTime;
            DeadBand = _variableRecorditem == null ? 0 : _variableRecorditem.DeadBand;
            VariableRecordItemStorageMode = _variableRecorditem == null ? "" : _variableRecorditem.StorageMode.ToString();
            
            _description = _variableRecorditem == null || _variableRecorditem.Description == null ? "" : _variableRecorditem.Description;
        }

        private void CloneTovariableRecorditem(VariableRecordItem variableRecorditem)
        {
            if (variableRecorditem == null) return;
            // A null IntervalTime or DeadBand (not applicable for the mode) leaves the target's
            // existing value untouched.
            if (DeadBand.HasValue)
                variableRecorditem.DeadBand = DeadBand.Value;
            if (IntervalTime.HasValue)
                variableRecorditem.IntervalTime = IntervalTime.Value;
            variableRecorditem.Name = Name;
            variableRecorditem.Description = Description;
            variableRecorditem.VariablePath = VariablePath;
            // Any string other than these three leaves the target's StorageMode unchanged.
            switch (VariableRecordItemStorageMode)
            {
                case "Changed":
                    variableRecorditem.StorageMode = VariableRecordItemStorageModeDefine.Changed;
                    break;
                case "Periodicity":
                    variableRecorditem.StorageMode = VariableRecordItemStorageModeDefine.Periodicity;
                    break;
                case "None":
                    variableRecorditem.StorageMode = VariableRecordItemStorageModeDefine.None;
                    break;
            }
        }

        private void IsChanged()
        {
            if (_historyVariableGroupViewModel != null) _historyVariableGroupViewModel.IsChanged = true;
        }

        private void RefEditing()
        {
            if (_historyVariableGroupViewModel != null) _historyVariableGroupViewModel.IsEditing = true;
        }

        /// <summary>
        /// With no group, only identifier rules apply. With a group, any existing key fails,
        /// including this item's own current name.
        /// </summary>
        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            else if (_historyVariableGroupViewModel == null)
            {
                return NameValidationHelper.IsValidIdentifierName(name);
            }
            return NameValidationHelper.IsValidIdentifierName(name) && !_historyVariableGroupViewModel.HistoryVariableViewModels.ContainsKey(name);
        }

        /// <summary>
        ///     保存修改变量
        /// </summary>                
        public void Save()
        {
            CloneTovariableRecorditem(_variableRecorditem);
        }

        /// <summary>
        ///     克隆
        /// </summary>        
        public VariableRecordItem Clone()
        {
            VariableRecordItem variableRecorditem = new VariableRecordItem();
            CloneTovariableRecorditem(variableRecorditem);
            // The copy keeps every other field but has a blank variable path.
            variableRecorditem.VariablePath = string.Empty;

            return variableRecorditem;
        }

        /// <summary>
        /// Bypasses the setter, so no validation, change flag or PropertyChanged happens.
        /// </summary>
        internal void SetVariablePathNull()
        {
            _variablePath = null;
        }

        /// <summary>
        /// 当变量路径和记录存储方式发生改变的时候修改存储周期和死区的显示情况
        /// </summary>
        public void ModifyIntervalTimeDeadBandDisplay()
        {
            // "None" stores nothing, so neither setting applies.
            if(VariableRecordItemStorageMode=="None")
            {
                IntervalTime = null;
                DeadBand = null;
                return;
            }
            string variableType = null;
            // Without a group this returns before the variable type is resolved, so only the
            // "None" case is handled.
            if (HistoryVariableGroupViewModel == null) return;
            if (!string.IsNullOrEmpty(VariablePath) && CommonInstance.Project != null)
            {
                // Looks the path up in the project's "Var" variable group to learn the variable's
                // type.
                var variableViewModel = VariableGroupViewModel.FindVariableViewModel(VariablePath,
                                                        VariableGroupViewModel.GetInstance(
                                                            ProjectConfigManager.GetInstance("Var") as
                                                            VariableGroup,false));
                if(variableViewModel!=null)
                    variableType = variableViewModel.VariableType;
                else
                {
                    // A path that no longer resolves is cleared through the setter, which runs
                    // this method again with an empty path; on that second run the lookup is
                    // skipped.
                    VariablePath=string.Empty;
                }
            }
            // For example, in "Changed" mode with an analog variable and DeadBand null, the result
            // is IntervalTime null and DeadBand 0. A digital or text variable gets both null. An
            // unresolved type falls to the dead-band branch.
            switch (VariableRecordItemStorageMode)
            {
                case "Periodicity":
                    DeadBand = null;
                    if (!IntervalTime.HasValue)
                    {
                        IntervalTime = 1;
                    }
                    break;
                default:
                    if (variableType == "DigitalVariable" || variableType == "TextVariable")
                    {
                        IntervalTime = null;
                        DeadBand = null;
                    }
                    else
                    {
                        IntervalTime = null;

                        if (!DeadBand.HasValue)
                        {
                            DeadBand = 0;
                        }
                    }
                    break;
            }
        }

        #endregion

        #region ISearchReference 成员

        public CrossRefModel Search()
        {
            // Items with a blank path report no reference. Otherwise the result is a parent node
            // with one child that holds the path.
            if (string.IsNullOrWhiteSpace(VariablePath)) return null;
            var parent = new CrossRefModel()
            {
                Name = Name,
                ModelInfo = new ModelInfo() { IsObj = true, ParentAbsolutePath = "Record", TypeInfo = new TypeInfo() { DisplayType = "VariableRecordItem"} }
            };
            //加载变量路径
            parent.Children.Add(new CrossRefModel()
            {
                Name = "VarialbePath",
                ModelInfo = new ModelInfo() { Text = VariablePath, TypeInfo = new TypeInfo() { CrossRefType = CrossRefType.VariablePath, DisplayType = "VariablePath", DisplayName = Resource.VariablePath } }
            });
            return parent;
        }

        #endregion

        #region ISingleReplaceRef 成员

        public bool Replace(CrossRefModel node)
        {
            if (node != null)
            {
                // Expects the layout Search builds, with the path in the first child. The result
                // is true only if the setter kept the new path; a path already used in the group,
                // for example, gives false.
                VariablePath = node.Children[0].ModelInfo.Text;
                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text))
                {
                    return false;

                }
                return true;
            }
            return false;
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            if (node != null)
            {
                // Same as the single-argument overload; replaceInfo is not read.
                VariablePath = node.Children[0].ModelInfo.Text;
                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text))
                {
                    return false;

                }
                return true;
            }
            return false;
        }

        public CrossRefModel SearchVariable()
        {
            return Search();
        }
        #endregion
    }
}
