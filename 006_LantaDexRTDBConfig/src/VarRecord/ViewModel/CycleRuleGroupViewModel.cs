/*
 * Keeps an editable list of cycle rules (timers) for one record group: on construction it mirrors
 * the group's stored CycleRules into view models, and Save writes them back. Children holds the
 * ordered list and CycleRuleViewModels indexes the same items by name, ignoring case; AddItem,
 * InsertItem and DeleteItem update both and set IsChanged. Save rewrites the stored list only
 * while IsChanged is set, and can also ask the history applet to persist. New names come from
 * GenerateChildrenUniqueName, which checks this group's rules and the parent group's variable
 * records, so a generated name matches neither. SetCurrentVarRecordVm marks which rules the chosen
 * variable record uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DIAView.Common.Helpers;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.HDA.Applet;
using LantaDex.RTDB.HDA.Model;
using LantaDex.RTDB.HDA.Timer;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class CycleRuleGroupViewModel : NotificationObject
    {
        /// <summary>
        /// InsertItem refuses to add once Children already holds this many rules.
        /// </summary>
        private const int MaxRulesCount = 32;
        /// <summary>
        /// Length limit passed to NameValidationHelper.IsValidDbName, both for generated names and
        /// for names checked in IsValidDbName.
        /// </summary>
        private const int MaxTimerNameLength = 12;
        private bool _isChanged;
        private BufferedObservableCollection<CycleRuleViewModel> _children;
        /// <summary>
        /// Keys compare without case, so "S1" and "s1" count as the same rule in IsExistedName.
        /// </summary>
        private Dictionary<string, CycleRuleViewModel> _cycleRuleViewModels;
        private readonly HistoryApplet _currentApplet;


        /// <summary>
        /// Null until SetCurrentVarRecordVm runs; DeleteItem passes it on to JudgeDeleteRuleName.
        /// </summary>
        private VarRecordViewModel _currentVarRecordVm = null;
        private readonly VarRecordGroupViewModel _currentVarRecordGroupVm;
        internal VarRecordGroupViewModel VarRecordGroupViewModel { get { return _currentVarRecordGroupVm; } }

        public CycleRuleGroup CycleRuleGroup { get; private set; }

        public BufferedObservableCollection<CycleRuleViewModel> Children
        {
            get { return _children ?? (_children = new BufferedObservableCollection<CycleRuleViewModel>()); }
        }

        public Dictionary<string, CycleRuleViewModel> CycleRuleViewModels
        {
            get
            {
                return _cycleRuleViewModels ??
                       (_cycleRuleViewModels =
                           new Dictionary<string, CycleRuleViewModel>(StringComparer.InvariantCultureIgnoreCase));
            }
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                if (_isChanged != value)
                {
                    _isChanged = value;
                    RaisePropertyChanged("IsChanged");
                }
            }
        }


        public CycleRuleGroupViewModel(VarRecordGroupViewModel varRecordGroupViewModel)
        {
            _currentVarRecordGroupVm = varRecordGroupViewModel;
            // Both the rule group and the applet come from the parent record group's storage
            // model, so that chain must be set before construction.
            CycleRuleGroup = _currentVarRecordGroupVm.VarRecordGroup.StorageModel.Rules;
            
            _currentApplet = CycleRuleGroup.StorageModel.HistoryApplet;

            this.Init();
        }


        public void SetCurrentVarRecordVm(VarRecordViewModel varRecordViewModel)
        {
            _currentVarRecordVm = varRecordViewModel;

            // RuleNames is a comma-joined list, e.g. "s1,m1" becomes ["s1","m1"]; an empty or
            // blank string leaves the list empty, so every rule is deselected.
            string curVarSelectedRuleNames = varRecordViewModel.RuleNames;
            List<string> names = new List<string>();
            if (!String.IsNullOrWhiteSpace(curVarSelectedRuleNames))
            {
                names.AddRange(DotSplitStringHelper.InternalGetList(curVarSelectedRuleNames));
            }
            foreach (CycleRuleViewModel cycleRuleVm in Children)
            {
                // List.Contains compares ordinally and with case, unlike the dictionary lookup, so
                // "S1" does not select a rule named "s1".
                cycleRuleVm.IsSelected = names.Contains(cycleRuleVm.Name);
            }
        }


        private void Init()
        {
            Children.Clear();
            CycleRuleViewModels.Clear();

            foreach (var rule in CycleRuleGroup.CycleRules)
            {
                CycleRuleViewModel vm = new CycleRuleViewModel(rule, this);
                // OriginName keeps the name as loaded; DeleteItem asks about variable references
                // only for items with an OriginName, and InsertItem does not set it here.
                vm.OriginName = vm.Name;
                Children.Add(vm);
                // If two stored rules share a name ignoring case, the later one replaces the
                // earlier in the dictionary while Children keeps both.
                CycleRuleViewModels[vm.Name] = vm;
            }
            // Clearing the buffer and IsChanged after loading keeps the initial fill from counting
            // as an edit.
            Children.ClearBuffer();
            IsChanged = false;
        }


        /// <summary>
        /// Returns six built-in rules (every 1, 10 and 30 seconds, 1 and 30 minutes, and 1 hour) in
        /// a new list on each call.
        /// </summary>
        public static List<CycleRule> GetDefaultCycleRules()
        {
            List<CycleRule> defaultRules = new List<CycleRule>()
            {
                new CycleRule() {Name = "s1", TimeBase = TimeBase.Second, TimeFactor = 1, Description = Resources.Resource.TriggersEverySecond},
                new CycleRule() {Name = "s10", TimeBase = TimeBase.Second, TimeFactor = 10, Description = Resources.Resource.TriggersEvery10Second},
                new CycleRule() {Name = "s30", TimeBase = TimeBase.Second, TimeFactor = 30, Description = Resources.Resource.TriggersEvery30Second},
                new CycleRule() {Name = "m1", TimeBase = TimeBase.Minute, TimeFactor = 1, Description = Resources.Resource.TriggersEveryMinute},
                new CycleRule() {Name = "m30", TimeBase = TimeBase.Minute, TimeFactor = 30, Description = Resources.Resource.TriggersEvery30Minute},
                new CycleRule() {Name = "h1", TimeBase = TimeBase.Hour, TimeFactor = 1, Description = Resources.Resource.TriggersEveryHour},
            };

            return defaultRules;
        }

        /// <summary>
        /// Each view model's Flush runs before its CycleRule is added, so the stored list is
        /// rebuilt in display order with the edits in it; with IsChanged false nothing happens,
        /// even when isSaveToFile is true.
        /// </summary>
        public void Save(bool isSaveToFile)
        {
            if (IsChanged)
            {
                CycleRuleGroup.CycleRules.Clear();
                foreach (CycleRuleViewModel vm in Children)
                {
                    vm.Flush();
                    CycleRuleGroup.CycleRules.Add(vm.CycleRule);
                }
                if (isSaveToFile)
                {
                    this._currentApplet.OnSave();
                }
                IsChanged = false;
            }
        }

        public CycleRuleViewModel AddItem()
        {
            // Appends at the end, using the last rule as a template; with an empty list
            // LastOrDefault gives null and a blank rule named "Timer" is made.
            return InsertItem(Children.LastOrDefault(), Children.Count, true);
        }


        /// <summary>
        /// Shows a message and returns null at the limit; targetIndex must lie in 0..Count or
        /// Insert throws.
        /// </summary>
        public CycleRuleViewModel InsertItem(CycleRuleViewModel lastSelectedItemVm, int targetIndex, bool isAdd = false)
        {
            if (Children.Count >= MaxRulesCount)
            {

                MessageBox.Show(string.Format(Resources.Resource.MaxCountofRules1, MaxRulesCount));
                return null;
            }
            CycleRule cycleRule = CreateNewItem(lastSelectedItemVm);
            CycleRuleViewModel cycleRuleVm = new CycleRuleViewModel(cycleRule, this);

            // A zero factor is set to 1 through the view model, not on cycleRule itself.
            if (cycleRule.TimeFactor == 0)
            {
                cycleRuleVm.TimeFactor = 1;
            }

            Children.Insert(targetIndex, cycleRuleVm);
            CycleRuleViewModels[cycleRuleVm.Name] = cycleRuleVm;
            Children.Flush();
            IsChanged = true;
            return cycleRuleVm;
        }


        public CycleRuleViewModel DeleteItem(List<CycleRuleViewModel> selectedItems)
        {
            if (selectedItems == null || selectedItems.Count == 0)
                return null;
           

            // Taken before removal so that a nearby item can be returned for reselection; if the
            // last selected item is not in Children this is -1 and null is returned.
            int targetIndex = Children.IndexOf(selectedItems.Last());

             // If JudgeDeleteRuleName returns false, nothing is removed.
             var deleteRuleNames = selectedItems.Where(item => item.OriginName != null).Select(s => s.OriginName).ToList();
             if (!this.VarRecordGroupViewModel.JudgeDeleteRuleName(deleteRuleNames, this._currentVarRecordVm))
             {
                 return null;
             }
            

            foreach (CycleRuleViewModel item in selectedItems)
            {
                Children.Remove(item);
                // Removed by the current Name, which after a rename may differ from OriginName.
                CycleRuleViewModels.Remove(item.Name);
            }

            Children.Flush();
            IsChanged = true;

            // Example: [a,b,c,d] with [b,c] deleted gives targetIndex 2; two items remain, so it
            // drops to 1 and d is returned; an emptied list gives -1 and null.
            if (targetIndex >= Children.Count)
            {
                targetIndex = Children.Count - 1;
            }

            return targetIndex >= 0 ? Children[targetIndex] : null;
        }

        /// <summary>
        /// With a template, the new rule copies its settings through CloneTo and takes a name built
        /// from the template's; without one it is a blank rule named from "Timer".
        /// </summary>
        private CycleRule CreateNewItem(CycleRuleViewModel lastSelectedItemVm)
        {
            CycleRule rule;

            if (lastSelectedItemVm != null)
            {
                rule = lastSelectedItemVm.CloneTo(null);
                rule.Name = GenerateChildrenUniqueName(lastSelectedItemVm.Name);
            }
            else
            {
                rule = new CycleRule() { Name = GenerateChildrenUniqueName() };
            }

            return rule;
        }

        /// <summary>
        /// A given name first passes through ConverHelper.SpiltName; then "X", "X1", "X2"… are
        /// tried in turn. When a candidate fails validation (for example by growing past 12
        /// characters), the base resets to "Timer" with n back to 1, so the next candidates are
        /// "Timer", then "Timer1".
        /// </summary>
        private string GenerateChildrenUniqueName(string baseName = "")
        {
            baseName = baseName == "" ? "Timer" : ConverHelper.SpiltName(baseName);
            string name = baseName;
            int n = 1;

            while (true)
            {
                if (!IsExistedName(name))
                {
                    break;
                }

                name = baseName + n.ToString();

                if (!NameValidationHelper.IsValidDbName(name, MaxTimerNameLength))
                {
                    baseName = name = "Timer";
                    n = 0;
                }

                n++;
            }
            return name;
        }

        /// <summary>
        /// Returns false with no message for a name already used by a rule or variable record, and
        /// with a tip dialog for a name that fails the validation rules.
        /// </summary>
        internal bool IsValidDbName(string dbName)
        {
            if (IsExistedName(dbName))
                return false;

            if (!NameValidationHelper.IsValidDbName(dbName, MaxTimerNameLength))
            {
                MessageBox.Show(Resources.Resource.TimerNameRuleDetails, Resources.Resource.Tips, MessageBoxButton.OK);
                return false;
            }
            return true;
        }

        private bool IsExistedName(string name)
        {
            // Rule names and the parent group's variable record names share one namespace here.
            return this.CycleRuleViewModels.ContainsKey(name) || this.VarRecordGroupViewModel.VarRecordViewModels.ContainsKey(name);
        }


    }
}
