using System;
using System.IO;
using System.Linq;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.GlobalScript;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// The name and description of a global script module, for its property dialog; Save applies them.
    /// </summary>
    public class ModulePropertyViewModel : NotificationObject
    {
        private readonly ScriptModule _scriptModule;

        public ModulePropertyViewModel(ScriptModule scriptModule)
        {
            _scriptModule = scriptModule;
            Name = scriptModule.Name;
            Description = scriptModule.Description;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Applies the description, and the name when it is an identifier no other module of the group has (the
        /// module's file then takes the new name when the group is saved).
        /// </summary>
        public void Save()
        {
            _scriptModule.Description = Description ?? string.Empty;
            var group = _scriptModule.ParentGroup;
            if (string.IsNullOrEmpty(Name) || Name == _scriptModule.Name || !NameValidationHelper.IsValidIdentifierName(Name)
                || (group != null && group.Modules.Any(m => m != _scriptModule && string.Equals(m.Name, Name, StringComparison.InvariantCultureIgnoreCase))))
            {
                Name = _scriptModule.Name;
                RaisePropertyChanged("Name");
                return;
            }
            if (group != null && group.Directory != null)
            {
                var oldFile = Path.Combine(group.Directory, _scriptModule.Name + ".gs");
                if (File.Exists(oldFile))
                {
                    File.Delete(oldFile);
                }
            }
            _scriptModule.Name = Name;
        }
    }
}
