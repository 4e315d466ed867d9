using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;

namespace LantaDex.RTDB.Config.Variable.ViewModel
{
    /// <summary>
    /// The variable editor of one group: a row per variable. Rows are kept here until Save writes them back to
    /// the group and the applet saves the project's variables. One instance per group (GetInstance).
    /// </summary>
    public class VariableGroupViewModel : NotificationObject
    {
        private static readonly Dictionary<VariableGroup, VariableGroupViewModel> InstanceDictionary = new Dictionary<VariableGroup, VariableGroupViewModel>();
        private static readonly object SynLockObject = new object();
        private bool _isChanged;

        private VariableGroupViewModel(VariableGroup variableGroup)
        {
            VariablerGroup = variableGroup;
            Init();
        }

        /// <summary>
        /// The group edited.
        /// </summary>
        public VariableGroup VariablerGroup { get; }

        public BufferedObservableCollection<VariableViewModel> Children { get; } = new BufferedObservableCollection<VariableViewModel>();

        /// <summary>
        /// The rows by name (ignoring case).
        /// </summary>
        public Dictionary<string, VariableViewModel> VariableViewModels { get; } = new Dictionary<string, VariableViewModel>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// The rows of the last import check that were refused, with the reason.
        /// </summary>
        public Dictionary<string, string> PreErrorVariableViewModels { get; } = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Rows were changed since the last Save.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        /// <summary>
        /// A cell of the editor is being edited.
        /// </summary>
        public bool IsEditing { get; set; }

        #region Instances

        /// <summary>
        /// The editor of that group: the one kept for it (made when there is none), or a new one not kept when
        /// isNewInstance. Null for a null group.
        /// </summary>
        public static VariableGroupViewModel GetInstance(VariableGroup variableGroup, bool isNewInstance = false)
        {
            if (variableGroup == null)
            {
                return null;
            }
            if (isNewInstance)
            {
                return new VariableGroupViewModel(variableGroup);
            }
            lock (SynLockObject)
            {
                VariableGroupViewModel instance;
                if (!InstanceDictionary.TryGetValue(variableGroup, out instance))
                {
                    instance = new VariableGroupViewModel(variableGroup);
                    InstanceDictionary.Add(variableGroup, instance);
                }
                return instance;
            }
        }

