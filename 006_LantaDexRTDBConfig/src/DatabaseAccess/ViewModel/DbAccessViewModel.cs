using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.DatabaseAccess.View;
using SCADA.RTDB.Model.Database;

namespace LantaDex.RTDB.Config.DatabaseAccess.ViewModel
{
    /// <summary>
    /// A row of the database-connection editor: one connection scripts query through. Edits mark the group
    /// changed; the group's Save writes the rows back.
    /// </summary>
    public class DbAccessViewModel : NotificationObject
    {
        private readonly DbAccessGroupViewModel _parent;
        private string _name;
        private string _description;
        private bool _isPaging;
        private int _maxPagingCount;
        private DbConn _dbConn;

        public DbAccessViewModel(DbItem dbItem, DbAccessGroupViewModel parent)
        {
            DbItem = dbItem;
            _parent = parent;
            _name = dbItem.Name;
            _description = dbItem.Description ?? string.Empty;
            _isPaging = dbItem.IsPaging;
            _maxPagingCount = dbItem.MaxPagingCount;
            _dbConn = (dbItem.DbConn ?? new DbConn()).Clone();
            EditConnectionCommand = new DelegateCommand(p => EditConnection());
        }

        /// <summary>
        /// The connection the row was made from.
        /// </summary>
        public DbItem DbItem { get; }

        /// <summary>
        /// An identifier that no other connection uses; another value is refused.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name && NameValidationHelper.IsValidIdentifierName(value) && !NameValidationHelper.CheckIsKeyword(value)
                    && (_parent == null || !_parent.DbAccessViewModels.ContainsKey(value)))
                {
                    if (_parent != null)
                    {
                        _parent.DbAccessViewModels.Remove(_name);
                        _parent.DbAccessViewModels[value] = this;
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

        public bool IsPaging
        {
            get { return _isPaging; }
            set
            {
                _isPaging = value;
                Changed();
                RaisePropertyChanged("IsPaging");
            }
        }

        /// <summary>
        /// Rows per page (1 and up).
        /// </summary>
        public int MaxPagingCount
        {
            get { return _maxPagingCount; }
            set
            {
                if (value > 0)
                {
                    _maxPagingCount = value;
                    Changed();
                }
                RaisePropertyChanged("MaxPagingCount");
            }
        }

        /// <summary>
        /// The server (or file) of the connection, as shown in the grid.
        /// </summary>
        public string DataSource
        {
            get { return _dbConn.DataSource; }
        }

        public string DatabaseType
        {
            get { return _dbConn.DatabaseType.ToString(); }
        }

        /// <summary>
        /// Opens the connection settings window.
        /// </summary>
        public DelegateCommand EditConnectionCommand { get; }

        private void EditConnection()
        {
            var view = new DatabaseConfigView(_dbConn) { Owner = System.Windows.Application.Current.MainWindow };
            if (view.ShowDialog() == true)
            {
                Changed();
                RaisePropertyChanged("DataSource");
                RaisePropertyChanged("DatabaseType");
            }
        }

        /// <summary>
        /// Writes the row back to its connection.
        /// </summary>
        public void Save()
        {
            DbItem.Name = Name;
            DbItem.Description = Description;
            DbItem.IsPaging = IsPaging;
            DbItem.MaxPagingCount = MaxPagingCount;
            DbItem.DbConn = _dbConn.Clone();
        }

        /// <summary>
        /// A new connection with the row's settings.
        /// </summary>
        public DbItem Clone()
        {
            return new DbItem
            {
                Name = Name,
                Description = Description,
                IsPaging = IsPaging,
                MaxPagingCount = MaxPagingCount,
                DbConn = _dbConn.Clone()
            };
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
