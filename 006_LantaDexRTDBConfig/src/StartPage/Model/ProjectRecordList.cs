using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Common;
using SCADA.RTDB.Framework;

namespace LantaDex.RTDB.Config.StartPage.Model
{
    /// <summary>
    /// The projects of the start page, kept in ProjectRecords.xml beside the program: create, open, run, rename,
    /// delete, back up and restore them.
    /// </summary>
    public class ProjectRecordList
    {
        private static ProjectRecordList _current;

        /// <summary>
        /// The folders of a project that a backup leaves out (the history files).
        /// </summary>
        public static readonly List<string> ExcludeFolders = new List<string> { "HDAFiles" };

        /// <summary>
        /// The file the list is kept in.
        /// </summary>
        public static string DeafalutSavePath
        {
            get { return Path.Combine(ScadaServer.EntryAssemblyDirectory, "ProjectRecords.xml"); }
        }

        /// <summary>
        /// The list of the program, read from <see cref="DeafalutSavePath"/> the first time.
        /// </summary>
        public static ProjectRecordList CurrentProjectRecordList
        {
            get { return _current ?? (_current = Load(DeafalutSavePath)); }
        }

        public BufferedObservableCollection<ProjectRecord> ProjectRecords { get; } = new BufferedObservableCollection<ProjectRecord>();

        /// <summary>
        /// The record last opened.
        /// </summary>
        public ProjectRecord ProjectRecordItem { get; set; }

        /// <summary>
        /// Raised when the start page should select <see cref="ProjectRecordItem"/> again.
        /// </summary>
        public event EventHandler RefreshSelectedIndex;

        /// <summary>
        /// Raised to ask the designer to open, create, run or close a project.
        /// </summary>
        public event OperateProjectEventHandler OperateProjectEvent;

        /// <summary>
        /// Raised when the open project was renamed.
        /// </summary>
        public event OperateProjectEventHandler NotifyChangeProName;

        /// <summary>
        /// Reads a list written by <see cref="Save"/>; an empty list when there is none or it can't be read.
        /// </summary>
        public static ProjectRecordList Load(string path)
        {
            var list = new ProjectRecordList();
            if (File.Exists(path))
            {
                try
                {
                    using (var stream = File.OpenRead(path))
                    {
                        foreach (var record in (List<ProjectRecord>)new XmlSerializer(typeof(List<ProjectRecord>)).Deserialize(stream))
                        {
                            list.ProjectRecords.Add(record);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Project list can't be read: " + ex.Message);
                }
            }
            list.MarkActive();
            list.ProjectRecords.ClearBuffer();
            return list;
        }

        public void Save(string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(List<ProjectRecord>)).Serialize(stream, ProjectRecords.ToList());
            }
        }

        /// <summary>
        /// Adds a record of that project file (or returns the one it has) and keeps the list.
        /// </summary>
        public ProjectRecord AddProjectRecord(string projectPath, string description, int environmentVersion, string currentVersion, string version)
        {
            var record = Find(projectPath);
            if (record == null)
            {
                record = new ProjectRecord
                {
                    ProjectPath = projectPath,
                    Name = Path.GetFileNameWithoutExtension(projectPath),
                    Description = description ?? string.Empty,
                    EnvironmentVersion = environmentVersion,
                    CreateTime = DateTime.Now,
                    ModifyTime = DateTime.Now,
                    Pixel = "1366*768"
                };
                if (!string.IsNullOrEmpty(currentVersion))
                {
                    record.InitialVersion = currentVersion;
                    record.CurrentVersion = currentVersion;
                }
                ProjectRecords.Add(record);
                ProjectRecords.Flush();
            }
            ProjectRecordItem = record;
            MarkActive();
            Save(DeafalutSavePath);
            RefreshSelectedIndex?.Invoke(this, EventArgs.Empty);
            return record;
        }

        /// <summary>
        /// Makes the project folder and file and its record, then asks the designer to open the new project.
        /// </summary>
        public void CreateProjectRecord(string projectFolder, string projectFullPath, string description, int environmentVersion)
        {
            Directory.CreateDirectory(projectFolder);
            if (!File.Exists(projectFullPath))
            {
                Project.Create(projectFullPath, description, environmentVersion);
            }
            string version = ScadaVersion.CurrentDVStudioVersion.Replace("#", ".");
            AddProjectRecord(projectFullPath, description, environmentVersion, version, version);
            OperateProjectEvent?.Invoke(this, new OperateProjectEventArgs(Operate.OpenCreateProject, projectFullPath) { ProjectDescription = description });
        }