        /// <summary>
        /// True when an editor is kept for the group of that path.
        /// </summary>
        public static bool ContainsVariableGroupViewModel(string absolutePath)
        {
            lock (SynLockObject)
            {
                return InstanceDictionary.Keys.Any(g => string.Equals(g.AbsolutePath, absolutePath, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The row of the variable of that absolute path, searched from the project's root group.
        /// </summary>
        public static VariableViewModel FindVariableViewModel(string variablePath)
        {
            var root = DIAView.Common.Project.ProjectConfigManager.GetInstance("Var") as VariableGroup;
            return FindVariableViewModel(variablePath, GetInstance(root, false));
        }

        /// <summary>
        /// The row of the variable of that absolute path below the editor's group; null when there is none.
        /// </summary>
        public static VariableViewModel FindVariableViewModel(string variablePath, VariableGroupViewModel rootViewModel)
        {
            if (string.IsNullOrEmpty(variablePath) || rootViewModel == null)
            {
                return null;
            }
            string prefix = rootViewModel.VariablerGroup.AbsolutePath + ".";
            if (!variablePath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            var names = variablePath.Substring(prefix.Length).Split('.');
            var group = rootViewModel.VariablerGroup;
            for (int i = 0; i < names.Length - 1 && group != null; i++)
            {
                group = group.ChildGroups[names[i]];
            }
            if (group == null)
            {
                return null;
            }
            VariableViewModel row;
            return GetInstance(group, false).VariableViewModels.TryGetValue(names[names.Length - 1], out row) ? row : null;
        }

        /// <summary>
        /// Forgets the editor of this group (its unsaved rows are lost).
        /// </summary>
        public void Close()
        {
            lock (SynLockObject)
            {
                InstanceDictionary.Remove(VariablerGroup);
            }
        }

        /// <summary>
        /// Forgets every editor (another project was opened).
        /// </summary>
        internal static void ClearStaticInstance()
        {
            lock (SynLockObject)
            {
                InstanceDictionary.Clear();
            }
        }

        #endregion

        #region Rows

        /// <summary>
        /// Makes the rows again from the group's variables and structure variables.
        /// </summary>
        public void Init()
        {
            Children.Clear();
            VariableViewModels.Clear();
            foreach (var variable in VariablerGroup.ChildVariables)
            {
                AddRow(new VariableViewModel(variable, this), -1);
            }
            foreach (var structVariable in VariablerGroup.ChildGroups.OfType<StructVariable>())
            {
                AddRow(new VariableViewModel(structVariable, this), -1);
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        /// True when no row or child group of the group uses the name.
        /// </summary>
        public bool IsValidName(string name)
        {
            return NameValidationHelper.IsValidIdentifierName(name) && !IsContainsName(name);
        }

        /// <summary>
        /// True when a row or a child group (not a structure variable) uses the name.
        /// </summary>
        public bool IsContainsName(string name)
        {
            return VariableViewModels.ContainsKey(name)
                || VariablerGroup.ChildGroups.Any(g => !(g is StructVariable) && string.Equals(g.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Rename(VariableViewModel row, string oldName)
        {
            if (oldName != null && VariableViewModels.ContainsKey(oldName) && VariableViewModels[oldName] == row)
            {
                VariableViewModels.Remove(oldName);
            }
            VariableViewModels[row.Name] = row;
        }

        /// <summary>
        /// baseName (the localized "Variable" when empty, less a trailing number) followed by the first number
        /// that makes a free name.
        /// </summary>
        public string GenerateChildVariableDefaultUniqueName(string baseName = "")
        {
            if (string.IsNullOrEmpty(baseName))
            {
                baseName = Resource.Variable;
            }
            baseName = baseName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            if (baseName.Length == 0)
            {
                baseName = Resource.Variable;
            }
            return UniqueNameFrom(baseName);
        }

        private string UniqueNameFrom(string baseName)
        {
            for (int i = 1; ; i++)
            {
                string name = baseName + i;
                if (!IsContainsName(name))
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// Adds a row at the end, copied from the last row (a new number variable when there is none).
        /// </summary>
        public VariableViewModel AddVariable()
        {
            var last = Children.LastOrDefault();
            var row = last == null
                ? new VariableViewModel(new AnalogVariable(GenerateChildVariableDefaultUniqueName()) { MaxValue = 9.9999999E+07, MinValue = -9.9999999E+07 }, this)
                : new VariableViewModel(last.Clone(), this);
            if (last != null)
            {
                row.Variable.Name = GenerateChildVariableDefaultUniqueName(last.Name);
                row.Variable = row.Variable;
            }
            AddRow(row, -1);
            Children.Flush();
            IsChanged = true;
            return row;
        }

        /// <summary>
        /// Adds a row for the variable (its name made free when it isn't).
        /// </summary>
        public VariableViewModel AddVariable(VariableBase variable)
        {
            if (IsContainsName(variable.Name))
            {
                variable.Name = GenerateChildVariableDefaultUniqueName(variable.Name);
            }
            var row = new VariableViewModel(variable, this);
            AddRow(row, -1);
            Children.Flush();
            IsChanged = true;
            return row;
        }

        /// <summary>
        /// Inserts a copy of the last selected row before it (appends when none is selected).
        /// </summary>
        public VariableViewModel InsertVariable(IList selectedModels)
        {
            var selected = selectedModels?.OfType<VariableViewModel>().LastOrDefault();
            if (selected == null)
            {
                return AddVariable();
            }
            var variable = selected.Clone();
            variable.Name = GenerateChildVariableDefaultUniqueName(selected.Name);
            var row = new VariableViewModel(variable, this);
            AddRow(row, Children.IndexOf(selected));
            Children.Flush();
            IsChanged = true;
            return row;
        }

        /// <summary>
        /// Adds count variables of that type named baseName + startIndex, baseName + startIndex + 1... skipping
        /// the names in use.
        /// </summary>
        public void BatchAddVariables(string baseName, uint startIndex, uint count, string variableType, string description)
        {
            uint added = 0;
            for (uint i = startIndex; added < count; i++)
            {
                string name = baseName + i;
                if (IsContainsName(name))
                {
                    continue;
                }
                var row = new VariableViewModel(new AnalogVariable(name) { MaxValue = 9.9999999E+07, MinValue = -9.9999999E+07 }, this);
                row.VariableType = variableType;
                row.Description = description;
                AddRow(row, -1);
                added++;
            }
            Children.Flush();
            IsChanged = true;
        }

        /// <summary>
        /// Removes the rows (the variables go on Save).
        /// </summary>
        private void RemoveRows(IEnumerable<VariableViewModel> rows)
        {
            foreach (var row in rows.ToList())
            {
                Children.Remove(row);
                if (row.Name != null && VariableViewModels.ContainsKey(row.Name) && VariableViewModels[row.Name] == row)
                {
                    VariableViewModels.Remove(row.Name);
                }
            }
            Children.Flush();
            IsChanged = true;
        }

        /// <summary>
        /// Removes the selected rows; returns the row now at the last removed place (null when none is left).
        /// </summary>
        public VariableViewModel DeleteVariable(IList selectedModels)
        {
            var rows = selectedModels.OfType<VariableViewModel>().ToList();
            int index = rows.Count == 0 ? -1 : rows.Max(r => Children.IndexOf(r));
            RemoveRows(rows);
            index = Math.Min(index, Children.Count - 1);
            return index >= 0 ? Children[index] : null;
        }

        private void AddRow(VariableViewModel row, int index)
        {
            if (index < 0 || index > Children.Count)
            {
                Children.Add(row);
            }
            else
            {
                Children.Insert(index, row);
            }
            if (row.Name != null && !VariableViewModels.ContainsKey(row.Name))
            {
                VariableViewModels.Add(row.Name, row);
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Writes the rows back to the group (variables in row order, structure variables among the child
        /// groups); with isPersist the project's variables are saved.
        /// </summary>
        public void Save(bool isPersist)
        {
            if (IsChanged)
            {
                var rows = Children.ToList();
                VariablerGroup.ChildVariables.Clear();
                foreach (var structVariable in VariablerGroup.ChildGroups.OfType<StructVariable>().ToList())
                {
                    VariablerGroup.ChildGroups.Remove(structVariable);
                }
                foreach (var row in rows)
                {
                    row.Save();
                    if (row.IsStruct)
                    {
                        if (row.StructVariable != null)
                        {
                            VariablerGroup.ChildGroups.Add(row.StructVariable);
                            if (row.StructVariable.ChildVariables.Count == 0)
                            {
                                row.StructVariable.ReCreateElementVariable(null);
                            }
                        }
                    }
                    else
                    {
                        VariablerGroup.ChildVariables.Add(row.Variable);
                    }
                }
                IsChanged = false;
            }
            if (isPersist)
            {
                VariablerGroup.VariableAppletContext?.VariableApplet.OnSave();
            }
        }

        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Saves every editor kept, then the project's variables.
        /// </summary>
        public void SaveAll(bool isPersist)
        {
            List<VariableGroupViewModel> all;
            lock (SynLockObject)
            {
                all = InstanceDictionary.Values.ToList();
            }
            foreach (var viewModel in all)
            {
                viewModel.Save(false);
            }
            if (isPersist)
            {
                VariablerGroup.VariableAppletContext?.VariableApplet.OnSave();
            }
        }

        #endregion

        #region Excel

        /// <summary>
        /// Writes the group's variables, and those of its child groups (with their relative group), to the file.
        /// </summary>
        public void ExportToExcel(string filePath, bool isIncludeChildGroups)
        {
            Save(false);
            var rows = new List<VariableImportExportAttributes>();
            CollectRows(VariablerGroup, string.Empty, isIncludeChildGroups, rows);
            ImportExportExcelNew.ExportToExcel(filePath, rows, VariablerGroup.Name, true);
        }

        private static void CollectRows(VariableGroup group, string relativePath, bool recursive, List<VariableImportExportAttributes> rows)
        {
            var viewModel = GetInstance(group, false);
            foreach (var row in viewModel.Children.Where(r => !r.IsStruct))
            {
                rows.Add(new VariableImportExportAttributes(row) { RelativeGroup = relativePath });
            }
            if (!recursive)
            {
                return;
            }
            foreach (var child in group.ChildGroups.Where(g => !(g is StructVariable)))
            {
                CollectRows(child, string.IsNullOrEmpty(relativePath) ? child.Name : relativePath + "." + child.Name, true, rows);
            }
        }

        /// <summary>
        /// Checks the rows read from Excel: a row whose name is not an identifier, whose type is unknown, or
        /// whose relative group names no identifiers, is left out and told in err (and PreErrorVariableViewModels).
        /// </summary>
        public List<VariableImportExportAttributes> ImportPreChildGroupVariableToVariableFromExcel(List<VariableImportExportAttributes> list, StringBuilder err)
        {
            PreErrorVariableViewModels.Clear();
            var result = new List<VariableImportExportAttributes>();
            foreach (var row in list ?? new List<VariableImportExportAttributes>())
            {
                string reason = null;
                if (!NameValidationHelper.IsValidIdentifierName(row.Name) || NameValidationHelper.CheckIsKeyword(row.Name))
                {
                    reason = Resource.InvalidName;
                }
                else if (string.IsNullOrEmpty(row.VariableType) || !VariableType.VariableTypes.ContainsKey(row.VariableType))
                {
                    reason = Resource.InvalidVariableType;
                }
                else if (!string.IsNullOrEmpty(row.RelativeGroup) && row.RelativeGroup.Split('.').Any(n => !NameValidationHelper.IsValidIdentifierName(n)))
                {
                    reason = Resource.InvalidGroupName;
                }
                if (reason == null)
                {
                    result.Add(row);
                    continue;
                }
                string key = (row.RelativeGroup ?? string.Empty) + "." + row.Name;
                PreErrorVariableViewModels[key] = reason;
                if (PreErrorVariableViewModels.Count <= 5)
                {
                    err.AppendLine(key + ": " + reason);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the rows read from Excel: each goes to its relative group (made when missing); a variable of the
        /// same name is replaced. The groups touched are saved.
        /// </summary>
        public void ImportChildGroupFromExcel(List<VariableImportExportAttributes> list)
        {
            var touched = new HashSet<VariableGroupViewModel>();
            foreach (var row in list ?? new List<VariableImportExportAttributes>())
            {
                var group = VariablerGroup;
                if (!string.IsNullOrEmpty(row.RelativeGroup))
                {
                    foreach (var name in row.RelativeGroup.Split('.'))
                    {
                        var child = group.ChildGroups[name];
                        if (child == null)
                        {
                            child = new VariableGroup(name);
                            group.ChildGroups.Add(child);
                        }
                        group = child;
                    }
                }
                var viewModel = GetInstance(group, false);
                var imported = row.CloneToViewModel();
                VariableViewModel existing;
                if (viewModel.VariableViewModels.TryGetValue(row.Name, out existing))
                {
                    int index = viewModel.Children.IndexOf(existing);
                    viewModel.DeleteVariable(new[] { existing });
                    imported.VariableGroupViewModel = viewModel;
                    viewModel.AddRow(imported, index);
                }
                else
                {
                    imported.VariableGroupViewModel = viewModel;
                    viewModel.AddRow(imported, -1);
                }
                viewModel.Children.Flush();
                viewModel.IsChanged = true;
                touched.Add(viewModel);
            }
            foreach (var viewModel in touched)
            {
                viewModel.Save(false);
            }
            VariablerGroup.VariableAppletContext?.VariableApplet.OnSave();
            Logger.Info(string.Format("{0} variables imported into {1}.", list?.Count ?? 0, VariablerGroup.AbsolutePath));
        }

        /// <summary>
        /// Asks for an Excel file and imports the group's variables from it.
        /// </summary>
        public void ImportGroupsFromExcel()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = Resource.ExcelInfo, Title = Resource.Import };
            MessageBoxManager.BeginForSaveLanguage();
            bool? ok = dialog.ShowDialog();
            MessageBoxManager.EndForSaveLanguage();
            if (ok != true || !File.Exists(dialog.FileName))
            {
                return;
            }
            var list = ImportExportExcelNew.ImportFromExcel<VariableImportExportAttributes>(dialog.FileName);
            if (list == null)
            {
                return;
            }
            new View.Animation(this, list, true);
        }

        /// <summary>
        /// Asks for an Excel file and exports the group's variables (with its child groups) to it.
        /// </summary>
        public void ExportGroupsToExcel()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = Resource.ExcelInfo, Title = Resource.Export, FileName = VariablerGroup.Name };
            MessageBoxManager.BeginForSaveLanguage();
            bool? ok = dialog.ShowDialog();
            MessageBoxManager.EndForSaveLanguage();
            if (ok == true)
            {
                new View.Animation(this, dialog.FileName);
            }
        }

        #endregion
    }
}
