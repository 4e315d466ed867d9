/*
 * Wraps one history-data variable record (HDAVarRecord) as a bindable row with Excel
 * import/export. Every property setter validates its input, raises change notifications for the
 * display properties that depend on it, and sets the parent group's IsChanged flag. Init copies
 * the wrapped record into the view model's state, and Flush or CloneTo copies that state back out
 * to a record. The selected variable's type decides which storage modes are offered, and the
 * storage mode decides whether a rule name and a deadband apply. Search and Replace expose the
 * variable path to cross-reference search and replace.
 */
using DIAView.Common.CrossReferenceModel.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.DataMember;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Variable.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model;
using LantaDex.RTDB.Config.Common;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.HDA.Applet;
using HDAVarRecord = LantaDex.RTDB.HDA.Model.VarRecord;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    [ExcelSheetFormat(SupportDataCheck = true, DataStartRow = 1, DataStartColumun = 0)]
    public class VarRecordViewModel : NotificationObject, ISearchReference, ISingleReplaceRef, IReplaceVariable
    {
        #region Private Fields

        /// <summary>
        /// The wrapped record. Init reads it and Flush writes back into it; the parameterless
        /// constructor creates a fresh one.
        /// </summary>
        private readonly HDAVarRecord _varRecord;
        private string _name;
        private string _variablePath;
        private string _ruleNames;
        private double _deadband;
        private string _storageModeKey;
        /// <summary>
        /// Null until ChangeStorageModeDic installs a dictionary, so StorageModeDic falls back to
        /// the shared list.
        /// </summary>
        private Dictionary<string, string> _storageModeDic;

        #endregion

        #region Public Properties

        [TemplateMarkerAttributes(true)]
        public HDAVarRecord VarRecord => _varRecord;
        [TemplateMarkerAttributes(true)]
        public VarRecordGroupViewModel Parent { get; internal set; }

        [ExcelCellFormat(HeadName = "Name", Order = 0)]
        [TemplateMarkerAttributes("Name", false, ImportOrder = 1)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Values that are unchanged or invalid (bad identifier, keyword, or a name already
                // used in the parent) are dropped silently without any notification.
                if (_name != value && IsValidName(value))
                {
                    string beforeName = _name;
                    _name = value;
                    RaisePropertyChanged("Name");
                    Changed();
                    if (Parent != null)
                    {
                        // Re-keys this row in the parent's dictionary: the old key is removed and
                        // the new one added, so lookups by the new name find this instance.
                        Parent.VarRecordViewModels.Remove(beforeName);
                        Parent.VarRecordViewModels[_name] = this;
                    }
                }
            }
        }

        [ExcelCellFormat(HeadName = "VariablePath", Order = 1)]
        [TemplateMarkerAttributes("VariablePath", false, ImportOrder = 6)]
        public string VariablePath
        {
            get
            {
               return _variablePath;
            }
            set
            {
               if (_variablePath != value && !string.IsNullOrWhiteSpace(value))
               {
                    // A null result means the path did not pass the check. The setter then returns
                    // and the old path stays.
                    var variableViewModel = ValidityCheck.VariablePathValidityCheck(value);
                    if (variableViewModel == null)
                    {
                        return;
                    }
                    else if (Parent != null && Parent.CheckVariablePathWhetherBeenConfig(value, this, true))
                    {
                        return;
                    }
                    _variablePath = value;
                    this.RaisePropertyChanged("VariablePath");
                    Changed();
                    // The variable type just resolved decides which storage modes are allowed.
                    // DeadbandDisplay is refreshed because it also depends on the variable type.
                    ChangeStorageModeDic(variableViewModel);
                    RaisePropertyChanged("DeadbandDisplay");
               }
            }
        }

        [TemplateMarkerAttributes(true)]
        public Dictionary<string, string> StorageModeDic
        {
            get
            {
                return _storageModeDic ?? ComboboxDic.StorageModeDic;
            }
            set
            {
                if (_storageModeDic != value)
                {
                    _storageModeDic = value;
                    this.RaisePropertyChanged("StorageModeDic");
                }
            }
        }

        [TemplateMarkerAttributes(true)]
        public string StorageModeDisplay
        {
            get
            {
                // Throws if StorageModeKey is null or missing from the shared dictionary. The
                // StorageModeKey setter only stores keys that exist there.
                return ComboboxDic.StorageModeDic[StorageModeKey];
            }
            set
            {
                // Reverse lookup from the displayed label to its key. The result goes through the
                // StorageModeKey setter and its validation.
                StorageModeKey = ComboboxDic.GetKey(ComboboxDic.StorageModeDic, value);
            }
        }

        [ExcelCellFormat(HeadName = "StorageMode", Order = 2)]
        [TemplateMarkerAttributes("StorageMode", false, ImportOrder = 5)]
        public string StorageModeKey
        {
            get { return _storageModeKey; }
            set
            {
                if (_storageModeKey != value && !string.IsNullOrWhiteSpace(value))
                {
                    // An unknown key is replaced by the default key instead of being rejected.
                    // Null or whitespace values are ignored entirely.
                    if (!ComboboxDic.StorageModeDic.ContainsKey(value))
                    {
                        value = ComboboxDic.DefaultStorageModeKey;
                    }
                    _storageModeKey = value;
                    // The rule and deadband displays both depend on the mode, so they are
                    // refreshed along with the mode label.
                    RaisePropertyChanged("StorageModeDisplay");
                    RaisePropertyChanged("RuleNameDisplay");
                    RaisePropertyChanged("DeadbandDisplay");
                    Changed();
                }
            }
        }
        [TemplateMarkerAttributes(true)]
        public string RuleNames
        {
            get
            {
                // The default comes from the first cycle rule of the "VarRecord" server applet. It
                // is cached in the field without raising a notification or marking the parent
                // changed.
                if (string.IsNullOrEmpty(_ruleNames))
                {
                    var hda = ProjectManager.CreateInstance().CurrentProject.ServerApplets["VarRecord"] as HistoryApplet;
                    if (hda != null && hda.StorageModel.Rules.CycleRules.Count > 0)
                    {
                        _ruleNames = hda.StorageModel.Rules.CycleRules[0].Name;
                    }
                }
                return _ruleNames;
            }
            set
            {
                if (_ruleNames != value && !string.IsNullOrEmpty(value))
                {
                    _ruleNames = value;
                    RaisePropertyChanged("RuleNames");
                    RaisePropertyChanged("RuleNameDisplay");
                    Changed();
                }
            }
        }
        [TemplateMarkerAttributes("Rule", false, ImportOrder = 4)]
        [ExcelCellFormat(HeadName = "Rule", Order = 3)]
        public string RuleNamesForImportExport
        {
            get
            {
                // In OriginalVariableValue mode no rule applies, so export writes an empty cell.
                if (StorageModeKey == Convert.ToString(StorageMode.OriginalVariableValue))
                {
                    return null;
                }
                else
                {
                    return RuleNames;
                }
            }
            set
            {
                RuleNames = value;
            }
        }

        [TemplateMarkerAttributes(true)]
        public string RuleNameDisplay
        {
            get
            {
                // A rule is shown only for ReportByRuleModification. Every other mode shows "N/A".
                if (StorageModeKey == Convert.ToString(StorageMode.ReportByRuleModification))
                {
                    return RuleNames;
                }
                else
                {
                    return "N/A";
                }
            }
        }

        [TemplateMarkerAttributes(true)]
        public object DeadbandDisplay
        {
            get
            {
                var variableViewModel =ValidityCheck.VariablePathValidityCheck(this.VariablePath);
                // A path that fails the check counts the same as an analog variable. Example: mode
                // OriginalVariableValue with an analog variable returns the stored deadband, such
                // as 0.5.
                if (this.StorageModeKey == Convert.ToString(StorageMode.OriginalVariableValue) && (variableViewModel == null || variableViewModel.VariableType == "AnalogVariable"))
                {
                    return this.Deadband;
                }
                else
                {
                    // Reading this property in any other case resets Deadband to 0. If the
                    // deadband was not already 0, that also marks the parent changed.
                    this.Deadband = 0;
                    return "N/A";
                }
            }
        }

        [ExcelCellFormat(HeadName = "DeadBand", Order = 4)]
        [TemplateMarkerAttributes("DeadBand", false, ImportOrder = 3)]
        public double Deadband
        {
            get
            {
                return _deadband;
            }
            set
            {
                // Negative values are ignored. The comparison uses object.Equals on the boxed
                // doubles.
                if (!object.Equals(_deadband, value) && value >= 0)
                {
                    _deadband = value;
                    RaisePropertyChanged("Deadband");
                    Changed();
                }
            }
        }

        [ExcelCellFormat(HeadName = "Description", Order = 5)]
        [TemplateMarkerAttributes("Description", false, ImportOrder = 2)]
        public string Description { get; set; }

        #endregion

        #region Construct Methods

        public VarRecordViewModel(HDAVarRecord varRecord, VarRecordGroupViewModel parent)
        {
            _varRecord = varRecord;
            // Parent is set before Init runs. The setters called there can therefore check against
            // the parent and also set its IsChanged flag.
            Parent = parent;
            Init();
        }

        /// <summary>
        /// Without a parent, the checks for a unique name and an already-configured path are
        /// skipped.
        /// </summary>
        public VarRecordViewModel()
        {
            _varRecord = new HDAVarRecord();
            Init();
        }
        #endregion

        #region Method

        private void Changed()
        {
            if (Parent != null)
            {
                Parent.IsChanged = true;
            }
        }

        /// <summary>
        /// Returns without loading anything when the record is null.
        /// </summary>
        private void Init()
        {
            if (_varRecord == null)
            {
                return;
            }
            // Assigned to the field directly, so a loaded name skips the identifier and uniqueness
            // checks in the Name setter.
            _name = _varRecord.Name;
            Description = _varRecord.Description;
            Deadband = _varRecord.Deadband;
            RuleNames = _varRecord.RuleName;
            // StorageModeKey is set before VariablePath. This order lets ChangeStorageModeDic move
            // a text variable off ReportByRuleModification when the path is applied.
            StorageModeKey = ComboboxDic.StorageModeDic.ContainsKey(Convert.ToString(_varRecord.StorageMode)) ? Convert.ToString(_varRecord.StorageMode) : ComboboxDic.DefaultStorageModeKey;
            VariablePath = _varRecord.VariablePath;
        }

        public void Flush()
        {
            if (_varRecord == null)
            {
                return;
            }
            _varRecord.Name = Name;
            _varRecord.VariablePath = VariablePath;
            // StorageModeKey holds the enum member name as text, so it is parsed back into the
            // enum here.
            _varRecord.StorageMode = (DIAView.Common.DataMember.StorageMode)Enum.Parse(typeof(DIAView.Common.DataMember.StorageMode), StorageModeKey);
            _varRecord.RuleName = RuleNames;
            _varRecord.Deadband = Deadband;
            _varRecord.Description = Description;
        }

        /// <summary>
        /// Copies the current state into the given record, or into a new one when none is passed.
        /// The wrapped record is not changed.
        /// </summary>
        public HDAVarRecord CloneTo(HDAVarRecord varRecord = null)
        {
            if (varRecord == null)
            {
                varRecord = new HDAVarRecord();
            }
            varRecord.Name = Name;
            varRecord.VariablePath = VariablePath;
            varRecord.StorageMode = (DIAView.Common.DataMember.StorageMode)Enum.Parse(typeof(DIAView.Common.DataMember.StorageMode), StorageModeKey);
            varRecord.RuleName = RuleNames;
            varRecord.Deadband = Deadband;
            varRecord.Description = Description;
            return varRecord;
        }

        private bool IsValidName(string name)
        {
            if (!NameValidationHelper.IsValidIdentifierName(name))
            {
                return false;
            }
            else if (NameValidationHelper.CheckIsKeyword(name))
            {
                return false;
            }
            else
            {
                // The uniqueness check only runs when the row belongs to a group.
                if (Parent != null && Parent.IsExistedName(name))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Clears the path without the validity and duplicate checks of the setter. Passing null to
        /// ChangeStorageModeDic restores the full mode list.
        /// </summary>
        internal void InternalSetVariablePathNull()
        {
            _variablePath = null;
            this.RaisePropertyChanged("VariablePath");
            Changed();
            ChangeStorageModeDic(null);
        }

        public void ChangeSelected(string newRuleName)
        {
            RuleNames = newRuleName;
        }

        internal void ChangeStorageModeDic(VariableViewModel variableViewModel)
        {
           // Text variables lose the ReportByRuleModification mode. Example: with a full list of
           // three modes, two remain. If that mode was selected, the key moves to the first
           // remaining entry.
           if (variableViewModel != null && variableViewModel.VariableType == "TextVariable")
            {
                var tempDic = new Dictionary<string, string>();
                foreach (var item in this.StorageModeDic)
                {
                    if (item.Key != Convert.ToString(StorageMode.ReportByRuleModification))
                    {
                        tempDic.Add(item.Key, item.Value);
                    }
                }
                this.StorageModeDic = tempDic;
                if (this.StorageModeKey == Convert.ToString(StorageMode.ReportByRuleModification))
                {
                    this.StorageModeKey = tempDic.First().Key;
                }
            }
            else
            {
                // For any other variable, or no variable, the shared full list comes back only if
                // the current list is a filtered one without rule mode.
                if (!this.StorageModeDic.ContainsKey(Convert.ToString(StorageMode.ReportByRuleModification)))
                {
                    this.StorageModeDic = ComboboxDic.StorageModeDic;
                }
            }
        }

        public CrossRefModel Search()
        {
            // Rows with no path return null instead of a node.
            if (string.IsNullOrWhiteSpace(VariablePath))
            {
                return null;
            }
            else
            {
                var resultModel =new CrossRefModel
                                 {
                                     Name = Name,
                                     ModelInfo =new ModelInfo()
                                     {
                                         IsObj = true,
                                         ParentAbsolutePath ="VarRecord",
                                         TypeInfo =new TypeInfo
                                         {
                                             DisplayType ="VariableRecordItem"
                                         },
                                     }
                                 };

               // This child carries the variable path. Both Replace overloads read the new path
               // from Children[0].
               resultModel.Children.Add(new CrossRefModel
                                   {
                                       Name ="VarialbePath",
                                       ModelInfo = new ModelInfo
                                       {
                                           Text = this.VariablePath,
                                           TypeInfo =new TypeInfo
                                           {
                                               CrossRefType = CrossRefType.DisplayVariableName,
                                               DisplayType = "VariablePath",
                                               DisplayName = Resource.VariablePath
                                           }
                                       }
                                   });

                return resultModel;
            }
        }

        public bool Replace(CrossRefModel node)
        {
            if (node != null)
            {
                // The setter may reject the new path. Success is then judged by whether the path
                // now equals the requested text.
                this.ReplaceVariable(node.Children[0].ModelInfo.Text);
                if (!string.Equals(this.VariablePath, node.Children[0].ModelInfo.Text))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public bool Replace(CrossRefModel node, ReplaceInfoModel replaceInfo)
        {
            if (node != null)
            {
                this.ReplaceVariable(node.Children[0].ModelInfo.Text);
                if (!string.Equals(this.VariablePath, node.Children[0].ModelInfo.Text))
                {
                    // Each rejected replacement is counted in the shared replace summary.
                    replaceInfo.ReplacedErrorCount++;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region IReplaceVariable impl
        public CrossRefModel SearchVariable()
        {
            return this.Search();
        }

        public void ReplaceVariable(string newVariable)
        {
            // The parent is flagged as changed here even when the setter rejects the new path.
            this.VariablePath = newVariable;

            if (Parent != null)
            {
                Parent.IsChanged = true;
            }
        }
        #endregion
    }
}
