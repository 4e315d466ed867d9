using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using DIAView.Common.Interface;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Report;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.DataInterface;
using NPOI.SS.UserModel;

namespace HmiRuntimeExample
{
    /// <summary>
    /// The runtime's part for reports (005): it hands the report library its project lookups and
    /// variables, the client's ReportApplet loads LantaDex.RENNOTIX.BB.dll from the runtime's folder,
    /// and a script's ReportCmd exports a table by the template "Daily" to .xlsx and reads a CSV into
    /// variables by the template "Setpoints". The templates are read from the project folder of the
    /// server on this machine, so this part runs with or without the login.
    /// </summary>
    public static class RuntimeReports
    {
        public static void Run(Project project, bool started)
        {
            var projectDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectFiles");
            var dataManager = HmiManager.GetInstance().DataManager;
            dataManager.IProjectApplet = new RuntimeProject(project, projectDirectory);
            dataManager.IVariableApplet = new WrittenVariables((IVariableApplet)project["var"]);
            dataManager.IReportApplet = (IReportApplet)project["report"];
            HmiManager.GetInstance().CommonConversion = new RuntimeCommon();

            var reportApplet = (ReportApplet)project["report"];
            if (!started)
            {
                // The project's start starts the applet; without it the runtime starts it here.
                try
                {
                    reportApplet.Start();
                }
                catch (Exception e)
                {
                    // Under Mono: the report script interface names printing types (System.Printing)
                    // that Mono lacks, so the library's ReportScriptImplement can't be made.
                    Console.WriteLine("ReportCmd: ReportApplet loaded LantaDex.RENNOTIX.BB.dll but could not create its script object: " + e.GetType().Name + ": " + e.Message);
                    return;
                }
            }

            if (!project.UserProgramInterface.Contains("ReportCmd"))
            {
                // The project's start logs why (under Mono: the script object can't be made, as above).
                Console.WriteLine("ReportCmd: not registered: LantaDex.RENNOTIX.BB.dll not loaded from " + Environment.CurrentDirectory + " or its script object not made (see the log)");
                return;
            }

            Console.WriteLine("ReportCmd: LantaDex.RENNOTIX.BB.dll loaded by ReportApplet");
            StartApplication();
            var reportCmd = reportApplet.ReportCommand;

            // A script exports the day's values by the template, with a screenshot (bytes as text).
            var table = new DataTable("Daily");
            table.Columns.Add("TriggerTime", typeof(DateTime));
            table.Columns.Add("Level", typeof(double));
            table.Columns.Add("Pump", typeof(int));
            var start = DateTime.Today.AddHours(8);
            for (int i = 0; i < 3; i++)
            {
                table.Rows.Add(start.AddHours(i), 40.5 + i * 10, i % 2);
            }

            var image = string.Join(",", File.ReadAllBytes(Path.Combine(projectDirectory, "Image", "blank.png")));
            var xlsx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Daily.xlsx");
            File.Delete(xlsx);
            reportCmd.ExportDataByTemplate(xlsx, "Daily", table, image);
            if (!File.Exists(xlsx))
            {
                Console.WriteLine("ReportCmd.ExportDataByTemplate wrote no file");
            }
            else
            {
                Console.WriteLine("ReportCmd.ExportDataByTemplate wrote " + xlsx + ":");
                using (var stream = File.OpenRead(xlsx))
                {
                    var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                    for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                    {
                        var row = sheet.GetRow(r);
                        if (row == null) continue;
                        var cells = new List<string>();
                        foreach (var cell in row.Cells)
                        {
                            cells.Add(cell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue.ToString("yyyy-MM-dd HH:mm") : cell.ToString());
                        }
                        Console.WriteLine("  row " + (r + 1) + ": " + string.Join(" | ", cells));
                    }
                }
            }

            // A script reads set points from a CSV into the variables the template names.
            var csv = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setpoints.csv");
            File.WriteAllText(csv, "62.5,1\r\n");
            Console.WriteLine("ReportCmd.ReadCsvFileByTemplate(Setpoints, " + File.ReadAllText(csv).Trim() + "):");
            reportCmd.ReadCsvFileByTemplate("Setpoints", csv);
            if (started)
            {
                Thread.Sleep(2000);
                Console.WriteLine("  read back: Var.Level = " + dataManager.IVariableApplet.GetVariable("Var.Level").Value + ", Var.Pump = " + dataManager.IVariableApplet.GetVariable("Var.Pump").Value);
            }
        }

        /// <summary>
        /// The runtime is a WPF application: the report library reads its texts through the
        /// application's resources.
        /// </summary>
        private static void StartApplication()
        {
            if (System.Windows.Application.Current == null)
            {
                new System.Windows.Application();
            }
        }

        /// <summary>
        /// The runtime's project as the report library sees it: the script objects, the clock, and
        /// the report templates in the project folder of the server on this machine.
        /// </summary>
        private class RuntimeProject : IProjectApplet
        {
            private readonly Project _project;
            private readonly string _projectDirectory;

            public RuntimeProject(Project project, string projectDirectory)
            {
                _project = project;
                _projectDirectory = projectDirectory;
            }

            public UserProgramInterface ProgramInterface
            {
                get { return _project.UserProgramInterface; }
            }

            public DateTime GetHmiNow
            {
                get { return DateTime.Now; }
            }

            public string GetReportTemplateAbsolutePath(string fileName, string extension)
            {
                return Path.Combine(_projectDirectory, "ReportTemplates", fileName + extension);
            }

            public void UpdateSubscribe(List<string> objectPaths)
            {
                objectPaths.ForEach(DataCenter.GetInstance().AddSubscribe);
            }
        }

        /// <summary>
        /// The client's variables, printing each value the report library writes.
        /// </summary>
        private class WrittenVariables : IVariableApplet
        {
            private readonly IVariableApplet _variables;

            public WrittenVariables(IVariableApplet variables)
            {
                _variables = variables;
            }

            public bool SetValue(string varPath, object value)
            {
                Console.WriteLine("  wrote " + varPath + " = " + value);
                return _variables.SetValue(varPath, value);
            }

            public IVariable GetVariable(string path) { return _variables.GetVariable(path); }

            public bool IsAnalogVariable(string varpath) { return _variables.IsAnalogVariable(varpath); }

            public bool IsDigitalVariable(string varpath) { return _variables.IsDigitalVariable(varpath); }

            public bool IsTextVariable(string varpath) { return _variables.IsTextVariable(varpath); }

            public object GetCurrentData(string keypath) { return _variables.GetCurrentData(keypath); }

            public int AddVaribleCache(string variablePath, bool iscurrent) { return _variables.AddVaribleCache(variablePath, iscurrent); }

            public void RemoveVaribleCache(uint id) { _variables.RemoveVaribleCache(id); }

            public DataTable GetVarRealtimeDt(int id) { return _variables.GetVarRealtimeDt(id); }
        }
    }
}
