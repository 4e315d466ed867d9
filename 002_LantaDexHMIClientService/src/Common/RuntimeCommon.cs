/*
 * Answers the HMI runtime's questions about the loaded project by forwarding each call to an
 * applet on the HmiManager data manager, the Project singleton or FileManagerService, reading
 * current state on every call and caching nothing. Most members are single-call pass-throughs. The
 * history helpers build name-to-path maps or per-group tables and narrow them by variable type
 * using the variable applet's analog, digital and text predicates. GetVaraiblesForProject builds a
 * picker tree: fixed System and VariableDictionary groups, then two recursive walks of the
 * variable root, one over normal groups and one that rewrites paths under a Struct group.
 */
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Variable;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.Resources;
using DIAView.Common.DataMember;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Core.HMI.DataInterface;

namespace LantaDex.HMI.ClientService.Common
{
    public class RuntimeCommon : ICommonConversion
    {
        public string GetReportTemplatePath(string templateName, string extension)
        {
            return HmiManager.GetInstance().DataManager.IProjectApplet.GetReportTemplateAbsolutePath(templateName, extension);
        }

        public List<DataTable> GetHistoryVariableGroups()
        {
            return HmiManager.GetInstance().DataManager.IHistGroupsStorageApplet.GetHistGroupsStoragDtList();
        }

        /// <summary>
        /// The history storage groups keeping only the items whose expression is a variable of the
        /// type "All", "Double", "Boolean" or "String" (another type keeps none).
        /// </summary>
        public List<DataTable> GetHistoryVariableGroups(string type)
        {
            // The groups are fetched before the null check, so a null source returns null rather
            // than an empty list.
            var groups = GetHistoryVariableGroups();
            var variableApplet = HmiManager.GetInstance().DataManager.IVariableApplet;
            if (groups == null) return null;
            // The default lambda captures type, so "All" lets every row through while any
            // unrecognised type rejects every row; the three named types replace it with the
            // applet's method groups.
            System.Predicate<string> predicate = p => type == "All";
            if (type == "Double") predicate = variableApplet.IsAnalogVariable;
            else if (type == "Boolean") predicate = variableApplet.IsDigitalVariable;
            else if (type == "String") predicate = variableApplet.IsTextVariable;
            var result = new List<DataTable>();
            foreach (var group in groups)
            {
                // Clone copies only the schema, so each filtered table keeps the source columns.
                // One table is added per group even when no row matches, so the result has the
                // same count and order as the source groups.
                var filtered = group.Clone();
                foreach (DataRow row in group.Rows)
                {
                    // A DBNull expression becomes an empty string through ToString before it
                    // reaches the predicate.
                    if (predicate(row["Expression"].ToString())) filtered.ImportRow(row);
                }
                result.Add(filtered);
            }
            return result;
        }

        public Dictionary<string, string> GetHistoryVarsForProject()
        {
            var result = new Dictionary<string, string>();
            var variableTree = HmiManager.GetInstance().DataManager.IVarRecordApplet.GetHistoryVariableTree();
            // A missing tree or one with no child pages yields null, not an empty dictionary, so
            // callers must check for null.
            if (variableTree == null || variableTree.ChildPage == null || variableTree.ChildPage.Count <= 0) return null;
            // Only the direct child pages are read, not deeper levels. Paths that are empty or
            // only whitespace are skipped.
            foreach (var node in variableTree.ChildPage)
            {
                if (!string.IsNullOrEmpty(node.Path) && node.Path.Trim().Length > 0)
                {
                    // Dictionary.Add throws if two nodes share a Name.
                    result.Add(node.Name, node.Path);
                }
            }
            return result;

        }

        public Dictionary<string, string> GetHistoryNewVarsForProject()
        {
            var result = new Dictionary<string, string>();
            var variableTree = HmiManager.GetInstance().DataManager.IVarRecordApplet.GetVarRecords("");
            // No records yields null. Records without a name are skipped, and a repeated name
            // makes Add throw.
            if (variableTree == null || variableTree.Count == 0) return null;
            foreach (var node in variableTree)
            {
                if (!string.IsNullOrEmpty(node.Name))
                {
                    result.Add(node.Name, node.VariablePath);
                }
            }
            return result;
        }

