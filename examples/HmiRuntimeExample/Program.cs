using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using DIAViewServer;
using LantaDex.HMI.ClientService.Alarm;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Login;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Recipe;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.DataInterface;

namespace HmiRuntimeExample
{
    /// <summary>
    /// Does the HMI runtime's part with the client service (002): log in, start the project, open a
    /// window's variables, write and read them, watch the alarms, use a recipe, stop.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            var address = ConfigurationManager.AppSettings["ServerAddress"];
            var port = ConfigurationManager.AppSettings["ServerPort"];
            var password = ConfigurationManager.AppSettings["ServerPassword"];
            // The runtime runs from its folder, where the client looks for the report library.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Under Mono, which has no WPF, the models' colours load from the PresentationCore stand-in.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var standIn = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mono", new System.Reflection.AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(standIn) ? System.Reflection.Assembly.LoadFrom(standIn) : null;
            };
            using (ServerLauncher.Start(AppDomain.CurrentDomain.BaseDirectory, int.Parse(port)))
            {
                // The runtime hears when the connection is lost or back, and when it is to close.
                HmiManager.GetInstance().ReConnectChanged += (sender, e) => Console.WriteLine("Reconnect notice: open window = " + e.IsOpenWindow);

                // Log in: a wrong password first, then the configured one.
                string message;
                LoginManager.GetInstance().ErrorConTimes = 1;
                var refused = !LoginManager.GetInstance().Login(address, port, password + "-wrong", out message);
                Console.WriteLine("Login with a wrong password refused: " + refused + " (" + message + ")");
                if (!LoginManager.GetInstance().Login(address, port, password, out message))
                {
                    Console.WriteLine("Login failed: " + message);
                    RuntimeReports.Run(Project.GetInstance(), false);
                    return 1;
                }

                Console.WriteLine("Login: connected to " + address + ":" + port);
                var project = Project.GetInstance();
                if (!project.Start(out message))
                {
                    Console.WriteLine("Start failed: " + message);
                    return 1;
                }

                Console.WriteLine("Project started: " + project.ProjectConfigInfo.Project.ProjectDirectory);

                // The runtime hands the client's applets to its controls.
                var variables = (IVariableApplet)project["var"];
                var alarms = (AlarmApplet)project["alarm"];
                var recipes = (RecipeApplet)project["recipe"];
                var dataManager = HmiManager.GetInstance().DataManager;
                dataManager.IVariableApplet = variables;
                dataManager.IAlarmApplet = alarms;
                dataManager.IVarRecordApplet = (IVarRecordApplet)project["varrecord"];
                dataManager.IHistGroupsStorageApplet = (IHistGroupsStorageApplet)project["histgroupsstorage"];
                dataManager.IReportApplet = (IReportApplet)project["report"];
                HmiManager.GetInstance().CommonConversion = new RuntimeCommon();

                // A window opens with two variables bound to it; the alarm list starts listening.
                var alarmList = alarms.AddSubscribe();
                alarms.GetSubscribeAalrmsToDataTable(alarmList);
                project.SubscribeWindowObjects(new List<WindowPathItem>
                {
                    new WindowPathItem { WindowName = "Main", Paths = new List<string> { "Var.Level.Value", "Var.Pump.Value" } }
                });
                Console.WriteLine("Subscribed: " + string.Join(", ", DataCenter.GetInstance().GetSubscribeList()));

                // Write one, then read both back once the server has answered.
                variables.GetVariable("Var.Level").Value = 85.0;
                Thread.Sleep(2000);
                Console.WriteLine("Read back: Var.Level = " + variables.GetVariable("Var.Level").Value + ", Var.Pump = " + variables.GetVariable("Var.Pump").Value);

                // The level crossed its high limit: list the active alarms and acknowledge one.
                var active = Rows(alarms.GetSubscribeAalrmsToDataTable(alarmList));
                foreach (var row in active)
                {
                    Console.WriteLine("Alarm " + row["EventName"] + ": " + row["AlarmPath"] + " " + row["AlarmContent"] + " (value " + row["AlarmValue"] + ")");
                }

                if (active.Count > 0)
                {
                    var acknowledged = alarms.ResponseAlarm((string)active[0]["AlarmPath"], Convert.ToInt32(active[0]["AlarmType"]));
                    Thread.Sleep(1000);
                    Console.WriteLine("Acknowledged " + active[0]["AlarmPath"] + ": " + acknowledged);
                    foreach (var row in Rows(alarms.GetSubscribeAalrmsToDataTable(alarmList)))
                    {
                        Console.WriteLine("Alarm " + row["EventName"] + ": " + row["AlarmPath"] + " acknowledged at " + row["AckTime"]);
                    }
                }

                // Read a recipe, then download one of its items to the variables.
                Console.WriteLine("Recipe Mix items: " + string.Join(", ", recipes.GetRecipeItemList("Mix")) +
                                  "; Fill.Level = " + recipes.GetRecipeItemValue("Mix", "Fill", "Level"));
                recipes.LoadRecipeItem("Mix", "Fill");
                Thread.Sleep(2000);
                Console.WriteLine("After loading Mix.Fill: Var.Level = " + variables.GetVariable("Var.Level").Value + ", Var.Pump = " + variables.GetVariable("Var.Pump").Value);

                // Reports (ReportCmd): 005's library through the client's ReportApplet.
                RuntimeReports.Run(project, true);

                project.Stop();
                project.Dispose();
                Console.WriteLine("Project stopped");
            }

            return 0;
        }

        /// <summary>
        /// The rows of the alarm tables, each with the table's event name.
        /// </summary>
        private static List<Dictionary<string, object>> Rows(IEnumerable<DIAView.Common.DataMember.AlarmDataTable> tables)
        {
            var rows = new List<Dictionary<string, object>>();
            foreach (var table in tables ?? Enumerable.Empty<DIAView.Common.DataMember.AlarmDataTable>())
            {
                foreach (DataRow row in table.Data.Rows)
                {
                    var values = table.Data.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]);
                    values["EventName"] = table.EventName;
                    rows.Add(values);
                }
            }

            return rows;
        }
    }
}
