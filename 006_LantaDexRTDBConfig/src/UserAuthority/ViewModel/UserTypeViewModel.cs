using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.User;

namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    /// A row of the user-type editor (and an entry of the user-type pickers).
    /// </summary>
    public class UserTypeViewModel : NotificationObject
    {
        private readonly UserTypeGroupViewModel _parent;
        private string _name;
        private string _nameText;
        private string _description;
        private int _level;
        private bool _isChecked;

        public UserTypeViewModel(UserTypeInfo userType, UserTypeGroupViewModel parent)
        {
            UserType = userType;
            _parent = parent;
            _name = userType.Name;
            _nameText = userType.Name;
            _description = userType.Description ?? string.Empty;
            _level = userType.Level;
        }

        /// <summary>
        /// The user type the row was made from.
        /// </summary>
        public UserTypeInfo UserType { get; }

        /// <summary>
        /// An identifier that no other user type uses; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value)
                    && (_parent == null || !_parent.UserTypeViewModels.ContainsKey(value)))
                {
                    if (_parent != null && _name != null)
                    {
                        _parent.UserTypeViewModels.Remove(_name);
                        _parent.UserTypeViewModels[value] = this;
                    }
                    _name = value;
                    NameText = value;
                    Changed();
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// The name as shown.
        /// </summary>
        public string NameText
        {
            get { return _nameText; }
            set
            {
                _nameText = value;
                RaisePropertyChanged("NameText");
                RaisePropertyChanged("NameTextDescription");
            }
        }

        /// <summary>
        /// The name with the description, as the pickers show it.
        /// </summary>
        public string NameTextDescription
        {
            get { return string.IsNullOrEmpty(Description) ? NameText : NameText + " (" + Description + ")"; }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("Description");
                RaisePropertyChanged("NameTextDescription");
            }
        }

        /// <summary>
        /// The rights level of the type.
        /// </summary>
        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                Changed();
                RaisePropertyChanged("Level");
            }
        }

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
        /// Writes the row back to its user type.
        /// </summary>
        public void Save()
        {
            UserType.Name = Name;
            UserType.Description = Description;
            UserType.Level = Level;
        }

        /// <summary>
        /// A new user type with the row's settings.
        /// </summary>
        public UserTypeInfo Clone()
        {
            return new UserTypeInfo { Name = Name, Description = Description, Level = Level };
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
