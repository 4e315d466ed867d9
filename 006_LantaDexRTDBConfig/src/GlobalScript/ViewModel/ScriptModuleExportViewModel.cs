using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;
using SCADA.RTDB.Model.GlobalScript;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// Exports chosen global script modules into one .modules archive (password protected when asked), the
    /// file the module import reads.
    /// </summary>
    public class ScriptModuleExportViewModel : NotificationObject
    {
        private readonly ScriptModuleGroup _scriptModuleGroup;
        private string _address;
        private string _description;
        private bool _isEncrypted;
        private bool _isSelectedAll;

        public ScriptModuleExportViewModel(ScriptModuleGroup scriptModuleGroup)
        {
            _scriptModuleGroup = scriptModuleGroup;
            Modules = new ObservableCollection<ScriptModuleExportInfo>(scriptModuleGroup.Modules.Select(m => new ScriptModuleExportInfo(m.Name, m.Description)));
        }

        /// <summary>
        /// The modules, each with whether it is exported.
        /// </summary>
        public ObservableCollection<ScriptModuleExportInfo> Modules { get; }

        /// <summary>
        /// The archive written.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; RaisePropertyChanged("Address"); }
        }

        /// <summary>
        /// The description of the module selected in the list.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }

        /// <summary>
        /// Whether the archive takes the password.
        /// </summary>
        public bool IsEncrypted
        {
            get { return _isEncrypted; }
            set { _isEncrypted = value; RaisePropertyChanged("IsEncrypted"); }
        }

        /// <summary>
        /// The password of the archive.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Whether every module is chosen.
        /// </summary>
        public bool IsSelectedAll
        {
            get { return _isSelectedAll; }
            set { _isSelectedAll = value; RaisePropertyChanged("IsSelectedAll"); }
        }

        /// <summary>
        /// Asks where the archive goes.
        /// </summary>
        public void SelectFileOrDir()
        {
            var dialog = new SaveFileDialog { Filter = Resource.GlobleScript + "(*.modules)|*.modules", FileName = "GlobalScript.modules" };
            if (dialog.ShowDialog() == true)
            {
                Address = dialog.FileName;
            }
        }

        /// <summary>
        /// Chooses every module, or none.
        /// </summary>
        public void SelectAllModules(bool isSelected)
        {
            foreach (var module in Modules)
            {
                module.IsSelected = isSelected;
            }
            IsSelectedAll = isSelected;
        }

        /// <summary>
        /// Whether every module is chosen.
        /// </summary>
        public bool CheckIsSelectAll()
        {
            return Modules.All(m => m.IsSelected);
        }

        /// <summary>
        /// Saves the chosen modules to their files and writes them into the archive.
        /// </summary>
        public void Confirm()
        {
            var names = Modules.Where(m => m.IsSelected).Select(m => m.Name).ToList();
            var modules = _scriptModuleGroup.Modules.Where(m => names.Contains(m.Name)).ToList();
            if (modules.Count == 0 || _scriptModuleGroup.Directory == null || string.IsNullOrEmpty(Address))
            {
                return;
            }
            foreach (var module in modules)
            {
                _scriptModuleGroup.Save(module);
            }
            var files = modules.Select(m => Path.Combine(_scriptModuleGroup.Directory, m.Name + ".gs")).ToList();
            ZipFiles.ZipGlobleScriptFiles(files, Address, IsEncrypted && !string.IsNullOrEmpty(Password) ? Password : null);
        }
    }
}
