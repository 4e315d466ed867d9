using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.Core.Core;
using LantaDex.IOC.BB.Model.SqlConfig;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    /// <summary>
    /// Edits a report query: its name, the table, the columns (with alias and function), the
    /// filters, the groups and the order. Save builds the SQL text for the table's database,
    /// stores the query in the repository and raises Saved.
    /// </summary>
    public class ReportSqlConfigViewModel : NotificationObjectWithErrorInfo
    {
        private string name;
        private TableItem selectedTable;
        private string selectedGroups;

        /// <summary>
        /// Edits a new query.
        /// </summary>
        public ReportSqlConfigViewModel(IDbSchemaProvider dbSchemaProvider, ISqlConfigRepository repository)
            : this(null, dbSchemaProvider, repository)
        {
        }

        /// <summary>
        /// Edits the query with that id (a new one when the repository has none).
        /// </summary>
        public ReportSqlConfigViewModel(string id, IDbSchemaProvider dbSchemaProvider, ISqlConfigRepository repository)
        {
            DbSchemaProvider = dbSchemaProvider;
            Repository = repository;
            Columns = new ObservableCollection<SqlConfigColumnViewModel>();
            Filters = new ObservableCollection<SqlConfigFilterViewModel>();
            Orders = new ObservableCollection<OrderItem>();
            AllColumns = new List<TableColumnItem>();
            Tables = new ObservableCollection<TableItem>(dbSchemaProvider.GetTables() ?? new List<TableItem>());
            SaveCommand = new DelegateCommand(Save_Execute, p => true);

            ReportSqlConfig existing = string.IsNullOrEmpty(id) ? null : repository.Find(id);
            Model = existing ?? new ReportSqlConfig();
            Load(Model);
        }

        /// <summary>Raised after the query was saved.</summary>
        public event EventHandler<SqlConfigSavedEventArgs> Saved;

        /// <summary>Gives tables, columns, functions and operators.</summary>
        public IDbSchemaProvider DbSchemaProvider { get; private set; }

        /// <summary>Keeps the queries.</summary>
        public ISqlConfigRepository Repository { get; private set; }

        /// <summary>The query edited.</summary>
        public ReportSqlConfig Model { get; private set; }

        /// <summary>The name; it must be given and unique.</summary>
        [Required]
        [UniqueName]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
                ValidateProperty("Name", "Name", value, true);
            }
        }

        /// <summary>The tables of the project's databases.</summary>
        public ObservableCollection<TableItem> Tables { get; private set; }

        /// <summary>The table queried; choosing another clears the columns, filters and order.</summary>
        public TableItem SelectedTable
        {
            get { return selectedTable; }
            set
            {
                if (selectedTable == value)
                {
                    return;
                }
                selectedTable = value;
                LoadColumns();
                Columns.Clear();
                Filters.Clear();
                Orders.Clear();
                RaisePropertyChanged("SelectedTable");
            }
        }

        /// <summary>The columns of the table.</summary>
        public List<TableColumnItem> AllColumns { get; private set; }

        /// <summary>The columns selected.</summary>
        public ObservableCollection<SqlConfigColumnViewModel> Columns { get; private set; }

        /// <summary>The filters.</summary>
        public ObservableCollection<SqlConfigFilterViewModel> Filters { get; private set; }

        /// <summary>The order columns.</summary>
        public ObservableCollection<OrderItem> Orders { get; private set; }

        /// <summary>The Group By text.</summary>
        public string SelectedGroups
        {
            get { return selectedGroups; }
            set
            {
                selectedGroups = value;
                RaisePropertyChanged("SelectedGroups");
            }
        }

        public ICommand SaveCommand { get; private set; }

        public void AddColumn()
        {
            Columns.Add(new SqlConfigColumnViewModel(this));
        }

        public void RemoveColumn(SqlConfigColumnViewModel column)
        {
            Columns.Remove(column);
        }

        public void AddFilter()
        {
            Filters.Add(new SqlConfigFilterViewModel(this) { ShowCondition = Filters.Count > 0 });
        }

        public void RemoveFilter(SqlConfigFilterViewModel filter)
        {
            Filters.Remove(filter);
            if (Filters.Count > 0)
            {
                Filters[0].ShowCondition = false;
            }
        }

        public void AddOrder()
        {
            Orders.Add(new OrderItem(this));
        }

        public void RemoveOrder(OrderItem order)
        {
            Orders.Remove(order);
        }

        /// <summary>
        /// The SQL text of the query as edited, in the dialect of the table's database; null
        /// without a table.
        /// </summary>
        public string BuildSql(bool testQuery = false)
        {
            DbProvider provider = DbProvider.SqlServer;
            IDbAccessOperator access = DbSchemaProvider as IDbAccessOperator;
            if (access != null && SelectedTable != null)
            {
                provider = access.GetDbProvider(SelectedTable);
            }
            SqlBuilder builder;
            switch (provider)
            {
                case DbProvider.Mysql:
                    builder = new MysqlSqlBuilder(this);
                    break;
                case DbProvider.Oracle:
                    builder = new OracleSqlBuilder(this);
                    break;
                default:
                    builder = new SqlServerSqlBuilder(this);
                    break;
            }
            return builder.Build(testQuery);
        }

        private void Load(ReportSqlConfig config)
        {
            name = config.Name;
            selectedTable = Tables.FirstOrDefault(t => t.TableName == config.TableName && (config.DataAccess == null || t.TableDescription == config.DataAccess));
            LoadColumns();
            foreach (SqlColumnConfig column in config.Columns)
            {
                SqlConfigColumnViewModel vm = new SqlConfigColumnViewModel(this);
                vm.SelectedColumn = vm.ColumnItems.FirstOrDefault(c => c.ColumnName == column.ColumnName);
                vm.Alias = column.Alias;
                vm.SqlFunction = column.SqlFunction;
                Columns.Add(vm);
            }
            foreach (SqlFilterConfig filter in config.Filters)
            {
                SqlConfigFilterViewModel vm = new SqlConfigFilterViewModel(this);
                vm.SelectedColumn = vm.ColumnItems.FirstOrDefault(c => c.ColumnName == filter.ColumnName);
                vm.SqlOperator = filter.SqlOperator;
                vm.Value = filter.Value;
                vm.Condition = filter.Condition;
                vm.ShowCondition = Filters.Count > 0;
                Filters.Add(vm);
            }
            foreach (SqlOrderConfig order in config.Orders)
            {
                OrderItem vm = new OrderItem(this);
                vm.SelectedColumn = vm.ColumnItems.FirstOrDefault(c => c.ColumnName == order.ColumnName);
                vm.OrderType = order.OrderType;
                Orders.Add(vm);
            }
            selectedGroups = config.Groups;
        }

        private void LoadColumns()
        {
            AllColumns.Clear();
            if (selectedTable != null)
            {
                AllColumns.AddRange(DbSchemaProvider.GetTableColumns(selectedTable.TableDescription + "." + selectedTable.TableName) ?? new List<TableColumnItem>());
            }
        }

        private void Save_Execute(object parameter)
        {
            if (!Validate(true) || SelectedTable == null)
            {
                return;
            }
            Model.Name = Name;
            Model.TableName = SelectedTable.TableName;
            Model.DataAccess = SelectedTable.TableDescription;
            Model.Columns = Columns.Where(c => c.SelectedColumn != null)
                .Select(c => new SqlColumnConfig { ColumnName = c.SelectedColumn.ColumnName, Alias = c.Alias, SqlFunction = c.SqlFunction }).ToList();
            Model.Filters = Filters.Where(f => f.SelectedColumn != null)
                .Select(f => new SqlFilterConfig { ColumnName = f.SelectedColumn.ColumnName, SqlOperator = f.SqlOperator, Value = f.Value, Condition = f.Condition }).ToList();
            Model.Orders = Orders.Where(o => o.SelectedColumn != null)
                .Select(o => new SqlOrderConfig { ColumnName = o.SelectedColumn.ColumnName, OrderType = o.OrderType }).ToList();
            Model.Groups = SelectedGroups;
            Model.Sql = BuildSql();

            ReportSqlConfigData data = Repository.Load();
            if (!data.SqlConfigs.Contains(Model))
            {
                data.SqlConfigs.RemoveAll(c => c.Id == Model.Id);
                data.SqlConfigs.Add(Model);
            }
            Repository.Save(data);
            EventHandler<SqlConfigSavedEventArgs> handler = Saved;
            if (handler != null)
            {
                handler(this, new SqlConfigSavedEventArgs(Model));
            }
        }
    }

    /// <summary>
    /// A selected column of a query: the column, its alias and the SQL function applied.
    /// </summary>
    public class SqlConfigColumnViewModel : SelectedColumnVMBase
    {
        private string alias;
        private string sqlFunction;

        public SqlConfigColumnViewModel(ReportSqlConfigViewModel parent)
            : base(parent)
        {
            SqlFunctionItems = new ObservableCollection<string>(parent.DbSchemaProvider.GetSqlFunctions() ?? new List<string>());
        }

        /// <summary>The functions the database offers.</summary>
        public ObservableCollection<string> SqlFunctionItems { get; private set; }

        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                RaisePropertyChanged("Alias");
            }
        }

        /// <summary>The function applied, or empty.</summary>
        public string SqlFunction
        {
            get { return sqlFunction; }
            set
            {
                sqlFunction = value;
                RaisePropertyChanged("SqlFunction");
            }
        }
    }
}