        /// <summary>
        /// Asks the designer to open the project of that record.
        /// </summary>
        public void OpenProject(string projectPath)
        {
            var record = Find(projectPath);
            if (record == null || !File.Exists(projectPath))
            {
                ProjectRecordItem = null;
                return;
            }
            ProjectRecordItem = record;
            OperateProjectEvent?.Invoke(this, new OperateProjectEventArgs(Operate.OpenProject, projectPath) { ProjectDescription = record.Description });
            RefreshSelectedIndex?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the project the active one and asks the designer to start it.
        /// </summary>
        public void RunProject(ProjectRecord record)
        {
            SetActiveProject(record);
            OperateProjectEvent?.Invoke(this, new OperateProjectEventArgs(Operate.OpenStartProject, record.ProjectPath));
        }

        /// <summary>
        /// Makes the project the one the server runs.
        /// </summary>
        public void SetActiveProject(ProjectRecord record)
        {
            ScadaServer.SetActiveProjectPath(record.ProjectPath);
            MarkActive();
        }

        /// <summary>
        /// Moves or renames a project (its folder follows its name) and sets its description and environment.
        /// </summary>
        public void ChangeProjectRecord(string oldProjectPath, string newProjectPath, string description, int environmentVersion)
        {
            var record = Find(oldProjectPath);
            if (record == null)
            {
                return;
            }
            if (!string.Equals(oldProjectPath, newProjectPath, StringComparison.OrdinalIgnoreCase))
            {
                string oldFolder = Path.GetDirectoryName(oldProjectPath), newFolder = Path.GetDirectoryName(newProjectPath);
                if (!string.Equals(oldFolder, newFolder, StringComparison.OrdinalIgnoreCase))
                {
                    Directory.Move(oldFolder, newFolder);
                    oldProjectPath = Path.Combine(newFolder, Path.GetFileName(oldProjectPath));
                }
                if (!string.Equals(oldProjectPath, newProjectPath, StringComparison.OrdinalIgnoreCase))
                {
                    File.Move(oldProjectPath, newProjectPath);
                }
                if (string.Equals(ScadaServer.GetActiveProjectPath(), record.ProjectPath, StringComparison.OrdinalIgnoreCase))
                {
                    ScadaServer.SetActiveProjectPath(newProjectPath);
                }
                record.ProjectPath = newProjectPath;
                record.Name = Path.GetFileNameWithoutExtension(newProjectPath);
                NotifyChangeProName?.Invoke(this, new OperateProjectEventArgs(Operate.OpenProject, newProjectPath) { NewName = record.Name });
            }
            record.Description = description ?? string.Empty;
            record.EnvironmentVersion = environmentVersion;
            record.ModifyTime = DateTime.Now;
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project != null && string.Equals(project.ProjectFile, newProjectPath, StringComparison.OrdinalIgnoreCase))
            {
                project.ProjectSetting.Description = record.Description;
                project.ProjectSetting.EnvironmentVersion = environmentVersion;
                project.SaveProjectConfiguration();
            }
            Save(DeafalutSavePath);
        }

        /// <summary>
        /// Removes the record (deleteOnlyList) and, with deleteWithFiles, the project's folder too.
        /// </summary>
        public void DeleteProjectRecordFiles(string projectPath, bool deleteOnlyList, bool deleteWithFiles)
        {
            if (!deleteOnlyList && !deleteWithFiles)
            {
                return;
            }
            DeleteProjectRecord(projectPath);
            OperateProjectEvent?.Invoke(this, new OperateProjectEventArgs(Operate.DeleteLatestProject, projectPath));
            string folder = Path.GetDirectoryName(projectPath);
            if (deleteWithFiles && folder != null && Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Removes the record of that project (its files stay).
        /// </summary>
        public void DeleteProjectRecord(string projectPath)
        {
            var record = Find(projectPath);
            if (record != null)
            {
                ProjectRecords.Remove(record);
                ProjectRecords.Flush();
                if (ProjectRecordItem == record)
                {
                    ProjectRecordItem = null;
                }
                Save(DeafalutSavePath);
            }
        }

        /// <summary>
        /// Removes the records whose project file is gone.
        /// </summary>
        public void ClearNotVolidProject()
        {
            foreach (var record in ProjectRecords.Where(r => !File.Exists(r.ProjectPath)).ToList())
            {
                ProjectRecords.Remove(record);
            }
            ProjectRecords.Flush();
            Save(DeafalutSavePath);
        }

        /// <summary>
        /// Unpacks a backup (.projectzip) into the folder and adds a record of the project it holds.
        /// </summary>
        public void RecoveryProject(string backupFile, string directory)
        {
            Directory.CreateDirectory(directory);
            UNZipFile.unZipFile(backupFile, directory);
            string projectFile = Directory.GetFiles(directory, "*.project", SearchOption.AllDirectories).FirstOrDefault();
            if (projectFile == null)
            {
                Logger.Warn("The backup holds no project: " + backupFile);
                return;
            }
            var setting = ScadaServer.GetProjectSetting(projectFile);
            var record = AddProjectRecord(projectFile, setting == null ? string.Empty : setting.Description,
                setting == null ? 0 : setting.EnvironmentVersion, ScadaVersion.CurrentDVStudioVersion.Replace("#", "."), string.Empty);
            if (setting != null)
            {
                record.CreateTime = setting.CreateTime;
                record.ModifyTime = setting.ModificationTime;
                Save(DeafalutSavePath);
            }
        }

        private ProjectRecord Find(string projectPath)
        {
            return ProjectRecords.FirstOrDefault(r => string.Equals(r.ProjectPath, projectPath, StringComparison.OrdinalIgnoreCase));
        }

        private void MarkActive()
        {
            string active = ScadaServer.GetActiveProjectPath();
            foreach (var record in ProjectRecords)
            {
                record.IsVisibility = string.Equals(record.ProjectPath, active, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
