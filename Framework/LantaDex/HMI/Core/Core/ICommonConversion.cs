using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using DIAView.Common.Script;
using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// Project lookups that controls (reports, pickers) make through the HMI runtime.
    /// </summary>
    public interface ICommonConversion
    {
        /// <summary>Full path of a report template, by name and extension (with its dot).</summary>
        string GetReportTemplatePath(string templateName, string extension);

        /// <summary>The history storage groups, one table each.</summary>
        List<DataTable> GetHistoryVariableGroups();

        /// <summary>The history storage groups with only the variables of the type "All", "Double", "Boolean" or "String".</summary>
        List<DataTable> GetHistoryVariableGroups(string type);

        /// <summary>History variables by name, with their paths.</summary>
        Dictionary<string, string> GetHistoryVarsForProject();

        /// <summary>Variable records by name, with their variable paths, of the type "All", "Double", "Boolean" or "String".</summary>
        Dictionary<string, string> GetHistoryVarsForProject(string type);

        /// <summary>Variable records by name, with their variable paths.</summary>
        Dictionary<string, string> GetHistoryNewVarsForProject();

        /// <summary>The project's variables for a picker.</summary>
        CoreExternVariableInfo GetVaraiblesForProject();

        /// <summary>Names of the database accesses.</summary>
        ObservableCollection<string> GetDatabaseAccessObject();

        /// <summary>Column names of a database access's table.</summary>
        ObservableCollection<string> GetTableForColumnNames(string dataAccess);

        string GetAbsoluteImagePath(string name);

        string GetProjectPath();

        UserProgramInterface GetUserProgramInterface();

        /// <summary>A variable's value, by path.</summary>
        object FindVariable(string path);

        /// <summary>The runtime's time (the server's clock).</summary>
        DateTime GetHmiNow();

        DataTable GetRecipeTable(string recipeName);

        /// <summary>How a variable is recorded (1 linear, 0 otherwise).</summary>
        int GetVarType(string variableName);

        int GetAlarmGroupId(string agpath);

        string GetAbsoluteFilePath(string relativeFilePath);

        string[] GetReportTemplateNames();

        List<TableItem> GetDatabaseAccessTables();

        List<TableColumnItem> GetTableColumnItems(string dataAccess);

        List<RecipeElementTypeInfo> GetRecipeElementNamesByRecipeName(string name);

        string GetRecipeVariableEngineeringUnit(string variablePath);
    }
}
