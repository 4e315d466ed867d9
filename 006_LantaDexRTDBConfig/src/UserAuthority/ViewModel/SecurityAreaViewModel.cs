using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.User;

namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    /// A row of the security-area editor (and a check box of the area pickers).
    /// </summary>
    public class SecurityAreaViewModel : NotificationObject
    {
        private readonly SecurityAreaGroupViewModel _parent;
        private string _name;
        private string _description;
        private bool _isChecked;

        public SecurityAreaViewModel(SecurityArea securityArea, SecurityAreaGroupViewModel parent)
        {
            SecurityArea = securityArea;
            _parent = parent;
            _name = securityArea.Name;
            _description = securityArea.Description ?? string.Empty;
        }

        /// <summary>
        /// The area the row was made from.
        /// </summary>
        public SecurityArea SecurityArea { get; }

        /// <summary>
        /// An identifier that no other area uses; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value)
                    && (_parent == null || !_parent.SecurityAreaViewModels.ContainsKey(value)))
                {
                    if (_parent != null && _name != null)
                    {
                        _parent.SecurityAreaViewModels.Remove(_name);
                        _parent.SecurityAreaViewModels[value] = this;
                    }
                    _name = value;
                    Changed();
                }
                RaisePropertyChanged("Name");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// The area is chosen in a picker.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Writes the row back to its area.
        /// </summary>
        public void Save()
        {
            SecurityArea.Name = Name;
            SecurityArea.Description = Description;
        }

        /// <summary>
        /// A new area with the row's settings.
        /// </summary>
        public SecurityArea Clone()
        {
            return new SecurityArea { Name = Name, Description = Description };
        }

        private void Changed()
        {
            if (_parent != null)
            {
                _parent.IsChanged = true;
            }
        }
    }
}
