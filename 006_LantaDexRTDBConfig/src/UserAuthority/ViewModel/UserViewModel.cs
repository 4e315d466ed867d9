using System;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.User;

namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    /// A row of the user editor: one user of the runtime. Edits mark the user list changed; its Save writes the
    /// rows back.
    /// </summary>
    public class UserViewModel : NotificationObject
    {
        private readonly UserGroupViewModel _parent;
        private string _name;
        private string _description;
        private string _userTypeName;
        private string _securityAreaNamelist;
        private int _autoLogoffTime;
        private string _password;
        private DateTime _passwordExpireDt;
        private string _cardNo;
        private string _idPhotoPath;

        public UserViewModel(User user, UserGroupViewModel parent)
        {
            User = user;
            _parent = parent;
            _name = user.Name;
            _description = user.Description ?? string.Empty;
            _userTypeName = user.UserTypeName ?? string.Empty;
            _securityAreaNamelist = user.SecurityAreaNamelist ?? string.Empty;
            _autoLogoffTime = user.AutoLogoffTime;
            _password = user.Password ?? string.Empty;
            _passwordExpireDt = user.PasswordExpireDt;
            _cardNo = user.CardNo ?? string.Empty;
            _idPhotoPath = user.IdPhotoPath ?? string.Empty;
            if (user.UniqueIdentifier == 0 && parent != null)
            {
                // A user without a number gets the next one free in the list.
                int next = 1;
                foreach (var other in parent.UserGroup.Users)
                {
                    next = Math.Max(next, other.UniqueIdentifier + 1);
                }
                user.UniqueIdentifier = next;
            }
        }

        /// <summary>
        /// The user the row was made from.
        /// </summary>
        public User User { get; }

        public int UniqueIdentifier
        {
            get { return User.UniqueIdentifier; }
        }

        /// <summary>
        /// An identifier that no other user has; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value)
                    && (_parent == null || !_parent.UserViewModels.ContainsKey(value)))
                {
                    if (_parent != null && _name != null)
                    {
                        _parent.UserViewModels.Remove(_name);
                        _parent.UserViewModels[value] = this;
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

        public string UserTypeName
        {
            get { return _userTypeName; }
            set
            {
                _userTypeName = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("UserTypeName");
            }
        }

        /// <summary>
        /// The security areas of the user, separated by commas.
        /// </summary>
        public string SecurityAreaNamelist
        {
            get { return _securityAreaNamelist; }
            set
            {
                _securityAreaNamelist = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("SecurityAreaNamelist");
            }
        }

        /// <summary>
        /// Minutes of inactivity before the user is logged off (0: never; negative values are refused).
        /// </summary>
        public int AutoLogoffTime
        {
            get { return _autoLogoffTime; }
            set
            {
                if (value >= 0)
                {
                    _autoLogoffTime = value;
                    Changed();
                }
                RaisePropertyChanged("AutoLogoffTime");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("Password");
            }
        }

        public DateTime PasswordExpireDt
        {
            get { return _passwordExpireDt; }
            set
            {
                _passwordExpireDt = value;
                Changed();
                RaisePropertyChanged("PasswordExpireDt");
            }
        }

        public string CardNo
        {
            get { return _cardNo; }
            set
            {
                _cardNo = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("CardNo");
            }
        }

        public string IdPhotoPath
        {
            get { return _idPhotoPath; }
            set
            {
                _idPhotoPath = value ?? string.Empty;
                Changed();
                RaisePropertyChanged("IdPhotoPath");
            }
        }

        /// <summary>
        /// With signatures on, a new user's password is due at once (it must be set before signing).
        /// </summary>
        public static void EnabledSignUserInitialize(User user)
        {
            user.PasswordExpireDt = DateTime.Today;
        }

        /// <summary>
        /// Signatures were turned on: the password is due at that time.
        /// </summary>
        public void EnabledSignUpdate(DateTime expireTime)
        {
            PasswordExpireDt = expireTime;
        }

        /// <summary>
        /// Writes the row back to its user.
        /// </summary>
        public void Save()
        {
            User.Name = Name;
            User.Description = Description;
            User.UserTypeName = UserTypeName;
            User.SecurityAreaNamelist = SecurityAreaNamelist;
            User.AutoLogoffTime = AutoLogoffTime;
            User.Password = Password;
            User.PasswordExpireDt = PasswordExpireDt;
            User.CardNo = CardNo;
            User.IdPhotoPath = IdPhotoPath;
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
