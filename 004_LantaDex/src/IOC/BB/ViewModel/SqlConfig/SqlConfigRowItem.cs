/*
 * One row of the SQL config list, showing a config's name and SQL and offering edit, delete and
 * report-reference commands. Each command opens a modal window or a message box and reports back
 * through the owning ReportSqlManageViewModel, using its repository, providers and Delete method.
 * Name and Sql are copies taken from the model; they are refreshed from the editor's Saved event,
 * not by reading Model again.
 */
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.Resources;
using LantaDex.IOC.BB.Views.SqlConfig;
using Delta.Windows.ControlCommon;
using System;
using System.Windows;
using System.Windows.Input;

namespace LantaDex.IOC.BB.ViewModel.SqlConfig
{
    public class SqlConfigRowItem : NotificationObject
    {
        private readonly ReportSqlManageViewModel _parent;

        public SqlConfigRowItem(ReportSqlConfig model, ReportSqlManageViewModel parent)
        {
            this.Model = model;
            Name = Model.Name;
            Sql = Model.Sql;
            _parent = parent;
            this.EditCommand = new DelegateCommand(Edit_Execute, p => true);
            this.DeleteCommand = new DelegateCommand(Delete_Execute, p => true);
            this.RefReportCommand = new DelegateCommand(RefReport_Execute, p => true);
        }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        private string _sql;
        public string Sql
        {
            get
            {
                return _sql;
            }

            set
            {
                // Sql is the one-line form shown in the grid, with every Environment.NewLine
                // replaced by a space: "Select a\r\nFrom T" shows as "Select a From T". RawSql
                // keeps the text unchanged.
                _sql = value?.Replace(Environment.NewLine, " ");
                RaisePropertyChanged("Sql");
                RawSql = value;
            }
        }

        private string _rawSql;
        public string RawSql
        {
            get
            {
                return _rawSql;
            }

            set
            {
                _rawSql = value;
                RaisePropertyChanged("RawSql");
            }
        }

        public ICommand EditCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand RefReportCommand { get; set; }

        public ReportSqlConfig Model { get; }

        private void Edit_Execute(object obj)
        {
            // A fresh editor view model is built from the config's Id, and the handler is attached
            // only while the modal dialog is open.
            var vm = new ReportSqlConfigViewModel(Model.Id, _parent.DbSchemaProvider, _parent.Repository);
            vm.Saved += EditSql_Saved;
            var view = new ReportSqlConfigView(vm, false) { Owner = Application.Current.MainWindow };
            view.ShowDialog();
            vm.Saved -= EditSql_Saved;
        }

        private void EditSql_Saved(object sender, SqlConfigSavedEventArgs e)
        {
            this.Name = e.SqlConfig.Name;
            Sql = e.SqlConfig.Sql;
        }

        private void Delete_Execute(object obj)
        {
            // A config that is tied to a report gets the stronger confirmation text; otherwise the
            // prompt names the config. In both cases deletion goes through the parent, so Model
            // and Rows change together.
            if (this.Model.AssociatedWithReport(_parent.ReportInfoProvider))
            {
                if (MessageBox.Show(Resource.SqlConfig_ConfirmDelete2, Resource.SqlConfig_Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _parent.Delete(this);
                }
            }
            else if (MessageBox.Show(string.Format(Resource.SqlConfig_ConfirmDelete, this.Name), Resource.SqlConfig_Delete, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                _parent.Delete(this);
            }

        }

        private void RefReport_Execute(object obj)
        {
            // The reference dialog saves on its own, and nothing here listens to its Saved event.
            var vm = new SqlReportRelationListViewModel(_parent.ReportInfoProvider, _parent.Repository, Model);
            var view = new ReportSqlReferenceView(vm) { Owner = Application.Current.MainWindow };
            view.ShowDialog();
        }
    }
}