        public CoreExternVariableInfo GetVaraiblesForProject()
        {
            // varSrc collects the leaf variable nodes as a flat list, each naming its parent
            // through ParentName and ParentPath. groupNames holds only the top-level group nodes,
            // and nested groups hang off their Nodes.
            var varSrc = new List<CoreNode>();
            var groupNames = new List<CoreNode>();
            var systemGp = new CoreNode { Name = Resource.System, ParentName = "", Level = 0 };
            groupNames.Add(systemGp);
            // The TriggerTime and Image entries are always present under System, even when no
            // variable applet exists.
            varSrc.Add(new CoreNode() { Name = "TriggerTime", Level = 0, AbsolutePath = "TriggerTime", ParentName = Resource.System });
            varSrc.Add(new CoreNode() { Name = "Image", Level = 0, AbsolutePath = "Image", ParentName = Resource.System });
            // The AbsolutePath is set to the display name so root variables can point to it as
            // their ParentPath.
            var variableDictionary = new CoreNode { Name = Resource.VariableDictionary, ParentName = "", Level = 0, AbsolutePath = Resource.VariableDictionary };
            groupNames.Add(variableDictionary);

            // With no applet, only the System and VariableDictionary groups are returned, and no
            // Struct group.
            var variableApplet = Project.GetInstance().VariableApplet;
            if (variableApplet != null)
            {
                var root = variableApplet.RootGroup;
                if (root.ChildVariables != null && root.ChildVariables.Count > 0)
                {
                    // Variables directly under the root are placed under VariableDictionary at
                    // level 0.
                    root.ChildVariables.ForEach(v => varSrc.Add(new CoreNode() { Name = v.Name, Level = 0, AbsolutePath = v.AbsolutePath, ParentPath = Resource.VariableDictionary, ParentName = Resource.VariableDictionary }));
                }
                var collection = root.ChildGroups;
                foreach (var item in collection)
                {
                    // Only normal top-level groups enter the dictionary tree, starting at level 1.
                    if (item.GroupType == VarGroupType.Normal)
                        RecurveChildPaths(item, varSrc, variableDictionary, 1);
                }

                // The Struct group exists only when the applet is present. Its path "Struct"
                // contains no "Var", so the rewrite leaves it unchanged when it becomes a parent
                // path.
                var structGroup = new CoreNode { Name = Resource.StructVar, AbsolutePath = "Struct", ParentName = "", Level = 0 };
                groupNames.Add(structGroup);
                // Every top-level group is walked whatever its type, so struct groups nested below
                // normal groups are still reached. Filtering to struct variables happens inside
                // the walk.
                foreach (var item in collection)
                    RecurveStructChildPaths(item, varSrc, structGroup, 1);
            }

            return new CoreExternVariableInfo()
            {
                GroupNames = groupNames,
                SourceChilds = varSrc,
            };
        }

        /// <summary>
        /// Appends a node for this group under gr.Nodes and recurses into normal child groups one
        /// level deeper. Variables are added to the flat list at the group's own level. For
        /// example, with root &gt; Line1 &gt; Motor, Line1 is level 1, Motor is level 2, and a
        /// variable in Motor is level 2 with ParentName Motor.
        /// </summary>
        private void RecurveChildPaths(VariableGroup paths, List<CoreNode> sourceRef, CoreNode gr, int level)
        {
            var group = new CoreNode { Name = paths.Name, AbsolutePath = paths.AbsolutePath, ParentPath = gr.AbsolutePath, ParentName = gr.Name, Level = level };
            gr.Nodes.Add(group);
            if (paths.ChildGroups != null && paths.ChildGroups.Count > 0)
            {
                foreach (VariableGroup node in paths.ChildGroups)
                {
                    if (node.GroupType == VarGroupType.Normal)
                        RecurveChildPaths(node, sourceRef, group, level + 1);
                }
            }
            // Variables are only listed for normal groups.
            if (paths.ChildVariables != null && paths.ChildVariables.Count > 0 && paths.GroupType == VarGroupType.Normal)
            {
                foreach (VariableBase node in paths.ChildVariables)
                {
                    sourceRef.Add(new CoreNode() { Name = node.Name, AbsolutePath = node.AbsolutePath, ParentPath = paths.AbsolutePath, ParentName = paths.Name, Level = level });
                }
            }
        }

