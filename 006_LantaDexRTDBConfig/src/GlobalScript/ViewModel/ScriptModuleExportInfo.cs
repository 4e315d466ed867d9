using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// ScriptModuleExportInfo
    /// </summary>
    public class ScriptModuleExportInfo : NotificationObject
    {
        private bool _isSelected;

        /// <summary>
        /// Module Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Module Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// IsSelected
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Notifies so a bound selection control refreshes; Name and Description raise no
                // change event, so they should be set before the item is bound.
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// ScriptModuleExportInfo
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        public ScriptModuleExportInfo(string name, string description)
        {
            Name = name;
            Description = description;
        }
    }
}
