using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.AlarmHandle.View.Common
{
    /// <summary>
    /// The recipients of one kind of alarm message (email, phone, WeChat or IFTTT): a grid of the
    /// recipients with the columns of that kind; an edit is saved into the alarm handling at once.
    /// </summary>
    public class UserDataGrid : UserControl
    {
        private UserType _userType;

        /// <summary>
        /// Creates the grid.
        /// </summary>
        public UserDataGrid()
        {
            UserDatagrid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                SelectionMode = DataGridSelectionMode.Extended
            };
            UserDatagrid.RowEditEnding += (sender, e) =>
            {
                var customer = e.Row.Item as CustomerViewModel;
                if (customer == null) return;
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    customer.SaveChange();
                    customer.IsChanged();
                    customer.Save();
                }));
            };
            Content = UserDatagrid;
            ShowColumns();
        }

        /// <summary>
        /// The grid.
        /// </summary>
        public DataGrid UserDatagrid { get; }

        /// <summary>
        /// The alarm handling the recipients belong to.
        /// </summary>
        public AlarmHandleViewModel AlarmHandleViewModel { get; set; }

        /// <summary>
        /// The recipients shown.
        /// </summary>
        public BufferedObservableCollection<CustomerViewModel> CustomerViewModels { get; set; }

        /// <summary>
        /// The kind of recipients: it decides the columns.
        /// </summary>
        public UserType UserType
        {
            get { return _userType; }
            set
            {
                _userType = value;
                ShowColumns();
            }
        }

        private void ShowColumns()
        {
            UserDatagrid.Columns.Clear();
            AddColumn(Resource.User, "UserName");
            switch (_userType)
            {
                case UserType.EmailAlarmUser:
                    AddColumn(Resource.Email, "EmailAddress");
                    break;
                case UserType.PhoneAlarmUser:
                    AddColumn(Resource.Phone, "PhoneNumber");
                    break;
                case UserType.WechatAlarmUser:
                    AddColumn(Resource.UserId, "UserId");
                    break;
                case UserType.IFTTTAlarmUser:
                    AddColumn(Resource.Event, "EventName");
                    AddColumn(Resource.Key, "IFTTTKey");
                    break;
            }
            AddColumn(Resource.AlarmGroups, "AlarmGroup");
            AddColumn(Resource.AlarmTypes, "TypeString", true);
            AddColumn(Resource.Priorities, "LevelString", true);
            AddColumn(Resource.States, "RecordString", true);
        }

        private void AddColumn(string header, string path, bool isReadOnly = false)
        {
            UserDatagrid.Columns.Add(new DataGridTextColumn
            {
                Header = header,
                IsReadOnly = isReadOnly,
                Binding = new Binding(path) { Mode = isReadOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus }
            });
        }

        /// <summary>
        /// Adds a recipient of the kind and selects it.
        /// </summary>
        public void AddCustomer(object sender, RoutedEventArgs e)
        {
            if (AlarmHandleViewModel == null) return;
            var customer = AlarmHandleViewModel.AddCustomer(UserType);
            UserDatagrid.SelectedItem = customer;
            UserDatagrid.ScrollIntoView(customer);
        }

        /// <summary>
        /// Deletes the selected recipients.
        /// </summary>
        public void DeleteCustomer(object sender, RoutedEventArgs e)
        {
            if (AlarmHandleViewModel == null || UserDatagrid.SelectedItems.Count == 0) return;
            var next = AlarmHandleViewModel.DeleteCustomers(new System.Collections.ArrayList(UserDatagrid.SelectedItems), UserType);
            UserDatagrid.SelectedItem = next;
        }
    }
}