        /// <summary>
        /// Unlike the normal walk, this recurses into child groups of every type. Every group
        /// therefore appears in the struct tree, but variables come only from groups of type
        /// Struct.
        /// </summary>
        private void RecurveStructChildPaths(VariableGroup paths, List<CoreNode> sourceRef, CoreNode gr, int level)
        {
            // Regex.Replace with a count of 1 rewrites only the first "Var" match. For example,
            // "Var.G1.Var2" becomes "Struct.G1.Var2".
            var reg = new Regex("Var");
            var group = new CoreNode { Name = paths.Name, AbsolutePath = reg.Replace(paths.AbsolutePath, "Struct", 1), ParentPath = reg.Replace(gr.AbsolutePath, "Struct", 1), ParentName = gr.Name, Level = level };
            gr.Nodes.Add(group);
            if (paths.ChildGroups != null && paths.ChildGroups.Count > 0)
            {
                foreach (VariableGroup node in paths.ChildGroups)
                {
                    RecurveStructChildPaths(node, sourceRef, group, level + 1);
                }
            }
            if (paths.ChildVariables != null && paths.ChildVariables.Count > 0 && paths.GroupType == VarGroupType.Struct)
            {
                foreach (VariableBase node in paths.ChildVariables)
                {
                    // Both the variable path and its parent path get the same first-match rewrite,
                    // so a child's ParentPath matches its group node's AbsolutePath.
                    sourceRef.Add(new CoreNode() { Name = node.Name, AbsolutePath = reg.Replace(node.AbsolutePath, "Struct", 1), ParentPath = reg.Replace(paths.AbsolutePath, "Struct", 1), ParentName = paths.Name, Level = level });
                }
            }
        }

        /// <summary>
        /// In this overload the group node's ParentName comes from gv, the parent tree, rather than
        /// from gr. Each string in Children becomes a leaf whose AbsolutePath is the string itself,
        /// with the page's Path as its parent.
        /// </summary>
        private void RecurveChildPaths(PropertyTree paths, List<CoreNode> sourceRef, CoreNode gr, PropertyTree gv, int level)
        {
            var group = new CoreNode { Name = paths.Name, ParentName = gv.Name, Level = level, AbsolutePath = paths.Path };
            gr.Nodes.Add(group);
            if (paths.ChildPage != null && paths.ChildPage.Count > 0)
            {
                foreach (PropertyTree node in paths.ChildPage)
                {
                    RecurveChildPaths(node, sourceRef, group, paths, level + 1);
                }
            }
            if (paths.Children != null && paths.Children.Count > 0)
            {
                foreach (string node in paths.Children)
                {
                    sourceRef.Add(new CoreNode() { Name = node, ParentPath = paths.Path, AbsolutePath = node, ParentName = paths.Name, Level = level });
                }
            }
        }

        /// <summary>
        /// get all database configuration information
        /// </summary>
        public ObservableCollection<string> GetDatabaseAccessObject()
        {
            // The ObservableCollection constructor throws ArgumentNullException if the name list
            // is null.
            return new ObservableCollection<string>(HmiManager.GetInstance().DataManager.IDataBaseApplet.GetDbItemNameList());
        }

        /// <summary>
        /// get columns of table in database according to dataAccess
        /// </summary>
        public ObservableCollection<string> GetTableForColumnNames(string dataAccess)
        {
            var columns = HmiManager.GetInstance().DataManager.IDataBaseApplet.GetTableForColumnNames(dataAccess);
            // Here a null column list is passed back as null instead of being wrapped.
            if (columns == null) return null;
            return new ObservableCollection<string>(columns);
        }

        public string GetAbsoluteImagePath(string name)
        {
            return FileManagerService.GetInstance().GetAbsoluteImagePath(name);
        }

        public string GetProjectPath()
        {
            return Project.GetInstance().SystemVariableApplet.SystemVariable.ProjectDir;
        }

        public UserProgramInterface GetUserProgramInterface()
        {
            return HmiManager.GetInstance().DataManager.IProjectApplet.ProgramInterface;
        }

