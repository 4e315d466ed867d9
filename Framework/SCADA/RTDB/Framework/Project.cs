using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using DIAView.Common.Helpers;
using DIAView.Common.Log;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// An open project: its settings and its applets. The .project file (XML, encrypted with the project-file
    /// key) holds the settings and the list of applets; each applet is kept in its own file (<see cref="ServerApplet"/>).
    /// </summary>
    public class Project : DIAView.Common.Interface.IProject
    {
        /// <summary>
        /// The applet types, by the name the project keeps them under.
        /// </summary>
        public static readonly Dictionary<string, Type> AppletTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "Variable", typeof(SCADA.RTDB.Model.Variable.VariableApplet) },
            { "StructVariableType", typeof(SCADA.RTDB.Model.StructVariable.StructVariableTypeApplet) },
            { "Alarm", typeof(SCADA.RTDB.Model.Alarm.AlarmApplet) },
            { "AlarmHandle", typeof(SCADA.RTDB.Model.AlarmHandle.AlarmHandleApplet) },
            { "Operation", typeof(SCADA.RTDB.Model.Operation.OperationApplet) },
            { "History", typeof(SCADA.RTDB.Model.History.HistoryApplet) },
            { "HistoryVariable", typeof(SCADA.RTDB.Model.HistoryVariable.HistoryVariableApplet) },
            { "HistGroupsStorage", typeof(SCADA.RTDB.Model.HistGroupsStorage.HistGroupsStorageApplet) },
            { "VarRecord", typeof(LantaDex.RTDB.HDA.Applet.HistoryApplet) },
            { "Database", typeof(SCADA.RTDB.Model.Database.DbApplet) },
            { "Recipe", typeof(SCADA.RTDB.Model.Recipe.RecipeApplet) },
            { "GlobalScript", typeof(SCADA.RTDB.Model.GlobalScript.GlobalScriptApplet) },
            { "UserScript", typeof(SCADA.RTDB.Model.UserScript.UserScriptApplet) },
            { "User", typeof(SCADA.RTDB.Model.User.UserApplet) },
            { "HMI", typeof(SCADA.RTDB.Model.HMI.HMIApplet) },
            { "WebHMI", typeof(SCADA.RTDB.Model.WebHMI.WebHMIApplet) },
            { "Report", typeof(SCADA.RTDB.Model.Report.ReportApplet) },
            { "RemotingServer", typeof(SCADA.RTDB.Model.Remoting.RemotingServerApplet) },
            { "MqttDataReportApplet", typeof(SCADA.RTDB.Model.Remoting.MQTT.MqttDataReportApplet) },
            { "RtspVideo", typeof(SCADA.RTDB.Model.RtspVideo.RtspVideoApplet) },
            { "WebAPI", typeof(SCADA.RTDB.Model.WebApi.WebApiApplet) },
            { "Resource", typeof(SCADA.RTDB.Model.Resource.ResourceApplet) },
            { "ESign", typeof(SCADA.RTDB.Model.ElectronicSign.ESignApplet) },
            { "IO", typeof(DIAView.IO.FrameRun.IOServerApplet) }
        };

        private Project(string projectFile)
        {
            ProjectFile = projectFile;
            ProjectContext = new ProjectContext(this);
            ProjectSetting = new ProjectSetting { ProjectDirectory = Path.GetDirectoryName(projectFile) };
        }

        /// <summary>
        /// The full path of the .project file.
        /// </summary>
        public string ProjectFile { get; private set; }

        /// <summary>
        /// The project's name (its file name without extension).
        /// </summary>
        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(ProjectFile); }
        }

        public ProjectSetting ProjectSetting { get; private set; }

        public ProjectContext ProjectContext { get; }

        /// <summary>
        /// The applets, by name.
        /// </summary>
        public ServerAppletCollection ServerApplets { get; } = new ServerAppletCollection();

        public string GetProjectDirectory()
        {
            return ProjectSetting.ProjectDirectory;
        }

        public string GetProjectFile()
        {
            return ProjectFile;
        }

        /// <summary>
        /// Removes the old history-record part (the "HistoryVariable" applet and its file) and
        /// saves the project.
        /// </summary>
        public void UnloadHistoryRecordCompatible()
        {
            ServerApplet applet;
            if (ServerApplets.TryGetValue("HistoryVariable", out applet))
            {
                string file = applet.FilePath;
                ServerApplets.Remove("HistoryVariable");
                if (file != null && File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            SaveProjectConfiguration();
        }

        /// <summary>
        /// The project's applet of that name; null when it has none.
        /// </summary>
        public object GetServerApplet(string name)
        {
            return ServerApplets[name];
        }

        /// <summary>
        /// The objects the project's scripts can use.
        /// </summary>
        public DIAView.Common.Script.UserProgramInterface ProgramInterface { get; } = new DIAView.Common.Script.UserProgramInterface();

        /// <summary>
        /// The project's objects that scripts reach by name: the root groups of its variables, alarms and databases.
        /// </summary>
        public IDictionary<string, object> Objects
        {
            get
            {
                var objects = new Dictionary<string, object>();
                var variables = ServerApplets["Variable"] as SCADA.RTDB.Model.Variable.VariableApplet;
                if (variables != null)
                {
                    objects["Var"] = variables.RootGroup;
                }
                var alarms = ServerApplets["Alarm"] as SCADA.RTDB.Model.Alarm.AlarmApplet;
                if (alarms != null)
                {
                    objects["Alarm"] = alarms.RootGroup;
                }
                var databases = ServerApplets["Database"] as SCADA.RTDB.Model.Database.DbApplet;
                if (databases != null)
                {
                    objects["DbAccess"] = databases.RootGroup;
                }
                return objects;
            }
        }

        /// <summary>
        /// The script command objects of the project, by name; filled by whoever provides them.
        /// </summary>
        public IDictionary<string, object> Commands { get; } = new Dictionary<string, object>();

        public string GetProjectId()
        {
            return ProjectSetting.ProjectId;
        }

        /// <summary>
        /// Adds a new, empty applet of the type registered under that name, unless the project has one.
        /// The other arguments (file, and the runtime's start options) are kept by the runtime, not here.
        /// </summary>
        public ServerApplet AddApplet(string name, string file)
        {
            return AddApplet(name, file, false, false, false);
        }

        /// <summary>
        /// Adds a new, empty applet of the type registered under that name, unless the project has one.
        /// </summary>
        public ServerApplet AddApplet(string name, string file, bool isStart, bool isRemote, bool isSystem)
        {
            ServerApplet applet;
            if (ServerApplets.TryGetValue(name, out applet))
            {
                return applet;
            }
            Type type;
            if (!AppletTypes.TryGetValue(name, out type))
            {
                throw new ArgumentException("Unknown applet: " + name, "name");
            }
            applet = (ServerApplet)Activator.CreateInstance(type, true);
            Join(name, applet);
            return applet;
        }

        private void Join(string name, ServerApplet applet)
        {
            applet.Name = name;
            applet.ProjectContext = ProjectContext;
            ServerApplets[name] = applet;
            applet.OnLoaded();
        }

        /// <summary>
        /// Renames the project: the .project file takes the new name in its folder.
        /// </summary>
        public void RenameProject(string newName)
        {
            string newFile = Path.Combine(GetProjectDirectory(), newName + Path.GetExtension(ProjectFile));
            if (string.Equals(newFile, ProjectFile, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (File.Exists(ProjectFile))
            {
                File.Move(ProjectFile, newFile);
            }
            ProjectFile = newFile;
        }

        /// <summary>
        /// Writes the .project file (the settings and the names of the applets) and the page lists and start
        /// pages of the HMI, web HMI and reports, which the designer saves with it.
        /// </summary>
        public void SaveProjectConfiguration()
        {
            Directory.CreateDirectory(GetProjectDirectory());
            var root = new XElement("Project", new XAttribute("Name", Name));
            root.Add(XElement.Parse(ToXml(ProjectSetting)));
            root.Add(new XElement("Applets", ServerApplets.Select(a =>
                new XElement("Applet", new XAttribute("Name", a.Key), new XAttribute("Type", a.Value.GetType().FullName)))));
            using (var encrypt = new Encrypt())
            {
                File.WriteAllText(ProjectFile, encrypt.EncryptString(root.ToString(), "", ""), Encoding.UTF8);
            }
            foreach (var name in new[] { "HMI", "WebHMI", "Report" })
            {
                ServerApplets[name]?.OnSave();
            }
        }

        /// <summary>
        /// Writes the .project file and every applet.
        /// </summary>
        public void Save()
        {
            SaveProjectConfiguration();
            foreach (var applet in ServerApplets.Values)
            {
                applet.OnSave();
            }
        }

        /// <summary>
        /// A new project at that path, with every registered applet, written to disk.
        /// </summary>
        public static Project Create(string projectFile, string description, int environmentVersion)
        {
            var project = new Project(projectFile);
            project.ProjectSetting.Description = description ?? string.Empty;
            project.ProjectSetting.EnvironmentVersion = environmentVersion;
            foreach (var name in AppletTypes.Keys.ToList())
            {
                project.AddApplet(name, "", false, false, false);
            }
            project.Save();
            return project;
        }

        /// <summary>
        /// Reads the project of that file with its applets; an applet whose file is missing starts empty.
        /// </summary>
        public static Project Load(string projectFile)
        {
            if (!File.Exists(projectFile))
            {
                throw new FileNotFoundException(projectFile);
            }
            var project = new Project(projectFile);
            XElement root = ReadProjectXml(projectFile);
            if (root == null)
            {
                return project;
            }
            project.ProjectSetting = ReadSetting(root, projectFile);
            foreach (var element in root.Elements("Applets").Elements("Applet"))
            {
                string name = (string)element.Attribute("Name");
                Type type;
                if (name == null || !AppletTypes.TryGetValue(name, out type))
                {
                    continue;
                }
                string file = Path.Combine(project.GetProjectDirectory(), "RTDB", name + ".json");
                ServerApplet applet;
                try
                {
                    applet = File.Exists(file) ? ServerApplet.Load(type, file) : (ServerApplet)Activator.CreateInstance(type, true);
                }
                catch (Exception ex)
                {
                    Logger.Error("Applet " + name + " can't be read: " + ex.Message);
                    applet = (ServerApplet)Activator.CreateInstance(type, true);
                }
                project.Join(name, applet);
            }
            return project;
        }

        /// <summary>
        /// The settings kept in a .project file; null when the file is empty.
        /// </summary>
        public static ProjectSetting ReadProjectSetting(string projectFile)
        {
            XElement root = ReadProjectXml(projectFile);
            return root == null ? null : ReadSetting(root, projectFile);
        }

        private static ProjectSetting ReadSetting(XElement root, string projectFile)
        {
            XElement element = root.Element("ProjectSetting");
            var setting = element == null ? new ProjectSetting()
                : (ProjectSetting)new XmlSerializer(typeof(ProjectSetting)).Deserialize(element.CreateReader());
            setting.ProjectDirectory = Path.GetDirectoryName(projectFile);
            return setting;
        }

        private static XElement ReadProjectXml(string projectFile)
        {
            if (!File.Exists(projectFile))
            {
                throw new FileNotFoundException(projectFile);
            }
            string content = File.ReadAllText(projectFile, Encoding.UTF8);
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }
            if (!content.TrimStart().StartsWith("<"))
            {
                using (var encrypt = new Encrypt())
                {
                    content = encrypt.DecryptString(content, "", "");
                }
            }
            return XElement.Parse(content);
        }

        private static string ToXml(ProjectSetting setting)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(ProjectSetting)).Serialize(writer, setting, namespaces);
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// The applets of a project by name; an applet the project lacks reads as null.
    /// </summary>
    public class ServerAppletCollection : Dictionary<string, ServerApplet>
    {
        public new ServerApplet this[string name]
        {
            get
            {
                ServerApplet applet;
                return TryGetValue(name, out applet) ? applet : null;
            }
            set { base[name] = value; }
        }
    }
}
