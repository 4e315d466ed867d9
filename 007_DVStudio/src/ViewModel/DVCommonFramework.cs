using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using DIAView.Common.Script;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistoryVariable;
using SCADA.RTDB.Model.Recipe;
using SCADA.RTDB.Model.Report;
using SCADA.RTDB.Model.Variable;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// What the designer's editors (the report designer, the element editors) learn of the open
    /// project: its variables, history records, databases, recipes and files, read from the
    /// project's model. The runtime has its own (from the server).
    /// </summary>
    public class DVCommonFramework : ICommonConversion
    {
        private static readonly DVCommonFramework Instance = new DVCommonFramework();

        public static DVCommonFramework GetInstance()
        {
            return Instance;
        }

        private static Project Project
        {
            get { return ProjectManager.CreateInstance().CurrentProject; }
        }

        private static T Applet<T>(string name) where T : ServerApplet
        {
            var project = Project;
            return project != null && project.ServerApplets.ContainsKey(name) ? project.ServerApplets[name] as T : null;
        }

        private static VariableBase Variable(string path)
        {
            var applet = Applet<VariableApplet>("Variable");
            VariableBase variable = null;
            return applet != null && path != null && applet.VariableMaps.TryGetValue(path, out variable) ? variable : null;
        }

        public string GetReportTemplatePath(string templateName, string extension)
        {
            var reports = Applet<ReportApplet>("Report");
            string path;
            if (reports != null && reports.GetReportTemplates().TryGetValue(templateName, out path))
            {
                return Path.ChangeExtension(path, extension);
            }
            return Path.Combine(GetProjectPath(), "ReportTemplates", templateName + extension);
        }

        public List<DataTable> GetHistoryVariableGroups()
        {
            var applet = Applet<HistGroupsStorageApplet>("HistGroupsStorage");
            if (applet == null || applet.RootGroup.ChildHistRecordGroupCollection.Count == 0)
            {
                return null;
            }
            var tables = new List<DataTable>();
            foreach (HistStorageGroup group in applet.RootGroup.ChildHistRecordGroupCollection)
            {
                var table = new DataTable(group.Name);
                table.Columns.Add("HistoryVariableName");
                table.Columns.Add("ColumnName");
                table.Columns.Add("Expression");
                foreach (HistStorageItem item in group.ChildHistRecordItems)
                {
                    table.Rows.Add(item.Name, item.RealColName, item.Expression);
                }
                tables.Add(table);
            }
            return tables;
        }

        public List<DataTable> GetHistoryVariableGroups(string type)
        {
            var groups = GetHistoryVariableGroups();
            if (groups == null)
            {
                return null;
            }
            var result = new List<DataTable>();
            foreach (var group in groups)
            {
                var filtered = group.Clone();
                foreach (DataRow row in group.Rows)
                {
                    if (IsOfType(row["Expression"].ToString(), type))
                    {
                        filtered.ImportRow(row);
                    }
                }
                result.Add(filtered);
            }
            return result;
        }

        /// <summary>
        /// Whether the variable is of the kind ("Double", "Boolean", "String"; "All" takes every one).
        /// </summary>
        private bool IsOfType(string path, string type)
        {
            if (type == "All")
            {
                return true;
            }
            int kind = GetVarType(path);
            return (type == "Double" && kind == 0) || (type == "Boolean" && kind == 1) || (type == "String" && kind == 2);
        }

        public Dictionary<string, string> GetHistoryVarsForProject()
        {
            var applet = Applet<HistoryVariableApplet>("HistoryVariable");
            var result = new Dictionary<string, string>();
            if (applet != null)
            {
                AddRecords(applet.RootGroup, result);
            }
            return result.Count == 0 ? null : result;
        }

        private static void AddRecords(VariableRecordGroup group, Dictionary<string, string> result)
        {
            foreach (VariableRecordItem item in group.ChildVariableRecordItems)
            {
                if (!string.IsNullOrWhiteSpace(item.VariablePath))
                {
                    result[item.Name] = item.VariablePath;
                }
            }
            foreach (VariableRecordGroup child in group.ChildGroups)
            {
                AddRecords(child, result);
            }
        }

        public Dictionary<string, string> GetHistoryVarsForProject(string type)
        {
            var all = GetHistoryVarsForProject();
            return all == null ? null : all.Where(p => IsOfType(p.Value, type)).ToDictionary(p => p.Key, p => p.Value);
        }

        public Dictionary<string, string> GetHistoryNewVarsForProject()
        {
            var applet = Applet<LantaDex.RTDB.HDA.Applet.HistoryApplet>("VarRecord");
            if (applet == null || applet.StorageModel.Records.ChildVariableRecordItems.Count == 0)
            {
                return null;
            }
            var result = new Dictionary<string, string>();
            foreach (var record in applet.StorageModel.Records.ChildVariableRecordItems)
            {
                if (!string.IsNullOrEmpty(record.Name))
                {
                    result[record.Name] = record.VariablePath;
                }
            }
            return result;
        }

        public CoreExternVariableInfo GetVaraiblesForProject()
        {
            var sources = new List<CoreNode>();
            var groups = new List<CoreNode>();
            var dictionary = new CoreNode { Name = "Var", AbsolutePath = "Var", ParentName = string.Empty, Level = 0 };
            groups.Add(dictionary);
            var applet = Applet<VariableApplet>("Variable");
            if (applet != null)
            {
                AddVariables(applet.RootGroup, dictionary, sources, 0);
            }
            return new CoreExternVariableInfo { GroupNames = groups, SourceChilds = sources };
        }

        private static void AddVariables(VariableGroup group, CoreNode node, List<CoreNode> sources, int level)
        {
            foreach (VariableBase variable in group.ChildVariables)
            {
                sources.Add(new CoreNode { Name = variable.Name, AbsolutePath = variable.AbsolutePath, ParentPath = group.AbsolutePath, ParentName = group.Name, Level = level });
            }
            foreach (VariableGroup child in group.ChildGroups)
            {
                var childNode = new CoreNode { Name = child.Name, AbsolutePath = child.AbsolutePath, ParentPath = node.AbsolutePath, ParentName = node.Name, Level = level + 1 };
                node.Nodes.Add(childNode);
                AddVariables(child, childNode, sources, level + 1);
            }
        }

        public ObservableCollection<string> GetDatabaseAccessObject()
        {
            var applet = Applet<DbApplet>("Database");
            return new ObservableCollection<string>(applet == null ? Enumerable.Empty<string>() : applet.RootGroup.ChildDbItems.Select(i => i.Name));
        }

        public ObservableCollection<string> GetTableForColumnNames(string dataAccess)
        {
            var columns = GetTableColumnItems(dataAccess);
            return columns == null ? null : new ObservableCollection<string>(columns.Select(c => c.ColumnName));
        }

        public string GetAbsoluteImagePath(string name)
        {
            // A bare name lies in the project's Image folder; "\Image\x.png" is from the project folder.
            return !Path.IsPathRooted(name) ? Path.Combine(GetProjectPath(), "Image", name)
                : name.StartsWith("\\") ? Path.Combine(GetProjectPath(), name.Trim('\\')) : name;
        }

        public string GetProjectPath()
        {
            var project = Project;
            return project == null ? string.Empty : project.GetProjectDirectory();
        }

        public UserProgramInterface GetUserProgramInterface()
        {
            var project = Project;
            return project == null ? null : project.ProgramInterface;
        }

        /// <summary>
        /// The variable's initial value (the designer runs nothing); 0 when there is no such variable.
        /// </summary>
        public object FindVariable(string path)
        {
            var variable = Variable(path);
            return variable == null ? 0f : variable.GetInitValue();
        }

        public DateTime GetHmiNow()
        {
            return DateTime.Now;
        }

        public DataTable GetRecipeTable(string recipeName)
        {
            var recipe = FindRecipe(recipeName);
            return recipe == null ? null : recipe.SaveToDataTable();
        }

        private static Recipe FindRecipe(string recipeName)
        {
            var applet = Applet<RecipeApplet>("Recipe");
            return applet == null ? null : applet.RootGroup.ChildRecipes[recipeName];
        }

        /// <summary>
        /// The variable's kind (0 analog, 1 digital, 2 text); -1 when there is no such variable.
        /// </summary>
        public int GetVarType(string variableName)
        {
            var variable = Variable(variableName);
            return variable == null ? -1 : variable.GetVariableType();
        }

        /// <summary>
        /// The position of the alarm group among its siblings (1 for the first); -1 when there is none.
        /// </summary>
        public int GetAlarmGroupId(string agpath)
        {
            var applet = Applet<SCADA.RTDB.Model.Alarm.AlarmApplet>("Alarm");
            if (applet == null || string.IsNullOrEmpty(agpath))
            {
                return -1;
            }
            var group = applet.RootGroup;
            foreach (string name in agpath.Split('.').Skip(agpath.StartsWith("Alarm.") ? 1 : 0))
            {
                var child = group.ChildGroups[name];
                if (child == null)
                {
                    return -1;
                }
                group = child;
            }
            return group.ParentGroup == null ? 0 : group.ParentGroup.ChildGroups.IndexOf(group) + 1;
        }

        public string GetAbsoluteFilePath(string relativeFilePath)
        {
            return Path.IsPathRooted(relativeFilePath) ? relativeFilePath : Path.Combine(GetProjectPath(), relativeFilePath.TrimStart('\\', '/'));
        }

        public string[] GetReportTemplateNames()
        {
            var reports = Applet<ReportApplet>("Report");
            return reports == null ? new string[0] : reports.GetReportTemplates().Keys.ToArray();
        }

        /// <summary>
        /// The tables of each database item (TableDescription is the item's name), read through the
        /// item's own connection; an item whose database can't be read gives none.
        /// </summary>
        public List<TableItem> GetDatabaseAccessTables()
        {
            var applet = Applet<DbApplet>("Database");
            var tables = new List<TableItem>();
            foreach (DbItem item in applet == null ? Enumerable.Empty<DbItem>() : applet.RootGroup.ChildDbItems)
            {
                var schema = ReadSchema(item, "Tables");
                if (schema != null)
                {
                    tables.AddRange(schema.Rows.Cast<DataRow>().Select(r => new TableItem { TableName = r["TABLE_NAME"].ToString(), TableDescription = item.Name }));
                }
            }
            return tables;
        }

        /// <summary>
        /// The columns of a database item's table, read through the item's own connection (its
        /// provider and connection string): dataAccess is "item.table", or the item alone for the
        /// columns of all its tables. Null when there is no such item or its database can't be read.
        /// </summary>
        public List<TableColumnItem> GetTableColumnItems(string dataAccess)
        {
            var applet = Applet<DbApplet>("Database");
            if (applet == null || string.IsNullOrEmpty(dataAccess))
            {
                return null;
            }
            int dot = dataAccess.IndexOf('.');
            string table = dot < 0 ? null : dataAccess.Substring(dot + 1);
            var item = applet.RootGroup[dot < 0 ? dataAccess : dataAccess.Substring(0, dot)];
            var schema = item == null ? null : ReadSchema(item, "Columns");
            if (schema == null)
            {
                return null;
            }
            string typeColumn = schema.Columns.Contains("DATA_TYPE") ? "DATA_TYPE" : "DATATYPE";
            return schema.Rows.Cast<DataRow>()
                .Where(r => table == null || string.Equals(r["TABLE_NAME"].ToString(), table, StringComparison.OrdinalIgnoreCase))
                .Select(r => new TableColumnItem { ColumnName = r["COLUMN_NAME"].ToString(), DataType = schema.Columns.Contains(typeColumn) ? r[typeColumn].ToString() : null })
                .GroupBy(c => c.ColumnName).Select(g => g.First()).ToList();
        }

        private static DataTable ReadSchema(DbItem item, string collectionName)
        {
            try
            {
                return item.GetSchema(collectionName);
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                return null;
            }
        }

        public List<RecipeElementTypeInfo> GetRecipeElementNamesByRecipeName(string name)
        {
            var recipe = FindRecipe(name);
            return recipe == null ? new List<RecipeElementTypeInfo>()
                : recipe.ChildRecipeElements.Select(e => new RecipeElementTypeInfo
                {
                    Name = e.Name,
                    RecipeElementType = e.Variable == null ? string.Empty : e.Variable.GetVariableType().ToString()
                }).ToList();
        }

        public string GetRecipeVariableEngineeringUnit(string variablePath)
        {
            var variable = Variable(variablePath) as AnalogVariable;
            return variable == null ? string.Empty : variable.EngineeringUnit;
        }
    }
}
