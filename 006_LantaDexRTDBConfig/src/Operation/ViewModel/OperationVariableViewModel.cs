/*
 * Wraps one OperationVariable so it can be edited in a grid, exported to and imported from Excel,
 * and searched or replaced as a cross-reference. Init copies the model's values into backing
 * fields. Setters validate each edit, mark the owning group changed through IsChanged and raise
 * notifications. Save or Clone writes the edited values back into a model. The parent group view
 * model is optional. When present, it supplies name uniqueness through its
 * OperationVariableViewModels dictionary keyed by name, which the Name setter keeps in sync, and
 * it checks for duplicate variable paths. The selected confirm type controls ContinueSignEnable,
 * and disabling that forces ContinueSign off.
 */
namespace LantaDex.RTDB.Config.Operation.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using DIAView.Common.CrossReferenceModel.Interface;
    using DIAView.Common.CrossReferenceModel.Model;
    using DIAView.Common.Excel.Configuration;
    using DIAView.Common.Helpers;
    using DIAView.ElectronicSignature;
    using LantaDex.RTDB.Config.Common;
    using LantaDex.RTDB.Config.Resources;
    using SCADA.RTDB.Model.Operation;
    using DIAView.Common.Log;

    /// <summary>
    /// 组态变量参数以及绑定的命令与属性
    /// </summary>
    [Serializable]
    [ExcelSheetFormat(DataStartRow = 1, DataStartColumun = 0, SupportDataCheck = true)]
    public class OperationVariableViewModel : Delta.Windows.ControlCommon.NotificationObject, ISearchReference, IReplaceVariable, ISingleReplaceRef
    {
        #region 操作变量
        /// <summary>
        /// The wrapped model. Edits stay in the backing fields below until Save copies them back.
        /// </summary>
        private OperationVariable _operationVariable;
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        public OperationVariable OperationVariable
        {
            get { return _operationVariable; }
            // Assigning a different model reloads every field through Init, which drops unsaved
            // edits, and marks the group changed. The notification is raised even when the same
            // instance is assigned again.
            set
            {
                if (_operationVariable != value)
                {
                    _operationVariable = value;
                    Init();
                    IsChanged();
                }
                RaisePropertyChanged("OperationVariable");
            }
        }
        #endregion
        #region 操作变量组
        /// <summary>
        /// Null when built with the parameterless constructor. In that case IsChanged does nothing,
        /// and name and path checks run without looking at sibling variables.
        /// </summary>
        private OperationVariableGroupViewModel _operationVariableGroupViewModel;
        [XmlIgnore]
        [TemplateMarkerAttributes(true)]
        internal OperationVariableGroupViewModel OperationVariableGroupViewModel
        {
            get { return _operationVariableGroupViewModel; }
            set { _operationVariableGroupViewModel = value; }
        }
        #endregion
        #region 名称
        private string _name = "";
        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        [TemplateMarkerAttributes("Name", false)]
        public string Name
        {
            get { return _name; }
            set
            {
                // A new name must differ from the current one, be a non-empty identifier not
                // already used by a sibling, and not be a keyword. A rejected value is ignored,
                // but PropertyChanged still fires so bound editors show the current name again.
                if (_name != value && IsValidName(value) && !NameValidationHelper.CheckIsKeyword(value))
                {
                    // When VerifyOperationName returns true, the rename is refused. The tips
                    // window appears only if the variable belongs to a group.
                    if (KeysVerify.VerifyOperationName(value))
                    {
                        if (OperationVariableGroupViewModel != null)
                            KeysVerify.ShowOperationVerifyTipsWindow();
                        return;
                    }

                    if (OperationVariableGroupViewModel != null)
                    {
                        //检查是否和组名有重名  
                        if (OperationVariableGroupViewModel.OperationGroup.ChildOperationGroups[value] != null)
                        {
                            return;
                        }
                        // The entry is removed under the old name before _name changes and added
                        // back under the new name afterwards, so the dictionary key always matches
                        // Name.
                        OperationVariableGroupViewModel.OperationVariableViewModels.Remove(_name);
                    }
                    _name = value;
                    if (OperationVariableGroupViewModel != null)
                    {
                        OperationVariableGroupViewModel.OperationVariableViewModels.Add(_name, this);
                    }
                    IsChanged();
                }
                RaisePropertyChanged("Name");
            }
        }
        #endregion
        #region 链接点名
        private string _variablePath;
        [ExcelCellFormat(HeadName = "VariablePath", Order = 1)]
        [TemplateMarkerAttributes("VariablePath", false)]
        public string VariablePath
        {
            get { return _variablePath; }
            set
            {
                if (_variablePath != value)
                {
                    // A null result from the validity check rejects the value. Unlike Name,
                    // PropertyChanged is raised here only when the new path is accepted.
                    var result = ValidityCheck.VariablePathValidityCheck(value);
                    if (result != null)
                    {
                        // With a group, the path is also checked across the whole operation tree
                        // starting at the applet's root group. A path already configured elsewhere
                        // is refused.
                        if (_operationVariableGroupViewModel != null
                            && _operationVariableGroupViewModel.CheckVariablePathWhetherBeenConfig(value, this, _operationVariableGroupViewModel.OperationGroup.OperationAppletContext.OperationApplet.RootGroup))
                        {
                            return;
                        }
                        _variablePath = value;
                        IsChanged();
                        RaisePropertyChanged("VariablePath");
                    }
                }
            }
        }
        #endregion
        #region 签名验证属性
        private ConfirmTypeItem _confirmType;
        public ConfirmTypeItem SelectedConfirmType
        {
            get { return _confirmType; }
            set
            {
                if (_confirmType != value)
                {
                    _confirmType = value;
                    IsChanged();
                    RaisePropertyChanged("SelectedConfirmType");

                    // Any confirm type other than "None" enables continuous signing. Switching to
                    // "None" disables it, which also clears ContinueSign.
                    ContinueSignEnable = _confirmType.ConfirmType.ToString() != "None";
                }
            }
        }
        /// <summary>
        /// Text form of the confirm type, used by templates and by a hidden Excel column.
        /// </summary>
        [TemplateMarkerAttributes("SignConfirmType", false)]
        [ExcelCellFormat(HeadName = "SignConfirmType", Order = 2)]
        [ExcelHeaderStyle(IsHidden = true)]
        public string SignConfirmType
        {
            get
            {
                return SelectedConfirmType.ConfirmType.ToString();
            }
            set
            {
                SignConfirmType sign;
                // Text that does not parse, such as a misspelled type name, selects the first item
                // in ConfirmTypeItem.Items. A parsed value with no matching item does the same.
                if(Enum.TryParse(value,out sign))
                {
                    SelectedConfirmType = ConfirmTypeItem.Items.FirstOrDefault(it => it.ConfirmType == sign) ?? ConfirmTypeItem.Items.First();
                }
                else
                {
                    SelectedConfirmType = ConfirmTypeItem.Items.First();
                }
            }
        }
        /// <summary>
        /// The setter does nothing, so importing this column changes nothing; the confirm type is
        /// set through SignConfirmType.
        /// </summary>
        [TemplateMarkerAttributes("SignConfirmTypeDesc", false)]
        [ExcelCellFormat(HeadName = "ESign_Type", Order = 3)]
        public string SignConfirmTypeDesc
        {
            get
            {
                return SelectedConfirmType.Description;
            }
            set
            {

            }
        }
        private bool _continueSign;
        [ExcelCellFormat(HeadName = "ESign_ContinueSign", Order = 4)]
        [TemplateMarkerAttributes("ContinueSign", false)]
        public bool ContinueSign
        {
            get
            {
                return _continueSign;
            }
            set
            {
                if(_continueSign != value)
                {
                    _continueSign = value;
                    IsChanged();
                    RaisePropertyChanged("ContinueSign");
                }
            }
        }
        /// <summary>
        /// Derived from the confirm type in Init and in SelectedConfirmType. Setting it to false
        /// also sets ContinueSign to false.
        /// </summary>
        private bool _continueSignEnable;
        [TemplateMarkerAttributes(true)]
        public bool ContinueSignEnable
        {
            get { return _continueSignEnable; }
            set
            {
                if(_continueSignEnable != value)
                {
                    _continueSignEnable = value;
                    IsChanged();
                    RaisePropertyChanged("ContinueSignEnable");
                    if (!_continueSignEnable)
                    {
                        ContinueSign = false;
                    }
                }
            }
        }

        #endregion
        #region 描述
        private string _description;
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

        /// <summary>
        /// Loads the fields through Init without raising notifications or marking the group
        /// changed.
        /// </summary>
        public OperationVariableViewModel(OperationVariable operationVariable, OperationVariableGroupViewModel operationVariableGroupViewModel)
        {
            _operationVariable = operationVariable;
            _operationVariableGroupViewModel = operationVariableGroupViewModel;
            Init();
        }

        /// <summary>
        /// Creates an instance over a new empty model with no parent group. Its edits mark no group
        /// changed, and its names are checked without looking at siblings.
        /// </summary>
        public OperationVariableViewModel()
        {
            _operationVariable = new OperationVariable();
            Init();
        }

        private void Init()
        {
            // Writes the backing fields directly, so loading skips validation, change marking and
            // notifications. A null model gives empty strings, the first confirm type and disabled
            // signing.
            _name = _operationVariable == null ? "" : _operationVariable.Name;
            _variablePath = _operationVariable == null ? "" : _operationVariable.VariablePath;
            _description = _operationVariable != null && _operationVariable.Description != null ? _operationVariable.Description : "";
            _confirmType = _operationVariable != null ? ConfirmTypeItem.Items.FirstOrDefault(it => it.ConfirmType == _operationVariable.SignConfirmType) ?? ConfirmTypeItem.Items.First() : ConfirmTypeItem.Items.First();
            _continueSign = _operationVariable != null && _operationVariable.ContinueSign;
            _continueSignEnable = _operationVariable != null && _confirmType.ConfirmType.ToString() != "None";
        }

        /// <summary>
        /// Copies the edited values into the given model; a null target is ignored.
        /// </summary>
        private void CloneToOperationVariable(OperationVariable operationVariable)
        {
            if (operationVariable == null)
                return;
            operationVariable.Name = Name;
            operationVariable.Description = Description;
            operationVariable.VariablePath = VariablePath;
            operationVariable.SignConfirmType = SelectedConfirmType.ConfirmType;
            operationVariable.ContinueSign = ContinueSign;
        }

        #region 设置组态器的保存标志
        private void IsChanged()
        {
            if (_operationVariableGroupViewModel != null)
                _operationVariableGroupViewModel.IsChanged = true;
        }
        #endregion
        #region 验证名称  只有当前变量不放在任意变量名称作为属性名时的合法性
        /// <summary>
        /// Null or empty names are invalid. Without a group, only identifier syntax is checked.
        /// With a group, the name also must not already be a key in the sibling dictionary, and
        /// that dictionary includes this variable's own current name.
        /// </summary>
        internal bool IsValidName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;

            if (_operationVariableGroupViewModel == null)
            {
                return NameValidationHelper.IsValidIdentifierName(name);
            }
            else
            {
                if (string.IsNullOrEmpty(name))
                    return false;

                return NameValidationHelper.IsValidIdentifierName(name) && !_operationVariableGroupViewModel.OperationVariableViewModels.ContainsKey(name);
            }
        } 
        #endregion

        /// <summary>
        /// Clears the path without validation, change marking or notification.
        /// </summary>
        internal void SetVariablePathNull()
        {
            _variablePath = null;
        }

        #region 点表转换实例保存
        public void Save()
        {
            // Writes the backing fields into the wrapped model.
            CloneToOperationVariable(_operationVariable);
        }
        #endregion

        #region 克隆当前的应用模型
        public OperationVariable Clone()
        {
            OperationVariable clonedOperationVariable = new OperationVariable();
            CloneToOperationVariable(clonedOperationVariable);
            // The clone keeps the name, description and signing settings, but its variable path is
            // empty, so it carries no variable binding.
            clonedOperationVariable.VariablePath = string.Empty;
            return clonedOperationVariable;
        }
        #endregion

        #region 搜索引用与替换 IReferenceReplace 接口实现


        /// <summary>
        /// 搜索引用
        /// </summary>
        public CrossRefModel Search()
        {
            // Builds a two-level tree. The root node describes this variable as an
            // OperationVariable object, with the group's absolute path as its parent when a group
            // exists. Its single child is a VariablePath property node whose Text holds the
            // current path.
            CrossRefModel rootNode = new CrossRefModel(Name);
            rootNode.ModelInfo = new ModelInfo
            {
                TypeInfo = new TypeInfo(nameof(OperationVariable)),
                IsObj = true,
                ParentAbsolutePath = (_operationVariableGroupViewModel == null) ? null :
                _operationVariableGroupViewModel.OperationGroup.AbsolutePath,
            };

            CrossRefModel variablePathNode = new CrossRefModel("VariablePath");
            variablePathNode.ModelInfo = new ModelInfo
            {
                TypeInfo = new TypeInfo(Resource.VariablePath,"VariablePath", CrossRefType.Property),
                Text = VariablePath,
            };
            rootNode.Children.Add(variablePathNode);
            return rootNode;
        }        

        /// <summary>
        /// 替换
        /// </summary>
        public bool Replace(CrossRefModel node)
        {
            if (node != null)
            {
                // Expects the node shape that Search builds, with the new path in Children[0].
                // Success means the setter accepted the path. A rejected path, invalid or already
                // configured, leaves VariablePath unchanged and returns false.
                ReplaceVariable(node.Children[0].ModelInfo.Text);
                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 替换(导出替换)
        /// </summary>
        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            if (node != null)
            {
                // Works like the single-argument Replace but assigns the path directly and adds
                // each rejection to replaceInfo.ReplacedErrorCount.
                VariablePath = node.Children[0].ModelInfo.Text;
                if (!string.Equals(VariablePath, node.Children[0].ModelInfo.Text))
                {
                    replaceInfo.ReplacedErrorCount++;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 搜索变量
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            return Search();
        }

        /// <summary>
        /// 替换变量
        /// </summary>
        public void ReplaceVariable(string newVariable)
        {
            // IsChanged runs even when the setter rejects the path, so the group is marked changed
            // in either case.
            VariablePath = newVariable;
            IsChanged();
        }

        #endregion
    }
}
