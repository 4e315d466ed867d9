using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.HMI
{
    /// <summary>
    /// A window of the HMI: its name and its file, relative to the project's GraphicPages folder.
    /// </summary>
    public class HMIPage
    {
        public HMIPage()
        {
        }

        public HMIPage(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// A list of HMI windows.
    /// </summary>
    public class HMIPageCollection : List<HMIPage>
    {
        public void Add(string name, string path)
        {
            Add(new HMIPage(name, path));
        }

        /// <summary>
        /// Removes the window of that path; false when there is none.
        /// </summary>
        public bool Remove(string path)
        {
            return RemoveAll(p => string.Equals(p.Path, path, StringComparison.OrdinalIgnoreCase)) > 0;
        }
    }

    /// <summary>
    /// The windows of the desktop HMI and those opened at start.
    /// </summary>
    public class HMIAppletConfigurationElement
    {
        public HMIPageCollection GraphicPages { get; set; } = new HMIPageCollection();

        public HMIPageCollection StartPages { get; set; } = new HMIPageCollection();

        /// <summary>
        /// Windows are opened only by users with the right to them.
        /// </summary>
        public bool IsEnWinPerProtection { get; set; }

        [JsonIgnore]
        public string ProjectDirectory { get; internal set; }
    }

    public class HMIAppletConfiguration
    {
        public HMIAppletConfigurationElement HMIAppletConfigurationElement { get; set; } = new HMIAppletConfigurationElement();

        [JsonIgnore]
        public string ProjectDirectory
        {
            get { return HMIAppletConfigurationElement.ProjectDirectory; }
        }
    }

    /// <summary>
    /// The desktop HMI of a project.
    /// </summary>
    public class HMIApplet : ServerApplet
    {
        public HMIAppletConfiguration HmiAppletConfiguration { get; set; } = new HMIAppletConfiguration();

        /// <summary>
        /// The names of the project's windows, as UpdateGraphicPages last read them.
        /// </summary>
        [JsonIgnore]
        public System.Collections.ObjectModel.ObservableCollection<string> AllGraphicPages { get; } = new System.Collections.ObjectModel.ObservableCollection<string>();

        /// <summary>
        /// Reads the names of the project's windows again.
        /// </summary>
        public void UpdateGraphicPages()
        {
            AllGraphicPages.Clear();
            foreach (var page in HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages)
            {
                AllGraphicPages.Add(page.Name);
            }
        }

        protected internal override void OnLoaded()
        {
            HmiAppletConfiguration.HMIAppletConfigurationElement.ProjectDirectory = ProjectContext?.Project.GetProjectDirectory();
        }
    }

    /// <summary>
    /// A node of a tree shown to the user (folders and windows).
    /// </summary>
    public class ObjectTreeNode
    {
        public ObjectTreeNode()
        {
            Children = new ObservableCollection<ObjectTreeNode>();
        }

        public string Caption { get; set; }

        public ObservableCollection<ObjectTreeNode> Children { get; set; }

        public ObjectTreeNode Parent { get; set; }

        /// <summary>
        /// The node is an item (not a folder).
        /// </summary>
        public bool IsEditable { get; set; }

        public bool IsExpanded { get; set; }

        public string NodePath { get; set; }

        public string Icon { get; set; }
    }
}
