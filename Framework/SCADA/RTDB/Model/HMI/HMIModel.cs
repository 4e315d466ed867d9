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
        /// Removes the windows of that path or name (callers give either); false when there is none.
        /// </summary>
        public bool Remove(string pathOrName)
        {
            return RemoveAll(p => string.Equals(p.Path, pathOrName, StringComparison.OrdinalIgnoreCase)
                                  || string.Equals(p.Name, pathOrName, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        /// <summary>
        /// Inserts a window at that position.
        /// </summary>
        public void Insert(int index, string name, string path)
        {
            Insert(index, new HMIPage(name, path));
        }

        /// <summary>
        /// The window at that position.
        /// </summary>
        public HMIPage GetHMIPage(int index)
        {
            return this[index];
        }

        /// <summary>
        /// The window of that name; null when there is none.
        /// </summary>
        public HMIPage GetHMIPage(string name)
        {
            return Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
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

        /// <summary>
        /// The size of the calendar and time pickers.
        /// </summary>
        public DIAView.Common.GlobalStyleParameters.HMICalendarTimeSizeType CalendarTimeSize { get; set; } = DIAView.Common.GlobalStyleParameters.HMICalendarTimeSizeType.Middle;

        /// <summary>
        /// The size of the input keyboard window (a <see cref="SCADA.HMI.Windows.HMIActions.Helpers.Sizeofwindow"/> name).
        /// </summary>
        public string KeyboardSize { get; set; } = "Adapt";

        /// <summary>
        /// The input keyboard: the runtime's own ("Default") or Windows' on-screen keyboard ("System").
        /// </summary>
        public string KeyboardStyle { get; set; } = "Default";

        /// <summary>
        /// The mouse pointer: shown ("Default") or hidden ("Hidden").
        /// </summary>
        public string MouseStyle { get; set; } = "Default";

        /// <summary>
        /// The colours of the scroll bars' track and thumb ("#AARRGGBB").
        /// </summary>
        public string ScrollBarBackground { get; set; } = "#FFF0F0F0";

        public string ScrollBarThumbBackground { get; set; } = "#FFCDCDCD";

        /// <summary>
        /// The width of the scroll bars and the smallest length of their thumb, in pixels.
        /// </summary>
        public int ScrollBarWidth { get; set; } = 17;

        public double ScrollBarThumbMinValue { get; set; } = 20;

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
        /// The windows and the start windows.
        /// </summary>
        [JsonIgnore]
        public HMIAppletConfigurationElement GetHmiAppletConfiguration
        {
            get { return HmiAppletConfiguration.HMIAppletConfigurationElement; }
        }

        /// <summary>
        /// The windows by name, each with its full path.
        /// </summary>
        public Dictionary<string, string> GetGraphicPages()
        {
            return ToDictionary(HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages);
        }

        /// <summary>
        /// The start windows by name, each with its full path.
        /// </summary>
        public Dictionary<string, string> GetStartPages()
        {
            return ToDictionary(HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages);
        }

        /// <summary>
        /// Applies the project's global styles (the pickers' size).
        /// </summary>
        public void InitGlobalStyle()
        {
            DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.CalendarTimeSize =
                HmiAppletConfiguration.HMIAppletConfigurationElement.CalendarTimeSize;
        }

        private Dictionary<string, string> ToDictionary(HMIPageCollection pages)
        {
            var result = new Dictionary<string, string>();
            var directory = HmiAppletConfiguration.ProjectDirectory;
            foreach (var page in pages)
            {
                result[page.Name] = string.IsNullOrEmpty(directory) || System.IO.Path.IsPathRooted(page.Path)
                    ? page.Path
                    : System.IO.Path.Combine(directory, page.Path);
            }
            return result;
        }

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
