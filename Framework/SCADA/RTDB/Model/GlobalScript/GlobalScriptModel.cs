using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DIAView.Common.Helpers.GlobalScriptHelpers;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.GlobalScript
{
    /// <summary>
    /// A function of a global-script module.
    /// </summary>
    public class ScriptFunction : INamedObject
    {
        public ScriptFunction()
        {
        }

        public ScriptFunction(string name, string content, string description)
        {
            Name = name;
            Content = content;
            Description = description;
        }

        public string Name { get; set; }

        /// <summary>
        /// The body the user edits.
        /// </summary>
        public string Content { get; set; } = string.Empty;

        /// <summary>
        /// The whole declaration (Sub/Function ... End).
        /// </summary>
        public string FullScriptContent { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// A module of global scripts, kept in its own file (&lt;Name&gt;.gs in the project's Data\GlobalScripts folder).
    /// </summary>
    public class ScriptModule : INamedObject
    {
        private string _password = string.Empty;

        public ScriptModule()
        {
        }

        public ScriptModule(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// When the module was last changed (yyyy-MM-dd).
        /// </summary>
        public string ModificationTime { get; set; } = string.Empty;

        /// <summary>
        /// The stored password (<see cref="PwdHelper"/>); a password typed by the user is stored as its hash.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = PwdHelper.IsStoredForm(value) ? (value ?? string.Empty) : PwdHelper.Hash(value); }
        }

        public List<ScriptFunction> Functions { get; set; } = new List<ScriptFunction>();

        [JsonIgnore]
        public ScriptModuleGroup ParentGroup { get; set; }

        /// <summary>
        /// True when the password is the module's (always true for a module without one).
        /// </summary>
        public bool CheckPassword(string password)
        {
            return !PwdHelper.IsEncrypted(_password) || (!PwdHelper.IsLocked(_password) && _password == PwdHelper.Hash(password));
        }
    }

    /// <summary>
    /// The modules of a project's global scripts.
    /// </summary>
    public class ScriptModuleGroup
    {
        public ScriptModuleGroup()
        {
            Modules = new NamedCollection<ScriptModule>(m => { m.ParentGroup = this; ItemAdded?.Invoke(this, new ModelItemEventArgs(m)); }, null);
        }

        /// <summary>
        /// The modules (kept in their own files, not in the applet's).
        /// </summary>
        [JsonIgnore]
        public NamedCollection<ScriptModule> Modules { get; }

        /// <summary>
        /// The names of the modules, in order.
        /// </summary>
        public List<string> ModuleNames { get; set; } = new List<string>();

        [JsonIgnore]
        public GlobalScriptApplet Applet { get; internal set; }

        /// <summary>
        /// The project's folder of module files.
        /// </summary>
        [JsonIgnore]
        public string Directory
        {
            get { return Applet?.ProjectContext == null ? null : Path.Combine(Applet.ProjectContext.Project.GetProjectDirectory(), "Data", "GlobalScripts"); }
        }

        public event EventHandler<ModelItemEventArgs> ItemAdded;

        /// <summary>
        /// Reads a module file (.gs); the module is named after the file.
        /// </summary>
        public ScriptModule Load(string fileName)
        {
            var module = JsonConvert.DeserializeObject<ScriptModule>(File.ReadAllText(fileName), ServerApplet.Settings) ?? new ScriptModule();
            module.Name = Path.GetFileNameWithoutExtension(fileName);
            return module;
        }

        /// <summary>
        /// Writes every module to its file and the list of modules with the applet.
        /// </summary>
        public void SaveGroupList()
        {
            string dir = Directory;
            if (dir != null)
            {
                System.IO.Directory.CreateDirectory(dir);
                foreach (var module in Modules)
                {
                    Save(module);
                }
            }
            ModuleNames = Modules.Select(m => m.Name).ToList();
            Applet?.OnSave();
        }

        /// <summary>
        /// Writes the module to its file.
        /// </summary>
        public void Save(ScriptModule module)
        {
            string dir = Directory;
            if (dir == null)
            {
                return;
            }
            System.IO.Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, module.Name + ".gs"), JsonConvert.SerializeObject(module, ServerApplet.Settings));
        }

        /// <summary>
        /// baseName followed by the first number no module uses.
        /// </summary>
        public string GenerateDefaultUniqueName(string baseName = "Module")
        {
            return UniqueName.Generate(baseName, n => Modules.ContainsKey(n)
                || (Directory != null && File.Exists(Path.Combine(Directory, n + ".gs"))));
        }

        internal void LoadModules()
        {
            Modules.Clear();
            string dir = Directory;
            foreach (var name in ModuleNames)
            {
                string file = dir == null ? null : Path.Combine(dir, name + ".gs");
                Modules.Add(file != null && File.Exists(file) ? Load(file) : new ScriptModule(name));
            }
        }
    }

    /// <summary>
    /// The global scripts of a project.
    /// </summary>
    public class GlobalScriptApplet : ServerApplet
    {
        public ScriptModuleGroup RootGroup { get; set; } = new ScriptModuleGroup();

        public override void OnSave()
        {
            RootGroup.ModuleNames = RootGroup.Modules.Select(m => m.Name).ToList();
            base.OnSave();
        }

        protected internal override void OnLoaded()
        {
            RootGroup.Applet = this;
            RootGroup.LoadModules();
        }
    }
}
