/*
 * Modal dialog that edits a group name held in AddGroupsViewModel. Only OK writes back, setting
 * Name from the text box and IsAddGroup from the mode passed in, so a caller can tell Cancel from
 * OK by those values.
 */
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel;

namespace LantaDex.RTDB.Config.Variable.View
{
    /// <summary>
    /// Interaction logic for AddOrChangeGroupName.xaml
    /// </summary>
    public partial class AddOrChangeGroupName
    {
        private AddGroupsViewModel _addGroupsViewModel;
        private bool _isAddGroup;
        public AddOrChangeGroupName(AddGroupsViewModel addGroupsViewModel, bool isAddGroup)
        {
            InitializeComponent();
            _addGroupsViewModel = addGroupsViewModel;
            NameTextBox.Text = _addGroupsViewModel.Name;
            NameTextBox.Focus();
            // The current name is preselected so typing replaces it.
            NameTextBox.SelectAll();
            _isAddGroup = isAddGroup;
        }


        
        private void ButtonBaseOK_OnClick(object sender, RoutedEventArgs e)
        {
            _addGroupsViewModel.IsAddGroup = _isAddGroup;
            _addGroupsViewModel.Name = NameTextBox.Text;
            Close();
        }

        private void ButtonBaseCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
