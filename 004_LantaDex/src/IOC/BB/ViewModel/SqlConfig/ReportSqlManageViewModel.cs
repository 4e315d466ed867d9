/*
 * Backs the SQL config management list. It loads ReportSqlConfigData from the repository once,
 * wraps every config in a SqlConfigRowItem that points back here, and keeps the rows in step with
 * Model. New opens a modal editor and adds a row when the editor reports a save. Save writes the
 * whole Model back and then raises Saved.
 */
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Views.SqlConfig;
using Delta.Windows.ControlCommon;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class ReportSqlManageViewModel : NotificationObject
    {
        public ReportSqlManageViewModel(ISqlConfigRepository repository, IDbSchemaProvider dbSchemaProvider, IReportInfoProvider reportInfoProvider)
        {
            Repository = repository;
            DbSchemaProvider = dbSchemaProvider;
            ReportInfoProvider = reportInfoProvider;
            NewCommand = new DelegateCommand(New_Execute, p => true);
            SaveCommand = new DelegateCommand(Save_Execute, p => true);
            InitRows();
        }

        private void InitRows()
        {
            Model = Repository.Load();
            Rows = new ObservableCollection<SqlConfigRowItem>(Model.SqlConfigs.Select(it => new SqlConfigRowItem(it, this)));
        }

        public ObservableCollection<SqlConfigRowItem> Rows { get; set; }

        public ICommand NewCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        private void New_Execute(object obj)
        {
            var view = new ReportSqlConfigView(DbSchemaProvider, Repository) { Owner = Application.Current.MainWindow };
            // The handler is subscribed only while the dialog is open. ShowDialog blocks, so the
            // handler is removed once the window closes.
            view.ViewModel.Saved += NewSqlConfig_Saved;
            view.ShowDialog();
            view.ViewModel.Saved -= NewSqlConfig_Saved;
        }

        private void NewSqlConfig_Saved(object sender, SqlConfigSavedEventArgs e)
        {
            Add(e.SqlConfig);
        }


        public ISqlConfigRepository Repository { get; }
        public IDbSchemaProvider DbSchemaProvider { get; }
        public IReportInfoProvider ReportInfoProvider { get; }

        public event EventHandler Saved;
        public ReportSqlConfigData Model { get; private set; }


        private void Save_Execute(object obj)
        {
            this.Repository.Save(Model);
            Saved?.Invoke(this, EventArgs.Empty);
        }

        public void Delete(SqlConfigRowItem row)
        {
            // The row is removed only when Model agrees to delete the config, which keeps Rows and
            // Model consistent.
            if (Model.DeleteSql(row.Model))
            {
                this.Rows.Remove(row);
            }
        }

        public void Add(ReportSqlConfig m)
        {
            // Only adds a row; Model is not changed here.
            Rows.Add(new SqlConfigRowItem(m, this));
        }
    }
}