        public object FindVariable(string path)
        {
            var variable = HmiManager.GetInstance().DataManager.IVariableApplet.GetVariable(path);
            // A variable that cannot be found yields a boxed 0f rather than null, so callers
            // cannot tell a missing variable from a zero value.
            return variable == null ? 0f : variable.Value;
        }

        public System.DateTime GetHmiNow()
        {
            return HmiManager.GetInstance().DataManager.IProjectApplet.GetHmiNow;
        }

        public System.Data.DataTable GetRecipeTable(string recipeName)
        {
            return HmiManager.GetInstance().DataManager.IRecipeFileApplet.GetRecipeDataTable(recipeName);
        }

        public int GetVarType(string variableName)
        {
            return HmiManager.GetInstance().DataManager.IVarRecordApplet.GetVarType(variableName);
        }

        public int GetAlarmGroupId(string agpath)
        {
            return HmiManager.GetInstance().DataManager.IAlarmApplet.GetAlarmGroupId(agpath);
        }

        public string GetAbsoluteFilePath(string relativeFilePath)
        {
            return FileManagerService.GetInstance().GetAbsoluteFilePath(relativeFilePath);
        }

        public string[] GetReportTemplateNames()
        {
            return HmiManager.GetInstance().DataManager.IReportApplet.GetReportNames();
        }

        public List<TableItem> GetDatabaseAccessTables()
        {
            return HmiManager.GetInstance().DataManager.IDataBaseApplet.GetDatabaseAccessTables();
        }

        public List<TableColumnItem> GetTableColumnItems(string dataAccess)
        {
            return HmiManager.GetInstance().DataManager.IDataBaseApplet.GetTableColumnItems(dataAccess);
        }

        /// <summary>
        /// get history variable for old history
        /// </summary>
        /// <param name="type">All, Double, Boolean or String</param>
        public Dictionary<string, string> GetHistoryVarsForProject(string type)
        {
            // Builds the same name-to-path map as GetHistoryNewVarsForProject, then filters it by
            // variable type.
            var result = new Dictionary<string, string>();
            var records = HmiManager.GetInstance().DataManager.IVarRecordApplet;
            var variableApplet = HmiManager.GetInstance().DataManager.IVariableApplet;
            var variableTree = records.GetVarRecords("");
            // With no records the result is null whatever the type. Once records exist, the result
            // is never null.
            if (variableTree == null || variableTree.Count == 0) return null;
            foreach (var node in variableTree)
            {
                if (!string.IsNullOrEmpty(node.Name))
                {
                    result.Add(node.Name, node.VariablePath);
                }
            }

            // An unrecognised type leaves this empty dictionary as the result.
            var reValue = new Dictionary<string, string>();
            if (type == "All")
            {
                reValue = FilterHistoryVariables(result, p => true);
            }
            else if (type == "Double")
            {
                reValue = FilterHistoryVariables(result, variableApplet.IsAnalogVariable);
            }
            else if (type == "Boolean")
            {
                reValue = FilterHistoryVariables(result, variableApplet.IsDigitalVariable);
            }
            else if (type == "String")
            {
                reValue = FilterHistoryVariables(result, variableApplet.IsTextVariable);
            }

            return reValue;
        }

        /// <summary>
        /// The predicate is tested against the variable path, the Value, while the Key name is
        /// carried along unchanged.
        /// </summary>
        private Dictionary<string, string> FilterHistoryVariables(Dictionary<string, string> collection, System.Predicate<string> predicate)
        {
            var result = new Dictionary<string, string>();
            foreach (var item in collection)
            {
                if (predicate(item.Value))
                {
                    result.Add(item.Key, item.Value);
                }
            }
            return result;
        }

        public List<RecipeElementTypeInfo> GetRecipeElementNamesByRecipeName(string name)
        {
            return HmiManager.GetInstance().DataManager.IRecipeFileApplet.GetRecipeElementNamesByRecipeName(name);
        }

        public string GetRecipeVariableEngineeringUnit(string variablePath)
        {
            // A missing variable, or one that is not an AnalogVariable, fails the as-cast and
            // yields an empty string. A null EngineeringUnit also yields an empty string.
            return (HmiManager.GetInstance().DataManager.IVariableApplet.GetVariable(variablePath) as AnalogVariable)?.EngineeringUnit ?? string.Empty;
        }
    }
}
