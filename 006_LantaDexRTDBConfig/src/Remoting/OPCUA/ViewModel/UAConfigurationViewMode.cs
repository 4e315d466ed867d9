using System.Collections.ObjectModel;
using System.Linq;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.Remoting.OpcUa;

namespace LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel
{
    /// <summary>
    /// The OPC UA server page: whether the server runs, its connection settings and the permissions of the
    /// tags it offers. Save writes them to the project.
    /// </summary>
    public class UAConfigurationViewMode : NotificationObject
    {
        private readonly UAConfiguration _configuration;
        private bool _isEnable;

        public UAConfigurationViewMode(UAConfiguration configuration)
        {
            _configuration = configuration;
            var model = configuration.Model;
            _isEnable = model.IsEnable;
            Port = model.Port;
            AllowAnonymous = model.AllowAnonymous;
            UserName = model.UserName;
            Password = model.Password;
            SecurityPolicy = model.SecurityPolicy;
            TagPermission = new TagPermissionViewModel(model);
            TagPermission.Update();
        }

        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                IsChanged = true;
                RaisePropertyChanged("IsEnable");
            }
        }

        public int Port { get; set; }

        public bool AllowAnonymous { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string SecurityPolicy { get; set; }

        /// <summary>
        /// Whether the settings changed since the last save.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// The tags' permissions.
        /// </summary>
        public TagPermissionViewModel TagPermission { get; }

        /// <summary>
        /// Writes the settings and permissions to the project.
        /// </summary>
        public void Save()
        {
            var model = _configuration.Model;
            model.IsEnable = IsEnable;
            model.Port = Port;
            model.AllowAnonymous = AllowAnonymous;
            model.UserName = UserName ?? string.Empty;
            model.Password = Password ?? string.Empty;
            model.SecurityPolicy = SecurityPolicy ?? "None";
            TagPermission.Save();
            _configuration.Save();
            IsChanged = false;
        }
    }

    /// <summary>
    /// The read and write permissions of the tags the OPC UA server offers.
    /// </summary>
    public class TagPermissionViewModel : NotificationObject
    {
        private readonly SCADA.RTDB.Model.Remoting.OpcUa.UAConfiguration _model;

        internal TagPermissionViewModel(SCADA.RTDB.Model.Remoting.OpcUa.UAConfiguration model)
        {
            _model = model;
        }

        /// <summary>
        /// The permissions shown.
        /// </summary>
        public ObservableCollection<TagPermission> TagPermissionItemsViewModel { get; } = new ObservableCollection<TagPermission>();

        /// <summary>
        /// Whether a permission was edited since the last save.
        /// </summary>
        public bool IsTagPermissionChanged { get; set; }

        /// <summary>
        /// Shows the permissions of the settings.
        /// </summary>
        public void Update()
        {
            var configuration = new TagPermissionConfiguration(_model.TagPermissions);
            foreach (var permission in configuration.TagPermisssionMap.Values)
            {
                TagPermissionItemsViewModel.Add(permission);
            }
        }

        internal void Save()
        {
            _model.TagPermissions = TagPermissionItemsViewModel.ToList();
            IsTagPermissionChanged = false;
        }
    }
}
