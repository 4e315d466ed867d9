using System;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.HistoryVariable.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using SCADA.RTDB.Model.History;

namespace LantaDex.RTDB.Config.HistoryVariable.View
{
    /// <summary>
    /// The database the classic history variables are written to, and how they are buffered
    /// (DbConfigViewModel); OK writes them to the project's history applet.
    /// </summary>
    public class DbConfigView : FormDialog
    {
        public DbConfigView() : base(Resource.HistoryDatabase)
        {
            var viewModel = new DbConfigViewModel();
            DataContext = viewModel;
            var database = AddRow(Resource.Database, new DataBaseConfigView());
            viewModel.InitialConfigUI(database, database.DataBaseConfigViewModel);
            AddRow(Resource.BufferLength, Bind(new TextBox(), TextBox.TextProperty, "BufferLength"));
            AddRow(Resource.IntervalTime, Bind(new TextBox(), TextBox.TextProperty, "IntervalTime"));
            AddRow(Resource.StorageMode, Bind(new ComboBox { ItemsSource = Enum.GetValues(typeof(HistoryStorageMode)) }, ComboBox.SelectedItemProperty, "StorageMode"));
            Accept = () => database.ExcuteConfirmTabItemProjectCongfig() && viewModel.Save(database);
        }

        private static T Bind<T>(T element, System.Windows.DependencyProperty property, string path) where T : System.Windows.FrameworkElement
        {
            element.SetBinding(property, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return element;
        }
    }
}
